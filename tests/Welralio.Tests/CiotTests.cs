using System.Linq;
using Welralio.classes;
using Welralio.classes.CIOT;
using Welralio.Properties;
using Xunit;

namespace Welralio.Tests
{
    // CIOT (e-Frete): regras que valem antes de qualquer chamada ao serviço
    public class CiotTests
    {
        const int Marca = 994;   // empresa_id das linhas de teste

        [Fact]
        public void Telefone_com_ddd_entre_parenteses_no_meio_separa_ddd_e_numero()
        {
            string[] partes = new e_frete_ciot().PegaTelefone("55 (48) 3333-4444").Split('|');

            Assert.Equal("48", partes[0]);
            Assert.Equal("33334444", partes[1].Trim());
        }

        [Fact]
        public void Sem_configuracao_do_e_frete_avisa_e_nao_acessa()
        {
            Ambiente.Preparar();
            Settings.Default.SettingEmpresa = Marca;
            new comandos_sql().RetornaUpdate("DELETE FROM empresa_parametro WHERE empresa_id = " + Marca);
            using (var caixas = new Caixas())
            {
                Assert.False(new e_frete_ciot().Acessa_eFrete(4));
                Assert.Contains(caixas.Mensagens, m => m.StartsWith("Dados não configurados"));
            }
        }

        [Fact]
        public void Configuracao_so_com_dois_campos_nao_quebra_a_leitura()
        {
            Ambiente.Preparar();
            Settings.Default.SettingEmpresa = Marca;
            var cs = new comandos_sql();
            cs.RetornaUpdate("DELETE FROM empresa_parametro WHERE empresa_id = " + Marca);
            cs.RetornaUpdate("INSERT INTO empresa_parametro (empresa_id, item, campo_string, status) VALUES (" + Marca + ", 94, 'x|y', true)");
            var ciot = new e_frete_ciot();
            ciot.PegaConfiguracoes();

            Assert.True(ciot.homologacao);
        }
    }
}
