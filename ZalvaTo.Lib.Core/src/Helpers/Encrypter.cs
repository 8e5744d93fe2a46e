/*
 * Turns a string into a fixed-length digest: SHA-256 over its UTF-8 bytes, written as lowercase
 * hex, then Base64 of that hex text.
 */
using System.Text;
using System.Security.Cryptography;
using System;

namespace ZalvaTo.Lib.Core.Helpers
{
    public static class Encrypter
    {
        public static string Encrypt(this string text)
        {
            // The 32-byte hash gives 64 hex characters, whose 64 UTF-8 bytes Base64-encode to 88
            // characters for any input.
            return Base64Encode(Sha256(text));
        }

        private static string Sha256(string randomString)
        { 
            var crypt = new SHA256Managed();
            var hash = new StringBuilder();
            byte[] crypto = crypt.ComputeHash(Encoding.UTF8.GetBytes(randomString));
            foreach (var theByte in crypto)
            {
                hash.Append(theByte.ToString("x2"));
            }
            return hash.ToString();
        }

        private static string Base64Encode(string plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }
    }
}
