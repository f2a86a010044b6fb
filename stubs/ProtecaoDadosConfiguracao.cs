// Substituto do DpapiProtectedConfigurationProvider do Windows, que o Mono não tem: cifra a seção do config com
// ProtectedData (no Mono, a chave do usuário em ~/.config/.mono). O App.config o registra com o nome que o login pede.
using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Welralio.classes
{
    public class ProtecaoDadosConfiguracao : ProtectedConfigurationProvider
    {
        public override XmlNode Encrypt(XmlNode node)
        {
            // Always uses per-user scope, whereas the Windows DPAPI provider defaults to
            // machine-wide protection.
            byte[] cifrado = ProtectedData.Protect(Encoding.UTF8.GetBytes(node.OuterXml), null, DataProtectionScope.CurrentUser);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<EncryptedData><CipherData><CipherValue>" + Convert.ToBase64String(cifrado) + "</CipherValue></CipherData></EncryptedData>");
            return doc.DocumentElement;
        }

        public override XmlNode Decrypt(XmlNode encryptedNode)
        {
            byte[] claro = ProtectedData.Unprotect(Convert.FromBase64String(encryptedNode.InnerText), null, DataProtectionScope.CurrentUser);
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            doc.LoadXml(Encoding.UTF8.GetString(claro));
            return doc.DocumentElement;
        }
    }
}
