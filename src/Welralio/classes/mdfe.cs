/*
 * Builds, signs, validates and sends MDF-e cargo manifests to the SEFAZ web services, then records
 * each outcome in the nota_calculos table and in the mdfe folders under the application base
 * directory. CriaXML reads its data from the static Md_01_00.md_01_00 form, writes and signs the
 * manifest, and checks it against local XSD schemas. EnviaMDFeSefaz sends that file through
 * EnvioSincrono and acessa_sefaz, and ProtocolaXML joins an authorized manifest with its protocol.
 * Methods pass request paths, replies and errors through shared instance fields, so they must run
 * in the order the public methods call them.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using CrystalDecisions.CrystalReports.Engine;
using Npgsql;
using padrao;
using MessagingToolkit.QRCode.Codec;
using nota;

namespace Welralio.classes
{
    /// <summary>
    /// Works through one manifest at a time. Almost every value comes from the open form instance
    /// Md_01_00.md_01_00 and its DataTables, so the class only works while that form is loaded.
    /// Results go to files, database updates, message boxes, and form fields such as ErroEnvio.
    /// </summary>
    public class mdfe
    {
        #region declarações

        /// <summary>
        /// Both paths end in a slash, so a file name can be appended directly; the vPasta fields
        /// below point to the same folders without the trailing slash.
        /// </summary>
        public string caminho_xml_mdf_enviar = AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe/envio/";
        public string caminho_xml_mdf_enviados = AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe/enviados/";
        /// <summary>
        /// Set by assinar_xml from the signed document; stays empty when signing fails.
        /// </summary>
        public string digest_value = "";
        /// <summary>
        /// The 44-digit access key of the manifest being built or sent. CriaXML sets it,
        /// EnviaMDFeSefaz reloads it from the form, and EnvioSincrono uses it to find
        /// envio/&lt;key&gt;.xml.
        /// </summary>
        public string chave_acesso = "";
        /// <summary>
        /// Text for a barcode font, made from the access key by monta_codigo_barras; MontaDanfe
        /// passes it to the report as the chave_acesso_barra parameter.
        /// </summary>
        public string codigo_barras = "";
        /// <summary>
        /// Full path of the XML written by the last CriaXML call. assinar_xml signs this file, and
        /// CriaXML validates it and returns it.
        /// </summary>
        public string path_arq = "";
        /// <summary>
        /// Company id read once from the user settings; every nota_calculos update and the
        /// numbering query filter on it.
        /// </summary>
        public int Empresa = Welralio.Properties.Settings.Default.SettingEmpresa;
        /// <summary>
        /// Number of the manifest in progress. Schema errors are tagged with it, and the retorno
        /// file names and the nota_calculos WHERE clauses use it; EnviaMDFeSefaz fills it from the
        /// form when it is still 0.
        /// </summary>
        public int mdfe_gerando = 0;
        /// <summary>
        /// Holds the protMDFe fragment built by ProtocolaXML, which MontaXLM_enviados_protocolo
        /// parses and appends inside mdfeProc; EnviaMDFeSefaz resets it to null before each send.
        /// </summary>
        public string estrutura_retorno = "";

        /// <summary>
        /// Emission type (first digit of the form's emission type combo once ColocaConfigClassMDFe
        /// runs); acessa_sefaz checks it for value 3 before most calls.
        /// </summary>
        int TpEmis = 1;

        comandos_sql ConsultaSQL = new comandos_sql();

        /// <summary>
        /// Schema validation errors for the current XML. It starts as a copy of the form's
        /// dtErrosXML so it has the columns that reader_ValidationEventHandler fills, and CriaXML
        /// merges it back into the form when done.
        /// </summary>
        DataTable dtErros = new DataTable();

        /// <summary>
        /// DATATABLES
        /// </summary>

        public DataTable dtCabeca = new DataTable();
        /// <summary>
        /// Report sources filled by MontaDanfe; CriarCamposCabecaNota recreates their columns
        /// before each report, so their schema is rebuilt every time.
        /// </summary>
        public DataTable dtLogo = new DataTable();
        public DataTable dtDocumentos = new DataTable();

        /// <summary>
        /// VARIAVEIS GERAIS
        /// </summary>

        string nome_arquivo_criado = "";
        /// <summary>
        /// Path of the request file about to be sent. acessa_sefaz reads it when the type is "N",
        /// GravarXmlRetorno names the reply after it, and the error helpers move it to the erros
        /// folder.
        /// </summary>
        string vXmlNfeDadosMsg = "";

        /// <summary>
        /// Path of the last reply file written by GravarXmlRetorno; VerStatusServico, cancelar_mdfe
        /// and encerrar_mdfe read the reply from here.
        /// </summary>
        private string vArqXMLRetorno = "";
        /// <summary>
        /// Raw reply XML of the last web service call; acessa_sefaz clears it before each call, and
        /// EnviaMDFeSefaz parses it directly.
        /// </summary>
        private string vStrXmlRetorno = "";
        /// <summary>
        /// Path of the signed event request; acessa_sefaz reads it when the type is not "N", and
        /// the event callers delete it after handling the reply.
        /// </summary>
        private string arquivoXML_saida = "";
        string xml_evento = "";
        /// <summary>
        /// Set to null at the start of each acessa_sefaz call and to the exception message when the
        /// call fails, so callers test it for an empty value to detect transport errors. evento and
        /// EnviaMDFeSefaz also store their own messages here.
        /// </summary>
        string ErroRetorno = "";

        /// <summary>
        /// Folder layout: envio holds requests, enviados the sent and protocolled XML by month,
        /// retorno raw replies, erros failed requests and error text, lotes batch files, and
        /// encerrados closed manifests.
        /// </summary>
        public string vPastaXMLEnvio = AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe/envio";
        public string vPastaXMLEnviados = AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe/enviados";
        public string vPastaXMLRetorno = AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe/retorno";
        public string vPastaXMLErro = AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe/erros";
        public string vPastaXMLLotes = AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe/lotes";
        string vPastaXMLEncerrados = AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe/encerrados";

        /// <summary>
        /// Base directory with its trailing separator; the error and lot paths add "mdfe/..." to it
        /// directly.
        /// </summary>
        private string path_ = AppDomain.CurrentDomain.BaseDirectory.ToString();

        /// <summary>
        /// Layout version written into request roots and SOAP headers; the event and several
        /// request bodies write "3.00" as a literal instead.
        /// </summary>
        private string cVersaoDados_eventos = "3.00";
        private string cVersaoDados = "3.00";
        /// <summary>
        /// Environment code sent in tpAmb: 1 selects the production endpoints and 2 the
        /// homologation ones. The default is 2, and most entry points reset it from the rbHomo
        /// radio button.
        /// </summary>
        private int vAmbiente = 2;
        /// <summary>
        /// Numeric state code used for the SOAP header cUF and the event cOrgao; 0 when the state
        /// string is not recognised by RetornaCodigoEstado.
        /// </summary>
        private int vUF = 0;
        /// <summary>
        /// Full mdfeProc XML built by MontaXLM_enviados_protocolo; EnviaMDFeSefaz and
        /// ConsultaProtocolo store it in nota_calculos.descricao after doubling single quotes.
        /// </summary>
        string xml_protocolado = "";
        bool sucesso_cancelamento_eventos = false;
        nota_eletronica nf_e = new nota_eletronica();

        /// <summary>
        /// Synchronous reception client; EnvioSincrono replaces this instance with a new one before
        /// each send.
        /// </summary>
        nota.wsRecSincrona.MDFeRecepcaoSinc wsRecSincrona = new nota.wsRecSincrona.MDFeRecepcaoSinc();

        /// <summary>
        /// Each service is a client plus a header object; the client is created and bound to a
        /// fresh header right before its call, so these fields stay null until the matching method
        /// runs.
        /// </summary>
        private nota.wsMDFeStatus.mdfeCabecMsg wsStatusMDFeCabeca;
        private nota.wsMDFeStatus.MDFeStatusServico wsStatusMDFe;

        private nota.wsMDFeConsulta.mdfeCabecMsg wsConsultaCabeca;
        private nota.wsMDFeConsulta.MDFeConsulta wsConsulta;

        private nota.wsMDFeRecepcao.mdfeCabecMsg wsRecepcaoCabeca;
        private nota.wsMDFeRecepcao.MDFeRecepcao wsRecepcao;

        private nota.wsMDFeRetRecepcao.mdfeCabecMsg wsRetRecepcaoCabeca;
        private nota.wsMDFeRetRecepcao.MDFeRetRecepcao wsRetRecepcao;

        private nota.wsMDFeRecEvento.mdfeCabecMsg wsRecRecepcaoCabeca;
        private nota.wsMDFeRecEvento.MDFeRecepcaoEvento wsRecRecepcao;

        private nota.wsMDFeRecEvento.mdfeCabecMsg wsRecEventoCabeca;
        private nota.wsMDFeRecEvento.MDFeRecepcaoEvento wsRecEvento;

        /// <summary>
        /// Client certificate for the SOAP calls and signing; pega_certificado can return null when
        /// no matching certificate is installed.
        /// </summary>
        public X509Certificate2 oCertificado { get; set; }

        #endregion

        #region retornos

        /// <summary>
        /// Result code of the last ValidarXML call: 0 after validation ran, 2 when the XML file is
        /// missing, 3 when the schema file is missing.
        /// </summary>
        public int Retorno { get; private set; }

        public string RetornoString { get; private set; }


        /// <summary>
        /// Copies the form's error table first so validation rows have the right columns, then
        /// loads the certificate and converts the given state abbreviation into vUF.
        /// </summary>
        public mdfe(string vEstado)
        {

            dtErros = Md_01_00.md_01_00.dtErrosXML.Copy();

            oCertificado = this.pega_certificado();
            vUF = this.RetornaCodigoEstado(vEstado);
        }


        /// <summary>
        /// Same as the other constructor, but the state comes from the emitter state label on the
        /// form.
        /// </summary>
        public mdfe()
        {
            dtErros = Md_01_00.md_01_00.dtErrosXML.Copy();
            vUF = this.RetornaCodigoEstado(Md_01_00.md_01_00.lblUFEmitente.Text);

            oCertificado = this.pega_certificado();
        }

        #endregion

        #region função que cria o xml para enviar pra sefaz
        /// <summary>
        /// Writes the MDFe XML for the form's data, signs it and validates it. With gera_mdfe true
        /// it takes the next real number and writes to mdfe/envio; with false it uses 9999999 and
        /// writes to mdfe/envio/temp, so a preview can be checked without using a number. Returns
        /// the file path, or an empty string when writing fails; the error names the section being
        /// written through xml_tag.
        /// </summary>
        public string CriaXML(bool gera_mdfe)
        {
            string string_XML = "";
            int numero_mdfe = 9999999;

            StringWriter dados_xml_objeto = new StringWriter();
            FileStream arquivo;
            XmlTextWriter xml_objeto_local;

            string xml_tag = "";

            // Clears the previous run's errors so only this document's problems are merged into
            // the form at the end.
            dtErros.Rows.Clear();

            // The non-recursive delete only removes an empty temp folder; any exception skips both
            // calls, and the existence check further down recreates the folder when it is missing.
            try
            {
                System.IO.Directory.Delete(AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe/envio/temp");

                Md_01_00.md_01_00.VerificaCriaDiretorio(AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe/envio/temp/");
            }

            catch
            {

            }

            // A manifest already loaded on the form keeps its number, so a rebuild does not take a
            // new one.
            if (Md_01_00.md_01_00.mdfe_existente)
            {
                numero_mdfe = Md_01_00.md_01_00.numero_mdfe;

                mdfe_gerando = numero_mdfe;
            }

            else
            {
                if (gera_mdfe)
                {
                    DataTable Busca = new DataTable();

                    // The next number is the stored campo_valor plus one; for example a stored 41
                    // gives 42. This method only reads the value and writes the new number back to
                    // the form.
                    Busca = ConsultaSQL.RetornaDataSet("SELECT campo_valor FROM empresa_parametro WHERE item = 1 AND empresa_id = " + this.Empresa).Tables[0];

                    if (Busca.Rows.Count > 0)
                    {
                        numero_mdfe = (Convert.ToInt32(Busca.Rows[0]["campo_valor"]) + 1);

                        Md_01_00.md_01_00.numero_mdfe = numero_mdfe;
                    }
                    else
                        numero_mdfe = 1;

                }
                else
                {
                    // Preview builds use 9999999 so the key and schema checks have a valid
                    // nine-digit number without taking a real one.
                    numero_mdfe = 9999999;
                }

                mdfe_gerando = numero_mdfe;
            }

            // The eight-digit random code in the key is created once and kept on the form, so
            // rebuilding the same manifest keeps the same key parts.
            if (String.IsNullOrEmpty(Md_01_00.md_01_00.codigo_numerico.ToString()))
            {
                byte[] bytes = new byte[4];
                using (RandomNumberGenerator random = RandomNumberGenerator.Create())
                    random.GetBytes(bytes);

                // Four random bytes read as an unsigned integer, modulo 99999999, give 0 to
                // 99999998; PadLeft makes it eight digits, so 1234 becomes "00001234".
                Md_01_00.md_01_00.codigo_numerico = ((BitConverter.ToUInt32(bytes, 0) % 99999999).ToString()).PadLeft(8, '0');
            }


            // The key takes the first character of the emission type combo and the current date;
            // dhEmi is written later from another DateTime.Now reading.
            chave_acesso = gerar_chave_acesso(Md_01_00.md_01_00.drEmitente[0]["estado"].ToString(), Md_01_00.md_01_00.txtSerie.Text.Trim(), (int)mdfe_gerando, Md_01_00.md_01_00.cbTipoEmissao.Text.Substring(0, 1), System.DateTime.Now);

            Md_01_00.md_01_00.txtChaveMDFE.Text = chave_acesso;
            Md_01_00.md_01_00.chave_mdfe = chave_acesso;

            codigo_barras = monta_codigo_barras(chave_acesso);

            // The file is named after the key, so envio/<key>.xml is where EnvioSincrono expects
            // to find it when it moves the file to enviados.
            if (gera_mdfe)
                this.path_arq = caminho_xml_mdf_enviar + chave_acesso + ".xml";
            else
                this.path_arq = Path.Combine(caminho_xml_mdf_enviar, "temp", chave_acesso + ".xml");

            // Removes an older file with the same key first; FileMode.Create below would also
            // truncate it, and any delete failure is ignored.
            try
            {
                if (System.IO.File.Exists(this.path_arq))
                {
                    System.IO.File.Delete(this.path_arq);
                }
            }
            catch { }


            if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe/envio/temp"))
                System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe/envio/temp");

            Md_01_00.md_01_00.wbXML.Navigate("");

            // The writer owns this stream; the finally block closes both, even when the XML was
            // already closed after signing.
            arquivo = new FileStream(this.path_arq, FileMode.Create);

            xml_objeto_local = new XmlTextWriter(arquivo, Encoding.UTF8);

            try
            {
                xml_objeto_local.WriteStartDocument();
                // The default namespace is written as a plain xmlns attribute, so child elements
                // are in that namespace without prefixes, as the XSD validation below expects.
                xml_objeto_local.WriteStartElement("MDFe");
                xml_objeto_local.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/mdfe");

                xml_objeto_local.WriteStartElement("infMDFe"); // F02
                // The Id attribute is "MDFe" followed by the 44-digit key, the reference that the
                // signature over infMDFe points to.
                xml_objeto_local.WriteAttributeString("Id", "MDFe" + chave_acesso);
                xml_objeto_local.WriteAttributeString("versao", cVersaoDados);

                xml_tag = "ide";
                xml_objeto_local.WriteStartElement("ide");
                // cUF is taken from the first two digits of the emitter's municipality code rather
                // than from vUF.
                xml_objeto_local.WriteElementString("cUF", Md_01_00.md_01_00.drEmitente[0]["codigo_municipio"].ToString().Substring(0, 2));

                // tpAmb follows the homologation radio button: "2" when checked, otherwise "1".
                xml_objeto_local.WriteElementString("tpAmb", Md_01_00.md_01_00.rbHomo.Checked == true ? "2" : "1");
                xml_objeto_local.WriteElementString("tpEmit", Md_01_00.md_01_00.cbTipoEmitente.Text.Substring(0, 1));

                // Combo texts start with their code, so Substring(0, 1) takes it; a transporter
                // type starting with "0" means the tpTransp element is left out.
                if (Md_01_00.md_01_00.cbTipoTransportador.Text.Substring(0, 1) != "0")
                    xml_objeto_local.WriteElementString("tpTransp", Md_01_00.md_01_00.cbTipoTransportador.Text.Substring(0, 1));

                xml_objeto_local.WriteElementString("mod", "58");

                xml_objeto_local.WriteElementString("serie", Md_01_00.md_01_00.txtSerie.Text);
                // nMDF is written without padding, while the key uses the same number padded to
                // nine digits.
                xml_objeto_local.WriteElementString("nMDF", numero_mdfe.ToString());


                xml_objeto_local.WriteElementString("cMDF", Md_01_00.md_01_00.codigo_numerico.ToString());
                // cDV repeats the key's last character, the check digit computed by
                // gerar_chave_acesso.
                xml_objeto_local.WriteElementString("cDV", chave_acesso.Substring(43, 1));
                // The modal code is the combo index plus one, so the first entry gives "1"; the
                // infModal section below chooses by modal_id instead.
                xml_objeto_local.WriteElementString("modal", (Md_01_00.md_01_00.cbModal.SelectedIndex + 1).ToString());
                // "zzz" adds the local UTC offset, such as -03:00, and the T is copied as a
                // literal.
                xml_objeto_local.WriteElementString("dhEmi", System.DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz"));
                xml_objeto_local.WriteElementString("tpEmis", Md_01_00.md_01_00.cbTipoEmissao.Text.Substring(0, 1));
                xml_objeto_local.WriteElementString("procEmi", "0");
                // The process version is a fixed prefix plus the version label with "Versão: " and
                // the dots removed; "Versão: 1.2.3" gives the prefix followed by "123". If that is
                // longer than 20 characters, only the short fixed name is written.
                xml_objeto_local.WriteElementString("verProc", ("WelnozoNet" + Ge_00_00.welralio.btn_versao.Text.Replace("Versão: ", "").Replace(".", "")).Length > 20 ? "Welnozo" : ("WelnozoNet" + Ge_00_00.welralio.btn_versao.Text.Replace("Versão: ", "").Replace(".", "")));
                xml_objeto_local.WriteElementString("UFIni", Md_01_00.md_01_00.dtLocCarr.Rows[0]["UF"].ToString());
                xml_objeto_local.WriteElementString("UFFim", Md_01_00.md_01_00.dtLocDesc.Rows[0]["UF"].ToString());

                xml_tag = "infMunCarrega";

                // UFIni and UFFim read row 0 of the loading and unloading tables, so both tables
                // need at least one row or the indexing throws and the error is tagged "ide".
                for (int i = 0; i < Md_01_00.md_01_00.dtLocCarr.Rows.Count; i++)
                {
                    xml_objeto_local.WriteStartElement("infMunCarrega");
                    xml_objeto_local.WriteElementString("cMunCarrega", Md_01_00.md_01_00.dtLocCarr.Rows[i]["codigo_municipio"].ToString());
                    xml_objeto_local.WriteElementString("xMunCarrega", Md_01_00.md_01_00.dtLocCarr.Rows[i]["cidade"].ToString().Trim());
                    xml_objeto_local.WriteEndElement();
                }

                xml_tag = "infPercurso";
                for (int i = 0; i < Md_01_00.md_01_00.dtUFPercurso.Rows.Count; i++)
                {
                    xml_objeto_local.WriteStartElement("infPercurso");
                    xml_objeto_local.WriteElementString("UFPer", Md_01_00.md_01_00.dtUFPercurso.Rows[i]["uf"].ToString());
                    xml_objeto_local.WriteEndElement();
                }

                // dtIniViagem is the start-of-trip date picker, not a DataTable.
                xml_objeto_local.WriteElementString("dhIniViagem", Md_01_00.md_01_00.dtIniViagem.Value.ToString("yyyy-MM-ddTHH:mm:sszzz"));

                xml_objeto_local.WriteEndElement();

                xml_objeto_local.WriteStartElement("emit");

                xml_tag = "emit";

                // A 14-character document setting is written as CNPJ; anything else is padded to
                // 11 digits and written as CPF.
                if (Welralio.Properties.Settings.Default.SettingCnpj.Length == 14)
                    xml_objeto_local.WriteElementString("CNPJ", Welralio.Properties.Settings.Default.SettingCnpj.PadLeft(14, '0').Trim());
                else
                    xml_objeto_local.WriteElementString("CPF", Welralio.Properties.Settings.Default.SettingCnpj.PadLeft(11, '0').Trim());

                // An empty state registration becomes the literal ISENTO; otherwise only the
                // digits are kept.
                xml_objeto_local.WriteElementString("IE", String.IsNullOrEmpty(Md_01_00.md_01_00.drEmitente[0]["inscricao_estadual"].ToString().Trim()) == true ? "ISENTO" : utilitarios.RetornaNumeros(Md_01_00.md_01_00.drEmitente[0]["inscricao_estadual"].ToString()).Trim());
                // Names over 59 characters are cut to 59 before accents and special characters are
                // removed; shorter names are trimmed instead.
                xml_objeto_local.WriteElementString("xNome", Md_01_00.md_01_00.drEmitente[0]["nome"].ToString().Length > 59 ? utilitarios.RemoverCaracteresEspeciais(utilitarios.RemoverAcentos(Md_01_00.md_01_00.drEmitente[0]["nome"].ToString().Substring(0, 59))) : utilitarios.RemoverCaracteresEspeciais(utilitarios.RemoverAcentos(Md_01_00.md_01_00.drEmitente[0]["nome"].ToString().Trim())));
                if (!String.IsNullOrEmpty(Md_01_00.md_01_00.drEmitente[0]["fantasia"].ToString().Trim()))
                    xml_objeto_local.WriteElementString("xFant", Md_01_00.md_01_00.drEmitente[0]["fantasia"].ToString().Trim().Length > 59 ? utilitarios.RemoverCaracteresEspeciais(utilitarios.RemoverAcentos(Md_01_00.md_01_00.drEmitente[0]["fantasia"].ToString().Substring(0, 59))) : utilitarios.RemoverCaracteresEspeciais(utilitarios.RemoverAcentos(Md_01_00.md_01_00.drEmitente[0]["fantasia"].ToString().Trim())));

                xml_objeto_local.WriteStartElement("enderEmit");

                // Addresses longer than 60 characters are cut to 59; an address of exactly 60
                // characters is written whole.
                if (Md_01_00.md_01_00.drEmitente[0]["endereco"].ToString().Trim().Length > 60)
                    xml_objeto_local.WriteElementString("xLgr", utilitarios.RemoverCaracteresEspeciais(utilitarios.RemoverAcentos(Md_01_00.md_01_00.drEmitente[0]["endereco"].ToString().Substring(0, 59))).Trim());
                else
                    xml_objeto_local.WriteElementString("xLgr", utilitarios.RemoverCaracteresEspeciais(utilitarios.RemoverAcentos(Md_01_00.md_01_00.drEmitente[0]["endereco"].ToString())).Trim());

                xml_objeto_local.WriteElementString("nro", utilitarios.RemoverCaracteresEspeciais(utilitarios.RemoverAcentos(Md_01_00.md_01_00.drEmitente[0]["numero_imovel"].ToString())).Trim());
                // The complement is written only when it has text, and only accents are removed
                // from it, not special characters.
                if (Md_01_00.md_01_00.drEmitente[0]["complemento"].ToString().Trim() != string.Empty)
                    xml_objeto_local.WriteElementString("xCpl", utilitarios.RemoverAcentos(Md_01_00.md_01_00.drEmitente[0]["complemento"].ToString().Trim()));
                xml_objeto_local.WriteElementString("xBairro", utilitarios.RemoverCaracteresEspeciais(utilitarios.RemoverAcentos(Md_01_00.md_01_00.drEmitente[0]["bairro"].ToString())).Trim());
                xml_objeto_local.WriteElementString("cMun", Md_01_00.md_01_00.drEmitente[0]["codigo_municipio"].ToString().Trim());
                xml_objeto_local.WriteElementString("xMun", utilitarios.RemoverAcentos(Md_01_00.md_01_00.drEmitente[0]["cidade"].ToString()).Trim());
                xml_objeto_local.WriteElementString("CEP", Md_01_00.md_01_00.drEmitente[0]["cep"].ToString().Trim());
                xml_objeto_local.WriteElementString("UF", Md_01_00.md_01_00.drEmitente[0]["estado"].ToString().Trim());

                // Splitting on every non-digit and joining the pieces keeps only digits, so "(12)
                // 3456-7890" becomes "1234567890". Six digits or fewer leave out the fone element,
                // and more than 14 are cut to 14.
                string fone_ = string.Join(null, System.Text.RegularExpressions.Regex.Split(Md_01_00.md_01_00.drEmitente[0]["fone"].ToString().Trim(), "[^\\d]"));

                if (!string.IsNullOrEmpty(fone_))
                {
                    if (fone_.Length > 14)
                        xml_objeto_local.WriteElementString("fone", fone_.Substring(0, 14));
                    else if (fone_.Length > 6)
                        xml_objeto_local.WriteElementString("fone", fone_.ToString());
                }

                xml_objeto_local.WriteEndElement();

                xml_objeto_local.WriteEndElement();

                // infModal holds one of four modal blocks chosen by the form's modal_id; any other
                // value leaves it empty.
                xml_objeto_local.WriteStartElement("infModal");
                xml_objeto_local.WriteAttributeString("versaoModal", "3.00");

                // Road modal: optional infANTT, the tractor vehicle with owner and drivers, then
                // the trailers.
                if (Md_01_00.md_01_00.modal_id == 1) // Rodoviário
                {
                    xml_tag = "rodo";

                    xml_objeto_local.WriteStartElement("rodo");

                    // infANTT is opened only when an RNTRC or at least one CIOT row exists; the
                    // toll, contracting party and payment blocks are nested inside it, so they are
                    // left out whenever both are missing.
                    if(!String.IsNullOrEmpty(Md_01_00.md_01_00.txtRNTCRodo.Text.Trim()) || Md_01_00.md_01_00.dtCiot.Rows.Count > 0)
                    {
                        xml_objeto_local.WriteStartElement("infANTT");

                        if (!String.IsNullOrEmpty(Md_01_00.md_01_00.txtRNTCRodo.Text.Trim()))
                            xml_objeto_local.WriteElementString("RNTRC", Md_01_00.md_01_00.txtRNTCRodo.Text.Trim());

                        for (int x = 0; x < Md_01_00.md_01_00.dtCiot.Rows.Count; x++)
                        {
                            // Rows removed in the grid stay in the table as Deleted or Detached,
                            // and reading their columns would throw, so they are skipped here.
                            if (Md_01_00.md_01_00.dtCiot.Rows[x].RowState != DataRowState.Deleted && Md_01_00.md_01_00.dtCiot.Rows[x].RowState != DataRowState.Detached)
                            {
                                xml_objeto_local.WriteStartElement("infCIOT");
                                xml_objeto_local.WriteElementString("CIOT", Md_01_00.md_01_00.dtCiot.Rows[x]["ciot"].ToString());
                                if(Md_01_00.md_01_00.dtCiot.Rows[x]["CNPJ"].ToString().Length == 14)
                                    xml_objeto_local.WriteElementString("CNPJ", Md_01_00.md_01_00.dtCiot.Rows[x]["CNPJ"].ToString());
                                else
                                    xml_objeto_local.WriteElementString("CPF", Md_01_00.md_01_00.dtCiot.Rows[x]["CNPJ"].ToString());
                                xml_objeto_local.WriteEndElement();
                            }
                        }

                        // xml_tag is set to the section name just before each block so that an
                        // exception points the user to the part being written.
                        if (Md_01_00.md_01_00.dtPedagio.Rows.Count > 0)
                        {
                            xml_tag = "valePed";
                            xml_objeto_local.WriteStartElement("valePed");
                            xml_tag = "disp";
                            for (int x = 0; x < Md_01_00.md_01_00.dtPedagio.Rows.Count; x++)
                            {
                                xml_objeto_local.WriteStartElement("disp");
                                xml_objeto_local.WriteElementString("CNPJForn", Md_01_00.md_01_00.dtPedagio.Rows[x]["CNPJForn"].ToString().Trim());
                                if (Md_01_00.md_01_00.dtPedagio.Rows[x]["CNPJPg"].ToString().Trim().Length == 14)
                                    xml_objeto_local.WriteElementString("CNPJPg", Md_01_00.md_01_00.dtPedagio.Rows[x]["CNPJPg"].ToString().Trim());
                                else if (Md_01_00.md_01_00.dtPedagio.Rows[x]["CNPJPg"].ToString().Trim().Length == 11)
                                    xml_objeto_local.WriteElementString("CPFPg", Md_01_00.md_01_00.dtPedagio.Rows[x]["CNPJPg"].ToString().Trim());
                                xml_objeto_local.WriteElementString("nCompra", Md_01_00.md_01_00.dtPedagio.Rows[x]["nCompra"].ToString().Trim());
                                // "n2" uses the current culture. Under a culture that groups with
                                // "." and uses "," as the decimal mark, 1234.5 becomes "1.234,50";
                                // removing the dots and turning the comma into a point gives
                                // "1234.50" as the schema requires. The same pattern is used for
                                // every decimal below.
                                xml_objeto_local.WriteElementString("vValePed", Convert.ToDecimal(Md_01_00.md_01_00.dtPedagio.Rows[x]["vValePed"]).ToString("n2").Replace(".", "").Replace(",", "."));
                                xml_objeto_local.WriteEndElement();
                            }

                            xml_objeto_local.WriteEndElement();
                        }

                        // A 14-character document is written as CNPJ and anything else as CPF,
                        // without trimming.
                        if (Md_01_00.md_01_00.dtContratante.Rows.Count > 0)
                        {
                            for (int x = 0; x < Md_01_00.md_01_00.dtContratante.Rows.Count; x++)
                            {
                                xml_objeto_local.WriteStartElement("infContratante");
                                if (Md_01_00.md_01_00.dtContratante.Rows[x]["cnpj"].ToString().Trim().Length == 14)
                                {
                                    xml_objeto_local.WriteElementString("CNPJ", Md_01_00.md_01_00.dtContratante.Rows[x]["cnpj"].ToString());
                                }
                                else
                                {
                                    xml_objeto_local.WriteElementString("CPF", Md_01_00.md_01_00.dtContratante.Rows[x]["cnpj"].ToString());
                                }
                                xml_objeto_local.WriteEndElement();
                            }
                        }

                        // Each payment row pulls its components, installments and bank data from
                        // separate tables that share its id_reg; e.g. id_reg 3 selects the rows
                        // whose id_reg is 3.
                        if (Md_01_00.md_01_00.dtiInfPag.Rows.Count > 0)
                        {
                            xml_tag = "infPag";
                            for (int x = 0; x < Md_01_00.md_01_00.dtiInfPag.Rows.Count; x++)
                            {
                                xml_objeto_local.WriteStartElement("infPag");
                                xml_objeto_local.WriteElementString("xNome", Md_01_00.md_01_00.dtiInfPag.Rows[x]["nome"].ToString().Trim());
                                if (Md_01_00.md_01_00.dtiInfPag.Rows[x]["cnpj"].ToString().Trim().Length == 14)
                                {
                                    xml_objeto_local.WriteElementString("CNPJ", Md_01_00.md_01_00.dtiInfPag.Rows[x]["cnpj"].ToString().Trim());
                                }
                                else if (Md_01_00.md_01_00.dtiInfPag.Rows[x]["cnpj"].ToString().Trim().Length == 11)
                                {
                                    xml_objeto_local.WriteElementString("CPF", Md_01_00.md_01_00.dtiInfPag.Rows[x]["cnpj"].ToString().Trim());
                                }
                                else
                                {
                                    xml_objeto_local.WriteElementString("idEstrangeiro", Md_01_00.md_01_00.dtiInfPag.Rows[x]["cnpj"].ToString().Trim());
                                }

                                // The filter is built by concatenation, so id_reg must be numeric;
                                // a text value would need quotes in the Select expression.
                                DataRow[] Rows = Md_01_00.md_01_00.dtComp.Select("id_reg = " + Md_01_00.md_01_00.dtiInfPag.Rows[x]["id_reg"] );
                                foreach (DataRow dr in Rows)
                                {
                                    xml_objeto_local.WriteStartElement("Comp");
                                    xml_objeto_local.WriteElementString("tpComp", dr["tpComp"].ToString().Trim().Substring(0,2));
                                    xml_objeto_local.WriteElementString("vComp", Convert.ToDouble(dr["vComp"]).ToString("n2").Replace(".", "").Replace(",", "."));
                                    xml_objeto_local.WriteElementString("xComp", dr["xComp"].ToString().Trim());
                                    xml_objeto_local.WriteEndElement();
                                }

                                xml_objeto_local.WriteElementString("vContrato", Convert.ToDouble(Md_01_00.md_01_00.dtiInfPag.Rows[x]["vContrato"]).ToString("n2").Replace(".", "").Replace(",", "."));
                                xml_objeto_local.WriteElementString("indPag", Md_01_00.md_01_00.dtiInfPag.Rows[x]["indPag"].ToString().Trim().Substring(0, 1));


                                DataRow[] Rows2 = Md_01_00.md_01_00.dtInfPrazo.Select("id_reg = " + Md_01_00.md_01_00.dtiInfPag.Rows[x]["id_reg"]);
                                foreach (DataRow dr in Rows2)
                                {
                                    xml_objeto_local.WriteStartElement("infPrazo");
                                    // Installment numbers are padded to three digits, so 1 becomes
                                    // "001".
                                    xml_objeto_local.WriteElementString("nParcela", dr["nParcela"].ToString().PadLeft(3, '0'));
                                    xml_objeto_local.WriteElementString("dVenc", Convert.ToDateTime(dr["dVenc"].ToString().Trim()).ToString("yyyy-MM-dd"));
                                    xml_objeto_local.WriteElementString("vParcela", Convert.ToDouble(dr["vParcela"]).ToString("n2").Replace(".", "").Replace(",", "."));
                                    xml_objeto_local.WriteEndElement();
                                }


                                DataRow[] Rows3 = Md_01_00.md_01_00.dtInfBanc.Select("id_reg = " + Md_01_00.md_01_00.dtiInfPag.Rows[x]["id_reg"]);
                                foreach (DataRow dr in Rows3)
                                {
                                    xml_objeto_local.WriteStartElement("infBanc");
                                    if (!string.IsNullOrEmpty(dr["codBanco"].ToString().Trim()))
                                    {
                                        xml_objeto_local.WriteElementString("codBanco", dr["codBanco"].ToString().Trim());
                                    }
                                    if (!string.IsNullOrEmpty(dr["codAgencia"].ToString().Trim()))
                                    {
                                        xml_objeto_local.WriteElementString("codAgencia", dr["codAgencia"].ToString().Trim());
                                    }
                                    if (!string.IsNullOrEmpty(dr["CNPJIPEF"].ToString().Trim()))
                                    {
                                        xml_objeto_local.WriteElementString("CNPJIPEF", dr["CNPJIPEF"].ToString());
                                    }
                                    xml_objeto_local.WriteEndElement();
                                }

                                xml_objeto_local.WriteEndElement();
                            }
                        }

                        xml_objeto_local.WriteEndElement();
                    }

                    // The tractor vehicle is always written for the road modal, even when the
                    // form's plate fields are empty.
                    xml_tag = "veicTracao";
                    xml_objeto_local.WriteStartElement("veicTracao");
                    if (!String.IsNullOrEmpty(Md_01_00.md_01_00.txtCodIntRodo.Text.Trim()))
                        xml_objeto_local.WriteElementString("cInt", Md_01_00.md_01_00.txtCodIntRodo.Text.Trim());
                    xml_objeto_local.WriteElementString("placa", Md_01_00.md_01_00.txtPlacaRodo.Text.Trim());
                    xml_objeto_local.WriteElementString("tara", Md_01_00.md_01_00.txtTaraRodo.Text.Trim());
                    if(Convert.ToDouble(Md_01_00.md_01_00.txtCapRodo.Text.Trim()) > 0)
                        xml_objeto_local.WriteElementString("capKG", Md_01_00.md_01_00.txtCapRodo.Text.Trim());
                    if(Convert.ToDouble(Md_01_00.md_01_00.txtCapm3Rodo.Text.Trim()) > 0)
                        xml_objeto_local.WriteElementString("capM3", Md_01_00.md_01_00.txtCapm3Rodo.Text.Trim());

                    // The prop block is written when the "own vehicle" checkbox is unchecked; with
                    // no owner row loaded it is left as an empty element.
                    if(!Md_01_00.md_01_00.ckProp.Checked)
                    {
                        xml_tag = "veicTracao - prop";
                        xml_objeto_local.WriteStartElement("prop");

                        // Owner document length chooses CNPJ for 14 characters and CPF otherwise;
                        // the owner RNTRC comes from a text box, not from the owner row.
                        if(Md_01_00.md_01_00.drProprietarioVeicPrincipal != null)
                        {
                            if (Md_01_00.md_01_00.drProprietarioVeicPrincipal["cgc_cic"].ToString().Length == 14)
                                xml_objeto_local.WriteElementString("CNPJ", Md_01_00.md_01_00.drProprietarioVeicPrincipal["cgc_cic"].ToString());
                            else
                                xml_objeto_local.WriteElementString("CPF", Md_01_00.md_01_00.drProprietarioVeicPrincipal["cgc_cic"].ToString());

                            xml_objeto_local.WriteElementString("RNTRC", Md_01_00.md_01_00.txtRNTCOutroProp.Text.Trim());
                            xml_objeto_local.WriteElementString("xNome", utilitarios.RemoverCaracteresEspeciais(utilitarios.RemoverAcentos(Md_01_00.md_01_00.drProprietarioVeicPrincipal["nome"].ToString())));
                            xml_objeto_local.WriteElementString("IE", Md_01_00.md_01_00.drProprietarioVeicPrincipal["inscricao_estadual"].ToString());
                            xml_objeto_local.WriteElementString("UF", Md_01_00.md_01_00.drProprietarioVeicPrincipal["estado"].ToString());
                            xml_objeto_local.WriteElementString("tpProp", Md_01_00.md_01_00.cbTpPropVeicPrinc.Text.Substring(0,1));
                        }

                        xml_objeto_local.WriteEndElement();
                    }

                    xml_tag = "condutor";
                    for(int i = 0; i < Md_01_00.md_01_00.dtCondutor.Rows.Count; i++)
                    {
                        xml_objeto_local.WriteStartElement("condutor");
                        xml_objeto_local.WriteElementString("xNome", utilitarios.RemoverCaracteresEspeciais(utilitarios.RemoverAcentos(Md_01_00.md_01_00.dtCondutor.Rows[i]["xNome"].ToString())));
                        xml_objeto_local.WriteElementString("CPF", Md_01_00.md_01_00.dtCondutor.Rows[i]["CPF"].ToString());
                        xml_objeto_local.WriteEndElement();
                    }

                    // Tyre, body and vehicle state codes are the first two characters of each
                    // combo's text.
                    xml_objeto_local.WriteElementString("tpRod", Md_01_00.md_01_00.cbTipoRodado.Text.Substring(0, 2));
                    xml_objeto_local.WriteElementString("tpCar", Md_01_00.md_01_00.cbTipoCarroceria.Text.Substring(0, 2));
                    xml_objeto_local.WriteElementString("UF", Md_01_00.md_01_00.cbUFVeiculo.Text.Substring(0, 2));

                    xml_objeto_local.WriteEndElement();

                    xml_tag = "veicReboque";
                    for(int i = 0; i < Md_01_00.md_01_00.dtReboque.Rows.Count; i++)
                    {
                        xml_objeto_local.WriteStartElement("veicReboque");
                        if (!string.IsNullOrEmpty(Md_01_00.md_01_00.dtReboque.Rows[i]["cInt"].ToString()))
                            xml_objeto_local.WriteElementString("cInt", Md_01_00.md_01_00.dtReboque.Rows[i]["cInt"].ToString());
                        xml_objeto_local.WriteElementString("placa", Md_01_00.md_01_00.dtReboque.Rows[i]["placa"].ToString());
                        xml_objeto_local.WriteElementString("tara", Md_01_00.md_01_00.dtReboque.Rows[i]["tara"].ToString());
                        xml_objeto_local.WriteElementString("capKG", Md_01_00.md_01_00.dtReboque.Rows[i]["capKG"].ToString());
                        if(Convert.ToDouble(Md_01_00.md_01_00.dtReboque.Rows[i]["capM3"]) > 0)
                            xml_objeto_local.WriteElementString("capM3", Md_01_00.md_01_00.dtReboque.Rows[i]["capM3"].ToString());
                        xml_objeto_local.WriteElementString("tpCar", Md_01_00.md_01_00.dtReboque.Rows[i]["tpCar"].ToString().Substring(0, 2));
                        xml_objeto_local.WriteElementString("UF", Md_01_00.md_01_00.dtReboque.Rows[i]["UF"].ToString());

                        // The proprietario column is parsed from its text with Convert.ToBoolean,
                        // so only "True" or "False" in any case is accepted; false adds the owner
                        // block for that trailer.
                        if (!Convert.ToBoolean(Md_01_00.md_01_00.dtReboque.Rows[i]["proprietario"].ToString()))
                        {
                            xml_tag = "veicReboque - prop";
                            xml_objeto_local.WriteStartElement("prop");
                            if(Md_01_00.md_01_00.dtReboque.Rows[i]["cnpj"].ToString().Length == 14)
                                xml_objeto_local.WriteElementString("CNPJ", Md_01_00.md_01_00.dtReboque.Rows[i]["cnpj"].ToString());
                            else
                                xml_objeto_local.WriteElementString("CPF", Md_01_00.md_01_00.dtReboque.Rows[i]["cnpj"].ToString());
                            xml_objeto_local.WriteElementString("RNTRC", Md_01_00.md_01_00.dtReboque.Rows[i]["RNTRC"].ToString());
                            xml_objeto_local.WriteElementString("xNome", utilitarios.RemoverCaracteresEspeciais(utilitarios.RemoverAcentos(Md_01_00.md_01_00.dtReboque.Rows[i]["xNome"].ToString())));
                            xml_objeto_local.WriteElementString("IE", Md_01_00.md_01_00.dtReboque.Rows[i]["IE"].ToString());
                            xml_objeto_local.WriteElementString("UF", Md_01_00.md_01_00.dtReboque.Rows[i]["UF"].ToString());
                            if(!string.IsNullOrEmpty(Md_01_00.md_01_00.dtReboque.Rows[i]["tpProp"].ToString()))
                                xml_objeto_local.WriteElementString("tpProp", Md_01_00.md_01_00.dtReboque.Rows[i]["tpProp"].ToString().Substring(0,1));
            
                            xml_objeto_local.WriteEndElement();
                        }

                        xml_objeto_local.WriteEndElement();
                    }

                    xml_objeto_local.WriteEndElement();
                    
                }
                else if (Md_01_00.md_01_00.modal_id == 2) // Aéreo
                {
                    // Air, water and rail modals copy form fields directly; only trimming and date
                    // formatting are applied.
                    xml_tag = "aereo";
                    xml_objeto_local.WriteStartElement("aereo");
                    xml_objeto_local.WriteElementString("nac", Md_01_00.md_01_00.txtNacionalidade.Text.Trim());
                    xml_objeto_local.WriteElementString("matr", Md_01_00.md_01_00.txtMatricula.Text.Trim());
                    xml_objeto_local.WriteElementString("nVoo", Md_01_00.md_01_00.txtNroVoo.Text);
                    xml_objeto_local.WriteElementString("cAerEmb", Md_01_00.md_01_00.txtAerodromoEmb.Text.Trim());
                    xml_objeto_local.WriteElementString("cAerDes", Md_01_00.md_01_00.txtAerodromoDest.Text.Trim());
                    xml_objeto_local.WriteElementString("dVoo", Md_01_00.md_01_00.dtDataVoo.Value.Date.ToString("yyyy-MM-dd"));
                    xml_objeto_local.WriteEndElement();
                }
                else if (Md_01_00.md_01_00.modal_id == 3) // Aquaviário
                {
                    xml_tag = "aquav";
                    xml_objeto_local.WriteStartElement("aquav");
                    xml_objeto_local.WriteElementString("irin", Md_01_00.md_01_00.txtIrinNavio.Text.Trim());
                    xml_objeto_local.WriteElementString("tpEmb", Md_01_00.md_01_00.txtCodTipoEmb.Text.Trim());
                    xml_objeto_local.WriteElementString("cEmbar", Md_01_00.md_01_00.txtEmbarcacaoNavio.Text.Trim());
                    xml_objeto_local.WriteElementString("xEmbar", Md_01_00.md_01_00.txtNomeEmbarcacao.Text.Trim());
                    xml_objeto_local.WriteElementString("nViag", Md_01_00.md_01_00.txtViagemNavio.Text.Trim());
                    xml_objeto_local.WriteElementString("cPrtEmb", Md_01_00.md_01_00.txtCodPortoEmbarque.Text);
                    xml_objeto_local.WriteElementString("cPrtDest", Md_01_00.md_01_00.txtCodPortoDestino.Text);
                    xml_objeto_local.WriteEndElement();
                }
                else if (Md_01_00.md_01_00.modal_id == 4) // Ferroviário
                {
                    xml_tag = "ferrov";
                    xml_objeto_local.WriteStartElement("ferrov");

                    xml_tag = "trem";
                    xml_objeto_local.WriteStartElement("trem");
                    xml_objeto_local.WriteElementString("xPref", Md_01_00.md_01_00.txtPrefixoTrem.Text);
                    // Value.Date drops the time, so dhTrem always carries 00:00:00 with the local
                    // offset.
                    xml_objeto_local.WriteElementString("dhTrem", Md_01_00.md_01_00.dtDataLibTrem.Value.Date.ToString("yyyy-MM-ddTHH:mm:sszzz"));
                    xml_objeto_local.WriteElementString("xOri", Md_01_00.md_01_00.txtOrigemTrem.Text.Trim());
                    xml_objeto_local.WriteElementString("xDest", Md_01_00.md_01_00.txtDestinoTrem.Text.Trim());
                    xml_objeto_local.WriteElementString("qVag", Md_01_00.md_01_00.txtQtdVagoes.Text.Trim());
                    xml_objeto_local.WriteEndElement();

                    xml_tag = "vag";
                    for(int i = 0; i < Md_01_00.md_01_00.dtVagoes.Rows.Count; i++)
                    {
                        xml_objeto_local.WriteStartElement("vag");

                        // Wagon weights use three decimals with the same culture swap as above, so
                        // 12.5 becomes "12.500".
                        xml_objeto_local.WriteElementString("pesoBC", Convert.ToDecimal(Md_01_00.md_01_00.dtVagoes.Rows[i]["pesoBC"]).ToString("n3").Replace(".", "").Replace(",", "."));
                        xml_objeto_local.WriteElementString("pesoR", Convert.ToDecimal(Md_01_00.md_01_00.dtVagoes.Rows[i]["pesoR"]).ToString("n3").Replace(".", "").Replace(",", "."));

                        if (!String.IsNullOrEmpty(Md_01_00.md_01_00.dtVagoes.Rows[i]["tpVag"].ToString().Trim()))
                            xml_objeto_local.WriteElementString("tpVag", Md_01_00.md_01_00.dtVagoes.Rows[i]["tpVag"].ToString());
                        xml_objeto_local.WriteElementString("serie", Md_01_00.md_01_00.dtVagoes.Rows[i]["serie"].ToString());
                        xml_objeto_local.WriteElementString("nVag", Md_01_00.md_01_00.dtVagoes.Rows[i]["nVag"].ToString());
                        if (!String.IsNullOrEmpty(Md_01_00.md_01_00.dtVagoes.Rows[i]["nSeq"].ToString().Trim()))
                            xml_objeto_local.WriteElementString("nSeq", Md_01_00.md_01_00.dtVagoes.Rows[i]["nSeq"].ToString());
                        xml_objeto_local.WriteElementString("TU", Md_01_00.md_01_00.dtVagoes.Rows[i]["TU"].ToString());

                        xml_objeto_local.WriteEndElement();
                    }

                    xml_objeto_local.WriteEndElement();
                }

                xml_objeto_local.WriteEndElement();


                xml_tag = "infDoc";
                xml_objeto_local.WriteStartElement("infDoc");

                xml_tag = "infMunDescarga";
                // For each unloading city, the CT-e, NF-e and transported MDF-e documents are
                // matched by the text "city/UF". Single quotes are doubled for the Select filter,
                // so a city Olho D'Agua in PB is matched with 'Olho D''Agua/PB'.
                for (int i = 0; i < Md_01_00.md_01_00.dtLocDesc.Rows.Count; i++)
                {
                    xml_objeto_local.WriteStartElement("infMunDescarga");
                    xml_objeto_local.WriteElementString("cMunDescarga", Md_01_00.md_01_00.dtLocDesc.Rows[i]["codigo_municipio"].ToString());
                    xml_objeto_local.WriteElementString("xMunDescarga", utilitarios.RemoverAcentos(Md_01_00.md_01_00.dtLocDesc.Rows[i]["cidade"].ToString()));

                    // CT-e documents are listed only for the first emitter type, and NF-e
                    // documents only for the second and third.
                    if (Md_01_00.md_01_00.dtConhecimento.Rows.Count > 0 && Md_01_00.md_01_00.cbTipoEmitente.SelectedIndex == 0)
                    {
                        // A CT-e is marked as partial delivery when dtindPrestacaoParcial has rows
                        // for its number, and each of those rows adds one NF-e key.
                        DataRow[] Rows = Md_01_00.md_01_00.dtConhecimento.Select("cidade = '" + Md_01_00.md_01_00.dtLocDesc.Rows[i]["cidade"].ToString().Replace("'", "''") + "/" + Md_01_00.md_01_00.dtLocDesc.Rows[i]["uf"].ToString()+ "'");
                        for (int x = 0; x < Rows.Length; x++)
                        {
                            xml_objeto_local.WriteStartElement("infCTe");
                            xml_objeto_local.WriteElementString("chCTe", Rows[x]["chCTe"].ToString());
                            if (!string.IsNullOrEmpty(Rows[x]["SegCodBarra"].ToString().Trim()))
                                xml_objeto_local.WriteElementString("SegCodBarra", Rows[x]["SegCodBarra"].ToString().Trim());

                            DataRow[] Rows2 = Md_01_00.md_01_00.dtindPrestacaoParcial.Select("cte=" + Rows[x]["nCT"].ToString().Trim());

                            if (Rows2.Length > 0)
                            {
                                xml_objeto_local.WriteElementString("indPrestacaoParcial", "1");

                                for (int xx = 0; xx < Rows2.Length; xx++)
                                {
                                    xml_objeto_local.WriteStartElement("infNFePresParcial");
                                    xml_objeto_local.WriteElementString("chNFe", Rows2[xx]["chNFe"].ToString().Trim());
                                    xml_objeto_local.WriteEndElement();
                                }
                            }

                            xml_objeto_local.WriteEndElement();
                        }
                    }

                    if (Md_01_00.md_01_00.dtNF.Rows.Count > 0 && (Md_01_00.md_01_00.cbTipoEmitente.SelectedIndex == 1 || Md_01_00.md_01_00.cbTipoEmitente.SelectedIndex == 2))
                    {
                        string cidade = Md_01_00.md_01_00.dtLocDesc.Rows[i]["cidade"].ToString() + "/" + Md_01_00.md_01_00.dtLocDesc.Rows[i]["uf"].ToString();
                        DataRow[] Rows = Md_01_00.md_01_00.dtNF.Select("cidade = '" + Md_01_00.md_01_00.dtLocDesc.Rows[i]["cidade"].ToString().Replace("'", "''") + "/" + Md_01_00.md_01_00.dtLocDesc.Rows[i]["uf"].ToString() + "'");

                        for (int x = 0; x < Rows.Length; x++)
                        {
                            xml_objeto_local.WriteStartElement("infNFe");
                            xml_objeto_local.WriteElementString("chNFe", Rows[x]["chNFe"].ToString());
                            if (!string.IsNullOrEmpty(Rows[x]["SegCodBarra"].ToString()))
                                xml_objeto_local.WriteElementString("SegCodBarra", Rows[x]["SegCodBarra"].ToString());
                            xml_objeto_local.WriteEndElement();
                        }
                    }


                    // Transported MDF-e keys are listed for every emitter type.
                    DataRow[] Rows3 = Md_01_00.md_01_00.dtMDFeDocs.Select("cidade = '" + Md_01_00.md_01_00.dtLocDesc.Rows[i]["cidade"].ToString().Replace("'", "''") + "/" + Md_01_00.md_01_00.dtLocDesc.Rows[i]["uf"].ToString() + "'");
                    for (int x = 0; x < Rows3.Length; x++)
                    {
                        xml_objeto_local.WriteStartElement("infMDFeTransp");
                        xml_objeto_local.WriteElementString("chMDFe", Rows3[x]["chMDFe"].ToString());
                        if (!String.IsNullOrEmpty(Rows3[x]["indReentrega"].ToString()))
                            xml_objeto_local.WriteElementString("indReentrega", Rows3[x]["indReentrega"].ToString());
                        xml_objeto_local.WriteEndElement();
                    }



                    xml_objeto_local.WriteEndElement();
                }


                xml_objeto_local.WriteEndElement();

                // One seg block per insurance row; the policy and endorsement numbers come from
                // single text boxes, so every block repeats the same values.
                for(int i = 0; i < Md_01_00.md_01_00.dtSeguroCarga.Rows.Count; i++)
                {
                    xml_objeto_local.WriteStartElement("seg");

                    xml_objeto_local.WriteStartElement("infResp");
                    xml_objeto_local.WriteElementString("respSeg", Md_01_00.md_01_00.dtSeguroCarga.Rows[i]["respSeg"].ToString().Substring(0,1));
                    if (Md_01_00.md_01_00.dtSeguroCarga.Rows[i]["cnpj"].ToString().Trim().Length == 14)
                        xml_objeto_local.WriteElementString("CNPJ", Md_01_00.md_01_00.dtSeguroCarga.Rows[i]["cnpj"].ToString());
                    else
                        xml_objeto_local.WriteElementString("CPF", Md_01_00.md_01_00.dtSeguroCarga.Rows[i]["cnpj"].ToString());
                    xml_objeto_local.WriteEndElement();

                    xml_objeto_local.WriteStartElement("infSeg");
                    // Hyphens and special characters are removed from the insurer name before it
                    // is cut to 30 characters.
                    var xSeg = utilitarios.RemoverCaracteresEspeciais2(Md_01_00.md_01_00.dtSeguroCarga.Rows[i]["xSeg"].ToString().Replace("-","")).Trim();
                    xml_objeto_local.WriteElementString("xSeg",  xSeg.Length > 30 ? xSeg.Substring(0,30) : xSeg.ToString());
                    xml_objeto_local.WriteElementString("CNPJ", Md_01_00.md_01_00.dtSeguroCarga.Rows[i]["CNPJ_Seguradora"].ToString());
                    xml_objeto_local.WriteEndElement();

                    // Empty policy or endorsement text leaves out its element.
                    if(!String.IsNullOrEmpty(Md_01_00.md_01_00.txtApoliceSeg.Text.Trim()))
                        xml_objeto_local.WriteElementString("nApol", Md_01_00.md_01_00.txtApoliceSeg.Text.Trim());
                    if(!String.IsNullOrEmpty(Md_01_00.md_01_00.txtAverbacaoSeg.Text.Trim()))
                        xml_objeto_local.WriteElementString("nAver", Md_01_00.md_01_00.txtAverbacaoSeg.Text.Trim());

                    xml_objeto_local.WriteEndElement();
                }

                // prodPred is written only when a predominant product name is filled in;
                // infLotacao inside it needs at least one of the two CEPs.
                if (!String.IsNullOrEmpty(Md_01_00.md_01_00.txtProdutoPredominante.Text.Trim()))
                { 
                    xml_objeto_local.WriteStartElement("prodPred");
                    xml_objeto_local.WriteElementString("tpCarga", Md_01_00.md_01_00.cbTipoCargaProdPred.Text.Substring(0,2));
                    xml_objeto_local.WriteElementString("xProd", Md_01_00.md_01_00.txtProdutoPredominante.Text.Trim());

                    if (!String.IsNullOrEmpty(Md_01_00.md_01_00.txtEanProdPred.Text.Trim()))
                    {
                        xml_objeto_local.WriteElementString("cEAN", Md_01_00.md_01_00.txtEanProdPred.Text.Trim());
                    }
                    if (!String.IsNullOrEmpty(Md_01_00.md_01_00.txtNCMProdPred.Text.Trim()))
                    {
                        xml_objeto_local.WriteElementString("NCM", Md_01_00.md_01_00.txtNCMProdPred.Text.Trim());
                    }

                    // Each of the loading and unloading places is written only when its own CEP is
                    // filled, and its coordinates only when their text is not empty.
                    if (!String.IsNullOrEmpty(Md_01_00.md_01_00.txtCEPCarregamento.Text.Trim()) || !String.IsNullOrEmpty(Md_01_00.md_01_00.txtCEPDesc.Text.Trim()))
                    {
                        xml_objeto_local.WriteStartElement("infLotacao");

                        if (!string.IsNullOrEmpty(Md_01_00.md_01_00.txtCEPCarregamento.Text.Trim()))
                        {
                            xml_objeto_local.WriteStartElement("infLocalCarrega");
                            xml_objeto_local.WriteElementString("CEP", Md_01_00.md_01_00.txtCEPCarregamento.Text.Trim());

                            if (!string.IsNullOrEmpty(Md_01_00.md_01_00.txtLatCarrProdPred.Text.Trim()))
                            {
                                xml_objeto_local.WriteElementString("latitude", Md_01_00.md_01_00.txtLatCarrProdPred.Text.Trim());
                            }
                            if (!string.IsNullOrEmpty(Md_01_00.md_01_00.txtLongCarrProdPred.Text.Trim()))
                            {
                                xml_objeto_local.WriteElementString("Longitude", Md_01_00.md_01_00.txtLongCarrProdPred.Text.Trim());
                            }

                            xml_objeto_local.WriteEndElement();
                        }

                        if (!string.IsNullOrEmpty(Md_01_00.md_01_00.txtCEPDesc.Text.Trim()))
                        {
                            xml_objeto_local.WriteStartElement("infLocalDescarrega");
                            xml_objeto_local.WriteElementString("CEP", Md_01_00.md_01_00.txtCEPDesc.Text.Trim());

                            if (!string.IsNullOrEmpty(Md_01_00.md_01_00.txtLatDescarrProdPred.Text.Trim()))
                            {
                                xml_objeto_local.WriteElementString("latitude", Md_01_00.md_01_00.txtLatDescarrProdPred.Text.Trim());
                            }
                            if (!string.IsNullOrEmpty(Md_01_00.md_01_00.txtLongDescarrProdPred.Text.Trim()))
                            {
                                xml_objeto_local.WriteElementString("Longitude", Md_01_00.md_01_00.txtLongDescarrProdPred.Text.Trim());
                            }

                            xml_objeto_local.WriteEndElement();
                        }

                        xml_objeto_local.WriteEndElement();
                    }

                    xml_objeto_local.WriteEndElement();
                }

                xml_tag = "tot";
                xml_objeto_local.WriteStartElement("tot");

                // The document totals are parsed as integers, so a blank count field throws and
                // the error is tagged "tot"; zero counts are left out.
                if (Convert.ToInt32(Md_01_00.md_01_00.txtTotalCTEMani.Text) > 0)
                    xml_objeto_local.WriteElementString("qCTe", Md_01_00.md_01_00.txtTotalCTEMani.Text);

                if (Convert.ToInt32(Md_01_00.md_01_00.txtTotalNFeMani.Text) > 0)
                    xml_objeto_local.WriteElementString("qNFe", Md_01_00.md_01_00.txtTotalNFeMani.Text);

                if (Convert.ToInt32(Md_01_00.md_01_00.txtTotalMDFe.Text) > 0)
                    xml_objeto_local.WriteElementString("qMDFe", Md_01_00.md_01_00.txtTotalMDFe.Text);
                    
                // The custom pattern has no group separator, so only the decimal mark changes:
                // under a comma-decimal culture 1500 becomes "1500,00" and then "1500.00".
                xml_objeto_local.WriteElementString("vCarga", Convert.ToDouble(Md_01_00.md_01_00.txtTotalValMerc.Text).ToString("############0.00").Replace(".", "").Replace(",", "."));
                xml_objeto_local.WriteElementString("cUnid", Md_01_00.md_01_00.cbUnidPesoBruto.Text.Substring(0,2));
                // Load weight keeps four decimals in the same way, so 2.5 becomes "2.5000".
                xml_objeto_local.WriteElementString("qCarga", Convert.ToDouble(Md_01_00.md_01_00.txtPesoBruto.Text).ToString("##########0.0000").Replace(".", "").Replace(",", "."));
                xml_objeto_local.WriteEndElement();


                xml_tag = "lacres";
                for(int i = 0; i < Md_01_00.md_01_00.dtLacres.Rows.Count; i++)
                {
                    xml_objeto_local.WriteStartElement("lacres");
                    xml_objeto_local.WriteElementString("nLacre", Md_01_00.md_01_00.dtLacres.Rows[i]["nLacre"].ToString());
                    xml_objeto_local.WriteEndElement();
                }

                xml_objeto_local.WriteStartElement("infAdic");

                if (!String.IsNullOrEmpty(Md_01_00.md_01_00.txtDadosAdicionais.Text.Trim()))
                {
                    xml_objeto_local.WriteElementString("infAdFisco", Md_01_00.md_01_00.txtDadosAdicionais.Text.Trim());
                }

                if (!String.IsNullOrEmpty(Md_01_00.md_01_00.txtDadosContribuinte.Text.Trim()))
                {
                    xml_objeto_local.WriteElementString("infCpl", Md_01_00.md_01_00.txtDadosContribuinte.Text.Trim());
                }

                xml_objeto_local.WriteEndElement();

                // infRespTec holds fixed responsible-technician values rather than form data.
                xml_objeto_local.WriteStartElement("infRespTec");
                xml_objeto_local.WriteElementString("CNPJ", "00000000000000");
                xml_objeto_local.WriteElementString("xContato", "CONTATO");
                xml_objeto_local.WriteElementString("email", "contato@fornecedor.example");
                xml_objeto_local.WriteElementString("fone", "0000000000");
                xml_objeto_local.WriteEndElement();

                xml_objeto_local.WriteEndElement();
                // infMDFeSupl is written after infMDFe is closed, so it stays outside the signed
                // element; its QR link carries the key and the same tpAmb chosen from rbHomo.
                if (Md_01_00.md_01_00.ckQRCode.Checked)
                {
                    string qrCode = "https://dfe-portal.svrs.rs.gov.br" + "/mdfe" + "/qrCode?chMDFe" + "=" + chave_acesso + "&tpAmb=" + (Md_01_00.md_01_00.rbHomo.Checked ? "2" : "1");

                    xml_objeto_local.WriteStartElement("infMDFeSupl");
                    xml_objeto_local.WriteElementString("qrCodMDFe", qrCode);
                    xml_objeto_local.WriteEndElement();
                }

                xml_objeto_local.WriteEndDocument();
                xml_objeto_local.Flush();
                string_XML = dados_xml_objeto.ToString();



                // The writer is closed before signing so the whole document is on disk when
                // assinar_xml opens path_arq.
                xml_objeto_local.Close();

                xml_tag = "assiantura";
                // Signing failures show a message and return normally, so the steps below still
                // run on the file as it is.
                assinar_xml();

                xml_tag = "";

                #region Gera XML Modal Rodo

                // The file is read back and its line feeds removed before the rodo element is
                // taken out for its own schema check.
                XmlDocument arquivo_ = new System.Xml.XmlDocument();

                arquivo_.Load(path_arq);
                arquivo_.InnerXml = arquivo_.InnerXml.Replace("\n", "");

                XmlNodeList modal = arquivo_.GetElementsByTagName("rodo");
                string modal_string = "";
                string nome_arq = "";
                dtErros.Rows.Clear();
                // Only road manifests are checked here: the rodo element gets an XML declaration,
                // is saved as <key>_modal.xml, validated against the road modal schema, and
                // deleted.
                if (modal.Count > 0)
                {
                    modal_string = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + modal[0].OuterXml;
                    nome_arq = System.IO.Path.Combine(vPastaXMLEnvio, chave_acesso + "_modal.xml");

                    StreamWriter arq_nfe = new StreamWriter(new FileStream(nome_arq, FileMode.Create), Encoding.UTF8);
                    arq_nfe.Write(modal_string);
                    arq_nfe.Close();
                    arq_nfe.Dispose();

                    // Modal errors are added to dtErros here and kept, since dtErros is not
                    // cleared again before the full-document check below.
                    ValidarXML(nome_arq, System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory.ToString(), "mdfe/schemas_mdfe300/mdfeModalRodoviario_v3.00.xsd"));

                    if (System.IO.File.Exists(nome_arq))
                        System.IO.File.Delete(nome_arq);
                }

                #endregion

                // The full document is checked against the main MDF-e schema; errors from both
                // checks end up in dtErros.
                string xsd = "mdfe_v3.00.xsd";

                ValidarXML(this.path_arq, AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe/schemas_mdfe300/" + xsd);

                // The form's error grid source is replaced with this run's errors;
                // MissingSchemaAction.Add lets Merge accept any extra columns.
                Md_01_00.md_01_00.dtErrosXML.Rows.Clear();
                Md_01_00.md_01_00.dtErrosXML.Merge(this.dtErros, true, MissingSchemaAction.Add);

                int count = Md_01_00.md_01_00.dtErrosXML.Rows.Count;
                DataRow[] RowsErros = dtErros.Select("nota = " + numero_mdfe);


                // The final file text is kept on the form in MeuXML; on failure it is set to an
                // empty string instead.
                StreamReader arquivo__ = new StreamReader(path_arq);
                Md_01_00.md_01_00.MeuXML = arquivo__.ReadToEnd();
                arquivo__.Close();
                arquivo__.Dispose();

                dados_xml_objeto.Close();
                dados_xml_objeto.Dispose();

                // The path is returned even when validation found errors; callers check the form's
                // error table to see whether the XML is valid.
                return this.path_arq;
            }
            catch (Exception ex)
            {
                // The message names the last section recorded in xml_tag; it is empty after
                // signing succeeds.
                Md_01_00.md_01_00.InserirErro("Erro ao montar XML: " + ex.Message + "\nTag XML: " + xml_tag, null, null, null, null);

                Md_01_00.md_01_00.MeuXML = "";

                return "";
            }
            finally
            {
                // Closes every writer and stream a second time; failures here, such as closing an
                // already closed writer, are ignored.
                try
                {
                    xml_objeto_local.Close();

                    dados_xml_objeto.Close();
                    dados_xml_objeto.Dispose();

                    arquivo.Close();
                    arquivo.Dispose();
                }
                catch { }
            }
        }
        #endregion


        #region gerar chave de acesso
        /// <summary>
        /// Builds the 44-digit access key: two-digit state code, YYMM of the date, 14-digit CNPJ,
        /// model 58, three-digit series, nine-digit number, one-digit emission type, eight-digit
        /// random code, then a check digit. Returns an empty string and shows a message when any of
        /// the first 43 characters is not a digit.
        /// </summary>
        public string gerar_chave_acesso(string uf, string serie, int numero_nota, string tipo_emissao, DateTime dtEmissao)
        {
            string chave_acesso = "";

            // The state part is the first two digits of whatever codigo_municipio returns for the
            // state abbreviation.
            chave_acesso = Md_01_00.md_01_00.nfe.codigo_municipio(uf).ToString().Substring(0, 2);
            // Only the last two year digits are used, and the month is padded, so a date in March
            // of a year ending in 25 gives "2503".
            chave_acesso = chave_acesso + Convert.ToDateTime(dtEmissao).Year.ToString().Substring(2, 2) + Convert.ToDateTime(dtEmissao).Month.ToString("00");
            // The document setting is padded to 14 with leading zeros, so an 11-digit CPF becomes
            // "000" followed by the CPF.
            chave_acesso += Welralio.Properties.Settings.Default.SettingCnpj.PadLeft(14, '0');
            chave_acesso += "58";
            // Series and number are padded to three and nine digits; a longer series or number
            // would make the key too long.
            chave_acesso = chave_acesso + serie.ToString().PadLeft(3, '0');
            chave_acesso = chave_acesso + numero_nota.ToString().PadLeft(9, '0');
            chave_acesso = chave_acesso + tipo_emissao.ToString();
            chave_acesso = chave_acesso + Md_01_00.md_01_00.codigo_numerico.PadLeft(8, '0');

            int resto;
            int calculo;
            int total = 0;
            int[] peso;

            // The 43 weights repeat 2 to 9 from the rightmost digit leftward, giving the modulo 11
            // check digit used by the key.
            peso = new int[] { 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };

            try
            {
                // Each of the 43 characters is parsed as a digit and multiplied by its weight; a
                // letter anywhere, for example in the series, throws and ends in the catch below.
                for (int i = 0; i <= 42; i++)
                    total = total + (Convert.ToInt32(chave_acesso.Substring(i, 1)) * peso[i]);


                // Remainders 0 and 1 give digit 0; any other remainder r gives 11 - r. For example
                // a total of 250 leaves 8, so the digit is 3; a total of 243 leaves 1, so the
                // digit is 0.
                resto = total % 11;
                if ((resto == 0) || (resto == 1))
                    calculo = 0;
                else
                    calculo = 11 - resto;
                chave_acesso = chave_acesso + calculo.ToString();

                return chave_acesso;
            }
            catch
            {
                // The empty string returned here makes later Substring calls on the key throw.
                MessageBox.Show("PROBLEMAS NA GERAÇÃO DA CHAVE DE ACESSO !!!");

                return "";
            }
        }
        #endregion

        #region assinar xml

        /// <summary>
        /// Signs the infMDFe element in path_arq with the configured certificate through the shared
        /// nota_eletronica helper, then reads the digest from the signed text the helper returns.
        /// </summary>
        private void assinar_xml()
        {

            try
            {
                Md_01_00.md_01_00.nfe.oCertificado = pega_certificado();
                // The helper reports through vResultado and vResultadoString rather than
                // exceptions; 0 means success.
                Md_01_00.md_01_00.nfe.Assinar(path_arq, "infMDFe", Md_01_00.md_01_00.nfe.oCertificado);
                if (Md_01_00.md_01_00.nfe.vResultado == 0)
                {
                    string xml_assinado = Md_01_00.md_01_00.nfe.vXMLStringAssinado;
                    string xml_assinado_final = xml_assinado.Substring(xml_assinado.IndexOf("<infMDFe"), xml_assinado.Length - xml_assinado.IndexOf("<infMDFe"));

                    // Takes 41 characters starting at the <DigestValue> tag; after removing the
                    // 13-character tag, 28 characters of the digest remain.
                    digest_value = xml_assinado.Substring(xml_assinado.IndexOf("<DigestValue>"), 41).Replace("<DigestValue>", "").Trim();
                }
                else
                {
                    MessageBox.Show(Md_01_00.md_01_00.nfe.vResultadoString, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Problemas ao assinar XML !!!\nRetire seu certificado do computador e conecte novamente!!!\n\n" + ex.Message, "ERRO !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion        

        #region pega certificado
        /// <summary>
        /// Looks up the signing certificate in the current user's personal store by the exact
        /// subject distinguished name saved in settings; returns null when nothing matches, and the
        /// first match otherwise.
        /// </summary>
        public X509Certificate2 pega_certificado()
        {
            X509Store store = new X509Store("My", StoreLocation.CurrentUser);

            store.Open(OpenFlags.ReadOnly);

            X509Certificate2Collection collection = (X509Certificate2Collection)store.Certificates;
            // validOnly is false, so expired or untrusted certificates are also returned.
            X509Certificate2Collection collection1 = (X509Certificate2Collection)collection.Find(X509FindType.FindBySubjectDistinguishedName, Welralio.Properties.Settings.Default.certificado_nfe, false);

            if (collection1.Count == 0)
            {
                return null;
            }

            return collection1[0];
        }

        #endregion

        #region validar xml
        /// <summary>
        /// Validates an XML file against one XSD in the MDF-e namespace. Problems are not thrown:
        /// each one becomes a row in dtErros through the event handler, and Retorno reports only
        /// whether both files existed.
        /// </summary>
        private void ValidarXML(string cRotaArqXML, string cRotaArqSchema)
        {
            bool existe_xml = System.IO.File.Exists(cRotaArqXML);
            bool existe_schema = System.IO.File.Exists(cRotaArqSchema);

            // Both files must exist; the non-short-circuit & evaluates both checks, which already
            // ran above anyway.
            if (existe_xml & existe_schema)
            {
                StreamReader arquivo_xml = new StreamReader(cRotaArqXML);
                XmlTextReader leitor = new XmlTextReader(arquivo_xml);
                XmlValidatingReader validador = new XmlValidatingReader(leitor);

                XmlSchemaCollection schemas = new XmlSchemaCollection();
                schemas.Add("http://www.portalfiscal.inf.br/mdfe", cRotaArqSchema);

                validador.Schemas.Add(schemas);
                validador.ValidationEventHandler += new ValidationEventHandler(reader_ValidationEventHandler);

                // Reading to the end is what drives validation; each schema problem raises
                // ValidationEventHandler instead of stopping the read.
                while (validador.Read())
                {
                }

                validador.Close();

                // Retorno is 0 even when validation errors were found; they are only visible in
                // dtErros.
                Retorno = 0;
            }
            else
            {
                // When both files are missing, only the XML-missing code 2 is reported.
                if (!existe_xml)
                {
                    Retorno = 2;
                    RetornoString = "Arquivo XML não foi encontrato";
                }
                else if (!existe_schema)
                {
                    Retorno = 3;
                    RetornoString = "Arquivo XSD (schema) não foi encontrato";
                }
            }
        }

        /// <summary>
        /// Turns a schema validation event into a dtErros row with line, column, message, the
        /// manifest number, and the form controls used to show the error.
        /// </summary>
        private void reader_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            // Removes the namespace from the message so it names the element alone.
            string mensagem = e.Exception.Message.Replace("http://www.portalfiscal.inf.br/mdfe:", "").Replace("http://www.portalfiscal.inf.br/mdfe", "");

            DataRow row = dtErros.NewRow();
            row["linha"] = e.Exception.LineNumber;
            row["coluna"] = e.Exception.LinePosition;
            row["descricao"] = mensagem;
            // The row takes mdfe_gerando, so errors always carry the number of the manifest
            // CriaXML is working on.
            row["nota"] = mdfe_gerando;
            row["controle"] = Md_01_00.md_01_00.wbXML;
            row["tabSelected"] = Md_01_00.md_01_00.tabXML;
            dtErros.Rows.Add(row);
        }
        #endregion

        #region Montagem da Danfe
        /// <summary>
        /// Builds the printed manifest report: orientation 1, 2 or 3 picks one of three report
        /// classes, fills header, document, logo and QR code tables from the form, and sets the
        /// report parameters. Any other orientation leaves the report null, and the first
        /// SetDataSource call then throws.
        /// </summary>
        public object MontaDanfe(int orientacao)
        {
            ReportClass oDacte = null;

            if (orientacao == 1)
                oDacte = new Md_01_20();
            else if (orientacao == 2)
                oDacte = new Md_01_30();
            else if (orientacao == 3)
                oDacte = new Md_01_40();
            else
                oDacte = null;

            // The barcode text is rebuilt only when a key is present; otherwise the value from an
            // earlier run is kept.
            if (!string.IsNullOrEmpty(chave_acesso))
                codigo_barras = monta_codigo_barras(chave_acesso);

            // The columns must exist before NewRow is called, so they are recreated before the
            // rows are cleared and refilled.
            CriarCamposCabecaNota();

            dtCabeca.Rows.Clear();
            dtDocumentos.Rows.Clear();

            DataRow row = dtCabeca.NewRow();
            row["serie"] = Md_01_00.md_01_00.txtSerie.Text;
            // The nota column is an int, so the manifest number text must be numeric; an empty
            // field gives 0.
            row["nota"] = !String.IsNullOrEmpty(Md_01_00.md_01_00.txtMDFe.Text.Trim()) ? Md_01_00.md_01_00.txtMDFe.Text.Trim() : "0";
            row["data_emissao"] = Md_01_00.md_01_00.dtEmissao.Value.ToString("dd/MM/yyyy HH:mm");
            // The key is shown as eleven groups of four digits separated by spaces; a key shorter
            // than 44 characters makes Substring throw.
            if (!string.IsNullOrEmpty(chave_acesso))
                row["nfe_chave_acesso"] = chave_acesso.Substring(0, 4) + " " + chave_acesso.Substring(4, 4) + " " + chave_acesso.Substring(8, 4) + " " + chave_acesso.Substring(12, 4) + " " + chave_acesso.Substring(16, 4) + " " + chave_acesso.Substring(20, 4) + " " + chave_acesso.Substring(24, 4) + " " + chave_acesso.Substring(28, 4) + " " + chave_acesso.Substring(32, 4) + " " + chave_acesso.Substring(36, 4) + " " + chave_acesso.Substring(40, 4);
            row["tipo"] = 0;

            row["cnpj_empresa"] = Md_01_00.md_01_00.drEmitente[0]["cgc_cic"].ToString();
            row["nome_empresa"] = Md_01_00.md_01_00.drEmitente[0]["nome"].ToString();
            row["endereco_empresa"] = Md_01_00.md_01_00.drEmitente[0]["endereco"].ToString() + ", " + Md_01_00.md_01_00.drEmitente[0]["numero_imovel"].ToString();
            row["complemento_empresa"] = Md_01_00.md_01_00.drEmitente[0]["complemento"].ToString();
            row["bairro_empresa"] = Md_01_00.md_01_00.drEmitente[0]["bairro"].ToString();
            row["uf_empresa"] = Md_01_00.md_01_00.drEmitente[0]["estado"].ToString();
            row["cidade_empresa"] = Md_01_00.md_01_00.drEmitente[0]["cidade"].ToString();
            row["rntrc_empresa"] = Md_01_00.md_01_00.txtRNTRCPadrao.Text.Trim();
            row["cep_empresa"] = Md_01_00.md_01_00.drEmitente[0]["cep"].ToString();

            row["ur_carr"] = Md_01_00.md_01_00.cbUFDestinatario.Text;
            row["uf_desc"] = Md_01_00.md_01_00.cbUFEncerramento.Text;

            // nrocomum takes the stored status (percentual) of the loaded manifest; 2 is the value
            // cancelar_mdfe writes, and it switches the situacao_mdfe parameter to "Cancelado"
            // below.
            if (Md_01_00.md_01_00.dtMDFe.Rows.Count > 0)
                row["nrocomum"] = Convert.ToInt32(Md_01_00.md_01_00.dtMDFe.Rows[0]["percentual"]);

            if (Md_01_00.md_01_00.dtPedagio.Rows.Count > 0)
            {
                row["cnpj_responsavel"] = Md_01_00.md_01_00.dtPedagio.Rows[0]["cnpjForn"];
                row["cnpj_fornecedor"] = Md_01_00.md_01_00.dtPedagio.Rows[0]["CNPJpg"];
                row["nf_comprovante"] = Md_01_00.md_01_00.dtPedagio.Rows[0]["nCompra"];
            }

            row["observacao"] = Md_01_00.md_01_00.txtDadosContribuinte.Text.Trim().Trim();
            row["telefone"] = "";
            row["numero"] = Md_01_00.md_01_00.txtTotalCTEMani.Text;
            row["uso"] = 0;
            row["ipi"] = Md_01_00.md_01_00.txtTotalNFeMani.Text;
            row["cliente_id"] = 0;
            row["frete"] = Md_01_00.md_01_00.txtPesoBruto.Text;
            // A manifest of emission type 1 prints its protocol; any other type prints the
            // contingency notice with the current time.
            if (Md_01_00.md_01_00.cbTipoEmissao.Text.Substring(0, 1) == "1")           
                row["protocolo_nfe"] = Md_01_00.md_01_00.protocolo_mdfe;            
            else            
                row["protocolo_nfe"] = "Impressão em contingência. Obrigatória a autorização em até 168 horas após esta impressão " + DateTime.Now.ToString("dd/MM/yyyy HH:mm");
            row["rntrc_veiculo"] = Md_01_00.md_01_00.txtRNTCRodo.Text.Trim();
            row["placa_veiculo"] = Md_01_00.md_01_00.txtPlacaRodo.Text.Trim();
            row["tipo"] = 1;

            dtCabeca.Rows.Add(row);

            // All three loops add to one documents table, distinguished by tipoDoc; nDoc is an int
            // column, so non-numeric document numbers throw.
            for (int i = 0; i < Md_01_00.md_01_00.dtConhecimento.Rows.Count; i++)
            {
                DataRow row_ = dtDocumentos.NewRow();
                row_["tipoDoc"] = "CT-e";
                row_["nDoc"] = Md_01_00.md_01_00.dtConhecimento.Rows[i]["nCT"];
                row_["chave"] = Md_01_00.md_01_00.dtConhecimento.Rows[i]["chCTe"];
                row_["tipo"] = 0;
                row_["nota"] = String.IsNullOrEmpty(Md_01_00.md_01_00.txtMDFe.Text) ? "0" : Md_01_00.md_01_00.txtMDFe.Text;

                dtDocumentos.Rows.Add(row_);
            }

            for (int i = 0; i < Md_01_00.md_01_00.dtNF.Rows.Count; i++)
            {
                DataRow row_ = dtDocumentos.NewRow();
                row_["tipoDoc"] = "NFe";
                row_["nDoc"] = string.IsNullOrEmpty(Md_01_00.md_01_00.dtNF.Rows[i]["nNF"].ToString()) ? "0" : Md_01_00.md_01_00.dtNF.Rows[i]["nNF"].ToString();
                row_["chave"] = Md_01_00.md_01_00.dtNF.Rows[i]["chNFe"];
                row_["nota"] = String.IsNullOrEmpty(Md_01_00.md_01_00.txtMDFe.Text.Trim()) ? "0" : Md_01_00.md_01_00.txtMDFe.Text.Trim();

                dtDocumentos.Rows.Add(row_);
            }

            for (int i = 0; i < Md_01_00.md_01_00.dtMDFeDocs.Rows.Count; i++)
            {
                DataRow row_ = dtDocumentos.NewRow();
                row_["tipoDoc"] = "MDFe";
                row_["nDoc"] = string.IsNullOrEmpty(Md_01_00.md_01_00.dtMDFeDocs.Rows[i]["mdfe"].ToString()) ? "0" : Md_01_00.md_01_00.dtMDFeDocs.Rows[i]["mdfe"].ToString();
                row_["chave"] = Md_01_00.md_01_00.dtMDFeDocs.Rows[i]["chMDFe"];
                row_["nota"] = String.IsNullOrEmpty(Md_01_00.md_01_00.txtMDFe.Text.Trim()) ? "0" : Md_01_00.md_01_00.txtMDFe.Text.Trim();

                dtDocumentos.Rows.Add(row_);
            }

            // The printed QR code uses the same link format as infMDFeSupl, and CriarQrCode turns
            // it into an image in a byte array column.
            string qrCode = "https://dfe-portal.svrs.rs.gov.br" + "/mdfe" + "/qrCode?chMDFe" + "=" + chave_acesso + "&tpAmb=" + (Md_01_00.md_01_00.rbHomo.Checked ? "2" : "1");

            DataTable dtQRCode = new DataTable();
            dtQRCode.Columns.Add("logotipo", typeof(byte[]));
            dtQRCode.Rows.Clear();
            DataRow rowqrcode = dtQRCode.NewRow();
            rowqrcode["logotipo"] = CriarQrCode(qrCode);
            dtQRCode.Rows.Add(rowqrcode);

            dtLogo.Rows.Clear();
            DataRow rowl = dtLogo.NewRow();
            // The logo bytes come from the row the form loaded; the report reads them through the
            // empresa_parametro table.
            rowl["campo_byte"] = Md_01_00.md_01_00.drLogo["campo_byte"];

            dtLogo.Rows.Add(rowl);


            // The report's tables are filled with these local tables by name; the conductor table
            // feeds both the main report and the first subreport.
            oDacte.Database.Tables["nota"].SetDataSource(dtCabeca);
            oDacte.Database.Tables["estoque"].SetDataSource(Md_01_00.md_01_00.dtCondutor);
            oDacte.Subreports[0].SetDataSource(Md_01_00.md_01_00.dtCondutor);
            oDacte.Database.Tables["empresa_parametro"].SetDataSource(dtLogo);
            oDacte.Database.Tables["nota_item"].SetDataSource(dtDocumentos);
            oDacte.Database.Tables["banco"].SetDataSource(dtQRCode);
            // The third layout has no Md_01_22 subreport, so the documents table is bound to it
            // only for layouts 1 and 2.
            if(orientacao != 3)
                oDacte.Subreports["Md_01_22"].Database.Tables["nota_item"].SetDataSource(dtDocumentos);
            if (string.IsNullOrEmpty(codigo_barras))
                codigo_barras = "";

            oDacte.DataDefinition.ParameterFields["chave_acesso_barra"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(codigo_barras));
            oDacte.DataDefinition.ParameterFields["chave_acesso_barra"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(codigo_barras));
            // row is the header row built above, so a missing nrocomum value reads as an empty
            // string and the parameter stays blank.
            oDacte.DataDefinition.ParameterFields["situacao_mdfe"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(row["nrocomum"].ToString() == "2" ? "Cancelado" : ""));

            // The qrcode parameter receives the negation of the checkbox, so it is true when the
            // QR code option is off.
            oDacte.DataDefinition.ParameterFields["qrcode"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(!Md_01_00.md_01_00.ckQRCode.Checked));


            return oDacte;
        }

        #endregion
        /// <summary>
        /// Encodes the text with the encoder's default settings and returns the bitmap as bytes
        /// from the shared utility.
        /// </summary>
        public byte[] CriarQrCode(string codigo)
        {
            string cQRCode = codigo;
            QRCodeEncoder encoder = new QRCodeEncoder();
            Bitmap img = encoder.Encode(cQRCode);
            Image fnImage = (Image)img;

            return padrao.utilitarios.imageToByteArray(fnImage);
        }

        #region CriarCamposCabecaNota
        /// <summary>
        /// Recreates the columns of the three report tables; each name must match a field the
        /// reports expect. Any exception is ignored, so a failure shows up later as a missing
        /// column.
        /// </summary>
        private void CriarCamposCabecaNota()
        {
            try
            {
                // Columns.Clear removes every column so repeated calls do not fail on duplicate
                // column names.
                dtCabeca.Columns.Clear();
                dtLogo.Columns.Clear();

                //Cabeça da MDFe
                dtCabeca.Columns.Add("cnpj_empresa", typeof(string));
                dtCabeca.Columns.Add("nome_empresa", typeof(string));
                dtCabeca.Columns.Add("endereco_empresa", typeof(string));
                dtCabeca.Columns.Add("complemento_empresa", typeof(string));
                dtCabeca.Columns.Add("bairro_empresa", typeof(string));
                dtCabeca.Columns.Add("uf_empresa", typeof(string));
                dtCabeca.Columns.Add("cidade_empresa", typeof(string));
                dtCabeca.Columns.Add("rntrc_empresa", typeof(string));
                dtCabeca.Columns.Add("cep_empresa", typeof(string));
                dtCabeca.Columns.Add("ur_carr", typeof(string));
                dtCabeca.Columns.Add("uf_desc", typeof(string));
                dtCabeca.Columns.Add("cnpj_fornecedor", typeof(string));
                dtCabeca.Columns.Add("observacao", typeof(string));
                dtCabeca.Columns.Add("cnpj_responsavel", typeof(string));
                dtCabeca.Columns.Add("nf_comprovante", typeof(string));
                dtCabeca.Columns.Add("telefone", typeof(string));
                dtCabeca.Columns.Add("numero", typeof(string));
                dtCabeca.Columns.Add("uso", typeof(string));
                dtCabeca.Columns.Add("ipi", typeof(string));
                dtCabeca.Columns.Add("cliente_id", typeof(string));
                dtCabeca.Columns.Add("frete", typeof(string));
                dtCabeca.Columns.Add("serie", typeof(string));
                dtCabeca.Columns.Add("nota", typeof(int));
                dtCabeca.Columns.Add("placa_veiculo", typeof(string));
                dtCabeca.Columns.Add("data_emissao", typeof(string));
                dtCabeca.Columns.Add("nfe_chave_acesso", typeof(string));
                dtCabeca.Columns.Add("protocolo_nfe", typeof(string));
                dtCabeca.Columns.Add("rntrc_veiculo", typeof(string));
                dtCabeca.Columns.Add("tipo", typeof(short));
                dtCabeca.Columns.Add("nrocomum", typeof(int));

                dtLogo.Columns.Add("campo_byte", typeof(byte[]));


                // nDoc and nota are int columns, so values stored in them must be numeric.
                dtDocumentos.Columns.Clear();
                dtDocumentos.Columns.Add("tipoDoc", typeof(string));
                dtDocumentos.Columns.Add("nDoc", typeof(int));
                dtDocumentos.Columns.Add("chave", typeof(string));
                dtDocumentos.Columns.Add("emissao", typeof(string));
                dtDocumentos.Columns.Add("serie", typeof(string));
                dtDocumentos.Columns.Add("nota", typeof(int));
                dtDocumentos.Columns.Add("tipo", typeof(int));
            }
            catch { }
        }
        #endregion
        #region 
        /// <summary>
        /// Sends the current manifest to SEFAZ synchronously and handles the reply: on
        /// authorization it protocols the XML and stores it in nota_calculos, otherwise it reports
        /// the reason. Returns false when the service could not be reached or the manifest was
        /// refused, true otherwise.
        /// </summary>
        public bool EnviaMDFeSefaz()
        {
            string caminho = AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe";

            bool terminar = true;
            estrutura_retorno = null;
            // The key is taken from the form, not from the last CriaXML run, so the file sent is
            // envio/<key>.xml.
            chave_acesso = Md_01_00.md_01_00.chave_mdfe;

            // When the file is missing from envio, it is recreated from the XML text stored in the
            // first row of dtMDFe.
            if (!System.IO.File.Exists(caminho + "/envio/" + Md_01_00.md_01_00.chave_mdfe + ".xml"))
            {
                string xml_ = Md_01_00.md_01_00.dtMDFe.Rows[0]["descricao"].ToString();
                System.IO.StreamWriter SW = System.IO.File.CreateText(caminho + "/envio/" + Md_01_00.md_01_00.chave_mdfe + ".xml");
                SW.Write(xml_);
                SW.Close();
            }

            // Reply file names and UPDATE filters use mdfe_gerando, so it is filled from the form
            // when this instance did not run CriaXML.
            if (mdfe_gerando == 0)
            {
                mdfe_gerando = Md_01_00.md_01_00.numero_mdfe;
            }

            // Must run before EnvioSincrono, which reads vUF, vAmbiente and the certificate set
            // here.
            ColocaConfigClassMDFe();

            string xml = XmlToString(caminho + "/envio/" + Md_01_00.md_01_00.chave_mdfe + ".xml");

            // Only the lowercase utf-8 declaration is removed; a file starting with the uppercase
            // form keeps it.
            xml = xml.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");

            // On success EnvioSincrono moves envio/<key>.xml into enviados/yyyyMM, which is where
            // ProtocolaXML later looks for it.
            EnvioSincrono(xml, "Md_01_00");

            // ErroRetorno is set by acessa_sefaz only when the call threw, so an empty value means
            // a reply arrived.
            if (!String.IsNullOrEmpty(ErroRetorno))
            {
                terminar = false;
                MessageBox.Show("Problemas ao tentar acessar a SEFAZ !!!\nNota não foi enviada !!!\nTente novamente na monitoração!!!\n\n" + ErroRetorno, "ERRO !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                #region trata retorno!
                string mensagem = "";
                string mensagem2 = "";

                DataSet resultado = new DataSet();
                // DTD processing is prohibited while loading the reply into a DataSet; ReadXml
                // creates one table per element name, such as retMDFe and infProt.
                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(new StringReader(vStrXmlRetorno.Trim()));
                reader.DtdProcessing = DtdProcessing.Prohibit;
                resultado.ReadXml(reader);

                // A retMDFe status of 105 skips all handling and the method returns true with
                // nothing updated.
                if (resultado.Tables["retMDFe"].Rows[0]["cStat"].ToString() != "105")
                {

                    long retorno = 0;
                    string arquivo = "";

                    // Only retMDFe status 100 leads to infProt handling; any other value is shown
                    // as the refusal reason.
                    if (resultado.Tables["retMDFe"].Rows[0]["cStat"].ToString() == "100")
                    {
                        try
                        {
                            // The infProt status picks the outcome: 100 protocols the reply, 204
                            // retries through the receipt, and anything else is stored as the
                            // error.
                            switch (resultado.Tables["infProt"].Rows[0]["cStat"].ToString())
                            {
                                case "100":
                                    #region Atualiza as informações da tabela de calculos.

                                    // The reply file name is the nine-digit number with
                                    // "-rec.xml", matching what acessa_sefaz saved for the
                                    // "-env-sinc" request.
                                    arquivo = AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe/retorno/" + mdfe_gerando.ToString().PadLeft(9, '0') + "-rec.xml";
                                    ProtocolaXML(resultado, arquivo);

                                    Md_01_00.md_01_00.ErroEnvio = "";

                                    // percentual 3 is written together with the protocolled XML;
                                    // single quotes in the XML are doubled for the SQL literal.
                                    mensagem = "UPDATE nota_calculos SET nome_calculo = '" + Md_01_00.md_01_00.CriaCampoNomeCalculo() + "', percentual = 3, descricao = '" + xml_protocolado.Replace("'", "''") + "' WHERE empresa_id =" + Empresa.ToString() + " AND tipo_nota = 12 AND numero =" + mdfe_gerando.ToString();
                                    mensagem2 = "Não foi possível salvar a nota protocolada";
                                    terminar = true;

                                    #endregion
                                    break;
                                case "204":
                                    string recibo = "";
                                    // The receipt number is taken from between the square brackets
                                    // in xMotivo with any "nRec:" removed; for example "... [nRec:
                                    // 123456789012345]" gives "123456789012345". Without both
                                    // brackets, Substring throws and the catch below shows the
                                    // message.
                                    int inicio1 = resultado.Tables["infProt"].Rows[0]["xMotivo"].ToString().IndexOf("[");
                                    int fim1 = resultado.Tables["infProt"].Rows[0]["xMotivo"].ToString().IndexOf("]");
                                    recibo = resultado.Tables["infProt"].Rows[0]["xMotivo"].ToString().Substring(inicio1 + 1, (fim1 - inicio1) - 1).Replace("nRec:", "").Trim();
                                    Md_01_00.md_01_00.recibo_mdfe = recibo;

                                    // RetRecepcao saves the reply as
                                    // retorno/<receipt>-pro-rec.xml, the file read next after
                                    // padding the receipt to 15 digits.
                                    RetRecepcao(recibo);

                                    arquivo = AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe/retorno/" + recibo.PadLeft(15, '0') + "-pro-rec.xml";
                                    resultado = new DataSet();
                                    resultado.Clear();
                                    resultado.ReadXml(arquivo);
                                    ProtocolaXML(resultado, arquivo);

                                    mensagem = "UPDATE nota_calculos SET nome_calculo = '" + Md_01_00.md_01_00.CriaCampoNomeCalculo() + "', percentual = 3, descricao = '" + xml_protocolado.Replace("'", "''") + "' WHERE tipo_nota = 12 AND empresa_id = " + Empresa.ToString() + " AND numero = " + mdfe_gerando.ToString();
                                    mensagem2 = "O MDFe já está no SEFAZ, foi feita uma tentativa de protocalar o MDF-e mas foi mal sucedida! Tente novamente!";
                                    terminar = true;
                                    break;

                                // Other statuses move the matching files from enviados to
                                // erros/mdfes and keep the form row unprotocolled, updating only
                                // nome_calculo.
                                default:
                                    MoveArquivo(resultado.Tables["infProt"].Rows[0]["chMDFe"].ToString());
                                    MessageBox.Show(resultado.Tables["infProt"].Rows[0]["cStat"].ToString() + " - " + resultado.Tables["infProt"].Rows[0]["xMotivo"].ToString(), "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);

                                    Md_01_00.md_01_00.ErroEnvio = resultado.Tables["infProt"].Rows[0]["cStat"].ToString() + " - " + resultado.Tables["infProt"].Rows[0]["xMotivo"].ToString();

                                    mensagem = "UPDATE nota_calculos SET nome_calculo = '" + Md_01_00.md_01_00.CriaCampoNomeCalculo() + "'  WHERE tipo_nota = 12 AND empresa_id = " + Empresa.ToString() + " AND numero = " + mdfe_gerando.ToString();
                                    mensagem2 = "Ocorreu um erro no momento de salvar o MDFe com problema de transmissão!";
                                    terminar = false;
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                        // An update that changes no row is turned into an exception so it gets the
                        // same error message and makes the method return false.
                        try
                        {
                            retorno = this.ConsultaSQL.RetornaUpdate(mensagem);
                            if (retorno == 0)
                                throw new Exception("Erro de atualização: ");

                        }
                        catch (Exception ex)
                        {
                            terminar = false;
                            MessageBox.Show(mensagem2 + "\n\n" + ex.Message, "ERRO !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            
                        }


                        // Simulates Enter in the manifest number box so the form reloads the
                        // manifest with its new status.
                        Md_01_00.md_01_00.txtMDFe_PreviewKeyDown(new object(), new PreviewKeyDownEventArgs(Keys.Return));
                    }
                    else
                    {

                        // Refusal reasons are stored in ErroRetorno and shown; estornarCTe is then
                        // called on the form before returning false.
                        ErroRetorno = resultado.Tables["retMDFe"].Rows[0]["xMotivo"].ToString();
                       
                        MessageBox.Show(ErroRetorno, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        Md_01_00.md_01_00.estornarCTe();


                        return false;
                    }
                }
                #endregion
            }

            // terminar is still true here when the status was 105 or the manifest was protocolled
            // and saved.
            return terminar;
        }

        #endregion
        #region EnviarEmail
        /// <summary>
        /// Sends an HTML e-mail with file attachments through the SMTP settings on the form;
        /// returns false and shows the exception message on any failure. The sender is the
        /// configured account, and the recipient is lowercased.
        /// </summary>
        public bool EnviarEmail(string emailDe, string emailPara, string assunto, string strMensagem, string[] arquivos)
        {

            try
            {
                // The emailDe argument is not read; the sender address always comes from
                // ConfigEmail.
                System.Net.Mail.MailAddress objEmailDe = new System.Net.Mail.MailAddress(Md_01_00.md_01_00.ConfigEmail.Email);
                System.Net.Mail.MailAddress objEmailPara = new System.Net.Mail.MailAddress(emailPara.ToLower());

                System.Net.Mail.MailMessage email = new System.Net.Mail.MailMessage(objEmailDe, objEmailPara);

                // Each entry must be a readable file path, or Attachment throws and the e-mail is
                // not sent.
                foreach (string item in arquivos)
                {
                    email.Attachments.Add(new System.Net.Mail.Attachment(item));
                }

                email.Subject = assunto;
                email.Body = strMensagem.Trim();

                email.IsBodyHtml = true;

                System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient(Md_01_00.md_01_00.ConfigEmail.Smtp);

                smtp.EnableSsl = Md_01_00.md_01_00.ConfigEmail.Ssl;
                // An empty port text gives port 0.
                smtp.Port = !String.IsNullOrEmpty(Md_01_00.md_01_00.ConfigEmail.Porta.ToString()) ? Convert.ToInt32(Md_01_00.md_01_00.ConfigEmail.Porta) : 0;
                smtp.Credentials = new System.Net.NetworkCredential(Md_01_00.md_01_00.ConfigEmail.Email, Md_01_00.md_01_00.ConfigEmail.Senha);

                smtp.Send(email);
                email.Dispose();

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        #endregion

        #region XmlToString
        /// <summary>
        /// Returns the whole text of a file; a missing file throws.
        /// </summary>
        public string XmlToString(string arquivoXML)
        {
            System.IO.StreamReader objReader;

            objReader = System.IO.File.OpenText(arquivoXML);

            string resultado = objReader.ReadToEnd();
            objReader.Close();
            return resultado;
        }
        #endregion


        #region metodos originais

        #region GravarXmlRetorno
        /// <summary>
        /// Saves the raw reply next to the request's base name: the request suffix is removed from
        /// vXmlNfeDadosMsg and the reply suffix added. For example envio/000000123-env-sinc.xml
        /// with "-env-sinc.xml" and "-rec.xml" gives retorno/000000123-rec.xml.
        /// </summary>
        private void GravarXmlRetorno(string pFinalArqEnvio, string pFinalArqRetorno)
        {
            vArqXMLRetorno = vPastaXMLRetorno + "/" + ExtrairNomeArq(vXmlNfeDadosMsg, pFinalArqEnvio) + pFinalArqRetorno;
            System.IO.StreamWriter vArqRetorno = System.IO.File.CreateText(vArqXMLRetorno);
            vArqRetorno.Write(vStrXmlRetorno);
            vArqRetorno.Close();
        }
        #endregion

        #region acessa_sefaz
        /// <summary>
        /// Loads the request XML, calls the web service chosen by tipo_acesso, stores the reply in
        /// vStrXmlRetorno and saves it to retorno. tipo "N" reads the file in vXmlNfeDadosMsg, any
        /// other value reads arquivoXML_saida. Returns false and writes an .err file when the call
        /// throws; the caller must have set up the matching client and URL first.
        /// </summary>
        public bool acessa_sefaz(string tipo_acesso, string cFinalArqEnvio, string cFinalArqRetorno, string tipo)
        {
            // Sets TLS 1.2 for the whole process, since ServicePointManager is global.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            bool array = false;
            ErroRetorno = null;
            string string_xml = "";

            if (tipo == "N")
                string_xml = XmlToString(vXmlNfeDadosMsg);
            else
                string_xml = XmlToString(arquivoXML_saida);

            XmlDocument nfeDoc = new XmlDocument();
            // Whitespace is preserved so the signed content is sent unchanged and the signature
            // still matches.
            nfeDoc.PreserveWhitespace = true;
            nfeDoc.LoadXml(string_xml);

            XmlNode oNFeXml = null;

            oNFeXml = nfeDoc.DocumentElement;

            vStrXmlRetorno = string.Empty;

            // Each client gets an empty proxy with blank credentials.
            WebProxy proxy = new WebProxy();
            proxy.Credentials = new NetworkCredential();

            try
            {
                #region Status
                switch (tipo_acesso)
                {

                    case "STATUS":
                        if (TpEmis == 3)
                        {
                        }

                        else
                        {
                            wsStatusMDFe.Proxy = proxy;
                        
                            vStrXmlRetorno = wsStatusMDFe.mdfeStatusServicoMDF(oNFeXml).OuterXml;

                            GravarXmlRetorno("-ped-sta.xml", "-sta.xml");

                        }
                        break;
                    #endregion

                    #region recepcao
                    case "RECEPCAO":

                        // Event requests (tipo "E") use the event reception client, which needs
                        // the wsRecRecepcao field to be set up before the call.
                        if (tipo == "E")
                        {
                            wsRecRecepcao.Proxy = proxy;
                            vStrXmlRetorno = wsRecRecepcao.mdfeRecepcaoEvento(oNFeXml).OuterXml;
                        }

                        else
                        {
                            if (TpEmis == 3)
                            {
                            }

                            else
                            {
                                wsRecepcao.Proxy = proxy;
                            
                                vStrXmlRetorno = wsRecepcao.mdfeRecepcaoLote(oNFeXml).OuterXml;
                            }
                        }
                        break;
                    #endregion

                    #region retorno
                    case "RET_RECEPCAO":
                        if (TpEmis == 3)
                        {
                        }

                        else
                        {
                            wsRetRecepcao.Proxy = proxy;
                        
                            vStrXmlRetorno = wsRetRecepcao.mdfeRetRecepcao(oNFeXml).OuterXml;
                        }
                        break;
                    #endregion

                    // The synchronous service adds the certificate here, even though EnvioSincrono
                    // already created a new client for each send.
                    case "RECEPCAOSYNC":
                        wsRecSincrona.Proxy = proxy;
                        wsRecSincrona.ClientCertificates.Add(oCertificado);

                        // The outer XML is compressed with the shared CompressGZip helper before
                        // it is sent.
                        vStrXmlRetorno = wsRecSincrona.mdfeRecepcao(padrao.utilitarios.CompressGZip(oNFeXml.OuterXml, null)).OuterXml;
                        break;

                    #region recepcao eventos
                    // Cancel and close events share one call; after it, vXmlNfeDadosMsg points to
                    // the event file so the reply is named after it.
                    case "CANCELAMENTO_EVENTO":
                    case "ENCERRAMENTO_EVENTO":
                        wsRecEvento.Proxy = proxy;
                        vStrXmlRetorno = wsRecEvento.mdfeRecepcaoEvento(oNFeXml).OuterXml;
                        // With the event file envio/<key>_110111-ped-can.xml and suffix
                        // "-ped-can.xml", the reply below becomes retorno/<key>_110111-can.xml.
                        vXmlNfeDadosMsg = arquivoXML_saida;
                        break;
                    #endregion

                    #region consulta
                    case "CONSULTA":
                        if (TpEmis == 3)
                        {
                        }

                        else
                        {
                            wsConsulta.Proxy = proxy;

                            vStrXmlRetorno = wsConsulta.mdfeConsultaMDF(oNFeXml).OuterXml;
                        }

                        break;
                        #endregion
                }


                // Runs for every service; the status call has already saved once with the same
                // suffixes, so this writes that file again.
                GravarXmlRetorno(cFinalArqEnvio + ".xml", cFinalArqRetorno + ".xml");
                array = true;

            }

            catch (Exception ex)
            {
                // The full exception text is saved to erros, and the request file is moved there
                // first by GravarArqErroServico.
                GravarArqErroServico(cFinalArqEnvio + ".xml", cFinalArqRetorno + ".err", ex.ToString());
                array = false;

                ErroRetorno = ex.Message;

                MessageBox.Show(ex.Message);
            }
            return array;
        }
        #endregion

        #region GravarArqErroServico
        /// <summary>
        /// Moves the current request to the erros folder, then writes the error text to
        /// erros/&lt;request base name&gt;&lt;pFinalArqErro&gt;.
        /// </summary>
        public void GravarArqErroServico(string pFinalArqEnvio, string pFinalArqErro, string cErro)
        {
            // The base name is extracted after the move; the path string is unchanged, so
            // ExtrairNomeArq still works.
            MoveArqErro(vXmlNfeDadosMsg);
            string arqerr = path_ + "mdfe/erros/" + ExtrairNomeArq(vXmlNfeDadosMsg, pFinalArqEnvio) + pFinalArqErro;
            StreamWriter SW_2 = System.IO.File.CreateText(arqerr);
            SW_2.Write(cErro);
            SW_2.Close();
        }
        #endregion

        #region MoveArqErro
        /// <summary>
        /// Moves a request into mdfe/erros, replacing a file of the same name; when the folder does
        /// not exist the request is deleted instead.
        /// </summary>
        private void MoveArqErro(string cArquivo)
        {
            FileInfo fi = new FileInfo(cArquivo);

            // The target name keeps the base name and its ".xml", which requires the path to
            // contain ".xml" for ExtrairNomeArq.
            if (System.IO.Directory.Exists(path_ + "mdfe/erros"))
            {
                string tFinal = path_ + "mdfe/erros/" + ExtrairNomeArq(cArquivo, ".xml") + ".xml";
                if (File.Exists(tFinal))
                {
                    FileInfo fin = new FileInfo(tFinal);
                    fin.Delete();
                }
                try
                {
                    fi.MoveTo(tFinal);
                }
                catch { }
            }

            else
            {
                // Without an erros folder the request file is deleted rather than kept.
                fi.Delete();
            }
            
        }
        #endregion

        #region ExtrairNomeArq
        /// <summary>
        /// Returns the file name between the last "/" and the first case-insensitive match of
        /// pFinalArq. For "mdfe/envio/000000123-env-sinc.xml" with "-env-sinc.xml" it returns
        /// "000000123". Backslashes are not treated as separators, and a missing suffix makes
        /// Substring throw.
        /// </summary>
        public string ExtrairNomeArq(string pPastaArq, string pFinalArq)
        {
            int Inicio = 0;
            int Final = 0;

            // Each hit jumps the index to that slash, so the loop ends with Final just after the
            // last "/"; with no slash Final stays 0.
            for (int i = 0; i < pPastaArq.Length; i++)
            {
                Inicio = pPastaArq.IndexOf("/", i);
                if (Inicio >= 0)
                {
                    i = Inicio;
                    Final = Inicio + 1;
                } 
                else 
                {
                    break;
                }
            }

            // The suffix is searched from the start, so a suffix that also appears earlier in the
            // path would cut the name too soon.
            int Fim = pPastaArq.ToUpper().IndexOf(pFinalArq.ToUpper());

            string vNomeArq = pPastaArq.Substring(Final, Fim - Final);

            return vNomeArq;
        }
        #endregion

        #region Status Servico

        /// <summary>
        /// Sets the certificate, environment, state and emission type from the arguments, then runs
        /// the status check and returns its message.
        /// </summary>
        public string consulta_status(int tp_emit, int ambiente, int uf)
        {
            this.oCertificado = this.pega_certificado();
            this.vAmbiente = ambiente;
            this.vUF = uf;
            this.TpEmis = tp_emit;

            return this.VerStatusServico();

        }

        #region VerStatusServico

        /// <summary>
        /// Returns the xMotivo text of the status reply, or a default failure message when no reply
        /// file exists. The reply file is deleted after reading.
        /// </summary>
        public string VerStatusServico()
        {
            string vRetorno = "Ocorreu uma falha ao tentar obter a situação do serviço. Aguarde um momento e tente novamente.";
            // StatusServico builds the request again and sets vArqXMLRetorno, which is read below.
            vXmlNfeDadosMsg = CriarArqXMLStatusServico();

            this.StatusServico();

            // The first xMotivo element's text is taken; the following Read moves onto its text
            // node.
            if (System.IO.File.Exists(vArqXMLRetorno))
            {
                System.Xml.XmlTextReader vReader = new System.Xml.XmlTextReader(vArqXMLRetorno);
                vReader.DtdProcessing = DtdProcessing.Prohibit;
                while (vReader.Read())
                {
                    if (vReader.NodeType == XmlNodeType.Element)
                    {
                        if (vReader.Name == "xMotivo")
                        {
                            vReader.Read();
                            vRetorno = vReader.Value;
                            break;
                        }
                    }
                }
                vReader.Close();
                // The reply is deleted once read, so each status check leaves no file in retorno.
                System.IO.FileInfo fi = new System.IO.FileInfo(vArqXMLRetorno);
                fi.Delete();
            }

            return vRetorno;
        }
        #endregion

        #region StatusServico
        /// <summary>
        /// Builds a status request file, sets up the status client with the certificate and header,
        /// and calls the production or homologation endpoint; EnderecoServico receives the key
        /// "url_mdfe" and a default address.
        /// </summary>
        public void StatusServico()
        {
            // vXmlNfeDadosMsg must name this file, since acessa_sefaz reads it and the reply is
            // named after it.
            this.vXmlNfeDadosMsg = CriarArqXMLStatusServico();

            this.wsStatusMDFeCabeca = new nota.wsMDFeStatus.mdfeCabecMsg();
            this.wsStatusMDFe = new nota.wsMDFeStatus.MDFeStatusServico();

            this.wsStatusMDFe.ClientCertificates.Add(this.oCertificado);

            this.wsStatusMDFe.mdfeCabecMsgValue = wsStatusMDFeCabeca;
            this.wsStatusMDFeCabeca.cUF = vUF.ToString();
            this.wsStatusMDFeCabeca.versaoDados = cVersaoDados;

            // vAmbiente 1 selects production; every other value selects homologation.
            if (vAmbiente == 1)
                this.wsStatusMDFe.Url = utilitarios.EnderecoServico("url_mdfe", "https://mdfe.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx");
            else
                this.wsStatusMDFe.Url = utilitarios.EnderecoServico("url_mdfe", "https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeStatusServico/MDFeStatusServico.asmx");

            // On success the request is deleted and old status files in erros are cleared.
            if (acessa_sefaz("STATUS", "-ped-sta", "-sta", "N"))
            {
                MoveDeleteArq(this.vPastaXMLEnvio, this.vXmlNfeDadosMsg, "D");
                DeletarArqXMLErro(this.vPastaXMLErro, "-sta -ped-sta", "STATUS");
            }
        }
        #endregion

        #region CriarArqXMLStatusServico
        /// <summary>
        /// Writes a consStatServMDFe request to envio, named with a timestamp and "-ped-sta.xml",
        /// and returns its path.
        /// </summary>
        private string CriarArqXMLStatusServico()
        {
            //Montar string XML
            StringBuilder XmlNFeStatus = new StringBuilder();

            XmlNFeStatus.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            XmlNFeStatus.Append("<consStatServMDFe versao=\"" + cVersaoDados + "\" xmlns=\"http://www.portalfiscal.inf.br/mdfe\">");
            XmlNFeStatus.Append("<tpAmb>" + vAmbiente.ToString() + "</tpAmb>");
            XmlNFeStatus.Append("<xServ>STATUS</xServ>");
            XmlNFeStatus.Append("</consStatServMDFe>");

            // "hh" is the 12-hour clock, and the timestamp takes 15 characters; DeletarArqXMLErro
            // looks for the suffix at position 15 for that reason.
            string vArqErro = vPastaXMLEnvio + "/" + DateTime.Now.ToString("yyyyMMddThhmmss") + "-ped-sta.xml";
            System.IO.StreamWriter SW_2 = System.IO.File.CreateText(vArqErro);
            SW_2.Write(XmlNFeStatus.ToString());
            SW_2.Close();

            return vArqErro;
        }
        #endregion

        #region MoveDeleteArq
        /// <summary>
        /// Option "M" moves the file into a yyyyMM subfolder of caminho_, replacing a file of the
        /// same name; option "D" deletes it. Other values do nothing.
        /// </summary>
        public void MoveDeleteArq(string caminho_, string cArquivo, string cOpcao)
        {
            FileInfo fi = new FileInfo(cArquivo);
            if (cOpcao == "M")
            {
                // The month folder uses the current date, so a file is filed under the month in
                // which it is moved.
                string cAnomes = caminho_ + "/" + DateTime.Now.ToString("yyyyMM");
                if (!Directory.Exists(cAnomes))
                {
                    Directory.CreateDirectory(cAnomes);
                }
                if (Directory.Exists(cAnomes))
                {
                    // A missing source file makes MoveTo throw, and the exception reaches the
                    // caller.
                    string tFinal = cAnomes + "/" + ExtrairNomeArq(cArquivo, ".xml") + ".xml";
                    if (File.Exists(tFinal))
                    {
                        FileInfo fin = new FileInfo(tFinal);

                        fin.Delete();
                    }
                    fi.MoveTo(tFinal);
                }
                else
                {
                }
            }
            else if (cOpcao == "D")
            {
                // FileInfo.Delete does nothing when the file is missing.
                fi.Delete();
            }
        }
        #endregion

        #region DeletarArqXMLErro
        /// <summary>
        /// Deletes files in a folder whose names match nome_arq at fixed positions, one rule per
        /// tipo_erro. Names shorter than 15 characters are skipped; any exception stops the loop
        /// and is shown in a message.
        /// </summary>
        public void DeletarArqXMLErro(string caminho_, string nome_arq, string tipo_erro)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(caminho_);

                FileInfo[] rgFiles = di.GetFiles();
                if (rgFiles.Length != 0)
                {
                    foreach (FileInfo fi in rgFiles)
                    {
                        // Names shorter than 15 characters would make the Substring calls below
                        // throw.
                        if (fi.Name.Length < 15)
                            continue;

                        switch (tipo_erro)
                        {
                            case "ENVIO":
                                // A 52-character name matches when its characters 25 to 33 equal
                                // the nine-digit number; in an access key those positions hold the
                                // manifest number.
                                if (fi.Name.Length == 52)
                                {
                                    if (nome_arq == fi.Name.Substring(25, 9).PadLeft(9, '0'))
                                        fi.Delete();
                                }
                                break;
                            // Lot files start with the 15-digit lot number, which is compared
                            // directly.
                            case "LOTE":
                                if (nome_arq == fi.Name.Substring(0, 15).PadLeft(15, '0'))
                                    fi.Delete();
                                break;
                            // nome_arq "-sta -ped-sta" gives "-sta" at 0 and "-ped-sta" at 5; both
                            // are compared at position 15, right after the 15-character timestamp
                            // of status files.
                            case "STATUS":
                                if ((nome_arq.Substring(0, 4) == fi.Name.Substring(15, 4)) || (nome_arq.Substring(5, 8) == fi.Name.Substring(15, 8)))
                                    fi.Delete();
                                break;
                            // nome_arq "-ped-rec -pro-rec ..." gives "-ped-rec" at 0 and
                            // "-pro-rec" at 9, compared at position 15, after a 15-digit receipt.
                            case "RECIBO_PEDIDO":
                                if ((nome_arq.Substring(0, 8) == fi.Name.Substring(15, 8)) || (nome_arq.Substring(9, 8) == fi.Name.Substring(15, 8)))
                                    fi.Delete();
                                break;
                            // The first 19 characters are compared, the 15-digit lot number plus
                            // "-rec".
                            case "RECIBO":
                                if (nome_arq == fi.Name.Substring(0, 19))
                                    fi.Delete();
                                break;
                            case "CANCELAMENTO":
                                if (nome_arq.Length > 43)
                                    if ((nome_arq.Substring(0, 4) == fi.Name.Substring(44, 4)) || (nome_arq.Substring(5, 8) == fi.Name.Substring(44, 8)))
                                        fi.Delete();
                                break;
                            case "ENCERRAMENTO":
                                if (nome_arq.Length > 43)
                                    if ((nome_arq.Substring(0, 4) == fi.Name.Substring(44, 4)) || (nome_arq.Substring(5, 8) == fi.Name.Substring(44, 8)))
                                        fi.Delete();
                                break;
                            case "INUTILIZACAO":
                                if ((nome_arq.Substring(0, 4) == fi.Name.Substring(39, 4)) || (nome_arq.Substring(5, 8) == fi.Name.Substring(39, 8)))
                                    fi.Delete();
                                break;
                            case "CONSULTA":
                                if ((nome_arq.Substring(0, 4) == fi.Name.Substring(44, 4)) || (nome_arq.Substring(5, 8) == fi.Name.Substring(44, 8)))
                                    fi.Delete();
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region MontaXLM_enviados_protocolo
        /// <summary>
        /// Wraps the manifest in enviados/yyyyMM/&lt;key&gt;.xml and the protMDFe in
        /// estrutura_retorno into one mdfeProc document, saves it as &lt;key&gt;-procMDFe.xml, and
        /// deletes the separate manifest. The manifest must already be in that folder, which
        /// EnvioSincrono or Recepcao handles.
        /// </summary>
        private void MontaXLM_enviados_protocolo(string caminho_, string chave_)
        {
            string arquivo = null;

            XmlDocument doc_xml = new XmlDocument();
            XmlDocument doc1 = new XmlDocument();
            XmlDocument doc2 = new XmlDocument();

            arquivo = caminho_ + "/" + chave_ + "-procMDFe.xml";

            // The root uses the MDF-e namespace and version 3.00, and both parts are imported as
            // child nodes.
            doc_xml.LoadXml("<?xml version=\"1.0\" encoding=\"UTF-8\"?><mdfeProc xmlns=\"http://www.portalfiscal.inf.br/mdfe\" versao=\"3.00\"></mdfeProc>");

            try
            {
                // A missing manifest file throws here, and the exception reaches the caller
                // through the rethrow below.
                doc1.Load(caminho_ + "/" + chave_ + ".xml");
                System.Xml.XmlNode mdfe = doc_xml.ImportNode(doc1.DocumentElement, true);
                doc_xml.DocumentElement.AppendChild(mdfe);

                // estrutura_retorno must hold well-formed XML, so ProtocolaXML has to run first.
                doc2.LoadXml(estrutura_retorno);                
                System.Xml.XmlNode rec = doc_xml.ImportNode(doc2.DocumentElement, true);
                doc_xml.DocumentElement.AppendChild(rec);

                // The combined XML is kept in memory for the database update, even if saving it
                // below fails.
                xml_protocolado = doc_xml.InnerXml;

                try
                {
                    // UTF8Encoding(false) writes the file without a byte order mark.
                    System.Xml.XmlTextWriter WriteXmlEnviaNFe = new System.Xml.XmlTextWriter(arquivo, new System.Text.UTF8Encoding(false));
                    doc_xml.Save(WriteXmlEnviaNFe);
                    WriteXmlEnviaNFe.Close();

                    // The plain manifest is deleted only after the combined file was saved.
                    FileInfo fi = new FileInfo(caminho_ + "/" + chave_ + ".xml");
                    if (fi.Exists)
                        fi.Delete();
                   
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Problemas ao salvar arquivo de retorno !!!\n\n" + ex.Message, "ATENÇÃO !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            catch { throw; }
        }
        #endregion      

        #region ConsultaProtocolo

        /// <summary>
        /// Polls the receipt for up to four rounds, waiting 5 seconds before each, and handles the
        /// first reply whose status is not 105 like EnviaMDFeSefaz does. Returns false on
        /// connection errors, refusal, an unsaved update, or when all four rounds still return 105.
        /// </summary>
        public bool ConsultaProtocolo(string numero_recibo, int numero_lote)
        {
            bool array = true;
            string mensagem = "";
            string mensagem2 = "";
            // Four rounds of Thread.Sleep(5000) block the calling thread for up to 20 seconds.
            for (int i = 0; i < 4; i++)
            {
                System.Threading.Thread.Sleep(5000);
                RetRecepcao(numero_recibo);
                if (!string.IsNullOrEmpty(ErroRetorno))
                {
                    array = false;
                    MessageBox.Show("Problemas ao tentar acessar a SEFAZ !!!\n\n" + ErroRetorno, "ERRO !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                }

                // RetRecepcao saves the reply under the receipt as given, so this path finds it
                // only when the receipt already has 15 digits.
                string arquivo = AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe/retorno/" + numero_recibo.PadLeft(15, '0') + "-pro-rec.xml";
                DataSet resultado = new DataSet();
                resultado.ReadXml(arquivo);

                // Status 105 falls through to the next round; any other value is handled once and
                // the loop ends.
                if (resultado.Tables["retConsReciMDFe"].Rows[0]["cStat"].ToString() != "105")
                {
                    long retorno = 0;
                    // Clears erros files whose first 19 characters equal the 15-digit lot number
                    // plus "-rec".
                    DeletarArqXMLErro(this.vPastaXMLRetorno, numero_lote.ToString().PadLeft(15, '0') + "-rec", "RECIBO");

                    // Here the batch-level status 104 leads to infProt handling; the infProt
                    // status rules match those in EnviaMDFeSefaz.
                    if (resultado.Tables["retConsReciMDFe"].Rows[0]["cStat"].ToString() == "104")
                    {
                        #region Atualiza as informações da tabela de calculos.
                        try
                        {
                            switch (resultado.Tables["infProt"].Rows[0]["cStat"].ToString())
                            {
                                case "100":
                                    ProtocolaXML(resultado, arquivo);
                                    Md_01_00.md_01_00.ErroEnvio = "";

                                    mensagem = "UPDATE nota_calculos SET nome_calculo = '" + Md_01_00.md_01_00.CriaCampoNomeCalculo() + "', percentual = 3, descricao = '" + xml_protocolado.Replace("'", "''") + "' WHERE empresa_id =" + Empresa.ToString() + " AND tipo_nota = 12 AND numero =" + mdfe_gerando.ToString();
                                    mensagem2 = "Não foi possível salvar a nota protocolada";
                                    array = true;
                                    break;
                                case "204":
                                    string recibo = "";
                                    int inicio1 = resultado.Tables["infProt"].Rows[0]["xMotivo"].ToString().IndexOf("[");
                                    int fim1 = resultado.Tables["infProt"].Rows[0]["xMotivo"].ToString().IndexOf("]");
                                    recibo = resultado.Tables["infProt"].Rows[0]["xMotivo"].ToString().Substring(inicio1 + 1, (fim1 - inicio1) - 1).Replace("nRec:", "").Trim();
                                    Md_01_00.md_01_00.recibo_mdfe = recibo;

                                    RetRecepcao(recibo);

                                    arquivo = AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe/retorno/" + recibo.PadLeft(15, '0') + "-pro-rec.xml";
                                    resultado = new DataSet();
                                    resultado.Clear();
                                    resultado.ReadXml(arquivo);
                                    ProtocolaXML(resultado, arquivo);

                                    mensagem = "UPDATE nota_calculos SET nome_calculo = '" + Md_01_00.md_01_00.CriaCampoNomeCalculo() + "', percentual = 3, descricao = '" + xml_protocolado.Replace("'", "''") + "' WHERE tipo_nota = 12 AND empresa_id = " + Empresa.ToString() + " AND numero = " + mdfe_gerando.ToString();
                                    mensagem2 = "O MDFe já está no SEFAZ, foi feita uma tentativa de protocalar o MDF-e mas foi mal sucedida! Tente novamente!";
                                    array = true;
                                    break;

                                default:
                                    MoveArquivo(resultado.Tables["infProt"].Rows[0]["chMDFe"].ToString());
                                    MessageBox.Show(resultado.Tables["infProt"].Rows[0]["cStat"].ToString() + " - " + resultado.Tables["infProt"].Rows[0]["xMotivo"].ToString(), "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);

                                    Md_01_00.md_01_00.ErroEnvio = resultado.Tables["infProt"].Rows[0]["cStat"].ToString() + " - " + resultado.Tables["infProt"].Rows[0]["xMotivo"].ToString();

                                    mensagem = "UPDATE nota_calculos SET nome_calculo = '" + Md_01_00.md_01_00.CriaCampoNomeCalculo() + "'  WHERE tipo_nota = 12 AND empresa_id = " + Empresa.ToString() + " AND numero = " + mdfe_gerando.ToString();
                                    mensagem2 = "Ocorreu um erro no momento de salvar o MDFe com problema de transmissão!";
                                    array = false;
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                        try
                        {
                            retorno = this.ConsultaSQL.RetornaUpdate(mensagem);
                            if (retorno == 0)
                                throw new Exception("Erro de atualização: ");

                        }
                        catch (Exception ex)
                        {
                            array = false;
                            MessageBox.Show(mensagem2 + "\n\n" + ex.Message, "ERRO !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        Md_01_00.md_01_00.txtMDFe_PreviewKeyDown(new object(), new PreviewKeyDownEventArgs(Keys.Return));
                        #endregion
                    }
                    else
                    {

                        // The column name is "xmotivo" in lowercase; DataTable column lookup is
                        // case-insensitive when there is no exact match, so the xMotivo value is
                        // found.
                        ErroRetorno = resultado.Tables["retConsReciMDFe"].Rows[0]["xmotivo"].ToString();

                        MessageBox.Show(ErroRetorno, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        Md_01_00.md_01_00.estornarCTe();


                        return false;

                    }
                    // Reached after handling one non-105 reply, so no more rounds are run.
                    break;
                }
                // After the fourth round still returns 105, the user is told to try again later.
                if (i == 3)
                {
                    MessageBox.Show("Lote em Processamento! Tente novamente mais tarde", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    array = false;
                }
            }
            return array;
        }
        #endregion
        #region ProtocolaXML
        /// <summary>
        /// Builds a protMDFe fragment from the first infProt row of the reply, writes the
        /// protocolled manifest file, and deletes the reply file it came from. The values are
        /// inserted into the markup unescaped.
        /// </summary>
        public void ProtocolaXML(DataSet dts_temp, string arq_retorno)
        {           

            // The fragment is kept in estrutura_retorno because MontaXLM_enviados_protocolo reads
            // it from there.
            estrutura_retorno = "<protMDFe versao=\"3.00\" xmlns=\"http://www.portalfiscal.inf.br/mdfe\">";
            estrutura_retorno += "<infProt>";

            estrutura_retorno += "<tpAmb>" + dts_temp.Tables["infProt"].Rows[0]["tpAmb"].ToString() + "</tpAmb>";
            estrutura_retorno += "<verAplic>" + dts_temp.Tables["infProt"].Rows[0]["verAplic"].ToString() + "</verAplic>";
            estrutura_retorno += "<chMDFe>" +  dts_temp.Tables["infProt"].Rows[0]["chMDFe"].ToString() + "</chMDFe>";
            estrutura_retorno += "<dhRecbto>" +  dts_temp.Tables["infProt"].Rows[0]["dhRecbto"].ToString() + "</dhRecbto>";
            estrutura_retorno += "<nProt>" +  dts_temp.Tables["infProt"].Rows[0]["nProt"].ToString() + "</nProt>";
            estrutura_retorno += "<digVal>" +  dts_temp.Tables["infProt"].Rows[0]["digVal"].ToString() + "</digVal>";
            estrutura_retorno += "<cStat>" +  dts_temp.Tables["infProt"].Rows[0]["cStat"].ToString() + "</cStat>";
            estrutura_retorno += "<xMotivo>" +  dts_temp.Tables["infProt"].Rows[0]["xMotivo"].ToString() + "</xMotivo>";

            estrutura_retorno += "</infProt>";
            estrutura_retorno += "</protMDFe>";

            //Copia XML autorizado para a Pasta enviados
            string cAno = AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe/enviados/" + DateTime.Now.ToString("yyyyMM");
            // The manifest is looked up in this month's enviados folder under the chMDFe from the
            // reply.
            this.MontaXLM_enviados_protocolo(cAno, dts_temp.Tables["infProt"].Rows[0]["chMDFe"].ToString());

            // The reply file is deleted only after the protocolled file was written; an exception
            // above leaves it in place.
            FileInfo fi = new FileInfo(arq_retorno);

            fi.Delete();

        }
        
        #endregion
        /// <summary>
        /// Reloads the certificate and takes environment, state code and emission type from the
        /// form, in the form EnvioSincrono and the other service calls expect.
        /// </summary>
        public void ColocaConfigClassMDFe()
        {
            oCertificado = pega_certificado();
            // A checked homologation button gives 2, otherwise 1.
            vAmbiente = Md_01_00.md_01_00.rbHomo.Checked == true ? 2 : 1;
            // The state code is the first two digits of codigo_municipio for the emitter state
            // label.
            vUF = Convert.ToInt16(Md_01_00.md_01_00.nfe.codigo_municipio(Md_01_00.md_01_00.lblUFEmitente.Text).ToString().Substring(0,2));
            // The first character of the emission type combo must be a digit or Convert.ToInt16
            // throws.
            TpEmis = Convert.ToInt16(Md_01_00.md_01_00.cbTipoEmissao.Text.Substring(0,1));
        }
        

        #region Gerar Lote
        /// <summary>
        /// Wraps one signed manifest in an enviMDFe batch with the lot number, saves it to
        /// mdfe/lotes/&lt;lot&gt;-env-lot.xml, and sets vXmlNfeDadosMsg to that file for the send.
        /// </summary>
        public void GerarLote(string string_xml, int numero_lote)
        {
            // Everything from "<MDFe" to the end is kept, which drops any XML declaration; text
            // without "<MDFe" makes Substring throw.
            int pos_ini = string_xml.IndexOf("<MDFe");
            int pos_fim = string_xml.Length - pos_ini;

            string pedNFe = string_xml.Substring(pos_ini, pos_fim);

            string vXml = string.Empty;
            vXml += "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
            vXml += "<enviMDFe xmlns=\"http://www.portalfiscal.inf.br/mdfe\" versao=\"" + cVersaoDados + "\">";
            // The lot id is padded to 15 digits, so lot 7 becomes "000000000000007"; the file name
            // uses the same padding.
            vXml += "<idLote>" + numero_lote.ToString().PadLeft(15, '0') + "</idLote>";
            vXml += pedNFe;
            vXml += "</enviMDFe>";

            string arq_xml = path_ + "mdfe/lotes/" + numero_lote.ToString().PadLeft(15, '0') + "-env-lot.xml";
            System.IO.StreamWriter SW_2 = System.IO.File.CreateText(arq_xml);
            SW_2.Write(vXml);
            SW_2.Close();

            // Built from vPastaXMLLotes, which names the same folder as the path written above.
            vXmlNfeDadosMsg = vPastaXMLLotes + "/" + numero_lote.ToString().PadLeft(15, '0') + "-env-lot.xml";
        }
        #endregion
        #region EnvioSincrono

        /// <summary>
        /// Saves the XML as envio/&lt;number&gt;-env-sinc.xml, points the synchronous client at the
        /// production or homologation endpoint, and sends it. On success envio/&lt;key&gt;.xml
        /// moves to enviados/yyyyMM and matching erros files are cleared; on failure the request
        /// goes to erros.
        /// </summary>
        public void EnvioSincrono(string string_xml, string form)
        {
            // A new client and header are created for every send so header values from an earlier
            // call are not reused.
            wsRecSincrona = new nota.wsRecSincrona.MDFeRecepcaoSinc();
            wsRecSincrona.mdfeCabecMsgValue = new nota.wsRecSincrona.mdfeCabecMsg();
            wsRecSincrona.mdfeCabecMsgValue.cUF = vUF.ToString();
            wsRecSincrona.mdfeCabecMsgValue.versaoDados = cVersaoDados;

            vXmlNfeDadosMsg = string_xml;

            // The request file is named after the form's manifest number padded to nine digits;
            // that number also names the reply "-rec.xml".
            vXmlNfeDadosMsg = vPastaXMLEnvio + "/" + Md_01_00.md_01_00.numero_mdfe.ToString().PadLeft(9, '0') + "-env-sinc.xml";
            System.IO.StreamWriter SW_2 = System.IO.File.CreateText(vXmlNfeDadosMsg);
            SW_2.Write(string_xml);
            SW_2.Close();
            
            if (vAmbiente == 1)
                wsRecSincrona.Url = utilitarios.EnderecoServico("url_mdfe", "https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoSinc/MDFeRecepcaoSinc.asmx");
            else
                wsRecSincrona.Url = utilitarios.EnderecoServico("url_mdfe", "https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoSinc/MDFeRecepcaoSinc.asmx");

            // acessa_sefaz reads the request from this file because the type is "N".
            if (acessa_sefaz("RECEPCAOSYNC", "-env-sinc", "-rec", "N"))
            {
                // The move runs only after a successful call, so a failed send leaves
                // envio/<key>.xml where EnviaMDFeSefaz can find it again.
                MoveDeleteArq(vPastaXMLEnviados, vPastaXMLEnvio + "/" + chave_acesso + ".xml", "M");
                DeletarArqXMLErro(vPastaXMLErro + "/", Md_01_00.md_01_00.numero_mdfe.ToString().PadLeft(9, '0'), "ENVIO");
            }

            else
            {
                // vXmlNfeDadosMsg is still the "-env-sinc" request here, so that is the file moved
                // to erros.
                MoveArqErro(vXmlNfeDadosMsg);
            }
        }


        #endregion

        #region Recepcao
        /// <summary>
        /// Batch sending: builds the lot file, sets up the reception client, and sends; on success
        /// moves the manifest and the lot to their monthly folders and clears matching erros files.
        /// </summary>
        public void Recepcao(string string_xml, int numero_lote, string Formulario)
        {
            Md_01_00.md_01_00.nfe.oCertificado = pega_certificado();
            // GerarLote sets vXmlNfeDadosMsg to the lot file, which acessa_sefaz then reads.
            GerarLote(string_xml, numero_lote);

            this.wsRecepcaoCabeca = new nota.wsMDFeRecepcao.mdfeCabecMsg();
            this.wsRecepcao = new nota.wsMDFeRecepcao.MDFeRecepcao();
            
            this.wsRecepcaoCabeca.cUF = vUF.ToString();
            this.wsRecepcaoCabeca.versaoDados = cVersaoDados;
            this.wsRecepcao.ClientCertificates.Add(this.oCertificado);
            this.wsRecepcao.mdfeCabecMsgValue = wsRecepcaoCabeca;

            if (vAmbiente == 1)
                this.wsRecepcao.Url = utilitarios.EnderecoServico("url_mdfe", "https://mdfe.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx");
            else
                this.wsRecepcao.Url = utilitarios.EnderecoServico("url_mdfe", "https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFerecepcao/MDFeRecepcao.asmx");

            // The reply is saved as retorno/<lot>-rec.xml, from the lot file name with "-env-lot"
            // replaced.
            if (acessa_sefaz("RECEPCAO", "-env-lot", "-rec", "N"))
            {
                MoveDeleteArq(vPastaXMLEnviados, vPastaXMLEnvio + "/" + chave_acesso + ".xml", "M");
                DeletarArqXMLErro(vPastaXMLErro + "/", Md_01_00.md_01_00.numero_mdfe.ToString().PadLeft(9, '0'), "ENVIO");
                // The lot file moves to lotes/yyyyMM.
                MoveDeleteArq(vPastaXMLLotes, vXmlNfeDadosMsg, "M");
                DeletarArqXMLErro(vPastaXMLErro, numero_lote.ToString().PadLeft(15, '0'), "LOTE");
            }

            else
            {
                // On failure the lot file is moved to erros.
                MoveArqErro(vXmlNfeDadosMsg);
            }
        }
        #endregion

        /// <summary>
        /// Moves every XML under enviados, in all subfolders, with a 52-character name whose
        /// characters 25 to 33 match the manifest number in the key, to erros/mdfes.
        /// </summary>
        private void MoveArquivo(string xChave)
        {
            DirectoryInfo di = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe/enviados");

            // Searches subfolders too, since sent files are kept in yyyyMM folders.
            FileInfo[] rgFiles = di.GetFiles("*.xml", SearchOption.AllDirectories);
            if (rgFiles.Length != 0)
            {
                foreach (FileInfo fi in rgFiles)
                {
                    // Only names of exactly 52 characters are compared, and the number comes from
                    // the key's characters 25 to 33.
                    if (fi.Name.Length == 52)
                    {
                        if (xChave.Substring(25, 9).PadLeft(9, '0') == fi.Name.Substring(25, 9).PadLeft(9, '0'))
                            fi.MoveTo(AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe/erros/mdfes/" + fi.Name);
                    }
                }
            }
        }
        
        #region RetRecepcao
        /// <summary>
        /// Asks for the result of a receipt: writes the consReciMDFe request, calls the reply
        /// service, and saves its answer as retorno/&lt;receipt&gt;-pro-rec.xml. Callers then read
        /// that file themselves.
        /// </summary>
        public void RetRecepcao(string recibo_)
        {
            // The request file name has the receipt and "-ped-rec.xml", which GravarXmlRetorno
            // turns into "-pro-rec.xml".
            vXmlNfeDadosMsg = CriarArqXMLRetRecepcao(recibo_);

            this.wsRetRecepcaoCabeca = new nota.wsMDFeRetRecepcao.mdfeCabecMsg();
            this.wsRetRecepcao = new nota.wsMDFeRetRecepcao.MDFeRetRecepcao();
            this.wsRetRecepcaoCabeca.cUF = vUF.ToString();
            this.wsRetRecepcaoCabeca.versaoDados = cVersaoDados;
            this.wsRetRecepcao.ClientCertificates.Add(this.oCertificado);
            this.wsRetRecepcao.mdfeCabecMsgValue = wsRetRecepcaoCabeca;

            if (vAmbiente == 1)
                this.wsRetRecepcao.Url = utilitarios.EnderecoServico("url_mdfe", "https://mdfe.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx");
            else
                this.wsRetRecepcao.Url = utilitarios.EnderecoServico("url_mdfe", "https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRetRecepcao/MDFeRetRecepcao.asmx");

            // On success the request is deleted and erros files with the request and reply
            // suffixes are cleared.
            if (acessa_sefaz("RET_RECEPCAO", "-ped-rec", "-pro-rec", "N"))
            {
                MoveDeleteArq(vPastaXMLEnvio, vXmlNfeDadosMsg, "D");
                DeletarArqXMLErro(vPastaXMLErro, "-ped-rec -pro-rec " + recibo_ + "-rec", "RECIBO_PEDIDO");
            }
        }
        #endregion

        #region CriarArqXMLRetRecepcao
        /// <summary>
        /// Writes a consReciMDFe request for the receipt to envio/&lt;receipt&gt;-ped-rec.xml and
        /// returns that path.
        /// </summary>
        private string CriarArqXMLRetRecepcao(string recibo_)
        {
            //Montar string XML
            string XmlRetRecepcao = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><consReciMDFe versao=\"3.00\" xmlns=\"http://www.portalfiscal.inf.br/mdfe\"><tpAmb>" + vAmbiente.ToString() + "</tpAmb><nRec>" + recibo_ + "</nRec></consReciMDFe>";

            // The receipt is used as given in the name, without padding.
            string vArqErro = vPastaXMLEnvio + "/" + recibo_ + "-ped-rec.xml";
            System.IO.StreamWriter SW_2 = System.IO.File.CreateText(vArqErro);
            SW_2.Write(XmlRetRecepcao);
            SW_2.Close();

            return vArqErro;
        }
        #endregion

        #endregion 

        #region Funcoes Genericas

        #region busca estado
        /// <summary>
        /// Maps a two-digit IBGE state code to its abbreviation; any other code gives an empty
        /// string.
        /// </summary>
        public string BuscaSiglaEstado(string codigo)
        {
            string estado = "";
            switch (codigo)
            {
                case "11": { estado = "RO"; } break;//Rondônia
                case "12": { estado = "AC"; } break; //Acre
                case "13": { estado = "AM"; } break;//Amazonas
                case "14": { estado = "RR"; } break;//Roraima
                case "15": { estado = "PA"; } break;//Pará
                case "16": { estado = "AP"; } break;//Amapá
                case "17": { estado = "TO"; } break;//Tocantins
                case "21": { estado = "MA"; } break;//Maranhão
                case "22": { estado = "PI"; } break;//Piauí
                case "23": { estado = "CE"; } break;//Ceará
                case "24": { estado = "RN"; } break;//Rio Grande do Norte
                case "25": { estado = "PB"; } break;//Paraíba
                case "26": { estado = "PE"; } break;//Pernambuco
                case "27": { estado = "AL"; } break;//Alagoas
                case "28": { estado = "SE"; } break;//Sergipe
                case "29": { estado = "BA"; } break;//Bahia
                case "31": { estado = "MG"; } break;//Minas Gerais
                case "32": { estado = "ES"; } break;//Espírito Santo
                case "33": { estado = "RJ"; } break;//Rio de Janeir
                case "35": { estado = "SP"; } break;//São Paulo
                case "41": { estado = "PR"; } break;//Paraná
                case "42": { estado = "SC"; } break;//Santa Catarina
                case "43": { estado = "RS"; } break;//Rio Grande do Sul
                case "50": { estado = "MS"; } break;//Mato Grosso do Sul
                case "51": { estado = "MT"; } break;//Mato Grosso
                case "52": { estado = "GO"; } break;//Goiás
                case "53": { estado = "DF"; } break;//Distrito Federal
            }
            // An unknown code returns "", not null.
            return estado;
        }

        #endregion

        #region codigo estado
        /// <summary>
        /// Maps a state abbreviation to its two-digit IBGE code; the match is case-sensitive, and
        /// any other text gives 0.
        /// </summary>
        public int RetornaCodigoEstado(string estado)
        {
            int codigo = 0;
            switch (estado)
            {
                case "AC": { codigo = 12; } break;//Acre
                case "AL": { codigo = 27; } break;//Alagoas
                case "AP": { codigo = 16; } break;//Amapá
                case "AM": { codigo = 13; } break;//Amazonas
                case "BA": { codigo = 29; } break;//Bahia
                case "CE": { codigo = 23; } break;//Ceará
                case "DF": { codigo = 53; } break;//Distrito Federal
                case "GO": { codigo = 52; } break;//Goiás
                case "ES": { codigo = 32; } break;//Espírito Santo
                case "MA": { codigo = 21; } break;//Maranhão
                case "MT": { codigo = 51; } break;//Mato Grosso
                case "MS": { codigo = 50; } break;//Mato Grosso do Sul
                case "MG": { codigo = 31; } break;//Minas Gerais
                case "PA": { codigo = 15; } break;//Pará
                case "PB": { codigo = 25; } break;//Paraíba
                case "PR": { codigo = 41; } break;//Paraná
                case "PE": { codigo = 26; } break;//Pernambuco
                case "PI": { codigo = 22; } break;//Piauí
                case "RJ": { codigo = 33; } break;//Rio de Janeiro
                case "RN": { codigo = 24; } break;//Rio Grande do Norte
                case "RS": { codigo = 43; } break;//Rio Grande do Sul
                case "RO": { codigo = 11; } break;//Rondônia
                case "RR": { codigo = 14; } break;//Roraima
                case "SC": { codigo = 42; } break;//Santa Catarina
                case "SP": { codigo = 35; } break;//São Paulo
                case "SE": { codigo = 28; } break;//Sergipe
                case "TO": { codigo = 17; } break;//Tocantins
            }
            // 0 means the state was not recognised; callers place it directly in SOAP headers.
            return codigo;
        }
        #endregion

        /// <summary>
        /// Turns the 44-digit key into text for a barcode font: 22 two-digit pairs, a check
        /// character, and fixed start and end characters. Keys shorter than 44 characters make
        /// Substring throw.
        /// </summary>
        private string monta_codigo_barras(string chave_)
        {
            string _codigo_barras = string.Empty;
            string codigo_digito_verificador = string.Empty;

            int calculo_codigo_barras = 0;
            int digito_codigo_barras = 0;
            int h = 0;
            // Pair i (counting from 1) adds its value times i to the sum; for a key starting
            // "4324" the first two pairs add 43×1 + 24×2 = 91.
            for (int f = 0; f < 22; f++)
            {
                digito_codigo_barras++;
                calculo_codigo_barras += Convert.ToInt32(chave_.Substring(h, 2)) * digito_codigo_barras;
                // A "00" pair is written as a space rather than the character Convert_ascii would
                // give for 0.
                if (chave_.Substring(h, 2) == "00")
                    _codigo_barras += " ";
                else
                    _codigo_barras += Convert_ascii(Convert.ToInt32(chave_.Substring(h, 2)));


                h += 2;
            }

            // Adding 105 and taking the remainder modulo 103 gives the check value; a total of 300
            // plus 105 is 405, and 405 % 103 = 96, which Convert_ascii maps to character 196.
            calculo_codigo_barras += 105;
            digito_codigo_barras = calculo_codigo_barras % 103;
            codigo_digito_verificador = Convert_ascii(digito_codigo_barras);
            // "Í" and "Î" are characters 205 and 206, the values Convert_ascii gives for 105 and
            // 106.
            _codigo_barras = "Í" + _codigo_barras + codigo_digito_verificador + "Î";

            return _codigo_barras;
        }

        /// <summary>
        /// Maps a barcode value to a font character: 1 to 94 add 32 (17 gives "1"), 95 and above
        /// add 100 (99 gives character 199), and 0 gives character 128.
        /// </summary>
        private string Convert_ascii(int valor_)
        {
            // Negative values are returned unchanged and would make Convert.ToChar throw.
            if (valor_ < 95 && valor_ > 0)
                valor_ += 32;
            else if (valor_ > 94)
                valor_ += 100;
            else if (valor_ == 0)
                valor_ = 128;
            return Convert.ToChar(valor_).ToString();
        }

        #region Situação CT-e

        #region baixar_mdfe
        /// <summary>
        /// Cancels a manifest through event 110111 with sequence 1 and the given protocol and
        /// justification, then reads the reply. The nota_calculos row is updated by status: 135 and
        /// 631 set percentual to 2, anything else stores the error. tipo_emissao and caixa_id are
        /// not read.
        /// </summary>
        public void cancelar_mdfe(int tipo_emissao, int n_mdfe, string chave, string protocolo, string justificativa, int caixa_id)
        {
            vAmbiente = Md_01_00.md_01_00.rbHomo.Checked == true ? 2 : 1;

            oCertificado = pega_certificado();
            // evento returns true only when the call went through; signing errors or a failed call
            // end here silently, with the reason in ErroRetorno.
            bool array = this.evento(chave, 1, "110111", justificativa.Trim(), Welralio.Properties.Settings.Default.SettingCnpj, protocolo);

            if (array)
            {
                try
                {
                    string erro_retorno = this.ErroRetorno;
                    string arquivoXML_saida = this.vArqXMLRetorno;
                    string mensagem = "";

                    System.Data.DataSet dts_temp = new System.Data.DataSet();
                    // vArqXMLRetorno holds the event reply saved by GravarXmlRetorno, named after
                    // the event request.
                    dts_temp.ReadXml(arquivoXML_saida);

                    if (array)
                    {
                        // The status is read from the infEvento table that ReadXml creates from
                        // the reply.
                        switch (dts_temp.Tables["infEvento"].Rows[0]["cStat"].ToString())
                        {
                            #region caso em que cancelou!
                            case "135":
                                string caminho = System.IO.Path.Combine(vPastaXMLEnviados, DateTime.Now.ToString("yyyyMM"), chave_acesso + "-procMDFe.xml");

                                // percentual 2 is the value MontaDanfe prints as "Cancelado".
                                this.ConsultaSQL.RetornaUpdate("UPDATE nota_calculos SET percentual = 2 WHERE numero = "+ n_mdfe +" and empresa_id = " + Empresa + " and tipo_nota = 12");

                                MessageBox.Show("MDF-e cancelado com sucesso pelo SEFAZ!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);

                                // A notice e-mail is sent through the shared utility only for a
                                // fresh cancellation.
                                utilitarios.EnviarEmail("MDF-e Cancelado com sucesso!", "<b>MDF-e: </b>" + n_mdfe + "<br>", true);

                                break;
                            #endregion
                            #region caso que já no SEFAZ
                            // Status 631 is handled like a success: the database is marked
                            // cancelled, and the message says it had already been cancelled.
                            case "631":
                                string caminho2 = System.IO.Path.Combine(vPastaXMLEnviados, DateTime.Now.ToString("yyyyMM"), chave_acesso + "-procMDFe.xml");

                                this.ConsultaSQL.RetornaUpdate("UPDATE nota_calculos SET percentual = 2 WHERE numero = " + n_mdfe + " and empresa_id = " + Empresa + " and tipo_nota = 12");

                                MessageBox.Show("MDF-e já tinha sido cancelado com sucesso pelo SEFAZ!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);

                                break;
                            #endregion
                            #region erro - cai nessa pois mesmo passando o protocolo pode acontecer erro.
                            // Any other status is stored in ErroEnvio and nome_calculo, and the
                            // database status is left unchanged.
                            default:
                                string caminho1 = System.IO.Path.Combine(vPastaXMLEnviados, DateTime.Now.ToString("yyyyMM"), chave_acesso + "-procMDFe.xml");

                                Md_01_00.md_01_00.ErroEnvio = dts_temp.Tables["infEvento"].Rows[0]["cStat"].ToString() + "-" + dts_temp.Tables["infEvento"].Rows[0]["xMotivo"].ToString();

                                this.ConsultaSQL.RetornaUpdate("UPDATE nota_calculos SET nome_calculo = '" + Md_01_00.md_01_00.CriaCampoNomeCalculo() + "' WHERE numero = " + n_mdfe + " and empresa_id = " + Empresa + " and tipo_nota = 12");

                                MessageBox.Show(Md_01_00.md_01_00.ErroEnvio, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);

                                break;
                                #endregion
                        }
                    }

                    // The field, not the local copy above, names the signed event request, which
                    // is deleted here.
                    try
                    {
                        FileInfo fi = new FileInfo(this.arquivoXML_saida);
                        fi.Delete();
                    }
                    catch { }


                    // Reloads the manifest on the form so the new status shows.
                    Md_01_00.md_01_00.txtMDFe_PreviewKeyDown(Md_01_00.md_01_00.txtMDFe, new PreviewKeyDownEventArgs(Keys.Return));
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Problemas ao tentar salvar dados !!!! \n\n[Erro]\n" + ex.Message, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

        }
        #endregion

        #region baixar mdfe - evento
        /// <summary>
        /// Builds, signs and sends one MDF-e event for the key: 110111 writes a cancellation block
        /// and 110112 a closing block. Returns true only when the event call went through; the
        /// caller reads the reply from vArqXMLRetorno.
        /// </summary>
        public bool evento(string chave_acesso, int nSeqEvento, string tpEvento, string mensagem, string cnpj_cpf, string protocolo)
        {
            try
            {
                vAmbiente = Md_01_00.md_01_00.rbHomo.Checked == true ? 2 : 1;

                // The event Id is "ID" + event type + key + two-digit sequence, so cancelling with
                // sequence 1 gives "ID110111" followed by the 44-digit key and "01".
                string id = "ID";
                id += tpEvento;

                id += chave_acesso.Trim();
                id += nSeqEvento.ToString().PadLeft(2, '0');

                // Accents are removed from the justification before it is written.
                mensagem = utilitarios.RemoverAcentos(mensagem);

                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                System.Xml.XmlTextWriter xmlTXT = new System.Xml.XmlTextWriter(ms, Encoding.UTF8); 
                xmlTXT.WriteStartDocument();
                xmlTXT.WriteStartElement("eventoMDFe");
                xmlTXT.WriteAttributeString("versao", "3.00"); 
                xmlTXT.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/mdfe");

                xmlTXT.WriteStartElement("infEvento");
                xmlTXT.WriteAttributeString("Id", id);
                xmlTXT.WriteElementString("cOrgao", vUF.ToString());
                xmlTXT.WriteElementString("tpAmb", vAmbiente.ToString());

                // An 11-character document is written as CPF, anything else as CNPJ.
                if (cnpj_cpf.Trim().Length == 11)
                    xmlTXT.WriteElementString("CPF", cnpj_cpf.Trim());
                else
                    xmlTXT.WriteElementString("CNPJ", cnpj_cpf.Trim());

                // The offset is fixed at -03:00, or -02:00 when the local clock is in daylight
                // saving time, instead of being read from the time zone.
                string dataHoraEvento = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "-03:00";

                try
                {
                    if (System.DateTime.Now.IsDaylightSavingTime())
                    {
                        dataHoraEvento = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "-02:00";
                    }
                }
                catch { }


                xmlTXT.WriteElementString("chMDFe", chave_acesso.Trim());
                xmlTXT.WriteElementString("dhEvento", dataHoraEvento);
                xmlTXT.WriteElementString("tpEvento", tpEvento);
                xmlTXT.WriteElementString("nSeqEvento", nSeqEvento.ToString());

                //---------------- detEvento ----------------
                xmlTXT.WriteStartElement("detEvento");

                xmlTXT.WriteAttributeString("versaoEvento", "3.00");
                //
                // cancelar
                //
                if (tpEvento == "110111")
                {
                    // The justification has line breaks replaced with spaces so it stays on one
                    // line in xJust.
                    xmlTXT.WriteStartElement("evCancMDFe");
                    xmlTXT.WriteElementString("descEvento", "Cancelamento");
                    xmlTXT.WriteElementString("nProt", protocolo);
                    xmlTXT.WriteElementString("xJust", mensagem.Trim().Replace(Environment.NewLine, " "));
                    xmlTXT.WriteEndElement();
                }

                else if (tpEvento == "110112")
                {
                    // Closing takes its state from the closing state combo and its municipality
                    // from the form field codigo_municipio_carregamento3, and the closing date is
                    // today.
                    nota_eletronica nf_aux = new nota_eletronica();

                    xmlTXT.WriteStartElement("evEncMDFe");
                    xmlTXT.WriteElementString("descEvento", "Encerramento");

                    xmlTXT.WriteElementString("nProt", protocolo);
                    xmlTXT.WriteElementString("dtEnc", DateTime.Now.ToString("yyyy-MM-dd"));
                    // The state code is the first two digits that codigo_municipio returns for the
                    // closing state.
                    xmlTXT.WriteElementString("cUF", nf_aux.codigo_municipio(Md_01_00.md_01_00.cbUFEncerramento.Text).ToString().Substring(0,2));
                    xmlTXT.WriteElementString("cMun", Md_01_00.md_01_00.codigo_municipio_carregamento3);
                    xmlTXT.WriteEndElement();


                }
                xmlTXT.WriteEndElement();


                xmlTXT.WriteEndElement();


                xmlTXT.WriteEndElement();


                // Flush sends the written bytes to the memory stream before it is rewound and read
                // back into a string.
                xmlTXT.Flush();
                // The reader detects the byte order mark the UTF-8 writer added, so the string
                // starts with the XML declaration.
                System.IO.StreamReader sr = new System.IO.StreamReader(ms, Encoding.UTF8, true); //GERA StreamReader
                ms.Seek(0, System.IO.SeekOrigin.Begin); //POSICIONA STREAM NO INICIO
                vXmlNfeDadosMsg = sr.ReadToEnd(); //LÊ STREAM ATÉ O FIM

                string string_xml = vXmlNfeDadosMsg;

                string tipo_evento = "";

                if (tpEvento == "110111")
                    tipo_evento = "-ped-can";
                else
                    tipo_evento = "-ped-enc";


                // The unsigned event is saved first as envio/<key>_<type>-ped-can.xml or
                // -ped-enc.xml, because Assinar works on a file.
                arquivoXML_saida = CriarArqXMLEvento(chave_acesso, vXmlNfeDadosMsg, tpEvento + tipo_evento);

                nota_eletronica nf = new nota_eletronica();

                // Signing uses a new helper and the instance certificate, signing the infEvento
                // element.
                nf.Assinar(arquivoXML_saida, "infEvento", oCertificado);

                // On signing failure the reason goes to ErroRetorno and nothing is sent.
                if (nf.vResultado != 0)
                {
                    ErroRetorno = "Problemas ao assinar XML !!! " + nf.vResultadoString;
                    return false;
                }

                vXmlNfeDadosMsg = vXmlNfeDadosMsg.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "").Replace("<?xml version=\"1.0\" encoding=\"UTF-8\"?>", "");

                xml_evento = vXmlNfeDadosMsg;
                string_xml = nf.vXMLStringAssinado.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
                // The signed text, without its lowercase declaration, overwrites the same file;
                // acessa_sefaz reads it from arquivoXML_saida for type "E".
                arquivoXML_saida = CriarArqXMLEvento(chave_acesso, string_xml, tpEvento + tipo_evento);

                #region enviar!
                // The event client and header are recreated per call with the state code, version
                // 3.00 and the certificate.
                if (nf.vResultado == 0)
                {
                    this.wsRecEventoCabeca = new nota.wsMDFeRecEvento.mdfeCabecMsg();
                    this.wsRecEvento = new nota.wsMDFeRecEvento.MDFeRecepcaoEvento();

                    this.wsRecEventoCabeca.cUF = vUF.ToString();
                    this.wsRecEventoCabeca.versaoDados = "3.00";
                    this.wsRecEvento.ClientCertificates.Add(this.oCertificado);
                    this.wsRecEvento.mdfeCabecMsgValue = wsRecEventoCabeca;

                    if (vAmbiente == 1)
                        this.wsRecEvento.Url = utilitarios.EnderecoServico("url_mdfe", "https://mdfe.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx");
                    else
                        this.wsRecEvento.Url = utilitarios.EnderecoServico("url_mdfe", "https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeRecepcaoEvento/MDFeRecepcaoEvento.asmx");


                    // On success, old erros files for the event type are cleared before returning
                    // true.
                    if (tpEvento == "110111")
                    {
                        if (acessa_sefaz("CANCELAMENTO_EVENTO", "-ped-can", "-can", "E"))
                        {
                            DeletarArqXMLErro(vPastaXMLErro, "-can -ped-can", "CANCELAMENTO");

                            return true;

                        }
                    }

                    else if (tpEvento == "110112")
                    {

                        if (acessa_sefaz("ENCERRAMENTO_EVENTO", "-ped-enc", "-enc", "E"))
                        {

                            DeletarArqXMLErro(vPastaXMLErro, "-enc -ped-enc", "ENCERRAMENTO");

                            return true;
                        }


                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                ErroRetorno = "Problemas ao criar arquivo XML!\n\n[Erro]\n" + ex.Message;
                MessageBox.Show(ErroRetorno, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Reached when the event call failed or the type was neither 110111 nor 110112.
            return false;
        }
        /// <summary>
        /// CriarArqXMLEvento
        /// </summary>
        private string CriarArqXMLEvento(string xChave, string conteudo, string tipo_evento)
        {
            // Event files are named "<key>_<type>.xml" in envio, for example
            // "<key>_110112-ped-enc.xml" for a closing.
            string vArqErro = this.vPastaXMLEnvio + "/" + xChave + "_" + tipo_evento + ".xml";
            System.IO.StreamWriter SW_2 = System.IO.File.CreateText(vArqErro);
            SW_2.Write(conteudo);
            SW_2.Close();

            return vArqErro;
        }
        #endregion
        #region encerrar_mdfe
        /// <summary>
        /// Closes a manifest through event 110112 with sequence 1 and the given protocol, then
        /// updates nota_calculos and moves the protocolled file by status: 132 or 135 and 631 set
        /// percentual to 4 and move the file to encerrados; anything else stores the error.
        /// tipo_emissao, justificativa and caixa_id are not read.
        /// </summary>
        public void encerrar_mdfe(int tipo_emissao, int n_mdfe, string chave, string protocolo, string justificativa,  int caixa_id)
        {
            oCertificado = pega_certificado();
            // The justification is passed as empty because the closing block has no justification
            // field.
            bool array = this.evento(chave, 1, "110112", "", Welralio.Properties.Settings.Default.SettingCnpj, protocolo);

            if (array)
            {
                try
                {
                    string erro_retorno = this.ErroRetorno;
                    // The local copy takes the reply path; the field of the same name still names
                    // the signed request deleted at the end.
                    string arquivoXML_saida = this.vArqXMLRetorno;

                    System.Data.DataSet dts_temp = new System.Data.DataSet();
                    dts_temp.ReadXml(arquivoXML_saida);

                    // The key is taken from the form so the protocolled file name matches the
                    // manifest on screen.
                    this.chave_acesso = Md_01_00.md_01_00.chave_mdfe;

                    

                    // Statuses 132 and 135 are both treated as a successful closing.
                    if (dts_temp.Tables["infEvento"].Rows[0]["cStat"].ToString() == "132" || dts_temp.Tables["infEvento"].Rows[0]["cStat"].ToString() == "135")
                    {
                        // percentual 4 is the value written when a manifest is closed.
                        long retorno = this.ConsultaSQL.RetornaUpdate("UPDATE nota_calculos SET percentual = 4 WHERE numero = " + n_mdfe + " and empresa_id = " + Empresa + " and tipo_nota = 12");

                        string caminho = System.IO.Path.Combine(vPastaXMLEnviados, DateTime.Now.ToString("yyyyMM"), this.chave_acesso + "-procMDFe.xml");

                        // Moves enviados/yyyyMM/<key>-procMDFe.xml into encerrados/yyyyMM; a
                        // missing file throws and the outer catch shows the error, skipping the
                        // steps after it.
                        MoveDeleteArq(vPastaXMLEncerrados, caminho, "M");

                        // The form is reloaded and the file list refreshed only when the update
                        // changed a row.
                        if (retorno > 0)
                        {
                            Md_01_00.md_01_00.txtMDFe_PreviewKeyDown(Md_01_00.md_01_00.txtMDFe, new PreviewKeyDownEventArgs(Keys.Return));
                            Md_02_00.md_02_00.CarregarArquivos(2);

                            MessageBox.Show("MDF-e encerrado com sucesso!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show("Ocorreu um erro ao encerrar o MDF-e!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                    else if (dts_temp.Tables["infEvento"].Rows[0]["cStat"].ToString() == "631")
                    {
                        // Status 631 also clears the stored error text through nome_calculo while
                        // setting the closed status.
                        Md_01_00.md_01_00.ErroEnvio = "";

                        long retorno = this.ConsultaSQL.RetornaUpdate("UPDATE nota_calculos SET percentual = 4, nome_calculo = '" + Md_01_00.md_01_00.CriaCampoNomeCalculo() + "'  WHERE tipo_nota = 12 AND empresa_id = " + Empresa + " AND numero = " + n_mdfe);

                        string caminho = System.IO.Path.Combine(vPastaXMLEnviados, DateTime.Now.ToString("yyyyMM"), this.chave_acesso + "-procMDFe.xml");

                        MoveDeleteArq(vPastaXMLEncerrados, caminho, "M");

                        if (retorno > 0)
                        {
                            Md_01_00.md_01_00.txtMDFe_PreviewKeyDown(Md_01_00.md_01_00.txtMDFe, new PreviewKeyDownEventArgs(Keys.Return));
                            MessageBox.Show("MDF-e já tinha sido encerrado com sucesso no SEFAZ e foi encerrado pelo sistema!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show("Ocorreu um erro ao encerrar o MDF-e!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                    else
                    {
                        // Other statuses are shown, stored in ErroEnvio and nome_calculo, and
                        // added to the warnings grid on the form.
                        Md_01_00.md_01_00.ErroEnvio = "";

                        string erro = dts_temp.Tables["infEvento"].Rows[0]["cStat"].ToString() + " - " + dts_temp.Tables["infEvento"].Rows[0]["xMotivo"].ToString();

                        MessageBox.Show(erro, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        Md_01_00.md_01_00.ErroEnvio = erro;

                        Md_01_00.md_01_00.InserirAvisos(erro, Md_01_00.md_01_00.gridAvisos, Md_01_00.md_01_00.tabErros, null, null);

                        long retorno = this.ConsultaSQL.RetornaUpdate("UPDATE nota_calculos SET nome_calculo = '" + Md_01_00.md_01_00.CriaCampoNomeCalculo() + "'  WHERE tipo_nota = 12 AND empresa_id = " + Empresa + " AND numero = " + n_mdfe);

                        if (retorno > 0)
                        {
                            Md_01_00.md_01_00.txtMDFe_PreviewKeyDown(Md_01_00.md_01_00.txtMDFe, new PreviewKeyDownEventArgs(Keys.Return));
                            Md_02_00.md_02_00.CarregarArquivos(2);
                        }
                        else
                        {
                            MessageBox.Show("Ocorreu um erro ao encerrar o MDF-e!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                    // Runs only when ErroRetorno holds exactly this message; it then sets
                    // percentual to 2 for rows with uso 6 unless the status is already 2.
                    if (erro_retorno == "MDF-e já encerrado pelo SEFAZ!")
                    {
                        DataTable dtC = this.ConsultaSQL.RetornaDataSet("select percentual as status from nota_calculos where numero = " + n_mdfe + " and empresa_id = " + Empresa + " and tipo_nota = 12").Tables[0];

                        if (dtC.Rows.Count > 0)
                        {
                            if (!(Convert.ToInt16(dtC.Rows[0]["status"]) == 2))
                            {
                                this.ConsultaSQL.RetornaUpdate("UPDATE nota_calculos SET percentual = 2  WHERE numero = " + n_mdfe + " and uso = 6 and empresa_id = " + Empresa + " and tipo_nota = 12");

                                Md_01_00.md_01_00.txtMDFe_PreviewKeyDown(Md_01_00.md_01_00.txtMDFe, new PreviewKeyDownEventArgs(Keys.Return));
                                Md_02_00.md_02_00.CarregarArquivos(2);
                            }
                        }
                    }

                    // The signed event request is deleted whatever the outcome, and failures to
                    // delete are ignored.
                    try
                    {
                        FileInfo fi = new FileInfo(this.arquivoXML_saida);
                        fi.Delete();
                    }
                    catch { }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Problemas ao tentar salvar dados !!!! \n\n[Erro]\n" + ex.Message, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        #endregion
        #region retorno_evento
        /// <summary>
        /// Processes the reply in vStrXmlRetorno as a cancellation event result, but only while
        /// sucesso_cancelamento_eventos is already true. For statuses 135 or 155 it writes a
        /// procEventoMDFe file from the signed event and the reply; 573 is reported as a duplicate
        /// event.
        /// </summary>
        public void retorno_evento(string empresa_id, string numero_evento)
        {
            string mensagem = "";

            try
            {
                // With the flag false the method does nothing, and any exception sets it to false.
                if (sucesso_cancelamento_eventos)
                {

                    if (!String.IsNullOrEmpty(vStrXmlRetorno))
                    {
                        string caminho = null;

                        comandos_sql consulta = new comandos_sql();

                        System.Data.DataSet dts_temp = new System.Data.DataSet();
                        System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(new StringReader(vStrXmlRetorno.Trim()));
                        reader.DtdProcessing = DtdProcessing.Prohibit;
                        dts_temp.ReadXml(reader);

                        // Statuses 135 and 155 both lead to writing the combined event file.
                        if (dts_temp.Tables["infEvento"].Rows[0]["cStat"].ToString() == "135" || dts_temp.Tables["infEvento"].Rows[0]["cStat"].ToString() == "155")
                        {
                            System.Xml.XmlDocument doc_ = new System.Xml.XmlDocument();

                            doc_.LoadXml(vStrXmlRetorno.Trim());

                            // Takes the seventh child node of the reply root as the part to
                            // append, so it depends on the reply's element order.
                            string enviaevento = doc_.DocumentElement.ChildNodes[6].OuterXml;

                            string xmlFinal;

                            xmlFinal = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>";
                            xmlFinal += "<procEventoMDFe versao=\"3.00\" xmlns=\"http://www.portalfiscal.inf.br/mdfe\">";
                            // The signed event comes from the nf_e helper field, with its XML
                            // declarations removed so only one declaration heads the combined
                            // file.
                            xmlFinal += nf_e.vXMLStringAssinado.Replace("<?xml version=\"1.0\"?>", "").Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
                            xmlFinal += enviaevento;
                            xmlFinal += "</procEventoMDFe>";

                            mensagem = dts_temp.Tables["infEvento"].Rows[0]["xMotivo"].ToString().Trim();
                            caminho = vPastaXMLEnvio + "/" + numero_evento + "-" + ".xml";
                            doc_.Save(caminho);

                            // vArqXMLRetorno is a full path, so this file name is built by adding
                            // a full path and ".xml" after the enviados month folder.
                            System.IO.StreamWriter SW_2 = System.IO.File.CreateText(vPastaXMLEnviados + "/" + DateTime.Now.ToString("yyyyMM") + "/" + vArqXMLRetorno + ".xml");

                            SW_2.Write(xmlFinal);
                            SW_2.Close();

                            try
                            {
                                System.IO.File.Delete(caminho);
                                System.IO.File.Delete(vPastaXMLEnvio + "/" + vArqXMLRetorno + ".xml");
                                System.IO.File.Delete(this.vArqXMLRetorno);
                            }
                            catch { }

                            sucesso_cancelamento_eventos = true;
                            // ErroRetorno gets a message built from retEnvEvento even on this
                            // success path.
                            this.ErroRetorno = "Não foi possível processar o Evento !!!\n\n[Motivo]\n" + dts_temp.Tables["retEnvEvento"].Rows[0]["xMotivo"].ToString();
                        }
                        else if (dts_temp.Tables["infEvento"].Rows[0]["cStat"].ToString() == "573")
                        {
                            // Status 573 clears the flag and records a duplicate event message
                            // without showing it.
                            sucesso_cancelamento_eventos = false;
                            this.ErroRetorno = "Duplicidade do Evento!";
                        }
                        else
                        {
                            sucesso_cancelamento_eventos = false;
                            MessageBox.Show("O MDFe não pode ser cancelado pelo seguinte motivo: " + dts_temp.Tables["infEvento"].Rows[0]["xMotivo"].ToString().Trim(), "Atenção",
                                     MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }


            }
            catch (Exception ex)
            {

                sucesso_cancelamento_eventos = false;
                MessageBox.Show("Retorno Cancelamento! " + ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion
        #region consulta
        /// <summary>
        /// Writes a consSitMDFe status query for the key to envio/&lt;key&gt;-ped-sit.xml and
        /// returns that path.
        /// </summary>
        private string CriarArqXMLConsulta(string xChave)
        {
            // The key is trimmed both in the request and in the file name.
            string XmlEstatus = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><consSitMDFe xmlns=\"http://www.portalfiscal.inf.br/mdfe\" versao=\"3.00\"><tpAmb>" + vAmbiente.ToString() + "</tpAmb><xServ>CONSULTAR</xServ><chMDFe>" + xChave.Trim() + "</chMDFe></consSitMDFe>";

            string vArqErro = vPastaXMLEnvio + "/" + xChave.Trim() + "-ped-sit.xml";
            System.IO.StreamWriter SW_2 = System.IO.File.CreateText(vArqErro);
            SW_2.Write(XmlEstatus);
            SW_2.Close();

            return vArqErro;
        }
        /// <summary>
        /// Queries the current status of a key in the production or homologation service; the reply
        /// is saved as retorno/&lt;key&gt;-sit.xml and the request is deleted after a successful
        /// call. Nothing is parsed here.
        /// </summary>
        public void Consulta(string chave_)
        {
            vAmbiente = Md_01_00.md_01_00.rbHomo.Checked == true ? 2 : 1;

            // vXmlNfeDadosMsg must point at the query file because acessa_sefaz reads it and names
            // the reply after it.
            vXmlNfeDadosMsg = CriarArqXMLConsulta(chave_);

            this.wsConsultaCabeca = new nota.wsMDFeConsulta.mdfeCabecMsg();
            this.wsConsulta = new nota.wsMDFeConsulta.MDFeConsulta();
            
            this.wsConsultaCabeca.cUF = vUF.ToString();
            this.wsConsultaCabeca.versaoDados = cVersaoDados;
            this.wsConsulta.ClientCertificates.Add(this.oCertificado);
            this.wsConsulta.mdfeCabecMsgValue = wsConsultaCabeca;

            if (vAmbiente == 1)
                this.wsConsulta.Url = utilitarios.EnderecoServico("url_mdfe", "https://mdfe.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx");
            else
                this.wsConsulta.Url = utilitarios.EnderecoServico("url_mdfe", "https://mdfe-homologacao.svrs.rs.gov.br/ws/MDFeConsulta/MDFeConsulta.asmx");
            

            // The call uses vUF and the certificate already set on the instance; only the
            // environment is refreshed from the form here.
            if (acessa_sefaz("CONSULTA", "-ped-sit", "-sit", "N"))
            {
                MoveDeleteArq(vPastaXMLEnvio, vXmlNfeDadosMsg, "D");
            }
        }

        /// <summary>
        /// Loads retorno/&lt;number&gt;-sit.xml, parses vStrXmlRetorno into a DataSet, deletes the
        /// file and shows a message depending on mensagem. A missing file throws into the catch,
        /// which shows the error.
        /// </summary>
        private void retorno_consulta(int mdfe_)
        {
            string mensagem = string.Empty;

            try
            {
                // The reply is looked up by manifest number, while Consulta names its reply after
                // the key.
                string arquivo = AppDomain.CurrentDomain.BaseDirectory.ToString() + "mdfe/retorno/" + mdfe_.ToString() + "-sit.xml";

                XmlDocument doc_mdfe = new XmlDocument();
                doc_mdfe.Load(arquivo);

                System.Data.DataSet dts_temp = new System.Data.DataSet();
                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(new StringReader(vStrXmlRetorno.Trim()));
                reader.DtdProcessing = DtdProcessing.Prohibit;
                dts_temp.ReadXml(reader);

                // The reply file is deleted after it is read, so a second call for the same number
                // goes to the catch.
                FileInfo fi = new FileInfo(arquivo);
                fi.Delete();

                if (mensagem == string.Empty)
                    MessageBox.Show("Não foi possíver ler o retorno do cancelamento !!!", "ATENÇÃO !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(mensagem, "RESULTADO DA CONSULTA !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Problemas na recepção do arquivo retorno !!!\n\n" + ex.Message, "ERRO !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
        #endregion

        #endregion

        #endregion
    }
}
