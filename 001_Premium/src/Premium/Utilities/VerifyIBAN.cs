/*
 * Computes and checks Polish account numbers using IBAN-style mod-97 check digits. WyliczNRB
 * produces the two check digits followed by the 24-digit BBAN in groups of four. VerifyNRB
 * recomputes that string from everything after the first two characters and compares it with the
 * input.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Premium.Utilities
{
    class VerifyIBAN
    {
        /// <summary>
        /// Removes every "PL" or "pl", not only a leading prefix, along with all spaces.
        /// </summary>
        public static string GetCleanNumerRachunku(string numerRachunku)
        {
            return numerRachunku.Replace(" ", "")
                                        .Replace("PL", "")
                                        .Replace("pl", "");
        }

        public static bool VerifyNRB(string numerRachunku)
        {
            try
            {
                var lki = numerRachunku.Substring(0, 2);
                var bbanCalculated = WyliczNRB(numerRachunku.Substring(2));

                // The comparison is against the input exactly as given, so only an unspaced
                // 26-digit string can verify. Exceptions from Substring or WyliczNRB are logged
                // and reported as false.
                return bbanCalculated.Replace(" ", "").Equals(numerRachunku);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogInfo($"VerifyNRB: {numerRachunku}:{ex.Message}");
            }
            return false;
        }
        public static string WyliczNRB(string bban)
        {
            if (string.IsNullOrEmpty(bban))
            {
                throw new ArgumentException("Nie podano numeru rachunku.");
            }

            bban = bban.Replace(" ", null);

            if (!Regex.IsMatch(bban, @"^\d{24}$"))
            {
                throw new ArgumentException("Podany numer rachunku jest nieprawidłowy.");
            }

            // The fixed suffix is appended to the BBAN before the remainder is taken.
            var ibanCalcString = bban + "252100";
            var pomIb = 0;
            foreach (var c in ibanCalcString)
            {
                // Taking the remainder digit by digit keeps pomIb below 97 and avoids overflow on
                // a 30-digit number.
                pomIb = (10 * pomIb + int.Parse(c.ToString())) % 97;
            }

            // A remainder of 36 gives check digits 62, and a remainder of 96 gives 2, which the 00
            // format pads to "02".
            pomIb = 98 - pomIb;
            // Regex.Split with six capture groups returns empty strings around the captured
            // groups; joining with spaces and trimming yields "dddd dddd dddd dddd dddd dddd".
            var ibanCalc = $"{pomIb:00} { string.Join(" ", Regex.Split(bban, @"(....)(....)(....)(....)(....)(....)")).Trim()}";

            return ibanCalc;
        }
    }
}
