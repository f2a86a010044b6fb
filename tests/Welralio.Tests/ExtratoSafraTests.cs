/*
 * Writes a tiny legacy-format spreadsheet to the temp folder, hands its path to the file dialog
 * through Caixas, and checks the DataTable that importaSafra builds from its rows. Planilha emits
 * one record per non-null cell, and Linha places each field at its zero-based column index. The
 * column numbers in the two helpers must therefore stay in step with the columns the reader
 * expects.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Welralio.classes;
using Xunit;

namespace Welralio.Tests
{
    // importa_concialiacao_xls: o extrato de vendas em cartão do Safra, escolhido na janela de arquivo e lido da folha 1
    public class ExtratoSafraTests
    {
        // Planilha .xls mínima (BIFF2, como a do Excel 2.1): linha 1 cabeçalho; colunas 7 data, 10 bandeira, 11 produto,
        // 14 valor, 15 desconto, 19 autorização, 21 líquido
        static string Planilha(params object[][] linhas)
        {
            string arquivo = Path.Combine(Path.GetTempPath(), "extrato_safra.xls");
            using (var w = new BinaryWriter(File.Create(arquivo)))
            {
                w.Write(new byte[] { 9, 0, 4, 0, 2, 0, 0x10, 0 });   // BOF de folha
                for (short r = 0; r < linhas.Length; r++)
                    for (short c = 0; c < linhas[r].Length; c++)
                    {
                        // Text cells have a record length of 8 + text length, covering row,
                        // column, three zero bytes and a one-byte length. Text must therefore be
                        // ASCII and shorter than 256 characters.
                        if (linhas[r][c] is string texto)
                        { w.Write((short)4); w.Write((short)(8 + texto.Length)); w.Write(r); w.Write(c); w.Write(new byte[3]); w.Write((byte)texto.Length); w.Write(System.Text.Encoding.ASCII.GetBytes(texto)); }
                        else if (linhas[r][c] != null)
                        { w.Write((short)3); w.Write((short)15); w.Write(r); w.Write(c); w.Write(new byte[3]); w.Write(Convert.ToDouble(linhas[r][c])); }
                    }
                w.Write(new byte[] { 0x0A, 0, 0, 0 });   // EOF
            }
            return arquivo;
        }

        static object[] Linha(string data, string bandeira, string produto, object valor, object desconto, object aut, object liquido)
        {
            // There are 21 slots so that index 20 exists; each index is the sheet column minus
            // one, so column 21 lands at index 20.
            var l = new object[21];
            l[6] = data; l[9] = bandeira; l[10] = produto; l[13] = valor; l[14] = desconto; l[18] = aut; l[20] = liquido;
            return l;
        }

        [Fact]
        public void ImportaAsLinhasDoExtrato()
        {
            Ambiente.Preparar();
            string arquivo = Planilha(Linha("Data", "Bandeira", "Produto", "Valor", "Desconto", "Autorizacao", "Liquido"),
                Linha("10.12.2026", "VISA", "CREDITO A VISTA", 150.5, 3.01, "123456", 147.49),
                Linha("11.12.2026", "MASTERCARD", "DEBITO", 80, null, 654321, 80));
            // In the expected rows, dotted dates become slash-separated and numbers print with a
            // decimal comma. Complemento joins product, brand and authorization, and tipo is + for
            // the credit sale and - for the debit one. A text authorization and a numeric one both
            // come out as plain digits.
            DataTable dt;
            using (var caixas = new Caixas())
            {
                caixas.Formulario = Caixas.Abrir(arquivo);
                dt = new importa_concialiacao_xls().importaSafra();
            }
            // a tarifa em branco da segunda venda vale 0 e não interrompe a leitura
            Assert.Equal(new[] { "10/12/2026|150,5|3,01|147,49|CREDITO A VISTA - VISA - AUT: 123456|123456|+",
                                 "11/12/2026|80|0|80|DEBITO - MASTERCARD - AUT: 654321|654321|-" },
                dt.Rows.Cast<DataRow>().Select(r => string.Join("|", r["data"], r["valor"], r["desconto"], r["valor_final"], r["complemento"], r["autorizacao"], r["tipo"])));
            // Every imported row carries the path of the file it came from.
            Assert.All(dt.Rows.Cast<DataRow>(), r => Assert.Equal(arquivo, r["filename"]));
        }
    }
}
