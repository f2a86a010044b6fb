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
        public string vXMLStringAssinado;
        public int vResultado;
        public string vResultadoString;

        // Código IBGE da UF pela sigla ("SP" -> "35"); os dois primeiros dígitos são lidos como o código da UF
        public string codigo_municipio(string uf)
        {
            string[] siglas = { "RO", "AC", "AM", "RR", "PA", "AP", "TO", "MA", "PI", "CE", "RN", "PB", "PE", "AL", "SE", "BA", "MG", "ES", "RJ", "SP", "PR", "SC", "RS", "MS", "MT", "GO", "DF" };
            int[] codigos = { 11, 12, 13, 14, 15, 16, 17, 21, 22, 23, 24, 25, 26, 27, 28, 29, 31, 32, 33, 35, 41, 42, 43, 50, 51, 52, 53 };
            int i = System.Array.IndexOf(siglas, (uf ?? "").Trim().ToUpper());
            return i < 0 ? "00" : codigos[i].ToString();
        }

        // Assina o elemento "tag" do arquivo pelo seu Id e grava o XML assinado no mesmo arquivo
        public void Assinar(string arquivo, string tag, X509Certificate2 certificado)
        {
            vResultado = 0;
            vResultadoString = "";
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.PreserveWhitespace = true;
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
    }
}
