namespace Welralio
{
    partial class Ge_00_00
    {
        private void InitializeComponent()
        {
this.components = new System.ComponentModel.Container();
System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Ge_00_00));
System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
this.btnAtualizar = new Meus_Controles.BotaoGrad2(this.components);
this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
this.lbl_fecha_config = new System.Windows.Forms.Label();
this.txtEmailCobranca = new System.Windows.Forms.TextBox();
this.lbl_fecha_pesquisa = new System.Windows.Forms.Label();
this.btn_pesquisa = new Meus_Controles.BotaoGrad2(this.components);
this.btn_atalhos = new Meus_Controles.BotaoGrad2(this.components);
this.btn_suporte = new Meus_Controles.BotaoGrad2(this.components);
this.btn_calculadora = new Meus_Controles.BotaoGrad2(this.components);
this.btn_logoff = new Meus_Controles.BotaoGrad2(this.components);
this.btn_resumo = new Meus_Controles.BotaoGrad2(this.components);
this.btnCentralCliente = new Meus_Controles.BotaoGrad2(this.components);
this.txtEmailLog = new System.Windows.Forms.TextBox();
this.btn_usuario = new Meus_Controles.BotaoGrad2(this.components);
this.btnWelnozoWeb = new Meus_Controles.BotaoGrad2(this.components);
this.btnWhatsapp = new Meus_Controles.BotaoGrad2(this.components);
this.btn_fecha_menu = new System.Windows.Forms.Label();
this.imageList1 = new System.Windows.Forms.ImageList(this.components);
this.panel1 = new System.Windows.Forms.Panel();
this.btn_versao = new System.Windows.Forms.Label();
this.pictureBox12 = new System.Windows.Forms.PictureBox();
this.btnInformes = new System.Windows.Forms.PictureBox();
this.timer1 = new System.Windows.Forms.Timer(this.components);
this.historico_bindingSource = new System.Windows.Forms.BindingSource(this.components);
this.panel_atualizar = new Meus_Controles.painel_com_bordas(this.components);
this.pictureBox10 = new System.Windows.Forms.PictureBox();
this.pictureBox18 = new System.Windows.Forms.PictureBox();
this.panel_config = new Meus_Controles.painel_com_bordas(this.components);
this.btnSalvaEmailLog = new Meus_Controles.BotaoGrad2(this.components);
this.pictureBox29 = new System.Windows.Forms.PictureBox();
this.label6 = new System.Windows.Forms.Label();
this.label2 = new System.Windows.Forms.Label();
this.btnExcluiLogotipo = new Meus_Controles.BotaoGrad2(this.components);
this.btnLocLogotipo = new Meus_Controles.BotaoGrad2(this.components);
this.picLogotipo = new System.Windows.Forms.PictureBox();
this.btnSalvaEmailCobranca = new Meus_Controles.BotaoGrad2(this.components);
this.painel_com_bordas4 = new Meus_Controles.painel_com_bordas(this.components);
this.lbl_user_config = new System.Windows.Forms.Label();
this.pictureBox25 = new System.Windows.Forms.PictureBox();
this.btnAlterarSenha = new Meus_Controles.BotaoGrad2(this.components);
this.pic_txt_email_cobranca = new System.Windows.Forms.PictureBox();
this.label5 = new System.Windows.Forms.Label();
this.btnOutrasConfig = new Meus_Controles.BotaoGrad2(this.components);
this.btnLiberaMenu = new Meus_Controles.BotaoGrad2(this.components);
this.pictureBox23 = new System.Windows.Forms.PictureBox();
this.panel_localiza = new Meus_Controles.painel_com_bordas(this.components);
this.label3 = new System.Windows.Forms.Label();
this.gridHist = new Meus_Controles.Grid3();
this.colHistorico = new System.Windows.Forms.DataGridViewLinkColumn();
this.txtLocaliza = new System.Windows.Forms.TextBox();
this.pictureBox21 = new System.Windows.Forms.PictureBox();
this.pictureBox22 = new System.Windows.Forms.PictureBox();
this.panel_pesquisa = new Meus_Controles.painel_com_bordas(this.components);
this.pictureBox13 = new System.Windows.Forms.PictureBox();
this.pictureBox8 = new System.Windows.Forms.PictureBox();
this.panel_atalhos = new Meus_Controles.painel_com_bordas(this.components);
this.pictureBox14 = new System.Windows.Forms.PictureBox();
this.pictureBox9 = new System.Windows.Forms.PictureBox();
this.panel_help = new Meus_Controles.painel_com_bordas(this.components);
this.pictureBox15 = new System.Windows.Forms.PictureBox();
this.pictureBox3 = new System.Windows.Forms.PictureBox();
this.panel_info = new Meus_Controles.painel_com_bordas(this.components);
this.pictureBox16 = new System.Windows.Forms.PictureBox();
this.pictureBox2 = new System.Windows.Forms.PictureBox();
this.panel_calculadora = new Meus_Controles.painel_com_bordas(this.components);
this.pictureBox17 = new System.Windows.Forms.PictureBox();
this.pictureBox4 = new System.Windows.Forms.PictureBox();
this.panel_logo = new Meus_Controles.painel_com_bordas(this.components);
this.pictureBox6 = new System.Windows.Forms.PictureBox();
this.pictureBox7 = new System.Windows.Forms.PictureBox();
this.panel_topo = new Meus_Controles.painel_com_bordas(this.components);
this.lbl_bemvindo = new System.Windows.Forms.Label();
this.pictureBox11 = new System.Windows.Forms.PictureBox();
this.lbl_ultimo_acesso = new System.Windows.Forms.Label();
this.panel_menu = new Meus_Controles.painel_com_bordas(this.components);
this.listView1 = new System.Windows.Forms.ListView();
this.pictureBox19 = new System.Windows.Forms.PictureBox();
this.painel_com_bordas2 = new Meus_Controles.painel_com_bordas(this.components);
this.lbl_menu = new System.Windows.Forms.Label();
this.pictureBox20 = new System.Windows.Forms.PictureBox();
this.panel_lateral = new Meus_Controles.painel_com_bordas(this.components);
this.pictureBox1 = new System.Windows.Forms.PictureBox();
this.panel_botao_menus = new System.Windows.Forms.Panel();
this.btn_menu_welnozo = new Meus_Controles.BotaoGrad2(this.components);
this.btn_menu_relatorios = new Meus_Controles.BotaoGrad2(this.components);
this.btn_menu_pesquisa = new Meus_Controles.BotaoGrad2(this.components);
this.btn_menu_notas = new Meus_Controles.BotaoGrad2(this.components);
this.btn_menu_movimentos = new Meus_Controles.BotaoGrad2(this.components);
this.btn_menu_diversos = new Meus_Controles.BotaoGrad2(this.components);
this.btn_menu_cadastros = new Meus_Controles.BotaoGrad2(this.components);
this.link_site = new System.Windows.Forms.LinkLabel();
this.label1 = new System.Windows.Forms.Label();
this.pic_fone = new System.Windows.Forms.PictureBox();
this.pictureBox5 = new System.Windows.Forms.PictureBox();
this.imageList2 = new System.Windows.Forms.ImageList(this.components);
this.timer2 = new System.Windows.Forms.Timer(this.components);
this.imgResumo = new Meus_Controles.painel_com_bordas(this.components);
this.pictureBox24 = new System.Windows.Forms.PictureBox();
this.pictureBox26 = new System.Windows.Forms.PictureBox();
this.painel_com_bordas1 = new Meus_Controles.painel_com_bordas(this.components);
this.pictureBox27 = new System.Windows.Forms.PictureBox();
this.pictureBox28 = new System.Windows.Forms.PictureBox();
this.painel_com_bordas3 = new Meus_Controles.painel_com_bordas(this.components);
this.pictureBox30 = new System.Windows.Forms.PictureBox();
this.pictureBox31 = new System.Windows.Forms.PictureBox();
this.painel_com_bordas5 = new Meus_Controles.painel_com_bordas(this.components);
this.pictureBox32 = new System.Windows.Forms.PictureBox();
this.pictureBox33 = new System.Windows.Forms.PictureBox();
((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.btnInformes)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.historico_bindingSource)).BeginInit();
this.panel_atualizar.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox18)).BeginInit();
this.panel_config.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox29)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.picLogotipo)).BeginInit();
this.painel_com_bordas4.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox25)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pic_txt_email_cobranca)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox23)).BeginInit();
this.panel_localiza.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.gridHist)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox21)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox22)).BeginInit();
this.panel_pesquisa.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
this.panel_atalhos.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox14)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).BeginInit();
this.panel_help.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox15)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
this.panel_info.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox16)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
this.panel_calculadora.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox17)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
this.panel_logo.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
this.panel_topo.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).BeginInit();
this.panel_menu.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox19)).BeginInit();
this.painel_com_bordas2.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox20)).BeginInit();
this.panel_lateral.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
this.panel_botao_menus.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.pic_fone)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
this.imgResumo.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox24)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox26)).BeginInit();
this.painel_com_bordas1.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox27)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox28)).BeginInit();
this.painel_com_bordas3.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox30)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox31)).BeginInit();
this.painel_com_bordas5.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox32)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox33)).BeginInit();
this.SuspendLayout();
// 
// toolTip2
// 
this.toolTip2.IsBalloon = true;
this.toolTip2.ShowAlways = true;
this.toolTip2.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
this.toolTip2.ToolTipTitle = "INFORMES DA WELNOZO";
// 
// btnAtualizar
// 
this.btnAtualizar.BackColor = System.Drawing.Color.Gainsboro;
this.btnAtualizar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAtualizar.BackgroundImage")));
this.btnAtualizar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btnAtualizar.CorClique = System.Drawing.Color.LightYellow;
this.btnAtualizar.CorFim = System.Drawing.Color.Gainsboro;
this.btnAtualizar.CorFocus = System.Drawing.Color.Gainsboro;
this.btnAtualizar.CorHover = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btnAtualizar.CorInicio = System.Drawing.Color.Gainsboro;
this.btnAtualizar.CorPadrao = System.Drawing.Color.Gainsboro;
this.btnAtualizar.Cursor = System.Windows.Forms.Cursors.Hand;
this.btnAtualizar.Degrade = false;
this.btnAtualizar.FlatAppearance.BorderSize = 0;
this.btnAtualizar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btnAtualizar.Font = new System.Drawing.Font("Verdana", 8.25F);
this.btnAtualizar.ForeColor = System.Drawing.Color.DodgerBlue;
this.btnAtualizar.Image = ((System.Drawing.Image)(resources.GetObject("btnAtualizar.Image")));
this.btnAtualizar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
this.btnAtualizar.Location = new System.Drawing.Point(3, 3);
this.btnAtualizar.Name = "btnAtualizar";
this.btnAtualizar.Size = new System.Drawing.Size(102, 27);
this.btnAtualizar.TabIndex = 1100;
this.btnAtualizar.Text = "Atualizar";
this.btnAtualizar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
this.toolTip2.SetToolTip(this.btnAtualizar, "Clique para atualizar o sistema");
this.btnAtualizar.UseVisualStyleBackColor = false;
this.btnAtualizar.Click += new System.EventHandler(this.btnAtualizar_Click);
// 
// toolTip1
// 
this.toolTip1.UseFading = false;
// 
// lbl_fecha_config
// 
this.lbl_fecha_config.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
this.lbl_fecha_config.AutoSize = true;
this.lbl_fecha_config.BackColor = System.Drawing.Color.Transparent;
this.lbl_fecha_config.Cursor = System.Windows.Forms.Cursors.Hand;
this.lbl_fecha_config.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
this.lbl_fecha_config.ForeColor = System.Drawing.Color.DodgerBlue;
this.lbl_fecha_config.Location = new System.Drawing.Point(278, 2);
this.lbl_fecha_config.Name = "lbl_fecha_config";
this.lbl_fecha_config.Size = new System.Drawing.Size(16, 14);
this.lbl_fecha_config.TabIndex = 1103;
this.lbl_fecha_config.Text = "X";
this.toolTip1.SetToolTip(this.lbl_fecha_config, "versão atual do sistema");
this.lbl_fecha_config.Click += new System.EventHandler(this.lbl_fecha_config_Click);
// 
// txtEmailCobranca
// 
this.txtEmailCobranca.BorderStyle = System.Windows.Forms.BorderStyle.None;
this.txtEmailCobranca.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.txtEmailCobranca.ForeColor = System.Drawing.Color.DodgerBlue;
this.txtEmailCobranca.Location = new System.Drawing.Point(12, 180);
this.txtEmailCobranca.MaxLength = 50;
this.txtEmailCobranca.Name = "txtEmailCobranca";
this.txtEmailCobranca.Size = new System.Drawing.Size(239, 14);
this.txtEmailCobranca.TabIndex = 1088;
this.toolTip1.SetToolTip(this.txtEmailCobranca, "E-Mail de Cobrança pelo qual será enviado o boleto de cobrança da Welnozo");
// 
// lbl_fecha_pesquisa
// 
this.lbl_fecha_pesquisa.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
this.lbl_fecha_pesquisa.AutoSize = true;
this.lbl_fecha_pesquisa.BackColor = System.Drawing.Color.DodgerBlue;
this.lbl_fecha_pesquisa.Cursor = System.Windows.Forms.Cursors.Hand;
this.lbl_fecha_pesquisa.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
this.lbl_fecha_pesquisa.ForeColor = System.Drawing.Color.White;
this.lbl_fecha_pesquisa.Location = new System.Drawing.Point(293, 1);
this.lbl_fecha_pesquisa.Name = "lbl_fecha_pesquisa";
this.lbl_fecha_pesquisa.Size = new System.Drawing.Size(16, 14);
this.lbl_fecha_pesquisa.TabIndex = 1098;
this.lbl_fecha_pesquisa.Text = "X";
this.toolTip1.SetToolTip(this.lbl_fecha_pesquisa, "versão atual do sistema");
this.lbl_fecha_pesquisa.Click += new System.EventHandler(this.lbl_fecha_pesquisa_Click);
// 
// btn_pesquisa
// 
this.btn_pesquisa.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
this.btn_pesquisa.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_pesquisa.BackgroundImage")));
this.btn_pesquisa.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btn_pesquisa.CorClique = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btn_pesquisa.CorFim = System.Drawing.Color.Gainsboro;
this.btn_pesquisa.CorFocus = System.Drawing.Color.Gainsboro;
this.btn_pesquisa.CorHover = System.Drawing.Color.LightSkyBlue;
this.btn_pesquisa.CorInicio = System.Drawing.Color.Gainsboro;
this.btn_pesquisa.CorPadrao = System.Drawing.Color.Gainsboro;
this.btn_pesquisa.Cursor = System.Windows.Forms.Cursors.Hand;
this.btn_pesquisa.Degrade = true;
this.btn_pesquisa.FlatAppearance.BorderColor = System.Drawing.Color.Red;
this.btn_pesquisa.FlatAppearance.BorderSize = 0;
this.btn_pesquisa.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btn_pesquisa.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btn_pesquisa.ForeColor = System.Drawing.Color.DodgerBlue;
this.btn_pesquisa.Image = ((System.Drawing.Image)(resources.GetObject("btn_pesquisa.Image")));
this.btn_pesquisa.Location = new System.Drawing.Point(2, 10);
this.btn_pesquisa.Name = "btn_pesquisa";
this.btn_pesquisa.Size = new System.Drawing.Size(37, 26);
this.btn_pesquisa.TabIndex = 1066;
this.btn_pesquisa.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
this.toolTip1.SetToolTip(this.btn_pesquisa, "Localizar menu");
this.btn_pesquisa.UseVisualStyleBackColor = true;
this.btn_pesquisa.Click += new System.EventHandler(this.btn_pesquisa_Click);
// 
// btn_atalhos
// 
this.btn_atalhos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
this.btn_atalhos.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_atalhos.BackgroundImage")));
this.btn_atalhos.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btn_atalhos.CorClique = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btn_atalhos.CorFim = System.Drawing.Color.Gainsboro;
this.btn_atalhos.CorFocus = System.Drawing.Color.Gainsboro;
this.btn_atalhos.CorHover = System.Drawing.Color.LightSkyBlue;
this.btn_atalhos.CorInicio = System.Drawing.Color.Gainsboro;
this.btn_atalhos.CorPadrao = System.Drawing.Color.Gainsboro;
this.btn_atalhos.Cursor = System.Windows.Forms.Cursors.Hand;
this.btn_atalhos.Degrade = true;
this.btn_atalhos.FlatAppearance.BorderColor = System.Drawing.Color.Red;
this.btn_atalhos.FlatAppearance.BorderSize = 0;
this.btn_atalhos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btn_atalhos.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btn_atalhos.ForeColor = System.Drawing.Color.DodgerBlue;
this.btn_atalhos.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
this.btn_atalhos.Location = new System.Drawing.Point(1, 10);
this.btn_atalhos.Name = "btn_atalhos";
this.btn_atalhos.Size = new System.Drawing.Size(67, 25);
this.btn_atalhos.TabIndex = 1070;
this.btn_atalhos.Text = "Atalhos";
this.toolTip1.SetToolTip(this.btn_atalhos, "Teclas de atalho do sistema");
this.btn_atalhos.UseVisualStyleBackColor = true;
this.btn_atalhos.Click += new System.EventHandler(this.btn_atalhos_Click);
// 
// btn_suporte
// 
this.btn_suporte.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
this.btn_suporte.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_suporte.BackgroundImage")));
this.btn_suporte.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btn_suporte.CorClique = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btn_suporte.CorFim = System.Drawing.Color.Gainsboro;
this.btn_suporte.CorFocus = System.Drawing.Color.Gainsboro;
this.btn_suporte.CorHover = System.Drawing.Color.LightSkyBlue;
this.btn_suporte.CorInicio = System.Drawing.Color.Gainsboro;
this.btn_suporte.CorPadrao = System.Drawing.Color.Gainsboro;
this.btn_suporte.Cursor = System.Windows.Forms.Cursors.Hand;
this.btn_suporte.Degrade = true;
this.btn_suporte.FlatAppearance.BorderColor = System.Drawing.Color.Red;
this.btn_suporte.FlatAppearance.BorderSize = 0;
this.btn_suporte.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btn_suporte.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btn_suporte.ForeColor = System.Drawing.Color.DodgerBlue;
this.btn_suporte.Image = ((System.Drawing.Image)(resources.GetObject("btn_suporte.Image")));
this.btn_suporte.Location = new System.Drawing.Point(2, 10);
this.btn_suporte.Name = "btn_suporte";
this.btn_suporte.Size = new System.Drawing.Size(37, 27);
this.btn_suporte.TabIndex = 1066;
this.btn_suporte.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
this.toolTip1.SetToolTip(this.btn_suporte, "Suporte online");
this.btn_suporte.UseVisualStyleBackColor = true;
this.btn_suporte.Click += new System.EventHandler(this.btn_suporte_Click);
// 
// btn_calculadora
// 
this.btn_calculadora.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
this.btn_calculadora.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_calculadora.BackgroundImage")));
this.btn_calculadora.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btn_calculadora.CorClique = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btn_calculadora.CorFim = System.Drawing.Color.Gainsboro;
this.btn_calculadora.CorFocus = System.Drawing.Color.Gainsboro;
this.btn_calculadora.CorHover = System.Drawing.Color.LightSkyBlue;
this.btn_calculadora.CorInicio = System.Drawing.Color.Gainsboro;
this.btn_calculadora.CorPadrao = System.Drawing.Color.Gainsboro;
this.btn_calculadora.Cursor = System.Windows.Forms.Cursors.Hand;
this.btn_calculadora.Degrade = true;
this.btn_calculadora.FlatAppearance.BorderColor = System.Drawing.Color.Red;
this.btn_calculadora.FlatAppearance.BorderSize = 0;
this.btn_calculadora.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btn_calculadora.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btn_calculadora.ForeColor = System.Drawing.Color.White;
this.btn_calculadora.Image = ((System.Drawing.Image)(resources.GetObject("btn_calculadora.Image")));
this.btn_calculadora.Location = new System.Drawing.Point(2, 8);
this.btn_calculadora.Name = "btn_calculadora";
this.btn_calculadora.Size = new System.Drawing.Size(37, 29);
this.btn_calculadora.TabIndex = 1062;
this.btn_calculadora.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
this.toolTip1.SetToolTip(this.btn_calculadora, "Exibir calculadora");
this.btn_calculadora.UseVisualStyleBackColor = true;
this.btn_calculadora.Click += new System.EventHandler(this.btn_calculadora_Click);
// 
// btn_logoff
// 
this.btn_logoff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
this.btn_logoff.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_logoff.BackgroundImage")));
this.btn_logoff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btn_logoff.CorClique = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btn_logoff.CorFim = System.Drawing.Color.Gainsboro;
this.btn_logoff.CorFocus = System.Drawing.Color.Gainsboro;
this.btn_logoff.CorHover = System.Drawing.Color.LightSkyBlue;
this.btn_logoff.CorInicio = System.Drawing.Color.Gainsboro;
this.btn_logoff.CorPadrao = System.Drawing.Color.Gainsboro;
this.btn_logoff.Cursor = System.Windows.Forms.Cursors.Hand;
this.btn_logoff.Degrade = true;
this.btn_logoff.FlatAppearance.BorderColor = System.Drawing.Color.Red;
this.btn_logoff.FlatAppearance.BorderSize = 0;
this.btn_logoff.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btn_logoff.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btn_logoff.ForeColor = System.Drawing.Color.White;
this.btn_logoff.Image = ((System.Drawing.Image)(resources.GetObject("btn_logoff.Image")));
this.btn_logoff.Location = new System.Drawing.Point(977, 2);
this.btn_logoff.Name = "btn_logoff";
this.btn_logoff.Size = new System.Drawing.Size(37, 24);
this.btn_logoff.TabIndex = 1100;
this.btn_logoff.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
this.toolTip1.SetToolTip(this.btn_logoff, "Trocar de usuário");
this.btn_logoff.UseVisualStyleBackColor = true;
this.btn_logoff.Click += new System.EventHandler(this.btn_logoff_Click_1);
// 
// btn_resumo
// 
this.btn_resumo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
this.btn_resumo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_resumo.BackgroundImage")));
this.btn_resumo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btn_resumo.CorClique = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btn_resumo.CorFim = System.Drawing.Color.Gainsboro;
this.btn_resumo.CorFocus = System.Drawing.Color.Gainsboro;
this.btn_resumo.CorHover = System.Drawing.Color.LightSkyBlue;
this.btn_resumo.CorInicio = System.Drawing.Color.Gainsboro;
this.btn_resumo.CorPadrao = System.Drawing.Color.Gainsboro;
this.btn_resumo.Cursor = System.Windows.Forms.Cursors.Hand;
this.btn_resumo.Degrade = true;
this.btn_resumo.FlatAppearance.BorderColor = System.Drawing.Color.Red;
this.btn_resumo.FlatAppearance.BorderSize = 0;
this.btn_resumo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btn_resumo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btn_resumo.ForeColor = System.Drawing.Color.DodgerBlue;
this.btn_resumo.Image = ((System.Drawing.Image)(resources.GetObject("btn_resumo.Image")));
this.btn_resumo.Location = new System.Drawing.Point(2, 10);
this.btn_resumo.Name = "btn_resumo";
this.btn_resumo.Size = new System.Drawing.Size(37, 26);
this.btn_resumo.TabIndex = 1066;
this.btn_resumo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
this.toolTip1.SetToolTip(this.btn_resumo, "Resumo da Empresa");
this.btn_resumo.UseVisualStyleBackColor = true;
this.btn_resumo.Click += new System.EventHandler(this.btn_resumo_Click);
// 
// btnCentralCliente
// 
this.btnCentralCliente.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
this.btnCentralCliente.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCentralCliente.BackgroundImage")));
this.btnCentralCliente.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btnCentralCliente.CorClique = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btnCentralCliente.CorFim = System.Drawing.Color.Gainsboro;
this.btnCentralCliente.CorFocus = System.Drawing.Color.Gainsboro;
this.btnCentralCliente.CorHover = System.Drawing.Color.LightSkyBlue;
this.btnCentralCliente.CorInicio = System.Drawing.Color.Gainsboro;
this.btnCentralCliente.CorPadrao = System.Drawing.Color.Gainsboro;
this.btnCentralCliente.Cursor = System.Windows.Forms.Cursors.Hand;
this.btnCentralCliente.Degrade = true;
this.btnCentralCliente.FlatAppearance.BorderColor = System.Drawing.Color.Red;
this.btnCentralCliente.FlatAppearance.BorderSize = 0;
this.btnCentralCliente.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btnCentralCliente.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btnCentralCliente.ForeColor = System.Drawing.Color.DodgerBlue;
this.btnCentralCliente.Image = ((System.Drawing.Image)(resources.GetObject("btnCentralCliente.Image")));
this.btnCentralCliente.Location = new System.Drawing.Point(2, 10);
this.btnCentralCliente.Name = "btnCentralCliente";
this.btnCentralCliente.Size = new System.Drawing.Size(37, 27);
this.btnCentralCliente.TabIndex = 1066;
this.btnCentralCliente.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
this.toolTip1.SetToolTip(this.btnCentralCliente, "Central do Cliente");
this.btnCentralCliente.UseVisualStyleBackColor = true;
this.btnCentralCliente.Click += new System.EventHandler(this.btnCentralCliente_Click);
// 
// txtEmailLog
// 
this.txtEmailLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
this.txtEmailLog.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.txtEmailLog.ForeColor = System.Drawing.Color.DodgerBlue;
this.txtEmailLog.Location = new System.Drawing.Point(12, 256);
this.txtEmailLog.MaxLength = 50;
this.txtEmailLog.Name = "txtEmailLog";
this.txtEmailLog.Size = new System.Drawing.Size(239, 14);
this.txtEmailLog.TabIndex = 1116;
this.toolTip1.SetToolTip(this.txtEmailLog, "E-Mail de Cobrança pelo qual será enviado o boleto de cobrança da Welnozo");
// 
// btn_usuario
// 
this.btn_usuario.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_usuario.BackgroundImage")));
this.btn_usuario.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btn_usuario.CorClique = System.Drawing.Color.Gainsboro;
this.btn_usuario.CorFim = System.Drawing.Color.Gainsboro;
this.btn_usuario.CorFocus = System.Drawing.Color.Gainsboro;
this.btn_usuario.CorHover = System.Drawing.Color.Gainsboro;
this.btn_usuario.CorInicio = System.Drawing.Color.Gainsboro;
this.btn_usuario.CorPadrao = System.Drawing.Color.Gainsboro;
this.btn_usuario.Cursor = System.Windows.Forms.Cursors.Hand;
this.btn_usuario.Degrade = false;
this.btn_usuario.FlatAppearance.BorderColor = System.Drawing.Color.Red;
this.btn_usuario.FlatAppearance.BorderSize = 0;
this.btn_usuario.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btn_usuario.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btn_usuario.ForeColor = System.Drawing.Color.DodgerBlue;
this.btn_usuario.Image = ((System.Drawing.Image)(resources.GetObject("btn_usuario.Image")));
this.btn_usuario.Location = new System.Drawing.Point(7, 10);
this.btn_usuario.Name = "btn_usuario";
this.btn_usuario.Size = new System.Drawing.Size(29, 31);
this.btn_usuario.TabIndex = 1111;
this.btn_usuario.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
this.toolTip1.SetToolTip(this.btn_usuario, "Menu do usuário");
this.btn_usuario.UseVisualStyleBackColor = true;
this.btn_usuario.Click += new System.EventHandler(this.btn_informes_Click);
// 
// btnWelnozoWeb
// 
this.btnWelnozoWeb.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnWelnozoWeb.BackgroundImage")));
this.btnWelnozoWeb.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btnWelnozoWeb.CorClique = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btnWelnozoWeb.CorFim = System.Drawing.Color.Gainsboro;
this.btnWelnozoWeb.CorFocus = System.Drawing.Color.Gainsboro;
this.btnWelnozoWeb.CorHover = System.Drawing.Color.LightSkyBlue;
this.btnWelnozoWeb.CorInicio = System.Drawing.Color.Gainsboro;
this.btnWelnozoWeb.CorPadrao = System.Drawing.Color.Gainsboro;
this.btnWelnozoWeb.Cursor = System.Windows.Forms.Cursors.Hand;
this.btnWelnozoWeb.Degrade = true;
this.btnWelnozoWeb.Dock = System.Windows.Forms.DockStyle.Fill;
this.btnWelnozoWeb.FlatAppearance.BorderColor = System.Drawing.Color.Red;
this.btnWelnozoWeb.FlatAppearance.BorderSize = 0;
this.btnWelnozoWeb.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btnWelnozoWeb.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btnWelnozoWeb.ForeColor = System.Drawing.Color.DodgerBlue;
this.btnWelnozoWeb.Image = ((System.Drawing.Image)(resources.GetObject("btnWelnozoWeb.Image")));
this.btnWelnozoWeb.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
this.btnWelnozoWeb.Location = new System.Drawing.Point(0, 0);
this.btnWelnozoWeb.Name = "btnWelnozoWeb";
this.btnWelnozoWeb.Size = new System.Drawing.Size(39, 40);
this.btnWelnozoWeb.TabIndex = 1066;
this.btnWelnozoWeb.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
this.toolTip1.SetToolTip(this.btnWelnozoWeb, "Visitar o Prosolweb");
this.btnWelnozoWeb.UseVisualStyleBackColor = true;
this.btnWelnozoWeb.Click += new System.EventHandler(this.btnWelnozoWeb_Click);
// 
// btnWhatsapp
// 
this.btnWhatsapp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnWhatsapp.BackgroundImage")));
this.btnWhatsapp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btnWhatsapp.CorClique = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btnWhatsapp.CorFim = System.Drawing.Color.Gainsboro;
this.btnWhatsapp.CorFocus = System.Drawing.Color.Gainsboro;
this.btnWhatsapp.CorHover = System.Drawing.Color.LightSkyBlue;
this.btnWhatsapp.CorInicio = System.Drawing.Color.Gainsboro;
this.btnWhatsapp.CorPadrao = System.Drawing.Color.Gainsboro;
this.btnWhatsapp.Cursor = System.Windows.Forms.Cursors.Hand;
this.btnWhatsapp.Degrade = true;
this.btnWhatsapp.Dock = System.Windows.Forms.DockStyle.Fill;
this.btnWhatsapp.FlatAppearance.BorderColor = System.Drawing.Color.Red;
this.btnWhatsapp.FlatAppearance.BorderSize = 0;
this.btnWhatsapp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btnWhatsapp.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btnWhatsapp.ForeColor = System.Drawing.Color.DodgerBlue;
this.btnWhatsapp.Image = ((System.Drawing.Image)(resources.GetObject("btnWhatsapp.Image")));
this.btnWhatsapp.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
this.btnWhatsapp.Location = new System.Drawing.Point(0, 0);
this.btnWhatsapp.Name = "btnWhatsapp";
this.btnWhatsapp.Size = new System.Drawing.Size(39, 39);
this.btnWhatsapp.TabIndex = 1113;
this.btnWhatsapp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
this.toolTip1.SetToolTip(this.btnWhatsapp, "Acessar Whatsapp");
this.btnWhatsapp.UseVisualStyleBackColor = true;
this.btnWhatsapp.Click += new System.EventHandler(this.botaoGrad21_Click);
// 
// btn_fecha_menu
// 
this.btn_fecha_menu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
this.btn_fecha_menu.AutoSize = true;
this.btn_fecha_menu.BackColor = System.Drawing.Color.Transparent;
this.btn_fecha_menu.Cursor = System.Windows.Forms.Cursors.Hand;
this.btn_fecha_menu.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
this.btn_fecha_menu.ForeColor = System.Drawing.Color.DodgerBlue;
this.btn_fecha_menu.Location = new System.Drawing.Point(239, 4);
this.btn_fecha_menu.Name = "btn_fecha_menu";
this.btn_fecha_menu.Size = new System.Drawing.Size(16, 14);
this.btn_fecha_menu.TabIndex = 7;
this.btn_fecha_menu.Text = "X";
this.btn_fecha_menu.Click += new System.EventHandler(this.btn_fecha_menu_Click);
// 
// imageList1
// 
this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
this.imageList1.Images.SetKeyName(0, "businessman-working-online-with-a-laptop.png");
this.imageList1.Images.SetKeyName(1, "clipboard-with-pencil-.png");
this.imageList1.Images.SetKeyName(2, "financial-document.png");
this.imageList1.Images.SetKeyName(3, "magnifier-tool(2).png");
this.imageList1.Images.SetKeyName(4, "multiple-files.png");
this.imageList1.Images.SetKeyName(5, "seo-report.png");
this.imageList1.Images.SetKeyName(6, "icone_welnozo.png");
// 
// panel1
// 
this.panel1.BackColor = System.Drawing.Color.DodgerBlue;
this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
this.panel1.Location = new System.Drawing.Point(0, 0);
this.panel1.Name = "panel1";
this.panel1.Size = new System.Drawing.Size(1014, 8);
this.panel1.TabIndex = 1085;
this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
// 
// btn_versao
// 
this.btn_versao.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
this.btn_versao.AutoSize = true;
this.btn_versao.BackColor = System.Drawing.Color.Gainsboro;
this.btn_versao.ForeColor = System.Drawing.Color.DodgerBlue;
this.btn_versao.Location = new System.Drawing.Point(601, 14);
this.btn_versao.Name = "btn_versao";
this.btn_versao.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
this.btn_versao.Size = new System.Drawing.Size(91, 13);
this.btn_versao.TabIndex = 1093;
this.btn_versao.Text = "Versão: 5.2.24.42";
// 
// pictureBox12
// 
this.pictureBox12.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox12.Location = new System.Drawing.Point(-1, 7);
this.pictureBox12.Name = "pictureBox12";
this.pictureBox12.Size = new System.Drawing.Size(12, 53);
this.pictureBox12.TabIndex = 1095;
this.pictureBox12.TabStop = false;
// 
// btnInformes
// 
this.btnInformes.BackColor = System.Drawing.Color.DodgerBlue;
this.btnInformes.Cursor = System.Windows.Forms.Cursors.Hand;
this.btnInformes.Image = ((System.Drawing.Image)(resources.GetObject("btnInformes.Image")));
this.btnInformes.Location = new System.Drawing.Point(0, -1);
this.btnInformes.Name = "btnInformes";
this.btnInformes.Size = new System.Drawing.Size(40, 40);
this.btnInformes.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
this.btnInformes.TabIndex = 1094;
this.btnInformes.TabStop = false;
this.btnInformes.Click += new System.EventHandler(this.pic_aberto_Click);
// 
// timer1
// 
this.timer1.Interval = 60000;
this.timer1.Enabled = true;
this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
// 
// historico_bindingSource
// 
this.historico_bindingSource.DataMember = "dt_historico";
// 
// panel_atualizar
// 
this.panel_atualizar.AllowDrop = true;
this.panel_atualizar.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
this.panel_atualizar.Arredondamento_borda = 5;
this.panel_atualizar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(237)))), ((int)(((byte)(247)))));
this.panel_atualizar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
this.panel_atualizar.Controls.Add(this.pictureBox10);
this.panel_atualizar.Controls.Add(this.btnAtualizar);
this.panel_atualizar.Controls.Add(this.pictureBox18);
this.panel_atualizar.Cor_borda = System.Drawing.Color.DodgerBlue;
this.panel_atualizar.Cor_fundo = System.Drawing.Color.Gainsboro;
this.panel_atualizar.Font = new System.Drawing.Font("Verdana", 8.25F);
this.panel_atualizar.ForeColor = System.Drawing.Color.Navy;
this.panel_atualizar.largura_borda = 1;
this.panel_atualizar.Location = new System.Drawing.Point(585, 5);
this.panel_atualizar.Name = "panel_atualizar";
this.panel_atualizar.Size = new System.Drawing.Size(107, 36);
this.panel_atualizar.TabIndex = 1099;
this.panel_atualizar.Visible = false;
// 
// pictureBox10
// 
this.pictureBox10.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox10.Dock = System.Windows.Forms.DockStyle.Top;
this.pictureBox10.Location = new System.Drawing.Point(0, 0);
this.pictureBox10.Name = "pictureBox10";
this.pictureBox10.Size = new System.Drawing.Size(107, 4);
this.pictureBox10.TabIndex = 1097;
this.pictureBox10.TabStop = false;
// 
// pictureBox18
// 
this.pictureBox18.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox18.Location = new System.Drawing.Point(0, 410);
this.pictureBox18.Name = "pictureBox18";
this.pictureBox18.Size = new System.Drawing.Size(252, 22);
this.pictureBox18.TabIndex = 1064;
this.pictureBox18.TabStop = false;
// 
// panel_config
// 
this.panel_config.Arredondamento_borda = 10;
this.panel_config.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(237)))), ((int)(((byte)(247)))));
this.panel_config.Controls.Add(this.btnSalvaEmailLog);
this.panel_config.Controls.Add(this.txtEmailLog);
this.panel_config.Controls.Add(this.pictureBox29);
this.panel_config.Controls.Add(this.label6);
this.panel_config.Controls.Add(this.label2);
this.panel_config.Controls.Add(this.btnExcluiLogotipo);
this.panel_config.Controls.Add(this.btnLocLogotipo);
this.panel_config.Controls.Add(this.picLogotipo);
this.panel_config.Controls.Add(this.btnSalvaEmailCobranca);
this.panel_config.Controls.Add(this.lbl_fecha_config);
this.panel_config.Controls.Add(this.painel_com_bordas4);
this.panel_config.Controls.Add(this.btnAlterarSenha);
this.panel_config.Controls.Add(this.txtEmailCobranca);
this.panel_config.Controls.Add(this.pic_txt_email_cobranca);
this.panel_config.Controls.Add(this.label5);
this.panel_config.Controls.Add(this.btnOutrasConfig);
this.panel_config.Controls.Add(this.btnLiberaMenu);
this.panel_config.Controls.Add(this.pictureBox23);
this.panel_config.Cor_borda = System.Drawing.Color.DodgerBlue;
this.panel_config.Cor_fundo = System.Drawing.Color.Gainsboro;
this.panel_config.Font = new System.Drawing.Font("Verdana", 8.25F);
this.panel_config.ForeColor = System.Drawing.Color.Navy;
this.panel_config.largura_borda = 1;
this.panel_config.Location = new System.Drawing.Point(430, 69);
this.panel_config.Name = "panel_config";
this.panel_config.Size = new System.Drawing.Size(300, 440);
this.panel_config.TabIndex = 1102;
this.panel_config.Visible = false;
// 
// btnSalvaEmailLog
// 
this.btnSalvaEmailLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
this.btnSalvaEmailLog.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSalvaEmailLog.BackgroundImage")));
this.btnSalvaEmailLog.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btnSalvaEmailLog.CorClique = System.Drawing.Color.LightYellow;
this.btnSalvaEmailLog.CorFim = System.Drawing.Color.DodgerBlue;
this.btnSalvaEmailLog.CorFocus = System.Drawing.Color.DodgerBlue;
this.btnSalvaEmailLog.CorHover = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btnSalvaEmailLog.CorInicio = System.Drawing.Color.DodgerBlue;
this.btnSalvaEmailLog.CorPadrao = System.Drawing.Color.DodgerBlue;
this.btnSalvaEmailLog.Cursor = System.Windows.Forms.Cursors.Hand;
this.btnSalvaEmailLog.Degrade = false;
this.btnSalvaEmailLog.FlatAppearance.BorderColor = System.Drawing.Color.White;
this.btnSalvaEmailLog.FlatAppearance.BorderSize = 0;
this.btnSalvaEmailLog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btnSalvaEmailLog.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btnSalvaEmailLog.ForeColor = System.Drawing.Color.White;
this.btnSalvaEmailLog.Image = ((System.Drawing.Image)(resources.GetObject("btnSalvaEmailLog.Image")));
this.btnSalvaEmailLog.Location = new System.Drawing.Point(258, 241);
this.btnSalvaEmailLog.Name = "btnSalvaEmailLog";
this.btnSalvaEmailLog.Size = new System.Drawing.Size(38, 43);
this.btnSalvaEmailLog.TabIndex = 1119;
this.btnSalvaEmailLog.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
this.btnSalvaEmailLog.UseVisualStyleBackColor = true;
this.btnSalvaEmailLog.Click += new System.EventHandler(this.btnSalvaEmailLog_Click);
// 
// pictureBox29
// 
this.pictureBox29.BackColor = System.Drawing.Color.Gainsboro;
this.pictureBox29.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox29.Image")));
this.pictureBox29.Location = new System.Drawing.Point(3, 240);
this.pictureBox29.Name = "pictureBox29";
this.pictureBox29.Size = new System.Drawing.Size(294, 45);
this.pictureBox29.TabIndex = 1118;
this.pictureBox29.TabStop = false;
// 
// label6
// 
this.label6.AutoSize = true;
this.label6.BackColor = System.Drawing.Color.Gainsboro;
this.label6.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.label6.ForeColor = System.Drawing.Color.DodgerBlue;
this.label6.Location = new System.Drawing.Point(97, 218);
this.label6.Name = "label6";
this.label6.Size = new System.Drawing.Size(94, 13);
this.label6.TabIndex = 1117;
this.label6.Text = "E-Mail de Log";
// 
// label2
// 
this.label2.BackColor = System.Drawing.Color.DodgerBlue;
this.label2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.label2.ForeColor = System.Drawing.Color.White;
this.label2.Location = new System.Drawing.Point(112, 305);
this.label2.Name = "label2";
this.label2.Size = new System.Drawing.Size(83, 16);
this.label2.TabIndex = 1108;
this.label2.Text = "Logotipo";
this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
// 
// btnExcluiLogotipo
// 
this.btnExcluiLogotipo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
this.btnExcluiLogotipo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnExcluiLogotipo.BackgroundImage")));
this.btnExcluiLogotipo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btnExcluiLogotipo.CorClique = System.Drawing.Color.LightYellow;
this.btnExcluiLogotipo.CorFim = System.Drawing.Color.DodgerBlue;
this.btnExcluiLogotipo.CorFocus = System.Drawing.Color.DodgerBlue;
this.btnExcluiLogotipo.CorHover = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btnExcluiLogotipo.CorInicio = System.Drawing.Color.DodgerBlue;
this.btnExcluiLogotipo.CorPadrao = System.Drawing.Color.DodgerBlue;
this.btnExcluiLogotipo.Cursor = System.Windows.Forms.Cursors.Hand;
this.btnExcluiLogotipo.Degrade = false;
this.btnExcluiLogotipo.FlatAppearance.BorderColor = System.Drawing.Color.White;
this.btnExcluiLogotipo.FlatAppearance.BorderSize = 0;
this.btnExcluiLogotipo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btnExcluiLogotipo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btnExcluiLogotipo.ForeColor = System.Drawing.Color.White;
this.btnExcluiLogotipo.Image = ((System.Drawing.Image)(resources.GetObject("btnExcluiLogotipo.Image")));
this.btnExcluiLogotipo.Location = new System.Drawing.Point(155, 405);
this.btnExcluiLogotipo.Name = "btnExcluiLogotipo";
this.btnExcluiLogotipo.Size = new System.Drawing.Size(40, 25);
this.btnExcluiLogotipo.TabIndex = 1110;
this.btnExcluiLogotipo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
this.btnExcluiLogotipo.UseVisualStyleBackColor = true;
this.btnExcluiLogotipo.Click += new System.EventHandler(this.btnExcluiLogotipo_Click);
// 
// btnLocLogotipo
// 
this.btnLocLogotipo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
this.btnLocLogotipo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnLocLogotipo.BackgroundImage")));
this.btnLocLogotipo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btnLocLogotipo.CorClique = System.Drawing.Color.LightYellow;
this.btnLocLogotipo.CorFim = System.Drawing.Color.DodgerBlue;
this.btnLocLogotipo.CorFocus = System.Drawing.Color.DodgerBlue;
this.btnLocLogotipo.CorHover = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btnLocLogotipo.CorInicio = System.Drawing.Color.DodgerBlue;
this.btnLocLogotipo.CorPadrao = System.Drawing.Color.DodgerBlue;
this.btnLocLogotipo.Cursor = System.Windows.Forms.Cursors.Hand;
this.btnLocLogotipo.Degrade = false;
this.btnLocLogotipo.FlatAppearance.BorderColor = System.Drawing.Color.White;
this.btnLocLogotipo.FlatAppearance.BorderSize = 0;
this.btnLocLogotipo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btnLocLogotipo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btnLocLogotipo.ForeColor = System.Drawing.Color.White;
this.btnLocLogotipo.Image = ((System.Drawing.Image)(resources.GetObject("btnLocLogotipo.Image")));
this.btnLocLogotipo.Location = new System.Drawing.Point(112, 405);
this.btnLocLogotipo.Name = "btnLocLogotipo";
this.btnLocLogotipo.Size = new System.Drawing.Size(40, 25);
this.btnLocLogotipo.TabIndex = 1109;
this.btnLocLogotipo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
this.btnLocLogotipo.UseVisualStyleBackColor = true;
this.btnLocLogotipo.Click += new System.EventHandler(this.btnLocLogotipo_Click);
// 
// picLogotipo
// 
this.picLogotipo.BackColor = System.Drawing.Color.Gainsboro;
this.picLogotipo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
this.picLogotipo.Location = new System.Drawing.Point(112, 321);
this.picLogotipo.Name = "picLogotipo";
this.picLogotipo.Size = new System.Drawing.Size(83, 80);
this.picLogotipo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
this.picLogotipo.TabIndex = 1105;
this.picLogotipo.TabStop = false;
// 
// btnSalvaEmailCobranca
// 
this.btnSalvaEmailCobranca.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
this.btnSalvaEmailCobranca.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSalvaEmailCobranca.BackgroundImage")));
this.btnSalvaEmailCobranca.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btnSalvaEmailCobranca.CorClique = System.Drawing.Color.LightYellow;
this.btnSalvaEmailCobranca.CorFim = System.Drawing.Color.DodgerBlue;
this.btnSalvaEmailCobranca.CorFocus = System.Drawing.Color.DodgerBlue;
this.btnSalvaEmailCobranca.CorHover = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btnSalvaEmailCobranca.CorInicio = System.Drawing.Color.DodgerBlue;
this.btnSalvaEmailCobranca.CorPadrao = System.Drawing.Color.DodgerBlue;
this.btnSalvaEmailCobranca.Cursor = System.Windows.Forms.Cursors.Hand;
this.btnSalvaEmailCobranca.Degrade = false;
this.btnSalvaEmailCobranca.FlatAppearance.BorderColor = System.Drawing.Color.White;
this.btnSalvaEmailCobranca.FlatAppearance.BorderSize = 0;
this.btnSalvaEmailCobranca.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btnSalvaEmailCobranca.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btnSalvaEmailCobranca.ForeColor = System.Drawing.Color.White;
this.btnSalvaEmailCobranca.Image = ((System.Drawing.Image)(resources.GetObject("btnSalvaEmailCobranca.Image")));
this.btnSalvaEmailCobranca.Location = new System.Drawing.Point(258, 165);
this.btnSalvaEmailCobranca.Name = "btnSalvaEmailCobranca";
this.btnSalvaEmailCobranca.Size = new System.Drawing.Size(38, 43);
this.btnSalvaEmailCobranca.TabIndex = 1104;
this.btnSalvaEmailCobranca.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
this.btnSalvaEmailCobranca.UseVisualStyleBackColor = true;
this.btnSalvaEmailCobranca.Click += new System.EventHandler(this.btnSalvaEmailCobranca_Click);
// 
// painel_com_bordas4
// 
this.painel_com_bordas4.AllowDrop = true;
this.painel_com_bordas4.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
this.painel_com_bordas4.Arredondamento_borda = 10;
this.painel_com_bordas4.BackColor = System.Drawing.Color.Gainsboro;
this.painel_com_bordas4.Controls.Add(this.lbl_user_config);
this.painel_com_bordas4.Controls.Add(this.pictureBox25);
this.painel_com_bordas4.Cor_borda = System.Drawing.Color.DodgerBlue;
this.painel_com_bordas4.Cor_fundo = System.Drawing.Color.DodgerBlue;
this.painel_com_bordas4.Font = new System.Drawing.Font("Verdana", 8.25F);
this.painel_com_bordas4.ForeColor = System.Drawing.Color.Navy;
this.painel_com_bordas4.largura_borda = 2;
this.painel_com_bordas4.Location = new System.Drawing.Point(0, -7);
this.painel_com_bordas4.Name = "painel_com_bordas4";
this.painel_com_bordas4.Size = new System.Drawing.Size(227, 35);
this.painel_com_bordas4.TabIndex = 1102;
// 
// lbl_user_config
// 
this.lbl_user_config.BackColor = System.Drawing.Color.DodgerBlue;
this.lbl_user_config.ForeColor = System.Drawing.Color.White;
this.lbl_user_config.Location = new System.Drawing.Point(76, 16);
this.lbl_user_config.Name = "lbl_user_config";
this.lbl_user_config.Size = new System.Drawing.Size(147, 13);
this.lbl_user_config.TabIndex = 1093;
this.lbl_user_config.Text = "usuario";
this.lbl_user_config.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
// 
// pictureBox25
// 
this.pictureBox25.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox25.Location = new System.Drawing.Point(0, 410);
this.pictureBox25.Name = "pictureBox25";
this.pictureBox25.Size = new System.Drawing.Size(252, 22);
this.pictureBox25.TabIndex = 1064;
this.pictureBox25.TabStop = false;
// 
// btnAlterarSenha
// 
this.btnAlterarSenha.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
this.btnAlterarSenha.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAlterarSenha.BackgroundImage")));
this.btnAlterarSenha.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btnAlterarSenha.CorClique = System.Drawing.Color.LightYellow;
this.btnAlterarSenha.CorFim = System.Drawing.Color.DodgerBlue;
this.btnAlterarSenha.CorFocus = System.Drawing.Color.DodgerBlue;
this.btnAlterarSenha.CorHover = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btnAlterarSenha.CorInicio = System.Drawing.Color.DodgerBlue;
this.btnAlterarSenha.CorPadrao = System.Drawing.Color.DodgerBlue;
this.btnAlterarSenha.Cursor = System.Windows.Forms.Cursors.Hand;
this.btnAlterarSenha.Degrade = false;
this.btnAlterarSenha.FlatAppearance.BorderColor = System.Drawing.Color.White;
this.btnAlterarSenha.FlatAppearance.BorderSize = 0;
this.btnAlterarSenha.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btnAlterarSenha.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btnAlterarSenha.ForeColor = System.Drawing.Color.White;
this.btnAlterarSenha.Image = ((System.Drawing.Image)(resources.GetObject("btnAlterarSenha.Image")));
this.btnAlterarSenha.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
this.btnAlterarSenha.Location = new System.Drawing.Point(0, 37);
this.btnAlterarSenha.Name = "btnAlterarSenha";
this.btnAlterarSenha.Size = new System.Drawing.Size(300, 30);
this.btnAlterarSenha.TabIndex = 1085;
this.btnAlterarSenha.Text = "Alterar senha";
this.btnAlterarSenha.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
this.btnAlterarSenha.UseVisualStyleBackColor = true;
this.btnAlterarSenha.Click += new System.EventHandler(this.btnAlterarSenha_Click);
// 
// pic_txt_email_cobranca
// 
this.pic_txt_email_cobranca.BackColor = System.Drawing.Color.Gainsboro;
this.pic_txt_email_cobranca.Image = ((System.Drawing.Image)(resources.GetObject("pic_txt_email_cobranca.Image")));
this.pic_txt_email_cobranca.Location = new System.Drawing.Point(3, 164);
this.pic_txt_email_cobranca.Name = "pic_txt_email_cobranca";
this.pic_txt_email_cobranca.Size = new System.Drawing.Size(294, 45);
this.pic_txt_email_cobranca.TabIndex = 1097;
this.pic_txt_email_cobranca.TabStop = false;
// 
// label5
// 
this.label5.AutoSize = true;
this.label5.BackColor = System.Drawing.Color.Gainsboro;
this.label5.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.label5.ForeColor = System.Drawing.Color.DodgerBlue;
this.label5.Location = new System.Drawing.Point(97, 142);
this.label5.Name = "label5";
this.label5.Size = new System.Drawing.Size(112, 13);
this.label5.TabIndex = 1089;
this.label5.Text = "E-Mail Cobrança";
// 
// btnOutrasConfig
// 
this.btnOutrasConfig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
this.btnOutrasConfig.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOutrasConfig.BackgroundImage")));
this.btnOutrasConfig.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btnOutrasConfig.CorClique = System.Drawing.Color.LightYellow;
this.btnOutrasConfig.CorFim = System.Drawing.Color.DodgerBlue;
this.btnOutrasConfig.CorFocus = System.Drawing.Color.DodgerBlue;
this.btnOutrasConfig.CorHover = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btnOutrasConfig.CorInicio = System.Drawing.Color.DodgerBlue;
this.btnOutrasConfig.CorPadrao = System.Drawing.Color.DodgerBlue;
this.btnOutrasConfig.Cursor = System.Windows.Forms.Cursors.Hand;
this.btnOutrasConfig.Degrade = false;
this.btnOutrasConfig.FlatAppearance.BorderColor = System.Drawing.Color.White;
this.btnOutrasConfig.FlatAppearance.BorderSize = 0;
this.btnOutrasConfig.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btnOutrasConfig.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btnOutrasConfig.ForeColor = System.Drawing.Color.White;
this.btnOutrasConfig.Image = ((System.Drawing.Image)(resources.GetObject("btnOutrasConfig.Image")));
this.btnOutrasConfig.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
this.btnOutrasConfig.Location = new System.Drawing.Point(0, 68);
this.btnOutrasConfig.Name = "btnOutrasConfig";
this.btnOutrasConfig.Size = new System.Drawing.Size(300, 35);
this.btnOutrasConfig.TabIndex = 1087;
this.btnOutrasConfig.Text = "Configurações do usuário";
this.btnOutrasConfig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
this.btnOutrasConfig.UseVisualStyleBackColor = true;
this.btnOutrasConfig.Click += new System.EventHandler(this.btnOutrasConfig_Click_1);
// 
// btnLiberaMenu
// 
this.btnLiberaMenu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
this.btnLiberaMenu.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnLiberaMenu.BackgroundImage")));
this.btnLiberaMenu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btnLiberaMenu.CorClique = System.Drawing.Color.LightYellow;
this.btnLiberaMenu.CorFim = System.Drawing.Color.DodgerBlue;
this.btnLiberaMenu.CorFocus = System.Drawing.Color.DodgerBlue;
this.btnLiberaMenu.CorHover = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btnLiberaMenu.CorInicio = System.Drawing.Color.DodgerBlue;
this.btnLiberaMenu.CorPadrao = System.Drawing.Color.DodgerBlue;
this.btnLiberaMenu.Cursor = System.Windows.Forms.Cursors.Hand;
this.btnLiberaMenu.Degrade = false;
this.btnLiberaMenu.FlatAppearance.BorderColor = System.Drawing.Color.White;
this.btnLiberaMenu.FlatAppearance.BorderSize = 0;
this.btnLiberaMenu.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btnLiberaMenu.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btnLiberaMenu.ForeColor = System.Drawing.Color.White;
this.btnLiberaMenu.Image = ((System.Drawing.Image)(resources.GetObject("btnLiberaMenu.Image")));
this.btnLiberaMenu.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
this.btnLiberaMenu.Location = new System.Drawing.Point(0, 104);
this.btnLiberaMenu.Name = "btnLiberaMenu";
this.btnLiberaMenu.Size = new System.Drawing.Size(300, 30);
this.btnLiberaMenu.TabIndex = 1086;
this.btnLiberaMenu.Text = "Liberar menus";
this.btnLiberaMenu.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
this.btnLiberaMenu.UseVisualStyleBackColor = true;
this.btnLiberaMenu.Click += new System.EventHandler(this.btnLiberaMenu_Click);
// 
// pictureBox23
// 
this.pictureBox23.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox23.Location = new System.Drawing.Point(0, 410);
this.pictureBox23.Name = "pictureBox23";
this.pictureBox23.Size = new System.Drawing.Size(252, 22);
this.pictureBox23.TabIndex = 1064;
this.pictureBox23.TabStop = false;
// 
// panel_localiza
// 
this.panel_localiza.AllowDrop = true;
this.panel_localiza.Arredondamento_borda = 10;
this.panel_localiza.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(237)))), ((int)(((byte)(247)))));
this.panel_localiza.Controls.Add(this.lbl_fecha_pesquisa);
this.panel_localiza.Controls.Add(this.label3);
this.panel_localiza.Controls.Add(this.gridHist);
this.panel_localiza.Controls.Add(this.txtLocaliza);
this.panel_localiza.Controls.Add(this.pictureBox21);
this.panel_localiza.Controls.Add(this.pictureBox22);
this.panel_localiza.Cor_borda = System.Drawing.Color.DodgerBlue;
this.panel_localiza.Cor_fundo = System.Drawing.Color.Gainsboro;
this.panel_localiza.Font = new System.Drawing.Font("Verdana", 8.25F);
this.panel_localiza.ForeColor = System.Drawing.Color.Navy;
this.panel_localiza.largura_borda = 1;
this.panel_localiza.Location = new System.Drawing.Point(468, 96);
this.panel_localiza.Name = "panel_localiza";
this.panel_localiza.Size = new System.Drawing.Size(312, 197);
this.panel_localiza.TabIndex = 1101;
this.panel_localiza.Visible = false;
// 
// label3
// 
this.label3.BackColor = System.Drawing.Color.DodgerBlue;
this.label3.Dock = System.Windows.Forms.DockStyle.Top;
this.label3.ForeColor = System.Drawing.Color.White;
this.label3.Location = new System.Drawing.Point(0, 0);
this.label3.Name = "label3";
this.label3.Size = new System.Drawing.Size(312, 21);
this.label3.TabIndex = 1097;
this.label3.Text = "Localizar menu";
this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
// 
// gridHist
// 
this.gridHist.AllowUserToAddRows = false;
this.gridHist.AllowUserToDeleteRows = false;
this.gridHist.AlternateRowColor = System.Drawing.Color.AliceBlue;
dataGridViewCellStyle9.BackColor = System.Drawing.Color.LightCyan;
dataGridViewCellStyle9.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
dataGridViewCellStyle9.ForeColor = System.Drawing.Color.Navy;
dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.DeepSkyBlue;
dataGridViewCellStyle9.SelectionForeColor = System.Drawing.Color.White;
this.gridHist.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle9;
this.gridHist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
this.gridHist.AutoGenerateColumns = false;
this.gridHist.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
this.gridHist.BackgroundColor = System.Drawing.Color.Gainsboro;
this.gridHist.BorderStyle = System.Windows.Forms.BorderStyle.None;
this.gridHist.ColumnHeaderCor_Final = System.Drawing.Color.LightSkyBlue;
this.gridHist.ColumnHeaderCor_Inicial = System.Drawing.Color.DodgerBlue;
this.gridHist.ColumnHeaderForeColor = System.Drawing.Color.White;
dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
dataGridViewCellStyle11.BackColor = System.Drawing.Color.DodgerBlue;
dataGridViewCellStyle11.Font = new System.Drawing.Font("Verdana", 8.25F);
dataGridViewCellStyle11.ForeColor = System.Drawing.Color.White;
dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Highlight;
dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
this.gridHist.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle11;
this.gridHist.ColumnHeadersHeight = 18;
this.gridHist.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
this.colHistorico});
this.gridHist.colunas_decimais = null;
this.gridHist.colunas_numerico = null;
this.gridHist.DataSource = this.historico_bindingSource;
dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
dataGridViewCellStyle13.BackColor = System.Drawing.Color.White;
dataGridViewCellStyle13.Font = new System.Drawing.Font("Verdana", 8.25F);
dataGridViewCellStyle13.ForeColor = System.Drawing.Color.Navy;
dataGridViewCellStyle13.SelectionBackColor = System.Drawing.Color.LightBlue;
dataGridViewCellStyle13.SelectionForeColor = System.Drawing.Color.White;
dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
this.gridHist.DefaultCellStyle = dataGridViewCellStyle13;
this.gridHist.EnableHeadersVisualStyles = false;
this.gridHist.GridColor = System.Drawing.Color.Gainsboro;
this.gridHist.Location = new System.Drawing.Point(8, 83);
this.gridHist.Max_de_linhas = 4;
this.gridHist.Name = "gridHist";
this.gridHist.ReadOnly = true;
this.gridHist.RowHeaderCor_Final = System.Drawing.Color.DodgerBlue;
this.gridHist.RowHeaderCor_Inicial = System.Drawing.Color.LightSkyBlue;
dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
dataGridViewCellStyle14.BackColor = System.Drawing.Color.DeepSkyBlue;
dataGridViewCellStyle14.Font = new System.Drawing.Font("Verdana", 8.25F);
dataGridViewCellStyle14.ForeColor = System.Drawing.Color.White;
dataGridViewCellStyle14.SelectionBackColor = System.Drawing.Color.DeepSkyBlue;
dataGridViewCellStyle14.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
this.gridHist.RowHeadersDefaultCellStyle = dataGridViewCellStyle14;
this.gridHist.RowHeadersVisible = false;
this.gridHist.RowHeadersWidth = 23;
this.gridHist.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
this.gridHist.Size = new System.Drawing.Size(294, 108);
this.gridHist.TabIndex = 1066;
this.gridHist.texto_maiusculo = true;
this.gridHist.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridHist_CellClick);
this.gridHist.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.gridHist_PreviewKeyDown);
// 
// colHistorico
// 
this.colHistorico.ActiveLinkColor = System.Drawing.Color.Navy;
this.colHistorico.DataPropertyName = "historico";
this.colHistorico.HeaderText = "Histórico";
this.colHistorico.LinkColor = System.Drawing.Color.Navy;
this.colHistorico.Name = "colHistorico";
this.colHistorico.ReadOnly = true;
this.colHistorico.Resizable = System.Windows.Forms.DataGridViewTriState.True;
this.colHistorico.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
this.colHistorico.VisitedLinkColor = System.Drawing.Color.Navy;
// 
// txtLocaliza
// 
this.txtLocaliza.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
this.txtLocaliza.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
this.txtLocaliza.BorderStyle = System.Windows.Forms.BorderStyle.None;
this.txtLocaliza.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
this.txtLocaliza.ForeColor = System.Drawing.Color.DodgerBlue;
this.txtLocaliza.Location = new System.Drawing.Point(18, 44);
this.txtLocaliza.Name = "txtLocaliza";
this.txtLocaliza.Size = new System.Drawing.Size(272, 15);
this.txtLocaliza.TabIndex = 1065;
this.txtLocaliza.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txtLocaliza_PreviewKeyDown);
// 
// pictureBox21
// 
this.pictureBox21.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox21.Location = new System.Drawing.Point(0, 410);
this.pictureBox21.Name = "pictureBox21";
this.pictureBox21.Size = new System.Drawing.Size(252, 22);
this.pictureBox21.TabIndex = 1064;
this.pictureBox21.TabStop = false;
// 
// pictureBox22
// 
this.pictureBox22.BackColor = System.Drawing.Color.Gainsboro;
this.pictureBox22.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox22.Image")));
this.pictureBox22.Location = new System.Drawing.Point(8, 27);
this.pictureBox22.Name = "pictureBox22";
this.pictureBox22.Size = new System.Drawing.Size(294, 45);
this.pictureBox22.TabIndex = 1096;
this.pictureBox22.TabStop = false;
// 
// panel_pesquisa
// 
this.panel_pesquisa.AllowDrop = true;
this.panel_pesquisa.Arredondamento_borda = 5;
this.panel_pesquisa.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(237)))), ((int)(((byte)(247)))));
this.panel_pesquisa.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
this.panel_pesquisa.Controls.Add(this.pictureBox13);
this.panel_pesquisa.Controls.Add(this.btn_pesquisa);
this.panel_pesquisa.Controls.Add(this.pictureBox8);
this.panel_pesquisa.Cor_borda = System.Drawing.Color.DodgerBlue;
this.panel_pesquisa.Cor_fundo = System.Drawing.Color.Gainsboro;
this.panel_pesquisa.Font = new System.Drawing.Font("Verdana", 8.25F);
this.panel_pesquisa.ForeColor = System.Drawing.Color.Navy;
this.panel_pesquisa.largura_borda = 1;
this.panel_pesquisa.Location = new System.Drawing.Point(190, 0);
this.panel_pesquisa.Name = "panel_pesquisa";
this.panel_pesquisa.Size = new System.Drawing.Size(41, 41);
this.panel_pesquisa.TabIndex = 1093;
// 
// pictureBox13
// 
this.pictureBox13.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox13.Location = new System.Drawing.Point(-4, -1);
this.pictureBox13.Name = "pictureBox13";
this.pictureBox13.Size = new System.Drawing.Size(53, 10);
this.pictureBox13.TabIndex = 1095;
this.pictureBox13.TabStop = false;
// 
// pictureBox8
// 
this.pictureBox8.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox8.Location = new System.Drawing.Point(0, 410);
this.pictureBox8.Name = "pictureBox8";
this.pictureBox8.Size = new System.Drawing.Size(252, 22);
this.pictureBox8.TabIndex = 1064;
this.pictureBox8.TabStop = false;
// 
// panel_atalhos
// 
this.panel_atalhos.AllowDrop = true;
this.panel_atalhos.Arredondamento_borda = 5;
this.panel_atalhos.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(237)))), ((int)(((byte)(247)))));
this.panel_atalhos.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
this.panel_atalhos.Controls.Add(this.pictureBox14);
this.panel_atalhos.Controls.Add(this.pictureBox9);
this.panel_atalhos.Controls.Add(this.btn_atalhos);
this.panel_atalhos.Cor_borda = System.Drawing.Color.DodgerBlue;
this.panel_atalhos.Cor_fundo = System.Drawing.Color.Gainsboro;
this.panel_atalhos.Font = new System.Drawing.Font("Verdana", 8.25F);
this.panel_atalhos.ForeColor = System.Drawing.Color.Navy;
this.panel_atalhos.largura_borda = 1;
this.panel_atalhos.Location = new System.Drawing.Point(230, 0);
this.panel_atalhos.Name = "panel_atalhos";
this.panel_atalhos.Size = new System.Drawing.Size(70, 41);
this.panel_atalhos.TabIndex = 1094;
// 
// pictureBox14
// 
this.pictureBox14.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox14.Location = new System.Drawing.Point(1, -1);
this.pictureBox14.Name = "pictureBox14";
this.pictureBox14.Size = new System.Drawing.Size(70, 10);
this.pictureBox14.TabIndex = 1096;
this.pictureBox14.TabStop = false;
// 
// pictureBox9
// 
this.pictureBox9.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox9.Location = new System.Drawing.Point(0, 410);
this.pictureBox9.Name = "pictureBox9";
this.pictureBox9.Size = new System.Drawing.Size(252, 22);
this.pictureBox9.TabIndex = 1064;
this.pictureBox9.TabStop = false;
// 
// panel_help
// 
this.panel_help.AllowDrop = true;
this.panel_help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
this.panel_help.Arredondamento_borda = 5;
this.panel_help.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(237)))), ((int)(((byte)(247)))));
this.panel_help.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
this.panel_help.Controls.Add(this.pictureBox15);
this.panel_help.Controls.Add(this.pictureBox3);
this.panel_help.Controls.Add(this.btn_suporte);
this.panel_help.Cor_borda = System.Drawing.Color.DodgerBlue;
this.panel_help.Cor_fundo = System.Drawing.Color.Gainsboro;
this.panel_help.Font = new System.Drawing.Font("Verdana", 8.25F);
this.panel_help.ForeColor = System.Drawing.Color.Navy;
this.panel_help.largura_borda = 1;
this.panel_help.Location = new System.Drawing.Point(728, 0);
this.panel_help.Name = "panel_help";
this.panel_help.Size = new System.Drawing.Size(41, 41);
this.panel_help.TabIndex = 1090;
// 
// pictureBox15
// 
this.pictureBox15.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox15.Location = new System.Drawing.Point(-6, -1);
this.pictureBox15.Name = "pictureBox15";
this.pictureBox15.Size = new System.Drawing.Size(53, 10);
this.pictureBox15.TabIndex = 1096;
this.pictureBox15.TabStop = false;
// 
// pictureBox3
// 
this.pictureBox3.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox3.Location = new System.Drawing.Point(0, 410);
this.pictureBox3.Name = "pictureBox3";
this.pictureBox3.Size = new System.Drawing.Size(252, 22);
this.pictureBox3.TabIndex = 1064;
this.pictureBox3.TabStop = false;
// 
// panel_info
// 
this.panel_info.AllowDrop = true;
this.panel_info.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
this.panel_info.Arredondamento_borda = 5;
this.panel_info.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(237)))), ((int)(((byte)(247)))));
this.panel_info.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
this.panel_info.Controls.Add(this.btn_usuario);
this.panel_info.Controls.Add(this.pictureBox16);
this.panel_info.Controls.Add(this.pictureBox2);
this.panel_info.Cor_borda = System.Drawing.Color.DodgerBlue;
this.panel_info.Cor_fundo = System.Drawing.Color.Gainsboro;
this.panel_info.Font = new System.Drawing.Font("Verdana", 8.25F);
this.panel_info.ForeColor = System.Drawing.Color.Navy;
this.panel_info.largura_borda = 1;
this.panel_info.Location = new System.Drawing.Point(768, 0);
this.panel_info.Name = "panel_info";
this.panel_info.Size = new System.Drawing.Size(41, 41);
this.panel_info.TabIndex = 1091;
// 
// pictureBox16
// 
this.pictureBox16.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox16.Location = new System.Drawing.Point(-6, -1);
this.pictureBox16.Name = "pictureBox16";
this.pictureBox16.Size = new System.Drawing.Size(53, 10);
this.pictureBox16.TabIndex = 1096;
this.pictureBox16.TabStop = false;
// 
// pictureBox2
// 
this.pictureBox2.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox2.Location = new System.Drawing.Point(0, 410);
this.pictureBox2.Name = "pictureBox2";
this.pictureBox2.Size = new System.Drawing.Size(252, 22);
this.pictureBox2.TabIndex = 1064;
this.pictureBox2.TabStop = false;
// 
// panel_calculadora
// 
this.panel_calculadora.AllowDrop = true;
this.panel_calculadora.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
this.panel_calculadora.Arredondamento_borda = 5;
this.panel_calculadora.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(237)))), ((int)(((byte)(247)))));
this.panel_calculadora.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
this.panel_calculadora.Controls.Add(this.pictureBox17);
this.panel_calculadora.Controls.Add(this.btn_calculadora);
this.panel_calculadora.Controls.Add(this.pictureBox4);
this.panel_calculadora.Cor_borda = System.Drawing.Color.DodgerBlue;
this.panel_calculadora.Cor_fundo = System.Drawing.Color.Gainsboro;
this.panel_calculadora.Font = new System.Drawing.Font("Verdana", 8.25F);
this.panel_calculadora.ForeColor = System.Drawing.Color.Navy;
this.panel_calculadora.largura_borda = 1;
this.panel_calculadora.Location = new System.Drawing.Point(808, 0);
this.panel_calculadora.Name = "panel_calculadora";
this.panel_calculadora.Size = new System.Drawing.Size(41, 41);
this.panel_calculadora.TabIndex = 1092;
// 
// pictureBox17
// 
this.pictureBox17.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox17.Location = new System.Drawing.Point(-6, -1);
this.pictureBox17.Name = "pictureBox17";
this.pictureBox17.Size = new System.Drawing.Size(53, 10);
this.pictureBox17.TabIndex = 1096;
this.pictureBox17.TabStop = false;
// 
// pictureBox4
// 
this.pictureBox4.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox4.Location = new System.Drawing.Point(0, 410);
this.pictureBox4.Name = "pictureBox4";
this.pictureBox4.Size = new System.Drawing.Size(252, 22);
this.pictureBox4.TabIndex = 1064;
this.pictureBox4.TabStop = false;
// 
// panel_logo
// 
this.panel_logo.AllowDrop = true;
this.panel_logo.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
this.panel_logo.Arredondamento_borda = 15;
this.panel_logo.BackColor = System.Drawing.Color.Gainsboro;
this.panel_logo.Controls.Add(this.pictureBox6);
this.panel_logo.Controls.Add(this.pictureBox7);
this.panel_logo.Cor_borda = System.Drawing.Color.DodgerBlue;
this.panel_logo.Cor_fundo = System.Drawing.Color.DodgerBlue;
this.panel_logo.Font = new System.Drawing.Font("Verdana", 8.25F);
this.panel_logo.ForeColor = System.Drawing.Color.Navy;
this.panel_logo.largura_borda = 2;
this.panel_logo.Location = new System.Drawing.Point(425, -20);
this.panel_logo.Name = "panel_logo";
this.panel_logo.Size = new System.Drawing.Size(154, 54);
this.panel_logo.TabIndex = 1092;
// 
// pictureBox6
// 
this.pictureBox6.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox6.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox6.Image")));
this.pictureBox6.Location = new System.Drawing.Point(4, 23);
this.pictureBox6.Name = "pictureBox6";
this.pictureBox6.Size = new System.Drawing.Size(133, 27);
this.pictureBox6.TabIndex = 1093;
this.pictureBox6.TabStop = false;
// 
// pictureBox7
// 
this.pictureBox7.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox7.Location = new System.Drawing.Point(0, 410);
this.pictureBox7.Name = "pictureBox7";
this.pictureBox7.Size = new System.Drawing.Size(252, 22);
this.pictureBox7.TabIndex = 1064;
this.pictureBox7.TabStop = false;
// 
// panel_topo
// 
this.panel_topo.AllowDrop = true;
this.panel_topo.Arredondamento_borda = 1;
this.panel_topo.BackColor = System.Drawing.Color.Transparent;
this.panel_topo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
this.panel_topo.Controls.Add(this.btn_logoff);
this.panel_topo.Controls.Add(this.lbl_bemvindo);
this.panel_topo.Controls.Add(this.pictureBox11);
this.panel_topo.Controls.Add(this.lbl_ultimo_acesso);
this.panel_topo.Cor_borda = System.Drawing.Color.DodgerBlue;
this.panel_topo.Cor_fundo = System.Drawing.Color.Gainsboro;
this.panel_topo.Dock = System.Windows.Forms.DockStyle.Top;
this.panel_topo.Font = new System.Drawing.Font("Verdana", 8.25F);
this.panel_topo.ForeColor = System.Drawing.Color.Navy;
this.panel_topo.largura_borda = 1;
this.panel_topo.Location = new System.Drawing.Point(0, 8);
this.panel_topo.Name = "panel_topo";
this.panel_topo.Size = new System.Drawing.Size(1014, 27);
this.panel_topo.TabIndex = 1095;
// 
// lbl_bemvindo
// 
this.lbl_bemvindo.BackColor = System.Drawing.Color.Gainsboro;
this.lbl_bemvindo.ForeColor = System.Drawing.Color.DodgerBlue;
this.lbl_bemvindo.Location = new System.Drawing.Point(69, 1);
this.lbl_bemvindo.Name = "lbl_bemvindo";
this.lbl_bemvindo.Size = new System.Drawing.Size(215, 25);
this.lbl_bemvindo.TabIndex = 1092;
this.lbl_bemvindo.Text = "Bem vindo!";
this.lbl_bemvindo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
// 
// pictureBox11
// 
this.pictureBox11.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox11.Location = new System.Drawing.Point(0, 410);
this.pictureBox11.Name = "pictureBox11";
this.pictureBox11.Size = new System.Drawing.Size(252, 22);
this.pictureBox11.TabIndex = 1064;
this.pictureBox11.TabStop = false;
// 
// lbl_ultimo_acesso
// 
this.lbl_ultimo_acesso.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
this.lbl_ultimo_acesso.BackColor = System.Drawing.Color.Gainsboro;
this.lbl_ultimo_acesso.Font = new System.Drawing.Font("Verdana", 7.5F);
this.lbl_ultimo_acesso.ForeColor = System.Drawing.Color.DodgerBlue;
this.lbl_ultimo_acesso.Location = new System.Drawing.Point(863, 2);
this.lbl_ultimo_acesso.Name = "lbl_ultimo_acesso";
this.lbl_ultimo_acesso.Size = new System.Drawing.Size(112, 22);
this.lbl_ultimo_acesso.TabIndex = 1099;
this.lbl_ultimo_acesso.Text = "Último acesso em:\r\n 07/03/2016 16:00";
// 
// panel_menu
// 
this.panel_menu.AllowDrop = true;
this.panel_menu.Arredondamento_borda = 1;
this.panel_menu.BackColor = System.Drawing.Color.Gainsboro;
this.panel_menu.Controls.Add(this.listView1);
this.panel_menu.Controls.Add(this.pictureBox19);
this.panel_menu.Controls.Add(this.painel_com_bordas2);
this.panel_menu.Controls.Add(this.btn_fecha_menu);
this.panel_menu.Cor_borda = System.Drawing.Color.DodgerBlue;
this.panel_menu.Cor_fundo = System.Drawing.Color.Gainsboro;
this.panel_menu.Font = new System.Drawing.Font("Verdana", 8.25F);
this.panel_menu.ForeColor = System.Drawing.Color.Navy;
this.panel_menu.largura_borda = 1;
this.panel_menu.Location = new System.Drawing.Point(155, 90);
this.panel_menu.Name = "panel_menu";
this.panel_menu.Size = new System.Drawing.Size(256, 354);
this.panel_menu.TabIndex = 1084;
this.panel_menu.Visible = false;
// 
// listView1
// 
this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
this.listView1.BackColor = System.Drawing.Color.White;
this.listView1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listView1.BackgroundImage")));
this.listView1.BackgroundImageTiled = true;
this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
this.listView1.Cursor = System.Windows.Forms.Cursors.Hand;
this.listView1.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.listView1.ForeColor = System.Drawing.Color.DodgerBlue;
this.listView1.FullRowSelect = true;
this.listView1.GridLines = true;
this.listView1.HideSelection = false;
this.listView1.Location = new System.Drawing.Point(2, 29);
this.listView1.MultiSelect = false;
this.listView1.Name = "listView1";
this.listView1.Size = new System.Drawing.Size(253, 323);
this.listView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
this.listView1.StateImageList = this.imageList1;
this.listView1.TabIndex = 6;
this.listView1.TileSize = new System.Drawing.Size(228, 25);
this.listView1.UseCompatibleStateImageBehavior = false;
this.listView1.View = System.Windows.Forms.View.Tile;
this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
this.listView1.Leave += new System.EventHandler(this.listView1_Leave);
// 
// pictureBox19
// 
this.pictureBox19.BackColor = System.Drawing.Color.White;
this.pictureBox19.Location = new System.Drawing.Point(1, 1);
this.pictureBox19.Name = "pictureBox19";
this.pictureBox19.Size = new System.Drawing.Size(30, 35);
this.pictureBox19.TabIndex = 1101;
this.pictureBox19.TabStop = false;
// 
// painel_com_bordas2
// 
this.painel_com_bordas2.AllowDrop = true;
this.painel_com_bordas2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
this.painel_com_bordas2.Arredondamento_borda = 10;
this.painel_com_bordas2.BackColor = System.Drawing.Color.Gainsboro;
this.painel_com_bordas2.Controls.Add(this.lbl_menu);
this.painel_com_bordas2.Controls.Add(this.pictureBox20);
this.painel_com_bordas2.Cor_borda = System.Drawing.Color.DodgerBlue;
this.painel_com_bordas2.Cor_fundo = System.Drawing.Color.DodgerBlue;
this.painel_com_bordas2.Font = new System.Drawing.Font("Verdana", 8.25F);
this.painel_com_bordas2.ForeColor = System.Drawing.Color.Navy;
this.painel_com_bordas2.largura_borda = 2;
this.painel_com_bordas2.Location = new System.Drawing.Point(47, -21);
this.painel_com_bordas2.Name = "painel_com_bordas2";
this.painel_com_bordas2.Size = new System.Drawing.Size(154, 48);
this.painel_com_bordas2.TabIndex = 1101;
// 
// lbl_menu
// 
this.lbl_menu.BackColor = System.Drawing.Color.DodgerBlue;
this.lbl_menu.ForeColor = System.Drawing.Color.White;
this.lbl_menu.Location = new System.Drawing.Point(3, 27);
this.lbl_menu.Name = "lbl_menu";
this.lbl_menu.Size = new System.Drawing.Size(148, 13);
this.lbl_menu.TabIndex = 1093;
this.lbl_menu.Text = "Bem vindo!";
this.lbl_menu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
// 
// pictureBox20
// 
this.pictureBox20.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox20.Location = new System.Drawing.Point(0, 410);
this.pictureBox20.Name = "pictureBox20";
this.pictureBox20.Size = new System.Drawing.Size(252, 22);
this.pictureBox20.TabIndex = 1064;
this.pictureBox20.TabStop = false;
// 
// panel_lateral
// 
this.panel_lateral.AllowDrop = true;
this.panel_lateral.Arredondamento_borda = 10;
this.panel_lateral.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(237)))), ((int)(((byte)(247)))));
this.panel_lateral.Controls.Add(this.pictureBox1);
this.panel_lateral.Controls.Add(this.panel_botao_menus);
this.panel_lateral.Controls.Add(this.link_site);
this.panel_lateral.Controls.Add(this.label1);
this.panel_lateral.Controls.Add(this.pic_fone);
this.panel_lateral.Cor_borda = System.Drawing.Color.DodgerBlue;
this.panel_lateral.Cor_fundo = System.Drawing.Color.DodgerBlue;
this.panel_lateral.Font = new System.Drawing.Font("Verdana", 8.25F);
this.panel_lateral.ForeColor = System.Drawing.Color.Navy;
this.panel_lateral.largura_borda = 2;
this.panel_lateral.Location = new System.Drawing.Point(0, 0);
this.panel_lateral.Name = "panel_lateral";
this.panel_lateral.Size = new System.Drawing.Size(143, 322);
this.panel_lateral.TabIndex = 1082;
this.panel_lateral.SizeChanged += new System.EventHandler(this.panel1_SizeChanged);
this.panel_lateral.Click += new System.EventHandler(this.panel1_Click);
this.panel_lateral.MouseEnter += new System.EventHandler(this.panel_lateral_MouseEnter);
this.panel_lateral.MouseHover += new System.EventHandler(this.panel_lateral_MouseHover);
this.panel_lateral.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Ge_00_00_MouseMove);
// 
// pictureBox1
// 
this.pictureBox1.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox1.Location = new System.Drawing.Point(0, 410);
this.pictureBox1.Name = "pictureBox1";
this.pictureBox1.Size = new System.Drawing.Size(252, 22);
this.pictureBox1.TabIndex = 1064;
this.pictureBox1.TabStop = false;
// 
// panel_botao_menus
// 
this.panel_botao_menus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
this.panel_botao_menus.BackColor = System.Drawing.Color.Transparent;
this.panel_botao_menus.Controls.Add(this.btn_menu_welnozo);
this.panel_botao_menus.Controls.Add(this.btn_menu_relatorios);
this.panel_botao_menus.Controls.Add(this.btn_menu_pesquisa);
this.panel_botao_menus.Controls.Add(this.btn_menu_notas);
this.panel_botao_menus.Controls.Add(this.btn_menu_movimentos);
this.panel_botao_menus.Controls.Add(this.btn_menu_diversos);
this.panel_botao_menus.Controls.Add(this.btn_menu_cadastros);
this.panel_botao_menus.Location = new System.Drawing.Point(4, 124);
this.panel_botao_menus.Name = "panel_botao_menus";
this.panel_botao_menus.Size = new System.Drawing.Size(137, 189);
this.panel_botao_menus.TabIndex = 1083;
// 
// btn_menu_welnozo
// 
this.btn_menu_welnozo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_menu_welnozo.BackgroundImage")));
this.btn_menu_welnozo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btn_menu_welnozo.CorClique = System.Drawing.Color.LightYellow;
this.btn_menu_welnozo.CorFim = System.Drawing.Color.DodgerBlue;
this.btn_menu_welnozo.CorFocus = System.Drawing.Color.DodgerBlue;
this.btn_menu_welnozo.CorHover = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btn_menu_welnozo.CorInicio = System.Drawing.Color.DodgerBlue;
this.btn_menu_welnozo.CorPadrao = System.Drawing.Color.DodgerBlue;
this.btn_menu_welnozo.Cursor = System.Windows.Forms.Cursors.Hand;
this.btn_menu_welnozo.Degrade = true;
this.btn_menu_welnozo.Dock = System.Windows.Forms.DockStyle.Top;
this.btn_menu_welnozo.FlatAppearance.BorderColor = System.Drawing.Color.White;
this.btn_menu_welnozo.FlatAppearance.BorderSize = 0;
this.btn_menu_welnozo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btn_menu_welnozo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btn_menu_welnozo.ForeColor = System.Drawing.Color.White;
this.btn_menu_welnozo.Image = ((System.Drawing.Image)(resources.GetObject("btn_menu_welnozo.Image")));
this.btn_menu_welnozo.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
this.btn_menu_welnozo.Location = new System.Drawing.Point(0, 156);
this.btn_menu_welnozo.Name = "btn_menu_welnozo";
this.btn_menu_welnozo.Size = new System.Drawing.Size(137, 26);
this.btn_menu_welnozo.TabIndex = 1090;
this.btn_menu_welnozo.Text = "MENUS WELNOZO";
this.btn_menu_welnozo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
this.btn_menu_welnozo.UseVisualStyleBackColor = true;
this.btn_menu_welnozo.Visible = false;
this.btn_menu_welnozo.Click += new System.EventHandler(this.btn_menu_cadastros_Click);
this.btn_menu_welnozo.MouseHover += new System.EventHandler(this.panel_lateral_MouseHover);
// 
// btn_menu_relatorios
// 
this.btn_menu_relatorios.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_menu_relatorios.BackgroundImage")));
this.btn_menu_relatorios.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btn_menu_relatorios.CorClique = System.Drawing.Color.LightYellow;
this.btn_menu_relatorios.CorFim = System.Drawing.Color.DodgerBlue;
this.btn_menu_relatorios.CorFocus = System.Drawing.Color.DodgerBlue;
this.btn_menu_relatorios.CorHover = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btn_menu_relatorios.CorInicio = System.Drawing.Color.DodgerBlue;
this.btn_menu_relatorios.CorPadrao = System.Drawing.Color.DodgerBlue;
this.btn_menu_relatorios.Cursor = System.Windows.Forms.Cursors.Hand;
this.btn_menu_relatorios.Degrade = true;
this.btn_menu_relatorios.Dock = System.Windows.Forms.DockStyle.Top;
this.btn_menu_relatorios.FlatAppearance.BorderColor = System.Drawing.Color.DodgerBlue;
this.btn_menu_relatorios.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btn_menu_relatorios.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btn_menu_relatorios.ForeColor = System.Drawing.Color.White;
this.btn_menu_relatorios.Image = ((System.Drawing.Image)(resources.GetObject("btn_menu_relatorios.Image")));
this.btn_menu_relatorios.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
this.btn_menu_relatorios.Location = new System.Drawing.Point(0, 130);
this.btn_menu_relatorios.Name = "btn_menu_relatorios";
this.btn_menu_relatorios.Size = new System.Drawing.Size(137, 26);
this.btn_menu_relatorios.TabIndex = 1089;
this.btn_menu_relatorios.Text = "RELATÓRIO";
this.btn_menu_relatorios.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
this.btn_menu_relatorios.UseVisualStyleBackColor = true;
this.btn_menu_relatorios.Visible = false;
this.btn_menu_relatorios.Click += new System.EventHandler(this.btn_menu_cadastros_Click);
// 
// btn_menu_pesquisa
// 
this.btn_menu_pesquisa.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_menu_pesquisa.BackgroundImage")));
this.btn_menu_pesquisa.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btn_menu_pesquisa.CorClique = System.Drawing.Color.LightYellow;
this.btn_menu_pesquisa.CorFim = System.Drawing.Color.DodgerBlue;
this.btn_menu_pesquisa.CorFocus = System.Drawing.Color.DodgerBlue;
this.btn_menu_pesquisa.CorHover = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btn_menu_pesquisa.CorInicio = System.Drawing.Color.DodgerBlue;
this.btn_menu_pesquisa.CorPadrao = System.Drawing.Color.DodgerBlue;
this.btn_menu_pesquisa.Cursor = System.Windows.Forms.Cursors.Hand;
this.btn_menu_pesquisa.Degrade = true;
this.btn_menu_pesquisa.Dock = System.Windows.Forms.DockStyle.Top;
this.btn_menu_pesquisa.FlatAppearance.BorderColor = System.Drawing.Color.White;
this.btn_menu_pesquisa.FlatAppearance.BorderSize = 0;
this.btn_menu_pesquisa.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btn_menu_pesquisa.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btn_menu_pesquisa.ForeColor = System.Drawing.Color.White;
this.btn_menu_pesquisa.Image = ((System.Drawing.Image)(resources.GetObject("btn_menu_pesquisa.Image")));
this.btn_menu_pesquisa.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
this.btn_menu_pesquisa.Location = new System.Drawing.Point(0, 104);
this.btn_menu_pesquisa.Name = "btn_menu_pesquisa";
this.btn_menu_pesquisa.Size = new System.Drawing.Size(137, 26);
this.btn_menu_pesquisa.TabIndex = 1088;
this.btn_menu_pesquisa.Text = "PESQUISAR";
this.btn_menu_pesquisa.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
this.btn_menu_pesquisa.UseVisualStyleBackColor = true;
this.btn_menu_pesquisa.Visible = false;
this.btn_menu_pesquisa.Click += new System.EventHandler(this.btn_menu_cadastros_Click);
// 
// btn_menu_notas
// 
this.btn_menu_notas.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_menu_notas.BackgroundImage")));
this.btn_menu_notas.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btn_menu_notas.CorClique = System.Drawing.Color.LightYellow;
this.btn_menu_notas.CorFim = System.Drawing.Color.DodgerBlue;
this.btn_menu_notas.CorFocus = System.Drawing.Color.DodgerBlue;
this.btn_menu_notas.CorHover = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btn_menu_notas.CorInicio = System.Drawing.Color.DodgerBlue;
this.btn_menu_notas.CorPadrao = System.Drawing.Color.DodgerBlue;
this.btn_menu_notas.Cursor = System.Windows.Forms.Cursors.Hand;
this.btn_menu_notas.Degrade = true;
this.btn_menu_notas.Dock = System.Windows.Forms.DockStyle.Top;
this.btn_menu_notas.FlatAppearance.BorderColor = System.Drawing.Color.DodgerBlue;
this.btn_menu_notas.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btn_menu_notas.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btn_menu_notas.ForeColor = System.Drawing.Color.White;
this.btn_menu_notas.Image = ((System.Drawing.Image)(resources.GetObject("btn_menu_notas.Image")));
this.btn_menu_notas.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
this.btn_menu_notas.Location = new System.Drawing.Point(0, 78);
this.btn_menu_notas.Name = "btn_menu_notas";
this.btn_menu_notas.Size = new System.Drawing.Size(137, 26);
this.btn_menu_notas.TabIndex = 1087;
this.btn_menu_notas.Text = "NOTAS FISCAIS";
this.btn_menu_notas.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
this.btn_menu_notas.UseVisualStyleBackColor = true;
this.btn_menu_notas.Visible = false;
this.btn_menu_notas.Click += new System.EventHandler(this.btn_menu_cadastros_Click);
// 
// btn_menu_movimentos
// 
this.btn_menu_movimentos.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_menu_movimentos.BackgroundImage")));
this.btn_menu_movimentos.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btn_menu_movimentos.CorClique = System.Drawing.Color.LightYellow;
this.btn_menu_movimentos.CorFim = System.Drawing.Color.DodgerBlue;
this.btn_menu_movimentos.CorFocus = System.Drawing.Color.DodgerBlue;
this.btn_menu_movimentos.CorHover = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btn_menu_movimentos.CorInicio = System.Drawing.Color.DodgerBlue;
this.btn_menu_movimentos.CorPadrao = System.Drawing.Color.DodgerBlue;
this.btn_menu_movimentos.Cursor = System.Windows.Forms.Cursors.Hand;
this.btn_menu_movimentos.Degrade = true;
this.btn_menu_movimentos.Dock = System.Windows.Forms.DockStyle.Top;
this.btn_menu_movimentos.FlatAppearance.BorderColor = System.Drawing.Color.White;
this.btn_menu_movimentos.FlatAppearance.BorderSize = 0;
this.btn_menu_movimentos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btn_menu_movimentos.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btn_menu_movimentos.ForeColor = System.Drawing.Color.White;
this.btn_menu_movimentos.Image = ((System.Drawing.Image)(resources.GetObject("btn_menu_movimentos.Image")));
this.btn_menu_movimentos.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
this.btn_menu_movimentos.Location = new System.Drawing.Point(0, 52);
this.btn_menu_movimentos.Name = "btn_menu_movimentos";
this.btn_menu_movimentos.Size = new System.Drawing.Size(137, 26);
this.btn_menu_movimentos.TabIndex = 1086;
this.btn_menu_movimentos.Text = "MOVIMENTOS";
this.btn_menu_movimentos.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
this.btn_menu_movimentos.UseVisualStyleBackColor = true;
this.btn_menu_movimentos.Visible = false;
this.btn_menu_movimentos.Click += new System.EventHandler(this.btn_menu_cadastros_Click);
// 
// btn_menu_diversos
// 
this.btn_menu_diversos.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_menu_diversos.BackgroundImage")));
this.btn_menu_diversos.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btn_menu_diversos.CorClique = System.Drawing.Color.LightYellow;
this.btn_menu_diversos.CorFim = System.Drawing.Color.DodgerBlue;
this.btn_menu_diversos.CorFocus = System.Drawing.Color.DodgerBlue;
this.btn_menu_diversos.CorHover = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btn_menu_diversos.CorInicio = System.Drawing.Color.DodgerBlue;
this.btn_menu_diversos.CorPadrao = System.Drawing.Color.DodgerBlue;
this.btn_menu_diversos.Cursor = System.Windows.Forms.Cursors.Hand;
this.btn_menu_diversos.Degrade = true;
this.btn_menu_diversos.Dock = System.Windows.Forms.DockStyle.Top;
this.btn_menu_diversos.FlatAppearance.BorderColor = System.Drawing.Color.DodgerBlue;
this.btn_menu_diversos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btn_menu_diversos.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btn_menu_diversos.ForeColor = System.Drawing.Color.White;
this.btn_menu_diversos.Image = ((System.Drawing.Image)(resources.GetObject("btn_menu_diversos.Image")));
this.btn_menu_diversos.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
this.btn_menu_diversos.Location = new System.Drawing.Point(0, 26);
this.btn_menu_diversos.Name = "btn_menu_diversos";
this.btn_menu_diversos.Size = new System.Drawing.Size(137, 26);
this.btn_menu_diversos.TabIndex = 1085;
this.btn_menu_diversos.Text = "DIVERSOS";
this.btn_menu_diversos.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
this.btn_menu_diversos.UseVisualStyleBackColor = true;
this.btn_menu_diversos.Visible = false;
this.btn_menu_diversos.Click += new System.EventHandler(this.btn_menu_cadastros_Click);
// 
// btn_menu_cadastros
// 
this.btn_menu_cadastros.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_menu_cadastros.BackgroundImage")));
this.btn_menu_cadastros.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.btn_menu_cadastros.CorClique = System.Drawing.Color.LightYellow;
this.btn_menu_cadastros.CorFim = System.Drawing.Color.DodgerBlue;
this.btn_menu_cadastros.CorFocus = System.Drawing.Color.DodgerBlue;
this.btn_menu_cadastros.CorHover = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
this.btn_menu_cadastros.CorInicio = System.Drawing.Color.DodgerBlue;
this.btn_menu_cadastros.CorPadrao = System.Drawing.Color.DodgerBlue;
this.btn_menu_cadastros.Cursor = System.Windows.Forms.Cursors.Hand;
this.btn_menu_cadastros.Degrade = true;
this.btn_menu_cadastros.Dock = System.Windows.Forms.DockStyle.Top;
this.btn_menu_cadastros.FlatAppearance.BorderColor = System.Drawing.Color.White;
this.btn_menu_cadastros.FlatAppearance.BorderSize = 0;
this.btn_menu_cadastros.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
this.btn_menu_cadastros.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
this.btn_menu_cadastros.ForeColor = System.Drawing.Color.White;
this.btn_menu_cadastros.Image = ((System.Drawing.Image)(resources.GetObject("btn_menu_cadastros.Image")));
this.btn_menu_cadastros.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
this.btn_menu_cadastros.Location = new System.Drawing.Point(0, 0);
this.btn_menu_cadastros.Name = "btn_menu_cadastros";
this.btn_menu_cadastros.Size = new System.Drawing.Size(137, 26);
this.btn_menu_cadastros.TabIndex = 1084;
this.btn_menu_cadastros.Text = "CADASTROS";
this.btn_menu_cadastros.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
this.btn_menu_cadastros.UseVisualStyleBackColor = true;
this.btn_menu_cadastros.Visible = false;
this.btn_menu_cadastros.Click += new System.EventHandler(this.btn_menu_cadastros_Click);
// 
// link_site
// 
this.link_site.AutoSize = true;
this.link_site.BackColor = System.Drawing.Color.Transparent;
this.link_site.Font = new System.Drawing.Font("Verdana", 6.75F);
this.link_site.LinkColor = System.Drawing.Color.White;
this.link_site.Location = new System.Drawing.Point(12, 90);
this.link_site.Name = "link_site";
this.link_site.Size = new System.Drawing.Size(129, 12);
this.link_site.TabIndex = 1085;
this.link_site.TabStop = true;
this.link_site.Text = "welnozo.example";
// 
// label1
// 
this.label1.AutoSize = true;
this.label1.BackColor = System.Drawing.Color.DodgerBlue;
this.label1.ForeColor = System.Drawing.Color.White;
this.label1.Location = new System.Drawing.Point(37, 65);
this.label1.Name = "label1";
this.label1.Size = new System.Drawing.Size(92, 13);
this.label1.TabIndex = 1084;
this.label1.Text = "(00)5555-0100";
// 
// pic_fone
// 
this.pic_fone.BackColor = System.Drawing.Color.Transparent;
this.pic_fone.Image = ((System.Drawing.Image)(resources.GetObject("pic_fone.Image")));
this.pic_fone.Location = new System.Drawing.Point(18, 62);
this.pic_fone.Name = "pic_fone";
this.pic_fone.Size = new System.Drawing.Size(16, 16);
this.pic_fone.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
this.pic_fone.TabIndex = 1084;
this.pic_fone.TabStop = false;
// 
// pictureBox5
// 
this.pictureBox5.BackColor = System.Drawing.Color.Gainsboro;
this.pictureBox5.Location = new System.Drawing.Point(41, 9);
this.pictureBox5.Name = "pictureBox5";
this.pictureBox5.Size = new System.Drawing.Size(6, 25);
this.pictureBox5.TabIndex = 1105;
this.pictureBox5.TabStop = false;
// 
// imageList2
// 
this.imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
// 
// timer2
// 
this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
// 
// imgResumo
// 
this.imgResumo.AllowDrop = true;
this.imgResumo.Arredondamento_borda = 5;
this.imgResumo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(237)))), ((int)(((byte)(247)))));
this.imgResumo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
this.imgResumo.Controls.Add(this.pictureBox24);
this.imgResumo.Controls.Add(this.btn_resumo);
this.imgResumo.Controls.Add(this.pictureBox26);
this.imgResumo.Cor_borda = System.Drawing.Color.DodgerBlue;
this.imgResumo.Cor_fundo = System.Drawing.Color.Gainsboro;
this.imgResumo.Font = new System.Drawing.Font("Verdana", 8.25F);
this.imgResumo.ForeColor = System.Drawing.Color.Navy;
this.imgResumo.largura_borda = 1;
this.imgResumo.Location = new System.Drawing.Point(298, 0);
this.imgResumo.Name = "imgResumo";
this.imgResumo.Size = new System.Drawing.Size(41, 41);
this.imgResumo.TabIndex = 1107;
// 
// pictureBox24
// 
this.pictureBox24.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox24.Location = new System.Drawing.Point(-4, -1);
this.pictureBox24.Name = "pictureBox24";
this.pictureBox24.Size = new System.Drawing.Size(53, 10);
this.pictureBox24.TabIndex = 1095;
this.pictureBox24.TabStop = false;
// 
// pictureBox26
// 
this.pictureBox26.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox26.Location = new System.Drawing.Point(0, 410);
this.pictureBox26.Name = "pictureBox26";
this.pictureBox26.Size = new System.Drawing.Size(252, 22);
this.pictureBox26.TabIndex = 1064;
this.pictureBox26.TabStop = false;
// 
// painel_com_bordas1
// 
this.painel_com_bordas1.AllowDrop = true;
this.painel_com_bordas1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
this.painel_com_bordas1.Arredondamento_borda = 5;
this.painel_com_bordas1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(237)))), ((int)(((byte)(247)))));
this.painel_com_bordas1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
this.painel_com_bordas1.Controls.Add(this.pictureBox27);
this.painel_com_bordas1.Controls.Add(this.pictureBox28);
this.painel_com_bordas1.Controls.Add(this.btnCentralCliente);
this.painel_com_bordas1.Cor_borda = System.Drawing.Color.DodgerBlue;
this.painel_com_bordas1.Cor_fundo = System.Drawing.Color.Gainsboro;
this.painel_com_bordas1.Font = new System.Drawing.Font("Verdana", 8.25F);
this.painel_com_bordas1.ForeColor = System.Drawing.Color.Navy;
this.painel_com_bordas1.largura_borda = 1;
this.painel_com_bordas1.Location = new System.Drawing.Point(689, 0);
this.painel_com_bordas1.Name = "painel_com_bordas1";
this.painel_com_bordas1.Size = new System.Drawing.Size(41, 41);
this.painel_com_bordas1.TabIndex = 1109;
// 
// pictureBox27
// 
this.pictureBox27.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox27.Location = new System.Drawing.Point(-6, -1);
this.pictureBox27.Name = "pictureBox27";
this.pictureBox27.Size = new System.Drawing.Size(53, 10);
this.pictureBox27.TabIndex = 1096;
this.pictureBox27.TabStop = false;
// 
// pictureBox28
// 
this.pictureBox28.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox28.Location = new System.Drawing.Point(0, 410);
this.pictureBox28.Name = "pictureBox28";
this.pictureBox28.Size = new System.Drawing.Size(252, 22);
this.pictureBox28.TabIndex = 1064;
this.pictureBox28.TabStop = false;
// 
// painel_com_bordas3
// 
this.painel_com_bordas3.AllowDrop = true;
this.painel_com_bordas3.Arredondamento_borda = 5;
this.painel_com_bordas3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(237)))), ((int)(((byte)(247)))));
this.painel_com_bordas3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
this.painel_com_bordas3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
this.painel_com_bordas3.Controls.Add(this.pictureBox30);
this.painel_com_bordas3.Controls.Add(this.btnWelnozoWeb);
this.painel_com_bordas3.Controls.Add(this.pictureBox31);
this.painel_com_bordas3.Cor_borda = System.Drawing.Color.Black;
this.painel_com_bordas3.Cor_fundo = System.Drawing.Color.Gainsboro;
this.painel_com_bordas3.Font = new System.Drawing.Font("Verdana", 8.25F);
this.painel_com_bordas3.ForeColor = System.Drawing.Color.Navy;
this.painel_com_bordas3.largura_borda = 1;
this.painel_com_bordas3.Location = new System.Drawing.Point(338, -1);
this.painel_com_bordas3.Name = "painel_com_bordas3";
this.painel_com_bordas3.Size = new System.Drawing.Size(41, 42);
this.painel_com_bordas3.TabIndex = 1109;
// 
// pictureBox30
// 
this.pictureBox30.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox30.Location = new System.Drawing.Point(-4, -1);
this.pictureBox30.Name = "pictureBox30";
this.pictureBox30.Size = new System.Drawing.Size(53, 10);
this.pictureBox30.TabIndex = 1095;
this.pictureBox30.TabStop = false;
// 
// pictureBox31
// 
this.pictureBox31.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox31.Location = new System.Drawing.Point(0, 410);
this.pictureBox31.Name = "pictureBox31";
this.pictureBox31.Size = new System.Drawing.Size(252, 22);
this.pictureBox31.TabIndex = 1064;
this.pictureBox31.TabStop = false;
// 
// painel_com_bordas5
// 
this.painel_com_bordas5.AllowDrop = true;
this.painel_com_bordas5.Arredondamento_borda = 5;
this.painel_com_bordas5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(237)))), ((int)(((byte)(247)))));
this.painel_com_bordas5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
this.painel_com_bordas5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
this.painel_com_bordas5.Controls.Add(this.pictureBox32);
this.painel_com_bordas5.Controls.Add(this.pictureBox33);
this.painel_com_bordas5.Controls.Add(this.btnWhatsapp);
this.painel_com_bordas5.Cor_borda = System.Drawing.Color.DodgerBlue;
this.painel_com_bordas5.Cor_fundo = System.Drawing.Color.Gainsboro;
this.painel_com_bordas5.Font = new System.Drawing.Font("Verdana", 8.25F);
this.painel_com_bordas5.ForeColor = System.Drawing.Color.Navy;
this.painel_com_bordas5.largura_borda = 1;
this.painel_com_bordas5.Location = new System.Drawing.Point(378, 0);
this.painel_com_bordas5.Name = "painel_com_bordas5";
this.painel_com_bordas5.Size = new System.Drawing.Size(41, 41);
this.painel_com_bordas5.TabIndex = 1112;
// 
// pictureBox32
// 
this.pictureBox32.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox32.Location = new System.Drawing.Point(-6, -1);
this.pictureBox32.Name = "pictureBox32";
this.pictureBox32.Size = new System.Drawing.Size(53, 10);
this.pictureBox32.TabIndex = 1096;
this.pictureBox32.TabStop = false;
// 
// pictureBox33
// 
this.pictureBox33.BackColor = System.Drawing.Color.DodgerBlue;
this.pictureBox33.Location = new System.Drawing.Point(0, 410);
this.pictureBox33.Name = "pictureBox33";
this.pictureBox33.Size = new System.Drawing.Size(252, 22);
this.pictureBox33.TabIndex = 1064;
this.pictureBox33.TabStop = false;
// 
// Ge_00_00
// 
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
this.BackColor = System.Drawing.Color.DodgerBlue;
this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
this.ClientSize = new System.Drawing.Size(1014, 689);
this.Controls.Add(this.painel_com_bordas5);
this.Controls.Add(this.painel_com_bordas3);
this.Controls.Add(this.btnInformes);
this.Controls.Add(this.painel_com_bordas1);
this.Controls.Add(this.imgResumo);
this.Controls.Add(this.pictureBox5);
this.Controls.Add(this.panel_atualizar);
this.Controls.Add(this.btn_versao);
this.Controls.Add(this.pictureBox12);
this.Controls.Add(this.panel_config);
this.Controls.Add(this.panel_localiza);
this.Controls.Add(this.panel_pesquisa);
this.Controls.Add(this.panel_atalhos);
this.Controls.Add(this.panel_help);
this.Controls.Add(this.panel_info);
this.Controls.Add(this.panel_calculadora);
this.Controls.Add(this.panel_logo);
this.Controls.Add(this.panel_topo);
this.Controls.Add(this.panel1);
this.Controls.Add(this.panel_menu);
this.Controls.Add(this.panel_lateral);
this.DoubleBuffered = true;
this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
this.ForeColor = System.Drawing.Color.DodgerBlue;
this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
this.IsMdiContainer = true;
this.Name = "Ge_00_00";
this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
this.toolTip1.SetToolTip(this, "Resumo da empresa");
this.TransparencyKey = System.Drawing.Color.Transparent;
this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Ge_00_00_FormClosing);
this.Load += new System.EventHandler(this.Ge_00_00_Shown);
((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.btnInformes)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.historico_bindingSource)).EndInit();
this.panel_atualizar.ResumeLayout(false);
((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox18)).EndInit();
this.panel_config.ResumeLayout(false);
this.panel_config.PerformLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox29)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.picLogotipo)).EndInit();
this.painel_com_bordas4.ResumeLayout(false);
((System.ComponentModel.ISupportInitialize)(this.pictureBox25)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pic_txt_email_cobranca)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox23)).EndInit();
this.panel_localiza.ResumeLayout(false);
this.panel_localiza.PerformLayout();
((System.ComponentModel.ISupportInitialize)(this.gridHist)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox21)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox22)).EndInit();
this.panel_pesquisa.ResumeLayout(false);
((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
this.panel_atalhos.ResumeLayout(false);
((System.ComponentModel.ISupportInitialize)(this.pictureBox14)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).EndInit();
this.panel_help.ResumeLayout(false);
((System.ComponentModel.ISupportInitialize)(this.pictureBox15)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
this.panel_info.ResumeLayout(false);
((System.ComponentModel.ISupportInitialize)(this.pictureBox16)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
this.panel_calculadora.ResumeLayout(false);
((System.ComponentModel.ISupportInitialize)(this.pictureBox17)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
this.panel_logo.ResumeLayout(false);
((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
this.panel_topo.ResumeLayout(false);
((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).EndInit();
this.panel_menu.ResumeLayout(false);
this.panel_menu.PerformLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox19)).EndInit();
this.painel_com_bordas2.ResumeLayout(false);
((System.ComponentModel.ISupportInitialize)(this.pictureBox20)).EndInit();
this.panel_lateral.ResumeLayout(false);
this.panel_lateral.PerformLayout();
((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
this.panel_botao_menus.ResumeLayout(false);
((System.ComponentModel.ISupportInitialize)(this.pic_fone)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
this.imgResumo.ResumeLayout(false);
((System.ComponentModel.ISupportInitialize)(this.pictureBox24)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox26)).EndInit();
this.painel_com_bordas1.ResumeLayout(false);
((System.ComponentModel.ISupportInitialize)(this.pictureBox27)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox28)).EndInit();
this.painel_com_bordas3.ResumeLayout(false);
((System.ComponentModel.ISupportInitialize)(this.pictureBox30)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox31)).EndInit();
this.painel_com_bordas5.ResumeLayout(false);
((System.ComponentModel.ISupportInitialize)(this.pictureBox32)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pictureBox33)).EndInit();
this.ResumeLayout(false);
this.PerformLayout();

        }
    }
}
