using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace CommUtils
{
    public class RsaHelper
    {
        private RSACryptoServiceProvider serviceProvider;
        private RSAParameters _privatekey;
        private RSAParameters _publickey;

        public RsaHelper(int Keysize = 2048)
        {
            serviceProvider = new RSACryptoServiceProvider(Keysize);
            this._privatekey = this.serviceProvider.ExportParameters(true);
            this._publickey = this.serviceProvider.ExportParameters(false);
        }
        
        public string GetPublickey()
        {
            string publicKey;
            StringWriter sw = new StringWriter();
            XmlSerializer xs = new XmlSerializer(typeof(RSAParameters));
            xs.Serialize(sw, this._publickey);
            publicKey = sw.ToString();
            return publicKey;
        }

        public string GetPrivatekey()
        {
            string privateKey;
            StringWriter sw = new StringWriter();
            XmlSerializer xs = new XmlSerializer(typeof(RSAParameters));
            xs.Serialize(sw, this._privatekey);
            privateKey = sw.ToString();
            return privateKey;
        }

        public string RSAEncrypt(string xmlPublicKey, string content)
        {
            string EncrptContent = string.Empty;
            using (var rsaProvider = new RSACryptoServiceProvider())
            {
                rsaProvider.FromXmlString(xmlPublicKey);

                var cipherBytes = rsaProvider.Encrypt(Encoding.Default.GetBytes(content), false);

                EncrptContent = Convert.ToBase64String(cipherBytes);
            }
            return EncrptContent;
        }

        public string RSADecrypt(string xmlPrivateKey, string content)
        {
            string DecrptContent = string.Empty;

            using (var rsaProvider = new RSACryptoServiceProvider())
            {
                rsaProvider.FromXmlString(xmlPrivateKey);

                var cipherBytes = rsaProvider.Decrypt(System.Convert.FromBase64String(content), false);

                DecrptContent = Encoding.GetEncoding("gb2312").GetString(cipherBytes);
            }
            return DecrptContent;
        }
    }
}
