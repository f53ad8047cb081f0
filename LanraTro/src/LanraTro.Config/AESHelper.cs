using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace LanraTro.Config
{
    /// <summary>
    /// Helps encrypt and decrypt values for sensative stroage
    /// </summary>
    public sealed class AESHelper
    {
        private UTF8Encoding _utfEncoding = null;
        private ICryptoTransform _encryptTransform, _decryptTransform;

        // Placeholder values: set the real 256-bit key and 128-bit IV here
        private static readonly byte[] _key = new byte[32];
        private static readonly byte[] _iv = new byte[16];

        /// <summary>
        /// Construction sets up cryptography
        /// </summary>
        public AESHelper()
        {
            // Setup System.Security.Cryptography classes
            var aes = new AesCryptoServiceProvider();

            _encryptTransform = aes.CreateEncryptor(_key, _iv);
            _decryptTransform = aes.CreateDecryptor(_key, _iv);

            _utfEncoding = new UTF8Encoding();
        }

        /// <summary>
        /// Thin wrapper around construction. Exposes Encrypt(string)
        /// </summary>
        public string Encrypt(string unencrypted)
        {
            if (string.IsNullOrEmpty(unencrypted))
                return "";
            return Convert.ToBase64String(Encrypt(_utfEncoding.GetBytes(unencrypted)));
        }

        /// <summary>
        /// Thin wrapper around construction. Exposes Decrypt(string)
        /// </summary>
        public string Decrypt(string encrypted)
        {
            if (string.IsNullOrEmpty(encrypted))
                return "";
            return _utfEncoding.GetString(Decrypt(Convert.FromBase64String(encrypted)));
        }

        public string EncryptString(string unencrypted) => Encrypt(unencrypted);

        public string DecryptString(string encrypted) => Decrypt(encrypted);

        /// <summary>
        /// Used to encrypt the byes passed
        /// </summary>
        internal byte[] Encrypt(byte[] buffer)
        {
            return Transform(buffer, _encryptTransform);
        }

        /// <summary>
        /// Used to decrypt the byes passed
        /// </summary>
        internal byte[] Decrypt(byte[] buffer)
        {
            return Transform(buffer, _decryptTransform);
        }

        /// <summary>
        /// Primary method for encryption, wrapped above
        /// </summary>
        internal byte[] Transform(byte[] buffer, ICryptoTransform transform)
        {
            MemoryStream stream = new MemoryStream();
            using (CryptoStream cs = new CryptoStream(stream, transform, CryptoStreamMode.Write))
            {
                cs.Write(buffer, 0, buffer.Length);
            }
            return stream.ToArray();
        }
    }
}
