/*
 * Event handlers and helpers for the main MDI window: startup checks, the collapsible side panel
 * with its menu pop-up, search and usage history, the settings panel, and the update reminder.
 * Program menus come from dt_menus_welralio and dt_menus_itens. A choice from the pop-up list, the
 * search box or the history grid ends up setting Tipo and calling verifica_dlls with the program
 * name. The side panel's collapsed width of 19 is shared state: several handlers test against it,
 * and the SizeChanged handler switches the button labels from it. timer1 polls the stored version
 * and starts timer2, which makes the update button blink.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Configuration;
using System.Diagnostics;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using Welralio.classes;
using Welralio.Properties;
using System.Data.SqlClient;
using Meus_Controles;
using Microsoft.Win32;
using Npgsql;
using padrao;

namespace Welralio
{
    public partial class Ge_00_00 : Form
    {
        #region Métodos-----------------

        /// <summary>
        /// Adds the opened program to the usage history only once per form and Tipo pair, so
        /// opening the same program again leaves the grid unchanged. At least one dt_menus_itens
        /// row must match form and Tipo, because its descricao is read from dr[0] without a check.
        /// </summary>
        public void CriaHistorico(String form, String desc)
        {
            // FUNÇÃO cria ou atualiza no grid de uso (histórico de uso)
            DataRow[] drDesc = dt_historico.Select("formulario = '" + form + "' and tipo = " + Tipo.ToString());

            if (drDesc.Length == 0)
            {
                DataRow[] dr = dt_menus_itens.Select("programa = '" + form + "' and tipo = " + Tipo.ToString());

                DataRow drHist = dt_historico.NewRow();

                drHist["historico"] = dr[0]["descricao"];
                drHist["formulario"] = form;
                // Item numbers grow with the row count, so with 3 rows the new entry gets 4.
                // Sorting item DESC below puts it at the top, and Position 0 selects it.
                drHist["item"] = dt_historico.Rows.Count + 1;
                drHist["tipo"] = Tipo;

                dt_historico.Rows.Add(drHist);

                gridHist.Tamanho();
                historico_bindingSource.Sort = "item DESC";
                historico_bindingSource.Position = 0;
            }


        }

   
        /// <summary>
        /// Returns false when an MDI child with this Name is already open. That child is restored
        /// if minimized, focused, and dll_existente is set to true. Returns true when no child
        /// matches. The search stops at the first match.
        /// </summary>
        public bool verifica_form(String lcNomeForm)
        {
            // Verifica se o form j!a est!a executando
            bool lcDll_existente = true;
            for (int i = 0; i < this.MdiChildren.GetLength(0); i++)
            {
                if (MdiChildren[i].Name.ToString() == lcNomeForm)
                {
                    if (MdiChildren[i].WindowState == FormWindowState.Minimized)
                    {
                        MdiChildren[i].WindowState = FormWindowState.Normal;
                    }
                    MdiChildren[i].Focus();
                    lcDll_existente = false;
                    dll_existente = true;
                    break;
                }
            }
            if (lcDll_existente==false)
                return false;
            else
                return true;
        }
        /// <summary>
        /// A null or empty path clears the background. Any other path is loaded as a Bitmap and
        /// stretched over the whole form.
        /// </summary>
        public void altera_imagem_fundo(String caminho_foto_empresa)
        {
            if (!String.IsNullOrEmpty(caminho_foto_empresa))
            {
                Bitmap img = new Bitmap(caminho_foto_empresa);
                this.BackgroundImage = img;
                this.BackgroundImageLayout = ImageLayout.Stretch;
            }
            else
                this.BackgroundImage = null;
        }
        /// <summary>
        /// Fills the pop-up list with the programs of one menu, sets its title from
        /// dt_menus_welralio and sizes panel_menu to fit. The menu record must exist, since row 0
        /// is read without a check.
        /// </summary>
        private void monta_itens_menus(short id_welralio, int location_)
        {
            int tagIcone = 0;
            DataRow[] dr_menus_itens = dt_menus_itens.Select("welralio_id =" + id_welralio.ToString());

            DataRow[] dr_menus_welralio = dt_menus_welralio.Select("record_id=" + id_welralio.ToString());
            lbl_menu.Text = dr_menus_welralio[0]["descricao"].ToString();

            listView1.Items.Clear();


            // Maps the menu id to the state-image index shared by all its items: for example, id 2
            // gives 4 and id 56 gives 2. Ids not listed, such as 6, keep 0.
            if (id_welralio == 1)
                tagIcone = 1;
            if (id_welralio == 2)
                tagIcone = 4;
            if (id_welralio == 3)
                tagIcone = 5;
            if (id_welralio == 4)
                tagIcone = 6;
            if (id_welralio == 5)
                tagIcone = 3;
            if (id_welralio == 7)
                tagIcone = 0;
            if (id_welralio == 56)
                tagIcone = 2;
            for (int i = 0; i < dr_menus_itens.Length; i++)
            {
                ListViewItem item = new ListViewItem();
                // Tag carries the item's tipo as text and Name the program.
                // listView1_SelectedIndexChanged reads both back to find the dt_menus_itens row.
                item.Tag = dr_menus_itens[i]["tipo"].ToString();
                item.Text = dr_menus_itens[i]["descricao"].ToString();
                item.ImageIndex = 0;
                item.Name = dr_menus_itens[i]["programa"].ToString();
                listView1.Items.Add(item);
            }

            for (int i = 0; i < listView1.Items.Count; i++)
            {
                listView1.Items[i].StateImageIndex = tagIcone; //Define o ícone de acordo com o welralio escolhido
            }

            // Allows 25 pixels per item plus 40. With a working area of 1040 and the panel at Y
            // 200, the limit is 800, so 30 items (790) fit. 31 items (815) do not fit, and the
            // height is capped at 800 - 100 = 700.
            int vertical = dr_menus_itens.Length * 25 + 40;
            if (vertical < Screen.PrimaryScreen.WorkingArea.Height - 40 - panel_menu.Location.Y)
            {
                panel_menu.Size = new Size(panel_menu.Width, vertical);
            }
            else
            {
                panel_menu.Size = new Size(panel_menu.Width, Screen.PrimaryScreen.WorkingArea.Height - 40 - panel_menu.Location.Y - 100);
            }
        }

        private void Logoff()
        {
        }

        public void fechapainel()
        {
            // 19 is the collapsed width that the other handlers test against.
            panel_lateral.Size = new Size(19, panel_lateral.Size.Height);
        }

        /// <summary>
        /// Reads the latest version string from empresa_parametro and compares it, trimmed, with
        /// the text of btn_versao. The read value is kept in ultima_versao_sistema. Any exception,
        /// such as a failed query or no rows, also returns false, so it counts as out of date.
        /// </summary>
        public bool Verifica_versao()
        {
            bool retorno = true;
            try
            {

                Welralio.classes.comandos_sql comm = new Welralio.classes.comandos_sql();
                DataTable tb_ult_versao = comm.Retorna_versao("SELECT campo_string FROM empresa_parametro WHERE item = 5 AND empresa_id = 1").Tables[0];

                ultima_versao_sistema = tb_ult_versao.Rows[0]["campo_string"].ToString().Trim();
                if (ultima_versao_sistema.Trim() != btn_versao.Text.Trim())
                {
                    retorno = false;
                }
            }
            catch
            {
                retorno = false;
            }
            return retorno;
        }

        private void CarregaEmailCobranca()
        {
            Welralio.classes.comandos_sql comm = new Welralio.classes.comandos_sql();
            // A new table is built on each call, so the reference in dt_EmailCobranca is replaced
            // and not merged into old rows. btnSalvaEmailCobranca_Click relies on this reload to
            // learn the record_id after an insert.
            dt_EmailCobranca = new DataTable();
            dt_EmailCobranca.Merge(comm.RetornaDataSet("SELECT record_id, descricao FROM diversos_contatos WHERE empresa_id = " + Empresa.ToString() + " AND tipo = 7").Tables[0], true, MissingSchemaAction.Add);
        }

        private void CarregaParametros_usuario()
        {
            Welralio.classes.comandos_sql comm = new Welralio.classes.comandos_sql();
            // Rows are cleared before the merge, so reopening the settings panel doesn't pile up
            // duplicates. MissingSchemaAction.Add creates any columns the table lacks.
            dt_parametro_usuario.Rows.Clear();
            dt_parametro_usuario.Merge(comm.RetornaDataSet("SELECT campo_string, campo_byte, item FROM empresa_parametro WHERE empresa_id = " + Empresa.ToString() + " AND item in(4,48)").Tables[0], true, MissingSchemaAction.Add);
        }

        #endregion
        private void Ge_00_00_Shown(object sender, EventArgs e)
        {
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);

            #region  Verifica se o welralio j!a est!a executando ---------------------------
            // When another process with this name is found, the user chooses. Yes kills the other
            // instances and also any process with the second listed name, while skipping the
            // current one; failures to kill are ignored. No exits this instance.
            if (Process.GetProcessesByName("welralio").Length > 1)
            {
                if (MessageBox.Show("Programa já está em execução! Deseja encerrar o aplicativo em execução e começar de novo?", "Atenção...", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Process pAtual = Process.GetCurrentProcess();
                    foreach (Process pTeste in Process.GetProcesses())
                    {
                        if (pTeste.ProcessName == "Welralio" && pTeste.Id != pAtual.Id || pTeste.ProcessName == "WelnozoNet")
                        {
                            try
                            {
                                pTeste.Kill();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                else
                {
                    Application.Exit();
                    return;
                }
            }
            #endregion

            #region Verifica se a string de conex!ao do BD foi digitada, caso não, exibe o form de digita!ao -------------------------
            conf = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            con = (ConnectionStringsSection)conf.GetSection("connectionStrings");

            // Takes the second configured connection string. A string that contains any of the
            // four listed hosts counts as remote (banco_local false). Anything else, including an
            // empty string, counts as local, and the flag is saved to user settings before going
            // on.
            string conexao_local = con.ConnectionStrings[1].ConnectionString;

            if (conexao_local.Contains("dyn1.vendor.example") || conexao_local.Contains("db.vendor.example") || conexao_local.Contains("wslinux.vendor.example") || conexao_local.Contains("dyn2.vendor.example"))
            {
                Welralio.Properties.Settings.Default["banco_local"] = false;
                banco_local = false;
            }
            else
            {
                Welralio.Properties.Settings.Default["banco_local"] = true;
                banco_local = true;
            }
            Welralio.Properties.Settings.Default.Save();

            verifica_startup_config();

            ConnectionStringFinal = conexao_local;

            // With no connection string, Ge_10_00 is shown modally. Otherwise this form is stored
            // in welralio, hidden, and Ge_00_01 is shown modally, so startup waits on that dialog.
            if (String.IsNullOrEmpty(conexao_local)) // Caso esteja em branco -> abre tela de configura!!ao, caso contr!ario -> abre tela de login
            {
                Ge_10_00 tela_config_db = new Ge_10_00();
                tela_config_db.ShowDialog();
            }
            else
            {
                welralio = this; //Passa o form de entrada para a vari!avel do welralio
                Ge_00_01 login_ = new Ge_00_01();
                this.Visible = false;
                login_.ShowDialog();
            }
            #endregion
        }
        private void btn_menu_cadastros_Click(object sender, EventArgs e)
        {
            // Shared by the menu buttons: the sender must be a BotaoGrad2 whose Tag holds a
            // numeric menu id, or Int16.Parse throws. The pop-up is placed just right of the side
            // panel, level with the clicked button.
            panel_menu.Location = new Point(panel_lateral.Location.X + (panel_lateral.Size.Width), panel_lateral.Location.Y + panel_botao_menus.Location.Y + ((Meus_Controles.BotaoGrad2)sender).Location.Y);
            monta_itens_menus(Int16.Parse(((Meus_Controles.BotaoGrad2)sender).Tag.ToString()), ((Meus_Controles.BotaoGrad2)sender).Location.Y);
            panel_menu.Visible = true;
            listView1.Focus();
            listView1.Select();

        }

        private void btn_fecha_menu_Click(object sender, EventArgs e)
        {
            panel_menu.Visible = false;
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int tipo_ = 0;
            // The item is read through FocusedItem, not the selection. A null Tag makes tipo_ 0,
            // and the lookup then only finds rows with tipo 0.
            if (listView1.SelectedIndices.Count > 0)
            {
                if (listView1.Items[listView1.FocusedItem.Index].Tag != null)
                {
                    tipo_ = Convert.ToInt32(listView1.Items[listView1.FocusedItem.Index].Tag);
                }

                DataRow[] dr_menus_itens = dt_menus_itens.Select("programa='" + listView1.Items[listView1.FocusedItem.Index].Name.ToString() + "' AND tipo = " + tipo_.ToString());
                if (dr_menus_itens.Length != 0)
                {
                    // On a match, the side panel collapses before the program is opened. With no
                    // match, Tipo is reset to 0.
                    Tipo = (int)dr_menus_itens[0]["tipo"];
                    panel_lateral.Size = new Size(19, panel_lateral.Size.Height);
                    verifica_dlls(listView1.Items[listView1.FocusedItem.Index].Name.ToString(), Tipo);
                }
                else Tipo = 0;
            }
        }

        private void btn_suporte_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.vendor.example/");
        }

        private void btn_informes_Click(object sender, EventArgs e)
        {
            // Toggles the settings panel: a second click closes it through lbl_fecha_config_Click.
            if (panel_config.Visible == false)
            {
                DataRow[] drMenu = dt_menus_itens.Select("programa = 'Pa_14_00'");
                // Only TipoUsuario 2 gets the editing controls. The menu-release button also needs
                // Pa_14_00 among the user's menu items.
                btnLiberaMenu.Enabled = (drMenu.Length != 0 && TipoUsuario == 2) ? true : false;
                btnSalvaEmailCobranca.Enabled = TipoUsuario == 2;
                txtEmailCobranca.Enabled = TipoUsuario == 2;
                pic_txt_email_cobranca.Enabled = TipoUsuario == 2;

                // Both loaders query at the same time, each filling its own table. Parallel.Invoke
                // returns only after both finish, so dt_EmailCobranca is complete before it is
                // read on the next line.
                Parallel.Invoke(() => CarregaParametros_usuario(), () => CarregaEmailCobranca());
                txtEmailCobranca.Text = dt_EmailCobranca.Rows.Count > 0 ? dt_EmailCobranca.Rows[0]["descricao"].ToString() : "";
                panel_config.Visible = true;
                panel_config.Location = new Point(this.Width - panel_config.Width - 50, panel_topo.Location.Y + panel_topo.Size.Height + 7);
                fechapainel();
                btnInformes.Visible = true;
                btnInformes.BringToFront();
                btnInformes.BringToFront();
                // The side panel is hidden while settings are open; lbl_fecha_config_Click makes
                // it visible again.
                panel_lateral.Visible = false;
                btnInformes.Refresh();
                panel_localiza.Visible = false;

            }
            else
                lbl_fecha_config_Click(sender, e);

        }

        private void btn_boleto_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process processo_browser = new System.Diagnostics.Process();
            processo_browser.StartInfo = new System.Diagnostics.ProcessStartInfo("http://www.vendor.example/central_cliente_login.aspx");
            processo_browser.Start();
        }

        private void btn_calculadora_Click(object sender, EventArgs e)
        {
            Process.Start("calc.exe");
        }

        private void btn_atalhos_Click(object sender, EventArgs e)
        {
            Ge_01_10 self = new Ge_01_10();
            self.MdiParent = this;
            self.Show();
        }

        private void listView1_Leave(object sender, EventArgs e)
        {
            panel_menu.Visible = false;
        }

        private void Ge_00_00_Paint(object sender, PaintEventArgs e)
        {

        }

        private void Ge_00_00_MouseEnter(object sender, EventArgs e)
        {

        }

        private void panel1_SizeChanged(object sender, EventArgs e)
        {
            // A width above 19 means expanded: buttons show labels aligned to the right and the
            // border gets a radius of 25. At 19 or less, buttons show centered icons only, the
            // radius drops to 5 and the menu pop-up is hidden.
            if (panel_lateral.Size.Width > 19)
            {
                if (panel_menu.Visible)
                    panel_menu.Location = new Point(panel_lateral.Location.X + (panel_lateral.Size.Width), panel_lateral.Location.Y + panel_botao_menus.Location.Y);
                btn_menu_cadastros.Text     = "CADASTROS";
                btn_menu_cadastros.ImageAlign = ContentAlignment.MiddleRight;

                btn_menu_diversos.Text      = "DIVERSOS";
                btn_menu_diversos.ImageAlign = ContentAlignment.MiddleRight;

                btn_menu_movimentos.Text    = "MOVIMENTOS";
                btn_menu_movimentos.ImageAlign = ContentAlignment.MiddleRight;

                btn_menu_notas.Text         = "NOTAS FISCAIS";
                btn_menu_notas.ImageAlign   = ContentAlignment.MiddleRight;

                btn_menu_welnozo.Text        = "MENUS DA WELNOZO";
                btn_menu_welnozo.ImageAlign  = ContentAlignment.MiddleRight;

                btn_menu_relatorios.Text    = "RELATORIOS";
                btn_menu_relatorios.ImageAlign = ContentAlignment.MiddleRight;

                btn_menu_pesquisa.Text      = "PESQUISA";
                btn_menu_pesquisa.ImageAlign = ContentAlignment.MiddleRight;

                link_site.Visible           = true;
                btnInformes.Visible         = true;

                panel_lateral.arredondamento_borda = 25;

                link_site.Visible           = true;
                pic_fone.Visible            = true;
            }
            else
            {
                if (panel_menu.Visible)
                    panel_menu.Location = new Point(panel_lateral.Location.X + (panel_lateral.Size.Width), panel_lateral.Location.Y + panel_botao_menus.Location.Y);
                
                link_site.Visible       = false;
                
                btn_menu_cadastros.Text = "";
                btn_menu_cadastros.ImageAlign = ContentAlignment.MiddleCenter;

                btn_menu_diversos.Text  = "";
                btn_menu_diversos.ImageAlign = ContentAlignment.MiddleCenter;

                btn_menu_movimentos.Text = "";
                btn_menu_movimentos.ImageAlign = ContentAlignment.MiddleCenter;

                btn_menu_notas.Text     = "";
                btn_menu_notas.ImageAlign = ContentAlignment.MiddleCenter;

                btn_menu_welnozo.Text    = "";
                btn_menu_welnozo.ImageAlign = ContentAlignment.MiddleCenter;

                btn_menu_relatorios.Text = "";
                btn_menu_relatorios.ImageAlign = ContentAlignment.MiddleCenter;

                btn_menu_pesquisa.Text  = "";
                btn_menu_pesquisa.ImageAlign = ContentAlignment.MiddleCenter;

                panel_lateral.arredondamento_borda = 5;

                link_site.Visible       = false;

                panel_menu.Visible      = false;
                pic_fone.Visible        = false;

            }

            panel_lateral.Refresh();
            panel_menu.Refresh();
            panel1.Refresh();
            btnInformes.Refresh();

        }

        private void panel1_Click(object sender, EventArgs e)
        {
            // Toggles the side panel between collapsed (19) and expanded (143).
            if (panel_lateral.Size.Width > 19)
            {
                panel_lateral.Size = new Size(19, panel_lateral.Size.Height);
            }
            else
            {
                panel_lateral.Size = new Size(143, panel_lateral.Size.Height);
            }
        }

        private void btn_logoff_Click(object sender, EventArgs e)
        {
        }

        private void lbl_fecha_painel_Click(object sender, EventArgs e)
        {
            panel_lateral.Size = new Size(19, panel_lateral.Size.Height);
        }

        private void panel_lateral_MouseEnter(object sender, EventArgs e)
        {
            // Expands to 155 only when the width is at most 18.
            if (panel_lateral.Size.Width <= 18)
            {
                panel_lateral.Size = new Size(155, panel_lateral.Size.Height);
            }
        }

        private void Ge_00_00_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing asks about an open cupom only when financeiro.dll is found relative to the
            // current directory and the sales form has a cupom order. A StatusCupom of "1"
            // triggers the question: Yes cancels the cupom, and No cancels the close.
            try
            {
                // Verifica se h!a algum cupom aberto, e informa o usero de cancelá-lo
                if (File.Exists("financeiro.dll"))
                {
                    if (padrao.Ge_14_00.Vendas.PedidoComCupom==true)
                    {
                        var cupom = new financeiro.DarumaCupom();
                        cupom.VerificaEstadoImpressora();
                        if (cupom.StatusCupom == "1")
                        {
                            if (MessageBox.Show("Cupom aberto em vendas deseja cancelá-lo e fechar o programa assim mesmo ?", "Atenção...", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                cupom.cancelaCupom();
                            }
                            else
                                e.Cancel = true;
                        }
                    }
                }
            }
            catch
            {
                // Any exception during the check sets Fechar and lets the form close.
                Fechar = true;
            }

        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// The first read stores the untouched ExStyle, so turning buffering off can restore it
        /// exactly. WinForms reads CreateParams when the window handle is created, so changing
        /// enableFormLevelDoubleBuffering takes effect only when the handle is created again.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {

                // Implementando um eventual ExStyle que possa ter sido definido na l!ogica do programa
                // Retorna como padr!ao, se n!ao definido.
                if (originalExStyle == -1)
                    originalExStyle = base.CreateParams.ExStyle;

                CreateParams handleParam = base.CreateParams;
                if (enableFormLevelDoubleBuffering)

                    handleParam.ExStyle |= 0x02000000;  // Turn on WS_EX_COMPOSITED
                else
                    handleParam.ExStyle = originalExStyle;

                return handleParam;


            }
        }

        private void Ge_00_00_MouseMove(object sender, MouseEventArgs e)
        {
            // Control.MousePosition is in screen coordinates, so this expands the panel only when
            // the pointer is at the screen's left edge or beyond.
            if (Control.MousePosition.X <= 0)
            {
                panel_lateral.Size = new Size(155, panel_lateral.Size.Height);
            }
        }

        private void panel_lateral_MouseHover(object sender, EventArgs e)
        {
            if (Control.MousePosition.X <= 0)
            {
                panel_lateral.Size = new Size(155, panel_lateral.Size.Height);
            }
        }

        private void btn_logoff_Click_1(object sender, EventArgs e)
        {
            // Restarts the whole process, so Ge_00_00_Shown runs again and shows the login.
            Application.Restart();
        }

        private void btnCentralCliente_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.vendor.example/central_cliente/");
        }
        private void btnSalvaEmailLog_Click(object sender, EventArgs e)
        {
            try
            {
                // Only TipoUsuario 2 may save. A blank address is also accepted, which stores an
                // empty string.
                if (welralio.TipoUsuario == 2)
                {
                    if (padrao.utilitarios.ValidaEmail(txtEmailLog.Text) || String.IsNullOrEmpty(txtEmailLog.Text.Trim()))
                    {
                        Welralio.classes.comandos_sql comm = new Welralio.classes.comandos_sql();
                        DataTable dt = comm.RetornaDataSet("SELECT * FROM empresa_parametro WHERE empresa_id = " + Empresa.ToString() + " AND item = 77").Tables[0];
                        long ret = 0;
                        // Parameter 77 is inserted when missing and updated otherwise. Single
                        // quotes are doubled so that an apostrophe in the address doesn't end the
                        // SQL literal.
                        if (dt.Rows.Count == 0)
                        {
                            ret = comm.RetornaUpdate("INSERT INTO empresa_parametro " +
                                " (empresa_id, item, campo_string) " +
                                " VALUES ( " +
                                Empresa.ToString() + ",77,'" + (txtEmailLog.Text.Trim().Replace("'", "''")) + "')");

                        }
                        else
                        {
                            // The update also sets status: a bool joined into a string becomes
                            // True or False, so a blank address stores False.
                            Boolean email = !String.IsNullOrEmpty(txtEmailLog.Text.Trim());
                            ret = comm.RetornaUpdate("UPDATE empresa_parametro " +
                                " SET status = " + email + ", campo_string = '" + txtEmailLog.Text.Replace("'", "''") + "' " +
                                "WHERE empresa_id = " + Empresa.ToString() + " AND item = 77");
                        }

                        if(ret > 0)
                            MessageBox.Show("E-Mail do Log salvo com sucesso!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show("E-mail incorreto!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show("Somente o gerente pode alterar o email!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                }
            }catch(Exception exp)
            {
                MessageBox.Show(exp.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
        }


        private void pictureBox30_Click(object sender, EventArgs e)
        {

        }

        private void pic_aberto_Click(object sender, EventArgs e)
        {
            // Each click flips the tooltip: if it is showing, it is hidden and made inactive.
            // Otherwise the informe text is shown under btnInformes at offset (15, 40) for 60
            // seconds.
            if (visualiza_informe == true)
            {
                if (toolTip2.Active)
                {
                    toolTip2.Hide(btnInformes);
                    toolTip2.Active = false;
                }
                else
                {
                    toolTip2.Active = true;
                    toolTip2.Show(informe, btnInformes, 15, 40, 60000);
                }
            }
            else
                MessageBox.Show("Empresa não liberada para visualisar os Informes da Welnozo !!!");
        }

        private void btnWelnozoWeb_Click(object sender, EventArgs e)
        {
            Welralio.classes.comandos_sql r = new Welralio.classes.comandos_sql();
            // The query returns the md5 hash of the stored password for the saved user. At least
            // one row must exist, because Rows[0] is read below. The hash is placed in the link
            // path together with the CNPJ and the user.
            DataTable dt = r.RetornaDataSet("SELECT md5(senha) as senha FROM empresa_senhas WHERE usuario = '" + (Settings.Default.SettingUsuario + "").Replace("'", "''") + "' AND empresa_id = " + Empresa.ToString()).Tables[0];

            Process.Start("http://www.vendor.example/web/public/login/entrar2/" + Settings.Default["SettingCnpj"] + "/" + Settings.Default["SettingUsuario"] + "/" + dt.Rows[0]["senha"].ToString() + "/inicial");
        }

        private void botaoGrad21_Click(object sender, EventArgs e)
        {
            Process.Start("https://api.whatsapp.com/send?1=pt_BR&phone=5511900000000");

        }

        private void lbl_fecha_pesquisa_Click(object sender, EventArgs e)
        {
            panel_localiza.Visible = false;
        }

        private void btn_pesquisa_Click(object sender, EventArgs e)
        {
            gridHist.Tamanho();
            // The search panel is dropped just below the top bar and toggled. Opening it also
            // closes the settings panel, and the text box is cleared and focused either way.
            panel_localiza.Location = new Point(panel_pesquisa.Location.X, panel_topo.Location.Y + panel_topo.Size.Height);
            panel_localiza.Visible = !panel_localiza.Visible;
            panel_localiza.BringToFront();

            if (panel_localiza.Visible)
                lbl_fecha_config_Click(sender, e);


            txtLocaliza.Text = "";
            txtLocaliza.Focus();
        }

        private void txtLocaliza_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Tab or Return runs the search, and Escape closes the panel.
            if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            {
                String localiza = "";
                // A text of the form "name=>menu" searches within one menu. For
                // "Clientes=>CADASTROS", splitting on '=' gives "Clientes" and ">CADASTROS". The
                // '>' is removed, and the menu's record_id limits the search to that menu. If the
                // menu isn't found, the whole untrimmed text is searched as a description.
                if (txtLocaliza.Text.Trim().Contains("=>"))
                {
                    String[] txtLoc = txtLocaliza.Text.Trim().Split('=');
                    DataRow[] dr = dt_menus_welralio.Select("descricao = '" + txtLoc[1].Replace(">", "") + "'");
                    if (dr.Length != 0)
                        localiza = "descricao= '" + txtLoc[0] + "' AND welralio_id = " + dr[0]["record_id"].ToString();
                    else
                        localiza = "descricao= '" + txtLocaliza.Text + "'";
                }
                else
                    localiza = "descricao= '" + txtLocaliza.Text + "'";

                // Only the first matching program is opened. The panel closes only on a match, so
                // a text that matches nothing stays in place for editing.
                DataRow[] dr_menus_itens = dt_menus_itens.Select(localiza);
                if (dr_menus_itens.Length != 0)
                {
                    Tipo = (Int32)dr_menus_itens[0]["tipo"];
                    verifica_dlls(dr_menus_itens[0]["programa"].ToString().Trim(), Tipo);
                    panel_localiza.Visible = false;
                }
            }
            else if (e.KeyCode == Keys.Escape)
            {
                lbl_fecha_pesquisa_Click(new Object(), new EventArgs());
            }
        }

        private void gridHist_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0)
                {
                    // History rows store the menu item's descricao, so copying it into the search
                    // box and simulating Return finds the program again. Any error, such as an
                    // empty cell, is swallowed.
                    txtLocaliza.Text = gridHist.CurrentRow.Cells["colHistorico"].Value.ToString();
                    txtLocaliza_PreviewKeyDown(txtLocaliza, new PreviewKeyDownEventArgs(Keys.Return));
                }
            }catch { }
        }

        private void gridHist_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Return on the grid goes through the same path as a click on the current row.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
                gridHist_CellClick(gridHist, new DataGridViewCellEventArgs(0,gridHist.CurrentRow.Index));
        }

        private void btnOutrasConfig_Click(object sender, EventArgs e)
        {

        }

        private void lbl_fecha_config_Click(object sender, EventArgs e)
        {
            // Undoes btn_informes_Click: collapses the side panel, hides settings and shows the
            // side panel again.
            fechapainel();
            panel_config.Visible = false;
            panel_lateral.Visible = true;
        }

        private void btn_usuario_Click(object sender, EventArgs e)
        {
        }

        private void btnAlterarSenha_Click(object sender, EventArgs e)
        {
            // Reuses the Pa_14_00 form as a password-only dialog: a smaller size and hidden grids,
            // check boxes and labels. Only direct children are hidden, since Controls lists just
            // the top level.
            padrao.Pa_14_00 frm = new padrao.Pa_14_00();
            frm.Size = new Size(933, 298);
            foreach (Control f in frm.Controls)
            {
                if (f is DataGridView || f is CheckBox)
                {
                    f.Visible = false;
                }
            }
            frm.label2.Visible = false;
            frm.label3.Visible = false;
            frm.label4.Visible = false;
            frm.Show();

            // Set after Show, so these values come after the form's Load handling. The user box is
            // locked to the logged-in user.
            frm.cbUsuario.Text = Settings.Default["SettingUsuario"].ToString();
            frm.cbUsuario.Enabled = false;
            frm.label_Controles.Text = "ALTERAR SENHA DO USUÁRIO " + Settings.Default["SettingUsuario"].ToString();
        }

        private void btnOutrasConfig_Click_1(object sender, EventArgs e)
        {
            Form frm = new Ge_01_20();
            ((Ge_01_20)frm).lblUsuario.Text = Settings.Default.SettingUsuario.ToString().Trim();
            frm.ShowDialog();
        }

        private void btnLiberaMenu_Click(object sender, EventArgs e)
        {
            padrao.Pa_14_00 frm = new padrao.Pa_14_00();
            frm.ShowDialog();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // While the system counts as up to date, the version is checked each time the counter
            // reaches 5. The counter is then reset to 0, and the increment below makes it 1, so
            // later checks come every 5 ticks.
            if(atualizado)
            {
                if(temp_verifica_atualizacao == 5)
                {
                    atualizado = Verifica_versao();
                    if (!atualizado)
                    {
                        toolTip1.ToolTipTitle = "Nova Atualização disponível!";
                        toolTip1.Active = true;
                        toolTip1.Show("Recomendamos manter seu sistema atualizado!\nClique no botão para atualizar!", btn_versao,0); //-> Caso queira exibir quando passe o mouse por cima sem ser por cima do bot!ao, comentar essa linha
                        toolTip1.Show("Recomendamos manter seu sistema atualizado!\nClique no botão para atualizar!", btn_versao, 60000);
                    }
                    temp_verifica_atualizacao = 0;
                }
            }
            // Once out of date, atualizado stays false, checks stop and timer2 is started on each
            // tick; Start on a running timer has no further effect.
            if(!atualizado)
            {
                timer2.Start();
            }
            temp_verifica_atualizacao++;
        }

        private void btnAtualizar_Click(object sender, EventArgs e)
        {
            // The version is read again on click, so a stale reminder is answered with "already
            // updated".
            if (Verifica_versao())
            {
                toolTip1.ToolTipTitle = "Sistema já atualizado!";
                toolTip1.Active = true;
                toolTip1.Show("Sistema já está autualizado na última versão disponível!", btn_versao, 0);
                toolTip1.Show("Sistema já está autualizado na última versão disponível!", btn_versao, 60000);
            }
            else
            {
                if (System.Windows.Forms.DialogResult.Yes == MessageBox.Show("Para atualizar o sistema será realizado o Logoff!\nFinalize todas as operações antes de prosseguir!" + "\n\n" + "Deseja continuar?", "ATENÇÃO!", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    Ge_00_01 frm = new Ge_00_01();
                    // Removes datas.txt from the Atualizacao folder under the application
                    // directory before the Ge_00_01 update routine runs.
                    File.Delete(AppDomain.CurrentDomain.BaseDirectory.ToString() + "/Atualizacao/datas.txt");
                    frm.tipo_atualizacao = 0;
                    frm.verifica_dll();
                }
            }
        }

        private void btn_resumo_Click(object sender, EventArgs e)
        {
            // Resumo da empresa logada (somente gerente)
            MessageBox.Show("Empresa: " + nome_empresa + "\nCNPJ: " + Settings.Default.SettingCnpj + "\nUsuário: " + Settings.Default.SettingUsuario +
                "\nMenus liberados: " + dt_menus_welralio.Rows.Count + "\nProgramas liberados: " + dt_menus_itens.Rows.Count + "\n" + btn_versao.Text, "Resumo da Empresa", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnLocLogotipo_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "Imagens|*.jpg;*.jpeg;*.png;*.bmp;*.gif";
            // A cancelled dialog leaves the logo unchanged. The chosen image is shown first and
            // then stored as bytes.
            if (openFileDialog1.ShowDialog() != DialogResult.OK) return;
            picLogotipo.Image = Image.FromFile(openFileDialog1.FileName);
            SalvaLogotipo(ImagemParaArrayByte(picLogotipo.Image));
        }

        private void btnExcluiLogotipo_Click(object sender, EventArgs e)
        {
            // Only a Yes answer clears the image and stores null.
            if (MessageBox.Show("Deseja excluir o logotipo?", "Atenção...", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            picLogotipo.Image = null;
            SalvaLogotipo(null);
        }

        // Grava o logotipo da empresa no parâmetro 48
        private void SalvaLogotipo(byte[] logo)
        {
            // A null logo becomes DBNull, so the column is cleared, not removed. The bytes go
            // through the @logo parameter and are not joined into the SQL. The logo is read into
            // dt_parametro_usuario, with item 4, only when the settings panel is opened again.
            Welralio.classes.comandos_sql comm = new Welralio.classes.comandos_sql();
            var campos = new System.Collections.Generic.Dictionary<string, object> { { "logo", (object)logo ?? DBNull.Value } };
            if (comm.RetornaDataSet("SELECT item FROM empresa_parametro WHERE empresa_id = " + Empresa.ToString() + " AND item = 48").Tables[0].Rows.Count == 0)
                comm.RetornaUpdate("INSERT INTO empresa_parametro (empresa_id, item, campo_byte) VALUES (" + Empresa.ToString() + ", 48, @logo)", campos);
            else
                comm.RetornaUpdate("UPDATE empresa_parametro SET campo_byte = @logo WHERE empresa_id = " + Empresa.ToString() + " AND item = 48", campos);
        }

        private void btnSalvaEmailCobranca_Click(object sender, EventArgs e)
        {
            // Unlike the log e-mail, this address must pass ValidaEmail on its trimmed text.
            if (!padrao.utilitarios.ValidaEmail(txtEmailCobranca.Text.Trim()))
            {
                MessageBox.Show("E-mail incorreto!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Welralio.classes.comandos_sql comm = new Welralio.classes.comandos_sql();
            string email = txtEmailCobranca.Text.Trim().Replace("'", "''");
            // Inserts a tipo 7 contact when none was loaded; otherwise updates the loaded row by
            // its record_id.
            long ret = dt_EmailCobranca.Rows.Count == 0
                ? comm.RetornaUpdate("INSERT INTO diversos_contatos(complemento, tipo, descricao, empresa_id, local) VALUES('', 7, '" + email + "', " + Empresa.ToString() + ", 1)")
                : comm.RetornaUpdate("UPDATE diversos_contatos SET descricao = '" + email + "' WHERE record_id = " + dt_EmailCobranca.Rows[0]["record_id"]);
            // Reloads so the next save finds the new record_id and updates instead of inserting
            // again.
            CarregaEmailCobranca();
            if (ret > 0)
                MessageBox.Show("E-Mail de cobrança salvo com sucesso!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            // Há atualização pendente: o botão de atualizar aparece sobre a versão, piscando
            panel_atualizar.Visible = true;
            // Each tick swaps the color: DodgerBlue becomes OrangeRed, and any other color becomes
            // DodgerBlue.
            btnAtualizar.ForeColor = btnAtualizar.ForeColor == Color.DodgerBlue ? Color.OrangeRed : Color.DodgerBlue;
        }
    }
}
