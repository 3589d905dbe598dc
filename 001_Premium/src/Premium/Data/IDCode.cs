/*
 * Holds card code, country code, ID and account as settable strings; FullID concatenates country
 * code and ID, so "PL" and "123" give "PL123".
 */
namespace Premium.Data
{
    public class IDCode : IIDCode
    {
        public string CardCode { get; set; }
        public string CountryCode { get; set; }
        public string ID { get; set; }

        public string FullID
        {
            get
            {
                return this.CountryCode + this.ID;
            }
        }
        public string Account { get; set; }
    }
}
