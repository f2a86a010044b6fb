/*
 * Declares SOAP client proxies that build on SoapHttpClientProtocol and call remote methods
 * through Invoke. conecta_prosolnet sends SQL text and gets query results back as byte arrays and
 * counts as long. Each of its calls carries the object held in SegurancaAutenticadaWelnozoNetValue
 * as a SOAP header. The GTIN proxy exchanges raw XML nodes over SOAP 1.2.
 */
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Welralio.wsConectaWelnozo
{
    // Proxy SOAP do banco remoto (ws.asmx); comandos_sql só o usa com utilizar_linux = false
    public class SegurancaAutenticadaWelnozoNet : SoapHeader
    {
        /// <summary>
        /// Whatever the caller places here travels in the header of each conecta_prosolnet request.
        /// </summary>
        public string Senha;
    }

    [WebServiceBinding(Name = "conecta_prosolnetSoap", Namespace = "http://tempuri.org/")]
    public class conecta_prosolnet : SoapHttpClientProtocol
    {
        /// <summary>
        /// The SoapHeader attributes below name this field, so the object it holds at call time is
        /// serialized into that request's header.
        /// </summary>
        public SegurancaAutenticadaWelnozoNet SegurancaAutenticadaWelnozoNetValue;

        /// <summary>
        /// Default endpoint; callers may assign Url again before calling.
        /// </summary>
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

namespace Welralio.wsConsultaGTIN
{
    // Proxy SOAP 1.2 da consulta de GTIN da SEFAZ; o endereço vem da chave "WsConsultaGTIN" do arquivo de configuração
    [WebServiceBinding(Name = "ccgConsGTINSoap12", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/ccgConsGtin")]
    public class ccgConsGTIN : SoapHttpClientProtocol
    {
        public ccgConsGTIN()
        {
            SoapVersion = SoapProtocolVersion.Soap12;
            // The config key wins when present; without it the built-in SEFAZ endpoint is used.
            Url = System.Configuration.ConfigurationManager.AppSettings["WsConsultaGTIN"] ?? "https://dfe-servico.svrs.rs.gov.br/ws/ccgConsGTIN/ccgConsGTIN.asmx";
        }

        /// <summary>
        /// Literal use with the Bare parameter style puts the XmlNode itself in the body as
        /// nfeDadosMsg, with no wrapper element named after the method.
        /// </summary>
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/nfe/wsdl/ccgConsGtin/ccgConsGTIN", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElement("nfeResultMsg", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/ccgConsGtin")]
        public System.Xml.XmlNode CallccgConsGTIN([System.Xml.Serialization.XmlElement(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/ccgConsGtin")] System.Xml.XmlNode nfeDadosMsg)
        {
            return (System.Xml.XmlNode)Invoke("CallccgConsGTIN", new object[] { nfeDadosMsg })[0];
        }
    }
}
