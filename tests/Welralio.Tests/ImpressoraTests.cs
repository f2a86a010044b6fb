/*
 * Drives three receipt printouts and checks their text, read back from the file named in
 * MP2032_ARQUIVO. Each test fills the static fields of the Nt02 or Nt08 screens, or inserts an
 * order into the database, and then runs the print method through Imprime. Imprime runs it on an
 * STA thread with a WinForms timer that closes any message box and reports whether one appeared. A
 * print passes only if it ends within a minute without throwing; the tests then assert whether a
 * box was expected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Welralio.classes;
using Xunit;
using Nt02 = nota.Nt_02_00.nt_02_00;
using Nt08 = nota.Nt_08_00.nt_08_00;

namespace Welralio.Tests
{
    // Extrato do CF-e, DANFE NFC-e e pedido de venda na impressora Bematech, contra o substituto stubs/mp2032.c
    public class ImpressoraTests
    {
        /// <summary>
        /// A GUID in the name keeps separate test runs from reading each other's output.
        /// </summary>
        static readonly string Arquivo = Path.Combine(Path.GetTempPath(), "welralio_impressora_" + Guid.NewGuid().ToString("N") + ".txt");

        // Imprime numa thread com um relógio que fecha a caixa de mensagem que a impressão abrir; devolve o que saiu no papel
        static string Imprime(Action imprime, out bool aviso)
        {
            // Deleting the file first means a print that writes nothing yields an empty string
            // instead of older output.
            File.Delete(Arquivo);
            Environment.SetEnvironmentVariable("MP2032_ARQUIVO", Arquivo);
            bool abriu = false;
            Exception erro = null;
            var t = new Thread(() =>
            {
                Ambiente.Preparar();
                // A WinForms timer ticks only while its thread pumps messages, which a modal
                // dialog does, so it can dismiss boxes raised in the middle of printing.
                var relogio = new System.Windows.Forms.Timer { Interval = 200 };
                relogio.Tick += (s, e) =>
                {
                    // ToList takes a copy because closing a form changes Application.OpenForms
                    // during the loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                        if (f.GetType().Name.Contains("MessageBox")) { abriu = true; f.DialogResult = DialogResult.OK; }
                };
                relogio.Start();
                // Exceptions are stored and checked with Assert.Null back on the test thread,
                // since a throw on this thread would not fail the test.
                try { imprime(); } catch (Exception ex) { erro = ex; }
                relogio.Dispose();
            });
            // WinForms forms and dialogs require a single-threaded apartment.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            Assert.True(t.Join(60000), "a impressão não terminou");
            Assert.Null(erro);
            aviso = abriu;
            return File.Exists(Arquivo) ? File.ReadAllText(Arquivo) : "";
        }

        static DataTable Tabela(string colunas, params object[][] linhas)
        {
            var dt = new DataTable();
            // Columns get the default string type, so every value is held and compared as text.
            foreach (string c in colunas.Split(',')) dt.Columns.Add(c);
            foreach (var l in linhas) dt.Rows.Add(l);
            return dt;
        }

        static DataTable Itens() => Tabela("produto,quantidade,unitario,codigo,unidade,valorTributo",
            new object[] { "CAFÉ TORRADO EXTRA FORTE", "2", "10,50", "1", "UN", "3,15" },
            new object[] { "PÃO", "1,5", "4,99", "2", "KG", "0,75" });

        [Fact]
        public void Extrato_do_CFe_de_uma_venda_do_SAT_traz_total_troco_e_QR()
        {
            Ambiente.Preparar();
            // The SAT reply is pipe-separated. Field 7 holds the emission time, 8 the key with a
            // 3-character prefix, 9 the total and 10 the consumer document. Field 11 is reused in
            // local_embarque and the QR code.
            string[] r = new ComunicacaoSAT(0, "12345678").EnviarDados(SatTests.Venda("50.00")).Split('|');
            Assert.Equal("06000", r[1]);
            DateTime emissao = DateTime.ParseExact(r[7], "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            Nt02.drEmitente = Tabela("fantasia,inscricao_municipal,fone", new object[] { "PADARIA CENTRAL", "12345", "1133334444" }).Select();
            Nt02.drCliente = Tabela("record_id", new object[] { "233" }).Select();
            Nt02.dsNotas = Itens();
            Nt02.dtFinanceiro = Tabela("tipo_string", new object[] { "DINHEIRO" });
            Nt02.dtNota = new DataTable();
            Nt02.dtNota.Columns.Add("data_emissao", typeof(DateTime));
            Nt02.dtNota.Columns.Add("local_embarque");
            Nt02.dtNota.Rows.Add(emissao, r[11]);
            Nt02.txtNota.Text = "1";
            Nt02.txtCNPJDestinatario.Text = r[10];
            // 28,49 is 2 × 10,50 + 1,5 × 4,99 = 28,485, rounded. Less the 0,50 discount, this
            // gives the 27,99 total.
            Nt02.lblTotalProdutos.Text = "28,49";
            Nt02.txtDesconto.Text = "0,50";
            // The SAT total uses a dot as decimal separator; n2 re-formats it in the current
            // culture.
            Nt02.txtTotalNota.Text = decimal.Parse(r[9], CultureInfo.InvariantCulture).ToString("n2");
            // 3,90 is the sum of the items' tributes, 3,15 + 0,75.
            Nt02.lblValorTributo.Text = "3,90";
            // This is the change from the 50.00 payment: 50,00 - 27,99 = 22,01.
            Nt02.valor_troco = "22,01";
            // Substring(3) drops the 3-character prefix of the key field.
            Nt02.chave_acesso = r[8].Substring(3);
            Nt02.MontaNFe.ConfigSAT.serieEquip = "900000001";

            string papel = Imprime(() => new impressoras_nao_fiscais().ImprimeCupomBemaMP4200(), out bool aviso);

            Assert.False(aviso);
            Assert.Matches(@"Total R\$: +27,99\r\n", papel);
            Assert.Contains("Troco: 22,01\r\n", papel);
            Assert.Contains("CPF/CNPJ DO CONSUMIDOR: 123.456.789-09", papel);
            Assert.Contains("[CODE128: " + Nt02.chave_acesso + "]", papel);
            // The QR text joins the key, the timestamp, the total with a dot, the document as
            // digits only, and field 11.
            Assert.Contains("[QRCODE: " + Nt02.chave_acesso + "|" + r[7] + "|27.99|12345678909|" + r[11] + "]", papel);
            Assert.EndsWith("[CORTE]\n", papel);
            // Printing must leave the item table untouched, accents included.
            Assert.Equal("CAFÉ TORRADO EXTRA FORTE", Nt02.dsNotas.Rows[0]["produto"]);
        }

        [Fact]
        public void DANFE_NFCe_traz_total_e_QR_da_consulta()
        {
            string chave = "35261261099008000141650010000000011000000010";
            Nt08.drEmitente = Tabela("fantasia,inscricao_municipal,fone", new object[] { "PADARIA CENTRAL", "12345", "1133334444" }).Select();
            Nt08.drCliente = Tabela("record_id", new object[] { "500" }).Select();
            Nt08.dsNotas = Itens();
            Nt08.dtFinanceiro = Tabela("tipo_string", new object[] { "DINHEIRO" }, new object[] { "CARTÃO" });
            Nt08.dtNota = Tabela("data_emissao,hora_saida,local_embarque", new object[] { "10/12/2026", "14:30:00", "" });
            Nt08.txtNota.Text = Nt08.txtNNota.Text = "1";
            Nt08.txtCNPJDestinatario.Text = "61.099.008/0001-41";
            Nt08.txtRazaoDestinatario.Text = "MERCADO BOM PREÇO";
            Nt08.lblTotalProdutos.Text = "28,49";
            Nt08.txtDesconto.Text = "0,50";
            Nt08.txtTotalNota.Text = "27,99";
            Nt08.lblValorTributo.Text = "3,90";
            Nt08.lblBaseICMS.Text = "0,00";
            Nt08.valor_troco = "0,00";
            Nt08.chave_acesso = chave;
            // Ambiente_nota 2 selects the homologation consultation page and tpAmb=2 inside the QR
            // code.
            Nt08.Configuracoes.Ambiente_nota = 2;
            Nt08.Configuracoes.CodigoSegurancaConsumidor = "CSC-TESTE";
            Nt08.dtEmissao.Value = new DateTime(2026, 12, 10, 14, 30, 0);

            string papel = Imprime(() => new impressoras_nao_fiscais().ImprimeNFCeBemaMP4200(), out bool aviso);

            Assert.False(aviso);
            Assert.Matches(@"Total R\$: +27,99\r\n", papel);
            // Both payment types print on one line, joined by a comma.
            Assert.Contains("DINHEIRO,CARTÃO\r\nTroco: 0,00\r\n", papel);
            Assert.Contains("Dest: MERCADO BOM PREÇO", papel);
            // a consulta da NFC-e de SP em homologação; dhEmi (em hexadecimal) no formato do XML
            string dhEmi = Regex.Match(papel, @"\[QRCODE: https://www\.homologacao\.nfce\.fazenda\.sp\.gov\.br/NFCeConsultaPublica/Paginas/ConsultaQRCode\.aspx\?chNFe=" + chave +
                @"&nVersao=100&tpAmb=2&cDest=61099008000141&dhEmi=([0-9a-f]+)&vNF=27\.99&vICMS=0\.00&digVal=&cIdToken=000021&cHashQRCode=[0-9A-F]{40}\]").Groups[1].Value;
            // dhEmi is read as hex pairs and decoded as UTF-8, and must give the emission time in
            // ISO form with a UTC offset.
            Assert.Matches(@"^2026-12-10T14:30:00[+-]\d\d:\d\d$", Encoding.UTF8.GetString(Enumerable.Range(0, dhEmi.Length / 2).Select(i => Convert.ToByte(dhEmi.Substring(2 * i, 2), 16)).ToArray()));
        }

        [Fact]
        public void Pedido_de_venda_do_banco_traz_itens_total_parcelas_troco_e_entrega()
        {
            Ambiente.Preparar();
            var cs = new comandos_sql();
            int empresa = Properties.Settings.Default.SettingEmpresa;
            // RETURNING gives the new client id, used for the address and the order.
            long cliente = cs.RetornaScalar("INSERT INTO diversos (nome, cgc_cic) VALUES ('MARIA DA SILVA', '12345678909') RETURNING record_id");
            // The company row is upserted, and rows of order 990001 are deleted before being
            // inserted, so reruns start from the same data.
            cs.RetornaUpdate(new List<string> {
                "INSERT INTO diversos (record_id, nome, cgc_cic) VALUES (" + empresa + ", 'PADARIA CENTRAL LTDA', '61099008000141') ON CONFLICT (record_id) DO UPDATE SET nome = EXCLUDED.nome, cgc_cic = EXCLUDED.cgc_cic",
                "DELETE FROM diversos_juridica WHERE empresa_id = " + empresa,
                "INSERT INTO diversos_juridica (empresa_id, nome_fantasia, inscricao_estadual) VALUES (" + empresa + ", 'PADARIA CENTRAL', '111111111111')",
                "INSERT INTO diversos_enderecos (empresa_id, tipo_endereco, endereco, numero_imovel, bairro, cidade, estado) VALUES (" + cliente + ", 1, 'RUA DAS FLORES', '45', 'CENTRO', 'BLUMENAU', 'SC')",
                "DELETE FROM pedido WHERE pedido = 990001", "DELETE FROM pedido_item WHERE pedido = 990001",
                "DELETE FROM caixa_movimento WHERE pedido = 990001", "DELETE FROM mensagens WHERE numero = 990001",
                "INSERT INTO pedido (empresa_id, uso, pedido, cliente_id, emissao, hora, entrega, total_pedido, valor_troco) VALUES (" + empresa + ", 1, 990001, " + cliente + ", '10/12/2026', '14:30', '11/12/2026', 28.00, 2)",
                "INSERT INTO pedido_item (empresa_id, uso, pedido, item, codigo, produto, quantidade, unitario, unidade, desconto) VALUES " +
                    "(" + empresa + ", 1, 990001, 1, '1', 'CAFÉ TORRADO EXTRA FORTE', 2, 10.50, 'UN', 0.50), (" + empresa + ", 1, 990001, 2, '2', 'PÃO', 1.5, 5.00, 'KG', 0)",
                "INSERT INTO tabelasitens (tabela_id, item, descricao) SELECT 25, 1, 'DINHEIRO' WHERE NOT EXISTS (SELECT 1 FROM tabelasitens WHERE tabela_id = 25 AND item = 1)",
                "INSERT INTO caixa_movimento (empresa_id, pedido, uso, tipo, parcela, parcelas, vencimento, valor) VALUES (" + empresa + ", 990001, 1, 1, 1, 1, '10/12/2026', 30.00)",
                "INSERT INTO mensagens (empresa_id, tipo, numero, descricao) VALUES (" + empresa + ", '7', 990001, 'PEDIDO|ENTREGAR APÓS AS 14H')" });

            string papel = Imprime(() => new impressoras_nao_fiscais().ImprimePedidoVendaBemaMP4200(990001), out bool aviso);

            Assert.False(aviso);
            Assert.Contains("PADARIA CENTRAL\r\nPADARIA CENTRAL LTDA\r\n", papel);
            Assert.Contains("PEDIDO DE VENDA 990001", papel);
            Assert.Contains("1  CAFÉ TORRADO EX", papel);
            // Subtotal is 2 × 10,50 + 1,5 × 5,00 = 28,50. Less the 0,50 item discount, this gives
            // the 28,00 stored in total_pedido.
            Assert.Matches(@"Subtotal: +28,50\r\nDesconto: +0,50\r\nTotal R\$: +28,00\r\n", papel);
            // A single parcel prints as number padded to three digits, due date, value, and the
            // payment name from table 25, item 1.
            Assert.Contains("001 10/12/2026 30,00 DINHEIRO\r\n", papel);
            // valor_troco 2 is printed as stored, without decimals.
            Assert.Contains("Troco: 2\r\n", papel);
            Assert.Contains("Dest: MARIA DA SILVA\r\nEnd: RUA DAS FLORES, 45 - CENTRO\r\nCidade: BLUMENAU - SC\r\n", papel);
            // Only the text after the pipe in the message description is printed.
            Assert.Contains("OBSERVAÇÕES DO CONTRIBUINTE\r\nENTREGAR APÓS AS 14H\r\n", papel);
            Assert.EndsWith("[CORTE]\n", papel);
        }

        [Fact]
        public void Pedido_inexistente_avisa_e_nada_sai_na_impressora()
        {
            Ambiente.Preparar();
            string papel = Imprime(() => new impressoras_nao_fiscais().ImprimePedidoVendaBemaMP4200(990999), out bool aviso);
            // The missing order raises a message box, which the timer closes. Nothing reaches the
            // output file, so Imprime returns an empty string.
            Assert.True(aviso);
            Assert.Equal("", papel);
        }
    }
}
