/*
 * Encodes a string as uppercase hex pairs and decodes it back. Each character is XORed with a
 * rolling key that starts at 0xFF and grows by 0x11 modulo 256 per character, so both directions
 * must step the key in the same order. A null input gives null, and an empty input gives "".
 */
using System;
using System.Globalization;

#nullable enable

namespace Tools.Security.Cryptography
{
    public class CheckPointSecurity
    {
        private static readonly char[] HexDigits = {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'};

        public static string? DecryptCode(string? code)
        {
            if(code == null)
                return null;
            var data = "";
            var code1 = code.Trim();
            if(code1.Length > 0)
            {
                var as1 = 0xff;
                as1 %= 256;
                // Reads whole hex pairs only, so an odd trailing digit is ignored. The input is
                // trimmed first, but CryptCode does not trim.
                for(var i = 0; i < code1.Length / 2; i++)
                {
                    var s = code1.Substring(i * 2, 2);
                    var num2 = int.Parse(s, NumberStyles.HexNumber);
                    var c = (char)(num2 ^ as1);
                    data += c.ToString();
                    // The key goes 0xFF, 0x10, 0x21 and so on, since 0xFF + 0x11 = 0x110, which is
                    // 0x10 modulo 256.
                    as1 = (as1 + 0x11) % 256;
                }
            }
            return data;
        }

        /// <summary>
        /// Crypt cryptCode SecurityCode
        /// </summary>
        /// <param name="cryptCode">cryptCode SecurityCode result to fill in database</param>
        /// <returns>Result</returns>
        public static string? CryptCode(string? cryptCode)
        {
            if(cryptCode == null)
                return null;
            var s = "";
            var s2 = cryptCode;
            if(s2.Length > 0)
            {
                var i = 0xff;
                i %= 256;
                for(var j = 0; j < s2.Length; j++)
                {
                    var c = s2[j];
                    // For example, 'A' (0x41) ^ 0xFF = 0xBE, which is written as "BE"; decoding
                    // gives 0xBE ^ 0xFF = 0x41.
                    var k = c ^ i;
                    s += ConvertToHexString(k);
                    i = (i + 0x11) % 256;
                }
            }
            return s;
        }
        /// <summary>
        /// Writes the high and low nibble of a value from 0 to 255 as two hex digits, for example
        /// 0x0A gives "0A".
        /// </summary>
        public static string ConvertToHexString(int i)
        {
            var res = HexDigits[i >> 4].ToString();
            res += HexDigits[i & 15];
            return res;
        }
    }
}
