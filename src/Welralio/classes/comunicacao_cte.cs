/*
 * Talks to the state CT-e web services over SOAP 1.2. It keeps a table of endpoint addresses keyed
 * by UF code, environment, layout version and service type, finds the client certificate in the
 * current user's store, posts envelopes and parses the replies with DataSet.ReadXml. Sending a
 * CT-e, cancelling one and sending a correction letter each read their inputs from the static form
 * instance Cp_01_00.cp_01_00, write XML files under the application's cte folder and record
 * results through comandos_sql updates. Cancellation and correction first call evento, which
 * builds and signs the event and leaves it in vXMLStringAssinado for the caller to post.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Net;
using Welralio;
using Welralio.classes;
using nota;
using padrao;
using System.Xml;
using System.Net.Mail;
using System.Runtime.InteropServices;


namespace Welralio.classes
{
    /// <summary>
    /// An instance carries state from one call to the next. evento leaves the signed event in
    /// vXMLStringAssinado and its file path in vArqXMLRetorno, localiza_certificado fills
    /// oCertificado, and most public methods overwrite tipoAmbiente and versao_xml from the form,
    /// so the constructor's values only hold until the first such call. Two operations running on
    /// the same instance at the same time would overwrite each other's fields.
    /// </summary>
    public class comunicacao_cte
    {

        /// <summary>
        /// Filled by localiza_certificado with the first certificate whose subject matches the
        /// setting. A failed search leaves the earlier value in place, so once set it stays set for
        /// the life of the instance. ConectaWebServiceNacional attaches it to every request as the
        /// TLS client certificate.
        /// </summary>
        public X509Certificate2 oCertificado { get; set; }
        /// <summary>
        /// In-memory lookup of endpoint addresses with the columns uf, ambiente, versao, endereco
        /// and tipo. The constructor defines the columns, CriaColunasWebService fills the rows, and
        /// RetornaWebService is the reader. The ambiente column is typed int while rows are added
        /// with the strings "1" and "2", which the DataRow converts on assignment.
        /// </summary>
        private DataTable dtEnderecoWebService = new DataTable();
        /// <summary>
        /// Number of the CT-e being sent. EnviaCTeSefaz copies it from the form's numero_cte and
        /// then uses it in the WHERE clauses of the nota and nota_calculos updates. It keeps the
        /// last number after the call returns.
        /// </summary>
        public int conhecimento_gerando = 0;
        /// <summary>
        /// Working folder for outgoing XML. EnviaCTeSefaz reads and writes {chave}.xml here and
        /// CriarArqXMLEvento writes the event files here. MontaXLM_enviados_protocolo and
        /// EnviaCTeSefaz delete the CT-e files from it once a reply has been handled. The path is
        /// built once from the base directory, with a forward slash that Windows accepts as a
        /// separator.
        /// </summary>
        public string vPastaXMLEnvio = AppDomain.CurrentDomain.BaseDirectory.ToString() + "cte/envio";
        /// <summary>
        /// Archive root for authorized CT-e files, with one subfolder per CNPJ taken from settings.
        /// EnviaCTeSefaz appends a year-month folder in yyyyMM form before calling
        /// MontaXLM_enviados_protocolo. The value is computed when the instance is created, so a
        /// later change to SettingCnpj only takes effect in a new instance. The cancellation
        /// archive in CancelarCTe builds its own path without this CNPJ level.
        /// </summary>
        public string vPastaXMLEnviados = Path.Combine(AppDomain.CurrentDomain.BaseDirectory.ToString(), "cte/enviados", Properties.Settings.Default.SettingCnpj);
        public string vPastaXMLRetorno = AppDomain.CurrentDomain.BaseDirectory.ToString() + "cte/retorno";
        public string vPastaXMLErro = AppDomain.CurrentDomain.BaseDirectory.ToString() + "cte/erros";
        public string vPastaXMLLotes = AppDomain.CurrentDomain.BaseDirectory.ToString() + "cte/lotes";
        /// <summary>
        /// Runs the UPDATE statements built below. In the success branches, a return of 0 from
        /// RetornaUpdate is treated as failure and turned into an exception so the surrounding
        /// catch reports it.
        /// </summary>
        comandos_sql ConsultaSQL = new comandos_sql();
        /// <summary>
        /// Company id read once from settings when the instance is created. It is concatenated into
        /// every SQL WHERE clause as empresa_id.
        /// </summary>
        public int Empresa = Properties.Settings.Default.SettingEmpresa;
        /// <summary>
        /// Environment used to filter endpoints, 1 or 2, matching the ambiente column.
        /// RetornaWebService, ConectaWebServiceNacional, ConsultaStatus, EnviaCTeSefaz and evento
        /// each reset it from rbHomo: checked gives 2, otherwise 1. The constructor's value is
        /// therefore lost on the first of those calls.
        /// </summary>
        public int tipoAmbiente = 2;
        /// <summary>
        /// Layout version text. ConectaWebServiceNacional, EnviaCTeSefaz, CancelarCTe and evento
        /// refresh it from cbVersaoCte. Every endpoint row has versao "4.00", so any other text in
        /// that combo box makes RetornaWebService find no row and return an empty address.
        /// </summary>
        public string versao_xml = "";
        /// <summary>
        /// Correction items read by evento when tpEvento is 110110. The table starts with no
        /// columns, so before CartaCorrecao the caller must add grupo, campo, alterar and item and
        /// fill the rows. With zero rows the correction event carries no infCorrecao element. Rows
        /// are written in table order.
        /// </summary>
        public DataTable dtItensCorrecao = new DataTable();
        /// <summary>
        /// Helper used for two jobs: codigo_municipio when deriving the UF code, and signing.
        /// assinar_xml sets its certificate, calls Assinar, and reads vXMLStringAssinado,
        /// vResultado and vResultadoString back from it. evento also checks vResultado after
        /// signing.
        /// </summary>
        private nota.nota_eletronica nf_e = new nota.nota_eletronica();
        /// <summary>
        /// Signed event XML produced by evento and read by CancelarCTe and CartaCorrecao right
        /// after that call. evento clears it first. When assinar_xml fails it holds the text
        /// "Erro", and that is what the callers then embed in the envelope.
        /// </summary>
        private string vXMLStringAssinado = "";
        /// <summary>
        /// Path of the last event file written by CriarArqXMLEvento. CartaCorrecao deletes that
        /// file after a successful reply.
        /// </summary>
        private string vArqXMLRetorno = "";
        /// <summary>
        /// Outcome of the last CartaCorrecao that got a non-empty reply. An empty reply leaves the
        /// previous value untouched, and nothing resets it when a new correction starts.
        /// </summary>
        public bool sucesso_carta_correcao = false;


        /// <summary>
        /// Defines the five lookup columns before filling them. CriaLinhaWebService assigns by
        /// column name and would throw on a table without them. amb_cte and vers_xml are stored
        /// afterwards, but most methods replace both from the form before using them.
        /// </summary>
        public comunicacao_cte(int amb_cte, string vers_xml)
        {
            dtEnderecoWebService.Columns.Add("uf", typeof(string));
            dtEnderecoWebService.Columns.Add("ambiente", typeof(int));
            dtEnderecoWebService.Columns.Add("versao", typeof(string));
            dtEnderecoWebService.Columns.Add("endereco", typeof(string));
            dtEnderecoWebService.Columns.Add("tipo", typeof(string));
            CriaColunasWebService();

            tipoAmbiente = amb_cte;
            versao_xml = vers_xml;
        }



        /// <summary>
        /// Appends one endpoint row; rows are never removed or de-duplicated. RetornaWebService
        /// takes the first match, so a second row with the same uf, ambiente, versao and tipo would
        /// leave the earlier one in effect.
        /// </summary>
        private void CriaLinhaWebService(string uf, string endereco, string tipo, string ambiente, string versao)
        {
            DataRow newRow = dtEnderecoWebService.NewRow();
            newRow["uf"] = uf;
            newRow["ambiente"] = ambiente;
            newRow["versao"] = versao;
            newRow["endereco"] = endereco;
            newRow["tipo"] = tipo;
            dtEnderecoWebService.Rows.Add(newRow);
        }



        /// <summary>
        /// Looks up the endpoint with a DataTable.Select filter built from the four keys and passes
        /// the first match's address through conhecimento_eletronico.EnderecoSefaz. Example: uf
        /// "35", versao "4.00", tipo "4" with rbHomo unchecked selects the ambiente 1 status row
        /// for that UF. A key with no row returns an empty string without calling EnderecoSefaz; uf
        /// "12" is one case, since it only has tipo "0" rows.
        /// </summary>
        public string RetornaWebService(string uf, string versao, string tipo)
        {
            // The environment is read from the form at every lookup, so the address follows the
            // radio button's current state rather than the value given to the constructor.
            tipoAmbiente = Cp_01_00.cp_01_00.rbHomo.Checked ? 2 : 1;
            // The filter compares ambiente as a quoted literal against the int column. DataTable
            // expressions convert the literal to the column type, so '2' matches rows added with
            // "2". The values are concatenated into the expression as they are, so none of them
            // may contain a single quote.
            DataRow[] selectRows = dtEnderecoWebService.Select("uf = '" + uf + "' and ambiente = '" + tipoAmbiente + "' and versao = '" + versao + "' AND tipo = '" + tipo + "'");
            // selectRows[0] is the first match in insertion order. For the table built here it is
            // also the only match, since each key combination is added once.
            if (selectRows.Length != 0)
                return conhecimento_eletronico.EnderecoSefaz(selectRows[0]["endereco"].ToString());
            else
                return "";
        }



        /// <summary>
        /// Adds the endpoint rows in twelve blocks: six service types for each of the two
        /// environments, all with versao "4.00". Each block sets the ambiente, tipo and versao
        /// locals and then adds one row per UF code, so its rows take whatever those locals hold at
        /// that moment. Many UF codes point at the same shared host, and such rows differ only in
        /// their uf key.
        /// </summary>
        private void CriaColunasWebService()
        {
            //AMBIENTE 1
            string ambiente = "1";
            //INICIO - ENDEROOS COM VERSÃO 4.00
            string versao = "4.00";
            // Tipo "0" rows hold the CTeConsultaV4 addresses for 27 UF codes. This includes 12,
            // which appears in no other tipo. No lookup inside this class asks for tipo "0".
            string tipo = "0";
            //UF - SP
            CriaLinhaWebService("35", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - MS
            CriaLinhaWebService("50", "https://producao.cte.ms.gov.br/ws/CTeConsultaV4", tipo, ambiente, versao);
            //UF - RS
            CriaLinhaWebService("43", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - MG
            CriaLinhaWebService("31", "https://cte.fazenda.mg.gov.br/cte/services/CTeConsultaV4", tipo, ambiente, versao);
            //UF - PR
            CriaLinhaWebService("41", "https://cte.fazenda.pr.gov.br/cte4/CTeConsultaV4", tipo, ambiente, versao);
            //UF - AM
            CriaLinhaWebService("13", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - BA
            CriaLinhaWebService("29", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - CE
            CriaLinhaWebService("23", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - GO
            CriaLinhaWebService("52", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - MT
            CriaLinhaWebService("51", "https://cte.sefaz.mt.gov.br/ctews2/services/CTeConsultaV4", tipo, ambiente, versao);
            //UF - PE
            CriaLinhaWebService("26", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - MA
            CriaLinhaWebService("21", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - PI
            CriaLinhaWebService("22", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - PA
            CriaLinhaWebService("15", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - AC
            CriaLinhaWebService("12", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - AL
            CriaLinhaWebService("27", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - AP
            CriaLinhaWebService("16", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - DF
            CriaLinhaWebService("53", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - ES
            CriaLinhaWebService("32", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - PB
            CriaLinhaWebService("25", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - RJ
            CriaLinhaWebService("33", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - RN
            CriaLinhaWebService("24", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - RO
            CriaLinhaWebService("11", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - RR
            CriaLinhaWebService("14", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - SC
            CriaLinhaWebService("42", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - SE
            CriaLinhaWebService("28", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - TO
            CriaLinhaWebService("17", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //FIM - ENDEROOS COM VERSÃO 4.00

            //INICIO - ENDEROOS COM VERSÃO 4.00
            ambiente = "1";
            // Tipo "1" rows are the synchronous reception addresses that EnviaCTeSefaz uses when
            // cbModeloCTe has index 0. UF 12 has no row here, so a lookup for it returns an empty
            // address.
            tipo = "1";
            versao = "4.00";
            //UF - SP
            CriaLinhaWebService("35", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - MS
            CriaLinhaWebService("50", "https://producao.cte.ms.gov.br/ws/CTeRecepcaoSincV4?op=cteRecepcao", tipo, ambiente, versao);
            //UF - RS
            CriaLinhaWebService("43", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - MG
            CriaLinhaWebService("31", "https://cte.fazenda.mg.gov.br/cte/services/CTeRecepcaoSincV4?op=cteRecepcao", tipo, ambiente, versao);
            //UF - PR
            CriaLinhaWebService("41", "https://cte.fazenda.pr.gov.br/cte4/CTeRecepcaoSincV4?op=cteRecepcao", tipo, ambiente, versao);
            //UF - AM
            CriaLinhaWebService("13", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - BA
            CriaLinhaWebService("29", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - CE
            CriaLinhaWebService("23", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - GO
            CriaLinhaWebService("52", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - MT
            CriaLinhaWebService("51", "https://cte.sefaz.mt.gov.br/ctews2/services/CTeRecepcaoSincV4", tipo, ambiente, versao);
            //UF - PE
            CriaLinhaWebService("26", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - MA
            CriaLinhaWebService("21", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - PI
            CriaLinhaWebService("22", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - PA
            CriaLinhaWebService("15", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - AL
            CriaLinhaWebService("27", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - AP
            CriaLinhaWebService("16", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - DF
            CriaLinhaWebService("53", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - ES
            CriaLinhaWebService("32", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - PB
            CriaLinhaWebService("25", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - RJ
            CriaLinhaWebService("33", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - RN
            CriaLinhaWebService("24", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - RO
            CriaLinhaWebService("11", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - RR
            CriaLinhaWebService("14", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - SC
            CriaLinhaWebService("42", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - SE
            CriaLinhaWebService("28", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - TO
            CriaLinhaWebService("17", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //FIM - ENDEROOS COM VERSÃO 4.00

            //INICIO - ENDEROOS COM VERSÃO 4.00
            ambiente = "1";
            // Tipo "4" rows are the service status addresses that ConsultaStatus looks up.
            tipo = "4";
            versao = "4.00";
            //UF - SP
            CriaLinhaWebService("35", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - MS
            CriaLinhaWebService("50", "https://producao.cte.ms.gov.br/ws/CTeStatusServicoV4?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - RS
            CriaLinhaWebService("43", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - MG
            CriaLinhaWebService("31", "https://cte.fazenda.mg.gov.br/cte/services/CTeStatusServicoV4?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - PR
            CriaLinhaWebService("41", "https://cte.fazenda.pr.gov.br/cte4/CTeStatusServicoV4?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - MT
            CriaLinhaWebService("51", "https://cte.sefaz.mt.gov.br/ctews2/services/CTeStatusServicoV4?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - AP
            CriaLinhaWebService("16", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - RR
            CriaLinhaWebService("14", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - PE
            CriaLinhaWebService("26", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - MA
            CriaLinhaWebService("21", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - PI
            CriaLinhaWebService("22", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - PA
            CriaLinhaWebService("15", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - AM
            CriaLinhaWebService("13", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - BA
            CriaLinhaWebService("29", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - CE
            CriaLinhaWebService("23", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - GO
            CriaLinhaWebService("52", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - AL
            CriaLinhaWebService("27", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - DF
            CriaLinhaWebService("53", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - ES
            CriaLinhaWebService("32", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - PB
            CriaLinhaWebService("25", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - RJ
            CriaLinhaWebService("33", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - RN
            CriaLinhaWebService("24", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - RO
            CriaLinhaWebService("11", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - SC
            CriaLinhaWebService("42", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - SE
            CriaLinhaWebService("28", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - TO
            CriaLinhaWebService("17", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //FIM - ENDEROOS COM VERSÃO 4.00

            //INICIO - ENDEROOS COM VERSÃO 4.00
            ambiente = "1";
            // Tipo "3" rows are added for every UF with an empty address. No method in this class
            // asks for tipo "3"; a lookup would pass an empty string to EnderecoSefaz.
            tipo = "3";
            versao = "4.00";
            //UF - SP
            CriaLinhaWebService("35", "", tipo, ambiente, versao);
            //UF - MS
            CriaLinhaWebService("50", "", tipo, ambiente, versao);
            //UF - RS
            CriaLinhaWebService("43", "", tipo, ambiente, versao);
            //UF - MG
            CriaLinhaWebService("31", "", tipo, ambiente, versao);
            //UF - PR
            CriaLinhaWebService("41", "", tipo, ambiente, versao);
            //UF - AM
            CriaLinhaWebService("13", "", tipo, ambiente, versao);
            //UF - BA
            CriaLinhaWebService("29", "", tipo, ambiente, versao);
            //UF - CE
            CriaLinhaWebService("23", "", tipo, ambiente, versao);
            //UF - GO
            CriaLinhaWebService("52", "", tipo, ambiente, versao);
            //UF - MT
            CriaLinhaWebService("51", "", tipo, ambiente, versao);
            //UF - PE
            CriaLinhaWebService("26", "", tipo, ambiente, versao);
            //UF - MA
            CriaLinhaWebService("21", "", tipo, ambiente, versao);
            //UF - PI
            CriaLinhaWebService("22", "", tipo, ambiente, versao);
            //UF - PA
            CriaLinhaWebService("15", "", tipo, ambiente, versao);
            //UF - AL
            CriaLinhaWebService("27", "", tipo, ambiente, versao);
            //UF - AP
            CriaLinhaWebService("16", "", tipo, ambiente, versao);
            //UF - DF
            CriaLinhaWebService("53", "", tipo, ambiente, versao);
            //UF - ES
            CriaLinhaWebService("32", "", tipo, ambiente, versao);
            //UF - PB
            CriaLinhaWebService("25", "", tipo, ambiente, versao);
            //UF - RJ
            CriaLinhaWebService("33", "", tipo, ambiente, versao);
            //UF - RN
            CriaLinhaWebService("24", "", tipo, ambiente, versao);
            //UF - RO
            CriaLinhaWebService("11", "", tipo, ambiente, versao);
            //UF - RR
            CriaLinhaWebService("14", "", tipo, ambiente, versao);
            //UF - SC
            CriaLinhaWebService("42", "", tipo, ambiente, versao);
            //UF - SE
            CriaLinhaWebService("28", "", tipo, ambiente, versao);
            //UF - TO
            CriaLinhaWebService("17", "", tipo, ambiente, versao);
            //FIM - ENDEROOS COM VERSÃO 4.00

            //INICIO - ENDEROOS COM VERSÃO 4.00
            ambiente = "1";
            // Tipo "5" rows are the event reception addresses used by both CancelarCTe and
            // CartaCorrecao.
            tipo = "5";
            versao = "4.00";
            //UF - SP
            CriaLinhaWebService("35", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - MS
            CriaLinhaWebService("50", "https://producao.cte.ms.gov.br/ws/CTeRecepcaoEventoV4?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - RS
            CriaLinhaWebService("43", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - MG
            CriaLinhaWebService("31", "https://cte.fazenda.mg.gov.br/cte/services/CTeRecepcaoEventoV4?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - PR
            CriaLinhaWebService("41", "https://cte.fazenda.pr.gov.br/cte4/CTeRecepcaoEventoV4?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - AM
            CriaLinhaWebService("13", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - BA
            CriaLinhaWebService("29", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - CE
            CriaLinhaWebService("23", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - GO
            CriaLinhaWebService("52", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - MT
            CriaLinhaWebService("51", "https://cte.sefaz.mt.gov.br/ctews2/services/CTeRecepcaoEventoV4?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - PE
            CriaLinhaWebService("26", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - MA
            CriaLinhaWebService("21", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - PI
            CriaLinhaWebService("22", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - PA
            CriaLinhaWebService("15", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - AL
            CriaLinhaWebService("27", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - AP
            CriaLinhaWebService("16", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - DF
            CriaLinhaWebService("53", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - ES
            CriaLinhaWebService("32", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - PB
            CriaLinhaWebService("25", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - RJ
            CriaLinhaWebService("33", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - RN
            CriaLinhaWebService("24", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - RO
            CriaLinhaWebService("11", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - RR
            CriaLinhaWebService("14", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - SC
            CriaLinhaWebService("42", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - SE
            CriaLinhaWebService("28", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - TO
            CriaLinhaWebService("17", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //FIM - ENDEROOS COM VERSÃO 4.00

            //INICIO - ENDEROOS COM VERSÃO 4.00
            ambiente = "1";
            // Tipo "6" rows are the OS reception addresses, used by EnviaCTeSefaz when cbModeloCTe
            // has any index other than 0.
            tipo = "6";
            versao = "4.00";
            //UF - SP
            CriaLinhaWebService("35", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - MS
            CriaLinhaWebService("50", "https://producao.cte.ms.gov.br/ws/CTeRecepcaoOSV4?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - RS
            CriaLinhaWebService("43", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - MG
            CriaLinhaWebService("31", "https://cte.fazenda.mg.gov.br/cte/services/CTeRecepcaoOSV4?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - PR
            CriaLinhaWebService("41", "https://cte.fazenda.pr.gov.br/cte4/CTeRecepcaoOSV4?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - AM
            CriaLinhaWebService("13", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - BA
            CriaLinhaWebService("29", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - CE
            CriaLinhaWebService("23", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - GO
            CriaLinhaWebService("52", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - MT
            CriaLinhaWebService("51", "https://cte.sefaz.mt.gov.br/ctews/services/CTeRecepcaoOSV4?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - PE
            CriaLinhaWebService("26", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - MA
            CriaLinhaWebService("21", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - PI
            CriaLinhaWebService("22", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - PA
            CriaLinhaWebService("15", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - AL
            CriaLinhaWebService("27", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - AP
            CriaLinhaWebService("16", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - DF
            CriaLinhaWebService("53", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - ES
            CriaLinhaWebService("32", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - PB
            CriaLinhaWebService("25", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - RJ
            CriaLinhaWebService("33", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - RN
            CriaLinhaWebService("24", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - RO
            CriaLinhaWebService("11", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - RR
            CriaLinhaWebService("14", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - SC
            CriaLinhaWebService("42", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - SE
            CriaLinhaWebService("28", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - TO
            CriaLinhaWebService("17", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //FIM - ENDEROOS COM VERSÃO 4.00


            //AMBIENTE 2
            ambiente = "2";
            //INICIO - ENDEROOS COM VERSÃO 4.00
            versao = "4.00";
            // From here every row is added with ambiente 2, which RetornaWebService selects when
            // rbHomo is checked. The blocks repeat the tipo order of ambiente 1 with this
            // environment's own host names.
            tipo = "0";

            //UF - SP
            CriaLinhaWebService("35", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - MS
            CriaLinhaWebService("50", "https://homologacao.cte.ms.gov.br/ws/CTeConsultaV4", tipo, ambiente, versao);
            //UF - RS
            CriaLinhaWebService("43", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - MG
            CriaLinhaWebService("31", "https://hcte.fazenda.mg.gov.br/cte/services/CTeConsultaV4", tipo, ambiente, versao);
            //UF - PR
            CriaLinhaWebService("41", "https://homologacao.cte.fazenda.pr.gov.br/cte4/CTeConsultaV4", tipo, ambiente, versao);
            //UF - AM
            CriaLinhaWebService("13", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - BA
            CriaLinhaWebService("29", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - CE
            CriaLinhaWebService("23", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - GO
            CriaLinhaWebService("52", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - MT
            CriaLinhaWebService("51", "https://homologacao.sefaz.mt.gov.br/ctews2/services/CTeConsultaV4", tipo, ambiente, versao);
            //UF - PE
            CriaLinhaWebService("26", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - MA
            CriaLinhaWebService("21", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - PI
            CriaLinhaWebService("22", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - PA
            CriaLinhaWebService("15", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - AC
            CriaLinhaWebService("12", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - AL
            CriaLinhaWebService("27", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - AP
            CriaLinhaWebService("16", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - DF
            CriaLinhaWebService("53", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - ES
            CriaLinhaWebService("32", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - PB
            CriaLinhaWebService("25", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - RJ
            CriaLinhaWebService("33", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - RN
            CriaLinhaWebService("24", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - RO
            CriaLinhaWebService("11", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - RR
            CriaLinhaWebService("14", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - SC
            CriaLinhaWebService("42", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - SE
            CriaLinhaWebService("28", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //UF - TO
            CriaLinhaWebService("17", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao);
            //FIM - ENDEROOS COM VERSÃO 4.00

            //INICIO - ENDEROOS COM VERSÃO 4.00
            ambiente = "2";
            // Tipo "1" for ambiente 2, used by EnviaCTeSefaz with cbModeloCTe index 0 while rbHomo
            // is checked.
            tipo = "1";
            versao = "4.00";
            //UF - SP
            CriaLinhaWebService("35", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - MS
            CriaLinhaWebService("50", "https://homologacao.cte.ms.gov.br/ws/CTeRecepcaoSincV4?op=cteRecepcao?op=cteRecepcao", tipo, ambiente, versao);
            //UF - RS
            CriaLinhaWebService("43", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao?op=cteRecepcao", tipo, ambiente, versao);
            //UF - MG
            CriaLinhaWebService("31", "https://hcte.fazenda.mg.gov.br/cte/services/CTeRecepcaoSincV4?op=cteRecepcao?op=cteRecepcao", tipo, ambiente, versao);
            //UF - PR
            CriaLinhaWebService("41", "https://homologacao.cte.fazenda.pr.gov.br/cte4/CTeRecepcaoSincV4?op=cteRecepcao?op=cteRecepcao", tipo, ambiente, versao);
            //UF - AM
            CriaLinhaWebService("13", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - BA
            CriaLinhaWebService("29", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - CE
            CriaLinhaWebService("23", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - GO
            CriaLinhaWebService("52", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - MT
            CriaLinhaWebService("51", "https://homologacao.sefaz.mt.gov.br/ctews2/services/CTeRecepcaoSincV4?op=cteRecepcao", tipo, ambiente, versao);
            //UF - PE
            CriaLinhaWebService("26", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - MA
            CriaLinhaWebService("21", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - PI
            CriaLinhaWebService("22", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - PA
            CriaLinhaWebService("15", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - AL
            CriaLinhaWebService("27", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - AP
            CriaLinhaWebService("16", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - DF
            CriaLinhaWebService("53", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - ES
            CriaLinhaWebService("32", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - PB
            CriaLinhaWebService("25", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - RJ
            CriaLinhaWebService("33", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - RN
            CriaLinhaWebService("24", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - RO
            CriaLinhaWebService("11", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - RR
            CriaLinhaWebService("14", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - SC
            CriaLinhaWebService("42", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - SE
            CriaLinhaWebService("28", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //UF - TO
            CriaLinhaWebService("17", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoSincV4/CTeRecepcaoSincV4.asmx?op=cteRecepcao", tipo, ambiente, versao);
            //FIM - ENDEROOS COM VERSÃO 4.00

            //INICIO - ENDEROOS COM VERSÃO 4.00
            ambiente = "2";
            // Tipo "4" for ambiente 2, read by ConsultaStatus when rbHomo is checked.
            tipo = "4";
            versao = "4.00";
            //UF - SP
            CriaLinhaWebService("35", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - MS
            CriaLinhaWebService("50", "https://homologacao.cte.ms.gov.br/ws/CTeStatusServicoV4?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - RS
            CriaLinhaWebService("43", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - MG
            CriaLinhaWebService("31", "https://hcte.fazenda.mg.gov.br/cte/services/CTeStatusServicoV4?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - PR
            CriaLinhaWebService("41", "https://homologacao.cte.fazenda.pr.gov.br/cte4/CTeStatusServicoV4?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - AM
            CriaLinhaWebService("13", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - BA
            CriaLinhaWebService("29", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - CE
            CriaLinhaWebService("23", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - GO
            CriaLinhaWebService("52", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - MT
            CriaLinhaWebService("51", "https://homologacao.sefaz.mt.gov.br/ctews2/services/CTeStatusServicoV4?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - PE
            CriaLinhaWebService("26", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - MA
            CriaLinhaWebService("21", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - PI
            CriaLinhaWebService("22", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - PA
            CriaLinhaWebService("15", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - AL
            CriaLinhaWebService("27", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - AP
            CriaLinhaWebService("16", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - DF
            CriaLinhaWebService("53", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - ES
            CriaLinhaWebService("32", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - PB
            CriaLinhaWebService("25", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - RJ
            CriaLinhaWebService("33", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - RN
            CriaLinhaWebService("24", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - RO
            CriaLinhaWebService("11", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - RR
            CriaLinhaWebService("14", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - SC
            CriaLinhaWebService("42", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - SE
            CriaLinhaWebService("28", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //UF - TO
            CriaLinhaWebService("17", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao);
            //FIM - ENDEROOS COM VERSÃO 4.00

            //INICIO - ENDEROOS COM VERSÃO 4.00
            ambiente = "2";
            // Tipo "3" for ambiente 2, again with an empty address for every UF code.
            tipo = "3";
            versao = "4.00";
            //UF - SP
            CriaLinhaWebService("35", "", tipo, ambiente, versao);
            //UF - MS
            CriaLinhaWebService("50", "", tipo, ambiente, versao);
            //UF - RS
            CriaLinhaWebService("43", "", tipo, ambiente, versao);
            //UF - MG
            CriaLinhaWebService("31", "", tipo, ambiente, versao);
            //UF - PR
            CriaLinhaWebService("41", "", tipo, ambiente, versao);
            //UF - MT
            CriaLinhaWebService("51", "", tipo, ambiente, versao);
            //UF - PE
            CriaLinhaWebService("26", "", tipo, ambiente, versao);
            //UF - AP
            CriaLinhaWebService("16", "", tipo, ambiente, versao);
            //UF - RR
            CriaLinhaWebService("14", "", tipo, ambiente, versao);
            //UF - AM
            CriaLinhaWebService("13", "", tipo, ambiente, versao);
            //UF - BA
            CriaLinhaWebService("29", "", tipo, ambiente, versao);
            //UF - CE
            CriaLinhaWebService("23", "", tipo, ambiente, versao);
            //UF - GO
            CriaLinhaWebService("52", "", tipo, ambiente, versao);
            //UF - MA
            CriaLinhaWebService("21", "", tipo, ambiente, versao);
            //UF - PI
            CriaLinhaWebService("22", "", tipo, ambiente, versao);
            //UF - PA
            CriaLinhaWebService("15", "", tipo, ambiente, versao);
            //UF - AL
            CriaLinhaWebService("27", "", tipo, ambiente, versao);
            //UF - DF
            CriaLinhaWebService("53", "", tipo, ambiente, versao);
            //UF - ES
            CriaLinhaWebService("32", "", tipo, ambiente, versao);
            //UF - PB
            CriaLinhaWebService("25", "", tipo, ambiente, versao);
            //UF - RJ
            CriaLinhaWebService("33", "", tipo, ambiente, versao);
            //UF - RN
            CriaLinhaWebService("24", "", tipo, ambiente, versao);
            //UF - RO
            CriaLinhaWebService("11", "", tipo, ambiente, versao);
            //UF - SC
            CriaLinhaWebService("42", "", tipo, ambiente, versao);
            //UF - SE
            CriaLinhaWebService("28", "", tipo, ambiente, versao);
            //UF - TO
            CriaLinhaWebService("17", "", tipo, ambiente, versao);
            //FIM - ENDEROOS COM VERSÃO 4.00

            //INICIO - ENDEROOS COM VERSÃO 4.00
            ambiente = "2";
            // Tipo "5" for ambiente 2, shared by the cancellation and correction events.
            tipo = "5";
            versao = "4.00";
            //UF - SP
            CriaLinhaWebService("35", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - MS
            CriaLinhaWebService("50", "https://homologacao.cte.ms.gov.br/ws/CTeRecepcaoEventoV4?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - RS
            CriaLinhaWebService("43", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - MG
            CriaLinhaWebService("31", "https://hcte.fazenda.mg.gov.br/cte/services/CTeRecepcaoEventoV4?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - PR
            CriaLinhaWebService("41", "https://homologacao.cte.fazenda.pr.gov.br/cte4/CTeRecepcaoEventoV4?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - AM
            CriaLinhaWebService("13", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - BA
            CriaLinhaWebService("29", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - CE
            CriaLinhaWebService("23", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - GO
            CriaLinhaWebService("52", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - MT
            CriaLinhaWebService("51", "https://homologacao.sefaz.mt.gov.br/ctews2/services/CTeRecepcaoEventoV4?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - PE
            CriaLinhaWebService("26", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - MA
            CriaLinhaWebService("21", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - PI
            CriaLinhaWebService("22", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - PA
            CriaLinhaWebService("15", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - AL
            CriaLinhaWebService("27", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - AP
            CriaLinhaWebService("16", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - DF
            CriaLinhaWebService("53", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - ES
            CriaLinhaWebService("32", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - PB
            CriaLinhaWebService("25", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - RJ
            CriaLinhaWebService("33", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - RN
            CriaLinhaWebService("24", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - RO
            CriaLinhaWebService("11", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - RR
            CriaLinhaWebService("14", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - SC
            CriaLinhaWebService("42", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - SE
            CriaLinhaWebService("28", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //UF - TO
            CriaLinhaWebService("17", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao);
            //FIM - ENDEROOS COM VERSÃO 4.00

            //INICIO - ENDEROOS COM VERSÃO 4.00
            ambiente = "2";
            // Tipo "6" for ambiente 2. The row for UF 50 has an empty address, so in this
            // environment an OS CT-e for that UF gets whatever EnderecoSefaz returns for an empty
            // string.
            tipo = "6";
            versao = "4.00";
            //UF - SP
            CriaLinhaWebService("35", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoOSV4.asmx", tipo, ambiente, versao);
            //UF - MS
            CriaLinhaWebService("50", "", tipo, ambiente, versao);
            //UF - RS
            CriaLinhaWebService("43", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - MG
            CriaLinhaWebService("31", "https://hcte.fazenda.mg.gov.br/cte/services/CTeRecepcaoOSV4?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - PR
            CriaLinhaWebService("41", "https://homologacao.cte.fazenda.pr.gov.br/cte4/CTeRecepcaoOSV4?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - AM
            CriaLinhaWebService("13", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - BA
            CriaLinhaWebService("29", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - CE
            CriaLinhaWebService("23", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - GO
            CriaLinhaWebService("52", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - MT
            CriaLinhaWebService("51", "https://homologacao.sefaz.mt.gov.br/ctews/services/CTeRecepcaoOSV4?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - PE
            CriaLinhaWebService("26", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - MA
            CriaLinhaWebService("21", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - PI
            CriaLinhaWebService("22", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - PA
            CriaLinhaWebService("15", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - AL
            CriaLinhaWebService("27", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - AP
            CriaLinhaWebService("16", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - DF
            CriaLinhaWebService("53", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - ES
            CriaLinhaWebService("32", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - PB
            CriaLinhaWebService("25", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - RJ
            CriaLinhaWebService("33", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - RN
            CriaLinhaWebService("24", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - RO
            CriaLinhaWebService("11", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - RR
            CriaLinhaWebService("14", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - SC
            CriaLinhaWebService("42", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx", tipo, ambiente, versao);
            //UF - SE
            CriaLinhaWebService("28", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //UF - TO
            CriaLinhaWebService("17", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoOSV4/CTeRecepcaoOSV4.asmx?op=cteRecepcaoOS", tipo, ambiente, versao);
            //FIM - ENDEROOS COM VERSÃO 4.00

        }




        /// <summary>
        /// Posts the given SOAP text to url with the certificate attached and returns the raw
        /// response body. Every failure inside the try comes back as a string instead of an
        /// exception: "&lt;erro&gt;message&lt;/erro&gt;", with the message escaped so the result
        /// stays well-formed XML for the callers' DataSet.ReadXml calls. The callers then look for
        /// a specific table in the parsed result (retConsStatServCTe, infProt or infEvento).
        /// </summary>
        public string ConectaWebServiceNacional(string url, string xml)
        {
            // The certificate is looked up on every call; when the search fails,
            // localiza_certificado has already shown its own message box. The null check below
            // only catches the case where no certificate was ever found on this instance. An
            // exception from opening the store is not caught here.
            localiza_certificado();
            if (oCertificado == null)
                return "<erro>Certificado não localizado!</erro>";
            // Refreshes versao_xml and tipoAmbiente from the form, so after any web call both
            // fields reflect the form's current state.
            versao_xml = Cp_01_00.cp_01_00.cbVersaoCte.Text;
            tipoAmbiente = Cp_01_00.cp_01_00.rbHomo.Checked ? 2 : 1;

            string xmlretorno = "";
            // Sets the process-wide ServicePointManager protocol to TLS 1.2 before the request is
            // created. The setting is static, so it also applies to any other connection the
            // application opens afterwards.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
            // The certificate is offered during the TLS handshake as the client certificate.
            // Without it the request would go out unauthenticated.
            webRequest.ClientCertificates.Add(oCertificado);
            webRequest.Method = "POST";
            // SOAP 1.2 media type, matching the soap12 envelopes that every caller in this class
            // builds.
            webRequest.ContentType = "application/soap+xml; charset=utf-8";

            try
            {
                var data = xml;
                // ContentLength must be the byte count, not the character count. A text containing
                // "ç" gains one character but two UTF-8 bytes, so a length taken from the string
                // would announce a body shorter than the one written.
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(data.ToString());
                webRequest.ContentLength = bytes.Length;

                // The body is written and the stream closed before GetResponse, which then waits
                // for and returns the reply.
                var stream = webRequest.GetRequestStream();
                stream.Write(bytes, 0, bytes.Length);
                stream.Close();

                // GetResponse throws a WebException for HTTP error statuses. A reply returned with
                // such a status therefore reaches the catch as only the exception message, without
                // its body.
                using (var resposta = webRequest.GetResponse())
                {
                    using (var streamReader = new StreamReader(resposta.GetResponseStream()))
                    {
                        // StreamReader decodes the body as UTF-8 unless a byte order mark says
                        // otherwise.
                        xmlretorno = streamReader.ReadToEnd();
                    }
                }

                return xmlretorno;
            }
            catch (Exception e)
            {
                // SecurityElement.Escape replaces <, >, &, quotes and apostrophes with entities. A
                // message like "a < b" becomes "a &lt; b", so the returned erro element still
                // parses.
                return "<erro>" + System.Security.SecurityElement.Escape(e.Message) + "</erro>";
            }
        }

        /// <summary>
        /// Opens the current user's personal ("My") store and matches the subject distinguished
        /// name stored in the certificado_nfe setting. The false argument to Find accepts
        /// certificates that fail chain or date validation, so an expired one can be chosen. When
        /// several match, the first in store order is used. A miss shows a message box and leaves
        /// oCertificado as it was.
        /// </summary>
        public void localiza_certificado()
        {
            var x509Store = new X509Store("My", StoreLocation.CurrentUser);
            // OpenExistingOnly makes Open throw instead of creating the store when it does not
            // exist. The exception is not caught here and reaches the caller.
            x509Store.Open(OpenFlags.OpenExistingOnly);
            var x509Certificate2Collection = x509Store.Certificates;


            X509Certificate2Collection oX509 = x509Certificate2Collection.Find(X509FindType.FindBySubjectDistinguishedName, Properties.Settings.Default.certificado_nfe, false);

            if (oX509.Count > 0)
            {
                oCertificado = oX509[0];
            }
            else
                MessageBox.Show("Certificado não localizado!", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }




        /// <summary>
        /// Asks the status service of the given UF whether it is operating. It finds the tipo "4"
        /// endpoint, wraps a consStatServCTe request in a SOAP 1.2 envelope, posts it and returns
        /// the reply's xMotivo. When the reply has no retConsStatServCTe element, for example an
        /// erro string from ConectaWebServiceNacional, the raw text is returned instead. Callers
        /// thus get either the service's message or the error text.
        /// </summary>
        public string ConsultaStatus(int uf, string versao_xml, string ambiente)
        {
            tipoAmbiente = Cp_01_00.cp_01_00.rbHomo.Checked ? 2 : 1;
            // The endpoint is looked up with the versao_xml argument, and only then does the next
            // line replace that argument with the combo box text. The address therefore uses the
            // caller's version, while the request's versao attribute uses the form's.
            string url = RetornaWebService(uf.ToString(), versao_xml, "4");
            versao_xml = Cp_01_00.cp_01_00.cbVersaoCte.Text;

            // tpAmb comes from the ambiente argument as given, while the address depends on
            // rbHomo; the two are not compared. cUF is the integer UF code, so uf 35 becomes
            // <cUF>35</cUF>.
            string xml = "<consStatServCTe versao=\"" + versao_xml + "\" xmlns=\"http://www.portalfiscal.inf.br/cte\">" +
            "<tpAmb>" + ambiente + "</tpAmb>" +
            "<cUF>" + uf + "</cUF>" +
            "<xServ>STATUS</xServ>" +
            "</consStatServCTe>";

            // The request is inserted as raw text, not escaped, so it travels as XML elements
            // inside cteDadosMsg in the status-service namespace.
            string cteCab = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                              "<soap12:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"" +
                              " xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"" +
                              " xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\">" +
                              "<soap12:Body>" +
                              "<cteDadosMsg xmlns=\"http://www.portalfiscal.inf.br/cte/wsdl/CTeStatusServicoV4\">" +
                              xml +
                              "</cteDadosMsg>" +
                              "</soap12:Body>" +
                              "</soap12:Envelope>";
            string resultado = ConectaWebServiceNacional(url, cteCab);

            DataSet myDSetC = new DataSet();
            System.Xml.XmlTextReader myXmlTextReaderC = new System.Xml.XmlTextReader(new StringReader(resultado));
            // ReadXml infers tables from element names. A reply with retConsStatServCTe and a
            // child xMotivo yields a table of that name with an xMotivo column, and Rows[0] is the
            // first such element.
            myDSetC.ReadXml(myXmlTextReaderC);

            if (myDSetC.Tables.Contains("retConsStatServCTe"))
            {
                return myDSetC.Tables["retConsStatServCTe"].Rows[0]["xMotivo"].ToString();
            }
            else
                return resultado;
        }

        /// <summary>
        /// Returns the whole file as one string, decoded with File.OpenText's UTF-8 default. It
        /// throws FileNotFoundException when the file does not exist; EnviaCTeSefaz only calls it
        /// after making sure the file is there.
        /// </summary>
        public string XmlToString(string arquivoXML)
        {
            StreamReader arquivoXmlImput = System.IO.File.OpenText(arquivoXML);
            string strXmlRetorno = arquivoXmlImput.ReadToEnd();
            arquivoXmlImput.Close();
            return strXmlRetorno;
        }




        /// <summary>
        /// Sends the CT-e open on Cp_01_00 and records the outcome. It makes sure the XML is in the
        /// envio folder, posts it to the reception service chosen by model, and reads infProt from
        /// the reply. cStat 100 and the duplicate case 204 are both turned into a cteProc file plus
        /// database updates; any other cStat is stored as the error reason. The envio files are
        /// deleted at the end, and the method returns false only when the reply was rejected or had
        /// no infProt.
        /// </summary>
        public bool EnviaCTeSefaz()
        {
            // Environment and version come from the form. versao_xml then serves as the lookup
            // key, so the combo box must read "4.00" for a row to match.
            tipoAmbiente = Cp_01_00.cp_01_00.rbHomo.Checked ? 2 : 1;
            versao_xml = Cp_01_00.cp_01_00.cbVersaoCte.Text;

            string sPath = System.AppDomain.CurrentDomain.BaseDirectory.ToString() + "cte";
            bool sucesso = true;


            string XMLCTE = "";
            string NomeArqXml = Cp_01_00.cp_01_00.chave_cte;
            // The UF code is the first two characters of what codigo_municipio returns for the
            // emitter's state, parsed as an int. A result shorter than two characters makes
            // Substring throw before anything is sent.
            int cUF = Convert.ToInt32(nf_e.codigo_municipio(Cp_01_00.cp_01_00.drEmitente["estado"].ToString()).ToString().Substring(0, 2));

            //verifica se o xml está na pasta se não estiver cria o xml na pasta
            if (!File.Exists(sPath + "/envio/" + Cp_01_00.cp_01_00.chave_cte + ".xml"))
            {
                // When the XML is not already on disk, the descricao of dtCTeXML's first row is
                // written as {chave}.xml in the envio folder. The rest of this method and
                // MontaXLM_enviados_protocolo can then always read it from there.
                string CTE = Cp_01_00.cp_01_00.dtCTeXML.Rows[0]["descricao"].ToString();
                // File.CreateText writes UTF-8 without a byte order mark and replaces any file of
                // the same name. It throws if the envio folder does not exist yet.
                StreamWriter oF = File.CreateText(sPath + "/envio/" + NomeArqXml + ".xml");
                oF.Write(CTE);
                oF.Close();
            }

            // Taken from the form here and reused in every UPDATE below, so the rows touched are
            // those of the form's CT-e number.
            conhecimento_gerando = Cp_01_00.cp_01_00.numero_cte;

            XMLCTE = XmlToString(sPath + "/envio/" + Cp_01_00.cp_01_00.chave_cte + ".xml");
            // The declaration is removed only when it matches this exact text, including the quote
            // style and lower-case "utf-8". A file declaring encoding="UTF-8" keeps its
            // declaration in the text passed on.
            XMLCTE = XMLCTE.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
            // Same process-wide TLS 1.2 setting that ConectaWebServiceNacional applies again
            // before each request.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            string URL = "";
            string XMLEscolha = "";
            // cbModeloCTe index 0 selects the tipo "1" reception service and its namespace; every
            // other index selects tipo "6" and the OS namespace. The two envelopes differ only in
            // that namespace and some whitespace between elements.
            if (Cp_01_00.cp_01_00.cbModeloCTe.SelectedIndex == 0)
            {
                URL = RetornaWebService(cUF.ToString(), versao_xml, "1");
                // The CT-e text is not embedded as it is: it passes through
                // padrao.utilitarios.CompressGZip with a null second argument, and that result
                // becomes the content of cteDadosMsg.
                XMLEscolha = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                             "<soap12:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"" +
                             " xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"" +
                             " xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\">" +
                             "<soap12:Body>" +
                             "<cteDadosMsg xmlns=\"http://www.portalfiscal.inf.br/cte/wsdl/CTeRecepcaoSincV4\">" +
                             padrao.utilitarios.CompressGZip(XMLCTE, null) +
                             "</cteDadosMsg>" +
                             "</soap12:Body>" +
                             "</soap12:Envelope>";
            }
            else
            {
                // OS branch: the same file content goes to the tipo "6" address, whose rows exist
                // for every UF code except 12.
                URL = RetornaWebService(cUF.ToString(), versao_xml, "6");
                XMLEscolha = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n" +
                             "<soap12:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"" +
                             " xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"" +
                             " xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\">" +
                             "<soap12:Body>" +
                             "  <cteDadosMsg xmlns=\"http://www.portalfiscal.inf.br/cte/wsdl/CTeRecepcaoOSV4\">" +
                             padrao.utilitarios.CompressGZip(XMLCTE, null) +
                             "</cteDadosMsg>" +
                             "</soap12:Body>\r\n" +
                             "</soap12:Envelope>";
            }

            // A certificate or transport failure comes back as an erro string. That string has no
            // infProt element, so it lands in the final else branch, which shows the raw text.
            string respostaWsCte = ConectaWebServiceNacional(URL, XMLEscolha);

            DataSet myDSetC2 = new DataSet();
            System.Xml.XmlTextReader myXmlTextReaderC2 = new System.Xml.XmlTextReader(new StringReader(respostaWsCte));
            myDSetC2.ReadXml(myXmlTextReaderC2);

            // Only replies that carry an infProt element reach the cStat checks, and the first
            // infProt row decides the branch.
            if (myDSetC2.Tables.Contains("infProt"))
            {
                string status = myDSetC2.Tables["infProt"].Rows[0]["cStat"].ToString();// status = 100 Autorizado
                // 204 is handled as an authorization. The code removes the duplicate-CT-e prefix
                // from xMotivo, takes the protocol number from between the brackets, and builds a
                // protCTe that reports cStat 100, so the stored cteProc has the same shape as a
                // normal authorization.
                if (status == "204")
                {
                    string motivo = myDSetC2.Tables["infProt"].Rows[0]["xMotivo"].ToString().Replace("Rejeição: Duplicidade de CT-e", "");
                    int indexI = motivo.IndexOf('[');
                    int indexF = motivo.IndexOf(']');
                    // Worked example: for xMotivo "Rejeição: Duplicidade de CT-e [nProt:987]",
                    // removing the prefix leaves " [nProt:987]". indexI is 1 and indexF is 11,
                    // Substring(1, 10) gives "[nProt:987", and the replaces leave "987". Without a
                    // '[', IndexOf returns -1 and Substring throws. This step is outside any try,
                    // so the exception leaves EnviaCTeSefaz.
                    motivo = motivo.Substring(indexI, indexF - indexI).Replace("[", "").Replace("]", "").Replace("nProt:", "").Trim();
                    string chave_ = myDSetC2.Tables["infProt"].Rows[0]["chCTe"].ToString();
                    string XMLS = XMLCTE;
                    string arquivoProtocolo_ = "";
                    // The protocol block copies tpAmb, verAplic, dhRecbto and digVal from the
                    // reply. It fixes cStat and xMotivo to the authorization values and uses the
                    // extracted number as nProt. The values are concatenated unescaped, so a reply
                    // value containing '<' or '&' would make the later LoadXml fail.
                    arquivoProtocolo_ = "<protCTe versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/cte\">";
                    arquivoProtocolo_ += "<infProt>";
                    arquivoProtocolo_ += "<tpAmb>" + myDSetC2.Tables["infProt"].Rows[0]["tpAmb"].ToString() + "</tpAmb>";
                    arquivoProtocolo_ += "<verAplic>" + myDSetC2.Tables["infProt"].Rows[0]["verAplic"].ToString() + "</verAplic>";
                    arquivoProtocolo_ += "<chCTe>" + chave_ + "</chCTe>";
                    arquivoProtocolo_ += "<dhRecbto>" + myDSetC2.Tables["infProt"].Rows[0]["dhRecbto"].ToString() + "</dhRecbto>";
                    arquivoProtocolo_ += "<nProt>" + motivo + "</nProt>";
                    arquivoProtocolo_ += "<digVal>" + myDSetC2.Tables["infProt"].Rows[0]["digVal"].ToString() + "</digVal>";
                    arquivoProtocolo_ += "<cStat>100</cStat>";
                    arquivoProtocolo_ += "<xMotivo>Autorizado o uso do CT-e.</xMotivo>";
                    arquivoProtocolo_ += "</infProt>";
                    arquivoProtocolo_ += "</protCTe>";
                    // The proc file goes under the CNPJ archive folder, in a subfolder named after
                    // the current year and month in yyyyMM form.
                    string arquivo = Path.Combine(vPastaXMLEnviados, DateTime.Now.ToString("yyyyMM"));
                    // chave_ comes from the reply and serves both to name the proc file and to
                    // find {chave}.xml in envio. The call therefore relies on the reply's chCTe
                    // being the key the file was saved under. Errors loading either document
                    // propagate out of this method, because the call sits outside the try below.
                    XMLS = MontaXLM_enviados_protocolo(arquivo, chave_, arquivoProtocolo_);
                    try
                    {
                        // Both updates go to RetornaUpdate as one list. nota_calculos gets
                        // percentual 2 and the full cteProc text, with single quotes doubled so
                        // the XML fits inside the SQL string literal.
                        List<string> Comandos = new List<string>();
                        // Only this duplicate branch also writes the key into nfe_chave_acesso;
                        // both branches clear motivo_erro_retorno_nfe.
                        Comandos.Add("UPDATE nota_calculos SET percentual = 2, descricao = '" + XMLS.Replace("'", "''") + "' WHERE empresa_id =" + Empresa + " AND tipo_nota = 14 AND numero =" + conhecimento_gerando);
                        Comandos.Add("UPDATE nota SET nfe_chave_acesso = '" + chave_.Replace("'", "''") + "', protocolo_nfe = '" + motivo.Replace("'", "''") + "', motivo_erro_retorno_nfe = ''  WHERE empresa_id = " + Empresa + " AND uso = 11 and nota = " + conhecimento_gerando);

                        Int64 auxInt = ConsultaSQL.RetornaUpdate(Comandos);
                        // A zero from RetornaUpdate becomes an exception so the catch below
                        // reports it. The form is only refreshed when the count was non-zero.
                        if (auxInt == 0) { throw new Exception("Erro de atualização: "); }
                        Cp_01_00.cp_01_00.txtCTe.Text = conhecimento_gerando.ToString();
                        // Simulates pressing Return in the CT-e number box, so the form's own key
                        // handler reloads the record that was just updated.
                        Cp_01_00.cp_01_00.txtCTe_PreviewKeyDown(new object(), new PreviewKeyDownEventArgs(Keys.Return));
                    }
                    catch (Exception erro)
                    {
                        MessageBox.Show(erro.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (status != "100")//Autorizado
                {
                    // Any cStat other than 100 and 204 counts as a rejection. xMotivo is saved as
                    // motivo_erro_retorno_nfe with quotes doubled, sucesso becomes false, and the
                    // same text is shown as a warning.
                    string x_motivo = myDSetC2.Tables["infProt"].Rows[0]["xMotivo"].ToString();
                    sucesso = false;
                    string SQL = "UPDATE nota SET motivo_erro_retorno_nfe = '" + x_motivo.Replace("'", "''") + "'  WHERE uso = 11 AND empresa_id = " + Empresa + " AND nota = " + conhecimento_gerando;
                    Int64 id_nota = ConsultaSQL.RetornaUpdate(SQL);
                    MessageBox.Show(x_motivo, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // cStat 100: the protocol block is copied field by field from the reply,
                    // including its own cStat and xMotivo.
                    string protocolo_ = myDSetC2.Tables["infProt"].Rows[0]["nProt"].ToString();
                    string chave_ = myDSetC2.Tables["infProt"].Rows[0]["chCTe"].ToString();
                    string XMLS = XMLCTE;
                    string arquivoProtocolo_ = "";
                    arquivoProtocolo_ = "<protCTe versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/cte\">";
                    arquivoProtocolo_ += "<infProt>";
                    arquivoProtocolo_ += "<tpAmb>" + myDSetC2.Tables["infProt"].Rows[0]["tpAmb"].ToString() + "</tpAmb>";
                    arquivoProtocolo_ += "<verAplic>" + myDSetC2.Tables["infProt"].Rows[0]["verAplic"].ToString() + "</verAplic>";
                    arquivoProtocolo_ += "<chCTe>" + chave_ + "</chCTe>";
                    arquivoProtocolo_ += "<dhRecbto>" + myDSetC2.Tables["infProt"].Rows[0]["dhRecbto"].ToString() + "</dhRecbto>";
                    arquivoProtocolo_ += "<nProt>" + myDSetC2.Tables["infProt"].Rows[0]["nProt"].ToString() + "</nProt>";
                    arquivoProtocolo_ += "<digVal>" + myDSetC2.Tables["infProt"].Rows[0]["digVal"].ToString() + "</digVal>";
                    arquivoProtocolo_ += "<cStat>" + myDSetC2.Tables["infProt"].Rows[0]["cStat"].ToString() + "</cStat>";
                    arquivoProtocolo_ += "<xMotivo>" + myDSetC2.Tables["infProt"].Rows[0]["xMotivo"].ToString() + "</xMotivo>";
                    arquivoProtocolo_ += "</infProt>";
                    arquivoProtocolo_ += "</protCTe>";
                    // Same year-month archive path under the CNPJ folder as in the duplicate
                    // branch.
                    string arquivo = Path.Combine(vPastaXMLEnviados, DateTime.Now.ToString("yyyyMM"));
                    XMLS = MontaXLM_enviados_protocolo(arquivo, chave_, arquivoProtocolo_);
                    try
                    {
                        List<string> Comandos = new List<string>();
                        Comandos.Add("UPDATE nota_calculos SET percentual = 2, descricao = '" + XMLS.Replace("'", "''") + "' WHERE empresa_id =" + Empresa + " AND tipo_nota = 14 AND numero =" + conhecimento_gerando);
                        // Unlike the 204 branch, this update leaves nfe_chave_acesso untouched. It
                        // stores only the protocol number and clears any earlier error reason.
                        Comandos.Add("UPDATE nota SET protocolo_nfe = '" + protocolo_.Replace("'", "''") + "', motivo_erro_retorno_nfe = ''  WHERE empresa_id = " + Empresa + " AND uso = 11 and nota = " + conhecimento_gerando);

                        Int64 auxInt = ConsultaSQL.RetornaUpdate(Comandos);
                        if (auxInt == 0) { throw new Exception("Erro de atualização: "); }
                        Cp_01_00.cp_01_00.txtCTe.Text = conhecimento_gerando.ToString();
                        Cp_01_00.cp_01_00.txtCTe_PreviewKeyDown(new object(), new PreviewKeyDownEventArgs(Keys.Return));
                    }
                    catch (Exception erro)
                    {
                        MessageBox.Show(erro.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                // No infProt in the reply: the whole response text, whether an erro string or a
                // SOAP fault, is shown to the user and the send counts as failed.
                sucesso = false;
                MessageBox.Show(respostaWsCte, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Both the CT-e file and its _cte companion are removed from envio whatever the
            // outcome above, so a later send finds no file and rebuilds it from dtCTeXML. Delete
            // errors are swallowed, so cleanup never changes the return value.
            string sXml = Path.Combine(vPastaXMLEnvio, NomeArqXml + ".xml");
            string sCTe = Path.Combine(vPastaXMLEnvio, NomeArqXml + "_cte.xml");
            try
            {
                if (File.Exists(sXml))
                    File.Delete(sXml);
            }
            catch { }
            try
            {
                if (File.Exists(sCTe))
                    File.Delete(sCTe);
            }
            catch { }
            try
            {
                // Resets the monitoring screen's filter and reloads its list with argument 1. Any
                // error there is ignored, since the result has already been decided.
                Cp_02_00.cp_02_00.cbTipoMonitoracao.SelectedIndex = 0;
                Cp_02_00.cp_02_00.CarregarArquivos(1);
            }
            catch { }

            return sucesso;
        }

        /// <summary>
        /// Builds the cteProc document from an empty cteProc root with versao 4.00, the CT-e root
        /// imported from envio/{chave}.xml, and the protCTe passed in. It saves the result as
        /// {chave}-procCTe.xml under caminho_, deletes the two envio files and returns the document
        /// text. A save error shows a message and returns an empty string. Errors loading the CT-e
        /// or the protocol are rethrown to the caller.
        /// </summary>
        private string MontaXLM_enviados_protocolo(string caminho_, string chave_, string estrutura_retorno)
        {
            string strArqXml = null;
            XmlDocument docXmlProc = new XmlDocument();
            XmlDocument docXMLEnv = new XmlDocument();
            XmlDocument docXMLRet = new XmlDocument();
            strArqXml = caminho_ + "/" + chave_ + "-procCTe" + ".xml";
            // Creates the year-month folder when it is missing, since XmlTextWriter does not
            // create directories.
            CaminhoExiste(caminho_);
            docXmlProc.LoadXml("<?xml version=\"1.0\" encoding=\"UTF-8\"?><cteProc xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"4.00\"></cteProc>");
            try
            {
                //o arquivo de envio do CTe fica salvo na pasta envio que é de onde ele foi recuperado 
                string strArqCTe = AppDomain.CurrentDomain.BaseDirectory.ToString() + "cte/envio/" + chave_ + ".xml";
                docXMLEnv.Load(strArqCTe);
                // ImportNode with deep true copies the CT-e element and all its descendants into
                // this document. A node owned by another XmlDocument cannot be appended without
                // importing it first.
                XmlNode cte = docXmlProc.ImportNode(docXMLEnv.DocumentElement, true);
                docXmlProc.DocumentElement.AppendChild(cte);

                // LoadXml throws if the protocol string is not well-formed, which is how a bad
                // value copied from the reply surfaces here.
                docXMLRet.LoadXml(estrutura_retorno);
                XmlNode protocolo = docXmlProc.ImportNode(docXMLRet.DocumentElement, true);
                docXmlProc.DocumentElement.AppendChild(protocolo);

                // InnerXml includes the declaration from the template, so the returned text starts
                // with that UTF-8 declaration followed by the cteProc element. It is captured
                // before saving, so a later save error does not change it.
                string XMLS = docXmlProc.InnerXml;

                try
                {
                    // UTF8Encoding(false) writes no byte order mark, matching the encoding named
                    // in the declaration.
                    XmlTextWriter oEscreverXmlNFe = new XmlTextWriter(strArqXml, new UTF8Encoding(false));
                    docXmlProc.Save(oEscreverXmlNFe);
                    oEscreverXmlNFe.Close();

                    System.IO.FileInfo linhaParaApagar;
                    // The envio files are deleted only after the proc file has been written. If
                    // saving throws, this method leaves them alone.
                    linhaParaApagar = new FileInfo(strArqCTe);
                    if (linhaParaApagar.Exists)
                        linhaParaApagar.Delete();
                    linhaParaApagar = new FileInfo(AppDomain.CurrentDomain.BaseDirectory.ToString() + "cte/envio/" + chave_ + "_cte.xml");
                    if (linhaParaApagar.Exists)
                        linhaParaApagar.Delete();
                    return XMLS;
                }
                catch (Exception oErr)
                {
                    MessageBox.Show("Problemas ao salvar arquivo de retorno !!!\n\n" + oErr.Message, "ATENÇÃO !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "";
                }
            }
            catch
            {
                // Rethrows load errors unchanged, so they reach EnviaCTeSefaz outside its try
                // blocks.
                throw;
            }
            return "";
        }


        /// <summary>
        /// Cancels a CT-e through the event service. evento builds and signs a 110111 event
        /// carrying the justification and protocol, and the signed text is posted to the tipo "5"
        /// endpoint. The reply's infEvento cStat then decides the outcome. 135 or 155 archives the
        /// procEventoCTe, marks the record inactive and adds the EstornaFinanceiroCTe commands. 573
        /// or 631 sets the already-cancelled text and updates the database only if the record is
        /// still active. Anything else is stored as the error reason and shown.
        /// </summary>
        public void CancelarCTe(string chave_acesso, string justificativa, string protocolo_cte, string ambiente)
        {
            // The certificate lookup happens before the event is built, so a missing certificate
            // shows its message box first. The post repeats the lookup.
            localiza_certificado();
            versao_xml = Cp_01_00.cp_01_00.cbVersaoCte.Text;
            string msg = "";

            // UF code derived as in EnviaCTeSefaz, from the first two characters of
            // codigo_municipio for the emitter's state.
            int cUF = Convert.ToInt32(nf_e.codigo_municipio(Cp_01_00.cp_01_00.drEmitente["estado"].ToString()).ToString().Substring(0, 2));
            // versao_xml was just refreshed from the form, so the tipo "5" lookup only finds a row
            // when the combo box reads "4.00".
            string url = RetornaWebService(cUF.ToString(), versao_xml, "5");
            // Record number from dtCTe's first row. It feeds the rejection branch; the other
            // branches read the same cell again.
            int nota = Convert.ToInt32(Cp_01_00.cp_01_00.dtCTe.Rows[0]["nota"]);

            // The sequence number is always 1 here. evento fills vXMLStringAssinado, which the
            // envelope below reads, so this call has to come first.
            evento(chave_acesso, 1, "110111", justificativa, Properties.Settings.Default.SettingCnpj, protocolo_cte, ambiente);

            // Only the exact lower-case utf-8 declaration is removed from the signed text before
            // embedding. The signed event is inserted unescaped, so it travels as XML inside
            // cteDadosMsg in the event namespace.
            string CTe = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                                     "<soap12:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"" +
                                     " xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"" +
                                     " xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\">" +
                                     "<soap12:Body>" +
                                     "<cteDadosMsg xmlns=\"http://www.portalfiscal.inf.br/cte/wsdl/CTeRecepcaoEventoV4\">" +
                                     vXMLStringAssinado.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "") +
                                     "</cteDadosMsg>" +
                                     "</soap12:Body>" +
                                     "</soap12:Envelope>";

            string retorno = ConectaWebServiceNacional(url, CTe);
            // ReadXml runs outside the try, so a reply that is not well-formed XML throws out of
            // CancelarCTe. An erro reply parses but has no infEvento table. Tables["infEvento"] is
            // then null, and the resulting exception is caught by the outer catch and shown as
            // "Retorno Cancelamento!".
            DataSet myDSetC = new DataSet();
            System.Xml.XmlTextReader myXmlTextReaderC = new System.Xml.XmlTextReader(new StringReader(retorno));
            myDSetC.ReadXml(myXmlTextReaderC);
            try
            {
                string nome_log = null;
                comandos_sql ConsultaSQLMotivo = new comandos_sql();

                // Both 135 and 155 take the success path; the cStat comes from the first infEvento
                // row.
                if (myDSetC.Tables["infEvento"].Rows[0]["cStat"].ToString() == "135" || myDSetC.Tables["infEvento"].Rows[0]["cStat"].ToString() == "155")
                {
                    try
                    {
                        XmlDocument docProcEventoCTe = new XmlDocument();
                        // Trim removes leading whitespace, which would otherwise make LoadXml
                        // reject a declaration that is not at the very start.
                        docProcEventoCTe.LoadXml(retorno.Trim());
                        // GetElementsByTagName returns elements in document order, so [0] is the
                        // first infEvento in the reply. Its markup is wrapped in retEventoCTe next
                        // to the signed request event.
                        string retEvento = docProcEventoCTe.GetElementsByTagName("infEvento")[0].OuterXml;
                        ///
                        /// Monta arquivo de retorno do evento com o protocolo
                        /// 
                        string arquivoProtocolo = "";
                        arquivoProtocolo = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>";
                        // The procEventoCTe file puts the signed eventoCTe and the reply's
                        // infEvento under one root with versao 2.00. Both declaration spellings
                        // are removed from the signed text so that no declaration appears inside
                        // the root.
                        arquivoProtocolo += "<procEventoCTe versao=\"2.00\" xmlns=\"http://www.portalfiscal.inf.br/cte\">";
                        arquivoProtocolo += vXMLStringAssinado.Replace("<?xml version=\"1.0\"?>", "").Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
                        arquivoProtocolo += "<retEventoCTe xmlns=\"http://www.portalfiscal.inf.br/cte\">";
                        arquivoProtocolo += retEvento;
                        arquivoProtocolo += "</retEventoCTe>";
                        arquivoProtocolo += "</procEventoCTe>";
                        StreamWriter oF;

                        // Cancellation files go to cte/enviados/yyyyMM directly under the base
                        // directory, without the CNPJ level that vPastaXMLEnviados adds.
                        string sPathEventoCte = Path.Combine(AppDomain.CurrentDomain.BaseDirectory.ToString(), "cte", "enviados", DateTime.Now.ToString("yyyyMM"));
                        if (!Directory.Exists(sPathEventoCte)) Directory.CreateDirectory(sPathEventoCte);
                        // The file name is 110111 followed by the key from the reply and
                        // "-canc.xml"; key K gives 110111K-canc.xml, so a repeated success for the
                        // same key replaces the file.
                        string sNFe = "110111" + myDSetC.Tables["infEvento"].Rows[0]["chCTe"].ToString() + "-canc.xml";
                        oF = File.CreateText(Path.Combine(sPathEventoCte, sNFe));
                        oF.Write(arquivoProtocolo);
                        oF.Close();
                        oF.Dispose();


                        List<string> Comandos = new List<string>();
                        // The statements run in one RetornaUpdate call. nota gets status false and
                        // the justification with quotes doubled, nota_calculos gets percentual 3,
                        // and then come the commands EstornaFinanceiroCTe returns for nrocomum and
                        // nota.
                        Comandos.Add("UPDATE nota SET status = false, motivo_cancelamento = '" + justificativa.Replace("'", "''") + "' WHERE empresa_id = " + Empresa + " AND nota = " + Convert.ToInt32(Cp_01_00.cp_01_00.dtCTe.Rows[0]["nota"]) + " AND uso = 11");
                        Comandos.Add("UPDATE nota_calculos SET percentual = 3 WHERE  tipo_nota = 14 AND empresa_id = " + Empresa + " AND numero = " + Convert.ToInt32(Cp_01_00.cp_01_00.dtCTe.Rows[0]["nota"]));
                        Comandos.AddRange(Cp_01_00.cp_01_00.EstornaFinanceiroCTe(Convert.ToInt32(Cp_01_00.cp_01_00.dtCTe.Rows[0]["nrocomum"]), Convert.ToInt32(Cp_01_00.cp_01_00.dtCTe.Rows[0]["nota"])));

                        Int64 auxInt = ConsultaSQL.RetornaUpdate(Comandos);
                        // A zero result sets msg and throws, so the catch shows "Problemas ao
                        // salvar!" followed by the exception's default message.
                        if (auxInt == 0)
                        {
                            msg = "Problemas ao salvar!";
                            throw new Exception();
                        }

                        Cp_01_00.cp_01_00.txtCTe.Text = Cp_01_00.cp_01_00.dtCTe.Rows[0]["nota"].ToString();
                        // Reloads the record through the form's Return-key handler, then refreshes
                        // the monitoring list with argument 2.
                        Cp_01_00.cp_01_00.txtCTe_PreviewKeyDown(Cp_01_00.cp_01_00.txtCTe, new PreviewKeyDownEventArgs(Keys.Return));
                        Cp_02_00.cp_02_00.CarregarArquivos(2);
                    }
                    catch (Exception erro)
                    {
                        MessageBox.Show((msg + "\n" + erro.Message).Trim(), "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (myDSetC.Tables["infEvento"].Rows[0]["cStat"].ToString() == "573" || myDSetC.Tables["infEvento"].Rows[0]["cStat"].ToString() == "631")
                {
                    // For 573 and 631 the code sets the already-cancelled text. The database is
                    // only changed when dtCTe still shows the record with status true.
                    msg = "CT-e já cancelado pelo SEFAZ!";
                    if (Convert.ToBoolean(Cp_01_00.cp_01_00.dtCTe.Rows[0]["status"]))
                    {
                        try
                        {
                            List<string> Comandos = new List<string>();

                            // Same updates as the success path, except that motivo_cancelamento is
                            // not written and the financial commands come before the nota_calculos
                            // change.
                            Comandos.Add("UPDATE nota SET status = false WHERE empresa_id = " + Empresa + " AND nota = " + Convert.ToInt32(Cp_01_00.cp_01_00.dtCTe.Rows[0]["nota"]) + " AND uso = 11");
                            Comandos.AddRange(Cp_01_00.cp_01_00.EstornaFinanceiroCTe(Convert.ToInt32(Cp_01_00.cp_01_00.dtCTe.Rows[0]["nrocomum"]), Convert.ToInt32(Cp_01_00.cp_01_00.dtCTe.Rows[0]["nota"])));
                            Comandos.Add("UPDATE nota_calculos SET percentual = 3 WHERE  tipo_nota = 14 AND empresa_id = " + Empresa + " AND numero = " + Convert.ToInt32(Cp_01_00.cp_01_00.dtCTe.Rows[0]["nota"]));

                            Int64 auxInt = ConsultaSQL.RetornaUpdate(Comandos);
                            if (auxInt == 0) { msg = "Problemas ao salvar!"; throw new Exception(); }
                            Cp_01_00.cp_01_00.txtCTe.Text = Cp_01_00.cp_01_00.dtCTe.Rows[0]["nota"].ToString();
                            Cp_01_00.cp_01_00.txtCTe_PreviewKeyDown(Cp_01_00.cp_01_00.txtCTe, new PreviewKeyDownEventArgs(Keys.Return));
                            Cp_02_00.cp_02_00.CarregarArquivos(2);
                        }
                        catch (Exception erro)
                        {
                            msg = "CT-e já cancelado pelo SEFAZ!\nErro ao tentar cancelar no banco de dados o CT-e!\n" + erro.Message;
                        }
                    }
                }
                else
                {
                    // For any other cStat the reason is saved in motivo_erro_retorno_nfe. This
                    // statement also filters on modelo_nota = 11, which the send path's updates do
                    // not.
                    nome_log = "UPDATE nota SET motivo_erro_retorno_nfe ='" + myDSetC.Tables["infEvento"].Rows[0]["xMotivo"].ToString().Trim().Replace("'", "''") + "'  WHERE empresa_id=" + Empresa + " AND uso = 11 AND modelo_nota = 11  AND nota=" + nota;
                    ConsultaSQLMotivo.RetornaUpdate(nome_log);
                    MessageBox.Show("O CT-e não pode ser cancelado pelo seguinte motivo: " + myDSetC.Tables["infEvento"].Rows[0]["xMotivo"].ToString().Trim(), "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception erro)
            {
                // Also catches a reply without an infEvento table, which surfaces here with the
                // null reference's message.
                MessageBox.Show("Retorno Cancelamento! " + erro.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Builds the eventoCTe XML for a correction (110110) or a cancellation (110111), writes it
        /// to envio, signs the infEvento element, and rewrites the file with the signed text. The
        /// result is left in vXMLStringAssinado and the file path in vArqXMLRetorno; nothing is
        /// returned. Build errors are shown in a message box, and signing failures in assinar_xml's
        /// own.
        /// </summary>
        public void evento(string chave_acesso, int nSeqEvento, string tpEvento, string mensagem, string cnpj_cpf, string protocolo, string ambiente)
        {
            string msg = "";
            // Cleared first so that a failure before signing leaves an empty string rather than
            // the previous event.
            vXMLStringAssinado = "";
            versao_xml = Cp_01_00.cp_01_00.cbVersaoCte.Text;
            tipoAmbiente = Cp_01_00.cp_01_00.rbHomo.Checked ? 2 : 1;
            nota_eletronica oDadosNfe = new nota_eletronica();
            // UF code for cOrgao, computed the same way as in the other methods.
            int cUF = Convert.ToInt32(oDadosNfe.codigo_municipio(Cp_01_00.cp_01_00.drEmitente["estado"].ToString()).ToString().Substring(0, 2));

            try
            {
                // The Id is "ID", the event type, the trimmed key and the sequence padded to three
                // digits. tpEvento 110111, key K and sequence 1 give "ID110111K001". PadLeft never
                // shortens, so a sequence above 999 would add four digits.
                string id = "ID";
                id += tpEvento;
                id += chave_acesso.Trim();
                id += nSeqEvento.ToString().PadLeft(3, '0');

                // Accents are removed from the message before it reaches xJust. The correction
                // path passes an empty message, which is not written anywhere.
                mensagem = padrao.utilitarios.RemoverAcentos(mensagem);

                System.IO.MemoryStream memoryStream = new MemoryStream();
                // With Encoding.UTF8 the writer emits a byte order mark and declares
                // encoding="utf-8". That is the exact lower-case declaration CancelarCTe and
                // CartaCorrecao strip later.
                System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
                writer.WriteStartDocument();
                writer.WriteStartElement("eventoCTe");
                // The default namespace is written as an ordinary attribute. Because XmlTextWriter
                // writes plain text, the unprefixed child elements inherit it in the output.
                writer.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/cte");
                // The versao attribute on eventoCTe and versaoEvento on detEvento both carry the
                // combo box version.
                writer.WriteAttributeString("versao", versao_xml);
                writer.WriteStartElement("infEvento");
                writer.WriteAttributeString("Id", id);

                writer.WriteElementString("cOrgao", cUF.ToString());
                writer.WriteElementString("tpAmb", ambiente.ToString());
                // After trimming, an 11-character document is written as CPF and anything else as
                // CNPJ.
                if (cnpj_cpf.Trim().Length == 11)
                    writer.WriteElementString("CPF", cnpj_cpf.Trim());
                else
                    writer.WriteElementString("CNPJ", cnpj_cpf.Trim());
                // Local time with its UTC offset; "zzz" writes the offset as +hh:mm or -hh:mm.
                string dh_evento = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
                writer.WriteElementString("chCTe", chave_acesso.Trim());
                writer.WriteElementString("dhEvento", dh_evento);

                writer.WriteElementString("tpEvento", tpEvento);
                writer.WriteElementString("nSeqEvento", nSeqEvento.ToString());

                writer.WriteStartElement("detEvento");
                writer.WriteAttributeString("versaoEvento", versao_xml);

                // Only 110110 and 110111 get a body, so any other tpEvento produces an empty
                // detEvento.
                if (tpEvento == "110110")
                {
                    writer.WriteStartElement("evCCeCTe");
                    writer.WriteElementString("descEvento", "Carta de Correcao");

                    // One infCorrecao is written per row of dtItensCorrecao, reading the columns
                    // grupo, campo, alterar and item in that order. A missing column throws, and
                    // the outer catch shows the error.
                    for (int i = 0; i < dtItensCorrecao.Rows.Count; i++)
                    {
                        writer.WriteStartElement("infCorrecao");
                        writer.WriteElementString("grupoAlterado", dtItensCorrecao.Rows[i]["grupo"].ToString());
                        writer.WriteElementString("campoAlterado", dtItensCorrecao.Rows[i]["campo"].ToString());
                        writer.WriteElementString("valorAlterado", dtItensCorrecao.Rows[i]["alterar"].ToString());
                        writer.WriteElementString("nroItemAlterado", dtItensCorrecao.Rows[i]["item"].ToString());
                        writer.WriteEndElement();
                    }
                    // Fixed condition-of-use text, written without accents like the rest of the
                    // event.
                    writer.WriteElementString("xCondUso", "A Carta de Correcao e disciplinada pelo Art. 58-B do CONVENIO/SINIEF 06/89: Fica permitida a utilizacao de carta de correcao, para regularizacao de erro ocorrido na emissao de documentos fiscais relativos a prestacao de servico de transporte, desde que o erro nao esteja relacionado com: I - as variaveis que determinam o valor do imposto tais como: base de calculo, aliquota, diferenca de preco, quantidade, valor da prestacao;II - a correcao de dados cadastrais que implique mudanca do emitente, tomador, remetente ou do destinatario;III - a data de emissao ou de saida.");
                    writer.WriteEndElement();
                }
                else if (tpEvento == "110111")
                {
                    writer.WriteStartElement("evCancCTe");
                    writer.WriteElementString("descEvento", "Cancelamento");
                    // The cancellation carries the CT-e's authorization protocol, plus the
                    // justification with line breaks turned into spaces.
                    writer.WriteElementString("nProt", protocolo);
                    writer.WriteElementString("xJust", mensagem.Trim().Replace(System.Environment.NewLine, " "));
                    writer.WriteEndElement();
                }

                // The three closing calls end detEvento, infEvento and eventoCTe in that order.
                // Flush pushes the buffered text into the MemoryStream before it is read.
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.Flush();
                // The reader is created with detectEncodingFromByteOrderMarks set to true, and the
                // stream is rewound before reading. The byte order mark is thus consumed, and the
                // string starts at the XML declaration.
                StreamReader sr = new System.IO.StreamReader(memoryStream, System.Text.Encoding.UTF8, true);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                String x = sr.ReadToEnd();

                ///
                /// Caminho do arquivo de envio do evento
                /// 
                string strCaminhoEve = CriarArqXMLEvento(chave_acesso, x, tpEvento);
                // The unsigned event has to be on disk first, because signing works from a file
                // path. The signed string, or "Erro" on failure, replaces vXMLStringAssinado.
                vXMLStringAssinado = assinar_xml(strCaminhoEve, "infEvento");

                // vResultado is the status left on nf_e by the signing call. On success the same
                // file is overwritten with the signed version, so the path stays unchanged.
                if (nf_e.vResultado != 0)
                    msg = "Problemas ao assinar XML !!! " + nf_e.vResultadoString;
                else
                {
                    ///
                    /// Grava o arquivo do evento assinado
                    /// 
                    strCaminhoEve = CriarArqXMLEvento(chave_acesso, vXMLStringAssinado, tpEvento);
                }
            }
            catch (Exception xError)
            {
                // Errors while building or writing the event end here. Since vXMLStringAssinado
                // was cleared at the start, a failure before signing leaves it empty.
                msg = "Problemas ao criar arquivo XML !!!\n\n[Erro]\n" + xError.Message;
                MessageBox.Show(msg, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes conteudo to envio/{chave}_{evento}-procEventoCTe.xml, replacing any file of that
        /// name, and records the path in vArqXMLRetorno. Key K and event 110110 give
        /// K_110110-procEventoCTe.xml, so a second event of the same type for the same key
        /// overwrites the first file.
        /// </summary>
        private string CriarArqXMLEvento(string xChave, string conteudo, string evento)
        {
            // Creates the envio folder when it is missing, so the first event can be written on a
            // fresh install.
            CaminhoExiste(vPastaXMLEnvio);
            string caminho = vPastaXMLEnvio + "/" + xChave + "_" + evento + "-procEventoCTe" + ".xml";
            vArqXMLRetorno = caminho;
            StreamWriter SW_2 = File.CreateText(caminho);
            SW_2.Write(conteudo);
            SW_2.Close();
            return caminho;
        }

        //Cria pasta no pc
        public void CaminhoExiste(string pasta)
        {
            // CreateDirectory also creates missing parent folders, so a nested path such as the
            // CNPJ and year-month archive is built in one call.
            if (!Directory.Exists(pasta)) Directory.CreateDirectory(pasta);
        }

        /// <summary>
        /// Signs the element named tagAssinar in the file at arquivo through nf_e.Assinar, and
        /// returns nf_e's signed string, or "Erro" after showing a message. The certificate is
        /// looked up again in the current user's store and handed to nf_e. If the search finds
        /// nothing, nf_e keeps whatever certificate it already held.
        /// </summary>
        private string assinar_xml(string arquivo, string tagAssinar)
        {
            try
            {
                var x509Store = new X509Store("My", StoreLocation.CurrentUser);
                x509Store.Open(OpenFlags.OpenExistingOnly);
                var x509Certificate2Collection = x509Store.Certificates;
                //Como procurar o certificado pelo seu nome
                X509Certificate2Collection oX509 = x509Certificate2Collection.Find(X509FindType.FindBySubjectDistinguishedName, Properties.Settings.Default.certificado_nfe, false);
                if (oX509.Count != 0)
                {
                    nf_e.oCertificado = oX509[0];
                }

                // Success is judged only by nf_e.vResultado after the call, 0 meaning success. The
                // signed text is then read from nf_e.vXMLStringAssinado.
                nf_e.Assinar(arquivo, tagAssinar, nf_e.oCertificado);
                string xmlretorno = nf_e.vXMLStringAssinado;
                if (nf_e.vResultado == 0)
                {
                    return xmlretorno;
                }
                else
                {
                    MessageBox.Show(nf_e.vResultadoString, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "Erro";
                }
            }
            catch (Exception e)
            {
                // Any exception, including a store that cannot be opened, ends here with a message
                // telling the user to reconnect the certificate.
                MessageBox.Show("Problemas ao assinar XML !!!\nRetire seu certificado do computador e conecte novamente!!!\n\n" + e.Message, "ERRO !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "Erro";
            }
        }


        /// <summary>
        /// Sends a correction letter for chave_cte built from dtItensCorrecao. evento builds and
        /// signs event 110110, and the envelope goes to the tipo "5" endpoint. On cStat 135 or 155
        /// the procEventoCTe is saved under cte/cce/yyyyMM, the envio event file is deleted, and
        /// sucesso_carta_correcao becomes true. Any other cStat is shown and sets it false. Nothing
        /// here catches exceptions, so a reply without infEvento raises a null reference error to
        /// the caller.
        /// </summary>
        public void CartaCorrecao(string chave_cte)
        {
            // tpAmb is 1 or 2 from the same radio button that RetornaWebService reads, so the
            // request and the address agree.
            int amb = Cp_01_00.cp_01_00.rbHomo.Checked ? 2 : 1;
            int cUF = Convert.ToInt32(nf_e.codigo_municipio(Cp_01_00.cp_01_00.drEmitente["estado"].ToString()).ToString().Substring(0, 2));

            // Must precede the envelope: it fills vXMLStringAssinado and refreshes versao_xml. The
            // sequence number is always 1.
            evento(chave_cte, 1, "110110", "", Properties.Settings.Default.SettingCnpj, "", amb.ToString());


            // Same envelope as in CancelarCTe. Only the exact lower-case utf-8 declaration is
            // removed from the signed text before it goes into cteDadosMsg.
            string CTe = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                                     "<soap12:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"" +
                                     " xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"" +
                                     " xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\">" +
                                     "<soap12:Body>" +
                                     "<cteDadosMsg xmlns=\"http://www.portalfiscal.inf.br/cte/wsdl/CTeRecepcaoEventoV4\">" +
                                     vXMLStringAssinado.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "") +
                                     "</cteDadosMsg>" +
                                     "</soap12:Body>" +
                                     "</soap12:Envelope>";

            // versao_xml used here was just set by evento from the combo box, which is why the
            // lookup comes after that call.
            string url = RetornaWebService(cUF.ToString(), versao_xml, "5");
            string retorno = ConectaWebServiceNacional(url, CTe);

            // An empty reply skips all handling and leaves sucesso_carta_correcao at its previous
            // value.
            if (!string.IsNullOrEmpty(retorno))
            {
                DataSet myDSet = new DataSet();
                System.Xml.XmlTextReader myXmlTextReader = new System.Xml.XmlTextReader(new StringReader(retorno.Trim()));
                myDSet.ReadXml(myXmlTextReader);
                // 135 and 155 both count as success, as in CancelarCTe; the cStat comes from the
                // first infEvento row.
                if (myDSet.Tables["infEvento"].Rows[0]["cStat"].ToString() == "135" || myDSet.Tables["infEvento"].Rows[0]["cStat"].ToString() == "155")
                {
                    XmlDocument docProcEventoCTe = new XmlDocument();
                    docProcEventoCTe.LoadXml(retorno.Trim());
                    // Trimming before LoadXml lets a reply with leading whitespace still parse,
                    // and [0] takes the first infEvento in document order.
                    string retEvento = docProcEventoCTe.GetElementsByTagName("infEvento")[0].OuterXml;

                    string arquivoProtocolo = "";
                    arquivoProtocolo = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>";
                    arquivoProtocolo += "<procEventoCTe versao=\"2.00\" xmlns=\"http://www.portalfiscal.inf.br/cte\">";
                    arquivoProtocolo += vXMLStringAssinado.Replace("<?xml version=\"1.0\"?>", "").Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
                    arquivoProtocolo += "<retEventoCTe xmlns=\"http://www.portalfiscal.inf.br/cte\">";
                    arquivoProtocolo += retEvento;
                    arquivoProtocolo += "</retEventoCTe>";
                    arquivoProtocolo += "</procEventoCTe>";
                    StreamWriter oF;

                    // Correction files live in cte/cce/yyyyMM under the base directory, named
                    // 110110 plus the reply's key and "-cce.xml".
                    string sPathEventoCte = Path.Combine(AppDomain.CurrentDomain.BaseDirectory.ToString(), "cte", "cce", DateTime.Now.ToString("yyyyMM"));
                    if (!Directory.Exists(sPathEventoCte)) Directory.CreateDirectory(sPathEventoCte);
                    string sNFe = "110110" + myDSet.Tables["infEvento"].Rows[0]["chCTe"].ToString() + "-cce.xml";
                    oF = File.CreateText(Path.Combine(sPathEventoCte, sNFe));
                    oF.Write(arquivoProtocolo);
                    oF.Close();

                    try
                    {
                        // vArqXMLRetorno is the signed event file that evento left in envio. A
                        // failed delete is ignored, so the result still counts as success.
                        File.Delete(vArqXMLRetorno);
                    }
                    catch { }

                    sucesso_carta_correcao = true;

                }
                else
                {
                    // The rejection reason comes from the first infEvento row, and the flag is set
                    // false after the message is closed.
                    MessageBox.Show("Ocorreu um erro na carta de correção pelo seguinte motivo: " + myDSet.Tables["infEvento"].Rows[0]["xMotivo"].ToString().Trim(), "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    sucesso_carta_correcao = false;
                }
            }
        }

    }
}
