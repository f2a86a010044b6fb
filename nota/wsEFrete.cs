/*
 * Client proxies for the e-Frete web services, one namespace per service: logon, driver, owner and
 * vehicle registration, and the transport-operation service PefService. Each proxy method sends
 * one request object and casts the first element returned by Invoke to the response type. The
 * response's Sucesso flag, plus Excecao's code and message on failure, are what the caller checks.
 * Every request carries Integrador and Versao. In PefService, AdicionarOperacaoTransporte returns
 * CodigoIdentificacaoOperacao, which the cancel, PDF, payment and trip requests all take, so it
 * has to succeed first.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

// Proxies SOAP dos serviços do e-Frete (CIOT), no formato gerado pelo wsdl.exe: um pedido e uma resposta por operação;
// toda resposta traz Sucesso e, na falha, Excecao {Codigo, Mensagem}. Só as classes e os membros que o Welralio usa.

namespace nota.wsEfreteLogon
{
    /// <summary>
    /// No constructor sets Url or the SOAP version, so these proxies use SOAP 1.1, the
    /// SoapHttpClientProtocol default, and the caller must assign Url.
    /// </summary>
    [WebServiceBinding(Name = "LogonServiceSoap", Namespace = "http://schemas.ipc.adm.br/efrete/logon")]
    public class LogonService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Uses the default wrapped document style: the request goes inside a Login element in the
        /// logon namespace, and the response is read from inside the matching response element.
        /// </summary>
        [SoapDocumentMethod("http://schemas.ipc.adm.br/efrete/logon/Login", RequestNamespace = "http://schemas.ipc.adm.br/efrete/logon", ResponseNamespace = "http://schemas.ipc.adm.br/efrete/logon")]
        public LoginResponse Login(LoginRequest LoginRequest) { return (LoginResponse)Invoke("Login", new object[] { LoginRequest })[0]; }
    }

    /// <summary>
    /// Versao is an int. Senha travels as ordinary element text inside the SOAP body.
    /// </summary>
    public class LoginRequest { public string Integrador; public int Versao; public string Usuario; public string Senha; }
    /// <summary>
    /// Read Sucesso first, and read Codigo and Mensagem from Excecao only when it is false; the
    /// type has no other status.
    /// </summary>
    public class LoginResponse { public bool Sucesso; public Excecao Excecao; }
    public class Excecao { public string Codigo; public string Mensagem; }
}

namespace nota.wsEFreteMotorista
{
    /// <summary>
    /// Each namespace redeclares Endereco, Telefone and Excecao as its own types, so an object
    /// built for one proxy cannot be passed into another proxy's request.
    /// </summary>
    [WebServiceBinding(Name = "MotoristasServiceSoap", Namespace = "http://schemas.ipc.adm.br/efrete/motoristas")]
    public class MotoristasService : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://schemas.ipc.adm.br/efrete/motoristas/Gravar", RequestNamespace = "http://schemas.ipc.adm.br/efrete/motoristas", ResponseNamespace = "http://schemas.ipc.adm.br/efrete/motoristas")]
        public GravarResponse Gravar(GravarRequest GravarRequest) { return (GravarResponse)Invoke("Gravar", new object[] { GravarRequest })[0]; }
    }

    public class GravarRequest
    {
        /// <summary>
        /// CNH and CPF are longs, so they are sent as plain digits with no mask, and any leading
        /// zero is lost. An 11-digit CPF is larger than int's maximum of 2,147,483,647, which is
        /// why long is used.
        /// </summary>
        public string Integrador; public int Versao; public long CNH; public long CPF; public DateTime DataNascimento; public string Nome;
        public Endereco Endereco; public Telefones Telefones;
    }
    public class Endereco { public string Rua; public string Numero; public string CEP; public int CodigoMunicipio; public string Bairro; }
    /// <summary>
    /// DDD and Numero are ints. A nine-digit mobile number such as 987654321 fits under
    /// 2,147,483,647, but any formatting must be stripped before assignment.
    /// </summary>
    public class Telefone { public int DDD; public int Numero; }
    public class Telefones { public Telefone Celular; public Telefone Fixo; }
    public class GravarResponse { public bool Sucesso; public Excecao Excecao; }
    public class Excecao { public string Codigo; public string Mensagem; }
}

namespace nota.wsEFreteProprietario
{
    [WebServiceBinding(Name = "ProprietariosServiceSoap", Namespace = "http://schemas.ipc.adm.br/efrete/proprietarios")]
    public class ProprietariosService : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://schemas.ipc.adm.br/efrete/proprietarios/Gravar", RequestNamespace = "http://schemas.ipc.adm.br/efrete/proprietarios", ResponseNamespace = "http://schemas.ipc.adm.br/efrete/proprietarios")]
        public GravarResponse Gravar(GravarRequest GravarRequest) { return (GravarResponse)Invoke("Gravar", new object[] { GravarRequest })[0]; }
    }

    /// <summary>
    /// Enum members are serialized by name, so Fisica and Juridica are written as those exact
    /// words.
    /// </summary>
    public enum TipoPessoa { Fisica, Juridica }
    public class GravarRequest
    {
        /// <summary>
        /// CNPJ is a long and the only document field, whichever TipoPessoa is sent.
        /// </summary>
        public string Integrador; public int Versao; public TipoPessoa TipoPessoa; public long RNTRC; public long CNPJ; public string RazaoSocial;
        public Endereco Endereco; public Telefones Telefones;
    }
    public class Endereco { public string Rua; public string Numero; public string CEP; public int CodigoMunicipio; public string Bairro; }
    public class Telefone { public int DDD; public int Numero; }
    public class Telefones { public Telefone Celular; public Telefone Fixo; }
    public class GravarResponse { public bool Sucesso; public Excecao Excecao; }
    public class Excecao { public string Codigo; public string Mensagem; }
}

namespace nota.wsEFreteVeiculo
{
    [WebServiceBinding(Name = "VeiculosServiceSoap", Namespace = "http://schemas.ipc.adm.br/efrete/veiculos")]
    public class VeiculosService : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://schemas.ipc.adm.br/efrete/veiculos/Gravar", RequestNamespace = "http://schemas.ipc.adm.br/efrete/veiculos", ResponseNamespace = "http://schemas.ipc.adm.br/efrete/veiculos")]
        public GravarResponse Gravar(GravarRequest GravarRequest) { return (GravarResponse)Invoke("Gravar", new object[] { GravarRequest })[0]; }
    }

    /// <summary>
    /// Serialized by member name, so renaming a member changes the value sent. Code that casts an
    /// int to these enums depends on the member order.
    /// </summary>
    public enum TipoCarroceria { NaoAplicavel, Aberta, FechadaOuBau, Granelera, PortaContainer, Sider }
    public enum TipoRodado { NaoAplicavel, Truck, Toco, Cavalo }
    public class GravarRequest { public string Integrador; public int Versao; public Veiculo Veiculo; }
    public class Veiculo
    {
        /// <summary>
        /// Capacities, tare, years and axle count are ints, and Renavam and RNTRC are longs, so all
        /// of them must be parsed from their display text before the request is built.
        /// </summary>
        public int AnoFabricacao; public int AnoModelo; public int CapacidadeKg; public int CapacidadeM3; public string Chassi; public int CodigoMunicipio;
        public string Cor; public string Marca; public string Modelo; public int NumeroDeEixos; public string Placa; public long Renavam; public long RNTRC;
        public int Tara; public TipoCarroceria TipoCarroceria; public TipoRodado TipoRodado;
    }
    public class GravarResponse { public bool Sucesso; public Excecao Excecao; }
    public class Excecao { public string Codigo; public string Mensagem; }
}

namespace nota.wsEFretePFServico
{
    [WebServiceBinding(Name = "PefServiceSoap", Namespace = "http://schemas.ipc.adm.br/efrete/pef")]
    public class PefService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Returns CodigoIdentificacaoOperacao on success; every other PefService operation is
        /// keyed by that code.
        /// </summary>
        [SoapDocumentMethod("http://schemas.ipc.adm.br/efrete/pef/AdicionarOperacaoTransporte", RequestNamespace = "http://schemas.ipc.adm.br/efrete/pef", ResponseNamespace = "http://schemas.ipc.adm.br/efrete/pef")]
        public AdicionarOperacaoTransporteResponse AdicionarOperacaoTransporte(AdicionarOperacaoTransporteRequest AdicionarOperacaoTransporteRequest)
        { return (AdicionarOperacaoTransporteResponse)Invoke("AdicionarOperacaoTransporte", new object[] { AdicionarOperacaoTransporteRequest })[0]; }

        [SoapDocumentMethod("http://schemas.ipc.adm.br/efrete/pef/CancelarOperacaoTransporte", RequestNamespace = "http://schemas.ipc.adm.br/efrete/pef", ResponseNamespace = "http://schemas.ipc.adm.br/efrete/pef")]
        public CancelarOperacaoTransporteResponse CancelarOperacaoTransporte(CancelarOperacaoTransporteRequest CancelarOperacaoTransporteRequest)
        { return (CancelarOperacaoTransporteResponse)Invoke("CancelarOperacaoTransporte", new object[] { CancelarOperacaoTransporteRequest })[0]; }

        /// <summary>
        /// The PDF comes back as a byte array, which the serializer carries base64-encoded in the
        /// response XML.
        /// </summary>
        [SoapDocumentMethod("http://schemas.ipc.adm.br/efrete/pef/ObterOperacaoTransportePdf", RequestNamespace = "http://schemas.ipc.adm.br/efrete/pef", ResponseNamespace = "http://schemas.ipc.adm.br/efrete/pef")]
        public ObterOperacaoTransportePdfResponse ObterOperacaoTransportePdf(ObterOperacaoTransportePdfRequest ObterOperacaoTransportePdfRequest)
        { return (ObterOperacaoTransportePdfResponse)Invoke("ObterOperacaoTransportePdf", new object[] { ObterOperacaoTransportePdfRequest })[0]; }

        [SoapDocumentMethod("http://schemas.ipc.adm.br/efrete/pef/AdicionarPagamento", RequestNamespace = "http://schemas.ipc.adm.br/efrete/pef", ResponseNamespace = "http://schemas.ipc.adm.br/efrete/pef")]
        public AdicionarPagamentoResponse AdicionarPagamento(AdicionarPagamentoRequest AdicionarPagamentoRequest)
        { return (AdicionarPagamentoResponse)Invoke("AdicionarPagamento", new object[] { AdicionarPagamentoRequest })[0]; }

        [SoapDocumentMethod("http://schemas.ipc.adm.br/efrete/pef/AdicionarViagem", RequestNamespace = "http://schemas.ipc.adm.br/efrete/pef", ResponseNamespace = "http://schemas.ipc.adm.br/efrete/pef")]
        public AdicionarViagemResponse AdicionarViagem(AdicionarViagemRequest AdicionarViagemRequest)
        { return (AdicionarViagemResponse)Invoke("AdicionarViagem", new object[] { AdicionarViagemRequest })[0]; }
    }

    /// <summary>
    /// Every enum in this namespace is sent by member name, so the declared spelling must stay
    /// exactly as it is.
    /// </summary>
    public enum TipoViagem { Viagem, RP, Redespacho, RedespachoRP }
    public enum TipoPagamento { TransferenciaBancaria, efrete, outros, Parceiro }
    public enum TipoEmbalagem { Indefinido, Bag, Caixa, Container, Engradado, Fardo, Pallet, Saco, SemEmbalagem, Tecar }
    public enum UnidadeDeMedidaDaMercadoria { Indefinido, Tonelada, Kg }
    /// <summary>
    /// The 1-suffixed enums match their partners member for member but are distinct types.
    /// NotaFiscal uses the plain ones, while NotaFiscal2 and ToleranciaDePerdaDeMercadoria1 use the
    /// suffixed ones, so values are converted between them by cast or by name.
    /// </summary>
    public enum UnidadeDeMedidaDaMercadoria1 { Indefinido, Tonelada, Kg }
    public enum ViagemTipoDeCalculo { SemQuebra, QuebraSomenteUltrapassado, QuebraIntegral }
    public enum ViagemTipoDeCalculo1 { SemQuebra, QuebraSomenteUltrapassado, QuebraIntegral }
    public enum TipoToleranciaDePerdaDeMercadoria { Nenhum, Porcentagem, ValorAbsoluto }
    public enum TipoToleranciaDePerdaDeMercadoria1 { Nenhum, Porcentagem, ValorAbsoluto }
    public enum TipoProporcao { Nenhum, Porcentagem, Absoluto }
    public enum DiferencaFreteTipo { SemDiferenca, SomenteUltrapassado, Integral }
    public enum DiferencaFreteBaseCalculo { QuantidadeDesembarque, QuantidadeDocumento }
    public enum CategoriaPagamento { SemCategoria, Adiantamento, Estadia, Quitacao, Frota }
    public enum TipoConta { Indefinido, ContaCorrente, ContaPoupanca, ContaPagamentos }

    public class Excecao { public string Codigo; public string Mensagem; }
    /// <summary>
    /// This Endereco adds Complemento and declares Bairro first. XmlSerializer writes fields in
    /// declaration order, so the element order follows this list.
    /// </summary>
    public class Endereco { public string Bairro; public string Rua; public string Numero; public string Complemento; public string CEP; public int CodigoMunicipio; }
    public class Telefone { public int DDD; public int Numero; }
    public class Telefones { public Telefone Celular; public Telefone Fixo; }

    public class Pessoa
    {
        /// <summary>
        /// ResponsavelPeloPagamento is a plain bool, so every party subclass sends false unless it
        /// is set. CpfOuCnpj is a long holding digits only.
        /// </summary>
        public string NomeOuRazaoSocial; public long CpfOuCnpj; public string EMail; public bool ResponsavelPeloPagamento;
        public Endereco Endereco; public Telefones Telefones;
    }
    public class Destinatario : Pessoa { }
    public class Contratante : Pessoa { public int RNTRC; }
    public class Subcontratante : Pessoa { }
    public class Consignatario : Pessoa { }
    public class TomadorServico : Pessoa { }
    /// <summary>
    /// Contratado and Motorista do not derive from Pessoa and carry only identifiers. RNTRC is an
    /// int here but a long in the owner and vehicle requests.
    /// </summary>
    public class Contratado { public long CpfOuCnpj; public int RNTRC; }
    public class Motorista { public long CpfOuCnpj; public long CNH; public Telefone Celular; }
    public class Veiculo { public string Placa; }
    /// <summary>
    /// All amounts are decimal, which avoids binary rounding. DescricaoOutrosImpostos goes with
    /// OutrosImpostos.
    /// </summary>
    public class Impostos { public decimal IRRF; public decimal SestSenat; public decimal INSS; public decimal ISSQN; public decimal OutrosImpostos; public string DescricaoOutrosImpostos; }

    public class ViagemValores
    {
        public decimal TotalOperacao; public decimal TotalViagem; public decimal TotalDeAdiantamento; public decimal TotalDeQuitacao; public decimal Combustivel;
        public decimal Pedagio; public decimal OutrosCreditos; public string JustificativaOutrosCreditos; public decimal Seguro; public decimal OutrosDebitos;
        public string JustificativaOutrosDebitos;
    }
    public class ToleranciaDePerdaDeMercadoria { public TipoToleranciaDePerdaDeMercadoria Tipo; public decimal Valor; }
    public class ToleranciaDePerdaDeMercadoria1 { public TipoToleranciaDePerdaDeMercadoria1 Tipo; public decimal Valor; }
    public class DiferencaFreteMargem { public TipoProporcao Tipo; public decimal Valor; }
    public class DiferencaFreteTolerancia { public TipoProporcao Tipo; public decimal Valor; }
    /// <summary>
    /// The tolerance and both margins use TipoProporcao, which decides whether Valor is a
    /// percentage or an absolute amount.
    /// </summary>
    public class DiferencaDeFrete
    {
        public DiferencaFreteTipo Tipo; public DiferencaFreteBaseCalculo Base; public DiferencaFreteTolerancia Tolerancia;
        public DiferencaFreteMargem MargemGanho; public DiferencaFreteMargem MargemPerda;
    }
    public class NotaFiscal
    {
        public string Numero; public string Serie; public DateTime Data; public decimal ValorTotal; public decimal ValorDaMercadoriaPorUnidade;
        public int CodigoNCMNaturezaCarga; public string DescricaoDaMercadoria; public UnidadeDeMedidaDaMercadoria UnidadeDeMedidaDaMercadoria;
        public ViagemTipoDeCalculo TipoDeCalculo; public decimal ValorDoFretePorUnidadeDeMercadoria; public decimal QuantidadeDaMercadoriaNoEmbarque;
        public ToleranciaDePerdaDeMercadoria ToleranciaDePerdaDeMercadoria; public DiferencaDeFrete DiferencaDeFrete;
    }
    /// <summary>
    /// NotaFiscal2 has no DiferencaDeFrete, so notes sent through AdicionarViagem cannot carry a
    /// freight-difference rule.
    /// </summary>
    public class NotaFiscal2
    {
        public string Numero; public string Serie; public DateTime Data; public decimal ValorTotal; public decimal ValorDaMercadoriaPorUnidade;
        public int CodigoNCMNaturezaCarga; public string DescricaoDaMercadoria; public UnidadeDeMedidaDaMercadoria1 UnidadeDeMedidaDaMercadoria;
        public ViagemTipoDeCalculo1 TipoDeCalculo; public decimal ValorDoFretePorUnidadeDeMercadoria; public decimal QuantidadeDaMercadoriaNoEmbarque;
        public ToleranciaDePerdaDeMercadoria1 ToleranciaDePerdaDeMercadoria;
    }
    public class Viagem
    {
        public int CodigoMunicipioOrigem; public int CodigoMunicipioDestino; public string CepOrigem; public string CepDestino; public string DocumentoViagem;
        public uint DistanciaPercorrida; public ViagemValores Valores; public TipoPagamento TipoPagamento; public NotaFiscal[] NotasFiscais;
    }
    /// <summary>
    /// Viagem2 has no DistanciaPercorrida, so trips added after the operation exists carry no
    /// distance. Viagem's distance is a uint and cannot be negative.
    /// </summary>
    public class Viagem2
    {
        public int CodigoMunicipioOrigem; public int CodigoMunicipioDestino; public string CepOrigem; public string CepDestino; public string DocumentoViagem;
        public ViagemValores Valores; public TipoPagamento TipoPagamento; public NotaFiscal2[] NotasFiscais;
    }
    public class InformacoesBancarias { public string InstituicaoBancaria; public string Agencia; public string Conta; public TipoConta TipoConta; }
    public class Pagamento
    {
        public string IdPagamentoCliente; public DateTime DataDeLiberacao; public decimal Valor; public TipoPagamento TipoPagamento;
        public CategoriaPagamento Categoria; public string Documento; public InformacoesBancarias InformacoesBancarias;
    }
    /// <summary>
    /// Pagamento3 adds no fields, but AdicionarPagamentoRequest requires this distinct type. A
    /// payment built as Pagamento for the operation request cannot be cast to Pagamento3 and has to
    /// be recreated.
    /// </summary>
    public class Pagamento3 : Pagamento { }

    public class AdicionarOperacaoTransporteRequest
    {
        public string Integrador; public int Versao; public TipoViagem TipoViagem; public bool EmissaoGratuita; public long MatrizCNPJ; public long FilialCNPJ;
        /// <summary>
        /// CodigoTipoCarga is a ushort, limited to 0 through 65535. The four bools below it always
        /// go out, as false unless set.
        /// </summary>
        public bool BloquearNaoEquiparado; public ushort CodigoTipoCarga; public bool AltoDesempenho; public bool DestinacaoComercial; public bool FreteRetorno;
        /// <summary>
        /// DataInicioViagem is nullable and can be left unset. DataFimViagem is a plain DateTime,
        /// so it always has a value and defaults to DateTime.MinValue if never assigned.
        /// </summary>
        public string CepRetorno; public TipoPagamento TipoPagamento; public string IdOperacaoCliente; public DateTime? DataInicioViagem; public DateTime DataFimViagem;
        public int CodigoNCMNaturezaCarga; public decimal PesoCarga; public TipoEmbalagem TipoEmbalagem; public Viagem[] Viagens; public Impostos Impostos;
        public Contratado Contratado; public Motorista Motorista; public Destinatario Destinatario; public Contratante Contratante;
        public Subcontratante Subcontratante; public Consignatario Consignatario; public TomadorServico TomadorServico; public Veiculo[] Veiculos;
        public Pagamento[] Pagamentos;
    }
    /// <summary>
    /// CodigoIdentificacaoOperacao is the key to store; without it the operation cannot be
    /// cancelled, fetched as a PDF, or given more payments or trips.
    /// </summary>
    public class AdicionarOperacaoTransporteResponse { public bool Sucesso; public string CodigoIdentificacaoOperacao; public Excecao Excecao; }
    /// <summary>
    /// Takes the code returned by AdicionarOperacaoTransporte plus a free-text Motivo.
    /// </summary>
    public class CancelarOperacaoTransporteRequest { public string Integrador; public int Versao; public string CodigoIdentificacaoOperacao; public string Motivo; }
    public class CancelarOperacaoTransporteResponse { public bool Sucesso; public Excecao Excecao; }
    public class ObterOperacaoTransportePdfRequest { public string Integrador; public int Versao; public string CodigoIdentificacaoOperacao; }
    public class ObterOperacaoTransportePdfResponse { public bool Sucesso; public byte[] Pdf; public Excecao Excecao; }
    public class AdicionarPagamentoRequest { public string Integrador; public int Versao; public string CodigoIdentificacaoOperacao; public Pagamento3[] Pagamentos; }
    public class AdicionarPagamentoResponse { public bool Sucesso; public Excecao Excecao; }
    public class AdicionarViagemRequest { public string Integrador; public int Versao; public string CodigoIdentificacaoOperacao; public Viagem2[] Viagens; }
    public class AdicionarViagemResponse { public bool Sucesso; public Excecao Excecao; }
}
