/*
 * Generates two automatic-debit files in a 150-column fixed-width layout from one set of A, C, D
 * and E blocks, then checks the text on disk and the sequence kept in company parameter 123. The
 * company setting is switched to a marker id for the run and restored in finally, and the
 * parameter row is deleted first so numbering starts at 1. The first call, passed 1, is expected
 * to write A, C, D, two E and Z records. The second, passed 0, is expected to write only A, E, E
 * and Z.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Welralio.classes;
using Welralio.classes.Banco;
using BlocoC = Welralio.classes.Banco.BlocoC;
using BlocoD = Welralio.classes.Banco.BlocoD;
using BlocoE = Welralio.classes.Banco.BlocoE;
using Welralio.Properties;
using Xunit;

namespace Welralio.Tests
{
    // DebitoAutomaticoBB: o arquivo FEBRABAN 150 de débito automático do BB, numerado pelo parâmetro 123 da empresa
    public class DebitoAutomaticoTests
    {
        const int Marca = 991;   // empresa_id das linhas de teste

        [Fact]
        public void Gera_o_arquivo_150_e_avanca_a_sequencia_no_parametro_123()
        {
            Ambiente.Preparar();
            Ge_00_00.welralio.nome_empresa = "EMPRESA TESTE LTDA";
            int empresa = Settings.Default.SettingEmpresa;
            Settings.Default.SettingEmpresa = Marca;
            try
            {
                var cs = new comandos_sql();
                // Without this delete the sequence would continue from an earlier run, and the
                // files would not be named 000001 and 000002.
                cs.RetornaUpdate("DELETE FROM empresa_parametro WHERE empresa_id = " + Marca + " AND item = 123");
                var a = new BlocoA { codigo_convenio = "123456", codigo_banco = "1", nome_banco = "BANCO DO BRASIL" };
                var c = new BlocoC { identf_cliente = "CLI1", agencia_debito = "1234", identif_cliente = "98765", ocorrencia_1 = "OCORRENCIA", ocorrencia_2 = "", cod_movimento = "2" };
                var d = new BlocoD { identific_cliente_anterior = "CLI0", agencia_debito = "1234", ident_cliente_banco = "98765", ident_cliente_atual = "CLI1", ocorrencia = "", cod_movimento = "0" };
                var e = new List<BlocoE> {
                    new BlocoE { identific_cliente_empresa = "JOSÉ & FILHOS", ag_debito = "1234", identific_cliente_banco = "98765", data_venc = "10/02/2024", valor_debito = 150.25, cod_movimento = "0" },
                    new BlocoE { identific_cliente_empresa = "MARIA", ag_debito = "4321", identific_cliente_banco = "55555", data_venc = "11/02/2024", valor_debito = 1000, cod_movimento = "0" } };

                Assert.True(new DebitoAutomaticoBB().GerarArquivo(1, a, c, d, e));
                Assert.True(new DebitoAutomaticoBB().GerarArquivo(0, a, c, d, e));

                string pasta = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "financeiro", "debito_automatico", "banco_do_brasil");
                // The file is read as code page 1252, the encoding these text comparisons assume.
                var primeiro = File.ReadAllLines(Path.Combine(pasta, "000001.txt"), Encoding.GetEncoding(1252));
                var segundo = File.ReadAllLines(Path.Combine(pasta, "000002.txt"), Encoding.GetEncoding(1252));
                Assert.Equal("ACDEEZ", string.Concat(primeiro.Select(l => l[0])));
                Assert.Equal("AEEZ", string.Concat(segundo.Select(l => l[0])));
                // Every record in both files must be exactly 150 characters wide.
                Assert.All(primeiro.Concat(segundo), l => Assert.Equal(150, l.Length));
                Assert.Equal("000001", primeiro[0].Substring(73, 6));     // NSA, posições 74-79
                Assert.Equal("000002", segundo[0].Substring(73, 6));
                // The customer name loses its accent, the ampersand becomes a space, and the
                // result is padded to 25 columns. The due date is rewritten as yyyyMMdd, and
                // 150.25 becomes 15025 cents left-padded to 15 digits.
                Assert.Equal("E" + "JOSE   FILHOS".PadRight(25) + "1234" + "98765".PadRight(14) + "20240210" + "000000000015025", primeiro[3].Substring(0, 67));
                // The count of 6 includes the A and Z records themselves. The sum is 150.25 + 1000
                // = 1150.25, written as 115025 in 17 digits.
                Assert.Equal("Z000006" + "00000000000115025", primeiro[5].Substring(0, 24));   // registros do arquivo e soma dos débitos
                Assert.Equal("Z000004", segundo[3].Substring(0, 7));
                // The two files took numbers 1 and 2, so the parameter is left holding 3, the next
                // number to use.
                Assert.Equal(3, Convert.ToInt32(cs.RetornaScalar("SELECT campo_valor FROM empresa_parametro WHERE empresa_id = " + Marca + " AND item = 123")));
            }
            finally
            {
                Settings.Default.SettingEmpresa = empresa;
            }
        }
    }
}
