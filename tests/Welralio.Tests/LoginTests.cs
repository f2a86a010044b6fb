/*
 * Exercises the login screen end to end. It covers registering a company from an unknown CNPJ,
 * signing in, and refusals for blocked, expired and wrong-password accounts. It also covers the
 * daily authorization code, installation approval and the manager's configuration panel. Each test
 * runs inside Ambiente.NoPrograma, which supplies the login form, and uses Caixas to collect
 * message texts and to answer forms and file dialogs as they open. CadastrarPeloLogin must run
 * before any sign-in, since the tests expect it to create the company with its GERENTE user.
 * Results are checked on the forms, the settings, the database and the e-mail files on disk.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Welralio.classes;
using Xunit;

namespace Welralio.Tests
{
    public class LoginTests
    {
        // Na tela de login, um CNPJ novo leva ao cadastro de teste, preenchido como um usuário faria
        public static void CadastrarPeloLogin(Ge_00_01 login, string cnpj, Caixas caixas)
        {
            // Clearing the authorized list makes the CNPJ look new, so validating it opens the
            // registration form.
            Welralio.Properties.Settings.Default.cnpj_cpf_autorizado = "";
            caixas.Formulario = f =>
            {
                var cadastro = f as Me_03_00;
                if (cadastro == null) return;
                cadastro.txtNome.Text = "EMPRESA " + cnpj;
                cadastro.txtCep.Text = "88210000";
                // Calling the CEP handler fills the address from the CEP, as leaving the field
                // would.
                cadastro.txtCep_Validating(cadastro.txtCep, new CancelEventArgs());
                cadastro.txtNumero.Text = "120";
                cadastro.txtFone.Text = "4833334444";
                cadastro.txtEmail.Text = "contato@empresa.com.br";
                // Saving is what implants the company, which the callers then check.
                cadastro.tbrSalvarDados.PerformClick();
            };
            login.txt_CgcCic.Text = cnpj;
            login.txt_CgcCic_Validating(login.txt_CgcCic, new CancelEventArgs());
            // Reset so that forms opened later are not handled by this callback.
            caixas.Formulario = null;
        }

        public static void Entrar(Ge_00_01 login, string usuario, string senha)
        {
            // The password box and the click handler are private, so Caixas reaches them by name.
            login.combo_usuarios.SelectedItem = usuario;
            ((TextBox)Caixas.Campo(login, "txt_senha")).Text = senha;
            Caixas.Chamar(login, "btnLogin_Click");
        }

        private static DataTable Consulta(string sql)
        {
            return new comandos_sql().RetornaDataSet(sql).Tables[0];
        }

        [Fact]
        public void Cadastro_de_teste_implanta_a_empresa_e_o_login_lista_os_usuarios()
        {
            Ambiente.NoPrograma(login =>
            {
                using (var caixas = new Caixas())
                {
                    CadastrarPeloLogin(login, "11444777000161", caixas);

                    Assert.Contains(caixas.Mensagens, m => m.StartsWith("Empresa implantada com sucesso"));
                    Assert.Equal(new[] { "GERENTE" }, login.combo_usuarios.Items.Cast<string>());
                    Assert.Contains("11444777000161", Welralio.Properties.Settings.Default.cnpj_cpf_autorizado);
                    // The joins tie the company to its address and to its client row under company
                    // 1. The city comes from the CEP the helper typed in, and contratado starts
                    // false.
                    DataTable empresa = Consulta("SELECT d.record_id, e.cidade, c.contratado, c.data_implantacao FROM diversos d, diversos_enderecos e, empresa_clientes c WHERE d.cgc_cic = '11444777000161' AND e.empresa_id = d.record_id AND c.cliente_id = d.record_id AND c.empresa_id = 1");
                    Assert.Equal("PORTO BELO", empresa.Rows[0]["cidade"]);
                    Assert.False((bool)empresa.Rows[0]["contratado"]);
                    int id = (int)empresa.Rows[0]["record_id"];
                    Assert.Equal(2, Consulta("SELECT * FROM empresa_senhas WHERE empresa_id = " + id).Rows.Count);
                    // The chart of accounts must have the same row count as that of company
                    // 298595.
                    Assert.Equal(Consulta("SELECT * FROM plano WHERE empresa_id = 298595").Rows.Count, Consulta("SELECT * FROM plano WHERE empresa_id = " + id).Rows.Count);
                    Assert.Equal(6, Consulta("SELECT * FROM empresa_menu_welralio WHERE empresa_id = " + id).Rows.Count);
                    Assert.Contains(Directory.GetFiles("/tmp/welralio_emails").Select(File.ReadAllText), t => t.Contains("11444777000161") || t.Contains("Implanta"));
                }
            });
        }

        [Fact]
        public void Cadastro_recusa_campo_obrigatorio_vazio()
        {
            Ambiente.NoPrograma(login =>
            {
                using (var caixas = new Caixas())
                {
                    Ambiente.Preparar();
                    var cadastro = new Me_03_00();
                    cadastro.txtCgcCic.Text = "11222333000262";
                    Assert.False(cadastro.ValidarDados());
                    // Single also fails if more than one message appeared, so the empty name must
                    // be the only complaint.
                    Assert.Equal("O Nome ou a Razão Social não pode ficar em branco!", caixas.Mensagens.Single());
                }
            });
        }

        [Fact]
        public void Gerente_entra_e_ve_a_janela_principal_com_seus_menus()
        {
            Ambiente.NoPrograma(login =>
            {
                using (var caixas = new Caixas())
                {
                    CadastrarPeloLogin(login, "22333444000181", caixas);
                    Entrar(login, "GERENTE", "WELNOZO");

                    var principal = Ge_00_00.welralio;
                    Assert.Equal("EMPRESA 22333444000181", principal.Text);
                    Assert.Equal("Bem Vindo GERENTE!", ((Label)Caixas.Campo(principal, "lbl_bemvindo")).Text);
                    Assert.Contains(principal.dt_menus_itens.Rows.Cast<DataRow>(), r => r["programa"].ToString() == "Pa_14_00");
                    Assert.Equal("22333444000181", Welralio.Properties.Settings.Default.SettingCnpj);
                    // as DateTime? yields null for DBNull, so NotNull checks that the last access
                    // time was written.
                    Assert.NotNull(Consulta("SELECT ultimo_acesso FROM empresa_senhas e, diversos d WHERE d.cgc_cic = '22333444000181' AND e.empresa_id = d.record_id AND usuario = 'GERENTE'").Rows[0][0] as DateTime?);
                    // Exactly one login log row is expected for this sign-in.
                    Assert.Equal(1, Consulta("SELECT * FROM logs l, diversos d WHERE d.cgc_cic = '22333444000181' AND l.empresa_id = d.record_id AND l.usuario = 'GERENTE' AND l.campo_principal = 'LOGIN SISTEMA'").Rows.Count);
                }
            });
        }

        // Num segundo início o login já traz o CNPJ e o usuário salvos: basta digitar a senha
        [Fact]
        public void Segundo_inicio_entra_digitando_so_a_senha()
        {
            // The first run registers the company; with the user saved, the second run signs in by
            // typing only the password.
            Ambiente.NoPrograma(login => { using (var caixas = new Caixas()) CadastrarPeloLogin(login, "23456789000195", caixas); });
            Welralio.Properties.Settings.Default.SettingUsuario = "GERENTE";
            Ambiente.NoPrograma(login =>
            {
                ((TextBox)Caixas.Campo(login, "txt_senha")).Text = "WELNOZO";
                Caixas.Chamar(login, "btnLogin_Click");
            }, principal => Assert.Equal("EMPRESA 23456789000195", principal.Text), "23456789000195");
        }

        [Fact]
        public void Empresa_bloqueada_e_senha_errada_nao_entram()
        {
            Ambiente.NoPrograma(login =>
            {
                using (var caixas = new Caixas())
                {
                    CadastrarPeloLogin(login, "33444555000181", caixas);
                    // Blocking works through the client row under company 1. Mensagens is cleared
                    // so that only sign-in messages are checked.
                    new comandos_sql().RetornaUpdate("UPDATE empresa_clientes SET situacao_cliente = false WHERE empresa_id = 1 AND cliente_id = (SELECT record_id FROM diversos WHERE cgc_cic = '33444555000181')");
                    caixas.Mensagens.Clear();
                    Entrar(login, "GERENTE", "WELNOZO");
                    Assert.Contains(caixas.Mensagens, m => m.StartsWith("Empresa bloqueada"));
                    // The main form's title staying different shows that no sign-in took place.
                    Assert.NotEqual("EMPRESA 33444555000181", Ge_00_00.welralio.Text);

                    Entrar(login, "GERENTE", "ERRADA");
                    // A wrong password shows as an ErrorProvider error on the password box, not as
                    // a message box.
                    Assert.Equal("Senha Incorreta", ((ErrorProvider)Caixas.Campo(login, "errorProvider1")).GetError((Control)Caixas.Campo(login, "txt_senha")));
                }
            });
        }

        [Fact]
        public void Teste_de_15_dias_expira()
        {
            Ambiente.NoPrograma(login =>
            {
                using (var caixas = new Caixas())
                {
                    CadastrarPeloLogin(login, "44555666000181", caixas);
                    // Sixteen days back is one day past the 15-day trial.
                    new comandos_sql().RetornaUpdate("UPDATE empresa_clientes SET data_implantacao = now() - interval '16 days' WHERE empresa_id = 1 AND cliente_id = (SELECT record_id FROM diversos WHERE cgc_cic = '44555666000181')");
                    caixas.Mensagens.Clear();
                    // Reflection wraps an exception thrown inside the handler in
                    // TargetInvocationException; only the message shown matters here.
                    try { Entrar(login, "GERENTE", "WELNOZO"); } catch (System.Reflection.TargetInvocationException) { }
                    Assert.Contains(caixas.Mensagens, m => m.StartsWith("O período de testes expirou!"));
                    Assert.NotEqual("EMPRESA 44555666000181", Ge_00_00.welralio.Text);
                }
            });
        }

        [Fact]
        public void Senha_de_autorizacao_do_dia_entra_sem_as_verificacoes()
        {
            Ambiente.NoPrograma(login =>
            {
                using (var caixas = new Caixas())
                {
                    CadastrarPeloLogin(login, "55666777000181", caixas);
                    login.combo_usuarios.SelectedItem = "GERENTE";
                    var campo = (TextBox)Caixas.Campo(login, "txt_senha_autorizacao");
                    campo.Text = "123";
                    Caixas.Chamar(login, "btn_acessar_senha_autorizacao_Click");
                    // The code 123 is refused with an invalid-password message.
                    Assert.Equal("Senha Inválida !!!", caixas.Mensagens.Last());

                    // The expected code is '667', the day, 'k' and the month. Each ASCII byte is
                    // written in decimal, and the 17 joined digits are divided by 3 with integer
                    // division, which fits in a long.
                    string codigo = "667" + DateTime.Now.ToString("dd") + "k" + DateTime.Now.ToString("MM");
                    campo.Text = (long.Parse(string.Concat(Encoding.ASCII.GetBytes(codigo).Select(b => b.ToString()))) / 3).ToString();
                    Caixas.Chamar(login, "btn_acessar_senha_autorizacao_Click");
                    Assert.Equal("EMPRESA 55666777000181", Ge_00_00.welralio.Text);
                }
            });
        }

        [Fact]
        public void Item_do_menu_abre_o_programa_do_modulo_e_entra_no_historico()
        {
            Ambiente.NoPrograma(login =>
            {
                using (var caixas = new Caixas())
                {
                    CadastrarPeloLogin(login, "66777888000181", caixas);
                    Entrar(login, "GERENTE", "WELNOZO");
                    var principal = Ge_00_00.welralio;
                    // The working directory is set to the test output folder before the menu
                    // search opens a program.
                    Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                    var localiza = (TextBox)Caixas.Campo(principal, "txtLocaliza");
                    localiza.Text = "SENHAS E LIBERAÇÃO DE MENUS";
                    // Enter in the search box runs the private key handler through reflection,
                    // which opens the matching menu item.
                    principal.GetType().GetMethod("txtLocaliza_PreviewKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(principal, new object[] { localiza, new PreviewKeyDownEventArgs(Keys.Return) });

                    Assert.Contains(principal.MdiChildren, f => f.GetType().FullName == "padrao.Pa_14_00");
                    // The opened program becomes the first row of the history.
                    Assert.Equal("Pa_14_00", ((DataTable)Caixas.Campo(principal, "dt_historico")).Rows[0]["formulario"]);
                }
            });
        }
        [Fact]
        public void Lista_F1_dos_cnpjs_autorizados_escolhe_a_empresa()
        {
            Ambiente.NoPrograma(login =>
            {
                using (var caixas = new Caixas())
                {
                    CadastrarPeloLogin(login, "77888999000181", caixas);
                    // Clearing both fields shows that the CNPJ and the user come back from the F1
                    // list, not from the registration.
                    login.txt_CgcCic.Clear();
                    login.combo_usuarios.Items.Clear();
                    Caixas.Chamar(login, "txt_CgcCic_PreviewKeyDown", new PreviewKeyDownEventArgs(Keys.F1));
                    Assert.True(((Panel)Caixas.Campo(login, "pnCNPJs")).Visible);

                    var pesquisa = (TextBox)Caixas.Campo(login, "txtNomePesq");
                    pesquisa.Text = "EMPRESA 77888999000181";
                    var grade = (DataGridView)Caixas.Campo(login, "gridCarga");
                    // Clicking the current row picks the company; Trim allows for padding in the
                    // CNPJ box.
                    Caixas.Chamar(login, "gridCarga_CellClick", new DataGridViewCellEventArgs(0, grade.CurrentRow.Index));
                    Assert.Equal("77888999000181", login.txt_CgcCic.Text.Trim());
                    Assert.Contains("GERENTE", login.combo_usuarios.Items.Cast<string>());
                }
            });
        }

        [Fact]
        public void Instalacao_autorizada_com_a_senha_da_empresa()
        {
            Ambiente.NoPrograma(login =>
            {
                using (var caixas = new Caixas())
                {
                    CadastrarPeloLogin(login, "88999000000181", caixas);
                    // Clearing the list again turns the registered CNPJ into an unauthorized
                    // installation, which shows pnInstalacao.
                    Welralio.Properties.Settings.Default.cnpj_cpf_autorizado = "";
                    login.txt_CgcCic.Text = "88999000000181";
                    login.txt_CgcCic_Validating(login.txt_CgcCic, new CancelEventArgs());
                    Assert.True(((Panel)Caixas.Campo(login, "pnInstalacao")).Visible);

                    var senha = (TextBox)Caixas.Campo(login, "txtSenhaLiberacao");
                    senha.Text = "ERRADA";
                    Caixas.Chamar(login, "btnAutorizaAtualizacao_Click");
                    Assert.Equal("Senha inválida! Tente novamente!", caixas.Mensagens.Last());
                    // A wrong password must not add the CNPJ to the authorized list.
                    Assert.DoesNotContain("88999000000181", Welralio.Properties.Settings.Default.cnpj_cpf_autorizado);

                    senha.Text = "WELNOZO";
                    Caixas.Chamar(login, "btnAutorizaAtualizacao_Click");
                    Assert.Contains("88999000000181", Welralio.Properties.Settings.Default.cnpj_cpf_autorizado);
                    Assert.Contains("GERENTE", login.combo_usuarios.Items.Cast<string>());
                    Assert.Contains(Directory.GetFiles("/tmp/welralio_emails").Select(File.ReadAllText), t => t.Contains("instalacao@vendor.example") && t.Contains("88999000000181"));
                }
            });
        }

        [Fact]
        public void Quinta_senha_errada_grava_o_log_e_manda_o_alarme()
        {
            Ambiente.NoPrograma(login =>
            {
                using (var caixas = new Caixas())
                {
                    CadastrarPeloLogin(login, "99000111000181", caixas);
                    // Four wrong attempts stay below the limit, so no log is written yet.
                    for (int i = 0; i < 4; i++)
                        Entrar(login, "GERENTE", "ERRADA");
                    Assert.Empty(Consulta("SELECT * FROM logs WHERE campos_alterados LIKE '%CNPJ:99000111000181%'").Rows);

                    Entrar(login, "GERENTE", "ERRADA");
                    // The fifth wrong attempt triggers the warning, the log entry and the alarm
                    // e-mail.
                    Assert.StartsWith("A senha foi digitada 5x", caixas.Mensagens.Last());
                    Assert.Contains("Senha incorreta 5x", Consulta("SELECT campos_alterados FROM logs WHERE campos_alterados LIKE '%CNPJ:99000111000181%'").Rows[0][0].ToString());
                    Assert.Contains(Directory.GetFiles("/tmp/welralio_emails").Select(File.ReadAllText), t => t.Contains("Subject: Acesso ao sistema"));
                }
            });
        }

        // O painel de configuração do gerente: e-mail do log (parâmetro 77) e de cobrança, logotipo (parâmetro 48) e as janelas
        [Fact]
        public void Painel_de_configuracao_grava_emails_e_logotipo_e_abre_as_janelas()
        {
            // The logo file is created before the program starts, so the file dialog can return it
            // later.
            string logo = Path.Combine(Path.GetTempPath(), "logotipo_wt.png");
            new System.Drawing.Bitmap(40, 20).Save(logo);
            Ambiente.NoPrograma(login =>
            {
                using (var caixas = new Caixas())
                {
                    CadastrarPeloLogin(login, "12123123000181", caixas);
                    Entrar(login, "GERENTE", "WELNOZO");
                }
            }, principal =>
            {
                using (var caixas = new Caixas())
                {
                    // This subquery text is reused in each WHERE to find the registered company's
                    // id.
                    string empresa = "(SELECT record_id FROM diversos WHERE cgc_cic = '12123123000181')";

                    ((TextBox)Caixas.Campo(principal, "txtEmailLog")).Text = "log@empresa.com.br";
                    Caixas.Chamar(principal, "btnSalvaEmailLog_Click");
                    ((TextBox)Caixas.Campo(principal, "txtEmailCobranca")).Text = "cobranca@empresa.com.br";
                    Caixas.Chamar(principal, "btnSalvaEmailCobranca_Click");
                    // Exactly these two messages are expected, in this order.
                    Assert.Equal(new[] { "E-Mail do Log salvo com sucesso!", "E-Mail de cobrança salvo com sucesso!" }, caixas.Mensagens);
                    Assert.Equal("log@empresa.com.br", Consulta("SELECT campo_string FROM empresa_parametro WHERE item = 77 AND empresa_id = " + empresa).Rows[0][0]);
                    Assert.Equal(1, Consulta("SELECT * FROM diversos_contatos WHERE tipo = 7 AND descricao = 'cobranca@empresa.com.br' AND empresa_id = " + empresa).Rows.Count);

                    caixas.Formulario = Caixas.Abrir(logo);
                    Caixas.Chamar(principal, "btnLocLogotipo_Click");
                    Assert.NotNull(Consulta("SELECT campo_byte FROM empresa_parametro WHERE item = 48 AND empresa_id = " + empresa).Rows[0][0] as byte[]);
                    Caixas.Chamar(principal, "btnExcluiLogotipo_Click");
                    // Removing the logo keeps the parameter row but sets campo_byte to null.
                    Assert.Equal(DBNull.Value, Consulta("SELECT campo_byte FROM empresa_parametro WHERE item = 48 AND empresa_id = " + empresa).Rows[0][0]);

                    Form outras = null;
                    // From here on, every form that opens is captured and closed at once.
                    caixas.Formulario = f => { outras = f; f.Close(); };
                    Caixas.Chamar(principal, "btnOutrasConfig_Click_1");
                    Assert.Equal("Ge_01_20", outras.GetType().Name);
                    Caixas.Chamar(principal, "btnAlterarSenha_Click");
                    Caixas.Chamar(principal, "btn_atalhos_Click");
                    // The last clicks are expected to leave Pa_14_00 visible and a Ge_01_10 MDI
                    // child open.
                    Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.GetType().FullName == "padrao.Pa_14_00" && f.Visible);
                    Assert.Contains(principal.MdiChildren, f => f.GetType().Name == "Ge_01_10");
                }
            });
        }
    }
}
