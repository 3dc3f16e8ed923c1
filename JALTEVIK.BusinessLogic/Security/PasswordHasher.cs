/*
 * Turns a password into a lowercase hex string. The UTF-8 bytes of the text go through the hash
 * algorithm passed to the constructor, and each byte of the result becomes two hex digits.
 */
using System.Security.Cryptography;
using System.Text;
using JALTEVIK.BusinessLogic.Security.Interfaces;

namespace JALTEVIK.BusinessLogic.Security
{
    /// <summary>
    /// Хэш пароля: алгоритм, заданный контейнером, над UTF-8 байтами пароля, в виде строчных шестнадцатеричных цифр
    /// </summary>
    public class PasswordHasher : IPasswordHasher
    {
        private readonly HashAlgorithm _hashAlgorithm;

        public PasswordHasher(HashAlgorithm hashAlgorithm)
        {
            _hashAlgorithm = hashAlgorithm;
        }

        public string HashPassword(string password)
        {
            byte[] hash;
            // ComputeHash keeps state inside the instance, and every call shares this one
            // instance, so the lock serializes hashing.
            lock (_hashAlgorithm)
                hash = _hashAlgorithm.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty));
            var builder = new StringBuilder(hash.Length * 2);
            foreach (var b in hash)
                builder.Append(b.ToString("x2"));
            return builder.ToString();
        }
    }
}
