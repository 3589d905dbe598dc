/*
 * Gathers data for VAT checks of the business partner shown on an open SAP form. It reads form
 * items and the form type through Utils, fetches the partner's tax ID with a SQL query, and builds
 * either a VIES record (ViesInput) or a white-list record (WhiteListCheck) filled with the outcome
 * and audit fields such as user, object type and base entry. Remote checks go through services
 * resolved from the Ninject kernel; their failures are logged and a record is still returned. It
 * also parses white-list JSON into IdWL and reads or sets form titles, releasing COM objects
 * afterwards.
 */
using System;
using System.Linq;
using System.Net.Http;
using Ninject;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Premium.Connections;
using Premium.Data;
using Premium.Data.Structs;
using Premium.Services;
using Premium.Utilities.SAP;

namespace Premium.Utilities
{
    class WhiteListUtility
    {
        public static bool IsValidNipPL(string nip)
        {
            // True for any "PL"-prefixed value, or for one longer than 7 characters starting with
            // a digit; "1234567" has only 7 characters and fails.
            return nip.ToUpper().StartsWith("PL") || (nip.Count() > 7 && Char.IsDigit(nip[0]));
        }

        public static string GetPlainNip(string nip)
        {
            // Uppercasing first means a lowercase "pl" is stripped too, along with every other
            // "PL" occurrence and all spaces.
            return nip.ToUpper().Replace(" ", "").Replace("PL", "");
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubles single quotes so the card code stays inside the quoted SQL literal; null
            // passes through unchanged.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Result of one white-list lookup; all four fields start as empty strings rather than
        /// null.
        /// </summary>
        internal class IdWL
        {
            private string status;
            private string nip;
            private string requestId;
            private string response;

            public string Status { get => status; set => status = value; }
            public string Nip { get => nip; set => nip = value; }
            public string RequestId { get => requestId; set => requestId = value; }
            public string Response { get => response; set => response = value; }

            public IdWL()
            {
                status = string.Empty;
                nip = string.Empty;
                requestId = string.Empty;
                response = string.Empty;
            }
        }

        /// <summary>
        /// Expects a dynamic JSON object with result.entries and result.requestId. Nip is
        /// overwritten by each entry's identifier, so when nothing matches, Nip holds the last
        /// identifier and Status stays empty. On a match, the first subject's statusVat and JSON
        /// are taken. Any exception, such as a missing field or an empty subjects array, is logged
        /// and yields a fresh IdWL with Status "N" and no request id.
        /// </summary>
        public static IdWL GetStatusFromEntries(object json, string nip)
        {
            var id = new IdWL();
            try
            {
                dynamic data = json;
                var entries = data.result.entries;
                // Read before the loop so the request id is kept even when no entry matches.
                id.RequestId = data.result["requestId"];
                foreach (JObject resultEntry in entries)
                {
                    JToken identifier = resultEntry["identifier"];
                    id.Nip = identifier.ToString();
                    if (identifier.ToString().Equals(nip))
                    {
                        JToken subject = resultEntry["subjects"][0];
                        id.Status = (string)subject["statusVat"];
                        id.Response = subject.ToString();
                        return id;
                    }
                }
                return id;
            }
            catch (Exception ex)
            {
                ErrorLogger.LogEx(ex, "Wystąpił błąd w trakcie GetStatusFromEntries");                
                return new IdWL { Status = "N" };
            }
        }

        /// <summary>
        /// Plain pair of the two request records, with no logic of its own.
        /// </summary>
        public class ViesAndWhiteList
        {
            public ViesInput viesInput;
            public WhiteListCheck whiteListCheck;
        }

        /// <summary>
        /// Form item "8" must hold an integer, because Int32.Parse of it runs outside the try and a
        /// FormatException would reach the caller; item "4" supplies the card code.
        /// </summary>
        public static Data.Structs.ViesInput GetViesInput(IKernel kernel, string uid, bool autoCheck = true)
        {
            var viesInput = new ViesInput();
            var bpcode = Utils.GetTextFromForm(kernel, "8", uid);
            var cardCode = Utils.GetTextFromForm(kernel, "4", uid);
            var objName = Utils.GetObjectTypeByFormType(Utils.GetFormType(kernel, uid));
            var application = kernel.Get<SAPConnection>().application;
            var userSign = kernel.Get<Common>().GetUserID(ref application);

            string taxId = kernel.Get<Common>().readValueFromRecord(
                string.Format(SAPConnection.Query.SelectNIPByBusinessPartnerCode, EscapeSqlLiteral(cardCode)), true);
            var idcode = Common.getIDCodeFromNIPEU(taxId);

            // This early return fills only RequestResponse; every other field keeps its default.
            if (idcode == null || string.IsNullOrEmpty(idcode.ID))
            {
                return new ViesInput { RequestResponse = "Nie podano NIP" };
            }
            idcode.CardCode = cardCode;
           
            VIESCheckVatService.VIESVatModel result = null;

            try
            {
                if (autoCheck)
                {
                    result = kernel.Get<VIESService>().GetVIESVatModel(idcode.CountryCode,
                                                           Premium.DataValidation.Polish.Validators.TrimNipOrRegon(idcode.ID), 1);
                }
            }
            catch (Exception ex)
            {
                // The fallback model is built from the country code, the trimmed ID, the current
                // time and a false flag, so a record is still produced after a failed remote call.
                ErrorLogger.LogEx(ex, "GetViesInput");
                result = new VIESCheckVatService.VIESVatModel(idcode.CountryCode, 
                                                          Premium.DataValidation.Polish.Validators.TrimNipOrRegon(idcode.ID),
                                                          DateTime.Now,
                                                          false, string.Empty, string.Empty, string.Empty);
            }

            viesInput.CheckType = "V";
            viesInput.BaseEntry = Int32.Parse(bpcode);
            viesInput.ObjectType = objName;
            // The reference text is fixed here, whatever form the check came from.
            viesInput.Ref = "Automatic ADD on Sales Quotation";
            viesInput.UserSign = userSign;
            viesInput.RequestedTax = taxId;
            viesInput.RequestedCardCode = cardCode;
            // With autoCheck false, result stays null: no request identifier, and the result is "N".
            viesInput.RequestIdentifier = result?.RequestIdentifier;
            viesInput.RequestResponse = JsonConvert.SerializeObject(result, Formatting.Indented);
            // "Y" only when a result exists and is valid; a null or invalid result gives "N".
            viesInput.Result = result != null ? result.Valid ? "Y" : "N" : "N";
            return viesInput;
        }

        /// <summary>
        /// Unlike GetViesInput, the guard below tests the raw tax ID length (at least 10
        /// characters) rather than the parsed ID, and it logs the rejected value.
        /// </summary>
        public static WhiteListCheck GetWLInput(IKernel kernel, string uid, bool autoCheck, string objectName)
        {
            // Built with the kernel so GetWH can resolve WhiteListService. GetWH returns a new
            // instance that replaces this one, and the audit fields below are then set on
            // whichever instance is held.
            var check = new WhiteListCheck(kernel);
            var bpcode = Utils.GetTextFromForm(kernel, "8", uid);
            var cardCode = Utils.GetTextFromForm(kernel, "4", uid);
            var objName = Utils.GetObjectTypeByFormType(Utils.GetFormType(kernel, uid));
            var application = kernel.Get<SAPConnection>().application;
            var userSign = kernel.Get<Common>().GetUserID(ref application);

            string taxId = kernel.Get<Common>().readValueFromRecord(
                string.Format(SAPConnection.Query.SelectNIPByBusinessPartnerCode, EscapeSqlLiteral(cardCode)), true);
            var idcode = Common.getIDCodeFromNIPEU(taxId);

            if (idcode == null || taxId.Length < 10)
            {
                ErrorLogger.LogInfo($"GetWLInput: (TaxID {taxId})");
                // The early-return record is created without a kernel, so GetWH cannot be called
                // on it.
                return new WhiteListCheck { RequestResponse = "Nie podano NIP" };
            }
            idcode.CardCode = cardCode;

            try
            {
                if (autoCheck)
                {
                    ErrorLogger.LogInfo($"GetWLInput: (CardCode {cardCode} ObjectType {objName} TaxID {taxId})");
                    check = check.GetWH(new WhiteListInput { CardCode = cardCode, ObjectType = objName, TaxID = taxId, Account = "" });
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.LogEx(ex, "GetWLInput");
            }

            check.RequestedAccount = string.Empty;
            // Parsed outside the try, so a non-numeric item "8" throws to the caller.
            check.BaseEntry = Int32.Parse(bpcode);
            check.ObjectType = objName;
            check.UserSign = userSign;
            check.RequestedNIP = taxId;
            check.AddonVersion = Common.AddonVersion;
            // Refe uses the caller-supplied objectName, unlike the fixed reference text in
            // GetViesInput.
            check.Refe = "Automatic ADD on " + objectName;
            check.RequestedBP = idcode.CardCode;
            check.AccountStatus = string.Empty;  

            return check;
        }

        /// <summary>
        /// Returning inside try still runs the finally, so both COM objects are released before the
        /// title reaches the caller.
        /// </summary>
        public static string GetFormTitle(IKernel kernel, string formuid)
        {
            SAPbouiCOM.Forms _SboForms = null;
            SAPbouiCOM.Form _SboComponentForm = null;

            try
            {
                _SboForms = kernel.Get<SAPConnection>().application.Forms;
                _SboComponentForm = _SboForms.Item(formuid);
                return _SboComponentForm.Title;
            }
            finally
            {
                Memory.ReleaseComObject(_SboComponentForm, _SboForms);
            }
        }

        public static void SetFormTitle(IKernel kernel, string formuid, string title)
        {
            SAPbouiCOM.Forms _SboForms = null;
            SAPbouiCOM.Form _SboComponentForm = null;

            try
            {
                _SboForms = kernel.Get<SAPConnection>().application.Forms;
                _SboComponentForm = _SboForms.Item(formuid);
                // Freezing prevents redraws while the title changes; Refresh then redraws the form
                // once.
                _SboComponentForm.Freeze(true);
                _SboComponentForm.Title = title;
                _SboComponentForm.Refresh();
            }
            finally
            {
                // Skipped if the form lookup failed, because the form is still null here.
                _SboComponentForm?.Freeze(false);
                Memory.ReleaseComObject(_SboComponentForm, _SboForms);
            }
        }

        /// <summary>
        /// Data record for one white-list check, with GetWH to run the remote lookup.
        /// </summary>
        public class WhiteListCheck
        {
            /// <summary>
            /// Stays null when the parameterless constructor is used, so GetWH works only on
            /// instances built with a kernel.
            /// </summary>
            private readonly IKernel kernel;

            private int userSign;
            private DateTime createDate;
            private DateTime createTime;
            private DateTime requestDate;
            private string requestedBP;
            private string requestedAccount;
            private string requestedNIP;
            private string requestResponse;
            private string requestToken;
            private string objectType;
            private int baseEntry;
            private string baseCode;
            private int baseLine;
            private int transId;
            private string refe;
            private string accountStatus;
            private string vatNipStatus;
            private string addonVersion;

            public int UserSign { get => userSign; set => userSign = value; }
            public DateTime CreateDate { get => createDate; set => createDate = value; }
            public DateTime CreateTime { get => createTime; set => createTime = value; }
            public DateTime RequestDate { get => requestDate; set => requestDate = value; }
            public string RequestedBP { get => requestedBP; set => requestedBP = value; }
            public string RequestedAccount { get => requestedAccount; set => requestedAccount = value; }
            public string RequestedNIP { get => requestedNIP; set => requestedNIP = value; }
            public string RequestResponse { get => requestResponse; set => requestResponse = value; }
            public string RequestToken { get => requestToken; set => requestToken = value; }
            public string ObjectType { get => objectType; set => objectType = value; }
            public int BaseEntry { get => baseEntry; set => baseEntry = value; }
            public string BaseCode { get => baseCode; set => baseCode = value; }
            public int BaseLine { get => baseLine; set => baseLine = value; }
            public int TransId { get => transId; set => transId = value; }
            public string Refe { get => refe; set => refe = value; }
            public string AccountStatus { get => accountStatus; set => accountStatus = value; }
            public string VatNipStatus { get => vatNipStatus; set => vatNipStatus = value; }
            public string AddonVersion { get => addonVersion; set => addonVersion = value; }

            public WhiteListCheck(IKernel kernel)
            {
                this.kernel = kernel;                
            }

            public WhiteListCheck()
            {
            }

            /// <summary>
            /// Calls CheckOneAccount once and copies its account status, raw response, VAT status
            /// as text and request id into a new instance. RequestDate and CreateDate are both set
            /// to now; all other fields keep their defaults for the caller to fill.
            /// </summary>
            public WhiteListCheck GetWH(WhiteListInput whiteInputParam)
            {
                var obj = new WhiteListCheck();
                var result = kernel.Get<WhiteListService>().CheckOneAccount(whiteInputParam);
                obj.RequestDate = DateTime.Now;
                obj.CreateDate = DateTime.Now;
                obj.AccountStatus = result.AccountStatus;
                obj.requestResponse = result.Response;
                obj.vatNipStatus = result.VatNipStatus.ToString();
                obj.requestToken = result.RequestID;

                return obj;
            }
        }
    }
}
