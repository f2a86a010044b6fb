/*
 * Declares forms that only hold public fields for CT-e, simplified CT-e and file monitor state:
 * controls and tables are created but never added to a layout, so other code fills and reads them
 * directly. The two CT-e forms register themselves in a static field when constructed, while the
 * two monitors create their instance in the static initializer. Combos built with Combo start with
 * fixed items whose order matters, and the rest start empty. Tables built with Tabela have only
 * string columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using static nota.Controles;

namespace nota
{
    // Formulário do CT-e: só os membros que Welralio.classes.conhecimento_eletronico lê e grava
    public class Cp_01_00 : Form
    {
        /// <summary>
        /// Null until the first Cp_01_00 is constructed, and afterwards it refers to the most
        /// recently constructed instance.
        /// </summary>
        public static Cp_01_00 cp_01_00;

        /// <summary>
        /// These text boxes are never added to the form's Controls, so they work as plain string
        /// holders and all start with empty Text.
        /// </summary>
        public TextBox txtAdicionalFrete = new TextBox(), txtAliqICMS = new TextBox(), txtAliqICMS2 = new TextBox(), txtAliqIntUFFim = new TextBox(),
            txtAliqInterUF = new TextBox(), txtBCIcmsUfFim = new TextBox(), txtBase = new TextBox(), txtBase2 = new TextBox(), txtCFOP = new TextBox(),
            txtCIOT = new TextBox(), txtCTe = new TextBox(), txtChave = new TextBox(), txtChaveAcessoAnular = new TextBox(),
            txtChaveAcessoComplementado = new TextBox(), txtChaveFerrOrigem = new TextBox(), txtCodBeneficio = new TextBox(),
            txtDescricaoCFOP = new TextBox(), txtDimensaoAereo = new TextBox(), txtFluxoFerr = new TextBox(), txtICMSCombPobreza = new TextBox(),
            txtIdNavio = new TextBox(), txtMinutaAereo = new TextBox(), txtNroControleAqua = new TextBox(), txtNumRegEst = new TextBox(),
            txtObs = new TextBox(), txtOutrasCaracteristicas = new TextBox(), txtPartilhaICMS = new TextBox(), txtPercRedBase = new TextBox(),
            txtPercRedBase2 = new TextBox(), txtPlacaRodOS = new TextBox(), txtProdutoPred = new TextBox(), txtRNTRC = new TextBox(),
            txtRenavamRodOS = new TextBox(), txtSerie = new TextBox(), txtTaF = new TextBox(), txtTotalDFe = new TextBox(),
            txtTotalPrestServico = new TextBox(), txtValCSLL = new TextBox(), txtValCarga = new TextBox(), txtValCofins = new TextBox(),
            txtValCred = new TextBox(), txtValCred2 = new TextBox(), txtValFreteFerr = new TextBox(), txtValICMS = new TextBox(),
            txtValICMS2 = new TextBox(), txtValICMSCombPobreza = new TextBox(), txtValICMSDeson = new TextBox(), txtValICMSPartFim = new TextBox(),
            txtValINSS = new TextBox(), txtValIR = new TextBox(), txtValIcmsPartInicio = new TextBox(), txtValPIS = new TextBox(),
            txtValPrestServicos = new TextBox(), txtValReceber = new TextBox(), txtValTarifaAereo = new TextBox(), txtValTarifaDuto = new TextBox(),
            txtValorPrestacaoAqua = new TextBox();

        // Combos lidos pelo texto: os itens começam pelo código ("01 - ...")
        public ComboBox cbCidadeInicio = new ComboBox(), cbCidadeTermino = new ComboBox(), cbClasseAereo = new ComboBox(), cbFerrEmit = new ComboBox(),
            cbFinalidadeEmissao = new ComboBox(), cbFormaEmissao = new ComboBox(), cbFormaPagto = new ComboBox(), cbIndLotação = new ComboBox(),
            cbOrientacao = new ComboBox(), cbRCDC = new ComboBox(), cbRespFatFerr = new ComboBox(), cbTipoFretamento = new ComboBox(),
            cbTipoServico = new ComboBox(), cbTipoTrafegoFerr = new ComboBox(), cbTipoTransp = new ComboBox(), cbUFInicioPrest = new ComboBox(),
            cbUFTermino = new ComboBox(), cbUFVeicOS = new ComboBox();

        // Combos lidos pela posição: os itens na ordem em que o código os trata
        public ComboBox cbModeloCTe = Combo("57 - CT-e", "67 - CT-e OS"), cbVersaoCte = Combo("2.00", "3.00", "4.00"),
            cbCodXML = Combo("UTF-8", "Memória"),
            cbTomador = Combo("0 - Remetente", "1 - Expedidor", "2 - Recebedor", "3 - Destinatário", "4 - Outros"),
            cbTipoDoc = Combo("NF-e", "NF", "Outros"),
            cbCodSitTrib = Combo("00", "20", "40", "41", "51", "60", "90", "90 - Outra UF", "SN"),
            cbCodSitTrib2 = Combo("00", "20", "40", "41", "51", "60", "90", "90 - Outra UF", "SN");

        /// <summary>
        /// Both start unchecked, so code that chooses the environment from them sees neither
        /// selected until one is set.
        /// </summary>
        public RadioButton rbHomo = new RadioButton(), rbProducao = new RadioButton();
        public CheckBox ckCalculaIBsCBs = new CheckBox(), ckPrestServTransp = new CheckBox();

        /// <summary>
        /// Each picker's Value starts at the date and time it was constructed.
        /// </summary>
        public DateTimePicker dtEmissao = new DateTimePicker(), dtEmissAnulacao = new DateTimePicker(), dtFimDuto = new DateTimePicker(),
            dtInicioDuto = new DateTimePicker(), dtPrevEntrega = new DateTimePicker(), dtPrevEntregaAereo = new DateTimePicker(),
            dtViagemOS = new DateTimePicker(), dtHoraViagemOS = new DateTimePicker();

        // Partes do CT-e (linhas de diversos)
        public DataRow drEmitente, drRemetente, drTomador, drDestinatario, drExpedidor, drRecebedor;

        /// <summary>
        /// Every column is a string, so amounts and dates such as vbc, vicms, data_emissao or valor
        /// are stored as text and have to be converted when read. dtEmiDocAnt, dtIdDocAntPap and
        /// dtIdDocAntEle all carry the emiDocAnt_Id column.
        /// </summary>
        public DataTable dtNotas = Tabela("chave_acesso", "pin", "pedido", "mod", "serie", "nota", "data_emissao", "vbc", "vicms", "vBCST", "vst", "vProd", "vnf",
                "ncfop", "npeso", "tpDoc", "descOutros", "nDoc", "base_icms", "icms", "icms_s", "total", "cfop", "peso_liquido"),
            dtQtdCarga = Tabela("cod_unid_medido", "unid_medida", "qtd_carga"),
            dtSeguro = Tabela("responsavel", "seguradora", "apolice", "averbacao", "valor"),
            dtVeicPrincipal = Tabela("cInt", "RENAVAM", "placa", "tara", "capKG", "capM3", "tpProp", "tpVeic", "tpRod", "tpCar", "UF"),
            dtMotorista = Tabela("xNome", "CPF"),
            dtVagao = Tabela("nVag", "pesoR", "pesoBC"),
            dtVeiculos = Tabela("chassi", "codigo_cor", "nome_cor", "modelo", "unitario", "frete"),
            dtFinanceiro = Tabela("parcela", "vencimento", "valor"),
            dtEmiDocAnt = Tabela("CNPJ", "IE", "UF", "xNome", "emiDocAnt_Id"),
            dtIdDocAntPap = Tabela("emiDocAnt_Id", "tpDoc", "serie", "subser", "nDoc", "dEmi"),
            dtIdDocAntEle = Tabela("emiDocAnt_Id", "chCTe"),
            dtCNPJAut = Tabela("cnpj"),
            dtCTe = Tabela("nota", "nrocomum", "status"),
            dtCTeXML = Tabela("descricao"),
            dtDadosIBSCBS = Tabela("codigo", "ind_credito_presumido"),
            dtIBSCBS = Tabela("cst", "cClassTrib", "vBC_gIBSCBS", "pIBSUF", "pIBSMun", "pCBS", "pDifIBSCBS", "vDifIBSCBS", "vDevTrib", "pRedAliq",
                "pAliqEfet", "pRedAliqCBS", "pAliqEfetCBS", "vIBSUF", "vIBSMun", "vCBS", "cCredPres", "pCredPres", "vCredPres", "vCredPresCondSus",
                "CSTReg", "cClassTribReg", "pAliqEfetRegIBSUF", "pAliqEfetRegIBSMun", "pAliqEfetRegCBS", "vTribRegIBSUF", "vTribRegIBSMun",
                "vTribRegCBS", "pAliqIBSUF", "pAliqIBSMun", "pAliqCBS", "vTribIBSUF", "vTribIBSMun", "vTribCBS", "vIBSEstCred", "vCBSEstCred"),
            dtErros = Tabela("linha", "coluna", "descricao", "conhecimento");

        /// <summary>
        /// cte_existente starts false and numero_cte starts at 0 until assigned.
        /// </summary>
        public bool cte_existente;
        public int numero_cte;
        /// <summary>
        /// Defaults to 3 and accepts any int, with no check on the value.
        /// </summary>
        public int RegimeTributario { get; set; } = 3;
        /// <summary>
        /// These strings start as null, unlike the string fields of Md_01_00, which start empty.
        /// </summary>
        public string chave_cte, caminho_xml, MeuXML, cidade_emissao, codigo_municipio_emissao, codigo_municipio_inicio, codigo_municipio_fim;

        /// <summary>
        /// Field initializers run before this body, so every control and table already exists when
        /// the instance is registered.
        /// </summary>
        public Cp_01_00()
        {
            // A second instance replaces the first here, and code that reads the static field then
            // sees only the newer one.
            cp_01_00 = this;
        }

        // Enter no número: o formulário recarrega o CT-e; aqui só há o estado já preenchido
        public void txtCTe_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }

        // Comandos que estornam o financeiro do CT-e cancelado; este módulo não lança financeiro do CT-e, então nada a estornar
        public IEnumerable<string> EstornaFinanceiroCTe(int nrocomum, int nota)
        {
            // Returns a new empty list on every call, so a caller running the returned commands
            // runs none, and nrocomum and nota are ignored.
            return new List<string>();
        }
    }

    // Formulário do CT-e Simplificado: só os membros que Welralio.classes.cte.cte_simplificado lê e grava
    public class Cp_06_00 : Form
    {
        /// <summary>
        /// Uses the same registration scheme as Cp_01_00: null until an instance is constructed,
        /// then the latest one.
        /// </summary>
        public static Cp_06_00 cp_06_00;

        /// <summary>
        /// Shares many names with Cp_01_00 but is a separate set of controls, so values set in one
        /// form are not seen in the other.
        /// </summary>
        public TextBox txtAdicionalFrete = new TextBox(), txtAliqICMS = new TextBox(), txtAliqIntUFFim = new TextBox(), txtAliqInterUF = new TextBox(),
            txtBCIcmsUfFim = new TextBox(), txtBase = new TextBox(), txtCFOP = new TextBox(), txtCIOT = new TextBox(), txtCTe = new TextBox(),
            txtCaracteristicaServ = new TextBox(), txtCaracteristicaTransp = new TextBox(), txtChaveAcesso = new TextBox(),
            txtDimensaoAereo = new TextBox(), txtICMSCombPobreza = new TextBox(), txtIdNavio = new TextBox(), txtJustificativaContingencia = new TextBox(),
            txtMinutaAereo = new TextBox(), txtNatOp = new TextBox(), txtNroControleAqua = new TextBox(), txtObs = new TextBox(),
            txtOutrasCaracteristicas = new TextBox(), txtPercRedBase = new TextBox(), txtProdutoPred = new TextBox(), txtRNTRC = new TextBox(),
            txtSerie = new TextBox(), txtTotalPrestServico = new TextBox(), txtValCarga = new TextBox(), txtValCred = new TextBox(),
            txtValICMS = new TextBox(), txtValICMSCombPobreza = new TextBox(), txtValICMSPartFim = new TextBox(), txtValIcmsPartInicio = new TextBox(),
            txtValReceber = new TextBox(), txtValTarifaAereo = new TextBox(), txtValorPrestacaoAqua = new TextBox(), txtvCargaAverb = new TextBox();

        // Combos lidos pelo texto: os itens começam pelo código ("01 - ...")
        public ComboBox cbCidadeEnvioCTe = new ComboBox(), cbClasseAereo = new ComboBox(), cbOrientacao = new ComboBox(), cbRetira = new ComboBox(),
            cbTipoCTE = new ComboBox(), cbTipoEmissao = new ComboBox(), cbTipoServico = new ComboBox(), cbTipoTransp = new ComboBox(),
            cbTomador = new ComboBox(), cbUFEnvioCTe = new ComboBox(), cbUFFim = new ComboBox(), cbUFInicio = new ComboBox(), cbVersaoCte = new ComboBox();

        // Lido pela posição: os itens na ordem em que o código os trata
        public ComboBox cbCodSitTrib = Controles.Combo("00", "20", "40", "41", "51", "60", "90", "90 - Outra UF", "SN");

        /// <summary>
        /// As in Cp_01_00, both start unchecked and neither is added to a container.
        /// </summary>
        public RadioButton rbHomo = new RadioButton(), rbProducao = new RadioButton();
        public CheckBox ckPrestServTransp = new CheckBox();
        /// <summary>
        /// Only two pickers here, both starting at the time of construction.
        /// </summary>
        public DateTimePicker dtEmissao = new DateTimePicker(), dtPrevEntregaAereo = new DateTimePicker();

        /// <summary>
        /// Only two party rows here, against six in Cp_01_00, and both start null.
        /// </summary>
        public DataRow drEmitente, drTomador;

        /// <summary>
        /// Unlike Cp_01_00, dtNotas here has five columns starting with item_entrega, so rows built
        /// for one form's dtNotas do not fit the other's. Most tables here start with an
        /// item_entrega column, and dtUnidCarga, dtnLacre, dtinfUnidTransp and dtlacUnidTransp also
        /// share id_nota.
        /// </summary>
        public DataTable dtEntregas = Controles.Tabela("nItem", "id_entrega", "cMunIni", "xMunIni", "cMunFim", "xMunFim", "vPrest", "vRec"),
            dtComponentesPrest = Controles.Tabela("item_entrega", "xNome", "vComp"),
            dtNotas = Controles.Tabela("item_entrega", "id_nota", "chave_acesso", "PIN", "dPrev"),
            dtUnidCarga = Controles.Tabela("item_entrega", "id_nota", "sequencial", "tpUnidCarga", "idUnidCarga", "qtdRat"),
            dtnLacre = Controles.Tabela("item_entrega", "id_nota", "sequencial_uc", "nLacre"),
            dtinfUnidTransp = Controles.Tabela("item_entrega", "id_nota", "sequencial", "tpUnidTransp", "idUnidTransp"),
            dtlacUnidTransp = Controles.Tabela("item_entrega", "id_nota", "sequencial_ut", "nLacre"),
            dtEmiDocAnt = Controles.Tabela("item_entrega", "chCTe", "tpPrest", "sequencial"),
            dtNotaParcial = Controles.Tabela("item_entrega", "sequencial_nfe_ant", "chNFe"),
            dtCNPJAut = Controles.Tabela("cnpj"),
            dtCTe = Controles.Tabela("nota", "nrocomum", "status"),
            dtCTeXML = Controles.Tabela("descricao"),
            dtErros = Controles.Tabela("linha", "coluna", "descricao", "conhecimento"),
            dtFinanceiro = Controles.Tabela("parcela", "vencimento", "valor"),
            dtQtdCarga = Controles.Tabela("cod_unid_medido", "unid_medida", "qtd_carga");

        public bool cte_existente;
        /// <summary>
        /// codigo_municipio_envio is an int starting at 0, whereas Cp_01_00 keeps its municipality
        /// codes as strings that start null.
        /// </summary>
        public int numero_cte, codigo_municipio_envio;
        /// <summary>
        /// Same default of 3 as in Cp_01_00.
        /// </summary>
        public int RegimeTributario { get; set; } = 3;
        /// <summary>
        /// chave_cte, caminho_xml and MeuXML start null here.
        /// </summary>
        public string chave_cte, caminho_xml, MeuXML;

        public Cp_06_00()
        {
            // Replaces any earlier instance in the static field.
            cp_06_00 = this;
        }

        // Este módulo não lança financeiro do CT-e, então nada a estornar
        public IEnumerable<string> EstornaFinanceiroCTe(int nrocomum, int nota)
        {
            // Like the Cp_01_00 version, returns a fresh empty list and ignores both arguments.
            return new List<string>();
        }

        // Enter no número: o formulário recarrega o CT-e; aqui só há o estado já preenchido
        public void txtCTe_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }
    }

    // Monitor de arquivos do CT-e: a lista que o envio e o cancelamento mandam recarregar
    public class Cp_02_00 : Form
    {
        /// <summary>
        /// Created when the class is first used, so unlike the CT-e forms this field is set before
        /// any caller reaches it, and all callers share that one instance.
        /// </summary>
        public static Cp_02_00 cp_02_00 = new Cp_02_00();
        /// <summary>
        /// Items sit at index 0 and 1, and SelectedIndex is -1 until something selects one.
        /// </summary>
        public ComboBox cbTipoMonitoracao = Controles.Combo("Enviados", "Cancelados");   // o código escolhe o primeiro

        // Recarrega a lista de arquivos do monitor aberto; sem monitor aberto, nada a recarregar
        public void CarregarArquivos(int tipo)
        {
        }
    }

    // Monitor de arquivos do CT-e Simplificado
    public class Cp_06_02 : Form
    {
        /// <summary>
        /// Created eagerly like the Cp_02_00 instance, and CarregarArquivos has an empty body, so
        /// calling it with any tipo has no effect.
        /// </summary>
        public static Cp_06_02 cp_06_02 = new Cp_06_02();

        // Recarrega a lista de arquivos do monitor aberto; sem monitor aberto, nada a recarregar
        public void CarregarArquivos(int tipo)
        {
        }
    }
}
