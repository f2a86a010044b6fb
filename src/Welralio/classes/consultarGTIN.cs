/*
 * Looks up a barcode (GTIN) through the wsConsultaGTIN SOAP service and returns the reply as a
 * DataTable. ConsultarGTIN picks a client certificate with pega_certificado and forces TLS 1.2. It
 * then has GerarXML write a consGTIN request to a temp file and read it back, and sends that XML.
 * The reply is parsed through a DataSet, and any status other than 9490 is raised as an exception.
 */
using System.Data;
using Welralio.wsConsultaGTIN;
using System.IO;
using System.Text;
using System.Xml;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System;
using System.Xml.Serialization;
using System.Web.Services;

namespace Welralio.classes
{
    public class consultarGTIN
    {
        private string GerarXML(string codigo_barras)
        {
            string retorno = "";
            string diretorio = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gtin", "consulta", "temp");
            string caminho = Path.Combine(diretorio, codigo_barras + ".xml");

            // Errors while clearing and recreating the temp folder are swallowed by the empty
            // catch, so they never stop the request.
            try
            {
                // verifica se existe o diretorio

                // exclui
                if (Directory.Exists(diretorio))
                {
                    Directory.Delete(diretorio);
                }

                // cria um novo diretorio
                Directory.CreateDirectory(diretorio);
            }
            catch
            {

            }


            
            // começa a escrever o arquivo xml
            StringWriter sw = new StringWriter();
            // The request file is named after the barcode, and FileMode.Create overwrites any
            // earlier file for the same code.
            FileStream fs = new FileStream(caminho, FileMode.Create);
            XmlTextWriter xw = new XmlTextWriter(fs, Encoding.UTF8);
            xw.WriteStartDocument();
            xw.WriteStartElement("consGTIN");
            xw.WriteAttributeString("versao", "1.00");
            // Written as an attribute, this puts consGTIN and its GTIN child into that namespace
            // in the output.
            xw.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe");
            xw.WriteElementString("GTIN", codigo_barras);
            xw.WriteEndElement();
            xw.WriteEndDocument();
            xw.Flush();
            xw.Close();

            // retorna o arquivo gerado
            using (StreamReader sr = new StreamReader(caminho))
            {
                // StreamReader detects the byte-order mark that Encoding.UTF8 writes, so the
                // returned text begins at the XML declaration.
                retorno = sr.ReadToEnd();
            }

            return retorno;
        }

        public DataTable ConsultarGTIN(string codigo_barras)
        {
            X509Certificate2 certificado = pega_certificado();
            // solucao do problema
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            // The process-wide TLS 1.2 setting above must be in place before this proxy makes its
            // call.
            ccgConsGTIN servico = new wsConsultaGTIN.ccgConsGTIN();

            // criar um objeto proxy
            WebProxy proxy = new WebProxy();
            // The proxy gets an empty credential rather than the default system credentials.
            proxy.Credentials = new NetworkCredential();
            servico.Proxy = proxy;

            // carrega o certificado
            servico.ClientCertificates.Add(certificado);

            // gera o xml        
            string xml = GerarXML(codigo_barras);

            // carrega no document
            XmlDocument dc = new XmlDocument();
            dc.PreserveWhitespace = true;
            dc.LoadXml(xml);

            XmlNode node = dc.DocumentElement;
            DataTable tb = new DataTable();

            // passa o xml carregado no servico
            XmlNode retornoSefaz = servico.CallccgConsGTIN(node);
            string toString = retornoSefaz.OuterXml;

            var dsSet = new DataSet();
            
            var reader = new StringReader(toString);
            var xmlReader = new XmlTextReader(reader);
            // DTDs are refused and no resolver is set, so the reply cannot pull in external
            // entities.
            xmlReader.DtdProcessing = DtdProcessing.Prohibit;
            xmlReader.XmlResolver = null;
            dsSet.ReadXml(xmlReader);
            tb = dsSet.Tables[0];
            // Only the first table's first row is checked; a reply with cStat 9490 is returned,
            // while any other code throws with text such as "code - reason".
            if (tb.Rows[0]["cStat"].ToString() != "9490")
                throw new Exception(tb.Rows[0]["cStat"] + " - " + tb.Rows[0]["xMotivo"]);

            return tb;
        }

        public X509Certificate2 pega_certificado()
        {
            X509Store store = new X509Store("My", StoreLocation.CurrentUser);
            store.Open(OpenFlags.OpenExistingOnly);
            X509Certificate2Collection collection = store.Certificates;
            // Passing false means certificates that fail validation still match the configured
            // subject name; the first match is returned, or null if none.
            X509Certificate2Collection collection1 = collection.Find(X509FindType.FindBySubjectDistinguishedName, Welralio.Properties.Settings.Default.certificado_nfe, false);

            if (collection1.Count == 0)
            {
                return null;
            }
            else
            {
                return collection1[0];
            }

        }
    }
}
