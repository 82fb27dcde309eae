/*
 * Maps characters to replacements by position. Its main use is turning each character of
 * NationalChars into the character at the same index in BasicChars. ReplaceChars does the work;
 * the other methods supply these tables or an empty ignore list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tools.Text
{
    public class Text
    {
        public const String BasicChars = " S STZZ     -- s stzz   L A    S  - Z   l     as L lzRAAAALCCCEEEEIIDDNNOOOO RUUUUYTbraaaalccceeeeiiddnnoooo ruuuuyt ";

        public const String NationalChars = "‰Š‹ŚŤŽŹ‘’“”•–—™š›śťžź ˇ˘Ł¤Ą¦§¨©Ş«¬-®Ż°±˛ł´µ¶•¸ąş»Ľ˝ľżŔÁÂĂÄĹĆÇČÉĘËĚÍÎĎĐŃŇÓÔŐÖ×ŘŮÚŰÜÝŢßŕáâăäĺćçčéęëěíîďđńňóôőö÷řůúűüýţ˙";

        public static string ConvertNationalToBasic(String text)
        {
            return ReplaceChars(text, NationalChars, BasicChars);
        }

        public static string ConvertNationalToBasic(String text, List<char> charsToIgnore)
        {
            return ReplaceChars(text, NationalChars, BasicChars, charsToIgnore);
        }
        
        public static string ReplaceChars(string searchIn, string searchFor, string replaceWith)
        {
            return ReplaceChars(searchIn, searchFor, replaceWith, new List<char>());            
        }

        /// <summary>
        /// Variabile searchFor and replaceWith must be same length
        /// </summary>
        public static string ReplaceChars(string searchIn, string searchFor, string replaceWith, List<char> charsToIgnore)
        {
            // Null input gives an empty string, and a null searchFor returns the input unchanged.
            // Only a null or different-length replaceWith throws, because replacement works by
            // matching index.
            if (searchIn == null) return "";
            if (searchFor == null) return searchIn;
            if (replaceWith == null || replaceWith.Length != searchFor.Length)
                throw new Exception("Incorect input arguments. Parameter searchFor hust has same length as parameter replaceWith.");

            string replaceIn = searchIn;
            // Walks the original string but edits a copy, replacing every occurrence of each found
            // character at once. For example, ReplaceChars("abca", "ab", "xy") gives "xbcx" and
            // then "xycx". Because IndexOf takes the first match, a character listed twice in
            // searchFor uses its first replacement. Characters in charsToIgnore stay as they are.
            for (int i = 0; i < searchIn.Length; i++)
            {
                int charIndex = searchFor.IndexOf(searchIn[i]);
                if (charIndex >= 0)
                    if (charsToIgnore == null || charsToIgnore.Count <= 0 || !charsToIgnore.Contains(searchFor[charIndex]))
                        replaceIn = replaceIn.Replace(searchFor[charIndex], replaceWith[charIndex]);
            }
            return replaceIn;
        }
    }
    
}
