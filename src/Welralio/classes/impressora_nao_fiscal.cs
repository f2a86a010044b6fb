/*
 * Prints three kinds of receipt on a Bematech MP-4200 through the static BematechMP4200 wrapper:
 * an extract of a SAT electronic fiscal coupon, an extract of an NFC-e, and a sales order. The two
 * extract methods read everything from static state on the nt_02_00 and nt_08_00 screens (labels,
 * text boxes, data tables, the access key), while the order method queries the database itself
 * through comandos_sql and monta_nfe. All three share the instance flag porta_aberta, so the
 * printer model and port are set up once and reused by later calls until an error in an extract
 * method closes the port. Each method follows the same order: open the port if needed, print the
 * header, items, totals, payment, delivery and notes, then send a final raw two-character command.
 * Errors are shown in a MessageBox and are not rethrown, so callers never see a failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using nota;
using nota.Nt_02_00;
using padrao;
using Npgsql;
using Microsoft.CSharp;
//using Analise;

namespace Welralio.classes
{
    /// <summary>
    /// Holds no receipt data of its own; it keeps only the port flag, the company id and a SQL
    /// helper, so one instance can print several receipts in a row without reopening the port.
    /// </summary>
    public class impressoras_nao_fiscais
    {

        /// <summary>
        /// Set true once the port has been opened and cleared only by the catch blocks of the two
        /// extract methods; while it is true, later calls skip ConfiguraModeloImpressora and
        /// IniciaPorta entirely.
        /// </summary>
        public bool porta_aberta = false;

        /// <summary>
        /// Read once when the instance is created, so a change to SettingEmpresa afterwards is not
        /// seen by this instance; it chooses the item-line output call and filters every query in
        /// the order method.
        /// </summary>
        int Empresa = Welralio.Properties.Settings.Default.SettingEmpresa;
        /// <summary>
        /// Used only by ImprimePedidoVendaBemaMP4200 to load the order, its messages and its
        /// installments.
        /// </summary>
        comandos_sql ConsultaSQL = new comandos_sql();

        /// <summary>
        /// Prints the SAT coupon extract from the current nt_02_00 screen state, so that screen
        /// must already hold the issuer row, the items in dsNotas, the totals and a chave_acesso of
        /// at least 44 characters; anything missing raises an exception that ends in the message
        /// box.
        /// </summary>
        public void ImprimeCupomBemaMP4200()
        {
            try
            {
                int retorno = 0;

                // Opening is skipped when an earlier call left the port open; the model is
                // configured before the port is started, and either call returning zero or less
                // aborts the print before anything is sent.
                if (porta_aberta == false)
                {
                    retorno = BematechMP4200.ConfiguraModeloImpressora(7);
                    if (retorno <= 0) throw new Exception("Erro ao configurar a impressora!");
                    // An empty configured port is replaced by "USB" and written back into
                    // ConfigSAT, so later reads of the setting also see "USB".
                    if (String.IsNullOrEmpty(nota.Nt_02_00.nt_02_00.ConfigSAT.porta_impressora)) nota.Nt_02_00.nt_02_00.ConfigSAT.porta_impressora = "USB";
                    retorno = BematechMP4200.IniciaPorta(nota.Nt_02_00.nt_02_00.ConfigSAT.porta_impressora);
                    if (retorno <= 0) throw new Exception("Erro ao configurar a porta impressora!\nPorta: " + nota.Nt_02_00.nt_02_00.ConfigSAT.porta_impressora);
                }

                porta_aberta = true;

                // Barcode settings are sent before any text so that the CODE128 printed near the
                // end uses them.
                BematechMP4200.ConfiguraCodigoBarras(90, 0, 0, 1, 20);

                // Only these first three header lines have their return value checked; a result of
                // zero or less here stops the receipt with a connection message, while later
                // writes ignore their results.
                retorno = BematechMP4200.BematechTX(nota.Nt_02_00.nt_02_00.drEmitente[0]["fantasia"].ToString() + "\r\n");
                if (retorno <= 0) throw new Exception("Não foi possível imprimir! Verifique se a impressora está conectada corretamente!");
                retorno = BematechMP4200.BematechTX(nota.Nt_02_00.nt_02_00.lblRazaoEmitente.Text + "\r\n");
                if (retorno <= 0) throw new Exception("Não foi possível imprimir! Verifique se a impressora está conectada corretamente!");
                retorno = BematechMP4200.BematechTX(nota.Nt_02_00.nt_02_00.lblEnderecoEmitente.Text.Trim() + ", " + nota.Nt_02_00.nt_02_00.lblNumeroEmitente.Text.Trim() + "\r\n");
                if (retorno <= 0) throw new Exception("Não foi possível imprimir! Verifique se a impressora está conectada corretamente!");

                BematechMP4200.BematechTX("");
                BematechMP4200.BematechTX("CNPJ: " + nota.Nt_02_00.nt_02_00.lblCNPJEmitente.Text + " IM: " + nota.Nt_02_00.nt_02_00.drEmitente[0]["inscricao_municipal"].ToString() + "\r\n");
                BematechMP4200.BematechTX("Telefone: " + nota.Nt_02_00.nt_02_00.drEmitente[0]["fone"].ToString() + "\r\n");
                BematechMP4200.BematechTX("--------------------------------------------------\r\n");
                BematechMP4200.BematechTX("");
                BematechMP4200.BematechTX("");
                // The coupon number is left-padded with zeros to six digits, so "123" prints as
                // "000123"; a longer number is printed unchanged.
                BematechMP4200.FormataTX("            EXTRATO DO CUPOM " + nota.Nt_02_00.nt_02_00.txtNota.Text.PadLeft(6, '0') + "\r\n", 2, 0, 0, 0, 1);
                BematechMP4200.FormataTX("            CUPOM FISCAL ELETRÔNICO SAT\r\n", 2, 0, 0, 0, 1);
                BematechMP4200.BematechTX("--------------------------------------------------\r\n");
                // The consumer document is passed through RetornaMascaraCPFCNPJ first; when that
                // result equals "99999" the label is printed with no number after it.
                if (padrao.utilitarios.RetornaMascaraCPFCNPJ(nota.Nt_02_00.nt_02_00.txtCNPJDestinatario.Text) == "99999")
                    BematechMP4200.BematechTX("CPF/CNPJ DO CONSUMIDOR: \r\n");
                else BematechMP4200.BematechTX("CPF/CNPJ DO CONSUMIDOR: " + padrao.utilitarios.RetornaMascaraCPFCNPJ(nota.Nt_02_00.nt_02_00.txtCNPJDestinatario.Text) + "\r\n");

                BematechMP4200.BematechTX("--------------------------------------------------");
                BematechMP4200.BematechTX("COD    | DESC      | QTDE UN | VL TR R$ | VL ITEM\r\n");

                int compTAGItem = 0;

                // One line per row of dsNotas; an empty table prints just the column header
                // followed by the separator.
                for (int i = 0; i < nota.Nt_02_00.nt_02_00.dsNotas.Rows.Count; i++)
                {
                    compTAGItem = 0;

                    // Product names longer than 15 characters are cut to their first 15 so the
                    // description stays short enough for the padding below.
                    string produto = nota.Nt_02_00.nt_02_00.dsNotas.Rows[i]["produto"].ToString().Length > 15 ? nota.Nt_02_00.nt_02_00.dsNotas.Rows[i]["produto"].ToString().Substring(0, 15) : nota.Nt_02_00.nt_02_00.dsNotas.Rows[i]["produto"].ToString();

                    // The line value is quantity times unit price formatted with "n2", which
                    // follows the current culture; for example 3 × 4,50 gives "13,50".
                    string valor_item = (Convert.ToDouble(nota.Nt_02_00.nt_02_00.dsNotas.Rows[i]["quantidade"]) * Convert.ToDouble(nota.Nt_02_00.nt_02_00.dsNotas.Rows[i]["unitario"])).ToString("n2");
                    // Built as code, two spaces, name, quantity, unit, "X", unit price and the
                    // item tax value in parentheses, with no line ending; the value is appended
                    // afterwards.
                    string descricao = nota.Nt_02_00.nt_02_00.dsNotas.Rows[i]["codigo"].ToString() + "  " + produto + " " + nota.Nt_02_00.nt_02_00.dsNotas.Rows[i]["quantidade"].ToString() + " " + nota.Nt_02_00.nt_02_00.dsNotas.Rows[i]["unidade"].ToString() + "X" + Convert.ToDouble(nota.Nt_02_00.nt_02_00.dsNotas.Rows[i]["unitario"]).ToString("n2") + "(" + Convert.ToDouble(nota.Nt_02_00.nt_02_00.dsNotas.Rows[i]["valorTributo"]).ToString("n2") + ")";
                    int auxia = valor_item.Length + descricao.Length;

                    // compTAGItem is the count of spaces needed so description plus value fills 65
                    // columns; with a 40-character description and "13,50" it is 65 − 45 = 20.
                    compTAGItem = 65 - auxia;

                    // Padding the value to compTAGItem plus its own length puts compTAGItem spaces
                    // in front: 20 + 5 = 25 characters, and 40 + 25 = 65; if the pair already
                    // exceeds 65 the value is left as is, and if the description alone exceeds 65
                    // the width turns negative and PadLeft throws.
                    string zero = valor_item.PadLeft(compTAGItem + valor_item.Length, ' ');

                    // Company 1418 sends the item line through plain BematechTX, every other
                    // company through FormataTX with the arguments shown.
                    if (Empresa != 1418)
                    {
                        BematechMP4200.FormataTX(descricao + zero, 1, 0, 0, 0, 0);
                    }
                    else
                    {
                        BematechMP4200.BematechTX(descricao + zero);
                    }

                    // The item text carries no line ending, so this raw command ends each item
                    // line.
                    BematechMP4200.ComandoTX("\r\n", "\r\n".Length);
                }

                BematechMP4200.BematechTX("--------------------------------------------------\r\n");

                // Each total is right-aligned so the line is 40 characters: "Subtotal: " is 10
                // long, so a value such as "1.234,56" is padded to 38 and fills columns 11 to 40.
                BematechMP4200.BematechTX("Subtotal: " + nota.Nt_02_00.nt_02_00.lblTotalProdutos.Text.PadLeft(40 - "Subtotal: ".Length + nota.Nt_02_00.nt_02_00.lblTotalProdutos.Text.Length, ' ') + "\r\n");
                BematechMP4200.BematechTX("Desconto: " + nota.Nt_02_00.nt_02_00.txtDesconto.Text.PadLeft(40 - "Desconto: ".Length + nota.Nt_02_00.nt_02_00.txtDesconto.Text.Length, ' ') + "\r\n");
                // The surcharge is always printed as the literal "0,00"; the 11-character label
                // still yields a 40-character line.
                BematechMP4200.BematechTX("Acréscimo: " + "0,00".PadLeft(40 - "Acréscimo: ".Length + "0,00".Length, ' ') + "\r\n");
                // The total text box is parsed with Convert.ToDecimal and reformatted with "n2",
                // so a value it cannot parse throws and ends the print.
                BematechMP4200.BematechTX("Total R$: " + Convert.ToDecimal(nota.Nt_02_00.nt_02_00.txtTotalNota.Text).ToString("n2").PadLeft(40 - "Total R$: ".Length + Convert.ToDecimal(nota.Nt_02_00.nt_02_00.txtTotalNota.Text).ToString("n2").Length, ' ') + "\r\n");
                BematechMP4200.BematechTX("--------------------------------------------------\r\n");

                // Collects the distinct tipo_string values of dtFinanceiro in first-seen order, so
                // rows "CARTAO", "DINHEIRO", "CARTAO" print as "CARTAO,DINHEIRO".
                List<string> PagamentoTipoString = new List<string>();
                for (int i = 0; i < nota.Nt_02_00.nt_02_00.dtFinanceiro.Rows.Count; i++)
                {
                    if (!PagamentoTipoString.Contains(nota.Nt_02_00.nt_02_00.dtFinanceiro.Rows[i]["tipo_string"].ToString()))
                        PagamentoTipoString.Add(nota.Nt_02_00.nt_02_00.dtFinanceiro.Rows[i]["tipo_string"].ToString());
                }
                // With no financial rows the payment line falls back to the literal "DINHEIRO".
                BematechMP4200.BematechTX((nota.Nt_02_00.nt_02_00.dtFinanceiro.Rows.Count == 0 ? "DINHEIRO" : string.Join(",", PagamentoTipoString)) + "\r\n");
                // valor_troco is concatenated as it is, with no number formatting applied here.
                BematechMP4200.BematechTX("Troco: " + nota.Nt_02_00.nt_02_00.valor_troco + "\r\n");
                // The delivery block is printed whenever the first customer row's record_id is
                // anything other than "233".
                if (nota.Nt_02_00.nt_02_00.drCliente[0]["record_id"].ToString() != "233")
                {
                    BematechMP4200.BematechTX("Dados para a entrega\r\n");
                    BematechMP4200.BematechTX("End: " + nota.Nt_02_00.nt_02_00.txtEnderecoDestinatario.Text + ", " + nota.Nt_02_00.nt_02_00.txtNumeroDestinatario.Text + "\r\n");
                    BematechMP4200.BematechTX("Dest: " + nota.Nt_02_00.nt_02_00.txtRazaoDestinatario.Text + "\r\n");
                    BematechMP4200.BematechTX("--------------------------------------------------\r\n");
                }

                //Dados Adicionais / Valor Tributos -----------------------------------------
                if (!String.IsNullOrEmpty(nota.Nt_02_00.nt_02_00.txtDadosAdicionais.Text.Trim()))
                {
                    BematechMP4200.BematechTX("OBSERVAÇÕES DO CONTRIBUINTE\r\n");
                    BematechMP4200.BematechTX(nota.Nt_02_00.nt_02_00.txtDadosAdicionais.Text.Trim() + "\r\n");
                }

                // The tax label text must parse as a decimal; it is reprinted with "n2".
                BematechMP4200.BematechTX("Valor Aproximado dos Tributos: R$ " + Convert.ToDecimal(nota.Nt_02_00.nt_02_00.lblValorTributo.Text).ToString("n2") + " Fonte: IBPT \r\n");
                BematechMP4200.BematechTX("Conforme Lei Fed. 12.741/2012\r\n");

                // The equipment serial comes from MontaNFe.ConfigSAT and is zero-padded to 12
                // digits.
                BematechMP4200.FormataTX("              SAT Nº " + nota.Nt_02_00.nt_02_00.MontaNFe.ConfigSAT.serieEquip.PadLeft(12, '0') + "\r\n", 2, 0, 0, 0, 1);
                // Uses the stored emission date when dtNota has a row, otherwise the current clock
                // time, in both cases as day/month/year and 24-hour time.
                if (nota.Nt_02_00.nt_02_00.dtNota.Rows.Count > 0)
                    BematechMP4200.FormataTX("              " + Convert.ToDateTime(nota.Nt_02_00.nt_02_00.dtNota.Rows[0]["data_emissao"]).ToString("dd/MM/yyyy HH:mm:ss") + "\r\n", 2, 0, 0, 0, 1);
                else
                {
                    BematechMP4200.FormataTX("              " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "\r\n", 2, 0, 0, 0, 1);
                }
                // Prints the access key as eleven groups of four characters separated by spaces,
                // which reads positions 0 to 43, so a key shorter than 44 characters throws.
                BematechMP4200.FormataTX("       " + nota.Nt_02_00.nt_02_00.chave_acesso.Substring(0, 4) + " "
                                                    + nota.Nt_02_00.nt_02_00.chave_acesso.Substring(4, 4) + " "
                                                    + nota.Nt_02_00.nt_02_00.chave_acesso.Substring(8, 4) + " "
                                                    + nota.Nt_02_00.nt_02_00.chave_acesso.Substring(12, 4) + " "
                                                    + nota.Nt_02_00.nt_02_00.chave_acesso.Substring(16, 4) + " "
                                                    + nota.Nt_02_00.nt_02_00.chave_acesso.Substring(20, 4) + " "
                                                    + nota.Nt_02_00.nt_02_00.chave_acesso.Substring(24, 4) + " "
                                                    + nota.Nt_02_00.nt_02_00.chave_acesso.Substring(28, 4) + " "
                                                    + nota.Nt_02_00.nt_02_00.chave_acesso.Substring(32, 4) + " "
                                                    + nota.Nt_02_00.nt_02_00.chave_acesso.Substring(36, 4) + " "
                                                    + nota.Nt_02_00.nt_02_00.chave_acesso.Substring(40, 4) + "\r\n", 1, 0, 0, 0, 0);

                // The barcode encodes the whole access key, not the spaced form printed above it.
                retorno = BematechMP4200.ImprimeCodigoBarrasCODE128(nota.Nt_02_00.nt_02_00.chave_acesso);

                BematechMP4200.BematechTX("");

                string QRCode = "";

                // The QR payload is only built when dtNota has a row; otherwise QRCode stays empty
                // and no QR code is printed.
                if (nota.Nt_02_00.nt_02_00.dtNota.Rows.Count > 0)
                {
                    // Joins with "|" the key, the emission time as yyyyMMddHHmmss, the total, the
                    // consumer document without ".", "/" and "-" (empty when the text box holds
                    // "99999"), and local_embarque; under a culture with "." groups and ","
                    // decimals, "1.234,50" becomes "1234.50".
                    QRCode = nota.Nt_02_00.nt_02_00.chave_acesso + "|" + Convert.ToDateTime(nota.Nt_02_00.nt_02_00.dtNota.Rows[0]["data_emissao"]).ToString("yyyyMMddHHmmss")
                            + "|" + Convert.ToDouble(nota.Nt_02_00.nt_02_00.txtTotalNota.Text).ToString("n2").Replace(".", "").Replace(",", ".")
                            + "|" + (nota.Nt_02_00.nt_02_00.txtCNPJDestinatario.Text == "99999" ? "" : nota.Nt_02_00.nt_02_00.txtCNPJDestinatario.Text.Replace(".", "").Replace("/", "").Replace("-", ""))
                            + "|" + nota.Nt_02_00.nt_02_00.dtNota.Rows[0]["local_embarque"].ToString();
                }

                // Sent only when a payload was built, with the size and level arguments shown.
                if (!String.IsNullOrEmpty(QRCode)) retorno = BematechMP4200.ImprimeCodigoQRCODE(0, 5, 0, 10, 1, QRCode);

                // Codes 27 and 119 become two characters that are sent raw as the last command of
                // the receipt, named cuttingString.
                int cod = 27;
                int cod1 = 119;
                char s = Convert.ToChar(cod);
                char x = Convert.ToChar(cod1);
                string cuttingString = s.ToString() + x.ToString();
                retorno = BematechMP4200.ComandoTX(cuttingString, cuttingString.Length);
            }
            catch (Exception ex)
            {
                // The message box is modal, so the calling code waits until the user closes it.
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Closing the port is tried and any exception from it is swallowed, so the error
                // shown above is the only one the user sees.
                try
                {
                    BematechMP4200.FechaPorta();
                }
                catch { }
                // Clearing the flag makes the next call configure and open the port again from
                // scratch.
                porta_aberta = false;
            }
        }

        /// <summary>
        /// Same layout and steps as the SAT extract but reading the nt_08_00 screen; it differs in
        /// the title lines, the number printed at the bottom, the time source and how the QR code
        /// is built.
        /// </summary>
        public void ImprimeNFCeBemaMP4200()
        {
            try
            {
                int retorno = 0;

                // The flag is shared with the SAT method, so a port opened there is reused here
                // without reading nt_08_00's port setting.
                if (porta_aberta == false)
                {
                    retorno = BematechMP4200.ConfiguraModeloImpressora(7);
                    if (retorno <= 0) throw new Exception("Erro ao configurar a impressora!");
                    // An empty port setting on the NFC-e screen defaults to "USB" and is stored
                    // back into that screen's ConfigSAT.
                    if (String.IsNullOrEmpty(nota.Nt_08_00.nt_08_00.ConfigSAT.porta_impressora)) nota.Nt_08_00.nt_08_00.ConfigSAT.porta_impressora = "USB";
                    retorno = BematechMP4200.IniciaPorta(nota.Nt_08_00.nt_08_00.ConfigSAT.porta_impressora);
                    if (retorno <= 0) throw new Exception("Erro ao configurar a porta impressora!\nPorta: " + nota.Nt_08_00.nt_08_00.ConfigSAT.porta_impressora);
                }

                porta_aberta = true;

                BematechMP4200.ConfiguraCodigoBarras(90, 0, 0, 1, 20);

                retorno = BematechMP4200.BematechTX(nota.Nt_08_00.nt_08_00.drEmitente[0]["fantasia"].ToString() + "\r\n");
                if (retorno <= 0) throw new Exception("Não foi possível imprimir! Verifique se a impressora está conectada corretamente!");
                retorno = BematechMP4200.BematechTX(nota.Nt_08_00.nt_08_00.lblRazaoEmitente.Text + "\r\n");
                if (retorno <= 0) throw new Exception("Não foi possível imprimir! Verifique se a impressora está conectada corretamente!");
                retorno = BematechMP4200.BematechTX(nota.Nt_08_00.nt_08_00.lblEnderecoEmitente.Text.Trim() + ", " + nota.Nt_08_00.nt_08_00.lblNumeroEmitente.Text.Trim() + "\r\n");
                if (retorno <= 0) throw new Exception("Não foi possível imprimir! Verifique se a impressora está conectada corretamente!");

                BematechMP4200.BematechTX("");
                BematechMP4200.BematechTX("CNPJ: " + nota.Nt_08_00.nt_08_00.lblCNPJEmitente.Text + " IM: " + nota.Nt_08_00.nt_08_00.drEmitente[0]["inscricao_municipal"].ToString() + "\r\n");
                BematechMP4200.BematechTX("Telefone: " + nota.Nt_08_00.nt_08_00.drEmitente[0]["fone"].ToString() + "\r\n");
                BematechMP4200.BematechTX("--------------------------------------------------\r\n");
                BematechMP4200.BematechTX("");
                BematechMP4200.BematechTX("");
                // The note number is zero-padded to six digits in the title, for example "45"
                // becomes "000045".
                BematechMP4200.FormataTX("            EXTRATO DA NFC-E " + nota.Nt_08_00.nt_08_00.txtNota.Text.PadLeft(6, '0') + "\r\n", 2, 0, 0, 0, 1);
                BematechMP4200.FormataTX("            NOTA DE CONSUMIDOR ELETRÔNICA\r\n", 2, 0, 0, 0, 1);
                BematechMP4200.BematechTX("--------------------------------------------------\r\n");
                // When the masked consumer document equals "99999", the label is printed with no
                // number after it.
                if (padrao.utilitarios.RetornaMascaraCPFCNPJ(nota.Nt_08_00.nt_08_00.txtCNPJDestinatario.Text) == "99999")
                    BematechMP4200.BematechTX("CPF/CNPJ DO CONSUMIDOR: \r\n");
                else BematechMP4200.BematechTX("CPF/CNPJ DO CONSUMIDOR: " + padrao.utilitarios.RetornaMascaraCPFCNPJ(nota.Nt_08_00.nt_08_00.txtCNPJDestinatario.Text) + "\r\n");

                BematechMP4200.BematechTX("--------------------------------------------------");
                BematechMP4200.BematechTX("COD    | DESC      | QTDE UN | VL TR R$ | VL ITEM\r\n");

                int compTAGItem = 0;

                for (int i = 0; i < nota.Nt_08_00.nt_08_00.dsNotas.Rows.Count; i++)
                {
                    compTAGItem = 0;

                    // Names over 15 characters are cut to 15, as in the SAT extract.
                    string produto = nota.Nt_08_00.nt_08_00.dsNotas.Rows[i]["produto"].ToString().Length > 15 ? nota.Nt_08_00.nt_08_00.dsNotas.Rows[i]["produto"].ToString().Substring(0, 15) : nota.Nt_08_00.nt_08_00.dsNotas.Rows[i]["produto"].ToString();

                    string valor_item = (Convert.ToDouble(nota.Nt_08_00.nt_08_00.dsNotas.Rows[i]["quantidade"]) * Convert.ToDouble(nota.Nt_08_00.nt_08_00.dsNotas.Rows[i]["unitario"])).ToString("n2");
                    string descricao = nota.Nt_08_00.nt_08_00.dsNotas.Rows[i]["codigo"].ToString() + "  " + produto + " " + nota.Nt_08_00.nt_08_00.dsNotas.Rows[i]["quantidade"].ToString() + " " + nota.Nt_08_00.nt_08_00.dsNotas.Rows[i]["unidade"].ToString() + "X" + Convert.ToDouble(nota.Nt_08_00.nt_08_00.dsNotas.Rows[i]["unitario"]).ToString("n2") + "(" + Convert.ToDouble(nota.Nt_08_00.nt_08_00.dsNotas.Rows[i]["valorTributo"]).ToString("n2") + ")";
                    int auxia = valor_item.Length + descricao.Length;

                    // Same 65-column rule as the SAT extract: spaces before the value equal 65
                    // minus description length minus value length.
                    compTAGItem = 65 - auxia;

                    string zero = valor_item.PadLeft(compTAGItem + valor_item.Length, ' ');

                    // Company 1418 again uses plain BematechTX instead of FormataTX for the item
                    // line.
                    if (Empresa != 1418)
                    {
                        BematechMP4200.FormataTX(descricao + zero, 1, 0, 0, 0, 0);
                    }
                    else
                    {
                        BematechMP4200.BematechTX(descricao + zero);
                    }

                    // Ends the item line, which has no line ending of its own.
                    BematechMP4200.ComandoTX("\r\n", "\r\n".Length);
                }

                BematechMP4200.BematechTX("--------------------------------------------------\r\n");

                // Each of these totals is right-aligned to a 40-character line, the same as in the
                // SAT extract.
                BematechMP4200.BematechTX("Subtotal: " + nota.Nt_08_00.nt_08_00.lblTotalProdutos.Text.PadLeft(40 - "Subtotal: ".Length + nota.Nt_08_00.nt_08_00.lblTotalProdutos.Text.Length, ' ') + "\r\n");
                BematechMP4200.BematechTX("Desconto: " + nota.Nt_08_00.nt_08_00.txtDesconto.Text.PadLeft(40 - "Desconto: ".Length + nota.Nt_08_00.nt_08_00.txtDesconto.Text.Length, ' ') + "\r\n");
                BematechMP4200.BematechTX("Acréscimo: " + "0,00".PadLeft(40 - "Acréscimo: ".Length + "0,00".Length, ' ') + "\r\n");
                BematechMP4200.BematechTX("Total R$: " + Convert.ToDecimal(nota.Nt_08_00.nt_08_00.txtTotalNota.Text).ToString("n2").PadLeft(40 - "Total R$: ".Length + Convert.ToDecimal(nota.Nt_08_00.nt_08_00.txtTotalNota.Text).ToString("n2").Length, ' ') + "\r\n");
                BematechMP4200.BematechTX("--------------------------------------------------\r\n");

                List<string> PagamentoTipoString = new List<string>();
                // Distinct payment type names, kept in first-seen order and joined with commas
                // below.
                for (int i = 0; i < nota.Nt_08_00.nt_08_00.dtFinanceiro.Rows.Count; i++)
                {
                    if (!PagamentoTipoString.Contains(nota.Nt_08_00.nt_08_00.dtFinanceiro.Rows[i]["tipo_string"].ToString()))
                        PagamentoTipoString.Add(nota.Nt_08_00.nt_08_00.dtFinanceiro.Rows[i]["tipo_string"].ToString());
                }
                // Falls back to "DINHEIRO" when the NFC-e has no financial rows.
                BematechMP4200.BematechTX((nota.Nt_08_00.nt_08_00.dtFinanceiro.Rows.Count == 0 ? "DINHEIRO" : string.Join(",", PagamentoTipoString)) + "\r\n");
                BematechMP4200.BematechTX("Troco: " + nota.Nt_08_00.nt_08_00.valor_troco + "\r\n");
                // The delivery block appears for any customer whose record_id is not "233".
                if (nota.Nt_08_00.nt_08_00.drCliente[0]["record_id"].ToString() != "233")
                {
                    BematechMP4200.BematechTX("Dados para a entrega\r\n");
                    BematechMP4200.BematechTX("End: " + nota.Nt_08_00.nt_08_00.txtEnderecoDestinatario.Text + ", " + nota.Nt_08_00.nt_08_00.txtNumeroDestinatario.Text + "\r\n");
                    BematechMP4200.BematechTX("Dest: " + nota.Nt_08_00.nt_08_00.txtRazaoDestinatario.Text + "\r\n");
                    BematechMP4200.BematechTX("--------------------------------------------------\r\n");
                }

                //Dados Adicionais / Valor Tributos -----------------------------------------
                if (!String.IsNullOrEmpty(nota.Nt_08_00.nt_08_00.txtDadosAdicionais.Text.Trim()))
                {
                    BematechMP4200.BematechTX("OBSERVAÇÕES DO CONTRIBUINTE\r\n");
                    BematechMP4200.BematechTX(nota.Nt_08_00.nt_08_00.txtDadosAdicionais.Text.Trim() + "\r\n");
                }

                BematechMP4200.BematechTX("Valor Aproximado dos Tributos: R$ " + Convert.ToDecimal(nota.Nt_08_00.nt_08_00.lblValorTributo.Text).ToString("n2") + " Fonte: IBPT \r\n");
                BematechMP4200.BematechTX("Conforme Lei Fed. 12.741/2012\r\n");

                // Prints txtNNota zero-padded to 12 digits, not the equipment serial used on the
                // SAT extract.
                BematechMP4200.FormataTX("              NFC-e Nº " + nota.Nt_08_00.nt_08_00.txtNNota.Text.PadLeft(12, '0') + "\r\n", 2, 0, 0, 0, 1);
                // The time comes from the first eight characters of hora_saida, so that field must
                // hold at least eight characters; with no dtNota row the current clock time is
                // printed instead.
                if (nota.Nt_08_00.nt_08_00.dtNota.Rows.Count > 0)
                    BematechMP4200.FormataTX("              " + Convert.ToDateTime(nota.Nt_08_00.nt_08_00.dtNota.Rows[0]["data_emissao"]).ToString("dd/MM/yyyy") + " " + nota.Nt_08_00.nt_08_00.dtNota.Rows[0]["hora_saida"].ToString().Substring(0, 8) + "\r\n", 2, 0, 0, 0, 1);
                else
                {
                    BematechMP4200.FormataTX("              " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "\r\n", 2, 0, 0, 0, 1);
                }
                // Same eleven groups of four characters as the SAT extract, requiring at least 44
                // characters in the key.
                BematechMP4200.FormataTX("       " + nota.Nt_08_00.nt_08_00.chave_acesso.Substring(0, 4) + " "
                                                    + nota.Nt_08_00.nt_08_00.chave_acesso.Substring(4, 4) + " "
                                                    + nota.Nt_08_00.nt_08_00.chave_acesso.Substring(8, 4) + " "
                                                    + nota.Nt_08_00.nt_08_00.chave_acesso.Substring(12, 4) + " "
                                                    + nota.Nt_08_00.nt_08_00.chave_acesso.Substring(16, 4) + " "
                                                    + nota.Nt_08_00.nt_08_00.chave_acesso.Substring(20, 4) + " "
                                                    + nota.Nt_08_00.nt_08_00.chave_acesso.Substring(24, 4) + " "
                                                    + nota.Nt_08_00.nt_08_00.chave_acesso.Substring(28, 4) + " "
                                                    + nota.Nt_08_00.nt_08_00.chave_acesso.Substring(32, 4) + " "
                                                    + nota.Nt_08_00.nt_08_00.chave_acesso.Substring(36, 4) + " "
                                                    + nota.Nt_08_00.nt_08_00.chave_acesso.Substring(40, 4) + "\r\n", 1, 0, 0, 0, 0);

                // The CODE128 barcode carries the full access key.
                retorno = BematechMP4200.ImprimeCodigoBarrasCODE128(nota.Nt_08_00.nt_08_00.chave_acesso);

                BematechMP4200.BematechTX("");

                string QRCode = "";

                // The NFC-e payload is produced by MontaNFe.CriarQrCodeNFCe from the key,
                // environment, consumer document, emission time with offset, total, ICMS base,
                // digest value, the literal 21, the query URL and the consumer security code; the
                // two number text boxes must parse as doubles or the print stops.
                if (nota.Nt_08_00.nt_08_00.dtNota.Rows.Count > 0)
                {
                    QRCode = nota.Nt_08_00.nt_08_00.MontaNFe.CriarQrCodeNFCe(nota.Nt_08_00.nt_08_00.chave_acesso,
                                                                    nota.Nt_08_00.nt_08_00.Configuracoes.Ambiente_nota,
                                                                    nota.Nt_08_00.nt_08_00.txtCNPJDestinatario.Text,
                                                                    nota.Nt_08_00.nt_08_00.dtEmissao.Value.ToString("yyyy-MM-ddTHH:mm:sszzz"),
                                                                    Convert.ToDouble(nota.Nt_08_00.nt_08_00.txtTotalNota.Text),
                                                                    Convert.ToDouble(nota.Nt_08_00.nt_08_00.lblBaseICMS.Text),
                                                                    nota.Nt_08_00.nt_08_00.MontaNFe.digest_value,
                                                                    21,
                                                                    nota.Nt_08_00.nt_08_00.MontaNFe.UrlConsultaNFCe(nota.Nt_08_00.nt_08_00.chave_acesso, nota.Nt_08_00.nt_08_00.Configuracoes.Ambiente_nota),
                                                                    nota.Nt_08_00.nt_08_00.Configuracoes.CodigoSegurancaConsumidor);
                }
                // Only printed when CriarQrCodeNFCe returned a non-empty string.
                if (!String.IsNullOrEmpty(QRCode)) retorno = BematechMP4200.ImprimeCodigoQRCODE(0, 5, 0, 10, 1, QRCode);

                // Same two raw characters as the other methods, sent last.
                int cod = 27;
                int cod1 = 119;
                char s = Convert.ToChar(cod);
                char x = Convert.ToChar(cod1);
                string cuttingString = s.ToString() + x.ToString();
                retorno = BematechMP4200.ComandoTX(cuttingString, cuttingString.Length);

            }
            catch (Exception ex)
            {
                // Shows the error to the user instead of passing it to the caller.
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    // Any error while closing the port is ignored.
                    BematechMP4200.FechaPorta();
                }
                catch { }
                // Forces the next print to set up the model and port again.
                porta_aberta = false;
            }
        }

        /// <summary>
        /// Prints a sales order loaded from the database by number for the current company; unlike
        /// the extracts it uses no screen state, takes its totals from the query rows and prints no
        /// barcode or QR code.
        /// </summary>
        public void ImprimePedidoVendaBemaMP4200(int pedido)
        {
            try
            {
                int retorno = 0;

                int cliente_id = 0;

                monta_nfe MontaNFe = new monta_nfe();

                // Joins the order with its items, so there is one row per item and the order
                // columns (total, customer, change) repeat on each row; row 0 is read for them
                // later.
                DataTable ds = ConsultaSQL.RetornaDataSet("SELECT p.pedido, p.emissao, p.hora, p.entrega, p.total_pedido, p.cliente_id, p.valor_troco,   pi.*  FROM pedido p, pedido_item pi  WHERE p.pedido = pi.pedido AND p.empresa_id = pi.empresa_id AND p.uso = pi.uso  AND p.empresa_id = " + Empresa.ToString() + " and p.uso = 1 and p.pedido = " + pedido.ToString()).Tables[0];
                // An order with no item rows is reported as not found and nothing is printed.
                if (ds.Rows.Count == 0) throw new Exception("Pedido não encontrado!");

                cliente_id = Convert.ToInt32(ds.Rows[0]["cliente_id"]);

                // Order messages of type '7'; only the first row is read, in the notes section at
                // the end.
                DataTable ds1 = ConsultaSQL.RetornaDataSet("SELECT  * FROM mensagens WHERE tipo = '7' AND empresa_id = " + Empresa.ToString() + " AND numero = " + pedido.ToString()).Tables[0];

                // Installments joined with table 25 for their payment description, ordered by
                // installment number so they print in sequence.
                DataTable ds2 = ConsultaSQL.RetornaDataSet("SELECT cx.parcelas, cx.parcela, cx.vencimento, cx.valor, ti.descricao  FROM caixa_movimento cx, tabelasitens ti  WHERE cx.tipo = ti.item AND cx.empresa_id = " + Empresa.ToString() + " AND cx.pedido = " + pedido.ToString() + " AND cx.uso = 1 and tabela_id = 25  ORDER BY cx.parcela").Tables[0];

                // One lookup returns both the issuer and the customer rows; they are told apart
                // below by record_id.
                DataTable ds3 = MontaNFe.RetornaConsultaEmitenteTransportadora(new List<int> { Empresa, cliente_id });

                DataRow[] emitente = ds3.Select("record_id = " + Empresa.ToString());
                // If the customer id has no row, destinatario is empty and reading destinatario[0]
                // later throws, which ends the print in the catch.
                DataRow[] destinatario = ds3.Select("record_id = " + cliente_id.ToString());

                // The port is always "USB" here, with no port setting consulted.
                if (porta_aberta == false)
                {
                    retorno = BematechMP4200.ConfiguraModeloImpressora(7);
                    if (retorno <= 0) throw new Exception("Erro ao configurar a impressora!");
                    retorno = BematechMP4200.IniciaPorta("USB");
                    if (retorno <= 0) throw new Exception("Erro ao configurar a porta impressora!");
                }

                porta_aberta = true;

                BematechMP4200.BematechTX(emitente[0]["fantasia"].ToString() + "\r\n");
                // The issuer's name, address, city, document and phone are all read from columns
                // named *_emitente in the issuer row.
                BematechMP4200.BematechTX(emitente[0]["nome_emitente"]?.ToString() + "\r\n");
                BematechMP4200.BematechTX(emitente[0]["endereco_emitente"].ToString().Trim() + "- " + emitente[0]["bairro_emitente"].ToString().Trim() + "\r\n");
                BematechMP4200.BematechTX(emitente[0]["cidade_emitente"].ToString().Trim() + "- " + emitente[0]["estado_emitente"].ToString().Trim() + "\r\n");
                BematechMP4200.BematechTX("");

                BematechMP4200.BematechTX("CNPJ: " + emitente[0]["cnpj_emitente"].ToString().Trim() + " IE: " + emitente[0]["inscricao_estadual_emitente"].ToString().Trim() + "\r\n");
                BematechMP4200.FormataTX("Telefone: " + emitente[0]["fone_emitente"].ToString().Trim() + " E-Mail: " + emitente[0]["email_emitente"].ToString().Trim() + "\r\n", 1, 0, 0, 0, 0);

                BematechMP4200.BematechTX("--------------------------------------------------\r\n");
                BematechMP4200.BematechTX("");
                BematechMP4200.BematechTX("");
                // The order number is zero-padded to six digits, for example 87 prints as
                // "000087".
                BematechMP4200.FormataTX("            PEDIDO DE VENDA " + pedido.ToString().PadLeft(6, '0') + "\r\n", 2, 0, 0, 0, 1);
                BematechMP4200.BematechTX("--------------------------------------------------\r\n");
                BematechMP4200.BematechTX("--------------------------------------------------");
                BematechMP4200.BematechTX("COD    | DESC      | QTDE UN | VL TR R$ | VL ITEM\r\n");

                int compTAGItem = 0;

                // Both are summed from the item rows inside the loop and printed after it; the
                // total line instead uses total_pedido from the order.
                Decimal subtotal = 0;
                Decimal desconto = 0;

                for (int i = 0; i < ds.Rows.Count; i++)
                {
                    compTAGItem = 0;

                    // The 15-character cut is written back into the DataTable row, and only for
                    // companies other than 1418.
                    if (Empresa != 1418)
                    {
                        ds.Rows[i]["produto"] = ds.Rows[i]["produto"].ToString().Length > 15 ? ds.Rows[i]["produto"].ToString().Substring(0, 15) : ds.Rows[i]["produto"].ToString();
                    }

                    string valor_item = (Convert.ToDouble(ds.Rows[i]["quantidade"]) * Convert.ToDouble(ds.Rows[i]["unitario"])).ToString("n2");
                    // Unlike the extracts, no tax value in parentheses is appended to the
                    // description.
                    string descricao = ds.Rows[i]["codigo"].ToString() + "  " + ds.Rows[i]["produto"].ToString() + " " + ds.Rows[i]["quantidade"].ToString() + " " + ds.Rows[i]["unidade"].ToString() + "X" + Convert.ToDouble(ds.Rows[i]["unitario"]).ToString("n2");

                    // Other companies get the value right-aligned to 65 columns; for company 1418
                    // only the description is sent, so that line shows no value.
                    if (Empresa != 1418)
                    {
                        int auxia = valor_item.Length + descricao.Length;
                        compTAGItem = 65 - auxia;
                        string zero = valor_item.PadLeft(compTAGItem + valor_item.Length, ' ');
                        BematechMP4200.FormataTX(descricao + zero, 1, 0, 0, 0, 0);
                    }
                    else
                    {
                        BematechMP4200.BematechTX(descricao);
                    }

                    // Ends each item line, whichever branch was taken.
                    BematechMP4200.ComandoTX("\r\n", "\r\n".Length);

                    // Subtotal adds quantity times unit price per row, for example 2 × 10,00 plus
                    // 1 × 5,00 gives 25,00; desconto adds each row's desconto column.
                    subtotal += Convert.ToDecimal(ds.Rows[i]["quantidade"]) * Convert.ToDecimal(ds.Rows[i]["unitario"]);
                    desconto += Convert.ToDecimal(ds.Rows[i]["desconto"]);
                }

                BematechMP4200.BematechTX("");

                BematechMP4200.BematechTX("--------------------------------------------------\r\n");

                // Labels and values are right-aligned to 40-character lines as in the extracts.
                BematechMP4200.BematechTX("Subtotal: " + subtotal.ToString("n2").PadLeft(40 - "Subtotal: ".Length + subtotal.ToString("n2").Length, ' ') + "\r\n");
                BematechMP4200.BematechTX("Desconto: " + desconto.ToString("n2").PadLeft(40 - "Desconto: ".Length + desconto.ToString("n2").Length, ' ') + "\r\n");
                // total_pedido is read from row 0 because every item row repeats the order's
                // total.
                BematechMP4200.BematechTX("Total R$: " + Convert.ToDecimal(ds.Rows[0]["total_pedido"]).ToString("n2").PadLeft(40 - "Total R$: ".Length + Convert.ToDecimal(ds.Rows[0]["total_pedido"]).ToString("n2").Length, ' ') + "\r\n");
                BematechMP4200.BematechTX("--------------------------------------------------\r\n");

                // The installment block is printed only when the order has installments; the count
                // printed comes from the first row's parcelas column.
                if (ds2.Rows.Count > 0)
                {
                    BematechMP4200.BematechTX("Pagamento: Em " + ds2.Rows[0]["parcelas"]?.ToString() + "X\r\n");
                    for (int i = 0; i < ds2.Rows.Count; i++)
                    {
                        // Each line shows the installment number padded to three digits, due date,
                        // value and payment description, for example "002 15/03/2025 50,00
                        // BOLETO".
                        BematechMP4200.BematechTX(ds2.Rows[i]["parcela"].ToString().PadLeft(3, '0') + " "
                                            + Convert.ToDateTime(ds2.Rows[i]["vencimento"]).ToString("dd/MM/yyyy") + " "
                                            + Convert.ToDouble(ds2.Rows[i]["valor"]).ToString("n2") + " "
                                            + ds2.Rows[i]["descricao"]?.ToString() + "\r\n");
                    }
                    BematechMP4200.BematechTX("--------------------------------------------------\r\n");
                }

                // The change is printed with the default ToString, so it follows the current
                // culture without a fixed number of decimals.
                BematechMP4200.BematechTX("Troco: " + Convert.ToDouble(ds.Rows[0]["valor_troco"]).ToString() + "\r\n");
                // The delivery block uses the customer row's name, address, district, city and
                // state, and is skipped when its record_id is "233".
                if (destinatario[0]["record_id"].ToString() != "233")
                {
                    BematechMP4200.BematechTX("Dados para a entrega\r\n");
                    BematechMP4200.BematechTX("Dest: " + destinatario[0]["nome_emitente"].ToString() + "\r\n");
                    BematechMP4200.BematechTX("End: " + destinatario[0]["endereco_emitente"].ToString() + " - " + destinatario[0]["bairro_emitente"].ToString() + "\r\n");
                    BematechMP4200.BematechTX("Cidade: " + destinatario[0]["cidade_emitente"].ToString() + " - " + destinatario[0]["estado_emitente"].ToString() + "\r\n");
                    BematechMP4200.BematechTX("--------------------------------------------------\r\n");
                }

                //Dados Adicionais -----------------------------------------
                if (ds1.Rows.Count > 0)
                {
                    // Only the first message row is used; if its text contains "£" no notes are
                    // printed, otherwise it is split on "|" and the second part, when present and
                    // not empty, is printed trimmed.
                    if (!ds1.Rows[0]["descricao"].ToString().Contains("£"))
                    {
                        string[] dados = ds1.Rows[0]["descricao"].ToString().Split('|');
                        if (dados.Length > 1)
                        {
                            if (!String.IsNullOrEmpty(dados[1]))
                            {
                                BematechMP4200.BematechTX("OBSERVAÇÕES DO CONTRIBUINTE\r\n");
                                BematechMP4200.BematechTX(dados[1].Trim() + "\r\n");
                            }
                        }
                    }
                }


                // Same two raw characters as the extract methods, ending the receipt.
                int cod = 27;
                int cod1 = 119;
                char s = Convert.ToChar(cod);
                char x = Convert.ToChar(cod1);
                string cuttingString = s.ToString() + x.ToString();
                retorno = BematechMP4200.ComandoTX(cuttingString, cuttingString.Length);
            }
            catch (Exception ex)
            {
                // The error is shown, but unlike the extract methods the port is not closed and
                // porta_aberta stays as it was.
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }
}
