/*
 * Generates an RSA key pair and offers XML export of its public and private halves, plus string
 * encryption and decryption with keys supplied as XML. The constructor creates the pair once, and
 * GetPublickey and GetPrivatekey serialize the stored parameters. RSAEncrypt and RSADecrypt each
 * build a fresh provider from the key string passed in and never use the generated pair.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace CommUtils
{
   public class RsaHelper
    {
        private  RSACryptoServiceProvider serviceProvider = null;
        private  RSAParameters _privatekey;//私钥 
        private  RSAParameters _publickey;//公钥

        /// <summary>
        /// The key size is in bits, 2048 by default. Both parameter sets are exported immediately:
        /// the private set with all CRT components, the public set with modulus and exponent only.
        /// </summary>
        public RsaHelper(int Keysize = 2048)
        {
            serviceProvider = new RSACryptoServiceProvider(Keysize);
            _privatekey = serviceProvider.ExportParameters(true);
            _publickey = serviceProvider.ExportParameters(false);
        }
        /// <summary>
        /// 获取公钥
        /// </summary>
        /// <returns></returns>
        public string GetPublickey()
        {
            StringWriter sr = new StringWriter();
            // XmlSerializer writes the public byte-array fields of RSAParameters as base64
            // elements.
            XmlSerializer xs = new XmlSerializer(typeof(RSAParameters));
            xs.Serialize(sr, _publickey);
            return sr.ToString();
        }

        public string GetPrivatekey()
        {
            StringWriter sr = new StringWriter();
            XmlSerializer xs = new XmlSerializer(typeof(RSAParameters));
            xs.Serialize(sr, _privatekey);
            return sr.ToString();
        }
        /// <summary>  
        /// RSA 加密  
        /// </summary> 
        /// <param name="xmlPublicKey">公钥</param>  
        /// <param name="content">要加密的源数据</param>  
        /// <returns>密文</returns>  
        public   string RSAEncrypt(string xmlPublicKey, string content)
        {
            string cipherText = string.Empty;
            using (RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider())
            {
                rsaProvider.FromXmlString(xmlPublicKey);//加载公钥
                // Passing false selects PKCS#1 v1.5 padding, which limits the plaintext to the key
                // size in bytes minus 11, e.g. 245 bytes for a 2048-bit key. Longer input throws
                // CryptographicException. The text is encoded as GB2312, as RSADecrypt reads it.
                byte[] cipherbytes = rsaProvider.Encrypt(Encoding.GetEncoding("gb2312").GetBytes(content), false);//对明文进行加密
                cipherText = Convert.ToBase64String(cipherbytes);
            }
            return cipherText;
        }

        /// <summary>  
        /// RSA解密  
        /// </summary>  
        /// <param name="xmlPrivateKey">私钥</param>  
        /// <param name="content">加密后的密文</param>  
        /// <returns>明文</returns> 
        public  string RSADecrypt(string xmlPrivateKey, string content)
        {
            string text = string.Empty;
            using (RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider())
            {
                rsaProvider.FromXmlString(xmlPrivateKey);//加载私钥
                byte[] buffer = rsaProvider.Decrypt(Convert.FromBase64String(content), false);//对密文进行解密
                // The decrypted bytes are read as GB2312, as RSAEncrypt writes them.
                text = Encoding.GetEncoding("gb2312").GetString(buffer);
            }
            return text;
        }

    }
}
