/*
 * Builds the XML of an electronic transport document (CT-e, or CT-e OS when the model is 67) from
 * the values on the emission form, then signs it, validates it and reads it back. The method first
 * settles the document number and the 44-digit access key. It stores both in the class fields
 * conhecimento_gerando and chave_acesso and also on the form, so a later call for the same
 * document reuses them. It then writes the groups through one XmlTextWriter in a fixed order: ide,
 * compl, emit, the parties, vPrest, imp, the block for the document's purpose, autXML, infRespTec
 * and infCTeSupl. The file is passed to assinar_xml and ValidarXML only after the writer is
 * closed, and the resulting text is copied into the form's MeuXML. When cria_arquivo is false the
 * file goes to cte/envio/temp, and a document not yet stored gets a placeholder number.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using padrao;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace Welralio.classes
{
    public partial class conhecimento_eletronico
    {
        public void GeraXMLConhecimento400(bool cria_arquivo)
        {
            #region Variavéis

            // The first two characters of the model combo ("57" or "67") are reused further down.
            // They choose infCarga or infServico, decide whether cUnid/tpMed, veicNovos and cobr
            // are written, enable the seg loop, and pick the CT-e OS schema. A combo text shorter
            // than two characters makes Substring throw here.
            string modelo = nota.Cp_01_00.cp_01_00.cbModeloCTe.Text.Substring(0, 2);
            // Used only to hold the result of the last-number query in step 06.
            DataTable dtTemp = new DataTable();
            #endregion


            // 01 - SE FOR PARA CRIAR O ARQUIVO OU SE O CTe NAO FOR EXISTENTE NO BANCO. 
            // 02 - ABRE A TABELA DE PARAMETROS DE NATUREZA DE OPERACAO PARA PEGAR O NUMERO DA ULTIMA NOTA EMITIDA. 
            // 03 - PEGA O NUMERO DA ULTIMA NOTA EMITIDA E ADICIONA MAIS 1 (UM), VISTO QUE DEVE SER SEQUENCIAL. 
            // 04 - SE FOR PARA NAO CRIAR E NAO EXISTIR O CTE NO BANCO, O NUMERO FICA 99999. 
            if (!cria_arquivo && !nota.Cp_01_00.cp_01_00.cte_existente) conhecimento_gerando = 99999;
            else
            {

                // 05 .. VERIFICA SE O CTe JA EXISTE
                if (nota.Cp_01_00.cp_01_00.cte_existente)
                {
                    // An existing document keeps the number saved with it. Regenerating its XML
                    // then yields the same nCT, and the key built from that number stays the same.
                    conhecimento_gerando = nota.Cp_01_00.cp_01_00.numero_cte;
                }
                else
                {
                    // 06 - PEGA O NUMERO DA ULTIMA NOTA EMITIDA. 
                    if (cria_arquivo)
                    {
                        // Replaced straight away by the query result on the next line.
                        dtTemp = new DataTable();
                        // Reads the company's stored last number from empresa_parametro, filtered
                        // by the Empresa field that the constructor side loads from settings. Only
                        // the first row of the first table is used. An empty result falls through
                        // to number 1.
                        dtTemp = ConsultaSQL.RetornaDataSet("SELECT campo_valor FROM empresa_parametro WHERE item = 34 AND empresa_id = " + Empresa.ToString()).Tables[0];

                        // 07 - ADICIONA MAIS UM (1) AO ULTIMO NUMERO DA NOTA. 
                        if (dtTemp.Rows.Count > 0)
                        {
                            // Next number is the stored value plus one, e.g. a stored 120 gives
                            // 121. The query above only reads the parameter, so nothing in this
                            // method advances the stored value. A value that can't be converted to
                            // Int32 (text, DBNull) throws here.
                            conhecimento_gerando = Convert.ToInt32(dtTemp.Rows[0]["campo_valor"]) + 1;
                            // The new number is copied to the form so later steps and the form's
                            // own save use the same value.
                            nota.Cp_01_00.cp_01_00.numero_cte = conhecimento_gerando;

                        }
                        else
                            conhecimento_gerando = 1; // PRIMEIRA NOTA DA EMPRESA. 
                    }

                    else
                    {
                        // A preview of a document that doesn't exist yet gets this placeholder
                        // number instead of consuming the next real one.
                        conhecimento_gerando = 9999999;
                    }
                }
            }

            // 08 - VERIFICA SE EXISTE A PASTA CTe\envio 
            if (!Directory.Exists(@"cte/envio"))
                Directory.CreateDirectory(@"cte/envio");

            // Directory.CreateDirectory also creates missing parent folders, so either call alone
            // would create cte/envio. The temp folder receives preview files when cria_arquivo is
            // false.
            if (!Directory.Exists(@"cte/envio/temp"))
                Directory.CreateDirectory(@"cte/envio/temp");

            // 09 - SE FOR CRIAR O ARQUIVO, CRIA A CHAVE DE ACESSO PARA GERAR O XML. 
            if (string.IsNullOrEmpty(chave_acesso) || chave_acesso.Substring(29, 5) == "99999")
            {
                // Reached when no key exists yet, or when characters 29 to 33 of the current key
                // read 99999. In the 44-digit key layout those are the last five digits of the
                // document number, so a key built for a placeholder number is rebuilt once a real
                // number is known. A non-empty key shorter than 34 characters makes that Substring
                // throw. The key is built from emission date, series, number, the first digit of
                // the emission-form combo (it must be a digit, or Convert.ToInt32 throws) and the
                // emitter's state.
                chave_acesso = gerar_chave_acesso(nota.Cp_01_00.cp_01_00.dtEmissao.Value.Date, nota.Cp_01_00.cp_01_00.txtSerie.Text.Trim(), conhecimento_gerando, Convert.ToInt32(nota.Cp_01_00.cp_01_00.cbFormaEmissao.Text.Substring(0, 1)), nota.Cp_01_00.cp_01_00.drEmitente["estado"].ToString());
                // The key is copied to the form field and the text box. The else branch below
                // reads the text box back on the next call, so both must be set here.
                nota.Cp_01_00.cp_01_00.chave_cte = chave_acesso;
                nota.Cp_01_00.cp_01_00.txtChave.Text = chave_acesso;
            }
            // 10 - SE JA EXISTIR, COLOCA A CHAVE EXISTENTE DE ACORDO COM O NOME DO ARQUIVO. 
            else
            {
                // The key already held is replaced by the text box value, which keeps the field,
                // the form's chave_cte and the displayed key identical.
                chave_acesso = nota.Cp_01_00.cp_01_00.txtChave.Text;
                nota.Cp_01_00.cp_01_00.chave_cte = nota.Cp_01_00.cp_01_00.txtChave.Text;
            }

            // 11 - CASO O TOMADOR SEJA CONTRIBUINTE SUBSTITUTO
            string tomador_Contribuinte = "";
            // The tomador's contribuinte flag maps to indIEToma as follows: "1" gives "1", "2"
            // gives "2", "0" gives "9". Any other value, or a null tomador, leaves the string
            // empty, and indIEToma is then written as an empty element. The same "9" later
            // suppresses the IE of toma4.
            if (nota.Cp_01_00.cp_01_00.drTomador != null)
            {
                if (nota.Cp_01_00.cp_01_00.drTomador["contribuinte"].ToString() == "1")
                    tomador_Contribuinte = "1";
                else if (nota.Cp_01_00.cp_01_00.drTomador["contribuinte"].ToString() == "2")
                    tomador_Contribuinte = "2";
                else if (nota.Cp_01_00.cp_01_00.drTomador["contribuinte"].ToString() == "0")
                    tomador_Contribuinte = "9";
            }

            //-------------------------------------------------------------------------
            // 14 - ROTINA QUE GERA O ARQUIVO XML. 
            //-------------------------------------------------------------------------


            string arquivo_xml, caminho_xml;
            // nome do arquivo xml a ser gerado.
            arquivo_xml = chave_acesso.Trim() + "_cte.xml";
            // The file name is the trimmed key plus "_cte.xml", placed under the application base
            // directory. A preview is redirected to the temp subfolder on the next lines, so a
            // real emission and a preview of the same key don't overwrite each other.
            caminho_xml = AppDomain.CurrentDomain.BaseDirectory.ToString() + @"cte/envio/" + arquivo_xml;
            // Verifica se é para criar arquivo ou não.
            if (!cria_arquivo)
                caminho_xml = AppDomain.CurrentDomain.BaseDirectory.ToString() + @"cte/envio/temp/" + arquivo_xml;


            // Encoding for the second option of the encoding combo, chosen below.
            Encoding Codificacao;

            // UTF8Encoding(false) writes no byte-order mark. Encoding.UTF8, used for combo index
            // 0, does emit one at the start of the file. Both write utf-8 in the XML declaration.
            Codificacao = new UTF8Encoding(false);

            // The writer is closed explicitly near the end. Signing, validation and the read-back
            // all open the same path, so they must run after that Close.
            XmlTextWriter objxml = null;

            // Index 0 of the encoding combo selects UTF-8 with a byte-order mark. Any other index
            // selects UTF-8 without one.
            if (nota.Cp_01_00.cp_01_00.cbCodXML.SelectedIndex == 0)
            {
                objxml = new XmlTextWriter(caminho_xml, System.Text.Encoding.UTF8);
            }
            else
            {
                objxml = new XmlTextWriter(caminho_xml, Codificacao);
            }


            // Written both as the versao attribute of infCte and as versaoModal of infModal, so
            // the two always agree.
            string modelo_versao = "4.00";

            // Writes the XML declaration. The root is CTe for both models; only the schema chosen
            // at the end differs for model 67.
            objxml.WriteStartDocument();
            objxml.WriteStartElement("CTe");
            // Default namespace declaration on the root. Every later element is written by local
            // name only, so in the file they all fall under this namespace.
            objxml.WriteAttributeString("xmlns", @"http://www.portalfiscal.inf.br/cte");

            objxml.WriteStartElement("infCte");
            objxml.WriteAttributeString("versao", modelo_versao);
            // The Id is "CTe" followed by the 44-digit key. assinar_xml is later given the element
            // name infCte, the element carrying this Id.
            objxml.WriteAttributeString("Id", "CTe" + chave_acesso);

            // Elements appear in the file in exactly the order of these Write calls. Validation at
            // the end checks them against the schema's sequence, so reordering lines inside any
            // group breaks validation.
            objxml.WriteStartElement("ide");
            // cUF is the first two digits of the emitter's municipality code; in the IBGE
            // municipality code these digits are the state code. A code shorter than two
            // characters throws.
            objxml.WriteElementString("cUF", nota.Cp_01_00.cp_01_00.drEmitente["codigo_municipio"].ToString().Substring(0, 2));
            // cCT is the 8-character block at positions 35 to 42 of a 44-character key. Any other
            // key length writes an empty element.
            objxml.WriteElementString("cCT", chave_acesso.Length == 44 ? chave_acesso.Substring(35, 8) : "");
            objxml.WriteElementString("CFOP", nota.Cp_01_00.cp_01_00.txtCFOP.Text);
            // natOp is the CFOP description cut to its first 60 characters and trimmed.
            objxml.WriteElementString("natOp", nota.Cp_01_00.cp_01_00.txtDescricaoCFOP.Text.Length > 60 ? nota.Cp_01_00.cp_01_00.txtDescricaoCFOP.Text.Substring(0, 60).Trim() : nota.Cp_01_00.cp_01_00.txtDescricaoCFOP.Text.ToUpper().Trim());
            objxml.WriteElementString("mod", modelo);
            objxml.WriteElementString("serie", nota.Cp_01_00.cp_01_00.txtSerie.Text.Trim());
            // The number is written as plain digits without padding, e.g. 121.
            objxml.WriteElementString("nCT", conhecimento_gerando.ToString());
            // Combines the picked emission date with the current clock time. The zzz specifier
            // appends the machine's UTC offset, so the value looks like yyyy-MM-ddTHH:mm:ss-03:00
            // on a machine three hours behind UTC.
            objxml.WriteElementString("dhEmi", Convert.ToDateTime(nota.Cp_01_00.cp_01_00.dtEmissao.Value.ToString("yyyy-MM-dd") + " " + DateTime.Now.ToString("HH:mm:ss")).ToString("yyyy-MM-ddTHH:mm:sszzz"));
            // tpImp and tpEmis are the first character of their combo texts, so each combo item
            // must begin with its code digit.
            objxml.WriteElementString("tpImp", nota.Cp_01_00.cp_01_00.cbOrientacao.Text.Substring(0, 1));
            objxml.WriteElementString("tpEmis", nota.Cp_01_00.cp_01_00.cbFormaEmissao.Text.Substring(0, 1));

            // Gerado na tela pelo sistema.
            objxml.WriteElementString("cDV", chave_acesso.Length == 44 ? chave_acesso.Substring(43) : "");

            // Production radio checked gives "1"; anything else gives "2".
            objxml.WriteElementString("tpAmb", nota.Cp_01_00.cp_01_00.rbProducao.Checked ? "1" : "2");
            // The same first digit of the purpose combo later selects infCTeNorm (0 or 3),
            // infCteComp (1) or infCteAnu (2).
            objxml.WriteElementString("tpCTe", nota.Cp_01_00.cp_01_00.cbFinalidadeEmissao.Text.Substring(0, 1));


            // Válido somente para estas:  Gera CT-e Normal, de Complemento ou de Anulação 
            objxml.WriteElementString("procEmi", "0"); // '0 - Emissão de CT-e com aplicativo do contribuinte
            // verProc is taken from the text of the main window's version button.
            objxml.WriteElementString("verProc", Ge_00_00.welralio.btn_versao.Text); // 'Versão do aplicativo emissor
            // The sending municipality code and name come from form fields filled outside this
            // method; this method only copies them.
            objxml.WriteElementString("cMunEnv", nota.Cp_01_00.cp_01_00.codigo_municipio_emissao);
            objxml.WriteElementString("xMunEnv", nota.Cp_01_00.cp_01_00.cidade_emissao);
            objxml.WriteElementString("UFEnv", nota.Cp_01_00.cp_01_00.drEmitente["estado"].ToString());

            // The two-character transport-type code is written here and read again in the infModal
            // switch, so both use the same combo text.
            objxml.WriteElementString("modal", nota.Cp_01_00.cp_01_00.cbTipoTransp.Text.Substring(0, 2));
            objxml.WriteElementString("tpServ", nota.Cp_01_00.cp_01_00.cbTipoServico.Text.Substring(0, 1));
            // Start and end municipality codes come from form fields, while the names and states
            // are the visible combo texts. The pairs must be kept consistent on the form.
            objxml.WriteElementString("cMunIni", nota.Cp_01_00.cp_01_00.codigo_municipio_inicio);
            objxml.WriteElementString("xMunIni", nota.Cp_01_00.cp_01_00.cbCidadeInicio.Text);
            objxml.WriteElementString("UFIni", nota.Cp_01_00.cp_01_00.cbUFInicioPrest.Text);
            objxml.WriteElementString("cMunFim", nota.Cp_01_00.cp_01_00.codigo_municipio_fim);
            objxml.WriteElementString("xMunFim", nota.Cp_01_00.cp_01_00.cbCidadeTermino.Text);
            objxml.WriteElementString("UFFim", nota.Cp_01_00.cp_01_00.cbUFTermino.Text);
            // retira is always "0", and xDetRetira is filled with the current timestamp without an
            // offset.
            objxml.WriteElementString("retira", "0"); // FIXO POR ENQUANTO.
            objxml.WriteElementString("xDetRetira", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"));

            // OBRIGATORIO PARA O CTE, EH O IE DO TOMADOR
            // 1 - Contribuinte ICMS
            // 2 - Contribuinte isento de Inscrição no cadastro de Contribuintes
            // 9 - Não Contribuinte

            objxml.WriteElementString("indIEToma", tomador_Contribuinte);

            // **************************************************** 
            // tpTomador
            // 0 - Remetente
            // 1 - Expedidor
            // 2 - Recebedor
            // 3 - Destinatário
            // 4 - Notas Preenchidas

            if (nota.Cp_01_00.cp_01_00.drTomador != null)
            {
                // Combo indexes 0 to 3 are written as the toma code inside toma3, because the
                // combo's item order matches those codes. Index 4 writes toma4 with the tomador's
                // full identification and address. With no tomador row, neither group is written.
                if (nota.Cp_01_00.cp_01_00.cbTomador.SelectedIndex != 4)
                {
                    objxml.WriteStartElement("toma3");
                    objxml.WriteElementString("toma", nota.Cp_01_00.cp_01_00.cbTomador.SelectedIndex.ToString()); // Para os selecionados no combobox do conhecimento, eh zero o indice do Remetente.
                    objxml.WriteEndElement();
                }
                else
                {
                    // toma4 carries the tomador row's data directly: document, optional IE, name,
                    // optional trade name and enderToma.
                    objxml.WriteStartElement("toma4");
                    objxml.WriteElementString("toma", "4");
                    // cgc_cic is always written as CNPJ here, whatever its length.
                    objxml.WriteElementString("CNPJ", nota.Cp_01_00.cp_01_00.drTomador["cgc_cic"].ToString());
                    // IE is left out for a non-contributor ("9"). Otherwise dots are removed, e.g.
                    // "123.456.789" gives "123456789", and an empty value becomes ISENTO.
                    if (tomador_Contribuinte != "9")
                        objxml.WriteElementString("IE", !string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.drTomador["inscricao_estadual"].ToString()) ? nota.Cp_01_00.cp_01_00.drTomador["inscricao_estadual"].ToString().Replace(".", "") : "ISENTO");

                    // The name has special characters and accents removed, goes through
                    // VerificaTamanho with 60, and then has its hyphens removed.
                    objxml.WriteElementString("xNome", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drTomador["nome"].ToString())), 60).Replace("-", ""));

                    // xFant is written only when the trade name isn't blank after trimming.
                    if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.drTomador["fantasia"].ToString().Trim()))
                        objxml.WriteElementString("xFant", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drTomador["fantasia"].ToString())), 60));

                    // The tomador's address reuses the same clean-up and VerificaTamanho 60 chain
                    // as the names, except for the municipality code, CEP and state, which are
                    // copied as stored.
                    objxml.WriteStartElement("enderToma");
                    objxml.WriteElementString("xLgr", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drTomador["endereco"].ToString())), 60));
                    // nro goes through VerificaTamanho 60 only; it is not stripped of accents or
                    // special characters.
                    objxml.WriteElementString("nro", utilitarios.VerificaTamanho(nota.Cp_01_00.cp_01_00.drTomador["numero_imovel"].ToString(), 60));
                    objxml.WriteElementString("xBairro", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drTomador["bairro"].ToString())), 60));
                    objxml.WriteElementString("cMun", nota.Cp_01_00.cp_01_00.drTomador["codigo_municipio"].ToString());
                    objxml.WriteElementString("xMun", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drTomador["cidade"].ToString())), 60));
                    objxml.WriteElementString("CEP", nota.Cp_01_00.cp_01_00.drTomador["cep"].ToString());
                    objxml.WriteElementString("UF", nota.Cp_01_00.cp_01_00.drTomador["estado"].ToString());
                    // The first call closes enderToma, the second closes toma4.
                    objxml.WriteEndElement();
                    objxml.WriteEndElement();
                }
            }

            // Closes ide. The toma3/toma4 blocks above must stay before this line because they
            // belong inside ide.
            objxml.WriteEndElement();

            // NOVIDADE A PARTIR DO LEIAUTE V 2.00
            if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.txtObs.Text.Trim()) || !string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.cbRCDC.Text))
            {
                // compl is opened only when there is an observation or an RCDC value, so an empty
                // compl element is never written.
                objxml.WriteStartElement("compl");
                if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.txtObs.Text.Trim()))
                {
                    // The observation is trimmed but otherwise written as typed.
                    objxml.WriteElementString("xObs", nota.Cp_01_00.cp_01_00.txtObs.Text.Trim());
                }
                if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.cbRCDC.Text))
                {
                    // The RCDC value goes in ObsCont, with xCampo fixed to RCDC and the trimmed
                    // combo text as xTexto.
                    objxml.WriteStartElement("ObsCont");
                    objxml.WriteAttributeString("xCampo", "RCDC");
                    objxml.WriteElementString("xTexto", nota.Cp_01_00.cp_01_00.cbRCDC.Text.Trim());
                    objxml.WriteEndElement();
                }
                objxml.WriteEndElement();
            }

            // The emitter block reads drEmitente and assumes the row is present; a null row throws
            // on the first field.
            objxml.WriteStartElement("emit");

            objxml.WriteElementString("CNPJ", nota.Cp_01_00.cp_01_00.drEmitente["cgc_cic"].ToString());
            // The emitter IE has its dots removed and is written even when empty.
            objxml.WriteElementString("IE", nota.Cp_01_00.cp_01_00.drEmitente["inscricao_estadual"].ToString().Replace(".", ""));

            // Emitter names use the same clean-up and VerificaTamanho 60 chain as the other
            // parties.
            objxml.WriteElementString("xNome", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drEmitente["nome"].ToString())), 60));

            // xFant is written only when the trimmed trade name isn't empty.
            if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.drEmitente["fantasia"].ToString().Trim()))
                objxml.WriteElementString("xFant", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drEmitente["fantasia"].ToString())), 60));

            objxml.WriteStartElement("enderEmit");
            // Emitter address fields follow the same clean-up pattern.
            objxml.WriteElementString("xLgr", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drEmitente["endereco"].ToString())), 60));
            // The emitter's nro is stripped of special characters and accents but not passed
            // through VerificaTamanho.
            objxml.WriteElementString("nro", utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drEmitente["numero_imovel"].ToString())));
            objxml.WriteElementString("xBairro", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drEmitente["bairro"].ToString())), 60));
            objxml.WriteElementString("cMun", nota.Cp_01_00.cp_01_00.drEmitente["codigo_municipio"].ToString());
            objxml.WriteElementString("xMun", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drEmitente["cidade"].ToString())), 60));
            objxml.WriteElementString("CEP", nota.Cp_01_00.cp_01_00.drEmitente["cep"].ToString());
            objxml.WriteElementString("UF", nota.Cp_01_00.cp_01_00.drEmitente["estado"].ToString());
            // Closes enderEmit. CRT, written next, belongs to emit and not to the address.
            objxml.WriteEndElement();

            // NOVO NA SPC V 2.00

            objxml.WriteElementString("CRT", nota.Cp_01_00.cp_01_00.RegimeTributario.ToString());

            // Closes emit.
            objxml.WriteEndElement();

            // REMETENTE
            if (nota.Cp_01_00.cp_01_00.drRemetente != null)
            {
                // rem is written only when a sender row is loaded.
                objxml.WriteStartElement("rem");

                // A 14-character document is written as CNPJ and any other length as CPF, e.g. an
                // 11-digit number becomes CPF. Formatting characters in the stored value would
                // change its length and the choice.
                if (nota.Cp_01_00.cp_01_00.drRemetente["cgc_cic"].ToString().Length == 14)
                    objxml.WriteElementString("CNPJ", nota.Cp_01_00.cp_01_00.drRemetente["cgc_cic"].ToString());
                else
                    objxml.WriteElementString("CPF", nota.Cp_01_00.cp_01_00.drRemetente["cgc_cic"].ToString());

                // IE is written only when the contribuinte flag is non-zero and the value isn't
                // empty after removing dots. A DBNull flag makes Convert.ToInt32 throw.
                if (Convert.ToInt32(nota.Cp_01_00.cp_01_00.drRemetente["contribuinte"]) != 0)
                {
                    if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.drRemetente["inscricao_estadual"].ToString().Replace(".", "")))
                        objxml.WriteElementString("IE", nota.Cp_01_00.cp_01_00.drRemetente["inscricao_estadual"].ToString().Replace(".", ""));
                }

                // Outside production, the party name is replaced by a fixed notice that the
                // document has no fiscal value. The same rule is repeated for exped, receb and
                // dest.
                if (nota.Cp_01_00.cp_01_00.rbProducao.Checked)
                    objxml.WriteElementString("xNome", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRemetente["nome"].ToString())), 60));
                else
                    objxml.WriteElementString("xNome", "CTE EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL");

                // xFant is written only when the sender's trade name isn't empty.
                if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.drRemetente["fantasia"].ToString()))
                    objxml.WriteElementString("xFant", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRemetente["fantasia"].ToString())), 60));

                objxml.WriteStartElement("enderReme");
                objxml.WriteElementString("xLgr", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRemetente["endereco"].ToString())), 60));
                // The sender's nro is copied unchanged.
                objxml.WriteElementString("nro", nota.Cp_01_00.cp_01_00.drRemetente["numero_imovel"].ToString());

                // xCpl is written only when the complement has text.
                if ((nota.Cp_01_00.cp_01_00.drRemetente["complemento"].ToString().Length > 0))
                    objxml.WriteElementString("xCpl", utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRemetente["complemento"].ToString())));

                // Neighbourhood and city get the clean-up chain; the municipality code, CEP and
                // state are copied as stored.
                objxml.WriteElementString("xBairro", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRemetente["bairro"].ToString())), 60));
                objxml.WriteElementString("cMun", nota.Cp_01_00.cp_01_00.drRemetente["codigo_municipio"].ToString());
                objxml.WriteElementString("xMun", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRemetente["cidade"].ToString())), 60));
                objxml.WriteElementString("CEP", nota.Cp_01_00.cp_01_00.drRemetente["cep"].ToString());
                objxml.WriteElementString("UF", nota.Cp_01_00.cp_01_00.drRemetente["estado"].ToString());
                // The first call closes enderReme, the second closes rem.
                objxml.WriteEndElement();
                objxml.WriteEndElement();
            }


            // EXPEDIDOR 
            if (nota.Cp_01_00.cp_01_00.drExpedidor != null)
            {
                // A cgc_cic of "0" means the expedidor row is present but has no party, so nothing
                // is written.
                if (nota.Cp_01_00.cp_01_00.drExpedidor["cgc_cic"].ToString() != "0")//nullable
                {
                    objxml.WriteStartElement("exped");
                    // Same 14-character CNPJ / otherwise CPF rule as for the sender.
                    if (nota.Cp_01_00.cp_01_00.drExpedidor["cgc_cic"].ToString().Length == 14)
                        objxml.WriteElementString("CNPJ", nota.Cp_01_00.cp_01_00.drExpedidor["cgc_cic"].ToString());
                    else
                        objxml.WriteElementString("CPF", nota.Cp_01_00.cp_01_00.drExpedidor["cgc_cic"].ToString());

                    // The expedidor IE is written whenever it is non-empty after removing dots;
                    // unlike the sender, the contribuinte flag isn't checked.
                    if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.drExpedidor["inscricao_estadual"].ToString().Replace(".", "")))
                        objxml.WriteElementString("IE", nota.Cp_01_00.cp_01_00.drExpedidor["inscricao_estadual"].ToString().Replace(".", ""));

                    if (nota.Cp_01_00.cp_01_00.rbProducao.Checked)
                        objxml.WriteElementString("xNome", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drExpedidor["nome"].ToString())), 60));
                    else
                        objxml.WriteElementString("xNome", "CTE EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL");

                    // The expedidor address follows the sender's address rules: raw nro, optional
                    // xCpl, cleaned names.
                    objxml.WriteStartElement("enderExped");
                    objxml.WriteElementString("xLgr", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drExpedidor["endereco"].ToString())), 60));
                    objxml.WriteElementString("nro", nota.Cp_01_00.cp_01_00.drExpedidor["numero_imovel"].ToString());

                    if ((nota.Cp_01_00.cp_01_00.drExpedidor["complemento"].ToString().Length > 0))
                        objxml.WriteElementString("xCpl", utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drExpedidor["complemento"].ToString())));

                    objxml.WriteElementString("xBairro", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drExpedidor["bairro"].ToString())), 60));
                    objxml.WriteElementString("cMun", nota.Cp_01_00.cp_01_00.drExpedidor["codigo_municipio"].ToString());
                    objxml.WriteElementString("xMun", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drExpedidor["cidade"].ToString())), 60));
                    objxml.WriteElementString("CEP", nota.Cp_01_00.cp_01_00.drExpedidor["cep"].ToString());
                    objxml.WriteElementString("UF", nota.Cp_01_00.cp_01_00.drExpedidor["estado"].ToString());
                    // Closes enderExped, then exped.
                    objxml.WriteEndElement();
                    objxml.WriteEndElement();
                }
            }

            // RECEBEDOR
            if (nota.Cp_01_00.cp_01_00.drRecebedor != null)
            {
                // As for the expedidor, a "0" document means no recebedor, and nothing is written.
                if (nota.Cp_01_00.cp_01_00.drRecebedor["cgc_cic"].ToString() != "0")
                {
                    objxml.WriteStartElement("receb");

                    // Same CNPJ/CPF length rule.
                    if (nota.Cp_01_00.cp_01_00.drRecebedor["cgc_cic"].ToString().Length == 14)
                        objxml.WriteElementString("CNPJ", nota.Cp_01_00.cp_01_00.drRecebedor["cgc_cic"].ToString());
                    else
                        objxml.WriteElementString("CPF", nota.Cp_01_00.cp_01_00.drRecebedor["cgc_cic"].ToString());

                    // IE is written when non-empty after removing dots.
                    if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.drRecebedor["inscricao_estadual"].ToString().Replace(".", "")))
                        objxml.WriteElementString("IE", nota.Cp_01_00.cp_01_00.drRecebedor["inscricao_Estadual"].ToString().Replace(".", ""));

                    if (nota.Cp_01_00.cp_01_00.rbProducao.Checked)
                        objxml.WriteElementString("xNome", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRecebedor["nome"].ToString())), 60));
                    else
                        objxml.WriteElementString("xNome", "CTE EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL");

                    // The recebedor's nro gets the accent and special-character clean-up.
                    objxml.WriteStartElement("enderReceb");
                    objxml.WriteElementString("xLgr", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRecebedor["endereco"].ToString())), 60));
                    objxml.WriteElementString("nro", utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRecebedor["numero_imovel"].ToString())));

                    if ((nota.Cp_01_00.cp_01_00.drRecebedor["complemento"].ToString().Length > 0))
                        objxml.WriteElementString("xCpl", utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRecebedor["complemento"].ToString())));

                    objxml.WriteElementString("xBairro", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drRecebedor["bairro"].ToString())), 60));
                    objxml.WriteElementString("cMun", nota.Cp_01_00.cp_01_00.drRecebedor["codigo_municipio"].ToString());
                    // The recebedor city name has accents removed and goes through VerificaTamanho
                    // with 60.
                    objxml.WriteElementString("xMun", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(nota.Cp_01_00.cp_01_00.drRecebedor["cidade"].ToString()), 60));
                    objxml.WriteElementString("CEP", nota.Cp_01_00.cp_01_00.drRecebedor["cep"].ToString());
                    objxml.WriteElementString("UF", nota.Cp_01_00.cp_01_00.drRecebedor["estado"].ToString());
                    // Closes enderReceb, then receb.
                    objxml.WriteEndElement();
                    objxml.WriteEndElement();
                }
            }

            // DESTINATARIO
            if (nota.Cp_01_00.cp_01_00.drDestinatario != null)
            {
                // dest is written only when a recipient row is loaded.
                objxml.WriteStartElement("dest");

                // Same CNPJ/CPF length rule as the other parties.
                if (nota.Cp_01_00.cp_01_00.drDestinatario["cgc_cic"].ToString().Length == 14)
                    objxml.WriteElementString("CNPJ", nota.Cp_01_00.cp_01_00.drDestinatario["cgc_cic"].ToString());
                else
                    objxml.WriteElementString("CPF", nota.Cp_01_00.cp_01_00.drDestinatario["cgc_cic"].ToString());

                // IE is tested before dot removal and written with dots removed.
                if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.drDestinatario["inscricao_estadual"].ToString()))
                    objxml.WriteElementString("IE", nota.Cp_01_00.cp_01_00.drDestinatario["inscricao_estadual"].ToString().Replace(".", ""));

                if (nota.Cp_01_00.cp_01_00.rbProducao.Checked)
                    objxml.WriteElementString("xNome", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drDestinatario["nome"].ToString())), 60));
                else
                    objxml.WriteElementString("xNome", "CTE EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL");

                // Regex.Split on every non-digit, then joining the pieces, keeps only the digits,
                // e.g. "(11) 2345-6789" gives "1123456789". A phone with no digits gives an empty
                // string, and fone is then left out.
                string outRegX = string.Join(null, Regex.Split(nota.Cp_01_00.cp_01_00.drDestinatario["fone"].ToString().Trim(), "[^\\d]"));
                // NOVO NA SPC V 2.00
                if (!string.IsNullOrEmpty(outRegX))
                {
                    objxml.WriteElementString("fone", outRegX);
                }

                // NOVO NA SPC V 2.00
                if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.drDestinatario["suframa"].ToString()))
                {
                    // ISUF is written only when the recipient has a suframa value, after accent
                    // and special-character clean-up.
                    objxml.WriteElementString("ISUF", utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drDestinatario["suframa"].ToString())));
                }

                // The recipient address follows the same pattern as the sender's: cleaned nro,
                // optional xCpl, cleaned names.
                objxml.WriteStartElement("enderDest");
                objxml.WriteElementString("xLgr", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drDestinatario["endereco"].ToString())), 60));
                objxml.WriteElementString("nro", utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drDestinatario["numero_imovel"].ToString())));

                if ((nota.Cp_01_00.cp_01_00.drDestinatario["complemento"].ToString().Length > 0))
                    objxml.WriteElementString("xCpl", utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drDestinatario["complemento"].ToString())));

                objxml.WriteElementString("xBairro", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drDestinatario["bairro"].ToString())).ToString(), 60));
                objxml.WriteElementString("cMun", nota.Cp_01_00.cp_01_00.drDestinatario["codigo_municipio"].ToString());
                objxml.WriteElementString("xMun", utilitarios.VerificaTamanho(utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(nota.Cp_01_00.cp_01_00.drDestinatario["cidade"].ToString())), 60));
                objxml.WriteElementString("CEP", nota.Cp_01_00.cp_01_00.drDestinatario["cep"].ToString());
                objxml.WriteElementString("UF", nota.Cp_01_00.cp_01_00.drDestinatario["estado"].ToString());
                // Closes enderDest, then dest.
                objxml.WriteEndElement();
                objxml.WriteEndElement();
            }

            // vTPrest and vRec come from the form's total and receivable fields through Formata
            // with 2.
            objxml.WriteStartElement("vPrest");
            objxml.WriteElementString("vTPrest", Formata(nota.Cp_01_00.cp_01_00.txtTotalPrestServico.Text, 2));
            objxml.WriteElementString("vRec", Formata(nota.Cp_01_00.cp_01_00.txtValReceber.Text, 2));
            objxml.WriteEndElement();


            // imp holds ICMS, then the optional ICMSUFFim, IBSCBS and vTotDFe, and is closed after
            // vTotDFe.
            objxml.WriteStartElement("imp");
            objxml.WriteStartElement("ICMS");

            // The tax-situation combo index chooses the ICMS subgroup: 0 gives ICMS00, 1 ICMS20, 2
            // to 4 ICMS45 with CST 40, 41 or 51, 5 ICMS60, 6 ICMS90, 7 ICMSOutraUF and 8 ICMSSN.
            // Any other index (including -1 with nothing selected) leaves ICMS empty.
            switch (nota.Cp_01_00.cp_01_00.cbCodSitTrib.SelectedIndex)
            {
                case 0:
                    objxml.WriteStartElement("ICMS00");
                    objxml.WriteElementString("CST", "00");
                    // Base, rate and value come from the form's text boxes through Formata with 2.
                    objxml.WriteElementString("vBC", Formata(nota.Cp_01_00.cp_01_00.txtBase.Text, 2));
                    objxml.WriteElementString("pICMS", Formata(nota.Cp_01_00.cp_01_00.txtAliqICMS.Text, 2));
                    objxml.WriteElementString("vICMS", Formata(nota.Cp_01_00.cp_01_00.txtValICMS.Text, 2));
                    objxml.WriteEndElement();
                    break;
                case 1:
                    objxml.WriteStartElement("ICMS20");
                    objxml.WriteElementString("CST", "20");
                    if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtPercRedBase.Text.Trim()) > 0)
                        objxml.WriteElementString("pRedBC", Formata(nota.Cp_01_00.cp_01_00.txtPercRedBase.Text, 2));
                    objxml.WriteElementString("vBC", Formata(nota.Cp_01_00.cp_01_00.txtBase.Text, 2));
                    objxml.WriteElementString("pICMS", Formata(nota.Cp_01_00.cp_01_00.txtAliqICMS.Text, 2));
                    objxml.WriteElementString("vICMS", Formata(nota.Cp_01_00.cp_01_00.txtValICMS.Text, 2));
                    // vICMSDeson is written only when the exempted amount is positive, and cBenef
                    // only when a benefit code is typed. The same two checks close every subgroup
                    // from here to ICMSOutraUF.
                    if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValICMSDeson.Text) > 0)
                    {
                        objxml.WriteElementString("vICMSDeson", Formata(nota.Cp_01_00.cp_01_00.txtValICMSDeson.Text, 2));
                    }
                    if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.txtCodBeneficio.Text.Trim()))
                    {
                        objxml.WriteElementString("cBenef", nota.Cp_01_00.cp_01_00.txtCodBeneficio.Text.Trim());
                    }
                    objxml.WriteEndElement();
                    break;
                case 2:
                    // One ICMS45 group serves three situations; only the CST written inside it
                    // tells them apart.
                    objxml.WriteStartElement("ICMS45");
                    objxml.WriteElementString("CST", "40");
                    if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValICMSDeson.Text) > 0)
                    {
                        objxml.WriteElementString("vICMSDeson", Formata(nota.Cp_01_00.cp_01_00.txtValICMSDeson.Text, 2));
                    }
                    if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.txtCodBeneficio.Text.Trim()))
                    {
                        objxml.WriteElementString("cBenef", nota.Cp_01_00.cp_01_00.txtCodBeneficio.Text.Trim());
                    }
                    objxml.WriteEndElement();
                    break;
                case 3:
                    objxml.WriteStartElement("ICMS45");
                    objxml.WriteElementString("CST", "41");
                    if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValICMSDeson.Text) > 0)
                    {
                        objxml.WriteElementString("vICMSDeson", Formata(nota.Cp_01_00.cp_01_00.txtValICMSDeson.Text, 2));
                    }
                    if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.txtCodBeneficio.Text.Trim()))
                    {
                        objxml.WriteElementString("cBenef", nota.Cp_01_00.cp_01_00.txtCodBeneficio.Text.Trim());
                    }
                    objxml.WriteEndElement();
                    break;
                case 4:
                    objxml.WriteStartElement("ICMS45");
                    objxml.WriteElementString("CST", "51");
                    if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValICMSDeson.Text) > 0)
                    {
                        objxml.WriteElementString("vICMSDeson", Formata(nota.Cp_01_00.cp_01_00.txtValICMSDeson.Text, 2));
                    }
                    if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.txtCodBeneficio.Text.Trim()))
                    {
                        objxml.WriteElementString("cBenef", nota.Cp_01_00.cp_01_00.txtCodBeneficio.Text.Trim());
                    }
                    objxml.WriteEndElement();
                    break;
                case 5:
                    objxml.WriteStartElement("ICMS60");
                    objxml.WriteElementString("CST", "60");
                    // ICMS60 takes the same three text boxes in the order base, value, rate, so
                    // here the value is written before the rate.
                    objxml.WriteElementString("vBCSTRet", Formata(nota.Cp_01_00.cp_01_00.txtBase.Text, 2));
                    objxml.WriteElementString("vICMSSTRet", Formata(nota.Cp_01_00.cp_01_00.txtValICMS.Text, 2));
                    objxml.WriteElementString("pICMSSTRet", Formata(nota.Cp_01_00.cp_01_00.txtAliqICMS.Text, 2));
                    // vCred is written only when the credit amount is positive.
                    if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValCred.Text) > 0) objxml.WriteElementString("vCred", Formata(nota.Cp_01_00.cp_01_00.txtValCred.Text, 2));
                    if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValICMSDeson.Text) > 0)
                    {
                        objxml.WriteElementString("vICMSDeson", Formata(nota.Cp_01_00.cp_01_00.txtValICMSDeson.Text, 2));
                    }
                    if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.txtCodBeneficio.Text.Trim()))
                    {
                        objxml.WriteElementString("cBenef", nota.Cp_01_00.cp_01_00.txtCodBeneficio.Text.Trim());
                    }
                    objxml.WriteEndElement();
                    break;
                case 6:
                    objxml.WriteStartElement("ICMS90");
                    objxml.WriteElementString("CST", "90");
                    // ICMS90 writes pRedBC only when positive and vCred only when positive, like
                    // ICMS20 and ICMS60.
                    if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtPercRedBase.Text.Trim()) > 0)
                        objxml.WriteElementString("pRedBC", Formata(nota.Cp_01_00.cp_01_00.txtPercRedBase.Text, 2));
                    objxml.WriteElementString("vBC", Formata(nota.Cp_01_00.cp_01_00.txtBase.Text, 2));
                    objxml.WriteElementString("pICMS", Formata(nota.Cp_01_00.cp_01_00.txtAliqICMS.Text, 2));
                    objxml.WriteElementString("vICMS", Formata(nota.Cp_01_00.cp_01_00.txtValICMS.Text, 2));
                    if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValCred.Text) > 0) objxml.WriteElementString("vCred", Formata(nota.Cp_01_00.cp_01_00.txtValCred.Text, 2));
                    if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValICMSDeson.Text) > 0)
                    {
                        objxml.WriteElementString("vICMSDeson", Formata(nota.Cp_01_00.cp_01_00.txtValICMSDeson.Text, 2));
                    }
                    if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.txtCodBeneficio.Text.Trim()))
                    {
                        objxml.WriteElementString("cBenef", nota.Cp_01_00.cp_01_00.txtCodBeneficio.Text.Trim());
                    }
                    objxml.WriteEndElement();
                    break;
                case 7:
                    objxml.WriteStartElement("ICMSOutraUF");
                    objxml.WriteElementString("CST", "90");
                    // In ICMSOutraUF, pRedBCOutraUF is written even when it is zero.
                    objxml.WriteElementString("pRedBCOutraUF", Formata(nota.Cp_01_00.cp_01_00.txtPercRedBase.Text, 2));
                    objxml.WriteElementString("vBCOutraUF", Formata(nota.Cp_01_00.cp_01_00.txtBase.Text, 2));
                    objxml.WriteElementString("pICMSOutraUF", Formata(nota.Cp_01_00.cp_01_00.txtAliqICMS.Text, 2));
                    objxml.WriteElementString("vICMSOutraUF", Formata(nota.Cp_01_00.cp_01_00.txtValICMS.Text, 2));
                    if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValICMSDeson.Text) > 0)
                    {
                        objxml.WriteElementString("vICMSDeson", Formata(nota.Cp_01_00.cp_01_00.txtValICMSDeson.Text, 2));
                    }
                    if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.txtCodBeneficio.Text.Trim()))
                    {
                        objxml.WriteElementString("cBenef", nota.Cp_01_00.cp_01_00.txtCodBeneficio.Text.Trim());
                    }
                    objxml.WriteEndElement();
                    break;
                case 8:
                    // For this option only CST 90 and indSN 1 are written; no amounts.
                    objxml.WriteStartElement("ICMSSN");
                    objxml.WriteElementString("CST", "90");
                    objxml.WriteElementString("indSN", "1");
                    objxml.WriteEndElement();
                    break;
            }

            // Closes ICMS.
            objxml.WriteEndElement();
            if (nota.Cp_01_00.cp_01_00.ckPrestServTransp.Checked)
            {
                // ICMSUFFim is added only when the interstate-service checkbox is ticked. Each
                // value is formatted with n2 in the current culture. The replacements then assume
                // dot grouping and a comma decimal, e.g. 1234.5 gives "1.234,50", then "1234,50",
                // then "1234.50".
                objxml.WriteStartElement("ICMSUFFim");
                objxml.WriteElementString("vBCUFFim", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtBCIcmsUfFim.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                objxml.WriteElementString("pFCPUFFim", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtICMSCombPobreza.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                objxml.WriteElementString("pICMSUFFim", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtAliqIntUFFim.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                objxml.WriteElementString("pICMSInter", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtAliqInterUF.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                objxml.WriteElementString("vFCPUFFim", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValICMSCombPobreza.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                objxml.WriteElementString("vICMSUFFim", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValICMSPartFim.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                objxml.WriteElementString("vICMSUFIni", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValIcmsPartInicio.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                objxml.WriteEndElement();

            }
            // IBSCBS is written only when the form's IBS/CBS table has rows. Every value below
            // comes from its first row alone.
            if (nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows.Count > 0)
            {
                // Looks up the classification row whose codigo equals the first six characters of
                // cClassTrib. The match is used only to decide gCBSCredPres, and a cClassTrib
                // shorter than six characters throws.
                DataRow[] result = nota.Cp_01_00.cp_01_00.dtDadosIBSCBS.Select("codigo='" + nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["cClassTrib"].ToString().Substring(0, 6) + "'");
                objxml.WriteStartElement("IBSCBS");

                // CST is the first three characters of the stored cst and cClassTrib the first
                // six, so extra descriptive text after the code is dropped.
                objxml.WriteElementString("CST", nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["cst"].ToString().Substring(0, 3));
                objxml.WriteElementString("cClassTrib", nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["cClassTrib"].ToString().Substring(0, 6));

                objxml.WriteStartElement("gIBSCBS");
                // The "####0.00" format has no group separator, so only the decimal mark needs
                // replacing: 1234.5 gives "1234,50" under a comma culture, then "1234.50".
                objxml.WriteElementString("vBC", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vBC_gIBSCBS"])).ToString("####0.00").Replace(',', '.'));
                // grupo uf
                objxml.WriteStartElement("gIBSUF");

                // Inside gIBSUF the order is pIBSUF, optional gDif, optional gDevTrib, optional
                // gRed, then vIBSUF.
                objxml.WriteElementString("pIBSUF", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pIBSUF"])).ToString("####0.00").Replace(',', '.'));


                // For CST 510 in the state group, gDif is written only when the deferral
                // percentage or value is positive.
                if (nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["cst"].ToString().Substring(0, 3) == "510")
                {
                    if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pDifIBSCBS"]) > 0 ||
                        Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vDifIBSCBS"]) > 0)
                    {
                        objxml.WriteStartElement("gDif");
                        objxml.WriteElementString("pDif", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pDifIBSCBS"])).ToString("####0.00").Replace(',', '.'));
                        objxml.WriteElementString("vDif", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vDifIBSCBS"])).ToString("####0.00").Replace(',', '.'));
                        objxml.WriteEndElement();
                    }

                }


                // gDevTrib is written when vDevTrib is positive. The same value is repeated in the
                // state, municipal and CBS groups.
                if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vDevTrib"]) > 0)
                {
                    objxml.WriteStartElement("gDevTrib");
                    objxml.WriteElementString("vDevTrib", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vDevTrib"])).ToString("####0.00").Replace(',', '.'));
                    objxml.WriteEndElement();
                }

                // gRed is written when either the rate reduction or the effective rate is
                // positive.
                if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pRedAliq"]) > 0 ||
                    Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqEfet"]) > 0)
                {
                    objxml.WriteStartElement("gRed");
                    objxml.WriteElementString("pRedAliq", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pRedAliq"])).ToString("####0.00").Replace(',', '.'));
                    objxml.WriteElementString("pAliqEfet", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqEfet"])).ToString("####0.00").Replace(',', '.'));
                    objxml.WriteEndElement();
                }
                // vIBSUF is written last and closes the state group.
                objxml.WriteElementString("vIBSUF", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vIBSUF"])).ToString("####0.00").Replace(',', '.'));
                objxml.WriteEndElement();// gIBSUF
                // grupo Municipal
                objxml.WriteStartElement("gIBSMun");
                // The municipal group has the same order as the state group, using pIBSMun and
                // vIBSMun.
                objxml.WriteElementString("pIBSMun", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pIBSMun"])).ToString("####0.00").Replace(',', '.'));


                // For CST 510 the municipal gDif is written without testing the deferral values.
                if (nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["cst"].ToString().Substring(0, 3) == "510")
                {
                    objxml.WriteStartElement("gDif");
                    objxml.WriteElementString("pDif", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pDifIBSCBS"])).ToString("####0.00").Replace(',', '.'));
                    objxml.WriteElementString("vDif", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vDifIBSCBS"])).ToString("####0.00").Replace(',', '.'));
                    objxml.WriteEndElement();

                }

                // Municipal gDevTrib uses the same vDevTrib test and value.
                if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vDevTrib"]) > 0)
                {
                    objxml.WriteStartElement("gDevTrib");
                    objxml.WriteElementString("vDevTrib", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vDevTrib"])).ToString("####0.00").Replace(',', '.'));
                    objxml.WriteEndElement();
                }

                // Municipal gRed uses the same pRedAliq and pAliqEfet columns as the state group.
                if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pRedAliq"]) > 0 ||
                    Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqEfet"]) > 0)
                {
                    objxml.WriteStartElement("gRed");
                    objxml.WriteElementString("pRedAliq", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pRedAliq"])).ToString("####0.00").Replace(',', '.'));
                    objxml.WriteElementString("pAliqEfet", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqEfet"])).ToString("####0.00").Replace(',', '.'));
                    objxml.WriteEndElement();
                }
                objxml.WriteElementString("vIBSMun", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vIBSMun"])).ToString("####0.00").Replace(',', '.'));
                objxml.WriteEndElement();// gIBSMun
                // vIBS is the sum of the state and municipal amounts, e.g. 10.00 + 2.50 gives
                // "12.50".
                objxml.WriteElementString("vIBS", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vIBSUF"]) + Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vIBSMun"])).ToString("####0.00").Replace(',', '.'));

                // grupo CBS
                objxml.WriteStartElement("gCBS");

                // The CBS group order is pCBS, optional gCBSCredPres, optional gDif, optional
                // gDevTrib, optional gRed, then vCBS.
                objxml.WriteElementString("pCBS", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pCBS"])).ToString("####0.00").Replace(',', '.'));

                // gCBSCredPres is written only when the classification lookup found a row and its
                // ind_credito_presumido is 1. An empty lookup skips it.
                if (result.Length != 0)
                {
                    if (Convert.ToInt32(result[0]["ind_credito_presumido"]) == 1)
                    {
                        objxml.WriteStartElement("gCBSCredPres");
                        objxml.WriteElementString("cCredPres", nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["cCredPres"].ToString().Trim());
                        objxml.WriteElementString("pCredPres", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pCredPres"])).ToString("####0.00").Replace(',', '.'));
                        objxml.WriteElementString("vCredPres", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vCredPres"])).ToString("####0.00").Replace(',', '.'));
                        objxml.WriteElementString("vCredPresCondSus", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vCredPresCondSus"])).ToString("####0.00").Replace(',', '.'));
                        objxml.WriteEndElement();
                    }
                }
                // For CST 510 the CBS gDif is written without testing the deferral values.
                if (nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["cst"].ToString().Substring(0, 3) == "510")
                {
                    objxml.WriteStartElement("gDif");
                    objxml.WriteElementString("pDif", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pDifIBSCBS"])).ToString("####0.00").Replace(',', '.'));
                    objxml.WriteElementString("vDif", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vDifIBSCBS"])).ToString("####0.00").Replace(',', '.'));
                    objxml.WriteEndElement();

                }

                if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vDevTrib"]) > 0)
                {
                    objxml.WriteStartElement("gDevTrib");
                    objxml.WriteElementString("vDevTrib", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vDevTrib"])).ToString("####0.00").Replace(',', '.'));
                    objxml.WriteEndElement();
                }

                // The condition tests pRedAliq and pAliqEfet, while the values written come from
                // pRedAliqCBS and pAliqEfetCBS.
                if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pRedAliq"]) > 0 ||
                    Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqEfet"]) > 0)
                {
                    objxml.WriteStartElement("gRed");
                    objxml.WriteElementString("pRedAliq", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pRedAliqCBS"])).ToString("####0.00").Replace(',', '.'));
                    objxml.WriteElementString("pAliqEfet", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqEfetCBS"])).ToString("####0.00").Replace(',', '.'));
                    objxml.WriteEndElement();
                }
                // vCBS closes the CBS group, followed by the closing of gIBSCBS's CBS part.
                objxml.WriteElementString("vCBS", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vCBS"])).ToString("####0.00").Replace(',', '.'));
                objxml.WriteEndElement();// gCBS

                // Here the whole cst string is compared, without the three-character Substring, so
                // "200" or "550" must be stored exactly. gTribRegular also needs a positive
                // pAliqEfetRegIBSUF.
                if (nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["cst"].ToString() == "200" ||
                    nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["cst"].ToString() == "550")
                {
                    if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqEfetRegIBSUF"]) > 0)
                    {
                        objxml.WriteStartElement("gTribRegular");

                        objxml.WriteElementString("CSTReg", nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["CSTReg"].ToString());
                        objxml.WriteElementString("cClassTribReg", nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["cClassTribReg"].ToString());

                        objxml.WriteElementString("pAliqEfetRegIBSUF", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqEfetRegIBSUF"])).ToString("####0.00").Replace(',', '.'));
                        objxml.WriteElementString("vTribRegIBSUF", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vTribRegIBSUF"])).ToString("####0.00").Replace(',', '.'));
                        objxml.WriteElementString("pAliqEfetRegIBSMun", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqEfetRegIBSMun"])).ToString("####0.00").Replace(',', '.'));
                        objxml.WriteElementString("vTribRegIBSMun", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vTribRegIBSMun"])).ToString("####0.00").Replace(',', '.'));
                        objxml.WriteElementString("pAliqEfetRegCBS", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqEfetRegCBS"])).ToString("####0.00").Replace(',', '.'));
                        objxml.WriteElementString("vTribRegCBS", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vTribRegCBS"])).ToString("####0.00").Replace(',', '.'));

                        objxml.WriteEndElement();
                    }

                }
                // gTribCompraGov is written when any one of the three rates is positive. All six
                // values are then written, including zeros.
                if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqIBSUF"]) > 0 ||
                    Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqIBSMun"]) > 0 ||
                    Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqCBS"]) > 0)
                {
                    objxml.WriteStartElement("gTribCompraGov");
                    objxml.WriteElementString("pAliqIBSUF", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqIBSUF"])).ToString("####0.00").Replace(',', '.'));
                    objxml.WriteElementString("vTribIBSUF", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vTribIBSUF"])).ToString("####0.00").Replace(',', '.'));
                    objxml.WriteElementString("pAliqIBSMun", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqIBSMun"])).ToString("####0.00").Replace(',', '.'));
                    objxml.WriteElementString("vTribIBSMun", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vTribIBSMun"])).ToString("####0.00").Replace(',', '.'));
                    objxml.WriteElementString("pAliqCBS", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["pAliqCBS"])).ToString("####0.00").Replace(',', '.'));
                    objxml.WriteElementString("vTribCBS", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vTribCBS"])).ToString("####0.00").Replace(',', '.'));
                    objxml.WriteEndElement();
                }
                // Closes gIBSCBS. gEstornoCred follows as a sibling inside IBSCBS.
                objxml.WriteEndElement();//gIBSCBS

                // gEstornoCred is written when either reversal amount is positive.
                if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vIBSEstCred"]) > 0 ||
                    Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vCBSEstCred"]) > 0)
                {
                    objxml.WriteStartElement("gEstornoCred");
                    objxml.WriteElementString("vIBSEstCred", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vIBSEstCred"])).ToString("####0.00").Replace(',', '.'));
                    objxml.WriteElementString("vCBSEstCred", (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtIBSCBS.Rows[0]["vCBSEstCred"])).ToString("####0.00").Replace(',', '.'));
                    objxml.WriteEndElement();
                }

                // Closes IBSCBS.
                objxml.WriteEndElement();
            }
            // vTotDFe is written inside imp only when the IBS/CBS calculation checkbox is ticked.
            // It uses the same n2 plus replacement conversion as ICMSUFFim.
            if (nota.Cp_01_00.cp_01_00.ckCalculaIBsCBs.Checked)
            {
                objxml.WriteElementString("vTotDFe", Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtTotalDFe.Text).ToString("n2").Replace(".", "").Replace(",", "."));
            }
            // Closes imp.
            objxml.WriteEndElement();

            // A purpose digit of 0 or 3 writes infCTeNorm, 1 writes infCteComp, 2 writes
            // infCteAnu. Any other digit writes none of them.
            if (nota.Cp_01_00.cp_01_00.cbFinalidadeEmissao.Text.Substring(0, 1) == "0" || nota.Cp_01_00.cp_01_00.cbFinalidadeEmissao.Text.Substring(0, 1) == "3")
            {

                objxml.WriteStartElement("infCTeNorm");

                // The element opened here is closed after the quantity loop. The method expects
                // modelo to be 57 or 67 so that exactly one element is open there.
                if (modelo == "57")
                {
                    objxml.WriteStartElement("infCarga");
                    objxml.WriteElementString("vCarga", Formata(nota.Cp_01_00.cp_01_00.txtValCarga.Text, 2));
                    objxml.WriteElementString("proPred", nota.Cp_01_00.cp_01_00.txtProdutoPred.Text.Trim());

                    // xOutCat is written only when the text box has text.
                    if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.txtOutrasCaracteristicas.Text.Trim()))
                        objxml.WriteElementString("xOutCat", nota.Cp_01_00.cp_01_00.txtOutrasCaracteristicas.Text.Trim());
                }
                else if (modelo == "67")
                {
                    objxml.WriteStartElement("infServico");
                    objxml.WriteElementString("xDescServ", nota.Cp_01_00.cp_01_00.txtProdutoPred.Text.Trim());
                }

                // Rows marked Deleted or Detached are skipped because reading their fields throws.
                // The same filter is used for every child table below.
                for (int i = 0; i < nota.Cp_01_00.cp_01_00.dtQtdCarga.Rows.Count; i++)
                {
                    if (nota.Cp_01_00.cp_01_00.dtQtdCarga.Rows[i].RowState != DataRowState.Deleted && nota.Cp_01_00.cp_01_00.dtQtdCarga.Rows[i].RowState != DataRowState.Detached)
                    {
                        objxml.WriteStartElement("infQ");
                        if (modelo == "57")
                        {
                            // cUnid is the text before the first hyphen, trimmed, e.g. "01 - KG"
                            // gives "01". cUnid and tpMed are written only for model 57.
                            objxml.WriteElementString("cUnid", nota.Cp_01_00.cp_01_00.dtQtdCarga.Rows[i]["cod_unid_medido"].ToString().Split('-')[0].Trim());
                            objxml.WriteElementString("tpMed", nota.Cp_01_00.cp_01_00.dtQtdCarga.Rows[i]["unid_medida"].ToString());
                        }
                        // The quantity goes through Formata with 4.
                        objxml.WriteElementString("qCarga", Formata(nota.Cp_01_00.cp_01_00.dtQtdCarga.Rows[i]["qtd_carga"].ToString(), 4));
                        objxml.WriteEndElement();
                    }
                }
                // Closes infCarga or infServico.
                objxml.WriteEndElement();


                // NOTAS 
                if (nota.Cp_01_00.cp_01_00.dtNotas.Rows.Count > 0)
                {
                    // cbTipoDoc is read once and applies to every row: index 0 writes infNFe keys,
                    // 1 writes infNF paper notes, 2 writes infOutros.
                    objxml.WriteStartElement("infDoc");
                    for (int i = 0; i < nota.Cp_01_00.cp_01_00.dtNotas.Rows.Count; i++)
                    {
                        if (nota.Cp_01_00.cp_01_00.dtNotas.Rows[i].RowState != DataRowState.Deleted && nota.Cp_01_00.cp_01_00.dtNotas.Rows[i].RowState != DataRowState.Detached)
                        {
                            if (nota.Cp_01_00.cp_01_00.cbTipoDoc.SelectedIndex == 0)
                            {
                                objxml.WriteStartElement("infNFe");
                                objxml.WriteElementString("chave", nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["chave_acesso"].ToString());
                                // PIN is written only when the row's pin isn't blank.
                                if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["pin"].ToString().Trim()))
                                    objxml.WriteElementString("PIN", nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["pin"].ToString());
                                objxml.WriteEndElement();

                            }
                            else if (nota.Cp_01_00.cp_01_00.cbTipoDoc.SelectedIndex == 1)
                            {
                                objxml.WriteStartElement("infNF");
                                objxml.WriteElementString("nPed", nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["pedido"].ToString());
                                // mod is the first two characters of the row's model value.
                                objxml.WriteElementString("mod", nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["mod"].ToString().Substring(0, 2));

                                objxml.WriteElementString("serie", nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["serie"].ToString());
                                objxml.WriteElementString("nDoc", nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["nota"].ToString());

                                objxml.WriteElementString("dEmi", Convert.ToDateTime(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["data_emissao"].ToString()).ToString("yyyy-MM-dd"));

                                // Each amount uses the n2 plus replacement conversion, so the
                                // current culture must use dot grouping and a comma decimal.
                                objxml.WriteElementString("vBC", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["vbc"]).ToString("n2").Replace(".", "").Replace(",", "."));
                                objxml.WriteElementString("vICMS", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["vicms"]).ToString("n2").Replace(".", "").Replace(",", "."));
                                objxml.WriteElementString("vBCST", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["vBCST"]).ToString("n2").Replace(".", "").Replace(",", "."));
                                objxml.WriteElementString("vST", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["vst"]).ToString("n2").Replace(".", "").Replace(",", "."));
                                objxml.WriteElementString("vProd", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["vProd"]).ToString("n2").Replace(".", "").Replace(",", "."));
                                objxml.WriteElementString("vNF", Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["vnf"]).ToString("n2").Replace(".", "").Replace(",", "."));
                                objxml.WriteElementString("nCFOP", nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["ncfop"].ToString());

                                // nPeso is written only when the weight is non-zero, through
                                // Formata with 3.
                                if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["npeso"]) != 0) objxml.WriteElementString("nPeso", Formata(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["npeso"].ToString(), 3));

                                objxml.WriteEndElement();
                            }
                            else if (nota.Cp_01_00.cp_01_00.cbTipoDoc.SelectedIndex == 2)
                            {
                                objxml.WriteStartElement("infOutros");
                                // tpDoc is written as its first two characters, and only when set.
                                // descOutros, dEmi and vDocFisc are also optional and depend on
                                // their row values.
                                if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["tpDoc"].ToString().Trim()))
                                {
                                    objxml.WriteElementString("tpDoc", nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["tpDoc"].ToString().Substring(0, 2));
                                }
                                if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["descOutros"].ToString()))
                                objxml.WriteElementString("descOutros", nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["descOutros"].ToString());
                                objxml.WriteElementString("nDoc", nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["nDoc"].ToString());

                                if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["data_emissao"].ToString().Trim()))
                                {
                                    objxml.WriteElementString("dEmi", Convert.ToDateTime(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["data_emissao"].ToString()).ToString("yyyy-MM-dd"));
                                }
                                if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["vNF"].ToString().Trim()))
                                {
                                    objxml.WriteElementString("vDocFisc", Formata(nota.Cp_01_00.cp_01_00.dtNotas.Rows[i]["vNF"].ToString(), 2));

                                }
                                objxml.WriteEndElement();

                            }

                        }
                    }
                    objxml.WriteEndElement();
                }

                // DOCS ANTIGOS
                if (nota.Cp_01_00.cp_01_00.dtEmiDocAnt.Rows.Count > 0)
                {
                    // docAnt groups one emiDocAnt per live row of dtEmiDocAnt.
                    objxml.WriteStartElement("docAnt");
                    for (int i = 0; i < nota.Cp_01_00.cp_01_00.dtEmiDocAnt.Rows.Count; i++)
                    {
                        if (nota.Cp_01_00.cp_01_00.dtEmiDocAnt.Rows[i].RowState != DataRowState.Deleted && nota.Cp_01_00.cp_01_00.dtEmiDocAnt.Rows[i].RowState != DataRowState.Detached)
                        {

                            objxml.WriteStartElement("emiDocAnt");
                            // Same 14-character CNPJ / otherwise CPF rule, applied to the row's
                            // cnpj value.
                            if (nota.Cp_01_00.cp_01_00.dtEmiDocAnt.Rows[i]["CNPJ"].ToString().Length == 14)
                            {
                                objxml.WriteElementString("CNPJ", nota.Cp_01_00.cp_01_00.dtEmiDocAnt.Rows[i]["cnpj"].ToString());
                            }
                            else
                            {
                                objxml.WriteElementString("CPF", nota.Cp_01_00.cp_01_00.dtEmiDocAnt.Rows[i]["cnpj"].ToString());
                            }
                            objxml.WriteElementString("IE", nota.Cp_01_00.cp_01_00.dtEmiDocAnt.Rows[i]["IE"].ToString());
                            objxml.WriteElementString("UF", nota.Cp_01_00.cp_01_00.dtEmiDocAnt.Rows[i]["UF"].ToString());
                            objxml.WriteElementString("xNome", nota.Cp_01_00.cp_01_00.dtEmiDocAnt.Rows[i]["xNome"].ToString());
                            if (nota.Cp_01_00.cp_01_00.dtIdDocAntPap.Rows.Count > 0 || nota.Cp_01_00.cp_01_00.dtIdDocAntEle.Rows.Count > 0)
                            {
                                objxml.WriteStartElement("idDocAnt");
                            }


                            // Selects the paper documents whose emiDocAnt_Id equals this emitter
                            // row's id. The id is placed unquoted, so the comparison is numeric.
                            DataRow[] dr = nota.Cp_01_00.cp_01_00.dtIdDocAntPap.Select("emiDocAnt_Id = " + nota.Cp_01_00.cp_01_00.dtEmiDocAnt.Rows[i]["emiDocAnt_Id"]?.ToString() + "");
                            for (int j = 0; j < dr.Length; ++j)
                            {
                                objxml.WriteStartElement("idDocAntPap");
                                // tpDoc is the first two characters of the stored value.
                                objxml.WriteElementString("tpDoc", dr[j]["tpDoc"].ToString().Substring(0, 2));
                                // The series is padded to three digits, e.g. "1" gives "001".
                                objxml.WriteElementString("serie", dr[j]["serie"].ToString().PadLeft(3, '0'));
                                // subser and dEmi are written only when present.
                                if (!string.IsNullOrEmpty(dr[j]["subser"].ToString().Trim()))
                                {
                                    objxml.WriteElementString("subser", dr[j]["subser"].ToString().Trim());
                                }
                                objxml.WriteElementString("nDoc", dr[j]["nDoc"].ToString());
                                if (!string.IsNullOrEmpty(dr[j]["dEmi"].ToString()))
                                {
                                    objxml.WriteElementString("dEmi", Convert.ToDateTime(dr[j]["dEmi"]).ToString("yyyy-MM-dd"));
                                }
                                objxml.WriteEndElement();
                            }

                            // Electronic earlier documents are selected by the same emitter id and
                            // written as their chCTe keys.
                            DataRow[] drc = nota.Cp_01_00.cp_01_00.dtIdDocAntEle.Select("emiDocAnt_Id = " + nota.Cp_01_00.cp_01_00.dtEmiDocAnt.Rows[i]["emiDocAnt_Id"]?.ToString() + "");
                            for (int j = 0; j < drc.Length; ++j)
                            {
                                objxml.WriteStartElement("idDocAntEle");
                                objxml.WriteElementString("chCTe", drc[j]["chCTe"].ToString());
                                objxml.WriteEndElement();
                            }
                            if (nota.Cp_01_00.cp_01_00.dtIdDocAntPap.Rows.Count > 0 || nota.Cp_01_00.cp_01_00.dtIdDocAntEle.Rows.Count > 0)
                            {
                                objxml.WriteEndElement();
                            }
                            // Closes emiDocAnt for this row.
                            objxml.WriteEndElement();

                        }
                    }
                    objxml.WriteEndElement();
                }

                // SEGUROS (CTe OS)
                if (modelo == "67")
                {
                    // Declared outside the loop, so a responsavel text matching no case keeps the
                    // previous row's code, or 0 for the first row.
                    int index = 0;
                    for (int i = 0; i < nota.Cp_01_00.cp_01_00.dtSeguro.Rows.Count; ++i)
                    {
                        if (nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i].RowState != DataRowState.Deleted && nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i].RowState != DataRowState.Detached)
                        {
                            objxml.WriteStartElement("seg");
                            // The displayed responsible-party text maps to respSeg codes 0 to 5 in
                            // the order Remetente, Expedidor, Recebedor, Destinatário, Emitente do
                            // CT-e, Tomador de Serviço.
                            switch (nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["responsavel"].ToString())
                            {
                                case "Remetente":
                                    index = 0;
                                    break;
                                case "Expedidor":
                                    index = 1;
                                    break;
                                case "Recebedor":
                                    index = 2;
                                    break;
                                case "Destinatário":
                                    index = 3;
                                    break;
                                case "Emitente do CT-e":
                                    index = 4;
                                    break;
                                case "Tomador de Serviço":
                                    index = 5;
                                    break;
                            }
                            objxml.WriteElementString("respSeg", index.ToString());
                            // xSeg and nApol are written only when filled, and vCarga only when
                            // the insured value is positive.
                            if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["seguradora"].ToString()))
                                objxml.WriteElementString("xSeg", nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["seguradora"].ToString());
                            if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["apolice"].ToString()))
                                objxml.WriteElementString("nApol", nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["apolice"].ToString());
                            if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["valor"].ToString()) > 0)
                                objxml.WriteElementString("vCarga", Formata(nota.Cp_01_00.cp_01_00.dtSeguro.Rows[i]["valor"].ToString(), 2));
                            objxml.WriteEndElement();
                        }
                    }
                }


                // infModal carries the same version string as infCte in its versaoModal attribute.
                objxml.WriteStartElement("infModal");

                objxml.WriteAttributeString("versaoModal", modelo_versao);
                // The two-character transport-type code written earlier as modal chooses the
                // sub-element: 01 rodo, 02 aereo, 03 aquav, 04 ferrov, 05 duto, and 06 to 08
                // rodoOS. Other codes leave infModal empty.
                switch (nota.Cp_01_00.cp_01_00.cbTipoTransp.Text.Substring(0, 2))
                {
                    case "01":
                        objxml.WriteStartElement("rodo");
                        objxml.WriteElementString("RNTRC", nota.Cp_01_00.cp_01_00.txtRNTRC.Text.Trim());
                        objxml.WriteEndElement();

                        break;
                    case "02":
                        objxml.WriteStartElement("aereo");
                        objxml.WriteElementString("nMinu", nota.Cp_01_00.cp_01_00.txtMinutaAereo.Text.Trim());
                        // The expected delivery date is written without a time part.
                        objxml.WriteElementString("dPrevAereo", nota.Cp_01_00.cp_01_00.dtPrevEntregaAereo.Value.ToString("yyyy-MM-dd"));
                        objxml.WriteStartElement("natCarga");
                        objxml.WriteElementString("xDime", nota.Cp_01_00.cp_01_00.txtDimensaoAereo.Text.Trim());
                        objxml.WriteEndElement();
                        objxml.WriteStartElement("tarifa");
                        // The tariff class is the first character of its combo.
                        objxml.WriteElementString("CL", nota.Cp_01_00.cp_01_00.cbClasseAereo.Text.Substring(0, 1));
                        objxml.WriteElementString("vTar", Formata(nota.Cp_01_00.cp_01_00.txtValTarifaAereo.Text, 2));
                        objxml.WriteEndElement();
                        objxml.WriteEndElement();

                        break;
                    case "03":
                        objxml.WriteStartElement("aquav");
                        objxml.WriteElementString("vPrest", Formata(nota.Cp_01_00.cp_01_00.txtValorPrestacaoAqua.Text, 2));
                        objxml.WriteElementString("vAFRMM", Formata(nota.Cp_01_00.cp_01_00.txtAdicionalFrete.Text, 2));
                        objxml.WriteElementString("xNavio", nota.Cp_01_00.cp_01_00.txtIdNavio.Text.Trim());
                        objxml.WriteEndElement();
                        break;
                    case "04":
                        objxml.WriteStartElement("ferrov");
                        // tpTraf, respFat and ferrEmi are the first characters of their combos.
                        // chCTeFerroOrigem is written only when typed.
                        objxml.WriteElementString("tpTraf", nota.Cp_01_00.cp_01_00.cbTipoTrafegoFerr.Text.Substring(0, 1));
                        objxml.WriteStartElement("trafMut");
                        objxml.WriteElementString("respFat", nota.Cp_01_00.cp_01_00.cbRespFatFerr.Text.Substring(0, 1));
                        objxml.WriteElementString("ferrEmi", nota.Cp_01_00.cp_01_00.cbFerrEmit.Text.Substring(0, 1));
                        objxml.WriteElementString("vFrete", Formata(nota.Cp_01_00.cp_01_00.txtValFreteFerr.Text, 2));
                        if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.txtChaveFerrOrigem.Text.Trim()))
                            objxml.WriteElementString("chCTeFerroOrigem", nota.Cp_01_00.cp_01_00.txtChaveFerrOrigem.Text.Trim());
                        objxml.WriteEndElement();

                        objxml.WriteElementString("fluxo", nota.Cp_01_00.cp_01_00.txtFluxoFerr.Text.Trim());
                        objxml.WriteEndElement();
                        break;
                    case "05":

                        objxml.WriteStartElement("duto");

                        // The pipeline tariff is written only when positive, through Formata with
                        // 6.
                        if (Convert.ToDouble(nota.Cp_01_00.cp_01_00.txtValTarifaDuto.Text) > 0)
                            objxml.WriteElementString("vTar", Formata(nota.Cp_01_00.cp_01_00.txtValTarifaDuto.Text, 6));

                        // The start and end dates are written as yyyy-MM-dd from the date pickers.
                        objxml.WriteElementString("dIni", nota.Cp_01_00.cp_01_00.dtInicioDuto.Value.ToString("yyyy-MM-dd"));
                        objxml.WriteElementString("dFim", nota.Cp_01_00.cp_01_00.dtFimDuto.Value.ToString("yyyy-MM-dd"));

                        objxml.WriteEndElement();
                        break;
                    case "06":
                    case "07":
                    case "08":
                        objxml.WriteStartElement("rodoOS");
                        // TAF is always written, even when empty. NroRegEstadual and the vehicle
                        // block are optional.
                        objxml.WriteElementString("TAF", nota.Cp_01_00.cp_01_00.txtTaF.Text.Trim());
                        if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.txtNumRegEst.Text.Trim()))
                            objxml.WriteElementString("NroRegEstadual", nota.Cp_01_00.cp_01_00.txtNumRegEst.Text.Trim());
                        // veic is written only when a plate is typed, and RENAVAM inside it only
                        // when filled.
                        if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.txtPlacaRodOS.Text.Trim()))
                        {
                            objxml.WriteStartElement("veic");
                            objxml.WriteElementString("placa", nota.Cp_01_00.cp_01_00.txtPlacaRodOS.Text.Trim());
                            if (!string.IsNullOrEmpty(nota.Cp_01_00.cp_01_00.txtRenavamRodOS.Text.Trim()))
                                objxml.WriteElementString("RENAVAM", nota.Cp_01_00.cp_01_00.txtRenavamRodOS.Text.Trim());
                            objxml.WriteEndElement();
                        }
                        // infFretamento always holds the first character of the charter-type
                        // combo.
                        objxml.WriteStartElement("infFretamento");
                        objxml.WriteElementString("tpFretamento ", nota.Cp_01_00.cp_01_00.cbTipoFretamento.Text.Substring(0, 1));
                        objxml.WriteEndElement();
                        objxml.WriteEndElement();

                        break;
                }


                // Closes infModal.
                objxml.WriteEndElement();//infModal

                if (modelo == "57")
                {
                    // One veicNovos per live vehicle row, only for model 57.
                    for (int i = 0; i < nota.Cp_01_00.cp_01_00.dtVeiculos.Rows.Count; i++)
                    {
                        if (nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i].RowState != DataRowState.Deleted && nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i].RowState != DataRowState.Detached)
                        {
                            objxml.WriteStartElement("veicNovos");
                            objxml.WriteElementString("chassi", nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i]["chassi"].ToString());
                            objxml.WriteElementString("cCor", nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i]["codigo_cor"].ToString());
                            objxml.WriteElementString("xCor", nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i]["nome_cor"].ToString());
                            objxml.WriteElementString("cMod", nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i]["modelo"].ToString());
                            objxml.WriteElementString("vUnit", Formata(nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i]["unitario"].ToString(), 2));
                            objxml.WriteElementString("vFrete", Formata(nota.Cp_01_00.cp_01_00.dtVeiculos.Rows[i]["frete"].ToString(), 2));
                            objxml.WriteEndElement();
                        }
                    }
                }

                if (modelo == "57")
                {
                    // cobr is opened when the financial table has any rows. Each live row becomes
                    // one dup with its installment, due date and value.
                    if (nota.Cp_01_00.cp_01_00.dtFinanceiro.Rows.Count > 0)
                    {
                        objxml.WriteStartElement("cobr");

                        // duplicatas
                        for (int i = 0; i < nota.Cp_01_00.cp_01_00.dtFinanceiro.Rows.Count; i++)
                        {
                            if (nota.Cp_01_00.cp_01_00.dtFinanceiro.Rows[i].RowState != DataRowState.Deleted && nota.Cp_01_00.cp_01_00.dtFinanceiro.Rows[i].RowState != DataRowState.Detached)
                            {
                                objxml.WriteStartElement("dup");
                                objxml.WriteElementString("nDup", nota.Cp_01_00.cp_01_00.dtFinanceiro.Rows[i]["parcela"].ToString());
                                // A DBNull or unparsable due date makes Convert.ToDateTime throw.
                                objxml.WriteElementString("dVenc", Convert.ToDateTime(nota.Cp_01_00.cp_01_00.dtFinanceiro.Rows[i]["vencimento"]).ToString("yyyy-MM-dd"));
                                objxml.WriteElementString("vDup", Formata(nota.Cp_01_00.cp_01_00.dtFinanceiro.Rows[i]["valor"].ToString(), 2));
                                objxml.WriteEndElement();
                            }
                        }
                        objxml.WriteEndElement();
                    }
                }

                // Closes infCTeNorm.
                objxml.WriteEndElement();// fecha tag infctenomr

            }
            else if (nota.Cp_01_00.cp_01_00.cbFinalidadeEmissao.Text.Substring(0, 1) == "1")
            {
                objxml.WriteStartElement("infCteComp");
                // A complement document carries only the key of the CT-e it complements.
                objxml.WriteElementString("chCTe", nota.Cp_01_00.cp_01_00.txtChaveAcessoComplementado.Text.Trim());
                objxml.WriteEndElement();
            }
            else if (nota.Cp_01_00.cp_01_00.cbFinalidadeEmissao.Text.Substring(0, 1) == "2")
            {
                objxml.WriteStartElement("infCteAnu");
                // An annulment carries the annulled key and the annulment emission date.
                objxml.WriteElementString("chCte", nota.Cp_01_00.cp_01_00.txtChaveAcessoAnular.Text.Trim());
                objxml.WriteElementString("dEmi", nota.Cp_01_00.cp_01_00.dtEmissAnulacao.Value.ToString("yyyy-MM-dd"));
                objxml.WriteEndElement();
            }
            // XML AUTORIZADOS 
            if (nota.Cp_01_00.cp_01_00.dtCNPJAut.Rows.Count > 0)
            {
                // Every row writes an autXML. A 14-character value is written as CNPJ, an
                // 11-character one as CPF, and other lengths leave autXML empty.
                for (int i = 0; i < nota.Cp_01_00.cp_01_00.dtCNPJAut.Rows.Count; i++)
                {
                    objxml.WriteStartElement("autXML");

                    if (nota.Cp_01_00.cp_01_00.dtCNPJAut.Rows[i]["cnpj"].ToString().Length == 14)
                    {
                        objxml.WriteElementString("CNPJ", nota.Cp_01_00.cp_01_00.dtCNPJAut.Rows[i]["cnpj"].ToString());
                    }
                    else if (nota.Cp_01_00.cp_01_00.dtCNPJAut.Rows[i]["cnpj"].ToString().Length == 11)
                    {
                        objxml.WriteElementString("CPF", nota.Cp_01_00.cp_01_00.dtCNPJAut.Rows[i]["cnpj"].ToString());
                    }
                    objxml.WriteEndElement();
                }
            }

            // Fixed technical-responsible identification and contact values, independent of the
            // form.
            objxml.WriteStartElement("infRespTec");
            objxml.WriteElementString("CNPJ", "00000000000000");
            objxml.WriteElementString("xContato", "MARCOS");
            objxml.WriteElementString("email", "contato@fornecedor.example");
            objxml.WriteElementString("fone", "1600000000");
            objxml.WriteEndElement(); //RespTecnico


            // infCte must be closed here so that infCTeSupl becomes its sibling under CTe.
            objxml.WriteEndElement(); // FINAL INF ENTRE - CTEE


            objxml.WriteStartElement("infCTeSupl");
            // This environment code is derived from the homologation radio button, not from the
            // production button used for tpAmb in ide.
            var tpAmb = nota.Cp_01_00.cp_01_00.rbHomo.Checked ? "2" : "1";
            // The QR text is the state-specific base address returned by QrCodeEstado for this
            // environment, followed by ?chCTe= with the key and &tpAmb= with "1" or "2".
            var urlHttp = QrCodeEstado(nota.Cp_01_00.cp_01_00.drEmitente["estado"].ToString(), tpAmb) + "?chCTe=" + chave_acesso + "&tpAmb=" + tpAmb;
            objxml.WriteElementString("qrCodCTe", urlHttp);
            objxml.WriteEndElement();

            // Closes the root CTe element.
            objxml.WriteEndElement(); // FINAL INF CTE

            // Close flushes the buffered output and releases the file, which the signing,
            // validation and read-back steps then open by path.
            objxml.Close();

            // Assinar XML
            assinar_xml(caminho_xml, "infCte");

            // Validar XML

            nota.Cp_01_00.cp_01_00.caminho_xml = caminho_xml;
            // The schema folder is chosen by the version combo and the file name by the model.
            string arquivo_schema, caminho_schema;

            // cte_v4.00.xsd is the default, replaced below by the CT-e OS schema for model 67.
            arquivo_schema = "cte_v4.00.xsd";

            caminho_schema = "";
            // Version 3.00 selects schemasCte_300 and 4.00 selects schemasCte_400. Any other text
            // leaves the folder empty, and the path becomes base directory plus "/" plus file
            // name.
            if (nota.Cp_01_00.cp_01_00.cbVersaoCte.Text == "3.00")
            {
                caminho_schema = @"cte/schemasCte_300";
            }
            else if (nota.Cp_01_00.cp_01_00.cbVersaoCte.Text == "4.00")
            {
                caminho_schema = @"cte/schemasCte_400";
            }

            // Clears the previous error rows before validating this file.
            nota.Cp_01_00.cp_01_00.dtErros.Rows.Clear();

            // The model is read again from the combo here rather than from the modelo variable.
            if (nota.Cp_01_00.cp_01_00.cbModeloCTe.Text.Substring(0, 2) == "67")
                arquivo_schema = "cteOS_v4.00.xsd";

            // The schema path is absolute, built from the application base directory.
            ValidarXML(caminho_xml, AppDomain.CurrentDomain.BaseDirectory.ToString() + caminho_schema + "/" + arquivo_schema);

            // Reads the file after the signing and validation calls and stores the whole text on
            // the form as MeuXML.
            StreamReader sr = new StreamReader(caminho_xml);
            nota.Cp_01_00.cp_01_00.MeuXML = sr.ReadToEnd();
            sr.Close();

            sr.Dispose();


            // RetornoString has a private setter in this class, and this method doesn't assign it.
            // Whatever message it holds is shown here as an information box when not empty.
            if (!string.IsNullOrEmpty(RetornoString))
                MessageBox.Show(RetornoString, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
