/*
 * Holds MDF-e form state as public fields that other code fills and reads, plus helpers that
 * record problems and build the calculation name. Errors and warnings both become rows of
 * dtErrosXML stamped with the current numero_mdfe, so that number has to be set before anything is
 * recorded. The form registers itself in a static field on construction, while the query form
 * creates its instance up front.
 */
using System;
using System.Data;
using System.Windows.Forms;
using static nota.Controles;
using CrystalDecisions.CrystalReports.Engine;

namespace nota
{
    // Formulário do MDF-e: só os membros que Welralio.classes.mdfe lê e grava
    public class Md_01_00 : Form
    {
        /// <summary>
        /// Null until an Md_01_00 is constructed, then the latest instance.
        /// </summary>
        public static Md_01_00 md_01_00;

        /// <summary>
        /// Bare text boxes that start empty, and none is added to the form's Controls.
        /// </summary>
        public TextBox txtAerodromoDest = new TextBox(), txtAerodromoEmb = new TextBox(), txtApoliceSeg = new TextBox(), txtAverbacaoSeg = new TextBox(),
            txtCEPCarregamento = new TextBox(), txtCEPDesc = new TextBox(), txtCapRodo = new TextBox(), txtCapm3Rodo = new TextBox(),
            txtChaveMDFE = new TextBox(), txtCodIntRodo = new TextBox(), txtCodPortoDestino = new TextBox(), txtCodPortoEmbarque = new TextBox(),
            txtCodTipoEmb = new TextBox(), txtDadosAdicionais = new TextBox(), txtDadosContribuinte = new TextBox(), txtDestinoTrem = new TextBox(),
            txtEanProdPred = new TextBox(), txtEmbarcacaoNavio = new TextBox(), txtIrinNavio = new TextBox(), txtLatCarrProdPred = new TextBox(),
            txtLatDescarrProdPred = new TextBox(), txtLongCarrProdPred = new TextBox(), txtLongDescarrProdPred = new TextBox(), txtMDFe = new TextBox(),
            txtMatricula = new TextBox(), txtNCMProdPred = new TextBox(), txtNacionalidade = new TextBox(), txtNomeEmbarcacao = new TextBox(),
            txtNroVoo = new TextBox(), txtOrigemTrem = new TextBox(), txtPesoBruto = new TextBox(), txtPlacaRodo = new TextBox(),
            txtPrefixoTrem = new TextBox(), txtProdutoPredominante = new TextBox(), txtQtdVagoes = new TextBox(), txtRNTCOutroProp = new TextBox(),
            txtRNTCRodo = new TextBox(), txtRNTRCPadrao = new TextBox(), txtSerie = new TextBox(), txtTaraRodo = new TextBox(),
            txtTotalCTEMani = new TextBox(), txtTotalMDFe = new TextBox(), txtTotalNFeMani = new TextBox(), txtTotalValMerc = new TextBox(),
            txtViagemNavio = new TextBox();

        // Combos lidos pelo texto: os itens começam pelo código ("1 - ...")
        public ComboBox cbTipoCargaProdPred = new ComboBox(), cbTipoCarroceria = new ComboBox(), cbTipoEmissao = new ComboBox(),
            cbTipoRodado = new ComboBox(), cbTipoTransportador = new ComboBox(), cbTpPropVeicPrinc = new ComboBox(), cbUFDestinatario = new ComboBox(),
            cbUFEncerramento = new ComboBox(), cbUFVeiculo = new ComboBox(), cbUnidPesoBruto = new ComboBox();

        // Combos lidos também pela posição
        public ComboBox cbModal = Combo("1 - Rodoviário", "2 - Aéreo", "3 - Aquaviário", "4 - Ferroviário"),
            cbTipoEmitente = Combo("1 - Prestador de serviço de transporte", "2 - Transportador de carga própria", "3 - Prestador de serviço de transporte com CT-e globalizado");

        public RadioButton rbHomo = new RadioButton();
        public CheckBox ckProp = new CheckBox(), ckQRCode = new CheckBox();
        public DateTimePicker dtDataLibTrem = new DateTimePicker(), dtDataVoo = new DateTimePicker(), dtEmissao = new DateTimePicker(), dtIniViagem = new DateTimePicker();
        public Label lblUFEmitente = new Label();
        public WebBrowser wbXML = new WebBrowser();
        public TabPage tabXML = new TabPage(), tabErros = new TabPage();
        public DataGridView gridAvisos = new DataGridView();

        /// <summary>
        /// An array of rows, unlike the single-row parties of the CT-e forms, and null until
        /// assigned.
        /// </summary>
        public DataRow[] drEmitente;
        public DataRow drLogo, drProprietarioVeicPrincipal;

        /// <summary>
        /// All columns are strings, except that the constructor turns controle and tabSelected in
        /// dtErrosXML into object columns.
        /// </summary>
        public DataTable dtLocCarr = Tabela("UF", "codigo_municipio", "cidade"),
            dtLocDesc = Tabela("UF", "codigo_municipio", "cidade"),
            dtUFPercurso = Tabela("uf"),
            dtCiot = Tabela("ciot", "CNPJ"),
            dtPedagio = Tabela("CNPJForn", "CNPJPg", "nCompra", "vValePed"),
            dtContratante = Tabela("cnpj"),
            dtiInfPag = Tabela("nome", "cnpj", "id_reg", "vContrato", "indPag"),
            dtComp = Tabela("id_reg", "tpComp", "vComp", "xComp"),
            dtInfPrazo = Tabela("id_reg", "nParcela", "dVenc", "vParcela"),
            dtInfBanc = Tabela("id_reg", "codBanco", "codAgencia", "CNPJIPEF"),
            dtCondutor = Tabela("xNome", "CPF"),
            dtReboque = Tabela("cInt", "placa", "tara", "capKG", "capM3", "tpCar", "UF", "proprietario", "cnpj", "RNTRC", "xNome", "IE", "tpProp"),
            dtVagoes = Tabela("pesoBC", "pesoR", "tpVag", "serie", "nVag", "nSeq", "TU"),
            dtConhecimento = Tabela("cidade", "chCTe", "SegCodBarra", "nCT"),
            dtindPrestacaoParcial = Tabela("cte", "chNFe"),
            dtNF = Tabela("cidade", "chNFe", "SegCodBarra", "nNF"),
            dtMDFeDocs = Tabela("cidade", "chMDFe", "indReentrega", "mdfe"),
            dtSeguroCarga = Tabela("respSeg", "cnpj", "xSeg", "CNPJ_Seguradora"),
            dtLacres = Tabela("nLacre"),
            dtMDFe = Tabela("descricao", "percentual", "chMDFe"),
            dtErrosXML = Tabela("linha", "coluna", "descricao", "nota", "controle", "tabSelected");

        /// <summary>
        /// These start as empty strings rather than null, so string methods can be called on them
        /// before anything is assigned.
        /// </summary>
        public string codigo_numerico = "", chave_mdfe = "", protocolo_mdfe = "", recibo_mdfe = "", ErroEnvio = "", MeuXML = "", codigo_municipio_carregamento3 = "";
        /// <summary>
        /// modal_id starts at 1 and numero_mdfe at 0, and the helpers below read numero_mdfe at
        /// call time.
        /// </summary>
        public int numero_mdfe, modal_id = 1;
        public bool mdfe_existente;
        public nota_eletronica nfe = new nota_eletronica();
        public ContaEmail ConfigEmail = new ContaEmail();

        public class ContaEmail
        {
            /// <summary>
            /// Porta is kept as text, not a number.
            /// </summary>
            public string Email, Smtp, Porta, Senha;
            public bool Ssl;
        }

        public Md_01_00()
        {
            md_01_00 = this;
            // Done in the constructor while the table is still empty, since a column's type can't
            // change once it holds data; object lets a row keep the control and tab page
            // themselves instead of their text.
            dtErrosXML.Columns["controle"].DataType = typeof(object);
            dtErrosXML.Columns["tabSelected"].DataType = typeof(object);
        }

        // Nome do cálculo gravado em nota_calculos: "MDF-e <série>/<número>"
        public string CriaCampoNomeCalculo()
        {
            // Example: series " 1 " and numero_mdfe 25 give "MDF-e 1/25", and a blank series gives
            // "MDF-e /25".
            return "MDF-e " + txtSerie.Text.Trim() + "/" + numero_mdfe;
        }

        public void InserirErro(string descricao, object linha, object coluna, object controle, object tab)
        {
            // Arguments are reordered to the column order linha, coluna, descricao, nota,
            // controle, tabSelected, so descricao lands in the third column and numero_mdfe fills
            // nota.
            dtErrosXML.Rows.Add(linha, coluna, descricao, numero_mdfe, controle, tab);
        }

        public void InserirAvisos(string descricao, DataGridView grid, TabPage tab, object linha, object coluna)
        {
            // Warnings land in the same table as errors, with the grid as controle and the tab
            // page as tabSelected, so the rows carry nothing that tells the two apart.
            InserirErro(descricao, linha, coluna, grid, tab);
        }

        public void VerificaCriaDiretorio(string caminho)
        {
            // Also creates any missing parent folders and does nothing when the path already
            // exists.
            System.IO.Directory.CreateDirectory(caminho);
        }

        // ENTER em txtMDFe: o formulário recarrega na tela o MDF-e gravado; sem a tela, nada a recarregar
        public void txtMDFe_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }

        // Depois de uma recusa o formulário desfaz na tela a escolha dos CT-e; sem a tela, nada a desfazer
        public void estornarCTe()
        {
        }
    }

    // Consulta dos MDF-e: recarrega a lista de arquivos depois do encerramento
    public class Md_02_00 : Form
    {
        /// <summary>
        /// Created when the class is first used, and CarregarArquivos has an empty body, so any
        /// situacao has no effect.
        /// </summary>
        public static Md_02_00 md_02_00 = new Md_02_00();

        public void CarregarArquivos(int situacao)
        {
        }
    }

    // DAMDFE retrato, paisagem e sem QR code
    public class Md_01_20 : ReportClass { }
    /// <summary>
    /// These are empty subclasses, so each report's behavior comes from ReportClass alone.
    /// </summary>
    public class Md_01_30 : ReportClass { }
    public class Md_01_40 : ReportClass { }
}
