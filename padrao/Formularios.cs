using System.Windows.Forms;

namespace padrao
{
    // Vendas: estado da venda em andamento (pedido com cupom fiscal aberto)
    public class Ge_14_00 : Form
    {
        public static class Vendas
        {
            public static bool PedidoComCupom = false;
        }
    }

    // Senhas e liberação de menus por usuário
    public class Pa_14_00 : Meus_Controles.Form_pai3
    {
        public ComboBox cbUsuario = new ComboBox();
        public Label label2 = new Label(), label3 = new Label(), label4 = new Label();

        public Pa_14_00()
        {
            label_Controles.Text = "SENHAS E LIBERAÇÃO DE MENUS";
            cbUsuario.SetBounds(20, 70, 200, 21);
            label2.SetBounds(20, 110, 200, 18);
            label3.SetBounds(20, 130, 200, 18);
            label4.SetBounds(20, 150, 200, 18);
            Controls.AddRange(new Control[] { cbUsuario, label2, label3, label4 });
        }
    }

    // Confirmação de saída do sistema (gerente)
    public class Ge_95_00 : Form
    {
        public Ge_95_00()
        {
            Text = "Saindo do sistema";
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(100, 40, 80, 28);
            Controls.Add(ok);
            AcceptButton = ok;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(280, 90);
        }
    }
    // Geração do SPED Fiscal: as caixas que escolhem os blocos e os registros do bloco 1
    public class Pa_26_00 : Form
    {
        public static Pa_26_00 pa_26_00;

        public CheckBox chBloco0 = new CheckBox(), chBlocoC = new CheckBox(), chBlocoD = new CheckBox(), chBlocoE = new CheckBox(),
            chBlocoG = new CheckBox(), chBlocoH = new CheckBox(), chBlocoK = new CheckBox(), chBloco1 = new CheckBox(), chBloco9 = new CheckBox(),
            ckProducao = new CheckBox(), ckExportacao = new CheckBox(), ckCreditoICMS = new CheckBox(), ckVCombustiveis = new CheckBox(),
            ckUsinaAlcool = new CheckBox(), ckInfoPrest = new CheckBox(), ckDistEnergia = new CheckBox(), ckVendaCartCD = new CheckBox(),
            ckDocFisc = new CheckBox(), ckServTransp = new CheckBox(), CKGiaf1 = new CheckBox(), CKGiaf3 = new CheckBox(), CKGiaf4 = new CheckBox(),
            ckRessarcimentoICMS = new CheckBox();
    }

    // Cadastro de pessoas: só os campos que o cadastro de motorista e de proprietário no e-Frete (CIOT) lê
    public class Ge_04_00 : Form
    {
        public static Ge_04_00 ge_04_00;

        public ComboBox cbCidade = new ComboBox(), cbEstado = new ComboBox();
        public TextBox txtBairro = new TextBox(), txtCep = new TextBox(), txtCgcCic = new TextBox(), txtCnh = new TextBox(), txtEndereco = new TextBox(),
            txtFone = new TextBox(), txtNascimento = new TextBox(), txtNome = new TextBox(), txtNumero = new TextBox(), txtRntrc = new TextBox();

        public Ge_04_00()
        {
            ge_04_00 = this;
        }
    }

    // Cadastro de veículos: só os campos que o cadastro de veículo no e-Frete (CIOT) lê
    public class Ge_52_00 : Form
    {
        public static Ge_52_00 ge_52_00;

        public ComboBox cbAnoFabricacao = new ComboBox(), cbAnoModelo = new ComboBox(), cbMarca = new ComboBox(), cbMunicipio = new ComboBox(),
            cbNumeroEixos = new ComboBox(), cbTipoCarroceria = new ComboBox(), cbTipoRodado = new ComboBox(), cbUF = new ComboBox();
        public TextBox txtCapacidadeKG = new TextBox(), txtCapacidadeM3 = new TextBox(), txtChassis = new TextBox(), txtCor = new TextBox(),
            txtModeloVeiculo = new TextBox(), txtPeso = new TextBox(), txtPlaca = new TextBox(), txtRenavam = new TextBox(), txtRntrc = new TextBox();

        public Ge_52_00()
        {
            ge_52_00 = this;
        }
    }
}
