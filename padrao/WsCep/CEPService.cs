using System.Configuration;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace padrao.WsCep
{
    // Proxy do serviço SOAP de consulta de CEP; o endereço vem da chave "WsCep" do arquivo de configuração
    [WebServiceBinding(Name = "CEPServiceBinding", Namespace = "urn:http://www.byjg.com.br")]
    public class CEPService : SoapHttpClientProtocol
    {
        public CEPService()
        {
            Url = ConfigurationManager.AppSettings["WsCep"] ?? "http://www.byjg.com.br/site/webservice.php/ws/cep";
        }

        [SoapRpcMethod("urn:CEPServiceAction", RequestNamespace = "urn:http://www.byjg.com.br", ResponseNamespace = "urn:http://www.byjg.com.br")]
        [return: System.Xml.Serialization.SoapElement("return")]
        public string obterLogradouroAuth(string cep, string usuario, string senha)
        {
            return (string)Invoke("obterLogradouroAuth", new object[] { cep, usuario, senha })[0];
        }
    }
}
