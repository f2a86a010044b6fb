using System.Data;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

// "using nota.Ns_04_00;" + ns_04_00.x: Ns_04_00 é um namespace e ns_04_00 guarda os campos da tela da NFS-e
namespace nota.Ns_04_00
{
    // Tela da NFS-e: só os membros que Welralio.classes.nfse.NFsePortoBelo lê
    public static class ns_04_00
    {
        public static DataTable dtPedido = new DataTable(), dtRPS = new DataTable(), dtEmitente = new DataTable();
        public static DataRow drTomador;

        public static TextBox txtRPS = new TextBox(), txtDiscServico = new TextBox(), txtValorPIS = new TextBox(), txtValorCofins = new TextBox(),
            txtValorIRRF = new TextBox(), txtValorINSS = new TextBox(), txtValorISS = new TextBox(), txtDeducao = new TextBox(),
            txtDescCondicionado = new TextBox(), txtTotalServico = new TextBox(), txtValorLiquido = new TextBox(), txtBaseCalculo = new TextBox(),
            txtAliquotaISS = new TextBox(), txtOutrasRetencoes = new TextBox(), txtValorISSRetido = new TextBox();

        public static ComboBox cbCodServico = new ComboBox(), cbISSRetido = new ComboBox(), cbOpcaoSimples = new ComboBox(),
            cbCidadePrestacao = new ComboBox(), cbUFPrestacao = new ComboBox(), cbIncentivador = new ComboBox(), cbOperacao = new ComboBox();
    }
}

namespace nota
{
    // DANFSE (relatório do Crystal)
    public class Ns_01_30 : ReportClass { }
}
