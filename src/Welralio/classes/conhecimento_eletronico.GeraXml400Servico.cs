/*
 * Builds a CT-e 4.00 XML document from the values on the open conhecimento form, writes it to
 * disk, passes it to signing and schema validation, and loads the result back into the form.
 * GeraXMLConhecimento400_servico first settles the document number (conhecimento_gerando) and the
 * 44-digit access key (chave_acesso). It then streams the elements in schema order through one
 * XmlTextWriter: ide, emit, toma, vPrest, imp, then a normal, complement or annulment block,
 * autXML, and infCTeSupl. The form object nota.Cp_01_00.cp_01_00 supplies nearly every value and
 * also receives results: numero_cte, chave_cte, txtChave, caminho_xml, dtErros and MeuXML. The
 * writer must be closed before the file is signed, validated and read back.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Data;
using System.Windows.Forms;
using padrao;
using System.Xml.Schema;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using static Welralio.Ge_00_00;

namespace Welralio.classes
{
    public partial class conhecimento_eletronico
    {
        /// <summary>
        /// When cria_arquivo is true the XML goes to cte/envio and, for a new CT-e, the number is
        /// taken from the company parameter table. When it is false the file goes to cte/envio/temp
        /// and the number is a fixed value, unless the form already holds an existing CT-e. Either
        /// way the method writes to the form's fields and shows RetornoString at the end if it
        /// holds text.
        /// </summary>
        public void GeraXMLConhecimento400_servico(bool cria_arquivo)
        {
            // The first two characters of the model combo select model-specific blocks further
            // down: seg only for "67", and veicNovos and cobr only for "57". They also select the
            // XSD used for validation. Substring throws ArgumentOutOfRangeException if the combo
            // text is shorter than two characters.
            string meuModeloCTe = nota.Cp_01_00.cp_01_00.cbModeloCTe.Text.Substring(0, 2);

            // The number is chosen in priority order. A non-file run for a CT-e that does not
            // exist yet gets a fixed number. An existing CT-e always keeps its stored number. Only
            // a file run for a new CT-e reads the next number from the database.
            if ((!cria_arquivo) && (!nota.Cp_01_00.cp_01_00.cte_existente))
            {
                // This fixed number also flows into gerar_chave_acesso below, so a key built on
                // this path carries it in the key's number field.
                conhecimento_gerando = 99999;
            }
            else
            {
                if (nota.Cp_01_00.cp_01_00.cte_existente)
                {
                    // Reusing numero_cte makes a regenerated file for an existing CT-e keep the
                    // same nCT. The key is then reused as well, as long as its number digits do
                    // not read "99999".
                    conhecimento_gerando = nota.Cp_01_00.cp_01_00.numero_cte;
                }
                else
                {
                    if (cria_arquivo)
                    {
                        // Parameter item 34 of the current company holds the last number used. The
                        // query builds its SQL text by concatenating Empresa, and Tables[0] is the
                        // first result set returned.
                        System.Data.DataTable tabelaParam = new System.Data.DataTable();
                        tabelaParam = ConsultaSQL.RetornaDataSet("SELECT campo_valor FROM empresa_parametro WHERE item = 34 AND empresa_id = " + Empresa.ToString()).Tables[0];
                        if (tabelaParam.Rows.Count > 0)
                        {
                            // Example: campo_valor "41" gives conhecimento_gerando 42, and 42 is
                            // copied into the form's numero_cte. Convert.ToInt32 throws if
                            // campo_valor is not numeric. This code only reads the parameter row
                            // and does not write the new number back to it.
                            conhecimento_gerando = Convert.ToInt32(tabelaParam.Rows[0]["campo_valor"]) + 1;
                            nota.Cp_01_00.cp_01_00.numero_cte = conhecimento_gerando;
                        }
                        else
                        {
                            // With no parameter row the numbering starts at 1, and numero_cte on
                            // the form is left as it was.
                            conhecimento_gerando = 1;
                        }
                    }
                    else
                    {
                        conhecimento_gerando = 9999999;
                    }
                }
            }

            // Both folders are created relative to the process working directory, while caminhoXML
            // below is built from AppDomain BaseDirectory. The parent folder is created first,
            // although Directory.CreateDirectory would also create missing parents.
            if (!Directory.Exists("cte/envio"))
                Directory.CreateDirectory("cte/envio");

            if (!Directory.Exists("cte/envio/temp"))
                Directory.CreateDirectory("cte/envio/temp");

            // In the standard CT-e key layout, characters 25–33 hold the 9-digit nCT, so offset 29
            // with length 5 is its last five digits. A key that is empty or whose number ends in
            // "99999" is rebuilt. A non-empty key shorter than 34 characters makes Substring throw
            // ArgumentOutOfRangeException.
            if ((string.IsNullOrEmpty(chave_acesso)) || (chave_acesso.Substring(29, 5) == "99999"))
            {
                // The key is derived from today's date, the trimmed series, the chosen number, the
                // first digit of the emission-form combo and the emitter's state. It is stored
                // both in chave_cte and in the visible textbox, so a later run takes the else
                // branch unless the number digits are "99999".
                chave_acesso = this.gerar_chave_acesso(DateTime.Now.Date, nota.Cp_01_00.cp_01_00.txtSerie.Text.Trim(), conhecimento_gerando, Convert.ToInt32(nota.Cp_01_00.cp_01_00.cbFormaEmissao.Text.Substring(0, 1)), nota.Cp_01_00.cp_01_00.drEmitente["estado"].ToString());
                nota.Cp_01_00.cp_01_00.chave_cte = chave_acesso;
                nota.Cp_01_00.cp_01_00.txtChave.Text = chave_acesso;
            }
            else
            {
                // On this path the textbox text, not the class field, becomes the key, so a key
                // edited by hand on the form is what gets written to Id, cCT, cDV and the QR code.
                chave_acesso = nota.Cp_01_00.cp_01_00.txtChave.Text;
                nota.Cp_01_00.cp_01_00.chave_cte = nota.Cp_01_00.cp_01_00.txtChave.Text;
            }

            // The customer's contribuinte column maps "1" to "1", "2" to "2" and "0" to "9". Any
            // other value, or having no tomador row, leaves ind_tom as the empty string, which is
            // then written as indIEToma.
            string ind_tom = "";
            if (nota.Cp_01_00.cp_01_00.drTomador != null)
            {
                if (nota.Cp_01_00.cp_01_00.drTomador["contribuinte"].ToString() == "1")
                    ind_tom = "1";
                else if (nota.Cp_01_00.cp_01_00.drTomador["contribuinte"].ToString() == "2")
                    ind_tom = "2";
                else if (nota.Cp_01_00.cp_01_00.drTomador["contribuinte"].ToString() == "0")
                    ind_tom = "9";
            }

            // The file name is the trimmed key plus "_cte.xml". The same key therefore overwrites
            // the same file on every run within the chosen folder.
            string nomeArquivo = chave_acesso.Trim() + "_cte.xml";

            // Final files go under cte/envio and preview files under cte/envio/temp, both below
            // the application's base directory.
            var caminhoXML = AppDomain.CurrentDomain.BaseDirectory.ToString() + "cte/envio/" + nomeArquivo;
            if (!cria_arquivo)
                caminhoXML = AppDomain.CurrentDomain.BaseDirectory.ToString() + "cte/envio/temp/" + nomeArquivo;

            // new UTF8Encoding(false) emits no byte-order mark, whereas Encoding.UTF8 writes one.
            // SelectedIndex 0 of cbCodXML therefore produces a file with a BOM, and any other
            // index produces one without.
            UTF8Encoding utf8 = new UTF8Encoding(false);
            XmlTextWriter textWritter = null;
            if (nota.Cp_01_00.cp_01_00.cbCodXML.SelectedIndex == 0)
            {
                textWritter = new XmlTextWriter(caminhoXML, Encoding.UTF8);
            }
            else
            {
                textWritter = new XmlTextWriter(caminhoXML, utf8);
            }


            // The same version string is used for the root versao, the infCte versao and infModal
            // versaoModal, so changing it here changes all three.
            string verCTe = "4.00";

            textWritter.WriteStartDocument();
            // The root is always CTeOS, whatever model is chosen, and the default namespace is
            // written as a plain xmlns attribute. Every child element is therefore in the CT-e
            // namespace without a prefix.
            textWritter.WriteStartElement("CTeOS");
            textWritter.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/cte");
            textWritter.WriteAttributeString("versao", verCTe);

            textWritter.WriteStartElement("infCte");
            textWritter.WriteAttributeString("versao", verCTe);
            // The Id attribute is "CTe" followed by the 44-digit key. The same element name,
            // infCte, is passed to assinar_xml after the file is closed.
            textWritter.WriteAttributeString("Id", "CTe" + chave_acesso);
                textWritter.WriteStartElement("ide");
                // The first two digits of a 7-digit IBGE municipality code are the state code. For
                // example, a municipality code beginning "35" gives cUF "35".
                textWritter.WriteElementString("cUF", nota.Cp_01_00.cp_01_00.drEmitente["codigo_municipio"].ToString().Substring(0, 2));
                // In the key layout, characters 35–42 are the 8-digit cCT and character 43 is the
                // check digit (cDV, below). A key of any other length writes both elements empty.
                textWritter.WriteElementString("cCT", chave_acesso.Length == 44 ? chave_acesso.Substring(35, 8) : "");
                textWritter.WriteElementString("CFOP", nota.Cp_01_00.cp_01_00.txtCFOP.Text);
                // A description longer than 60 characters is cut to its first 60 and trimmed, but
                // its case is kept. A shorter one is uppercased and trimmed. For example,
                // "Prestação de serviço" becomes "PRESTAÇÃO DE SERVIÇO".
                textWritter.WriteElementString("natOp", nota.Cp_01_00.cp_01_00.txtDescricaoCFOP.Text.Length > 60 ? nota.Cp_01_00.cp_01_00.txtDescricaoCFOP.Text.Substring(0, 60).Trim() : nota.Cp_01_00.cp_01_00.txtDescricaoCFOP.Text.ToUpper().Trim());
                textWritter.WriteElementString("mod", meuModeloCTe);
                textWritter.WriteElementString("serie", nota.Cp_01_00.cp_01_00.txtSerie.Text.Trim());
                textWritter.WriteElementString("nCT", conhecimento_gerando.ToString());
                // The emission time is the current local time with its UTC offset, for example
                // "...T14:05:09-03:00". It is taken at write time, not at key generation, so the
                // key date and dhEmi can differ across midnight.
                textWritter.WriteElementString("dhEmi", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz"));
                textWritter.WriteElementString("tpImp", nota.Cp_01_00.cp_01_00.cbOrientacao.Text.Substring(0, 1));
                textWritter.WriteElementString("tpEmis", nota.Cp_01_00.cp_01_00.cbFormaEmissao.Text.Substring(0, 1));
                textWritter.WriteElementString("cDV", chave_acesso.Length == 44 ? chave_acesso.Substring(43) : "");
                // rbProducao decides tpAmb here, while rbHomo decides the tpAmb value used in the
                // QR code further down. The two radio buttons must agree for the two values to
                // match.
                textWritter.WriteElementString("tpAmb", nota.Cp_01_00.cp_01_00.rbProducao.Checked ? "1" : "2");
                textWritter.WriteElementString("tpCTe", nota.Cp_01_00.cp_01_00.cbFinalidadeEmissao.Text.Substring(0, 1));
                textWritter.WriteElementString("procEmi", "0");
                // verProc is taken from the text of the main window's version button.
                textWritter.WriteElementString("verProc", welralio.btn_versao.Text);
                textWritter.WriteElementString("cMunEnv", nota.Cp_01_00.cp_01_00.codigo_municipio_emissao);
                textWritter.WriteElementString("xMunEnv", nota.Cp_01_00.cp_01_00.cidade_emissao);
                // UFEnv is filled from the start-of-service UF combo, the same source as UFIni
                // below, not from a separate emission-state field.
                textWritter.WriteElementString("UFEnv", nota.Cp_01_00.cp_01_00.cbUFInicioPrest.Text);
                // modal is written as the literal "01", independent of cbTipoTransp, which selects
                // the infModal content later on.
                textWritter.WriteElementString("modal", "01");
                textWritter.WriteElementString("tpServ", nota.Cp_01_00.cp_01_00.cbTipoServico.Text.Substring(0, 1));
                textWritter.WriteElementString("indIEToma", ind_tom);
                textWritter.WriteElementString("cMunIni", nota.Cp_01_00.cp_01_00.codigo_municipio_inicio);
                textWritter.WriteElementString("xMunIni", nota.Cp_01_00.cp_01_00.cbCidadeInicio.Text);
                textWritter.WriteElementString("UFIni", nota.Cp_01_00.cp_01_00.cbUFInicioPrest.Text);
                textWritter.WriteElementString("cMunFim", nota.Cp_01_00.cp_01_00.codigo_municipio_fim);
                textWritter.WriteElementString("xMunFim", nota.Cp_01_00.cp_01_00.cbCidadeTermino.Text);
                textWritter.WriteElementString("UFFim", nota.Cp_01_00.cp_01_00.cbUFTermino.Text);
                textWritter.WriteEndElement();

                textWritter.WriteStartElement("emit");
                textWritter.WriteElementString("CNPJ", nota.Cp_01_00.cp_01_00.drEmitente["cgc_cic"].ToString());
                // Dots are stripped from the state registration. Other separators such as "-" or
                // "/" are left as stored.
                textWritter.WriteElementString("IE", nota.Cp_01_00.cp_01_00.drEmitente["inscricao_estadual"].ToString().Replace(".", ""));
                // Names and addresses pass through the same chain: special characters are removed,
                // then accents are removed, then VerificaTamanho is called with 60. The order
                // matters, because the size check runs on the already-shortened text.
                textWritter.WriteElementString("xNome", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drEmitente["nome"].ToString())), 60));
                // xFant is only written when the trade name has non-blank text, so the element is
                // absent rather than empty.
                if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.drEmitente["fantasia"].ToString().Trim()))
                    textWritter.WriteElementString("xFant", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drEmitente["fantasia"].ToString())), 60));
                    // enderEmit is nested inside emit. nro is cleaned but not passed to
                    // VerificaTamanho, unlike the other address fields.
                    textWritter.WriteStartElement("enderEmit");
                    textWritter.WriteElementString("xLgr", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drEmitente["endereco"].ToString())), 60));
                    textWritter.WriteElementString("nro", utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drEmitente["numero_imovel"].ToString())));
                    textWritter.WriteElementString("xBairro", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drEmitente["bairro"].ToString())), 60));
                    textWritter.WriteElementString("cMun", nota.Cp_01_00.cp_01_00.drEmitente["codigo_municipio"].ToString());
                    textWritter.WriteElementString("xMun", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drEmitente["cidade"].ToString())), 60));
                    textWritter.WriteElementString("CEP", nota.Cp_01_00.cp_01_00.drEmitente["cep"].ToString());
                    textWritter.WriteElementString("UF", nota.Cp_01_00.cp_01_00.drEmitente["estado"].ToString());
                    textWritter.WriteEndElement();
                // CRT takes the form's RegimeTributario value as text, written after the enderEmit
                // element is closed, as the last child of emit.
                textWritter.WriteElementString("CRT", nota.Cp_01_00.cp_01_00.RegimeTributario.ToString());
                // This closes emit. The following toma block is optional.
                textWritter.WriteEndElement();


                // Without a tomador row no toma element is written at all. ind_tom above is then
                // the empty string as well.
                if (nota.Cp_01_00.cp_01_00.drTomador != null)
                {
                    textWritter.WriteStartElement("toma");
                    // A 14-character document number is written as CNPJ and every other length as
                    // CPF, so a formatted value with punctuation also ends up under CPF.
                    if (nota.Cp_01_00.cp_01_00.drTomador["cgc_cic"].ToString().Length == 14)
                        textWritter.WriteElementString("CNPJ", nota.Cp_01_00.cp_01_00.drTomador["cgc_cic"].ToString());
                    else
                        textWritter.WriteElementString("CPF", nota.Cp_01_00.cp_01_00.drTomador["cgc_cic"].ToString());
                    // IE is omitted when the taker maps to "9". Otherwise an empty registration is
                    // written as "ISENTO" and a filled one has its dots removed.
                    if (ind_tom != "9")
                        textWritter.WriteElementString("IE", !string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.drTomador["inscricao_estadual"].ToString()) ? nota.Cp_01_00.cp_01_00.drTomador["inscricao_estadual"].ToString().Replace(".", "") : "ISENTO");
                    // Hyphens are removed after the length check, so the written name can be
                    // shorter than 60 even when the source was cut at 60.
                    textWritter.WriteElementString("xNome", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drTomador["nome"].ToString())), 60).Replace("-",""));
                    if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.drTomador["fantasia"].ToString().Trim()))
                        textWritter.WriteElementString("xFant", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drTomador["fantasia"].ToString())), 60));
                    textWritter.WriteStartElement("enderToma");
                        textWritter.WriteElementString("xLgr", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drTomador["endereco"].ToString())), 60));
                        // The taker's address number only goes through VerificaTamanho with 60.
                        // Accents and special characters are not removed from it, unlike the
                        // emitter's nro.
                        textWritter.WriteElementString("nro", utilitarios.VerificaTamanho(nota.Cp_01_00.cp_01_00.drTomador["numero_imovel"].ToString(), 60));
                        textWritter.WriteElementString("xBairro", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drTomador["bairro"].ToString())), 60));
                        textWritter.WriteElementString("cMun", nota.Cp_01_00.cp_01_00.drTomador["codigo_municipio"].ToString());
                        textWritter.WriteElementString("xMun", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drTomador["cidade"].ToString())), 60));
                        textWritter.WriteElementString("CEP", nota.Cp_01_00.cp_01_00.drTomador["cep"].ToString());
                        textWritter.WriteElementString("UF", nota.Cp_01_00.cp_01_00.drTomador["estado"].ToString());
                    textWritter.WriteEndElement();
                    textWritter.WriteEndElement();
                }

                // Both service totals go through Formata with 2 as the second argument. The text
                // values come straight from the form boxes.
                textWritter.WriteStartElement("vPrest");
                textWritter.WriteElementString("vTPrest", Formata(nota.Cp_01_00.cp_01_00.txtTotalPrestServico.Text, 2));
                textWritter.WriteElementString("vRec", Formata(nota.Cp_01_00.cp_01_00.txtValReceber.Text, 2));
                textWritter.WriteEndElement();

                // imp opens here and stays open until after vTotDFe, so ICMS, ICMSUFFim,
                // infTribFed, IBSCBS and vTotDFe are all its children.
                textWritter.WriteStartElement("imp");
                textWritter.WriteStartElement("ICMS");
                // The combo index, not its text, selects the ICMS group. Index -1 or anything
                // above 8 matches no case and leaves an empty ICMS element.
                switch (nota.Cp_01_00.cp_01_00.cbCodSitTrib.SelectedIndex)
                {
                    case 0:
                        textWritter.WriteStartElement("ICMS00");
                        textWritter.WriteElementString("CST", "00");
                        textWritter.WriteElementString("vBC", Formata(nota.Cp_01_00.cp_01_00.txtBase.Text, 2));
                        textWritter.WriteElementString("pICMS", Formata(nota.Cp_01_00.cp_01_00.txtAliqICMS.Text, 2));
                        textWritter.WriteElementString("vICMS", Formata(nota.Cp_01_00.cp_01_00.txtValICMS.Text, 2));
                        textWritter.WriteEndElement();
                        break;
                    case 1:
                        textWritter.WriteStartElement("ICMS20");
                        textWritter.WriteElementString("CST", "20");
                        if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtPercRedBase.Text.Trim()) > 0)
                            textWritter.WriteElementString("pRedBC", Formata(nota.Cp_01_00.cp_01_00.txtPercRedBase.Text, 2));
                        textWritter.WriteElementString("vBC", Formata(nota.Cp_01_00.cp_01_00.txtBase.Text, 2));
                        textWritter.WriteElementString("pICMS", Formata(nota.Cp_01_00.cp_01_00.txtAliqICMS.Text, 2));
                        textWritter.WriteElementString("vICMS", Formata(nota.Cp_01_00.cp_01_00.txtValICMS.Text, 2));
                        textWritter.WriteEndElement();
                        break;
                    // Indexes 2, 3 and 4 all write the ICMS45 group and differ only in the CST
                    // value: 40, 41 and 51 respectively.
                    case 2:
                        textWritter.WriteStartElement("ICMS45");
                        textWritter.WriteElementString("CST", "40");
                        textWritter.WriteEndElement();
                        break;
                    case 3:
                        textWritter.WriteStartElement("ICMS45");
                        textWritter.WriteElementString("CST", "41");
                        textWritter.WriteEndElement();
                        break;
                    case 4:
                        textWritter.WriteStartElement("ICMS45");
                        textWritter.WriteElementString("CST", "51");
                        textWritter.WriteEndElement();
                        break;
                    case 5:
                        // ICMS60 reuses the regular base, value and rate boxes as the retained ST
                        // fields, written in the order base, value, rate. vCred is added only when
                        // the credit box holds a positive number.
                        textWritter.WriteStartElement("ICMS60");
                        textWritter.WriteElementString("CST", "60");
                        textWritter.WriteElementString("vBCSTRet", Formata(nota.Cp_01_00.cp_01_00.txtBase.Text, 2));
                        textWritter.WriteElementString("vICMSSTRet", Formata(nota.Cp_01_00.cp_01_00.txtValICMS.Text, 2));
                        textWritter.WriteElementString("pICMSSTRet", Formata(nota.Cp_01_00.cp_01_00.txtAliqICMS.Text, 2));
                        if(Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValCred.Text) > 0)
                            textWritter.WriteElementString("vCred", Formata(nota.Cp_01_00.cp_01_00.txtValCred.Text, 2));
                        textWritter.WriteEndElement();
                        break;
                    case 6:
                        textWritter.WriteStartElement("ICMS90");
                        textWritter.WriteElementString("CST", "90");
                        // ICMS90 follows the ICMS20 pattern and also adds vCred when it is
                        // positive. Both percentage and credit boxes must parse as numbers.
                        if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtPercRedBase.Text.Trim()) > 0)
                            textWritter.WriteElementString("pRedBC", Formata(nota.Cp_01_00.cp_01_00.txtPercRedBase.Text, 2));
                        textWritter.WriteElementString("vBC", Formata(nota.Cp_01_00.cp_01_00.txtBase.Text, 2));
                        textWritter.WriteElementString("pICMS", Formata(nota.Cp_01_00.cp_01_00.txtAliqICMS.Text, 2));
                        textWritter.WriteElementString("vICMS", Formata(nota.Cp_01_00.cp_01_00.txtValICMS.Text, 2));
                        if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValCred.Text) > 0)
                            textWritter.WriteElementString("vCred", Formata(nota.Cp_01_00.cp_01_00.txtValCred.Text, 2));
                        textWritter.WriteEndElement();
                        break;
                    case 7:
                        // ICMSOutraUF always writes the base-reduction percentage, even when it is
                        // zero, unlike ICMS20 and ICMS90.
                        textWritter.WriteStartElement("ICMSOutraUF");
                        textWritter.WriteElementString("CST", "90");
                        textWritter.WriteElementString("pRedBCOutraUF", Formata(nota.Cp_01_00.cp_01_00.txtPercRedBase.Text, 2));
                        textWritter.WriteElementString("vBCOutraUF", Formata(nota.Cp_01_00.cp_01_00.txtBase.Text, 2));
                        textWritter.WriteElementString("pICMSOutraUF", Formata(nota.Cp_01_00.cp_01_00.txtAliqICMS.Text, 2));
                        textWritter.WriteElementString("vICMSOutraUF", Formata(nota.Cp_01_00.cp_01_00.txtValICMS.Text, 2));
                        textWritter.WriteEndElement();
                        break;
                    case 8:
                        // Index 8 writes only CST 90 and indSN "1". None of the value boxes are
                        // read.
                        textWritter.WriteStartElement("ICMSSN");
                        textWritter.WriteElementString("CST", "90");
                        textWritter.WriteElementString("indSN", "1");
                        textWritter.WriteEndElement();
                        break;
                }
                // This closes ICMS. The interstate partilha group that follows is a sibling inside
                // imp.
                textWritter.WriteEndElement();
                // ICMSUFFim is written only when the interstate-transport checkbox is ticked. All
                // eight boxes must then parse as numbers.
                if (nota.Cp_01_00.cp_01_00.ckPrestServTransp.Checked)
                {
                    textWritter.WriteStartElement("ICMSUFFim");
                    // "n2" uses the current culture. Under a culture that groups with "." and uses
                    // "," for decimals, 1234.5 becomes "1.234,50", then "1234,50" after dropping
                    // dots, then "1234.50" after swapping the comma.
                    textWritter.WriteElementString("vBCUFFim", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtBCIcmsUfFim.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                    textWritter.WriteElementString("pFCPUFFim", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtICMSCombPobreza.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                    textWritter.WriteElementString("pICMSUFFim", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtAliqIntUFFim.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                    textWritter.WriteElementString("pICMSInter", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtAliqInterUF.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                    textWritter.WriteElementString("pICMSInterPart", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtPartilhaICMS.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                    textWritter.WriteElementString("vFCPUFFim", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValICMSCombPobreza.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                    textWritter.WriteElementString("vICMSUFFim", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValICMSPartFim.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                    textWritter.WriteElementString("vICMSUFIni", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValIcmsPartInicio.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                    textWritter.WriteEndElement();
                }

                // infTribFed is written only when at least one of the five federal amounts is
                // positive, and inside it each amount appears only when it is itself positive.
                // Each textbox is parsed twice.
                if ((Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValPIS.Text) > 0) || (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValCofins.Text) > 0) || (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValIR.Text) > 0) || (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValINSS.Text) > 0) || (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValCSLL.Text) > 0))
                {
                    textWritter.WriteStartElement("infTribFed");
                    if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValPIS.Text) > 0)
                        textWritter.WriteElementString("vPIS", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValPIS.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                    if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValCofins.Text) > 0)
                        textWritter.WriteElementString("vCOFINS", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValCofins.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                    if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValIR.Text) > 0)
                        textWritter.WriteElementString("vIR", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValIR.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                    if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValINSS.Text) > 0)
                        textWritter.WriteElementString("vINSS", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValINSS.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                    if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValCSLL.Text) > 0)
                        textWritter.WriteElementString("vCSLL", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValCSLL.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                    textWritter.WriteEndElement();
                }

                // Only the first row of dtIBSCBS is read. Further rows are ignored, and with no
                // rows the whole IBSCBS group is omitted.
                if (nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows.Count > 0)
                {

                    // The first six characters of cClassTrib are used to look up the
                    // classification row in dtDadosIBSCBS. That row is only consulted for the
                    // presumed-credit flag below. A cClassTrib shorter than six characters makes
                    // Substring throw.
                    DataRow[] dtRows = nota.Cp_01_00.cp_01_00.dtDadosIBSCBS.Select("codigo='" + nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["cClassTrib"].ToString().Substring(0, 6) + "'");

                    textWritter.WriteStartElement("IBSCBS");
                        // CST is the first three characters of the stored cst, and the later "510"
                        // checks use the same three-character prefix.
                        textWritter.WriteElementString("CST", nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["cst"].ToString().Substring(0, 3));
                        textWritter.WriteElementString("cClassTrib", nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["cClassTrib"].ToString().Substring(0, 6));
                        textWritter.WriteStartElement("gIBSCBS");
                        // "####0.00" has no grouping separator, so only the decimal comma needs
                        // replacing. Under a comma-decimal culture 12.5 gives "12,50" and then
                        // "12.50"; under a dot-decimal culture the Replace changes nothing.
                        textWritter.WriteElementString("vBC", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vBC_gIBSCBS"]).ToString("####0.00").Replace(',', '.'));
                        textWritter.WriteStartElement("gIBSUF");
                        textWritter.WriteElementString("pIBSUF", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pIBSUF"]).ToString("####0.00").Replace(',', '.'));
                        // In gIBSUF, the deferral group requires CST 510 and also a positive
                        // deferral percentage or value.
                        if (nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["cst"].ToString().Substring(0, 3) == "510")
                        {
                            if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pDifIBSCBS"]) > 0 || Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vDifIBSCBS"]) > 0)
                            {
                                textWritter.WriteStartElement("gDif");
                                textWritter.WriteElementString("pDif", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pDifIBSCBS"]).ToString("####0.00").Replace(',', '.'));
                                textWritter.WriteElementString("vDif", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vDifIBSCBS"]).ToString("####0.00").Replace(',', '.'));
                                textWritter.WriteEndElement();
                            }
                        }
                        // The returned-tax group appears only when vDevTrib is positive. The same
                        // test is repeated for gIBSMun and gCBS with the same row value.
                        if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vDevTrib"]) > 0)
                        {
                            textWritter.WriteStartElement("gDevTrib");
                            textWritter.WriteElementString("vDevTrib", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vDevTrib"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteEndElement();
                        }
                        // gRed is written when either the reduction or the effective rate is
                        // positive. Both values are then written, even if one of them is zero.
                        if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pRedAliq"]) > 0 || Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqEfet"]) > 0)
                        {
                            textWritter.WriteStartElement("gRed");
                            textWritter.WriteElementString("pRedAliq", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pRedAliq"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteElementString("pAliqEfet", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqEfet"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteEndElement();
                        }
                        textWritter.WriteElementString("vIBSUF", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vIBSUF"]).ToString("####0.00").Replace(',', '.'));
                        textWritter.WriteEndElement();
                        // In gIBSMun, the deferral group depends on CST 510 alone. Zero deferral
                        // values are still written there, unlike in gIBSUF.
                        textWritter.WriteStartElement("gIBSMun");
                        textWritter.WriteElementString("pIBSMun", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pIBSMun"]).ToString("####0.00").Replace(',', '.'));
                        if (nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["cst"].ToString().Substring(0, 3) == "510")
                        {
                            textWritter.WriteStartElement("gDif");
                            textWritter.WriteElementString("pDif", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pDifIBSCBS"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteElementString("vDif", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vDifIBSCBS"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteEndElement();
                        }
                        if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vDevTrib"]) > 0)
                        {
                            textWritter.WriteStartElement("gDevTrib");
                            textWritter.WriteElementString("vDevTrib", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vDevTrib"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteEndElement();
                        }
                        if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pRedAliq"]) > 0 || Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqEfet"]) > 0)
                        {
                            textWritter.WriteStartElement("gRed");
                            textWritter.WriteElementString("pRedAliq", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pRedAliq"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteElementString("pAliqEfet", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqEfet"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteEndElement();
                        }
                        textWritter.WriteElementString("vIBSMun", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vIBSMun"]).ToString("####0.00").Replace(',', '.'));
                        textWritter.WriteEndElement();
                        // vIBS is computed here as the sum of the state and municipal parts rather
                        // than read from the row. For example, 10.25 + 3.10 gives "13.35".
                        textWritter.WriteElementString("vIBS", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vIBSUF"]) + Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vIBSMun"])).ToString("####0.00").Replace(',', '.'));
                        // gCBS is opened here and stays open through the presumed-credit,
                        // deferral, returned-tax and reduction groups until it is closed after
                        // vCBS.
                        textWritter.WriteStartElement("gCBS");
                        textWritter.WriteElementString("pCBS", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pCBS"]).ToString("####0.00").Replace(',', '.'));

                    if (dtRows.Length != 0)
                    {
                        // The presumed-credit group is written only when a classification row was
                        // found and its ind_credito_presumido equals 1. Convert.ToInt32 throws if
                        // that column is DBNull.
                        if (Convert.ToInt32(dtRows[0]["ind_credito_presumido"]) == 1)
                        {
                            textWritter.WriteStartElement("gCBSCredPres");
                                // cCredPres is written trimmed as text, while the percentage and
                                // the two amounts use the same two-decimal formatting as the other
                                // IBS/CBS values.
                                textWritter.WriteElementString("cCredPres", nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["cCredPres"].ToString().Trim()); // cCredPres
                                textWritter.WriteElementString("pCredPres", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pCredPres"]).ToString("####0.00").Replace(',', '.'));
                                textWritter.WriteElementString("vCredPres", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vCredPres"]).ToString("####0.00").Replace(',', '.'));
                                textWritter.WriteElementString("vCredPresCondSus", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vCredPresCondSus"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteEndElement();
                        }
                    }


                        // In gCBS, as in gIBSMun, the deferral group depends only on CST 510.
                        if (nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["cst"].ToString().Substring(0, 3) == "510")
                        {
                            textWritter.WriteStartElement("gDif");
                            textWritter.WriteElementString("pDif", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pDifIBSCBS"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteElementString("vDif", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vDifIBSCBS"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteEndElement();
                        }
                        if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vDevTrib"]) > 0)
                        {
                            textWritter.WriteStartElement("gDevTrib");
                            textWritter.WriteElementString("vDevTrib", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vDevTrib"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteEndElement();
                        }
                        if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pRedAliq"]) > 0 || Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqEfet"]) > 0)
                        {
                            textWritter.WriteStartElement("gRed");
                            textWritter.WriteElementString("pRedAliq", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pRedAliq"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteElementString("pAliqEfet", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqEfet"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteEndElement();
                        }
                        // vCBS comes straight from the row, and the following WriteEndElement
                        // closes gCBS.
                        textWritter.WriteElementString("vCBS", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vCBS"]).ToString("####0.00").Replace(',', '.'));
                        textWritter.WriteEndElement();
                    
                        // This test compares the whole cst text with "200" or "550", not its first
                        // three characters as the other tests do, so a longer stored value fails
                        // it.
                        if (nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["cst"].ToString() == "200" || nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["cst"].ToString() == "550")
                    {
                        // gTribRegular is decided by the state effective regular rate alone. When
                        // that rate is zero, the municipal and CBS regular values are not written
                        // even if they are positive.
                        if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqEfetRegIBSUF"]) > 0)
                        {
                                textWritter.WriteStartElement("gTribRegular");
                            textWritter.WriteElementString("CSTReg", nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["CSTReg"].ToString());
                            textWritter.WriteElementString("cClassTribReg", nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["cClassTribReg"].ToString());
                            textWritter.WriteElementString("pAliqEfetRegIBSUF", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqEfetRegIBSUF"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteElementString("vTribRegIBSUF", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vTribRegIBSUF"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteElementString("pAliqEfetRegIBSMun", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqEfetRegIBSMun"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteElementString("vTribRegIBSMun", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vTribRegIBSMun"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteElementString("pAliqEfetRegCBS", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqEfetRegCBS"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteElementString("vTribRegCBS", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vTribRegCBS"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteEndElement();
                        }
                    }

                        // gTribCompraGov is written when any of the three rates is positive. All
                        // six values are then written, including zero ones.
                        if ((Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqIBSUF"]) > 0) || (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqIBSMun"]) > 0) || (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqCBS"]) > 0))
                        {
                            textWritter.WriteStartElement("gTribCompraGov");
                            textWritter.WriteElementString("pAliqIBSUF", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqIBSUF"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteElementString("vTribIBSUF", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vTribIBSUF"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteElementString("pAliqIBSMun", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqIBSMun"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteElementString("vTribIBSMun", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vTribIBSMun"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteElementString("pAliqCBS", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqCBS"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteElementString("vTribCBS", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vTribCBS"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteEndElement();
                        }
                        // This closes gIBSCBS. gEstornoCred, which follows, is a sibling of
                        // gIBSCBS inside IBSCBS.
                        textWritter.WriteEndElement();
                        // The credit-reversal group appears when either reversal amount is
                        // positive, and both amounts are then written.
                        if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vIBSEstCred"]) > 0 || Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vCBSEstCred"]) > 0)
                        {
                            textWritter.WriteStartElement("gEstornoCred");
                            textWritter.WriteElementString("vIBSEstCred", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vIBSEstCred"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteElementString("vCBSEstCred", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vCBSEstCred"]).ToString("####0.00").Replace(',', '.'));
                            textWritter.WriteEndElement();
                        }
                        // This closes IBSCBS. The writer is now back inside imp.
                        textWritter.WriteEndElement();
                }
                

                // vTotDFe is written inside imp, after IBSCBS, only when the IBS/CBS calculation
                // box is ticked, and it uses the same "n2" swap as ICMSUFFim.
                if (nota.Cp_01_00.cp_01_00.ckCalculaIBsCBs.Checked)
                {
                    textWritter.WriteElementString("vTotDFe", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtTotalDFe.Text).ToString("n2").Replace(".", "").Replace(",", "."));
                }

                // This closes imp. Everything written afterwards is a direct child of infCte
                // again.
                textWritter.WriteEndElement();

                // The first character of the purpose combo selects the block: "0" or "3" writes
                // infCTeNorm, "1" writes infCteComp, and "2" writes infCteAnu. Any other character
                // writes none of them.
                if ((nota.Cp_01_00.cp_01_00.cbFinalidadeEmissao.Text.Substring(0, 1) == "0") || (nota.Cp_01_00.cp_01_00.cbFinalidadeEmissao.Text.Substring(0, 1) == "3"))
                {
                    textWritter.WriteStartElement("infCTeNorm");
                    textWritter.WriteStartElement("infServico");
                        // The predominant-product box supplies the service description, written
                        // trimmed and unchanged in length.
                        textWritter.WriteElementString("xDescServ", nota.Cp_01_00.cp_01_00.txtProdutoPred.Text.Trim());
                    // Rows in state Deleted are skipped because reading their current values
                    // throws DeletedRowInaccessibleException. Detached rows are skipped as well.
                    // Each remaining row becomes one infQ.
                    for (int i = 0; i < nota.Cp_01_00.cp_01_00.dtQtdCarga.Rows.Count; i++)
                    {
                        if ((nota.Cp_01_00.cp_01_00.dtQtdCarga.Rows[i].RowState != DataRowState.Deleted) && (nota.Cp_01_00.cp_01_00.dtQtdCarga.Rows[i].RowState != DataRowState.Detached))
                        {
                            textWritter.WriteStartElement("infQ");
                            // qCarga is the only value here passed to Formata with 4 instead of 2.
                            textWritter.WriteElementString("qCarga", Formata(nota.Cp_01_00.cp_01_00.dtQtdCarga.Rows[i]["qtd_carga"].ToString(), 4));
                            textWritter.WriteEndElement();
                        }
                    }
                    textWritter.WriteEndElement();
                    // The wrapper is written when the table has any rows. Rows.Count also counts
                    // rows marked Deleted, and those rows are skipped inside the loop.
                    if (nota.Cp_01_00.cp_01_00.dtNotas.Rows.Count > 0)
                    {
                        textWritter.WriteStartElement("infDoc");
                        for (int i = 0; i < nota.Cp_01_00.cp_01_00.dtNotas.Rows.Count; i++)
                        {
                            if ((nota.Cp_01_00.cp_01_00.dtNotas.Rows[i].RowState != DataRowState.Deleted) && (nota.Cp_01_00.cp_01_00.dtNotas.Rows[i].RowState != DataRowState.Detached))
                            {
                                textWritter.WriteStartElement("infDocRef");
                                textWritter.WriteElementString("nDoc", nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["nDoc"].ToString());
                                // data_emissao is turned into text and parsed back with
                                // Convert.ToDateTime under the current culture, then written as
                                // "yyyy-MM-dd".
                                textWritter.WriteElementString("dEmi", Convert.ToDateTime(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["data_emissao"].ToString()).ToString("yyyy-MM-dd"));
                                textWritter.WriteElementString("vDocFisc", Formata(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["vNF"].ToString(), 2));
                                textWritter.WriteEndElement();
                            }
                        }
                        textWritter.WriteEndElement();
                    }

                    // Insurance entries are written only for model 67, one seg element per live
                    // row of dtSeguro.
                    if (meuModeloCTe == "67")
                    {
                        // cod_resp is declared outside the loop. A responsavel value that matches
                        // no case keeps the previous row's code, or 0 on the first row.
                        int cod_resp = 0;
                        for (int i = 0; i < nota.Cp_01_00.cp_01_00.dtSeguro.Rows.Count; i++)
                        {
                            if ((nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i].RowState != DataRowState.Deleted) && (nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i].RowState != DataRowState.Detached))
                            {
                                textWritter.WriteStartElement("seg");
                                switch (nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["responsavel"].ToString())
                                {
                                    case "Remetente":
                                        cod_resp = 0;
                                        break;
                                    case "Expedidor":
                                        cod_resp = 1;
                                        break;
                                    case "Recebedor":
                                        cod_resp = 2;
                                        break;
                                    case "Destinatário":
                                        cod_resp = 3;
                                        break;
                                    case "Emitente do CT-e":
                                        cod_resp = 4;
                                        break;
                                    case "Tomador de Serviço":
                                        cod_resp = 5;
                                        break;
                                }
                                textWritter.WriteElementString("respSeg", cod_resp.ToString());
                                if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["seguradora"].ToString()))
                                    textWritter.WriteElementString("xSeg", nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["seguradora"].ToString());
                                if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["apolice"].ToString()))
                                    textWritter.WriteElementString("nApol", nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["apolice"].ToString());
                                nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["valor"] = string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["valor"].ToString()) ? "0" : nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["valor"].ToString();
                                // vCarga is only written for a positive insured value, so zero or
                                // empty values omit the element.
                                if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["valor"].ToString()) > 0)
                                    textWritter.WriteElementString("vCarga", Formata(nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["valor"].ToString(), 2));
                                textWritter.WriteEndElement();
                            }
                        }
                    }
                    // infModal always carries versaoModal equal to verCTe. Its content is chosen
                    // by cbTipoTransp, independently of ide/modal.
                    textWritter.WriteStartElement("infModal");
                    textWritter.WriteAttributeString("versaoModal", verCTe);
                    // The switch uses the first two characters of the transport-type combo. A code
                    // outside "01" to "08" leaves infModal empty.
                    switch (nota.Cp_01_00.cp_01_00.cbTipoTransp.Text.Substring(0, 2))
                    {
                        case "01":
                            textWritter.WriteStartElement("rodo");
                                textWritter.WriteElementString("RNTRC", nota.Cp_01_00.cp_01_00.txtRNTRC.Text.Trim());
                            textWritter.WriteEndElement();
                            break;
                        case "02":
                            textWritter.WriteStartElement("aereo");
                                textWritter.WriteElementString("nMinu", nota.Cp_01_00.cp_01_00.txtMinutaAereo.Text.Trim());
                                // The date pickers are written as dates only, in "yyyy-MM-dd"
                                // form, with their time parts dropped.
                                textWritter.WriteElementString("dPrevAereo", nota.Cp_01_00.cp_01_00.dtPrevEntregaAereo.Value.ToString("yyyy-MM-dd"));
                                textWritter.WriteStartElement("natCarga");
                                    textWritter.WriteElementString("xDime", nota.Cp_01_00.cp_01_00.txtDimensaoAereo.Text.Trim());
                                textWritter.WriteEndElement();
                                textWritter.WriteStartElement("tarifa");
                                    // The air tariff class is the first character of the class
                                    // combo, and the tariff value goes through Formata with 2.
                                    textWritter.WriteElementString("CL", nota.Cp_01_00.cp_01_00.cbClasseAereo.Text.Substring(0, 1));
                                    textWritter.WriteElementString("vTar", Formata(nota.Cp_01_00.cp_01_00.txtValTarifaAereo.Text, 2));
                                textWritter.WriteEndElement();
                            textWritter.WriteEndElement();
                            break;
                        case "03":
                        textWritter.WriteStartElement("aquav");
                            textWritter.WriteElementString("vPrest", Formata(nota.Cp_01_00.cp_01_00.txtValorPrestacaoAqua.Text, 2));
                            textWritter.WriteElementString("vAFRMM", Formata(nota.Cp_01_00.cp_01_00.txtAdicionalFrete.Text, 2));
                            textWritter.WriteElementString("xNavio", nota.Cp_01_00.cp_01_00.txtIdNavio.Text.Trim());
                        textWritter.WriteEndElement();
                            break;
                        case "04":
                            textWritter.WriteStartElement("ferrov");
                                // The rail traffic type, billing responsible and issuing railway
                                // are each the first character of their combos. chCTeFerroOrigem
                                // is included only when its box is not blank.
                                textWritter.WriteElementString("tpTraf", nota.Cp_01_00.cp_01_00.cbTipoTrafegoFerr.Text.Substring(0, 1));
                                textWritter.WriteStartElement("trafMut");
                                    textWritter.WriteElementString("respFat", nota.Cp_01_00.cp_01_00.cbRespFatFerr.Text.Substring(0, 1));
                                    textWritter.WriteElementString("ferrEmi", nota.Cp_01_00.cp_01_00.cbFerrEmit.Text.Substring(0, 1));
                                    textWritter.WriteElementString("vFrete", Formata(nota.Cp_01_00.cp_01_00.txtValFreteFerr.Text, 2));
                                    if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.txtChaveFerrOrigem.Text.Trim()))
                                        textWritter.WriteElementString("chCTeFerroOrigem", nota.Cp_01_00.cp_01_00.txtChaveFerrOrigem.Text.Trim());
                                textWritter.WriteEndElement();
                                textWritter.WriteElementString("fluxo", nota.Cp_01_00.cp_01_00.txtFluxoFerr.Text.Trim());
                            textWritter.WriteEndElement();
                            break;
                        case "05":
                            textWritter.WriteStartElement("duto");
                                if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValTarifaDuto.Text) > 0)
                                    textWritter.WriteElementString("vTar", Formata(nota.Cp_01_00.cp_01_00.txtValTarifaDuto.Text, 6));
                                textWritter.WriteElementString("dIni", nota.Cp_01_00.cp_01_00.dtInicioDuto.Value.ToString("yyyy-MM-dd"));
                                textWritter.WriteElementString("dFim", nota.Cp_01_00.cp_01_00.dtFimDuto.Value.ToString("yyyy-MM-dd"));
                            textWritter.WriteEndElement();
                            break;
                        case "06":
                        case "07":
                        case "08":
                            // Codes "06", "07" and "08" all produce the same rodoOS block.
                            textWritter.WriteStartElement("rodoOS");
                                if(!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.txtTaF.Text.Trim()))
                                    textWritter.WriteElementString("TAF", nota.Cp_01_00.cp_01_00.txtTaF.Text.Trim());
                                if(!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.txtNumRegEst.Text.Trim()))
                                    textWritter.WriteElementString("NroRegEstadual", nota.Cp_01_00.cp_01_00.txtNumRegEst.Text.Trim());

                                // The veic group is written only when a plate is entered. The
                                // plate is uppercased, RENAVAM is optional, and the vehicle UF is
                                // always written inside the group.
                                if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.txtPlacaRodOS.Text.Trim()))
                                {
                                    textWritter.WriteStartElement("veic");
                                    textWritter.WriteElementString("placa", nota.Cp_01_00.cp_01_00.txtPlacaRodOS.Text.Trim().ToUpper());
                                    if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.txtRenavamRodOS.Text.Trim()))
                                        textWritter.WriteElementString("RENAVAM", nota.Cp_01_00.cp_01_00.txtRenavamRodOS.Text.Trim());
                                    textWritter.WriteElementString("UF", nota.Cp_01_00.cp_01_00.cbUFVeicOS.Text.Trim());
                                    textWritter.WriteEndElement();
                                }
                                textWritter.WriteStartElement("infFretamento");
                                    textWritter.WriteElementString("tpFretamento ", nota.Cp_01_00.cp_01_00.cbTipoFretamento.Text.Substring(0, 1));
                                    // dhViagem is written only when the charter-type code is "1".
                                    // The type code itself is always written.
                                    if (nota.Cp_01_00.cp_01_00.cbTipoFretamento.Text.Substring(0, 1) == "1")
                                    {
                                        // The date picker's date and the time picker's time are
                                        // joined as "dd/MM/yyyy HH:mm:ss" text and parsed back
                                        // under the current culture. They are then formatted with
                                        // the local UTC offset, for example "...T08:30:00-03:00".
                                        string dhViagem = Convert.ToDateTime(nota.Cp_01_00.cp_01_00.dtViagemOS.Value.Date.ToString("dd/MM/yyyy") + " " + nota.Cp_01_00.cp_01_00.dtHoraViagemOS.Value.ToString("HH:mm:ss")).ToString("yyyy-MM-ddTHH:mm:sszzz");
                                        textWritter.WriteElementString("dhViagem ", dhViagem);
                                    }
                                textWritter.WriteEndElement();
                            textWritter.WriteEndElement();
                            break;
                    }
                    // This closes infModal. The following model-57 blocks are siblings of it
                    // inside infCTeNorm.
                    textWritter.WriteEndElement();
                    // New-vehicle entries are written only for model 57, one veicNovos element per
                    // live row.
                    if (meuModeloCTe == "57")
                    {
                        for (int i = 0; i < nota.Cp_01_00.cp_01_00.dtVeiculos.Rows.Count; i++)
                        {
                            if ((nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i].RowState != DataRowState.Deleted) && (nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i].RowState != DataRowState.Detached))
                            {
                                textWritter.WriteStartElement("veicNovos");
                                    textWritter.WriteElementString("chassi", nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i]["chassi"].ToString());
                                    textWritter.WriteElementString("cCor", nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i]["codigo_cor"].ToString());
                                    textWritter.WriteElementString("xCor", nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i]["nome_cor"].ToString());
                                    textWritter.WriteElementString("cMod", nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i]["modelo"].ToString());
                                    textWritter.WriteElementString("vUnit", Formata(nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i]["unitario"].ToString(), 2));
                                    textWritter.WriteElementString("vFrete", Formata(nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i]["frete"].ToString(), 2));
                                textWritter.WriteEndElement();
                            }
                        }
                    }

                    // cobr is written only for model 57 when dtFinanceiro has rows. Each live row
                    // becomes one dup with its installment, due date and value.
                    if (meuModeloCTe == "57")
                    {
                        if (nota.Cp_01_00.cp_01_00.dtFinanceiro.Rows.Count > 0)
                        {
                            textWritter.WriteStartElement("cobr");
                            for (int i = 0; i < nota.Cp_01_00.cp_01_00.dtFinanceiro.Rows.Count; i++)
                            {
                                if ((nota.Cp_01_00.cp_01_00.dtFinanceiro.Rows[i].RowState != DataRowState.Deleted) && (nota.Cp_01_00.cp_01_00.dtFinanceiro.Rows[i].RowState != DataRowState.Detached))
                                {
                                    textWritter.WriteStartElement("dup");
                                    textWritter.WriteElementString("nDup", nota.Cp_01_00.cp_01_00.dtFinanceiro.Rows[i]["parcela"].ToString());
                                    // vencimento is converted straight from the cell, so a DBNull
                                    // or non-date value throws there.
                                    textWritter.WriteElementString("dVenc", Convert.ToDateTime(nota.Cp_01_00.cp_01_00.dtFinanceiro.Rows[i]["vencimento"]).ToString("yyyy-MM-dd"));
                                    textWritter.WriteElementString("vDup", Formata(nota.Cp_01_00.cp_01_00.dtFinanceiro.Rows[i]["valor"].ToString(), 2));
                                    textWritter.WriteEndElement();
                                }
                            }
                            textWritter.WriteEndElement();
                        }
                    }

                    // This closes infCTeNorm, which was opened only on the "0"/"3" branch.
                    textWritter.WriteEndElement();
                }
                else if (nota.Cp_01_00.cp_01_00.cbFinalidadeEmissao.Text.Substring(0, 1) == "1")
                {
                    // A complement CT-e only references the complemented document's key, trimmed
                    // from its box.
                    textWritter.WriteStartElement("infCteComp");
                        textWritter.WriteElementString("chCTe", nota.Cp_01_00.cp_01_00.txtChaveAcessoComplementado.Text.Trim());
                    textWritter.WriteEndElement();
                }
                else if (nota.Cp_01_00.cp_01_00.cbFinalidadeEmissao.Text.Substring(0, 1) == "2")
                {
                    // An annulment writes the annulled key and the annulment date from its picker,
                    // in "yyyy-MM-dd" form.
                    textWritter.WriteStartElement("infCteAnu");
                        textWritter.WriteElementString("chCte", nota.Cp_01_00.cp_01_00.txtChaveAcessoAnular.Text.Trim());
                        textWritter.WriteElementString("dEmi", nota.Cp_01_00.cp_01_00.dtEmissAnulacao.Value.ToString("yyyy-MM-dd"));
                    textWritter.WriteEndElement();
                }

                // All authorized documents go into a single autXML element. Values of 14
                // characters become CNPJ and values of 11 become CPF; every other length is
                // silently skipped.
                if (nota.Cp_01_00.cp_01_00.dtCNPJAut.Rows.Count > 0)
                {
                    textWritter.WriteStartElement("autXML");
                    for (int j = 0; j < nota.Cp_01_00.cp_01_00.dtCNPJAut.Rows.Count; j++)
                    {
                        if (nota.Cp_01_00.cp_01_00.dtCNPJAut.Rows[j]["cnpj"].ToString().Length == 14)
                        {
                            textWritter.WriteElementString("CNPJ", nota.Cp_01_00.cp_01_00.dtCNPJAut.Rows[j]["cnpj"].ToString());
                        }
                        else if (nota.Cp_01_00.cp_01_00.dtCNPJAut.Rows[j]["cnpj"].ToString().Length == 11)
                        {
                            textWritter.WriteElementString("CPF", nota.Cp_01_00.cp_01_00.dtCNPJAut.Rows[j]["cnpj"].ToString());
                        }
                    }
                    textWritter.WriteEndElement();
                }
            // This closes infCte. It must happen before infCTeSupl is opened, because the QR
            // supplement is a sibling of infCte and not part of the element passed to assinar_xml.
            textWritter.WriteEndElement();

            textWritter.WriteStartElement("infCTeSupl");
                string paraHom = "";
                // paraHom is "2" when rbHomo is checked and "1" otherwise. It feeds both
                // QrCodeEstado and the tpAmb query parameter.
                paraHom = nota.Cp_01_00.cp_01_00.rbHomo.Checked ? "2" : "1";

                // The QR content is the base returned by QrCodeEstado for the emitter's state and
                // environment, followed by "?chCTe=<key>&tpAmb=<1 or 2>".
                string conteudoQR = QrCodeEstado(nota.Cp_01_00.cp_01_00.drEmitente["estado"].ToString(), paraHom) + "?chCTe=" + chave_acesso + "&tpAmb=" + paraHom;
                textWritter.WriteElementString("qrCodCTe", conteudoQR);
            textWritter.WriteEndElement();
            
            // This closes the CTeOS root. No WriteEndDocument call is made, and Close below
            // completes the document.
            textWritter.WriteEndElement();

            // Close flushes the writer and releases the file. assinar_xml and the StreamReader
            // below open the same path, so they depend on this happening first.
            textWritter.Close();

            // assinar_xml receives the file path and the name of the element that carries the Id
            // attribute, infCte. It runs on the closed file before validation.
            assinar_xml(caminhoXML, "infCte");

            // The form keeps the path of the file just written, which is the temp path on preview
            // runs.
            nota.Cp_01_00.cp_01_00.caminho_xml = caminhoXML;

            var nomeSchema = "cte_v4.00.xsd";
            var caminhoSchema = "cte/schemasCte_400";
            // Previous validation errors are cleared from dtErros before ValidarXML runs, so the
            // grid reflects only this run.
            nota.Cp_01_00.cp_01_00.dtErros.Rows.Clear();

            // The default schema is cte_v4.00.xsd. Model 67 switches to cteOS_v4.00.xsd, which is
            // resolved under cte/schemasCte_400 in the base directory.
            if (nota.Cp_01_00.cp_01_00.cbModeloCTe.Text.Substring(0, 2) == "67")
                nomeSchema = "cteOS_v4.00.xsd";

            // Validation runs on the file on disk after assinar_xml, not on the XML as it was
            // written.
            ValidarXML(caminhoXML, AppDomain.CurrentDomain.BaseDirectory.ToString() + caminhoSchema + "/" + nomeSchema);

            // The file is read back after signing and validation, so MeuXML holds exactly what is
            // on disk at this point.
            StreamReader objStreamReader = new StreamReader(caminhoXML);

            nota.Cp_01_00.cp_01_00.MeuXML = objStreamReader.ReadToEnd();

            // The reader is closed so that later code can open or overwrite the same file. Dispose
            // after Close repeats the same release.
            objStreamReader.Close();
            objStreamReader.Dispose();

            // If RetornoString holds any text at this point, it is shown in an information box
            // titled "Atenção!". Nothing here clears it beforehand.
            if (!string.IsNullOrEmpty(RetornoString))
                MessageBox.Show(RetornoString.ToString(), "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
