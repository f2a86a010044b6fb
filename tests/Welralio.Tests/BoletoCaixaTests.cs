/*
 * Tests BoletoAPICaixa.EnviarBoleto for one title in a test company. NaEmpresaDeTeste switches
 * SettingEmpresa to Marca and restores it afterwards. Enviar clears that company's sispag and
 * titulos rows, inserts title 4321 as not yet sent, and sends a row built by Titulo with a bank
 * 104 account. The accepted case checks the result row, the sispag row, the flag in titulos and
 * the printed text file. The refused case differs only in an emission date after the due date and
 * expects nothing written.
 */
using System;
using System.Data;
using System.IO;
using Welralio.classes;
using Welralio.classes.Banco;
using Welralio.Properties;
using Xunit;

namespace Welralio.Tests
{
    // BoletoAPICaixa.EnviarBoleto: registra o título no serviço da Caixa, grava o boleto em sispag, marca o título e o imprime
    public class BoletoCaixaTests
    {
        const int Marca = 993;   // empresa_id das linhas de teste

        /// <summary>
        /// Only the emission date varies; the due date is fixed, so an emission later than it
        /// produces the refusal.
        /// </summary>
        static DataRow Titulo(DateTime emissao)
        {
            var dt = new DataTable();
            foreach (string c in new[] { "titulo", "seu_numero", "nome", "cgc_cic", "txa_mensal_juro", "txa_mensal_desconto", "instrucoes1", "diversos_id", "nota",
                                         "codigo_barra_num", "codigo_barra", "nosso_numero", "linha_digitavel", "ag_codcedente", "qr_code_pix", "qr_code_url" })
                dt.Columns.Add(c);
            // These four columns are typed; every other column holds text, including the pt-BR
            // rate "2,00".
            dt.Columns.Add("vencimento", typeof(DateTime)); dt.Columns.Add("emissao", typeof(DateTime));
            dt.Columns.Add("valor", typeof(double)); dt.Columns.Add("imprimir", typeof(bool));
            DataRow r = dt.Rows.Add();
            // The accented name with "&" must come back unchanged in sispag, so it survives the
            // request and the database write.
            r["titulo"] = 4321; r["seu_numero"] = "4321"; r["nome"] = "JOSÉ DA SILVA & FILHOS"; r["cgc_cic"] = "12.345.678/0001-99";
            r["txa_mensal_juro"] = "2,00"; r["txa_mensal_desconto"] = "0"; r["instrucoes1"] = "NÃO RECEBER APÓS 30 DIAS"; r["diversos_id"] = "55"; r["nota"] = "777";
            r["vencimento"] = new DateTime(2024, 2, 10); r["emissao"] = emissao; r["valor"] = 1234.56; r["imprimir"] = false;
            return r;
        }

        static DataTable Enviar(comandos_sql cs, DateTime emissao)
        {
            Settings.Default.SettingCnpj = "11222333000181";
            // Three statements in one call; title 4321 starts with sispag false, so the test can
            // see EnviarBoleto set the flag.
            cs.RetornaUpdate("DELETE FROM sispag WHERE empresa_id = " + Marca + "; DELETE FROM titulos WHERE empresa_id = " + Marca
                + "; INSERT INTO titulos (empresa_id, titulo, sispag) VALUES (" + Marca + ", 4321, false)");
            // Agency 1234 and convenio 123456 form the ag_codcedente "1234/123456" checked later.
            var conta = new CsConfigBanco { Banco_selecionado = "104", Agencia_selecionada = "1234", Conta_selecionada = "5678", Codigo_convenio = "123456",
                Especie_documento = "02", Aceite = "N", LimiteDiasVenc = 30 };
            return new BoletoAPICaixa().EnviarBoleto(Titulo(emissao), conta, "");
        }

        static void NaEmpresaDeTeste(Action<comandos_sql> teste)
        {
            int empresa = Settings.Default.SettingEmpresa;
            Settings.Default.SettingEmpresa = Marca;
            try
            {
                // Runs after the company switch and inside try, so the finally restores the
                // company even when preparation fails.
                Ambiente.Preparar();
                teste(new comandos_sql());
            }
            finally
            {
                Settings.Default.SettingEmpresa = empresa;
            }
        }

        [Fact]
        public void Registra_grava_em_sispag_marca_e_imprime()
        {
            NaEmpresaDeTeste(cs =>
            {
                DataRow resultado = Enviar(cs, new DateTime(2024, 1, 10)).Rows[0];
                Assert.Equal("4321|True|True|True|False|(0) OPERACAO EFETUADA", string.Join("|", resultado.ItemArray));

                DataRow boleto = cs.RetornaDataSet("SELECT * FROM sispag WHERE empresa_id = " + Marca).Tables[0].Rows[0];
                // a resposta do serviço: nosso número do documento, código de barras da Caixa com o fator do vencimento e o valor
                Assert.Equal("14000000000004321", boleto["nosso_numero"]);
                string barras = boleto["codigo_barra_num"].ToString();
                // 44 digits: bank 104, 9, one check digit, due factor 9622, value 1234,56 in cents
                // padded to 0000123456, convenio 123456, then 19 more digits.
                Assert.Matches("^1049[0-9]96220000123456123456[0-9]{19}$", barras);
                // The digitable line from position 32 repeats barcode positions 4 to 18: the check
                // digit, the factor and the value.
                Assert.Equal(barras.Substring(4, 15), boleto["linha_digitavel"].ToString().Substring(32));
                // acrescimo holds the juro rate, nota and titulo are copied, and cliente_id comes
                // from diversos_id 55; valor prints as 1234,56 in pt-BR.
                Assert.Equal("JOSÉ DA SILVA & FILHOS|1234,56|2,00|1234/123456|777|4321|55", string.Join("|", boleto["nome"], boleto["valor"], boleto["acrescimo"],
                    boleto["ag_codcedente"], boleto["nota"], boleto["titulo"], boleto["cliente_id"]));
                Assert.True(Convert.ToBoolean(cs.RetornaScalar("SELECT sispag FROM titulos WHERE empresa_id = " + Marca + " AND titulo = 4321")));

                // Printing writes a text file named after the nosso número under
                // financeiro/boletos in the base directory.
                string impresso = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "financeiro", "boletos", "14000000000004321.txt"));
                Assert.Contains("Beneficiário: 1234/123456   Nosso número: 14000000000004321", impresso);
                // The printed digitable line starts as its first ten digits split 5.5.
                Assert.Contains(boleto["linha_digitavel"].ToString().Substring(0, 5) + "." + boleto["linha_digitavel"].ToString().Substring(5, 5), impresso);
                Assert.Contains(barras, impresso);
            });
        }

        // Recusado pelo banco: nada é gravado e o motivo volta no resultado
        [Fact]
        public void Titulo_recusado_nao_grava_nem_marca()
        {
            NaEmpresaDeTeste(cs =>
            {
                DataRow resultado = Enviar(cs, new DateTime(2024, 3, 10)).Rows[0];
                Assert.Equal("4321|False|False|False|False|(3) DATA DE VENCIMENTO ANTERIOR A DATA DE EMISSAO", string.Join("|", resultado.ItemArray));
                // A refusal leaves sispag empty for the company and the title's sispag flag false.
                Assert.Equal(0, Convert.ToInt32(cs.RetornaScalar("SELECT count(*) FROM sispag WHERE empresa_id = " + Marca)));
                Assert.False(Convert.ToBoolean(cs.RetornaScalar("SELECT sispag FROM titulos WHERE empresa_id = " + Marca + " AND titulo = 4321")));
            });
        }
    }
}
