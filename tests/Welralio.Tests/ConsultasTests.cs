/*
 * Covers address lookup by CEP against a local server, the newsletter mail written as .eml files,
 * and the captcha rejection of the CNPJ query. Also covers CNPJ check digits for numeric and
 * alphanumeric numbers, and lookups in embedded tables of currencies, services, fuels and NCM/CEST
 * codes. Most tests build the class and read its result properties right away.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Welralio.classes;
using Xunit;

namespace Welralio.Tests
{
    // Consultas: CEP no substituto stubs/cep_servidor.py; CNPJ; tabelas embutidas (moedas, serviços, combustíveis, NCM/CEST)
    public class ConsultasTests
    {
        [Fact]
        public void Cep_da_tabela_traz_o_endereco()
        {
            Ambiente.Preparar();
            var b = new busca_endereco("01001000");
            // Each part of the address comes back in its own property.
            Assert.Equal(new[] { "Praça da Sé", "Sé", "São Paulo", "SP" }, new[] { b.Endereco, b.Bairro, b.Cidade, b.Uf });
        }

        [Fact]
        public void Cep_desconhecido_nao_traz_endereco()
        {
            Ambiente.Preparar();
            var b = new busca_endereco("99999999");
            // An unknown CEP leaves the properties null rather than empty.
            Assert.Null(b.Endereco);
            Assert.Null(b.Cidade);
        }

        [Fact]
        public void Newsletter_chega_ao_endereco()
        {
            // A random local part lets Single pick this run's message among older .eml files in
            // the folder.
            string endereco = "cliente" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@exemplo.com.br";
            new EnviaNewsLetter(endereco);
            string eml = Directory.GetFiles("/tmp/welralio_emails", "*.eml").Select(File.ReadAllText).Single(t => t.Contains("X-Para: <" + endereco + ">"));
            Assert.Contains("X-De: <maladireta@welralio.example>", eml);
            Assert.Contains("Subject: Sistema para empresas, NF-e, CT-e, SAT", eml);
            // The body follows the first blank line and is the Base64 of UTF-8 text.
            string corpo = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(eml.Substring(eml.IndexOf("\r\n\r\n")).Trim()));
            Assert.Contains("<p>Emissão de NF-e, CT-e e SAT.</p>", corpo);
        }

        // A consulta com acerto lê a página num WebBrowser escondido, que o Mono não carrega aqui (README); o captcha errado não chega lá
        [Fact]
        public void Receita_recusa_o_captcha_errado()
        {
            var r = new cnpj_cpf_receita();
            string imagem = r.RecuperaCaptcha();
            Assert.StartsWith("http://127.0.0.1:8785/", imagem);
            // The image URL serves a page whose six-character code sits between > and <.
            string captcha = Regex.Match(new WebClient().DownloadString(imagem), @">(\w{6})<").Groups[1].Value;
            Assert.Equal(6, captcha.Length);
            // numa thread própria, como no programa: na do xunit a continuação do GET assíncrono esperaria o fim do teste
            var consulta = new System.Threading.Thread(() => r.Consulta("11222333000181", captcha == "AAAAAA" ? "BBBBBB" : "AAAAAA")) { IsBackground = true };
            // The thread passes a code that differs from the real one: AAAAAA, or BBBBBB when the
            // real one is AAAAAA.
            consulta.Start();
            // Join fails the test after 30 seconds instead of letting it hang.
            Assert.True(consulta.Join(30000));
            Assert.Equal("A imagem de validação se encontra incorreta.\nVerifique e tente novamente.", r._erro);
        }

        [Fact]
        public void Cnpj_numerico_e_alfanumerico_valida_e_calcula_os_digitos()
        {
            var v = new ValidaCNPJ();
            Assert.True(v.isValid("11.222.333/0001-81"));
            // Letters are accepted in the base, while the two check digits stay numeric.
            Assert.True(v.isValid("12.ABC.345/01DE-35"));
            Assert.Equal("81", v.calculaDV("11.222.333/0001"));
            Assert.Equal("35", v.calculaDV("12ABC34501DE"));
        }

        [Fact]
        public void Cnpj_invalido_e_recusado()
        {
            var v = new ValidaCNPJ();
            Assert.False(v.isValid("11.222.333/0001-82"));
            Assert.False(v.isValid("00000000000000"));
            // Lowercase letters are refused, even though the same number in uppercase passes.
            Assert.False(v.isValid("12abc34501de35"));
            // An all-zero base gives Não instead of digits.
            Assert.Equal("Não", v.calculaDV("000000000000"));
        }

        [Fact]
        public void Lista_de_moedas()
        {
            var l = new lista_moedas_mundo();
            l.criaTabela();
            // The table returned by the second criaTabela call still has 180 rows, so repeated
            // calls do not pile up rows.
            var t = l.criaTabela();
            Assert.Equal(180, t.Rows.Count);
            Assert.Single(t.Select("codigo_moeda = '986' and descricao = 'Real'"));
        }

        [Fact]
        public void Codigo_de_servico_nacional_e_subitem()
        {
            var s = new busca_codigo_servico();
            s.localiza_codigo("1401");
            Assert.StartsWith("Lubrificação, limpeza", s.Descricao_Servico);
            s.carrega_servicos_subitem();
            // After carrega_servicos_subitem, six-digit subitem codes are found. A code that
            // matches nothing leaves an empty description.
            s.localiza_codigo("010101");
            Assert.Equal("Análise e desenvolvimento de sistemas", s.Descricao_Servico);
            s.localiza_codigo("101");
            Assert.Equal("", s.Descricao_Servico);
        }

        [Fact]
        public void Nbs_guarda_uma_descricao_por_codigo()
        {
            var s = new busca_codigo_servico();
            // The NBS table holds exactly one row for this code.
            var r = s.dtNBS.Select("codigo = '101022000'");
            Assert.Single(r);
            Assert.Contains("pontes", r[0]["descricao"].ToString());
        }

        [Fact]
        public void Codigo_de_combustivel_da_anp()
        {
            var c = new busca_codigo_combustivel();
            Assert.Equal("ÁLCOOL METÍLICO", c.RetornaDescricaoCombustivel("810201001"));
            // An unknown code gives an empty string, not null.
            Assert.Equal("", c.RetornaDescricaoCombustivel("999999999"));
        }

        [Fact]
        public void Cest_de_um_ncm()
        {
            var n = new consulta_ncm_cest();
            Assert.Equal("0103500", n.BuscaNCM("84149032"));
            Assert.NotEqual("", n.descricaoCest);
            // BuscaNCM_dt lists all three matches for the NCM, while BuscaNCM returns a single
            // CEST code.
            Assert.Equal(3, n.BuscaNCM_dt("84149032").Rows.Count);
            Assert.Equal("0100100", n.BuscaNCM("38151210"));
            // When nothing matches, both the code and the descricaoCest left by the previous
            // search are emptied.
            Assert.Equal("", n.BuscaNCM("00000000"));
            Assert.Equal("", n.descricaoCest);
        }
    }
}
