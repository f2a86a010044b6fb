/*
 * Builds a CT-e document as an XML file from the form Cp_01_00.cp_01_00, then signs it, validates
 * it against a schema and keeps its text on the form. GeraXMLConhecimento reads almost every value
 * from that static instance: text boxes, combo boxes, DataRows and DataTables. It writes them
 * through one forward-only XmlTextWriter, so start and end calls must stay balanced in the order
 * shown. First it picks the document number and the 44-character access key and writes both back
 * to the form. Then it writes ide, the parties, values, taxes and one block chosen by the purpose
 * code. Finally it closes the file, calls assinar_xml and ValidarXML on it and reads the result
 * into MeuXML.
 */
using nota;
using padrao;
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Welralio.classes
{
    public partial class conhecimento_eletronico
    {
        /// <summary>
        /// cria_arquivo drives both the numbering rule and the output folder. When true, a new
        /// document takes its number from company parameter 34 and the file goes into cte/envio.
        /// When false, the file goes into cte/envio/temp. Validation problems are reported through
        /// a message box, not an exception, so the method returns normally after showing them.
        /// </summary>
        public void GeraXMLConhecimento(bool cria_arquivo)
        {
            // Numbering by case: with no file requested and no existing CT-e on the form the
            // number is fixed at 99999; an existing CT-e keeps numero_cte; a new CT-e with a file
            // requested takes the stored parameter plus one, or 1 when the parameter row is
            // absent.
            if (!cria_arquivo && !Cp_01_00.cp_01_00.cte_existente)
            {
                conhecimento_gerando = 99999;
            }
            else
            {
                if (nota.Cp_01_00.cp_01_00.cte_existente)
                {
                    // An existing document keeps its saved number whatever cria_arquivo is, so
                    // generating its XML again never takes a new number.
                    conhecimento_gerando = nota.Cp_01_00.cp_01_00.numero_cte;
                }
                else
                {
                    if (cria_arquivo)
                    {
                        DataTable dtDados = new DataTable();
                        // Reads parameter item 34 for the company in Empresa; the filter is built
                        // by string concatenation, and the first table of the returned DataSet is
                        // used directly. The stored value is treated as the last number used.
                        dtDados = ConsultaSQL.RetornaDataSet("SELECT campo_valor FROM empresa_parametro WHERE item = 34 AND empresa_id = " + Empresa.ToString()).Tables[0];
                        if (dtDados.Rows.Count > 0)
                        {
                            // Example: campo_valor 1520 gives number 1521, which is also stored in
                            // numero_cte so the form, the key and nCT share it. Nothing in this
                            // method writes the new number back to the parameter table.
                            conhecimento_gerando = Convert.ToInt32(dtDados.Rows[0]["campo_valor"]) + 1;
                            nota.Cp_01_00.cp_01_00.numero_cte = conhecimento_gerando;
                        }
                        else
                            conhecimento_gerando = 1;
                    }
                    else
                    {
                        conhecimento_gerando = 9999999;
                    }
                }
            }

            #region Verifica se existe pasta.
            //verifica se existe a pasta
            if (!System.IO.Directory.Exists("cte/envio"))
                System.IO.Directory.CreateDirectory("cte/envio");

            // Both folders are created before the writer opens its file, because XmlTextWriter
            // cannot create a missing folder; CreateDirectory also creates any missing parent
            // folders.
            if (!System.IO.Directory.Exists("cte/envio/temp"))
                System.IO.Directory.CreateDirectory("cte/envio/temp");
            #endregion

            // A key is rebuilt when none exists yet, or when characters 29 to 33 read 99999. In
            // the 44-character layout that cCT and cDV below also assume, those are the last five
            // digits of the nine-digit document number. A key made while the number was 99999 is
            // therefore replaced on a later run. A non-empty key shorter than 34 characters makes
            // Substring throw.
            if (string.IsNullOrEmpty(chave_acesso) || chave_acesso.Substring(29, 5) == "99999")
            {
                // The key is derived from the emission date, the series, the document number, the
                // first character of the emission-form combo parsed as an integer, and the
                // emitter's state. It is copied to chave_cte and to txtChave, so the form and the
                // XML carry one key. A combo text that does not start with a digit makes
                // Convert.ToInt32 throw.
                chave_acesso = gerar_chave_acesso(Cp_01_00.cp_01_00.dtEmissao.Value.Date, Cp_01_00.cp_01_00.txtSerie.Text.Trim(), conhecimento_gerando, Convert.ToInt32(Cp_01_00.cp_01_00.cbFormaEmissao.Text.Substring(0, 1)), Cp_01_00.cp_01_00.drEmitente["estado"].ToString());
                nota.Cp_01_00.cp_01_00.chave_cte = chave_acesso;
                nota.Cp_01_00.cp_01_00.txtChave.Text = chave_acesso;
            }
            else
            {
                // An existing key is taken from the text box, not from chave_acesso, so whatever
                // txtChave shows is what the XML and chave_cte receive.
                chave_acesso = nota.Cp_01_00.cp_01_00.txtChave.Text;
                nota.Cp_01_00.cp_01_00.chave_cte = nota.Cp_01_00.cp_01_00.txtChave.Text;
            }

            // The file name is the trimmed key followed by _cte.xml, placed under the
            // application's base folder. Running again for the same key overwrites the earlier
            // file, since the writer creates the file afresh.
            string xmlfilename = chave_acesso.Trim() + "_cte.xml";
            string arquivo = AppDomain.CurrentDomain.BaseDirectory.ToString() + "cte/envio/" + xmlfilename;
            if (!cria_arquivo) arquivo = AppDomain.CurrentDomain.BaseDirectory.ToString() + "cte/envio/temp/" + xmlfilename;

            // The writer uses default formatting, so the file has no indentation, and
            // Encoding.UTF8 writes a byte-order mark first. Every WriteStartElement below is
            // paired with a WriteEndElement in reverse order; dropping one moves every later
            // element into the wrong parent.
            XmlTextWriter textWritter = new XmlTextWriter(arquivo, System.Text.Encoding.UTF8);
            // This one string is written both as the infCte versao and as versaoModal, whichever
            // schema cbVersaoCte selects near the end.
            string versao = "2.00";

            // The XML declaration is written first; it carries the encoding of the UTF-8 writer.
            textWritter.WriteStartDocument();
            #region CTe - Conhecimento de Transporte Eletronico
            //CTe - Conhecimento de Transporte Eletronico
            textWritter.WriteStartElement("CTe");
            // The namespace is written as a plain xmlns attribute, and all child elements are
            // written without prefixes, so in the output they fall into this default namespace.
            textWritter.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/cte");
            #region informações do CTe
            textWritter.WriteStartElement("infCte");
            textWritter.WriteAttributeString("versao", versao);
            // The Id is the literal text CTe followed by the 44-character key. The same element
            // name, infCte, is passed to assinar_xml once the file is closed.
            textWritter.WriteAttributeString("Id", "CTe" + chave_acesso);
            #region Identificação do CT-e
            textWritter.WriteStartElement("ide");
            // cUF is the first two digits of the emitter's municipality code; IBGE municipality
            // codes begin with the state code. A code shorter than two characters makes Substring
            // throw.
            textWritter.WriteElementString("cUF", Cp_01_00.cp_01_00.drEmitente["codigo_municipio"].ToString().Substring(0, 2));
            // cCT and cDV are cut from the key: characters 35 to 42, and character 43. A key of
            // any length other than 44 gives empty elements instead of an exception.
            textWritter.WriteElementString("cCT", (chave_acesso.Length == 44) ? chave_acesso.Substring(35, 8) : "");
            textWritter.WriteElementString("CFOP", Cp_01_00.cp_01_00.txtCFOP.Text);
            // A description longer than 60 characters is cut to 60 and trimmed but kept in its
            // original case; a shorter one is upper-cased and trimmed.
            textWritter.WriteElementString("natOp", (Cp_01_00.cp_01_00.txtDescricaoCFOP.Text.Length > 60 ? Cp_01_00.cp_01_00.txtDescricaoCFOP.Text.Substring(0, 60).Trim() : Cp_01_00.cp_01_00.txtDescricaoCFOP.Text.ToUpper().Trim()));
            // Several values here keep only the first character of the selected combo text, so
            // each combo item must begin with its one-digit code; for example, an item beginning
            // with 1 yields 1. Empty combo text makes Substring throw.
            textWritter.WriteElementString("forPag", Cp_01_00.cp_01_00.cbFormaPagto.Text.Substring(0, 1));
            textWritter.WriteElementString("mod", "57");
            textWritter.WriteElementString("serie", Cp_01_00.cp_01_00.txtSerie.Text.Trim());
            // nCT is the number chosen at the top, written without padding, while the key carries
            // it inside its fixed-width number field.
            textWritter.WriteElementString("nCT", conhecimento_gerando.ToString());
            // dhEmi joins the picker's date as yyyy-MM-dd, a literal T, and its 24-hour HH:mm:ss
            // time.
            textWritter.WriteElementString("dhEmi", Cp_01_00.cp_01_00.dtEmissao.Value.ToString("yyyy-MM-dd") + "T" + Cp_01_00.cp_01_00.dtEmissao.Value.ToString("HH:mm:ss"));
            textWritter.WriteElementString("tpImp", Cp_01_00.cp_01_00.cbOrientacao.Text.Substring(0, 1));
            textWritter.WriteElementString("tpEmis", Cp_01_00.cp_01_00.cbFormaEmissao.Text.Substring(0, 1));
            textWritter.WriteElementString("cDV", chave_acesso.Length == 44 ? chave_acesso.Substring(43) : "");
            // tpAmb is 1 when rbProducao is checked and 2 in every other state. The same radio
            // button decides, for each party below, whether its real identification or fixed
            // values are written.
            textWritter.WriteElementString("tpAmb", (Cp_01_00.cp_01_00.rbProducao.Checked == true ? "1" : "2"));
            textWritter.WriteElementString("tpCTe", Cp_01_00.cp_01_00.cbFinalidadeEmissao.Text.Substring(0, 1));
            textWritter.WriteElementString("procEmi", "0");
            // verProc copies the text of btn_versao on Ge_00_00.welralio.
            textWritter.WriteElementString("verProc", Ge_00_00.welralio.btn_versao.Text);
            textWritter.WriteElementString("cMunEnv", Cp_01_00.cp_01_00.codigo_municipio_emissao);
            textWritter.WriteElementString("xMunEnv", Cp_01_00.cp_01_00.cidade_emissao);
            textWritter.WriteElementString("UFEnv", Cp_01_00.cp_01_00.drEmitente["estado"].ToString());
            // modal takes the first two characters of the transport-type combo. Those same two
            // characters later select the block written inside infModal.
            textWritter.WriteElementString("modal", Cp_01_00.cp_01_00.cbTipoTransp.Text.Substring(0, 2));
            textWritter.WriteElementString("tpServ", Cp_01_00.cp_01_00.cbTipoServico.Text.Substring(0, 1));
            // Start and end municipality codes come from form fields, while the names and states
            // come straight from the combo texts.
            textWritter.WriteElementString("cMunIni", Cp_01_00.cp_01_00.codigo_municipio_inicio);
            textWritter.WriteElementString("xMunIni", Cp_01_00.cp_01_00.cbCidadeInicio.Text);
            textWritter.WriteElementString("UFIni", Cp_01_00.cp_01_00.cbUFInicioPrest.Text);
            textWritter.WriteElementString("cMunFim", Cp_01_00.cp_01_00.codigo_municipio_fim);
            textWritter.WriteElementString("xMunFim", Cp_01_00.cp_01_00.cbCidadeTermino.Text);
            textWritter.WriteElementString("UFFim", Cp_01_00.cp_01_00.cbUFTermino.Text);
            textWritter.WriteElementString("retira", "0");
            textWritter.WriteElementString("xDetRetira", System.DateTime.Now.ToString("yyyy-MM-ddThh:mm:ss"));
            #region Indicador do "papel" do tomador do serviço
            // Without a tomador row, neither toma03 nor toma4 is written at all.
            if (Cp_01_00.cp_01_00.drTomador != null)
            {
                // Combo indexes 0 to 3 are written directly as the toma code inside toma03. Index
                // 4 writes toma4 with the tomador's full identification and address.
                if (Cp_01_00.cp_01_00.cbTomador.SelectedIndex != 4)
                {
                    textWritter.WriteStartElement("toma03");
                    textWritter.WriteElementString("toma", Cp_01_00.cp_01_00.cbTomador.SelectedIndex.ToString());
                    textWritter.WriteEndElement();
                }
                else
                {
                    textWritter.WriteStartElement("toma4");
                    textWritter.WriteElementString("toma", "4");
                    textWritter.WriteElementString("CNPJ", Cp_01_00.cp_01_00.drTomador["cgc_cic"].ToString());
                    // Dots are removed from the state registration, and ISENTO is written when it
                    // is empty; for example, 123.456.789 becomes 123456789.
                    textWritter.WriteElementString("IE", (!string.IsNullOrEmpty(Cp_01_00.cp_01_00.drTomador["inscricao_estadual"].ToString())) ? Cp_01_00.cp_01_00.drTomador["inscricao_estadual"].ToString().Replace(".", "") : "ISENTO");
                    // The name passes through RemoverCaracteresEspeciais, then RemoverAcentos,
                    // then VerificaTamanho with 60, and finally loses its hyphens. The same chain,
                    // without the hyphen step, is applied to most names and address texts below.
                    textWritter.WriteElementString("xNome", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(Cp_01_00.cp_01_00.drTomador["nome"].ToString())), 60).Replace("-", ""));
                    if (!string.IsNullOrEmpty(Cp_01_00.cp_01_00.drTomador["fantasia"].ToString().Trim()))
                        textWritter.WriteElementString("xFant", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(Cp_01_00.cp_01_00.drTomador["fantasia"].ToString())), 60));
                    textWritter.WriteStartElement("enderToma");
                    textWritter.WriteElementString("xLgr", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(Cp_01_00.cp_01_00.drTomador["endereco"].ToString())), 60));
                    textWritter.WriteElementString("nro", utilitarios.VerificaTamanho(Cp_01_00.cp_01_00.drTomador["numero_imovel"].ToString(), 60));
                    textWritter.WriteElementString("xBairro", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(Cp_01_00.cp_01_00.drTomador["bairro"].ToString())), 60));
                    // cMun, CEP and UF are written exactly as stored in the row, with no cleaning.
                    textWritter.WriteElementString("cMun", Cp_01_00.cp_01_00.drTomador["codigo_municipio"].ToString());
                    textWritter.WriteElementString("xMun", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(Cp_01_00.cp_01_00.drTomador["cidade"].ToString())), 60));
                    textWritter.WriteElementString("CEP", Cp_01_00.cp_01_00.drTomador["cep"].ToString());
                    textWritter.WriteElementString("UF", Cp_01_00.cp_01_00.drTomador["estado"].ToString());
                    // The first end closes enderToma, the second closes toma4.
                    textWritter.WriteEndElement();
                    textWritter.WriteEndElement();
                }
            }
            #endregion
            // Closes ide; toma03 or toma4 must be written before this point to stay inside ide.
            textWritter.WriteEndElement();
            #endregion
            #region Informações do Emitente do CT-e
            textWritter.WriteStartElement("emit");// INICIO EMITENTE
            // The emitter is written from drEmitente in every environment; only the other parties
            // switch to fixed values outside production.
            textWritter.WriteElementString("CNPJ", Cp_01_00.cp_01_00.drEmitente["cgc_cic"].ToString());
            // Dots are removed from IE, and an empty value still produces an empty IE element
            // here, unlike the other parties.
            textWritter.WriteElementString("IE", Cp_01_00.cp_01_00.drEmitente["inscricao_estadual"].ToString().Replace(".", ""));
            textWritter.WriteElementString("xNome", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(Cp_01_00.cp_01_00.drEmitente["nome"].ToString())), 60));
            if (!string.IsNullOrEmpty(Cp_01_00.cp_01_00.drEmitente["fantasia"].ToString().Trim()))
                textWritter.WriteElementString("xFant", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(Cp_01_00.cp_01_00.drEmitente["fantasia"].ToString())), 60));
            textWritter.WriteStartElement("enderEmit");
            textWritter.WriteElementString("xLgr", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(Cp_01_00.cp_01_00.drEmitente["endereco"].ToString())), 60));
            textWritter.WriteElementString("nro", utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(Cp_01_00.cp_01_00.drEmitente["numero_imovel"].ToString())));
            textWritter.WriteElementString("xBairro", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(Cp_01_00.cp_01_00.drEmitente["bairro"].ToString())), 60));
            textWritter.WriteElementString("cMun", Cp_01_00.cp_01_00.drEmitente["codigo_municipio"].ToString());
            textWritter.WriteElementString("xMun", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(Cp_01_00.cp_01_00.drEmitente["cidade"].ToString())), 60));
            textWritter.WriteElementString("CEP", Cp_01_00.cp_01_00.drEmitente["cep"].ToString());
            textWritter.WriteElementString("UF", Cp_01_00.cp_01_00.drEmitente["estado"].ToString());
            textWritter.WriteEndElement();
            // The two ends close enderEmit and then emit.
            textWritter.WriteEndElement();// FIM EMITENTE
            #endregion
            #region Remetente das mercadorias transportadas “cliente de redespacho”
            textWritter.WriteStartElement("rem");
            // In production the document number is written as CNPJ when it has exactly 14
            // characters and as CPF otherwise, so an 11-digit number becomes CPF. IE is added only
            // when it is non-empty after its dots are removed.
            if (nota.Cp_01_00.cp_01_00.rbProducao.Checked)
            {
                if (nota.Cp_01_00.cp_01_00.drRemetente["cgc_cic"].ToString().Length == 14)
                    textWritter.WriteElementString("CNPJ", nota.Cp_01_00.cp_01_00.drRemetente["cgc_cic"].ToString());
                else
                    textWritter.WriteElementString("CPF", nota.Cp_01_00.cp_01_00.drRemetente["cgc_cic"].ToString());
                if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.drRemetente["inscricao_estadual"].ToString().Replace(".", "")))
                    textWritter.WriteElementString("IE", nota.Cp_01_00.cp_01_00.drRemetente["inscricao_estadual"].ToString().Replace(".", ""));
            }
            else
            {
                // Outside production, a fixed CNPJ and an empty IE element are written instead of
                // the sender's own values.
                textWritter.WriteElementString("CNPJ", "99999999000191");
                textWritter.WriteElementString("IE", "");
            }
            // The name follows the same environment test: the cleaned sender name in production,
            // otherwise the fixed homologation text.
            if (nota.Cp_01_00.cp_01_00.rbProducao.Checked)
                textWritter.WriteElementString("xNome", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRemetente["nome"].ToString())), 60));
            else
                textWritter.WriteElementString("xNome", "CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL");
            // drRemetente is still read here and for the whole address in both environments, so a
            // sender row must be present even outside production.
            if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.drRemetente["fantasia"].ToString()))
                textWritter.WriteElementString("xFant", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRemetente["fantasia"].ToString())), 60));
            textWritter.WriteStartElement("enderReme");
            textWritter.WriteElementString("xLgr", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRemetente["endereco"].ToString())), 60));
            textWritter.WriteElementString("nro", nota.Cp_01_00.cp_01_00.drRemetente["numero_imovel"].ToString());
            // xCpl is written only when the complement is non-empty; the same optional rule
            // applies to every party below.
            if (nota.Cp_01_00.cp_01_00.drRemetente["complemento"].ToString().Length > 0)
                textWritter.WriteElementString("xCpl", utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRemetente["complemento"].ToString())));
            textWritter.WriteElementString("xBairro", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRemetente["bairro"].ToString())), 60));
            textWritter.WriteElementString("cMun", nota.Cp_01_00.cp_01_00.drRemetente["codigo_municipio"].ToString());
            textWritter.WriteElementString("xMun", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRemetente["cidade"].ToString())), 60));
            textWritter.WriteElementString("CEP", nota.Cp_01_00.cp_01_00.drRemetente["cep"].ToString());
            textWritter.WriteElementString("UF", nota.Cp_01_00.cp_01_00.drRemetente["estado"].ToString());
            textWritter.WriteEndElement();
            textWritter.WriteEndElement();
            #endregion
            #region Informações do expedidor da carga
            // The expedidor block is skipped entirely when the row is missing or when its cgc_cic
            // is the text 0.
            if (nota.Cp_01_00.cp_01_00.drExpedidor != null)
            {
                if (nota.Cp_01_00.cp_01_00.drExpedidor["cgc_cic"].ToString() != "0")
                {
                    textWritter.WriteStartElement("exped");
                    if (nota.Cp_01_00.cp_01_00.rbProducao.Checked)
                    {
                        if (nota.Cp_01_00.cp_01_00.drExpedidor["cgc_cic"].ToString().Length == 14)
                            textWritter.WriteElementString("CNPJ", nota.Cp_01_00.cp_01_00.drExpedidor["cgc_cic"].ToString());
                        else
                            textWritter.WriteElementString("CPF", nota.Cp_01_00.cp_01_00.drExpedidor["cgc_cic"].ToString());
                    }
                    else
                        textWritter.WriteElementString("CNPJ", "99999999000191");
                    // Outside production this block writes an empty IE, while in production IE is
                    // left out when it is empty.
                    if (nota.Cp_01_00.cp_01_00.rbProducao.Checked)
                    {
                        if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.drExpedidor["inscricao_estadual"].ToString().Replace(".", "")))
                            textWritter.WriteElementString("IE", nota.Cp_01_00.cp_01_00.drExpedidor["inscricao_estadual"].ToString().Replace(".", ""));
                    }
                    else
                    {
                        textWritter.WriteElementString("IE", "");
                    }
                    if (nota.Cp_01_00.cp_01_00.rbProducao.Checked)
                        textWritter.WriteElementString("xNome", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drExpedidor["nome"].ToString())), 60));
                    else
                        textWritter.WriteElementString("xNome", "CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL");
                    // The address block closes with two ends: first enderExped, then exped.
                    textWritter.WriteStartElement("enderExped");
                    textWritter.WriteElementString("xLgr", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drExpedidor["endereco"].ToString())), 60));
                    textWritter.WriteElementString("nro", nota.Cp_01_00.cp_01_00.drExpedidor["numero_imovel"].ToString());
                    if (nota.Cp_01_00.cp_01_00.drExpedidor["complemento"].ToString().Length > 0)
                        textWritter.WriteElementString("xCpl", utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drExpedidor["complemento"].ToString())));
                    textWritter.WriteElementString("xBairro", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drExpedidor["bairro"].ToString())), 60));
                    textWritter.WriteElementString("cMun", nota.Cp_01_00.cp_01_00.drExpedidor["codigo_municipio"].ToString());
                    textWritter.WriteElementString("xMun", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drExpedidor["cidade"].ToString())), 60));
                    textWritter.WriteElementString("CEP", nota.Cp_01_00.cp_01_00.drExpedidor["cep"].ToString());
                    textWritter.WriteElementString("UF", nota.Cp_01_00.cp_01_00.drExpedidor["estado"].ToString());
                    textWritter.WriteEndElement();
                    textWritter.WriteEndElement();
                }
            }
            #endregion
            #region Informações do recebedor
            if (nota.Cp_01_00.cp_01_00.drRecebedor != null)
            {
                // The recebedor follows the expedidor's rules: a missing row, or a cgc_cic of 0,
                // skips receb entirely.
                if (nota.Cp_01_00.cp_01_00.drRecebedor["cgc_cic"].ToString() != "0")
                {
                    textWritter.WriteStartElement("receb");
                    if (nota.Cp_01_00.cp_01_00.rbProducao.Checked)
                    {
                        if (nota.Cp_01_00.cp_01_00.drRecebedor["cgc_cic"].ToString().Length == 14)
                            textWritter.WriteElementString("CNPJ", nota.Cp_01_00.cp_01_00.drRecebedor["cgc_cic"].ToString());
                        else
                            textWritter.WriteElementString("CPF", nota.Cp_01_00.cp_01_00.drRecebedor["cgc_cic"].ToString());
                        if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.drRecebedor["inscricao_estadual"].ToString().Replace(".", "")))
                            textWritter.WriteElementString("IE", nota.Cp_01_00.cp_01_00.drRecebedor["inscricao_Estadual"].ToString().Replace(".", ""));
                    }
                    else
                    {
                        textWritter.WriteElementString("CNPJ", "99999999000191");
                        textWritter.WriteElementString("IE", "");
                    }
                    if (nota.Cp_01_00.cp_01_00.rbProducao.Checked)
                        textWritter.WriteElementString("xNome", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRecebedor["nome"].ToString())), 60));
                    else
                        textWritter.WriteElementString("xNome", "CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL");
                    textWritter.WriteStartElement("enderReceb");
                    textWritter.WriteElementString("xLgr", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRecebedor["endereco"].ToString())), 60));
                    textWritter.WriteElementString("nro", utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRecebedor["numero_imovel"].ToString())));
                    if (nota.Cp_01_00.cp_01_00.drRecebedor["complemento"].ToString().Length > 0)
                        textWritter.WriteElementString("xCpl", utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRecebedor["complemento"].ToString())));
                    textWritter.WriteElementString("xBairro", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRecebedor["bairro"].ToString())), 60));
                    textWritter.WriteElementString("cMun", nota.Cp_01_00.cp_01_00.drRecebedor["codigo_municipio"].ToString());
                    textWritter.WriteElementString("xMun", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(nota.Cp_01_00.cp_01_00.drRecebedor["cidade"].ToString()), 60));
                    textWritter.WriteElementString("CEP", nota.Cp_01_00.cp_01_00.drRecebedor["cep"].ToString());
                    textWritter.WriteElementString("UF", nota.Cp_01_00.cp_01_00.drRecebedor["estado"].ToString());
                    textWritter.WriteEndElement();
                    textWritter.WriteEndElement();
                }
            }
            #endregion
            #region Informações do destinatário do CT-e
            // dest is always written and needs a drDestinatario row in both environments, because
            // the address fields below read it unconditionally.
            textWritter.WriteStartElement("dest");
            // In production the same 14-character CNPJ rule applies. Outside production only the
            // fixed CNPJ is written, with no IE element.
            if (nota.Cp_01_00.cp_01_00.rbProducao.Checked)
            {
                if (nota.Cp_01_00.cp_01_00.drDestinatario["cgc_cic"].ToString().Length == 14)
                    textWritter.WriteElementString("CNPJ", nota.Cp_01_00.cp_01_00.drDestinatario["cgc_cic"].ToString());
                else
                    textWritter.WriteElementString("CPF", nota.Cp_01_00.cp_01_00.drDestinatario["cgc_cic"].ToString());
                if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.drDestinatario["inscricao_estadual"].ToString()))
                    textWritter.WriteElementString("IE", nota.Cp_01_00.cp_01_00.drDestinatario["inscricao_estadual"].ToString().Replace(".", ""));

            }
            else
                textWritter.WriteElementString("CNPJ", "99999999000191");
            if (nota.Cp_01_00.cp_01_00.rbProducao.Checked)
                textWritter.WriteElementString("xNome", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drDestinatario["nome"].ToString())), 60));
            else
                textWritter.WriteElementString("xNome", "CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL");
            // After the utilitarios helpers, parentheses, hyphens and spaces are removed and the
            // result is trimmed, so only the remaining characters are written as fone.
            if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.drDestinatario["fone"].ToString()))
            {
                textWritter.WriteElementString("fone", utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drDestinatario["fone"].ToString())).Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Trim());
            }
            // ISUF is written only when the suframa field holds text.
            if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.drDestinatario["suframa"].ToString()))
            {
                textWritter.WriteElementString("ISUF", utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drDestinatario["suframa"].ToString())));
            }
            textWritter.WriteStartElement("enderDest");
            textWritter.WriteElementString("xLgr", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drDestinatario["endereco"].ToString())), 60));
            textWritter.WriteElementString("nro", utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drDestinatario["numero_imovel"].ToString())));
            if (nota.Cp_01_00.cp_01_00.drDestinatario["complemento"].ToString().Length > 0)
                textWritter.WriteElementString("xCpl", utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drDestinatario["complemento"].ToString())));
            textWritter.WriteElementString("xBairro", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drDestinatario["bairro"].ToString())).ToString(), 60));
            textWritter.WriteElementString("cMun", nota.Cp_01_00.cp_01_00.drDestinatario["codigo_municipio"].ToString());
            textWritter.WriteElementString("xMun", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drDestinatario["cidade"].ToString())), 60));
            textWritter.WriteElementString("CEP", nota.Cp_01_00.cp_01_00.drDestinatario["cep"].ToString());
            textWritter.WriteElementString("UF", nota.Cp_01_00.cp_01_00.drDestinatario["estado"].ToString());
            textWritter.WriteEndElement();
            textWritter.WriteEndElement();
            #endregion
            #region Valores da Prestação
            textWritter.WriteStartElement("vPrest");
            // Formata receives the text and a decimals argument: 2 for money values, 4 for cargo
            // quantities, 3 for weights and 6 for the pipeline tariff.
            textWritter.WriteElementString("vTPrest", Formata(Cp_01_00.cp_01_00.txtTotalPrestServico.Text, 2));
            textWritter.WriteElementString("vRec", Formata(Cp_01_00.cp_01_00.txtValReceber.Text, 2));
            textWritter.WriteEndElement();
            #endregion
            #region Informações relativas ao imposto
            textWritter.WriteStartElement("imp");// INICIO IMPOSTOS
            textWritter.WriteStartElement("ICMS");// INICIO ICMS
            // The selected index picks the ICMS group: 0 ICMS00, 1 ICMS20, 2 to 4 ICMS45 with CST
            // 40, 41 or 51, 5 ICMS60, 6 ICMS90, 7 ICMSOutraUF with CST 90, and 8 ICMSSN. No
            // selection (-1), or any other index, falls to default and leaves ICMS empty. The
            // complement block repeats this mapping with cbCodSitTrib2, so changes must be made in
            // both places.
            switch (Cp_01_00.cp_01_00.cbCodSitTrib.SelectedIndex)
            {
                case 0: // tributacao normal
                    {
                        textWritter.WriteStartElement("ICMS00");
                        textWritter.WriteElementString("CST", "00");
                        textWritter.WriteElementString("vBC", Formata(Cp_01_00.cp_01_00.txtBase.Text, 2));
                        textWritter.WriteElementString("pICMS", Formata(Cp_01_00.cp_01_00.txtAliqICMS.Text, 2));
                        textWritter.WriteElementString("vICMS", Formata(Cp_01_00.cp_01_00.txtValICMS.Text, 2));
                        textWritter.WriteEndElement();
                        break;
                    }
                case 1: // tributacao com base reduzida
                    {
                        textWritter.WriteStartElement("ICMS20");
                        textWritter.WriteElementString("CST", "20");
                        if (Convert.ToDouble(Cp_01_00.cp_01_00.txtPercRedBase.Text.Trim()) > 0)
                            textWritter.WriteElementString("pRedBC", Formata(Cp_01_00.cp_01_00.txtPercRedBase.Text, 2));
                        textWritter.WriteElementString("vBC", Formata(Cp_01_00.cp_01_00.txtBase.Text, 2));
                        textWritter.WriteElementString("pICMS", Formata(Cp_01_00.cp_01_00.txtAliqICMS.Text, 2));
                        textWritter.WriteElementString("vICMS", Formata(Cp_01_00.cp_01_00.txtValICMS.Text, 2));
                        textWritter.WriteEndElement();
                        break;
                    }
                // isento 
                case 2:
                    {
                        textWritter.WriteStartElement("ICMS45");
                        textWritter.WriteElementString("CST", "40");
                        textWritter.WriteEndElement();
                        break;
                    }
                // nao tributada 
                case 3:
                    {
                        textWritter.WriteStartElement("ICMS45");
                        textWritter.WriteElementString("CST", "41");
                        textWritter.WriteEndElement();
                        break;
                    }
                // suspensao
                case 4:
                    {
                        textWritter.WriteStartElement("ICMS45");
                        textWritter.WriteElementString("CST", "51");
                        textWritter.WriteEndElement();
                        break;
                    }
                // ST
                case 5:
                    {
                        textWritter.WriteStartElement("ICMS60");
                        textWritter.WriteElementString("CST", "60");
                        // The retained-ST group reuses the ordinary base, ICMS value and rate
                        // boxes for its retained amounts.
                        textWritter.WriteElementString("vBCSTRet", Formata(Cp_01_00.cp_01_00.txtBase.Text, 2));
                        textWritter.WriteElementString("vICMSSTRet", Formata(Cp_01_00.cp_01_00.txtValICMS.Text, 2));
                        textWritter.WriteElementString("pICMSSTRet", Formata(Cp_01_00.cp_01_00.txtAliqICMS.Text, 2));
                        // vCred is optional and written only for a positive credit value; the box
                        // must still parse as a number.
                        if (Convert.ToDouble(Cp_01_00.cp_01_00.txtValCred.Text) > 0)
                            textWritter.WriteElementString("vCred", Formata(Cp_01_00.cp_01_00.txtValCred.Text, 2));
                        textWritter.WriteEndElement();
                        break;
                    }
                // ICMS outros
                case 6:
                    {
                        textWritter.WriteStartElement("ICMS90");
                        textWritter.WriteElementString("CST", "90");
                        if (Convert.ToDouble(Cp_01_00.cp_01_00.txtPercRedBase.Text.Trim()) > 0)
                            textWritter.WriteElementString("pRedBC", Formata(Cp_01_00.cp_01_00.txtPercRedBase.Text, 2));
                        textWritter.WriteElementString("vBC", Formata(Cp_01_00.cp_01_00.txtBase.Text, 2));
                        textWritter.WriteElementString("pICMS", Formata(Cp_01_00.cp_01_00.txtAliqICMS.Text, 2));
                        textWritter.WriteElementString("vICMS", Formata(Cp_01_00.cp_01_00.txtValICMS.Text, 2));
                        if (Convert.ToDouble(Cp_01_00.cp_01_00.txtValCred.Text) > 0)
                            textWritter.WriteElementString("vCred", Formata(Cp_01_00.cp_01_00.txtValCred.Text, 2));
                        textWritter.WriteEndElement();
                        break;
                    }
                 
                case 7:
                    {
                        textWritter.WriteStartElement("ICMSOutraUF");
                        textWritter.WriteElementString("CST", "90");
                        // Unlike ICMS20 and ICMS90, this group always writes its reduction
                        // percentage, even when it is zero.
                        textWritter.WriteElementString("pRedBCOutraUF", Formata(Cp_01_00.cp_01_00.txtPercRedBase.Text, 2));
                        textWritter.WriteElementString("vBCOutraUF", Formata(Cp_01_00.cp_01_00.txtBase.Text, 2));
                        textWritter.WriteElementString("pICMSOutraUF", Formata(Cp_01_00.cp_01_00.txtAliqICMS.Text, 2));
                        textWritter.WriteElementString("vICMSOutraUF", Formata(Cp_01_00.cp_01_00.txtValICMS.Text, 2));
                        textWritter.WriteEndElement();
                        break;
                    }
                case 8:
                    {
                        textWritter.WriteStartElement("ICMSSN");
                       
                        // The Simples group carries only indSN with value 1 and no amounts.
                        textWritter.WriteElementString("indSN", "1");
                        textWritter.WriteEndElement();
                        break;
                    }

                default:
                    break;
            }

            // Closes ICMS; ICMSUFFim must follow it inside imp.
            textWritter.WriteEndElement();//termino ICMS
            #region ICMSUFFim
            // ICMSUFFim is written only when ckPrestServTransp is checked.
            if (nota.Cp_01_00.cp_01_00.ckPrestServTransp.Checked)
            {
                textWritter.WriteStartElement("ICMSUFFim");
                // These values are formatted with n2, then dots are removed and commas turned into
                // dots. This relies on a current culture that uses dot grouping and comma
                // decimals: 1234.5 gives 1.234,50, then 1234,50, then 1234.50. The infNF amounts
                // further down use the same pattern.
                textWritter.WriteElementString("vBCUFFim", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtBCIcmsUfFim.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                textWritter.WriteElementString("pFCPUFFim", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtICMSCombPobreza.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                textWritter.WriteElementString("pICMSUFFim", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtAliqIntUFFim.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                textWritter.WriteElementString("pICMSInter", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtAliqInterUF.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                textWritter.WriteElementString("vFCPUFFim", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValICMSCombPobreza.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                textWritter.WriteElementString("vICMSUFFim", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValICMSPartFim.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                textWritter.WriteElementString("vICMSUFIni", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValIcmsPartInicio.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                textWritter.WriteEndElement();
            }
            #endregion
            // Closes imp, after both the ICMS group and the optional ICMSUFFim.
            textWritter.WriteEndElement();// FIM IMPOSTOS
            #endregion
            #region Informações normais - 00 - CTe Normal - 01 - CTe de Complemento 
            // The first character of cbFinalidadeEmissao selects the block: 0 or 3 writes
            // infCTeNorm, 1 writes infCteComp, 2 writes infCteAnu. Any other character writes none
            // of them, and infCte closes right after imp.
            if (nota.Cp_01_00.cp_01_00.cbFinalidadeEmissao.Text.Substring(0, 1) == "0" || nota.Cp_01_00.cp_01_00.cbFinalidadeEmissao.Text.Substring(0, 1) == "3")
            {
                textWritter.WriteStartElement("infCTeNorm"); // INICIO INFORMACOES
                #region Informações relativas à Carga do CT-e
                textWritter.WriteStartElement("infCarga");
                textWritter.WriteElementString("vCarga", Formata(Cp_01_00.cp_01_00.txtValCarga.Text, 2));

                // The predominant product is written trimmed, with no length check.
                textWritter.WriteElementString("proPred", Cp_01_00.cp_01_00.txtProdutoPred.Text.Trim());
                for (int x = 0; x < Cp_01_00.cp_01_00.dtQtdCarga.Rows.Count; x++)
                {
                    // Rows in the Deleted state are skipped because reading their fields throws
                    // DeletedRowInaccessibleException. Every DataTable loop below uses the same
                    // test.
                    if (nota.Cp_01_00.cp_01_00.dtQtdCarga.Rows[x].RowState != DataRowState.Deleted && nota.Cp_01_00.cp_01_00.dtQtdCarga.Rows[x].RowState != DataRowState.Detached)
                    {
                        textWritter.WriteStartElement("infQ");
                        // cUnid is the text before the first hyphen, trimmed, so 01 - KG gives 01;
                        // text without a hyphen is used whole.
                        textWritter.WriteElementString("cUnid", nota.Cp_01_00.cp_01_00.dtQtdCarga.Rows[x]["cod_unid_medido"].ToString().Split('-')[0].Trim());
                        textWritter.WriteElementString("tpMed", nota.Cp_01_00.cp_01_00.dtQtdCarga.Rows[x]["unid_medida"].ToString());
                        textWritter.WriteElementString("qCarga", Formata(nota.Cp_01_00.cp_01_00.dtQtdCarga.Rows[x]["qtd_carga"].ToString(), 4));
                        textWritter.WriteEndElement();
                    }
                }
                textWritter.WriteEndElement();
                #endregion
                #region Informações de Documentos de Transporte
                // One document type is chosen by cbTipoDoc for all rows: index 0 writes infNFe
                // with the access key, 1 writes infNF, and 2 writes infOutros. Any other index
                // writes an empty infDoc.
                textWritter.WriteStartElement("infDoc");
                for (int i = 0; i < nota.Cp_01_00.cp_01_00.dtNotas.Rows.Count; i++)
                {
                    if (nota.Cp_01_00.cp_01_00.dtNotas.Rows[i].RowState != DataRowState.Deleted && nota.Cp_01_00.cp_01_00.dtNotas.Rows[i].RowState != DataRowState.Detached)
                    {
                        if (nota.Cp_01_00.cp_01_00.cbTipoDoc.SelectedIndex == 0)
                        {
                            textWritter.WriteStartElement("infNFe");
                            textWritter.WriteElementString("chave", nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["chave_acesso"].ToString());
                            textWritter.WriteEndElement();
                        }
                        else if (nota.Cp_01_00.cp_01_00.cbTipoDoc.SelectedIndex == 1)
                        {
                            textWritter.WriteStartElement("infNF");

                            textWritter.WriteElementString("nPed", nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["pedido"].ToString());
                            // mod keeps the first two characters of the stored model, so a stored
                            // value shorter than two characters makes Substring throw.
                            textWritter.WriteElementString("mod", nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["mod"].ToString().Substring(0, 2));
                            textWritter.WriteElementString("serie", nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["serie"].ToString());
                            textWritter.WriteElementString("nDoc", nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["nota"].ToString());
                            // The emission date is parsed from its string form with
                            // Convert.ToDateTime under the current culture, then written as
                            // yyyy-MM-dd.
                            textWritter.WriteElementString("dEmi", Convert.ToDateTime(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["data_emissao"].ToString()).ToString("yyyy-MM-dd"));
                            textWritter.WriteElementString("vBC", nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["base_icms"].ToString());
                            textWritter.WriteElementString("vICMS", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["icms"].ToString()).ToString("n2").Replace(".", "").Replace(",", "."));
                            textWritter.WriteElementString("vST", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["icms_s"].ToString()).ToString("n2").Replace(".", "").Replace(",", "."));
                            textWritter.WriteElementString("vNF", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["total"].ToString()).ToString("n2").Replace(".", "").Replace(",", "."));
                            textWritter.WriteElementString("vProd", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["vprod"]).ToString("n2").Replace(".", "").Replace(",", "."));
                            textWritter.WriteElementString("nCFOP", nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["cfop"].ToString());
                            // Net weight goes through Formata with 3 decimals, unlike the amounts
                            // around it, which use the n2 replacement pattern.
                            textWritter.WriteElementString("nPeso", Formata(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["peso_liquido"].ToString(), 3));
                            textWritter.WriteEndElement();
                        }
                        else if (nota.Cp_01_00.cp_01_00.cbTipoDoc.SelectedIndex == 2)
                        {
                            textWritter.WriteStartElement("infOutros");
                            // tpDoc is the fixed code 99 for every row written as infOutros, and
                            // vDocFisc is taken from the vprod column.
                            textWritter.WriteElementString("tpDoc", "99");
                            textWritter.WriteElementString("nDoc", nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["nDoc"].ToString());
                            textWritter.WriteElementString("dEmi", Convert.ToDateTime(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["data_emissao"].ToString()).ToString("yyyy-MM-dd"));
                            textWritter.WriteElementString("vDocFisc", Formata(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["vprod"].ToString(), 2));
                            textWritter.WriteEndElement();
                        }
                    }
                }
                textWritter.WriteEndElement();
                #endregion
                #region Seguro
                // iRespSeg is declared outside the loop, so a responsavel text that matches no
                // case keeps the previous row's code, or 0 on the first row. Matching is exact,
                // accents and case included, so Destinatário gives 3.
                int iRespSeg = 0;
                for (int i = 0; i < nota.Cp_01_00.cp_01_00.dtSeguro.Rows.Count; i++)
                {
                    if (nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i].RowState != DataRowState.Deleted && nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i].RowState != DataRowState.Detached)
                    {
                        // One seg is written for each live insurance row; an empty table writes no
                        // seg element.
                        textWritter.WriteStartElement("seg");
                        switch (nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["responsavel"].ToString())
                        {
                            case "Remetente":
                                iRespSeg = 0;
                                break;
                            case "Expedidor":
                                iRespSeg = 1;
                                break;
                            case "Recebedor":
                                iRespSeg = 2;
                                break;
                            case "Destinatário":
                                iRespSeg = 3;
                                break;
                            case "Emitente do CT-e":
                                iRespSeg = 4;
                                break;
                            case "Tomador de Serviço":
                                iRespSeg = 5;
                                break;
                        }
                        textWritter.WriteElementString("respSeg", iRespSeg.ToString());
                        // Insurer, policy and endorsement numbers are each optional and written
                        // only when non-empty.
                        if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["seguradora"].ToString()))
                            textWritter.WriteElementString("xSeg", nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["seguradora"].ToString());
                        if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["apolice"].ToString()))
                            textWritter.WriteElementString("nApol", nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["apolice"].ToString());
                        if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["averbacao"].ToString()))
                            textWritter.WriteElementString("nAver", nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["averbacao"].ToString());
                        // An empty valor is replaced with 0 inside the DataTable itself before the
                        // test, so generating the XML changes the form's row. vCarga is written
                        // only for a positive amount.
                        nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["valor"] = string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["valor"].ToString()) ? ("0") : nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["valor"].ToString();
                        if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["valor"].ToString()) > 0)
                            textWritter.WriteElementString("vCarga", Formata(nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["valor"].ToString(), 2));
                        textWritter.WriteEndElement();
                    }
                }
                #endregion
                #region Informações do Transporte
                // infModal holds exactly one modal block, chosen by the same two characters as
                // modal in ide; an unknown code leaves infModal empty.
                textWritter.WriteStartElement("infModal");
                textWritter.WriteAttributeString("versaoModal", versao);
                switch (nota.Cp_01_00.cp_01_00.cbTipoTransp.Text.Substring(0, 2))
                {
                    case "01": // rodo
                        {
                            textWritter.WriteStartElement("rodo");
                            textWritter.WriteElementString("RNTRC", nota.Cp_01_00.cp_01_00.txtRNTRC.Text.Trim());
                            textWritter.WriteElementString("dPrev", nota.Cp_01_00.cp_01_00.dtPrevEntrega.Value.ToString("yyyy-MM-dd"));
                            // lota is 0 only when the combo text is exactly 0 - Não; any other
                            // text, including empty, gives 1.
                            textWritter.WriteElementString("lota", nota.Cp_01_00.cp_01_00.cbIndLotação.Text == "0 - Não" ? "0" : "1");
                            if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.txtCIOT.Text.Trim()))
                                textWritter.WriteElementString("CIOT", nota.Cp_01_00.cp_01_00.txtCIOT.Text.Trim());
                            // One veic is written per live vehicle row, with cInt optional. tpProp
                            // and tpVeic keep the first character and tpRod and tpCar the first
                            // two, so the stored texts must begin with their codes.
                            for (int i = 0; i < nota.Cp_01_00.cp_01_00.dtVeicPrincipal.Rows.Count; i++)
                            {
                                if (nota.Cp_01_00.cp_01_00.dtVeicPrincipal.Rows[i].RowState != DataRowState.Deleted && nota.Cp_01_00.cp_01_00.dtVeicPrincipal.Rows[i].RowState != DataRowState.Detached)
                                {
                                    textWritter.WriteStartElement("veic");

                                    if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.dtVeicPrincipal.Rows[i]["cInt"].ToString().Trim()))
                                        textWritter.WriteElementString("cInt", nota.Cp_01_00.cp_01_00.dtVeicPrincipal.Rows[i]["cInt"].ToString());
                                    textWritter.WriteElementString("RENAVAM", nota.Cp_01_00.cp_01_00.dtVeicPrincipal.Rows[i]["RENAVAM"].ToString());
                                    textWritter.WriteElementString("placa", nota.Cp_01_00.cp_01_00.dtVeicPrincipal.Rows[i]["placa"].ToString());
                                    textWritter.WriteElementString("tara", nota.Cp_01_00.cp_01_00.dtVeicPrincipal.Rows[i]["tara"].ToString());
                                    textWritter.WriteElementString("capKG", nota.Cp_01_00.cp_01_00.dtVeicPrincipal.Rows[i]["capKG"].ToString());
                                    textWritter.WriteElementString("capM3", nota.Cp_01_00.cp_01_00.dtVeicPrincipal.Rows[i]["capM3"].ToString());
                                    textWritter.WriteElementString("tpProp", nota.Cp_01_00.cp_01_00.dtVeicPrincipal.Rows[i]["tpProp"].ToString().Substring(0, 1));
                                    textWritter.WriteElementString("tpVeic", nota.Cp_01_00.cp_01_00.dtVeicPrincipal.Rows[i]["tpVeic"].ToString().Substring(0, 1));
                                    textWritter.WriteElementString("tpRod", nota.Cp_01_00.cp_01_00.dtVeicPrincipal.Rows[i]["tpRod"].ToString().Substring(0, 2));
                                    textWritter.WriteElementString("tpCar", nota.Cp_01_00.cp_01_00.dtVeicPrincipal.Rows[i]["tpCar"].ToString().Substring(0, 2));
                                    textWritter.WriteElementString("UF", nota.Cp_01_00.cp_01_00.dtVeicPrincipal.Rows[i]["UF"].ToString());

                                    textWritter.WriteEndElement();
                                }
                            }
                            // One moto is written per live driver row, after all veic elements and
                            // still inside rodo.
                            for (int i = 0; i < nota.Cp_01_00.cp_01_00.dtMotorista.Rows.Count; i++)
                            {
                                if (nota.Cp_01_00.cp_01_00.dtMotorista.Rows[i].RowState != DataRowState.Deleted && nota.Cp_01_00.cp_01_00.dtMotorista.Rows[i].RowState != DataRowState.Detached)
                                {
                                    textWritter.WriteStartElement("moto");
                                    textWritter.WriteElementString("xNome", nota.Cp_01_00.cp_01_00.dtMotorista.Rows[i]["xNome"].ToString());
                                    textWritter.WriteElementString("CPF", nota.Cp_01_00.cp_01_00.dtMotorista.Rows[i]["CPF"].ToString());
                                    textWritter.WriteEndElement();
                                }
                            }
                            textWritter.WriteEndElement();
                            break;
                        }
                    case "02": // aereo
                        {
                            textWritter.WriteStartElement("aereo");
                            textWritter.WriteElementString("nMinu", nota.Cp_01_00.cp_01_00.txtMinutaAereo.Text.Trim());
                            textWritter.WriteElementString("dPrevAereo", nota.Cp_01_00.cp_01_00.dtPrevEntregaAereo.Value.ToString("yyyy-MM-dd"));
                            // tarifa holds the class code (first character of the combo) and the
                            // tariff value; natCarga holds the dimension text. The end at 781
                            // closes aereo.
                            textWritter.WriteStartElement("tarifa");
                            textWritter.WriteElementString("CL", nota.Cp_01_00.cp_01_00.cbClasseAereo.Text.Substring(0, 1));
                            textWritter.WriteElementString("vTar", Formata(nota.Cp_01_00.cp_01_00.txtValTarifaAereo.Text, 2));
                            textWritter.WriteEndElement();
                            textWritter.WriteStartElement("natCarga");
                            textWritter.WriteElementString("xDime", nota.Cp_01_00.cp_01_00.txtDimensaoAereo.Text.Trim());
                            textWritter.WriteEndElement();
                            textWritter.WriteEndElement();
                            break;
                        }
                    case "03": // aquavi
                        {
                            textWritter.WriteStartElement("aquav");
                            // The water-transport values go through Formata with 2, while control
                            // number and ship name are written trimmed.
                            textWritter.WriteElementString("vPrest", Formata(nota.Cp_01_00.cp_01_00.txtValorPrestacaoAqua.Text, 2));
                            textWritter.WriteElementString("vAFRMM", Formata(nota.Cp_01_00.cp_01_00.txtAdicionalFrete.Text, 2));
                            textWritter.WriteElementString("nCtrl", nota.Cp_01_00.cp_01_00.txtNroControleAqua.Text.Trim());
                            textWritter.WriteElementString("xNavio", nota.Cp_01_00.cp_01_00.txtIdNavio.Text.Trim());
                            textWritter.WriteEndElement();
                            break;
                        }
                    case "04": // Ferroviario
                        {
                            textWritter.WriteStartElement("ferrov");
                            textWritter.WriteElementString("tpTraf", nota.Cp_01_00.cp_01_00.cbTipoTrafegoFerr.Text.Substring(0, 1));
                            // For each live wagon row, nVag, pesoR and pesoBC are written in
                            // sequence directly inside ferrov, after tpTraf.
                            for (int i = 0; i < nota.Cp_01_00.cp_01_00.dtVagao.Rows.Count; i++)
                            {
                                if (nota.Cp_01_00.cp_01_00.dtVagao.Rows[i].RowState != DataRowState.Deleted && nota.Cp_01_00.cp_01_00.dtVagao.Rows[i].RowState != DataRowState.Detached)
                                {
                                    textWritter.WriteElementString("nVag", nota.Cp_01_00.cp_01_00.dtVagao.Rows[i]["nVag"].ToString());
                                    textWritter.WriteElementString("pesoR", Formata(nota.Cp_01_00.cp_01_00.dtVagao.Rows[i]["pesoR"].ToString(), 2));
                                    textWritter.WriteElementString("pesoBC", Formata(nota.Cp_01_00.cp_01_00.dtVagao.Rows[i]["pesoBC"].ToString(), 2));
                                }
                            }

                            textWritter.WriteEndElement();
                            break;
                        }
                    case "05": // Dutoviario
                        {
                            textWritter.WriteStartElement("duto");
                            // vTar is written only when the tariff is above zero, with 6 as
                            // Formata's argument. dIni and dFim come from the two date pickers as
                            // yyyy-MM-dd.
                            if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValTarifaDuto.Text) > 0)
                                textWritter.WriteElementString("vTar", Formata(nota.Cp_01_00.cp_01_00.txtValTarifaDuto.Text, 6));
                            textWritter.WriteElementString("dIni", nota.Cp_01_00.cp_01_00.dtInicioDuto.Value.ToString("yyyy-MM-dd"));
                            textWritter.WriteElementString("dFim", nota.Cp_01_00.cp_01_00.dtFimDuto.Value.ToString("yyyy-MM-dd"));
                            textWritter.WriteEndElement();
                            break;
                        }
                    default:
                        break;
                }

                textWritter.WriteEndElement();
                #endregion
                #region Veiculos Novos
                // One veicNovos element is written per live row, directly inside infCTeNorm after
                // infModal.
                for (int i = 0; i < nota.Cp_01_00.cp_01_00.dtVeiculos.Rows.Count; i++)
                {
                    if (nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i].RowState != DataRowState.Deleted && nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i].RowState != DataRowState.Detached)
                    {
                        textWritter.WriteStartElement("veicNovos");
                        textWritter.WriteElementString("chassi", nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i]["chassi"].ToString());
                        textWritter.WriteElementString("cCor", nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i]["codigo_cor"].ToString());
                        textWritter.WriteElementString("xCor", nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i]["nome_cor"].ToString());
                        textWritter.WriteElementString("cMod", nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i]["modelo"].ToString());
                        // Unit price and freight go through Formata with 2; chassis, colour and
                        // model are written as stored.
                        textWritter.WriteElementString("vUnit", Formata(nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i]["unitario"].ToString(), 2));
                        textWritter.WriteElementString("vFrete", Formata(nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i]["frete"].ToString(), 2));
                        textWritter.WriteEndElement();
                    }
                }
                #endregion
                #region Informações da Cobrança do CT-e
                // cobr is written only when dtFinanceiro has rows; each live row becomes a dup
                // with its installment number, due date and value.
                if (nota.Cp_01_00.cp_01_00.dtFinanceiro.Rows.Count > 0)
                {
                    textWritter.WriteStartElement("cobr");
                    for (int j = 0; j < nota.Cp_01_00.cp_01_00.dtFinanceiro.Rows.Count; j++)
                    {
                        if (nota.Cp_01_00.cp_01_00.dtFinanceiro.Rows[j].RowState != DataRowState.Deleted && nota.Cp_01_00.cp_01_00.dtFinanceiro.Rows[j].RowState != DataRowState.Detached)
                        {
                            textWritter.WriteStartElement("dup");
                            textWritter.WriteElementString("nDup", nota.Cp_01_00.cp_01_00.dtFinanceiro.Rows[j]["parcela"].ToString());
                            // The due date is converted straight from the stored object and
                            // written as yyyy-MM-dd.
                            textWritter.WriteElementString("dVenc", Convert.ToDateTime(nota.Cp_01_00.cp_01_00.dtFinanceiro.Rows[j]["vencimento"]).ToString("yyyy-MM-dd"));
                            textWritter.WriteElementString("vDup", Formata(nota.Cp_01_00.cp_01_00.dtFinanceiro.Rows[j]["valor"].ToString(), 2));
                            textWritter.WriteEndElement();
                        }
                    }
                    textWritter.WriteEndElement();
                }
                #endregion

                // Closes infCTeNorm, after carga, documents, insurance, modal, new vehicles and
                // billing.
                textWritter.WriteEndElement(); // FIM INFORMACOES
            }
            #region Informações do CTe de Complemento
            else if (nota.Cp_01_00.cp_01_00.cbFinalidadeEmissao.Text.Substring(0, 1) == "1")
            {
                textWritter.WriteStartElement("infCteComp"); // INICIO COMPLEMENTO
                // chCTe is the key of the document being complemented, trimmed from its text box.
                textWritter.WriteElementString("chCTe", nota.Cp_01_00.cp_01_00.txtChaveAcessoComplementado.Text.Trim());

                textWritter.WriteStartElement("vPresComp");
                // The complement's total service value goes through Formata with 2 inside
                // vPresComp.
                textWritter.WriteElementString("vTPrest", Formata(nota.Cp_01_00.cp_01_00.txtValPrestServicos.Text, 2));
                textWritter.WriteEndElement();
                textWritter.WriteStartElement("impComp");
                textWritter.WriteStartElement("ICMSComp");
                // The mapping is the same as the main ICMS switch, but it reads cbCodSitTrib2 and
                // the boxes ending in 2. SelectedIndex is converted to short first, which leaves
                // -1 as -1, and that falls to default with ICMSComp left empty.
                switch (Convert.ToInt16(nota.Cp_01_00.cp_01_00.cbCodSitTrib2.SelectedIndex))
                {
                    case 0:
                        {
                            textWritter.WriteStartElement("ICMS00");
                            textWritter.WriteElementString("CST", "00");
                            textWritter.WriteElementString("vBC", Formata(nota.Cp_01_00.cp_01_00.txtBase2.Text.ToString(), 2));
                            textWritter.WriteElementString("pICMS", Formata(nota.Cp_01_00.cp_01_00.txtAliqICMS2.Text, 2));
                            textWritter.WriteElementString("vICMS", Formata(nota.Cp_01_00.cp_01_00.txtValICMS2.Text, 2));
                            textWritter.WriteEndElement();
                            break;
                        }
                    case 1:
                        {
                            textWritter.WriteStartElement("ICMS20");
                            textWritter.WriteElementString("CST", "20");
                            if (Convert.ToDouble(Cp_01_00.cp_01_00.txtPercRedBase2.Text.Trim()) > 0)
                                textWritter.WriteElementString("pRedBC", Formata(nota.Cp_01_00.cp_01_00.txtPercRedBase2.Text.ToString(), 2));
                            textWritter.WriteElementString("vBC", Formata(nota.Cp_01_00.cp_01_00.txtBase2.Text.ToString(), 2));
                            textWritter.WriteElementString("pICMS", Formata(nota.Cp_01_00.cp_01_00.txtAliqICMS2.Text.ToString(), 2));
                            textWritter.WriteElementString("vICMS", Formata(nota.Cp_01_00.cp_01_00.txtValICMS2.Text.ToString(), 2));
                            textWritter.WriteEndElement();
                            break;
                        }
                    // isento 
                    case 2:
                        {
                            textWritter.WriteStartElement("ICMS45");
                            textWritter.WriteElementString("CST", "40");
                            textWritter.WriteEndElement();
                            break;
                        }
                    // nao tributada 
                    case 3:
                        {
                            textWritter.WriteStartElement("ICMS45");
                            textWritter.WriteElementString("CST", "41");
                            textWritter.WriteEndElement();
                            break;
                        }
                    // suspensao
                    case 4:
                        {
                            textWritter.WriteStartElement("ICMS45");
                            textWritter.WriteElementString("CST", "51");
                            textWritter.WriteEndElement();
                            break;
                        }
                    // ST
                    case 5:
                        {
                            textWritter.WriteStartElement("ICMS60");
                            textWritter.WriteElementString("CST", "60");
                            textWritter.WriteElementString("vBCSTRet", Formata(Cp_01_00.cp_01_00.txtBase2.Text, 2));
                            textWritter.WriteElementString("vICMSSTRet", Formata(Cp_01_00.cp_01_00.txtValICMS2.Text, 2));
                            textWritter.WriteElementString("pICMSSTRet", Formata(Cp_01_00.cp_01_00.txtAliqICMS2.Text, 2));
                            if (Convert.ToDouble(Cp_01_00.cp_01_00.txtValCred2.Text) > 0)
                                textWritter.WriteElementString("vCred", Formata(Cp_01_00.cp_01_00.txtValCred2.Text, 2));
                            textWritter.WriteEndElement();
                            break;
                        }
                    // ICMS outros
                    case 6:
                        {
                            textWritter.WriteStartElement("ICMS90");
                            textWritter.WriteElementString("CST", "90");
                            if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtPercRedBase2.Text.Trim()) > 0)
                                textWritter.WriteElementString("pRedBC", Formata(nota.Cp_01_00.cp_01_00.txtPercRedBase2.Text, 2));
                            textWritter.WriteElementString("vBC", Formata(nota.Cp_01_00.cp_01_00.txtBase2.Text, 2));
                            textWritter.WriteElementString("pICMS", Formata(nota.Cp_01_00.cp_01_00.txtAliqICMS2.Text, 2));
                            textWritter.WriteElementString("vICMS", Formata(nota.Cp_01_00.cp_01_00.txtValICMS2.Text, 2));
                            if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValCred2.Text) > 0)
                                textWritter.WriteElementString("vCred", Formata(nota.Cp_01_00.cp_01_00.txtValCred2.Text, 2));
                            textWritter.WriteEndElement();
                            break;
                        }
                    case 7:
                        {
                            textWritter.WriteStartElement("ICMSOutraUF");
                            textWritter.WriteElementString("CST", "90");
                            textWritter.WriteElementString("pRedBCOutraUF", Formata(nota.Cp_01_00.cp_01_00.txtPercRedBase2.Text, 2));
                            textWritter.WriteElementString("vBCOutraUF", Formata(nota.Cp_01_00.cp_01_00.txtBase2.Text, 2));
                            textWritter.WriteElementString("pICMSOutraUF", Formata(nota.Cp_01_00.cp_01_00.txtAliqICMS2.Text, 2));
                            textWritter.WriteElementString("vICMSOutraUF", Formata(nota.Cp_01_00.cp_01_00.txtValICMS2.Text, 2));
                            textWritter.WriteEndElement();
                            break;
                        }
                    case 8:
                        {
                            textWritter.WriteStartElement("ICMSSN");
                            textWritter.WriteElementString("indSN", "1");
                            textWritter.WriteEndElement();
                            break;
                        }
                    default:
                        break;
                }
                // The three ends close ICMSComp, impComp and infCteComp, in that order.
                textWritter.WriteEndElement();
                textWritter.WriteEndElement();
                textWritter.WriteEndElement(); // TERMINO COMPLEMENTO
            }
            #endregion
            #region Informações do CTe de Anulação
            else if (nota.Cp_01_00.cp_01_00.cbFinalidadeEmissao.Text.Substring(0, 1) == "2")
            {
                // The annulment block carries the key of the annulled document and the date from
                // dtEmissAnulacao as yyyy-MM-dd.
                textWritter.WriteStartElement("infCteAnu");
                textWritter.WriteElementString("chCte", nota.Cp_01_00.cp_01_00.txtChaveAcessoAnular.Text.Trim());
                textWritter.WriteElementString("dEmi", nota.Cp_01_00.cp_01_00.dtEmissAnulacao.Value.ToString("yyyy-MM-dd"));
                textWritter.WriteEndElement();
            }
            #endregion
            #endregion

            // Closes infCte, whichever purpose block was written.
            textWritter.WriteEndElement(); // FIM INFORMACOES
            #endregion

            // Closes the CTe root; nothing else may be written after it.
            textWritter.WriteEndElement();//FIM CTe
            #endregion

            // Close flushes and releases the file. It must come before assinar_xml, which receives
            // the same path.
            textWritter.Close();//fecha texto

            // assinar_xml receives the file path and the element name infCte. The path is then
            // kept in caminho_xml on the form.
            assinar_xml(arquivo, "infCte");
            nota.Cp_01_00.cp_01_00.caminho_xml = arquivo;

            string xsdMainFileUri = "cte_v2.00.xsd";
            string cam = "";

            // Schema choice by index: 0 gives cte/schemasCte_204/cte_v2.00.xsd and 1 gives
            // cte/schemasCte_300/cte_v3.00.xsd. Any other index keeps the default file name with
            // an empty folder, so the path becomes the base folder plus /cte_v2.00.xsd.
            if (nota.Cp_01_00.cp_01_00.cbVersaoCte.SelectedIndex == 0)
            {
                xsdMainFileUri = "cte_v2.00.xsd";
                cam = @"cte/schemasCte_204";
            }
            else if (nota.Cp_01_00.cp_01_00.cbVersaoCte.SelectedIndex == 1)
            {
                xsdMainFileUri = "cte_v3.00.xsd";
                cam = @"cte/schemasCte_300";
            }

            #region Validar XML

            // The error table and RetornoString are reset before ValidarXML runs. The message at
            // the end is shown only when RetornoString is non-empty afterwards.
            Cp_01_00.cp_01_00.dtErros.Rows.Clear();
            RetornoString = "";
            
            // The schema path is the application's base folder, the chosen folder, a slash and the
            // schema file name.
            ValidarXML(arquivo, AppDomain.CurrentDomain.BaseDirectory.ToString() + cam + @"/" + xsdMainFileUri);

            // The file is read after assinar_xml and ValidarXML have run, so MeuXML holds its text
            // as it stands at that point.
            StreamReader Arquivo_XML = new StreamReader(arquivo);
            nota.Cp_01_00.cp_01_00.MeuXML = Arquivo_XML.ReadToEnd();
            Arquivo_XML.Close();
            Arquivo_XML.Dispose();

            // Any validation text is shown in an information box and the method then returns
            // normally; a caller sees problems only through RetornoString and dtErros.
            if (!string.IsNullOrEmpty(RetornoString))
                MessageBox.Show(RetornoString, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            #endregion
        }
    }
}
