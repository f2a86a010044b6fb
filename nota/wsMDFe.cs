/*
 * Six SOAP 1.2 client proxies for MDF-e services, each in its own namespace and each with its own
 * mdfeCabecMsg class, so a header object built for one proxy cannot be assigned to another. A
 * caller sets Url, since the constructors set only SoapVersion. It then assigns a header with cUF
 * and versaoDados to mdfeCabecMsgValue and calls the proxy's single method. Invoke serializes that
 * header and the body into one envelope and returns the first result as an XmlNode. Only the
 * synchronous reception method takes its body as a string; the other five take an XmlNode.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

// Proxies SOAP 1.2 dos serviços do MDF-e 3.00 na SEFAZ (SVRS), no formato gerado pelo wsdl.exe:
// cabeçalho mdfeCabecMsg {cUF, versaoDados}, corpo mdfeDadosMsg com o XML do pedido (na recepção síncrona, o MDF-e em GZip base64)

namespace nota.wsRecSincrona
{
    /// <summary>
    /// Names the binding that the SoapDocumentMethod below belongs to; its namespace is the same
    /// one used for the header class, the body element and the result element of this proxy.
    /// </summary>
    [WebServiceBinding(Name = "MDFeRecepcaoSincSoap12", Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcaoSinc")]
    public class MDFeRecepcaoSinc : SoapHttpClientProtocol
    {
        /// <summary>
        /// The header field is read on every call. Because the attribute below marks it InOut, a
        /// matching header in the reply is deserialized back into this field, replacing the object
        /// the caller assigned.
        /// </summary>
        public mdfeCabecMsg mdfeCabecMsgValue;

        /// <summary>
        /// Selecting SOAP 1.2 makes requests go out as application/soap+xml envelopes instead of
        /// SOAP 1.1 envelopes with a SOAPAction header.
        /// </summary>
        public MDFeRecepcaoSinc() { SoapVersion = SoapProtocolVersion.Soap12; }

        /// <summary>
        /// The header is bound to the field by its name string, so renaming mdfeCabecMsgValue
        /// without changing this string makes the proxy fail when its methods are reflected.
        /// </summary>
        [SoapHeader("mdfeCabecMsgValue", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcaoSinc/mdfeRecepcao", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("mdfeRecepcaoResult", Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcaoSinc")]
        public XmlNode mdfeRecepcao([XmlElement(Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcaoSinc")] string mdfeDadosMsg)
        {
            // With literal, bare parameters the string becomes the text of one mdfeDadosMsg
            // element in the body, so any markup inside it is escaped, not embedded. Invoke
            // returns an array of results, and index 0 is the mdfeRecepcaoResult node.
            return (XmlNode)Invoke("mdfeRecepcao", new object[] { mdfeDadosMsg })[0];
        }
    }

    /// <summary>
    /// The root namespace puts the header element in this service's own namespace, which is why
    /// every proxy namespace declares its own copy of this class.
    /// </summary>
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcaoSinc", IsNullable = false)]
    public class mdfeCabecMsg : SoapHeader
    {
        /// <summary>
        /// Both fields serialize as child elements of the header, cUF first and versaoDados second,
        /// in declaration order.
        /// </summary>
        public string cUF;
        public string versaoDados;
    }
}

namespace nota.wsMDFeStatus
{
    [WebServiceBinding(Name = "MDFeStatusServicoSoap12", Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeStatusServico")]
    public class MDFeStatusServico : SoapHttpClientProtocol
    {
        public mdfeCabecMsg mdfeCabecMsgValue;

        public MDFeStatusServico() { SoapVersion = SoapProtocolVersion.Soap12; }

        [SoapHeader("mdfeCabecMsgValue", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeStatusServico/mdfeStatusServicoMDF", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("mdfeStatusServicoMDFResult", Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeStatusServico")]
        public XmlNode mdfeStatusServicoMDF([XmlElement(Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeStatusServico")] XmlNode mdfeDadosMsg)
        {
            // Unlike the synchronous reception call, the body here is an XmlNode, so the request
            // XML is embedded as markup inside mdfeDadosMsg.
            return (XmlNode)Invoke("mdfeStatusServicoMDF", new object[] { mdfeDadosMsg })[0];
        }
    }

    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeStatusServico", IsNullable = false)]
    public class mdfeCabecMsg : SoapHeader
    {
        public string cUF;
        public string versaoDados;
    }
}

namespace nota.wsMDFeConsulta
{
    [WebServiceBinding(Name = "MDFeConsultaSoap12", Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeConsulta")]
    public class MDFeConsulta : SoapHttpClientProtocol
    {
        public mdfeCabecMsg mdfeCabecMsgValue;

        public MDFeConsulta() { SoapVersion = SoapProtocolVersion.Soap12; }

        [SoapHeader("mdfeCabecMsgValue", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeConsulta/mdfeConsultaMDF", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("mdfeConsultaMDFResult", Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeConsulta")]
        public XmlNode mdfeConsultaMDF([XmlElement(Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeConsulta")] XmlNode mdfeDadosMsg)
        {
            // Same call shape as the status query; only the SOAP action, namespace and result
            // element name differ.
            return (XmlNode)Invoke("mdfeConsultaMDF", new object[] { mdfeDadosMsg })[0];
        }
    }

    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeConsulta", IsNullable = false)]
    public class mdfeCabecMsg : SoapHeader
    {
        public string cUF;
        public string versaoDados;
    }
}

namespace nota.wsMDFeRecepcao
{
    [WebServiceBinding(Name = "MDFeRecepcaoSoap12", Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcao")]
    public class MDFeRecepcao : SoapHttpClientProtocol
    {
        public mdfeCabecMsg mdfeCabecMsgValue;

        public MDFeRecepcao() { SoapVersion = SoapProtocolVersion.Soap12; }

        [SoapHeader("mdfeCabecMsgValue", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcao/mdfeRecepcaoLote", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("mdfeRecepcaoLoteResult", Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcao")]
        public XmlNode mdfeRecepcaoLote([XmlElement(Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcao")] XmlNode mdfeDadosMsg)
        {
            // The batch XML is passed as a node, and the reply is returned as the
            // mdfeRecepcaoLoteResult node without further parsing.
            return (XmlNode)Invoke("mdfeRecepcaoLote", new object[] { mdfeDadosMsg })[0];
        }
    }

    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcao", IsNullable = false)]
    public class mdfeCabecMsg : SoapHeader
    {
        public string cUF;
        public string versaoDados;
    }
}

namespace nota.wsMDFeRetRecepcao
{
    [WebServiceBinding(Name = "MDFeRetRecepcaoSoap12", Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRetRecepcao")]
    public class MDFeRetRecepcao : SoapHttpClientProtocol
    {
        public mdfeCabecMsg mdfeCabecMsgValue;

        public MDFeRetRecepcao() { SoapVersion = SoapProtocolVersion.Soap12; }

        [SoapHeader("mdfeCabecMsgValue", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRetRecepcao/mdfeRetRecepcao", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("mdfeRetRecepcaoResult", Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRetRecepcao")]
        public XmlNode mdfeRetRecepcao([XmlElement(Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRetRecepcao")] XmlNode mdfeDadosMsg)
        {
            // Nothing here interprets the reply, so the caller reads any status codes from the
            // returned mdfeRetRecepcaoResult node.
            return (XmlNode)Invoke("mdfeRetRecepcao", new object[] { mdfeDadosMsg })[0];
        }
    }

    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRetRecepcao", IsNullable = false)]
    public class mdfeCabecMsg : SoapHeader
    {
        public string cUF;
        public string versaoDados;
    }
}

namespace nota.wsMDFeRecEvento
{
    [WebServiceBinding(Name = "MDFeRecepcaoEventoSoap12", Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcaoEvento")]
    public class MDFeRecepcaoEvento : SoapHttpClientProtocol
    {
        public mdfeCabecMsg mdfeCabecMsgValue;

        public MDFeRecepcaoEvento() { SoapVersion = SoapProtocolVersion.Soap12; }

        [SoapHeader("mdfeCabecMsgValue", Direction = SoapHeaderDirection.InOut)]
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcaoEvento/mdfeRecepcaoEvento", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("mdfeRecepcaoEventoResult", Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcaoEvento")]
        public XmlNode mdfeRecepcaoEvento([XmlElement(Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcaoEvento")] XmlNode mdfeDadosMsg)
        {
            // Event requests follow the same pattern: the header goes in the envelope header, and
            // the event XML node goes in the body.
            return (XmlNode)Invoke("mdfeRecepcaoEvento", new object[] { mdfeDadosMsg })[0];
        }
    }

    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcaoEvento", IsNullable = false)]
    public class mdfeCabecMsg : SoapHeader
    {
        public string cUF;
        public string versaoDados;
    }
}
