/*
 * Tests comandos_sql in remote mode, where each SQL string goes over HTTP and the answer is
 * rebuilt locally. The first test turns banco_local off and resets ConexaoUtilizar so the
 * constructor chooses a server again, expecting the principal one, and then inserts, reads, counts
 * and deletes one marked row. The second test runs in a fresh AppDomain whose config moves the
 * principal server to a port with no listener, so the constructor falls back to the secondary
 * server.
 */
using System;
using System.Data;
using System.IO;
using Welralio.classes;
using Xunit;

namespace Welralio.Tests
{
    // Modo remoto (banco_local = false): comandos_sql pela API HTTP do banco, o substituto stubs/banco_servidor (portas 8791 e 8792)
    public class BancoRemotoTests
    {
        [Fact]
        public void Modo_remoto_consulta_altera_e_conta_pelo_servidor_principal()
        {
            Ambiente.Preparar();
            var config = Welralio.Properties.Settings.Default;
            int conexao = Ge_00_00.ConexaoUtilizar;
            config.banco_local = false;
            // Zero forces the comandos_sql constructor to pick a server again; both values are
            // restored in finally so later tests run in local mode.
            Ge_00_00.ConexaoUtilizar = 0;
            try
            {
                var cs = new comandos_sql();
                Assert.Equal(1, Ge_00_00.ConexaoUtilizar);
                Assert.Equal(1L, cs.RetornaUpdate("INSERT INTO empresa_parametro (empresa_id, item, campo_string, campo_valor, status) VALUES (1, 9001, 'remoto', 27.99, true)"));
                DataRow dr = cs.RetornaDataSet("SELECT campo_string, campo_valor, status FROM empresa_parametro WHERE empresa_id = 1 AND item = 9001").Tables[0].Rows[0];
                Assert.Equal("remoto", dr["campo_string"]);
                // The value comes back as decimal because the server sends the DataSet with its
                // schema, so column types survive the trip.
                Assert.Equal(27.99m, dr["campo_valor"]);
                Assert.True((bool)dr["status"]);
                // The server converts every scalar to Int64, so counts arrive as long.
                Assert.Equal(1L, cs.RetornaScalar("SELECT count(*) FROM empresa_parametro WHERE empresa_id = 1 AND item = 9001"));
                // Removes item 9001 so reruns and other tests never see it.
                Assert.Equal(1L, cs.RetornaUpdate("DELETE FROM empresa_parametro WHERE empresa_id = 1 AND item = 9001"));
                Assert.True(Ge_00_00.welralio.Verifica_versao());
            }
            finally
            {
                config.banco_local = true;
                Ge_00_00.ConexaoUtilizar = conexao;
            }
        }

        // Num domínio à parte, com o config dos testes em que o servidor principal está numa porta onde nada atende
        [Fact]
        public void Com_o_principal_fora_do_ar_usa_o_secundario()
        {
            string config = Path.Combine(Path.GetTempPath(), "welralio_principal_fora.config");
            // Replace needs the attribute text to be exactly this; if it is written another way
            // the copy is unchanged and the principal server stays in use.
            File.WriteAllText(config, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)
                .Replace("key=\"PortaPrincipal\" value=\"8791\"", "key=\"PortaPrincipal\" value=\"1\""));
            // A new domain has its own static ConexaoUtilizar and Settings, read from the altered
            // copy, so this test's state stays out of the running domain.
            var dominio = AppDomain.CreateDomain("principal_fora", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            // sem AppDomain.Unload: no Mono, o trabalho do pool de threads que o domínio deixou derruba o processo depois de descarregado
            dominio.DoCallBack(ConsultaPeloSecundario);
        }

        /// <summary>
        /// Static, so the delegate carries no object across the domain boundary.
        /// </summary>
        static void ConsultaPeloSecundario()
        {
            // Changes only this domain's settings; the test domain stays in local mode.
            Welralio.Properties.Settings.Default.banco_local = false;
            var cs = new comandos_sql();
            Assert.Equal(2, Ge_00_00.ConexaoUtilizar);
            Assert.Equal("http://127.0.0.1:8792", cs.URLUtilizar);
            // The version row, item 5, exists once, so a count of 1 proves the query reached a
            // working database.
            Assert.Equal(1L, cs.RetornaScalar("SELECT count(*) FROM empresa_parametro WHERE empresa_id = 1 AND item = 5"));
        }
    }
}
