/*
 * Builds the fixed-width lines of bank payment remittance files: 240-character lines for the 341
 * and 001 layouts and 500-character lines for the *_500 methods. Each builder appends fields to a
 * StringBuilder, compares the final length with the expected width and returns the line. On any
 * exception it logs the message in erros_remessa and returns an empty string, so callers check the
 * log or the empty result instead of catching. The caller puts a file together from a file header,
 * batch headers, detail lines, batch trailers and a file trailer, and passes in the counters on
 * each call. header_lote_240_itau rewrites the title's Tipo_ocorrencia in place, which
 * segmento_a_e_j_itau then reads, so the order of those two calls changes the detail line.
 * RetornaForma maps bank form codes back to the internal title type numbers.
 */
using System;
using System.Linq;
using System.Text;
using Welralio.Properties;
using Welralio;
using padrao;

namespace Welralio.classes
{
    /// <summary>
    /// One instance serves one remittance. The constructor fixes the sequence number and grand
    /// total, the field initializers read the emitter name and document once at construction, and
    /// every builder reports its failures into the same erros_remessa log.
    /// </summary>
    public class remessa_pagamentos
    {
        /// <summary>
        /// Gets one line for each builder call that failed, in call order. No builder lets an
        /// exception escape, so an empty log after a file is assembled is how a caller knows every
        /// line came out at its expected width.
        /// </summary>
        public StringBuilder erros_remessa;
        /// <summary>
        /// Read from application settings when the instance is created, so a later change to the
        /// setting does not reach an existing instance.
        /// </summary>
        int Empresa = Settings.Default.SettingEmpresa;
        /// <summary>
        /// Remittance sequence number from the constructor. It is zero-padded to 6 digits in the
        /// 001 file header and to 5 in header_bradesco_500; a longer number widens the line, and
        /// the length check rejects it.
        /// </summary>
        int sequencia_remessa = 0;
        int quantidade_registros = 0;

        /// <summary>
        /// Bank settings read by header_bradesco_500 (Codigo_convenio) and detalhe_bradesco_500
        /// (Carteira_selecionada). The 240-character headers take a parameter with the same name,
        /// which hides this field, so those headers read only the argument. Its contents are
        /// whatever the caller sets after construction.
        /// </summary>
        public CsConfigBanco configuracoes_banco = new CsConfigBanco();
        /// <summary>
        /// Emitter name, passed through padrao.utilitarios.RemoverAcentos once at construction. The
        /// headers cut it to 30 characters (40 in header_bradesco_500) or fill it with spaces on
        /// the right. Both batch headers compare it with Nome_cliente by exact, case-sensitive
        /// string equality to pick a payment form.
        /// </summary>
        string nome_emitente = padrao.utilitarios.RemoverAcentos(Ge_00_00.welralio.nome_empresa);
        /// <summary>
        /// Emitter document from settings. Headers write inscription type 1 when it has exactly 11
        /// characters and 2 otherwise, then left-pad it with zeros to 14 (15 in
        /// header_bradesco_500). Padding never truncates, so a longer value widens the line and
        /// fails the length check.
        /// </summary>
        string cnpj_emitente = Settings.Default.SettingCnpj;

        public double TotalRegistro = 0;
        /// <summary>
        /// Grand total written by trailer_bradesco_500. The builders never add to it, so it holds
        /// exactly the total the constructor received.
        /// </summary>
        public double valor_total = 0;

        /// <summary>
        /// Stores the counters and totals and creates the error log. Because the log lives on the
        /// instance, one instance per file keeps errors from one file out of the next.
        /// </summary>
        public remessa_pagamentos(double total_registro, int seq_remessa, int qtd_registro, double tot)
        {
            this.TotalRegistro = total_registro;
            erros_remessa = new StringBuilder();
            this.sequencia_remessa = seq_remessa;
            this.quantidade_registros = qtd_registro;
            this.valor_total = tot;
        }

        //Cabecalho do banco itaú
        public string header_240_itau(CsConfigBanco configuracoes_banco)
        {
            // Builds the 341 file header from fixed text, blanks, the emitter document and name,
            // the selected agency and account, and the current date and time. The width reaches
            // exactly 240 only when Agencia_selecionada fits in 5 characters, Conta_selecionada
            // fits in 12 and Dac_agencia_selecionada is at most one character, because PadRight
            // and PadLeft widen but never cut.
            try
            {
                StringBuilder cabecalho = new StringBuilder();

                cabecalho.Append("341");
                cabecalho.Append("0000");
                cabecalho.Append("0");
                cabecalho.Append("".PadRight(6, ' '));
                cabecalho.Append("050");
                cabecalho.Append((cnpj_emitente.Length == 11 ? 1 : 2).ToString());
                cabecalho.Append(cnpj_emitente.PadLeft(14, '0'));
                cabecalho.Append("".PadRight(20, ' '));
                // Agency is filled with spaces on the right, so "1234" becomes "1234 ".
                cabecalho.Append(configuracoes_banco.Agencia_selecionada.ToString().PadRight(5, ' '));
                cabecalho.Append("".PadRight(1, ' '));
                cabecalho.Append(configuracoes_banco.Conta_selecionada.ToString().PadRight(12, ' '));
                cabecalho.Append("".PadRight(1, ' '));
                // PadLeft(1) turns an empty check digit into one space and leaves a one-character
                // value unchanged.
                cabecalho.Append(configuracoes_banco.Dac_agencia_selecionada.PadLeft(1, ' '));
                // A name longer than 30 is cut to its first 30 characters and a shorter one is
                // space-filled on the right, so this field is always exactly 30 wide.
                cabecalho.Append(nome_emitente.Length > 30 ? nome_emitente.Substring(0, 30) : nome_emitente.PadRight(30, ' '));
                cabecalho.Append("BANCO ITAU".ToString().PadRight(30, ' '));
                cabecalho.Append("".PadRight(10, ' '));
                cabecalho.Append("1");
                // Date and time come from the local clock at the moment of the call. They are
                // written as day, month and four-digit year, then 24-hour hours, minutes and
                // seconds, with no separators.
                cabecalho.Append(DateTime.Now.Date.ToString("ddMMyyyy"));
                cabecalho.Append(DateTime.Now.ToString("HHmmss").ToString());
                cabecalho.Append("".PadRight(9, ' '));
                cabecalho.Append("00000");
                cabecalho.Append("".PadRight(69, ' '));

                // The field widths are 3+4+1+6+3+1+14+20+5+1+12+1+1+30+30+10+1+8+6+9+5+69 = 240.
                // An input that is too long therefore shows up here as a length mismatch rather
                // than as a shifted record.
                if (cabecalho.Length != 240)
                    throw new Exception("A linha header do Banco Itaú, registro é diferente de 240.");

                return cabecalho.ToString();
            }
            catch (Exception except)
            {
                // Every failure ends here, including a null property, a conversion error or the
                // length check above. The message is logged and an empty line is returned, so the
                // caller can spot a failed line by the empty result or by a new log entry.
                this.erros_remessa.AppendLine(except.Message);
                return "";
            }
        }

        // Cabecalho do banco do brasil

        public string header_240_banco_do_brasil(CsConfigBanco configuracoes_banco)
        {
            // Builds the 001 file header. Unlike the 341 header, it writes Codigo_convenio into
            // the 20-character field, zero-fills the agency on the left, space-fills the account
            // on the left and includes sequencia_remessa. The widths add up to 240 when each
            // configured value fits its field.
            try
            {
                StringBuilder cabecalho = new StringBuilder();

                cabecalho.Append("001");
                cabecalho.Append("0000");
                cabecalho.Append("0");
                cabecalho.Append("".PadRight(9, ' '));
                cabecalho.Append((cnpj_emitente.Length == 11 ? 1 : 2).ToString());
                cabecalho.Append(cnpj_emitente.PadLeft(14, '0'));
                cabecalho.Append(configuracoes_banco.Codigo_convenio.PadRight(20, ' '));
                cabecalho.Append(configuracoes_banco.Agencia_selecionada.PadLeft(5, '0'));
                // An empty agency check digit becomes "0" here, where the 341 header writes a
                // space.
                cabecalho.Append(configuracoes_banco.Dac_agencia_selecionada.PadLeft(1, '0'));
                // Account is filled with spaces on the left, so "12345" becomes seven spaces
                // followed by "12345".
                cabecalho.Append(configuracoes_banco.Conta_selecionada.ToString().PadLeft(12, ' '));
                cabecalho.Append(configuracoes_banco.Dac_conta_selecionado.ToString().PadRight(1, ' '));
                cabecalho.Append(" ");
                cabecalho.Append(nome_emitente.Length > 30 ? nome_emitente.Substring(0, 30) : nome_emitente.PadRight(30, ' '));
                cabecalho.Append("BANCO DO BRASIL".ToString().PadRight(30, ' '));
                cabecalho.Append("".PadRight(10, ' '));
                cabecalho.Append("1");
                cabecalho.Append(DateTime.Now.Date.ToString("ddMMyyyy"));
                cabecalho.Append(DateTime.Now.ToString("HHmmss").ToString());
                // Sequence number is zero-padded to six digits, so 42 becomes "000042"; a
                // seven-digit number widens the line and the length check rejects it.
                cabecalho.Append(sequencia_remessa.ToString().PadLeft(6, '0'));
                cabecalho.Append("030");
                cabecalho.Append("0".PadLeft(5, '0'));
                cabecalho.Append("".PadRight(20, ' '));
                cabecalho.Append("".PadRight(20, ' '));
                cabecalho.Append("".PadRight(11, ' '));
                cabecalho.Append("".PadRight(3, ' '));
                // Padding an empty string with '0' yields only the pad characters, so this writes
                // "000".
                cabecalho.Append("".PadRight(3, '0'));
                cabecalho.Append("".PadLeft(2, ' '));
                cabecalho.Append("".PadRight(10, ' '));

                // Widths here are
                // 3+4+1+9+1+14+20+5+1+12+1+1+30+30+10+1+8+6+6+3+5+20+20+11+3+3+2+10 = 240.
                if (cabecalho.Length != 240)
                    throw new Exception("A linha header do Banco Itaú, registro é diferente de 240.");

                return cabecalho.ToString();
            }
            catch (Exception except)
            {
                this.erros_remessa.AppendLine(except.Message);
                return "";
            }
        }

        // Header de lote itau

        public string header_lote_240_itau(csDados_Clientes dadosCliente, CsConfigBanco BancoCliente, CsConfigBanco BancoFornecedor, csTitulo cs_titulo)
        {
            // Builds the 341 batch header for one title. It also rewrites
            // cs_titulo.Tipo_ocorrencia in place, which changes what segmento_a_e_j_itau later
            // writes for the same title. The batch number field holds the constant "0001".
            try
            {
                StringBuilder cabecalho_lote = new StringBuilder();
                string forma_pagamento = "";

                // Picks the two-character payment form from the title type. Type 14 gives 01 or 06
                // when Cod_instr_cancelada is "01" (01 only if the client name equals the emitter
                // name) and 05 otherwise. Type 15 gives 02 and type 16 gives 03. Type 11 gives 43
                // for the same name and 41 otherwise. Type 17 gives 31 when both banks have the
                // same Banco_selecionado and 30 otherwise. Any other type leaves the form empty,
                // and it is written below as two spaces.
                switch (cs_titulo.Tipo_Pagamento)
                {
                    case 14:
                        if (cs_titulo.Cod_instr_cancelada == "01")
                        {
                            if (dadosCliente.Nome_cliente.ToString() == this.nome_emitente.ToString())
                                forma_pagamento = "01";
                            else
                                forma_pagamento = "06";
                        }
                        else { forma_pagamento = "05"; }
                        break;
                    case 15:
                        forma_pagamento = "02";
                        break;
                    case 16:
                        forma_pagamento = "03";
                        break;
                    case 11:
                        if (dadosCliente.Nome_cliente.ToString() == this.nome_emitente.ToString())
                            forma_pagamento = "43";
                        else
                            forma_pagamento = "41";
                        break;
                    case 17:
                        if (BancoCliente.Banco_selecionado == BancoFornecedor.Banco_selecionado)
                            forma_pagamento = "31";
                        else
                            forma_pagamento = "30";
                        break;
                }

                // Maps the two-character occurrence code to the three-character code the 341
                // detail writes: "00" to "000", "05" to "519" and "09" to "999"; any other value
                // stays as it is. Because the title object itself changes, a second call finds
                // three-character values and maps nothing more.
                if (cs_titulo.Tipo_ocorrencia == "00")
                    cs_titulo.Tipo_ocorrencia = "000";
                else if (cs_titulo.Tipo_ocorrencia == "05")
                    cs_titulo.Tipo_ocorrencia = "519";
                else if (cs_titulo.Tipo_ocorrencia == "09")
                    cs_titulo.Tipo_ocorrencia = "999";

                cabecalho_lote.Append("341");
                cabecalho_lote.Append("0001".ToString().PadRight(4, ' '));
                cabecalho_lote.Append("1");
                cabecalho_lote.Append("C");
                cabecalho_lote.Append("20");
                cabecalho_lote.Append(forma_pagamento.ToString().PadRight(2, ' '));
                // Layout field: "030" for type 17 and "031" for every other type.
                cabecalho_lote.Append((cs_titulo.Tipo_Pagamento == 17 ? "030" : "031"));
                cabecalho_lote.Append(" ");
                // Tipo_inscricao is written as is and must be exactly one character for the 240
                // total to hold.
                cabecalho_lote.Append(dadosCliente.Tipo_inscricao.ToString());
                cabecalho_lote.Append(dadosCliente.Cnpj_cliente.PadLeft(14, '0'));
                cabecalho_lote.Append("".PadRight(20, ' '));
                // Agency, account and check digit come from BancoCliente, filled with spaces on
                // the right and never cut.
                cabecalho_lote.Append(BancoCliente.Agencia_selecionada.PadRight(5, ' '));
                cabecalho_lote.Append("".PadRight(1, ' '));
                cabecalho_lote.Append(BancoCliente.Conta_selecionada.ToString().PadRight(12, ' '));
                cabecalho_lote.Append("".PadRight(1, ' '));
                cabecalho_lote.Append(BancoCliente.Dac_agencia_selecionada.ToString().PadRight(1, ' '));
                // The name field holds the emitter name, while the address, number, complement,
                // city, postal code and state that follow come from dadosCliente.
                cabecalho_lote.Append(nome_emitente.Length > 30 ? nome_emitente.Substring(0, 30) : nome_emitente.PadRight(30, ' '));
                cabecalho_lote.Append("".ToString().PadRight(30, ' '));
                cabecalho_lote.Append("".PadRight(10, ' '));
                cabecalho_lote.Append(dadosCliente.Endereco_cliente.Length > 30 ? dadosCliente.Endereco_cliente.Substring(0, 30) : dadosCliente.Endereco_cliente.PadRight(30, ' '));
                // House number is zero-filled to 5, so 12 becomes "00012"; a longer value is kept
                // whole and breaks the width.
                cabecalho_lote.Append(dadosCliente.Numero_imovel_cliente.ToString().PadLeft(5, '0'));
                cabecalho_lote.Append(dadosCliente.Complemento_cliente.Length > 15 ? dadosCliente.Complemento_cliente.Substring(0, 15) : dadosCliente.Complemento_cliente.PadRight(15, ' '));
                cabecalho_lote.Append(dadosCliente.Cidade_cliente.Length > 20 ? dadosCliente.Cidade_cliente.Substring(0, 20) : dadosCliente.Cidade_cliente.ToString().PadRight(20, ' '));
                cabecalho_lote.Append(dadosCliente.Cep_cliente.ToString().PadRight(8, ' '));
                cabecalho_lote.Append(dadosCliente.Estado_cliente.ToString().PadRight(2, ' '));
                cabecalho_lote.Append("".PadRight(8, ' '));
                cabecalho_lote.Append("".ToString().PadRight(10, '0'));

                // Widths add up to 240: an 18-character prefix of codes and type, the 14-digit
                // document, the agency block, the names, the address and the fillers.
                if (cabecalho_lote.Length != 240)
                    throw new Exception("A linha header do lote do BANCO DO BRASIL, registro é diferente de 240.");

                return cabecalho_lote.ToString();
            }
            catch (Exception except)
            {
                this.erros_remessa.AppendLine(except.Message);
                return "";
            }
        }

        // Header do lote banco do brasil 
        public string header_do_lote_banco_do_brasil(csDados_Clientes dadosCliente, CsConfigBanco BancoCliente, CsConfigBanco BancoFornecedor, csTitulo cs_titulo, int cont_lote)
        {
            // Builds the 001 batch header for one title, numbered by cont_lote. Type 17 switches
            // the service type to "03", the letter to "I" and the layout to "010", and it uses a
            // record with a 15-digit document and no address. Every other type keeps service "20",
            // letter "C" and layout "020", and includes the address block.
            try
            {
                string forma_pagamento = "";
                string codigo_forma_pag = "";
                string tipo_servico = "20";
                // Unlike the 341 batch header, type 14 gives 01 or 05 here without comparing
                // names. A type other than 11 or 14 to 17 leaves codigo_forma_pag empty, so the
                // line comes out at 239 characters and the length check rejects it.
                switch (cs_titulo.Tipo_Pagamento)
                {
                    case 14:
                        if (cs_titulo.Cod_instr_cancelada == "01")
                        {
                            forma_pagamento = "01";
                        }
                        else { forma_pagamento = "05"; }

                        codigo_forma_pag = "C";
                        break;
                    case 15:
                        forma_pagamento = "02";
                        codigo_forma_pag = "C";

                        break;
                    case 16:
                        forma_pagamento = "03";
                        codigo_forma_pag = "C";
                        break;
                    case 11:
                        if (dadosCliente.Nome_cliente.ToString() == this.nome_emitente.ToString())
                            forma_pagamento = "43";
                        else
                            forma_pagamento = "41";

                        codigo_forma_pag = "C";
                        break;
                    case 17:
                        if (BancoCliente.Banco_selecionado == BancoFornecedor.Banco_selecionado)
                            forma_pagamento = "31";
                        else
                            forma_pagamento = "30";
                        tipo_servico = "03";
                        codigo_forma_pag = "I";
                        break;
                }

                StringBuilder cabecalho_lote = new StringBuilder();

                // The bank code is written without padding, so Banco_selecionado must already be
                // three characters.
                cabecalho_lote.Append(BancoCliente.Banco_selecionado);
                cabecalho_lote.Append(cont_lote.ToString().PadLeft(4, '0'));
                cabecalho_lote.Append("1");
                cabecalho_lote.Append(codigo_forma_pag);
                cabecalho_lote.Append(tipo_servico);
                // PadLeft with '0' turns an empty form into "00".
                cabecalho_lote.Append(forma_pagamento.ToString().PadLeft(2, '0'));
                cabecalho_lote.Append((tipo_servico == "03" ? "010" : "020"));
                cabecalho_lote.Append(" ");
                cabecalho_lote.Append(dadosCliente.Tipo_inscricao.ToString());

                // Both branches add 222 characters after the 18-character prefix, for 240 in
                // total. The type-17 branch uses one more digit for the document and 137 blanks in
                // place of the 40 blanks and the address, number, complement, city, postal code,
                // state and filler fields, which take 138.
                if (tipo_servico == "03")
                {
                    cabecalho_lote.Append(dadosCliente.Cnpj_cliente.PadLeft(15, '0'));
                    cabecalho_lote.Append(BancoCliente.Codigo_convenio.ToString().PadRight(20, ' '));
                    cabecalho_lote.Append(BancoCliente.Agencia_selecionada.ToString().PadLeft(5, '0'));
                    cabecalho_lote.Append(BancoCliente.Dac_agencia_selecionada.ToString().PadRight(1, ' '));
                    cabecalho_lote.Append(BancoCliente.Conta_selecionada.ToString().PadLeft(12, '0'));
                    cabecalho_lote.Append(BancoCliente.Dac_conta_selecionado.ToString().PadRight(1, ' '));
                    cabecalho_lote.Append(" ".ToString().PadRight(1, ' '));
                    cabecalho_lote.Append(nome_emitente.Length > 30 ? nome_emitente.Substring(0, 30) : nome_emitente.PadRight(30, ' '));
                    cabecalho_lote.Append("".ToString().PadRight(137, ' '));
                }
                else
                {
                    cabecalho_lote.Append(dadosCliente.Cnpj_cliente.PadLeft(14, '0'));
                    cabecalho_lote.Append(BancoCliente.Codigo_convenio.ToString().PadRight(20, ' '));
                    cabecalho_lote.Append(BancoCliente.Agencia_selecionada.ToString().PadLeft(5, '0'));
                    cabecalho_lote.Append(BancoCliente.Dac_agencia_selecionada.ToString().PadRight(1, ' '));
                    cabecalho_lote.Append(BancoCliente.Conta_selecionada.ToString().PadLeft(12, '0'));
                    cabecalho_lote.Append(BancoCliente.Dac_conta_selecionado.ToString().PadRight(1, ' '));
                    cabecalho_lote.Append(" ".ToString().PadRight(1, ' '));
                    cabecalho_lote.Append(nome_emitente.Length > 30 ? nome_emitente.Substring(0, 30) : nome_emitente.PadRight(30, ' '));
                    cabecalho_lote.Append("".ToString().PadRight(40, ' '));
                    cabecalho_lote.Append(dadosCliente.Endereco_cliente.Length > 30 ? dadosCliente.Endereco_cliente.Substring(0, 30) : dadosCliente.Endereco_cliente.PadRight(30, ' '));
                    cabecalho_lote.Append(dadosCliente.Numero_imovel_cliente.ToString().PadLeft(5, '0'));
                    cabecalho_lote.Append(dadosCliente.Complemento_cliente.Length > 15 ? dadosCliente.Complemento_cliente.Substring(0, 15) : dadosCliente.Complemento_cliente.PadRight(15, ' '));
                    cabecalho_lote.Append(dadosCliente.Cidade_cliente.Length > 20 ? dadosCliente.Cidade_cliente.Substring(0, 20) : dadosCliente.Cidade_cliente.ToString().PadRight(20, ' '));
                    // Postal code is zero-filled on the left here, while the 341 batch header
                    // fills it with spaces on the right.
                    cabecalho_lote.Append(dadosCliente.Cep_cliente.ToString().PadLeft(8, '0'));
                    cabecalho_lote.Append(dadosCliente.Estado_cliente.ToString().PadRight(2, ' '));
                    cabecalho_lote.Append("".PadRight(8, ' '));
                    cabecalho_lote.Append("".PadRight(10, ' '));
                }
                if (cabecalho_lote.Length != 240)
                    throw new Exception("A linha header do lote do BANCO DO BRASIL, registro é diferente de 240.");

                return cabecalho_lote.ToString();
            }
            catch (Exception except)
            {
                this.erros_remessa.AppendLine(except.Message);
                return "";
            }
        }

        // Cabecalho do banco Bradesco .. tamanho de linha 500 caracteres
        public string header_bradesco_500()
        {
            // Builds the 500-character file header from the instance's configuracoes_banco field
            // rather than from a parameter. The date is written year first (yyyyMMdd), unlike the
            // day-first 240-character headers, and the record ends with the fixed sequence
            // "000001".
            StringBuilder cabecalho = new StringBuilder();

            try
            {
                cabecalho.Append("0");
                cabecalho.Append(configuracoes_banco.Codigo_convenio.PadLeft(8, '0'));
                // Appending the int writes one digit, 1 for an 11-character document and 2
                // otherwise, ahead of the document zero-padded to 15.
                cabecalho.Append(cnpj_emitente.Length == 11 ? 1 : 2);
                cabecalho.Append(cnpj_emitente.PadLeft(15, '0'));
                cabecalho.Append(nome_emitente.Length > 40 ? nome_emitente.Substring(0, 40) : nome_emitente.PadRight(40, ' '));
                cabecalho.Append("20");
                cabecalho.Append("1");
                // Sequence is five digits here, so 7 becomes "00007"; the 001 file header uses
                // six.
                cabecalho.Append(this.sequencia_remessa.ToString().PadLeft(5, '0'));
                cabecalho.Append("0".PadLeft(5, '0'));
                cabecalho.Append(DateTime.Now.ToString("yyyyMMdd"));
                cabecalho.Append(DateTime.Now.ToString("HHmmss"));
                cabecalho.Append("".PadLeft(5, ' '));
                cabecalho.Append("".PadLeft(3, ' '));
                cabecalho.Append("".PadLeft(5, ' '));
                cabecalho.Append("0");
                cabecalho.Append("".PadRight(74, ' '));
                cabecalho.Append("".PadRight(80, ' '));
                cabecalho.Append("".PadRight(234, ' '));
                cabecalho.Append("000001");
                // Widths are 1+8+1+15+40+2+1+5+5+8+6+5+3+5+1+74+80+234+6 = 500.
                if (cabecalho.Length != 500)
                    throw new Exception("A linha header do Bradesco é diferente de 500.");

                return cabecalho.ToString();
            }
            catch (Exception except)
            {
                this.erros_remessa.AppendLine(except.Message);
                return "";
            }
        }

        //Segmento A e J da remessa itaú

        public string segmento_a_e_j_itau(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, csDados_Clientes dados, CsConfigBanco banco_fornecedor, int cont_registros)
        {
            // Builds one 341 detail line numbered by cont_registros, which is zero-padded to 5
            // digits. Type 17 gets segment J, whose fields are cut out of the string in
            // Cod_instrucao1; every other type gets segment A. Each branch adds 223 characters to
            // the 17-character prefix.
            try
            {
                StringBuilder segmento_a_e = new StringBuilder();
                string tipo_segmento = "";
                string valor_cobrado_por_fora_do_titulo = "";

                string cod_barras_completo_doc_funcionalidade = "";
                string dig_verificador_barras_funcionalidade = "";
                string vencimento_funcionalidade = "";
                string multi_valor_bloquet = "";
                string cod_barras_bloquet = "";

                if (cstitulo.Tipo_Pagamento == 17)
                {
                    // Type 17 slices Cod_instrucao1 at fixed positions: index 3 (one character),
                    // index 32 (one), indices 33 to 36 (four), and three pieces at 4 to 8, 10 to
                    // 19 and 21 to 30, which are joined into 25 characters and skip indices 9, 20
                    // and 31. A string shorter than 37 characters throws here, and the detail line
                    // is logged as an error.
                    cod_barras_completo_doc_funcionalidade = cstitulo.Cod_instrucao1;
                    dig_verificador_barras_funcionalidade = cod_barras_completo_doc_funcionalidade.Substring(3, 1);
                    vencimento_funcionalidade = cod_barras_completo_doc_funcionalidade.Substring(32, 1);
                    multi_valor_bloquet = cod_barras_completo_doc_funcionalidade.Substring(33, 4);
                    cod_barras_bloquet = cod_barras_completo_doc_funcionalidade.Substring(4, 5) + cod_barras_completo_doc_funcionalidade.Substring(10, 10) + cod_barras_completo_doc_funcionalidade.Substring(21, 10);
                    tipo_segmento = "J";
                    valor_cobrado_por_fora_do_titulo = "0".ToString().PadRight(15, '0');
                }
                else
                {
                    tipo_segmento = "A";
                    valor_cobrado_por_fora_do_titulo = "0".ToString().PadRight(15, '0');
                }

                segmento_a_e.Append("341");
                segmento_a_e.Append("0001");
                segmento_a_e.Append("3");
                segmento_a_e.Append(cont_registros.ToString().PadLeft(5, '0'));
                segmento_a_e.Append(tipo_segmento);
                // The occurrence code is filled with zeros on the right to three characters. An
                // unmapped "05" therefore becomes "050", while a code already mapped by
                // header_lote_240_itau stays "519".
                segmento_a_e.Append(cstitulo.Tipo_ocorrencia.ToString().PadRight(3, '0'));

                if (tipo_segmento == "A")
                {
                    segmento_a_e.Append("0".ToString().PadRight(3, '0'));
                    segmento_a_e.Append(banco_fornecedor.Banco_selecionado.ToString().PadRight(3, '0'));
                    // Builds the 20-character account field by joining its parts. For example,
                    // agency "1234", account "5678" and check digit "9" give "0" + "1234" + two
                    // spaces + "000000" + "05678" + " " + "9", which is 20 characters. PadRight
                    // only fills a shorter result, so a longer agency or account widens the line
                    // and fails the check.
                    segmento_a_e.Append(("0" + banco_fornecedor.Agencia_selecionada + "  " + "0".PadLeft(6, '0') + banco_fornecedor.Conta_selecionada.PadLeft(5, '0') + " " + banco_fornecedor.Dac_agencia_selecionada).ToString().PadRight(20, ' '));
                    segmento_a_e.Append((dados.Nome_cliente.Length > 30 ? dados.Nome_cliente.Substring(0, 30) : dados.Nome_cliente.PadRight(30, ' ')));
                    segmento_a_e.Append(cstitulo.Seu_numero.ToString().PadRight(20, ' '));
                    segmento_a_e.Append(cstitulo.Vencimento.ToString("ddMMyyyy"));
                    segmento_a_e.Append("009");
                    segmento_a_e.Append("0".PadRight(15, '0'));
                    // The amount is formatted with N2 in the current culture and stripped of
                    // commas and dots, which leaves the value in cents. For example, 1234.5
                    // becomes "1.234,50" or "1,234.50", then "123450", then "000000000123450".
                    // This depends on the culture using only commas and dots as separators.
                    segmento_a_e.Append((System.Convert.ToDouble(cstitulo.Valor).ToString("N2").Replace(",", "").Replace(".", "").PadLeft(15, '0')));
                    segmento_a_e.Append((valor_cobrado_por_fora_do_titulo.PadLeft(15, '0')));
                    segmento_a_e.Append("".PadRight(5, ' '));
                    // The due date and amount are written again in the later date and value
                    // fields.
                    segmento_a_e.Append((cstitulo.Vencimento.ToString("ddMMyyyy")));
                    segmento_a_e.Append((System.Convert.ToDouble(cstitulo.Valor).ToString("N2").Replace(",", "").Replace(".", "").PadLeft(15, '0')));
                    segmento_a_e.Append("".ToString().PadRight(18, ' '));
                    segmento_a_e.Append("".ToString().PadRight(2, ' '));
                    segmento_a_e.Append("0".PadRight(6, '0'));
                    segmento_a_e.Append(dados.Cnpj_cliente.ToString().PadLeft(14, '0'));
                    segmento_a_e.Append("".ToString().PadRight(12, ' '));
                    segmento_a_e.Append("".ToString().PadRight(1, ' '));
                    segmento_a_e.Append("".PadRight(10, ' '));
                }

                else if (tipo_segmento == "J")
                {
                    segmento_a_e.Append((banco_fornecedor.Banco_selecionado.ToString().PadRight(3, '0')));
                    segmento_a_e.Append((dig_verificador_barras_funcionalidade));
                    segmento_a_e.Append((vencimento_funcionalidade));
                    segmento_a_e.Append((multi_valor_bloquet));
                    // The first amount in segment J has only 10 digits, so 100,000,000.00 or more
                    // widens the line past 240.
                    segmento_a_e.Append((System.Convert.ToDouble(cstitulo.Valor).ToString("N2").Replace(",", "").Replace(".", "").PadLeft(10, '0')));
                    // The sliced code is already 25 characters when the slicing succeeds, so this
                    // padding changes nothing.
                    segmento_a_e.Append((cod_barras_bloquet.PadLeft(25, '0')));
                    segmento_a_e.Append((dados.Nome_cliente.Length > 30 ? dados.Nome_cliente.Substring(0, 30) : dados.Nome_cliente.PadRight(30, ' ')));
                    segmento_a_e.Append(cstitulo.Vencimento.ToString("ddMMyyyy"));
                    segmento_a_e.Append((System.Convert.ToDouble(cstitulo.Valor).ToString("N2").Replace(",", "").Replace(".", "").PadLeft(15, '0')));
                    segmento_a_e.Append("0".PadLeft(15, '0'));
                    segmento_a_e.Append("0".PadLeft(15, '0'));
                    segmento_a_e.Append(cstitulo.Vencimento.ToString("ddMMyyyy"));
                    segmento_a_e.Append((System.Convert.ToDouble(cstitulo.Valor).ToString("N2").Replace(",", "").Replace(".", "").PadLeft(15, '0')));
                    segmento_a_e.Append("0".PadLeft(15, '0'));
                    segmento_a_e.Append(" ".PadLeft(20, ' '));
                    segmento_a_e.Append(" ".PadLeft(13, ' '));
                    // Padding a single space with '0' gives fourteen zeros followed by the space.
                    segmento_a_e.Append(" ".PadLeft(15, '0'));
                    segmento_a_e.Append(" ".PadLeft(10, ' '));
                }

                if (segmento_a_e.Length != 240)
                    throw new Exception("A linha detalhe do Banco Itaú, registro " + cont_registros.ToString() + " é diferente de 240.");

                return segmento_a_e.ToString();

            }
            catch (Exception except)
            {
                this.erros_remessa.AppendLine(except.Message);
                return "";
            }

        }


        // Segmento A e G da remessa do Banco do brasil
        public string segmento_a_e_g_banco_do_brasil(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, csDados_Clientes dados, CsConfigBanco banco_fornecedor, int cont_registros, int cont_lote)
        {
            // Builds one 001 detail line, numbered by cont_lote and cont_registros. Type 17 gets
            // segment G, sliced from Cod_instrucao1 at the same positions as in
            // segmento_a_e_j_itau; every other type gets segment A.
            try
            {
                StringBuilder segmento_a_e_G = new StringBuilder();
                string forma_pagamento = "";
                string tipo_segmento = "";
                string valor_cobrado_por_fora_do_titulo = "";

                string cod_barras_completo_doc_funcionalidade = "";
                string dig_verificador_barras_funcionalidade = "";
                string vencimento_funcionalidade = "";
                string multi_valor_bloquet = "";
                string cod_barras_bloquet = "";
                if (cstitulo.Tipo_Pagamento == 17)
                {
                    cod_barras_completo_doc_funcionalidade = cstitulo.Cod_instrucao1;
                    dig_verificador_barras_funcionalidade = cod_barras_completo_doc_funcionalidade.Substring(3, 1);
                    vencimento_funcionalidade = cod_barras_completo_doc_funcionalidade.Substring(32, 1);
                    multi_valor_bloquet = cod_barras_completo_doc_funcionalidade.Substring(33, 4);
                    cod_barras_bloquet = cod_barras_completo_doc_funcionalidade.Substring(4, 5) + cod_barras_completo_doc_funcionalidade.Substring(10, 10) + cod_barras_completo_doc_funcionalidade.Substring(21, 10);
                    tipo_segmento = "G";
                    valor_cobrado_por_fora_do_titulo = "0".ToString().PadRight(15, '0');
                }
                else
                {
                    tipo_segmento = "A";
                    valor_cobrado_por_fora_do_titulo = "0".ToString().PadRight(15, '0');
                }

                // Three-digit code written only in segment A: "018" for type 11, "700" for type 16
                // and "000" for all other types.
                if (cstitulo.Tipo_Pagamento == 11)
                    forma_pagamento = "018";
                else if (cstitulo.Tipo_Pagamento == 16)
                    forma_pagamento = "700";
                else
                    forma_pagamento = "000";

                segmento_a_e_G.Append("001");
                segmento_a_e_G.Append(cont_lote.ToString().PadLeft(4, '0'));
                segmento_a_e_G.Append("3");
                segmento_a_e_G.Append(cont_registros.ToString().PadLeft(5, '0'));
                segmento_a_e_G.Append((tipo_segmento));
                if (tipo_segmento == "A")
                {
                    // Convert.ToInt16 drops leading zeros, so "00" is written as "0". Segment A
                    // adds up to 240 only when this is one character, so an occurrence code of 10
                    // or more gives 241 characters and the line is rejected.
                    segmento_a_e_G.Append(Convert.ToInt16(cstitulo.Tipo_ocorrencia).ToString());
                    segmento_a_e_G.Append("00");
                    segmento_a_e_G.Append((forma_pagamento));
                    // The supplier bank, agency and account are zero-filled on the left, and an
                    // empty check digit becomes a space.
                    segmento_a_e_G.Append((banco_fornecedor.Banco_selecionado.PadLeft(3, '0')));
                    segmento_a_e_G.Append((banco_fornecedor.Agencia_selecionada.ToString().PadLeft(5, '0')));
                    segmento_a_e_G.Append((banco_fornecedor.Dac_agencia_selecionada.PadLeft(1, ' ')));
                    segmento_a_e_G.Append((banco_fornecedor.Conta_selecionada.ToString().PadLeft(12, '0')));
                    segmento_a_e_G.Append((banco_fornecedor.Dac_conta_selecionado.ToString().PadLeft(1, ' ')));
                    segmento_a_e_G.Append((" "));
                    segmento_a_e_G.Append((dados.Nome_cliente.Length > 30 ? dados.Nome_cliente.Substring(0, 30) : dados.Nome_cliente.PadRight(30, ' ')));
                    segmento_a_e_G.Append((cstitulo.Seu_numero.PadRight(20, ' ')));
                    segmento_a_e_G.Append((cstitulo.Vencimento.ToString("ddMMyyyy")));
                    segmento_a_e_G.Append("BRL");
                    segmento_a_e_G.Append(("0".ToString().PadLeft(15, '0')));
                    segmento_a_e_G.Append((cstitulo.Valor.ToString("n2").Replace(",", "").Replace(".", "").PadLeft(15, '0')));
                    // Padding "0" with spaces gives nineteen spaces followed by "0".
                    segmento_a_e_G.Append(("0".PadLeft(20, ' ')));
                    segmento_a_e_G.Append(("0".PadLeft(8, '0')));
                    segmento_a_e_G.Append(("0".PadLeft(15, '0')));
                    segmento_a_e_G.Append("".ToString().PadRight(40, ' '));
                    segmento_a_e_G.Append("".PadRight(12, ' '));
                    segmento_a_e_G.Append("0");
                    segmento_a_e_G.Append("".PadRight(10, ' '));
                }

                else if (tipo_segmento == "G")
                {
                    // Segment G starts with a blank, "00" and the supplier bank code, followed by
                    // the pieces sliced from Cod_instrucao1 and the amount in cents.
                    segmento_a_e_G.Append(" ");
                    segmento_a_e_G.Append("00");
                    segmento_a_e_G.Append((banco_fornecedor.Banco_selecionado.PadLeft(3, '0')));
                    segmento_a_e_G.Append((dig_verificador_barras_funcionalidade));
                    segmento_a_e_G.Append((vencimento_funcionalidade));
                    segmento_a_e_G.Append((cstitulo.Valor.ToString("n2").Replace(",", "").Replace(".", "").PadLeft(15, '0')));
                    segmento_a_e_G.Append((cod_barras_bloquet));
                    // Client inscription type: 1 when Cnpj_cliente has 11 characters and 2
                    // otherwise, ahead of the document zero-padded to 15.
                    segmento_a_e_G.Append((dados.Cnpj_cliente.Length == 11 ? 1 : 2));
                    segmento_a_e_G.Append((dados.Cnpj_cliente.PadLeft(15, '0')));
                    segmento_a_e_G.Append((dados.Nome_cliente.Length > 30 ? dados.Nome_cliente.Substring(0, 30) : dados.Nome_cliente.PadRight(30, ' ')));
                    segmento_a_e_G.Append((cstitulo.Vencimento.ToString("ddMMyyyy")));
                    segmento_a_e_G.Append((cstitulo.Valor.ToString("n2").Replace(",", "").Replace(".", "").PadLeft(15, '0')));
                    segmento_a_e_G.Append("BRL");
                    segmento_a_e_G.Append(("0".ToString().PadLeft(15, '0')));
                    segmento_a_e_G.Append((cstitulo.Seu_numero.PadRight(15, ' ')));
                    segmento_a_e_G.Append((banco_fornecedor.Agencia_selecionada.ToString().PadLeft(5, '0')));
                    segmento_a_e_G.Append((banco_fornecedor.Dac_agencia_selecionada.PadLeft(1, ' ')));
                    segmento_a_e_G.Append(("0".PadLeft(10, ' ')));
                    //CAMPO BRANCO OU ENDEREÇO CASO SEJA PIX...
                    segmento_a_e_G.Append("".ToString().PadRight(40, ' '));
                    // PARA IMPORTAR O TITULO NO SISTEMA DO BANCO DO BRASIL
                    segmento_a_e_G.Append("02");
                    // The title's issue date, day first.
                    segmento_a_e_G.Append(cstitulo.Emissao.ToString("ddMMyyyy"));
                    segmento_a_e_G.Append("0".PadRight(10, '0'));
                    segmento_a_e_G.Append("0".PadRight(1, '0'));
                    segmento_a_e_G.Append("0".PadRight(5, '0'));
                    segmento_a_e_G.Append("0".PadRight(15, '0'));
                    segmento_a_e_G.Append("0".PadRight(1, '0'));
                    segmento_a_e_G.Append("0".PadRight(2, '0'));
                    segmento_a_e_G.Append("0".PadRight(8, '0'));
                    segmento_a_e_G.Append(" ");
                }

                if (segmento_a_e_G.Length != 240)
                    throw new Exception("A linha detalhe do Banco do Brasil, registro " + cont_registros.ToString() + " é diferente de 240.");

                return segmento_a_e_G.ToString();

            }
            catch (Exception except)
            {
                this.erros_remessa.AppendLine(except.Message);
                return "";
            }
        }


        //detalhe da remessa escrito para o bradesco
        public string detalhe_bradesco_500(csTitulo cstitulo, cs_Financeiro_cliente financ_cliente, csDados_Clientes dados, CsConfigBanco banco_fornecedor, int cont_registros)
        {
            try
            {
                // Builds one 500-character detail line. The switch picks the two-digit form code
                // and a 40-character instruction from the title type. The rest of the line mixes
                // client data, the supplier's bank data, the carteira from the instance's
                // configuracoes_banco and financ_cliente's Valor_juros, and it ends with
                // cont_registros as a 6-digit sequence.
                string codigo_forma = "";
                string instrucao = "";

                // Any other type leaves both values empty. The instruction is space-filled to 40
                // below, but the empty form code leaves the line two characters short at 498, so
                // it is rejected.
                switch (cstitulo.Tipo_Pagamento)
                {
                    case 14:
                        codigo_forma = "01";
                        instrucao = "".PadRight(40, ' ');
                        break;
                    case 15:
                        codigo_forma = "02";
                        // Type 15 uses Cod_instrucao2, cut to 40 characters or space-filled on the
                        // right.
                        instrucao = cstitulo.Cod_instrucao2.ToString().Trim().Length > 40 ? cstitulo.Cod_instrucao2.Substring(0, 40) : cstitulo.Cod_instrucao2.ToString().PadRight(40, ' ');
                        break;
                    case 16:
                        codigo_forma = "03";
                        // Types 16 and 11 build "C000000", then the first two characters of
                        // Cod_instrucao1, then its last character zero-padded to two, then 29
                        // spaces. For example, "12345" gives "C0000001205" plus 29 spaces, 40 in
                        // all. Cod_instrucao1 needs at least two characters.
                        instrucao = "C000000" + (cstitulo.Cod_instrucao1.ToString().Substring(0, 2)).PadLeft(2, '0') + (cstitulo.Cod_instrucao1.ToString().Substring(cstitulo.Cod_instrucao1.ToString().Length - 1)).PadLeft(2, '0') + "".PadRight(29, ' ');
                        break;
                    case 11:
                        codigo_forma = "08";
                        instrucao = "C000000" + (cstitulo.Cod_instrucao1.ToString().Substring(0, 2)).PadLeft(2, '0') + (cstitulo.Cod_instrucao1.ToString().Substring(cstitulo.Cod_instrucao1.ToString().Length - 1)).PadLeft(2, '0') + "".PadRight(29, ' ');
                        break;
                    case 17:
                        codigo_forma = "31";
                        // Type 17 joins the same 25 characters sliced in the 240-character
                        // details, then the characters at index 32 and index 3, then 13 spaces,
                        // for 40 characters.
                        instrucao = cstitulo.Cod_instrucao1.ToString().Substring(4, 5) + cstitulo.Cod_instrucao1.ToString().Substring(10, 10) + cstitulo.Cod_instrucao1.ToString().Substring(21, 10) + cstitulo.Cod_instrucao1.ToString().Substring(32, 1) + cstitulo.Cod_instrucao1.ToString().Substring(3, 1) + "".PadRight(13, ' ');
                        break;
                }

                StringBuilder detalhe_desconto_cpf_dois = new StringBuilder();
                detalhe_desconto_cpf_dois.Append("1");
                detalhe_desconto_cpf_dois.Append(dados.Cnpj_cliente.Length == 11 ? 1 : 2);
                detalhe_desconto_cpf_dois.Append(dados.Cnpj_cliente.PadLeft(15, '0'));
                detalhe_desconto_cpf_dois.Append(dados.Nome_cliente.Length > 30 ? dados.Nome_cliente.Substring(0, 30) : dados.Nome_cliente.PadRight(30, ' '));
                detalhe_desconto_cpf_dois.Append(dados.Endereco_cliente.Length > 40 ? dados.Endereco_cliente.Substring(0, 40) : dados.Endereco_cliente.PadRight(40, ' '));
                detalhe_desconto_cpf_dois.Append(dados.Cep_cliente.PadLeft(8, '0'));
                detalhe_desconto_cpf_dois.Append(banco_fornecedor.Banco_selecionado.PadLeft(3, '0'));
                detalhe_desconto_cpf_dois.Append(banco_fornecedor.Agencia_selecionada.PadLeft(5, '0'));
                detalhe_desconto_cpf_dois.Append(banco_fornecedor.Dac_agencia_selecionada);
                detalhe_desconto_cpf_dois.Append(banco_fornecedor.Conta_selecionada.PadLeft(13, '0'));
                detalhe_desconto_cpf_dois.Append(banco_fornecedor.Dac_conta_selecionado.PadRight(2, ' '));
                detalhe_desconto_cpf_dois.Append(cstitulo.Seu_numero.PadRight(16, ' '));
                detalhe_desconto_cpf_dois.Append(configuracoes_banco.Carteira_selecionada.PadLeft(3, '0'));
                detalhe_desconto_cpf_dois.Append(cstitulo.Nosso_numero.PadRight(12, ' '));
                // Padding "0" on the right with spaces gives "0" followed by 14 spaces.
                detalhe_desconto_cpf_dois.Append("0".PadRight(15, ' '));
                detalhe_desconto_cpf_dois.Append(cstitulo.Vencimento.ToString("yyyyMMdd"));
                detalhe_desconto_cpf_dois.Append(cstitulo.Emissao.ToString("yyyyMMdd"));
                detalhe_desconto_cpf_dois.Append("0".PadLeft(8, '0'));
                detalhe_desconto_cpf_dois.Append("0");
                // For type 17 these two fields come from indices 33 to 36 and 37 to 46 of
                // Cod_instrucao1, so that string needs at least 47 characters. Other types get
                // "0000" and the amount in cents, zero-padded to 10.
                detalhe_desconto_cpf_dois.Append((cstitulo.Tipo_Pagamento == 17 ? cstitulo.Cod_instrucao1.Substring(33, 4) : "0000"));
                detalhe_desconto_cpf_dois.Append((cstitulo.Tipo_Pagamento == 17 ? cstitulo.Cod_instrucao1.Substring(37, 10) : System.Convert.ToDouble(cstitulo.Valor).ToString("N2").Replace(",", "").Replace(".", "").PadLeft(10, '0')));
                detalhe_desconto_cpf_dois.Append(System.Convert.ToDouble(cstitulo.Valor).ToString("N2").Replace(",", "").Replace(".", "").PadLeft(15, '0'));
                // The sign of Valor_juros splits it across two fields. A negative value goes into
                // the first field without its minus sign, and a positive value goes into the
                // second. For example, -12.34 gives "000000000001234" and then 15 zeros; zero
                // fills both fields with zeros.
                detalhe_desconto_cpf_dois.Append(System.Convert.ToDouble(financ_cliente.Valor_juros) < 0 ? System.Convert.ToDouble(financ_cliente.Valor_juros).ToString("N2").Replace(",", "").Replace("-", "").Replace(".", "").PadLeft(15, '0') : "0".PadLeft(15, '0'));
                detalhe_desconto_cpf_dois.Append(System.Convert.ToDouble(financ_cliente.Valor_juros) > 0 ? System.Convert.ToDouble(financ_cliente.Valor_juros).ToString("N2").Replace(",", "").Replace(".", "").PadLeft(15, '0') : "0".PadLeft(15, '0'));
                detalhe_desconto_cpf_dois.Append("05"); // TIPO DE DESCONTO -  FIXO
                detalhe_desconto_cpf_dois.Append("0000000000");
                detalhe_desconto_cpf_dois.Append("  ");
                detalhe_desconto_cpf_dois.Append(codigo_forma); // FORMA DE CANCELAMENTO
                detalhe_desconto_cpf_dois.Append(cstitulo.Vencimento.ToString("yyyyMMdd"));
                detalhe_desconto_cpf_dois.Append("   "); // CAMPOS BRANCOS
                detalhe_desconto_cpf_dois.Append("01"); // MOEDA - FIXO - REAL
                detalhe_desconto_cpf_dois.Append("".PadLeft(10, ' ')); // CAMPOS BRANCOS
                // The occurrence code loses its leading zeros, and the 500 total holds only when
                // it is a single digit.
                detalhe_desconto_cpf_dois.Append((Convert.ToInt16(cstitulo.Tipo_ocorrencia)).ToString());
                detalhe_desconto_cpf_dois.Append("00");
                detalhe_desconto_cpf_dois.Append("    ");
                detalhe_desconto_cpf_dois.Append("".PadRight(15, ' '));
                detalhe_desconto_cpf_dois.Append("".PadRight(15, ' '));
                detalhe_desconto_cpf_dois.Append("".PadRight(6, ' '));
                detalhe_desconto_cpf_dois.Append("".PadRight(40, ' ')); // CAMPO BRANCO
                detalhe_desconto_cpf_dois.Append(" ");
                detalhe_desconto_cpf_dois.Append(" ");
                detalhe_desconto_cpf_dois.Append(instrucao.PadRight(40, ' '));
                detalhe_desconto_cpf_dois.Append("00");
                detalhe_desconto_cpf_dois.Append("".PadRight(35, ' ')); // CAMPO BRANCO
                detalhe_desconto_cpf_dois.Append("".PadRight(22, ' '));
                detalhe_desconto_cpf_dois.Append("00000"); // FIXO
                detalhe_desconto_cpf_dois.Append(" "); // FIXO
                // For types 14 and 11, Cod_instr_cancelada is written as a number, so "01" becomes
                // "1"; it must be a single digit for the width to hold. Other types write "0".
                detalhe_desconto_cpf_dois.Append(cstitulo.Tipo_Pagamento == 14 || cstitulo.Tipo_Pagamento == 11 ? (Convert.ToInt16(cstitulo.Cod_instr_cancelada)).ToString() : "0");
                detalhe_desconto_cpf_dois.Append("0".PadLeft(7, '0'));
                detalhe_desconto_cpf_dois.Append("".PadRight(8, ' '));
                detalhe_desconto_cpf_dois.Append(cont_registros.ToString().PadLeft(6, '0'));

                // Widths add up to 500 when Dac_agencia_selecionada, the occurrence code and the
                // cancellation code are each one character and the form code is two.
                if (detalhe_desconto_cpf_dois.Length != 500)
                    throw new Exception("A linha detalhe do Bradesco, registro " + cont_registros.ToString() + " é diferente de 500.");

                return detalhe_desconto_cpf_dois.ToString();
            }
            catch (Exception except)
            {
                erros_remessa.AppendLine(except.Message);
                return "";
            }
        }

        //Trailler da remessa do banco itaú

        public string trailer_do_lote_itaú(int cod_lote, int qtdLote, double valor_lote)
        {
            // Builds the 341 batch trailer: the batch number, the record count qtdLote in 6 digits
            // and the batch amount in cents in 18 digits. For example, 1500.0 becomes "150000",
            // left-padded to 18. Widths are 3+4+1+9+6+18+18+171+10 = 240.
            try
            {
                StringBuilder trailer_lote = new StringBuilder();
                // Appending the ints 341 and 5 writes their decimal text, "341" and "5".
                trailer_lote.Append(341);
                trailer_lote.Append(cod_lote.ToString().PadLeft(4, '0'));
                trailer_lote.Append(5);
                trailer_lote.Append("".PadRight(9, ' '));
                trailer_lote.Append(qtdLote.ToString().PadLeft(6, '0'));
                trailer_lote.Append(valor_lote.ToString("n2").Replace(",", "").Replace(".", "").PadLeft(18, '0'));
                trailer_lote.Append("0".ToString().PadLeft(18, '0')); 
                trailer_lote.Append("".ToString().PadRight(171, ' '));
                trailer_lote.Append("0".ToString().PadRight(10, '0'));

                if (trailer_lote.Length != 240)
                    throw new Exception("A linha trailer do Itaú é diferente de 240.");

                return trailer_lote.ToString();
            }
            catch (Exception except)
            {
                this.erros_remessa.AppendLine(except.Message);
                return "";
            }
        }

        //Trailler da remessa do banco do brasil

        public string trailer_do_lote_banco_do_brasil(int cod_lote, int qtdLote, double valor_lote)
        {
            // Same structure as trailer_do_lote_itaú, with bank code "001" and ten trailing blanks
            // in place of ten zeros.
            try
            {
                StringBuilder trailer_lote = new StringBuilder();
                trailer_lote.Append("001");
                trailer_lote.Append(cod_lote.ToString().PadLeft(4, '0'));
                trailer_lote.Append("5");
                trailer_lote.Append("".PadRight(9, ' '));
                trailer_lote.Append(qtdLote.ToString().PadLeft(6, '0'));
                trailer_lote.Append(valor_lote.ToString("n2").Replace(",", "").Replace(".", "").PadLeft(18, '0'));
                trailer_lote.Append("0".ToString().PadRight(18, '0'));
                trailer_lote.Append("".PadRight(171, ' '));
                trailer_lote.Append("".PadRight(10, ' '));

                if (trailer_lote.Length != 240)
                    throw new Exception("A linha trailer do Banco do Brasil é diferente de 240.");

                return trailer_lote.ToString();
            }
            catch (Exception except)
            {
                this.erros_remessa.AppendLine(except.Message);
                return "";
            }
        }


        // Trailler do Itaú
        public string trailer_itau_240(int cont_registros, int qtd_lotes)
        {
            // Writes the file trailer with the batch field "9999" and the digit "9", followed by
            // qtd_lotes and cont_registros as 6-digit counts. Widths are 3+4+1+9+6+6+211 = 240, so
            // a count of a million or more widens the line and is rejected.
            try
            {
                StringBuilder trailler = new StringBuilder();
                trailler.Append("341");
                trailler.Append("9999");
                trailler.Append("9");
                trailler.Append("".PadRight(9, ' '));
                trailler.Append(qtd_lotes.ToString().PadLeft(6, '0'));
                trailler.Append(cont_registros.ToString().PadLeft(6, '0'));
                trailler.Append("".ToString().PadLeft(211, ' '));

                if (trailler.Length != 240)
                    throw new Exception("A linha trailer do Banco Itaú é diferente de 240.");

                return trailler.ToString();
            }
            catch (Exception except)
            {
                this.erros_remessa.AppendLine(except.Message);
                return "";
            }
        }

        // Trailler do Banco do Brasil
        public string trailer_banco_do_brasil_240(int cont_registros, int qtd_lotes)
        {
            // Same layout as trailer_itau_240, with bank code "001"; cont_registros and qtd_lotes
            // are written exactly as the caller passes them.
            try
            {
                StringBuilder trailler = new StringBuilder();
                trailler.Append("001");
                trailler.Append("9999");
                trailler.Append("9");
                trailler.Append("".PadRight(9, ' '));
                trailler.Append(qtd_lotes.ToString().PadLeft(6, '0'));
                trailler.Append((cont_registros).ToString().PadLeft(6, '0'));
                trailler.Append("".ToString().PadLeft(211, ' '));

                if (trailler.Length != 240)
                    throw new Exception("A linha trailer do Banco Itaú é diferente de 240.");

                return trailler.ToString();
            }
            catch (Exception except)
            {
                this.erros_remessa.AppendLine(except.Message);
                return "";
            }
        }

        //Trailler do bradesco

        public string trailer_bradesco_500(int cont_registros)
        {
            // Writes "9", the record count, the instance's valor_total in cents zero-padded to 17,
            // 470 blanks and the count again: 1+6+17+470+6 = 500. A total of 2500.75 gives eleven
            // zeros followed by "250075" in the amount field.
            try
            {
                StringBuilder trailer = new StringBuilder();
                trailer.Append("9");
                trailer.Append(cont_registros.ToString().PadLeft(6, '0'));
                trailer.Append(valor_total.ToString("n2").Replace(",", "").Replace(".", "").PadLeft(17, '0'));
                trailer.Append("".PadRight(470, ' '));
                trailer.Append(cont_registros.ToString().PadLeft(6, '0'));

                if (trailer.Length != 500)
                    throw new Exception("A linha trailer do Bradesco é diferente de 500.");

                return trailer.ToString();
            }
            catch (Exception except)
            {
                this.erros_remessa.AppendLine(except.Message);
                return "";
            }
        }

        /// <summary>
        /// Translates a bank's payment form code back into the title type numbers the builders
        /// switch on (11 and 14 to 17), returned as strings. For "237" the mapping is the exact
        /// inverse of the switch in detalhe_bradesco_500. For "341" several forms fold into one
        /// type: "30" and "31" both give "17", and "41" and "43" both give "11". Unknown forms and
        /// every other bank code give an empty string.
        /// </summary>
        public string RetornaForma(string banco, string forma)
        {
            // The bank code is compared as an exact string, so it must arrive as the bare three
            // characters with no padding.
            if (banco == "237")
            {
                switch (forma)
                {
                    case "01":
                        return "14"; // Boleto
                    case "02":
                        return "15";// débito em conta 
                    case "03":
                        return "16"; //transferência de fundos/TED
                    case "08":
                        return "11"; // ordem de crédito /saldo
                    case "31":
                        return "17"; // PIX

                    default:
                        return "";
                }
            }
            else if (banco == "341")
            {
                switch (forma)
                {
                    case "01":
                        return "14"; // Boleto
                    case "02":
                        return "15";// débito em conta 
                    case "03":
                        return "16"; //transferência de fundos/TED
                    case "05":
                        return "14"; //Título deixou de ser pago
                    case "07":
                        return "16"; //transferência de fundos/TED que foi efetivada
                    case "30":
                        return "17"; // PIX 
                    case "31":
                        return "17"; // PIX 
                    case "41":
                        return "11"; // ordem de crédito / que foi efetivada
                    case "43":
                        return "11"; // ordem de crédito /saldo
                    default:
                        return "";
                }
            }
            else
                return "";
        }
    }
}
