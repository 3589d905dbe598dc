using System.Linq;

namespace Premium.DataValidation.Polish
{
    /// <summary>
    /// Check digits of Polish tax numbers (NIP) and statistical numbers (REGON).
    /// </summary>
    public static class Validators
    {
        private static readonly int[] NipWeights = { 6, 5, 7, 2, 3, 4, 5, 6, 7 };
        private static readonly int[] Regon9Weights = { 8, 9, 2, 3, 4, 5, 6, 7 };
        private static readonly int[] Regon14Weights = { 2, 4, 8, 5, 0, 9, 7, 3, 6, 1, 2, 4, 8 };

        /// <summary>
        /// Keeps letters and digits only, upper case, and drops a "PL" prefix, e.g. "PL 123-456-78-90"
        /// gives "1234567890". Foreign numbers keep their letters.
        /// </summary>
        public static string TrimNipOrRegon(string id)
        {
            var s = new string((id ?? "").Where(char.IsLetterOrDigit).ToArray()).ToUpperInvariant();
            return s.StartsWith("PL") ? s.Substring(2) : s;
        }

        public static bool IsValidNIP(string nip)
        {
            var s = TrimNipOrRegon(nip);
            if (s.Length != 10 || !s.All(char.IsDigit))
                return false;
            // A sum giving 10 has no valid check digit.
            return CheckDigit(s, NipWeights) == s[9] - '0';
        }

        /// <summary>
        /// REGON of 9 or 14 digits; a sum giving 10 means check digit 0.
        /// </summary>
        public static bool RegonValidate(string regon)
        {
            var s = TrimNipOrRegon(regon);
            if (!s.All(char.IsDigit))
                return false;
            int[] weights = s.Length == 9 ? Regon9Weights : s.Length == 14 ? Regon14Weights : null;
            if (weights == null)
                return false;
            return CheckDigit(s, weights) % 10 == s[s.Length - 1] - '0';
        }

        private static int CheckDigit(string digits, int[] weights)
        {
            int sum = 0;
            for (int i = 0; i < weights.Length; i++)
                sum += (digits[i] - '0') * weights[i];
            return sum % 11;
        }
    }
}
