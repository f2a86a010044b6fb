/*
 * Uploads XML invoice files to a remote HTTP endpoint and records what the endpoint replies.
 * EnviarNFse posts an existing file, and CancelarNFse first builds and saves a cancellation
 * document and then posts it. Both send it as a multipart form with login, password and a city
 * code from CodigoCidade. Each wraps the XML reply in an nfe_retorno root and reads it into a
 * DataSet. EnviarNFse then updates the nota row for the RPS, writes the reply under nota_servico
 * and tells the user through message boxes. LeXML reads a reply saved by EnviarNFse's success path
 * and fills a Crystal Reports layout, taking every other value from static tables and form
 * controls on ns_04_00, so that screen must already hold the same note.
 */
using CrystalDecisions.CrystalReports.Engine;
using Welralio.Properties;
using nota.Ns_04_00;
using padrao.relatorios.crystal;
using padrao;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Welralio.classes.nfse
{
    /// <summary>
    /// Declares no fields, so any instance behaves like any other; CancelarNFse relies on this when
    /// it creates its own instance to look up city codes.
    /// </summary>
    public class NFsePortoBelo
    {
        /// <summary>
        /// numero_rps picks the nota row (modelo_nota 12, current company setting) that the reply
        /// updates. The method returns nothing, and its results appear only as a database update, a
        /// file on disk and a message box. When the HTTP status is not 200, nothing further
        /// happens: no message and no update.
        /// </summary>
        public void EnviarNFse(string login, string senha, string cidade, string caminho_arquivo, int numero_rps)
        {
            // A new HttpClient is created for each upload and disposed when the method leaves this
            // block.
            using (var http = new HttpClient())
            {
                // Upload file name sent with the f1 part: the login, then six date digits, an
                // underscore, six time digits and ".xml". For example, login "abc" gives "abc"
                // followed by 13 characters and the extension.
                var arquivo = login + DateTime.Now.ToString("yyMMdd_HHmmss") + ".xml";
                // The url_nfse app setting overrides the endpoint, and the literal is used only
                // when that key is absent.
                var url = System.Configuration.ConfigurationManager.AppSettings["url_nfse"] ?? "https://sync.nfs-e.net/datacenter/include/nfw/importa_nfw/nfw_import_upload.php?eletron=1";

                // This is checked before any request is built, so a missing file only shows a
                // warning and returns without contacting the service.
                if (!File.Exists(caminho_arquivo))
                {
                    MessageBox.Show("O arquivo " + caminho_arquivo + " não foi encontrado!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // The whole file is loaded into memory and given to StreamContent as a stream
                // positioned at its start.
                var arquivoStream = new MemoryStream(File.ReadAllBytes(caminho_arquivo));

                HttpContent loginPost = new StringContent(login);
                HttpContent passwPost = new StringContent(senha);
                // CodigoCidade returns an empty string for names it does not know, so an
                // unrecognised city is still posted, with an empty cidade field.
                HttpContent cityPost = new StringContent(CodigoCidade(cidade));
                HttpContent filePost = new StreamContent(arquivoStream);

                // login, senha, cidade and f1 are the form keys sent to the endpoint, and f1 also
                // carries the file name built above.
                var content = new MultipartFormDataContent();
                content.Add(loginPost, "login");
                content.Add(passwPost, "senha");
                content.Add(cityPost, "cidade");
                content.Add(filePost, "f1", arquivo);

                // The task is not awaited. Reading .Result below waits for the reply on the
                // calling thread, and a failed request surfaces there as an AggregateException.
                var retorno = http.PostAsync(new Uri(url), content);

                // Only a 200 status is processed.
                if (retorno.Result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var resultado = retorno.Result.Content.ReadAsStringAsync().Result;

                    // The reply's own XML declaration is removed so the body can be placed inside
                    // a single nfe_retorno root. Several top-level reply elements would not form
                    // one document on their own. Only this exact single-quoted declaration text is
                    // removed.
                    string r = resultado.ToString().Replace("<?xml version='1.0' encoding='iso-8859-1'?>", "");

                    string xmlRetorno = "";

                    // The declaration is put back in front of the new root. A reply with mensagem
                    // and retorno elements becomes one document of the form declaration,
                    // nfe_retorno, mensagem..., retorno..., /nfe_retorno.
                    xmlRetorno = "<?xml version='1.0' encoding='iso-8859-1'?>";
                    xmlRetorno += "<nfe_retorno>";
                    xmlRetorno += r;
                    xmlRetorno += "</nfe_retorno>";

                    DataSet dsXml = new DataSet();
                    System.Xml.XmlTextReader xrXml = new System.Xml.XmlTextReader(new System.IO.StringReader(xmlRetorno));
                    // A null XmlResolver keeps the reader from fetching external DTDs or entities
                    // while the reply is parsed.
                    xrXml.XmlResolver = null;
                    // ReadXml infers tables from element names. A repeated or complex element such
                    // as mensagem or retorno becomes a DataTable, and its simple children become
                    // columns. Every check below depends on these inferred table and column names.
                    dsXml.ReadXml(xrXml);

                    int numeroNota = 0;
                    string codigoVerificadorNfse = "";
                    string urlNota = "";

                    List<string> erros = new List<string>();

                    string mensagemErros = "";

                    // The same command object serves the success update and the error update
                    // below.
                    comandos_sql cmd = new comandos_sql();

                    // A reply with no mensagem element skips straight to the final else, which
                    // shows it raw.
                    if (dsXml.Tables.Contains("mensagem"))
                    {
                        if (dsXml.Tables["mensagem"].Columns.Contains("codigo"))
                        {
                            // Only the first mensagem row decides the outcome. Its codigo text is
                            // split at '-' and the part before the first dash is compared: "00001
                            // - text" gives "00001 ", which Trim turns into "00001".
                            string[] aux = dsXml.Tables["mensagem"].Rows[0]["codigo"].ToString().Split('-');

                            // Any other first code, including one with no dash, takes the
                            // rejection branch.
                            if (aux[0].ToString().Trim() == "00001")
                            {
                                // Accepted replies go to nota_servico/enviados under the
                                // application folder. CreateDirectory does nothing when the folder
                                // already exists.
                                string diretorioEnviados = AppDomain.CurrentDomain.BaseDirectory.ToString() + @"nota_servico/enviados/"; Directory.CreateDirectory(diretorioEnviados);

                                // numero_nfse, cod_verificador_autenticidade and link_nfse come
                                // from the first retorno row. A code 00001 reply without a retorno
                                // table or any of these columns throws here, before the database
                                // is touched. A non-numeric numero_nfse makes Convert.ToInt32
                                // throw.
                                numeroNota = Convert.ToInt32(dsXml.Tables["retorno"].Rows[0]["numero_nfse"]);

                                codigoVerificadorNfse = dsXml.Tables["retorno"].Rows[0]["cod_verificador_autenticidade"].ToString();
                                
                                urlNota = dsXml.Tables["retorno"].Rows[0]["link_nfse"].ToString();

                                // The nota row for this RPS gets the issued number in numero, the
                                // verification code in protocolo_nfe and the link in
                                // resposta_situacao, and its earlier error text is cleared. Single
                                // quotes inside the text values are doubled. numeroNota,
                                // numero_rps and the company setting are inserted as plain
                                // numbers.
                                string sqlEnviada = "UPDATE nota SET motivo_erro_retorno_nfe = '', numero=" + numeroNota.ToString() + ",protocolo_nfe='" + codigoVerificadorNfse.Trim().Replace("'", "''") + "', resposta_situacao = '" + urlNota.Trim().Replace("'", "''") + "'  WHERE modelo_nota=12 AND nota=" + numero_rps.ToString() + " AND empresa_id= " + Settings.Default.SettingEmpresa.ToString();
                                
                                long retornoEnviada = cmd.RetornaUpdate(sqlEnviada);

                                // The wrapped reply, with its nfe_retorno root, is saved as
                                // nfe_<number>.xml, overwriting any file of that name. LeXML reads
                                // this form, because it looks up the retorno table.
                                StreamWriter sw = new StreamWriter(Path.Combine(diretorioEnviados, "nfe_" + numeroNota.ToString() + ".xml"));
                                sw.Write(xmlRetorno);
                                sw.Close();
                                sw.Dispose();

                                MessageBox.Show("Nota Transmitida com sucesso!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                // Every mensagem row's code is collected, not only the first one
                                // that decided the branch, so a reply with several messages lists
                                // them all.
                                for (int j = 0; j < dsXml.Tables["mensagem"].Rows.Count; j++)
                                {
                                    erros.Add(dsXml.Tables["mensagem"].Rows[j]["codigo"].ToString());
                                }

                                // Codes are joined with newlines, so two rows "A" and "B" become
                                // "A", a newline, then "B", both in the database column and in the
                                // message box.
                                mensagemErros = string.Join(System.Environment.NewLine, erros);

                                // Rejected replies go to nota_servico/pendente as <rps>.xml.
                                // Unlike the success path, the raw reply is written without the
                                // added root, and a later rejection for the same RPS overwrites
                                // it.
                                string diretorioErros = AppDomain.CurrentDomain.BaseDirectory.ToString() + @"nota_servico/pendente/"; Directory.CreateDirectory(diretorioErros);

                                StreamWriter sw = new StreamWriter(Path.Combine(diretorioErros, numero_rps.ToString() + ".xml"));
                                sw.Write(resultado.ToString());
                                sw.Close();
                                sw.Dispose();

                                // Only the error text column changes here. numero, protocolo_nfe
                                // and resposta_situacao keep whatever they held before.
                                string sqlErros = "UPDATE nota SET  motivo_erro_retorno_nfe = '" + mensagemErros.Replace("'", "''") + "'  WHERE modelo_nota=12 AND nota=" + numero_rps.ToString() + " AND empresa_id= " + Settings.Default.SettingEmpresa.ToString();

                                long retornoErros = cmd.RetornaUpdate(sqlErros);

                                MessageBox.Show("Ocorreram os seguintes erros: " + mensagemErros, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                        }
                        else if (dsXml.Tables.Contains("codigo"))
                        {
                            List<string> erroDetalhado = new List<string>();

                            for (int j = 0; j < dsXml.Tables["codigo"].Rows.Count; j++)
                            {
                                erroDetalhado.Add(dsXml.Tables["codigo"].Rows[j]["codigo_Text"].ToString());
                            }

                            // These details are only shown. Nothing is written to the database or
                            // to disk.
                            MessageBox.Show(String.Join(System.Environment.NewLine, erroDetalhado), "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                            return;
                        }
                    }
                    else
                    {
                        // A reply with no mensagem element is shown as received, minus its XML
                        // declaration. Nothing is stored.
                        MessageBox.Show(r, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a cancellation document for numero_nfse, saves it under nota_servico/temp and
        /// uploads that saved copy with the same form fields as EnviarNFse. Returns true when the
        /// reply contains "&lt;codigo&gt;00001" and the follow-up steps succeed. Returns false for
        /// a non-200 status, or after showing any other reply to the user. Exceptions from parsing
        /// or from the follow-up steps propagate to the caller.
        /// </summary>
        public bool CancelarNFse(string login, string senha, int numero_rps, int numero_nfse, string motivo_cancelamento, string cidade)
        {
            // The document is written into memory first, then to a file, and the upload reads that
            // file back.
            MemoryStream arquivoRps = new MemoryStream();

            // Written as UTF-8, and the StreamReader below uses the same encoding to turn the
            // bytes back into text.
            XmlTextWriter xArquivo = new System.Xml.XmlTextWriter(arquivoRps, System.Text.Encoding.UTF8);

            var url = System.Configuration.ConfigurationManager.AppSettings["url_nfse"] ?? "https://sync.nfs-e.net/datacenter/include/nfw/importa_nfw/nfw_import_upload.php?eletron=1";

            // CodigoCidade reads no instance state, so this separate instance returns the same
            // codes the current one would.
            NFsePortoBelo portoBelo = new NFsePortoBelo();

            // Produces nfse containing nf (numero, situacao, observacao) followed by prestador
            // (cpfcnpj, cidade), with situacao fixed to "C" on every call.
            xArquivo.WriteStartDocument();

            xArquivo.WriteStartElement("nfse");

            xArquivo.WriteStartElement("nf");
            xArquivo.WriteElementString("numero", numero_nfse.ToString());
            xArquivo.WriteElementString("situacao", "C");
            // Surrounding spaces are trimmed from the reason, and a null motivo_cancelamento
            // throws here.
            xArquivo.WriteElementString("observacao", motivo_cancelamento.Trim());
            xArquivo.WriteEndElement();

            xArquivo.WriteStartElement("prestador");
            // The provider document comes from the application settings, not from a parameter, so
            // the cancellation is sent for the configured company.
            xArquivo.WriteElementString("cpfcnpj", Settings.Default.SettingCnpj.ToString());
            // An unknown city name leaves this element empty, just as it leaves the cidade form
            // field empty.
            xArquivo.WriteElementString("cidade", portoBelo.CodigoCidade(cidade));
            xArquivo.WriteEndElement();

            xArquivo.WriteEndElement();

            // Flush moves any buffered writer output into the MemoryStream before it is read back.
            xArquivo.Flush();

            StreamReader sRead = new StreamReader(arquivoRps, System.Text.Encoding.UTF8, true);
            // Rewinds to the first byte so ReadToEnd returns the whole document. The reader has
            // read nothing yet, so seeking after constructing it still takes effect.
            arquivoRps.Seek(0, SeekOrigin.Begin);

            string xml = sRead.ReadToEnd();

            if (!Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory.ToString(), @"nota_servico/temp/"))) Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory.ToString(), @"nota_servico/temp/"));

            // File name is the RPS number, an underscore and a ddMMyyyyHHmmss timestamp. For
            // example, RPS 15 gives "15_" followed by 14 digits, so repeated attempts in different
            // seconds keep separate files.
            string strDiretorio = Path.Combine(AppDomain.CurrentDomain.BaseDirectory.ToString(), @"nota_servico/temp/" + numero_rps.ToString() + "_" + DateTime.Now.ToString("ddMMyyyyHHmmss") + ".xml");

            StreamWriter sw = new StreamWriter(strDiretorio);
            sw.Write(xml);
            sw.Close();
            sw.Dispose();

            using (var http = new HttpClient())
            {
                // Same upload name scheme as EnviarNFse: the login plus a yyMMdd_HHmmss stamp.
                var arquivo = login + DateTime.Now.ToString("yyMMdd_HHmmss") + ".xml";

                // Reads back the temp file just written, so the uploaded bytes are exactly what
                // was saved there.
                var arquivoStream = new MemoryStream(File.ReadAllBytes(strDiretorio));

                HttpContent loginPost = new StringContent(login);
                HttpContent passwPost = new StringContent(senha);
                // The city code is sent twice, once in the form field and once inside the
                // document's prestador element.
                HttpContent cityPost = new StringContent(portoBelo.CodigoCidade(cidade));
                HttpContent filePost = new StreamContent(arquivoStream);

                var content = new MultipartFormDataContent();
                content.Add(loginPost, "login");
                content.Add(passwPost, "senha");
                content.Add(cityPost, "cidade");
                content.Add(filePost, "f1", arquivo);

                // As in EnviarNFse, the task is not awaited, and reading .Result waits on the
                // calling thread.
                var retorno = http.PostAsync(new Uri(url), content);

                if (retorno.Result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var resultado = retorno.Result.Content.ReadAsStringAsync().Result;

                    // Same unwrap-and-wrap step as EnviarNFse, so the reply parses as one document
                    // under nfe_retorno.
                    string r = resultado.ToString().Replace("<?xml version='1.0' encoding='iso-8859-1'?>", "");

                    string xmlRetorno = "";

                    xmlRetorno = "<?xml version='1.0' encoding='iso-8859-1'?>";
                    xmlRetorno += "<nfe_retorno>";
                    xmlRetorno += r;
                    xmlRetorno += "</nfe_retorno>";

                    DataSet dsXml = new DataSet();
                    System.Xml.XmlTextReader xrXml = new System.Xml.XmlTextReader(new System.IO.StringReader(xmlRetorno));
                    xrXml.XmlResolver = null;
                    // The reply is parsed first, so malformed XML throws before any test. Success
                    // is then decided by a plain substring search on the unwrapped reply, not by
                    // the DataSet. Any reply containing "<codigo>00001" passes, and anything else
                    // is shown to the user before false is returned.
                    dsXml.ReadXml(xrXml); if (!r.Contains("<codigo>00001")) { MessageBox.Show(r, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); return false; }

                    // The envio folder and the <rps>-env-RPS.xml name identify the RPS file that
                    // is deleted below once the cancellation is accepted.
                    string diretorioEnvioArquivoRps = AppDomain.CurrentDomain.BaseDirectory.ToString() + @"nota_servico/envio/";

                    string arquivoRP = Path.Combine(diretorioEnvioArquivoRps, numero_rps.ToString() + "-env-RPS.xml");

                    // The caixa id comes from the first row of the static dtPedido table on
                    // ns_04_00, so that table must be loaded for this note. An empty table throws
                    // here even though the service has already accepted the cancellation.
                    int Id_caixa = Convert.ToInt32(ns_04_00.dtPedido.Rows[0]["id_caixa"]);

                    // Constructed with the key "Ns_04_00", the RPS number as text, model 12 (the
                    // modelo_nota value EnviarNFse uses in its updates), the company setting and
                    // the caixa id. The constructor is the only call made on it.
                    estorno estorno = new estorno("Ns_04_00", numero_rps.ToString(), 12, Settings.Default.SettingEmpresa, Id_caixa);

                    // Deleted only when present, so a missing file does not change the true
                    // result.
                    if (File.Exists(arquivoRP)) File.Delete(arquivoRP);

                    return true;
                }
            }

            // Reached when the HTTP status is not 200. No message is shown in that case.
            return false;
        }

        /// <summary>
        /// Maps a city name to a code string by exact, case-sensitive match against the labels,
        /// which are upper case without accents and keep apostrophes as in "HERVAL D'OESTE". "PORTO
        /// BELO" gives "8265", while "Porto Belo" or "PORTO BELO " with a trailing space falls to
        /// the default. A null name also reaches the default branch.
        /// </summary>
        public string CodigoCidade(string nome_cidade)
        {
            switch (nome_cidade)
            {
                case "ABDON BATISTA":
                    return "9939";
                case "ABELARDO LUZ":
                    return "8001";
                case "AGROLANDIA":
                    return "8003";
                case "AGRONOMICA":
                    return "8005";
                case "AGUA DOCE":
                    return "8007";
                case "AGUAS DE CHAPECO":
                    return "8009";
                case "AGUAS FRIAS":
                    return "5577";
                case "AGUAS MORNAS":
                    return "8011";
                case "ALFREDO WAGNER":
                    return "8013";
                case "ALTO BELA VISTA":
                    return "886";
                case "ANCHIETA":
                    return "8015";
                case "ANGELINA":
                    return "8017";
                case "ANITA GARIBALDI":
                    return "8019";
                case "ANITAPOLIS":
                    return "8021";
                case "ANTONIO CARLOS":
                    return "8023";
                case "APIUNA":
                    return "9941";
                case "ARABUTA":
                    return "5597";
                case "ARAQUARI":
                    return "8025";
                case "ARARANGUA":
                    return "8027";
                case "ARMAZEM":
                    return "8029";
                case "ARROIO TRINTA":
                    return "8031";
                case "ARVOREDO":
                    return "5599";
                case "ASCURRA":
                    return "8033";
                case "ATALANTA":
                    return "8035";
                case "AURORA":
                    return "8037";
                case "BALNEARIO ARROIO DO SILVA":
                    return "888";
                case "BALNEARIO BARRA DO SUL":
                    return "5549";
                case "BALNEARIO CAMBORIU":
                    return "8039";
                case "BALNEARIO DE PICARRAS":
                    return "8251";
                case "BALNEARIO GAIVOTA":
                    return "890";
                case "BANDEIRANTE":
                    return "892";
                case "BARRA BONITA":
                    return "894";
                case "BARRA VELHA":
                    return "8041";
                case "BELA VISTA DO TOLDO":
                    return "896";
                case "BELMONTE":
                    return "5745";
                case "BENEDITO NOVO":
                    return "8043";
                case "BIGUACU":
                    return "8045";
                case "BLUMENAU":
                    return "8047";
                case "BOCAINA DO SUL":
                    return "898";
                case "BOM JARDIM DA SERRA":
                    return "8389";
                case "BOM JESUS":
                    return "900";
                case "BOM JESUS DO OESTE":
                    return "902";
                case "BOM RETIRO":
                    return "8049";
                case "BOMBINHAS":
                    return "5537";
                case "BOTUVERA":
                    return "8051";
                case "BRACO DO NORTE":
                    return "8053";
                case "BRACO DO TROMBUDO":
                    return "5557";
                case "BRUNOPOLIS":
                    return "904";
                case "BRUSQUE":
                    return "8055";
                case "CACADOR":
                    return "8057";
                case "CAIBI":
                    return "8059";
                case "CALMON":
                    return "5553";
                case "CAMBORIU":
                    return "8061";
                case "CAMPO ALEGRE":
                    return "8063";
                case "CAMPO BELO DO SUL":
                    return "8065";
                case "CAMPO ERE":
                    return "8067";
                case "CAMPOS NOVOS":
                    return "8069";
                case "CANELINHA":
                    return "8071";
                case "CANOINHAS":
                    return "8073";
                case "CAPAO ALTO":
                    return "906";
                case "CAPINZAL":
                    return "8075";
                case "CAPIVARI DE BAIXO":
                    return "5545";
                case "CATANDUVAS":
                    return "8077";
                case "CAXAMBU DO SUL":
                    return "8079";
                case "CELSO RAMOS":
                    return "9943";
                case "CERRO NEGRO":
                    return "5567";
                case "CHAPADAO DO LAGEADO":
                    return "908";
                case "CHAPECO":
                    return "8081";
                case "COCAL DO SUL":
                    return "5543";
                case "CONCORDIA":
                    return "8083";
                case "CORDILHEIRA ALTA":
                    return "5579";
                case "CORONEL FREITAS":
                    return "8085";
                case "CORONEL MARTINS":
                    return "5735";
                case "CORREIA PINTO":
                    return "8395";
                case "CORUPA":
                    return "8087";
                case "CRICIUMA":
                    return "8089";
                case "CUNHA PORA":
                    return "8091";
                case "CUNHATAI":
                    return "910";
                case "CURITIBANOS":
                    return "8093";
                case "DESCANSO":
                    return "8095";
                case "DIONISIO CERQUEIRA":
                    return "8097";
                case "DONA EMMA":
                    return "8099";
                case "DOUTOR PEDRINHO":
                    return "9945";
                case "ENTRE RIOS":
                    return "912";
                case "ERMO":
                    return "914";
                case "ERVAL VELHO":
                    return "8101";
                case "FAXINAL DOS GUEDES":
                    return "8103";
                case "FLOR DO SERTAO":
                    return "916";
                case "FLORIANOPOLIS":
                    return "8105";
                case "FORMOSA DO SUL":
                    return "5581";
                case "FORQUILHINHA":
                    return "973";
                case "FRAIBURGO":
                    return "8107";
                case "FREI ROGERIO":
                    return "918";
                case "GALVAO":
                    return "8109";
                case "GAROPABA":
                    return "8113";
                case "GARUVA":
                    return "8115";
                case "GASPAR":
                    return "8117";
                case "GOVERNADOR CELSO RAMOS":
                    return "8111";
                case "GRAO PARA":
                    return "8119";
                case "GRAVATAL":
                    return "8121";
                case "GUABIRUBA":
                    return "8123";
                case "GUARACIABA":
                    return "8125";
                case "GUARAMIRIM":
                    return "8127";
                case "GUARUJA DO SUL":
                    return "8129";
                case "GUATAMBU":
                    return "5583";
                case "HERVAL D'OESTE":
                    return "8131";
                case "IBIAM":
                    return "920";
                case "IBICARE":
                    return "8133";
                case "IBIRAMA":
                    return "8135";
                case "ICARA":
                    return "8137";
                case "ILHOTA":
                    return "8139";
                case "IMARUI":
                    return "8141";
                case "IMBITUBA":
                    return "8143";
                case "IMBUIA":
                    return "8145";
                case "INDAIAL":
                    return "8147";
                case "IOMERE":
                    return "922";
                case "IPIRA":
                    return "8149";
                case "IPORA DO OESTE":
                    return "9951";
                case "IPUACU":
                    return "5737";
                case "IPUMIRIM":
                    return "8151";
                case "IRACEMINHA":
                    return "9953";
                case "IRANI":
                    return "8153";
                case "IRATI":
                    return "5585";
                case "IRINEOPOLIS":
                    return "8155";
                case "ITA":
                    return "8157";
                case "ITAIOPOLIS":
                    return "8159";
                case "ITAJAI":
                    return "8161";
                case "ITAPEMA":
                    return "8163";
                case "ITAPIRANGA":
                    return "8165";
                case "ITAPOA":
                    return "9985";
                case "ITUPORANGA":
                    return "8167";
                case "JABORA":
                    return "8169";
                case "JACINTO MACHADO":
                    return "8171";
                case "JAGUARUNA":
                    return "8173";
                case "JARAGUA DO SUL":
                    return "8175";
                case "JARDINOPOLIS":
                    return "5587";
                case "JOACABA":
                    return "8177";
                case "JOINVILLE":
                    return "8179";
                case "JOSE BOITEUX":
                    return "9957";
                case "JUPIA":
                    return "924";
                case "LACERDOPOLIS":
                    return "8181";
                case "LAGEADO GRANDE":
                    return "5739";
                case "LAGES":
                    return "8183";
                case "LAGUNA":
                    return "8185";
                case "LAURENTINO":
                    return "8187";
                case "LAURO MULLER":
                    return "8189";
                case "LEBON REGIS":
                    return "8191";
                case "LEOBERTO LEAL":
                    return "8193";
                case "LINDOIA DO SUL":
                    return "9961";
                case "LONTRAS":
                    return "8195";
                case "LUIZ ALVES":
                    return "8197";
                case "LUZERNA":
                    return "926";
                case "MACIEIRA":
                    return "5575";
                case "MAFRA":
                    return "8199";
                case "MAJOR GERCINO":
                    return "8201";
                case "MAJOR VIEIRA":
                    return "8203";
                case "MARACAJA":
                    return "8391";
                case "MARAVILHA":
                    return "8205";
                case "MAREMA":
                    return "9963";
                case "MASSARANDUBA":
                    return "8207";
                case "MATOS COSTA":
                    return "8209";
                case "MELEIRO":
                    return "8211";
                case "MIRIM DOCE":
                    return "5559";
                case "MODELO":
                    return "8213";
                case "MONDAI":
                    return "8215";
                case "MONTE CARLO":
                    return "5561";
                case "MONTE CASTELO":
                    return "8217";
                case "MORRO DA FUMACA":
                    return "8219";
                case "MORRO GRANDE":
                    return "5539";
                case "NAVEGANTES":
                    return "8221";
                case "NOVA ERECHIM":
                    return "8223";
                case "NOVA ITABERABA":
                    return "5589";
                case "NOVA TRENTO":
                    return "8225";
                case "NOVA VENEZA":
                    return "8227";
                case "NOVO HORIZONTE":
                    return "5591";
                case "ORLEANS":
                    return "8229";
                case "OTACILIO COSTA":
                    return "8397";
                case "OURO":
                    return "8231";
                case "OURO VERDE":
                    return "5741";
                case "PAIAL":
                    return "928";
                case "PAINEL":
                    return "930";
                case "PALHOCA":
                    return "8233";
                case "PALMA SOLA":
                    return "8235";
                case "PALMEIRA":
                    return "932";
                case "PALMITOS":
                    return "8237";
                case "PAPANDUVA":
                    return "8239";
                case "PARAISO":
                    return "5747";
                case "PASSO DE TORRES":
                    return "5541";
                case "PASSOS MAIA":
                    return "5743";
                case "PAULO LOPES":
                    return "8241";
                case "PEDRAS GRANDES":
                    return "8243";
                case "PENHA":
                    return "8245";
                case "PERITIBA":
                    return "8247";
                case "PETROLANDIA":
                    return "8249";
                case "PINHALZINHO":
                    return "8253";
                case "PINHEIRO PRETO":
                    return "8255";
                case "PIRATUBA":
                    return "8257";
                case "PLANALTO ALEGRE":
                    return "5593";
                case "POMERODE":
                    return "8259";
                case "PONTE ALTA":
                    return "8261";
                case "PONTE ALTA DO NORTE":
                    return "5569";
                case "PONTE SERRADA":
                    return "8263";
                case "PORTO BELO":
                    return "8265";
                case "PORTO UNIAO":
                    return "8267";
                case "POUSO REDONDO":
                    return "8269";
                case "PRAIA GRANDE":
                    return "8271";
                case "PRESIDENTE CASTELO BRANCO":
                    return "8273";
                case "PRESIDENTE GETULIO":
                    return "8275";
                case "PRESIDENTE NEREU":
                    return "8277";
                case "PRINCESA":
                    return "934";
                case "QUILOMBO":
                    return "8279";
                case "RANCHO QUEIMADO":
                    return "8281";
                case "RIO DAS ANTAS":
                    return "8283";
                case "RIO DO CAMPO":
                    return "8285";
                case "RIO DO OESTE":
                    return "8287";
                case "RIO DO SUL":
                    return "8291";
                case "RIO DOS CEDROS":
                    return "8289";
                case "RIO FORTUNA":
                    return "8293";
                case "RIO NEGRINHO":
                    return "8295";
                case "RIO RUFINO":
                    return "5571";
                case "RIQUEZA":
                    return "5749";
                case "RODEIO":
                    return "8297";
                case "ROMELANDIA":
                    return "8299";
                case "SALETE":
                    return "8301";
                case "SALTINHO":
                    return "936";
                case "SALTO VELOSO":
                    return "8303";
                case "SANGAO":
                    return "5547";
                case "SANTA CECILIA":
                    return "8305";
                case "SANTA HELENA":
                    return "5751";
                case "SANTA ROSA DE LIMA":
                    return "8307";
                case "SANTA ROSA DO SUL":
                    return "9967";
                case "SANTA TEREZINHA":
                    return "5555";
                case "SANTA TEREZINHA DO PROGRESSO":
                    return "938";
                case "SANTIAGO DO SUL":
                    return "940";
                case "SANTO AMARO DA IMPERATRIZ":
                    return "8309";
                case "SAO BENTO DO SUL":
                    return "8311";
                case "SAO BERNARDINO":
                    return "942";
                case "SAO BONIFACIO":
                    return "8313";
                case "SAO CARLOS":
                    return "8315";
                case "SAO CRISTOVAO DO SUL":
                    return "5573";
                case "SAO DOMINGOS":
                    return "8317";
                case "SAO FRANCISCO DO SUL":
                    return "8319";
                case "SAO JOAO BATISTA":
                    return "8321";
                case "SAO JOAO DO ITAPERIU":
                    return "5551";
                case "SAO JOAO DO OESTE":
                    return "5753";
                case "SAO JOAO DO SUL":
                    return "8323";
                case "SAO JOAQUIM":
                    return "8325";
                case "SAO JOSE":
                    return "8327";
                case "SAO JOSE DO CEDRO":
                    return "8329";
                case "SAO JOSE DO CERRITO":
                    return "8331";
                case "SAO LOURENCO D'OESTE":
                    return "8333";
                case "SAO LUDGERO":
                    return "8335";
                case "SAO MARTINHO":
                    return "8337";
                case "SAO MIGUEL DA BOA VISTA":
                    return "5755";
                case "SAO MIGUEL D'OESTE":
                    return "8339";
                case "SAO PEDRO DE ALCANTARA":
                    return "944";
                case "SAUDADES":
                    return "8341";
                case "SCHROEDER":
                    return "8343";
                case "SEARA":
                    return "8345";
                case "SERRA ALTA":
                    return "9989";
                case "SIDEROPOLIS":
                    return "8347";
                case "SOMBRIO":
                    return "8349";
                case "SUL BRASIL":
                    return "5595";
                case "TAIO":
                    return "8351";
                case "TANGARA":
                    return "8353";
                case "TIGRINHOS":
                    return "946";
                case "TIJUCAS":
                    return "8355";
                case "TIMBE DO SUL":
                    return "8393";
                case "TIMBO":
                    return "8357";
                case "TIMBO GRANDE":
                    return "9971";
                case "TRES BARRAS":
                    return "8359";
                case "TREVISO":
                    return "948";
                case "TREZE DE MAIO":
                    return "8361";
                case "TREZE TILIAS":
                    return "8363";
                case "TROMBUDO CENTRAL":
                    return "8365";
                case "TUBARAO":
                    return "8367";
                case "TUNAPOLIS":
                    return "9991";
                case "TURVO":
                    return "8369";
                case "UNIAO DO OESTE":
                    return "9973";
                case "URUBICI":
                    return "8371";
                case "URUPEMA":
                    return "9975";
                case "URUSSANGA":
                    return "8373";
                case "VARGEAO":
                    return "8375";
                case "VARGEM":
                    return "5563";
                case "VARGEM BONITA":
                    return "5565";
                case "VIDAL RAMOS":
                    return "8377";
                case "VIDEIRA":
                    return "8379";
                case "VITOR MEIRELES":
                    return "9977";
                case "WITMARSUM":
                    return "8381";
                case "XANXERE":
                    return "8383";
                case "XAVANTINA":
                    return "8385";
                case "XAXIM":
                    return "8387";
                case "ZORTEA":
                    return "950";
                // Unknown names give an empty string instead of an exception, so both upload paths
                // send an empty city value rather than failing.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Expects a file in the wrapped form written by EnviarNFse's success branch, with a
        /// retorno element holding numero_nfse, data_nfse and cod_verificador_autenticidade. Every
        /// other value comes from static members of ns_04_00: dtRPS, dtEmitente, drTomador and form
        /// controls. A missing table, row, column or unparseable text box throws before the report
        /// opens.
        /// </summary>
        public void LeXML(string caminho)
        {
            // StreamReader uses UTF-8 unless a byte order mark says otherwise, and the whole file
            // is read before the reader is closed.
            StreamReader srXml = new StreamReader(caminho);

            string r = srXml.ReadToEnd();

            srXml.Close();
            srXml.Dispose();

            DataSet dsXml = new DataSet();
            System.Xml.XmlTextReader xrXml = new System.Xml.XmlTextReader(new System.IO.StringReader(r));
            xrXml.XmlResolver = null;

            // Same inference as in EnviarNFse: the retorno element becomes a table, and its first
            // row supplies the note number, date and verification code below.
            dsXml.ReadXml(xrXml);

            // The report's nota table is bound to ns_04_00.dtRPS, and every other printed value
            // goes in through a named parameter field.
            nota.Ns_01_30 rels = new nota.Ns_01_30();

            rels.Database.Tables["nota"].SetDataSource(ns_04_00.dtRPS);
            // Parameter names must match the report's field names exactly as written, including
            // "im__prestador" with two underscores further down.
            rels.DataDefinition.ParameterFields["rps"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.txtRPS.Text.Trim()));
            rels.DataDefinition.ParameterFields["nota"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dsXml.Tables["retorno"].Rows[0]["numero_nfse"].ToString()));
            // data_nfse is converted with Convert.ToDateTime under the current culture and printed
            // as dd/MM/yyyy. The same value is printed as MM/yyyy for competencia further down.
            rels.DataDefinition.ParameterFields["data"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(Convert.ToDateTime(dsXml.Tables["retorno"].Rows[0]["data_nfse"]).ToString("dd/MM/yyyy")));
            rels.DataDefinition.ParameterFields["verificacao"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dsXml.Tables["retorno"].Rows[0]["cod_verificador_autenticidade"].ToString()));
            rels.DataDefinition.ParameterFields["cnpj_prestador"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(Settings.Default.SettingCnpj));
            // The provider name comes from a static member on Ge_00_00, not from dtEmitente like
            // the provider's other fields.
            rels.DataDefinition.ParameterFields["nome_prestador"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(Ge_00_00.welralio.nome_empresa));
            rels.DataDefinition.ParameterFields["im__prestador"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.dtEmitente.Rows[0]["inscricao_municipal"].ToString()));
            rels.DataDefinition.ParameterFields["endereco_prestador"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.dtEmitente.Rows[0]["endereco"].ToString()));
            // City and state are joined with " - ", with spaces around the hyphen.
            rels.DataDefinition.ParameterFields["municipio_prestador"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.dtEmitente.Rows[0]["cidade"].ToString() + " - " + ns_04_00.dtEmitente.Rows[0]["estado"].ToString()));
            rels.DataDefinition.ParameterFields["telefone_prestador"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.dtEmitente.Rows[0]["fone"].ToString()));
            // drTomador must already point at the client row for this note. Each column read from
            // it must exist in that row.
            rels.DataDefinition.ParameterFields["cnpj_tomador"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.drTomador["cgc_cic"].ToString()));
            rels.DataDefinition.ParameterFields["nome_tomador"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.drTomador["nome"].ToString()));
            rels.DataDefinition.ParameterFields["im_tomador"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.drTomador["inscricao_municipal"].ToString()));
            rels.DataDefinition.ParameterFields["endereco_tomador"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.drTomador["endereco"].ToString()));
            rels.DataDefinition.ParameterFields["telefone_tomador"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.drTomador["fone"].ToString()));
            rels.DataDefinition.ParameterFields["municipio_tomador"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.drTomador["cidade"].ToString() + " - " + ns_04_00.drTomador["estado"].ToString()));
            rels.DataDefinition.ParameterFields["codigo_servico"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.cbCodServico.Text));
            rels.DataDefinition.ParameterFields["competencia"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(Convert.ToDateTime(dsXml.Tables["retorno"].Rows[0]["data_nfse"]).ToString("MM/yyyy")));
            rels.DataDefinition.ParameterFields["descricao"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.txtDiscServico.Text));
            rels.DataDefinition.ParameterFields["pis"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(Convert.ToDouble(ns_04_00.txtValorPIS.Text)));
            rels.DataDefinition.ParameterFields["cofins"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(Convert.ToDouble(ns_04_00.txtValorCofins.Text).ToString()));
            rels.DataDefinition.ParameterFields["ir"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(Convert.ToDouble(ns_04_00.txtValorIRRF.Text).ToString()));
            rels.DataDefinition.ParameterFields["inss"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(Convert.ToDouble(ns_04_00.txtValorINSS.Text).ToString()));
            rels.DataDefinition.ParameterFields["iss"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(Convert.ToDouble(ns_04_00.txtValorISS.Text).ToString()));
            rels.DataDefinition.ParameterFields["valor_deducao"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(Convert.ToDouble(ns_04_00.txtDeducao.Text).ToString()));
            // Passed as a number like pis. "0,00" converts to 0 under a comma-decimal culture, and
            // also under a period-decimal one, where the comma is read as a group separator.
            rels.DataDefinition.ParameterFields["desc_incondicionados"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(Convert.ToDouble("0,00")));
            rels.DataDefinition.ParameterFields["desc_condicionados"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(Convert.ToDouble(ns_04_00.txtDescCondicionado.Text).ToString()));
            // Index 0 of cbISSRetido prints the first marked box. Any other index, including -1
            // when nothing is selected, prints the second.
            rels.DataDefinition.ParameterFields["iss_reter"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.cbISSRetido.SelectedIndex == 0 ? "(X) Sim ( )Não" : "( ) Sim (X)Não"));
            // The same cbOpcaoSimples text also fills regime_tributacao below.
            rels.DataDefinition.ParameterFields["simples"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.cbOpcaoSimples.Text));
            // csll is always printed as the fixed text "0,00", not taken from the form.
            rels.DataDefinition.ParameterFields["csll"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros("0,00"));
            rels.DataDefinition.ParameterFields["valor_nota"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(Convert.ToDouble(ns_04_00.txtTotalServico.Text).ToString()));
            rels.DataDefinition.ParameterFields["val_liquido"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(Convert.ToDouble(ns_04_00.txtValorLiquido.Text).ToString()));
            rels.DataDefinition.ParameterFields["base_calculo"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(Convert.ToDouble(ns_04_00.txtBaseCalculo.Text).ToString()));
            // Aliquota and other retentions go in as the raw text box contents, with no numeric
            // parsing, so they are printed exactly as typed.
            rels.DataDefinition.ParameterFields["aliquota_iss"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.txtAliquotaISS.Text));
            rels.DataDefinition.ParameterFields["outras_retencoes"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.txtOutrasRetencoes.Text));
            // Obra and ART codes are always printed blank.
            rels.DataDefinition.ParameterFields["codigo_obra"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(""));
            rels.DataDefinition.ParameterFields["codigo_art"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(""));
            // Joins the service city and state from the two combo boxes with a bare hyphen, unlike
            // the municipio fields above, which use " - ".
            rels.DataDefinition.ParameterFields["cidade_prestacao"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.cbCidadePrestacao.Text + "-" + ns_04_00.cbUFPrestacao.Text));
            rels.DataDefinition.ParameterFields["email_prestador"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.dtEmitente.Rows[0]["email"].ToString()));
            rels.DataDefinition.ParameterFields["email_tomador"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.drTomador["email"].ToString()));
            // iss_retido is passed as the raw text, separate from the yes/no marker built for
            // iss_reter.
            rels.DataDefinition.ParameterFields["iss_retido"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.txtValorISSRetido.Text));
            rels.DataDefinition.ParameterFields["incentivador"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.cbIncentivador.Text));
            rels.DataDefinition.ParameterFields["regime_tributacao"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.cbOpcaoSimples.Text));
            rels.DataDefinition.ParameterFields["natureza_operacao"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(ns_04_00.cbOperacao.Text));
            // Same amount as valor_nota, but formatted with "n2" for grouping and two decimals:
            // 1234.5 gives "1.234,50" under a pt-BR culture, where valor_nota shows "1234,5".
            rels.DataDefinition.ParameterFields["total_servico"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(Convert.ToDouble(ns_04_00.txtTotalServico.Text).ToString("n2")));

            // The filled report is passed to the shared viewer helper, and nothing is returned to
            // the caller.
            relatorios_crystal.AbreTela(rels);
        }
    }
}
