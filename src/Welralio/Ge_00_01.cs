/*
 * Runs the login screen and the program's self-update. When the form is first shown it deletes
 * leftover update archives, reads company parameters, may run an automatic update, then restores
 * the last CNPJ and loads that company's users. Validating the CNPJ box loads the company, its
 * users and its overdue titles, and either fills the user combo or handles an unknown or
 * unauthorized CNPJ by offering registration or the unlock panel. The login button checks the
 * typed password against the one loaded for the selected user, checks the client's status locally
 * or through a remote service, and on success saves settings, writes logs, encrypts config
 * sections and hands control to the main form. The update path compares server timestamps with
 * datas.txt, downloads and unpacks the marked files on a BackgroundWorker, rewrites datas.txt,
 * then starts the executable and exits; dtDll, arr_datas, cont_dll and servidor_fora_ar carry
 * state between those steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Data;
using System.Drawing;
using System.IO.Compression;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Welralio.classes;
using System.Configuration;
using Meus_Controles;
using Welralio.Properties;
using Ionic.Zip;
using System.Net.Mail;
using padrao;
using System.Security.Cryptography;
using System.Web;

namespace Welralio
{
    public partial class Ge_00_01 : Form
    {
        /// <summary>
        /// Dialog whose progress bar and text box the update worker drives; inicio_atualizacao
        /// shows it modally while backgroundWorker1 runs, and the completed handler ends the
        /// application, which closes it.
        /// </summary>
        atualizacao at = new atualizacao();
        /// <summary>
        /// Set to true by compara_datas or Download on any exception. Once it is true, Download
        /// does nothing and the worker loop returns at its next check. Only btnAtualizar_Click
        /// resets it to false, so a failed check earlier in the session also blocks a later
        /// downgrade attempt.
        /// </summary>
        public bool servidor_fora_ar = false;
        /// <summary>
        /// Base address of the update server, read from app settings with a fallback. File names
        /// are appended straight onto it, and the downgrade path adds a subfolder, so the value
        /// must end with a slash. testa_conexao pings only its host part.
        /// </summary>
        private String endereco_servidor = ConfigurationManager.AppSettings["ServidorAtualizacao"] ?? "http://updates.example/";
        /// <summary>
        /// Set to this instance in the Shown handler, so other forms can reach the login form
        /// through the class.
        /// </summary>
        public static Ge_00_01 Login;
        private System.Configuration.Configuration conf;
        private System.Configuration.ConnectionStringsSection con;
        private log_empresa log_ = new log_empresa();
        /// <summary>
        /// Collects one "name|timestamp" string for every file whose server response compara_datas
        /// could read. DoWork writes these strings to datas.txt, one per line, once every download
        /// has succeeded; they become the reference for the next comparison.
        /// </summary>
        private ArrayList arr_datas = new ArrayList();
        /// <summary>
        /// 0 downloads from the base address and counts progress upward; 1 downloads from the
        /// downgrade subfolder and counts progress down from the maximum. The Shown handler and
        /// btnAtualizar_Click set 0, and botaoGrad22_Click sets 1.
        /// </summary>
        public int tipo_atualizacao = 0;
        private StreamReader reader;
        private TextWriter tw;
        public bool cadastro = false, gera_log = false;
        public static string strconexao = "";
        /// <summary>
        /// Some paths below are built by appending a file name to this folder without a separator,
        /// for example the executable copy in the Shown handler. Those paths rely on the base
        /// directory string ending in a separator.
        /// </summary>
        private string Pasta_Sistema = AppDomain.CurrentDomain.BaseDirectory.ToString();
        /// <summary>
        /// Folder where downloads land and where datas.txt is kept. The Shown handler deletes any
        /// *.ZIP files left in it, and most dtDll rows also unpack into it.
        /// </summary>
        private System.IO.DirectoryInfo Pasta_Atualizacao = new System.IO.DirectoryInfo(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory.ToString(), "Atualizacao"));
        /// <summary>
        /// Offset from the cursor to the form's corner, captured on left mouse down and applied on
        /// mouse move, so the borderless form can be dragged by its background.
        /// </summary>
        private int X = 0;
        private int Y = 0;
        /// <summary>
        /// Company record id used in the queries for parameters, overdue titles, user rows and the
        /// last-access update. It starts from the saved setting and becomes the record_id of the
        /// company found when a CNPJ is validated.
        /// </summary>
        private int Empresa = Welralio.Properties.Settings.Default.SettingEmpresa;
        /// <summary>
        /// cont_dll counts the files compara_datas marks for download and sizes the update dialog's
        /// bar as cont_dll + 1. cont_percentual is the value the worker pushes to that bar as it
        /// moves through the files.
        /// </summary>
        private int cont_dll = 0, cont_percentual = 0;
        /// <summary>
        /// Wrong-password counter. The Shown handler resets it, and btnLogin_Click closes the form
        /// on the fifth failure.
        /// </summary>
        private short tentativa_senha_count = 0;
        /// <summary>
        /// Static wrapper over strconexao: reading or writing either one affects the same shared
        /// connection string.
        /// </summary>
        public static string conexao_
        {
            get
            {
                return strconexao;
            }

            set
            {
                strconexao = value;
            }
        }
        /// <summary>
        /// Settings store keyed by this form's Name. Its "senha" property holds the encrypted list
        /// of saved logins that salvar_senha writes and combo_usuarios_SelectedIndexChanged reads.
        /// </summary>
        private custom_settings settings;
        /// <summary>
        /// Trimmed password of the user selected in the combo, taken from dt_usuarios. It is null
        /// while no user is selected, so btnLogin_Click then takes the wrong-password path.
        /// </summary>
        string senha_usuario = null;
        /// <summary>
        /// Tables shared by the handlers: dt_parametro holds company parameters, dt_diversos the
        /// company found for the CNPJ, dt_usuarios its logins, dt_pagamento its open titles, and
        /// dt_empresa_senhas the row of the user who logs in.
        /// </summary>
        public DataTable dt_parametro = new DataTable(), dt_diversos = new DataTable(), dt_usuarios = new DataTable(), dt_pagamento = new DataTable(), dt_empresa_senhas = new DataTable();
        /// <summary>
        /// Update plan with one row per file: the name on the server, whether to download it, the
        /// folder to unpack into, and the unpack method (0 gzip of a single file, 1 zip archive, 2
        /// plain copy).
        /// </summary>
        private DataTable dtDll = new DataTable();
        public Ge_00_01()
        {
            InitializeComponent();
            bs.DataMember = dtCNPJs.TableName; // Mono: o BindingSource termina a inicialização antes do DataSet e fica sem a tabela
            // The columns have to exist before MontaListaArquivos adds rows. CriaLinhaDLL fills
            // them by name, so renaming a column here breaks every row.
            dtDll.Columns.Add("arquivo", typeof(String));
            dtDll.Columns.Add("atualizar", typeof(Boolean));
            dtDll.Columns.Add("pasta_descompactar", typeof(String));
            dtDll.Columns.Add("metodo_descompressao", typeof(int));
            MontaListaArquivos();
            settings = new custom_settings(this.Name);
            // The designer gives these labels placeholder text. Clearing it leaves them as
            // clickable or anchor areas drawn over the background image.
            btnFechar.Text = ""; btn_suporte.Text = ""; lblMsgAtualizacao.Text = "";
            pnCNPJs.Location = new Point(326, 145);
            // Centers each hidden panel horizontally on the form. With a width of 647 and
            // panel_senha at 307, Left = 323 - 153 = 170. The panels are placed off-screen in the
            // designer, so their Top values are kept.
            panel_senha.Left = this.Width / 2 - panel_senha.Width / 2;
            panel_progresso.Left = this.Width / 2 - panel_progresso.Width / 2;
            pnInstalacao.Left = this.Width / 2 - pnInstalacao.Width / 2;
            panel_senha_autorizacao.Left = this.Width / 2 - panel_senha_autorizacao.Width / 2;
        }

        /// <summary>
        /// Opens Ge_10_00 as a modal dialog and returns when it closes.
        /// </summary>
        private void primeiro_acesso()
        {
            Ge_10_00 welralio = new Ge_10_00();
            welralio.ShowDialog();
        }
        /// <summary>
        /// First marks every dtDll row whose server timestamp differs from datas.txt, then starts
        /// the update only if none of those checks failed. Because any single failure in
        /// compara_datas sets servidor_fora_ar, one unreachable file stops the whole update. Rows
        /// created with atualizar already true stay marked either way.
        /// </summary>
        public void verifica_dll()
        {
            try
            {
                for (int cont = 0; cont < dtDll.Rows.Count; cont++)
                {
                    if (compara_datas(dtDll.Rows[cont]["arquivo"].ToString()))
                        dtDll.Rows[cont]["atualizar"] = true;
                }
                if (!servidor_fora_ar)
                    inicio_atualizacao();
                else
                {
                    MessageBox.Show("Servidor de atualização fora do ar !!!", "ATENÇÃO !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch
            {
                MessageBox.Show("Servidor de atualização fora do ar !!!", "ATENÇÃO !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Returns true when a file needs downloading: when datas.txt is missing, when it has no
        /// line for the file, or when the stored timestamp differs from the server's Last-Modified.
        /// Every true result also increments cont_dll. On any exception it sets servidor_fora_ar
        /// and returns false.
        /// </summary>
        private bool compara_datas(String fileName)
        {
            String[] datas;
            Boolean fl_result = false;
            Boolean btem = true;
            try
            {
                string url = endereco_servidor + fileName;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(url));
                request.Proxy = null;
                // A 2-second timeout per file. A slow or missing response throws and counts as the
                // server being down for the whole update.
                request.Timeout = 2000;
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                // The timestamp is recorded before the comparison, so datas.txt, once rewritten,
                // holds the new stamps for every file the server answered for, including files
                // that were not changed.
                arr_datas.Add(fileName + "|" + response.LastModified.ToString().Trim());

                if (System.IO.File.Exists(this.Pasta_Atualizacao + @"/datas.txt"))
                {
                    btem = true;
                    reader = File.OpenText(Pasta_Sistema + @"//Atualizacao//datas.txt");
                    while (!reader.EndOfStream)
                    {
                        String linha = reader.ReadLine();
                        if (linha != null)
                        {
                            // A line with no '|' makes datas[1] throw. The outer catch then sets
                            // servidor_fora_ar, so one bad line in datas.txt blocks the update.
                            datas = linha.Split('|');
                            if (datas[0].Trim() == fileName)
                            {
                                if (datas[1].Trim() != response.LastModified.ToString().Trim())
                                {
                                    cont_dll++;
                                    fl_result = true;
                                }
                                // Marks the file as found. The loop still reads to the end, so if
                                // the file appears twice, each differing line increments cont_dll
                                // again.
                                btem = false;
                            }
                        }
                    }
                    reader.Dispose();
                    // The file is absent from datas.txt, so it is treated as new and downloaded.
                    if (btem)
                    {
                        cont_dll++;
                        fl_result = true;
                    }
                }
                else
                {
                    cont_dll++;
                    fl_result = true;
                }
                response.Close();
            }
            catch (Exception)
            {
                servidor_fora_ar = true;
            }
            return fl_result;
        }
        /// <summary>
        /// Sizes the dialog's bar to cont_dll + 1 and starts the worker before ShowDialog, because
        /// ShowDialog blocks until the dialog closes. The worker's completed handler calls
        /// Application.Exit, which is what ends the modal loop here.
        /// </summary>
        public void inicio_atualizacao()
        {
            this.at.progressBar1.Maximum = cont_dll + 1;
            try
            {
                this.backgroundWorker1.RunWorkerAsync();
                at.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);                    
            }
        }
        /// <summary>
        /// Downloads one file into filePath, from either the base address or its downgrade
        /// subfolder depending on tipo_atualizacao. On failure it shows the full exception text and
        /// sets servidor_fora_ar, which makes DoWork stop before unpacking anything.
        /// </summary>
        public void Download(String filePath, String fileName)
        {
            try
            {
                if (!servidor_fora_ar)
                {
                    String endereco = "";

                    if (tipo_atualizacao == 0)
                        endereco = endereco_servidor;
                    else
                        endereco = endereco_servidor + "downgrade/";


                    WebClient Client = new WebClient();
                    Client = new WebClient();
                    // The URL is the chosen base, then the file name, then the query "?1", with
                    // nothing encoded in between.
                    Uri URL = new Uri(endereco + fileName + "?1");
                    Client.Proxy = null;
                    Client.DownloadFile(URL, filePath + "/" + fileName);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
                servidor_fora_ar = true;
            }
        }
        /// <summary>
        /// Looks up the file's row in dtDll and unpacks it according to that row's method, then
        /// deletes the downloaded file. Errors show a message and skip the delete, but DoWork still
        /// moves on to the next file.
        /// </summary>
        private void descompacta(string path_arquivo, String fileName)
        {
            try
            {
                // The filter is built by concatenation. The names come from dtDll itself, so a row
                // is found; a name with a quote would break the filter and end in the catch.
                DataRow[] registro = dtDll.Select("arquivo = '" + fileName + "'");
                if (registro[0]["metodo_descompressao"].ToString() == "1")
                {
                    using (ZipFile zip = ZipFile.Read(path_arquivo + fileName))
                    {
                        zip.ExtractAll(registro[0]["pasta_descompactar"].ToString(), ExtractExistingFileAction.OverwriteSilently);
                    }
                }
                else if (registro[0]["metodo_descompressao"].ToString() == "0")
                {
                    using (FileStream fs = File.OpenRead(path_arquivo + fileName))
                    using (GZipStream decompressionStream = new GZipStream(fs, CompressionMode.Decompress, true))
                    {
                        // GZipStream cannot report its decompressed length, so the first pass
                        // decompresses everything only to count the bytes. It was opened with
                        // leaveOpen true, so fs stays usable, is rewound, and a second pass fills
                        // a buffer of exactly that size.
                        Byte[] bytes = new byte[readAllBytesFromStream(decompressionStream)];
                        decompressionStream.Close();

                        fs.Position = 0;
                        GZipStream decompressionStream2 = new GZipStream(fs, CompressionMode.Decompress);
                        int lidos = 0, n;
                        // Read can return fewer bytes than asked for, so the loop keeps reading
                        // until the buffer is full or the stream ends.
                        while (lidos < bytes.Length && (n = decompressionStream2.Read(bytes, lidos, bytes.Length - lidos)) > 0)
                            lidos += n;

                        // The output name drops ".ZIP" from the download name, so "nota.dll.ZIP"
                        // is written as "nota.dll". The Replace is case-sensitive, and every
                        // method-0 entry in MontaListaArquivos uses the upper-case suffix.
                        FileStream writeStream = File.Create(Path.Combine(registro[0]["pasta_descompactar"].ToString(), fileName.Replace(".ZIP", "")), bytes.Length);
                        writeStream.Write(bytes, 0, bytes.Length);
                        writeStream.Close();
                        decompressionStream2.Close();
                    }
                }
                else if (registro[0]["metodo_descompressao"].ToString() == "2")
                {
                    // Method 2 copies the file unchanged, keeping its name and overwriting any
                    // existing copy. No entry in MontaListaArquivos uses this method.
                    System.IO.File.Copy(path_arquivo + fileName, Path.Combine(registro[0]["pasta_descompactar"].ToString(), fileName), true);
                }
                File.Delete(path_arquivo + fileName);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Problemas na descompactação dos arquivos !!!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Reads the stream to its end in 2048-byte chunks, discards the data and returns the total
        /// count. An empty stream gives 0. Afterwards the stream sits at its end, which is why
        /// descompacta opens a second GZipStream.
        /// </summary>
        static int readAllBytesFromStream(Stream stream)
        {
            int chunkSize = 2048;
            Byte[] buffer = new Byte[chunkSize];
            int readSize = 0;

            while (true)
            {
                int size = stream.Read(buffer, 0, chunkSize);
                if (size == 0)
                {
                    break;
                }
                readSize += size;
            }

            return readSize;
        }
        /// <summary>
        /// Asks sql_padrao1 whether logging is enabled and stores the answer in gera_log, which
        /// acessando_sistema checks before writing the login log.
        /// </summary>
        public void VerificaLog()
        {
            sql_padrao1 sql = new sql_padrao1();
            gera_log = sql.gera_log();
        }
        /// <summary>
        /// True when the typed text equals a non-empty entry of the ';'-separated authorized list,
        /// or equals one fixed CNPJ. For example, ";111;222" splits into "", "111" and "222", and
        /// "111" matches. The fixed-value test sits inside the loop, so an empty list returns false
        /// even for that value.
        /// </summary>
        private bool verifica_cnpj_cpf()
        {
            bool fl_result = false;
            string list_aut = Welralio.Properties.Settings.Default.cnpj_cpf_autorizado;
            string[] cnpjs = list_aut.Split(';');
            foreach (var cnpj in cnpjs)
            {
                if (!string.IsNullOrEmpty(cnpj))
                {
                    if (cnpj == txt_CgcCic.Text || txt_CgcCic.Text == "00000000000100")
                        fl_result = true;
                }
            }
            return fl_result;
        }
        /// <summary>
        /// Rebuilds dtCNPJs and the search box's autocomplete list from the diversos rows whose
        /// cgc_cic is in the authorized list, ordered by name. Each entry is quoted with any inner
        /// quotes doubled, so "12'3" becomes '12''3'. With no non-empty entries the table is left
        /// empty and no query runs.
        /// </summary>
        public void ListaCNPJAutorizado()
        {
            string list_aut = Welralio.Properties.Settings.Default.cnpj_cpf_autorizado;
            string[] cnpjs = list_aut.Split(';');
            List<string> arrCnpjs = new List<string>();
            dtCNPJs.Rows.Clear();
            foreach (var cnpj in cnpjs)
            {
                if (!string.IsNullOrEmpty(cnpj))
                {
                    arrCnpjs.Add("'" + cnpj.Replace("'", "''") + "'");
                }
            }
            if (arrCnpjs.Count > 0)
            {
                DataTable dt_linhas = new DataTable();
                comandos_sql n = new comandos_sql();
                dt_linhas = n.RetornaDataSet("SELECT nome, cgc_cic FROM diversos WHERE cgc_cic in (" + String.Join(",", arrCnpjs) + ") ORDER BY nome").Tables[0];

                DataView dv = new DataView(dt_linhas);
                AutoCompleteStringCollection lista = new AutoCompleteStringCollection();
                for (int l = 0; l < dv.ToTable().Rows.Count; l++)
                {
                    DataRow dr = dtCNPJs.NewRow();
                    // The CNPJ is trimmed and then padded with spaces to 16 characters.
                    // gridCarga_CellClick and txtNomePesq_PreviewKeyDown copy this padded value
                    // into txt_CgcCic.
                    dr["cnpj"] = dv.ToTable().Rows[l]["cgc_cic"].ToString().Trim().PadRight(16, ' ');
                    dr["nome"] = dv.ToTable().Rows[l]["nome"].ToString().Trim();
                    dtCNPJs.Rows.Add(dr);

                    lista.Add(dv.ToTable().Rows[l]["nome"].ToString().Trim());
                }
                txtNomePesq.AutoCompleteCustomSource = lista;
            }
        }
        /// <summary>
        /// Runs on a thread-pool thread through Parallel.Invoke in txt_CgcCic_Validating. It clears
        /// dt_diversos and merges the client row of company 1 for the typed CNPJ, excluding
        /// tipo_cadastro 7. Trim('_') removes the mask's prompt characters from the ends.
        /// </summary>
        private void CarregaEmpresa()
        {
            comandos_sql cs = new comandos_sql();
            dt_diversos.Rows.Clear();
            dt_diversos.Merge(cs.RetornaDataSet(@"SELECT DISTINCT d.nome,d.cgc_cic,d.record_id, c.situacao_cliente, c.plano_pagamento,c.tabela,c.cfo, c.acesso_pweb " +
                                                                 " FROM empresa_clientes c, diversos d " +
                                                                 " WHERE c.cliente_id = d.record_id " +
                                                                 " AND  c.empresa_id = 1  " +
                                                                 " AND c.tipo_cadastro != 7 " +
                                                                 " AND d.cgc_cic = '" + this.txt_CgcCic.Text.Trim('_') + "'").Tables[0]);
        }
        /// <summary>
        /// Also runs inside Parallel.Invoke, and salvar_senha calls it again after a login. The
        /// assignment replaces dt_usuarios with a new table instead of filling the one just
        /// cleared. Users with tipo_usuario 5 or 6 are left out.
        /// </summary>
        private void CarregaUsuarios()
        {
            comandos_sql cs = new comandos_sql();
            string comando = "SELECT usuario, senha, foto, duracao, tipo_usuario " +
                           " FROM empresa_senhas es, diversos d " +
                           " WHERE d.cgc_cic = '" + this.txt_CgcCic.Text.Trim() + "'" +
                           "  AND es.empresa_id = d.record_id " +
                           "  AND es.tipo_usuario NOT IN(5,6) order by usuario";

            this.dt_usuarios.Rows.Clear();
            this.dt_usuarios = cs.RetornaDataSet(comando).Tables[0];
        }
        /// <summary>
        /// Loads the company's open titles (situacao true, saldo above 0) due from the fixed lower
        /// bound up to the last day of the current month. The bound is built as day/month/year
        /// without zero padding, so in a 30-day month it starts "30/". btnLogin_Click shows
        /// Me_02_00 before entry whenever this table has rows.
        /// </summary>
        private void CarregaPagamento()
        {
            comandos_sql cs = new comandos_sql();
            string where = System.DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month).ToString() + "/" + DateTime.Today.Month.ToString() + "/" + DateTime.Today.Year.ToString();
            dt_pagamento = cs.RetornaDataSet(" SELECT t.vencimento " +
                                        " FROM titulos t, caixa_movimento cm " +
                                        "  WHERE t.empresa_id = 1 " +
                                        "  AND cm.empresa_id = 1 " +
                                        "  AND t.situacao = true " +
                                        "  AND t.saldo > 0 " +
                                        "  AND t.titulo = cm.titulo " +
                                        "  AND cm.diversos_id = " + Empresa.ToString() +
                                        "  AND t.vencimento BETWEEN '01/01/1990' AND '" + where + "' ").Tables[0];
        }
        /// <summary>
        /// Completes a login. It loads the user's row, shows the last access on the main form,
        /// saves the CNPJ, user and company to settings, logs the login if enabled, stamps
        /// ultimo_acesso, encrypts two config sections, then enables the main form and closes this
        /// one. dt_diversos must hold a row, otherwise the index at the SettingEmpresa line throws.
        /// </summary>
        private void acessando_sistema()
        {
            comandos_sql cs = new comandos_sql();
            dt_empresa_senhas.Rows.Clear();
            dt_empresa_senhas.Merge(cs.RetornaDataSet("SELECT * FROM empresa_senhas WHERE empresa_id = " + Empresa.ToString() + " AND usuario = '" + combo_usuarios.Text.Replace("'", "''") + "'").Tables[0], true, MissingSchemaAction.Add);
            try
            {
                // No row, or a value that cannot be parsed as a date, lands in the catch, which
                // hides the label instead of showing a wrong date.
                Ge_00_00.welralio.lbl_ultimo_acesso.Text = "Último acesso em: " + Convert.ToDateTime(dt_empresa_senhas.Rows[0]["ultimo_acesso"].ToString()).ToString("dd/MM/yyyy HH:mm");
            }
            catch
            {
                Ge_00_00.welralio.lbl_ultimo_acesso.Visible = false;
            }

            Settings.Default["SettingCnpj"] = this.txt_CgcCic.Text;
            Settings.Default["SettingUsuario"] = combo_usuarios.Text;
            Settings.Default["SettingEmpresa"] = dt_diversos.Rows[0]["record_id"];
            Settings.Default.Save();
            VerificaLog(); // o log do login vai para a empresa e o usuário deste login
            if (gera_log)
            {
                log_.Inserir("INSERT", "", 0, "", this.Name, "LOGIN SISTEMA", "Usuário = " + combo_usuarios.Text + " | Data: " + System.DateTime.Now.ToString() + "| Versão Sistema = " + Ge_00_00.welralio.btn_versao.Text);
            }

            try
            {
                // A failure to stamp the last access is ignored, so the login goes ahead anyway.
                cs.RetornaUpdate("UPDATE empresa_senhas SET ultimo_acesso = NOW() WHERE empresa_id =" + Empresa.ToString() + " and usuario ='" + combo_usuarios.Text.Replace("'", "''") + "'");
            }
            catch
            {
            }
            //*************CRIPTOGRAFA STRING DE COENXÃO ******************************
            conf = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // ProtectSection with the DPAPI provider encrypts the section inside the exe's config
            // file. ForceSave together with ConfigurationSaveMode.Full makes Save write it even
            // when nothing else changed. ConfigurationManager decrypts protected sections
            // transparently when they are read.
            ConfigurationSection appSettings = conf.GetSection("connectionStrings");
            if (appSettings != null)
            {
                if (!appSettings.IsReadOnly())
                {
                    appSettings.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");
                    appSettings.SectionInformation.ForceSave = true;
                    conf.Save(ConfigurationSaveMode.Full);
                }
            }
            // The same encryption applied to the user settings section that holds the saved CNPJ
            // list and the last login.
            ConfigurationSection appSettings2 = conf.GetSection("userSettings/Welralio.Properties.Settings");
            if (appSettings2 != null)
            {
                if (!appSettings2.IsReadOnly())
                {
                    appSettings2.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");
                    appSettings2.SectionInformation.ForceSave = true;
                    conf.Save(ConfigurationSaveMode.Full);
                }
            }
            //********HABILITA TELA PRINCIPAL ******************************************
            Ge_00_00.welralio.acessando_pos_login();
            this.Close();
        }
        /// <summary>
        /// Fills dtDll in the order DoWork downloads, reports and unpacks the files. Names ending
        /// ".ZIP" use method 0 (a single gzipped file); names ending ".zip" use method 1 (an
        /// archive extracted into its folder). dllscap.zip is the only row created with atualizar
        /// true, so it is downloaded on every update run.
        /// </summary>
        private void MontaListaArquivos()
        {
            CriaLinhaDLL("QRCode.zip", false, Pasta_Atualizacao.FullName, 1);
            CriaLinhaDLL("compras.dll.ZIP", false, Pasta_Atualizacao.FullName, 0);
            CriaLinhaDLL("estoque.dll.ZIP", false, Pasta_Atualizacao.FullName, 0);
            CriaLinhaDLL("financeiro.dll.ZIP", false, Pasta_Atualizacao.FullName, 0);
            CriaLinhaDLL("financeiro2.dll.ZIP", false, Pasta_Atualizacao.FullName, 0);
            CriaLinhaDLL("nota.dll.ZIP", false, Pasta_Atualizacao.FullName, 0);
            CriaLinhaDLL("os.dll.ZIP", false, Pasta_Atualizacao.FullName, 0);
            CriaLinhaDLL("especificos.dll.ZIP", false, Pasta_Atualizacao.FullName, 0);
            CriaLinhaDLL("Welralio.exe.ZIP", false, Pasta_Atualizacao.FullName, 0);
            CriaLinhaDLL("padrao.dll.ZIP", false, Pasta_Atualizacao.FullName, 0);
            CriaLinhaDLL("welnozo.dll.ZIP", false, Pasta_Atualizacao.FullName, 0);
            CriaLinhaDLL("Meus_Controles.dll.ZIP", false, Pasta_Atualizacao.FullName, 0);
            CriaLinhaDLL("WelnozoNet.exe.ZIP", false, Pasta_Atualizacao.FullName, 0);
            CriaLinhaDLL("dataset.dll.ZIP", false, Pasta_Atualizacao.FullName, 0);
            CriaLinhaDLL("requisicao.dll.ZIP", false, Pasta_Atualizacao.FullName, 0);
            CriaLinhaDLL("NpgSql4.zip", false, Pasta_Atualizacao.FullName, 1);
            // These archives extract into subfolders of the system folder instead of the update
            // folder.
            CriaLinhaDLL("schemas2.zip", false, Pasta_Sistema + @"/nota_eletronica", 1);
            CriaLinhaDLL("schemas_ginfes.zip", false, Pasta_Sistema + @"/nota_servico", 1);
            CriaLinhaDLL("Microsoft.VisualBasic.PowerPacks.dll.ZIP", false, Pasta_Atualizacao.FullName, 0);
            CriaLinhaDLL("schemas3.zip", false, Pasta_Sistema + @"/nota_eletronica", 1);
            CriaLinhaDLL("schemas4.zip", false, Pasta_Sistema + @"/nota_eletronica", 1);

            CriaLinhaDLL("dllscap.zip", true, Pasta_Sistema, 1);
            CriaLinhaDLL("Newtonsoft.Json.zip", false, Pasta_Atualizacao.FullName, 1);
        }

        /// <summary>
        /// Appends one plan row. The column names must match those created in the constructor.
        /// </summary>
        private void CriaLinhaDLL(String arquivo, Boolean atualizar, String pasta, Int32 metodo_descompressao)
        {
            DataRow dr = dtDll.NewRow();
            dr["arquivo"] = arquivo;
            dr["atualizar"] = atualizar;
            dr["pasta_descompactar"] = pasta;
            dr["metodo_descompressao"] = metodo_descompressao;
            dtDll.Rows.Add(dr);
        }
        #region eventos do form
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Sets the transparency key to the back color on every paint, so the LightBlue areas
        /// become see-through and only the background image's shape shows on screen.
        /// </summary>
        private void Ge_00_01_Paint(object sender, PaintEventArgs e)
        {
            this.TransparencyKey = Color.LightBlue;
            this.BackColor = Color.LightBlue;
        }
        /// <summary>
        /// Stores the offset from the cursor to the form's corner. With Left at 300 and the mouse
        /// at X 350, X becomes -50; moving the mouse to 400 later puts Left at 350.
        /// </summary>
        private void Ge_00_01_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            //distancia do mouse até a borda
            X = this.Left - Control.MousePosition.X ;
            Y = this.Top - Control.MousePosition.Y;
        }
        private void Ge_00_01_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            //posição do form = distancia + current mouse position 
            this.Left = X + Control.MousePosition.X;
            this.Top = Y + Control.MousePosition.Y;
        }
        /// <summary>
        /// Runs on the worker thread. It downloads every marked file in dtDll order, stops at the
        /// first failed download, then unpacks all marked files and rewrites datas.txt.
        /// RunWorkerCompleted runs even after an early return, so the program restarts whether or
        /// not the update finished.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            String campos = String.Empty;

            if (tipo_atualizacao == 1)
            {
                // For a downgrade the bar starts full, and each file then lowers it by one.
                at.progressBar1.Value = at.progressBar1.Maximum;
                cont_percentual = at.progressBar1.Maximum;
            }
            else
                cont_percentual = 0;

            for (int cont = 0; cont < dtDll.Rows.Count; cont++)
            {
                if (Convert.ToBoolean(dtDll.Rows[cont]["atualizar"]))
                {
                    // Builds the list of friendly names shown in the dialog. "nota.dll.ZIP" is
                    // lowercased, loses "zip" and "dll", becomes "nota.." and then "nota" once the
                    // dots are removed, and is then passed to ConverteParaProperCase. Each name
                    // goes on its own line after "* ".
                    campos = campos.Length == 0 ? "* " + utilitarios.ConverteParaProperCase(dtDll.Rows[cont]["arquivo"].ToString().ToLower().Replace("zip", "").Replace("exe", "").Replace("dll", "").Replace(".", "")) : campos + Environment.NewLine + "* " + utilitarios.ConverteParaProperCase(dtDll.Rows[cont]["arquivo"].ToString().ToLower().Replace("zip", "").Replace("exe", "").Replace("dll", "").Replace(".", ""));
                    if (tipo_atualizacao == 0)
                        cont_percentual++;
                    else
                        cont_percentual--;

                    // These checks are because the progress bar may be on a different thread than the original thread. Since we cannot access members of the form on a thread other than the one it was created on we must use invokes and delegates.
                    if (at.progressBar1.InvokeRequired)
                    {
                        // Updates are posted only when InvokeRequired is true, that is when the
                        // dialog's controls belong to the UI thread. BeginInvoke does not wait, so
                        // the lambdas read cont_percentual and campos whenever they run.
                        at.progressBar1.BeginInvoke((MethodInvoker)(() => at.progressBar1.Value = cont_percentual));
                        at.txt_campos.BeginInvoke((MethodInvoker)(() => at.txt_campos.Text = campos));
                    }
                    // A failed download sets servidor_fora_ar, and the return below then skips
                    // unpacking and leaves datas.txt unchanged, so the next check compares against
                    // the old timestamps.
                    Download(Pasta_Atualizacao.ToString() + "/", dtDll.Rows[cont]["arquivo"].ToString());
                    if (servidor_fora_ar)
                        return;
                }
            }
            // Unpacking starts only after every download succeeded, so a partial update never
            // replaces some files while others are missing.
            for (int cont = 0; cont < dtDll.Rows.Count; cont++)
            {
                if (Convert.ToBoolean(dtDll.Rows[cont]["atualizar"]))
                    descompacta((Pasta_Atualizacao.ToString() + "/"), dtDll.Rows[cont]["arquivo"].ToString());
            }
            // Overwrites datas.txt with the timestamps of every file the server answered for, not
            // only the ones just downloaded.
            tw = new StreamWriter(Pasta_Sistema + @"//Atualizacao//datas.txt", false, Encoding.UTF8);
            for (int cont = 0; cont < this.arr_datas.Count; cont++)
            {
                tw.WriteLine(arr_datas[cont].ToString().Trim());
            }
            tw.Close();
        }
        /// <summary>
        /// Ends the whole application, not just this form.
        /// </summary>
        private void btnFechar_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
        /// <summary>
        /// Runs the startup sequence with progressBar1 stepping from 0 to its Maximum of 10. It
        /// clears leftover archives, puts an executable from the update folder in place, reads
        /// parameters, may run the daily automatic update and exit, then restores the saved CNPJ
        /// and shows hints.
        /// </summary>
        private void Ge_00_01_Shown(object sender, EventArgs e)
        {
            lbl_versao.Text = Ge_00_00.welralio.btn_versao.Text;
            this.progressBar1.Value = 0;
            this.Refresh();
            Login = this;
            tentativa_senha_count = 0;
            // Deletes archives left by an earlier update run. A completed run deletes its archives
            // in descompacta, so what remains here comes from a failed or interrupted run.
            System.IO.FileInfo[] Arquivos = this.Pasta_Atualizacao.GetFiles("*.ZIP");
            progressBar1.Value = 1;
            #region exclui os arquivos da pasta de atualização
            foreach (System.IO.FileInfo file in Arquivos)
            {
                file.Delete();
            }
            progressBar1.Value = 2;
            #endregion
            // An executable left in the update folder is copied over the main executable in the
            // system folder. An empty file is refused with a message, and any copy error is
            // ignored.
            System.IO.FileInfo file2 = new System.IO.FileInfo(this.Pasta_Atualizacao + @"/ProsolNet.exe");
            if (System.IO.File.Exists(file2.FullName))
            {
                try
                {
                    if (file2.Length > 0)
                        file2.CopyTo(this.Pasta_Sistema + "WelnozoNet.exe", true);
                    else
                        System.Windows.Forms.MessageBox.Show("Não foi possível copiar o arquivo WelnozoNet.exe, entre em contato com a Welnozo!");
                }
                catch
                {
                }
            }
            progressBar1.Value = 3;

            #region copia o WelnozoNet.exe
            try
            {
                // The same copy is tried again. FileInfo.Length throws when the file does not
                // exist, which this catch absorbs.
                if (file2.Length > 0)
                    file2.CopyTo(this.Pasta_Sistema + @"WelnozoNet.exe", true);
            }
            catch
            {
            }
            finally
            {
                progressBar1.Value = 4; progressBar1.Refresh();
            }
            #endregion

            progressBar1.Value = 5;

            progressBar1.Value = 6;
            progressBar1.Refresh();

            progressBar1.Value = 7;
            progressBar1.Refresh();

            try
            {
                progressBar1.Value = 8;
                comandos_sql cs = new comandos_sql();
                progressBar1.Refresh();
                try
                {
                    dt_parametro.Rows.Clear();
                    // Loads parameter items 1 and 50 for company 1 and for the saved company into
                    // dt_parametro.
                    dt_parametro.Merge(cs.RetornaDataSet("SELECT empresa_id,item,campo_string,campo_valor,status FROM empresa_parametro WHERE empresa_id in (1," + Welralio.Properties.Settings.Default.SettingEmpresa.ToString() + ") AND item  in (1, 50)").Tables[0], true, MissingSchemaAction.Add);
                    progressBar1.Value = 9;
                    DataRow[] autloa = dt_parametro.Select("item = 50 AND empresa_id = " + Empresa.ToString());
                    if (autloa.Length != 0)
                    {
                        // The automatic update runs at most once per day: only when item 50 for
                        // the company has status true and the saved DataAtualizacao differs from
                        // today's short date string. The stored string follows the current
                        // culture's date format.
                        if (Welralio.Properties.Settings.Default.DataAtualizacao != System.DateTime.Now.ToShortDateString() & Convert.ToBoolean(autloa[0]["status"]))
                        {
                            bool conectado = testa_conexao();
                            if (conectado)
                            {
                                tipo_atualizacao = 0;
                                verifica_dll();
                                // The date is saved only after verifica_dll returns, which is
                                // after the update dialog has closed. Application.Exit follows, so
                                // the login form is never used in this run.
                                Welralio.Properties.Settings.Default["DataAtualizacao"] = System.DateTime.Now.ToShortDateString();
                                Welralio.Properties.Settings.Default.Save();
                                Application.Exit(); return;
                            }
                        }
                    }
                    VerificaLog();
                }
                catch (Exception)
                {
                }
                // Any failure while reading parameters or running the automatic update is
                // swallowed above, and startup carries on to the login fields.
                progressBar1.Value = 10;
                this.panel_progresso.Visible = false;
                this.Refresh();
                this.txt_CgcCic.Text = Welralio.Properties.Settings.Default.SettingCnpj;
                txt_CgcCic_Validating(this.txt_CgcCic, new CancelEventArgs()); // Mono: o foco abaixo vale, e os usuários do CNPJ salvo não seriam carregados
                this.txt_senha.Focus();
                // When the main form reports an outdated version, a balloon on lblMsgAtualizacao
                // invites the user to update and stays for up to 90 seconds.
                if (Ge_00_00.welralio.Verifica_versao() == false)
                {
                    #region] <FlatStyle_avançadas
                    this.toolTip1.ToolTipTitle = "Nova Atualização disponível!";
                    this.toolTip1.Active = true;
                    this.toolTip1.Show("Recomendamos manter seu sistema atualizado!\nClique no botão para atualizar!", this.lblMsgAtualizacao, 0);
                    this.toolTip1.Show("Recomendamos manter seu sistema atualizado!\nClique no botão para atualizar!", this.lblMsgAtualizacao, 90000);
                    #endregion
                }
                // With no saved CNPJ, focus moves to the CNPJ box and a welcome hint stays for up
                // to 190 seconds.
                if (String.IsNullOrEmpty(this.txt_CgcCic.Text.Trim()))
                {
                    this.txt_CgcCic.Focus();
                    this.toolTip2.IsBalloon = true;
                    this.toolTip2.ToolTipIcon = ToolTipIcon.Info;
                    this.toolTip2.ToolTipTitle = "Bem vindo a Welnozo";
                    this.toolTip2.Active = true;
                    this.toolTip2.Show("Digite seu CNPJ aqui!", this.txt_CgcCic, 0);
                    this.toolTip2.Show("Digite seu CNPJ aqui!", this.txt_CgcCic, 190000);
                }
            }
            catch (Exception erro)
            {
                MessageBox.Show(erro.Message, "Erro!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Entering the CNPJ box discards the selected user, the loaded password and the user list,
        /// so Validating can fill them again for the new CNPJ.
        /// </summary>
        private void txt_CgcCic_Enter(object sender, EventArgs e)
        {
            this.btnCofiguracoes.Visible = false;
            senha_usuario = null;
            this.combo_usuarios.Items.Clear();
            this.txt_senha.Clear();
        }

        /// <summary>
        /// Runs on focus loss and is also called directly after the CNPJ is set in code. Authorized
        /// CNPJs load the company and users and fill the combo; unauthorized ones are checked
        /// against company 1's client list, which leads to the unlock panel, a registration offer
        /// or an access-denied hint. It does nothing when the close label is focused or when the
        /// text is empty after removing '_'.
        /// </summary>
        public void txt_CgcCic_Validating(object sender, CancelEventArgs e)
        {
            // The saved-password box is unchecked here; selecting a user with a stored password
            // checks it again.
            ckSalvarSenha.Checked = false;
            if (!btnFechar.Focused && this.txt_CgcCic.Text.Trim('_').Length != 0)
            {
                if (verifica_cnpj_cpf())
                {
                    try
                    {
                        // The three loads run concurrently and each writes its own table. An
                        // exception in any of them surfaces as an AggregateException, which the
                        // catch below reports as a wrong connection string.
                        Parallel.Invoke(CarregaEmpresa, CarregaUsuarios, CarregaPagamento);
                        if (dt_diversos.Rows.Count == 0)
                        {
                            // A full 14-character CNPJ leads to an offer to register the company
                            // in Me_03_00. The CNPJ is pre-filled and its Enter handling is run
                            // before the dialog opens. A shorter value gets a hint, and e.Cancel
                            // keeps focus in the box.
                            if (txt_CgcCic.Text.Trim().Length == 14)
                            {
                                if (DialogResult.Yes == MessageBox.Show("Empresa não cadastrada! Deseja cadastrar a sua empresa para testar o sistema?", "Atenção!", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                                {
                                    Me_03_00 welralio = new Me_03_00();
                                    welralio.txtCgcCic.Text = txt_CgcCic.Text;
                                    welralio.txtCgcCic_PreviewKeyDown(new object(), new PreviewKeyDownEventArgs(Keys.Enter));
                                    welralio.txtNome.Focus();
                                    welralio.ShowDialog();
                                }
                                else
                                {
                                    txt_CgcCic.Clear();
                                    txt_CgcCic.Focus();
                                }
                            }
                            else
                            {
                                #region] <FlatStyle_avançadas
                                this.toolTip1.ToolTipTitle = "EMPRESA NÃO CADASTRADA";
                                this.toolTip1.Active = true;
                                this.toolTip1.Show("Empresa não cadastrada! Verifique se digitou o CNPJ corretamente!", this.txt_CgcCic, 0);
                                this.toolTip1.Show("Empresa não cadastrada! Verifique se digitou o CNPJ corretamente!", this.txt_CgcCic, 5000);
                                e.Cancel = true;
                                this.txt_CgcCic.Focus();
                                this.txt_CgcCic.SelectAll();
                                #endregion
                            }
                        }
                        else
                        {
                            // From here on, the parameter, user and title queries use this
                            // company's record id.
                            Empresa = Convert.ToInt32(dt_diversos.Rows[0]["record_id"]);
                        }
                        // The company exists but has no users left after excluding types 5 and 6;
                        // the same two outcomes apply.
                        if (dt_usuarios.Rows.Count == 0)
                        {
                            if (txt_CgcCic.Text.Trim().Length == 14)
                            {
                                if (DialogResult.Yes == MessageBox.Show("Empresa não implantada! Deseja cadastrar a sua empresa para testar o sistema?", "Atenção!", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                                {
                                    Me_03_00 welralio = new Me_03_00();
                                    welralio.txtCgcCic.Text = txt_CgcCic.Text;
                                    welralio.txtCgcCic_PreviewKeyDown(new object(), new PreviewKeyDownEventArgs(Keys.Enter));
                                    welralio.txtNome.Focus();
                                    welralio.ShowDialog();
                                }
                                else
                                {
                                    txt_CgcCic.Clear();
                                    txt_CgcCic.Focus();
                                }
                            }
                            else
                            {
                                #region] <FlatStyle_avançadas
                                this.toolTip1.ToolTipTitle = "EMPRESA NÃO CADASTRADA";
                                this.toolTip1.Active = true;
                                this.toolTip1.Show("Empresa não cadastrada! Verifique se digitou o CNPJ corretamente!", this.txt_CgcCic, 0);
                                this.toolTip1.Show("Empresa não cadastrada! Verifique se digitou o CNPJ corretamente!", this.txt_CgcCic, 5000);
                                e.Cancel = true;
                                this.txt_CgcCic.Focus();
                                this.txt_CgcCic.SelectAll();
                                #endregion
                            }
                        }
                        this.combo_usuarios.Items.Clear();
                        for (int i = 0; i < dt_usuarios.Rows.Count; i++)
                        {
                            combo_usuarios.Items.Add(dt_usuarios.Rows[i]["usuario"].ToString());
                        }
                    }
                    catch
                    {
                        // This message appears for any exception in the block above, not only
                        // connection errors. For one fixed CNPJ the user can open the support
                        // panel to change the connection string.
                        MessageBox.Show("String de conexão incorreta !!!", "Atenção...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        if (this.txt_CgcCic.Text == "00000000000100")
                        {
                            if (MessageBox.Show("MODIFICA STRING DE CONEXÃO ?", "Atenção !!!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                this.btnCofiguracoes.Visible = true;
                                this.btnAtualizar.Visible = true;
                                this.btnCofiguracoes_Click(sender, e);
                            }
                        }
                    }
                    finally
                    {
                        // Runs on both paths. That fixed CNPJ shows the configuration button and
                        // sets cadastro; any other CNPJ hides it and clears the flag. The update
                        // button is shown for every authorized CNPJ.
                        if (this.txt_CgcCic.Text == "00000000000100")
                        {
                            this.btnCofiguracoes.Visible = true;
                            this.cadastro = true;
                        }
                        else
                        {
                            this.btnCofiguracoes.Visible = false;
                            this.cadastro = false;
                        }
                        this.btnAtualizar.Visible = true;
                        // Setting SelectedItem raises SelectedIndexChanged, which loads that
                        // user's password and any saved password. When the saved user is not in
                        // the list, the selection is cleared so no stale user stays active.
                        if (combo_usuarios.Items.Contains(Welralio.Properties.Settings.Default.SettingUsuario.ToString().Trim()))
                            combo_usuarios.SelectedItem = Welralio.Properties.Settings.Default.SettingUsuario;
                        else
                        {
                            combo_usuarios.Text = "";
                            combo_usuarios.SelectedIndex = -1;
                        }
                    }
                }
                else
                {
                    // This CNPJ is not in the local authorized list, so the code checks whether it
                    // belongs to a client of company 1.
                    dt_diversos.Clear();
                    comandos_sql cs = new comandos_sql();
                    DataTable dt_verifica_empresa = cs.RetornaDataSet("SELECT ec.cliente_id, ec.usuario_web, ec.tipo_cadastro, ec.acesso_pweb FROM empresa_clientes ec, diversos d WHERE d.record_id = ec.cliente_id AND ec.empresa_id = 1 AND d.cgc_cic = '" + txt_CgcCic.Text.Trim() + "'").Tables[0];
                    if (dt_verifica_empresa.Rows.Count > 0)
                    {
                        // A client with at least one login opens the unlock panel. A client with
                        // no logins instead gets the registration offer, or, if it is marked as
                        // migrated to the web system, an offer to open that system.
                        DataTable dt_verifica_usuarios = cs.RetornaDataSet(@"SELECT usuario FROM empresa_senhas es, diversos d WHERE d.record_id = es.empresa_id AND d.cgc_cic = '" + txt_CgcCic.Text.Trim() + "'").Tables[0];
                        if (dt_verifica_usuarios.Rows.Count == 0)
                        {
                            if (txt_CgcCic.Text.Trim().Length == 14)
                            {
                                if (DialogResult.Yes == MessageBox.Show("Empresa não cadastrada! Deseja cadastrar a sua empresa para testar o sistema?", "Atenção!", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                                {
                                    Me_03_00 welralio = new Me_03_00();
                                    welralio.txtCgcCic.Text = txt_CgcCic.Text;
                                    welralio.txtCgcCic_PreviewKeyDown(new object(), new PreviewKeyDownEventArgs(Keys.Enter));
                                    welralio.txtNome.Focus();
                                    welralio.ShowDialog();
                                }
                                else
                                {
                                    if (Convert.ToBoolean(dt_verifica_empresa.Rows[0]["acesso_pweb"]))
                                    {
                                        if (DialogResult.Yes == MessageBox.Show("Empresa já migrada para o sistema Web, deseja acessar o sistema web?", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                                        {
                                            Process.Start("http://www.vendor.example/web/public/");
                                        }
                                    }
                                    else
                                    {
                                        txt_CgcCic.Clear();
                                        txt_CgcCic.Focus();
                                    }
                                }
                            }
                            else
                            {
                                this.txt_CgcCic.Clear();
                                this.txt_CgcCic.Focus();
                                #region] <FlatStyle_avançadas
                                this.toolTip1.ToolTipTitle = "ACESSO NÃO AUTORIZADO";
                                this.toolTip1.Active = true;
                                this.toolTip1.Show("CNPJ não autorizado a acessar o sistema. Entre em contato com o nosso suporte.", this.txt_CgcCic, 0);
                                this.toolTip1.Show("CNPJ não autorizado a acessar o sistema. Entre em contato com o nosso suporte.", this.txt_CgcCic, 5000);
                                #endregion
                            }
                        }
                        else
                        {
                            // The CNPJ is moved into the label because the box is cleared;
                            // btnAutorizaAtualizacao_Click reads it back from the label.
                            lblCNPJAutorizar.Text = txt_CgcCic.Text.Trim();
                            this.txt_CgcCic.Clear();
                            pnInstalacao.BringToFront();
                            pnInstalacao.Visible = true;
                            txtSenhaLiberacao.Clear();
                            txtSenhaLiberacao.Focus();
                        }
                    }
                    else
                    {
                        // The CNPJ is not a client at all. A 14-character value gets the
                        // registration offer; anything else is cleared and shown a not-authorized
                        // hint.
                        if (txt_CgcCic.Text.Trim().Length == 14)
                        {
                            if (DialogResult.Yes == MessageBox.Show("Empresa não cadastrada! Deseja cadastrar a sua empresa para testar o sistema?", "Atenção!", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                            {
                                Me_03_00 welralio = new Me_03_00();
                                welralio.txtCgcCic.Text = txt_CgcCic.Text;
                                welralio.txtCgcCic_PreviewKeyDown(new object(), new PreviewKeyDownEventArgs(Keys.Enter));
                                welralio.txtNome.Focus();
                                welralio.ShowDialog();
                            }
                            else
                            {
                                txt_CgcCic.Clear();
                                txt_CgcCic.Focus();

                            }
                        }
                        else
                        {
                            this.txt_CgcCic.Clear();
                            this.txt_CgcCic.Focus();
                            #region] <FlatStyle_avançadas
                            this.toolTip1.ToolTipTitle = "ACESSO NÃO AUTORIZADO";
                            this.toolTip1.Active = true;
                            this.toolTip1.Show("CNPJ não autorizado a acessar o sistema. Entre em contato com o nosso suporte.", this.txt_CgcCic, 0);
                            this.toolTip1.Show("CNPJ não autorizado a acessar o sistema. Entre em contato com o nosso suporte.", this.txt_CgcCic, 5000);
                            #endregion
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the chosen user's password into senha_usuario, normalizes the duration, sets the
        /// main form's user type, and fills the password box if a saved login matches this user and
        /// CNPJ. A user missing from dt_usuarios leaves senha_usuario null.
        /// </summary>
        private void combo_usuarios_SelectedIndexChanged(object sender, EventArgs e)
        {
            senha_usuario = null;
            this.txt_senha.Clear();
            DataRow[] res = dt_usuarios.Select("usuario = '" + combo_usuarios.Text.Trim().Replace("'", "''") + "'");
            if (res.Length != 0)
            {
                senha_usuario = res[0]["senha"].ToString().Trim();
                res[0]["duracao"] = res[0]["duracao"] == null ? 0 : res[0]["duracao"];
                // A database null converts to an empty string, so a missing duration is stored as
                // 0.
                if (String.IsNullOrEmpty(res[0]["duracao"].ToString()))
                    res[0]["duracao"] = 0;
                Ge_00_00.welralio.TipoUsuario = Convert.ToInt32(res[0]["tipo_usuario"]);
                // The summary image on the main form is shown only for user type 2.
                Ge_00_00.welralio.imgResumo.Visible = Ge_00_00.welralio.TipoUsuario == 2 ? true : false;
                try
                {
                    // Saved logins are one encrypted string of "user|password|cnpj" entries
                    // separated by ';'. For example, "ANA|X1|123;BIA|Y2|456" with BIA selected and
                    // CNPJ 456 fills in "Y2" and checks the box. An entry with fewer than three
                    // parts, or no saved value at all, throws into the empty catch.
                    String[] senhas = utilitarios.Descriptografar(settings.RetornaPropriedade("senha").ToString()).Split(';');
                    senhas = senhas.Where(x => !string.IsNullOrEmpty(x)).ToArray();
                    for (int cont = 0; cont < senhas.Length; cont++)
                    {
                        // The box is unchecked after each non-matching entry and the loop stops at
                        // a match, so it ends checked only when a match was found.
                        string[] separa = senhas[cont].Split('|');
                        if (separa[0] == combo_usuarios.Text && separa[2] == txt_CgcCic.Text)
                        {
                            this.txt_senha.Text = separa[1];
                            ckSalvarSenha.Checked = true;
                            break;
                        }
                        else
                        {
                            ckSalvarSenha.Checked = false;
                        }
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Opens the support panel with both action buttons disabled; they are enabled only after
        /// txt_senha_config_Validating accepts the support password.
        /// </summary>
        private void btnCofiguracoes_Click(object sender, EventArgs e)
        {
            this.txt_senha_config.Clear();
            this.btn_autorizacao.Enabled = false;
            this.btn_string.Enabled = false;
            this.panel_senha.Visible = true;
            this.panel_senha.BringToFront();
            this.txt_senha_config.Focus();
            this.txt_senha_config.SelectAll();
        }
        /// <summary>
        /// For one fixed CNPJ a tooltip shows a default password for 10 seconds.
        /// </summary>
        private void txt_senha_Enter(object sender, EventArgs e)
        {
            if (this.txt_CgcCic.Text.Trim() == "00000000000200")
                toolTip1.Show("Senha padrão: welnozo", txt_senha, 10000);
        }
        /// <summary>
        /// Shows an error icon while the typed text differs from the selected user's stored
        /// password. This comparison uses neither the trimmed stored value nor trimmed input, while
        /// btnLogin_Click compares trimmed input with the trimmed senha_usuario.
        /// </summary>
        private void txt_senha_TextChanged(object sender, EventArgs e)
        {
            if (txt_senha.Text.Trim().Length > 0)
            {
                DataRow[] res = dt_usuarios.Select("usuario = '" + combo_usuarios.Text.Replace("'", "''") + "'");
                if (res.Length != 0)
                {
                    if (res[0]["senha"].ToString() != this.txt_senha.Text)
                        this.errorProvider1.SetError(this.txt_senha, "Senha Incorreta");
                    else
                    {
                        this.errorProvider1.SetError(this.txt_senha, "");
                        this.toolTip1.SetToolTip(this.txt_senha, "Senha de Acesso");
                    }
                }
            }
            else
                this.errorProvider1.SetError(this.txt_senha, "");
        }
        /// <summary>
        /// Enter in the password box triggers the login.
        /// </summary>
        private void txt_senha_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Enter)
            {
                btnLogin_Click(sender, e);
            }
        }
        /// <summary>
        /// Tab is handled in PreviewKeyDown and also triggers the login.
        /// </summary>
        private void txt_senha_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode.ToString() == "Tab")
            {
                btnLogin_Click(sender, e);
            }
        }

        /// <summary>
        /// Compares the password, saves or forgets it, checks client status (remote when parameter
        /// 4 is on, local otherwise), sends migrated clients to the web system, and then logs in
        /// or, for an expired trial, exits. A wrong password counts toward the limit of five.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            comandos_sql cs = new comandos_sql();
            // With no user selected senha_usuario is null, which never equals the typed string, so
            // the attempt counts as a wrong password.
            if (this.senha_usuario == this.txt_senha.Text.Trim())
            {
                Boolean fl_migracao = false;
                Boolean todos_acessarm = true;
                // The saved-password list is updated before the status checks, so it changes even
                // when access is later denied.
                salvar_senha();

                // One fixed CNPJ skips the status checks completely.
                if (this.txt_CgcCic.Text.Trim() != "00000000000200")
                {
                    bool controle_central = false;
                    var comando = @"SELECT ep.status " +
                                         "FROM empresa_parametro ep, diversos d " +
                                         "WHERE ep.item=4 " +
                                         "AND ep.empresa_id = d.record_id " +
                                         "AND d.cgc_cic ='" + this.txt_CgcCic.Text.Trim() + "'";

                    // Parameter item 4 chooses the remote check. A missing row or a null status
                    // fails the cast, and the empty catch leaves the local check selected.
                    try { controle_central = (Boolean)cs.RetornaDataSet(comando).Tables[0].Rows[0]["status"]; } catch { }

                    if (controle_central)
                    {
                        try
                        {
                            // The query runs through a remote service. The SQL is URL-encoded,
                            // turned into UTF-8 bytes, Base64-encoded and posted with a key
                            // header. The reply has its quote characters replaced by spaces, is
                            // trimmed, Base64-decoded and turned into a DataSet. A non-OK status
                            // leaves the table empty, which is then reported as "company not
                            // found".
                            var comando2 = @"SELECT distinct c.situacao_cliente, d.record_id,d.nome, d.cgc_cic, de.estado, de.tipo_endereco, c.contratado, c.data_implantacao , now() as data_agora " +
                                             " FROM empresa_clientes c, diversos d, diversos_enderecos de " +
                                             " WHERE d.cgc_cic = '" + this.txt_CgcCic.Text.Trim('_') + "'" +
                                             " AND c.cliente_id = d.record_id " +
                                             " AND c.empresa_id = 1 " +
                                             " AND c.tipo_cadastro != 7 " +
                                             " AND de.empresa_id = d.record_id " +
                                             "ORDER BY de.tipo_endereco";
                            DataTable dt_controle_central = new DataTable();
                            using (HttpClient client = new HttpClient())
                            {
                                client.DefaultRequestHeaders.Add("ApiKey", "<API_KEY>");
                                string urlComando = HttpUtility.UrlEncode(comando2, Encoding.UTF8);
                                Byte[] bytecomando = Encoding.UTF8.GetBytes(urlComando);
                                string comandoencode = Convert.ToBase64String(bytecomando);
                                HttpContent content = new StringContent(comandoencode, Encoding.UTF8, "plain/text");

                                var task = content.ReadAsStringAsync();
                                var HttpResponseMessage = client.PostAsync("http://ws.vendor.example:5001/conexao/RetornaDataset", content);
                                // Result blocks the UI thread until the service answers.
                                if (HttpResponseMessage.Result.StatusCode == System.Net.HttpStatusCode.OK)
                                {
                                    String newStringResult = HttpResponseMessage.Result.Content.ReadAsStringAsync().Result;
                                    newStringResult = newStringResult.Replace('"', ' ').Trim();

                                    Byte[] b = Convert.FromBase64String(newStringResult);
                                    DataSet ds = comandos_sql.BytesToDataSet(b);
                                    ds.AcceptChanges();
                                    dt_controle_central = ds.Tables[0];
                                }
                            }                            
                            if (dt_controle_central.Rows.Count == 0)
                            {
                                todos_acessarm = false;
                                MessageBox.Show("Empresa não localizada !!!" + "\n" + "\n" + "Favor entrar em contato com a Welnozo !!!", "Atenção !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                // An inactive client is blocked with a message; the trial check
                                // below still runs and can mark the trial as expired.
                                if (!Convert.ToBoolean(dt_controle_central.Rows[0]["situacao_cliente"]))
                                {
                                    todos_acessarm = false;
                                    MessageBox.Show("Empresa bloqueada !!!" + "\n" + "\n" + "Favor entrar em contato com a Welnozo !!!", "Atenção !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                if (!Convert.ToBoolean(dt_controle_central.Rows[0]["contratado"]))
                                {
                                    DateTime abertura = Convert.ToDateTime(dt_controle_central.Rows[0]["data_implantacao"]);
                                    DateTime dt_servidor = Convert.ToDateTime(dt_controle_central.Rows[0]["data_agora"]);
                                    // A trial expires when the server time is more than 15 days
                                    // after implantation. Implanted at midnight, 15 days and one
                                    // hour later counts as expired, while exactly 15 days later
                                    // does not.
                                    if (dt_servidor > abertura.AddDays(15))
                                    {
                                        fl_migracao = true;
                                        todos_acessarm = false;
                                    }
                                }
                            }
                        }
                        catch (Exception err)
                        {
                            // Any failure of the remote check blocks the normal login and opens
                            // the authorization-password panel as the only way in.
                            MessageBox.Show("Problemas de conexão com a Welnozo !!!" + "\n" + "\n" + "Só será possível acessar o sistema com a senha de autorização !!! \n" + err.Message, "Atenção !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            todos_acessarm = false;
                            this.panel_senha_autorizacao.Visible = true;
                            txt_senha_autorizacao.Focus();
                        }
                    }
                    else
                    {
                        comando = "SELECT c.situacao_cliente, c.contratado, c.data_implantacao , now() as data_agora " +
                                  " FROM empresa_clientes c, diversos d " +
                                  " WHERE d.cgc_cic = '" + this.txt_CgcCic.Text.Trim() + "'" +
                                  " AND c.cliente_id = d.record_id " +
                                  " AND c.empresa_id = 1 " +
                                  " AND c.tipo_cadastro != 7";
                        DataTable dt_controle_local = cs.RetornaDataSet(comando).Tables[0];
                        try { todos_acessarm = Convert.ToBoolean(dt_controle_local.Rows[0]["situacao_cliente"]); }
                        catch { todos_acessarm = false; }
                        if (!todos_acessarm)
                            MessageBox.Show("Empresa bloqueada !!!" + "\n" + "\n" + "Favor entrar em contato com a Welnozo !!!", "Atenção !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        if (!Convert.ToBoolean(dt_controle_local.Rows[0]["contratado"]))
                        {
                            DateTime abertura = Convert.ToDateTime(dt_controle_local.Rows[0]["data_implantacao"]);
                            DateTime dt_servidor = Convert.ToDateTime(dt_controle_local.Rows[0]["data_agora"]);
                            if (dt_servidor > abertura.AddDays(15))
                            {
                                fl_migracao = true;
                                todos_acessarm = false;
                            }
                        }
                    }
                }
                if (dt_diversos.Rows.Count > 0)
                {
                    dt_diversos.Rows[0]["acesso_pweb"] = !String.IsNullOrEmpty(dt_diversos.Rows[0]["acesso_pweb"].ToString()) ? Convert.ToBoolean(dt_diversos.Rows[0]["acesso_pweb"]) : false;
                    // A null web-access flag is stored as false first. A migrated client is
                    // offered the web system, and the application exits either way.
                    if (Convert.ToBoolean(dt_diversos.Rows[0]["acesso_pweb"]))
                    {
                        if (DialogResult.Yes == MessageBox.Show("Empresa já migrada para o sistema WelnozoWeb, deseja acessá-lo?", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                        {
                            Process.Start("http://www.vendor.example/web/public/");
                        }
                        Application.Exit();
                        return;
                    }
                }
                if (todos_acessarm)
                {
                    Ge_00_00.welralio.Visible = true;
                    // Open titles show Me_02_00 modally first; acessando_sistema then runs
                    // whatever the user did in that dialog.
                    if (dt_pagamento.Rows.Count > 0)
                    {
                        Me_02_00 m = new Me_02_00(this.txt_CgcCic.Text, Empresa);
                        m.FormClosing += m_FormClosing;
                        m.ShowDialog();
                        m.Dispose();
                        acessando_sistema();
                    }
                    else
                    {
                        acessando_sistema();
                    }
                }
                else
                {
                    // Only an expired trial gets a message, a browser page and an exit. Other
                    // denials have already shown their message, and the form stays open.
                    if (fl_migracao)
                    {
                        MessageBox.Show("O período de testes expirou! Para continuar utilizando o sistema é preciso comprar uma licença! Entre em contato com o setor comercial da Welnozo!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Process.Start("http://www.vendor.example/");
                        Application.Exit();
                    }
                }
                toolTip1.Hide(this);
                this.toolTip1.SetToolTip(this.txt_senha, "Senha de Acesso");
            }
            else
            {
                // Attempts 1 to 4 clear the box and show a hint. The fifth writes a row to logs
                // with the machine name and local addresses, sends an e-mail through utilitarios,
                // shows a message and closes the form.
                tentativa_senha_count++;
                if (tentativa_senha_count < 5)
                {
                    this.txt_senha.Clear();
                    this.txt_senha.Focus();
                    this.errorProvider1.SetError(this.txt_senha, "Senha Incorreta");
                    this.toolTip1.ToolTipTitle = "";
                    this.toolTip1.Active = true;
                    this.toolTip1.Show("Senha Inválida!", txt_senha, 0);
                    this.toolTip1.Show("Senha Inválida!", txt_senha, 3000);
                }
                else
                {
                    String host = Dns.GetHostName();
                    String result_ip = "";
                    IPAddress[] ip = Dns.GetHostAddresses(host);
                    for (int i = 0; i < ip.Count(); i++)
                    {
                        // Builds " ip[0]:addr ip[1]:addr" with one item per address of the local
                        // host.
                        result_ip = result_ip.Length == 0 ? " ip[" + i.ToString() + "]:" + ip[i].ToString() : result_ip.ToString() + " ip[" + i.ToString() + "]:" + ip[i].ToString();
                    }
                    cs.RetornaUpdate("INSERT INTO logs(comando, data_hora, usuario, tabela, id_tabela, maquina, empresa_id, formulario, dados_linha, campo_principal, campos_alterados) VALUES('INSERT', Now(), '" + combo_usuarios.Text.Replace("'", "''") + "', 'empresa_senhas', " + 0.ToString() + ", '" + Environment.MachineName.ToString().Replace("'", "''") + "', " + 1.ToString() + ", 'Ge_03_00', '', ' senha incorreta ', 'Data: " + System.DateTime.Now.ToString() + "| Senha incorreta 5x | HORA:" + System.DateTime.Now.TimeOfDay.ToString() + result_ip + " CNPJ:" + txt_CgcCic.Text.Replace("'", "''") + "')");
                    utilitarios.EnviarEmail("Acesso ao sistema", "No dia " + System.DateTime.Now.ToString("dd/MM/yyyy") + " às " + System.DateTime.Now.ToString("HH:mm:ss") + " foram feitas <b>5 tentativas</b> de acesso ao sistema utilizando uma senha incorreta! ", true);
                    MessageBox.Show("A senha foi digitada 5x de forma incorreta !!!" + "\n" + "\n" + " Registramos suas tentativas de acesso em nossa base de dados, caso tenha esquecido sua senha de acesso entre em contato com a Welnozo!", "Atenção...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Keeps the saved-login list in step with the checkbox. When it is checked and the
        /// password is right, the user's entry for this CNPJ is replaced; when it is unchecked,
        /// that entry is removed. Either way dt_usuarios is reloaded afterwards.
        /// </summary>
        private void salvar_senha()
        {
            if (ckSalvarSenha.Checked)
            {
                DataRow[] res = dt_usuarios.Select("usuario = '" + combo_usuarios.Text.Trim().Replace("'", "''") + "'");
                if (res.Length != 0)
                {
                    // Saving happens only when the typed text equals the stored password exactly;
                    // otherwise the user is asked to type it again and the box is unchecked.
                    if (txt_senha.Text == res[0]["senha"].ToString())
                    {

                        try
                        {
                            List<DictionaryEntry> lista = new List<DictionaryEntry>();
                            List<string> arrSenhas = new List<string>();
                            try
                            {
                                String[] senhas = utilitarios.Descriptografar(settings.RetornaPropriedade("senha").ToString()).Split(';');
                                senhas = senhas.Where(x => !string.IsNullOrEmpty(x)).ToArray();

                                List<string> arrNovosLogins = new List<string>();
                                for (int cont = 0; cont < senhas.Length; cont++)
                                {
                                    try
                                    {
                                        String[] separa = senhas[cont].Split('|');
                                        if (separa[0] == combo_usuarios.Text && txt_CgcCic.Text == separa[2])
                                        {
                                            // Drops the old entry for this user and CNPJ and keeps
                                            // all the others. "ANA|A|1;BIA|B|2" saved as BIA with
                                            // password C and CNPJ 2 becomes "ANA|A|1;BIA|C|2".
                                            senhas[cont] = "";
                                        }
                                        else
                                        {
                                            arrNovosLogins.Add(senhas[cont]);
                                        }
                                    }
                                    catch { }
                                }
                                arrNovosLogins.Add(combo_usuarios.Text + "|" + this.txt_senha.Text + "|" + this.txt_CgcCic.Text);
                                string novalistalogins = String.Join(";", arrNovosLogins).Replace(";;", "");
                                arrSenhas.Add(novalistalogins);
                            }
                            catch
                            {
                                // If the stored list cannot be read or decrypted, the saved list
                                // starts over with only the current login.
                                arrSenhas.Add(combo_usuarios.Text + "|" + this.txt_senha.Text + "|" + this.txt_CgcCic.Text);
                            }
                            lista.Add(new DictionaryEntry("senha", utilitarios.Criptografar(String.Join(";", arrSenhas))));
                            this.settings.SalvarCofig(lista);
                        }
                        catch { }
                    }
                    else
                    {
                        MessageBox.Show("Primeiro digite a sua senha corretamente!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.txt_senha.Clear();
                        this.txt_senha.Focus();
                        ckSalvarSenha.Checked = false;
                    }
                }
                else
                {
                    ckSalvarSenha.Checked = false;
                }
            }
            else
            {
                try
                {
                    List<DictionaryEntry> lista = new List<DictionaryEntry>();
                    String[] senhas = utilitarios.Descriptografar(settings.RetornaPropriedade("senha").ToString()).Split(';');
                    senhas = senhas.Where(x => !string.IsNullOrEmpty(x)).ToArray();
                    for (int cont = 0; cont < senhas.Length; cont++)
                    {
                        String[] separa = senhas[cont].Split('|');
                        if (separa[0] == combo_usuarios.Text && separa[2] == txt_CgcCic.Text)
                            senhas[cont] = "";
                    }
                    // Blanked entries are removed before the list is joined, encrypted and saved.
                    senhas = senhas.Where(x => !string.IsNullOrEmpty(x)).ToArray();                    
                    lista.Add(new DictionaryEntry("senha", utilitarios.Criptografar(String.Join(";", senhas).Trim())));
                    this.settings.SalvarCofig(lista);
                }
                catch { }
                this.txt_senha.Clear();
            }
            this.CarregaUsuarios();
        }

        private void m_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
        /// <summary>
        /// Builds the expected authorization code from part of the CNPJ and the current day and
        /// month, and logs in through acessando_sistema only on an exact match. A CNPJ shorter than
        /// six characters makes Substring throw.
        /// </summary>
        private void btn_acessar_senha_autorizacao_Click(object sender, EventArgs e)
        {
            String crip = this.txt_CgcCic.Text.Substring(3, 3) + System.DateTime.Now.ToString("dd") + "k" + System.DateTime.Now.ToString("MM");
            byte[] temp_crip = new byte[Encoding.ASCII.GetByteCount(crip)];
            temp_crip = Encoding.ASCII.GetBytes(crip);
            String senha = null;
            for (int i = 0; i < temp_crip.Length; i++)
            {
                senha += temp_crip[i].ToString();
            }
            long val = Convert.ToInt64(senha) / 3;
            if (String.Compare(this.txt_senha_autorizacao.Text.Trim(), val.ToString().Trim()) == 0)
            {
                acessando_sistema();
            }
            else
                MessageBox.Show("Senha Inválida !!!", "Erro !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void pictureBox_fechar_panel_senha_autorizacao_Click(object sender, EventArgs e)
        {
            this.panel_senha_autorizacao.Visible = false;
        }
        private void btn_fecha_senha_Click(object sender, EventArgs e)
        {
            this.panel_senha.Visible = false;
        }
        /// <summary>
        /// Only the exact support password enables the connection-string and authorization buttons.
        /// A wrong value shows an error icon but does not cancel, so focus still moves on.
        /// </summary>
        private void txt_senha_config_Validating(object sender, CancelEventArgs e)
        {
            if (String.CompareOrdinal(this.txt_senha_config.Text, "<SUPPORT_PASSWORD>") == 0)
            {
                this.btn_autorizacao.Enabled = true;
                this.btn_string.Enabled = true;
            }
            else
            {
                errorProvider1.SetError(this.txt_senha_config, "Senha Incorreta!");
            }
        }
        private void btn_string_Click(object sender, EventArgs e)
        {
            // Both support buttons open their dialog modally and return when it closes.
            Form gcg = new Ge_54_00();
            gcg.ShowDialog();
        }
        private void btn_autorizacao_Click(object sender, EventArgs e)
        {

            Form gcg = new Ge_58_00();
            gcg.ShowDialog();
        }

        private void btn_bloqueio_Click(object sender, EventArgs e)
        {
        }
        private void btn_suporte_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/");
        }
        /// <summary>
        /// Pings the host of the update address. Any exception shows its stack trace and counts as
        /// offline.
        /// </summary>
        private Boolean testa_conexao()
        {
            try
            {
                Ping pingSender = new Ping();
                PingReply reply = pingSender.Send(new Uri(endereco_servidor).Host);
                if (reply.Status == IPStatus.Success) return true;
                else return false;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.StackTrace, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }
        /// <summary>
        /// Deleting datas.txt makes compara_datas treat every file as new, so this runs a full
        /// update. servidor_fora_ar is reset first, so an earlier failure does not block it.
        /// </summary>
        private void btnAtualizar_Click(object sender, EventArgs e)
        {
            servidor_fora_ar = false;
            Boolean conectado = testa_conexao();
            if (conectado)
            {
                if (MessageBox.Show("Deseja realmente atualizar os arquivos?", "Atenção !!!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    tipo_atualizacao = 0;
                    System.IO.File.Delete(AppDomain.CurrentDomain.BaseDirectory.ToString() + @"/Atualizacao/datas.txt");
                    verifica_dll();
                }
            }

            else
            {
                MessageBox.Show("Servidor de atualização fora do ar!", "Atenção !", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Same flow as btnAtualizar_Click but with tipo_atualizacao 1, so files come from the
        /// downgrade folder. servidor_fora_ar is not reset here.
        /// </summary>
        private void botaoGrad22_Click(object sender, EventArgs e)
        {
            Boolean conectado = testa_conexao();
            if (conectado)
            {
                if (MessageBox.Show("Deseja realmente voltar o sistema à versão anterior?", "Atenção !!!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    tipo_atualizacao = 1;
                    System.IO.File.Delete(AppDomain.CurrentDomain.BaseDirectory.ToString() + @"/Atualizacao/datas.txt");
                    verifica_dll();
                }
            }
        }
        #endregion
        private void combo_usuarios_MouseHover(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Shows the loaded company's name for up to 60 seconds while the pointer rests on the CNPJ
        /// box.
        /// </summary>
        private void txt_CgcCic_MouseHover(object sender, EventArgs e)
        {
            if (dt_diversos.Rows.Count > 0)
            {
                this.toolTip1.ToolTipTitle = "";
                this.toolTip1.Active = true;
                this.toolTip1.Show(dt_diversos.Rows[0]["nome"].ToString(), this.txt_CgcCic, 0);
                this.toolTip1.Show(dt_diversos.Rows[0]["nome"].ToString(), this.txt_CgcCic, 60000);
            }
        }

        /// <summary>
        /// Runs even when DoWork returned early after a failed download. It starts the executable
        /// by relative name, which resolves against the working directory, and then ends this
        /// process.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Process.Start("WelnozoNet.exe");
            Application.Exit();
        }

        private void painel_com_bordas1_Enter(object sender, EventArgs e)
        {

        }

        private void painel_com_bordas1_Leave(object sender, EventArgs e)
        {

        }

        private void txt_CgcCic_Leave(object sender, EventArgs e)
        {
            // Clicking btnCNPJs takes focus from the CNPJ box first, so this hides the panel
            // before btnCNPJs_Click toggles it.
            pnCNPJs.Visible = false;
        }

        private void btnCNPJs_Click(object sender, EventArgs e)
        {
            // The list is reloaded from the database only when the panel is about to open.
            if (!pnCNPJs.Visible)
                ListaCNPJAutorizado();
            pnCNPJs.Visible = !pnCNPJs.Visible;
            txtNomePesq.Clear();
            txtNomePesq.Focus();
        }

        private void lstCNPJs_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void lstCNPJs_DoubleClick(object sender, EventArgs e)
        {
            pnCNPJs.Visible = false;
        }

        private void gridCarga_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Copies the padded CNPJ of the clicked row, hides the panel, then validates directly
            // so the company's users are in the combo before it gets focus.
            this.txt_CgcCic.Text = gridCarga.CurrentRow.Cells["cnpjDataGridViewTextBoxColumn"].Value.ToString();
            pnCNPJs.Visible = false;
            this.txt_CgcCic.Focus();
            txt_CgcCic_Validating(this.txt_CgcCic, new CancelEventArgs());
            combo_usuarios.Focus();
        }

        private void pnInstalacao_Paint(object sender, PaintEventArgs e)
        {

        }

        private void txtNomePesq_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
            {
                // Enter or Tab picks the CNPJ whose name equals the text exactly. Focus moves to
                // the box before the text is set, and moving it on to the combo afterwards
                // triggers the box's Validating, which loads the users.
                DataRow[] registro = dtCNPJs.Select("nome = '" + txtNomePesq.Text.Trim().Replace("'", "''") + "'");
                if (registro.Length != 0)
                {
                    this.txt_CgcCic.Focus();
                    this.txt_CgcCic.Text = registro[0]["cnpj"].ToString();
                    pnCNPJs.Visible = false;
                    combo_usuarios.Focus();
                }
            }
        }

        private void txtNomePesq_TextChanged(object sender, EventArgs e)
        {
            // Moves the grid's current row to the entry whose name equals the typed text.
            bs.Position = bs.Find("nome", txtNomePesq.Text);
        }

        /// <summary>
        /// F1 in the CNPJ box opens the authorized-CNPJ list.
        /// </summary>
        private void txt_CgcCic_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                btnCNPJs.Focus();
                btnCNPJs_Click(new object(), new EventArgs());
            }
        }    
    
        /// <summary>
        /// Unlocks a CNPJ that is a client of company 1. The typed text must equal the client's
        /// usuario_web. The CNPJ is then appended to the authorized list, validated again, and an
        /// e-mail is sent with the machine name and addresses. When the query finds no row, nothing
        /// happens and no message is shown.
        /// </summary>
        private void btnAutorizaAtualizacao_Click(object sender, EventArgs e)
        {
            try
            {
                comandos_sql cs = new comandos_sql();
                if (String.IsNullOrEmpty(txtSenhaLiberacao.Text.Trim()))
                    throw new Exception("Digite a senha de liberação para a instalação!");
                // The join requires a contact with local 1 and tipo 3, which supplies the e-mail
                // column. A client without such a contact returns no rows.
                DataTable dt_verifica_empresa = cs.RetornaDataSet(@"SELECT ec.cliente_id, ec.usuario_web, dc.descricao as email, d.nome " +
                                                                 " FROM empresa_clientes ec, diversos d, diversos_contatos dc " +
                                                                 " WHERE d.record_id = dc.empresa_id " +
                                                                 " AND dc.local = 1 " +
                                                                 " AND dc.tipo = 3 " +
                                                                 " AND d.record_id = ec.cliente_id " +
                                                                 " AND ec.empresa_id = 1 AND d.cgc_cic = '" + lblCNPJAutorizar.Text.Trim() + "'").Tables[0];
                if (dt_verifica_empresa.Rows.Count > 0)
                {
                    if (Convert.ToString(dt_verifica_empresa.Rows[0]["usuario_web"]) == txtSenhaLiberacao.Text.Trim())
                    {
                        // Appends with ';'. verifica_cnpj_cpf skips empty pieces, so starting from
                        // an empty list is harmless.
                        string list_aut = Welralio.Properties.Settings.Default.cnpj_cpf_autorizado + ";" + lblCNPJAutorizar.Text.Trim();
                        Welralio.Properties.Settings.Default.cnpj_cpf_autorizado = list_aut;
                        Welralio.Properties.Settings.Default.Save();
                        pnInstalacao.Visible = false;
                        txt_CgcCic.Text = lblCNPJAutorizar.Text.Trim();
                        // Validation runs directly so the users of the newly unlocked CNPJ are
                        // loaded without the user leaving the box.
                        txt_CgcCic_Validating(new object(), new CancelEventArgs());
                        string ip_geral = "";
                        string ip_local = "";
                        try
                        {
                            ip_geral = this.getIP();
                        }
                        catch { }
                        try
                        {
                            String host = Dns.GetHostName();
                            IPAddress[] ip = Dns.GetHostAddresses(host);
                            for (int i = 0; i < ip.Count(); i++)
                            {
                                ip_local = ip_local.Length == 0 ? " ip[" + i.ToString() + "]:" + ip[i].ToString() : ip_local.ToString() + " ip[" + i.ToString() + "]:" + ip[i].ToString();
                            }
                        }
                        catch { }
                        string emailPara = "";
                        // The client's contact address, if there is one, is joined to a fixed
                        // address with ';', which makes EnviarEmail split the string into separate
                        // recipients.
                        if (!string.IsNullOrEmpty(dt_verifica_empresa.Rows[0]["email"].ToString()))
                            emailPara = dt_verifica_empresa.Rows[0]["email"].ToString() + ";";
                        emailPara += "instalacao@vendor.example";
                        this.EnviarEmail(emailPara, "Instalação PROSOLNET " + dt_verifica_empresa.Rows[0]["nome"].ToString(), "Prezados,<br><br>" +
                            "    Verificamos que o sistema WelnozoNet da empresa Welnozo Informática foi instalado em:<br><br>" +
                            "<b>Empresa: </b>" + lblCNPJAutorizar.Text.Trim() + "<br>" +
                            "<b>Computador: </b> " + Environment.MachineName.ToString() + "<br>" +
                            "<b>Data da Instalação: </b>" + System.DateTime.Now.ToString("dd/MM/yyyy") + " às " + System.DateTime.Now.ToString("HH:mm:ss") + ".<br>" +
                            "<b>IP Externo: </b>" + ip_geral + "<br>" +
                            "<b>IPs internos: </b>" + ip_local + "<br><br>" +
                            "<b>Este e-mail é apenas uma confirmação de instalação, caso não tenha conhecimento, entrar em contato com a Welnozo urgente.</b>");                        
                    }
                    else
                    {
                        throw new Exception("Senha inválida! Tente novamente!");
                    }
                }
            }
            catch(Exception err)
            {
                MessageBox.Show(err.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Sends an HTML message from a fixed account. A ';' in the recipient string adds each
        /// non-empty piece as a recipient; otherwise the single address is lowercased. On any
        /// failure it shows the error and returns false.
        /// </summary>
        private bool EnviarEmail(string emailPara, string assunto, string strMensagem)
        {
            try
            {
                String login = "maladireta@vendor.example".ToLower();
                
                MailAddress from = new MailAddress(login.ToLower());
                MailMessage email = new MailMessage();
                
                if (emailPara.Contains(";"))
                {
                    email.From = from;
                    string[] emailsPara = emailPara.Split(';');

                    foreach (string emailP in emailsPara)
                    {
                        if (!string.IsNullOrEmpty(emailP))
                        {
                            email.To.Add(emailP);
                        }
                    }
                }
                else
                {
                    MailAddress to = new MailAddress(emailPara.ToLower());
                    email = new MailMessage(from, to);
                }
                email.Subject = assunto;
                email.IsBodyHtml = true;

                email.Body = strMensagem.Trim();
                // Server, SSL and port come from app settings, each with a default. SSL stays on
                // unless the setting is exactly "false", and a port that is not a number throws
                // into the catch.
                SmtpClient smtp = new SmtpClient(ConfigurationManager.AppSettings["smtp_servidor"] ?? "smtp.gmail.com");
                smtp.EnableSsl = ConfigurationManager.AppSettings["smtp_ssl"] != "false";
                smtp.Port = int.Parse(ConfigurationManager.AppSettings["smtp_porta"] ?? "587");
                smtp.Credentials = new NetworkCredential(login, "<SMTP_PASSWORD>");

                smtp.Send(email);

                return true;
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        public string getIP()
        {
            WebClient client = new WebClient();
            // Returns the response body of a fixed address as the external IP. Exceptions reach
            // the caller, which ignores them and leaves the value empty.
            return client.DownloadString("http://icanhazip.com/");
        }
                      
    }
}
