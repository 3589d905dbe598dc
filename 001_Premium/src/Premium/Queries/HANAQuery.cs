/*
 * Keeps SAP HANA SQL statements as constant templates and hands each one out unchanged through a
 * read-only property, so callers get the same text every time. Placeholders such as {0} stay in
 * the text and must be filled, for example with string.Format, before a statement is sent;
 * templates without placeholders can run as they are. Identifiers are double-quoted, so HANA
 * matches them case-sensitively, and N'...' literals are Unicode strings. The templates both read
 * from and update several tables.
 */
using SyroRix.Data.Enumerators;

namespace Premium.Queries
{
    public class HANAQuery : IQuery
    {
        // common tables
        private const string selectOADM = "SELECT T0.* FROM OADM T0 LEFT OUTER JOIN OADM T1 ON T0.\"Code\" < T1.\"Code\" WHERE T1.\"Code\" IS NULL";
        /// <summary>
        /// Returns every OCRB row for the card code in {0}; there is no other filter, so several
        /// rows can come back.
        /// </summary>
        private const string selectOCRB = "SELECT T0.* FROM OCRB T0 WHERE T0.\"CardCode\" = N'{0}'";

        /// <summary>
        /// Matches object code {0} and series name {1} together; an unknown pair yields an empty
        /// result, not an error.
        /// </summary>
        private const string selectSeries = "SELECT \"Series\" FROM NNM1 WHERE \"ObjectCode\" = N'{0}' AND \"SeriesName\" = N'{1}'";
        private const string selectDefSeries = "SELECT \"DfltSeries\" FROM ONNM WHERE \"ObjectCode\" = N'{0}'";
        /// <summary>
        /// {0} sits inside IN (...) without quotes, so the caller must pass a ready comma-separated
        /// list with its own quoting, such as N'A',N'B'. {1} is compared as a Unicode string.
        /// </summary>
        private const string selectNNM1 = "SELECT * FROM NNM1 WHERE \"ObjectCode\" IN ({0}) AND \"Indicator\" = N'{1}'";
        private const string selectUserSignAndSeries = "SELECT \"UserSign\", \"Series\" FROM NNM2 WHERE \"ObjectCode\" = N'{0}' AND \"Series\" = N'{1}'";
        private const string selectCUFDFields = "select * from \"CUFD\" where \"TableID\" in ({0}) AND \"TableID\" not in (select '@'||\"TableName\" from OUTB where \"TableID\" is not null)" +

            " and \"TableID\" not in (select '@'||\"LogTable\" from OUTB where \"LogTable\" is not null)";

        /// <summary>
        /// No WHERE clause, so every row of the table is returned.
        /// </summary>
        private const string selectPR_CONF = "select * from \"@CT_PR_CONF\"";
        //PL VATID
        private const string selectNIPByBusinessPartnerCode = "SELECT \"T0\".\"LicTradNum\"  FROM \"OCRD\" T0 where \"T0\".\"CardCode\"=N'{0}'";
        /// <summary>
        /// This template and the next each read one OCRD column for card code {0}; a code that does
        /// not exist gives no row.
        /// </summary>
        private const string selectAccountByBusinessPartnerCode = "SELECT \"T0\".\"DflAccount\"  FROM \"OCRD\" T0 where \"T0\".\"CardCode\"=N'{0}'";
        private const string selectBankCodeByBusinessPartnerCode = "SELECT \"T0\".\"BankCode\"  FROM \"OCRD\" T0 where \"T0\".\"CardCode\"=N'{0}'";
        //update
        private const string updatePL_NIP_Status = "update \"OCRD\" set \"U_VatPLStat\" = N'{0}',\"U_VatPLStatU\" = N'{1}' where \"CardCode\" = N'{2}'";
        /// <summary>
        /// Sets {0} and {1} into the two U_VatEU columns of every OCRD row whose CardCode equals
        /// {2}; all three values are sent as Unicode string literals.
        /// </summary>
        private const string updateEU_NIP_Status = "update \"OCRD\" set \"U_VatEUStat\" = N'{0}',\"U_VatEUStatU\" = N'{1}' where \"CardCode\" = N'{2}'";

        //date
        private const string selectCurrentDBDate = "SELECT TO_VARCHAR(TO_DATE(NOW ()), 'YYYY-MM-DD') \"to varchar(10)\" FROM DUMMY";
        /// <summary>
        /// {0} is inserted without quotes, so the caller must supply a numeric DocEntry.
        /// </summary>
        private const string selectJournalEntryTransIDFromPurchaseInvoiceForm = "SELECT T0.\"TransId\" FROM \"OPCH\" T0 where \"T0\".\"DocEntry\"={0}";

        private const string selectCountryBussinessPartner = "SELECT T0.\"Country\" FROM \"OCRD\" T0 where \"T0\".\"CardCode\"=N'{0}'";
        /// <summary>
        /// {2} is compared with LIKE, so % and _ in the argument act as wildcards; without them it
        /// behaves as an exact match.
        /// </summary>
        private const string selectFactorAcctBankAccount = "SELECT T0.\"U_FactorAcct\" FROM \"OCRB\" T0 where \"T0\".\"CardCode\"=N'{0}' and \"T0\".\"BankCode\"=N'{1}' and \"T0\".\"Account\" like N'{2}' ";
        /// <summary>
        /// {0} is unquoted and must be a numeric AbsEntry.
        /// </summary>
        private const string selectFactorAcctBankAccountAbsEntry = "SELECT T0.\"U_FactorAcct\" FROM \"OCRB\" T0 where \"T0\".\"AbsEntry\"={0}";
        private const string selectAcctBankAccountByPayMethCod = "SELECT T0.\"DflAccount\" FROM \"OPYM\" T0 where \"T0\".\"PayMethCod\"=N'{0}'";

        /// <summary>
        /// Casts every Code to int and adds one to the maximum. Codes '1', '2' and '7' give 8. On
        /// an empty table MAX is NULL and IFNULL turns the result into 1. Each Code must be
        /// castable to an integer. {0} goes inside double quotes, so the table name must match its
        /// exact case.
        /// </summary>
        private const string selectNextCodeForTable = "select IFNULL(MAX(CAST(\"Code\" as int)) + 1, 1) from \"{0}\"";

        /// <summary>
        /// This template and the next three take an unquoted numeric {0}. The fourth filters OJDT
        /// on TransId and returns its Number column.
        /// </summary>
        private const string selectAccountByPurchaseInvoiceDocNum = "select \"BnkAccount\" from \"OPCH\" where \"DocNum\"= {0}";
        private const string selectDocEntryByPurchaseInvoiceDocNum = "select \"DocEntry\" from \"OPCH\" where \"DocNum\"= {0}";
        private const string selectBankCodeByPurchaseInvoiceDocNum = "select \"BankCode\" from \"OPCH\" where \"DocNum\"= {0}";
        private const string selectDocEntryByJournalEntryDocNum = "select \"Number\" from \"OJDT\" where \"TransId\"= {0}";
        /// <summary>
        /// {0} is the table name and goes inside double quotes. {1} to {3} fill the three U_CT_WL
        /// columns. The row is chosen by DocEntry = {4}, which is passed as a Unicode string
        /// literal.
        /// </summary>
        private const string updateTableWhiteListResult = "update \"{0}\" set \"U_CT_WL_Date\" = N'{1}',\"U_CT_WL_Entry\" = N'{2}',\"U_CT_WL_Result\" = N'{3}' where \"DocEntry\" = N'{4}'";
        /// <summary>
        /// The table is fixed here, and a row is updated only when both IdEntry {3} and DocNum {4}
        /// match.
        /// </summary>
        private const string updateTableWZ3WhiteListResult = "update \"PWZ3\" set \"U_CT_WL_Date\" = N'{0}',\"U_CT_WL_Entry\" = N'{1}',\"U_CT_WL_Result\" = N'{2}' where \"IdEntry\" = N'{3}' and \"DocNum\" = N'{4}'";

        /// <summary>
        /// No WHERE clause, so every row of the table receives the new version; the next template
        /// does the same.
        /// </summary>
        private const string updateTableVersionPR_CONF = "update \"@CT_PR_CONF\" set \"U_TableVersion\" = N'{0}'";
        private const string updateJPKTableName_CONF = "update \"@CT_PR_CONF\" set \"U_JPKTableName\" = N'{0}'";
        /// <summary>
        /// The inner join keeps only view rows whose Code appears in U_Kod_VAT. The VatDate range
        /// {0}..{1} is inclusive at both ends, and with no DISTINCT a partner can appear once per
        /// matching row.
        /// </summary>
        private const string selectCardCodeByJPKRange = "SELECT\tT0.\"LicTradNum\", t0.\"CardCode\", t0.\"CardName\" FROM \"B1_VatView\" T0 INNER JOIN \"@JPK_VAT_17\" T1 ON T0.\"Code\" = T1.\"U_Kod_VAT\" WHERE T0.\"VatDate\" >= N'{0}' AND T0.\"VatDate\" <= N'{1}'";
        private const string selectItemGroups = "SELECT\tT0.\"GroupCode\", t0.\"GroupName\" FROM \"OCRG\" T0";
        /// <summary>
        /// Each property below returns its constant unchanged; no formatting happens here, so the
        /// text still contains its placeholders.
        /// </summary>
        public string SelectOADM
        {
            get
            {
                return selectOADM;
            }
        }

        public string SelectOCRB
        {
            get
            {
                return selectOCRB;
            }
        }



        public string SelectSeries
        {
            get
            {
                return selectSeries;
            }
        }

        public string SelectDefSeries
        {
            get
            {
                return selectDefSeries;
            }
        }

        public string SelectNNM1
        {
            get
            {
                return selectNNM1;
            }
        }

        public string SelectUserSignAndSeries
        {
            get
            {
                return selectUserSignAndSeries;
            }
        }

        public string SelectCUFDFields
        {
            get
            {
                return selectCUFDFields;
            }
        }

        public string SelectPR_CONF
        {
            get
            {
                return selectPR_CONF;
            }
        }

        public string SelectNIPByBusinessPartnerCode
        {
            get
            {
                return selectNIPByBusinessPartnerCode;
            }
        }

        public string SelectAccountByBusinessPartnerCode
        {
            get
            {
                return selectAccountByBusinessPartnerCode;
            }
        }

        public string SelectBankCodeByBusinessPartnerCode
        {
            get
            {
                return selectBankCodeByBusinessPartnerCode;
            }
        }

        public string UpdatePL_NIP_Status
        {
            get
            {
                return updatePL_NIP_Status;
            }
        }

        public string UpdateEU_NIP_Status
        {
            get
            {
                return updateEU_NIP_Status;
            }
        }

        public string SelectCurrentDBDate
        {
            get
            {
                return selectCurrentDBDate;
            }
        }

        public string SelectJournalEntryTransIDFromPurchaseInvoiceForm
        {
            get
            {
                return selectJournalEntryTransIDFromPurchaseInvoiceForm;
            }
        }

        public string SelectCountryBussinessPartner
        {
            get
            {
                return selectCountryBussinessPartner;
            }
        }

        public string SelectFactorAcctBankAccount
        {
            get
            {
                return selectFactorAcctBankAccount;
            }
        }

        public string SelectFactorAcctBankAccountAbsEntry
        {
            get
            {
                return selectFactorAcctBankAccountAbsEntry;
            }
        }

        public string SelectAcctBankAccountByPayMethCod
        {
            get
            {
                return selectAcctBankAccountByPayMethCod;
            }
        }

        public string SelectNextCodeForTable
        {
            get
            {
                return selectNextCodeForTable;
            }
        }

        public string SelectAccountByPurchaseInvoiceDocNum
        {
            get
            {
                return selectAccountByPurchaseInvoiceDocNum;
            }
        }        

        public string SelectDocEntryByPurchaseInvoiceDocNum
        {
            get
            {
                return selectDocEntryByPurchaseInvoiceDocNum;
            }
        }

        public string SelectBankCodeByPurchaseInvoiceDocNum
        {
            get
            {
                return selectBankCodeByPurchaseInvoiceDocNum;
            }
        }

        public string SelectDocEntryByJournalEntryDocNum
        {
            get
            {
                return selectDocEntryByJournalEntryDocNum;
            }
        }

        public string UpdateTableWhiteListResult
        {
            get
            {
                return updateTableWhiteListResult;
            }
        }

        public string UpdateTableWZ3WhiteListResult
        {
            get
            {
                return updateTableWZ3WhiteListResult;
            }
        }

        public string UpdateTableVersionPR_CONF
        {
            get
            {
                return updateTableVersionPR_CONF;
            }
        }
                
        public string UpdateJPKTableName_CONF
        {
            get
            {
                return updateJPKTableName_CONF;
            }
        }

        public string SelectCardCodeByJPKRange
        {
            get
            {
                return selectCardCodeByJPKRange;
            }
        }

        public string SelectItemGroups
        {
            get
            {
                return selectItemGroups;
            }
        }

    }
}
