/*
 * Checks a taxpayer's VAT status, and optionally whether a bank account is registered to that
 * taxpayer, through a REST service whose address is read from configuration on every call.
 * CheckOneAccount first checks the account locally and returns early when it fails. Otherwise it
 * calls Get, reads the JSON "result" object and maps the VAT status and account presence to a
 * WhiteListEnum through Outcome. Get turns HTTP failures into exceptions, and CheckOneAccount
 * converts each of them back into a result, so callers receive statuses rather than exceptions.
 * All instances share one static HttpClient.
 */
using System;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ninject;
using Premium.Data.Enumerations;
using Premium.Data.Structs;
using Premium.Data.WhiteListResultObjects;
using Premium.Exceptions;
using Premium.Utilities;

namespace Premium.Services
{
    /// <summary>
    /// Checks a tax number, and a bank account when one is given, against the MF white list REST
    /// API at U_CT_WM_MFAPI_Addr of the current configuration.
    /// </summary>
    public class WhiteListService
    {
        public static string KONTO_FIGURUJE_W_WYKAZIE = "Konto figuruje w wykazie";
        public static string PRZEKROCZONO_LIMIT_ZAPYTAN = "Przekroczono limit zapytań do Białej listy";
        /// <summary>
        /// Shared by every instance and call. When the 30-second timeout expires, GetAsync throws,
        /// Get wraps that as WhiteListNoResponse, and the check ends with the Error outcome.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        IKernel kernel;

        public WhiteListService(IKernel kernel)
        {
            this.kernel = kernel;
        }

        /// <summary>
        /// Never throws for service failures: they come back as LimitExceed, Format (HTTP 400) or
        /// Error with "Weryfikacja niemożliwa" in both statuses and the server reply in Response.
        /// </summary>
        public WhiteListResult CheckOneAccount(WhiteListInput input)
        {
            // The result is filled before any check, so the early returns below still carry the
            // BP, the NIP and the account. The NIP goes through GetPlainNip and then has its
            // dashes removed.
            var result = new WhiteListResult
            {
                RequestedBP = input.CardCode ?? string.Empty,
                Nip = WhiteListUtility.GetPlainNip(input.TaxID ?? string.Empty).Replace("-", ""),
                Account = input.Account ?? string.Empty
            };
            string account = VerifyIBAN.GetCleanNumerRachunku(result.Account);
            // An empty cleaned account means none was given, and only the tax number is checked. A
            // length such as 25 is rejected here without calling the service, and VatNipStatus
            // stays empty.
            if (account.Length > 0 && account.Length != 26)
            {
                return Outcome(result, WhiteListEnum.KontoMaNieprawidlowaDlugosc, string.Empty, WhiteListResult.WH_CONTAIN_NIEPRAWIDLOWY_NUMER_KONTA_BANKOWEGO);
            }
            // This is reached only with exactly 26 characters; a number that fails VerifyNRB gives
            // Format with the same account message.
            if (account.Length > 0 && !VerifyIBAN.VerifyNRB(account))
            {
                return Outcome(result, WhiteListEnum.Format, string.Empty, WhiteListResult.WH_CONTAIN_NIEPRAWIDLOWY_NUMER_KONTA_BANKOWEGO);
            }

            string fail = WhiteListResult.SPRAWDZENIE_Weryfikacja_niemozliwa;
            try
            {
                // The date is sent as four-digit year, month and day joined by dashes. Response is
                // stored before parsing, so a deserialize error still keeps the body the server
                // sent.
                result.Response = Get($"search/nip/{result.Nip}?date={input.VDate:yyyy-MM-dd}");
                Subject subject;
                try
                {
                    // JObject.Parse throws a JsonException on malformed text, which is rewrapped
                    // below. The "as" cast gives null when "result" is missing or is not an
                    // object.
                    JObject res = JObject.Parse(result.Response)["result"] as JObject;
                    if (res == null)
                    {
                        throw new WhiteListDeserializeError("Brak elementu result w odpowiedzi.");
                    }
                    result.RequestID = res["requestId"]?.ToString() ?? string.Empty;
                    subject = res["subject"]?.ToObject<Subject>();
                }
                catch (JsonException ex)
                {
                    throw new WhiteListDeserializeError(ex.Message);
                }

                // This is computed before the subject check so both returns can use it. Membership
                // is an exact match against the cleaned 26-character number.
                string accountStatus = account.Length == 0 ? WhiteListResult.SPRAWDZENIE_NIEMOZLIWE_BRAK_KONTA_BANKOWEGO
                    : subject?.accountNumbers != null && subject.accountNumbers.Contains(account) ? KONTO_FIGURUJE_W_WYKAZIE
                    : WhiteListResult.KONTO_NIE_FIGURUJE_W_WYKAZIE;
                if (subject == null)
                {
                    return Outcome(result, WhiteListEnum.BrakInformacjiOPodmiocie, WhiteListResult.KONTO_NIE_FIGURUJE_W_WYKAZIE, accountStatus);
                }
                // Order matters. "Zwolniony" wins first, then any status other than "Czynny" (null
                // included). Only then is the account considered. With no account given,
                // accountStatus is the no-account message, not KONTO_NIE_FIGURUJE_W_WYKAZIE, so an
                // active taxpayer gives WynikPozytywny.
                WhiteListEnum outcome = subject.statusVat == "Zwolniony" ? WhiteListEnum.Zwolniony
                    : subject.statusVat != "Czynny" ? WhiteListEnum.VatNieaktywny
                    : accountStatus == WhiteListResult.KONTO_NIE_FIGURUJE_W_WYKAZIE ? WhiteListEnum.KontoNiezgodne
                    : WhiteListEnum.WynikPozytywny;
                return Outcome(result, outcome, subject.statusVat ?? string.Empty, accountStatus);
            }
            catch (WhiteListLimitExceed)
            {
                return Outcome(result, WhiteListEnum.LimitExceed, PRZEKROCZONO_LIMIT_ZAPYTAN, PRZEKROCZONO_LIMIT_ZAPYTAN);
            }
            catch (WhiteListExceptionResponse ex)
            {
                // Get threw before Response was assigned, so the 400 body is stored here instead.
                result.Response = ex.serverResponse;
                return Outcome(result, WhiteListEnum.Format, fail, fail);
            }
            catch (WhiteListNoResponse ex)
            {
                ErrorLogger.LogInfo($"CheckOneAccount: brak odpowiedzi z Białej listy ({ex.serverResponse})");
                result.Response = ex.serverResponse;
                return Outcome(result, WhiteListEnum.Error, fail, fail);
            }
            catch (WhiteListDeserializeError ex)
            {
                // Response keeps the body that could not be parsed.
                ErrorLogger.LogInfo($"CheckOneAccount: błędna odpowiedź Białej listy ({ex.Message})");
                return Outcome(result, WhiteListEnum.Error, fail, fail);
            }
        }

        /// <summary>
        /// Mutates and returns the same object, so the fields set earlier (BP, Nip, Response,
        /// RequestID) stay.
        /// </summary>
        private static WhiteListResult Outcome(WhiteListResult result, WhiteListEnum outcome, string vatNipStatus, string accountStatus)
        {
            result.WhiteListEnum = outcome;
            result.VatNipStatus = vatNipStatus;
            result.AccountStatus = accountStatus;
            return result;
        }

        /// <summary>
        /// GETs {address}/api/{path} and returns the body; 429 throws WhiteListLimitExceed, 400
        /// WhiteListExceptionResponse, no answer or any other failure WhiteListNoResponse.
        /// </summary>
        private string Get(string path)
        {
            HttpResponseMessage response;
            string body;
            try
            {
                // Resolved inside the try, so a failure to get the configuration also ends as
                // WhiteListNoResponse. Trimming means an address with or without a trailing '/'
                // gives the same URL.
                string address = kernel.Get<Common>().PremiumConf.CT_WM_MFAPI_Addr;
                response = client.GetAsync(address.TrimEnd('/') + "/api/" + path).GetAwaiter().GetResult();
                body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                throw new WhiteListNoResponse(ex.Message);
            }
            // Checked in this order: 429, then 400, then any other non-success code such as 500,
            // which passes the body as the exception's text.
            if ((int)response.StatusCode == 429)
            {
                throw new WhiteListLimitExceed();
            }
            if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                throw new WhiteListExceptionResponse(body);
            }
            if (!response.IsSuccessStatusCode)
            {
                throw new WhiteListNoResponse(body);
            }
            return body;
        }
    }
}
