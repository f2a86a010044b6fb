/*
 * Signs one element of an XML file on disk with the private key of an X.509 certificate and writes
 * the signed document back over the same file. The outcome is reported through vResultado and
 * vResultadoString instead of exceptions. codigo_municipio is a separate lookup from a state
 * abbreviation to a seven-digit municipality code.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace nota
{
    // Assinatura digital dos documentos eletrônicos (XMLDSig envelopada, RSA-SHA1, C14N, referência ao Id da tag)
    public class nota_eletronica
    {
        public X509Certificate2 oCertificado { get; set; }
        /// <summary>
        /// Set only after a successful signature, so a failed call leaves the previous call's XML
        /// here.
        /// </summary>
        public string vXMLStringAssinado;
        /// <summary>
        /// 0 on success, 3 when the certificate is null or has no private key, 4 when the tag is
        /// absent, 5 when any exception is caught; reset at the start of every Assinar call.
        /// </summary>
        public int vResultado;
        public string vResultadoString;

        // Assina o elemento "tag" do arquivo pelo seu Id e grava o XML assinado no mesmo arquivo
        public void Assinar(string arquivo, string tag, X509Certificate2 certificado)
        {
            vResultado = 0;
            vResultadoString = "";
            try
            {
                XmlDocument doc = new XmlDocument();
                // Whitespace is kept because the digest covers the element exactly as loaded;
                // reformatting the file after signing would break the match.
                doc.PreserveWhitespace = true;
                // The file is loaded before the certificate check, so an unreadable or malformed
                // file gives code 5 even when the certificate is also missing.
                doc.Load(arquivo);

                XmlNodeList lista = doc.GetElementsByTagName(tag);
                if (certificado == null || !certificado.HasPrivateKey)
                {
                    vResultado = 3;
                    vResultadoString = "Certificado digital não encontrado ou sem chave privada.";
                    return;
                }
                if (lista.Count == 0)
                {
                    vResultado = 4;
                    vResultadoString = "A tag de assinatura " + tag + " não existe no XML.";
                    return;
                }

                // Only the first element with this tag name is signed; any later ones are left as
                // they are.
                XmlElement elemento = (XmlElement)lista[0];
                SignedXml assinado = new SignedXml(doc);
                assinado.SigningKey = certificado.PrivateKey;
                assinado.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;

                Reference referencia = new Reference("#" + elemento.GetAttribute("Id"));
                referencia.DigestMethod = SignedXml.XmlDsigSHA1Url;
                referencia.AddTransform(new XmlDsigEnvelopedSignatureTransform());
                referencia.AddTransform(new XmlDsigC14NTransform());
                assinado.AddReference(referencia);

                KeyInfo chave = new KeyInfo();
                chave.AddClause(new KeyInfoX509Data(certificado));
                assinado.KeyInfo = chave;
                assinado.ComputeSignature();

                // The Signature element is appended as the last child of the signed element's
                // parent, so it sits after that element as a sibling. The file is then overwritten
                // in place.
                elemento.ParentNode.AppendChild(doc.ImportNode(assinado.GetXml(), true));
                vXMLStringAssinado = doc.OuterXml;
                File.WriteAllText(arquivo, vXMLStringAssinado);
            }
            catch (Exception ex)
            {
                vResultado = 5;
                vResultadoString = "Problemas ao assinar o XML: " + ex.Message;
            }
        }

        // Código IBGE da capital da UF: os dois primeiros dígitos são o cUF
        public int codigo_municipio(string uf)
        {
            // Matching is case-sensitive, so "sp" returns 0. For "SP", the result 3550308 gives
            // cUF 35 from its first two digits.
            switch (uf)
            {
                case "AC": return 1200401; case "AL": return 2704302; case "AP": return 1600303; case "AM": return 1302603;
                case "BA": return 2927408; case "CE": return 2304400; case "DF": return 5300108; case "ES": return 3205309;
                case "GO": return 5208707; case "MA": return 2111300; case "MT": return 5103403; case "MS": return 5002704;
                case "MG": return 3106200; case "PA": return 1501402; case "PB": return 2507507; case "PR": return 4106902;
                case "PE": return 2611606; case "PI": return 2211001; case "RJ": return 3304557; case "RN": return 2408102;
                case "RS": return 4314902; case "RO": return 1100205; case "RR": return 1400100; case "SC": return 4205407;
                case "SP": return 3550308; case "SE": return 2800308; case "TO": return 1721000;
                default: return 0;
            }
        }
    }
}
