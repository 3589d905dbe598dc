using System.Collections.Generic;

namespace Premium.Data.WhiteListResultObjects
{
    /// <summary>
    /// One taxpayer as the white-list API returns it. The lowercase names match the JSON keys;
    /// accountNumbers holds 26-digit account numbers without spaces.
    /// </summary>
    public class Subject
    {
        public string name { get; set; }
        public string nip { get; set; }
        public string statusVat { get; set; }
        public string regon { get; set; }
        public string pesel { get; set; }
        public string krs { get; set; }
        public string residenceAddress { get; set; }
        public string workingAddress { get; set; }
        public List<string> accountNumbers { get; set; }
        public bool hasVirtualAccounts { get; set; }
        public string registrationLegalDate { get; set; }
    }

    /// <summary>
    /// The same subject as listed under an entry of a several-entry response.
    /// </summary>
    public class Subject1 : Subject
    {
    }
}
