/*
 * Carries the result of one white-list check as a plain mutable object. It holds a status value
 * from WhiteListEnum, the response text, the request ID, the requested business partner, the
 * account and NIP, a log code, and separate account and VAT/NIP status strings. The class also
 * exposes message texts as public static strings. A copy constructor duplicates an existing result
 * field by field.
 */
using Premium.Data;
using Premium.Data.Enumerations;
using VIESCheckVatService;

namespace Premium.Services
{
    public class WhiteListResult
    {
        /// <summary>
        /// These messages are static but not readonly, so any code can reassign them for the whole
        /// process.
        /// </summary>
        public static string WH_CONTAIN_NIEPRAWIDLOWY_NUMER_KONTA_BANKOWEGO = "Nieprawidłowy numer konta bankowego";
        public static string KONTO_NIE_FIGURUJE_W_WYKAZIE = "Nie figuruje w wykazie podmiotów zarejestrowanych jako podatnicy VAT";
        public static string SPRAWDZENIE_NIEMOZLIWE_BRAK_KONTA_BANKOWEGO = "Sprawdzenie niemożliwe - brak konta bankowego";
        public static string SPRAWDZENIE_Weryfikacja_niemozliwa = "Weryfikacja niemożliwa";
        private WhiteListEnum whiteListEnum;
        private string response;
        private string requestID;
        private string requestedBP;
        private string account;
        private string nip;
        private int wlLogCode;
        private string accountStatus;
        private string vatNipStatus;
        /// <summary>
        /// All string fields start as empty strings rather than null. whiteListEnum and wlLogCode
        /// keep their default value of 0.
        /// </summary>
        public WhiteListResult()
        {
            this.vatNipStatus = string.Empty;
            this.accountStatus = string.Empty;
            response = string.Empty;
            requestID = string.Empty;
            requestedBP = string.Empty;
            account = string.Empty;
            nip = string.Empty;
        }
        /// <summary>
        /// Values are read through the source's properties. A null argument throws
        /// NullReferenceException. The copy is shallow, but because every field is a value type or
        /// an immutable string, later changes to either object do not affect the other.
        /// </summary>
        public WhiteListResult(WhiteListResult whiteListResult)
        {
            whiteListEnum = whiteListResult.WhiteListEnum;
            response = whiteListResult.Response;
            requestID = whiteListResult.RequestID;
            requestedBP = whiteListResult.RequestedBP;
            account = whiteListResult.Account;
            nip = whiteListResult.Nip;
            wlLogCode = whiteListResult.WlLogCode;
            vatNipStatus = whiteListResult.VatNipStatus;
            accountStatus = whiteListResult.AccountStatus;
        }
        /// <summary>
        /// Plain pass-through properties with no checks. A setter can store null, so the
        /// empty-string start set by the default constructor does not hold after a set.
        /// </summary>
        public WhiteListEnum WhiteListEnum
        {
            get
            {
                return this.whiteListEnum;
            }
            set
            {
                this.whiteListEnum = value;
            }
        }
        public string AccountStatus
        {
            get
            {
                return this.accountStatus;
            }
            set
            {
                this.accountStatus = value;
            }
        }
        public string VatNipStatus
        {
            get
            {
                return this.vatNipStatus;
            }
            set
            {
                this.vatNipStatus = value;
            }
        }
        public string Response
        {
            get { return this.response; }
            set { this.response = value; }
        }
        public string RequestID
        {
            get { return this.requestID; }
            set { this.requestID = value; }
        }
        public string Account
        {
            get { return this.account; }
            set { this.account = value; }
        }
        public string Nip
        {
            get { return this.nip; }
            set { this.nip = value; }
        }
        public string RequestedBP
        {
            get { return this.requestedBP; }
            set { this.requestedBP = value; }
        }
        /// <summary>
        /// The log code is stored as given, with no range check.
        /// </summary>
        public int WlLogCode
        {
            get { return this.wlLogCode; }
            set { this.wlLogCode = value; }
        }
    }
}
