/*
 * Holds the transport-operation form's state as public fields: text boxes, combos, check boxes,
 * date pickers, seven party rows and four in-memory tables whose columns are fixed when the form
 * is built, through Controles.Tabela. The constructor publishes the instance through the static
 * ot_01_00 field, so code elsewhere can read the current form without being passed a reference.
 */
using System.Data;
using System.Windows.Forms;
using static nota.Controles;

namespace nota
{
    // Formulário da operação de transporte (CIOT): só os membros que Welralio.classes.CIOT.e_frete_ciot lê
    public class Ot_01_00 : Form
    {
        /// <summary>
        /// Points to the most recently constructed form. It stays null until the first one is
        /// built, and creating a second Ot_01_00 replaces it.
        /// </summary>
        public static Ot_01_00 ot_01_00;

        public TextBox txtCIOT = new TextBox(), txtCNPJFilial = new TextBox(), txtCNPJMatriz = new TextBox(), txtCepRetorno = new TextBox(),
            txtDescricaoImpostos = new TextBox(), txtINSS = new TextBox(), txtIRRF = new TextBox(), txtISSQN = new TextBox(),
            txtMotivoCancelamento = new TextBox(), txtNumeroOT = new TextBox(), txtOutrosImpostos = new TextBox(), txtPeso = new TextBox(),
            txtSEST = new TextBox();

        // Combos lidos pelo texto ("Sim"/"Não", "eFRETE"/"outros"/"TransferenciaBancaria", "5 - ...", NCM)
        public ComboBox cbAltoDesempenho = new ComboBox(), cbCodTipoCarga = new ComboBox(), cbDestinacaoComercial = new ComboBox(),
            cbFreteRetorno = new ComboBox(), cbNCM = new ComboBox(), cbTipoPagtoCiot = new ComboBox();

        // Combos lidos pela posição
        public ComboBox cbTac = Combo("Normal", "TAC agregado (RP)", "Redespacho", "Redespacho RP"),
            cbTipoEmbalagem = Combo("SemEmbalagem", "Bag", "Caixa", "Container", "Engradado", "Fardo", "Pallet", "Saco", "Tecar", "Indefinido");

        public CheckBox ckBloquearNaoEquiparado = new CheckBox(), ckConsignatarioResp = new CheckBox(), ckContratanteResp = new CheckBox(),
            ckDestResp = new CheckBox(), ckSubContratanteResp = new CheckBox(), ckTomadorResp = new CheckBox();
        public DateTimePicker dtIinicioViagem = new DateTimePicker(), dtFimViagem = new DateTimePicker();

        // Partes da operação (linhas de diversos)
        public DataRow drDestinatario, drMotorista, drContratante, drSubContratante, drConsignatario, drTomador, drContratado;

        /// <summary>
        /// Readers look these columns up by name, so renaming one breaks any lookup that uses it.
        /// dtNotasFiscais has a numero_viagem column next to the numero and enviada columns of
        /// dtViagens, and dtPagamentos has its own enviado column.
        /// </summary>
        public DataTable dtViagens = Tabela("cep_origem", "cep_destino", "cod_origem", "cod_destino", "DocumentoViagem", "distancia", "TotalOperacao",
                "TotalViagem", "TotalDeAdiantamento", "TotalDeQuitacao", "Combustivel", "Pedagio", "OutrosCreditos", "JustificativaOutrosCreditos", "Seguro",
                "OutrosDebitos", "JustificativaOutrosDebitos", "TipoPagamento", "numero", "enviada"),
            dtNotasFiscais = Tabela("numero_viagem", "CodigoNCMNaturezaCarga", "Data", "DescricaoDaMercadoria", "TipoDifFrete", "BaseDifFrete",
                "UnidadeDeMedidaDaMercadoria", "TipoDeCalculo", "TipoToleranciaPerdaMerc", "ValorToleranciaPerdaMerc", "Numero",
                "QuantidadeDaMercadoriaNoEmbarque", "Serie", "ValorDaMercadoriaPorUnidade", "ValorDoFretePorUnidadeDeMercadoria", "ValorTotal"),
            dtVeiculos = Tabela("placa"),
            dtPagamentos = Tabela("IdPagamentoCliente", "DataDeLiberacao", "Valor", "Categoria", "Documento", "agencia", "conta", "InstituicaoBancaria",
                "TipoConta", "TipoPagamento", "enviado");

        public Ot_01_00()
        {
            // Runs before the caller fills any field, so the static reference exists as soon as
            // the form does.
            ot_01_00 = this;
        }

        // Desfaz a gravação da OT quando o e-Frete recusa a operação: este módulo não grava a OT antes do envio
        public void EstornarOT()
        {
        }
    }
}
