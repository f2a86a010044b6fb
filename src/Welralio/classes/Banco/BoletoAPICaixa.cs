/*
 * Registers one receivable with the bank's SOAP billing service and records the outcome.
 * EnviarBoleto drives the flow. TransmitirXML builds the INCLUI_BOLETO envelope from the title row
 * and the bank settings, posts it, and parses the reply's DADOS section into a DataSet. When that
 * DataSet has an INCLUI_BOLETO table, the returned barcode, NOSSO_NUMERO, typed line and QR data
 * are copied into a copy of the title; SalvarBoleto then writes them to the database and the
 * printing routine is called. intercalado_25 turns the numeric barcode into the encoded character
 * string that is stored and printed, NumeroSql checks numeric text placed into SQL, and the fields
 * strErros and erro_transmissao carry error text across these calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using Welralio.Properties;

namespace Welralio.classes.Banco
{
    public class BoletoAPICaixa
    {
        string url_consulta = "";
        string url_inserir_boleto = "";
        /// <summary>
        /// Messages gathered during one EnviarBoleto call: cleared at its start and appended to by
        /// SalvarBoleto when the database reports nothing saved.
        /// </summary>
        List<string> strErros = new List<string>();
        /// <summary>
        /// Holds the message of the last WebException from the POST; it is not reset between calls,
        /// so it can still hold text from an earlier title.
        /// </summary>
        string erro_transmissao = "";

        public BoletoAPICaixa()
		{
            url_consulta = "https://barramento.caixa.gov.br/sibar/ConsultaCobrancaBancaria/Boleto";
            // The insert endpoint can be set by the url_inserir_boleto key in the application
            // config; the ?? falls back to the built-in address only when the key is absent.
            url_inserir_boleto = System.Configuration.ConfigurationManager.AppSettings["url_inserir_boleto"] ?? "https://barramento.caixa.gov.br/sibar/ManutencaoCobrancaBancaria/Boleto/Externo";
        }


        /// <summary>
        /// Realiza a transmissão do boleto para o banco
        /// </summary>
        /// <param name="drTitulo">Linha com os dados do título a ser enviado</param>
        /// <param name="configuracoes_banco">Linhas com as configurações dessa conta bancária</param>
        /// <param name="diretorio">Diretorio</param>
        /// <returns>Retorna uma tabela com o resultado da transmissão do título</returns>
        public DataTable EnviarBoleto(DataRow drTitulo, CsConfigBanco configuracoes_banco, string diretorio)
        {
            // Columns of the per-title result; exactly one row is added on either branch, so
            // callers can read Rows[0].
            DataTable dt_resultados = new DataTable();
            dt_resultados.Columns.Add("titulo", typeof(long));
            dt_resultados.Columns.Add("transmitiu_boleto", typeof(bool));
            dt_resultados.Columns.Add("salvou", typeof(bool));
            dt_resultados.Columns.Add("gerou_boleto", typeof(bool));
            dt_resultados.Columns.Add("enviou_email", typeof(bool));
            dt_resultados.Columns.Add("erros", typeof(string));

            // Cleared before transmitting so messages from a previous title don't carry over when
            // the same instance is reused.
            strErros.Clear();

            // An empty DataSet comes back on a network error or when the reply has no DADOS
            // element, and that routes to the failure branch below.
            DataSet dsBoletoResposta = TransmitirXML(drTitulo, configuracoes_banco, diretorio);

            // The presence of an INCLUI_BOLETO table is the only success test; a reply carrying
            // only MENSAGENS falls to the else branch.
            if (dsBoletoResposta.Tables.Contains("INCLUI_BOLETO"))
            {
                DataTable dtTituto = new DataTable();
                // Clone copies only the schema and ImportRow then copies the values, so the fields
                // set below change the copy sent to printing and leave drTitulo untouched;
                // SalvarBoleto still receives the original row and reads the reply DataSet itself.
                dtTituto = drTitulo.Table.Clone();

                dtTituto.ImportRow(drTitulo);

                dtTituto.Rows[0]["codigo_barra_num"] = dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["CODIGO_BARRAS"].ToString();
                // Stored in the encoded form from intercalado_25, while codigo_barra_num above
                // keeps the raw digits.
                dtTituto.Rows[0]["codigo_barra"] = intercalado_25(dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["CODIGO_BARRAS"].ToString());
                dtTituto.Rows[0]["nosso_numero"] = dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["NOSSO_NUMERO"].ToString();
                // Splits the typed line into groups of 5.5 5.6 5.6, then 1, then the rest; with a
                // 47-digit line the last group is 14 digits. A value shorter than 33 characters
                // makes Substring throw, and EnviarBoleto does not catch it.
                dtTituto.Rows[0]["linha_digitavel"] = dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["LINHA_DIGITAVEL"].ToString().Substring(0, 5) + "." + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["LINHA_DIGITAVEL"].ToString().Substring(5, 5) + " " + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["LINHA_DIGITAVEL"].ToString().Substring(10, 5) + "." + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["LINHA_DIGITAVEL"].ToString().Substring(15, 6) + " " + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["LINHA_DIGITAVEL"].ToString().Substring(21, 5) + "." + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["LINHA_DIGITAVEL"].ToString().Substring(26, 6) + " " + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["LINHA_DIGITAVEL"].ToString().Substring(32, 1) + " " + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["LINHA_DIGITAVEL"].ToString().Substring(33);
                // Same agency/convenio text that SalvarBoleto writes to ag_codcedente.
                dtTituto.Rows[0]["ag_codcedente"] = configuracoes_banco.Agencia_selecionada + "/" + configuracoes_banco.Codigo_convenio;
                dtTituto.Rows[0]["qr_code_pix"] = dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["QRCODE"].ToString();
                dtTituto.Rows[0]["qr_code_url"] = dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["URL_QRCODE"].ToString();
                dtTituto.Rows[0]["imprimir"] = true;

                bool blnSalvou = SalvarBoleto(drTitulo, dsBoletoResposta, configuracoes_banco);

                // Printing works from the updated copy, so it sees the bank's barcode and typed
                // line; only the exact string "ok" counts as a generated boleto below.
                string impresso = financeiro2.Fn_24_00.fn_24_00.GerarImpressaoBoleto(2, 1, dtTituto.Select());

                DataRow drLinhaResultado = dt_resultados.NewRow();

                drLinhaResultado["titulo"] = drTitulo["titulo"];
                drLinhaResultado["transmitiu_boleto"] = true;
                drLinhaResultado["salvou"] = blnSalvou;
                drLinhaResultado["gerou_boleto"] = impresso == "ok" ? true : false;
                // No e-mail is sent here; the flag is false on both branches.
                drLinhaResultado["enviou_email"] = false;
                // On success the first RETORNO text from MENSAGENS is still reported, so the erros
                // column can carry the bank's informational message; without that table the fixed
                // failure text is used.
                drLinhaResultado["erros"] = dsBoletoResposta.Tables.Contains("MENSAGENS") ? dsBoletoResposta.Tables["MENSAGENS"].Rows[0]["RETORNO"] : "Erro ao transmitir!";

                dt_resultados.Rows.Add(drLinhaResultado);
                return dt_resultados;
            }
            else
            {
                DataRow drLinhaResultado = dt_resultados.NewRow();

                drLinhaResultado["titulo"] = drTitulo["titulo"];
                drLinhaResultado["transmitiu_boleto"] = false;
                drLinhaResultado["salvou"] = false;
                drLinhaResultado["gerou_boleto"] = false;
                drLinhaResultado["enviou_email"] = false;
                // After a WebException there is no MENSAGENS table, so the fixed text appears here
                // and the exception message is kept only in erro_transmissao.
                drLinhaResultado["erros"] = dsBoletoResposta.Tables.Contains("MENSAGENS") ? dsBoletoResposta.Tables["MENSAGENS"].Rows[0]["RETORNO"] : "Erro ao transmitir!";

                dt_resultados.Rows.Add(drLinhaResultado);
                return dt_resultados;
            }
        }

        /// <summary>
        /// Builds and posts the SOAP request, then returns the reply's DADOS section as a DataSet;
        /// ReadXml names tables after elements, which is how EnviarBoleto finds INCLUI_BOLETO and
        /// MENSAGENS.
        /// </summary>
        DataSet TransmitirXML(DataRow drTitulo, CsConfigBanco configuracoes_banco, string diretorio)
        {
            DataSet dsRetornoBoleto = new DataSet();
            // The convenio is left-padded to 7 digits, e.g. 12345 becomes 0012345; the same value
            // goes into the hash and into CODIGO_BENEFICIARIO, so they match.
            string codigo_beneficiario = configuracoes_banco.Codigo_convenio.PadLeft(7, '0');
            DateTime vencimento = Convert.ToDateTime(drTitulo["vencimento"]);
            // Invariant culture forces a dot: 1234.5 becomes "1234.50" in VALOR, and the hash
            // drops the dot and pads to 15 digits, giving 000000000123450.
            string valor = Convert.ToDecimal(drTitulo["valor"]).ToString("0.00", CultureInfo.InvariantCulture);
            // An empty interest cell counts as 0, which later selects ISENTO instead of
            // TAXA_MENSAL.
            decimal juros = string.IsNullOrEmpty(drTitulo["txa_mensal_juro"].ToString()) ? 0 : Convert.ToDecimal(drTitulo["txa_mensal_juro"]);
            // Keeps only the digits of the payer document; a formatted 11-digit number is sent as
            // CPF with NOME, and any other length, including none, is sent as CNPJ with
            // RAZAO_SOCIAL.
            string documento = new string(drTitulo["cgc_cic"].ToString().Where(char.IsDigit).ToArray());

            // AUTENTICACAO: SHA-256 (Base64) do beneficiário, nosso número (zero: a Caixa numera), vencimento, valor e CNPJ do beneficiário
            string autenticacao = Convert.ToBase64String(SHA256.Create().ComputeHash(Encoding.ASCII.GetBytes(codigo_beneficiario + "0".PadLeft(17, '0')
                + vencimento.ToString("ddMMyyyy") + valor.Replace(".", "").PadLeft(15, '0') + Settings.Default.SettingCnpj.PadLeft(14, '0'))));

            // Only nome and instrucoes1 pass through SecurityElement.Escape, so characters such as
            // & and < in them are sent as entities; the other values are concatenated as they are.
            // Interest starts the day after vencimento, and POS_VENCIMENTO sends LimiteDiasVenc as
            // the day count for DEVOLVER.
            string xml_envio = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:manutencaocobrancabancaria=\"http://caixa.gov.br/sibar/manutencao_cobranca_bancaria/boleto/externo\" xmlns:sibar_base=\"http://caixa.gov.br/sibar\"><soapenv:Body><manutencaocobrancabancaria:SERVICO_ENTRADA>"
                + "<sibar_base:HEADER><VERSAO>3.2</VERSAO><AUTENTICACAO>" + autenticacao + "</AUTENTICACAO><USUARIO_SERVICO>SGCBS02P</USUARIO_SERVICO><OPERACAO>INCLUI_BOLETO</OPERACAO><SISTEMA_ORIGEM>SIGCB</SISTEMA_ORIGEM>"
                + "<UNIDADE>" + configuracoes_banco.Agencia_selecionada + "</UNIDADE><DATA_HORA>" + DateTime.Now.ToString("yyyyMMddHHmmss") + "</DATA_HORA></sibar_base:HEADER>"
                + "<DADOS><INCLUI_BOLETO><CODIGO_BENEFICIARIO>" + codigo_beneficiario + "</CODIGO_BENEFICIARIO><TITULO><NOSSO_NUMERO>0</NOSSO_NUMERO><NUMERO_DOCUMENTO>" + drTitulo["seu_numero"] + "</NUMERO_DOCUMENTO>"
                + "<DATA_VENCIMENTO>" + vencimento.ToString("yyyy-MM-dd") + "</DATA_VENCIMENTO><VALOR>" + valor + "</VALOR><TIPO_ESPECIE>" + configuracoes_banco.Especie_documento + "</TIPO_ESPECIE>"
                + "<FLAG_ACEITE>" + configuracoes_banco.Aceite + "</FLAG_ACEITE><DATA_EMISSAO>" + Convert.ToDateTime(drTitulo["emissao"]).ToString("yyyy-MM-dd") + "</DATA_EMISSAO>"
                + "<JUROS_MORA><TIPO>" + (juros > 0 ? "TAXA_MENSAL" : "ISENTO") + "</TIPO><DATA>" + vencimento.AddDays(1).ToString("yyyy-MM-dd") + "</DATA><PERCENTUAL>" + juros.ToString("0.00", CultureInfo.InvariantCulture) + "</PERCENTUAL></JUROS_MORA>"
                + "<VALOR_ABATIMENTO>0</VALOR_ABATIMENTO><POS_VENCIMENTO><ACAO>DEVOLVER</ACAO><NUMERO_DIAS>" + configuracoes_banco.LimiteDiasVenc + "</NUMERO_DIAS></POS_VENCIMENTO><CODIGO_MOEDA>09</CODIGO_MOEDA>"
                + "<PAGADOR>" + (documento.Length == 11 ? "<CPF>" + documento + "</CPF><NOME>" + SecurityElement.Escape(drTitulo["nome"].ToString()) + "</NOME>" : "<CNPJ>" + documento + "</CNPJ><RAZAO_SOCIAL>" + SecurityElement.Escape(drTitulo["nome"].ToString()) + "</RAZAO_SOCIAL>") + "</PAGADOR>"
                + "<FICHA_COMPENSACAO><MENSAGENS><MENSAGEM>" + SecurityElement.Escape(drTitulo["instrucoes1"].ToString()) + "</MENSAGEM></MENSAGENS></FICHA_COMPENSACAO></TITULO></INCLUI_BOLETO></DADOS>"
                + "</manutencaocobrancabancaria:SERVICO_ENTRADA></soapenv:Body></soapenv:Envelope>";

            string resultado_http;
            try
            {
                // The using block disposes the WebClient even when UploadString throws.
                using (WebClient http = new WebClient())
                {
                    // UTF-8 matches the charset declared in Content-Type, so accented names are
                    // encoded consistently with the header.
                    http.Encoding = Encoding.UTF8;
                    http.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                    http.Headers["SOAPAction"] = "INCLUI_BOLETO";
                    // UploadString without a method argument sends a POST and returns the response
                    // body as a string.
                    resultado_http = http.UploadString(url_inserir_boleto, xml_envio);
                }
            }
            catch (WebException erro)
            {
                // Only WebException is caught; its message is kept in the field and the empty
                // DataSet signals failure to EnviarBoleto, while any other exception reaches the
                // caller.
                erro_transmissao = erro.Message;
                return dsRetornoBoleto;
            }

            // The SOAP wrapper is cut away and only the DADOS element is parsed; if either tag is
            // missing, the empty DataSet is returned.
            int recepcao_inicio = resultado_http.IndexOf("<DADOS>");
            int recepcao_fim = resultado_http.IndexOf("</DADOS>");

            if (recepcao_inicio < 0 || recepcao_fim < 0)
                return dsRetornoBoleto;

            // The +8 is the length of "</DADOS>", so the closing tag is kept and the fragment
            // stays well-formed; for example, a start of 100 and an end of 400 take 308
            // characters.
            string meu_xml = resultado_http.Substring(recepcao_inicio, (recepcao_fim - recepcao_inicio)+8);

            XmlTextReader xmlLeituraBoleto = new XmlTextReader(new StringReader(meu_xml));

            // ReadXml infers tables from the fragment, so INCLUI_BOLETO exists only when the reply
            // contains that element.
            dsRetornoBoleto.ReadXml(xmlLeituraBoleto);

            return dsRetornoBoleto;
        }

        /// <summary>
        /// Reads the barcode two digits at a time, appends one character per pair from the lookup
        /// string, and wraps the result in fixed start and stop characters; a 44-digit code gives
        /// 22 characters plus the two wrappers.
        /// </summary>
        string intercalado_25(string cod_barras)
        {
            string intercalado = string.Empty;
            // Position n of this string supplies the character for pair value n.
            string dados = "#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~ÄÅÇÉÑÖÜá";

            try
            {
                for (int i = 0; i < cod_barras.Length; i = i + 2)
                {
                    // A pair such as "42" selects index 42. An odd length makes the last Substring
                    // throw, and a non-digit pair makes Convert.ToInt16 throw; either way the
                    // catch below ends the loop.
                    intercalado += dados.Substring(Convert.ToInt16(cod_barras.Substring(i, 2)), 1);
                }
            }
            catch (Exception erro)
            { MessageBox.Show("Problemas ao montar codigo de barras !!!\n\n" + erro.Message, "ERRO !!!", MessageBoxButtons.OK, MessageBoxIcon.Error); }

            // After an error a message box is shown and the pairs converted so far are still
            // returned with the wrappers, so callers get a shorter string rather than an
            // exception.
            return "!" + intercalado + "\"";
        }

        /// <summary>
        /// Writes the sispag row and marks the title, returning true only when RetornaUpdate
        /// reports a positive count; any exception, including a FormatException from NumeroSql,
        /// yields false without adding to strErros.
        /// </summary>
        public bool SalvarBoleto(DataRow drBoleto, DataSet dsBoletoResposta, CsConfigBanco configuracoes_banco)
        {
            try
            {
                // Reads row 0 of INCLUI_BOLETO, so it needs a success reply; EnviarBoleto calls it
                // only on that branch.
                string codigo_barra = dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["CODIGO_BARRAS"].ToString().Trim();
                string codigo_barra_i25 = intercalado_25(codigo_barra).Replace("'", "''");

                List<string> comandosSql = new List<string>();
                // The 30 values follow the column list by position, so a new column needs a value
                // at the same place. Empty cells become Now() for dates, 0 for numbers and '' for
                // text. Amounts are normalised from the displayed format: "1.234,56" loses the dot
                // and has its comma swapped, giving 1234.56 before NumeroSql checks it. titulo
                // takes seu_numero and cliente_id takes diversos_id.
                comandosSql.Add("INSERT INTO sispag " +
                                 " (empresa_id, nome, vencimento, valor, remessa, data, tipo, modelo, banco, " +
                                 "  agencia, conta, acrescimo, desconto, valor_pago, pendente, retorno_erro, " +
                                 "  baixado, ocorrencia, titulo, cliente_id, nosso_numero, linha_digitavel, " +
                                 "  codigo_barra, carteira, ag_codcedente, codigo_barra_num, pedido, nota, qr_code_pix, qr_code_url) VALUES ( " + string.Join(",",
                                 Settings.Default.SettingEmpresa.ToString(),
                                 string.IsNullOrEmpty(drBoleto["nome"].ToString()) ? "''" : "'" + drBoleto["nome"].ToString().Replace("'", "''") + "'",
                                 string.IsNullOrEmpty(drBoleto["vencimento"].ToString()) ? "Now()" : "'" + drBoleto["vencimento"].ToString().Replace("'", "''") + "'",
                                 string.IsNullOrEmpty(drBoleto["valor"].ToString()) ? "0" : NumeroSql(drBoleto["valor"].ToString().Replace(".", "").Replace(",", ".")),
                                 "0", // REMESSA
                                 string.IsNullOrEmpty(drBoleto["emissao"].ToString()) ? "Now()" : "'" + drBoleto["emissao"].ToString().Replace("'", "''") + "'",
                                 "'AP'", // TIPO AP-APROVADO, AD-ARQUIVO DIGITADO, SB-ARQUIVO ENVIADO, EB-ARQUIVO ENVIADO BL-BAIXADO
                                 "'C'", // boletocaixa modelo padrao caixa
                                 "'" + Convert.ToString(configuracoes_banco.Banco_selecionado).Replace("'", "''") + "'",
                                 "'" + Convert.ToString(configuracoes_banco.Agencia_selecionada).Replace("'", "''") + "'",
                                 "'" + Convert.ToString(configuracoes_banco.Conta_selecionada).Replace("'", "''") + "'",
                                 string.IsNullOrEmpty(drBoleto["txa_mensal_juro"].ToString()) ? "0" : NumeroSql(drBoleto["txa_mensal_juro"].ToString().Replace(".", "").Replace(",", ".")),
                                 string.IsNullOrEmpty(drBoleto["txa_mensal_desconto"].ToString()) ? "0" : NumeroSql(drBoleto["txa_mensal_desconto"].ToString().Replace(".", "").Replace(",", ".")),
                                 "0", // valor pago
                                 "false",
                                 "false",
                                 "false",
                                 "'" + string.Join(Environment.NewLine, new object[] { drBoleto["instrucoes1"] }).Replace("'", "''") + "'",
                                 string.IsNullOrEmpty(drBoleto["seu_numero"].ToString()) ? "0" : NumeroSql(drBoleto["seu_numero"].ToString()),
                                 string.IsNullOrEmpty(drBoleto["diversos_id"].ToString()) ? "0" : NumeroSql(drBoleto["diversos_id"].ToString()),
                                 string.IsNullOrEmpty(dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["NOSSO_NUMERO"].ToString()) ? "''" : "'" + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["NOSSO_NUMERO"].ToString().Replace("'", "''") + "'",
                                 string.IsNullOrEmpty(dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["LINHA_DIGITAVEL"].ToString()) ? "''" : "'" + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["LINHA_DIGITAVEL"].ToString().Replace("'", "''") + "'",
                                 string.IsNullOrEmpty(dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["CODIGO_BARRAS"].ToString()) ? "''" : "'" + codigo_barra_i25 + "'",
                                 "0",
                                 "'" + (configuracoes_banco.Agencia_selecionada + "/" + configuracoes_banco.Codigo_convenio).Replace("'", "''") + "'",
                                 string.IsNullOrEmpty(dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["CODIGO_BARRAS"].ToString()) ? "''" : "'" + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["CODIGO_BARRAS"].ToString().Replace("'", "''") + "'", // CODIGO_BARRAS NUMERICO
                                 "0",
                                 string.IsNullOrEmpty(drBoleto["nota"].ToString()) ? "0" : NumeroSql(drBoleto["nota"].ToString()),
                                 string.IsNullOrEmpty(dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["QRCODE"].ToString()) ? "''" : "'" + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["QRCODE"].ToString().Replace("'", "''") + "'",
                                 string.IsNullOrEmpty(dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["URL_QRCODE"].ToString()) ? "''" : "'" + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["URL_QRCODE"].ToString().Replace("'", "''") + "'"
                        ) + ")");
                // Flags the source title, matched by empresa and seu_numero, so RetornaUpdate
                // receives both statements together in one list.
                comandosSql.Add("UPDATE titulos set sispag = true " +
                    "WHERE empresa_id = " + Settings.Default.SettingEmpresa + " " +
                    " AND titulo = " + NumeroSql(drBoleto["seu_numero"].ToString()));

                comandos_sql comando = new comandos_sql();
                // The return value is only compared with zero; a positive count is taken as saved.
                long querySavio = comando.RetornaUpdate(comandosSql);

                bool boolSalvouBoleto = false;

                if (querySavio > 0)
                {
                    boolSalvouBoleto = true;
                }
                else
                {
                    // Only this path adds to strErros; the salvou column in the result carries the
                    // false value.
                    strErros.Add("Erro ao salvar boleto!");
                }
                
                return boolSalvouBoleto;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts text made only of digits, '.' and '-' and returns it unchanged for direct use in
        /// SQL; "1234.56" and "-5" pass, while "12,5" throws FormatException.
        /// </summary>
        private static string NumeroSql(string valor)
        {
            foreach (char c in valor)
            {
                if ((c < '0' || c > '9') && c != '.' && c != '-')
                    throw new FormatException(valor);
            }
            return valor;
        }
    }
}
