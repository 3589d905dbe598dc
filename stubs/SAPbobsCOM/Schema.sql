-- Stand-in of the SAP Business One company database schema (SQLite), created by the DI API
-- stand-in (SAPbobsCOM.Company.Connect) on first open. Only the tables and columns the add-on uses.
-- Types: INTEGER -> int, DOUBLE -> double (amounts), DATE -> DateTime, NVARCHAR/TEXT -> string.

-- company, users, groups
CREATE TABLE OADM (Code INTEGER PRIMARY KEY, CompnyName NVARCHAR(100), TaxIdNum NVARCHAR(32));
INSERT INTO OADM (Code, CompnyName, TaxIdNum) VALUES (1, 'Demo Company', '1111111111');
CREATE TABLE OUSR (USERID INTEGER PRIMARY KEY, USER_CODE NVARCHAR(25) UNIQUE);
INSERT INTO OUSR VALUES (1, 'manager');
CREATE TABLE OCRG (GroupCode INTEGER PRIMARY KEY, GroupName NVARCHAR(20));
INSERT INTO OCRG VALUES (100, 'Odbiorcy'), (101, 'Dostawcy');
CREATE TABLE DUMMY (DUMMY NVARCHAR(1));
INSERT INTO DUMMY VALUES ('X');

-- business partners, bank accounts, payment methods
CREATE TABLE OCRD (CardCode NVARCHAR(15) PRIMARY KEY, CardName NVARCHAR(100), GroupCode INTEGER, LicTradNum NVARCHAR(32), Country NVARCHAR(3), Address NVARCHAR(100), Block NVARCHAR(100), ZipCode NVARCHAR(20), City NVARCHAR(100), County NVARCHAR(100), Phone1 NVARCHAR(20), Fax NVARCHAR(20), CntctPrsn NVARCHAR(90), E_Mail NVARCHAR(100), IntrntSite NVARCHAR(100), DflAccount NVARCHAR(50), BankCode NVARCHAR(30));
CREATE TABLE OCRB (AbsEntry INTEGER PRIMARY KEY, CardCode NVARCHAR(15), BankCode NVARCHAR(30), Account NVARCHAR(50), IBAN NVARCHAR(50), AcctName NVARCHAR(250), Country NVARCHAR(3), Branch NVARCHAR(50), U_FactorAcct NVARCHAR(50));
CREATE TABLE OPYM (PayMethCod NVARCHAR(15) PRIMARY KEY, Descript NVARCHAR(100), DflAccount NVARCHAR(50));

-- user-defined metadata
CREATE TABLE OUTB (TableName NVARCHAR(20) PRIMARY KEY, Descr NVARCHAR(30), ObjectType INTEGER DEFAULT 0, Archivable NVARCHAR(1) DEFAULT 'N', LogTable NVARCHAR(20));
CREATE TABLE CUFD (TableID NVARCHAR(20), FieldID INTEGER, AliasID NVARCHAR(50), Descr NVARCHAR(80), TypeID NVARCHAR(1), EditType NVARCHAR(1), SizeID INTEGER, EditSize INTEGER, Dflt NVARCHAR(254), "NotNull" NVARCHAR(1) DEFAULT 'N', RTable NVARCHAR(20), PRIMARY KEY (TableID, FieldID));
CREATE TABLE UFD1 (TableID NVARCHAR(20), FieldID INTEGER, IndexID INTEGER, FldValue NVARCHAR(254), Descr NVARCHAR(254), PRIMARY KEY (TableID, FieldID, IndexID));
CREATE TABLE OUDO (Code NVARCHAR(20) PRIMARY KEY, Name NVARCHAR(100), TableName NVARCHAR(20), TYPE INTEGER);

-- numbering series, period indicators
CREATE TABLE OPID (Indicator NVARCHAR(10) PRIMARY KEY, Descr NVARCHAR(30));
INSERT INTO OPID VALUES ('Default', 'Default');
CREATE TABLE NNM1 (ObjectCode NVARCHAR(20), Series INTEGER PRIMARY KEY, SeriesName NVARCHAR(8), InitialNum INTEGER DEFAULT 1, NextNumber INTEGER DEFAULT 1, LastNum INTEGER, BeginStr NVARCHAR(20), EndStr NVARCHAR(20), Remark NVARCHAR(100), GroupCode INTEGER DEFAULT 1, Locked NVARCHAR(1) DEFAULT 'N', Indicator NVARCHAR(10) DEFAULT 'Default', DocSubType NVARCHAR(2) DEFAULT '--', IsManual NVARCHAR(1) DEFAULT 'N');
CREATE TABLE ONNM (ObjectCode NVARCHAR(20), DocSubType NVARCHAR(2) DEFAULT '--', DfltSeries INTEGER, PRIMARY KEY (ObjectCode, DocSubType));
CREATE TABLE NNM2 (ObjectCode NVARCHAR(20), DocSubType NVARCHAR(2) DEFAULT '--', UserSign INTEGER, Series INTEGER, PRIMARY KEY (ObjectCode, DocSubType, UserSign));
INSERT INTO NNM1 (ObjectCode, Series, SeriesName) VALUES ('15', 1, 'Primary'), ('16', 2, 'Primary'), ('18', 3, 'Primary'), ('20', 4, 'Primary'), ('21', 5, 'Primary'), ('24', 6, 'Primary'), ('30', 7, 'Primary'), ('46', 8, 'Primary'), ('59', 9, 'Primary'), ('60', 10, 'Primary');
INSERT INTO ONNM (ObjectCode, DfltSeries) SELECT ObjectCode, Series FROM NNM1;

-- journal entries, accounts, dimensions, distribution rules
CREATE TABLE OJDT (TransId INTEGER PRIMARY KEY, Number INTEGER, TransType NVARCHAR(20) DEFAULT '30', BaseRef NVARCHAR(11), CreatedBy INTEGER, BatchNum INTEGER, StornoToTr INTEGER, RefDate DATE, DueDate DATE, TaxDate DATE, VatDate DATE, Memo NVARCHAR(50), DocSeries INTEGER, UserSign INTEGER, CreateDate DATE, LocTotal DOUBLE DEFAULT 0);
CREATE TABLE JDT1 (TransId INTEGER, Line_ID INTEGER, Account NVARCHAR(15), ShortName NVARCHAR(15), ContraAct NVARCHAR(15), Debit DOUBLE DEFAULT 0, Credit DOUBLE DEFAULT 0, ProfitCode NVARCHAR(8), OcrCode2 NVARCHAR(8), OcrCode3 NVARCHAR(8), OcrCode4 NVARCHAR(8), OcrCode5 NVARCHAR(8), Project NVARCHAR(20), LineMemo NVARCHAR(50), Ref1 NVARCHAR(100), Ref2 NVARCHAR(100), RefDate DATE, DueDate DATE, TaxDate DATE, PRIMARY KEY (TransId, Line_ID));
CREATE TABLE OACT (AcctCode NVARCHAR(15) PRIMARY KEY, AcctName NVARCHAR(100), U_RozliczKonto490 NVARCHAR(1));
CREATE TABLE ODIM (DimCode INTEGER PRIMARY KEY);
INSERT INTO ODIM VALUES (1), (2), (3), (4), (5);
CREATE TABLE OPRC (PrcCode NVARCHAR(8) PRIMARY KEY, PrcName NVARCHAR(30));
CREATE TABLE OCR1 (OcrCode NVARCHAR(8), PrcCode NVARCHAR(8), PrcAmount DOUBLE, OcrTotal DOUBLE, PRIMARY KEY (OcrCode, PrcCode));
CREATE TABLE MDR1 (OcrCode NVARCHAR(8), PrcCode NVARCHAR(8), PrcAmount DOUBLE, OcrTotal DOUBLE, PRIMARY KEY (OcrCode, PrcCode));

-- report types, payments
CREATE TABLE RTYP (CODE NVARCHAR(4) PRIMARY KEY, NAME NVARCHAR(100), FRM_TYPE NVARCHAR(20));
CREATE TABLE ORCT (DocEntry INTEGER PRIMARY KEY, DocNum INTEGER, TransId INTEGER, Canceled NVARCHAR(1) DEFAULT 'N');
CREATE TABLE OVPM (DocEntry INTEGER PRIMARY KEY, DocNum INTEGER, TransId INTEGER, Canceled NVARCHAR(1) DEFAULT 'N');
CREATE TABLE PWZ3 (IdEntry INTEGER, DocNum INTEGER, ObjType NVARCHAR(20), DocEntry INTEGER, CardCode NVARCHAR(15), U_CT_WL_Date DATE, U_CT_WL_Entry INTEGER, U_CT_WL_Result NVARCHAR(254));

-- marketing documents (forms 141, 140, 180, 143, 182, 720, 721)
CREATE TABLE OPCH (DocEntry INTEGER PRIMARY KEY, DocNum INTEGER, ObjType NVARCHAR(20) DEFAULT '18', CardCode NVARCHAR(15), DocDate DATE, DocDueDate DATE, TaxDate DATE, DocTotal DOUBLE DEFAULT 0, TransId INTEGER, BnkAccount NVARCHAR(50), BankCode NVARCHAR(30));
CREATE TABLE PCH1 (DocEntry INTEGER, LineNum INTEGER, ObjType NVARCHAR(20) DEFAULT '18', ItemCode NVARCHAR(50), Quantity DOUBLE DEFAULT 0, Price DOUBLE DEFAULT 0, PRIMARY KEY (DocEntry, LineNum));
CREATE TABLE ODLN (DocEntry INTEGER PRIMARY KEY, DocNum INTEGER, ObjType NVARCHAR(20) DEFAULT '15', CardCode NVARCHAR(15), DocDate DATE, DocDueDate DATE, TaxDate DATE, DocTotal DOUBLE DEFAULT 0, CANCELED NVARCHAR(1) DEFAULT 'N', DocStatus NVARCHAR(1) DEFAULT 'O', UserSign INTEGER, CreateDate DATE);
CREATE TABLE DLN1 (DocEntry INTEGER, LineNum INTEGER, ObjType NVARCHAR(20) DEFAULT '15', ItemCode NVARCHAR(50), Quantity DOUBLE DEFAULT 0, Price DOUBLE DEFAULT 0, U_NumAtCard NVARCHAR(100), U_SuchaMasa DOUBLE, PRIMARY KEY (DocEntry, LineNum));
CREATE TABLE ORDN (DocEntry INTEGER PRIMARY KEY, DocNum INTEGER, ObjType NVARCHAR(20) DEFAULT '16', CardCode NVARCHAR(15), DocDate DATE, DocDueDate DATE, TaxDate DATE, DocTotal DOUBLE DEFAULT 0, CANCELED NVARCHAR(1) DEFAULT 'N', DocStatus NVARCHAR(1) DEFAULT 'O', UserSign INTEGER, CreateDate DATE);
CREATE TABLE RDN1 (DocEntry INTEGER, LineNum INTEGER, ObjType NVARCHAR(20) DEFAULT '16', ItemCode NVARCHAR(50), Quantity DOUBLE DEFAULT 0, Price DOUBLE DEFAULT 0, U_NumAtCard NVARCHAR(100), U_SuchaMasa DOUBLE, PRIMARY KEY (DocEntry, LineNum));
CREATE TABLE OPDN (DocEntry INTEGER PRIMARY KEY, DocNum INTEGER, ObjType NVARCHAR(20) DEFAULT '20', CardCode NVARCHAR(15), DocDate DATE, DocDueDate DATE, TaxDate DATE, DocTotal DOUBLE DEFAULT 0, CANCELED NVARCHAR(1) DEFAULT 'N', DocStatus NVARCHAR(1) DEFAULT 'O', UserSign INTEGER, CreateDate DATE);
CREATE TABLE PDN1 (DocEntry INTEGER, LineNum INTEGER, ObjType NVARCHAR(20) DEFAULT '20', ItemCode NVARCHAR(50), Quantity DOUBLE DEFAULT 0, Price DOUBLE DEFAULT 0, U_NumAtCard NVARCHAR(100), U_SuchaMasa DOUBLE, PRIMARY KEY (DocEntry, LineNum));
CREATE TABLE ORPD (DocEntry INTEGER PRIMARY KEY, DocNum INTEGER, ObjType NVARCHAR(20) DEFAULT '21', CardCode NVARCHAR(15), DocDate DATE, DocDueDate DATE, TaxDate DATE, DocTotal DOUBLE DEFAULT 0, CANCELED NVARCHAR(1) DEFAULT 'N', DocStatus NVARCHAR(1) DEFAULT 'O', UserSign INTEGER, CreateDate DATE);
CREATE TABLE RPD1 (DocEntry INTEGER, LineNum INTEGER, ObjType NVARCHAR(20) DEFAULT '21', ItemCode NVARCHAR(50), Quantity DOUBLE DEFAULT 0, Price DOUBLE DEFAULT 0, U_NumAtCard NVARCHAR(100), U_SuchaMasa DOUBLE, PRIMARY KEY (DocEntry, LineNum));
CREATE TABLE OIGE (DocEntry INTEGER PRIMARY KEY, DocNum INTEGER, ObjType NVARCHAR(20) DEFAULT '60', CardCode NVARCHAR(15), DocDate DATE, DocDueDate DATE, TaxDate DATE, DocTotal DOUBLE DEFAULT 0, CANCELED NVARCHAR(1) DEFAULT 'N', DocStatus NVARCHAR(1) DEFAULT 'O', UserSign INTEGER, CreateDate DATE);
CREATE TABLE IGE1 (DocEntry INTEGER, LineNum INTEGER, ObjType NVARCHAR(20) DEFAULT '60', ItemCode NVARCHAR(50), Quantity DOUBLE DEFAULT 0, Price DOUBLE DEFAULT 0, U_NumAtCard NVARCHAR(100), U_SuchaMasa DOUBLE, PRIMARY KEY (DocEntry, LineNum));
CREATE TABLE OIGN (DocEntry INTEGER PRIMARY KEY, DocNum INTEGER, ObjType NVARCHAR(20) DEFAULT '59', CardCode NVARCHAR(15), DocDate DATE, DocDueDate DATE, TaxDate DATE, DocTotal DOUBLE DEFAULT 0, CANCELED NVARCHAR(1) DEFAULT 'N', DocStatus NVARCHAR(1) DEFAULT 'O', UserSign INTEGER, CreateDate DATE);
CREATE TABLE IGN1 (DocEntry INTEGER, LineNum INTEGER, ObjType NVARCHAR(20) DEFAULT '59', ItemCode NVARCHAR(50), Quantity DOUBLE DEFAULT 0, Price DOUBLE DEFAULT 0, U_NumAtCard NVARCHAR(100), U_SuchaMasa DOUBLE, PRIMARY KEY (DocEntry, LineNum));

-- VAT register view of the JPK add-on and its VAT code mapping table
CREATE TABLE B1_VatView (Code NVARCHAR(8), LicTradNum NVARCHAR(32), CardCode NVARCHAR(15), CardName NVARCHAR(100), VatDate DATE);
CREATE TABLE "@JPK_VAT_17" (Code NVARCHAR(50) PRIMARY KEY, Name NVARCHAR(100), U_Kod_VAT NVARCHAR(8));
INSERT INTO OUTB (TableName, Descr) VALUES ('JPK_VAT_17', 'JPK VAT');

-- user fields the add-on reads but does not create
INSERT INTO CUFD (TableID, FieldID, AliasID, Descr, TypeID, EditType, SizeID, EditSize) VALUES
('OCRB', 0, 'FactorAcct', 'Konto faktora', 'A', '', 50, 50),
('OACT', 0, 'RozliczKonto490', 'Rozliczaj konto 490', 'A', '', 1, 1),
('PWZ3', 0, 'CT_WL_Date', 'Biala lista - data', 'D', '', 8, 8),
('PWZ3', 1, 'CT_WL_Entry', 'Biala lista - log', 'N', '', 11, 11),
('PWZ3', 2, 'CT_WL_Result', 'Biala lista - wynik', 'A', '', 254, 254),
('DLN1', 0, 'NumAtCard', 'Numer referencyjny', 'A', '', 100, 100),
('DLN1', 1, 'SuchaMasa', 'Sucha masa', 'B', 'Q', 16, 16),
('RDN1', 0, 'NumAtCard', 'Numer referencyjny', 'A', '', 100, 100),
('RDN1', 1, 'SuchaMasa', 'Sucha masa', 'B', 'Q', 16, 16),
('PDN1', 0, 'NumAtCard', 'Numer referencyjny', 'A', '', 100, 100),
('PDN1', 1, 'SuchaMasa', 'Sucha masa', 'B', 'Q', 16, 16),
('RPD1', 0, 'NumAtCard', 'Numer referencyjny', 'A', '', 100, 100),
('RPD1', 1, 'SuchaMasa', 'Sucha masa', 'B', 'Q', 16, 16),
('IGE1', 0, 'NumAtCard', 'Numer referencyjny', 'A', '', 100, 100),
('IGE1', 1, 'SuchaMasa', 'Sucha masa', 'B', 'Q', 16, 16),
('IGN1', 0, 'NumAtCard', 'Numer referencyjny', 'A', '', 100, 100),
('IGN1', 1, 'SuchaMasa', 'Sucha masa', 'B', 'Q', 16, 16),
('@JPK_VAT_17', 0, 'Kod_VAT', 'Kod VAT', 'A', '', 8, 8);
