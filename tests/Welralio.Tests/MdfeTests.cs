using System;
using System.Linq;
using nota;
using Welralio.classes;
using Welralio.Properties;
using Xunit;

namespace Welralio.Tests
{
    // MDF-e: a chave de acesso do formulário Md_01_00
    public class MdfeTests
    {
        const string Cnpj = "11222333000181";

        static Md_01_00 Preencher()
        {
            Ambiente.Preparar();
            Settings.Default.SettingCnpj = Cnpj;
            Settings.Default.certificado_nfe = "CN=Welralio Teste CTe";
            return new Md_01_00();
        }

        [Fact]
        public void Chave_de_acesso_tem_o_digito_do_modulo_11()
        {
            Preencher();
            string chave = new mdfe("SP").gerar_chave_acesso("SP", "1", 42, "1", new DateTime(2026, 3, 15));

            Assert.StartsWith("352603" + Cnpj + "58001000000042" + "1", chave);
            int[] peso = { 4, 3, 2, 9, 8, 7, 6, 5 };
            int soma = Enumerable.Range(0, 43).Sum(i => (chave[i] - '0') * peso[i % 8]);
            Assert.Equal(soma % 11 < 2 ? 0 : 11 - soma % 11, chave[43] - '0');
        }
    }
}
