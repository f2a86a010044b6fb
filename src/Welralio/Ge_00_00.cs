/*
 * Acts as the main MDI window after login. acessando_pos_login copies the logged-in company and
 * user rows from Ge_00_01.Login, loads the user's enabled menus, menu items and a few company
 * parameters in parallel, then fills the search autocomplete, logo, e-mail field, background and
 * per-user settings before showing the window at full working-area size. MontaMenus reveals one
 * sidebar button per enabled top-level menu and stores that menu's record_id in the button's Tag.
 * verifica_dlls opens a screen by name by trying it in each module assembly present, making the
 * form an MDI child unless it is listed as an exception. The loaders read Empresa and the first
 * dt_usuario row, so login setup must run before they do.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Configuration;
using System.Reflection;

namespace Welralio
{
    public partial class Ge_00_00 : Form
    {
        #region DECLARACAO DE VARIAVEIS            

        System.Configuration.Configuration conf;
        ConnectionStringsSection con;
        Assembly padraoAssembly;
        Assembly financeiroAssembly;
        Assembly financeiro2Assembly;
        Assembly comprasAssembly;
        Assembly requisicaoAssembly;
        Assembly osAssembly;
        Assembly notaAssembly;
        Assembly welnozoAssembly;
        Assembly estoqueAssembly;
        Assembly especificosAssembly;
        /// <summary>
        /// Static reference to the main form. WndProc reads TipoUsuario through it and
        /// acessando_pos_login writes the per-user settings through it, so it must be assigned
        /// before either of them runs.
        /// </summary>
        public static Ge_00_00 welralio;
        /// <summary>
        /// Taken from the status column of parameter item 1 for the company in settings. When true,
        /// the informe text is shown as a tooltip on btnInformes.
        /// </summary>
        public bool visualiza_informe = false;
        /// <summary>
        /// verifica_dlls assigns this in the branch taken when a module assembly file is absent.
        /// </summary>
        public  bool dll_existente = false;
        /// <summary>
        /// Set to true once the close message has been handled in WndProc.
        /// </summary>
        public bool Fechar = false;
        /// <summary>
        /// Read once from application settings when the form is constructed.
        /// </summary>
        public bool banco_local = Properties.Settings.Default.banco_local;
        public int Tipo;
        public int Usuario = 0;

        /// <summary>
        /// Copied from tipo_usuario of the first user row. WndProc shows an extra dialog on close
        /// when this is 2.
        /// </summary>
        public int TipoUsuario = 0;
        public string ultima_versao_sistema = string.Empty; 
        public string nome_empresa;
        public string primeira_entrada_caixa;

        string Procura;
        /// <summary>
        /// Empresa holds record_id of the first company row. The three loaders embed it in their
        /// SQL, so it must be set before Parallel.Invoke starts them.
        /// </summary>
        int Empresa = 0, click = 0, TICK = 0, temp_verifica_atualizacao = 0;
        
        /// <summary>
        /// Text shown in the btnInformes tooltip. It comes from the first parameter row whose
        /// empresa_id is 1.
        /// </summary>
        string informe = null;
        /// <summary>
        /// Holds the result of Verifica_versao, taken at the end of a successful login.
        /// </summary>
        bool atualizado = true;

        /// <summary>
        /// Filled from the pipe-separated dados_adicionais column of the logged-in user.
        /// </summary>
        public ConfiguracoesUsuario configUsuario = new ConfiguracoesUsuario();

        #region DATA TABLES

        OpenFileDialog openFileDialog1 = new OpenFileDialog();
        /// <summary>
        /// Menu items enabled for this user and company. CarregaItem replaces the whole table, and
        /// its rows feed the search autocomplete.
        /// </summary>
        public DataTable dt_menus_itens = new DataTable();
        /// <summary>
        /// Cleared and refilled from Ge_00_01.Login.dt_diversos. Row 0 is treated as the current
        /// company.
        /// </summary>
        DataTable dt_empresa = new DataTable();
        /// <summary>
        /// Merged from Ge_00_01.Login.dt_empresa_senhas without clearing first. Row 0 is the
        /// logged-in user and is read by the loaders and by settings parsing.
        /// </summary>
        DataTable dt_usuario = new DataTable();
        /// <summary>
        /// Top-level menus enabled for the user. CarregaWelralio replaces it, and MontaMenus and
        /// the panel height depend on its rows.
        /// </summary>
        DataTable dt_menus_welralio  = new DataTable();
        /// <summary>
        /// Holds only parameter items 4, 48 and 77 of the current company, as loaded by
        /// CarregaParametro.
        /// </summary>
        DataTable dt_parametro = new DataTable();
        /// <summary>
        /// Navigation history shown in gridHist. Its columns are created in acessando_pos_login.
        /// </summary>
        DataTable dt_historico = new DataTable();
        DataTable dt_EmailCobranca = new DataTable();
        DataTable dt_parametro_usuario = new DataTable();

        #endregion DATATABLES

        public string ConnectionStringFinal = "";
        public bool utilizar_servidor_imagem = true;

        /// <summary>
        /// Names of financeiro forms that are shown as top-level windows instead of MDI children.
        /// The constructor adds Ge_39_10.
        /// </summary>
        List<string> forms_SemMDI = new List<string>();

        int originalExStyle = -1;
        bool enableFormLevelDoubleBuffering = true;

        #endregion DECLARACAO DE VARIAVEIS

        #region CONTROLES

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolTip toolTip2;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.Label btn_fecha_menu;
        public Meus_Controles.painel_com_bordas panel_lateral;
        private System.Windows.Forms.Panel panel_botao_menus;
        private Meus_Controles.BotaoGrad2 btn_menu_welnozo;
        private Meus_Controles.BotaoGrad2 btn_menu_relatorios;
        private Meus_Controles.BotaoGrad2 btn_menu_pesquisa;
        private Meus_Controles.BotaoGrad2 btn_menu_notas;
        private Meus_Controles.BotaoGrad2 btn_menu_movimentos;
        private Meus_Controles.BotaoGrad2 btn_menu_diversos;
        private Meus_Controles.BotaoGrad2 btn_menu_cadastros;
        private System.Windows.Forms.PictureBox pic_fone;
        private System.Windows.Forms.Label label1;
        public Meus_Controles.painel_com_bordas panel_menu;
        private System.Windows.Forms.LinkLabel link_site;
        public System.Windows.Forms.Panel panel1;
        public Meus_Controles.painel_com_bordas panel_logo;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.PictureBox pictureBox6;
        private Meus_Controles.BotaoGrad2 btn_atalhos;
        private Meus_Controles.BotaoGrad2 btn_calculadora;
        private Meus_Controles.BotaoGrad2 btn_suporte;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox17;
        public Meus_Controles.painel_com_bordas panel_calculadora;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox16;
        public Meus_Controles.painel_com_bordas panel_info;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox15;
        public Meus_Controles.painel_com_bordas panel_help;
        private System.Windows.Forms.PictureBox pictureBox9;
        private System.Windows.Forms.PictureBox pictureBox14;
        public Meus_Controles.painel_com_bordas panel_atalhos;
        private System.Windows.Forms.PictureBox pictureBox8;
        private Meus_Controles.BotaoGrad2 btn_pesquisa;
        private System.Windows.Forms.PictureBox pictureBox13;
        public Meus_Controles.painel_com_bordas panel_pesquisa;
        private System.Windows.Forms.PictureBox pictureBox12;
        private System.Windows.Forms.PictureBox btnInformes;
        private System.Windows.Forms.PictureBox pictureBox11;
        public Meus_Controles.painel_com_bordas panel_topo;
        private System.Windows.Forms.Label lbl_bemvindo;
        public Meus_Controles.painel_com_bordas panel_atualizar;
        private System.Windows.Forms.PictureBox pictureBox10;
        private System.Windows.Forms.PictureBox pictureBox18;
        private Meus_Controles.BotaoGrad2 btnAtualizar;
        public System.Windows.Forms.Label btn_versao;
        private Meus_Controles.BotaoGrad2 btn_logoff;
        public Meus_Controles.painel_com_bordas painel_com_bordas2;
        private System.Windows.Forms.Label lbl_menu;
        private System.Windows.Forms.PictureBox pictureBox20;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.PictureBox pictureBox19;
        public Meus_Controles.painel_com_bordas panel_localiza;
        private System.Windows.Forms.Label lbl_fecha_pesquisa;
        private System.Windows.Forms.Label label3;
        public Meus_Controles.Grid3 gridHist;
        private System.Windows.Forms.DataGridViewLinkColumn colHistorico;
        private System.Windows.Forms.TextBox txtLocaliza;
        private System.Windows.Forms.PictureBox pictureBox21;
        private System.Windows.Forms.PictureBox pictureBox22;
        private System.Windows.Forms.BindingSource historico_bindingSource;
        public Meus_Controles.painel_com_bordas panel_config;
        private Meus_Controles.BotaoGrad2 btnLiberaMenu;
        private Meus_Controles.BotaoGrad2 btnAlterarSenha;
        private System.Windows.Forms.PictureBox pictureBox23;
        private System.Windows.Forms.Label lbl_fecha_config;
        public Meus_Controles.painel_com_bordas painel_com_bordas4;
        private System.Windows.Forms.Label lbl_user_config;
        private System.Windows.Forms.PictureBox pictureBox25;
        private System.Windows.Forms.TextBox txtEmailCobranca;
        private System.Windows.Forms.PictureBox pic_txt_email_cobranca;
        private System.Windows.Forms.Label label5;
        private Meus_Controles.BotaoGrad2 btnOutrasConfig;
        private Meus_Controles.BotaoGrad2 btnSalvaEmailCobranca;
        public System.Windows.Forms.Label lbl_ultimo_acesso;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.PictureBox picLogotipo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Timer timer2;
        private Meus_Controles.BotaoGrad2 btnExcluiLogotipo;
        private Meus_Controles.BotaoGrad2 btnLocLogotipo;
        public Meus_Controles.painel_com_bordas imgResumo;
        private System.Windows.Forms.PictureBox pictureBox24;
        private Meus_Controles.BotaoGrad2 btn_resumo;
        private System.Windows.Forms.PictureBox pictureBox26;
        public Meus_Controles.painel_com_bordas painel_com_bordas1;
        private System.Windows.Forms.PictureBox pictureBox27;
        private System.Windows.Forms.PictureBox pictureBox28;
        private Meus_Controles.BotaoGrad2 btnCentralCliente;
        private Meus_Controles.BotaoGrad2 btnSalvaEmailLog;
        private System.Windows.Forms.TextBox txtEmailLog;
        private System.Windows.Forms.PictureBox pictureBox29;
        private System.Windows.Forms.Label label6;
        private Meus_Controles.BotaoGrad2 btn_usuario;
        public Meus_Controles.painel_com_bordas painel_com_bordas3;
        private System.Windows.Forms.PictureBox pictureBox30;
        private Meus_Controles.BotaoGrad2 btnWelnozoWeb;
        private System.Windows.Forms.PictureBox pictureBox31;
        public Meus_Controles.painel_com_bordas painel_com_bordas5;
        private System.Windows.Forms.PictureBox pictureBox32;
        private System.Windows.Forms.PictureBox pictureBox33;
        private Meus_Controles.BotaoGrad2 btnWhatsapp;

        #endregion CONTROLES

        public Ge_00_00()
        {
            InitializeComponent();
            // Must be filled before verifica_dlls runs, because the financeiro branch checks this
            // list on every open.
            forms_SemMDI.AddRange(new string[] { "Ge_39_10" });
        }

        #region LINHA DE COMANDO

        #endregion LINHA DE COMANDO

        #region MENSAGENS DO SISTEMA
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // This case handles the message that the comment below links to closing through
                // the X button.
                case 0x10:
                    // Reads the user type through the static welralio field, not through this
                    // instance.
                    if (welralio.TipoUsuario == 2)
                    {
                        padrao.Ge_95_00 Sl = new padrao.Ge_95_00();
                        Sl.ShowDialog();
                    }
                    Fechar = true;
                    //WINDOWS POSSE QUE SAIRA DO WELNOZO QUANDO CLICAR NO X PARA FECHAR 
                    break;
            }
            // The message is always passed on. The dialog and the flag run first, but they do not
            // stop the default close handling.
            base.WndProc(ref m);
        }

        #endregion MENSAGEMS DO SISTEMA

        #region METODOS

        /// <summary>
        /// Rewrites the startup section of the application config so that it declares a legacy v2
        /// activation policy and one supportedRuntime v4.0 entry.
        /// </summary>
        private void verifica_startup_config()
        {
            XmlDocument xml = new XmlDocument();
            // Load throws if the config file is missing. SelectSingleNode returns null when no
            // startup element exists, and the next line then throws.
            xml.Load(AppDomain.CurrentDomain.BaseDirectory + "/Welralio.exe.config");
            XmlNode root = xml.SelectSingleNode("configuration/startup");
            // RemoveAll clears both the attributes and the child nodes. As a result, the count
            // check below always passes and the section is rebuilt from scratch on every call.
            root.RemoveAll();

            if (root.Attributes.Count == 0)
            {
                XmlAttribute atribute1 = xml.CreateAttribute("useLegacyV2RuntimeActivationPolicy");
                atribute1.Value = "true";
                root.Attributes.Append(atribute1);

                XmlElement newNode1 = xml.CreateElement("supportedRuntime");
                XmlAttribute atribute2 = xml.CreateAttribute("version");
                atribute2.Value = "v4.0";
                newNode1.Attributes.Append(atribute2);

                XmlAttribute atribute3 = xml.CreateAttribute("sku");
                atribute3.Value = ".NETFramework,Version=v4.0";
                newNode1.Attributes.Append(atribute3);

                root.AppendChild(newNode1);
                // Saves to the path the runtime reports as the configuration file. RefreshSection
                // makes ConfigurationManager reread startup the next time it is accessed.
                xml.Save(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
                ConfigurationManager.RefreshSection("startup");
            }
        }

        /// <summary>
        /// Finishes login and fills the form from the login tables and three database loads. If any
        /// load or UI fill inside the main try fails, it shows an error and calls Application.Exit
        /// instead of showing the window.
        /// </summary>
        public void acessando_pos_login()
        {
            bool mensagem_erro = true;
            classes.comandos_sql cs1 = new classes.comandos_sql();

            // Filters by the company id saved in settings. Empresa is not set yet at this point.
            DataRow[] dr_parametro_item_1 = Ge_00_01.Login.dt_parametro.Select("item = 1 AND empresa_id = " + Properties.Settings.Default.SettingEmpresa);


            // If no item-1 row exists, visualiza_informe keeps its false default and no tooltip is
            // shown.
            if (dr_parametro_item_1.Length > 0)
                visualiza_informe = Convert.ToBoolean(dr_parametro_item_1[0]["status"]);

            if (visualiza_informe)
            {
                // Takes the first row whose empresa_id is 1, whatever the current company is. This
                // code sits outside the try below, so if no such row exists the exception leaves
                // the method.
                DataRow[] dw2 = Ge_00_01.Login.dt_parametro.Select("empresa_id = 1");
                informe = (dw2[0]["campo_string"].ToString());
                // BeginInvoke queues the tooltip on the UI thread, so it runs after this method
                // returns. The first Show lasts 1 ms and the second keeps the text up for 60000
                // ms, which is one minute.
                this.BeginInvoke((MethodInvoker)(() =>
                    {
                        toolTip2.Show(informe, btnInformes, 40, 40, 1);
                        toolTip2.Show(informe, btnInformes, 40, 40, 60000);
                    }));
            }


            // dt_empresa is cleared before the merge, but dt_usuario is not. Both need at least
            // one row, or the Rows[0] reads below throw.
            dt_empresa.Clear();
            dt_empresa.Merge(Ge_00_01.Login.dt_diversos);
            dt_usuario.Merge(Ge_00_01.Login.dt_empresa_senhas);

            TipoUsuario = Convert.ToInt32(dt_usuario.Rows[0]["tipo_usuario"]);
            Empresa = (int)dt_empresa.Rows[0]["record_id"];
            this.Text = (dt_empresa.Rows[0]["nome"].ToString());
            nome_empresa = dt_empresa.Rows[0]["nome"].ToString();
            lbl_bemvindo.Text = "Bem Vindo " + dt_usuario.Rows[0]["usuario"].ToString() + "!";
            lbl_user_config.Text = dt_usuario.Rows[0]["usuario"].ToString();
            this.DoubleBuffered = true;

            string img_fundo = null;
            // A default background file in the program folder is used when present. img_fundo
            // keeps that path so later steps can reuse it.
            if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory.ToString() + "//fundo_welnozoNet.png"))
                img_fundo = AppDomain.CurrentDomain.BaseDirectory.ToString() + "//fundo_welnozoNet.png";

            if (!string.IsNullOrEmpty(img_fundo))
            {
                Bitmap bm = new Bitmap(img_fundo);
                this.BackgroundImage = bm;
            }

            try
            {
                // Runs the three loaders at the same time and waits for all of them. Each one
                // writes a different table, and all of them only read Empresa and dt_usuario,
                // which are set above. A failure in any loader arrives as an AggregateException in
                // the catch below.
                System.Threading.Tasks.Parallel.Invoke(CarregaWelralio, CarregaItem, CarregaParametro);
                AutoCompleteStringCollection autocollection = new AutoCompleteStringCollection();
                // Builds the search entries. An item whose welralio_id matches a loaded menu
                // becomes "item=>menu", for example "Clientes" under menu "CADASTROS" gives
                // "Clientes=>CADASTROS". An item with no match is added by its own description
                // only.
                for (int i = 0; i < dt_menus_itens.Rows.Count; i++)
                {
                    DataRow[] dr = dt_menus_welralio.Select("record_id = " + dt_menus_itens.Rows[i]["welralio_id"]);
                    if (dr.Length > 0)
                        autocollection.Add(dt_menus_itens.Rows[i]["descricao"] + "=>" + dr[0]["descricao"]);
                    else
                        autocollection.Add(dt_menus_itens.Rows[i]["descricao"].ToString());
                }

                // Parameter 48 holds the logo image bytes.
                DataRow[] drxx = dt_parametro.Select("item = 48");
                if (drxx.Length > 0)
                {
                    try
                    {
                        // A database null is DBNull rather than null, so this check passes for it.
                        // The cast then throws, and the inner catch handles it and leaves the logo
                        // empty.
                        if (drxx[0]["campo_byte"] != null)
                        {
                            try
                            {
                                picLogotipo.Image = ArrayByteParaImagem((byte[])drxx[0]["campo_byte"]);
                            }
                            catch (Exception ex) 
                            {
                                string mensagem = ex.Message;
                            }
                        }
                    }
                    catch { }
                }
                else
                {
                    // A missing parameter 48 only shows an information message. Login still
                    // continues.
                    MessageBox.Show("Parâmetro 48 não localizado!", "Atenção...", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Parameter 77 holds the log e-mail text. If it is absent, the field stays as
                // designed.
                DataRow[] drEmailLog = dt_parametro.Select("item = 77");
                if (drEmailLog.Length > 0)
                {
                    txtEmailLog.Text = drEmailLog[0]["campo_string"].ToString();
                }

                txtLocaliza.AutoCompleteCustomSource = autocollection;
                // Gives 30 pixels per enabled menu plus 150. For example, 5 menus make the side
                // panel 300 pixels tall.
                panel_lateral.Size = new Size(panel_lateral.Width, dt_menus_welralio.Rows.Count * (30) + 150);
            }
            catch (Exception ex)
            {
                // Marks the login as failed, so the block below is skipped and the application
                // exits.
                mensagem_erro = false;
                MessageBox.Show("Problemas ao tentar logar no sistema !!!\n\nTente novamente !!!\nSe o erro persistir entre em contato com a Welnozo !!!\n\n" + ex.Message, "ERRO !!!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            if (mensagem_erro)
            {
                // Treats campo_string of the first parameter row as a background image path. If
                // that file does not exist, img_fundo keeps the default path found earlier, which
                // is then applied again.
                if (dt_parametro.Rows.Count > 0)
                {
                    if (System.IO.File.Exists(dt_parametro.Rows[0]["campo_string"].ToString().Trim()))
                        img_fundo = dt_parametro.Rows[0]["campo_string"].ToString().Trim();
                    if (!string.IsNullOrEmpty(img_fundo))
                        altera_imagem_fundo(img_fundo);
                }

                try
                {
                    // Example: "N|C|5|host|587|mail|true|login|x" splits into 9 fields. That fills
                    // name through the last e-mail field, sets idCaixa and Operador to 0, and
                    // leaves NomeCaixa as it was.
                    string[] dados = dt_usuario.Rows[0]["dados_adicionais"].ToString().Split('|');
                    // Any count above one makes the code read indexes 0 to 8. With 2 to 8 fields,
                    // or a bad number or boolean, the code throws part-way. The empty catch then
                    // keeps whatever was assigned before the failure.
                    if (dados.Length > 1)
                    {
                        welralio.configUsuario.NomeCompleto = dados[0];
                        welralio.configUsuario.Cargo = dados[1];
                        welralio.configUsuario.Vendedor = Convert.ToInt32(dados[2]);
                        welralio.configUsuario.ConfigEmail.Smtp = dados[3];
                        welralio.configUsuario.ConfigEmail.Porta = Convert.ToInt32(dados[4]);
                        welralio.configUsuario.ConfigEmail.Email = dados[5];
                        welralio.configUsuario.ConfigEmail.Ssl = Convert.ToBoolean(dados[6]);
                        welralio.configUsuario.ConfigEmail.Usuario = dados[7];
                        welralio.configUsuario.ConfigEmail.Senha = dados[8];

                        // Fields 10 to 12 are optional, in order: cash register id, cash register
                        // name and operator. Missing numeric ones become 0.
                        if (dados.Length > 9)
                            welralio.configUsuario.idCaixa = Convert.ToInt32(dados[9]);
                        else
                            welralio.configUsuario.idCaixa = 0;
                        if (dados.Length > 10)
                            welralio.configUsuario.NomeCaixa = dados[10];

                        if (dados.Length > 11)
                            welralio.configUsuario.Operador = Convert.ToInt32(dados[11]);
                        else
                            welralio.configUsuario.Operador = 0;


                    } else 
                    {
                        // A single field or an empty column resets every user setting to empty
                        // text, 0 or false.
                        welralio.configUsuario.NomeCompleto = "";
                        welralio.configUsuario.Cargo = "";
                        welralio.configUsuario.Vendedor = 0;
                        welralio.configUsuario.ConfigEmail.Smtp = "";
                        welralio.configUsuario.ConfigEmail.Porta = 0;
                        welralio.configUsuario.ConfigEmail.Email = "";
                        welralio.configUsuario.ConfigEmail.Ssl = false ;
                        welralio.configUsuario.ConfigEmail.Usuario = "";
                        welralio.configUsuario.ConfigEmail.Senha = "";
                        welralio.configUsuario.idCaixa = 0; 
                        welralio.configUsuario.NomeCaixa = "";
                        welralio.configUsuario.Operador = 0;

                        
                    }
                }
                catch { }

                // Columns are added on every call, so this setup must run only once for each form
                // instance.
                dt_historico.Columns.Add("historico", typeof(string));
                dt_historico.Columns.Add("formulario", typeof(string));
                dt_historico.Columns.Add("item", typeof(string));
                dt_historico.Columns.Add("tipo", typeof(int));
                historico_bindingSource.DataSource = dt_historico;

                // Must come after the loaders, because it reads dt_menus_welralio.
                MontaMenus();
                
                atualizado =  Verifica_versao();
                this.Visible = true;
                // Sizes and places the window to fill the primary screen's working area, which
                // excludes the taskbar.
                this.Size = Screen.PrimaryScreen.WorkingArea.Size;
                this.Location = Screen.PrimaryScreen.WorkingArea.Location;
            }
            else
                Application.Exit();
        }

        /// <summary>
        /// Decodes image bytes, such as parameter 48's campo_byte, into an Image through a memory
        /// stream.
        /// </summary>
        private System.Drawing.Image ArrayByteParaImagem(byte[] Array)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream(Array);
            Image img = Image.FromStream(ms);
            ms.Close();
            return img;
        }

        /// <summary>
        /// Encodes an image as JPEG and returns the stream's buffer.
        /// </summary>
        private byte[] ImagemParaArrayByte(Image Imagem)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            Imagem.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            byte[] img = ms.GetBuffer();
            ms.Close();
            return img;
        }

        /// <summary>
        /// Loads the top-level menus enabled for this company and user. Only menus with sistema 0
        /// and an enabled link are kept, ordered by description.
        /// </summary>
        private void CarregaWelralio()
        {
            classes.comandos_sql cs1 = new classes.comandos_sql();
            // Single quotes in the user name are doubled so the name stays a valid SQL string
            // literal.
            dt_menus_welralio = cs1.RetornaDataSet(@"SELECT    m.record_id, m.descricao, m.status, e.empresa_id, " +
                                              @" e.usuario, e.status AS Expr1 " +
                                              @" FROM      menu_welralio m, empresa_menu_welralio e " +
                                              @" WHERE (m.record_id = e.menu_welralio) " +
                                              @" AND m.sistema = 0" +
                                              @" AND e.empresa_id = " + Empresa +
                                              @" AND e.usuario = '" + dt_usuario.Rows[0]["usuario"].ToString().Replace("'", "''") + "'" +
                                              @" AND (e.status = true) " +
                                              @"  ORDER BY m.descricao").Tables[0];
        }

        /// <summary>
        /// Loads the menu items enabled for this company and user that are flagged menu_pnet. They
        /// are ordered by parent menu, then by description.
        /// </summary>
        private void CarregaItem()
        {
            classes.comandos_sql cs1 = new classes.comandos_sql();
            dt_menus_itens = cs1.RetornaDataSet(@"SELECT     * " +
                                                @"  FROM      menu_item i, empresa_menu_item e  WHERE " +
                                                @" (i.record_id = e.menu_item) " +
                                                @" AND i.sistema = 0" +
                                                @" AND e.empresa_id = " + Empresa.ToString() +
                                                @" AND e.usuario = '" + dt_usuario.Rows[0]["usuario"].ToString().Replace("'", "''") + "'" +
                                                @" AND (e.status = true) AND i.menu_pnet = true " +
                                                @"  ORDER BY i.welralio_id, i.descricao").Tables[0];
        }

        /// <summary>
        /// Loads only parameter items 4, 48 and 77 for the current company.
        /// </summary>
        private void CarregaParametro()
        {
            classes.comandos_sql cs1 = new classes.comandos_sql();
            dt_parametro = cs1.RetornaDataSet(@"SELECT * FROM empresa_parametro WHERE item in (4,48,77) AND empresa_id = " + Empresa).Tables[0];
        }

        /// <summary>
        /// Shows one sidebar button for each loaded menu whose trimmed description matches a fixed
        /// name, and stores that menu's record_id in the button's Tag.
        /// </summary>
        private void MontaMenus()
        {
            AutoCompleteStringCollection autocollection2 = new AutoCompleteStringCollection();
            for (int i2 = 0; i2 < dt_menus_welralio.Rows.Count; i2++)
            {
                #region MONTA MENUS

                // The comparison is exact and case-sensitive after trimming. A menu with any other
                // description shows no button. Relatórios is accepted both with and without the
                // accent.
                if (dt_menus_welralio.Rows[i2]["descricao"].ToString().Trim() == "CADASTROS")
                {
                    btn_menu_cadastros.Visible = true;
                    btn_menu_cadastros.Tag = dt_menus_welralio.Rows[i2]["record_id"];
                    btn_menu_cadastros.BringToFront();
                }
                else if (dt_menus_welralio.Rows[i2]["descricao"].ToString().Trim() == "DIVERSOS")
                {
                    btn_menu_diversos.Visible = true;
                    btn_menu_diversos.Tag = dt_menus_welralio.Rows[i2]["record_id"];
                    btn_menu_diversos.BringToFront();
                }
                else if (dt_menus_welralio.Rows[i2]["descricao"].ToString().Trim() == "MOVIMENTOS")
                {
                    btn_menu_movimentos.Visible = true;
                    btn_menu_movimentos.Tag = dt_menus_welralio.Rows[i2]["record_id"];
                    btn_menu_movimentos.BringToFront();
                }
                else if (dt_menus_welralio.Rows[i2]["descricao"].ToString().Trim() == "NOTA FISCAL")
                {
                    btn_menu_notas.Visible = true;
                    btn_menu_notas.Tag = dt_menus_welralio.Rows[i2]["record_id"];
                    btn_menu_notas.BringToFront();
                }
                else if (dt_menus_welralio.Rows[i2]["descricao"].ToString().Trim() == "RELATÓRIOS" || dt_menus_welralio.Rows[i2]["descricao"].ToString().Trim() == "RELATORIOS")
                {
                    btn_menu_relatorios.Visible = true;
                    btn_menu_relatorios.Tag = dt_menus_welralio.Rows[i2]["record_id"];
                    btn_menu_relatorios.BringToFront();
                }
                else if (dt_menus_welralio.Rows[i2]["descricao"].ToString().Trim() == "EXCLUSIVO WELNOZO")
                {
                    btn_menu_welnozo.Visible = true;
                    btn_menu_welnozo.Tag = dt_menus_welralio.Rows[i2]["record_id"];
                    btn_menu_welnozo.BringToFront();
                }
                else if (dt_menus_welralio.Rows[i2]["descricao"].ToString().Trim() == "PESQUISA")
                {
                    btn_menu_pesquisa.Visible = true;
                    btn_menu_pesquisa.Tag = dt_menus_welralio.Rows[i2]["record_id"];
                    btn_menu_pesquisa.BringToFront();
                }
                #endregion
            }
        }

        /// <summary>
        /// Opens the named form from whichever module assembly contains it. Every block below runs
        /// in turn, so the same name is tried in each assembly present. In most blocks, a name
        /// missing from an assembly makes CreateInstance return null, and the next member access
        /// throws into that block's empty catch.
        /// </summary>
        private void verifica_dlls(string formulario,int Tipo)
        {
            #region verifica se dll padrao existe

            // The relative path resolves against the current working directory, not the program
            // folder.
            if (System.IO.File.Exists("padrao.dll"))
            {
                try
                {                    
                    padraoAssembly = Assembly.LoadFrom("padrao.dll");
                    
                    // The form is created only when verifica_form accepts the name.
                    if (verifica_form(formulario))
                    {
                        System.Windows.Forms.Form frm = (System.Windows.Forms.Form)padraoAssembly.CreateInstance("padrao." + formulario);
                        CriaHistorico(formulario, formulario);
                        frm.MdiParent = this;
                        // A nonzero Tipo is stored in SettingTipo before the form opens. Settings
                        // are saved in every case.
                        if (Tipo != 0)
                            Properties.Settings.Default["SettingTipo"] = Tipo;
                        Properties.Settings.Default.Save();
                        frm.Show();
                        frm.Focus();
                        // AutoScaleMode is set only after the padrao form is shown.
                        frm.AutoScaleMode = AutoScaleMode.None;
                    }
                }
                catch { };

            }
            else
                dll_existente = true;

            #endregion

            #region verifica se dll financeiro existe

            if (System.IO.File.Exists("financeiro.dll"))
            {
                try
                {
                    // Fa_10_00 is redirected to Fa_10_10. The new name also stays in effect for
                    // every block after this one.
                    if (formulario == "Fa_10_00")
                    {
                        formulario = "Fa_10_10";
                    }

                    financeiroAssembly = Assembly.LoadFrom("financeiro.dll");
                    if (verifica_form(formulario))
                    {
                        System.Windows.Forms.Form frm = (System.Windows.Forms.Form)financeiroAssembly.CreateInstance("financeiro." + formulario);
                        CriaHistorico(formulario, formulario);
                        // Forms listed in forms_SemMDI open as separate windows. All others become
                        // children of this form.
                        if (!forms_SemMDI.Contains(formulario))
                        {
                            frm.MdiParent = this;
                        }
                        if (Tipo != 0)
                            Properties.Settings.Default["SettingTipo"] = Tipo;
                        Properties.Settings.Default.Save();
                        frm.Show();
                        frm.Focus();
                    }
                }
                catch { };

            }
            else
                dll_existente = true;

            #endregion

            #region verifica se dll financeiro2 existe
            if (System.IO.File.Exists("financeiro2.dll"))
            {
                try
                {
                    financeiro2Assembly = Assembly.LoadFrom("financeiro2.dll");
                    
                    // This branch skips verifica_form. Fn_19_00 opens without an MDI parent, and
                    // every other name is opened as a child.
                    if (formulario != "Fn_19_00")
                    {
                        System.Windows.Forms.Form frm = (System.Windows.Forms.Form)financeiro2Assembly.CreateInstance("financeiro2." + formulario);
                        CriaHistorico(formulario, formulario);
                        frm.MdiParent = this;
                        if (Tipo != 0)
                            Properties.Settings.Default["SettingTipo"] = Tipo;
                        Properties.Settings.Default.Save();
                        frm.Show();
                        frm.Focus();
                    }
                    else
                    {
                        System.Windows.Forms.Form frm = (System.Windows.Forms.Form)financeiro2Assembly.CreateInstance("financeiro2." + formulario);
                        CriaHistorico(formulario, formulario);
                        if (Tipo != 0)
                            Properties.Settings.Default["SettingTipo"] = Tipo;
                        Properties.Settings.Default.Save();
                        frm.Show();
                        frm.Focus();
                    }
                }
                catch { };
            }
            else
                dll_existente = true;

            #endregion

            #region verifica se dll compras existe

            // Same create, record, parent and show sequence as above, run against the compras
            // assembly.
            if (System.IO.File.Exists("compras.dll"))
            {
                try
                {
                    comprasAssembly = Assembly.LoadFrom("compras.dll");

                    if (verifica_form(formulario))
                    {
                        System.Windows.Forms.Form frm = (System.Windows.Forms.Form)comprasAssembly.CreateInstance("compras." + formulario);
                        CriaHistorico(formulario, formulario);
                        frm.MdiParent = this;
                        if (Tipo != 0)
                            Properties.Settings.Default["SettingTipo"] = Tipo;
                        Properties.Settings.Default.Save();
                        frm.Show();
                        frm.Focus();
                    }
                }
                catch { };
            }
            else
                dll_existente = true;

            #endregion

            #region verifica se dll requisicao existe

            // Same sequence run against the requisicao assembly.
            if (System.IO.File.Exists("requisicao.dll"))
            {
                try
                {
                    requisicaoAssembly = Assembly.LoadFrom("requisicao.dll");

                    if (verifica_form(formulario))
                    {
                        System.Windows.Forms.Form frm = (System.Windows.Forms.Form)requisicaoAssembly.CreateInstance("requisicao." + formulario);
                        CriaHistorico(formulario, formulario);
                        frm.MdiParent = this;
                        if (Tipo != 0)
                            Properties.Settings.Default["SettingTipo"] = Tipo;
                        Properties.Settings.Default.Save();
                        frm.Show();
                        frm.Focus();
                    }
                }
                catch { };
            }
            else
                dll_existente = true;

            #endregion

            #region verifica se dll os existe

            // Same sequence run against the os assembly.
            if (System.IO.File.Exists("os.dll"))
            {
                try
                {
                    osAssembly = Assembly.LoadFrom("os.dll");

                    if (verifica_form(formulario))
                    {
                        System.Windows.Forms.Form frm = (System.Windows.Forms.Form)osAssembly.CreateInstance("os." + formulario);
                        CriaHistorico(formulario, formulario);
                        frm.MdiParent = this;
                        if (Tipo != 0)
                            Properties.Settings.Default["SettingTipo"] = Tipo;
                        Properties.Settings.Default.Save();
                        frm.Show();
                        frm.Focus();
                    }
                }
                catch { };

            }
            else
                dll_existente = true;

            #endregion

            #region verifica se dll nota existe

            // Same sequence run against the nota assembly.
            if (System.IO.File.Exists("nota.dll"))
            {
                try
                {
                    notaAssembly = Assembly.LoadFrom("nota.dll");

                    if (verifica_form(formulario))
                    {
                        System.Windows.Forms.Form frm = (System.Windows.Forms.Form)notaAssembly.CreateInstance("nota." + formulario);
                        CriaHistorico(formulario, formulario);
                        frm.MdiParent = this;
                        if (Tipo != 0)
                            Properties.Settings.Default["SettingTipo"] = Tipo;
                        Properties.Settings.Default.Save();
                        frm.Show();
                        frm.Focus();
                    }
                }
                catch { };
            }
            else
                dll_existente = true;

            #endregion

            #region verifica se dll welnozo existe

            // Same sequence run against the next module assembly file, using its file name as the
            // namespace prefix.
            if (System.IO.File.Exists("welnozo.dll"))
            {
                try
                {
                    welnozoAssembly = Assembly.LoadFrom("welnozo.dll");
                    
                    if (verifica_form(formulario))
                    {
                        System.Windows.Forms.Form frm = (System.Windows.Forms.Form)welnozoAssembly.CreateInstance("welnozo." + formulario);
                        CriaHistorico(formulario, formulario);
                        frm.MdiParent = this;
                        if (Tipo != 0)
                            Properties.Settings.Default["SettingTipo"] = Tipo;
                        Properties.Settings.Default.Save();
                        frm.Show();
                        frm.Focus();
                    }
                }
                catch { };
            }
            else
                dll_existente = true;

            #endregion

            #region verifica se dll estoque existe

            // Same sequence run against the estoque assembly.
            if (System.IO.File.Exists("estoque.dll"))
            {
                try
                {
                    estoqueAssembly = Assembly.LoadFrom("estoque.dll");
                    
                    if (verifica_form(formulario))
                    {
                        System.Windows.Forms.Form frm = (System.Windows.Forms.Form)estoqueAssembly.CreateInstance("estoque." + formulario);
                        CriaHistorico(formulario, formulario);
                        frm.MdiParent = this;
                        if (Tipo != 0)
                            Properties.Settings.Default["SettingTipo"] = Tipo;
                        Properties.Settings.Default.Save();
                        frm.Show();
                        frm.Focus();
                    }
                }
                catch { };
            }
            else
                dll_existente = false;

            #endregion

            #region verifica se dll especificos existe

            // Same sequence run against the especificos assembly.
            if (System.IO.File.Exists("especificos.dll"))
            {
                try
                {
                    especificosAssembly = Assembly.LoadFrom("especificos.dll");

                    if (verifica_form(formulario))
                    {
                        System.Windows.Forms.Form frm = (System.Windows.Forms.Form)especificosAssembly.CreateInstance("especificos." + formulario);
                        CriaHistorico(formulario, formulario);
                        frm.MdiParent = this;
                        if (Tipo != 0)
                            Properties.Settings.Default["SettingTipo"] = Tipo;
                        Properties.Settings.Default.Save();
                        frm.Show();
                        frm.Focus();
                    }
                }
                catch { };
            }
            else
                dll_existente = false;
            #endregion

        }
        #endregion

        #region EVENTOS


        #endregion
    }
}
