/*
 * Describes one SAP Business One user-defined table, CT_WL_Log, purely as data: the constructor
 * fills the table-level settings inherited from AbstractTable, and GetFields builds the column
 * definitions as AbstractField objects. Nothing here touches the database. Every field's Tablename
 * is the table name with an "@" prefix, the form SAP uses to address user-defined tables. The
 * columns record who made a check and when, which partner, account and tax number were sent, the
 * raw response and statuses, and links back to a source record or journal entry.
 */
using Premium.Database.Abstract;
using SAPbobsCOM;
using System.Collections.Generic;

namespace Premium.Database.Tables

{
    /// <summary>
    /// Only the constructor and GetFields are declared here; everything else comes from
    /// AbstractTable.
    /// </summary>
    public class PremiumWhiteListLogTable : AbstractTable
    {
        /// <summary>
        /// The four assignments carry no checks of their own, so nothing here rejects a name or
        /// setting SAP would not accept.
        /// </summary>
        public PremiumWhiteListLogTable()
        {
            // TableName is stored without the "@" prefix; GetFields adds it, so the fields get
            // "@CT_WL_Log" while TableName itself stays "CT_WL_Log".
            TableName = "CT_WL_Log";
            TableDescription = "Premium White List Log";
            // bott_Document declares this as a document-type user table in the DI API, rather than
            // a master-data or no-object table.
            TableType = BoUTBTableType.bott_Document;
            // tNO marks the table as not archivable.
            Archivable = SAPbobsCOM.BoYesNoEnum.tNO;
        }

        /// <summary>
        /// Builds a fresh list on every call, so nothing is cached and a caller can change the list
        /// without affecting later calls; fields appear in the order added, UserSign first and
        /// Version last.
        /// </summary>
        public override List<AbstractField> GetFields()
        {
            List<AbstractField> fields = new List<AbstractField>();

            // The first four fields (UserSign, CreateDate, CreateTime, RequestDate) set no
            // DefaultValue, leaving whatever AbstractField starts with, while every later field
            // sets one explicitly.
            AbstractField userId = new AbstractField()
            {
                Name = "UserSign",
                Description = "ID uzytkownika"
                ,
                FieldType = BoFieldTypes.db_Numeric
                ,
                FieldSubType = BoFldSubTypes.st_None
                ,
                Tablename = "@" + this.TableName
            };
            fields.Add(userId);


            AbstractField created = new AbstractField()
            {
                Name = "CreateDate",
                Description = "CreateDate"
                ,
                FieldType = BoFieldTypes.db_Date
                ,
                FieldSubType = BoFldSubTypes.st_None
                ,
                Tablename = "@" + this.TableName
            };
            fields.Add(created);

            // In the DI API a time-of-day column is declared as db_Date with subtype st_Time,
            // which is why CreateTime shares CreateDate's FieldType and differs only in subtype.
            AbstractField createTime = new AbstractField()
            {
                Name = "CreateTime",
                Description = "CreateTime"
                ,
                FieldType = BoFieldTypes.db_Date
                ,
                FieldSubType = BoFldSubTypes.st_Time
                ,
                Tablename = "@" + this.TableName
            };
            fields.Add(createTime);

            AbstractField requestDate = new AbstractField()
            {
                Name = "RequestDate",
                Description = "Data wyslana do sprawdzenia"
                ,
                FieldType = BoFieldTypes.db_Date
                ,
                FieldSubType = BoFldSubTypes.st_None
                ,
                Tablename = "@" + this.TableName
            };
            fields.Add(requestDate);

            // Alphanumeric fields carry an EditSize that caps the stored length; here 50
            // characters for the partner code, the same limit BaseCode uses further down.
            AbstractField requestedBP = new AbstractField()
            {
                Name = "RequestedBP",
                Description = "Kod partnera"
                ,
                FieldType = BoFieldTypes.db_Alpha
                ,
                FieldSubType = BoFldSubTypes.st_None,
                EditSize = 50,
                Tablename = "@" + this.TableName,
                DefaultValue = ""
            };
            fields.Add(requestedBP);

            AbstractField requestedAccount = new AbstractField()
            {
                Name = "RequestedAccount",
                Description = "Konto partnera"
                ,
                FieldType = BoFieldTypes.db_Alpha
                ,
                FieldSubType = BoFldSubTypes.st_None,
                EditSize = 254,
                Tablename = "@" + this.TableName,
                DefaultValue = ""
            };
            fields.Add(requestedAccount);

            // EditSize 12 is the tightest text limit in the table, so a tax number longer than 12
            // characters will not fit in this column.
            AbstractField requestedNIP = new AbstractField()
            {
                Name = "RequestedNIP",
                Description = "NIP partnera"
                ,
                FieldType = BoFieldTypes.db_Alpha
                ,
                FieldSubType = BoFldSubTypes.st_None,
                EditSize = 12,
                Tablename = "@" + this.TableName,
                DefaultValue = ""
            };
            fields.Add(requestedNIP);

            // Memo fields set no EditSize, so the response text is not held to a fixed width the
            // way RequestedAccount and RequestToken are capped at 254.
            AbstractField requestResponse = new AbstractField()
            {
                Name = "RequestResponse",
                Description = "Response"
                ,
                FieldType = BoFieldTypes.db_Memo
                ,
                FieldSubType = BoFldSubTypes.st_None
                ,
                Tablename = "@" + this.TableName,
                DefaultValue = ""
            };
            fields.Add(requestResponse);

            // RequestToken and Ref use 254, the widest EditSize among the alpha fields here.
            AbstractField requestToken = new AbstractField()
            {
                Name = "RequestToken",
                Description = "MF id"
                ,
                FieldType = BoFieldTypes.db_Alpha
                ,
                FieldSubType = BoFldSubTypes.st_None,
                EditSize = 254,
                Tablename = "@" + this.TableName,
                DefaultValue = ""
            };
            fields.Add(requestToken);

            // ObjectType, BaseEntry, BaseCode and BaseLine describe the record a check was made
            // for; text fields default to "" and numeric ones to "0", so a row with no link holds
            // empty text and zero rather than no value.
            AbstractField ObjectType = new AbstractField()
            {
                Name = "ObjectType",
                Description = "ObjectType"
                ,
                FieldType = BoFieldTypes.db_Alpha
                ,
                FieldSubType = BoFldSubTypes.st_None,
                EditSize = 30,
                Tablename = "@" + this.TableName,
                DefaultValue = ""
            };
            fields.Add(ObjectType);

            // Numeric defaults are written as strings ("0"), matching the string-typed
            // DefaultValue used for the alpha fields; EditSize 10 sets the numeric width.
            AbstractField BaseEntry = new AbstractField()
            {
                Name = "BaseEntry",
                Description = "Base in Code"
                ,
                FieldType = BoFieldTypes.db_Numeric
                ,
                FieldSubType = BoFldSubTypes.st_None,
                EditSize = 10,
                Tablename = "@" + this.TableName,
                DefaultValue = "0"
            };
            fields.Add(BaseEntry);

            AbstractField BaseCode = new AbstractField()
            {
                Name = "BaseCode"
                ,
                Description = "Base NvarcharCode eg Card Code"
                 ,
                FieldType = BoFieldTypes.db_Alpha
                ,
                FieldSubType = BoFldSubTypes.st_None,
                EditSize = 50,
                Tablename = "@" + this.TableName,
                DefaultValue = ""
            };
            fields.Add(BaseCode);

            AbstractField BaseLine = new AbstractField()
            {
                Name = "BaseLine"
                ,
                Description = "BaseLine"
                ,
                FieldType = BoFieldTypes.db_Numeric
                ,
                FieldSubType = BoFldSubTypes.st_None,
                Tablename = "@" + this.TableName,
                EditSize = 10,
                DefaultValue = "0"
            };
            fields.Add(BaseLine);

            // TransId follows the same numeric pattern as BaseEntry and BaseLine, width 10 with
            // default "0".
            AbstractField TransId = new AbstractField()
            {
                Name = "TransId"
                ,
                Description = "TransId"
                ,
                FieldType = BoFieldTypes.db_Numeric
                ,
                FieldSubType = BoFldSubTypes.st_None,
                Tablename = "@" + this.TableName,
                EditSize = 10,
                DefaultValue = "0"
            };
            fields.Add(TransId);

            AbstractField Ref = new AbstractField()
            {
                Name = "Ref",
                Description = "Reference"
                ,
                FieldType = BoFieldTypes.db_Alpha
                ,
                FieldSubType = BoFldSubTypes.st_None,
                EditSize = 254,
                Tablename = "@" + this.TableName,
                DefaultValue = ""
            };
            fields.Add(Ref);

            // AccountStatus and VatNipStatus are memo fields like RequestResponse, so their status
            // text is likewise not cut to a fixed width.
            AbstractField accountStatus = new AbstractField()
            {
                Name = "AccountStatus",
                Description = "Status konta bankowego"
                ,
                FieldType = BoFieldTypes.db_Memo
                ,
                FieldSubType = BoFldSubTypes.st_None
                ,
                Tablename = "@" + this.TableName,
                DefaultValue = ""
            };
            fields.Add(accountStatus);

            AbstractField vatNipStatus = new AbstractField()
            {
                Name = "VatNipStatus",
                Description = "Status VAT NIP"
                ,
                FieldType = BoFieldTypes.db_Memo
                ,
                FieldSubType = BoFldSubTypes.st_None
                ,
                Tablename = "@" + this.TableName,
                DefaultValue = ""
            };
            fields.Add(vatNipStatus);

            // Version is an alpha field limited to 20 characters with an empty default.
            AbstractField Version = new AbstractField()
            {
                Name = "Version",
                Description = "Wersja addona"
                ,
                FieldType = BoFieldTypes.db_Alpha
                ,
                FieldSubType = BoFldSubTypes.st_None
                ,
                Tablename = "@" + this.TableName
                ,
                EditSize = 20,
                DefaultValue = ""
            };
            fields.Add(Version);

            // The returned list holds eighteen field definitions, one per AbstractField built
            // above.
            return fields;
        }
    }
}
