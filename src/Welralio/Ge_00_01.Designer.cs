namespace Welralio
{
    partial class Ge_00_01
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Ge_00_01));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.combo_usuarios = new System.Windows.Forms.ComboBox();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.botaoGrad22 = new Meus_Controles.BotaoGrad2(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.btnFechar = new System.Windows.Forms.Label();
            this.ckSalvarSenha = new System.Windows.Forms.CheckBox();
            this.lbl_versao = new System.Windows.Forms.Label();
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.btnAtualizar = new Meus_Controles.BotaoGrad2(this.components);
            this.btnCofiguracoes = new Meus_Controles.BotaoGrad2(this.components);
            this.btn_suporte = new System.Windows.Forms.Label();
            this.lblMsgAtualizacao = new System.Windows.Forms.Label();
            this.panel_senha_autorizacao = new Meus_Controles.painel_com_bordas(this.components);
            this.pictureBox_fechar_panel_senha_autorizacao = new System.Windows.Forms.Label();
            this.btn_acessar_senha_autorizacao = new Meus_Controles.BotaoGrad2(this.components);
            this.label18 = new System.Windows.Forms.Label();
            this.txt_senha_autorizacao = new System.Windows.Forms.TextBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.panel_senha = new Meus_Controles.painel_com_bordas(this.components);
            this.btn_autorizacao = new Meus_Controles.BotaoGrad2(this.components);
            this.btn_string = new Meus_Controles.BotaoGrad2(this.components);
            this.btn_fecha_senha = new System.Windows.Forms.Label();
            this.txt_senha_config = new Meus_Controles.TextBox_global();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnLogin = new Meus_Controles.BotaoGrad2(this.components);
            this.txt_senha = new Meus_Controles.TextBox_global();
            this.txt_CgcCic = new Meus_Controles.mascara_validar_campos();
            this.panel_progresso = new Meus_Controles.painel_com_bordas(this.components);
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.lbl_andamento = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btnCNPJs = new System.Windows.Forms.Button();
            this.bs = new System.Windows.Forms.BindingSource(this.components);
            this.ds = new System.Data.DataSet();
            this.dtCNPJs = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.gridCarga = new Meus_Controles.Grid3();
            this.cnpjDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nomeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnCNPJs = new Meus_Controles.painel_com_bordas(this.components);
            this.txtNomePesq = new System.Windows.Forms.TextBox();
            this.pnInstalacao = new Meus_Controles.painel_com_bordas(this.components);
            this.lblCNPJAutorizar = new System.Windows.Forms.Label();
            this.btnAutorizaAtualizacao = new Meus_Controles.BotaoGrad2(this.components);
            this.txtSenhaLiberacao = new Meus_Controles.TextBox_global();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.panel_senha_autorizacao.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.panel_senha.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel_progresso.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtCNPJs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridCarga)).BeginInit();
            this.pnCNPJs.SuspendLayout();
            this.pnInstalacao.SuspendLayout();
            this.SuspendLayout();
            // 
            // combo_usuarios
            // 
            this.combo_usuarios.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_usuarios.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.combo_usuarios.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.combo_usuarios.ForeColor = System.Drawing.Color.RoyalBlue;
            this.combo_usuarios.FormattingEnabled = true;
            this.combo_usuarios.Location = new System.Drawing.Point(392, 164);
            this.combo_usuarios.Name = "combo_usuarios";
            this.combo_usuarios.Size = new System.Drawing.Size(221, 26);
            this.combo_usuarios.TabIndex = 31;
            this.combo_usuarios.SelectedIndexChanged += new System.EventHandler(this.combo_usuarios_SelectedIndexChanged);
            this.combo_usuarios.MouseHover += new System.EventHandler(this.combo_usuarios_MouseHover);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(101)))), ((int)(((byte)(36)))));
            this.toolTip1.ForeColor = System.Drawing.Color.White;
            this.toolTip1.InitialDelay = 250;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.OwnerDraw = true;
            this.toolTip1.ReshowDelay = 100;
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip1.ToolTipTitle = "Atenção!";
            // 
            // botaoGrad22
            // 
            this.botaoGrad22.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.botaoGrad22.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("botaoGrad22.BackgroundImage")));
            this.botaoGrad22.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.botaoGrad22.CorClique = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.botaoGrad22.CorFim = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.botaoGrad22.CorFocus = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.botaoGrad22.CorHover = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.botaoGrad22.CorInicio = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.botaoGrad22.CorPadrao = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.botaoGrad22.Cursor = System.Windows.Forms.Cursors.Hand;
            this.botaoGrad22.Degrade = false;
            this.botaoGrad22.FlatAppearance.BorderSize = 0;
            this.botaoGrad22.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.botaoGrad22.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.botaoGrad22.ForeColor = System.Drawing.Color.DodgerBlue;
            this.botaoGrad22.Image = ((System.Drawing.Image)(resources.GetObject("botaoGrad22.Image")));
            this.botaoGrad22.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.botaoGrad22.Location = new System.Drawing.Point(392, 361);
            this.botaoGrad22.Name = "botaoGrad22";
            this.botaoGrad22.Size = new System.Drawing.Size(199, 27);
            this.botaoGrad22.TabIndex = 1050;
            this.botaoGrad22.Text = "Voltar para versão anterior";
            this.botaoGrad22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.botaoGrad22, "Clique para voltar o sistema para a versão anterior");
            this.botaoGrad22.UseVisualStyleBackColor = false;
            this.botaoGrad22.Click += new System.EventHandler(this.botaoGrad22_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.errorProvider1.ContainerControl = this;
            // 
            // btnFechar
            // 
            this.btnFechar.BackColor = System.Drawing.Color.Transparent;
            this.btnFechar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFechar.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFechar.ForeColor = System.Drawing.Color.DodgerBlue;
            this.btnFechar.Location = new System.Drawing.Point(605, 9);
            this.btnFechar.Name = "btnFechar";
            this.btnFechar.Size = new System.Drawing.Size(33, 29);
            this.btnFechar.TabIndex = 1055;
            this.btnFechar.Text = "X";
            this.toolTip2.SetToolTip(this.btnFechar, "Fechar Sistema");
            this.btnFechar.Click += new System.EventHandler(this.btnFechar_Click);
            // 
            // ckSalvarSenha
            // 
            this.ckSalvarSenha.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.ckSalvarSenha.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.ckSalvarSenha.FlatAppearance.BorderSize = 0;
            this.ckSalvarSenha.FlatAppearance.CheckedBackColor = System.Drawing.Color.Gainsboro;
            this.ckSalvarSenha.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ckSalvarSenha.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckSalvarSenha.ForeColor = System.Drawing.Color.DodgerBlue;
            this.ckSalvarSenha.Location = new System.Drawing.Point(350, 256);
            this.ckSalvarSenha.Name = "ckSalvarSenha";
            this.ckSalvarSenha.Size = new System.Drawing.Size(114, 22);
            this.ckSalvarSenha.TabIndex = 1056;
            this.ckSalvarSenha.Text = "Salvar senha";
            this.ckSalvarSenha.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckSalvarSenha.UseVisualStyleBackColor = false;
            // 
            // lbl_versao
            // 
            this.lbl_versao.AutoSize = true;
            this.lbl_versao.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.lbl_versao.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl_versao.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_versao.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lbl_versao.Location = new System.Drawing.Point(426, 62);
            this.lbl_versao.Name = "lbl_versao";
            this.lbl_versao.Size = new System.Drawing.Size(115, 14);
            this.lbl_versao.TabIndex = 1058;
            this.lbl_versao.Text = "Versão: 10.10.12";
            this.lbl_versao.Click += new System.EventHandler(this.btnAtualizar_Click);
            // 
            // toolTip2
            // 
            this.toolTip2.AutoPopDelay = 5000;
            this.toolTip2.InitialDelay = 100;
            this.toolTip2.IsBalloon = true;
            this.toolTip2.ReshowDelay = 100;
            this.toolTip2.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip2.ToolTipTitle = "Informação:";
            // 
            // btnAtualizar
            // 
            this.btnAtualizar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAtualizar.BackgroundImage")));
            this.btnAtualizar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAtualizar.CorClique = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.btnAtualizar.CorFim = System.Drawing.Color.Gainsboro;
            this.btnAtualizar.CorFocus = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.btnAtualizar.CorHover = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.btnAtualizar.CorInicio = System.Drawing.Color.Gainsboro;
            this.btnAtualizar.CorPadrao = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.btnAtualizar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAtualizar.Degrade = false;
            this.btnAtualizar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAtualizar.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAtualizar.ForeColor = System.Drawing.Color.DodgerBlue;
            this.btnAtualizar.Image = ((System.Drawing.Image)(resources.GetObject("btnAtualizar.Image")));
            this.btnAtualizar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAtualizar.Location = new System.Drawing.Point(440, 314);
            this.btnAtualizar.Name = "btnAtualizar";
            this.btnAtualizar.Size = new System.Drawing.Size(113, 28);
            this.btnAtualizar.TabIndex = 1049;
            this.btnAtualizar.Text = "Atualizar";
            this.btnAtualizar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip2.SetToolTip(this.btnAtualizar, "Clique para atualizar o sistema");
            this.btnAtualizar.UseVisualStyleBackColor = true;
            this.btnAtualizar.Click += new System.EventHandler(this.btnAtualizar_Click);
            // 
            // btnCofiguracoes
            // 
            this.btnCofiguracoes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.btnCofiguracoes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCofiguracoes.BackgroundImage")));
            this.btnCofiguracoes.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCofiguracoes.CorClique = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.btnCofiguracoes.CorFim = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.btnCofiguracoes.CorFocus = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.btnCofiguracoes.CorHover = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.btnCofiguracoes.CorInicio = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.btnCofiguracoes.CorPadrao = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.btnCofiguracoes.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCofiguracoes.Degrade = false;
            this.btnCofiguracoes.FlatAppearance.BorderSize = 0;
            this.btnCofiguracoes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCofiguracoes.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCofiguracoes.ForeColor = System.Drawing.Color.DodgerBlue;
            this.btnCofiguracoes.Image = ((System.Drawing.Image)(resources.GetObject("btnCofiguracoes.Image")));
            this.btnCofiguracoes.Location = new System.Drawing.Point(597, 357);
            this.btnCofiguracoes.Name = "btnCofiguracoes";
            this.btnCofiguracoes.Size = new System.Drawing.Size(39, 34);
            this.btnCofiguracoes.TabIndex = 1051;
            this.btnCofiguracoes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip2.SetToolTip(this.btnCofiguracoes, "Configurações do sistema");
            this.btnCofiguracoes.UseVisualStyleBackColor = false;
            this.btnCofiguracoes.Visible = false;
            this.btnCofiguracoes.Click += new System.EventHandler(this.btnCofiguracoes_Click);
            // 
            // btn_suporte
            // 
            this.btn_suporte.BackColor = System.Drawing.Color.Transparent;
            this.btn_suporte.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_suporte.Location = new System.Drawing.Point(218, 280);
            this.btn_suporte.Name = "btn_suporte";
            this.btn_suporte.Size = new System.Drawing.Size(33, 34);
            this.btn_suporte.TabIndex = 1065;
            this.btn_suporte.Text = "lab1";
            this.toolTip2.SetToolTip(this.btn_suporte, "Acessar o Chat");
            this.btn_suporte.Click += new System.EventHandler(this.btn_suporte_Click);
            // 
            // lblMsgAtualizacao
            // 
            this.lblMsgAtualizacao.BackColor = System.Drawing.Color.Transparent;
            this.lblMsgAtualizacao.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblMsgAtualizacao.Location = new System.Drawing.Point(106, 183);
            this.lblMsgAtualizacao.Name = "lblMsgAtualizacao";
            this.lblMsgAtualizacao.Size = new System.Drawing.Size(33, 34);
            this.lblMsgAtualizacao.TabIndex = 1066;
            this.lblMsgAtualizacao.Text = "lab1";
            // 
            // panel_senha_autorizacao
            // 
            this.panel_senha_autorizacao.Arredondamento_borda = 20;
            this.panel_senha_autorizacao.BackColor = System.Drawing.Color.Transparent;
            this.panel_senha_autorizacao.Controls.Add(this.pictureBox_fechar_panel_senha_autorizacao);
            this.panel_senha_autorizacao.Controls.Add(this.btn_acessar_senha_autorizacao);
            this.panel_senha_autorizacao.Controls.Add(this.label18);
            this.panel_senha_autorizacao.Controls.Add(this.txt_senha_autorizacao);
            this.panel_senha_autorizacao.Controls.Add(this.pictureBox3);
            this.panel_senha_autorizacao.Cor_borda = System.Drawing.Color.DodgerBlue;
            this.panel_senha_autorizacao.Cor_fundo = System.Drawing.Color.Gainsboro;
            this.panel_senha_autorizacao.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.panel_senha_autorizacao.ForeColor = System.Drawing.Color.Navy;
            this.panel_senha_autorizacao.largura_borda = 1;
            this.panel_senha_autorizacao.Location = new System.Drawing.Point(1024, 94);
            this.panel_senha_autorizacao.Name = "panel_senha_autorizacao";
            this.panel_senha_autorizacao.Size = new System.Drawing.Size(322, 119);
            this.panel_senha_autorizacao.TabIndex = 1044;
            this.panel_senha_autorizacao.Visible = false;
            // 
            // pictureBox_fechar_panel_senha_autorizacao
            // 
            this.pictureBox_fechar_panel_senha_autorizacao.AutoSize = true;
            this.pictureBox_fechar_panel_senha_autorizacao.BackColor = System.Drawing.Color.DodgerBlue;
            this.pictureBox_fechar_panel_senha_autorizacao.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox_fechar_panel_senha_autorizacao.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pictureBox_fechar_panel_senha_autorizacao.ForeColor = System.Drawing.Color.White;
            this.pictureBox_fechar_panel_senha_autorizacao.Location = new System.Drawing.Point(290, 0);
            this.pictureBox_fechar_panel_senha_autorizacao.Name = "pictureBox_fechar_panel_senha_autorizacao";
            this.pictureBox_fechar_panel_senha_autorizacao.Size = new System.Drawing.Size(17, 16);
            this.pictureBox_fechar_panel_senha_autorizacao.TabIndex = 1053;
            this.pictureBox_fechar_panel_senha_autorizacao.Text = "X";
            this.pictureBox_fechar_panel_senha_autorizacao.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pictureBox_fechar_panel_senha_autorizacao.Click += new System.EventHandler(this.pictureBox_fechar_panel_senha_autorizacao_Click);
            // 
            // btn_acessar_senha_autorizacao
            // 
            this.btn_acessar_senha_autorizacao.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_acessar_senha_autorizacao.BackgroundImage")));
            this.btn_acessar_senha_autorizacao.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_acessar_senha_autorizacao.CorClique = System.Drawing.Color.LightYellow;
            this.btn_acessar_senha_autorizacao.CorFim = System.Drawing.Color.DodgerBlue;
            this.btn_acessar_senha_autorizacao.CorFocus = System.Drawing.Color.DodgerBlue;
            this.btn_acessar_senha_autorizacao.CorHover = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.btn_acessar_senha_autorizacao.CorInicio = System.Drawing.Color.DodgerBlue;
            this.btn_acessar_senha_autorizacao.CorPadrao = System.Drawing.Color.DodgerBlue;
            this.btn_acessar_senha_autorizacao.Degrade = false;
            this.btn_acessar_senha_autorizacao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_acessar_senha_autorizacao.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_acessar_senha_autorizacao.ForeColor = System.Drawing.Color.White;
            this.btn_acessar_senha_autorizacao.Image = ((System.Drawing.Image)(resources.GetObject("btn_acessar_senha_autorizacao.Image")));
            this.btn_acessar_senha_autorizacao.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_acessar_senha_autorizacao.Location = new System.Drawing.Point(92, 78);
            this.btn_acessar_senha_autorizacao.Name = "btn_acessar_senha_autorizacao";
            this.btn_acessar_senha_autorizacao.Size = new System.Drawing.Size(118, 29);
            this.btn_acessar_senha_autorizacao.TabIndex = 1048;
            this.btn_acessar_senha_autorizacao.Text = "Acessar";
            this.btn_acessar_senha_autorizacao.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_acessar_senha_autorizacao.UseVisualStyleBackColor = true;
            this.btn_acessar_senha_autorizacao.Click += new System.EventHandler(this.btn_acessar_senha_autorizacao_Click);
            // 
            // label18
            // 
            this.label18.BackColor = System.Drawing.Color.DodgerBlue;
            this.label18.Dock = System.Windows.Forms.DockStyle.Top;
            this.label18.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.ForeColor = System.Drawing.Color.White;
            this.label18.Location = new System.Drawing.Point(0, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(322, 22);
            this.label18.TabIndex = 0;
            this.label18.Text = "Acesso pela senha de autorização";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt_senha_autorizacao
            // 
            this.txt_senha_autorizacao.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt_senha_autorizacao.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_senha_autorizacao.ForeColor = System.Drawing.Color.DodgerBlue;
            this.txt_senha_autorizacao.Location = new System.Drawing.Point(53, 41);
            this.txt_senha_autorizacao.Name = "txt_senha_autorizacao";
            this.txt_senha_autorizacao.PasswordChar = '*';
            this.txt_senha_autorizacao.Size = new System.Drawing.Size(235, 16);
            this.txt_senha_autorizacao.TabIndex = 1;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(8, 26);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(294, 45);
            this.pictureBox3.TabIndex = 1054;
            this.pictureBox3.TabStop = false;
            // 
            // panel_senha
            // 
            this.panel_senha.Arredondamento_borda = 20;
            this.panel_senha.BackColor = System.Drawing.Color.Transparent;
            this.panel_senha.Controls.Add(this.btn_autorizacao);
            this.panel_senha.Controls.Add(this.btn_string);
            this.panel_senha.Controls.Add(this.btn_fecha_senha);
            this.panel_senha.Controls.Add(this.txt_senha_config);
            this.panel_senha.Controls.Add(this.pictureBox1);
            this.panel_senha.Cor_borda = System.Drawing.Color.DodgerBlue;
            this.panel_senha.Cor_fundo = System.Drawing.Color.Gainsboro;
            this.panel_senha.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.panel_senha.ForeColor = System.Drawing.Color.Navy;
            this.panel_senha.largura_borda = 1;
            this.panel_senha.Location = new System.Drawing.Point(1350, 115);
            this.panel_senha.Name = "panel_senha";
            this.panel_senha.Size = new System.Drawing.Size(307, 180);
            this.panel_senha.TabIndex = 1054;
            this.panel_senha.Visible = false;
            // 
            // btn_autorizacao
            // 
            this.btn_autorizacao.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_autorizacao.BackgroundImage")));
            this.btn_autorizacao.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_autorizacao.CorClique = System.Drawing.Color.LightYellow;
            this.btn_autorizacao.CorFim = System.Drawing.Color.DodgerBlue;
            this.btn_autorizacao.CorFocus = System.Drawing.Color.DodgerBlue;
            this.btn_autorizacao.CorHover = System.Drawing.Color.LightGreen;
            this.btn_autorizacao.CorInicio = System.Drawing.Color.DodgerBlue;
            this.btn_autorizacao.CorPadrao = System.Drawing.Color.DodgerBlue;
            this.btn_autorizacao.Degrade = false;
            this.btn_autorizacao.Enabled = false;
            this.btn_autorizacao.FlatAppearance.BorderSize = 0;
            this.btn_autorizacao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_autorizacao.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_autorizacao.ForeColor = System.Drawing.Color.White;
            this.btn_autorizacao.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_autorizacao.Location = new System.Drawing.Point(55, 121);
            this.btn_autorizacao.Name = "btn_autorizacao";
            this.btn_autorizacao.Size = new System.Drawing.Size(192, 29);
            this.btn_autorizacao.TabIndex = 1050;
            this.btn_autorizacao.Text = "Autorização CNPJ/CPF";
            this.btn_autorizacao.UseVisualStyleBackColor = true;
            this.btn_autorizacao.Click += new System.EventHandler(this.btn_autorizacao_Click);
            // 
            // btn_string
            // 
            this.btn_string.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_string.BackgroundImage")));
            this.btn_string.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_string.CorClique = System.Drawing.Color.LightYellow;
            this.btn_string.CorFim = System.Drawing.Color.DodgerBlue;
            this.btn_string.CorFocus = System.Drawing.Color.DodgerBlue;
            this.btn_string.CorHover = System.Drawing.Color.LightGreen;
            this.btn_string.CorInicio = System.Drawing.Color.DodgerBlue;
            this.btn_string.CorPadrao = System.Drawing.Color.DodgerBlue;
            this.btn_string.Degrade = false;
            this.btn_string.Enabled = false;
            this.btn_string.FlatAppearance.BorderSize = 0;
            this.btn_string.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_string.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_string.ForeColor = System.Drawing.Color.White;
            this.btn_string.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_string.Location = new System.Drawing.Point(56, 79);
            this.btn_string.Name = "btn_string";
            this.btn_string.Size = new System.Drawing.Size(192, 29);
            this.btn_string.TabIndex = 1049;
            this.btn_string.Text = "String de conexão";
            this.btn_string.UseVisualStyleBackColor = true;
            this.btn_string.Click += new System.EventHandler(this.btn_string_Click);
            // 
            // btn_fecha_senha
            // 
            this.btn_fecha_senha.AutoSize = true;
            this.btn_fecha_senha.BackColor = System.Drawing.Color.Transparent;
            this.btn_fecha_senha.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_fecha_senha.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.btn_fecha_senha.ForeColor = System.Drawing.Color.RoyalBlue;
            this.btn_fecha_senha.Location = new System.Drawing.Point(285, 3);
            this.btn_fecha_senha.Name = "btn_fecha_senha";
            this.btn_fecha_senha.Size = new System.Drawing.Size(15, 13);
            this.btn_fecha_senha.TabIndex = 1052;
            this.btn_fecha_senha.Text = "X";
            this.btn_fecha_senha.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btn_fecha_senha.Click += new System.EventHandler(this.btn_fecha_senha_Click);
            // 
            // txt_senha_config
            // 
            this.txt_senha_config.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt_senha_config.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txt_senha_config.Cor_padrao = System.Drawing.SystemColors.Window;
            this.txt_senha_config.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_senha_config.ForeColor = System.Drawing.Color.Navy;
            this.txt_senha_config.Location = new System.Drawing.Point(58, 36);
            this.txt_senha_config.Name = "txt_senha_config";
            this.txt_senha_config.PasswordChar = '*';
            this.txt_senha_config.Size = new System.Drawing.Size(230, 16);
            this.txt_senha_config.TabIndex = 108;
            this.txt_senha_config.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt_senha_config.Validating += new System.ComponentModel.CancelEventHandler(this.txt_senha_config_Validating);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 20);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(294, 45);
            this.pictureBox1.TabIndex = 1053;
            this.pictureBox1.TabStop = false;
            // 
            // btnLogin
            // 
            this.btnLogin.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnLogin.BackgroundImage")));
            this.btnLogin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnLogin.CorClique = System.Drawing.Color.LightYellow;
            this.btnLogin.CorFim = System.Drawing.Color.DodgerBlue;
            this.btnLogin.CorFocus = System.Drawing.Color.DodgerBlue;
            this.btnLogin.CorHover = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.btnLogin.CorInicio = System.Drawing.Color.DodgerBlue;
            this.btnLogin.CorPadrao = System.Drawing.Color.DodgerBlue;
            this.btnLogin.Degrade = false;
            this.btnLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLogin.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLogin.ForeColor = System.Drawing.Color.White;
            this.btnLogin.Image = ((System.Drawing.Image)(resources.GetObject("btnLogin.Image")));
            this.btnLogin.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLogin.Location = new System.Drawing.Point(470, 251);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(143, 33);
            this.btnLogin.TabIndex = 1047;
            this.btnLogin.Text = "   Acessar";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // txt_senha
            // 
            this.txt_senha.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt_senha.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txt_senha.Cor_padrao = System.Drawing.SystemColors.Window;
            this.txt_senha.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_senha.ForeColor = System.Drawing.Color.RoyalBlue;
            this.txt_senha.Location = new System.Drawing.Point(392, 214);
            this.txt_senha.Name = "txt_senha";
            this.txt_senha.PasswordChar = '*';
            this.txt_senha.Size = new System.Drawing.Size(221, 19);
            this.txt_senha.TabIndex = 2;
            this.txt_senha.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt_senha.TextChanged += new System.EventHandler(this.txt_senha_TextChanged);
            this.txt_senha.Enter += new System.EventHandler(this.txt_senha_Enter);
            this.txt_senha.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_senha_KeyDown);
            this.txt_senha.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_senha_PreviewKeyDown);
            // 
            // txt_CgcCic
            // 
            this.txt_CgcCic.BackColor = System.Drawing.Color.White;
            this.txt_CgcCic.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt_CgcCic.Culture = new System.Globalization.CultureInfo("en-US");
            this.txt_CgcCic.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_CgcCic.ForeColor = System.Drawing.Color.DodgerBlue;
            this.txt_CgcCic.HidePromptOnLeave = true;
            this.txt_CgcCic.Location = new System.Drawing.Point(392, 115);
            this.txt_CgcCic.Mask = "99999999999999";
            this.txt_CgcCic.Name = "txt_CgcCic";
            this.txt_CgcCic.Prench_obrigatorio = false;
            this.txt_CgcCic.Size = new System.Drawing.Size(199, 24);
            this.txt_CgcCic.TabIndex = 0;
            this.txt_CgcCic.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt_CgcCic.Valor = "A";
            this.txt_CgcCic.Enter += new System.EventHandler(this.txt_CgcCic_Enter);
            this.txt_CgcCic.Leave += new System.EventHandler(this.txt_CgcCic_Leave);
            this.txt_CgcCic.MouseHover += new System.EventHandler(this.txt_CgcCic_MouseHover);
            this.txt_CgcCic.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txt_CgcCic_PreviewKeyDown);
            this.txt_CgcCic.Validating += new System.ComponentModel.CancelEventHandler(this.txt_CgcCic_Validating);
            // 
            // panel_progresso
            // 
            this.panel_progresso.Arredondamento_borda = 20;
            this.panel_progresso.BackColor = System.Drawing.Color.Transparent;
            this.panel_progresso.Controls.Add(this.pictureBox4);
            this.panel_progresso.Controls.Add(this.lbl_andamento);
            this.panel_progresso.Controls.Add(this.progressBar1);
            this.panel_progresso.Cor_borda = System.Drawing.Color.DodgerBlue;
            this.panel_progresso.Cor_fundo = System.Drawing.Color.Gainsboro;
            this.panel_progresso.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.panel_progresso.ForeColor = System.Drawing.Color.Navy;
            this.panel_progresso.largura_borda = 1;
            this.panel_progresso.Location = new System.Drawing.Point(1027, 108);
            this.panel_progresso.Name = "panel_progresso";
            this.panel_progresso.Size = new System.Drawing.Size(308, 208);
            this.panel_progresso.TabIndex = 1060;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            this.pictureBox4.Location = new System.Drawing.Point(135, 33);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(37, 34);
            this.pictureBox4.TabIndex = 1060;
            this.pictureBox4.TabStop = false;
            // 
            // lbl_andamento
            // 
            this.lbl_andamento.AutoSize = true;
            this.lbl_andamento.BackColor = System.Drawing.Color.Gainsboro;
            this.lbl_andamento.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl_andamento.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_andamento.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lbl_andamento.Location = new System.Drawing.Point(70, 75);
            this.lbl_andamento.Name = "lbl_andamento";
            this.lbl_andamento.Size = new System.Drawing.Size(157, 14);
            this.lbl_andamento.TabIndex = 1059;
            this.lbl_andamento.Text = "Estabelecendo conexão";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(21, 100);
            this.progressBar1.Maximum = 10;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(262, 57);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 0;
            // 
            // btnCNPJs
            // 
            this.btnCNPJs.Font = new System.Drawing.Font("Wingdings 3", 5.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.btnCNPJs.Location = new System.Drawing.Point(597, 115);
            this.btnCNPJs.Name = "btnCNPJs";
            this.btnCNPJs.Size = new System.Drawing.Size(16, 24);
            this.btnCNPJs.TabIndex = 1061;
            this.btnCNPJs.Text = "q";
            this.btnCNPJs.UseVisualStyleBackColor = true;
            this.btnCNPJs.Click += new System.EventHandler(this.btnCNPJs_Click);
            // 
            // bs
            // 
            this.bs.DataMember = "dtCNPJs";
            this.bs.DataSource = this.ds;
            // 
            // ds
            // 
            this.ds.DataSetName = "ds";
            this.ds.Tables.AddRange(new System.Data.DataTable[] {
            this.dtCNPJs});
            // 
            // dtCNPJs
            // 
            this.dtCNPJs.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.dtCNPJs.TableName = "dtCNPJs";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "cnpj";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "nome";
            // 
            // gridCarga
            // 
            this.gridCarga.AllowUserToAddRows = false;
            this.gridCarga.AllowUserToDeleteRows = false;
            this.gridCarga.AlternateRowColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            this.gridCarga.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gridCarga.AutoGenerateColumns = false;
            this.gridCarga.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gridCarga.BackgroundColor = System.Drawing.Color.White;
            this.gridCarga.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridCarga.ColumnHeaderCor_Final = System.Drawing.Color.Lavender;
            this.gridCarga.ColumnHeaderCor_Inicial = System.Drawing.Color.DodgerBlue;
            this.gridCarga.ColumnHeaderForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.DeepSkyBlue;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridCarga.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gridCarga.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridCarga.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cnpjDataGridViewTextBoxColumn,
            this.nomeDataGridViewTextBoxColumn});
            this.gridCarga.colunas_decimais = null;
            this.gridCarga.colunas_numerico = null;
            this.gridCarga.DataSource = this.bs;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.DeepSkyBlue;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridCarga.DefaultCellStyle = dataGridViewCellStyle3;
            this.gridCarga.EnableHeadersVisualStyles = false;
            this.gridCarga.GridColor = System.Drawing.Color.DodgerBlue;
            this.gridCarga.Location = new System.Drawing.Point(4, 29);
            this.gridCarga.Max_de_linhas = 10;
            this.gridCarga.Name = "gridCarga";
            this.gridCarga.RowHeaderCor_Final = System.Drawing.Color.DodgerBlue;
            this.gridCarga.RowHeaderCor_Inicial = System.Drawing.Color.Lavender;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.DeepSkyBlue;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Verdana", 8.25F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.DeepSkyBlue;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridCarga.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.gridCarga.RowHeadersWidth = 23;
            this.gridCarga.Size = new System.Drawing.Size(301, 105);
            this.gridCarga.TabIndex = 1062;
            this.gridCarga.texto_maiusculo = true;
            this.gridCarga.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridCarga_CellClick);
            // 
            // cnpjDataGridViewTextBoxColumn
            // 
            this.cnpjDataGridViewTextBoxColumn.DataPropertyName = "cnpj";
            this.cnpjDataGridViewTextBoxColumn.HeaderText = "CNPJ";
            this.cnpjDataGridViewTextBoxColumn.Name = "cnpjDataGridViewTextBoxColumn";
            // 
            // nomeDataGridViewTextBoxColumn
            // 
            this.nomeDataGridViewTextBoxColumn.DataPropertyName = "nome";
            this.nomeDataGridViewTextBoxColumn.HeaderText = "Nome";
            this.nomeDataGridViewTextBoxColumn.Name = "nomeDataGridViewTextBoxColumn";
            // 
            // pnCNPJs
            // 
            this.pnCNPJs.Arredondamento_borda = 20;
            this.pnCNPJs.BackColor = System.Drawing.Color.Transparent;
            this.pnCNPJs.Controls.Add(this.txtNomePesq);
            this.pnCNPJs.Controls.Add(this.gridCarga);
            this.pnCNPJs.Cor_borda = System.Drawing.Color.DodgerBlue;
            this.pnCNPJs.Cor_fundo = System.Drawing.Color.Gainsboro;
            this.pnCNPJs.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.pnCNPJs.ForeColor = System.Drawing.Color.Navy;
            this.pnCNPJs.largura_borda = 1;
            this.pnCNPJs.Location = new System.Drawing.Point(327, 145);
            this.pnCNPJs.Name = "pnCNPJs";
            this.pnCNPJs.Size = new System.Drawing.Size(308, 147);
            this.pnCNPJs.TabIndex = 1063;
            this.pnCNPJs.Visible = false;
            // 
            // txtNomePesq
            // 
            this.txtNomePesq.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtNomePesq.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.txtNomePesq.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNomePesq.ForeColor = System.Drawing.Color.RoyalBlue;
            this.txtNomePesq.Location = new System.Drawing.Point(13, 9);
            this.txtNomePesq.Name = "txtNomePesq";
            this.txtNomePesq.Size = new System.Drawing.Size(292, 18);
            this.txtNomePesq.TabIndex = 1064;
            this.txtNomePesq.TextChanged += new System.EventHandler(this.txtNomePesq_TextChanged);
            this.txtNomePesq.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txtNomePesq_PreviewKeyDown);
            // 
            // pnInstalacao
            // 
            this.pnInstalacao.Arredondamento_borda = 20;
            this.pnInstalacao.BackColor = System.Drawing.Color.Transparent;
            this.pnInstalacao.Controls.Add(this.lblCNPJAutorizar);
            this.pnInstalacao.Controls.Add(this.btnAutorizaAtualizacao);
            this.pnInstalacao.Controls.Add(this.txtSenhaLiberacao);
            this.pnInstalacao.Controls.Add(this.label3);
            this.pnInstalacao.Controls.Add(this.label2);
            this.pnInstalacao.Cor_borda = System.Drawing.Color.DodgerBlue;
            this.pnInstalacao.Cor_fundo = System.Drawing.Color.Gainsboro;
            this.pnInstalacao.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.pnInstalacao.ForeColor = System.Drawing.Color.Navy;
            this.pnInstalacao.largura_borda = 1;
            this.pnInstalacao.Location = new System.Drawing.Point(1024, 42);
            this.pnInstalacao.Name = "pnInstalacao";
            this.pnInstalacao.Size = new System.Drawing.Size(308, 171);
            this.pnInstalacao.TabIndex = 1064;
            this.pnInstalacao.Visible = false;
            this.pnInstalacao.Paint += new System.Windows.Forms.PaintEventHandler(this.pnInstalacao_Paint);
            // 
            // lblCNPJAutorizar
            // 
            this.lblCNPJAutorizar.AutoSize = true;
            this.lblCNPJAutorizar.BackColor = System.Drawing.Color.Gainsboro;
            this.lblCNPJAutorizar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblCNPJAutorizar.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCNPJAutorizar.ForeColor = System.Drawing.Color.Red;
            this.lblCNPJAutorizar.Location = new System.Drawing.Point(86, 38);
            this.lblCNPJAutorizar.Name = "lblCNPJAutorizar";
            this.lblCNPJAutorizar.Size = new System.Drawing.Size(129, 13);
            this.lblCNPJAutorizar.TabIndex = 1063;
            this.lblCNPJAutorizar.Text = "CNPJ não autorizado!";
            // 
            // btnAutorizaAtualizacao
            // 
            this.btnAutorizaAtualizacao.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnAutorizaAtualizacao.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAutorizaAtualizacao.BackgroundImage")));
            this.btnAutorizaAtualizacao.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAutorizaAtualizacao.CorClique = System.Drawing.Color.LightYellow;
            this.btnAutorizaAtualizacao.CorFim = System.Drawing.Color.DodgerBlue;
            this.btnAutorizaAtualizacao.CorFocus = System.Drawing.Color.Bisque;
            this.btnAutorizaAtualizacao.CorHover = System.Drawing.Color.LightCoral;
            this.btnAutorizaAtualizacao.CorInicio = System.Drawing.Color.DodgerBlue;
            this.btnAutorizaAtualizacao.CorPadrao = System.Drawing.Color.DodgerBlue;
            this.btnAutorizaAtualizacao.Degrade = true;
            this.btnAutorizaAtualizacao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAutorizaAtualizacao.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAutorizaAtualizacao.ForeColor = System.Drawing.Color.White;
            this.btnAutorizaAtualizacao.Image = ((System.Drawing.Image)(resources.GetObject("btnAutorizaAtualizacao.Image")));
            this.btnAutorizaAtualizacao.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAutorizaAtualizacao.Location = new System.Drawing.Point(96, 111);
            this.btnAutorizaAtualizacao.Name = "btnAutorizaAtualizacao";
            this.btnAutorizaAtualizacao.Size = new System.Drawing.Size(92, 34);
            this.btnAutorizaAtualizacao.TabIndex = 1062;
            this.btnAutorizaAtualizacao.Text = "Autorizar";
            this.btnAutorizaAtualizacao.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAutorizaAtualizacao.UseVisualStyleBackColor = true;
            this.btnAutorizaAtualizacao.Click += new System.EventHandler(this.btnAutorizaAtualizacao_Click);
            // 
            // txtSenhaLiberacao
            // 
            this.txtSenhaLiberacao.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSenhaLiberacao.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtSenhaLiberacao.Cor_padrao = System.Drawing.SystemColors.Window;
            this.txtSenhaLiberacao.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSenhaLiberacao.ForeColor = System.Drawing.Color.Navy;
            this.txtSenhaLiberacao.Location = new System.Drawing.Point(47, 83);
            this.txtSenhaLiberacao.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.txtSenhaLiberacao.Name = "txtSenhaLiberacao";
            this.txtSenhaLiberacao.PasswordChar = '*';
            this.txtSenhaLiberacao.Size = new System.Drawing.Size(199, 21);
            this.txtSenhaLiberacao.TabIndex = 1061;
            this.txtSenhaLiberacao.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Gainsboro;
            this.label3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label3.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.DodgerBlue;
            this.label3.Location = new System.Drawing.Point(37, 62);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(237, 14);
            this.label3.TabIndex = 1060;
            this.label3.Text = "Digite sua senha para liberar o CNPJ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Gainsboro;
            this.label2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label2.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(54, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(198, 18);
            this.label2.TabIndex = 1059;
            this.label2.Text = "CNPJ não autorizado!";
            // 
            // Ge_00_01
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightBlue;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(647, 435);
            this.Controls.Add(this.lblMsgAtualizacao);
            this.Controls.Add(this.btn_suporte);
            this.Controls.Add(this.btnFechar);
            this.Controls.Add(this.panel_senha);
            this.Controls.Add(this.panel_senha_autorizacao);
            this.Controls.Add(this.pnInstalacao);
            this.Controls.Add(this.panel_progresso);
            this.Controls.Add(this.pnCNPJs);
            this.Controls.Add(this.btnCNPJs);
            this.Controls.Add(this.lbl_versao);
            this.Controls.Add(this.ckSalvarSenha);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.btnAtualizar);
            this.Controls.Add(this.botaoGrad22);
            this.Controls.Add(this.btnCofiguracoes);
            this.Controls.Add(this.combo_usuarios);
            this.Controls.Add(this.txt_senha);
            this.Controls.Add(this.txt_CgcCic);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Ge_00_01";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Shown += new System.EventHandler(this.Ge_00_01_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Ge_00_01_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Ge_00_01_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Ge_00_01_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.panel_senha_autorizacao.ResumeLayout(false);
            this.panel_senha_autorizacao.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.panel_senha.ResumeLayout(false);
            this.panel_senha.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel_progresso.ResumeLayout(false);
            this.panel_progresso.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtCNPJs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridCarga)).EndInit();
            this.pnCNPJs.ResumeLayout(false);
            this.pnCNPJs.PerformLayout();
            this.pnInstalacao.ResumeLayout(false);
            this.pnInstalacao.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Meus_Controles.painel_com_bordas panel_senha;
        private Meus_Controles.BotaoGrad2 btn_autorizacao;
        private Meus_Controles.BotaoGrad2 btn_string;
        private System.Windows.Forms.Label btn_fecha_senha;
        private Meus_Controles.TextBox_global txt_senha_config;
        private Meus_Controles.painel_com_bordas panel_senha_autorizacao;
        private System.Windows.Forms.Label pictureBox_fechar_panel_senha_autorizacao;
        private Meus_Controles.BotaoGrad2 btn_acessar_senha_autorizacao;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txt_senha_autorizacao;
        public System.Windows.Forms.ComboBox combo_usuarios;
        private Meus_Controles.TextBox_global txt_senha;
        private Meus_Controles.BotaoGrad2 btnLogin;
        private Meus_Controles.BotaoGrad2 btnCofiguracoes;
        private Meus_Controles.BotaoGrad2 botaoGrad22;
        private Meus_Controles.BotaoGrad2 btnAtualizar;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.CheckBox ckSalvarSenha;
        private System.Windows.Forms.Label btnFechar;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.ToolTip toolTip2;
        private Meus_Controles.painel_com_bordas panel_progresso;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lbl_andamento;
        private System.Windows.Forms.PictureBox pictureBox4;
        public System.Windows.Forms.Label lbl_versao;
        private System.Windows.Forms.Button btnCNPJs;
        private System.Windows.Forms.BindingSource bs;
        private System.Data.DataSet ds;
        private System.Data.DataTable dtCNPJs;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private Meus_Controles.painel_com_bordas pnCNPJs;
        private System.Windows.Forms.TextBox txtNomePesq;
        public Meus_Controles.Grid3 gridCarga;
        private System.Windows.Forms.DataGridViewTextBoxColumn cnpjDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nomeDataGridViewTextBoxColumn;
        private Meus_Controles.painel_com_bordas pnInstalacao;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.Label label2;
        public Meus_Controles.TextBox_global txtSenhaLiberacao;
        private Meus_Controles.BotaoGrad2 btnAutorizaAtualizacao;
        public System.Windows.Forms.Label lblCNPJAutorizar;
        public Meus_Controles.mascara_validar_campos txt_CgcCic;
        private System.Windows.Forms.Label btn_suporte;
        private System.Windows.Forms.Label lblMsgAtualizacao;
    }
}
