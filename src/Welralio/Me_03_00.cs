/*
 * Registers a company by its 14-character CNPJ for a trial of the system and then provisions its
 * configuration. Typing the CNPJ and pressing Enter or Tab looks the company up in diversos, fills
 * the form and locks the identity and address panels when it exists. The save button runs
 * ValidarDados and then SalvarDados, which writes the base records, adds ImplantaEmpresa's
 * configuration statements, runs them as one batch, mails a notice, hands the CNPJ to the login
 * form and closes. ImplantaEmpresa copies rows from the company whose id is in
 * id_empresa_espelhar, so it must run after id_diversos holds the new id. The country, state and
 * city combos and the CEP lookup fill the address.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using padrao;
using Welralio.classes;
using System.Net.Mail;
using padrao.WsCep;
using System.Threading.Tasks;

namespace Welralio
{
    /// <summary>
    /// Inherits Meus_Controles.Form_pai3, which supplies the panel1, pic_info and label_Controles
    /// controls that InitializeComponent resizes and relabels.
    /// </summary>
    public class Me_03_00 : Meus_Controles.Form_pai3
    {
        #region "DECLARAÇÕES"

        /// <summary>
        /// Shared query helper for the form's own lookups and for running the save batch. The six
        /// template loaders and the country and state fillers each create their own comandos_sql
        /// instead of using this one.
        /// </summary>
        private comandos_sql Consulta_SQL = new comandos_sql();

        /// <summary>
        /// These tables start with no columns. The first Merge with MissingSchemaAction.Add copies
        /// the query's columns into them. Each reload calls Rows.Clear first, because Merge into a
        /// table without a primary key appends rows rather than replacing them.
        /// </summary>
        public DataTable dtDiversos = new DataTable();
        private DataTable dtDiversosEnderecos = new DataTable();
        private DataTable dtDiversosContatos = new DataTable();
        private DataTable dtDiversosJuridica = new DataTable();
        private DataTable dtEmpresaClientes = new DataTable();

        public DataTable dtUsuarios = new DataTable();
        public DataTable dtEmpresaMenuWelralio = new DataTable();
        public DataTable dtEmpresaMenuItem = new DataTable();
        /// <summary>
        /// Filled from the source company by the Carrega loaders during ImplantaEmpresa, then read
        /// row by row to build inserts for the new company.
        /// </summary>
        public DataTable dtEmpresaGrade = new DataTable();
        public DataTable dtContasSinteticas = new DataTable();
        public DataTable dtContasAnaliticas = new DataTable();
        public DataTable dtContaTitulos = new DataTable();
        public DataTable dtEmpresaPagamentos = new DataTable();
        public DataTable dtEmpresaParametros = new DataTable();

        /// <summary>
        /// Record id of the company loaded or created, with 0 meaning none. The CNPJ lookup and the
        /// first insert in SalvarDados set it. Every statement text in ImplantaEmpresa,
        /// InsertMenuWelralio and InsertMenuItem embeds its value at the moment the text is built.
        /// </summary>
        int id_diversos = 0;
        /// <summary>
        /// Id of the company whose rows all six Carrega loaders read. Nothing in this form changes
        /// it.
        /// </summary>
        int id_empresa_espelhar = 298595;
        /// <summary>
        /// The CEP parsed to int when txtCep gains focus. txtCep_Validating compares against it and
        /// skips the web lookup when the number is unchanged.
        /// </summary>
        int CEP = 0;
        /// <summary>
        /// When true, txtCep_Validating does nothing at all. It starts false.
        /// </summary>
        private bool Fechar = false;
        private System.ComponentModel.IContainer components = null;
        public Panel pnCliente;
        public Meus_Controles.TextBox_global txtCgcCic;
        public Meus_Controles.TextBox_global txtNome;
        private Label lblRazaoNome;
        private Label label1;
        public Panel pnCNPJ;
        private Label label34;
        public Meus_Controles.TextBox_global txtFantasia;
        public Meus_Controles.TextBox_global txtInscricaoEstadual;
        public Meus_Controles.TextBox_global txtInscricaoMunicipal;
        private Label label22;
        private Label label23;
        private Label lblFantasia;
        public Panel panel2;
        private Label label2;
        public ComboBox cbCidade;
        public ComboBox cbPais;
        public ComboBox cbEstado;
        public Meus_Controles.TextBox_global txtBairro;
        public Meus_Controles.TextBox_global txtNumero;
        public Meus_Controles.mascara_validar_campos txtCep;
        public Meus_Controles.TextBox_global txtComplemento;
        public Meus_Controles.TextBox_global txtEndereco;
        private Label label7;
        private Label label6;
        private Label label8;
        private Label label4;
        private Label label12;
        private Label label5;
        private Label label13;
        private Label label14;
        public Panel panel3;
        private Label label3;
        public Meus_Controles.TextBox_global txtEmail;
        public Meus_Controles.TextBox_global txtFone;
        private Label label15;
        private Label label16;
        public Meus_Controles.TextBox_global txtSuframa;
        public Meus_Controles.TextBox_global txtCnaeFiscal;
        private Label label25;
        private Label label26;
        /// <summary>
        /// Designer DataSet holding dtPais, dtEstado and dtCidade, the tables behind the country,
        /// state and city combos.
        /// </summary>
        private DataSet ds;
        private DataTable dtPais;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private DataTable dtEstado;
        private DataTable dtCidade;
        public Meus_Controles.BotaoGrad2 tbrSalvarDados;
        public Panel panel4;
        private Label label11;
        public CheckBox ckFaturamento;
        public CheckBox ckProducao;
        public CheckBox ckCompras;
        public CheckBox ckAlmoxarifado;
        public CheckBox ckEstoque;
        public CheckBox ckOrdemServico;
        public CheckBox ckFinanceiro;
        public CheckBox ckFiscal;
        #endregion "DECLARAÇÕES"

        /// <summary>
        /// Builds the controls, clears the form, loads countries and states, and then selects
        /// Brazil. Selecting a country fires cbPais_SelectedIndexChanged, which reloads dtEstado
        /// with only that country's states.
        /// </summary>
        public Me_03_00()
        {
            InitializeComponent();

            // Tag carries the record_id of the stored phone or e-mail contact row, with "0"
            // meaning none. The CNPJ lookup replaces it when such rows exist.
            txtFone.Tag = "0";
            txtEmail.Tag = "0";


            // LimparCampos runs before PreenchePaises. Its attempt to pick BRASIL therefore meets
            // an empty country list, and the selection made at the end of the constructor is the
            // one that takes effect once dtPais has rows.
            LimparCampos();
            PreenchePaises();
            PreencheEstados();

            cbPais.Text = "Brasil";
        }

        /// <summary>
        /// On Enter or Tab in the CNPJ box, loads the stored company into the form, or prepares a
        /// blank form for a new one. Any exception, including a failed length check, is shown as an
        /// information message. It leaves the fields cleared and id_diversos at 0.
        /// </summary>
        public void txtCgcCic_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {

            if (e.KeyCode == (Keys.Return) || e.KeyCode == (Keys.Return) || e.KeyCode == Keys.Tab)
            {

                try
                {

                    // Clearing first and zeroing id_diversos means a failed or empty lookup never
                    // leaves the previous company's data or id behind for SalvarDados to use.
                    LimparCampos();
                    id_diversos = 0;
                    // txtCgcCic accepts only digits and has MaxLength 14, so this check passes
                    // only when all 14 digits were typed.
                    if (txtCgcCic.Text.Trim().Length != 14) throw new System.Exception("Somente CNPJ pode ser cadastrado e deve ter 14 caracteres!");

                    dtDiversos.Rows.Clear();
                    // Single quotes are doubled so the typed text stays inside the SQL string
                    // literal. When several rows share the CNPJ, only the first row returned is
                    // used below.
                    dtDiversos.Merge(Consulta_SQL.RetornaDataSet("SELECT * FROM diversos WHERE cgc_cic = '" + txtCgcCic.Text.Trim().Replace("'", "''") + "'").Tables[0], true, MissingSchemaAction.Add);
                    if (dtDiversos.Rows.Count > 0)
                    {
                        id_diversos = Convert.ToInt32(dtDiversos.Rows[0]["record_id"]);
                        txtNome.Text = dtDiversos.Rows[0]["nome"].ToString();
                        dtDiversosJuridica.Rows.Clear();
                        // Jurídica rows come ordered by record_id, and only the first supplies the
                        // trade name, inscriptions, CNAE and SUFRAMA.
                        dtDiversosJuridica.Merge(Consulta_SQL.RetornaDataSet("SELECT * FROM diversos_juridica WHERE empresa_id = " + id_diversos.ToString() + " ORDER BY record_id").Tables[0], true, MissingSchemaAction.Add);
                        if (dtDiversosJuridica.Rows.Count > 0)
                        {
                            txtFantasia.Text = dtDiversosJuridica.Rows[0]["nome_fantasia"].ToString();

                            // Hyphens and dots are stripped so the inscriptions appear in the same
                            // bare form that ValidarDados produces before saving.
                            txtInscricaoEstadual.Text = dtDiversosJuridica.Rows[0]["inscricao_estadual"].ToString().Replace("-", "").Replace(".", "").Trim();
                            txtInscricaoMunicipal.Text = dtDiversosJuridica.Rows[0]["inscricao_municipal"].ToString().Replace("-", "").Replace(".", "").Trim();
                            txtCnaeFiscal.Text = dtDiversosJuridica.Rows[0]["cnae_fiscal"].ToString();
                            txtSuframa.Text = dtDiversosJuridica.Rows[0]["suframa"].ToString();


                        }

                        dtDiversosEnderecos.Rows.Clear();
                        // The join to estados and pais drops any address whose estado has no
                        // matching uf in estados, which leaves the address fields empty. The
                        // joined pais column supplies the country name for cbPais.
                        dtDiversosEnderecos.Merge(Consulta_SQL.RetornaDataSet("SELECT d.*, p.nome as pais FROM diversos_enderecos d, estados e, pais p WHERE e.uf= d.estado AND e.pais_id = p.record_id AND d.tipo_endereco = 1 AND d.empresa_id  = " + id_diversos.ToString()).Tables[0], true, MissingSchemaAction.Add);
                        if (dtDiversosEnderecos.Rows.Count > 0)
                        {
                            // The city combo receives only the stored city as its single item.
                            // That lets it be selected without loading the whole city list for the
                            // state.
                            cbCidade.Items.Clear();

                            DataView dv = new DataView(dtDiversosEnderecos);
                            // Address fields are filled only when the first address row has a
                            // non-empty endereco.
                            if (!string.IsNullOrEmpty(dtDiversosEnderecos.Rows[0]["endereco"].ToString()))
                            {
                                dv.RowFilter = "tipo_endereco = 1";
                                if (dv.ToTable().Rows.Count > 0)
                                {
                                    cbCidade.Items.Add(dv.ToTable().Rows[0]["cidade"].ToString());
                                    cbCidade.SelectedIndex = 0;
                                    cbPais.Text = dv.ToTable().Rows[0]["pais"].ToString();
                                    // Order matters here. Setting cbPais first reloads dtEstado
                                    // for that country, and only then can the stored uf be
                                    // selected, since cbEstado's ValueMember is uf.
                                    cbEstado.SelectedValue = dv.ToTable().Rows[0]["estado"].ToString();
                                    txtCep.Text = dv.ToTable().Rows[0]["cep"].ToString();
                                    txtEndereco.Text = dv.ToTable().Rows[0]["endereco"].ToString();
                                    txtNumero.Text = dv.ToTable().Rows[0]["numero_imovel"].ToString();
                                    txtComplemento.Text = dv.ToTable().Rows[0]["complemento"].ToString();
                                    txtBairro.Text = dv.ToTable().Rows[0]["bairro"].ToString();
                                }
                            }
                        }

                        dtDiversosContatos.Rows.Clear();
                        // Only contacts with local 1 and tipo other than 7 are read. Tipo 1 is
                        // shown as the phone and tipo 3 as the e-mail, which are the tipo and
                        // local values SalvarDados writes.
                        dtDiversosContatos.Merge(Consulta_SQL.RetornaDataSet("SELECT *  FROM diversos_contatos WHERE empresa_id = " + id_diversos.ToString() + "  AND local in (1) AND tipo <> 7  ORDER BY local, tipo").Tables[0], true, MissingSchemaAction.Add);

                        //Telefone
                        DataRow[] dr = dtDiversosContatos.Select("tipo = 1");
                        // When several rows share a tipo, the first in local, tipo order is shown,
                        // and its record_id goes into the box's Tag.
                        if (dr.Length > 0)
                        {
                            txtFone.Text = dr[0]["descricao"].ToString();
                            txtFone.Tag = dr[0]["record_id"].ToString();
                        }
                        //E-mail
                        dr = dtDiversosContatos.Select("tipo = 3");
                        if (dr.Length > 0)
                        {
                            txtEmail.Text = dr[0]["descricao"].ToString();
                            txtEmail.Tag = dr[0]["record_id"].ToString();
                        }
                        // A company already on file becomes read-only for identity, jurídica and
                        // address data, because those panels are disabled. The contact boxes and
                        // module check boxes stay editable, and saving such a company rewrites
                        // only the contacts and the configuration.
                        pnCNPJ.Enabled = false;
                        pnCliente.Enabled = false;
                        panel2.Enabled = false;
                        pnCliente.Enabled = false;

                    }
                    else
                    {
                        // No company has this CNPJ. The typed value is kept, everything else stays
                        // blank, and focus moves to the name field for a new registration with
                        // id_diversos still 0.
                        string cgcCic = txtCgcCic.Text.Trim();

                        LimparCampos();
                        txtCgcCic.Text = cgcCic;
                        txtNome.Focus();
                    }
                }
                catch (Exception ex)
                {
                    // Validation and query errors alike end here as a single message box. The
                    // lookup is simply not completed.
                    MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Limpa campos da tela
        /// </summary>
        public void LimparCampos()
        {
            //--Limpa DataSets
            dtDiversos.Rows.Clear();
            // Emptying the cached tables keeps their columns, so later Merges and the Select
            // filters on tipo or record_id still find the columns they name.
            dtDiversosJuridica.Rows.Clear();
            dtDiversosEnderecos.Rows.Clear();
            dtDiversosContatos.Rows.Clear();
            dtEmpresaClientes.Rows.Clear();

            //--Limpar campos--
            txtNome.Clear();

            txtFantasia.Clear();

            txtInscricaoEstadual.Clear();
            txtInscricaoMunicipal.Clear();

            txtCnaeFiscal.Clear();
            txtSuframa.Clear();
            txtInscricaoEstadual.Clear();

            txtCep.Clear();
            txtEndereco.Clear();
            txtNumero.Clear();
            txtBairro.Clear();
            txtComplemento.Clear();
            try
            {
                // Setting Text on the DropDownList country combo selects the matching item. That
                // can fire cbPais_SelectedIndexChanged, which queries the database, and the empty
                // catch lets clearing continue if anything in that chain throws.
                cbPais.Text = "BRASIL";
            }
            catch { }
            // Index -1 clears the state and city choices. ValidarDados then refuses to save until
            // both are picked again.
            cbEstado.SelectedIndex = -1;
            cbCidade.SelectedIndex = -1;

            txtFone.Clear();
            txtEmail.Clear();
            // Tags return to "0" so no contact record_id from an earlier lookup survives into the
            // next one.
            txtEmail.Tag = "0";
            txtFone.Tag = "0";
        }

        /// <summary>
        ///  Validar formulário
        /// </summary>
        public bool ValidarDados()
        {
            // Each failed rule throws with its own message, and the catch shows it and returns
            // false. Rules are therefore checked in the order written, and only the first failure
            // is reported.
            try
            {

                //Tirar espaços
                TrimControles(new TextBox[] { txtCgcCic, txtNome, txtEndereco, txtNumero, txtComplemento, txtFantasia, txtBairro, txtFone, txtEmail });

                // These checks run after TrimControles has rewritten the listed boxes, so
                // surrounding spaces never count toward a length. txtInscricaoMunicipal, txtCep,
                // txtCnaeFiscal and txtSuframa are not in that list and are trimmed only inside
                // the individual checks.
                if (txtCgcCic.Text.Trim().Length != 14) throw new Exception("Somente será possível cadastrar CNPJ, ele deve ter 14 caracteres. Verifique!");
                if (String.IsNullOrEmpty(txtNome.Text.Trim())) throw new Exception("O Nome ou a Razão Social não pode ficar em branco!");

                //--Válidar pessoa jurídica----

                if (txtInscricaoEstadual.Text.Trim() == "ISENTO") txtInscricaoEstadual.Text = "";
                txtInscricaoEstadual.Text = txtInscricaoEstadual.Text.Trim().Replace("-", "").Replace(".", "");
                txtInscricaoMunicipal.Text = txtInscricaoMunicipal.Text.Trim().Replace("-", "").Replace(".", "");

                // A municipal inscription makes the CNAE mandatory. With the municipal field
                // empty, the CNAE may stay blank.
                if (!String.IsNullOrEmpty(txtInscricaoMunicipal.Text.Trim()))
                {
                    if (String.IsNullOrEmpty(txtCnaeFiscal.Text.Trim())) throw new Exception("Quando informado a inscrição municipal, obrigatoriamente deve-se colocar o CNAE!");
                }
                //--Fim pessoa jurídica

                //--Endereco
                if (txtCep.Text.Trim().Length != 8) throw new Exception("O CEP deve ter 8 números!");
                // The eight-character CEP check above matches txtCep's eight-digit mask. Address,
                // number and neighbourhood must each be non-blank after trimming.
                if (String.IsNullOrEmpty(txtEndereco.Text.Trim())) throw new Exception("O Endereço não pode ficar em branco!");
                if (String.IsNullOrEmpty(txtNumero.Text.Trim())) throw new Exception("O Número do Imóvel não pode ficar em branco!");
                if (String.IsNullOrEmpty(txtBairro.Text.Trim())) throw new Exception("O Bairro do Cliente não pode ficr em branco!");

                //--Estado/Cidade
                if (cbEstado.SelectedIndex < 0) throw new Exception("Escolha um estado!");
                // SelectedIndex -1 means nothing is chosen. LimparCampos and a failed CEP lookup
                // can both leave the city combo in that state.
                if (cbCidade.SelectedIndex < 0) throw new Exception("Escolha uma cidade!");
                //--Contato

                if (txtFone.Text.Trim().Length < 10) throw new Exception("Telefone inválido! Digite DDD e o telefone!");
                // The phone check above counts only characters. 1133334444 passes with 10
                // characters, while 33334444 fails with 8. The e-mail must then be present and
                // pass utilitarios.ValidaEmail.
                if (String.IsNullOrEmpty(txtEmail.Text)) throw new Exception("O e-mail é obrigatório!");

                if (!string.IsNullOrEmpty(txtEmail.Text.Trim()))
                {
                    if (!utilitarios.ValidaEmail(txtEmail.Text.Trim()))
                    {
                        // The e-mail box is enabled and focused before the throw, so the cursor is
                        // already in the field to correct when the message box closes.
                        txtEmail.Enabled = true;
                        txtEmail.Focus();
                        throw new Exception("E-Mail incorreto!");
                    }
                }

                // At least one module box must be checked. All eight start checked in the
                // designer.
                if (!ckCompras.Checked && !ckProducao.Checked && !ckFaturamento.Checked && !ckFinanceiro.Checked && !ckOrdemServico.Checked && !ckEstoque.Checked && !ckAlmoxarifado.Checked && !ckFiscal.Checked)
                    throw new Exception("Favor selecionar os módulos a implantar!");

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        private void tbrSalvarDados_Click(object sender, EventArgs e)
        {
            // The wait cursor covers validation, the save batch and the e-mail send, all of which
            // run on the UI thread. SalvarDados validates again on its own, so it does nothing on
            // an invalid form whoever calls it.
            Cursor = Cursors.WaitCursor;
            if (ValidarDados())
            {
                SalvarDados();
            }
            Cursor = Cursors.Arrow;

        }

        /// <summary>
        /// Creates or updates the company and gathers its configuration statements, then runs the
        /// gathered list in one RetornaUpdate call. A new company's diversos row is inserted
        /// immediately, outside the list, because every later statement needs its record_id. If
        /// anything later throws, that row is deleted again.
        /// </summary>
        public void SalvarDados()
        {
            List<string> sql = new List<string>();


            if (ValidarDados())
            {

                long numAfetados = 0;
                int forBonificacao = 1;
                string sqlViewAccount = "";
                // cadastroNovo records whether this call creates the company. id_diversos stops
                // being 0 as soon as the first insert is read back, and the catch needs the
                // original state.
                bool cadastroNovo = (id_diversos == 0);

                // The implantation time comes from the database clock as text and is parsed back
                // with Convert.ToDateTime. The data columns below use DateTime.Now from this
                // machine instead. This query runs before the try, so a failure here escapes
                // SalvarDados.
                DataTable dt = Consulta_SQL.RetornaDataSet("SELECT CURRENT_TIMESTAMP AS HORA").Tables[0];
                string dtHoraAtual = dt.Rows[0]["hora"].ToString();

                try
                {
                    comandos_sql c_sql = new comandos_sql();
                    if (id_diversos == 0)
                    {
                        int ativ;
                        // ativ goes into the razao column: 1 for an 11-character document and 2
                        // otherwise. After ValidarDados has required 14 characters, it is 2.
                        if (txtCgcCic.Text.Trim().Length == 11)
                        {
                            ativ = 1;
                        }
                        else
                        {
                            ativ = 2;
                        }
                        // Booleans concatenated into the SQL text become True and False, the
                        // output of bool.ToString. The same holds for every true or false joined
                        // into statements in this form.
                        sqlViewAccount = "INSERT INTO diversos(nome, cgc_cic, razao, data, status, atividade_id, tipo_cliente, matriz, classificacao) " +
                                              "VALUES('" + txtNome.Text.Trim().Replace("'", "''") + "', '" + txtCgcCic.Text.Replace("'", "''") + "', " + ativ + ", '" + DateTime.Now.ToString() + "'," + true + ", 1, 1, 0, " + true + ")";
                        // This statement executes at once rather than joining the list, so the
                        // SELECT below can read the new record_id by CNPJ before the dependent
                        // inserts are built.
                        Consulta_SQL.RetornaUpdate(sqlViewAccount);
                        DataTable cod = c_sql.RetornaDataSet("SELECT record_id FROM diversos WHERE cgc_cic = '" + txtCgcCic.Text.Replace("'", "''") + "'").Tables[0];
                        // If the read-back finds nothing, id_diversos stays 0, and every statement
                        // built afterwards carries 0 as the company id.
                        if (cod.Rows.Count > 0) id_diversos = Convert.ToInt32(cod.Rows[0]["record_id"]);

                        // Both branches yield the uf code. For Brazil, cbEstado displays the uf
                        // column; for other countries, SelectedValue is uf because ValueMember is
                        // uf. The comparison is to the exact upper-case text BRASIL.
                        string estado = (cbPais.Text == "BRASIL") ? cbEstado.Text : cbEstado.SelectedValue.ToString();
                        // One address with item 1 and tipo_endereco 1, the same type the CNPJ
                        // lookup reads back.
                        sqlViewAccount = "INSERT INTO diversos_enderecos(item, complemento, numero_imovel, tipo_endereco, " +
                                                    " cep, endereco, cidade, bairro, estado, empresa_id) " +
                                                 "VALUES(" + 1 + ", '" + txtComplemento.Text.Trim().Replace("'", "''") + "', '" + txtNumero.Text.Replace("'", "''") + "', " + 1 + ", '" + txtCep.Text.Replace("'", "''") + "', " +
                                                           "'" + txtEndereco.Text.Trim().Replace("'", "''") + "', '" + cbCidade.Text.Trim().Replace("'", "''") + "', '" + txtBairro.Text.Trim().Replace("'", "''") + "', " +
                                                           "'" + estado + "', " + id_diversos + ")";
                        sql.Add(sqlViewAccount);

                        // The phone is stored with tipo 1 and the e-mail with tipo 3, both with
                        // local 1, which are exactly the values the lookup filters and splits on.
                        sqlViewAccount = "INSERT INTO diversos_contatos(complemento, tipo, descricao, empresa_id, local) " +
                                                 "VALUES(''," + 1 + ", '" + txtFone.Text.Trim().Replace("'", "''") + "', " + id_diversos + ", " + 1 + ")";
                        sql.Add(sqlViewAccount);

                        sqlViewAccount = "INSERT INTO diversos_contatos(complemento, tipo, descricao, empresa_id, local) " +
                                                 "VALUES(''," + 3 + ", '" + txtEmail.Text.Trim().Replace("'", "''") + "', " + id_diversos + ", " + 1 + ")";
                        sql.Add(sqlViewAccount);

                        // The jurídica row takes the inscriptions as ValidarDados left them,
                        // without dots or hyphens. matriz_id 0, matriz_filial 1 and tipo_empresa 1
                        // are fixed.
                        sqlViewAccount = "INSERT INTO diversos_juridica(matriz_id, matriz_filial, tipo_empresa, inscricao_municipal, " +
                                                     "nome_fantasia,  inscricao_estadual, empresa_id, suframa, cnae_fiscal) VALUES(" + 0 + ", " + 1 + ", " + 1 + ", '" + txtInscricaoMunicipal.Text.Replace("'", "''") + "', '" +
                                                     txtFantasia.Text.Replace("'", "''") + "', '" + txtInscricaoEstadual.Text.Replace("'", "''") + "', " + id_diversos + ", '" + txtSuframa.Text.Replace("'", "''") + "', '" + txtCnaeFiscal.Text.Replace("'", "''") + "')";
                        sql.Add(sqlViewAccount);
                    }
                    else
                    {
                        // For a company already on file, only the phone and e-mail contact rows
                        // are rewritten, matched by empresa_id and tipo. If no such row exists,
                        // the UPDATE simply changes nothing.
                        sqlViewAccount = "UPDATE diversos_contatos SET " +
                                                 " descricao = '" + txtFone.Text.Replace("'", "''") + "'" +
                                                 " WHERE empresa_id = " + id_diversos + " AND tipo = 1";
                        sql.Add(sqlViewAccount);

                        sqlViewAccount = "UPDATE diversos_contatos SET " +
                                                 " descricao = '" + txtEmail.Text.Replace("'", "''") + "'" +
                                                 " WHERE empresa_id = " + id_diversos + " AND tipo = 3";
                        sql.Add(sqlViewAccount);
                    }
                    // Link row making the company a client of empresa_id 1. Values map to columns
                    // by position: forBonificacao lands in transportadora, dtHoraAtual in
                    // data_implantacao, and the final false in contratado.
                    sqlViewAccount = "INSERT INTO empresa_clientes(txa_mensal_desconto, observacao, curva_abc, auxiliar, bloqueio, motivo_bloqueio, id_departamento, " +
                                          " transportadora_id, observacao2, calcula_impostos, cfo, empresa_id, cliente_id, tipo_cadastro, status, data, emite_nota, redespacho, " +
                                          " nro_dias_protesto, codigo_protesto, txa_mensal_juro, codigo_desconto, codigo_juro, bloqueado_web, usuario_web, endereco_nota, itens, iss, tabela, " +
                                          " regime, desconto, comissao_vendedor, limite_credito, numero, entrega, cobranca, conta_banco_id, plano_pagamento, vencimento, faturamento, transportadora, situacao_cliente, data_implantacao, contratado) " +
                                          " VALUES(null, '', '', 0, false, '', 0, 0, '', 0, '', 1, " + id_diversos + ", 1, " + true + ", '" + DateTime.Now.ToString() + "', " + false + ", " + 0 + ", null, null, null, null, null, " + true + ", 'WELNOZO', " + 1 + ", " + 1 + ", " + 0 + ", 1, " + true + ", " + 0 + ", 0, " + 0 + ", 0, " + 1 + ", " + 1 + ", " + 1 + ", 0, " + 0 + ", " + 1 + ", " + forBonificacao + ", " + true + ", '" + dtHoraAtual + "', false)";
                    // A new registration has normally already set id_diversos from the read-back,
                    // so it usually takes the else branch. With no empresa_clientes row yet for
                    // empresa 1, the INSERT is added; when one exists, it is changed to
                    // tipo_cadastro 4 instead.
                    if (id_diversos == 0)
                    {
                        sql.Add(sqlViewAccount);
                    }
                    else
                    {
                        DataTable dt1 = Consulta_SQL.RetornaDataSet("SELECT record_id FROM empresa_clientes WHERE empresa_id = 1 AND cliente_id = " + id_diversos).Tables[0];
                        if (dt1.Rows.Count == 0)
                        {
                            sql.Add(sqlViewAccount);
                        }
                        else
                        {
                            sqlViewAccount = "UPDATE empresa_clientes SET tipo_cadastro = 4, usuario_web = 'WELNOZO' WHERE empresa_id = 1 AND cliente_id = " + id_diversos;
                            sql.Add(sqlViewAccount);
                        }
                    }
                    // ImplantaEmpresa is called only once id_diversos is final, since its
                    // statement texts embed the id. It also executes the plano statements itself
                    // before returning, so those take effect before the batch runs.
                    sql.AddRange(ImplantaEmpresa(Convert.ToDateTime(dtHoraAtual)));
                    //Execução dos comandos
                    numAfetados = Consulta_SQL.RetornaUpdate(sql);

                    // Success is judged only by a positive affected-row count from the batch. With
                    // 0, nothing is shown and the form stays open.
                    if (numAfetados > 0)
                    {
                        // Mail problems must not undo a completed save. EnviarEmail shows and
                        // swallows its own errors, and this empty catch covers building the body.
                        try
                        {
                            StringBuilder sb = new StringBuilder();

                            List<string> m = new List<string>();
                            // The module list is read after ImplantaEmpresa, which checks
                            // Faturamento whenever Fiscal is checked. Fiscal alone is therefore
                            // reported as both Faturamento and Fiscal.
                            if (ckCompras.Checked) m.Add("Compras");
                            if (ckProducao.Checked) m.Add("Produção");
                            if (ckFaturamento.Checked) m.Add("Faturamento");
                            if (ckFinanceiro.Checked) m.Add("Financeiro");
                            if (ckOrdemServico.Checked) m.Add("Ordem de Serviço");
                            if (ckEstoque.Checked) m.Add("Estoque");
                            if (ckAlmoxarifado.Checked) m.Add("Almoxarifado");
                            if (ckFiscal.Checked) m.Add("Fiscal");

                            // The body is HTML, with br and b tags, which EnviarEmail sends with
                            // IsBodyHtml set.
                            sb.Append("A seguinte empresa entrou no período de teste do sistema do PROSOLNET:");
                            sb.Append("<br><br>");
                            sb.Append("<b>CNPJ da empresa:</b> " + txtCgcCic.Text.Trim());
                            sb.Append("<br>");
                            sb.Append("<b>Nome da empresa:</b> " + txtNome.Text.Trim());
                            sb.Append("<br>");
                            sb.Append("<b>Cidade/UF:</b> " + cbCidade.Text + "/" + cbEstado.Text);
                            sb.Append("<br><br>");
                            sb.Append("<b>Telefone:</b> " + txtFone.Text.Trim());
                            sb.Append("<br><b>E-mail:</b> " + txtEmail.Text.Trim());
                            sb.Append("<br><br>");
                            sb.Append("<b>Nome do Computador:</b> " + Environment.MachineName.ToString());
                            // The database time is shown as day/month/year with a 24-hour clock
                            // and seconds.
                            sb.Append("<br><b>Data de Implatação:</b> " + Convert.ToDateTime(dtHoraAtual).ToString("dd/MM/yyyy HH:mm:ss"));
                            sb.Append("<br><br>");
                            sb.Append("<b>Módulos Implantados:</b> " + string.Join(", ", m));

                            EnviarEmail("comercial@vendas.example", "Implantação de Empresa para teste " + txtNome.Text.Trim(), sb.ToString());
                        }
                        catch { }

                        MessageBox.Show("Empresa implantada com sucesso!\nMuito obrigado por escolher a Welnozo Informática. Você já pode começar os testes no sistema, ao entrar na tela de login, a sua senha inicial é 'Welnozo'.", "Atenção...", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Replaying Enter on the CNPJ box reloads the just-saved company through
                        // the normal lookup, which also disables the identity and address panels.
                        txtCgcCic_PreviewKeyDown(txtCgcCic, new PreviewKeyDownEventArgs(Keys.Return));
                        // Passes the CNPJ to Ge_00_01.Login's txt_CgcCic and runs its Validating
                        // handler directly before this form closes.
                        Ge_00_01.Login.txt_CgcCic.Text = txtCgcCic.Text.Trim();
                        Ge_00_01.Login.txt_CgcCic_Validating(new object(), new CancelEventArgs());

                        Close();
                    }
                }
                catch (Exception ex)
                {
                    // Only a company created during this call is removed; for a company already on
                    // file, nothing is deleted. If the delete affects no row, an extra message is
                    // shown before the original error.
                    if (cadastroNovo && id_diversos > 0)
                    {
                        try
                        {
                            comandos_sql c_sql = new comandos_sql();
                            numAfetados = Consulta_SQL.RetornaUpdate("DELETE FROM diversos WHERE record_id = " + id_diversos);
                            if (numAfetados == 0) throw new Exception("Houve um problema ao salvar os dados, tente novamente, se persistir, entre em contato com a WELNOZO");
                        }
                        catch (Exception exc)
                        {

                            MessageBox.Show(exc.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    // The original exception's message is shown last, after any rollback message.
                    MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        }

        /// <summary>
        /// Sends an HTML message and returns true, or shows the error and returns false. A
        /// semicolon-separated recipient string adds each non-empty piece, so two addresses with a
        /// trailing semicolon yield two recipients.
        /// </summary>
        private bool EnviarEmail(string emailPara, string assunto, string strMensagem)
        {
            try
            {
                string emailDe = "remetente@correio.example".ToLower();
                System.Net.Mail.MailAddress enderecoDE = new System.Net.Mail.MailAddress(emailDe.ToLower());
                System.Net.Mail.MailMessage emailEnviar;

                // The multi-recipient path adds addresses as typed. The single-recipient path
                // below lower-cases the address.
                if (emailPara.Contains(';'))
                {
                    emailEnviar = new MailMessage();
                    emailEnviar.From = enderecoDE;
                    string[] lista = emailPara.Split(';');

                    foreach (string email in lista)
                    {
                        if (!string.IsNullOrEmpty(email))
                        {
                            emailEnviar.To.Add(email);
                        }
                    }
                }
                else
                {
                    System.Net.Mail.MailAddress enderecoPARA = new System.Net.Mail.MailAddress(emailPara.ToLower());
                    emailEnviar = new System.Net.Mail.MailMessage(enderecoDE, enderecoPARA);
                }

                emailEnviar.Subject = assunto;
                emailEnviar.IsBodyHtml = true;
                emailEnviar.Body = strMensagem.Trim();
                // Server, SSL and port come from the appSettings keys smtp_servidor, smtp_ssl and
                // smtp_porta, each with a fallback. SSL stays on unless the setting is exactly
                // false, a missing setting included. The port defaults to 587, and a non-numeric
                // value makes int.Parse throw into the catch.
                System.Net.Mail.SmtpClient smtpC = new System.Net.Mail.SmtpClient(System.Configuration.ConfigurationManager.AppSettings["smtp_servidor"] ?? "smtp.gmail.com");
                smtpC.EnableSsl = System.Configuration.ConfigurationManager.AppSettings["smtp_ssl"] != "false";
                smtpC.Port = int.Parse(System.Configuration.ConfigurationManager.AppSettings["smtp_porta"] ?? "587");
                smtpC.Credentials = new System.Net.NetworkCredential("remetente@correio.example", "<SMTP_SENHA>");
                smtpC.Send(emailEnviar);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, from address parsing to sending, ends here as an error box. The
                // caller receives false.
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Método para dar o trim em controles
        /// </summary>
        public void TrimControles(TextBox[] txt)
        {
            // Each box is overwritten with its trimmed text after it passes through
            // utilitarios.verifica_sql_injection. Validation and saving both see the rewritten
            // value.
            foreach (var item in txt)
            {
                item.Text = utilitarios.verifica_sql_injection(item.Text.Trim());
            }
        }
        /// <summary>
        /// Método para implantar o menu da empresa na primeira vez
        /// </summary>
        /// <param name="dataImplantacao">Data da implantação</param>
        public List<string> ImplantaEmpresa(DateTime dataImplantacao)
        {
            // Gathers statements for the caller's batch. The plano inserts and parent updates
            // below are executed at once instead, because the accounts step must read back their
            // new record_ids. Any exception is logged, shown and rethrown, so SalvarDados reports
            // it too and deletes a newly created diversos row.
            List<string> sql = new List<string>();

            try
            {
                this.Focus();
                List<string> itens = new List<string>();
                // Checking Fiscal forces the Faturamento box on. This changes the visible form,
                // the module filter below and the module list in the notice e-mail.
                if (ckFiscal.Checked) ckFaturamento.Checked = true;

                //senhas
                sql.Add("INSERT INTO empresa_senhas(empresa_id,usuario,senha,tipo_usuario,data,tipo_senha) " +
                            "VALUES (" + id_diversos + ", 'GERENTE','WELNOZO', 2, '" + dataImplantacao.ToString() + "',1)");
                // Two users are created for the company: GERENTE with tipo_usuario 2 and CAIXA
                // with tipo_usuario 5, both dated with the implantation time.
                sql.Add("INSERT INTO empresa_senhas(empresa_id,usuario,senha,tipo_usuario,data,tipo_senha) " +
                            "VALUES (" + id_diversos + ", 'CAIXA','CAIXA', 5, '" + dataImplantacao.ToString() + "',1)");
                //implementar o welralio
                //----------------Tarefas Paralelas---------------

                var options = new ParallelOptions { TaskScheduler = TaskScheduler.FromCurrentSynchronizationContext() };
                // Parallel.Invoke returns only after all six loaders finish, so every source table
                // is full before the loops below read it. Each loader clears and fills a different
                // table with its own comandos_sql. The scheduler comes from the UI synchronization
                // context, so the tasks are queued to the UI thread rather than the thread pool.
                Parallel.Invoke(options,
                    () =>
                    {
                        CarregaGrades();
                    },
                    () =>
                    {
                        CarregaContasAnaliticas();
                    },
                    () =>
                    {
                        CarregaContasSinteticas();
                    },
                        () =>
                    {
                        CarregaContasTitulos();
                    },
                        () =>
                    {
                        CarregaEmpresaPagamentos();
                    },
                        () =>
                    {
                        CarregaEmpresaParametros();
                    }
                    );

                //--menu welralio
                sql.Add(InsertMenuWelralio(1));
                // Menus 1, 2, 3, 5, 7 and 56 are granted to GERENTE whatever modules are chosen.
                sql.Add(InsertMenuWelralio(2));
                sql.Add(InsertMenuWelralio(3));
                sql.Add(InsertMenuWelralio(5));
                sql.Add(InsertMenuWelralio(7));
                sql.Add(InsertMenuWelralio(56));
                // Every menu_item with a nonzero modulo is loaded once, and the view below filters
                // it to the chosen modules.
                DataTable menu = Consulta_SQL.RetornaDataSet("SELECT * FROM menu_item WHERE modulo <> 0").Tables[0];
                DataView dv = new DataView(menu);
                List<int> modulo_id = new List<int>();
                // Module 9 is always included, and each checked box adds its own module. Only
                // Compras checked gives modulo in(9,5); only Fiscal checked gives in(9,2,1),
                // because Fiscal also checks Faturamento.
                modulo_id.Add(9);
                if (ckCompras.Checked) modulo_id.Add(5);
                if (ckProducao.Checked) modulo_id.Add(8);
                if (ckFaturamento.Checked) modulo_id.Add(2);
                if (ckFinanceiro.Checked) modulo_id.Add(3);

                if (ckOrdemServico.Checked) modulo_id.Add(4);
                if (ckEstoque.Checked) modulo_id.Add(6);
                if (ckAlmoxarifado.Checked) modulo_id.Add(7);
                if (ckFiscal.Checked) modulo_id.Add(1);

                dv.RowFilter = "modulo in(" + string.Join(",", modulo_id) + ")";
                // Each filtered menu row becomes a GERENTE menu grant carrying its welralio_id.
                // dv.ToTable() builds a fresh copy of the filtered rows on each call, always in
                // the same order, so index i refers to the same row.
                for (int i = 0; i < dv.ToTable().Rows.Count; i++)
                {
                    sql.Add(InsertMenuItem(Convert.ToInt32(dv.ToTable().Rows[i]["record_id"]), Convert.ToInt32(dv.ToTable().Rows[i]["welralio_id"])));
                }

                //--Grade-------
                for (int i = 0; i < dtEmpresaGrade.Rows.Count; i++)
                {
                    // Grade rows are copied field by field with only empresa_id replaced. Each
                    // value is joined as its ToString text, so boolean columns arrive as True or
                    // False.
                    sql.Add("INSERT INTO empresa_grade_itens(empresa_id,numero,tipo,ativo,read_write," +
                        " disponivel, campo) VALUES (" + id_diversos + ", " + dtEmpresaGrade.Rows[i]["numero"] + "," + dtEmpresaGrade.Rows[i]["tipo"] + ", " +
                        "" + dtEmpresaGrade.Rows[i]["ativo"] + ", " + dtEmpresaGrade.Rows[i]["read_write"] + ", " + dtEmpresaGrade.Rows[i]["disponivel"] + ", '" + dtEmpresaGrade.Rows[i]["campo"] + "')");
                }
                // Executes at once: the new company's plano is emptied, then refilled from the
                // source company. Running implantation again for the same company therefore starts
                // from an empty plano each time.
                Consulta_SQL.RetornaUpdate("DELETE FROM plano WHERE empresa_id =" + id_diversos);
                for (int i = 0; i < dtContasSinteticas.Rows.Count; i++)
                {
                    // Each copied row keeps its filho, which still points at source record_ids
                    // until the loop below rewrites it.
                    Consulta_SQL.RetornaUpdate("INSERT INTO plano(empresa_id, descricao, filho, sequencia, grupo) " +
                                                        " VALUES(" + id_diversos + ", '" + dtContasSinteticas.Rows[i]["descricao"].ToString().Replace("'", "''") + "', " + dtContasSinteticas.Rows[i]["filho"] +
                                                        "," + dtContasSinteticas.Rows[i]["sequencia"] + ", " + dtContasSinteticas.Rows[i]["grupo"] + ")");
                }
                // Reads the new rows back, ordered by sequencia, to learn the record_ids the
                // database assigned.
                DataTable dtPlano = Consulta_SQL.RetornaDataSet("SELECT * FROM plano WHERE empresa_id = " + id_diversos + " Order by sequencia").Tables[0];
                int id_filho = 0, id_conta_record_id = 0;
                List<int> ids_plano = new List<int>();
                // Rows with filho 0 have no parent and are skipped. For the others, the source
                // parent is found by record_id, and its new copy is found by the same descricao
                // and sequencia.
                for (int i = 0; i < dtPlano.Rows.Count; i++)
                {
                    id_filho = Convert.ToInt32(dtPlano.Rows[i]["filho"]);
                    if (id_filho != 0)
                    {
                        DataRow[] dr = dtContasSinteticas.Select("record_id =" + id_filho);
                        if (dr.Length > 0)
                        {
                            // Example: a child with filho 50 whose source parent ATIVO, sequencia
                            // 1, was copied as record 900 gets filho 900. The lookup takes the
                            // first match and assumes one exists.
                            id_conta_record_id = Convert.ToInt32((dtPlano.Select("descricao = '" + dr[0]["descricao"] + "' AND sequencia = " + dr[0]["sequencia"]))[0]["record_id"]);
                            // ids_plano keeps the same parent's UPDATE from running twice when
                            // several children share it. One UPDATE already moves every row with
                            // the old filho.
                            if (!ids_plano.Contains(id_conta_record_id))
                            {
                                Consulta_SQL.RetornaUpdate("UPDATE plano " +
                                                                " SET filho = " + id_conta_record_id + " WHERE empresa_id = " + id_diversos + " AND filho = " + id_filho);
                                ids_plano.Add(id_conta_record_id);
                            }
                        }
                    }
                }
                // Re-read after the updates. The accounts step finds each new parent here by
                // descricao and grupo.
                dtPlano = Consulta_SQL.RetornaDataSet("SELECT * FROM plano WHERE empresa_id = " + id_diversos + " Order by sequencia").Tables[0];


                //--Contas Analíticas
                sql.Add("DELETE FROM contas WHERE empresa_id = " + id_diversos);
                // The DELETE added just above clears the company's contas first, so rerunning
                // replaces them. Each source account finds its source parent by filho, then the
                // new plano row with that parent's descricao and grupo, whose record_id becomes
                // the new filho. Accounts whose parent is absent from the source plano are
                // skipped.
                for (int i = 0; i < dtContasAnaliticas.Rows.Count; i++)
                {
                    DataRow[] dr1 = dtContasSinteticas.Select("record_id = " + dtContasAnaliticas.Rows[i]["filho"]);
                    if (dr1.Length > 0)
                    {
                        DataRow[] dr2 = dtPlano.Select("descricao = '" + dr1[0]["descricao"] + "' AND grupo = " + dr1[0]["grupo"]);

                        // Empty financeiro or padrao values are written as False rather than as an
                        // empty SQL value.
                        sql.Add("INSERT INTO contas(empresa_id,descricao,auxiliar,filho,sub_conta, tipo, titulos," +
                            "situacao, grupo,contabil, financeiro,padrao) VALUES (" + id_diversos + ", '" + dtContasAnaliticas.Rows[i]["descricao"] + "'," + dtContasAnaliticas.Rows[i]["auxiliar"] + ", " + dr2[0]["record_id"] + ", " + dtContasAnaliticas.Rows[i]["sub_conta"] +
                            ", " + dtContasAnaliticas.Rows[i]["tipo"] + ", " + dtContasAnaliticas.Rows[i]["titulos"] + ", " + dtContasAnaliticas.Rows[i]["situacao"] + ", " + dtContasAnaliticas.Rows[i]["grupo"] + ", " + dtContasAnaliticas.Rows[i]["contabil"] + ", " +
                            "" + ((!string.IsNullOrEmpty(dtContasAnaliticas.Rows[i]["financeiro"].ToString())) ? dtContasAnaliticas.Rows[i]["financeiro"] : false) + ", " + ((!string.IsNullOrEmpty(dtContasAnaliticas.Rows[i]["padrao"].ToString())) ? dtContasAnaliticas.Rows[i]["padrao"] : false) + ")");
                    }
                }
                // Parameter items listed here are written with campo_valor 0 instead of the source
                // value.
                List<int> contas_nao_implantados = new List<int>();
                contas_nao_implantados.Add(1);
                contas_nao_implantados.Add(2);
                contas_nao_implantados.Add(4);
                contas_nao_implantados.Add(5);
                contas_nao_implantados.Add(6);
                contas_nao_implantados.Add(14);
                contas_nao_implantados.Add(16);
                contas_nao_implantados.Add(18);
                contas_nao_implantados.Add(19);
                contas_nao_implantados.Add(28);
                contas_nao_implantados.Add(30);
                contas_nao_implantados.Add(31);
                contas_nao_implantados.Add(32);
                contas_nao_implantados.Add(33);
                contas_nao_implantados.Add(34);
                contas_nao_implantados.Add(39);
                contas_nao_implantados.Add(42);
                contas_nao_implantados.Add(43);
                contas_nao_implantados.Add(44);
                contas_nao_implantados.Add(45);
                contas_nao_implantados.Add(46);
                contas_nao_implantados.Add(49);
                contas_nao_implantados.Add(50);
                contas_nao_implantados.Add(51);
                contas_nao_implantados.Add(54);
                contas_nao_implantados.Add(55);
                contas_nao_implantados.Add(56);
                contas_nao_implantados.Add(58);
                contas_nao_implantados.Add(59);
                contas_nao_implantados.Add(62);
                contas_nao_implantados.Add(65);

                // Parameter items listed here are written with an empty campo_string instead of
                // the source text.
                List<int> reenviar_estoque_emitido = new List<int>();
                reenviar_estoque_emitido.Add(2);
                reenviar_estoque_emitido.Add(3);
                reenviar_estoque_emitido.Add(4);
                reenviar_estoque_emitido.Add(5);
                reenviar_estoque_emitido.Add(6);
                reenviar_estoque_emitido.Add(7);
                reenviar_estoque_emitido.Add(13);
                reenviar_estoque_emitido.Add(14);
                reenviar_estoque_emitido.Add(16);
                reenviar_estoque_emitido.Add(18);
                reenviar_estoque_emitido.Add(21);
                reenviar_estoque_emitido.Add(22);
                reenviar_estoque_emitido.Add(25);
                reenviar_estoque_emitido.Add(34);
                reenviar_estoque_emitido.Add(35);
                reenviar_estoque_emitido.Add(45);
                reenviar_estoque_emitido.Add(48);
                reenviar_estoque_emitido.Add(51);
                reenviar_estoque_emitido.Add(52);
                reenviar_estoque_emitido.Add(53);
                reenviar_estoque_emitido.Add(54);
                reenviar_estoque_emitido.Add(55);
                reenviar_estoque_emitido.Add(56);
                reenviar_estoque_emitido.Add(57);
                reenviar_estoque_emitido.Add(58);
                reenviar_estoque_emitido.Add(62);
                reenviar_estoque_emitido.Add(63);
                reenviar_estoque_emitido.Add(65);
                reenviar_estoque_emitido.Add(66);

                //--Parâmetros da Empresa
                for (int i = 0; i < dtEmpresaParametros.Rows.Count; i++)
                {
                    // A few items get fixed values before copying: 11, 9, 47 and 52 in
                    // campo_valor, 15 in campo_string, and 22 takes the new company's id. None of
                    // 9, 11, 15, 47 and 52 is in either list, so those overrides reach the insert.
                    // Item 22 keeps its campo_valor but, being in the second list, gets an empty
                    // campo_string.
                    if (Convert.ToInt32(dtEmpresaParametros.Rows[i]["item"]) == 11) dtEmpresaParametros.Rows[i]["campo_valor"] = 233;
                    if (Convert.ToInt32(dtEmpresaParametros.Rows[i]["item"]) == 15) dtEmpresaParametros.Rows[i]["campo_string"] = "5;1004";
                    if (Convert.ToInt32(dtEmpresaParametros.Rows[i]["item"]) == 9) dtEmpresaParametros.Rows[i]["campo_valor"] = 1;
                    if (Convert.ToInt32(dtEmpresaParametros.Rows[i]["item"]) == 47) dtEmpresaParametros.Rows[i]["campo_valor"] = 1;
                    if (Convert.ToInt32(dtEmpresaParametros.Rows[i]["item"]) == 52) dtEmpresaParametros.Rows[i]["campo_valor"] = 1;
                    if (Convert.ToInt32(dtEmpresaParametros.Rows[i]["item"]) == 22) dtEmpresaParametros.Rows[i]["campo_valor"] = id_diversos;
                    // Worked case: item 14 is in both lists, so it is written with campo_valor 0
                    // and an empty campo_string whatever the source held. The override assignments
                    // above change the in-memory source rows, not the source company.
                    sql.Add("INSERT INTO  empresa_parametro(empresa_id,item,campo_valor,campo_string,status, usuario, grupo, tabela) " +
                             "VALUES (" + id_diversos + ", " + dtEmpresaParametros.Rows[i]["item"] + "," + ((!contas_nao_implantados.Contains(Convert.ToInt32(dtEmpresaParametros.Rows[i]["item"]))) ? dtEmpresaParametros.Rows[i]["campo_valor"] : 0) + ", '" +
                             "" + ((!reenviar_estoque_emitido.Contains(Convert.ToInt32(dtEmpresaParametros.Rows[i]["item"]))) ? dtEmpresaParametros.Rows[i]["campo_string"].ToString() : "") + "', " +
                             "" + dtEmpresaParametros.Rows[i]["status"] + ", " + dtEmpresaParametros.Rows[i]["usuario"] + ", " + dtEmpresaParametros.Rows[i]["grupo"] + ", " + dtEmpresaParametros.Rows[i]["tabela"] + ")");
                }


                //--Contas Pagamendo
                for (int i = 0; i < dtContaTitulos.Rows.Count; i++)
                {
                    // Title rows keep conta, titulos and tipo from the source with only the
                    // company replaced. Their conta ids are copied as they are, not remapped to
                    // the new contas.
                    sql.Add("INSERT INTO  contatitulos(empresa,conta,titulos,tipo) " +
                                      "VALUES (" + id_diversos + ", " + dtContaTitulos.Rows[i]["conta"] + "," + dtContaTitulos.Rows[i]["titulos"] + ", " + dtContaTitulos.Rows[i]["tipo"] + ")");
                }

                //--Empresa Pagamentos
                for (int i = 0; i < dtEmpresaPagamentos.Rows.Count; i++)
                {
                    // Payment options are copied as item, status and opcao pairs with only
                    // empresa_id replaced.
                    sql.Add("INSERT INTO  empresa_pagamentos(empresa_id,item,status,opcao) " +
                                      "VALUES (" + id_diversos + ", " + dtEmpresaPagamentos.Rows[i]["item"] + "," + dtEmpresaPagamentos.Rows[i]["status"] + ", " + dtEmpresaPagamentos.Rows[i]["opcao"] + ")");
                }

                //--Cliente ADM
                sql.Add("INSERT INTO empresa_clientes(txa_mensal_desconto, observacao, curva_abc, auxiliar, bloqueio, motivo_bloqueio, id_departamento, " +
                                       " transportadora_id, observacao2, calcula_impostos, cfo, empresa_id, cliente_id, tipo_cadastro, status, data, emite_nota, redespacho, " +
                                       " nro_dias_protesto, codigo_protesto, txa_mensal_juro, codigo_desconto, codigo_juro, bloqueado_web, usuario_web, endereco_nota, itens, iss, tabela, " +
                                       " regime, desconto, comissao_vendedor, limite_credito, numero, entrega, cobranca, conta_banco_id, plano_pagamento, vencimento, faturamento, transportadora, situacao_cliente) " +
                                       " VALUES(0, '', '', 0, false, '', 0, 0, '', " + 1 + ", '', " + id_diversos + ", " + id_diversos + ", 1, " + true + ", '" + DateTime.Now + "', " + false + ", " + 0 + ", null, null, null, null, null, " + true + ", '', " + 1 + ", " + 1 + ", " + 0 + ", 1, " + true + ", " + 0 + ", 0, " + 0 + ", 0, " + 1 + ", " + 1 + ", " + 1 + ", 1, " + 0 + ", " + 1 + ", 0, " + true + ")");

                //--Clientes vinculados à nova empresa
                sql.Add("INSERT INTO empresa_clientes(txa_mensal_desconto, observacao, curva_abc, auxiliar, bloqueio, motivo_bloqueio, id_departamento, " +
                                       " transportadora_id, observacao2, calcula_impostos, cfo, empresa_id, cliente_id, tipo_cadastro, status, data, emite_nota, redespacho, " +
                                       " nro_dias_protesto, codigo_protesto, txa_mensal_juro, codigo_desconto, codigo_juro, bloqueado_web, usuario_web, endereco_nota, itens, iss, tabela, " +
                                       " regime, desconto, comissao_vendedor, limite_credito, numero, entrega, cobranca, conta_banco_id, plano_pagamento, vencimento, faturamento, transportadora, situacao_cliente) " +
                                       " VALUES(0, '', '', 0, false, '', 0, 0, '', " + 1 + ", '', " + id_diversos + ", 233, 1, " + true + ", '" + DateTime.Now + "', " + false + ", " + 0 + ", null, null, null, null, null, " + true + ", '', " + 1 + ", " + 1 + ", " + 0 + ", 1, " + true + ", " + 0 + ", 0, " + 0 + ", 0, " + 1 + ", " + 1 + ", " + 1 + ", 1, " + 0 + ", " + 1 + ", 0, " + true + ")");

                // Before this, the new company was made a client of itself with tipo_cadastro 1.
                // These rows make fixed cliente_ids clients of the new company: 233 with tipo 1,
                // 11504 with tipo 4 and numero 1, and the rest with tipo 10.
                sql.Add("INSERT INTO empresa_clientes(txa_mensal_desconto, observacao, curva_abc, auxiliar, bloqueio, motivo_bloqueio, id_departamento, " +
                                       " transportadora_id, observacao2, calcula_impostos, cfo, empresa_id, cliente_id, tipo_cadastro, status, data, emite_nota, redespacho, " +
                                       " nro_dias_protesto, codigo_protesto, txa_mensal_juro, codigo_desconto, codigo_juro, bloqueado_web, usuario_web, endereco_nota, itens, iss, tabela, " +
                                       " regime, desconto, comissao_vendedor, limite_credito, numero, entrega, cobranca, conta_banco_id, plano_pagamento, vencimento, faturamento, transportadora, situacao_cliente) " +
                                       " VALUES(0, '', '', 0, false, '', 0, 0, '', " + 1 + ", '', " + id_diversos + ", 11504, 4, " + true + ", '" + DateTime.Now + "', " + false + ", " + 0 + ", null, null, null, null, null, " + true + ", '', " + 1 + ", " + 1 + ", " + 0 + ", 1, " + true + ", " + 0 + ", 0, " + 0 + ", 1, " + 1 + ", " + 1 + ", " + 1 + ", 1, " + 0 + ", " + 1 + ", 0, " + true + ")");

                sql.Add("INSERT INTO empresa_clientes(txa_mensal_desconto, observacao, curva_abc, auxiliar, bloqueio, motivo_bloqueio, id_departamento, " +
                                       " transportadora_id, observacao2, calcula_impostos, cfo, empresa_id, cliente_id, tipo_cadastro, status, data, emite_nota, redespacho, " +
                                       " nro_dias_protesto, codigo_protesto, txa_mensal_juro, codigo_desconto, codigo_juro, bloqueado_web, usuario_web, endereco_nota, itens, iss, tabela, " +
                                       " regime, desconto, comissao_vendedor, limite_credito, numero, entrega, cobranca, conta_banco_id, plano_pagamento, vencimento, faturamento, transportadora, situacao_cliente) " +
                                       " VALUES(0, '', '', 0, false, '', 0, 0, '', " + 1 + ", '', " + id_diversos + ", 325, 10, " + true + ", '" + DateTime.Now + "', " + false + ", " + 0 + ", null, null, null, null, null, " + true + ", '', " + 1 + ", " + 1 + ", " + 0 + ", 1, " + true + ", " + 0 + ", 0, " + 0 + ", 0, " + 1 + ", " + 1 + ", " + 1 + ", 1, " + 0 + ", " + 1 + ", 0, " + true + ")");

                sql.Add("INSERT INTO empresa_clientes(txa_mensal_desconto, observacao, curva_abc, auxiliar, bloqueio, motivo_bloqueio, id_departamento, " +
                                       " transportadora_id, observacao2, calcula_impostos, cfo, empresa_id, cliente_id, tipo_cadastro, status, data, emite_nota, redespacho, " +
                                       " nro_dias_protesto, codigo_protesto, txa_mensal_juro, codigo_desconto, codigo_juro, bloqueado_web, usuario_web, endereco_nota, itens, iss, tabela, " +
                                       " regime, desconto, comissao_vendedor, limite_credito, numero, entrega, cobranca, conta_banco_id, plano_pagamento, vencimento, faturamento, transportadora, situacao_cliente) " +
                                       " VALUES(0, '', '', 0, false, '', 0, 0, '', " + 1 + ", '', " + id_diversos + ", 92469, 10, " + true + ", '" + DateTime.Now + "', " + false + ", " + 0 + ", null, null, null, null, null, " + true + ", '', " + 1 + ", " + 1 + ", " + 0 + ", 1, " + true + ", " + 0 + ", 0, " + 0 + ", 0, " + 1 + ", " + 1 + ", " + 1 + ", 1, " + 0 + ", " + 1 + ", 0, " + true + ")");

                sql.Add("INSERT INTO empresa_clientes(txa_mensal_desconto, observacao, curva_abc, auxiliar, bloqueio, motivo_bloqueio, id_departamento, " +
                                       " transportadora_id, observacao2, calcula_impostos, cfo, empresa_id, cliente_id, tipo_cadastro, status, data, emite_nota, redespacho, " +
                                       " nro_dias_protesto, codigo_protesto, txa_mensal_juro, codigo_desconto, codigo_juro, bloqueado_web, usuario_web, endereco_nota, itens, iss, tabela, " +
                                       " regime, desconto, comissao_vendedor, limite_credito, numero, entrega, cobranca, conta_banco_id, plano_pagamento, vencimento, faturamento, transportadora, situacao_cliente) " +
                                       " VALUES(0, '', '', 0, false, '', 0, 0, '', " + 1 + ", '', " + id_diversos + ", 121549, 10, " + true + ", '" + DateTime.Now + "', " + false + ", " + 0 + ", null, null, null, null, null, " + true + ", '', " + 1 + ", " + 1 + ", " + 0 + ", 1, " + true + ", " + 0 + ", 0, " + 0 + ", 0, " + 1 + ", " + 1 + ", " + 1 + ", 1, " + 0 + ", " + 1 + ", 0, " + true + ")");

                sql.Add("INSERT INTO empresa_clientes(txa_mensal_desconto, observacao, curva_abc, auxiliar, bloqueio, motivo_bloqueio, id_departamento, " +
                                       " transportadora_id, observacao2, calcula_impostos, cfo, empresa_id, cliente_id, tipo_cadastro, status, data, emite_nota, redespacho, " +
                                       " nro_dias_protesto, codigo_protesto, txa_mensal_juro, codigo_desconto, codigo_juro, bloqueado_web, usuario_web, endereco_nota, itens, iss, tabela, " +
                                       " regime, desconto, comissao_vendedor, limite_credito, numero, entrega, cobranca, conta_banco_id, plano_pagamento, vencimento, faturamento, transportadora, situacao_cliente) " +
                                       " VALUES(0, '', '', 0, false, '', 0, 0, '', " + 1 + ", '', " + id_diversos + ", 121548, 10, " + true + ", '" + DateTime.Now + "', " + false + ", " + 0 + ", null, null, null, null, null, " + true + ", '', " + 1 + ", " + 1 + ", " + 0 + ", 1, " + true + ", " + 0 + ", 0, " + 0 + ", 0, " + 1 + ", " + 1 + ", " + 1 + ", 1, " + 0 + ", " + 1 + ", 0, " + true + ")");

                sql.Add("INSERT INTO empresa_clientes(txa_mensal_desconto, observacao, curva_abc, auxiliar, bloqueio, motivo_bloqueio, id_departamento, " +
                                       " transportadora_id, observacao2, calcula_impostos, cfo, empresa_id, cliente_id, tipo_cadastro, status, data, emite_nota, redespacho, " +
                                       " nro_dias_protesto, codigo_protesto, txa_mensal_juro, codigo_desconto, codigo_juro, bloqueado_web, usuario_web, endereco_nota, itens, iss, tabela, " +
                                       " regime, desconto, comissao_vendedor, limite_credito, numero, entrega, cobranca, conta_banco_id, plano_pagamento, vencimento, faturamento, transportadora, situacao_cliente) " +
                                       " VALUES(0, '', '', 0, false, '', 0, 0, '', " + 1 + ", '', " + id_diversos + ", 76048, 10, " + true + ", '" + DateTime.Now + "', " + false + ", " + 0 + ", null, null, null, null, null, " + true + ", '', " + 1 + ", " + 1 + ", " + 0 + ", 1, " + true + ", " + 0 + ", 0, " + 0 + ", 0, " + 1 + ", " + 1 + ", " + 1 + ", 1, " + 0 + ", " + 1 + ", 0, " + true + ")");

                sql.Add("INSERT INTO empresa_clientes(txa_mensal_desconto, observacao, curva_abc, auxiliar, bloqueio, motivo_bloqueio, id_departamento, " +
                                        " transportadora_id, observacao2, calcula_impostos, cfo, empresa_id, cliente_id, tipo_cadastro, status, data, emite_nota, redespacho, " +
                                        " nro_dias_protesto, codigo_protesto, txa_mensal_juro, codigo_desconto, codigo_juro, bloqueado_web, usuario_web, endereco_nota, itens, iss, tabela, " +
                                        " regime, desconto, comissao_vendedor, limite_credito, numero, entrega, cobranca, conta_banco_id, plano_pagamento, vencimento, faturamento, transportadora, situacao_cliente) " +
                                        " VALUES(0, '', '', 0, false, '', 0, 0, '', " + 1 + ", '', " + id_diversos + ", 121550, 10, " + true + ", '" + DateTime.Now + "', " + false + ", " + 0 + ", null, null, null, null, null, " + true + ", '', " + 1 + ", " + 1 + ", " + 0 + ", 1, " + true + ", " + 0 + ", 0, " + 0 + ", 0, " + 1 + ", " + 1 + ", " + 1 + ", 1, " + 0 + ", " + 1 + ", 0, " + true + ")");

                sql.Add("INSERT INTO empresa_clientes(txa_mensal_desconto, observacao, curva_abc, auxiliar, bloqueio, motivo_bloqueio, id_departamento, " +
                                        " transportadora_id, observacao2, calcula_impostos, cfo, empresa_id, cliente_id, tipo_cadastro, status, data, emite_nota, redespacho, " +
                                        " nro_dias_protesto, codigo_protesto, txa_mensal_juro, codigo_desconto, codigo_juro, bloqueado_web, usuario_web, endereco_nota, itens, iss, tabela, " +
                                        " regime, desconto, comissao_vendedor, limite_credito, numero, entrega, cobranca, conta_banco_id, plano_pagamento, vencimento, faturamento, transportadora, situacao_cliente) " +
                                        " VALUES(0, '', '', 0, false, '', 0, 0, '', " + 1 + ", '', " + id_diversos + ", 121546, 10, " + true + ", '" + DateTime.Now + "', " + false + ", " + 0 + ", null, null, null, null, null, " + true + ", '', " + 1 + ", " + 1 + ", " + 0 + ", 1, " + true + ", " + 0 + ", 0, " + 0 + ", 0, " + 1 + ", " + 1 + ", " + 1 + ", 1, " + 0 + ", " + 1 + ", 0, " + true + ")");

                // The CNPJ is appended to the cnpj_cpf_autorizado user setting with a semicolon
                // separator and saved immediately, before the caller has run the batch.
                string id = Welralio.Properties.Settings.Default.cnpj_cpf_autorizado + ";" + txtCgcCic.Text.Trim();
                Welralio.Properties.Settings.Default.cnpj_cpf_autorizado = id;
                Welralio.Properties.Settings.Default.Save();
            }
            catch (Exception ex)
            {
                // The error is recorded under the label btnSalvar_Click() and then rethrown after
                // the message, so the caller's catch runs as well.
                sql_padrao1 sql1 = new sql_padrao1();
                sql1.relata_erros(this.Name, ex.Message, "btnSalvar_Click()", ex.StackTrace);
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw;
            }
            // The caller runs these statements after its own base records, in the order they were
            // added.
            return sql;
        }

        #region "FUNÇÕES ENDEREÇOS"

        /// <summary>
        /// Reloads the states of the selected country and rebinds cbEstado to them. The selected
        /// value is converted to int for the query.
        /// </summary>
        private void cbPais_SelectedIndexChanged(object sender, EventArgs e)
        {
            dtEstado.Rows.Clear();
            dtEstado.Merge(Consulta_SQL.RetornaDataSet("SELECT * FROM estados WHERE pais_id = " + Convert.ToInt32(cbPais.SelectedValue).ToString() + "  ORDER BY uf").Tables[0], true, MissingSchemaAction.Add);
            cbEstado.DataSource = dtEstado;
            // Brazilian states are listed by uf, other countries by full state name. ValueMember
            // is uf either way, which is why SalvarDados can read the uf from either branch.
            if (cbPais.Text.ToUpper() == "BRASIL") cbEstado.DisplayMember = "uf"; else cbEstado.DisplayMember = "nome_estado";
            cbEstado.ValueMember = "uf";
            // The state combo is enabled whenever the country list has any items.
            if (cbPais.Items.Count > 0) cbEstado.Enabled = true; else cbEstado.Enabled = false;
        }

        private void cbEstado_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a state enables the city combo. The city list is loaded only when the combo
            // is clicked.
            cbCidade.Enabled = true;
        }

        private void cbEstado_Click(object sender, EventArgs e)
        {
            // Clicking the state combo empties the city list, so a city from another state cannot
            // stay selected.
            cbCidade.Items.Clear();
        }

        private void cbCidade_Click(object sender, EventArgs e)
        {
            //--Carrega cidades de acordo com a UF selecionada

            if (!String.IsNullOrEmpty(cbEstado.Text))
            {
                // The current city text is remembered and reselected after the reload, but only if
                // the new list contains that exact name.
                string cidade = cbCidade.Text;
                cbCidade.Items.Clear();
                dtCidade.Rows.Clear();
                // Cities are limited to the selected uf within the selected country, because a uf
                // alone could match states of different countries.
                dtCidade.Merge(Consulta_SQL.RetornaDataSet("SELECT * FROM cidades c, estados e WHERE e.uf = '" + cbEstado.SelectedValue.ToString() + "' AND c.estado_id = e.record_id AND e.pais_id = " + cbPais.SelectedValue?.ToString() + " ORDER BY nome_cidade").Tables[0], true, MissingSchemaAction.Add);

                for (int i = 0; i < dtCidade.Rows.Count; i++)
                {
                    cbCidade.Items.Add(dtCidade.Rows[i]["nome_cidade"].ToString());
                }

                //garantir que sempre preenche este campo
                DataRow[] dr = dtCidade.Select("nome_cidade = '" + cidade.Replace("'", "''") + "'");
                if (dr.Length > 0) cbCidade.Text = cidade;
            }
            else MessageBox.Show("Favor selecione um estado !!!", "ATENÇÃO !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion "FUNÇÕES ENDEREÇOS"

        #region "TEXTBOXS"

        private void txtCep_Enter(object sender, EventArgs e)
        {
            if (txtCep.Text.Length > 0)
            {
                // Saves the CEP as a number on entry. For example, 01310100 is stored as 1310100,
                // and Validating parses the text the same way, so an unchanged CEP compares equal
                // despite the lost leading zero.
                CEP = Int32.Parse(txtCep.Text);
            }
        }

        #endregion "TEXTBOXS"
        #region "FUNÇÕES EXTRAS"

        /// <summary>
        /// Método para criar os inserts do menu_welralio do usuário GERENTE
        /// </summary>
        /// <param name="menu_welralio">Menu para criar o insert</param>
        public string InsertMenuWelralio(int menu_welralio)
        {
            // Grants one fixed menu to the GERENTE user of the company whose id is in id_diversos
            // when the text is built.
            return "INSERT INTO empresa_menu_welralio(empresa_id,usuario,menu_welralio,status,disponivel) VALUES (" + id_diversos + ", 'GERENTE'," + menu_welralio + ", true,true)";
        }

        #endregion "FUNÇÕES EXTRAS"

        #region "FUNÇÕES CNPJ_CPF"

        private void txtCgcCic_Click(object sender, EventArgs e)
        {
            // A click selects the whole CNPJ, so typing replaces it rather than inserting digits
            // into it.
            txtCgcCic.SelectAll();
        }

        private void txtCgcCic_Enter(object sender, EventArgs e)
        {
            // Entering the box by keyboard also selects the whole text.
            txtCgcCic.SelectionStart = 0;
            txtCgcCic.SelectionLength = txtCgcCic.Text.Length;
            txtCgcCic.SelectAll();
        }

        /// <summary>
        /// Backspace always passes. Any other character is accepted only when char.IsNumber is
        /// true, so the dots, slash and hyphen of a formatted CNPJ are rejected while typing.
        /// </summary>
        private void txtCgcCic_KeyPress(object sender, KeyPressEventArgs e)
        {
            //Só permite números
            if (!(e.KeyChar == '\b')) e.Handled = !char.IsNumber(e.KeyChar);
        }

        /// <summary>
        /// By KeyUp the box has already pasted the raw clipboard text. The handler therefore strips
        /// the clipboard to digits, clears the box and pastes again. The user's clipboard keeps
        /// only the digits afterwards.
        /// </summary>
        private void txtCgcCic_KeyUp(object sender, KeyEventArgs e)
        {
            //--trav colar
            if (e.KeyData == (Keys.Control | Keys.V))
            {
                SomenteNumerosClip();
                txtCgcCic.Clear();
                (sender as TextBox).Paste();
            }
            //--trav copiar
            else if (e.KeyData == (Keys.Control | Keys.C))
            {
                try
                {
                    (sender as TextBox).Copy();
                }
                catch { }
            }
        }

        /// <summary>
        /// Strips the clipboard to digits on any mouse press, so a paste from the context menu also
        /// inserts digits only. A clipboard without text makes the cast or ToCharArray throw, and
        /// the empty catch ignores it.
        /// </summary>
        private void txtCgcCic_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                IDataObject d = Clipboard.GetDataObject();
                string conteudo = (string)d.GetData(DataFormats.Text);
                StringBuilder novo = new StringBuilder();
                char[] m = conteudo.ToCharArray();
                foreach (char item in m)
                {
                    if (char.IsNumber(item)) novo.Append(item.ToString());
                }
                Clipboard.Clear();
                Clipboard.SetText(novo.ToString());
            }
            catch { }
        }

        #endregion "FUNÇÕES CNPJ_CPF"

        #region "FUNÇÕES DIVERSAS"

        /// <summary>
        /// Método para criar os inserts do menu_item do usuário GERENTE
        /// </summary>
        /// <param name="id_menu">Item de menu para criar o insert</param>
        /// <param name="welralio_id">Menu welralio do item</param>
        public string InsertMenuItem(int id_menu, int welralio_id)
        {
            // Grants one menu item, tagged with its welralio_id, to the GERENTE user of the
            // company whose id is in id_diversos when the text is built.
            return "INSERT INTO empresa_menu_item(empresa_id,usuario,menu_item,status,disponivel, welralio_id) VALUES(" + id_diversos + ", 'GERENTE'," + id_menu + ", true, true," + welralio_id + ")";
        }

        #endregion "FUNÇÕES DIVERSAS"

        #region "FUNÇÕES CEP"

        /// <summary>
        /// Validar o CEP informado
        /// </summary>
        private void txtCep_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Enter runs the same validation as leaving the field. The CancelEventArgs here is a
            // fresh object, so setting Cancel on it does not hold focus.
            if (e.KeyCode == (Keys.Return) || e.KeyCode == (Keys.Return))
            {
                txtCep_Validating(new object(), new CancelEventArgs());
            }
        }

        #endregion "FUNÇÕES CEP"

        #region "OUTROS"

        /// <summary>
        /// Carrega as grades da empresa modelo
        /// </summary>
        public void CarregaGrades()
        {
            // Each loader makes its own comandos_sql because all six run together under
            // Parallel.Invoke, and each writes only its own table.
            comandos_sql consulta = new comandos_sql();
            dtEmpresaGrade.Rows.Clear();
            dtEmpresaGrade.Merge(consulta.RetornaDataSet("SELECT * FROM empresa_grade_itens " +
                                                                        "WHERE empresa_id = " + id_empresa_espelhar).Tables[0]);
        }

        /// <summary>
        /// Recupera contas analiticas
        /// </summary>
        public void CarregaContasAnaliticas()
        {
            // Accounts of the source company, later attached to the new plano by matching
            // descricao and grupo.
            comandos_sql consulta = new comandos_sql();
            dtContasAnaliticas.Rows.Clear();
            dtContasAnaliticas.Merge(consulta.RetornaDataSet("SELECT * FROM contas " +
                                                                  "WHERE empresa_id = " + id_empresa_espelhar).Tables[0]);
        }

        /// <summary>
        /// Carrega contas sinteticas
        /// </summary>
        public void CarregaContasSinteticas()
        {
            // The source plano, kept in memory so parent record_ids can be mapped to the new rows.
            comandos_sql consulta = new comandos_sql();
            dtContasSinteticas.Rows.Clear();
            dtContasSinteticas.Merge(consulta.RetornaDataSet("SELECT * FROM plano " +
                                                                   "WHERE empresa_id = " + id_empresa_espelhar).Tables[0]);
        }

        public void CarregaContasTitulos()
        {
            comandos_sql consulta = new comandos_sql();
            // Title rows of the source company, matched on the column empresa rather than
            // empresa_id.
            dtContaTitulos.Rows.Clear();
            dtContaTitulos.Merge(consulta.RetornaDataSet("SELECT * FROM contatitulos " +
                                                                  "WHERE empresa = " + id_empresa_espelhar).Tables[0]);
        }

        public void CarregaEmpresaPagamentos()
        {
            comandos_sql consulta = new comandos_sql();
            // Payment options of the source company, copied as they are.
            dtEmpresaPagamentos.Rows.Clear();
            dtEmpresaPagamentos.Merge(consulta.RetornaDataSet("SELECT * FROM empresa_pagamentos " +
                                                                    "WHERE empresa_id = " + id_empresa_espelhar).Tables[0]);
        }

        public void CarregaEmpresaParametros()
        {
            comandos_sql consulta = new comandos_sql();
            // Parameters of the source company. Their values may be overridden in memory before
            // they are copied.
            dtEmpresaParametros.Rows.Clear();
            dtEmpresaParametros.Merge(consulta.RetornaDataSet("SELECT * FROM empresa_parametro " +
                                                                                  "WHERE  EMPRESA_ID = " + id_empresa_espelhar).Tables[0], true, MissingSchemaAction.Add);
        }

        /// <summary>
        /// Preenche o combobox com os PAISES
        /// </summary>
        public void PreenchePaises()
        {
            // Fills the table bound to cbPais with named countries sorted by name. Filling it can
            // change the selected country and so fire cbPais_SelectedIndexChanged.
            comandos_sql Consulta_SQL = new comandos_sql();
            dtPais.Rows.Clear();
            dtPais.Merge(Consulta_SQL.RetornaDataSet("SELECT  * FROM  pais WHERE NOME is not null ORDER BY nome").Tables[0], true, MissingSchemaAction.Add);
        }

        /// <summary>
        /// Preenche o combobox com os ESTADOS
        /// </summary>
        public void PreencheEstados()
        {
            comandos_sql Consulta_SQL = new comandos_sql();
            // Merges every state without clearing first. The first country selection then clears
            // dtEstado and keeps only that country's states.
            dtEstado.Merge(Consulta_SQL.RetornaDataSet("SELECT  * FROM  estados").Tables[0], true, MissingSchemaAction.Add);
        }

        /// <summary>
        ///  Validar o cep
        /// </summary>
        public void txtCep_Validating(object sender, CancelEventArgs e)
        {
            // When Fechar is true, the whole check is skipped and focus may leave the field.
            if (!Fechar)
            {         //--Caso o cep esteja preenchido
                // An empty CEP skips everything. A CEP equal to the number saved on entering also
                // skips the lookup, so leaving an unchanged field does not query the service
                // again.
                if (txtCep.Text.Length > 0)
                {
                    //-- só valida se o cep foi alterado
                    if (!(Int32.Parse(txtCep.Text) == CEP))
                    {
                        //--Caso o número de dígitos esteja correto
                        if (txtCep.Text.Trim().Length == 8 || Welralio.Properties.Settings.Default.SettingCnpj == "02153546000108")
                        {
                            //--Realiza conexão com WebService
                            try
                            {
                                // The lookup runs when the CEP has eight characters, or when a
                                // configured CNPJ setting equals a fixed value. The service
                                // returns one comma-separated string, read as street,
                                // neighbourhood, city and state in that order.
                                CEPService cepWS = new CEPService();
                                WebProxy proxy = new WebProxy();
                                proxy.Credentials = new NetworkCredential();
                                cepWS.Proxy = proxy;
                                string d = cepWS.obterLogradouroAuth(txtCep.Text, "<CEP_USUARIO>", "<CEP_SENHA>");
                                // The reply is split unless it contains não encontrado, or
                                // whenever it contains não está no formato. A reply with fewer
                                // than four comma parts makes the indexing throw into the empty
                                // catch.
                                if (!d.Contains("não encontrado") || d.Contains("não está no formato"))
                                {
                                    string[] dados = d.Split(',');
                                    txtEndereco.Text = dados[0].Trim().ToUpper();
                                    txtBairro.Text = dados[1].Trim().ToUpper();
                                    cbPais.Text = "Brasil";
                                    // The state is matched by its displayed text through
                                    // FindStringExact. A miss returns -1, which clears the state
                                    // selection.
                                    int index = cbEstado.FindStringExact((dados[3].Trim().ToUpper()));
                                    cbEstado.SelectedIndex = index;
                                    cbCidade.Items.Clear();
                                    // The city combo receives only the returned city, upper-cased
                                    // with accents removed, as its single item.
                                    cbCidade.Items.Add(utilitarios.RemoverAcentos(dados[2].Trim().ToUpper()));
                                    cbCidade.SelectedIndex = 0;

                                }
                            }
                            catch { }
                            //--Verifica se o CEP não existe ou está errado
                            if (string.IsNullOrEmpty(txtEndereco.Text))
                            {
                                // Lookup errors are swallowed, and only an empty address field
                                // afterwards triggers the not-found message. After a failed
                                // lookup, a previously filled address stays and no message
                                // appears.
                                cbCidade.Items.Clear();
                                MessageBox.Show("CEP não localizado !!!", "ATENÇÃO !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            // Focus moves to the address after every lookup attempt, whether or
                            // not it succeeded.
                            txtEndereco.Focus();
                        }
                        else
                        {
                            MessageBox.Show("Nº de dígitos do CEP inválido !!!\nFavor preencher com 8 dígitos !!!", "ATENÇÃO !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // Cancel keeps focus in txtCep when the field is left with a CEP of
                            // the wrong length.
                            e.Cancel = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the clipboard text with its digits only, so 12.345.678/0001-90 becomes
        /// 12345678000190. A clipboard without text throws, and the empty catch ignores it.
        /// </summary>
        public void SomenteNumerosClip()
        {
            try
            {
                IDataObject d = Clipboard.GetDataObject();
                string conteudo = (string)d.GetData(DataFormats.Text);
                StringBuilder novo = new StringBuilder();
                char[] m = conteudo.ToCharArray();
                foreach (char item in m)
                {
                    if (char.IsNumber(item)) novo.Append(item.ToString());
                }
                Clipboard.Clear();
                Clipboard.SetText(novo.ToString());
            }
            catch { }
        }

        #endregion "OUTROS"

        /// <summary>
        /// Releases the designer components along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code


        /// <summary>
        /// Creates and lays out the controls and wires their handlers. cbPais is bound to dtPais,
        /// showing nome and using record_id as value. txtCgcCic is limited to 14 characters, txtCep
        /// uses an eight-digit mask, and all eight module boxes start checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Me_03_00));
            this.pnCliente = new System.Windows.Forms.Panel();
            this.txtCgcCic = new Meus_Controles.TextBox_global();
            this.txtNome = new Meus_Controles.TextBox_global();
            this.lblRazaoNome = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pnCNPJ = new System.Windows.Forms.Panel();
            this.txtSuframa = new Meus_Controles.TextBox_global();
            this.txtCnaeFiscal = new Meus_Controles.TextBox_global();
            this.txtFantasia = new Meus_Controles.TextBox_global();
            this.txtInscricaoEstadual = new Meus_Controles.TextBox_global();
            this.txtInscricaoMunicipal = new Meus_Controles.TextBox_global();
            this.label34 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.lblFantasia = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbCidade = new System.Windows.Forms.ComboBox();
            this.cbPais = new System.Windows.Forms.ComboBox();
            this.ds = new System.Data.DataSet();
            this.dtPais = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dtEstado = new System.Data.DataTable();
            this.dtCidade = new System.Data.DataTable();
            this.cbEstado = new System.Windows.Forms.ComboBox();
            this.txtBairro = new Meus_Controles.TextBox_global();
            this.txtComplemento = new Meus_Controles.TextBox_global();
            this.txtNumero = new Meus_Controles.TextBox_global();
            this.txtCep = new Meus_Controles.mascara_validar_campos();
            this.txtEndereco = new Meus_Controles.TextBox_global();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.txtEmail = new Meus_Controles.TextBox_global();
            this.txtFone = new Meus_Controles.TextBox_global();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbrSalvarDados = new Meus_Controles.BotaoGrad2(this.components);
            this.panel4 = new System.Windows.Forms.Panel();
            this.ckFiscal = new System.Windows.Forms.CheckBox();
            this.ckAlmoxarifado = new System.Windows.Forms.CheckBox();
            this.ckEstoque = new System.Windows.Forms.CheckBox();
            this.ckOrdemServico = new System.Windows.Forms.CheckBox();
            this.ckFinanceiro = new System.Windows.Forms.CheckBox();
            this.ckFaturamento = new System.Windows.Forms.CheckBox();
            this.ckProducao = new System.Windows.Forms.CheckBox();
            this.ckCompras = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pic_info)).BeginInit();
            this.panel1.SuspendLayout();
            this.pnCliente.SuspendLayout();
            this.pnCNPJ.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtPais)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEstado)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtCidade)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_Controles
            // 
            this.label_Controles.Size = new System.Drawing.Size(209, 18);
            this.label_Controles.Text = "CADASTRE SUA EMPRESA AQUI";
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(853, 45);
            // 
            // pnCliente
            // 
            this.pnCliente.BackColor = System.Drawing.Color.Gainsboro;
            this.pnCliente.Controls.Add(this.txtCgcCic);
            this.pnCliente.Controls.Add(this.txtNome);
            this.pnCliente.Controls.Add(this.lblRazaoNome);
            this.pnCliente.Controls.Add(this.label1);
            this.pnCliente.Location = new System.Drawing.Point(6, 51);
            this.pnCliente.Name = "pnCliente";
            this.pnCliente.Size = new System.Drawing.Size(643, 50);
            this.pnCliente.TabIndex = 2;
            // 
            // txtCgcCic
            // 
            this.txtCgcCic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCgcCic.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCgcCic.Cor_padrao = System.Drawing.SystemColors.Window;
            this.txtCgcCic.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCgcCic.ForeColor = System.Drawing.Color.DodgerBlue;
            this.txtCgcCic.Location = new System.Drawing.Point(11, 21);
            this.txtCgcCic.MaxLength = 14;
            this.txtCgcCic.Name = "txtCgcCic";
            this.txtCgcCic.Size = new System.Drawing.Size(175, 21);
            this.txtCgcCic.TabIndex = 1;
            this.txtCgcCic.Click += new System.EventHandler(this.txtCgcCic_Click);
            this.txtCgcCic.Enter += new System.EventHandler(this.txtCgcCic_Enter);
            this.txtCgcCic.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCgcCic_KeyPress);
            this.txtCgcCic.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtCgcCic_KeyUp);
            this.txtCgcCic.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtCgcCic_MouseDown);
            this.txtCgcCic.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txtCgcCic_PreviewKeyDown);
            // 
            // txtNome
            // 
            this.txtNome.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNome.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtNome.Cor_padrao = System.Drawing.SystemColors.Window;
            this.txtNome.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNome.ForeColor = System.Drawing.Color.Navy;
            this.txtNome.Location = new System.Drawing.Point(192, 21);
            this.txtNome.MaxLength = 50;
            this.txtNome.Name = "txtNome";
            this.txtNome.Size = new System.Drawing.Size(441, 21);
            this.txtNome.TabIndex = 2;
            // 
            // lblRazaoNome
            // 
            this.lblRazaoNome.AutoSize = true;
            this.lblRazaoNome.BackColor = System.Drawing.Color.Transparent;
            this.lblRazaoNome.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRazaoNome.ForeColor = System.Drawing.Color.DodgerBlue;
            this.lblRazaoNome.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblRazaoNome.Location = new System.Drawing.Point(189, 5);
            this.lblRazaoNome.Name = "lblRazaoNome";
            this.lblRazaoNome.Size = new System.Drawing.Size(52, 13);
            this.lblRazaoNome.TabIndex = 47;
            this.lblRazaoNome.Text = "Nome*";
            this.lblRazaoNome.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.DodgerBlue;
            this.label1.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.label1.Location = new System.Drawing.Point(6, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 13);
            this.label1.TabIndex = 45;
            this.label1.Text = "CNPJ/CPF*";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // pnCNPJ
            // 
            this.pnCNPJ.BackColor = System.Drawing.Color.Gainsboro;
            this.pnCNPJ.Controls.Add(this.txtSuframa);
            this.pnCNPJ.Controls.Add(this.txtCnaeFiscal);
            this.pnCNPJ.Controls.Add(this.txtFantasia);
            this.pnCNPJ.Controls.Add(this.txtInscricaoEstadual);
            this.pnCNPJ.Controls.Add(this.txtInscricaoMunicipal);
            this.pnCNPJ.Controls.Add(this.label34);
            this.pnCNPJ.Controls.Add(this.label22);
            this.pnCNPJ.Controls.Add(this.label23);
            this.pnCNPJ.Controls.Add(this.label25);
            this.pnCNPJ.Controls.Add(this.lblFantasia);
            this.pnCNPJ.Controls.Add(this.label26);
            this.pnCNPJ.Location = new System.Drawing.Point(6, 107);
            this.pnCNPJ.Name = "pnCNPJ";
            this.pnCNPJ.Size = new System.Drawing.Size(643, 67);
            this.pnCNPJ.TabIndex = 5;
            this.pnCNPJ.TabStop = true;
            // 
            // txtSuframa
            // 
            this.txtSuframa.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSuframa.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtSuframa.Cor_padrao = System.Drawing.SystemColors.Window;
            this.txtSuframa.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSuframa.ForeColor = System.Drawing.Color.Navy;
            this.txtSuframa.Location = new System.Drawing.Point(547, 38);
            this.txtSuframa.MaxLength = 9;
            this.txtSuframa.Name = "txtSuframa";
            this.txtSuframa.Size = new System.Drawing.Size(83, 21);
            this.txtSuframa.TabIndex = 7;
            this.txtSuframa.Tipo = Meus_Controles.TextBox_global.TipoValida.INTEIRO;
            // 
            // txtCnaeFiscal
            // 
            this.txtCnaeFiscal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCnaeFiscal.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCnaeFiscal.Cor_padrao = System.Drawing.SystemColors.Window;
            this.txtCnaeFiscal.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCnaeFiscal.ForeColor = System.Drawing.Color.Navy;
            this.txtCnaeFiscal.Location = new System.Drawing.Point(455, 38);
            this.txtCnaeFiscal.MaxLength = 7;
            this.txtCnaeFiscal.Name = "txtCnaeFiscal";
            this.txtCnaeFiscal.Size = new System.Drawing.Size(83, 21);
            this.txtCnaeFiscal.TabIndex = 6;
            this.txtCnaeFiscal.Tipo = Meus_Controles.TextBox_global.TipoValida.INTEIRO;
            // 
            // txtFantasia
            // 
            this.txtFantasia.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFantasia.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtFantasia.Cor_padrao = System.Drawing.SystemColors.Window;
            this.txtFantasia.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFantasia.ForeColor = System.Drawing.Color.Navy;
            this.txtFantasia.Location = new System.Drawing.Point(8, 38);
            this.txtFantasia.MaxLength = 50;
            this.txtFantasia.Name = "txtFantasia";
            this.txtFantasia.Size = new System.Drawing.Size(164, 21);
            this.txtFantasia.TabIndex = 3;
            // 
            // txtInscricaoEstadual
            // 
            this.txtInscricaoEstadual.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtInscricaoEstadual.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtInscricaoEstadual.Cor_padrao = System.Drawing.SystemColors.Window;
            this.txtInscricaoEstadual.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtInscricaoEstadual.ForeColor = System.Drawing.Color.Navy;
            this.txtInscricaoEstadual.Location = new System.Drawing.Point(181, 38);
            this.txtInscricaoEstadual.MaxLength = 18;
            this.txtInscricaoEstadual.Name = "txtInscricaoEstadual";
            this.txtInscricaoEstadual.Size = new System.Drawing.Size(128, 21);
            this.txtInscricaoEstadual.TabIndex = 4;
            this.txtInscricaoEstadual.Tipo = Meus_Controles.TextBox_global.TipoValida.INTEIRO;
            // 
            // txtInscricaoMunicipal
            // 
            this.txtInscricaoMunicipal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtInscricaoMunicipal.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtInscricaoMunicipal.Cor_padrao = System.Drawing.SystemColors.Window;
            this.txtInscricaoMunicipal.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtInscricaoMunicipal.ForeColor = System.Drawing.Color.Navy;
            this.txtInscricaoMunicipal.Location = new System.Drawing.Point(318, 38);
            this.txtInscricaoMunicipal.MaxLength = 15;
            this.txtInscricaoMunicipal.Name = "txtInscricaoMunicipal";
            this.txtInscricaoMunicipal.Size = new System.Drawing.Size(128, 21);
            this.txtInscricaoMunicipal.TabIndex = 5;
            this.txtInscricaoMunicipal.Tipo = Meus_Controles.TextBox_global.TipoValida.INTEIRO;
            // 
            // label34
            // 
            this.label34.BackColor = System.Drawing.Color.DodgerBlue;
            this.label34.Dock = System.Windows.Forms.DockStyle.Top;
            this.label34.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label34.ForeColor = System.Drawing.Color.White;
            this.label34.Location = new System.Drawing.Point(0, 0);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(643, 16);
            this.label34.TabIndex = 20;
            this.label34.Text = "Outros Dados - Pessoa Jurídica";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.BackColor = System.Drawing.Color.Transparent;
            this.label22.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label22.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label22.Location = new System.Drawing.Point(178, 23);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(128, 13);
            this.label22.TabIndex = 256;
            this.label22.Text = "Inscrição Estadual";
            this.label22.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.BackColor = System.Drawing.Color.Transparent;
            this.label23.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label23.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label23.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label23.Location = new System.Drawing.Point(312, 23);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(133, 13);
            this.label23.TabIndex = 257;
            this.label23.Text = "Inscrição Municipal";
            this.label23.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.BackColor = System.Drawing.Color.Transparent;
            this.label25.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label25.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label25.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label25.Location = new System.Drawing.Point(547, 23);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(68, 13);
            this.label25.TabIndex = 263;
            this.label25.Text = "SUFRAMA";
            this.label25.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblFantasia
            // 
            this.lblFantasia.AutoSize = true;
            this.lblFantasia.BackColor = System.Drawing.Color.Transparent;
            this.lblFantasia.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFantasia.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lblFantasia.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFantasia.Location = new System.Drawing.Point(8, 23);
            this.lblFantasia.Name = "lblFantasia";
            this.lblFantasia.Size = new System.Drawing.Size(104, 13);
            this.lblFantasia.TabIndex = 49;
            this.lblFantasia.Text = "Nome Fantasia";
            this.lblFantasia.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.BackColor = System.Drawing.Color.Transparent;
            this.label26.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label26.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label26.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label26.Location = new System.Drawing.Point(455, 23);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(83, 13);
            this.label26.TabIndex = 259;
            this.label26.Text = "CNAE Fiscal";
            this.label26.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gainsboro;
            this.panel2.Controls.Add(this.cbCidade);
            this.panel2.Controls.Add(this.cbPais);
            this.panel2.Controls.Add(this.cbEstado);
            this.panel2.Controls.Add(this.txtBairro);
            this.panel2.Controls.Add(this.txtComplemento);
            this.panel2.Controls.Add(this.txtNumero);
            this.panel2.Controls.Add(this.txtCep);
            this.panel2.Controls.Add(this.txtEndereco);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.label12);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.label13);
            this.panel2.Controls.Add(this.label14);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Location = new System.Drawing.Point(6, 180);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(643, 152);
            this.panel2.TabIndex = 6;
            this.panel2.TabStop = true;
            // 
            // cbCidade
            // 
            this.cbCidade.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCidade.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbCidade.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCidade.ForeColor = System.Drawing.Color.Navy;
            this.cbCidade.FormattingEnabled = true;
            this.cbCidade.Location = new System.Drawing.Point(317, 124);
            this.cbCidade.Name = "cbCidade";
            this.cbCidade.Size = new System.Drawing.Size(314, 21);
            this.cbCidade.TabIndex = 74;
            this.cbCidade.Click += new System.EventHandler(this.cbCidade_Click);
            // 
            // cbPais
            // 
            this.cbPais.DataSource = this.dtPais;
            this.cbPais.DisplayMember = "nome";
            this.cbPais.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPais.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbPais.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbPais.ForeColor = System.Drawing.Color.Navy;
            this.cbPais.FormattingEnabled = true;
            this.cbPais.Location = new System.Drawing.Point(9, 124);
            this.cbPais.Name = "cbPais";
            this.cbPais.Size = new System.Drawing.Size(231, 21);
            this.cbPais.TabIndex = 72;
            this.cbPais.ValueMember = "record_id";
            this.cbPais.SelectedIndexChanged += new System.EventHandler(this.cbPais_SelectedIndexChanged);
            // 
            // ds
            // 
            this.ds.DataSetName = "ds";
            this.ds.Tables.AddRange(new System.Data.DataTable[] {
            this.dtPais,
            this.dtEstado,
            this.dtCidade});
            // 
            // dtPais
            // 
            this.dtPais.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.dtPais.TableName = "dtPais";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "record_id";
            this.dataColumn1.DataType = typeof(int);
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "nome";
            // 
            // dtEstado
            // 
            this.dtEstado.TableName = "dtEstado";
            // 
            // dtCidade
            // 
            this.dtCidade.TableName = "dtCidade";
            // 
            // cbEstado
            // 
            this.cbEstado.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEstado.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbEstado.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbEstado.ForeColor = System.Drawing.Color.Navy;
            this.cbEstado.FormattingEnabled = true;
            this.cbEstado.Location = new System.Drawing.Point(254, 124);
            this.cbEstado.Name = "cbEstado";
            this.cbEstado.Size = new System.Drawing.Size(52, 21);
            this.cbEstado.TabIndex = 73;
            this.cbEstado.SelectedIndexChanged += new System.EventHandler(this.cbEstado_SelectedIndexChanged);
            this.cbEstado.Click += new System.EventHandler(this.cbEstado_Click);
            // 
            // txtBairro
            // 
            this.txtBairro.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBairro.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtBairro.Cor_padrao = System.Drawing.SystemColors.Window;
            this.txtBairro.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBairro.ForeColor = System.Drawing.Color.Navy;
            this.txtBairro.Location = new System.Drawing.Point(9, 84);
            this.txtBairro.MaxLength = 50;
            this.txtBairro.Name = "txtBairro";
            this.txtBairro.Size = new System.Drawing.Size(355, 21);
            this.txtBairro.TabIndex = 70;
            // 
            // txtComplemento
            // 
            this.txtComplemento.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtComplemento.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtComplemento.Cor_padrao = System.Drawing.SystemColors.Window;
            this.txtComplemento.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtComplemento.ForeColor = System.Drawing.Color.Navy;
            this.txtComplemento.Location = new System.Drawing.Point(375, 84);
            this.txtComplemento.MaxLength = 30;
            this.txtComplemento.Name = "txtComplemento";
            this.txtComplemento.Size = new System.Drawing.Size(256, 21);
            this.txtComplemento.TabIndex = 71;
            // 
            // txtNumero
            // 
            this.txtNumero.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNumero.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtNumero.Cor_padrao = System.Drawing.SystemColors.Window;
            this.txtNumero.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNumero.ForeColor = System.Drawing.Color.Navy;
            this.txtNumero.Location = new System.Drawing.Point(550, 42);
            this.txtNumero.MaxLength = 60;
            this.txtNumero.Name = "txtNumero";
            this.txtNumero.Size = new System.Drawing.Size(81, 21);
            this.txtNumero.TabIndex = 69;
            // 
            // txtCep
            // 
            this.txtCep.BackColor = System.Drawing.Color.White;
            this.txtCep.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCep.Culture = new System.Globalization.CultureInfo("en-US");
            this.txtCep.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCep.ForeColor = System.Drawing.Color.Navy;
            this.txtCep.Location = new System.Drawing.Point(9, 42);
            this.txtCep.Mask = "99999999";
            this.txtCep.Name = "txtCep";
            this.txtCep.Prench_obrigatorio = false;
            this.txtCep.Size = new System.Drawing.Size(79, 21);
            this.txtCep.TabIndex = 67;
            this.txtCep.Valor = "A";
            this.txtCep.Enter += new System.EventHandler(this.txtCep_Enter);
            this.txtCep.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txtCep_PreviewKeyDown);
            this.txtCep.Validating += new System.ComponentModel.CancelEventHandler(this.txtCep_Validating);
            // 
            // txtEndereco
            // 
            this.txtEndereco.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEndereco.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtEndereco.Cor_padrao = System.Drawing.SystemColors.Window;
            this.txtEndereco.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEndereco.ForeColor = System.Drawing.Color.Navy;
            this.txtEndereco.Location = new System.Drawing.Point(94, 42);
            this.txtEndereco.MaxLength = 80;
            this.txtEndereco.Name = "txtEndereco";
            this.txtEndereco.Size = new System.Drawing.Size(438, 21);
            this.txtEndereco.TabIndex = 68;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label7.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.label7.Location = new System.Drawing.Point(7, 25);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(51, 13);
            this.label7.TabIndex = 75;
            this.label7.Text = "C.E.P.*";
            this.label7.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label6.Location = new System.Drawing.Point(251, 108);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(32, 13);
            this.label6.TabIndex = 79;
            this.label6.Text = "UF*";
            this.label6.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label8.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.label8.Location = new System.Drawing.Point(314, 108);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(59, 13);
            this.label8.TabIndex = 80;
            this.label8.Text = "Cidade*";
            this.label8.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label4.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.label4.Location = new System.Drawing.Point(94, 25);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(76, 13);
            this.label4.TabIndex = 76;
            this.label4.Text = "Endereço*";
            this.label4.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label12.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.label12.Location = new System.Drawing.Point(7, 108);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(42, 13);
            this.label12.TabIndex = 82;
            this.label12.Text = "País*";
            this.label12.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label5.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.label5.Location = new System.Drawing.Point(7, 67);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 13);
            this.label5.TabIndex = 81;
            this.label5.Text = "Bairro*";
            this.label5.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label13.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.label13.Location = new System.Drawing.Point(547, 25);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(66, 13);
            this.label13.TabIndex = 77;
            this.label13.Text = "Número*";
            this.label13.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label14.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.label14.Location = new System.Drawing.Point(372, 67);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(96, 13);
            this.label14.TabIndex = 78;
            this.label14.Text = "Complemento";
            this.label14.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.DodgerBlue;
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(643, 16);
            this.label2.TabIndex = 20;
            this.label2.Text = "Endereço da empresa";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Gainsboro;
            this.panel3.Controls.Add(this.txtEmail);
            this.panel3.Controls.Add(this.txtFone);
            this.panel3.Controls.Add(this.label15);
            this.panel3.Controls.Add(this.label16);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Location = new System.Drawing.Point(6, 338);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(643, 70);
            this.panel3.TabIndex = 7;
            this.panel3.TabStop = true;
            // 
            // txtEmail
            // 
            this.txtEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEmail.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.txtEmail.Cor_padrao = System.Drawing.SystemColors.Window;
            this.txtEmail.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEmail.ForeColor = System.Drawing.Color.Navy;
            this.txtEmail.Location = new System.Drawing.Point(167, 43);
            this.txtEmail.MaxLength = 50;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(466, 21);
            this.txtEmail.TabIndex = 73;
            // 
            // txtFone
            // 
            this.txtFone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFone.Cor_padrao = System.Drawing.SystemColors.Window;
            this.txtFone.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFone.ForeColor = System.Drawing.Color.Navy;
            this.txtFone.Location = new System.Drawing.Point(9, 43);
            this.txtFone.MaxLength = 15;
            this.txtFone.Name = "txtFone";
            this.txtFone.Size = new System.Drawing.Size(151, 21);
            this.txtFone.TabIndex = 72;
            this.txtFone.Text = "S\\N";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.BackColor = System.Drawing.Color.Gainsboro;
            this.label15.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label15.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.label15.Location = new System.Drawing.Point(6, 26);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(47, 13);
            this.label15.TabIndex = 74;
            this.label15.Text = "Fone*";
            this.label15.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.BackColor = System.Drawing.Color.Gainsboro;
            this.label16.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label16.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.label16.Location = new System.Drawing.Point(164, 26);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(57, 13);
            this.label16.TabIndex = 75;
            this.label16.Text = "E-mail*";
            this.label16.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.DodgerBlue;
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(643, 16);
            this.label3.TabIndex = 20;
            this.label3.Text = "Contato";
            // 
            // tbrSalvarDados
            // 
            this.tbrSalvarDados.BackColor = System.Drawing.Color.DodgerBlue;
            this.tbrSalvarDados.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tbrSalvarDados.BackgroundImage")));
            this.tbrSalvarDados.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tbrSalvarDados.CorClique = System.Drawing.Color.LightYellow;
            this.tbrSalvarDados.CorFim = System.Drawing.Color.DodgerBlue;
            this.tbrSalvarDados.CorFocus = System.Drawing.Color.DodgerBlue;
            this.tbrSalvarDados.CorHover = System.Drawing.Color.LightSkyBlue;
            this.tbrSalvarDados.CorInicio = System.Drawing.Color.DodgerBlue;
            this.tbrSalvarDados.CorPadrao = System.Drawing.Color.DodgerBlue;
            this.tbrSalvarDados.Degrade = true;
            this.tbrSalvarDados.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.tbrSalvarDados.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.tbrSalvarDados.ForeColor = System.Drawing.Color.White;
            this.tbrSalvarDados.Image = ((System.Drawing.Image)(resources.GetObject("tbrSalvarDados.Image")));
            this.tbrSalvarDados.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tbrSalvarDados.Location = new System.Drawing.Point(352, 414);
            this.tbrSalvarDados.Name = "tbrSalvarDados";
            this.tbrSalvarDados.Size = new System.Drawing.Size(146, 29);
            this.tbrSalvarDados.TabIndex = 4008;
            this.tbrSalvarDados.Text = "Testar Sistema";
            this.tbrSalvarDados.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tbrSalvarDados.UseVisualStyleBackColor = false;
            this.tbrSalvarDados.Click += new System.EventHandler(this.tbrSalvarDados_Click);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Gainsboro;
            this.panel4.Controls.Add(this.ckFiscal);
            this.panel4.Controls.Add(this.ckAlmoxarifado);
            this.panel4.Controls.Add(this.ckEstoque);
            this.panel4.Controls.Add(this.ckOrdemServico);
            this.panel4.Controls.Add(this.ckFinanceiro);
            this.panel4.Controls.Add(this.ckFaturamento);
            this.panel4.Controls.Add(this.ckProducao);
            this.panel4.Controls.Add(this.ckCompras);
            this.panel4.Controls.Add(this.label11);
            this.panel4.Location = new System.Drawing.Point(655, 51);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(186, 357);
            this.panel4.TabIndex = 4009;
            this.panel4.TabStop = true;
            // 
            // ckFiscal
            // 
            this.ckFiscal.AutoSize = true;
            this.ckFiscal.BackColor = System.Drawing.Color.Transparent;
            this.ckFiscal.Checked = true;
            this.ckFiscal.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckFiscal.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckFiscal.ForeColor = System.Drawing.Color.RoyalBlue;
            this.ckFiscal.Location = new System.Drawing.Point(13, 153);
            this.ckFiscal.Name = "ckFiscal";
            this.ckFiscal.Size = new System.Drawing.Size(64, 17);
            this.ckFiscal.TabIndex = 48;
            this.ckFiscal.Text = "Fiscal";
            this.ckFiscal.UseVisualStyleBackColor = false;
            // 
            // ckAlmoxarifado
            // 
            this.ckAlmoxarifado.AutoSize = true;
            this.ckAlmoxarifado.BackColor = System.Drawing.Color.Transparent;
            this.ckAlmoxarifado.Checked = true;
            this.ckAlmoxarifado.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckAlmoxarifado.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckAlmoxarifado.ForeColor = System.Drawing.Color.RoyalBlue;
            this.ckAlmoxarifado.Location = new System.Drawing.Point(13, 33);
            this.ckAlmoxarifado.Name = "ckAlmoxarifado";
            this.ckAlmoxarifado.Size = new System.Drawing.Size(110, 17);
            this.ckAlmoxarifado.TabIndex = 47;
            this.ckAlmoxarifado.Text = "Amoxarifado";
            this.ckAlmoxarifado.UseVisualStyleBackColor = false;
            // 
            // ckEstoque
            // 
            this.ckEstoque.AutoSize = true;
            this.ckEstoque.BackColor = System.Drawing.Color.Transparent;
            this.ckEstoque.Checked = true;
            this.ckEstoque.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckEstoque.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckEstoque.ForeColor = System.Drawing.Color.RoyalBlue;
            this.ckEstoque.Location = new System.Drawing.Point(13, 79);
            this.ckEstoque.Name = "ckEstoque";
            this.ckEstoque.Size = new System.Drawing.Size(78, 17);
            this.ckEstoque.TabIndex = 46;
            this.ckEstoque.Text = "Estoque";
            this.ckEstoque.UseVisualStyleBackColor = false;
            // 
            // ckOrdemServico
            // 
            this.ckOrdemServico.AutoSize = true;
            this.ckOrdemServico.BackColor = System.Drawing.Color.Transparent;
            this.ckOrdemServico.Checked = true;
            this.ckOrdemServico.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckOrdemServico.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckOrdemServico.ForeColor = System.Drawing.Color.RoyalBlue;
            this.ckOrdemServico.Location = new System.Drawing.Point(13, 198);
            this.ckOrdemServico.Name = "ckOrdemServico";
            this.ckOrdemServico.Size = new System.Drawing.Size(142, 17);
            this.ckOrdemServico.TabIndex = 45;
            this.ckOrdemServico.Text = "Ordem de Serviço";
            this.ckOrdemServico.UseVisualStyleBackColor = false;
            // 
            // ckFinanceiro
            // 
            this.ckFinanceiro.AutoSize = true;
            this.ckFinanceiro.BackColor = System.Drawing.Color.Transparent;
            this.ckFinanceiro.Checked = true;
            this.ckFinanceiro.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckFinanceiro.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckFinanceiro.ForeColor = System.Drawing.Color.RoyalBlue;
            this.ckFinanceiro.Location = new System.Drawing.Point(13, 128);
            this.ckFinanceiro.Name = "ckFinanceiro";
            this.ckFinanceiro.Size = new System.Drawing.Size(95, 17);
            this.ckFinanceiro.TabIndex = 44;
            this.ckFinanceiro.Text = "Financeiro";
            this.ckFinanceiro.UseVisualStyleBackColor = false;
            // 
            // ckFaturamento
            // 
            this.ckFaturamento.AutoSize = true;
            this.ckFaturamento.BackColor = System.Drawing.Color.Transparent;
            this.ckFaturamento.Checked = true;
            this.ckFaturamento.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckFaturamento.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckFaturamento.ForeColor = System.Drawing.Color.RoyalBlue;
            this.ckFaturamento.Location = new System.Drawing.Point(13, 102);
            this.ckFaturamento.Name = "ckFaturamento";
            this.ckFaturamento.Size = new System.Drawing.Size(165, 17);
            this.ckFaturamento.TabIndex = 43;
            this.ckFaturamento.Text = "Faturamento/Vendas";
            this.ckFaturamento.UseVisualStyleBackColor = false;
            // 
            // ckProducao
            // 
            this.ckProducao.AutoSize = true;
            this.ckProducao.BackColor = System.Drawing.Color.Transparent;
            this.ckProducao.Checked = true;
            this.ckProducao.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckProducao.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckProducao.ForeColor = System.Drawing.Color.RoyalBlue;
            this.ckProducao.Location = new System.Drawing.Point(13, 175);
            this.ckProducao.Name = "ckProducao";
            this.ckProducao.Size = new System.Drawing.Size(87, 17);
            this.ckProducao.TabIndex = 42;
            this.ckProducao.Text = "Produção";
            this.ckProducao.UseVisualStyleBackColor = false;
            // 
            // ckCompras
            // 
            this.ckCompras.AutoSize = true;
            this.ckCompras.BackColor = System.Drawing.Color.Transparent;
            this.ckCompras.Checked = true;
            this.ckCompras.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckCompras.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckCompras.ForeColor = System.Drawing.Color.RoyalBlue;
            this.ckCompras.Location = new System.Drawing.Point(13, 56);
            this.ckCompras.Name = "ckCompras";
            this.ckCompras.Size = new System.Drawing.Size(83, 17);
            this.ckCompras.TabIndex = 41;
            this.ckCompras.Text = "Compras";
            this.ckCompras.UseVisualStyleBackColor = false;
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.DodgerBlue;
            this.label11.Dock = System.Windows.Forms.DockStyle.Top;
            this.label11.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = System.Drawing.Color.White;
            this.label11.Location = new System.Drawing.Point(0, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(186, 19);
            this.label11.TabIndex = 20;
            this.label11.Text = "Implatação de Módulos";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Me_03_00
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(853, 450);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.tbrSalvarDados);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pnCNPJ);
            this.Controls.Add(this.pnCliente);
            this.Name = "Me_03_00";
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.pic_info, 0);
            this.Controls.SetChildIndex(this.pnCliente, 0);
            this.Controls.SetChildIndex(this.pnCNPJ, 0);
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.panel3, 0);
            this.Controls.SetChildIndex(this.tbrSalvarDados, 0);
            this.Controls.SetChildIndex(this.panel4, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pic_info)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnCliente.ResumeLayout(false);
            this.pnCliente.PerformLayout();
            this.pnCNPJ.ResumeLayout(false);
            this.pnCNPJ.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtPais)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEstado)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtCidade)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion Designer generated code
    }
}
