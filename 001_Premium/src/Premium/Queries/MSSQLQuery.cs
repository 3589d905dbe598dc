/*
 * Holds the SQL Server text of the queries run against the SAP Business One company database, as
 * the MSSQL implementation of IQuery. Each private constant is exposed unchanged through a
 * read-only property. Placeholders such as {0} and {1} are composite-format slots that must be
 * filled before execution. Values placed between N' and ' become Unicode string literals, while
 * unquoted placeholders expect numbers or ready SQL fragments.
 */
using Premium.Utilities;
using SyroRix.Data.Enumerators;

namespace Premium.Queries
{
    public class MSSQLQuery : IQuery
    {
        /// <summary>
        /// Self anti-join that keeps only the row with the highest Code. A T0 row survives only
        /// when no T1 row has a larger Code, so Codes 1 and 2 return only row 2.
        /// </summary>
        private const string selectOADM = "SELECT T0.* FROM OADM T0 LEFT OUTER JOIN OADM T1 ON T0.Code < T1.Code WHERE T1.Code IS NULL";
        private const string selectOCRB = "SELECT T0.* FROM OCRB T0 WHERE T0.\"CardCode\" = N'{0}'";
        private const string selectSeries = "SELECT Series FROM NNM1 WHERE ObjectCode = N'{0}' AND SeriesName = N'{1}'";
        private const string selectDefSeries = "SELECT DfltSeries FROM ONNM WHERE ObjectCode = N'{0}'";
        /// <summary>
        /// {0} is inserted inside IN (...) unquoted, so the caller supplies a ready comma-separated
        /// list of quoted object codes.
        /// </summary>
        private const string selectNNM1 = "SELECT * FROM NNM1 WHERE ObjectCode IN ({0}) AND Indicator = N'{1}'";
        private const string selectUserSignAndSeries = "SELECT UserSign, Series FROM NNM2 WHERE ObjectCode = N'{0}' AND Series = N'{1}'";
        /// <summary>
        /// Returns user field definitions for the given tables. It leaves out any TableID equal to
        /// '@' plus a user table's name or log table name. The '+' string concatenation is T-SQL
        /// syntax.
        /// </summary>
        private const string selectCUFDFields = "select * from \"CUFD\" where \"TableID\" in ({0}) " +
                                                  "AND \"TableID\" not in (select '@'+\"TableName\" from OUTB where \"TableID\" is not null) " +
                                                  "and \"TableID\" not in (select '@'+\"LogTable\" from OUTB where \"LogTable\" is not null)";
        private const string selectPR_CONF = "select * from \"@CT_PR_CONF\"";
        private const string selectNIPByBusinessPartnerCode = "SELECT T0.[LicTradNum] FROM OCRD T0 where T0.[CardCode]=N'{0}'";
        private const string selectAccountByBusinessPartnerCode = "SELECT \"T0\".\"DflAccount\"  FROM \"OCRD\" T0 where \"T0\".\"CardCode\"=N'{0}'";
        private const string selectBankCodeByBusinessPartnerCode = "SELECT \"T0\".\"BankCode\"  FROM \"OCRD\" T0 where \"T0\".\"CardCode\"=N'{0}'";
        /// <summary>
        /// These updates use square brackets and plain quotes rather than N'' literals; {2} is the
        /// CardCode of the row to change.
        /// </summary>
        private const string updatePL_NIP_Status = "update OCRD set [U_VatPLStat] = '{0}',[U_VatPLStatU] = '{1}' where [CardCode] = '{2}'";
        private const string updateEU_NIP_Status = "update OCRD set [U_VatEUStat] = '{0}',[U_VatEUStatU] = '{1}' where [CardCode] = '{2}'";
        /// <summary>
        /// Style 120 formats the date as yyyy-mm-dd hh:mi:ss, and varchar(10) keeps only the
        /// yyyy-mm-dd part.
        /// </summary>
        private const string selectCurrentDBDate = "select convert(varchar(10),getDate(),120)";
        private const string selectJournalEntryTransIDFromPurchaseInvoiceForm = "SELECT T0.\"TransId\" FROM \"OPCH\" T0 where \"T0\".\"DocEntry\"={0}";
        private const string selectCountryBussinessPartner = "SELECT T0.\"Country\" FROM \"OCRD\" T0 where \"T0\".\"CardCode\"=N'{0}'";
        /// <summary>
        /// {2} is matched with LIKE, so any % or _ in the value acts as a wildcard.
        /// </summary>
        private const string selectFactorAcctBankAccount = "SELECT T0.\"U_FactorAcct\" FROM \"OCRB\" T0 where \"T0\".\"CardCode\"=N'{0}' and \"T0\".\"BankCode\"=N'{1}' and \"T0\".\"Account\" like N'{2}'";
        private const string selectFactorAcctBankAccountAbsEntry = "SELECT T0.\"U_FactorAcct\" FROM \"OCRB\" T0 where \"T0\".\"AbsEntry\"={0}";
        private const string selectAcctBankAccountByPayMethCod = "SELECT T0.\"DflAccount\" FROM \"OPYM\" T0 where \"T0\".\"PayMethCod\"=N'{0}'";
        /// <summary>
        /// Gives the next numeric code for a table: codes 1, 2 and 7 give 8, and an empty table
        /// gives 1 through ISNULL. A non-numeric Code makes the CAST fail.
        /// </summary>
        private const string selectNextCodeForTable = "select ISNULL(MAX(CAST(\"Code\" as int)) + 1, 1) from \"{0}\"";
        /// <summary>
        /// The DocNum and TransID placeholders in these queries are unquoted numbers.
        /// </summary>
        private const string selectAccountByPurchaseInvoiceDocNum = "select \"BnkAccount\" from \"OPCH\" where \"DocNum\"= {0}";
        private const string selectBankCodeByPurchaseInvoiceDocNum = "select \"BankCode\" from \"OPCH\" where \"DocNum\"= {0}";
        private const string selectDocEntryByPurchaseInvoiceDocNum = "select \"DocEntry\" from \"OPCH\" where \"DocNum\"= {0}";
        private const string selectDocEntryByJournalEntryDocNum = "select \"Number\" from \"OJDT\" where \"TransID\"= {0}";
        /// <summary>
        /// {0} is the document table name, and the row is selected by DocEntry. The PWZ3 variant
        /// below selects by both IdEntry and DocNum.
        /// </summary>
        private const string updateTableWhiteListResult = "update \"{0}\" set \"U_CT_WL_Date\" = N'{1}',\"U_CT_WL_Entry\" = N'{2}',\"U_CT_WL_Result\" = N'{3}' where \"DocEntry\" = N'{4}'";
        private const string updateTableWZ3WhiteListResult = "update \"PWZ3\" set \"U_CT_WL_Date\" = N'{0}',\"U_CT_WL_Entry\" = N'{1}',\"U_CT_WL_Result\" = N'{2}' where \"IdEntry\" = N'{3}' and \"DocNum\" = N'{4}'";
        private const string updateTableVersionPR_CONF = "update \"@CT_PR_CONF\" set \"U_TableVersion\" = N'{0}'";
        private const string updateJPKTableName_CONF = "update \"@CT_PR_CONF\" set \"U_JPKTableName\" = N'{0}'";
        /// <summary>
        /// \t is a tab inside the SQL text. The VatDate range is inclusive at both ends, with {0}
        /// the start and {1} the end.
        /// </summary>
        private const string selectCardCodeByJPKRange = "SELECT\tT0.\"LicTradNum\", t0.\"CardCode\", t0.\"CardName\" " +
                                                           "FROM \"B1_VatView\" T0 INNER JOIN \"@JPK_VAT_17\" T1 ON T0.\"Code\" = T1.\"U_Kod_VAT\" " +
                                                           "WHERE T0.\"VatDate\" >= N'{0}' AND T0.\"VatDate\" <= N'{1}'";
        private const string selectItemGroups = "SELECT\tT0.\"GroupCode\", t0.\"GroupName\" FROM \"OCRG\" T0";

        /// <summary>
        /// Each property returns its constant unchanged to satisfy IQuery.
        /// </summary>
        public string SelectOADM => selectOADM;

        public string SelectOCRB => selectOCRB;

        public string SelectSeries => selectSeries;

        public string SelectDefSeries => selectDefSeries;

        public string SelectNNM1 => selectNNM1;

        public string SelectUserSignAndSeries => selectUserSignAndSeries;

        public string SelectCUFDFields => selectCUFDFields;
        public string SelectPR_CONF => selectPR_CONF;
        public string SelectNIPByBusinessPartnerCode => selectNIPByBusinessPartnerCode;
        public string SelectAccountByBusinessPartnerCode => selectAccountByBusinessPartnerCode;
        public string SelectBankCodeByBusinessPartnerCode => selectBankCodeByBusinessPartnerCode;
        public string UpdatePL_NIP_Status => updatePL_NIP_Status;
        public string UpdateEU_NIP_Status => updateEU_NIP_Status;
        public string SelectCurrentDBDate => selectCurrentDBDate;
        public string SelectJournalEntryTransIDFromPurchaseInvoiceForm => selectJournalEntryTransIDFromPurchaseInvoiceForm;
        public string SelectCountryBussinessPartner => selectCountryBussinessPartner;
        public string SelectFactorAcctBankAccount => selectFactorAcctBankAccount;
        public string SelectFactorAcctBankAccountAbsEntry => selectFactorAcctBankAccountAbsEntry;
        public string SelectAcctBankAccountByPayMethCod => selectAcctBankAccountByPayMethCod;
        public string SelectNextCodeForTable => selectNextCodeForTable;
        public string SelectAccountByPurchaseInvoiceDocNum => selectAccountByPurchaseInvoiceDocNum;
        public string SelectBankCodeByPurchaseInvoiceDocNum => selectBankCodeByPurchaseInvoiceDocNum;
        public string SelectDocEntryByPurchaseInvoiceDocNum => selectDocEntryByPurchaseInvoiceDocNum;
        public string SelectDocEntryByJournalEntryDocNum => selectDocEntryByJournalEntryDocNum;
        public string UpdateTableWhiteListResult => updateTableWhiteListResult;
        public string UpdateTableWZ3WhiteListResult => updateTableWZ3WhiteListResult;
        public string UpdateTableVersionPR_CONF => updateTableVersionPR_CONF;
        public string UpdateJPKTableName_CONF => updateJPKTableName_CONF;
        public string SelectCardCodeByJPKRange => selectCardCodeByJPKRange;

        public string SelectItemGroups => selectItemGroups;

    }
}
