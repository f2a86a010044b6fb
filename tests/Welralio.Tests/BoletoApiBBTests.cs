/*
 * Checks the body that BoletoApiBB.MontaBoleto builds to register one title. The test first gives
 * a test company a single empresa_bancos account whose stored nosso_numero is 41, then passes a
 * row of text columns and a CsConfigBanco to MontaBoleto. It serializes the result without the
 * second and third discount properties. The assertions check dot-separated dates, the composed
 * title number, a numeric carteira and a decimal value written with a point.
 */
using System;
using System.Data;
using Newtonsoft.Json;
using Welralio.classes;
using Welralio.classes.Banco;
using Welralio.Properties;
using Xunit;

namespace Welralio.Tests
{
    // BoletoApiBB.MontaBoleto: o corpo do registro de um título na API de cobrança do BB, numerado pelo nosso número da conta
    public class BoletoApiBBTests
    {
        /// <summary>
        /// Rows under this id are deleted first, so each run starts from the same nosso_numero.
        /// </summary>
        const int Marca = 994;   // empresa_id das linhas de teste

        [Fact]
        public void Corpo_do_registro_com_as_datas_do_BB_e_o_proximo_nosso_numero()
        {
            Ambiente.Preparar();
            int empresa = Settings.Default.SettingEmpresa;
            Settings.Default.SettingEmpresa = Marca;
            try
            {
                var cs = new comandos_sql();
                cs.RetornaUpdate("DELETE FROM empresa_bancos WHERE empresa_id = " + Marca);
                // The new record_id becomes IdConta, the account from which MontaBoleto takes the
                // next number.
                int conta = (int)cs.RetornaScalar("INSERT INTO empresa_bancos (empresa_id, banco, nosso_numero) VALUES (" + Marca + ", '001', '41') RETURNING record_id");
                var dt = new DataTable();
                foreach (string c in new[] { "codigo_desconto", "txa_mensal_desconto", "codigo_juro", "txa_mensal_juro", "tipo_multa", "perc_multa", "cgc_cic", "nome", "endereco",
                                             "numero_imovel", "cep", "nome_bairro", "cidade", "uf", "email", "fone", "instrucoes1", "titulo", "valor", "emissao", "vencimento" })
                    dt.Columns.Add(c);
                // Values arrive as pt-BR text: "1234,56" must become 1234.56, and slash-separated
                // dates must become day.month.year with dots.
                dt.Rows.Add("0", "0", "2", "1", "0", "0", "12345678000199", "JOSE DA SILVA", "RUA DAS FLORES", "100", "01234567", "CENTRO", "SAO PAULO", "SP",
                            "jose@exemplo.com.br", "1133334444", "NAO RECEBER APOS 30 DIAS", "4321", "1234,56", "10/01/2024", "10/02/2024");
                var config = new CsConfigBanco { Aceite = "N", Modalidade_conta = "1", Especie_documento = "2", AceiteTitVenc = "S", HabilitarPix = "N",
                    Carteira_selecionada = "17-019", Codigo_convenio = "1234567", IdConta = conta, LimiteDiasVenc = 30 };

                var boleto = new BoletoApiBB().MontaBoleto(dt.Rows[0], config, false);
                // The resolver drops the two named properties, which is why segundoDesconto must
                // be absent.
                string json = JsonConvert.SerializeObject(boleto, new JsonSerializerSettings { ContractResolver = new IgnorePropertiesResolver(new[] { "segundoDesconto", "terceiroDesconto" }) });

                Assert.Contains("\"dataEmissao\":\"10.01.2024\"", json);
                Assert.Contains("\"dataVencimento\":\"10.02.2024\"", json);
                // 20 digits: "000", convenio 1234567, then stored 41 plus one padded to ten
                // digits, "0000000042".
                Assert.Contains("\"numeroTituloCliente\":\"00012345670000000042\"", json);
                // From carteira "17-019" only the part before the dash is sent, as a number.
                Assert.Contains("\"numeroCarteira\":17", json);
                Assert.Contains("\"valorOriginal\":1234.56", json);
                Assert.DoesNotContain("segundoDesconto", json);
            }
            finally
            {
                // Switching SettingEmpresa back keeps the test company out of later tests.
                Settings.Default.SettingEmpresa = empresa;
            }
        }
    }
}
