/*
 * Title-cases strings using its own letter test: ASCII A-Z and a-z plus the eighteen Polish
 * diacritic letters in tablicapl. UppercaseWords relies on OnlyASCIILetters to decide where a word
 * starts and which letters to lowercase.
 */
using System.Linq;

namespace Premium.Utilities.Extensions
{
    public static class StringExtensions
    {     
        public static readonly char[] tablicapl = { 'ą','ć','ę','ł','ń','ó','ś','ż','ź','Ą','Ć','Ę','Ł','Ń','Ó', 'Ś', 'Ż', 'Ź' };

        public static string UppercaseWords(this string value)
        {
            char[] array = value.ToCharArray();
            // Handle the first letter in the string.
            if (array.Length >= 1 && OnlyASCIILetters(array[0]))
            {
                array[0] = char.ToUpper(array[0]);
            }
            // Uppercase letters that follow a non-letter, lowercase the rest.
            for (int i = 1; i < array.Length; i++)
            {
                // Any character after a non-letter starts a word, so "jan-kowal" becomes
                // "Jan-Kowal". Letters outside the set, such as 'é', count as non-letters, so the
                // letter after them is uppercased.
                if (!OnlyASCIILetters(array[i - 1]))
                {
                    if (char.IsLower(array[i]))
                    {
                        array[i] = char.ToUpper(array[i]);
                    }
                }
                else
                {
                    if (OnlyASCIILetters(array[i]))
                    {
                        array[i] = char.ToLower(array[i]);
                    }
                }
            }
            return new string(array);
        }
        
        public static bool OnlyASCIILetters(char num)
        {
            if (tablicapl.Contains(num))
            {
                return true;
            }

            // '@' and '[' sit just outside 'A'..'Z', and '`' and '{' sit just outside 'a'..'z', so
            // these bounds select exactly the ASCII letters.
            if ((num > '@' && num < '[') || (num > '`' && num < '{'))
            {
                return true;
            }
            return false;
        }
    }
}
