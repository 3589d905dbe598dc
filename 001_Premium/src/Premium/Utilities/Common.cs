/*
 * Gives access to the SAP Business One database through the SAPConnection taken from the kernel.
 * readCustomConfig loads the configuration row into PremiumConf, the settings that
 * WhiteListService reads for the service address, along with the static licence server fields.
 * readValueFromRecord runs single-value queries for the date and user helpers, and InsertWLLog
 * writes one record per check through the log table's GeneralService. Until readCustomConfig has
 * run successfully, PremiumConf holds defaults and the licence fields hold "localhost" and
 * "30002". Every COM object these methods obtain is released in a finally block.
 */
using System;
using System.Globalization;
using Ninject;
using Premium.Connections;
using Premium.Data;
using Premium.Data.Structs;
using Premium.Queries;
using Premium.Utilities.SAP;
using SAPbobsCOM;

namespace Premium.Utilities
{
    /// <summary>
    /// Shared helpers: the configuration row "01" of CT_PR_CONF, the current user and date, and the
    /// check log kept in the CT_WL_Log document table.
    /// </summary>
    public class Common
    {
        public const string ConfTable = "CT_PR_CONF";
        public const string LogTable = "CT_WL_Log";

        /// <summary>
        /// These are static and shared by all instances; readCustomConfig overwrites them.
        /// </summary>
        public static string LicSerAd = "localhost";
        public static string LicSerPr = "30002";
        public static string AddonVersion = Utils.GetArdVersion();

        IKernel kernel;

        /// <summary>
        /// A whole new object replaces this one, so a failure partway through reading leaves the
        /// previous configuration in place.
        /// </summary>
        public PremiumConf PremiumConf { get; private set; } = new PremiumConf();

        public Common(IKernel kernel)
        {
            this.kernel = kernel;
        }

        /// <summary>
        /// Reads row "01" of CT_PR_CONF into PremiumConf and the licence server address.
        /// </summary>
        public void readCustomConfig()
        {
            // Declared outside the try so the finally block can release it.
            Recordset rs = null;
            try
            {
                rs = kernel.Get<SAPConnection>().Company.GetBusinessObject(BoObjectTypes.BoRecordset);
                rs.DoQuery(SAPConnection.Query.SelectPR_CONF);
                // With no configuration row, PremiumConf and the licence fields keep their earlier
                // values.
                if (rs.RecordCount == 0)
                    return;
                Fields f = rs.Fields;
                // Only exactly "Y" is true. "y", "N", and a null or empty value all give false.
                Func<string, bool> yes = name => Convert.ToString(f.Item(name).Value) == "Y";
                var conf = new PremiumConf
                {
                    EnWebSvcCheck = yes("U_EnWebSvc"),
                    EnVatCheck = yes("U_EnVatCheck"),
                    EnViesCheck = yes("U_EnViesCheck"),
                    EnRegonGus = yes("U_EnRegonGus"),
                    EnNipGus = yes("U_EnNipGus"),
                    EnNipGusPrefix = yes("U_EnNipGusP"),
                    EnCpSeries = yes("U_EnCpSeries"),
                    EnUDOLine = yes("U_EnUDOLine"),
                    EnCrystalPrint = yes("U_EnCrystal"),
                    EnWhiteList = yes("U_EnWList"),
                    EnCostAccounting = yes("U_EnCA"),
                    EnUserFieldsUpdater = yes("U_EnUserFldUpd"),
                    EnAutomaticCheckVIESOnWz = yes("U_EnAuViesWz"),
                    JpkTableName = Convert.ToString(f.Item("U_JPKTableName").Value),
                    CT_WL_Amount = Convert.ToSingle(f.Item("U_CT_WL_Amount").Value),
                    CT_WM_MFAPI_Addr = Convert.ToString(f.Item("U_CT_WM_MFAPI_Addr").Value),
                    TableVersion = Convert.ToString(f.Item("U_TableVersion").Value)
                };
                PremiumConf = conf;
                string address = Convert.ToString(f.Item("U_LicSerAd").Value);
                string port = Convert.ToString(f.Item("U_LicSerPr").Value);
                // An empty column falls back to the same defaults the static fields start with.
                LicSerAd = address == "" ? "localhost" : address;
                LicSerPr = port == "" ? "30002" : port;
            }
            finally
            {
                Memory.ReleaseComObject(rs);
            }
        }

        /// <summary>
        /// The first column of the first row, or "" when there is none. With silent, an error is
        /// logged and "" returned instead of thrown.
        /// </summary>
        public string readValueFromRecord(string query, bool silent)
        {
            Recordset rs = null;
            try
            {
                rs = kernel.Get<SAPConnection>().Company.GetBusinessObject(BoObjectTypes.BoRecordset);
                rs.DoQuery(query);
                // An empty result gives "". Otherwise the first column of the first row is
                // converted to text.
                return rs.RecordCount == 0 ? "" : Convert.ToString(rs.Fields.Item(0).Value);
            }
            catch (Exception ex) when (silent)
            {
                // Without silent, the exception filter does not match, so the exception
                // propagates, and the recordset is still released.
                ErrorLogger.LogEx(ex, query);
                return "";
            }
            finally
            {
                Memory.ReleaseComObject(rs);
            }
        }

        public DateTime GetCurrentDBDate()
        {
            // The query's text must be exactly year-month-day with dashes. "" (no row) throws
            // FormatException.
            return DateTime.ParseExact(readValueFromRecord(SAPConnection.Query.SelectCurrentDBDate, false), "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public int GetUserID(ref SAPbouiCOM.Application application)
        {
            // Doubling quotes keeps a user name inside the SQL literal; for example, a'b becomes
            // a''b.
            string userCode = application.Company.UserName.Replace("'", "''");
            // An unknown user gives "", and int.Parse throws.
            return int.Parse(readValueFromRecord(string.Format(MutualQueries.SelectUserID, userCode), false));
        }

        /// <summary>
        /// Splits a tax number into its country prefix and number; a number without a letter prefix
        /// is Polish. Returns null for an empty number.
        /// </summary>
        public static IDCode getIDCodeFromNIPEU(string taxId)
        {
            if (string.IsNullOrWhiteSpace(taxId))
                return null;
            // " de 123-456 " becomes "DE123456", giving country "DE" and ID "123456". The Length >
            // 2 test makes a bare "DE" a Polish ID "DE".
            string id = taxId.Trim().Replace(" ", "").Replace("-", "").ToUpper();
            if (id.Length > 2 && char.IsLetter(id[0]) && char.IsLetter(id[1]))
                return new IDCode { CountryCode = id.Substring(0, 2), ID = id.Substring(2) };
            return new IDCode { CountryCode = "PL", ID = id };
        }

        /// <summary>
        /// Adds one check to the CT_WL_Log document table and returns its DocEntry.
        /// </summary>
        public int InsertWLLog(int userSign, DateTime createDate, DateTime createTime, DateTime requestDate, string requestedBP,
            string requestedAccount, string requestedNIP, string requestResponse, string requestToken, string objectType,
            int baseEntry, string baseCode, int baseLine, int transId, string refe, string accountStatus, string vatNipStatus, string addonVersion)
        {
            CompanyService companyService = null;
            GeneralService generalService = null;
            GeneralData data = null;
            GeneralDataParams result = null;
            try
            {
                companyService = kernel.Get<SAPConnection>().Company.GetCompanyService();
                generalService = companyService.GetGeneralService(LogTable);
                data = generalService.GetDataInterface(GeneralServiceDataInterfaces.gsGeneralData);
                data.SetProperty("U_UserSign", userSign);
                // Only the date part is stored here; createTime is passed whole.
                data.SetProperty("U_CreateDate", createDate.Date);
                data.SetProperty("U_CreateTime", createTime);
                data.SetProperty("U_RequestDate", requestDate);
                // Null strings are written as "".
                data.SetProperty("U_RequestedBP", requestedBP ?? "");
                data.SetProperty("U_RequestedAccount", requestedAccount ?? "");
                data.SetProperty("U_RequestedNIP", requestedNIP ?? "");
                data.SetProperty("U_RequestResponse", requestResponse ?? "");
                data.SetProperty("U_RequestToken", requestToken ?? "");
                data.SetProperty("U_ObjectType", objectType ?? "");
                data.SetProperty("U_BaseEntry", baseEntry);
                data.SetProperty("U_BaseCode", baseCode ?? "");
                data.SetProperty("U_BaseLine", baseLine);
                data.SetProperty("U_TransId", transId);
                data.SetProperty("U_Ref", refe ?? "");
                data.SetProperty("U_AccountStatus", accountStatus ?? "");
                data.SetProperty("U_VatNipStatus", vatNipStatus ?? "");
                data.SetProperty("U_Version", addonVersion ?? "");
                result = generalService.Add(data);
                // Add returns the new record's parameters, and DocEntry is read from them.
                return Convert.ToInt32(result.GetProperty("DocEntry"));
            }
            finally
            {
                // Releases the objects in reverse order of creation, also when Add or SetProperty
                // throws.
                Memory.ReleaseComObject(result, data, generalService, companyService);
            }
        }

        /// <summary>
        /// Logs a VIES or VAT status check: the tax number, the answer and the result (Y/N).
        /// </summary>
        public int InsertVLLog(ViesInput vi)
        {
            // A VIES or VAT check has no account, base line or transaction, so these are "", 0 and
            // 0. The check type goes into the account status column and the result into the VAT
            // status column.
            return InsertWLLog(vi.UserSign, vi.CreateDate, vi.CreateTime, DateTime.Now, vi.RequestedCardCode, "", vi.RequestedTax,
                vi.RequestResponse, vi.RequestIdentifier, vi.ObjectType, vi.BaseEntry, vi.BaseCode, 0, 0,
                vi.Ref, vi.CheckType, vi.Result, AddonVersion);
        }
    }
}
