/*
 * Encrypts and decrypts strings with DES in the provider's default mode, using a fixed IV and a
 * built-in key. The ciphertext is carried as Base64 text so it can be stored as an ordinary
 * string. EncryptStr and DecryptStr are the only public entry points, and both use the same key,
 * so text from one can be read back by the other. Any failure in either direction yields an empty
 * string instead of an exception.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
namespace pelvitor
{
    public static class MyDESClass
    {
        //默认密钥向量
        private static byte[] Keys = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        /// <summary>
        /// DES加密字符串
        /// </summary>
        /// <param name="encryptString">待加密的字符串</param>
        /// <param name="encryptKey">加密密钥,要求为8位</param>
        /// <returns>加密成功返回加密后的字符串，失败返回空串</returns>
        static string EncryptDES(string encryptString, string encryptKey)
        {
            try
            {
                // Only the first 8 characters of the key are used, since DES takes an 8-byte key.
                // A shorter key makes Substring throw, and non-ASCII characters produce more than
                // 8 bytes, which the provider rejects; in both cases the catch returns an empty
                // string.
                byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
                byte[] rgbIV = Keys;
                byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
                DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                // FlushFinalBlock writes the padded last block; without it the final partial block
                // would be missing from mStream.
                cStream.FlushFinalBlock();
                return Convert.ToBase64String(mStream.ToArray());
            }
            catch
            {
                // An empty result is how callers detect failure. Encrypting an empty input does
                // not produce this result, because padding still yields one full block.
                return string.Empty;
            }
        }

        /// <summary>
        /// DES解密字符串
        /// </summary>
        /// <param name="decryptString">待解密的字符串</param>
        /// <param name="decryptKey">解密密钥,要求为8位,和加密密钥相同</param>
        /// <returns>解密成功返回解密后的字符串，失败返回空串</returns>
        static string DecryptDES(string decryptString, string decryptKey)
        {
            try
            {
                byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));
                byte[] rgbIV = Keys;
                // Input that is not valid Base64, or ciphertext made with another key or IV (which
                // normally fails the padding check), ends in the catch and returns an empty
                // string.
                byte[] inputByteArray = Convert.FromBase64String(decryptString);
                DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                cStream.FlushFinalBlock();
                return Encoding.UTF8.GetString(mStream.ToArray());
            }
            catch
            {
                return string.Empty;
            }
        }
        public static string EncryptStr(string str)
        {
            return EncryptDES(str, EncryptStrKey);
        }
        public static string DecryptStr(string str)
        {
            return DecryptDES(str, EncryptStrKey);
        }
        /// <summary>
        /// EncryptDES and DecryptDES both cut this key to its first 8 characters. Changing it makes
        /// values saved earlier unreadable.
        /// </summary>
        static string EncryptStrKey = "encryptkey";
    }
}
