// Stand-in for the host's DataProtectionConfigurationProvider, which Windows registers in
// machine.config and which works through Windows' data protection API. Mono registers that name
// but does not implement it, so the programs here register this class under it instead. It does
// the same work through ProtectedData with the current user's scope.
using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Stubs
{
    public class DataProtectionConfigurationProvider : ProtectedConfigurationProvider
    {
        public override XmlNode Encrypt(XmlNode node)
        {
            byte[] cipher = ProtectedData.Protect(Encoding.UTF8.GetBytes(node.OuterXml), null, DataProtectionScope.CurrentUser);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<EncryptedData><CipherData><CipherValue>" + Convert.ToBase64String(cipher) + "</CipherValue></CipherData></EncryptedData>");
            return doc.DocumentElement;
        }

        public override XmlNode Decrypt(XmlNode encryptedNode)
        {
            // Windows hands over the EncryptedData element, Mono the document that holds it.
            XmlNode cipherValue = encryptedNode.SelectSingleNode("//CipherValue");
            byte[] clear = ProtectedData.Unprotect(Convert.FromBase64String(cipherValue.InnerText), null, DataProtectionScope.CurrentUser);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Encoding.UTF8.GetString(clear));
            return doc.DocumentElement;
        }
    }
}
