/*
 * Holds the shared state of conhecimento_eletronico, used by its other parts, including the XML
 * generation. Per web service there is a message-header field and a client field. There are result
 * properties with private setters, folder paths under the application base directory, and the
 * number and key fields that XML generation reads and updates. The constructor makes sure the
 * envio, enviados, retorno, erros and lotes folders exist, then loads the certificate into
 * oCertificado and prepares the web service address columns, in that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using Welralio.classes;
using CrystalDecisions.CrystalReports.Engine;

namespace Welralio.classes
{
    public partial class conhecimento_eletronico
    {



        nota.Cp_01_11 report;
        nota.Cp_01_12 reportServico;
        /// <summary>
        /// Each service has a cteCabecMsg header field next to its client field.
        /// </summary>
        nota.wsStatusCTe.cteCabecMsg wsStatusCTeCabeca;
        nota.wsStatusCTe.CteStatusServico wsStatusCTe;
        nota.wsRecepcaoCTe.cteCabecMsg wsRecepcao_cabeca;
        nota.wsRecepcaoCTe.CteRecepcao wsRecepcao;
        nota.wsRetRecepcaoCTe.cteCabecMsg wsRetRecepcao_cabeca;
        nota.wsRetRecepcaoCTe.CteRetRecepcao wsRetRecepcao;
        nota.wsInutilizacaoCte.cteCabecMsg wsInutilizacao_cabeca;
        nota.wsInutilizacaoCte.CteInutilizacao wsInutilizacao;
        nota.wsConsultaCTe.cteCabecMsg wsConsulta_cabeca;
        nota.wsConsultaCTe.CteConsulta wsConsulta;
        nota.wsEventoCTe.cteCabecMsg wsRecepcaoEvento_cabeca;
        nota.wsEventoCTe.CteRecepcaoEvento wsRecepcaoEvento;
        nota.wsCteRecepcaoOS.cteCabecMsg wsRecepcao_cabecaOS;
        nota.wsCteRecepcaoOS.CteRecepcaoOS wsRecepcaoOS;


        public string vXMLStringAssinado { get; private set; }
        public string vResultadoString { get; private set; }
        public int Retorno { get; private set; }
        public string RetornoString { get; private set; }
        public int nRetornoTipoArq { get; private set; }
        public string cRetornoTipoArq { get; private set; }
        public string cArquivoSchema { get; private set; }
        public int vResultado { get; private set; }
        public X509Certificate2 oCertificado { get; set; }

        private System.Data.DataTable dtDiversos = new System.Data.DataTable();
        private System.Data.DataTable dtCidades = new System.Data.DataTable();
        public System.Data.DataTable dtItensCorrecao = new System.Data.DataTable();
        nota.nota_eletronica nf_e = new nota.nota_eletronica();
        /// <summary>
        /// Read from settings when the object is created, and used in the last-number query during
        /// XML generation.
        /// </summary>
        public int Empresa = Welralio.Properties.Settings.Default.SettingEmpresa;

        /// <summary>
        /// Stays 0 until XML generation assigns the real or placeholder number.
        /// </summary>
        public int conhecimento_gerando = 0;
        /// <summary>
        /// Empty until the first XML generation. An empty value makes that method build a new key.
        /// </summary>
        public string chave_acesso = "";
        public string estrutura_retorno = "";

        public comandos_sql ConsultaSQL = new comandos_sql();
        private int TpEmis = 1;
        private int vAmbiente = 2;
        private int vUF = 35;
        public string cVersaoDados = "2.00";
        public string xml_protocolado = "";
        private string vXmlNfeDadosMsg = "";
        private string vArqXMLRetorno = "";
        private string vStrXmlRetorno = "";
        private string arquivoXML_saida = "";
        public string ErroRetorno = "";
        public string vPastaXMLEnvio = AppDomain.CurrentDomain.BaseDirectory.ToString() + "cte/envio";
        /// <summary>
        /// The sent-files folder has one subfolder per configured CNPJ, combined with Path.Combine.
        /// </summary>
        public string vPastaXMLEnviados = Path.Combine(AppDomain.CurrentDomain.BaseDirectory.ToString(), "cte/enviados", Welralio.Properties.Settings.Default.SettingCnpj);
        public string vPastaXMLRetorno = AppDomain.CurrentDomain.BaseDirectory.ToString() + "cte/retorno";
        public string vPastaXMLErro = AppDomain.CurrentDomain.BaseDirectory.ToString() + "cte/erros";
        public string vPastaXMLLotes = AppDomain.CurrentDomain.BaseDirectory.ToString() + "cte/lotes";
        private string path_ = AppDomain.CurrentDomain.BaseDirectory.ToString();

        private System.Data.DataTable dtEnderecoWebService = new System.Data.DataTable();

        public bool sucesso_cancelamento_eventos = false;
        public bool sucesso_carta_correcao = false;

        private string xml_evento = "";

        public System.Data.DataTable dtLogo = new System.Data.DataTable();
        public System.Data.DataTable dtCabeca = new System.Data.DataTable();

        public string versao_xml = "2.00";
        private string cVersaoDados_eventos = "3.00";

        public List<int> cfops_conhec = new List<int>() { 1206, 2206, 3206, 5206, 5351, 5352, 5353, 5354,
         5355, 5356, 5357, 5359, 5360, 5601, 5602, 5603, 5605, 5606, 5932, 5949, 6206, 6351,
         6352, 6353, 6354, 6355, 6356, 6357, 6359, 6360, 6603, 6932, 6949, 7206, 7358, 7949 };

        public StringBuilder chave_inutilizacao = new StringBuilder();

        /// <summary>
        /// Folders are created before the certificate is loaded and the address columns are built,
        /// so later methods can write files and read addresses.
        /// </summary>
        public conhecimento_eletronico()
        {

            CaminhoExiste(vPastaXMLEnvio);
            CaminhoExiste(vPastaXMLEnviados);
            CaminhoExiste(vPastaXMLRetorno);
            CaminhoExiste(vPastaXMLErro);
            CaminhoExiste(vPastaXMLLotes);

            oCertificado = pega_certificado();
            CriaColunasWebService();

        }
    }
}
