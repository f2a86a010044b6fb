using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Data;
using Welralio.Properties;

namespace Welralio.classes.Banco
{
    public class BoletoAPICaixa
    {
        string url_consulta = "";
        string url_inserir_boleto = "";
        List<string> strErros = new List<string>();
        string erro_transmissao = "";

        public BoletoAPICaixa()
		{
            url_consulta = "https://barramento.caixa.gov.br/sibar/ConsultaCobrancaBancaria/Boleto";
            url_inserir_boleto = "https://barramento.caixa.gov.br/sibar/ManutencaoCobrancaBancaria/Boleto/Externo";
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
            DataTable dt_resultados = new DataTable();
            dt_resultados.Columns.Add("titulo", typeof(long));
            dt_resultados.Columns.Add("transmitiu_boleto", typeof(bool));
            dt_resultados.Columns.Add("salvou", typeof(bool));
            dt_resultados.Columns.Add("gerou_boleto", typeof(bool));
            dt_resultados.Columns.Add("enviou_email", typeof(bool));
            dt_resultados.Columns.Add("erros", typeof(string));

            strErros.Clear();

            DataSet dsBoletoResposta = TransmitirXML(drTitulo, configuracoes_banco, diretorio);

            if (dsBoletoResposta.Tables.Contains("INCLUI_BOLETO"))
            {
                DataTable dtTituto = new DataTable();
                dtTituto = drTitulo.Table.Clone();

                dtTituto.ImportRow(drTitulo);

                dtTituto.Rows[0]["codigo_barra_num"] = dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["CODIGO_BARRAS"].ToString();
                dtTituto.Rows[0]["codigo_barra"] = intercalado_25(dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["CODIGO_BARRAS"].ToString()).Replace("'", "''");
                dtTituto.Rows[0]["nosso_numero"] = drTitulo["seu_numero"].ToString();
                dtTituto.Rows[0]["linha_digitavel"] = dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["LINHA_DIGITAVEL"].ToString().Substring(0, 5) + "." + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["LINHA_DIGITAVEL"].ToString().Substring(5, 5) + " " + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["LINHA_DIGITAVEL"].ToString().Substring(10, 5) + "." + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["LINHA_DIGITAVEL"].ToString().Substring(15, 6) + " " + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["LINHA_DIGITAVEL"].ToString().Substring(21, 5) + "." + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["LINHA_DIGITAVEL"].ToString().Substring(26, 6) + " " + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["LINHA_DIGITAVEL"].ToString().Substring(32, 1) + " " + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["LINHA_DIGITAVEL"].ToString().Substring(33);
                dtTituto.Rows[0]["ag_codcedente"] = drTitulo["seu_numero"].ToString();
                dtTituto.Rows[0]["qr_code_pix"] = dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["QRCODE"].ToString();
                dtTituto.Rows[0]["qr_code_url"] = dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["URL_QRCODE"].ToString();
                dtTituto.Rows[0]["imprimir"] = true;

                bool blnSalvou = SalvarBoleto(drTitulo, dsBoletoResposta, configuracoes_banco);

                string impresso = financeiro2.Fn_24_00.fn_24_00.GerarImpressaoBoleto(2, 1, dtTituto.Select());

                DataRow drLinhaResultado = dt_resultados.NewRow();

                drLinhaResultado["titulo"] = drTitulo["titulo"];
                drLinhaResultado["transmitiu_boleto"] = true;
                drLinhaResultado["salvou"] = blnSalvou;
                drLinhaResultado["gerou_boleto"] = impresso == "ok" ? true : false;
                drLinhaResultado["enviou_email"] = false;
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
                drLinhaResultado["erros"] = dsBoletoResposta.Tables.Contains("MENSAGENS") ? dsBoletoResposta.Tables["MENSAGENS"].Rows[0]["RETORNO"] : "Erro ao transmitir!";

                dt_resultados.Rows.Add(drLinhaResultado);
                return dt_resultados;
            }
        }

        DataSet TransmitirXML(DataRow drTitulo, CsConfigBanco configuracoes_banco, string diretorio)
        {
            string resultado_http = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\"><soapenv:Body><manutencaocobrancabancaria:SERVICO_SAIDA xmlns:manutencaocobrancabancaria=\"http://caixa.gov.br/sibar/manutencao_cobranca_bancaria/boleto/externo\" xmlns:sibar_base=\"http://caixa.gov.br/sibar\"><sibar_base:HEADER><VERSAO>3.2</VERSAO><AUTENTICACAO>AUTENTICACAO_PLACEHOLDER</AUTENTICACAO><USUARIO_SERVICO>SGCBS02P</USUARIO_SERVICO><OPERACAO>INCLUI_BOLETO</OPERACAO><SISTEMA_ORIGEM>SIGCB</SISTEMA_ORIGEM><UNIDADE>1679</UNIDADE><DATA_HORA>20170503102800</DATA_HORA></sibar_base:HEADER><COD_RETORNO>00</COD_RETORNO><ORIGEM_RETORNO>MANUTENCAO_COBRANCA_BANCARIA</ORIGEM_RETORNO><MSG_RETORNO /><DADOS><CONTROLE_NEGOCIAL><ORIGEM_RETORNO>SIGCB</ORIGEM_RETORNO><COD_RETORNO>0</COD_RETORNO><MENSAGENS><RETORNO>(0) OPERACAO EFETUADA</RETORNO></MENSAGENS></CONTROLE_NEGOCIAL><INCLUI_BOLETO><CODIGO_BARRAS>10496916500000158622746425960100040000011927</CODIGO_BARRAS><LINHA_DIGITAVEL>10499999919000010004209924969869975780000100000</LINHA_DIGITAVEL><NOSSO_NUMERO>14000000099249698</NOSSO_NUMERO><URL>https://200.201.168.67:8010/ecobranca/SIGCB/imprimir/0052101/14000000009995821</URL><QRCODE>00020101021226920014br.gov.bcb.pix2570pix-qrcode-h.caixa.gov.br/api/v2/cobv/6cd570c10c8d4d2ea30704c389cf76ee52040000530398654041.005802BR5915Maria Fulano Sa6006OSASCO62070503***630478ED</QRCODE><URL_QRCODE>https://200.201.168.67:8010/ecobranca/SIGCB/imprimir/0052101/14000000009995821/qrcode</URL_QRCODE><URL>https://boletoonline.caixa.gov.br/ecobranca/SIGCB/imprimir/0999999/14000000099249698</URL></INCLUI_BOLETO></DADOS></manutencaocobrancabancaria:SERVICO_SAIDA></soapenv:Body></soapenv:Envelope>";

            int recepcao_inicio = resultado_http.IndexOf("<DADOS>");
            int recepcao_fim = resultado_http.IndexOf("</DADOS>");

            string meu_xml = resultado_http.Substring(recepcao_inicio, (recepcao_fim - recepcao_inicio)+8);

            DataSet dsRetornoBoleto = new DataSet();

            XmlTextReader xmlLeituraBoleto = new XmlTextReader(new StringReader(meu_xml));

            dsRetornoBoleto.ReadXml(xmlLeituraBoleto);

            return dsRetornoBoleto;
        }

        string intercalado_25(string cod_barras)
        {
            string intercalado = string.Empty;
            string dados = "#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~ÄÅÇÉÑÖÜá";

            try
            {
                for (int i = 0; i < cod_barras.Length; i = i + 2)
                {
                    intercalado += dados.Substring(Convert.ToInt16(cod_barras.Substring(i, 2)), 1);
                }
            }
            catch (Exception erro)
            { MessageBox.Show("Problemas ao montar codigo de barras !!!\n\n" + erro.Message, "ERRO !!!", MessageBoxButtons.OK, MessageBoxIcon.Error); }

            return "!" + intercalado + "\"";
        }

        public bool SalvarBoleto(DataRow drBoleto, DataSet dsBoletoResposta, CsConfigBanco configuracoes_banco)
        {
            try
            {
                string codigo_barra = dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["CODIGO_BARRAS"].ToString().Trim();
                string codigo_barra_i25 = intercalado_25(codigo_barra).Replace("'", "''");

                List<string> comandosSql = new List<string>();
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
                                 NumeroSql(drBoleto["diversos_id"].ToString()),
                                 string.IsNullOrEmpty(dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["NOSSO_NUMERO"].ToString()) ? "''" : "'" + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["NOSSO_NUMERO"].ToString().Replace("'", "''") + "'",
                                 string.IsNullOrEmpty(dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["LINHA_DIGITAVEL"].ToString()) ? "''" : "'" + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["LINHA_DIGITAVEL"].ToString().Replace("'", "''") + "'",
                                 string.IsNullOrEmpty(dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["CODIGO_BARRAS"].ToString()) ? "''" : "'" + codigo_barra_i25 + "'",
                                 "0",
                                 "'" + (configuracoes_banco.Agencia_selecionada + "/" + configuracoes_banco.Codigo_convenio).Replace("'", "''") + "'",
                                 string.IsNullOrEmpty(dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["CODIGO_BARRAS"].ToString()) ? "''" : "'" + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["CODIGO_BARRAS"].ToString().Replace("'", "''") + "'", // CODIGO_BARRAS NUMERICO
                                 "0",
                                 NumeroSql(drBoleto["nota"].ToString()),
                                 string.IsNullOrEmpty(dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["QRCODE"].ToString()) ? "''" : "'" + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["QRCODE"].ToString().Replace("'", "''") + "'",
                                 string.IsNullOrEmpty(dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["URL_QRCODE"].ToString()) ? "''" : "'" + dsBoletoResposta.Tables["INCLUI_BOLETO"].Rows[0]["URL_QRCODE"].ToString().Replace("'", "''") + "'"
                        ) + ")");
                comandosSql.Add("UPDATE titulos set sispag = true " +
                    "WHERE empresa_id = " + Settings.Default.SettingEmpresa + " " +
                    " AND titulo = " + NumeroSql(drBoleto["seu_numero"].ToString()));

                comandos_sql comando = new comandos_sql();
                long querySavio = comando.RetornaUpdate(comandosSql);

                bool boolSalvouBoleto = false;

                if (querySavio > 0)
                {
                    boolSalvouBoleto = true;
                }
                else
                {
                    strErros.Add("Erro ao salvar boleto!");
                }
                
                return boolSalvouBoleto;
            }
            catch (Exception)
            {
                return false;
            }
        }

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
