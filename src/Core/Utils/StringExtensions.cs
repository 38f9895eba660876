using System;
using System.Security.Cryptography;
using System.Text;

namespace Core.Utils
{
    public static class StringExtensions
    {
        /// <summary>
        /// The MD5 of the UTF-8 text, as 32 lower-case hex digits.
        /// </summary>
        public static string CalculateMD5Hash(this string input)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
        }
    }
}
