/*
 * Seven SOAP 1.2 client proxies, one per namespace. Each sends an XmlNode as the bare request body
 * and returns the XmlNode of the matching Result element. Each proxy has its own cteCabecMsg
 * header class in its own namespace. The caller creates that header from the proxy's namespace,
 * fills cUF and versaoDados, assigns it to cteCabecMsgValue, sets Url, and then calls the single
 * operation. The status, reception, OS reception, reception-return, query, event and inutilização
 * proxies all share this shape and differ only in names and namespaces.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

// Proxies SOAP 1.2 dos serviços legados do CT-e na SEFAZ (layout 2.00/3.00), no formato gerado pelo wsdl.exe:
// cabeçalho cteCabecMsg {cUF, versaoDados}, corpo cteDadosMsg com o XML do pedido, resposta <operação>Result

namespace nota.wsStatusCTe
{
    /// <summary>
    /// Url is never set in this class, so it must be assigned to the endpoint before the first
    /// call.
    /// </summary>
    [WebServiceBinding(Name = "CteStatusServicoSoap12", Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteStatusServico")]
    public class CteStatusServico : SoapHttpClientProtocol
    {
        /// <summary>
        /// Sent as the SOAP header on every call. Because the header is InOut, it is overwritten
        /// with the header that comes back in the response.
        /// </summary>
        public cteCabecMsg cteCabecMsgValue;

        /// <summary>
        /// Soap12 replaces the SOAP 1.1 envelope and content type that SoapHttpClientProtocol uses
        /// by default.
        /// </summary>
        public CteStatusServico() { SoapVersion = SoapProtocolVersion.Soap12; }

        [SoapHeader("cteCabecMsgValue", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/cte/wsdl/CteStatusServico/cteStatusServicoCT", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("cteStatusServicoCTResult", Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteStatusServico")]
        public XmlNode cteStatusServicoCT([XmlElement(Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteStatusServico")] XmlNode cteDadosMsg)
        {
            // With Bare style, cteDadosMsg is the body element itself, with no wrapper. Invoke
            // returns the deserialized results, and element 0 is the cteStatusServicoCTResult
            // node.
            return (XmlNode)Invoke("cteStatusServicoCT", new object[] { cteDadosMsg })[0];
        }
    }

    /// <summary>
    /// Differs from the other six cteCabecMsg classes only in its XmlRoot namespace, which is the
    /// namespace the header element is written in.
    /// </summary>
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteStatusServico", IsNullable = false)]
    public class cteCabecMsg : SoapHeader
    {
        /// <summary>
        /// Two-digit state code, equal to the first two digits of nota_eletronica.codigo_municipio,
        /// for example 43 for RS from 4314902.
        /// </summary>
        public string cUF;
        /// <summary>
        /// Layout version of the XML passed in cteDadosMsg, sent as text.
        /// </summary>
        public string versaoDados;
    }
}

namespace nota.wsRecepcaoCTe
{
    /// <summary>
    /// Same pattern as CteStatusServico; its single operation is cteRecepcaoLote, which returns
    /// cteRecepcaoLoteResult.
    /// </summary>
    [WebServiceBinding(Name = "CteRecepcaoSoap12", Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteRecepcao")]
    public class CteRecepcao : SoapHttpClientProtocol
    {
        public cteCabecMsg cteCabecMsgValue;

        public CteRecepcao() { SoapVersion = SoapProtocolVersion.Soap12; }

        [SoapHeader("cteCabecMsgValue", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/cte/wsdl/CteRecepcao/cteRecepcaoLote", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("cteRecepcaoLoteResult", Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteRecepcao")]
        public XmlNode cteRecepcaoLote([XmlElement(Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteRecepcao")] XmlNode cteDadosMsg)
        {
            // A SOAP fault from the server comes out of Invoke as an exception, not as a null
            // result.
            return (XmlNode)Invoke("cteRecepcaoLote", new object[] { cteDadosMsg })[0];
        }
    }

    /// <summary>
    /// Has the same fields as the wsStatusCTe header but is not interchangeable with it, because
    /// the SoapHeader attribute binds cteCabecMsgValue to this namespace's type.
    /// </summary>
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteRecepcao", IsNullable = false)]
    public class cteCabecMsg : SoapHeader
    {
        public string cUF;
        public string versaoDados;
    }
}

namespace nota.wsCteRecepcaoOS
{
    /// <summary>
    /// Separate endpoint and namespace from CteRecepcao; its operation is cteRecepcaoOS.
    /// </summary>
    [WebServiceBinding(Name = "CteRecepcaoOSSoap12", Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteRecepcaoOS")]
    public class CteRecepcaoOS : SoapHttpClientProtocol
    {
        public cteCabecMsg cteCabecMsgValue;

        public CteRecepcaoOS() { SoapVersion = SoapProtocolVersion.Soap12; }

        [SoapHeader("cteCabecMsgValue", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/cte/wsdl/CteRecepcaoOS/cteRecepcaoOS", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("cteRecepcaoOSResult", Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteRecepcaoOS")]
        public XmlNode cteRecepcaoOS([XmlElement(Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteRecepcaoOS")] XmlNode cteDadosMsg)
        {
            return (XmlNode)Invoke("cteRecepcaoOS", new object[] { cteDadosMsg })[0];
        }
    }

    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteRecepcaoOS", IsNullable = false)]
    public class cteCabecMsg : SoapHeader
    {
        public string cUF;
        public string versaoDados;
    }
}

namespace nota.wsRetRecepcaoCTe
{
    /// <summary>
    /// One request per call; the result node is returned as received for the caller to parse.
    /// </summary>
    [WebServiceBinding(Name = "CteRetRecepcaoSoap12", Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteRetRecepcao")]
    public class CteRetRecepcao : SoapHttpClientProtocol
    {
        public cteCabecMsg cteCabecMsgValue;

        public CteRetRecepcao() { SoapVersion = SoapProtocolVersion.Soap12; }

        [SoapHeader("cteCabecMsgValue", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/cte/wsdl/CteRetRecepcao/cteRetRecepcao", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("cteRetRecepcaoResult", Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteRetRecepcao")]
        public XmlNode cteRetRecepcao([XmlElement(Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteRetRecepcao")] XmlNode cteDadosMsg)
        {
            return (XmlNode)Invoke("cteRetRecepcao", new object[] { cteDadosMsg })[0];
        }
    }

    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteRetRecepcao", IsNullable = false)]
    public class cteCabecMsg : SoapHeader
    {
        public string cUF;
        public string versaoDados;
    }
}

namespace nota.wsConsultaCTe
{
    /// <summary>
    /// Same shape, for the CteConsulta namespace and the cteConsultaCT operation.
    /// </summary>
    [WebServiceBinding(Name = "CteConsultaSoap12", Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteConsulta")]
    public class CteConsulta : SoapHttpClientProtocol
    {
        public cteCabecMsg cteCabecMsgValue;

        public CteConsulta() { SoapVersion = SoapProtocolVersion.Soap12; }

        [SoapHeader("cteCabecMsgValue", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/cte/wsdl/CteConsulta/cteConsultaCT", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("cteConsultaCTResult", Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteConsulta")]
        public XmlNode cteConsultaCT([XmlElement(Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteConsulta")] XmlNode cteDadosMsg)
        {
            return (XmlNode)Invoke("cteConsultaCT", new object[] { cteDadosMsg })[0];
        }
    }

    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteConsulta", IsNullable = false)]
    public class cteCabecMsg : SoapHeader
    {
        public string cUF;
        public string versaoDados;
    }
}

namespace nota.wsEventoCTe
{
    /// <summary>
    /// Same shape, for the CteRecepcaoEvento namespace.
    /// </summary>
    [WebServiceBinding(Name = "CteRecepcaoEventoSoap12", Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteRecepcaoEvento")]
    public class CteRecepcaoEvento : SoapHttpClientProtocol
    {
        public cteCabecMsg cteCabecMsgValue;

        public CteRecepcaoEvento() { SoapVersion = SoapProtocolVersion.Soap12; }

        [SoapHeader("cteCabecMsgValue", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/cte/wsdl/CteRecepcaoEvento/cteRecepcaoEvento", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("cteRecepcaoEventoResult", Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteRecepcaoEvento")]
        public XmlNode cteRecepcaoEvento([XmlElement(Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteRecepcaoEvento")] XmlNode cteDadosMsg)
        {
            return (XmlNode)Invoke("cteRecepcaoEvento", new object[] { cteDadosMsg })[0];
        }
    }

    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteRecepcaoEvento", IsNullable = false)]
    public class cteCabecMsg : SoapHeader
    {
        public string cUF;
        public string versaoDados;
    }
}

namespace nota.wsInutilizacaoCte
{
    /// <summary>
    /// Same shape, for the CteInutilizacao namespace and the cteInutilizacaoCT operation.
    /// </summary>
    [WebServiceBinding(Name = "CteInutilizacaoSoap12", Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteInutilizacao")]
    public class CteInutilizacao : SoapHttpClientProtocol
    {
        public cteCabecMsg cteCabecMsgValue;

        public CteInutilizacao() { SoapVersion = SoapProtocolVersion.Soap12; }

        [SoapHeader("cteCabecMsgValue", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/cte/wsdl/CteInutilizacao/cteInutilizacaoCT", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("cteInutilizacaoCTResult", Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteInutilizacao")]
        public XmlNode cteInutilizacaoCT([XmlElement(Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteInutilizacao")] XmlNode cteDadosMsg)
        {
            // The returned node is the Result element itself. Its contents are not checked here,
            // so any status inside it is for the caller to read.
            return (XmlNode)Invoke("cteInutilizacaoCT", new object[] { cteDadosMsg })[0];
        }
    }

    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CteInutilizacao", IsNullable = false)]
    public class cteCabecMsg : SoapHeader
    {
        public string cUF;
        public string versaoDados;
    }
}
