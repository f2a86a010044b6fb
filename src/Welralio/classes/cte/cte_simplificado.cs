/*
 * Builds the XML of a simplified CT-e (root CTeSimp, model 57, layout 4.00) from the controls and
 * tables of the open Cp_06_00.cp_06_00 form, then signs it and validates it against the XSD.
 * EnviaCTeSefaz posts the document inside a SOAP 1.2 envelope to the state web service, and the
 * returned protocol is stored in the nota and nota_calculos tables and in a procCTe file. The
 * class also cancels an authorised CT-e through a signed 110111 event, queries service status, and
 * fills the Cp_06_11 Crystal report used to print the DACTE. Endpoint addresses come from an
 * in-memory table that the constructor fills and that is looked up by state code, environment,
 * version and service type. State passes between calls through chave_acesso, conhecimento_gerando
 * and vXMLStringAssinado, and through the form's fields, so the form must be loaded before any of
 * these methods run.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using MessagingToolkit.QRCode.Codec;
using Welralio;
using Welralio.Properties;
using nota;
using padrao;
using Settings = Welralio.Properties.Settings;

#endregion

namespace Welralio.classes.cte
{
    /// <summary>
    /// Instance state is shared between methods that run at different moments: generating the XML,
    /// sending it, cancelling it and printing it. Almost every method also reads and writes the
    /// Cp_06_00.cp_06_00 form directly instead of taking parameters, so a maintainer must keep the
    /// form's controls and tables consistent with what each method expects.
    /// </summary>
    public class cte_simplificado
    {
        #region "Definições"

        /// <summary>
        /// Helper used for every signature (Assinar, oCertificado, vResultado, vResultadoString,
        /// vXMLStringAssinado) and, in EnviaCTeSefaz, CancelarCTe and ColocaConfigClassCTe, for the
        /// codigo_municipio lookup whose first two digits become the state code of the endpoint.
        /// </summary>
        private nota_eletronica nf_e = new nota_eletronica();
        public comunicacao_cte comunicacao_cte_principal;
        /// <summary>
        /// Read once from the application settings when the object is created; every SQL statement
        /// built here filters on this company id, so changing the setting later does not affect an
        /// existing instance.
        /// </summary>
        public int Empresa = Settings.Default.SettingEmpresa;
        public comandos_sql ConsultaSQL = new comandos_sql();

        /// <summary>
        /// Number of the CT-e currently being built or sent. GeraXMLConhecimento400 and
        /// EnviaCTeSefaz set it, and it goes into nCT, into the access key and into the WHERE nota
        /// = / numero = clauses of the updates after authorisation.
        /// </summary>
        public int conhecimento_gerando = 0;

        /// <summary>
        /// Kept between calls so that a key generated once is reused; GeraXMLConhecimento400 only
        /// builds a new key when this is empty or still carries the temporary number 99999.
        /// </summary>
        public string chave_acesso = "";

        /// <summary>
        /// Signed XML text. assinar_xml sets it for the CT-e, and evento sets it for the
        /// cancellation event. CancelarCTe posts this text after calling evento, so evento must run
        /// first.
        /// </summary>
        public string vXMLStringAssinado = "";

#pragma warning disable 414

        public List<int> cfops_conhec = new List<int>()
        {
            1206,
            2206,
            3206,
            5206,
            5351,
            5352,
            5353,
            5354,
            5355,
            5356,
            5357,
            5359,
            5360,
            5601,
            5602,
            5603,
            5605,
            5606,
            5932,
            5949,
            6206,
            6351,
            6352,
            6353,
            6354,
            5355,
            6356,
            6357,
            6359,
            6360,
            6603,
            6932,
            6949,
            7206,
            7358,
            7949
        };

#pragma warning restore 414
        public conhecimento_eletronico cte_principal = new conhecimento_eletronico();
        /// <summary>
        /// Environment code, 1 or 2 as the comment below states; the constructor sets it from its
        /// argument, and RetornaWebService, EnviaCTeSefaz and ColocaConfigClassCTe overwrite it
        /// from the form's rbHomo radio button.
        /// </summary>
        public int ambiente_cte = 2;

        /// <summary>
        /// Endpoint table with columns uf, ambiente, versao, endereco and tipo, filled once by
        /// CriaColunasWebService and only read by RetornaWebService.
        /// </summary>
        private DataTable dtEnderecoWebService = new DataTable();

        /// <summary>
        /// Logo rows bound to the report's empresa_parametro table; CarregaLogoTipo replaces the
        /// reference with a fresh query result each time a DACTE is built.
        /// </summary>
        public DataTable dtLogo = new DataTable();

        /// <summary>
        /// The report from the previous DACTE build; MontaDacte and MontaDacteXML close and dispose
        /// it before creating a new one, so only one instance is alive at a time.
        /// </summary>
        private Cp_06_11 report;

        /// <summary>
        /// Single-row table bound to the report's "nota" table; CriarCamposCabecaCTe rebuilds its
        /// columns before each DACTE build.
        /// </summary>
        public DataTable dtCabeca = new DataTable();

        public string chave_inutilizacao = "";

        /// <summary>
        /// Working folders under the application directory; the enviados path ends in a CNPJ
        /// subfolder, and EnviaCTeSefaz adds a yyyyMM subfolder below it when saving procCTe files.
        /// </summary>
        public string vPastaXMLEnvio = AppDomain.CurrentDomain.BaseDirectory.ToString() + "cte/simplificado/envio";
        public string vPastaXMLEnviados = Path.Combine(AppDomain.CurrentDomain.BaseDirectory.ToString(), "cte/simplificado/enviados", Settings.Default.SettingCnpj);
        public string vPastaXMLRetorno = AppDomain.CurrentDomain.BaseDirectory.ToString() + "cte/simplificado/retorno";
        public string vPastaXMLErro = AppDomain.CurrentDomain.BaseDirectory.ToString() + "cte/simplificado/erros";
        public string vPastaXMLLotes = AppDomain.CurrentDomain.BaseDirectory.ToString() + "cte/simplificado/lotes";

        /// <summary>
        /// Path of the last event file written by CriarArqXMLEvento.
        /// </summary>
        private string vArqXMLRetorno = "";

        //Ambiente 1 - Produção, 2 - Homologação
        private int vUF;
        private string TpEmis = "";

        /// <summary>
        /// Set by ValidarXML: 0 when both files existed and were read through (schema errors go to
        /// the form's dtErros, not here), 2 when the XML is missing, 3 when the XSD is missing.
        /// </summary>
        public int Retorno { get; private set; }
        /// <summary>
        /// Only written on the missing-file branches of ValidarXML; GeraXMLConhecimento400 shows it
        /// in a message box whenever it is not empty.
        /// </summary>
        public string RetornoString { get; private set; }

        public int nRetornoTipoArq { get; private set; }
        public string cRetornoTipoArq { get; private set; }
        public string cArquivoSchema { get; private set; }
        public int vResultado { get; private set; }

        /// <summary>
        /// Filled by localiza_certificado and attached as the TLS client certificate in
        /// ConectaWebServiceNacional; if no certificate matches, the value is left as it was.
        /// </summary>
        public X509Certificate2 oCertificado { get; set; }

        /// <summary>
        /// Overwritten from the form's cbVersaoCte combo in several methods before endpoint lookups
        /// and message building.
        /// </summary>
        public string versao_xml = "4.00";

        /// <summary>
        /// amb is the environment code and ver_xml the layout version; both are stored and passed
        /// on to comunicacao_cte.
        /// </summary>
        public cte_simplificado(int amb, string ver_xml)
        {
            // The columns are declared before any row is added; CriaLinhaWebService builds rows
            // against this schema.
            dtEnderecoWebService.Columns.Add("uf", typeof(string));
            dtEnderecoWebService.Columns.Add("ambiente", typeof(int));
            dtEnderecoWebService.Columns.Add("versao", typeof(string));
            dtEnderecoWebService.Columns.Add("endereco", typeof(string));
            dtEnderecoWebService.Columns.Add("tipo", typeof(string));

            // Fills the endpoint table for every state code, environment and service type, so
            // RetornaWebService can be used as soon as the constructor returns.
            CriaColunasWebService(); // Cria as colunas do endereço do Webservice
            ambiente_cte = amb;
            versao_xml = ver_xml;
            comunicacao_cte_principal = new comunicacao_cte(amb, ver_xml); //Muda as URLs do WebService
        }

        /// <summary>
        /// Writes the CTeSimp XML for the CT-e shown on the form. With cria_arquivo true it
        /// reserves the next number and writes to envio; with false it writes a throwaway copy to
        /// envio/temp. It then signs the file, validates it against the 4.00 schema and loads the
        /// result into the form's MeuXML.
        /// </summary>
        public void GeraXMLConhecimento400(bool cria_arquivo)
        {
            string modelo_cte = "57";

            // Choosing the number: a preview of a new CT-e gets the temporary 99999, an existing
            // CT-e keeps its own number, and a real generation of a new CT-e takes the next number
            // from the company parameters.
            if ((cria_arquivo == false) && (Cp_06_00.cp_06_00.cte_existente == false))
            {
                // Temporary number for previews; padded to 9 digits it becomes 000099999, and
                // positions 29 to 33 of the key then read "99999", which the test below uses to
                // replace such a key on the next real generation.
                conhecimento_gerando = 99999;
            }
            else
            {
                //Verifica se já existe o CTe na tabela
                if (Cp_06_00.cp_06_00.cte_existente == true)
                {
                    // A CT-e already saved keeps the number held by the form, so the key and nCT
                    // match the stored record.
                    conhecimento_gerando = Cp_06_00.cp_06_00.numero_cte;
                }
                else
                {
                    //Somente consulta o último CTe
                    if (cria_arquivo)
                    {
                        DataTable dt = new DataTable();
                        // Parameter item 110 of the company holds the last number used.
                        dt = ConsultaSQL.RetornaDataSet("SELECT campo_valor FROM empresa_parametro WHERE item = 110 AND empresa_id = " + Empresa.ToString()).Tables[0];
                        if (dt.Rows.Count > 0)
                        {
                            // The new number is the stored value plus one, e.g. 41 gives 42, and
                            // is written back to the form; this method does not update the
                            // parameter row itself.
                            conhecimento_gerando = Convert.ToInt32(dt.Rows[0]["campo_valor"]) + 1;
                            Cp_06_00.cp_06_00.numero_cte = conhecimento_gerando; // Coloca o número no campo número
                        }
                        else
                        {
                            // No parameter row for the company yet, so numbering starts at 1.
                            conhecimento_gerando = 1;
                        }
                    }
                    else
                    {
                        conhecimento_gerando = 9999999; // Numero maximo, para nunca conflitar com um cte que já exista nas gerações temporarias para calcular a chave de acesso
                    }
                }
            }

            // envio and envio/temp are created on demand, so the writer below never fails for a
            // missing folder.
            if (!Directory.Exists(vPastaXMLEnvio))
                Directory.CreateDirectory(vPastaXMLEnvio);

            if (!Directory.Exists(vPastaXMLEnvio + "/temp"))
                Directory.CreateDirectory(vPastaXMLEnvio + "/temp");


            //Verificando se chave de acesso ainda não foi gerada
            if (string.IsNullOrEmpty(chave_acesso) || (chave_acesso.Substring(29, 5) == "99999"))
            {
                // A key is built when none exists yet or when the current key carries the
                // temporary number, e.g. 35…000099999… has "99999" at positions 29 to 33. The
                // form's key fields are updated so they match the file.
                chave_acesso = gerar_chave_acesso(Cp_06_00.cp_06_00.dtEmissao.Value.Date, Cp_06_00.cp_06_00.txtSerie.Text.Trim(),
                    conhecimento_gerando, Convert.ToInt32(Cp_06_00.cp_06_00.cbTipoEmissao.Text.Substring(0, 1)), Cp_06_00.cp_06_00.drEmitente["estado"].ToString());
                Cp_06_00.cp_06_00.chave_cte = chave_acesso;
                Cp_06_00.cp_06_00.txtChaveAcesso.Text = chave_acesso;
            }
            else
            {
                // Otherwise the key typed or loaded in the form wins, keeping the Id and cCT/cDV
                // consistent with a previously issued key.
                chave_acesso = Cp_06_00.cp_06_00.txtChaveAcesso.Text;
                Cp_06_00.cp_06_00.chave_cte = Cp_06_00.cp_06_00.txtChaveAcesso.Text;
            }

            // Maps the taker's contribuinte flag to indIEToma: "1" gives 1, "2" gives 2 and "0"
            // gives 9. Any other value leaves it empty, and an empty indIEToma element is written.
            // There is no taker block at all when drTomador is null.
            string indIEToma = "";
            if (Cp_06_00.cp_06_00.drTomador != null)
                if (Cp_06_00.cp_06_00.drTomador["contribuinte"].ToString() == "1")
                    indIEToma = "1";
                else if (Cp_06_00.cp_06_00.drTomador["contribuinte"].ToString() == "2")
                    indIEToma = "2";
                else if (Cp_06_00.cp_06_00.drTomador["contribuinte"].ToString() == "0")
                    indIEToma = "9";

            //Criando o XML que será gravado
            var nome_arquivo = chave_acesso.Trim() + "_cte.xml";
            // Real generations go to envio/<key>_cte.xml; MontaXLM_enviados_protocolo and
            // EnviaCTeSefaz later delete this name after authorisation.
            var vArqXML = AppDomain.CurrentDomain.BaseDirectory.ToString() +
                                @"cte/simplificado/envio/" + nome_arquivo;

            // Previews are written to envio/temp so they never replace the file of a real
            // generation with the same key.
            if (!cria_arquivo)
                vArqXML = AppDomain.CurrentDomain.BaseDirectory.ToString() +
                               @"cte/simplificado/envio/temp/" + nome_arquivo;

            // XmlTextWriter with Encoding.UTF8 writes the declaration with encoding utf-8, which
            // EnviaCTeSefaz later strips by exact text.
            XmlTextWriter writer = new XmlTextWriter(vArqXML, Encoding.UTF8);

            string versao = "4.00";
            writer.WriteStartDocument();
            // The default namespace is set as a plain xmlns attribute on the root, so every child
            // element belongs to the CT-e namespace used by the schema check.
            writer.WriteStartElement("CTeSimp");
            writer.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/cte");
            writer.WriteStartElement("infCte");
            writer.WriteAttributeString("versao", versao);
            // Id is "CTe" followed by the 44-digit key, 47 characters, and names the infCte
            // element that assinar_xml signs.
            writer.WriteAttributeString("Id", "CTe" + chave_acesso);

            writer.WriteStartElement("ide");

            // cUF is taken from the first two digits of the issuer's municipality code, which is
            // also the prefix gerar_chave_acesso puts at the start of the key.
            writer.WriteElementString("cUF", Cp_06_00.cp_06_00.drEmitente["codigo_municipio"].ToString().Substring(0, 2));
            // cCT is the 8 random digits at positions 35 to 42 of the key; a key that is not 44
            // characters long writes an empty cCT.
            writer.WriteElementString("cCT", chave_acesso.Length == 44 ? chave_acesso.Substring(35, 8) : "");
            writer.WriteElementString("CFOP", Cp_06_00.cp_06_00.txtCFOP.Text);
            // Only text of 60 characters or fewer is uppercased; longer text is cut to 60 and
            // trimmed but keeps its case.
            writer.WriteElementString("natOp", Cp_06_00.cp_06_00.txtNatOp.Text.Length > 60 ? Cp_06_00.cp_06_00.txtNatOp.Text.Substring(0, 60).Trim() : Cp_06_00.cp_06_00.txtNatOp.Text.ToUpper().Trim());
            writer.WriteElementString("mod", modelo_cte);
            writer.WriteElementString("serie", Cp_06_00.cp_06_00.txtSerie.Text.Trim());
            // The number is written unpadded, e.g. 42, while inside the key it appears as
            // 000000042.
            writer.WriteElementString("nCT", conhecimento_gerando.ToString());
            // The emission day comes from the date picker and the time of day from the clock at
            // generation, formatted with the local UTC offset, e.g. picker day plus 14:05:09 gives
            // …T14:05:09-03:00 in a UTC-3 zone.
            writer.WriteElementString("dhEmi", Convert.ToDateTime(Cp_06_00.cp_06_00.dtEmissao.Value.ToString("yyyy-MM-dd") + " " +
                DateTime.Now.ToString("HH:mm:ss")).ToString("yyyy-MM-ddTHH:mm:sszzz"));
            // The combo items begin with their code, so the first character is the value; an empty
            // combo text makes Substring throw before the file is complete.
            writer.WriteElementString("tpImp", Cp_06_00.cp_06_00.cbOrientacao.Text.Substring(0, 1));
            writer.WriteElementString("tpEmis", Cp_06_00.cp_06_00.cbTipoEmissao.Text.Substring(0, 1));
            // cDV is the last key digit, the check digit computed by gerar_chave_acesso.
            writer.WriteElementString("cDV", chave_acesso.Length == 44 ? chave_acesso.Substring(43) : "");
            // tpAmb follows rbProducao, while the QR code below follows rbHomo and the taker name
            // follows ambiente_cte, so these controls and fields must agree for the document to be
            // consistent.
            writer.WriteElementString("tpAmb", Cp_06_00.cp_06_00.rbProducao.Checked ? "1" : "2");
            writer.WriteElementString("tpCTe", Cp_06_00.cp_06_00.cbTipoCTE.Text.Substring(0, 1));
            writer.WriteElementString("procEmi", "0");
            // verProc is the text of the main window's version button.
            writer.WriteElementString("verProc", Ge_00_00.welralio.btn_versao.Text);
            writer.WriteElementString("cMunEnv", Cp_06_00.cp_06_00.codigo_municipio_envio.ToString());
            writer.WriteElementString("xMunEnv", Cp_06_00.cp_06_00.cbCidadeEnvioCTe.Text.ToString());
            writer.WriteElementString("UFEnv", Cp_06_00.cp_06_00.cbUFEnvioCTe.Text.ToString());
            // Modal codes are two characters ("01", "02", "03"), and the infModal switch below
            // reads the same prefix.
            writer.WriteElementString("modal", Cp_06_00.cp_06_00.cbTipoTransp.Text.Substring(0, 2));
            writer.WriteElementString("tpServ", Cp_06_00.cp_06_00.cbTipoServico.Text.Substring(0, 1));
            writer.WriteElementString("UFIni", Cp_06_00.cp_06_00.cbUFInicio.Text);
            writer.WriteElementString("UFFim", Cp_06_00.cp_06_00.cbUFFim.Text);
            writer.WriteElementString("retira", Cp_06_00.cp_06_00.cbRetira.Text.Substring(0, 1));
            // xDetRetira receives the current timestamp, not text from the form.
            writer.WriteElementString("xDetRetira", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"));


            // Contingency types 7 and 8 add dhCont with the current time and the justification
            // typed on the form.
            if (Cp_06_00.cp_06_00.cbTipoEmissao.Text.Substring(0, 1) == "7" || Cp_06_00.cp_06_00.cbTipoEmissao.Text.Substring(0, 1) == "8")
            {
                writer.WriteElementString("dhCont", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"));
                writer.WriteElementString("xJust", Cp_06_00.cp_06_00.txtJustificativaContingencia.Text.Trim());
            }
            writer.WriteEndElement();

            // The compl group is only opened when either characteristic field has text, so an
            // observation typed without them is not written.
            if (Cp_06_00.cp_06_00.txtCaracteristicaServ.Text.Trim().Length > 0 || Cp_06_00.cp_06_00.txtCaracteristicaTransp.Text.Trim().Length > 0)
            {
                writer.WriteStartElement("compl");
                if (Cp_06_00.cp_06_00.txtCaracteristicaServ.Text.Trim().Length > 0)
                {
                    writer.WriteElementString("xCaracAd", Cp_06_00.cp_06_00.txtCaracteristicaServ.Text.Trim());
                }
                if (Cp_06_00.cp_06_00.txtCaracteristicaTransp.Text.Trim().Length > 0)
                {
                    writer.WriteElementString("xCaracSer", Cp_06_00.cp_06_00.txtCaracteristicaTransp.Text.Trim());
                }


                #region Observacao

                // Inside compl, xObs is added only when the observation is not blank.
                if (!string.IsNullOrEmpty(Cp_06_00.cp_06_00.txtObs.Text.Trim()))
                {
                    writer.WriteElementString("xObs", Cp_06_00.cp_06_00.txtObs.Text.Trim());
                }
                #endregion

                writer.WriteEndElement();
            }

            // Issuer data comes from the form's drEmitente row; free-text fields go through the
            // utilitarios accent and special-character helpers and a 60-character limit.
            writer.WriteStartElement("emit");
            writer.WriteElementString("CNPJ", Cp_06_00.cp_06_00.drEmitente["cgc_cic"].ToString());
            // Dots are removed from the state registration, e.g. "123.456.789" becomes
            // "123456789".
            writer.WriteElementString("IE", Cp_06_00.cp_06_00.drEmitente["inscricao_estadual"].ToString().Replace(".", ""));
            writer.WriteElementString("xNome", utilitarios.VerificaTamanho(
                utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(Cp_06_00.cp_06_00.drEmitente["nome"].ToString())), 60));

            writer.WriteStartElement("enderEmit");
            writer.WriteElementString("xLgr", utilitarios.VerificaTamanho(
                utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(Cp_06_00.cp_06_00.drEmitente["endereco"].ToString())), 60));
            writer.WriteElementString("nro", utilitarios.RemoverAcentos(
                utilitarios.RemoverCaracteresEspeciais(Cp_06_00.cp_06_00.drEmitente["numero_imovel"].ToString())));
            writer.WriteElementString("xBairro", utilitarios.VerificaTamanho(
                utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(Cp_06_00.cp_06_00.drEmitente["bairro"].ToString())), 60));
            // cMun is the full municipality code, while cUF above uses only its first two digits.
            writer.WriteElementString("cMun", Cp_06_00.cp_06_00.drEmitente["codigo_municipio"].ToString());
            writer.WriteElementString("xMun", utilitarios.VerificaTamanho(
                utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(Cp_06_00.cp_06_00.drEmitente["cidade"].ToString())), 60));
            writer.WriteElementString("CEP", Cp_06_00.cp_06_00.drEmitente["cep"].ToString());
            writer.WriteElementString("UF", Cp_06_00.cp_06_00.drEmitente["estado"].ToString());
            writer.WriteEndElement();

            // CRT is the form's RegimeTributario value, written as is.
            writer.WriteElementString("CRT", Cp_06_00.cp_06_00.RegimeTributario.ToString());
            writer.WriteEndElement(); //emite

            // The whole taker block depends on drTomador being set; without it no toma element is
            // written.
            if (Cp_06_00.cp_06_00.drTomador != null)
            {
                writer.WriteStartElement("toma");
                // toma is the first character of the taker combo, using the same code-prefix
                // convention as the other combos.
                writer.WriteElementString("toma", Cp_06_00.cp_06_00.cbTomador.Text.Substring(0, 1));
                writer.WriteElementString("indIEToma", indIEToma);
                // A 14-character document is written as CNPJ; any other length, including an empty
                // value, is written as CPF.
                if (Cp_06_00.cp_06_00.drTomador["cgc_cic"].ToString().Length == 14)
                    writer.WriteElementString("CNPJ", Cp_06_00.cp_06_00.drTomador["cgc_cic"].ToString());
                else
                    writer.WriteElementString("CPF", Cp_06_00.cp_06_00.drTomador["cgc_cic"].ToString());

                // IE is left out when indIEToma is 9; otherwise the registration without dots is
                // written, or "ISENTO" when it is empty.
                if (indIEToma != "9")
                    writer.WriteElementString("IE", !string.IsNullOrEmpty(Cp_06_00.cp_06_00.drTomador["inscricao_estadual"].ToString()) ? Cp_06_00.cp_06_00.drTomador["inscricao_estadual"].ToString().Replace(".", "") : "ISENTO");

                // In environment 2 the taker name is replaced by a fixed text instead of the real
                // name.
                if (ambiente_cte == 2)
                {
                    writer.WriteElementString("xNome",
                        "CTE EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL");
                }
                else
                {
                    // In production the name is cleaned, cut to 60 characters and has hyphens
                    // removed.
                    writer.WriteElementString("xNome", utilitarios.VerificaTamanho(
                        utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(Cp_06_00.cp_06_00.drTomador["nome"].ToString())), 60).Replace("-", ""));
                }

                writer.WriteStartElement("enderToma");
                writer.WriteElementString("xLgr", utilitarios.VerificaTamanho(
                    utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(Cp_06_00.cp_06_00.drTomador["endereco"].ToString())), 60));
                // The house number is only cut to 60 characters; unlike the other address fields
                // it is not cleaned of accents or special characters.
                writer.WriteElementString("nro", utilitarios.VerificaTamanho(Cp_06_00.cp_06_00.drTomador["numero_imovel"].ToString(), 60));
                writer.WriteElementString("xBairro", utilitarios.VerificaTamanho(
                    utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(Cp_06_00.cp_06_00.drTomador["bairro"].ToString())), 60));
                writer.WriteElementString("cMun", Cp_06_00.cp_06_00.drTomador["codigo_municipio"].ToString());
                writer.WriteElementString("xMun", utilitarios.VerificaTamanho(
                    utilitarios.RemoverAcentos(utilitarios.RemoverCaracteresEspeciais(Cp_06_00.cp_06_00.drTomador["cidade"].ToString())), 60));
                writer.WriteElementString("CEP", Cp_06_00.cp_06_00.drTomador["cep"].ToString());
                writer.WriteElementString("UF", Cp_06_00.cp_06_00.drTomador["estado"].ToString());
                writer.WriteEndElement();
                writer.WriteEndElement();
            }


            // Cargo data is written only when the CT-e type code on the form is "5".
            if (Cp_06_00.cp_06_00.cbTipoCTE.Text.Substring(0, 1) == "5")
            {
                writer.WriteStartElement("infCarga");
                // Formata converts the text to a dot-decimal string with 2 places, e.g. "1.500,5"
                // becomes "1500.50" in a culture where "." groups and "," marks decimals.
                writer.WriteElementString("vCarga", Formata(Cp_06_00.cp_06_00.txtValCarga.Text, 2));
                writer.WriteElementString("proPred", Cp_06_00.cp_06_00.txtProdutoPred.Text.Trim());
                if (!string.IsNullOrEmpty(Cp_06_00.cp_06_00.txtOutrasCaracteristicas.Text.Trim()))
                    writer.WriteElementString("xOutCat", Cp_06_00.cp_06_00.txtOutrasCaracteristicas.Text.Trim());

                // Rows deleted or detached in the grid are skipped, so only the quantities still
                // visible become infQ elements.
                for (int i = 0; i < Cp_06_00.cp_06_00.dtQtdCarga.Rows.Count; i++)
                {
                    if (Cp_06_00.cp_06_00.dtQtdCarga.Rows[i].RowState != DataRowState.Deleted && Cp_06_00.cp_06_00.dtQtdCarga.Rows[i].RowState != DataRowState.Detached)
                    {
                        writer.WriteStartElement("infQ");
                        // cUnid is the text before the first hyphen, e.g. "01 - KG" gives "01".
                        writer.WriteElementString("cUnid", Cp_06_00.cp_06_00.dtQtdCarga.Rows[i]["cod_unid_medido"].ToString().Split('-')[0].Trim());
                        // tpMed takes the first two characters of the unit description.
                        writer.WriteElementString("tpMed", Cp_06_00.cp_06_00.dtQtdCarga.Rows[i]["unid_medida"].ToString().Substring(0, 2));
                        // Quantities get 4 decimal places, e.g. "12,5" gives "12.5000".
                        writer.WriteElementString("qCarga", Formata(Cp_06_00.cp_06_00.dtQtdCarga.Rows[i]["qtd_carga"].ToString(), 4));
                        writer.WriteEndElement();
                    }
                }

                if (Convert.ToDouble(Cp_06_00.cp_06_00.txtvCargaAverb.Text) > 0)
                    writer.WriteElementString("vCargaAverb", Formata(Cp_06_00.cp_06_00.txtvCargaAverb.Text, 2));

                writer.WriteEndElement();
            }

            // One det element per delivery row; unlike the quantity and finance grids, this loop
            // does not check RowState.
            for (int e = 0; e < Cp_06_00.cp_06_00.dtEntregas.Rows.Count; e++)
            {
                writer.WriteStartElement("det");

                // nItem comes from the delivery row; no renumbering is done here.
                writer.WriteAttributeString("nItem", Cp_06_00.cp_06_00.dtEntregas.Rows[e]["nItem"].ToString());
                writer.WriteElementString("cMunIni", Cp_06_00.cp_06_00.dtEntregas.Rows[e]["cMunIni"].ToString());
                writer.WriteElementString("xMunIni", Cp_06_00.cp_06_00.dtEntregas.Rows[e]["xMunIni"].ToString());
                writer.WriteElementString("cMunFim", Cp_06_00.cp_06_00.dtEntregas.Rows[e]["cMunFim"].ToString());
                writer.WriteElementString("xMunFim", Cp_06_00.cp_06_00.dtEntregas.Rows[e]["xMunFim"].ToString());

                // vPrest and vRec are formatted with 2 decimals through Formata.
                writer.WriteElementString("vPrest", Formata(Cp_06_00.cp_06_00.dtEntregas.Rows[e]["vPrest"].ToString(), 2));
                writer.WriteElementString("vRec", Formata(Cp_06_00.cp_06_00.dtEntregas.Rows[e]["vRec"].ToString(), 2));

                // Child tables are linked to a delivery by item_entrega = id_entrega. The filter
                // is built without quotes, so id_entrega must be numeric for the Select expression
                // to parse.
                DataRow[] dr = Cp_06_00.cp_06_00.dtComponentesPrest.Select("item_entrega = " + Cp_06_00.cp_06_00.dtEntregas.Rows[e]["id_entrega"]);
                if (dr.Length > 0)
                {
                    for (int d = 0; d < dr.Length; d++)
                    {
                        writer.WriteStartElement("Comp");
                        writer.WriteElementString("xNome", dr[d]["xNome"].ToString());
                        writer.WriteElementString("vComp", Formata(dr[d]["vComp"].ToString(), 2));
                        writer.WriteEndElement();
                    }
                }
                // Each note linked to this delivery becomes an infNFe element.
                DataRow[] dr12 = Cp_06_00.cp_06_00.dtNotas.Select("item_entrega = " + Cp_06_00.cp_06_00.dtEntregas.Rows[e]["id_entrega"]);
                if (dr12.Length > 0)
                {
                    for (int z = 0; z < dr12.Length; z++)
                    {
                        writer.WriteStartElement("infNFe");
                        writer.WriteElementString("chNFe", dr12[z]["chave_acesso"].ToString());
                        // PIN and dPrev are optional and only written when the note row holds a
                        // non-blank value.
                        if (!string.IsNullOrEmpty(dr12[z]["PIN"].ToString().Trim()))
                            writer.WriteElementString("PIN", dr12[z]["PIN"].ToString());

                        // dPrev is reformatted as yyyy-MM-dd from whatever date the row holds.
                        if (!string.IsNullOrEmpty(dr12[z]["dPrev"].ToString().Trim()))
                            writer.WriteElementString("dPrev", Convert.ToDateTime(dr12[z]["dPrev"]).ToString("yyyy-MM-dd"));

                        // Cargo units are matched by delivery and note; this filter quotes
                        // item_entrega, unlike the others.
                        DataRow[] dr1 = Cp_06_00.cp_06_00.dtUnidCarga.Select("item_entrega = '" + Cp_06_00.cp_06_00.dtEntregas.Rows[e]["id_entrega"] + "' AND id_nota = " + dr12[z]["id_nota"]);
                        for (int x = 0; x < dr1.Length; x++)
                        {
                            writer.WriteStartElement("infUnidCarga");
                            // The unit type is the first character of its description.
                            writer.WriteElementString("tpUnidCarga", dr1[x]["tpUnidCarga"].ToString().Substring(0, 1));
                            writer.WriteElementString("idUnidCarga", dr1[x]["idUnidCarga"].ToString());

                            // Seals belong to one cargo unit through sequencial_uc = sequencial of
                            // that unit, so the unit rows must keep their sequencial values.
                            DataRow[] dr3 = Cp_06_00.cp_06_00.dtnLacre.Select("item_entrega = " + Cp_06_00.cp_06_00.dtEntregas.Rows[e]["id_entrega"] + " AND id_nota =" + dr12[z]["id_nota"] + " AND sequencial_uc =" + dr1[x]["sequencial"]);
                            for (int y = 0; y < dr3.Length; y++)
                            {
                                writer.WriteStartElement("lacUnidCarga");
                                writer.WriteElementString("nLacre", dr3[y]["nLacre"].ToString());
                                writer.WriteEndElement();
                            }
                            // qtdRat is optional, written only when positive, with 3 decimals.
                            if (Convert.ToDouble(dr1[x]["qtdRat"]) > 0)
                                writer.WriteElementString("qtdRat", Formata(dr1[x]["qtdRat"].ToString(), 3));

                            writer.WriteEndElement();
                        }

                        // Transport units follow the same pattern as cargo units, with seals
                        // linked by sequencial_ut.
                        DataRow[] dr1T = Cp_06_00.cp_06_00.dtinfUnidTransp.Select("item_entrega = " + Cp_06_00.cp_06_00.dtEntregas.Rows[e]["id_entrega"] + " AND id_nota =" + dr12[z]["id_nota"]);
                        for (int t = 0; t < dr1T.Length; t++)
                        {
                            writer.WriteStartElement("infUnidTransp");
                            writer.WriteElementString("tpUnidTransp", dr1T[t]["tpUnidTransp"].ToString().Substring(0, 1));
                            writer.WriteElementString("idUnidTransp", dr1T[t]["idUnidTransp"].ToString());

                            DataRow[] dr3T = Cp_06_00.cp_06_00.dtlacUnidTransp.Select("item_entrega = " + Cp_06_00.cp_06_00.dtEntregas.Rows[e]["id_entrega"] + " AND id_nota =" + dr12[z]["id_nota"] + " AND sequencial_ut =" + dr1T[t]["sequencial"]);
                            for (int u = 0; u < dr3T.Length; u++)
                            {
                                writer.WriteStartElement("lacUnidTransp");
                                writer.WriteElementString("nLacre", dr3T[u]["nLacre"].ToString());
                                writer.WriteEndElement();
                            }
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                }

                // Previous documents linked to the delivery are written as infDocAnt, each with
                // its CT-e key and the first character of tpPrest.
                DataRow[] dr2 = Cp_06_00.cp_06_00.dtEmiDocAnt.Select("item_entrega = " + Cp_06_00.cp_06_00.dtEntregas.Rows[e]["id_entrega"]);
                for (int i = 0; i < dr2.Length; i++)
                {
                    writer.WriteStartElement("infDocAnt");
                    writer.WriteElementString("chCTe", dr2[i]["chCTe"].ToString());
                    writer.WriteElementString("tpPrest", dr2[i]["tpPrest"].ToString().Substring(0, 1));
                    // Only tpPrest "2" lists the partially transported NF-e keys, linked by
                    // sequencial_nfe_ant.
                    if (dr2[i]["tpPrest"].ToString().Substring(0, 1) == "2")
                    {
                        DataRow[] dr4 = Cp_06_00.cp_06_00.dtNotaParcial.Select("item_entrega = " + Cp_06_00.cp_06_00.dtEntregas.Rows[e]["id_entrega"] + " AND sequencial_nfe_ant = " + dr2[i]["sequencial"]);
                        for (int x = 0; x < dr4.Length; x++)
                        {
                            writer.WriteStartElement("infNFeTranspParcial");
                            writer.WriteElementString("chNFe", dr4[x]["chNFe"].ToString());
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement(); // det
            }

            // versaoModal uses the same fixed "4.00" as the infCte versao attribute.
            writer.WriteStartElement("infModal");
            writer.WriteAttributeString("versaoModal", versao);

            // Only modal codes 01, 02 and 03 add content; any other code leaves infModal empty.
            switch (Cp_06_00.cp_06_00.cbTipoTransp.Text.Substring(0, 2))
            {
                case "01":
                    // Road modal: RNTRC is always written, CIOT only when filled.
                    writer.WriteStartElement("rodo");
                    writer.WriteElementString("RNTRC", Cp_06_00.cp_06_00.txtRNTRC.Text.Trim());
                    if (!string.IsNullOrEmpty(Cp_06_00.cp_06_00.txtCIOT.Text.Trim()))
                        writer.WriteElementString("CIOT", Cp_06_00.cp_06_00.txtCIOT.Text.Trim());
                    writer.WriteEndElement();
                    break;

                case "02":
                    // Air modal: minute number, forecast date, tariff class and value, and
                    // dimension text.
                    writer.WriteStartElement("aereo");
                    writer.WriteElementString("nMinu", Cp_06_00.cp_06_00.txtMinutaAereo.Text.Trim());
                    writer.WriteElementString("dPrevAereo", Cp_06_00.cp_06_00.dtPrevEntregaAereo.Value.ToString("yyyy-MM-dd"));
                    writer.WriteStartElement("tarifa");
                    writer.WriteElementString("CL", Cp_06_00.cp_06_00.cbClasseAereo.Text.Substring(0, 1));
                    writer.WriteElementString("vTar", Formata(Cp_06_00.cp_06_00.txtValTarifaAereo.Text, 2));
                    writer.WriteEndElement();
                    writer.WriteStartElement("natCarga");
                    writer.WriteElementString("xDime", Cp_06_00.cp_06_00.txtDimensaoAereo.Text.Trim());
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    break;

                case "03":
                    // Water modal: service value, freight surcharge, control number and vessel id.
                    writer.WriteStartElement("aquav");
                    writer.WriteElementString("vPrest", Formata(Cp_06_00.cp_06_00.txtValorPrestacaoAqua.Text, 2));
                    writer.WriteElementString("vAFRMM", Formata(Cp_06_00.cp_06_00.txtAdicionalFrete.Text, 2));
                    writer.WriteElementString("nCtrl", Cp_06_00.cp_06_00.txtNroControleAqua.Text.Trim());
                    writer.WriteElementString("xNavio", Cp_06_00.cp_06_00.txtIdNavio.Text.Trim());
                    writer.WriteEndElement();
                    break;
            }

            writer.WriteEndElement(); //infModal

            //Cobrança
            if (Cp_06_00.cp_06_00.dtFinanceiro.Rows.Count > 0)
            {
                // cobr is opened whenever the finance grid has rows; if every row is deleted, an
                // empty cobr element is still written.
                writer.WriteStartElement("cobr");

                for (int i = 0; i < Cp_06_00.cp_06_00.dtFinanceiro.Rows.Count; i++)
                {
                    // As with the quantities, deleted or detached finance rows are skipped.
                    if (Cp_06_00.cp_06_00.dtFinanceiro.Rows[i].RowState != DataRowState.Deleted && Cp_06_00.cp_06_00.dtFinanceiro.Rows[i].RowState != DataRowState.Detached)
                    {
                        writer.WriteStartElement("dup");
                        writer.WriteElementString("nDup", Cp_06_00.cp_06_00.dtFinanceiro.Rows[i]["parcela"].ToString());
                        // Due dates are written as yyyy-MM-dd and values with 2 decimals.
                        writer.WriteElementString("dVenc", Convert.ToDateTime(Cp_06_00.cp_06_00.dtFinanceiro.Rows[i]["vencimento"]).ToString("yyyy-MM-dd"));
                        writer.WriteElementString("vDup", Formata(Cp_06_00.cp_06_00.dtFinanceiro.Rows[i]["valor"].ToString(), 2));
                        writer.WriteEndElement();
                    }
                }

                writer.WriteEndElement(); // cobr
            }

            //Impostos
            writer.WriteStartElement("imp");
            // The ICMS group chosen depends only on the index of the selected item in
            // cbCodSitTrib, so the combo's item order must stay fixed.
            writer.WriteStartElement("ICMS");

            // Indexes 0 to 8 map to CST 00, 20, 40, 41, 51, 60, 90, 90 (other state) and 90
            // (Simples). An index outside that range, e.g. -1 with nothing selected, leaves ICMS
            // empty.
            switch (Cp_06_00.cp_06_00.cbCodSitTrib.SelectedIndex)
            {
                //ICMS 00
                case 0:
                    writer.WriteStartElement("ICMS00");
                    writer.WriteElementString("CST", "00");
                    writer.WriteElementString("vBC", Formata(Cp_06_00.cp_06_00.txtBase.Text, 2));
                    writer.WriteElementString("pICMS", Formata(Cp_06_00.cp_06_00.txtAliqICMS.Text, 2));
                    writer.WriteElementString("vICMS", Formata(Cp_06_00.cp_06_00.txtValICMS.Text, 2));
                    writer.WriteEndElement();
                    break;

                //ICMS 20
                case 1:
                    writer.WriteStartElement("ICMS20");
                    writer.WriteElementString("CST", "20");
                    if (Convert.ToDouble(Cp_06_00.cp_06_00.txtPercRedBase.Text.Trim()) > 0)
                        writer.WriteElementString("pRedBC", Formata(Cp_06_00.cp_06_00.txtPercRedBase.Text, 2));

                    writer.WriteElementString("vBC", Formata(Cp_06_00.cp_06_00.txtBase.Text, 2));
                    writer.WriteElementString("pICMS", Formata(Cp_06_00.cp_06_00.txtAliqICMS.Text, 2));
                    writer.WriteElementString("vICMS", Formata(Cp_06_00.cp_06_00.txtValICMS.Text, 2));
                    writer.WriteEndElement();
                    break;

                //ICMS Isento
                case 2:
                    // Indexes 2, 3 and 4 share the ICMS45 group and differ only in the CST
                    // written.
                    writer.WriteStartElement("ICMS45");
                    writer.WriteElementString("CST", "40");
                    writer.WriteEndElement();
                    break;

                //ICMS Não Tributada
                case 3:
                    writer.WriteStartElement("ICMS45");
                    writer.WriteElementString("CST", "41");
                    writer.WriteEndElement();
                    break;

                case 4:
                    writer.WriteStartElement("ICMS45");
                    writer.WriteElementString("CST", "51");
                    writer.WriteEndElement();
                    break;

                //ICMS 60
                case 5:
                    // CST 60 reuses the base, value and rate text boxes for the retained-tax
                    // fields; vCred is added only when positive.
                    writer.WriteStartElement("ICMS60");
                    writer.WriteElementString("CST", "60");
                    writer.WriteElementString("vBCSTRet", Formata(Cp_06_00.cp_06_00.txtBase.Text, 2));
                    writer.WriteElementString("vICMSSTRet", Formata(Cp_06_00.cp_06_00.txtValICMS.Text, 2));
                    writer.WriteElementString("pICMSSTRet", Formata(Cp_06_00.cp_06_00.txtAliqICMS.Text, 2));
                    if (Convert.ToDouble(Cp_06_00.cp_06_00.txtValCred.Text) > 0)
                        writer.WriteElementString("vCred", Formata(Cp_06_00.cp_06_00.txtValCred.Text, 2));
                    writer.WriteEndElement();
                    break;

                //ICMS Outros
                case 6:
                    writer.WriteStartElement("ICMS90");
                    writer.WriteElementString("CST", "90");

                    if (Convert.ToDouble(Cp_06_00.cp_06_00.txtPercRedBase.Text.Trim()) > 0)
                        writer.WriteElementString("pRedBC", Formata(Cp_06_00.cp_06_00.txtPercRedBase.Text, 2));

                    writer.WriteElementString("vBC", Formata(Cp_06_00.cp_06_00.txtBase.Text, 2));
                    writer.WriteElementString("pICMS", Formata(Cp_06_00.cp_06_00.txtAliqICMS.Text, 2));
                    writer.WriteElementString("vICMS", Formata(Cp_06_00.cp_06_00.txtValICMS.Text, 2));
                    if (Convert.ToDouble(Cp_06_00.cp_06_00.txtValCred.Text) > 0)
                        writer.WriteElementString("vCred", Formata(Cp_06_00.cp_06_00.txtValCred.Text, 2));
                    writer.WriteEndElement();
                    break;

                //ICMS OutraUF
                case 7:
                    // For the other-state group, the reduction percentage is always written, even
                    // when zero.
                    writer.WriteStartElement("ICMSOutraUF");
                    writer.WriteElementString("CST", "90");
                    writer.WriteElementString("pRedBCOutraUF", Formata(Cp_06_00.cp_06_00.txtPercRedBase.Text, 2));
                    writer.WriteElementString("vBCOutraUF", Formata(Cp_06_00.cp_06_00.txtBase.Text, 2));
                    writer.WriteElementString("pICMSOutraUF", Formata(Cp_06_00.cp_06_00.txtAliqICMS.Text, 2));
                    writer.WriteElementString("vICMSOutraUF", Formata(Cp_06_00.cp_06_00.txtValICMS.Text, 2));
                    writer.WriteEndElement();
                    break;

                //ICMS Simples
                case 8:
                    // The Simples group only carries CST 90 and indSN 1, with no values.
                    writer.WriteStartElement("ICMSSN");
                    writer.WriteElementString("CST", "90");
                    writer.WriteElementString("indSN", "1");
                    writer.WriteEndElement();
                    break;
            }
            writer.WriteEndElement(); // ICMS / ISS

            // The destination-state ICMS block is written only when the form's checkbox is ticked.
            if (Cp_06_00.cp_06_00.ckPrestServTransp.Checked)
            {
                writer.WriteStartElement("ICMSUFFim");
                // These values use the same n2 formatting as Formata but without its empty-text
                // fallback, so a blank field throws instead of becoming 0.00.
                writer.WriteElementString("vBCUFFim", Convert.ToDouble(Cp_06_00.cp_06_00.txtBCIcmsUfFim.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                writer.WriteElementString("pFCPUFFim", Convert.ToDouble(Cp_06_00.cp_06_00.txtICMSCombPobreza.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                writer.WriteElementString("pICMSUFFim", Convert.ToDouble(Cp_06_00.cp_06_00.txtAliqIntUFFim.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                writer.WriteElementString("pICMSInter", Convert.ToDouble(Cp_06_00.cp_06_00.txtAliqInterUF.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                writer.WriteElementString("vFCPUFFim", Convert.ToDouble(Cp_06_00.cp_06_00.txtValICMSCombPobreza.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                writer.WriteElementString("vICMSUFFim", Convert.ToDouble(Cp_06_00.cp_06_00.txtValICMSPartFim.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                writer.WriteElementString("vICMSUFIni", Convert.ToDouble(Cp_06_00.cp_06_00.txtValIcmsPartInicio.Text.Trim()).ToString("n2").Replace(".", "").Replace(",", "."));
                writer.WriteEndElement(); //ICMSUFFim
            }

            writer.WriteEndElement(); // imp

            // Totals come straight from the form's total and receivable fields.
            writer.WriteStartElement("total");
            writer.WriteElementString("vTPrest", Formata(Cp_06_00.cp_06_00.txtTotalPrestServico.Text, 2));
            writer.WriteElementString("vTRec", Formata(Cp_06_00.cp_06_00.txtValReceber.Text, 2));
            writer.WriteEndElement();

            //XML Aut
            if (Cp_06_00.cp_06_00.dtCNPJAut.Rows.Count > 0)
            {
                // Each authorised party becomes an autXML element: 14 digits as CNPJ, 11 as CPF,
                // and any other length an empty autXML.
                for (int i = 0; i < Cp_06_00.cp_06_00.dtCNPJAut.Rows.Count; i++)
                {
                    writer.WriteStartElement("autXML");
                    if (Cp_06_00.cp_06_00.dtCNPJAut.Rows[i]["cnpj"].ToString().Length == 14)
                    {
                        writer.WriteElementString("CNPJ", Cp_06_00.cp_06_00.dtCNPJAut.Rows[i]["cnpj"].ToString());
                    }
                    else if (Cp_06_00.cp_06_00.dtCNPJAut.Rows[i]["cnpj"].ToString().Length == 11)
                    {
                        writer.WriteElementString("CPF", Cp_06_00.cp_06_00.dtCNPJAut.Rows[i]["cnpj"].ToString());
                    }

                    writer.WriteEndElement();
                }
            }

            // The technical-responsible block is written from constants in the code, not from the
            // form or the settings.
            writer.WriteStartElement("infRespTec");
            writer.WriteElementString("CNPJ", "00000000000000");
            writer.WriteElementString("xContato", "RESPONSAVEL TECNICO");
            writer.WriteElementString("email", "contato@fornecedor.example");
            writer.WriteElementString("fone", "0000000000");
            writer.WriteEndElement();

            writer.WriteEndElement(); // infCTe

            // infCTeSupl holds the QR code text, placed outside infCte.
            writer.WriteStartElement("infCTeSupl");

            // The QR environment follows rbHomo: "2" when it is checked, otherwise "1".
            string ambiente = Cp_06_00.cp_06_00.rbHomo.Checked ? "2" : "1";
            // The text is the state's QR base address plus chCTe and tpAmb; for a state not
            // handled by QrCodeEstado the base is empty and the text starts with "?chCTe=".
            var codigoqrcode = QrCodeEstado(Cp_06_00.cp_06_00.drEmitente["estado"].ToString(), ambiente) + "?chCTe=" + chave_acesso + "&tpAmb=" + ambiente;

            writer.WriteElementString("qrCodCTe", codigoqrcode);
            writer.WriteEndElement();

            // The writer must be closed before signing and validating, because both open the file
            // from disk.
            writer.Close();

            //Assinando o XML
            assinar_xml(vArqXML, "infCte");

            //Carregando a variavel
            Cp_06_00.cp_06_00.caminho_xml = vArqXML;
            // Only version "4.00" selects the simplified-CT-e schema folder. For any other combo
            // value the path points at the application root, ValidarXML finds no file, and Retorno
            // becomes 3.
            string arq_schema = "cteSimp_v4.00.xsd";
            string pasta_schema = "";

            if (Cp_06_00.cp_06_00.cbVersaoCte.Text == "4.00")
            {
                pasta_schema = @"cte/schemasCteSimp_400";
            }

            // Errors from an earlier validation are cleared, so the grid shows only this run's
            // schema messages.
            Cp_06_00.cp_06_00.dtErros.Rows.Clear();
            // Schema errors are added to dtErros by reader_ValidationEventHandler as the file is
            // read; this call does not stop generation.
            ValidarXML(vArqXML, AppDomain.CurrentDomain.BaseDirectory.ToString() + pasta_schema + "/" + arq_schema);


            // The file text is loaded into the form's MeuXML for display or saving.
            StreamReader r = new StreamReader(vArqXML);
            Cp_06_00.cp_06_00.MeuXML = r.ReadToEnd();
            r.Close();
            r.Dispose();

            // RetornoString is only filled when the XML or XSD file was missing.
            if (!string.IsNullOrEmpty(RetornoString))
                MessageBox.Show(RetornoString, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Builds the 44-digit access key: state 2, year and month 4, CNPJ 14, model 2, series 3,
        /// number 9, emission type 1 and random code 8, which makes 43 digits, followed by one
        /// modulo-11 check digit. The CNPJ comes from the settings, not from the issuer row.
        /// </summary>
        public string gerar_chave_acesso(DateTime data_emissao, string serie, int cte, int tipo_emissao, string uf)
        {
            StringBuilder chave_acesso = new StringBuilder();
            DataTable dt_cnpj = new DataTable();

            // Random.Next(99999999) gives 0 to 99999998, padded to 8 digits, e.g. 1234 gives
            // 00001234; a new key therefore changes on every call.
            Random rand = new Random();
            var val_rand = rand.Next(99999999).ToString().PadLeft(8, '0');

            // Montando a chave_acesso de acesso

            chave_acesso.Append(codigo_municipio(uf).ToString().Substring(0, 2));

            // Two-digit year and month of the emission date, e.g. a date in March of year 24 gives
            // "2403".
            chave_acesso.Append(data_emissao.ToString("yy") + data_emissao.Month.ToString("00"));

            // The CNPJ is left-padded with zeros to 14 digits; a longer value would shift every
            // later field and break the 44-digit layout.
            chave_acesso.Append(Welralio.Properties.Settings.Default.SettingCnpj.PadLeft(14, '0'));

            // Model 57 is fixed in the key.
            chave_acesso.Append("57");

            // The series is padded to 3 digits, e.g. "1" gives "001".
            chave_acesso.Append(serie.ToString().PadLeft(3, '0'));

            // The number is padded to 9 digits, e.g. 42 gives 000000042, occupying positions 25 to
            // 33, which GeraXMLConhecimento400 checks for the temporary 99999.
            chave_acesso.Append(cte.ToString().PadLeft(9, '0'));

            // tipo_emissao must be a single digit, or the key grows beyond 44 characters.
            chave_acesso.Append(tipo_emissao.ToString());

            chave_acesso.Append(val_rand.ToString().PadLeft(8, '0'));

            //Calculando Mod 11 - Dígito Verificador
            Int32[] intpeso;
            Int32 soma, i, resto, vDV;
            Int32 x = 0;

            // Weights 2 to 9, cycling, applied from the rightmost of the 43 digits leftwards,
            // which reads left to right as the 43 values listed.
            intpeso = new Int32[] { 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2,
                                                9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };

            try
            {
                // Each of the first 43 characters must be a digit; a letter, or a key shorter than
                // 43 characters, throws and is caught below.
                for (i = 0; i <= 42; i++)
                    x += Convert.ToInt32((chave_acesso.ToString().Substring(i, 1))) * intpeso[i];

                // Modulo 11 of the weighted sum, e.g. a sum of 250 gives remainder 8.
                resto = x % 11;

                // Remainders 0 and 1 give check digit 0; any other remainder r gives 11 - r, so
                // remainder 8 gives 3.
                if (resto == 0 || resto == 1)
                {
                    vDV = 0;
                }
                else
                {
                    vDV = 11 - resto;
                }

                chave_acesso.Append(vDV.ToString());

                return chave_acesso.ToString();
            }
            catch (Exception ex)
            {
                // On failure the message is shown and an empty key is returned.
                // GeraXMLConhecimento400 stores that empty key, and later Substring calls on it
                // will throw.
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return "";
            }
        }

        /// <summary>
        /// Returns a fixed municipality code for each state abbreviation; gerar_chave_acesso uses
        /// only its first two digits.
        /// </summary>
        private int codigo_municipio(string uf_)
        {
            int municipio = 0;

            switch (uf_)
            {
                case "AC":
                    municipio = 1200401;
                    break;

                case "AL":
                    municipio = 2704302;
                    break;

                case "AP":
                    municipio = 1600303;
                    break;

                case "AM":
                    municipio = 1302603;
                    break;

                case "BA":
                    municipio = 2927408;
                    break;

                case "CE":
                    municipio = 2304400;
                    break;

                case "DF":
                    municipio = 5300108;
                    break;

                case "GO":
                    municipio = 5208707;
                    break;

                case "ES":
                    municipio = 3205309;
                    break;

                case "MA":
                    municipio = 2111300;
                    break;

                case "MT":
                    municipio = 5103403;
                    break;

                case "MS":
                    municipio = 5002704;
                    break;

                case "MG":
                    municipio = 3106200;
                    break;

                case "PA":
                    municipio = 1501402;
                    break;

                case "PB":
                    municipio = 2507507;
                    break;

                case "PR":
                    municipio = 4106902;
                    break;

                case "PE":
                    municipio = 2611606;
                    break;

                case "PI":
                    municipio = 2211001;
                    break;

                case "RJ":
                    municipio = 3304557;
                    break;

                case "RN":
                    municipio = 2408102;
                    break;

                case "RS":
                    municipio = 4314902;
                    break;

                case "RO":
                    municipio = 1100205;
                    break;

                case "RR":
                    municipio = 1400100;
                    break;

                case "SC":
                    municipio = 4205407;
                    break;

                case "SP":
                    municipio = 3550308;
                    break;

                case "SE":
                    municipio = 2800308;
                    break;

                case "TO":
                    municipio = 1721000;
                    break;
            }

            // An unlisted or null abbreviation returns 0, and the caller's Substring(0, 2) on "0"
            // then throws.
            return municipio;
        }

        /// <summary>
        /// Turns a 44-digit key into the text for a barcode font, following the Code 128 set C
        /// scheme: 22 digit pairs, each mapped to one character, then a checksum, framed by start
        /// and stop characters.
        /// </summary>
        public string monta_codigo_barras(string chave)
        {
            string barras = string.Empty;
            string checksum = string.Empty;
            int cont_checksum = 0;
            int indice_checksum = 0;
            int peso = 0;
            int separador_peso = 0;

            //Calculo do separador de codigo
            for (int i = 0; i < 22; i++)
            {
                // Position weights run 1 to 22, one per pair.
                peso += 1;
                // The checksum sums each pair value times its weight, e.g. a first pair "35" adds
                // 35 × 1.
                cont_checksum += (Convert.ToInt32(chave.Substring(separador_peso, 2)) * peso);

                // A "00" pair is written as a space, while a checksum of 0 goes through
                // Convert_ascii and becomes character 128.
                if (chave.ToString().Substring(separador_peso, 2) == "00")
                    barras += " ";
                else
                    barras += Convert_ascii(Convert.ToInt32(chave.Substring(separador_peso, 2)));

                separador_peso += 2;
            }

            // 105 is the start value added to the weighted sum before the modulo.
            cont_checksum += 105;
            // Modulo 103 gives the check value, e.g. if every pair were "01", 253 + 105 = 358 and
            // 358 % 103 = 49, which Convert_ascii turns into character 81 ('Q').
            indice_checksum = cont_checksum % 103;
            checksum = Convert_ascii(indice_checksum);
            // Í (code 205) and Î (code 206) frame the data; with the +100 shift of Convert_ascii
            // these correspond to values 105 and 106.
            barras = "Í" + barras + checksum + "Î";
            return barras;
        }

        /// <summary>
        /// Maps a value 0 to 102 to a font character: 1 to 94 add 32 (e.g. 35 gives 'C'), 95 and
        /// above add 100 (e.g. 95 gives 195), and 0 gives 128.
        /// </summary>
        private string Convert_ascii(int valor_)
        {
            if (valor_ < 95 && valor_ > 0)
                valor_ += 32;
            else if (valor_ > 94)
                valor_ += 100;
            else if (valor_ == 0)
                valor_ = 128;

            return ((char)(valor_)).ToString();
        }

        /// <summary>
        /// Normalises a number typed with the current culture into dot-decimal text with a fixed
        /// number of places and no grouping, as the XML expects.
        /// </summary>
        private string Formata(string valor, int casas)
        {
            // Empty or null text is treated as zero, so the result is "0.00" for 2 places.
            if (string.IsNullOrEmpty(valor))
                valor = "0";

            // "n" formatting groups thousands; removing "." and then turning "," into "." gives,
            // in a culture that groups with "." and uses "," for decimals, 1234,5 → "1.234,50" →
            // "1234,50" → "1234.50".
            return Convert.ToDouble(valor).ToString("n" + casas.ToString()).Replace(".", "").Replace(",", ".");
        }

        /// <summary>
        /// Looks up the configured certificate in the current user's personal store and signs the
        /// tag with nf_e; the signed text is left in vXMLStringAssinado.
        /// </summary>
        private void assinar_xml(string arquivo, string tagAssinar)
        {
            try
            {
                // The search uses the exact subject distinguished name from the certificado_nfe
                // setting; OpenExistingOnly fails if the store is missing, which the outer catch
                // reports.
                X509Store store = new X509Store("My", StoreLocation.CurrentUser);
                store.Open(OpenFlags.OpenExistingOnly);
                X509Certificate2Collection scollection = store.Certificates;
                X509Certificate2Collection fcollection = (X509Certificate2Collection)scollection.Find(X509FindType.FindBySubjectDistinguishedName, Settings.Default.certificado_nfe, false);

                // When nothing matches, nf_e keeps whatever certificate it already held, possibly
                // none, and signing still runs with it.
                if (fcollection.Count == 0)
                {
                }
                else
                {
                    nf_e.oCertificado = fcollection[0];
                }

                // The copy of nf_e.vXMLStringAssinado is taken before and after the result check;
                // on failure it holds whatever nf_e left there.
                nf_e.Assinar(arquivo, tagAssinar, nf_e.oCertificado);
                vXMLStringAssinado = nf_e.vXMLStringAssinado;

                if (nf_e.vResultado == 0)
                {
                    vXMLStringAssinado = nf_e.vXMLStringAssinado;
                }
                else
                {
                    MessageBox.Show(nf_e.vResultadoString, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception ex)
            {
                // Any exception is reported with a hint to reconnect the certificate; generation
                // goes on to validation afterwards.
                MessageBox.Show("Problemas ao assinar XML !!!\nRetire seu certificado do computador e conecte novamente!!!\n\n" +
                    ex.Message, "ERRO !!!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Returns the base address of the state's CT-e QR query page for a state abbreviation;
        /// only SP and the states grouped with it switch address with the environment.
        /// </summary>
        public string QrCodeEstado(string uf, string ambiente)
        {
            string codigoqrcode = "";
            switch (uf)
            {
                case "MG":
                    {
                        codigoqrcode = "https://cte.fazenda.mg.gov.br/portalcte/sistema/qrcode.xhtml";
                        break;
                    }
                case "MS":
                    {
                        codigoqrcode = "http://www.dfe.ms.gov.br/cte/qrcode";
                        break;
                    }
                case "MT":
                    {
                        codigoqrcode = "https://www.sefaz.mt.gov.br/cte/qrcode";
                        break;
                    }
                case "PR":
                    {
                        codigoqrcode = "http://www.fazenda.pr.gov.br/cte/qrcode";
                        break;
                    }
                // AP, PE, RR and SP share one address pair, chosen by ambiente "1" or not.
                case "AP":
                case "PE":
                case "RR":
                case "SP":
                    {
                        if (ambiente == "1")
                        {
                            codigoqrcode = "https://nfe.fazenda.sp.gov.br/CTeConsulta/qrCode";
                        }
                        else
                        {
                            codigoqrcode = "https://homologacao.nfe.fazenda.sp.gov.br/CTeConsulta/qrCode";
                        }
                        break;
                    }
                // These states share one address that does not depend on the environment.
                case "AC":
                case "AL":
                case "AM":
                case "BA":
                case "CE":
                case "DF":
                case "ES":
                case "GO":
                case "MA":
                case "PA":
                case "PB":
                case "PI":
                case "RJ":
                case "RN":
                case "RO":
                case "SC":
                case "SE":
                case "TO":
                case "RS":
                    {
                        codigoqrcode = "https://dfe-portal.svrs.rs.gov.br/cte/qrCode";
                        break;
                    }
            }
            // An abbreviation not listed yields an empty string, not an error.
            return codigoqrcode;
        }

        /// <summary>
        /// Reads the XML through a validating reader with the CT-e namespace schema. Each schema
        /// error is reported through reader_ValidationEventHandler instead of an exception, and the
        /// outcome code is left in Retorno.
        /// </summary>
        private void ValidarXML(string cRotaArqXML, string cRotaArqSchema)
        {
            bool arquivo_existe = File.Exists(cRotaArqXML);
            bool schma_existe = File.Exists(cRotaArqSchema);

            // The non-short-circuit & evaluates both flags, which were already computed above.
            if ((arquivo_existe) & (schma_existe))
            {
                //lê arquivo XML
                StreamReader objStreamReaderXML = new StreamReader(cRotaArqXML);
                XmlTextReader objXmlTextReaderXML = new XmlTextReader(objStreamReaderXML);
                // XmlValidatingReader with a schema collection validates as the document is read,
                // so the empty Read loop below is what performs the check.
                XmlValidatingReader objXmlValidatingReaderXML = new XmlValidatingReader(objXmlTextReaderXML);

                //cria variavel para schema
                XmlSchemaCollection objXmlSchemaCollection = new XmlSchemaCollection();

                //define schema
                objXmlSchemaCollection.Add("http://www.portalfiscal.inf.br/cte", cRotaArqSchema);

                // carrega o schema
                objXmlValidatingReaderXML.Schemas.Add(objXmlSchemaCollection);
                // With a handler attached, schema errors are collected rather than thrown, so the
                // whole file is read even after the first error.
                objXmlValidatingReaderXML.ValidationEventHandler += new ValidationEventHandler(reader_ValidationEventHandler);

                // faz a leitura para validar
                while (objXmlValidatingReaderXML.Read())
                {
                    // nothing to do.
                }

                //fecha conexão
                objXmlValidatingReaderXML.Close();
                objXmlTextReaderXML.Close();
                objStreamReaderXML.Close();

                // Retorno is 0 whenever both files existed, even if dtErros received errors;
                // callers must look at dtErros to know whether the XML is valid.
                Retorno = 0;
            }
            else
            {
                // The XML file is checked first, so when both files are missing the code is 2.
                if (!arquivo_existe)
                {
                    Retorno = 2;
                    RetornoString = "Arquivo XML não foi encontrato";
                }
                else if (!schma_existe)
                {
                    Retorno = 3;
                    RetornoString = "Arquivo XSD (schema) não foi encontrato";
                }
            }
        }

        /// <summary>
        /// Appends one row per schema error to the form's dtErros with line, column and a shortened
        /// message.
        /// </summary>
        private void reader_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            DataRow row = Cp_06_00.cp_06_00.dtErros.NewRow();

            row["linha"] = e.Exception.LineNumber;
            row["coluna"] = e.Exception.LinePosition;
            // The namespace prefixes and some fixed phrases are removed from the message, and
            // "Lista de possíveis elementos esperados" is replaced with "Esperado", leaving a
            // shorter description.
            row["descricao"] = e.Exception.Message.Replace("http://www.portalfiscal.inf.br/cte:", "")
                .Replace("'http://www.portalfiscal.inf.br/cte'", "").Replace("no espaço para nome", "")
                .Replace("Lista de possíveis elementos esperados", "Esperado").Trim();

            Cp_06_00.cp_06_00.dtErros.Rows.Add(row);
        }

        /// <summary>
        /// Asks the state's status service (type "4") whether it is running; returns xMotivo when
        /// the reply has retConsStatServCTe, or the raw reply otherwise, including the &lt;erro&gt;
        /// text from ConectaWebServiceNacional.
        /// </summary>
        public string ConsultaStatus(int uf, string versao_xml, string ambiente)
        {
            // The endpoint is looked up with the versao_xml argument, and only afterwards is the
            // parameter replaced by the form's version for the message body.
            string url = RetornaWebService(uf.ToString(), versao_xml, "4");
            versao_xml = Cp_06_00.cp_06_00.cbVersaoCte.Text;

            // uf is the numeric state code, e.g. 35, written both into the lookup and into cUF.
            string xml_cons =
                    "<consStatServCTe versao=\"" + versao_xml + "\" xmlns=\"http://www.portalfiscal.inf.br/cte\"><tpAmb>" +
                    ambiente + "</tpAmb><cUF>" + uf.ToString() + "</cUF><xServ>STATUS</xServ></consStatServCTe>";

            // The message is wrapped in a SOAP 1.2 envelope with the CTeStatusServicoV4 namespace
            // on cteDadosMsg.
            string xml_total =
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap12:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\"><soap12:Body><cteDadosMsg xmlns=\"http://www.portalfiscal.inf.br/cte/wsdl/CTeStatusServicoV4\">" + xml_cons + "</cteDadosMsg></soap12:Body></soap12:Envelope>";

            string retorno = ConectaWebServiceNacional(url, xml_total);

            DataSet MyDataSet;
            MyDataSet = new DataSet();
            StringReader stream = new StringReader(retorno);
            XmlTextReader reader = new XmlTextReader(stream);
            // DTDs in the reply are ignored, so a DOCTYPE does not stop parsing.
            reader.DtdProcessing = DtdProcessing.Ignore;
            MyDataSet.ReadXml(reader);
            // DataSet.ReadXml turns each element with children into a table, so retConsStatServCTe
            // becomes a table whose first row carries xMotivo.
            if (MyDataSet.Tables.Contains("retConsStatServCTe"))
            {
                return MyDataSet.Tables["retConsStatServCTe"].Rows[0]["xMotivo"].ToString();
            }
            else return retorno;
        }

        /// <summary>
        /// Posts a SOAP 1.2 message to the URL with the certificate as TLS client certificate and
        /// returns the reply body. Failures come back as an &lt;erro&gt; element, so callers can
        /// always parse the result as XML.
        /// </summary>
        public string ConectaWebServiceNacional(string url, string xml)
        {
            // Refreshes oCertificado from the store first; a missing certificate returns an error
            // element without any network call.
            localiza_certificado();
            if (oCertificado == null)
                return "<erro>Certificado não localizado!</erro>";

            // The instance version is refreshed from the form, although this method does not use
            // it.
            versao_xml = Cp_06_00.cp_06_00.cbVersaoCte.Text;

            string strResultado = "";

            // ServicePointManager is process-wide, so this forces TLS 1.2 for every later
            // HttpWebRequest in the application too.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            //recupera URI do Servidor
            HttpWebRequest objRequest = (HttpWebRequest)WebRequest.Create(url);
            // The client certificate goes on the request; the state services need it to
            // authenticate the issuer.
            objRequest.ClientCertificates.Add(oCertificado);
            objRequest.Method = "POST";
            objRequest.ContentType = "application/soap+xml; charset=utf-8";

            try
            {
                //solicita dados enviados pelo webservice

                string t = xml;
                // The body is sent as UTF-8, matching the charset in the content type above.
                Byte[] oBytes = Encoding.UTF8.GetBytes(t.ToString());

                // ContentLength must be set before GetRequestStream, and the stream must be closed
                // before GetResponse.
                objRequest.ContentLength = oBytes.Length;
                Stream oStreamOut = objRequest.GetRequestStream();
                oStreamOut.Write(oBytes, 0, oBytes.Length);
                oStreamOut.Close();

                //recebe dados de retorno do webservice
                using (WebResponse objResponse = objRequest.GetResponse())
                {
                    using (StreamReader objStreamReader = new StreamReader(objResponse.GetResponseStream()))
                    {
                        strResultado = objStreamReader.ReadToEnd();
                    }
                }
                // Any HTTP status that raises a WebException, e.g. 500, ends in the catch, so the
                // error body sent by the server is not returned.
                return strResultado;
            }
            catch (Exception ex)
            {
                // The message is escaped so that characters like < or & do not break the XML that
                // callers parse.
                return "<erro>" + System.Security.SecurityElement.Escape(ex.Message) + "</erro>";
            }
        }

        /// <summary>
        /// Searches the current user's personal store for the certificate whose subject
        /// distinguished name matches the setting, taking the first match.
        /// </summary>
        public void localiza_certificado()
        {
            X509Store store = new X509Store("My", StoreLocation.CurrentUser);
            store.Open(OpenFlags.OpenExistingOnly);
            X509Certificate2Collection scollection = store.Certificates;
            X509Certificate2Collection fcollection = (X509Certificate2Collection)scollection.Find
                (X509FindType.FindBySubjectDistinguishedName, Settings.Default.certificado_nfe, false);

            // On no match a message is shown and oCertificado keeps its previous value.
            if (fcollection.Count > 0)
            {
                oCertificado = fcollection[0];
            }
            else
                MessageBox.Show("Certificado não localizado!", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Always reports success and ignores its arguments.
        /// </summary>
        public bool ConsultaProtocolo(string recibo, int lote)
        {
            return true;
        }

        /// <summary>
        /// Fills the endpoint table. Keys are two-digit state codes, the same prefix that
        /// codigo_municipio returns, combined with environment, version and a service type: "0"
        /// consulta, "1" simplified reception, "4" status, "3" with no addresses and "5" event
        /// reception.
        /// </summary>
        private void CriaColunasWebService()
        {
            string ambiente = "";
            string versao_xml = "";
            string tipo = "";

            // Type "0" rows for production: consultation endpoints, several states sharing the
            // same address.
            ambiente = "1";
            versao_xml = "4.00";
            tipo = "0";

            //Produção
            CriaLinhaWebService("35", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("50", "https://producao.cte.ms.gov.br/ws/CTeConsultaV4", tipo, ambiente, versao_xml);
            CriaLinhaWebService("43", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("31", "https://cte.fazenda.mg.gov.br/cte/services/CTeConsultaV4", tipo, ambiente, versao_xml);
            CriaLinhaWebService("41", "https://cte.fazenda.pr.gov.br/cte4/CTeConsultaV4", tipo, ambiente, versao_xml);

            CriaLinhaWebService("13", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("29", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("23", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("52", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("51", "https://cte.sefaz.mt.gov.br/ctews2/services/CTeConsultaV4", tipo, ambiente, versao_xml);
            CriaLinhaWebService("26", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("21", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("22", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("15", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);

            CriaLinhaWebService("12", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("27", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("16", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("53", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("32", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("25", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("33", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("24", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("11", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("14", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);

            CriaLinhaWebService("42", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("28", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("17", "https://cte.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);

            // Type "0" for environment 2, mirroring the production list above.
            ambiente = "2";
            versao_xml = "4.00";
            tipo = "0";

            //Homologação
            CriaLinhaWebService("35", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("50", "https://homologacao.cte.ms.gov.br/ws/CTeConsultaV4", tipo, ambiente, versao_xml);
            CriaLinhaWebService("43", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("31", "https://hcte.fazenda.mg.gov.br/cte/services/CTeConsultaV4", tipo, ambiente, versao_xml);
            CriaLinhaWebService("41", "https://homologacao.cte.fazenda.pr.gov.br/cte4/CTeConsultaV4", tipo, ambiente, versao_xml);

            CriaLinhaWebService("13", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("29", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("23", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("52", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("51", "https://homologacao.sefaz.mt.gov.br/ctews2/services/CTeConsultaV4", tipo, ambiente, versao_xml);
            CriaLinhaWebService("26", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("21", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("22", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("15", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);

            CriaLinhaWebService("12", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("27", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("16", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("53", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("32", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("25", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("33", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("24", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("11", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("14", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);

            CriaLinhaWebService("42", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("28", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("17", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeConsultaV4/CTeConsultaV4.asmx", tipo, ambiente, versao_xml);

            //Producao CTe Simp
            ambiente = "1";
            // Type "1" is what EnviaCTeSefaz requests. In production only codes 35 and 31 have an
            // address; the others are stored as empty strings.
            versao_xml = "4.00";
            tipo = "1";

            //Produção
            CriaLinhaWebService("35", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoSimpV4", tipo, ambiente, versao_xml);
            // An empty address still produces a row, so RetornaWebService finds it and passes an
            // empty string on to EnderecoSefaz instead of falling to its own "" branch.
            CriaLinhaWebService("50", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("43", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("31", "https://cte.fazenda.mg.gov.br/cte/services/CTeRecepcaoSimpV4", tipo, ambiente, versao_xml);
            CriaLinhaWebService("41", "", tipo, ambiente, versao_xml);

            CriaLinhaWebService("13", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("29", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("23", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("52", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("51", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("26", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("21", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("22", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("15", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("27", "", tipo, ambiente, versao_xml);

            CriaLinhaWebService("16", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("53", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("32", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("25", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("33", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("24", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("11", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("14", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("42", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("28", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("17", "", tipo, ambiente, versao_xml);

            //Versão 400
            ambiente = "2";
            // Type "1" for environment 2: five states plus code 51 have an address, the rest are
            // empty.
            versao_xml = "4.00";
            tipo = "1";

            //Homologação
            CriaLinhaWebService("35", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoSimpV4.asmx?op=cteRecepcaoSimp", tipo, ambiente, versao_xml);
            CriaLinhaWebService("50", "https://homologacao.cte.ms.gov.br/ws/CTeRecepcaoSimpV4", tipo, ambiente, versao_xml);
            CriaLinhaWebService("43", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoSimpV4/CTeRecepcaoSimpV4.asmx", tipo, ambiente, versao_xml);
            CriaLinhaWebService("31", "https://hcte.fazenda.mg.gov.br/cte/services/CTeRecepcaoSimpV4", tipo, ambiente, versao_xml);
            CriaLinhaWebService("41", "https://homologacao.cte.fazenda.pr.gov.br/cte4/CTeRecepcaoSimpV4", tipo, ambiente, versao_xml);

            CriaLinhaWebService("13", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("29", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("23", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("52", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("51", "https://homologacao.sefaz.mt.gov.br/cte-ws/services/CTeRecepcaoSimpV4", tipo, ambiente, versao_xml);
            CriaLinhaWebService("26", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("21", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("22", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("15", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("27", "", tipo, ambiente, versao_xml);

            CriaLinhaWebService("16", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("53", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("32", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("25", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("33", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("24", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("11", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("14", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("42", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("28", "", tipo, ambiente, versao_xml);

            CriaLinhaWebService("17", "", tipo, ambiente, versao_xml);

            //Servidores Comun CTe
            ambiente = "1";
            // Type "4" production status endpoints, used by ConsultaStatus; every code listed has
            // an address.
            versao_xml = "4.00";
            tipo = "4";

            //Produção
            CriaLinhaWebService("35", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("50", "https://producao.cte.ms.gov.br/ws/CTeStatusServicoV4?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("43", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("31", "https://cte.fazenda.mg.gov.br/cte/services/CTeStatusServicoV4?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("41", "https://cte.fazenda.pr.gov.br/cte4/CTeStatusServicoV4?op=cteStatusServicoCT", tipo, ambiente, versao_xml);

            CriaLinhaWebService("51", "https://cte.sefaz.mt.gov.br/ctews2/services/CTeStatusServicoV4?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("16", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("14", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("26", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("21", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("22", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("15", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("13", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("29", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);

            CriaLinhaWebService("23", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("52", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("27", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("53", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("32", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("25", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("33", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("24", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("11", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("42", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("28", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);

            CriaLinhaWebService("17", "https://cte.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);

            //Homologação
            ambiente = "2";
            // Type "4" for environment 2, mirroring the production list.
            versao_xml = "4.00";
            tipo = "4";

            CriaLinhaWebService("35", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("50", "https://homologacao.cte.ms.gov.br/ws/CTeStatusServicoV4?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("43", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("31", "https://hcte.fazenda.mg.gov.br/cte/services/CTeStatusServicoV4?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("41", "https://homologacao.cte.fazenda.pr.gov.br/cte4/CTeStatusServicoV4?op=cteStatusServicoCT", tipo, ambiente, versao_xml);

            CriaLinhaWebService("13", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("29", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("23", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("52", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("51", "https://homologacao.sefaz.mt.gov.br/ctews2/services/CTeStatusServicoV4?op=cteStatusServicoCT", tipo, ambiente, versao_xml);

            CriaLinhaWebService("26", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("21", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("22", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("15", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("27", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("16", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("53", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("32", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("25", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);

            CriaLinhaWebService("33", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("24", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("11", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("14", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("42", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("28", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);
            CriaLinhaWebService("17", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeStatusServicoV4/CTeStatusServicoV4.asmx?op=cteStatusServicoCT", tipo, ambiente, versao_xml);

            ambiente = "1";
            versao_xml = "4.00";
            // Type "3" rows have an empty address for every code in both environments.
            tipo = "3";

            //Produção
            CriaLinhaWebService("35", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("50", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("43", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("31", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("41", "", tipo, ambiente, versao_xml);

            CriaLinhaWebService("13", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("29", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("23", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("52", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("51", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("26", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("21", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("22", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("15", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("27", "", tipo, ambiente, versao_xml);

            CriaLinhaWebService("16", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("53", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("32", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("25", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("33", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("24", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("11", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("14", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("42", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("28", "", tipo, ambiente, versao_xml);

            CriaLinhaWebService("17", "", tipo, ambiente, versao_xml);

            //Homologação
            ambiente = "2";
            // versao_xml keeps the "4.00" set just above, so these rows match version 4.00 too.
            tipo = "3";

            CriaLinhaWebService("35", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("50", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("43", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("31", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("41", "", tipo, ambiente, versao_xml);

            CriaLinhaWebService("51", "", tipo, ambiente, versao_xml);

            CriaLinhaWebService("26", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("16", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("14", "", tipo, ambiente, versao_xml);

            CriaLinhaWebService("13", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("29", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("23", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("52", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("21", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("22", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("15", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("27", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("53", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("32", "", tipo, ambiente, versao_xml);

            CriaLinhaWebService("25", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("33", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("24", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("11", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("42", "", tipo, ambiente, versao_xml);
            CriaLinhaWebService("28", "", tipo, ambiente, versao_xml);

            CriaLinhaWebService("17", "", tipo, ambiente, versao_xml);

            //Recepcao Evento
            //Produção
            ambiente = "1";
            // Type "5" production event endpoints, used by CancelarCTe to post the cancellation
            // event.
            versao_xml = "4.00";
            tipo = "5";

            CriaLinhaWebService("35", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("50", "https://producao.cte.ms.gov.br/ws/CTeRecepcaoEventoV4?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("43", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("31", "https://cte.fazenda.mg.gov.br/cte/services/CTeRecepcaoEventoV4?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("41", "https://cte.fazenda.pr.gov.br/cte4/CTeRecepcaoEventoV4?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);

            CriaLinhaWebService("13", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("29", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("23", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("52", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("51", "https://cte.sefaz.mt.gov.br/ctews2/services/CTeRecepcaoEventoV4?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("26", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("21", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("22", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("15", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("27", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);

            CriaLinhaWebService("16", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("53", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("32", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("25", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("33", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("24", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("11", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("14", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("42", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("28", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("17", "https://cte.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);

            //Homologação
            ambiente = "2";
            // Type "5" for environment 2.
            versao_xml = "4.00";
            tipo = "5";

            CriaLinhaWebService("35", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("50", "https://homologacao.cte.ms.gov.br/ws/CTeRecepcaoEventoV4?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("43", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("31", "https://hcte.fazenda.mg.gov.br/cte/services/CTeRecepcaoEventoV4?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("41", "https://homologacao.cte.fazenda.pr.gov.br/cte4/CTeRecepcaoEventoV4?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);

            CriaLinhaWebService("13", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("29", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("23", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("52", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("51", "https://homologacao.sefaz.mt.gov.br/ctews2/services/CTeRecepcaoEventoV4?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("26", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("21", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("22", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("15", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("27", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("16", "https://homologacao.nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("53", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("32", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("25", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("33", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("24", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("11", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("14", "https://nfe.fazenda.sp.gov.br/CTeWS/WS/CTeRecepcaoSincV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("42", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("28", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
            CriaLinhaWebService("17", "https://cte-homologacao.svrs.rs.gov.br/ws/CTeRecepcaoEventoV4/CTeRecepcaoEventoV4.asmx?op=cteRecepcaoEvento", tipo, ambiente, versao_xml);
        }

        /// <summary>
        /// Adds one endpoint row; the order of parameters here (uf, address, type, environment,
        /// version) differs from the column order, so calls must follow this signature.
        /// </summary>
        private void CriaLinhaWebService(string uf, string endereco, string tipo, string ambiente, string versao)
        {
            DataRow row = dtEnderecoWebService.NewRow();
            row["uf"] = uf;
            // The environment arrives as a string and is converted by the DataTable into the int
            // column, e.g. "2" becomes 2.
            row["ambiente"] = ambiente;
            row["versao"] = versao;
            row["endereco"] = endereco;
            row["tipo"] = tipo;
            dtEnderecoWebService.Rows.Add(row);
        }

        /// <summary>
        /// Returns the endpoint for a state code, version and service type in the environment
        /// chosen on the form, passed through conhecimento_eletronico.EnderecoSefaz, or "" when no
        /// row matches.
        /// </summary>
        public string RetornaWebService(string uf, string versao, string tipo)
        {
            // The environment is re-read from rbHomo on every lookup, which also updates
            // ambiente_cte for later use.
            ambiente_cte = Cp_06_00.cp_06_00.rbHomo.Checked ? 2 : 1;

            // The filter compares ambiente, an int column, with a quoted value; the DataTable
            // expression engine converts '2' for the comparison.
            DataRow[] row = dtEnderecoWebService.Select("uf = '" + uf +
                "' and ambiente = '" + ambiente_cte.ToString() + "' and versao = '" +
                versao + "' AND tipo = '" + tipo + "'");
            // When several rows match, the first one added wins.
            if (row.Length > 0)
                return conhecimento_eletronico.EnderecoSefaz(row[0]["endereco"].ToString());
            else return "";
        }

        /// <summary>
        /// Builds the Cp_06_11 report for the DACTE from a DadosCTe plus the issuer and taker rows
        /// read from the database. It fills the header table, the document list, the delivery rows
        /// with QR code images and the report parameters, then returns the report object without
        /// printing it.
        /// </summary>
        public object MontaDacte(int orientacao, bool imprimir, DadosCTe dadosCTe)
        {
            Ge_00_00.welralio.Cursor = Cursors.WaitCursor;

            try
            {
                // The previous report is released first; errors during closing are ignored so a
                // broken report does not block a new one.
                report?.Close();
                report?.Dispose();
            }
            catch
            { }

            report = new Cp_06_11();

            sql_padrao1 sql1 = new sql_padrao1();

            // The header columns are recreated before rows are cleared and one row is added, so
            // the table always has the schema the report expects.
            CriarCamposCabecaCTe();
            dtCabeca.Rows.Clear();

            // Parallel.Invoke returns only after CarregaLogoTipo has finished on the UI scheduler,
            // so dtLogo is loaded before it is bound to the report.
            var tasks = new ParallelOptions();
            tasks.TaskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            Parallel.Invoke(tasks, CarregaLogoTipo);

            // dtCabeca always holds exactly one row, and every assignment below writes to Rows[0].
            DataRow row = dtCabeca.NewRow();
            dtCabeca.Rows.Add(row);

            // Missing ids become "0", so the IN list and the RowFilter below stay syntactically
            // valid and simply match nothing.
            if (string.IsNullOrEmpty(dadosCTe.id_remetente))
                dadosCTe.id_remetente = "0";

            if (string.IsNullOrEmpty(dadosCTe.id_expedidor))
                dadosCTe.id_expedidor = "0";

            if (string.IsNullOrEmpty(dadosCTe.id_recebedor))
                dadosCTe.id_recebedor = "0";

            if (string.IsNullOrEmpty(dadosCTe.id_destinatario))
                dadosCTe.id_destinatario = "0";

            if (string.IsNullOrEmpty(dadosCTe.id_tomador))
                dadosCTe.id_tomador = "0";

            if (string.IsNullOrEmpty(dadosCTe.id_emitente))
                dadosCTe.id_emitente = "0";

            DataTable dttomador = new DataTable();
            DataTable dtemitente = new DataTable();
            DataTable dtcentrocusto = new DataTable();

            dttomador.Rows.Clear();
            // Taker and issuer rows are loaded together with one query; the list passed alongside
            // is a filter whose meaning is defined by CarregaDiversos.
            dttomador.Merge(sql1.CarregaDiversos(" AND d.record_id in (" + string.Join(",", dadosCTe.id_tomador, dadosCTe.id_emitente) + ")", new List<string>() { "1" }));          

            // The same view is filtered first by taker and then by issuer, splitting the combined
            // result into two tables.
            DataView dv = new DataView(dttomador);
            dv.RowFilter = "record_id = " + dadosCTe.id_tomador;

            // Merging with MissingSchemaAction.Add copies the columns even when no row matches, so
            // later column access works on an empty table.
            dtcentrocusto.Merge(dv.ToTable(), true, MissingSchemaAction.Add);
            if (dtcentrocusto.Rows.Count > 0)
            {
                // The taker row is masked for print: document and ZIP formatted by utilitarios,
                // and the house number joined to the street, e.g. "Rua A" and "10" become "Rua A,
                // 10".
                dtcentrocusto.Rows[0]["cgc_cic"] = utilitarios.RetornaMascaraCPFCNPJ(dtcentrocusto.Rows[0]["cgc_cic"].ToString());
                dtcentrocusto.Rows[0]["cep"] = utilitarios.RetornaMascaraCep(dtcentrocusto.Rows[0]["cep"].ToString());
                dtcentrocusto.Rows[0]["endereco"] = dtcentrocusto.Rows[0]["endereco"].ToString() + ", " + dtcentrocusto.Rows[0]["numero_imovel"].ToString();
            }

            // The issuer is taken from dadosCTe.id_emitente, not from the current company.
            dv.RowFilter = "record_id = " + dadosCTe.id_emitente;
            dtemitente.Merge(dv.ToTable(), true, MissingSchemaAction.Add);
            if (dtemitente.Rows.Count > 0)
            {
                dtemitente.Rows[0]["cgc_cic"] = utilitarios.RetornaMascaraCPFCNPJ(dtemitente.Rows[0]["cgc_cic"].ToString());
                dtemitente.Rows[0]["cep"] = utilitarios.RetornaMascaraCep(dtemitente.Rows[0]["cep"].ToString());
                dtemitente.Rows[0]["endereco"] = dtemitente.Rows[0]["endereco"].ToString() + ", " + dtemitente.Rows[0]["numero_imovel"].ToString();
            }
            else
            {
                // A blank row is added when the issuer is not found, so the Rows[0] reads for the
                // parameters below yield empty text instead of throwing.
                dtemitente.Rows.Add(dtemitente.NewRow());
            }

            //Cria Linha dtCabeca
            dtCabeca.Rows[0]["tipoCTe"] = dadosCTe.finalidade;
            dtCabeca.Rows[0]["tipo_servico"] = dadosCTe.tipo_servico;
            dtCabeca.Rows[0]["tomador_servico"] = dadosCTe.nome_tomador;

            // Payment form is only shown for layout 2.00; other versions print it empty.
            if (dadosCTe.versaoXML == "2.00")
                dtCabeca.Rows[0]["formapagto"] = dadosCTe.forma_pagto;
            else
                dtCabeca.Rows[0]["formapagto"] = "";

            dtCabeca.Rows[0]["cfop"] = dadosCTe.cfop;
            dtCabeca.Rows[0]["inicio_prestacao"] = dadosCTe.cidade_inicio;
            dtCabeca.Rows[0]["termino_prestacao"] = dadosCTe.cidade_fim;
            dtCabeca.Rows[0]["produto"] = dadosCTe.produto_predominante;
            dtCabeca.Rows[0]["outras_caracteristicas"] = dadosCTe.outras_caracteristicas_carga;
            dtCabeca.Rows[0]["cubagem"] = dadosCTe.cubagem;
            dtCabeca.Rows[0]["volume"] = dadosCTe.qtdeVolume;
            dtCabeca.Rows[0]["valor_mercadoria"] = dadosCTe.valor_mercadoria;
            // The status flag is false only when the situation text is exactly "CANCELADO".
            dtCabeca.Rows[0]["status"] = dadosCTe.situacao == "CANCELADO" ? false : true;
            // Only the first insurance row is printed.
            if (dadosCTe.dtSeguro.Rows.Count > 0)
            {
                dtCabeca.Rows[0]["seguradora"] = dadosCTe.dtSeguro.Rows[0]["seguradora"];
                dtCabeca.Rows[0]["responsavel"] = dadosCTe.dtSeguro.Rows[0]["responsavel"];
                dtCabeca.Rows[0]["apolice"] = dadosCTe.dtSeguro.Rows[0]["apolice"];
                dtCabeca.Rows[0]["averbacao"] = dadosCTe.dtSeguro.Rows[0]["averbacao"];
            }
            else
            {
                // Without insurance, seguradora is left unset (DBNull) while the other three
                // fields become empty strings.
                dtCabeca.Rows[0]["responsavel"] = "";
                dtCabeca.Rows[0]["apolice"] = "";
                dtCabeca.Rows[0]["averbacao"] = "";
            }

            dtCabeca.Rows[0]["valor_servico"] = dadosCTe.valor_prest_servico;
            dtCabeca.Rows[0]["valor_receber"] = dadosCTe.valor_receber;
            dtCabeca.Rows[0]["situacao_tributaria"] = dadosCTe.cod_situacao_trib;
            dtCabeca.Rows[0]["base_calculo"] = dadosCTe.valorBase;
            dtCabeca.Rows[0]["icms"] = dadosCTe.aliquota_icms;
            dtCabeca.Rows[0]["valor_icms"] = dadosCTe.valor_icms;
            dtCabeca.Rows[0]["reducao"] = dadosCTe.valor_red_base;
            dtCabeca.Rows[0]["observacao"] = dadosCTe.observacao;
            dtCabeca.Rows[0]["msgImposto"] = dadosCTe.impostos_aproximado;
            dtCabeca.Rows[0]["rntrc"] = dadosCTe.rntrc;
            dtCabeca.Rows[0]["ciot"] = dadosCTe.ciot;
            dtCabeca.Rows[0]["data_prev_entrega"] = dadosCTe.previsao_entrega;
            dtCabeca.Rows[0]["nota"] = dadosCTe.numero_cte;
            dtCabeca.Rows[0]["data_emissao"] = dadosCTe.data_emissao;

            // The key is printed in 11 groups of 4, e.g. 3524…1234 becomes "3524 … 1234"; a
            // non-empty key shorter than 44 characters makes Substring throw.
            if (!string.IsNullOrEmpty(dadosCTe.chave_acesso))
                dtCabeca.Rows[0]["nfe_chave_acesso"] = dadosCTe.chave_acesso.Substring(0, 4) + " " +
                   dadosCTe.chave_acesso.Substring(4, 4) + " " +
                   dadosCTe.chave_acesso.Substring(8, 4) + " " +
                   dadosCTe.chave_acesso.Substring(12, 4) + " " +
                   dadosCTe.chave_acesso.Substring(16, 4) + " " +
                   dadosCTe.chave_acesso.Substring(20, 4) + " " +
                   dadosCTe.chave_acesso.Substring(24, 4) + " " +
                   dadosCTe.chave_acesso.Substring(28, 4) + " " +
                   dadosCTe.chave_acesso.Substring(32, 4) + " " +
                   dadosCTe.chave_acesso.Substring(36, 4) + " " +
                   dadosCTe.chave_acesso.Substring(40, 4);
            else
                dtCabeca.Rows[0]["nfe_chave_acesso"] = "";

            dtCabeca.Rows[0]["protocolo_nfe"] = dadosCTe.protocolo_nfe;
            dtCabeca.Rows[0]["serie"] = dadosCTe.serie;
            // Up to three cargo measures fill fixed columns; missing ones get an empty unit and
            // "0,00", which the double column must convert.
            dtCabeca.Rows[0]["tipo_medida"] = dadosCTe.dtQtdCarga.Rows.Count > 0 ? dadosCTe.dtQtdCarga.Rows[0]["unid_medida"] : "";
            dtCabeca.Rows[0]["qtde_medida"] = dadosCTe.dtQtdCarga.Rows.Count > 0 ? dadosCTe.dtQtdCarga.Rows[0]["qtd_carga"] : "0,00";
            dtCabeca.Rows[0]["tipo_medida2"] = dadosCTe.dtQtdCarga.Rows.Count > 1 ? dadosCTe.dtQtdCarga.Rows[1]["unid_medida"] : "";
            dtCabeca.Rows[0]["qtde_medida2"] = dadosCTe.dtQtdCarga.Rows.Count > 1 ? dadosCTe.dtQtdCarga.Rows[1]["qtd_carga"] : "0,00";
            dtCabeca.Rows[0]["tipo_medida3"] = dadosCTe.dtQtdCarga.Rows.Count > 2 ? dadosCTe.dtQtdCarga.Rows[2]["unid_medida"] : "";
            dtCabeca.Rows[0]["qtde_medida3"] = dadosCTe.dtQtdCarga.Rows.Count > 2 ? dadosCTe.dtQtdCarga.Rows[2]["qtd_carga"] : "0,00";

            //Notas
            DataTable dt_tipo_doc_fiscal = new DataTable();
            dt_tipo_doc_fiscal.Columns.Add("tipo", typeof(string));
            dt_tipo_doc_fiscal.Columns.Add("cnpj", typeof(string));
            dt_tipo_doc_fiscal.Columns.Add("nrodoc", typeof(string));
            dt_tipo_doc_fiscal.Columns.Add("chave_acesso", typeof(string));

            DataTable dt_tipo_doc_fiscal1 = new DataTable();
            dt_tipo_doc_fiscal1.Columns.Add("tipo", typeof(string));
            dt_tipo_doc_fiscal1.Columns.Add("cnpj", typeof(string));
            dt_tipo_doc_fiscal1.Columns.Add("nrodoc", typeof(string));
            dt_tipo_doc_fiscal1.Columns.Add("chave_acesso", typeof(string));

            int quantidade = dadosCTe.dtNotas.Rows.Count;

            // At most the first three notes are printed; later rows are not examined at all.
            if (quantidade > 3)
                quantidade = 3;

            for (int i = 0; i < quantidade; i++)
            {
                if (dadosCTe.dtNotas.Rows[i].RowState != DataRowState.Deleted && dadosCTe.dtNotas.Rows[i].RowState != DataRowState.Detached)
                {
                        // Only notes with a 44-character key are listed, as NF-e, with the
                        // document number taken from positions 25 to 33 of the key.
                        if (dadosCTe.dtNotas.Rows[i]["chave_acesso"].ToString().Length == 44)
                        {
                            DataRow dt_row = dt_tipo_doc_fiscal.NewRow();
                            dt_row["tipo"] = "NF-e";
                            dt_row["nrodoc"] = dadosCTe.dtNotas.Rows[i]["chave_acesso"].ToString().Substring(25, 9);
                            dt_row["chave_acesso"] = dadosCTe.dtNotas.Rows[i]["chave_acesso"].ToString();

                            dt_tipo_doc_fiscal.Rows.Add(dt_row);
                        }
                }
            }

            DataTable dtNotas = new DataTable();
            
            // The delivery rows come from the open form's dtEntregas, not from dadosCTe.
            dtNotas.Merge(Cp_06_00.cp_06_00.dtEntregas, true, MissingSchemaAction.Add);

            try
            {
                // Adding logotipo throws if the column already exists, which the empty catch
                // ignores.
                dtNotas.Columns.Add("logotipo", typeof(byte[]));
            }
            catch { }

            // The environment for the QR code is read from the form's rbHomo, not from dadosCTe.
            string ambiente = Cp_06_00.cp_06_00.rbHomo.Checked ? "2" : "1";
            var codigoqrcode = QrCodeEstado(dadosCTe.endereco_emitente.uf, ambiente) + "?chCTe=" + dadosCTe.chave_acesso + "&tpAmb=" + ambiente;

            // Every delivery row carries the same QR image bytes, built from the issuer's state,
            // the key and the environment.
            for (int i = 0; i < dtNotas.Rows.Count; i++)
            {
                dtNotas.Rows[i]["logotipo"] = CriarQrCode(codigoqrcode);
            }

            // The report's table names are fixed in the report design; each one is bound here to
            // the in-memory table that holds the matching data.
            report.Database.Tables["comissao"].SetDataSource(dt_tipo_doc_fiscal);
            report.Database.Tables["nota"].SetDataSource(dtCabeca);
            report.Database.Tables["banco"].SetDataSource(dtNotas);
            report.Database.Tables["centro_custo"].SetDataSource(dtcentrocusto);
            report.Database.Tables["empresa_parametro"].SetDataSource(dtLogo);

            // The issuer document goes through RetornaMascaraCPFCNPJ a second time, although the
            // row was already masked above.
            report.DataDefinition.ParameterFields["cnpj_ie_emit"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(
               "CNPJ: " + utilitarios.RetornaMascaraCPFCNPJ(dtemitente.Rows[0]["cgc_cic"].ToString()) + " IE: " + dtemitente.Rows[0]["inscricao_estadual"].ToString()));
            report.DataDefinition.ParameterFields["nome_empresa"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dtemitente.Rows[0]["nome"].ToString()));
            report.DataDefinition.ParameterFields["endereco_empresa"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(
                dtemitente.Rows[0]["endereco"].ToString() + " CEP: " + utilitarios.RetornaMascaraCep(dtemitente.Rows[0]["cep"].ToString())));
            report.DataDefinition.ParameterFields["cidade_empresa"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(
                dtemitente.Rows[0]["cidade"].ToString() + "-" + dtemitente.Rows[0]["estado"].ToString() + " - " + utilitarios.RetornaMascaraCep(dtemitente.Rows[0]["bairro"].ToString()) + " Telefone: " + dtemitente.Rows[0]["fone"].ToString()));

            // The barcode parameter holds the Code 128 font text from monta_codigo_barras, or
            // empty when there is no key.
            report.DataDefinition.ParameterFields["chave_acesso_barra"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(!string.IsNullOrEmpty(dadosCTe.chave_acesso) ? monta_codigo_barras(dadosCTe.chave_acesso) : ""));
            report.DataDefinition.ParameterFields["situacao_cte"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dadosCTe.situacao));

            report.DataDefinition.ParameterFields["modelo_cte"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dadosCTe.modelo_cte));

            // The wait cursor is reset only on this normal path; an exception above leaves it in
            // place.
            Ge_00_00.welralio.Cursor = Cursors.Arrow;
            return report;

        }


        /// <summary>
        /// Same report as MontaDacte, but the issuer comes from dadosCTe.endereco_emitente instead
        /// of the database. It lists every fiscal document rather than three, and the QR image goes
        /// into a single-row table.
        /// </summary>
        public object MontaDacteXML(int orientacao, bool imprimir, DadosCTe dadosCTe)
        {
            Ge_00_00.welralio.Cursor = Cursors.WaitCursor;

            try
            {
                report?.Close();
                report?.Dispose();
            }
            catch
            { }

            report = new Cp_06_11();

            sql_padrao1 sql1 = new sql_padrao1();

            CriarCamposCabecaCTe();
            dtCabeca.Rows.Clear();

            var tasks = new ParallelOptions();
            tasks.TaskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            Parallel.Invoke(tasks, CarregaLogoTipo);

            DataRow row = dtCabeca.NewRow();
            dtCabeca.Rows.Add(row);

            DataTable dt_tomador = new DataTable();
            DataTable dtemitente = new DataTable();
            DataTable dt_centro_custo = new DataTable();
            DataTable dtemitente_f = new DataTable();
            DataTable dtemitente_j = new DataTable();

            dt_tomador.Rows.Clear();

            // The query loads the current company and the taker in one IN list; only the taker
            // rows are used, filtered below.
            List<int> lst_entidades = new List<int>();
            lst_entidades.Add(Empresa);
            lst_entidades.Add(Convert.ToInt32(dadosCTe.id_tomador));

            // id_tomador must be numeric here, because Convert.ToInt32 above throws on empty or
            // non-numeric text.
            dt_tomador.Merge(sql1.CarregaDiversos(" AND d.record_id in (" + string.Join(",", lst_entidades) + ") ", new List<string>() { "1" }));            

            DataView dv = new DataView(dt_tomador);
            dv.RowFilter = "record_id = " + dadosCTe.id_tomador;

            dt_centro_custo.Merge(dv.ToTable(), true, MissingSchemaAction.Add);
            // Clone copies the schema of the loaded table without rows, so the issuer row can be
            // built with the same column names.
            dtemitente_f = dt_tomador.Clone();

            // The issuer row is built from the XML-derived address, with document and ZIP masked
            // and the house number joined to the street.
            DataRow dtemitente_r = dtemitente_f.NewRow();
            dtemitente_r["cgc_cic"] = utilitarios.RetornaMascaraCPFCNPJ(dadosCTe.endereco_emitente.cnpj);
            dtemitente_r["nome"] = dadosCTe.endereco_emitente.nome;
            dtemitente_r["inscricao_estadual"] = dadosCTe.endereco_emitente.ie;
            dtemitente_r["endereco"] = dadosCTe.endereco_emitente.endereco + ", " + dadosCTe.endereco_emitente.numero_imovel;
            dtemitente_r["cidade"] = dadosCTe.endereco_emitente.cidade;
            dtemitente_r["estado"] = dadosCTe.endereco_emitente.uf;
            dtemitente_r["pais"] = dadosCTe.endereco_emitente.pais;
            dtemitente_r["fone"] = dadosCTe.endereco_emitente.fone;
            dtemitente_r["cep"] = utilitarios.RetornaMascaraCep(dadosCTe.endereco_emitente.cep);
            dtemitente_f.Rows.Add(dtemitente_r);

            //Cria Linha dtCabeca
            dtCabeca.Rows[0]["tipoCTe"] = dadosCTe.finalidade;
            dtCabeca.Rows[0]["tipo_servico"] = dadosCTe.tipo_servico;
            dtCabeca.Rows[0]["tomador_servico"] = dadosCTe.nome_tomador;

            if (dadosCTe.versaoXML == "2.00")
                dtCabeca.Rows[0]["formapagto"] = dadosCTe.forma_pagto;
            else
                dtCabeca.Rows[0]["formapagto"] = "";

            dtCabeca.Rows[0]["cfop"] = dadosCTe.cfop;
            dtCabeca.Rows[0]["inicio_prestacao"] = dadosCTe.cidade_inicio;
            dtCabeca.Rows[0]["termino_prestacao"] = dadosCTe.cidade_fim;
            dtCabeca.Rows[0]["produto"] = dadosCTe.produto_predominante;
            dtCabeca.Rows[0]["outras_caracteristicas"] = dadosCTe.outras_caracteristicas_carga;
            dtCabeca.Rows[0]["valor_mercadoria"] = dadosCTe.valor_mercadoria;
            // Status is always true here, so this path never marks the document as cancelled.
            dtCabeca.Rows[0]["status"] = true;

            if (dadosCTe.dtSeguro.Rows.Count > 0)
            {
                dtCabeca.Rows[0]["seguradora"] = dadosCTe.dtSeguro.Rows[0]["seguradora"];
                dtCabeca.Rows[0]["responsavel"] = dadosCTe.dtSeguro.Rows[0]["responsavel"];
                dtCabeca.Rows[0]["apolice"] = dadosCTe.dtSeguro.Rows[0]["apolice"];
                dtCabeca.Rows[0]["averbacao"] = dadosCTe.dtSeguro.Rows[0]["averbacao"];
            }
            else
            {
                dtCabeca.Rows[0]["responsavel"] = "";
                dtCabeca.Rows[0]["apolice"] = "";
                dtCabeca.Rows[0]["averbacao"] = "";
            }

            dtCabeca.Rows[0]["valor_servico"] = dadosCTe.valor_prest_servico;
            dtCabeca.Rows[0]["valor_receber"] = dadosCTe.valor_receber;
            dtCabeca.Rows[0]["situacao_tributaria"] = dadosCTe.cod_situacao_trib;
            dtCabeca.Rows[0]["base_calculo"] = dadosCTe.valorBase;
            dtCabeca.Rows[0]["icms"] = dadosCTe.aliquota_icms;
            dtCabeca.Rows[0]["valor_icms"] = dadosCTe.valor_icms;
            dtCabeca.Rows[0]["reducao"] = dadosCTe.valor_red_base;
            dtCabeca.Rows[0]["observacao"] = dadosCTe.observacao;
            dtCabeca.Rows[0]["msgImposto"] = dadosCTe.impostos_aproximado;
            dtCabeca.Rows[0]["rntrc"] = dadosCTe.rntrc;
            dtCabeca.Rows[0]["ciot"] = dadosCTe.ciot;
            dtCabeca.Rows[0]["data_prev_entrega"] = dadosCTe.previsao_entrega;
            dtCabeca.Rows[0]["nota"] = dadosCTe.numero_cte;
            dtCabeca.Rows[0]["data_emissao"] = dadosCTe.data_emissao;

            if (!string.IsNullOrEmpty(dadosCTe.chave_acesso))
                dtCabeca.Rows[0]["nfe_chave_acesso"] = dadosCTe.chave_acesso.Substring(0, 4) + " " +
                   dadosCTe.chave_acesso.Substring(4, 4) + " " +
                   dadosCTe.chave_acesso.Substring(8, 4) + " " +
                   dadosCTe.chave_acesso.Substring(12, 4) + " " +
                   dadosCTe.chave_acesso.Substring(16, 4) + " " +
                   dadosCTe.chave_acesso.Substring(20, 4) + " " +
                   dadosCTe.chave_acesso.Substring(24, 4) + " " +
                   dadosCTe.chave_acesso.Substring(28, 4) + " " +
                   dadosCTe.chave_acesso.Substring(32, 4) + " " +
                   dadosCTe.chave_acesso.Substring(36, 4) + " " +
                   dadosCTe.chave_acesso.Substring(40, 4);
            else
                dtCabeca.Rows[0]["nfe_chave_acesso"] = "";

            dtCabeca.Rows[0]["protocolo_nfe"] = dadosCTe.protocolo_nfe;
            dtCabeca.Rows[0]["serie"] = dadosCTe.serie;
            // Only the first cargo measure is printed, with "0" as fallback for both unit and
            // quantity.
            dtCabeca.Rows[0]["tipo_medida"] = dadosCTe.dtQtdCarga.Rows.Count > 0 ? dadosCTe.dtQtdCarga.Rows[0]["unid_medida"] : "0";
            dtCabeca.Rows[0]["qtde_medida"] = dadosCTe.dtQtdCarga.Rows.Count > 0 ? dadosCTe.dtQtdCarga.Rows[0]["qtd_carga"] : "0";

            //Notas
            DataTable dt_tipo_doc_fiscal = new DataTable();
            dt_tipo_doc_fiscal.Columns.Add("tipo", typeof(string));
            dt_tipo_doc_fiscal.Columns.Add("cnpj", typeof(string));
            dt_tipo_doc_fiscal.Columns.Add("nrodoc", typeof(string));

            // All notes are listed, skipping deleted or detached rows.
            for (int i = 0; i < dadosCTe.dtNotas.Rows.Count; i++)
            {
                if (dadosCTe.dtNotas.Rows[i].RowState != DataRowState.Deleted && dadosCTe.dtNotas.Rows[i].RowState != DataRowState.Detached)
                {

                    // tipoDoc "2" rows are other documents, printed as "Documento" with their ndoc
                    // number.
                    if (dadosCTe.dtNotas.Rows[i]["tipoDoc"].ToString() != "2")
                    {
                        DataRow dt_row = dt_tipo_doc_fiscal.NewRow();
                        // A 44-character key marks an NF-e; anything else is printed as NF with
                        // the value of the nota column.
                        bool chave_nfe = dadosCTe.dtNotas.Rows[i]["chave_acesso"].ToString().Length == 44;
                        dt_row["tipo"] = chave_nfe ? "NF-e" : "NF";
                        // The CNPJ is read from positions 6 to 19 of the key, the same offsets the
                        // CT-e key layout uses.
                        dt_row["cnpj"] = chave_nfe ? utilitarios.RetornaMascaraCPFCNPJ(dadosCTe.dtNotas.Rows[i]["chave_acesso"].ToString().Substring(6, 14)) : "";
                        // The document number prints series and number from the key, e.g.
                        // positions 22 to 24 "001" and 25 to 33 "000000123" give "001 /
                        // 000000123".
                        dt_row["nrodoc"] = chave_nfe ? dadosCTe.dtNotas.Rows[i]["chave_acesso"].ToString().Substring(22, 3) + " / " +
                                            dadosCTe.dtNotas.Rows[i]["chave_acesso"].ToString().Substring(25, 9) : dadosCTe.dtNotas.Rows[i]["nota"].ToString();

                        dt_tipo_doc_fiscal.Rows.Add(dt_row);
                    }
                    else
                    {
                        DataRow dt_row = dt_tipo_doc_fiscal.NewRow();
                        dt_row["tipo"] = "Documento";
                        dt_row["cnpj"] = "";
                        dt_row["nrodoc"] = dadosCTe.dtNotas.Rows[i]["ndoc"].ToString();
                        dt_tipo_doc_fiscal.Rows.Add(dt_row);
                    }
                }
            }

            try
            {
                // The single-row table has only the logotipo column; the catch guards a duplicate
                // add.
                dtemitente_j.Columns.Add("logotipo", typeof(byte[]));
            }
            catch { }
            dtemitente_j.Rows.Add(dtemitente_j.NewRow());

            // The environment is taken from the form's rbHomo, as in MontaDacte.
            string ambiente = nota.Cp_06_00.cp_06_00.rbHomo.Checked ? "2" : "1";
            var codigoqrcode = QrCodeEstado(dadosCTe.endereco_emitente.uf, ambiente) + "?chCTe=" + dadosCTe.chave_acesso + "&tpAmb=" + ambiente;

            for (int i = 0; i < dtemitente_j.Rows.Count; i++)
            {
                dtemitente_j.Rows[i]["logotipo"] = CriarQrCode(codigoqrcode);
            }

            report.Database.Tables["comissao"].SetDataSource(dt_tipo_doc_fiscal);
            report.Database.Tables["nota"].SetDataSource(dtCabeca);
            // The report's "banco" table receives the single QR row here, whereas MontaDacte binds
            // the delivery rows to it.
            report.Database.Tables["banco"].SetDataSource(dtemitente_j);
            report.Database.Tables["centro_custo"].SetDataSource(dt_centro_custo);
            report.Database.Tables["empresa_parametro"].SetDataSource(dtLogo);

            // The issuer CNPJ is masked a second time, after the mask applied when the row was
            // built.
            report.DataDefinition.ParameterFields["cnpj_ie_emit"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(
               "CNPJ: " + utilitarios.RetornaMascaraCPFCNPJ(dtemitente_f.Rows[0]["cgc_cic"].ToString()) + " IE: " + dtemitente_f.Rows[0]["inscricao_estadual"].ToString()));
            report.DataDefinition.ParameterFields["nome_empresa"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dtemitente_f.Rows[0]["nome"]));
            report.DataDefinition.ParameterFields["endereco_empresa"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(
                dtemitente_f.Rows[0]["endereco"].ToString()));
            report.DataDefinition.ParameterFields["cidade_empresa"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(
                dtemitente_f.Rows[0]["cidade"].ToString() + "-" + dtemitente_f.Rows[0]["estado"].ToString()));

            report.DataDefinition.ParameterFields["chave_acesso_barra"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(!string.IsNullOrEmpty(dadosCTe.chave_acesso) ? monta_codigo_barras(dadosCTe.chave_acesso) : ""));
            report.DataDefinition.ParameterFields["situacao_cte"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dadosCTe.situacao));
            report.DataDefinition.ParameterFields["modelo_cte"].ApplyCurrentValues(CrystalFuncoes.DefinirParametros(dadosCTe.modelo_cte));

            Ge_00_00.welralio.Cursor = Cursors.Arrow;
            return report;
        }

        /// <summary>
        /// Clears the old logo table and replaces the reference with the rows of company parameter
        /// item 48.
        /// </summary>
        public void CarregaLogoTipo()
        {
            dtLogo.Rows.Clear();
            // Because the field is given a new table object, a report bound earlier still points
            // at the old one; MontaDacte binds dtLogo only after calling this method.
            dtLogo = ConsultaSQL.RetornaDataSet("SELECT * FROM empresa_parametro WHERE item = 48 AND empresa_id = " + Empresa.ToString()).Tables[0];
        }

        /// <summary>
        /// Rebuilds the header schema used by the report's "nota" table; any exception while doing
        /// so is swallowed, leaving the columns as they were.
        /// </summary>
        private void CriarCamposCabecaCTe()
        {
            try
            {
                // Columns are removed before adding, so repeated calls do not fail on duplicate
                // names.
                dtCabeca.Columns.Clear();
                dtCabeca.Columns.Add("tipoCTe", typeof(string));
                dtCabeca.Columns.Add("tipo_servico", typeof(string));
                dtCabeca.Columns.Add("tomador_servico", typeof(string));
                dtCabeca.Columns.Add("formapagto", typeof(string));
                dtCabeca.Columns.Add("cfop", typeof(string));
                dtCabeca.Columns.Add("inicio_prestacao", typeof(string));
                dtCabeca.Columns.Add("termino_prestacao", typeof(string));
                dtCabeca.Columns.Add("produto", typeof(string));
                dtCabeca.Columns.Add("outras_caracteristicas", typeof(string));
                dtCabeca.Columns.Add("valor_mercadoria", typeof(double));
                dtCabeca.Columns.Add("seguradora", typeof(string));
                dtCabeca.Columns.Add("responsavel", typeof(string));
                dtCabeca.Columns.Add("apolice", typeof(string));
                dtCabeca.Columns.Add("averbacao", typeof(string));
                dtCabeca.Columns.Add("valor_servico", typeof(double));
                dtCabeca.Columns.Add("valor_receber", typeof(double));
                dtCabeca.Columns.Add("situacao_tributaria", typeof(string));
                dtCabeca.Columns.Add("base_calculo", typeof(double));
                dtCabeca.Columns.Add("icms", typeof(double));
                dtCabeca.Columns.Add("valor_icms", typeof(double));
                dtCabeca.Columns.Add("reducao", typeof(double));
                dtCabeca.Columns.Add("observacao", typeof(string));
                dtCabeca.Columns.Add("rntrc", typeof(string));
                dtCabeca.Columns.Add("ciot", typeof(string));
                dtCabeca.Columns.Add("data_prev_entrega", typeof(DateTime));
                dtCabeca.Columns.Add("nota", typeof(int));
                dtCabeca.Columns.Add("data_emissao", typeof(DateTime));
                dtCabeca.Columns.Add("nfe_chave_acesso", typeof(string));
                dtCabeca.Columns.Add("protocolo_nfe", typeof(string));
                dtCabeca.Columns.Add("tipo_medida", typeof(string));
                dtCabeca.Columns.Add("qtde_medida", typeof(double));
                dtCabeca.Columns.Add("serie", typeof(int));
                dtCabeca.Columns.Add("msgImposto", typeof(string));
                dtCabeca.Columns.Add("cubagem", typeof(double));
                dtCabeca.Columns.Add("volume", typeof(double));
                dtCabeca.Columns.Add("tipo_medida2", typeof(string));
                dtCabeca.Columns.Add("tipo_medida3", typeof(string));
                dtCabeca.Columns.Add("qtde_medida2", typeof(double));
                dtCabeca.Columns.Add("qtde_medida3", typeof(double));
                dtCabeca.Columns.Add("status", typeof(bool));
            }
            catch {}
        }
        /// <summary>
        /// Encodes the text as a QR bitmap with the MessagingToolkit encoder and returns the image
        /// bytes produced by utilitarios.imageToByteArray.
        /// </summary>
        public byte[] CriarQrCode(string codigo)
        {
            var qrCodeEncoder = new QRCodeEncoder();
            string qrCodeText = codigo;
            var qrCodeBitmap = qrCodeEncoder.Encode(qrCodeText);
            var image = (Image)qrCodeBitmap;

            return utilitarios.imageToByteArray(image);
        }
        /// <summary>
        /// Sends the signed simplified CT-e to the state reception service (type "1") and processes
        /// infProt. On 100, and on 204 duplicity, it saves a procCTe file and updates the database
        /// with the protocol; any other status records the reason and returns false.
        /// </summary>
        public bool EnviaCTeSefaz()
        {
            // Environment and version are refreshed from the form before the endpoint lookup.
            ambiente_cte = nota.Cp_06_00.cp_06_00.rbHomo.Checked ? 2 : 1;
            versao_xml = nota.Cp_06_00.cp_06_00.cbVersaoCte.Text;
            
            string strPastaArquivos = AppDomain.CurrentDomain.BaseDirectory.ToString() + "cte/simplificado";
            bool retorno = true;
            // _Chave is the key in the text box; the file check and the read below use the form's
            // chave_cte, and the two are expected to hold the same key.
            string _Chave = Cp_06_00.cp_06_00.txtChaveAcesso.Text;
            // The first two digits of the municipality code for the issuer's state are the state
            // code used as the endpoint key, e.g. a code starting 35 selects the rows for "35".
            var cod_mun = Convert.ToInt32(nf_e.codigo_municipio(nota.Cp_06_00.cp_06_00.drEmitente["estado"].ToString()).ToString().Substring(0, 2));

            // When envio/<key>.xml is missing, it is recreated from the stored XML text in the
            // first row of dtCTeXML.
            if (!File.Exists(strPastaArquivos + "/envio/" + nota.Cp_06_00.cp_06_00.chave_cte + ".xml"))
            {
                var xml = nota.Cp_06_00.cp_06_00.dtCTeXML.Rows[0]["descricao"].ToString();
                StreamWriter SW_2 = File.CreateText(strPastaArquivos + "/envio/" + _Chave + ".xml");
                SW_2.Write(xml);
                SW_2.Close();
            }

            // The number from the form drives the WHERE clauses of every update below.
            conhecimento_gerando = Cp_06_00.cp_06_00.numero_cte;
            
            //Preenche a Variável do Objeto
            var _XMLString = XmlToString(strPastaArquivos + "/envio/" +
              nota.Cp_06_00.cp_06_00.chave_cte + ".xml");
            // The exact declaration text written with encoding utf-8 is removed, so the document
            // can be embedded in the SOAP body.
            _XMLString = _XMLString.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");

            // TLS 1.2 is forced here as well, before the endpoint lookup and the post.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            string _CteString = "";
            string _CteHubStrings = "";            
            // Service type "1" is the simplified reception; in production only a few state codes
            // have a non-empty address.
            _CteString = RetornaWebService(cod_mun.ToString(), versao_xml, "1");

            // The XML is passed through utilitarios.CompressGZip and placed inside cteDadosMsg
            // with the CTeRecepcaoSimpV4 namespace.
            _CteHubStrings = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap12:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\"><soap12:Body><cteDadosMsg xmlns=\"http://www.portalfiscal.inf.br/cte/wsdl/CTeRecepcaoSimpV4\">" + utilitarios.CompressGZip(_XMLString,null) + "</cteDadosMsg></soap12:Body></soap12:Envelope>";

            
            //Comunicação com a SEFAZ
            string result_XmlTodos = ConectaWebServiceNacional(_CteString, _CteHubStrings);
            // Everything from parsing onwards is guarded; any exception shows the raw reply and
            // returns false.
            try
            {
                DataSet MyDataSet_ =new DataSet();
                StringReader stream = new StringReader(result_XmlTodos);
                XmlTextReader reader = new XmlTextReader(stream);
                reader.DtdProcessing = DtdProcessing.Ignore;
                MyDataSet_.ReadXml(reader);

                // A reply without infProt, e.g. an <erro> element or a SOAP fault, is shown as is
                // and the method returns false.
                if (MyDataSet_.Tables.Contains("infProt"))
                {
                    var xStat = MyDataSet_.Tables["infProt"].Rows[0]["cStat"].ToString();

                    // Duplicity (204) is treated as an authorisation: the protocol number is
                    // recovered from the message and a protCTe with status 100 is assembled.
                    if (xStat == "204")
                    {
                        // The protocol is read between the first '[' and the first ']', e.g. "...
                        // [nProt:123456789012345][dhAut:...]" gives "123456789012345"; a message
                        // without brackets makes Substring throw.
                        var nProt = MyDataSet_.Tables["infProt"].Rows[0]["xMotivo"].ToString().Replace("Rejeição: Duplicidade de CT-e", "");
                        var inicio_ = nProt.IndexOf('[');
                        var fim_ = nProt.IndexOf(']');
                        nProt = nProt.Substring(inicio_, fim_ - inicio_).Replace("[", "").Replace("]", "").Replace("nProt:", "").Trim();
                        var chaveAcesso = MyDataSet_.Tables["infProt"].Rows[0]["chCTe"].ToString();
                        string _MsgAssinada = _XMLString;
                        string _MontaNFe;
                        _MontaNFe = "<protCTe versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/cte\">";
                        _MontaNFe = _MontaNFe + "<infProt>";
                        _MontaNFe = _MontaNFe + "<tpAmb>" + MyDataSet_.Tables["infProt"].Rows[0]["tpAmb"].ToString() + "</tpAmb>";
                        _MontaNFe = _MontaNFe + "<verAplic>" + MyDataSet_.Tables["infProt"].Rows[0]["verAplic"].ToString() + "</verAplic>";
                        _MontaNFe = _MontaNFe + "<chCTe>" + chaveAcesso + "</chCTe>";
                        _MontaNFe = _MontaNFe + "<dhRecbto>" + MyDataSet_.Tables["infProt"].Rows[0]["dhRecbto"].ToString() + "</dhRecbto>";
                        _MontaNFe = _MontaNFe + "<nProt>" + nProt + "</nProt>";
                        _MontaNFe = _MontaNFe + "<digVal>" + MyDataSet_.Tables["infProt"].Rows[0]["digVal"].ToString() + "</digVal>";
                        // cStat and xMotivo are written as an authorisation, not the duplicity
                        // values received.
                        _MontaNFe = _MontaNFe + "<cStat>100</cStat>";
                        _MontaNFe = _MontaNFe + "<xMotivo>Autorizado o uso do CT-e.</xMotivo>";
                        _MontaNFe = _MontaNFe + "</infProt>";
                        _MontaNFe = _MontaNFe + "</protCTe>";

                        // procCTe files go to the CNPJ folder under enviados, in a yyyyMM
                        // subfolder of the current month.
                        var arq_nota = Path.Combine(vPastaXMLEnviados, DateTime.Now.ToString("yyyyMM"));

                        // Returns the full procCTe text, or "" when saving failed, and that text
                        // is what gets stored in nota_calculos.
                        _MsgAssinada = MontaXLM_enviados_protocolo(arq_nota, chaveAcesso, _MontaNFe);

                        try
                        {
                            List<string> sql = new List<string>();
                            // nota_calculos keeps the procCTe text with percentual 2, and nota
                            // receives the key and protocol with the error reason cleared; both
                            // updates go through one RetornaUpdate call.
                            sql.Add("UPDATE nota_calculos SET percentual = 2, descricao = '" + _MsgAssinada.Replace("'", "''") + "' WHERE empresa_id =" + Empresa.ToString() +
                                     " AND tipo_nota = 33 AND numero =" + conhecimento_gerando.ToString());
                            sql.Add("UPDATE nota SET nfe_chave_acesso = '" + chaveAcesso.Replace("'", "''") + "', protocolo_nfe = '" + nProt.Replace("'", "''") + "', motivo_erro_retorno_nfe = ''  WHERE empresa_id = " + Empresa.ToString() + " AND uso = 37 and nota = " + conhecimento_gerando.ToString());
                            long r_key = ConsultaSQL.RetornaUpdate(sql);

                            // A result of 0 from RetornaUpdate is treated as failure and reported
                            // as an exception.
                            if (r_key == 0)
                                throw new Exception("Erro de atualização: ");

                            Cp_06_00.cp_06_00.txtCTe.Text = conhecimento_gerando.ToString();
                            // Simulating Return in the number box makes the form reload the CT-e
                            // that was just updated.
                            Cp_06_00.cp_06_00.txtCTe_PreviewKeyDown(new object(), new PreviewKeyDownEventArgs(Keys.Return));
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                    else if (xStat != "100")
                    {
                        // Any other status records xMotivo on the nota row and returns false; no
                        // file is saved.
                        var Problema = MyDataSet_.Tables["infProt"].Rows[0]["xMotivo"].ToString();
                        retorno = false;                        
                        string sql_erro = "UPDATE nota SET motivo_erro_retorno_nfe = '" + Problema.Replace("'", "''") + "'  WHERE uso = 37 AND empresa_id = " + Empresa.ToString() + " AND nota = " + conhecimento_gerando.ToString();

                        long r_key_e = ConsultaSQL.RetornaUpdate(sql_erro);

                        MessageBox.Show(Problema, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);                        
                    }
                    else
                    {
                        // Status 100: protocol, key and every infProt field are copied from the
                        // reply into protCTe.
                        var nProt = MyDataSet_.Tables["infProt"].Rows[0]["nProt"].ToString();
                        var chaveAcesso = MyDataSet_.Tables["infProt"].Rows[0]["chCTe"].ToString();
                        string _MsgAssinada = _XMLString;
                        string _MontaNFe;
                        _MontaNFe = "<protCTe versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/cte\">";
                        _MontaNFe = _MontaNFe + "<infProt>";
                        _MontaNFe = _MontaNFe + "<tpAmb>" + MyDataSet_.Tables["infProt"].Rows[0]["tpAmb"].ToString() + "</tpAmb>";
                        _MontaNFe = _MontaNFe + "<verAplic>" + MyDataSet_.Tables["infProt"].Rows[0]["verAplic"].ToString() + "</verAplic>";
                        _MontaNFe = _MontaNFe + "<chCTe>" + chaveAcesso + "</chCTe>";
                        _MontaNFe = _MontaNFe + "<dhRecbto>" + MyDataSet_.Tables["infProt"].Rows[0]["dhRecbto"].ToString() + "</dhRecbto>";
                        _MontaNFe = _MontaNFe + "<nProt>" + MyDataSet_.Tables["infProt"].Rows[0]["nProt"].ToString() + "</nProt>";
                        _MontaNFe = _MontaNFe + "<digVal>" + MyDataSet_.Tables["infProt"].Rows[0]["digVal"].ToString() + "</digVal>";
                        _MontaNFe = _MontaNFe + "<cStat>" + MyDataSet_.Tables["infProt"].Rows[0]["cStat"].ToString() + "</cStat>";
                        _MontaNFe = _MontaNFe + "<xMotivo>" + MyDataSet_.Tables["infProt"].Rows[0]["xMotivo"].ToString() + "</xMotivo>";
                        _MontaNFe = _MontaNFe + "</infProt>";
                        _MontaNFe = _MontaNFe + "</protCTe>";

                       
                        var arq_nota = Path.Combine(vPastaXMLEnviados, DateTime.Now.ToString("yyyyMM"));

                        _MsgAssinada = MontaXLM_enviados_protocolo(arq_nota, chaveAcesso, _MontaNFe);

                        try
                        {
                            List<string> sql = new List<string>();
                            sql.Add("UPDATE nota_calculos SET percentual = 2, descricao = '" + _MsgAssinada.Replace("'", "''") + "' WHERE empresa_id =" + Empresa.ToString() +
                                     " AND tipo_nota = 33 AND numero =" + conhecimento_gerando.ToString());
                            // Unlike the 204 path, this update writes only the protocol and does
                            // not change nfe_chave_acesso.
                            sql.Add("UPDATE nota SET protocolo_nfe = '" + nProt.Replace("'", "''") + "', motivo_erro_retorno_nfe = ''  WHERE empresa_id = " + Empresa.ToString() + " AND uso = 37 and nota = " + conhecimento_gerando.ToString());
                            long r_key = ConsultaSQL.RetornaUpdate(sql);

                            if (r_key == 0)
                                throw new Exception("Erro de atualização: ");

                            Cp_06_00.cp_06_00.txtCTe.Text = conhecimento_gerando.ToString();
                            Cp_06_00.cp_06_00.txtCTe_PreviewKeyDown(new object(), new PreviewKeyDownEventArgs(Keys.Return));
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                }
                else
                {
                    // The raw reply is shown so the user sees the <erro> text or the SOAP fault.
                    MessageBox.Show(result_XmlTodos, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                // Both envio file names for this key are removed, each failure ignored. This also
                // runs after a rejection, so a rejected CT-e's envio files are deleted too.
                var arquivoenvio = Path.Combine(vPastaXMLEnvio, _Chave + ".xml");
                var arquivoenvioconselho = Path.Combine(vPastaXMLEnvio, _Chave + "_cte.xml");

                try
                {
                    if (File.Exists(arquivoenvio))
                        File.Delete(arquivoenvio);
                }
                catch
                { }

                try
                {
                    if (File.Exists(arquivoenvioconselho))
                        File.Delete(arquivoenvioconselho);
                }
                catch
                { }

                try
                {
                    // The monitoring form is refreshed if it exists; any error there is ignored.
                    Cp_02_00.cp_02_00.cbTipoMonitoracao.SelectedIndex = 0;
                    Cp_02_00.cp_02_00.CarregarArquivos(1);
                }
                catch
                {

                }
                // true after authorisation or duplicity, false after a rejection status.
                return retorno;
            }
            catch (Exception)
            {
                // A parsing error, e.g. a reply that is not XML, shows the raw reply.
                MessageBox.Show(result_XmlTodos, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        /// <summary>
        /// Reads the whole file as text; the StreamReader detects the encoding from the file.
        /// </summary>
        public string XmlToString(string arquivoXML)
        {
            StreamReader sr = File.OpenText(arquivoXML);
            string strXmlLido = sr.ReadToEnd();
            sr.Close();
            return strXmlLido;
        }

        /// <summary>
        /// Builds cteProc by importing the CT-e from envio/&lt;key&gt;.xml and the protCTe text,
        /// saves it as &lt;folder&gt;/&lt;key&gt;-procCTe.xml, deletes the envio files and returns
        /// the document text, or "" when the save fails.
        /// </summary>
        private string MontaXLM_enviados_protocolo(string caminho_, string chave_, string estrutura_retorno)
        {
            string caminho = null;
            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
            System.Xml.XmlDocument doc_arquivo = new System.Xml.XmlDocument();
            System.Xml.XmlDocument retorno_cte = new System.Xml.XmlDocument();

            // e.g. folder …/enviados/<cnpj>/yyyyMM and key K give …/yyyyMM/K-procCTe.xml.
            caminho = caminho_ + "/" + chave_ + "-procCTe.xml";
            // The target folder is created first so the writer below can open the file.
            CaminhoExiste(caminho_);
            // The root carries the CT-e namespace and version 4.00, matching the imported
            // elements.
            xmldoc.LoadXml("<?xml version=\"1.0\" encoding=\"UTF-8\"?><cteProc xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"4.00\"></cteProc>");

            try
            {
                //CTe
                var arquivo_temp = AppDomain.CurrentDomain.BaseDirectory + "cte/simplificado/envio/" + chave_ + ".xml";

                // The CT-e comes from envio/<key>.xml, not the _cte.xml name written by
                // GeraXMLConhecimento400; a missing file throws and is rethrown to the caller.
                doc_arquivo.Load(arquivo_temp);
                var cte = xmldoc.ImportNode(doc_arquivo.DocumentElement, true);
                xmldoc.DocumentElement.AppendChild(cte);

                //Retorno
                retorno_cte.LoadXml(estrutura_retorno);
                // ImportNode copies the nodes into xmldoc before they are appended; nodes from
                // another document cannot be appended directly.
                var retorno = xmldoc.ImportNode(retorno_cte.DocumentElement, true);
                xmldoc.DocumentElement.AppendChild(retorno);

                // The returned text is taken before saving, so it holds the document without the
                // declaration added on save.
                var v_conteudo_recebido = xmldoc.InnerXml;

                try
                {
                    // UTF8Encoding(false) writes the file without a byte-order mark.
                    XmlTextWriter sw = new XmlTextWriter(caminho, new UTF8Encoding(false));
                    xmldoc.Save(sw);
                    sw.Close();

                    //Exclui Arquivos
                    FileInfo fi = new FileInfo(arquivo_temp);
                    // The envio files are deleted only after a successful save, so a failed save
                    // keeps the source for a retry.
                    if (fi.Exists)
                        fi.Delete();

                    fi = new FileInfo(AppDomain.CurrentDomain.BaseDirectory + "cte/simplificado/envio/" + chave_ + "_cte.xml");
                    if (fi.Exists)
                        fi.Delete();

                    return v_conteudo_recebido;
                }
                catch (Exception ex)
                {
                    // A save failure is reported and "" is returned, which the caller then stores
                    // in nota_calculos.
                    MessageBox.Show("Problemas ao salvar arquivo de retorno !!!\n\n" + ex.Message, "ATENÇÃO !!!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return "";
                }
            }
            catch
            {
                // Load or import errors propagate unchanged to EnviaCTeSefaz, which shows the raw
                // reply.
                throw;
            }
            return "";
        }

        /// <summary>
        /// Cancels a CT-e: evento builds and signs the 110111 event, the event is posted to the
        /// type "5" endpoint, and the reply status decides whether the local records are marked
        /// cancelled.
        /// </summary>
        public void CancelarCTe(string chave_acesso, string justificativa, string protocolo_cte, string ambiente)
        {
            localiza_certificado();

            versao_xml = Cp_06_00.cp_06_00.cbVersaoCte.Text;
            string retorno = "";
            string strUri = "";
            // The state code comes from the issuer's state, as in EnviaCTeSefaz.
            var cod_mun = Convert.ToInt32(nf_e.codigo_municipio(nota.Cp_06_00.cp_06_00.drEmitente["estado"].ToString()).ToString().Substring(0, 2));
            // Service type "5" is event reception.
            strUri = RetornaWebService(cod_mun.ToString(), versao_xml, "5");

            // Read before the try, so an empty dtCTe throws to the caller here.
            var numero_nota = Convert.ToInt32(Cp_06_00.cp_06_00.dtCTe.Rows[0]["nota"]);

            // Sequence 1 and the CNPJ from settings are used; evento leaves the signed event in
            // vXMLStringAssinado for the envelope below.
            evento(chave_acesso, 1, "110111", justificativa, Settings.Default.SettingCnpj, protocolo_cte, ambiente);

            // Only the utf-8 declaration is removed from the signed text before it is embedded in
            // the envelope.
            var xml_total = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap12:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\"><soap12:Body><cteDadosMsg xmlns=\"http://www.portalfiscal.inf.br/cte/wsdl/CTeRecepcaoEventoV4\">" + vXMLStringAssinado.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "") + "</cteDadosMsg></soap12:Body></soap12:Envelope>";
            string Retorno1 = ConectaWebServiceNacional(strUri, xml_total);

            //Le o retorno do Cancelamento
            DataSet MyDataSet_;
            MyDataSet_ = new DataSet();
            StringReader stream = new StringReader(Retorno1);
            XmlTextReader reader = new XmlTextReader(stream);
            reader.DtdProcessing = DtdProcessing.Ignore;
            // An <erro> reply parses without an infEvento table, and the access below then throws
            // and is caught with a message.
            MyDataSet_.ReadXml(reader);

            try
            {
                string sql;

                comandos_sql comandoSQL = new comandos_sql();

                // 135 and 155 are handled as accepted cancellations: the event file is saved and
                // the database updated.
                if (MyDataSet_.Tables["infEvento"].Rows[0]["cStat"].ToString() == "135" || MyDataSet_.Tables["infEvento"].Rows[0]["cStat"].ToString() == "155")
                {
                    #region GravaProcessosPendentes

                    try
                    {
                        System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                        // The reply is parsed again as a document to copy infEvento with its
                        // namespace and attributes intact.
                        xmldoc.LoadXml(Retorno1.Trim());
                        // The first infEvento in the reply is wrapped in retEventoCTe after the
                        // signed event.
                        var result_XmlTodos = xmldoc.GetElementsByTagName("infEvento")[0].OuterXml;
                        var result_XmlFinal = "";

                        result_XmlFinal = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>";
                        // procEventoCTe carries version 2.00 here, while the event itself used the
                        // form's version.
                        result_XmlFinal += "<procEventoCTe versao=\"2.00\" xmlns=\"http://www.portalfiscal.inf.br/cte\">";
                        result_XmlFinal += vXMLStringAssinado.Replace("<?xml version=\"1.0\"?>", "").Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
                        result_XmlFinal += "<retEventoCTe xmlns=\"http://www.portalfiscal.inf.br/cte\">";
                        result_XmlFinal += result_XmlTodos;
                        result_XmlFinal += "</retEventoCTe>";
                        result_XmlFinal += "</procEventoCTe>";

                        //Salvando na Pasta Enviados/Cancelados/
                        StreamWriter SW_2;

                        // Cancellation files go to cte/enviados/yyyyMM, not to the simplified CNPJ
                        // folder used for authorisations.
                        var local_xml_enviados = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cte", "enviados", DateTime.Now.ToString("yyyyMM"));
                        if (!Directory.Exists(local_xml_enviados))
                            Directory.CreateDirectory(local_xml_enviados);

                        //Enviados com situação Cancelado
                        var file = "110111" + MyDataSet_.Tables["infEvento"].Rows[0]["chCTe"] + "-canc.xml";
                        // File name is 110111 + key + "-canc.xml", created or overwritten.
                        SW_2 = File.CreateText(Path.Combine(local_xml_enviados, file));
                            SW_2.Write(result_XmlFinal);
                            SW_2.Close();
                            SW_2.Dispose();

                        List<string> _sql = new List<string>();
                        // nota is set inactive with the justification, nota_calculos gets
                        // percentual 3, and the financial reversal statements from the form are
                        // appended; all run in one RetornaUpdate call.
                        _sql.Add("UPDATE nota SET status = false, motivo_cancelamento = '" + justificativa.Replace("'", "''") + "' WHERE empresa_id = " + Empresa.ToString() +
                            " AND nota = " + Convert.ToInt32(Cp_06_00.cp_06_00.dtCTe.Rows[0]["nota"]).ToString() + " AND uso = 37");
                        _sql.Add("UPDATE nota_calculos SET percentual = 3 WHERE  tipo_nota = 33 AND empresa_id = " + Empresa.ToString() +
                                                                " AND numero = " + Convert.ToInt32(Cp_06_00.cp_06_00.dtCTe.Rows[0]["nota"]).ToString());
                        // The reversal SQL is produced by the form from nrocomum and the number of
                        // the loaded CT-e.
                        _sql.AddRange(Cp_06_00.cp_06_00.EstornaFinanceiroCTe(Convert.ToInt32(Cp_06_00.cp_06_00.dtCTe.Rows[0]["nrocomum"]), Convert.ToInt32(Cp_06_00.cp_06_00.dtCTe.Rows[0]["nota"])));

                        long result2 = ConsultaSQL.RetornaUpdate(_sql);

                        // 0 means the updates failed; the message below includes retorno.
                        if (result2 == 0)
                        {
                            retorno = "Problemas ao salvar!";
                            throw new Exception();
                        }

                        Cp_06_00.cp_06_00.txtCTe.Text = Cp_06_00.cp_06_00.dtCTe.Rows[0]["nota"].ToString();
                        // Return is simulated in the number box to reload the cancelled CT-e.
                        Cp_06_00.cp_06_00.txtCTe_PreviewKeyDown(Cp_06_00.cp_06_00.txtCTe, new PreviewKeyDownEventArgs(Keys.Return));

                        // The Cp_06_02 list is refreshed with mode 2.
                        Cp_06_02.cp_06_02.CarregarArquivos(2);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Erro ao tentar cancelar no banco de dados o CT-e!\n" + retorno + "\n" + ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    #endregion

                }

                else if (MyDataSet_.Tables["infEvento"].Rows[0]["cStat"].ToString() == "573" || MyDataSet_.Tables["infEvento"].Rows[0]["cStat"].ToString() == "631")
                {
                    // 573 and 631 mean the tax authority already has this CT-e cancelled; the
                    // local records are updated only if they still show it as active.
                    retorno = "CT-e já cancelado pelo SEFAZ!";
                    // The same updates as a normal cancellation run, except that no justification
                    // is written to motivo_cancelamento.
                    if (Convert.ToBoolean(Cp_06_00.cp_06_00.dtCTe.Rows[0]["status"]))
                    {
                        comandos_sql com = new comandos_sql();

                        try
                        {
                            List<string> _sql = new List<string>();
                            _sql.Add("UPDATE nota SET status = false WHERE empresa_id = " + Empresa.ToString() +
                            " AND nota = " + Convert.ToInt32(Cp_06_00.cp_06_00.dtCTe.Rows[0]["nota"]).ToString() + " AND uso = 37");
                            _sql.AddRange(Cp_06_00.cp_06_00.EstornaFinanceiroCTe(Convert.ToInt32(Cp_06_00.cp_06_00.dtCTe.Rows[0]["nrocomum"]), Convert.ToInt32(Cp_06_00.cp_06_00.dtCTe.Rows[0]["nota"])));
                            _sql.Add("UPDATE nota_calculos SET percentual = 3 WHERE  tipo_nota = 33 AND empresa_id = " + Empresa.ToString() +
                                                                    " AND numero = " + Convert.ToInt32(Cp_06_00.cp_06_00.dtCTe.Rows[0]["nota"]).ToString());

                            long result2 = ConsultaSQL.RetornaUpdate(_sql);

                            if (result2 == 0)
                            {
                                retorno = "Problemas ao salvar!";
                                throw new Exception();
                            }

                            Cp_06_00.cp_06_00.txtCTe.Text = Cp_06_00.cp_06_00.dtCTe.Rows[0]["nota"].ToString();
                            Cp_06_00.cp_06_00.txtCTe_PreviewKeyDown(Cp_06_00.cp_06_00.txtCTe, new PreviewKeyDownEventArgs(Keys.Return));

                            Cp_06_02.cp_06_02.CarregarArquivos(2);
                        }
                        catch (Exception ex)
                        {
                            retorno = "CT-e já cancelado pelo SEFAZ!\nErro ao tentar cancelar no banco de dados o CT-e!\n" + ex.Message;
                        }
                    }
                }
                else
                {
                    // Any other status stores the reason on the nota row and shows it; this update
                    // also requires modelo_nota = 37.
                    sql = "UPDATE nota SET motivo_erro_retorno_nfe ='" + MyDataSet_.Tables["infEvento"].Rows[0]["xMotivo"].ToString().Trim().Replace("'", "''") +
                        "'  WHERE empresa_id=" + Empresa.ToString() + " AND uso = 37 AND modelo_nota = 37  AND nota=" + numero_nota.ToString();
                    comandoSQL.RetornaUpdate(sql);
                    MessageBox.Show("O CT-e não pode ser cancelado pelo seguinte motivo: " + MyDataSet_.Tables["infEvento"].Rows[0]["xMotivo"].ToString().Trim(), "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                // Any error while reading the reply, including a missing infEvento table, ends
                // here.
                MessageBox.Show("Retorno Cancelamento! " + ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Builds the eventoCTe XML for the key and, for tpEvento 110111, the cancellation detail.
        /// It writes the XML to envio, signs infEvento, rewrites the file with the signed text, and
        /// leaves that text in vXMLStringAssinado.
        /// </summary>
        public void evento(string chave_acesso, int nSeqEvento, string tpEvento, string mensagem, string cnpj_cpf, string protocolo, string ambiente)
        {
            string Retorno = "";
            // Cleared first so a failed run does not leave an earlier signed event for CancelarCTe
            // to post.
            vXMLStringAssinado = "";

            var versao_xml = nota.Cp_06_00.cp_06_00.cbVersaoCte.Text;
            var tipo_ambiente = nota.Cp_06_00.cp_06_00.rbHomo.Checked ? "2" : "1";
            nota.nota_eletronica nf_eletronico = new nota.nota_eletronica();

            // cOrgao is the issuer's two-digit state code.
            var cod_mun = Convert.ToInt32(nf_eletronico.codigo_municipio(Cp_06_00.cp_06_00.drEmitente["estado"].ToString()).ToString().Substring(0, 2));

            try
            {
                // The Id is "ID" + event type + key + sequence padded to 3, e.g. "ID110111" + 44
                // digits + "001", 55 characters.
                string idLote = "ID";

                idLote += tpEvento;
                idLote += chave_acesso.Trim();
                idLote += nSeqEvento.ToString().PadLeft(3, '0');

                // Accents are removed from the justification before it goes into xJust.
                mensagem = utilitarios.RemoverAcentos(mensagem);

                MemoryStream stream = new MemoryStream();
                // The event is written to memory first, so its text can be saved to a file and
                // signed from there.
                XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
                writer.WriteStartDocument();
                writer.WriteStartElement("eventoCTe");
                writer.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/cte");
                writer.WriteAttributeString("versao", versao_xml);
                writer.WriteStartElement("infEvento");
                writer.WriteAttributeString("Id", idLote);
                // cOrgao is written as a plain number, e.g. 35.
                writer.WriteElementString("cOrgao", cod_mun.ToString());
                // tpAmb comes from the ambiente parameter, not from the form's radio buttons.
                writer.WriteElementString("tpAmb", ambiente.ToString());

                // An 11-character document is written as CPF, any other as CNPJ.
                if (cnpj_cpf.Trim().Length == 11)
                    writer.WriteElementString("CPF", cnpj_cpf.Trim());
                else
                    writer.WriteElementString("CNPJ", cnpj_cpf.Trim());

                // The event timestamp is the current local time with UTC offset.
                string timeStampValue = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");

                writer.WriteElementString("chCTe", chave_acesso.Trim());
                writer.WriteElementString("dhEvento", timeStampValue);
                writer.WriteElementString("tpEvento", tpEvento);
                writer.WriteElementString("nSeqEvento", nSeqEvento.ToString());
                writer.WriteStartElement("detEvento");
                writer.WriteAttributeString("versaoEvento", versao_xml);

                // Only the cancellation event has a detail body; any other type leaves detEvento
                // empty.
                if (tpEvento == "110111")
                {
                    writer.WriteStartElement("evCancCTe");
                    writer.WriteElementString("descEvento", "Cancelamento");
                    writer.WriteElementString("nProt", protocolo);
                    writer.WriteElementString("xJust", mensagem.Trim().Replace(Environment.NewLine, " "));
                    writer.WriteEndElement(); 
                }

                // The three closes end detEvento, infEvento and eventoCTe.
                writer.WriteEndElement(); 
                writer.WriteEndElement(); 
                writer.WriteEndElement(); 
               
                // Flush pushes the writer's buffer into the stream before it is read back.
                writer.Flush();
                // Encoding.UTF8 makes the writer emit a byte-order mark;
                // detectEncodingFromByteOrderMarks drops it, so the string starts at the
                // declaration.
                StreamReader sr = new StreamReader(stream, System.Text.Encoding.UTF8, true);
                // The reader has not read yet, so rewinding after creating it still reads from the
                // start.
                stream.Seek(0, SeekOrigin.Begin);

                string conteudoxml = sr.ReadToEnd();
                string conteudoxml_completo = conteudoxml;

                // The unsigned event is written to envio so the signer can load it from a path.
                var DestinoXML = CriarArqXMLEvento(chave_acesso, conteudoxml, tpEvento);
                // assinar_xml_canc returns "Erro" on failure, and the check below reads nf_e's
                // result code.
                vXMLStringAssinado = assinar_xml_canc(DestinoXML, "infEvento");
                
                // A signing failure only fills the local Retorno text, which is not shown.
                if (nf_e.vResultado != 0)
                    Retorno = "Problemas ao assinar XML !!! " + nf_e.vResultadoString;
                else
                {
                    // Both casings of the declaration are removed from the unsigned text.
                    conteudoxml = conteudoxml.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "").Replace("<?xml version=\"1.0\" encoding=\"UTF-8\"?>", "");
                    string _xml_total = conteudoxml;

                    int numero_lote;

                    numero_lote = 1;
                    string _MontaXML = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
                    _MontaXML += "<envEvento xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"1.00\">";
                    _MontaXML = _MontaXML + "<idLote>" + numero_lote.ToString().PadLeft(15, '0') + "</idLote>";
                    _MontaXML += vXMLStringAssinado.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
                    _MontaXML += "</envEvento>";

                     // The event file is overwritten with the signed text, replacing the unsigned
                     // version written above.
                     DestinoXML = CriarArqXMLEvento(chave_acesso, vXMLStringAssinado, tpEvento);
                }
            }
            catch (Exception ex)
            {
                // Errors while building or writing the XML are shown; vXMLStringAssinado stays as
                // it was when the error occurred.
                Retorno = "Problemas ao criar arquivo XML !!!\n\n[Erro]\n" + ex.Message;
                MessageBox.Show(Retorno, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Writes text to envio/&lt;key&gt;_&lt;event&gt;-procEventoCTe.xml, overwriting any
        /// earlier file, remembers the path in vArqXMLRetorno, and returns it.
        /// </summary>
        private string CriarArqXMLEvento(string xChave, string conteudo, string evento)
        {
            CaminhoExiste(vPastaXMLEnvio);

            // e.g. key K and event 110111 give envio/K_110111-procEventoCTe.xml.
            string cArq = vPastaXMLEnvio + "/" + xChave + "_" + evento + "-procEventoCTe.xml";

            vArqXMLRetorno = cArq;

            // File.CreateText writes UTF-8 without a byte-order mark.
            StreamWriter strWriter = File.CreateText(cArq);
            strWriter.Write(conteudo);
            strWriter.Close();

            return cArq;
        }

        /// <summary>
        /// Creates the folder when it does not exist; an existing folder is left untouched.
        /// </summary>
        public void CaminhoExiste(string pasta)
        {
            if (!Directory.Exists(pasta))
                Directory.CreateDirectory(pasta);
        }

        /// <summary>
        /// Same certificate lookup and signing as assinar_xml, but the signed text is returned
        /// instead of stored, with "Erro" returned on any failure.
        /// </summary>
        private string assinar_xml_canc(string arquivo, string tagAssinar)
        {
            try
            {
                X509Store store = new X509Store("My", StoreLocation.CurrentUser);
                store.Open(OpenFlags.OpenExistingOnly);
                X509Certificate2Collection scollection = store.Certificates;
                X509Certificate2Collection fcollection = (X509Certificate2Collection)scollection.Find(X509FindType.FindBySubjectDistinguishedName, Settings.Default.certificado_nfe, false);

                // Without a match, nf_e signs with whatever certificate it already held.
                if (fcollection.Count == 0)
                {
                }
                else
                {
                    nf_e.oCertificado = fcollection[0];
                }

                // nf_e.Assinar works on the file at the given path, and its results are read from
                // nf_e's fields afterwards.
                nf_e.Assinar(arquivo, tagAssinar, nf_e.oCertificado);
                var xml_assinado = nf_e.vXMLStringAssinado;

                // A zero result code means success and returns the signed XML text.
                if (nf_e.vResultado == 0)
                {
                    return xml_assinado;
                }
                else
                {
                    MessageBox.Show(nf_e.vResultadoString, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    // "Erro" is returned as text, so callers that embed the result must check
                    // nf_e.vResultado rather than the string itself.
                    return "Erro";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Problemas ao assinar XML !!!\nRetire seu certificado do computador e conecte novamente!!!\n\n" +
                    ex.Message, "ERRO !!!", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                return "Erro";
            }
        }

        /// <summary>
        /// Prepares the instance before use: loads the certificate, takes the environment from
        /// rbHomo and stores the issuer's two-digit state code in vUF.
        /// </summary>
        public void ColocaConfigClassCTe()
        {   
            localiza_certificado();
            ambiente_cte = Cp_06_00.cp_06_00.rbHomo.Checked ? 2 : 1;
            // vUF uses the same first-two-digits rule as the endpoint lookups, e.g. a code
            // starting 31 gives 31.
            vUF = Convert.ToInt32(nf_e.codigo_municipio(Cp_06_00.cp_06_00.drEmitente["estado"].ToString()).ToString().Substring(0, 2));;            
        }

        #endregion Fim dos metodos de contexto privado...
    }
}
