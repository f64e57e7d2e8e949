/*
 * Encrypts and decrypts strings with DES. Text is handled as UTF-8, passed through a CryptoStream
 * writing into a MemoryStream, and carried as Base64. Both methods build the key from the first
 * eight characters of the given key and use the same built-in IV, so decryption must receive a key
 * derived the same way as the one used for encryption.
 */
using System;
using System.Security.Cryptography;

namespace CommUtils
{

    public class MD5Helper
    {/// <summary>
     /// DES加密字符串
     /// </summary>
     /// <param name="inputString">待加密的字符串</param>
     /// <param name="encryptKey">加密密钥,要求至少8位</param>
     /// <returns>返回加密后的Base64字符串，失败时抛出异常</returns>
        public static string DesEncrypt(string inputString, string encryptKey)
        {
            byte[] rgbKey = null;
            byte[] rgbIV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };
            try
            {
                //DES密钥为8个字节，非ASCII字符的UTF8字节多于8个时只取前8个
                rgbKey = new byte[8];
                // A 10-character key such as "abcdefgh12" uses only "abcdefgh". A key shorter than
                // eight characters makes Substring throw.
                Array.Copy(System.Text.Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8)), rgbKey, 8);

                DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
                byte[] inputByteArray = System.Text.Encoding.UTF8.GetBytes(inputString);
                System.IO.MemoryStream mStream = new System.IO.MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                // FlushFinalBlock pads the data to a whole 8-byte block using the default PKCS7
                // padding. For example, 5 UTF-8 bytes become 8 cipher bytes and 12 Base64
                // characters.
                cStream.FlushFinalBlock();
                return Convert.ToBase64String(mStream.ToArray());

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        ///<summary>
        ///DES解密字符串
        ///</summary>
        ///<param name="inputString">待解密的Base64字符串</param>
        ///<param name="decryptKey">解密密钥,要求至少8位,和加密密钥相同</param>
        ///<returns>返回解密后的字符串，失败时抛出异常</returns>
        public static string DesDecrypt(string inputString, string decryptKey)
        {
            byte[] rgbKey = null;
            byte[] rgbIV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };
            byte[] inputByteArray = new byte[inputString.Length];
            try
            {
                rgbKey = new byte[8];
                // The key must be built exactly as in DesEncrypt for the round trip to return the
                // original text.
                Array.Copy(System.Text.Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8)), rgbKey, 8);
                DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
                // Input that is not valid Base64 throws FormatException here, and that exception
                // is rethrown.
                inputByteArray = Convert.FromBase64String(inputString);
                System.IO.MemoryStream mStream = new System.IO.MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                // FlushFinalBlock strips the padding before the bytes are decoded back into UTF-8
                // text.
                cStream.FlushFinalBlock();
                System.Text.Encoding encoding = new System.Text.UTF8Encoding();
                return encoding.GetString(mStream.ToArray());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
