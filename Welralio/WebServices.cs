using System.Web.Services;
using System.Web.Services.Protocols;

namespace Welralio.wsConectaWelnozo
{
    // Proxy SOAP do banco remoto (ws.asmx); comandos_sql só o usa com utilizar_linux = false
    public class SegurancaAutenticadaWelnozoNet : SoapHeader
    {
        public string Senha;
    }

    [WebServiceBinding(Name = "conecta_prosolnetSoap", Namespace = "http://tempuri.org/")]
    public class conecta_prosolnet : SoapHttpClientProtocol
    {
        public SegurancaAutenticadaWelnozoNet SegurancaAutenticadaWelnozoNetValue;

        public conecta_prosolnet() { Url = "http://pweb.example:2020/ws.asmx"; }

        [SoapHeader("SegurancaAutenticadaWelnozoNetValue"), SoapDocumentMethod("http://tempuri.org/banco_select")]
        public byte[] banco_select(string sql) { return (byte[])Invoke("banco_select", new object[] { sql })[0]; }

        [SoapHeader("SegurancaAutenticadaWelnozoNetValue"), SoapDocumentMethod("http://tempuri.org/banco_select_multiplo")]
        public byte[] banco_select_multiplo(string[] sql) { return (byte[])Invoke("banco_select_multiplo", new object[] { sql })[0]; }

        [SoapHeader("SegurancaAutenticadaWelnozoNetValue"), SoapDocumentMethod("http://tempuri.org/banco_scalar")]
        public long banco_scalar(string sql) { return (long)Invoke("banco_scalar", new object[] { sql })[0]; }

        [SoapHeader("SegurancaAutenticadaWelnozoNetValue"), SoapDocumentMethod("http://tempuri.org/banco_update")]
        public long banco_update(string sql) { return (long)Invoke("banco_update", new object[] { sql })[0]; }

        [SoapHeader("SegurancaAutenticadaWelnozoNetValue"), SoapDocumentMethod("http://tempuri.org/banco_update1")]
        public long banco_update1(string[] sql) { return (long)Invoke("banco_update1", new object[] { sql })[0]; }

        [SoapHeader("SegurancaAutenticadaWelnozoNetValue"), SoapDocumentMethod("http://tempuri.org/PegaErro")]
        public string PegaErro() { return (string)Invoke("PegaErro", new object[0])[0]; }
    }
}

namespace Welralio.wsClienteWelnozo
{
    // Proxy SOAP do cadastro de clientes do fornecedor
    [WebServiceBinding(Name = "cliente_welnozoSoap", Namespace = "http://tempuri.org/")]
    public class cliente_welnozo : SoapHttpClientProtocol
    {
        public cliente_welnozo() { Url = "http://pweb.example:2020/cliente_welnozo.asmx"; }
    }
}
