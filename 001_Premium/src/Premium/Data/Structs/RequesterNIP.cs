namespace Premium.Data.Structs
{
    /// <summary>
    /// The own company's VAT number sent with VIES requests, split into country code and number.
    /// </summary>
    public class RequesterNIP
    {
        public string RequesterCountryCode { get; set; }

        public string RequesterVatNumber { get; set; }
    }
}
