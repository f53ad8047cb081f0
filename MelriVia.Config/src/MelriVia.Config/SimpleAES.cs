using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace MelriVia.Config
{
    public class SimpleAES
    {
        private Byte[] key = new Byte[32];
        private Byte[] vector = new Byte[16];

        private ICryptoTransform encryptor, decryptor;
        private UTF8Encoding encoder;

        public SimpleAES()
        {
            var aes = new AesCryptoServiceProvider();
            encryptor = aes.CreateEncryptor(key, vector);
            decryptor = aes.CreateDecryptor(key, vector);
            encoder = new UTF8Encoding();
        }

        /// <summary>
        /// Generates an encryption key.
        /// </summary>
        /// <returns>The encryption key.</returns>
        private static byte[] GenerateEncryptionKey()
        {
            //Generate a Key.
            AesCryptoServiceProvider cryproProvider = new AesCryptoServiceProvider();
            cryproProvider.GenerateKey();
            return cryproProvider.Key;
        }

        /// <summary>
        /// Generates a unique encryption vector
        /// </summary>
        /// <returns>The encryption vector</returns>
        private static byte[] GenerateEncryptionVector()
        {
            //Generate a Vector
            AesCryptoServiceProvider cryproProvider = new AesCryptoServiceProvider();
            cryproProvider.GenerateIV();
            return cryproProvider.IV;
        }

        #region Encrypting
        /// <summary>
        /// Encrypts a string
        /// </summary>
        /// <param name="TextValue">String to be encrypted</param>
        /// <returns>An encrypted string</returns>
        public String EncryptToString(String TextValue)
        {
            return ByteArrToString(Encrypt(TextValue));
        }



        /// <summary>
        /// Encrypts a string
        /// </summary>
        /// <param name="TextValue">The string to be encrypted</param>
        /// <returns>An encrypted byte[]</returns>
        private byte[] Encrypt(String TextValue)
        {
            //Translates our text value into a byte array.
            Byte[] bytes = encoder.GetBytes(TextValue);

            //Used to stream the data in and out of the CryptoStream.
            MemoryStream memoryStream = new MemoryStream();

            /*
             * We will have to write the unencrypted bytes to the stream,
             * then read the encrypted result back from the stream.
             */
            #region Write the decrypted value to the encryption stream
            CryptoStream cs = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
            cs.Write(bytes, 0, bytes.Length);
            cs.FlushFinalBlock();
            #endregion

            #region Read encrypted value back out of the stream
            memoryStream.Position = 0;
            byte[] encrypted = new byte[memoryStream.Length];
            memoryStream.Read(encrypted, 0, encrypted.Length);
            #endregion

            //Clean up.
            cs.Close();
            memoryStream.Close();

            return encrypted;
        }
        #endregion

        #region Decrypting
        /// <summary>
        /// The other side: Decryption methods
        /// </summary>
        /// <param name="EncryptedString">String to be decrypted</param>
        /// <returns>Decrypted string</returns>
        public string Decrypt(string EncryptedString) => DecryptString(EncryptedString);
        public string EncryptString(string TextValue) => EncryptToString(TextValue);
        public String DecryptString(String EncryptedString)
        {
            if (String.IsNullOrEmpty(EncryptedString))
                return "";
            return Decrypt(StrToByteArray(EncryptedString));
        }


        /// <summary>
        /// Decryption when working with byte arrays.    
        /// </summary>
        /// <param name="EncryptedValue">Byte[] to be decrypted</param>
        /// <returns>Returns the decrypted value as a string</returns>
        private string Decrypt(Byte[] EncryptedValue)
        {
            #region Write the encrypted value to the decryption stream
            MemoryStream encryptedStream = new MemoryStream();
            CryptoStream decryptStream = new CryptoStream(encryptedStream, decryptor, CryptoStreamMode.Write);
            decryptStream.Write(EncryptedValue, 0, EncryptedValue.Length);
            decryptStream.FlushFinalBlock();
            #endregion

            #region Read the decrypted value from the stream.
            encryptedStream.Position = 0;
            Byte[] decryptedBytes = new Byte[encryptedStream.Length];
            encryptedStream.Read(decryptedBytes, 0, decryptedBytes.Length);
            encryptedStream.Close();
            #endregion
            return encoder.GetString(decryptedBytes);
        }
        #endregion

        /// <summary>
        /// Convert a string to a byte array.  NOTE: Normally we'd create a Byte Array from a string using an ASCII encoding (like so).
        ///      System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
        ///      return encoding.GetBytes(str);
        /// However, this results in character values that cannot be passed in a URL.  So, instead, I just
        /// lay out all of the byte values in a long string of numbers (three per - must pad numbers less than 100).
        /// </summary>
        /// <param name="str">The string to be converted.</param>
        /// <returns>The Byte[] representing the string.</returns>
        private Byte[] StrToByteArray(string str)
        {
            if (0 == (str.Length % 3))
            {
                Byte[] encryptedBytes = new Byte[str.Length / 3];
                int j = 0;
                for (int i = 0; i < str.Length; i += 3)
                {
                    Byte encryptedByte = Byte.Parse(str.Substring(i, 3));
                    encryptedBytes[j++] = encryptedByte;
                }
                return encryptedBytes;
            }
            else
                throw new Exception("Error!! Invalid");
        }

        /// <summary>
        /// Convert a byte array to a string of byte values.  See notes in earlier function 'StrToByteArray' as to why we're doing
        /// our own conversion rather than just using standard ASCII encoding.
        /// </summary>
        /// <param name="byteArr">The byte array to be converted.</param>
        /// <returns>String of values representing the byte array.</returns>
        private string ByteArrToString(byte[] byteArr)
        {
            byte val;
            string tempStr = "";
            for (int i = 0; i <= byteArr.GetUpperBound(0); i++)
            {
                val = byteArr[i];
                if (val < (byte)10)
                    tempStr = tempStr + "00" + val.ToString();
                else if (val < (byte)100)
                    tempStr = tempStr + "0" + val.ToString();
                else
                    tempStr = tempStr + val.ToString();
            }
            return tempStr;
        }
    }
}
