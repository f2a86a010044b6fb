using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using Welralio.classes;
using Xunit;

namespace Welralio.Tests
{
    public class ShellTests
    {
        [Fact]
        public void Inicio_cria_a_janela_principal_e_abre_o_login()
        {
            string campos = null;
            Ambiente.NoPrograma(login => campos = login.Controls.Find("txt_CgcCic", true).Length + "|" + login.Controls.Find("combo_usuarios", true).Length + "|" + login.Controls.Find("txt_senha", true).Length);
            Assert.NotNull(Ge_00_00.welralio);
            Assert.Equal("1|1|1", campos);
        }

        [Fact]
        public void Comandos_sql_consulta_e_atualiza_o_banco()
        {
            Ambiente.Preparar();
            var cs = new comandos_sql();
            long n = cs.RetornaUpdate("INSERT INTO logs(comando, usuario, empresa_id) VALUES ('TESTE', 'SQL', 77)");
            Assert.Equal(1, n);
            DataSet ds = cs.RetornaDataSet("SELECT usuario FROM logs WHERE comando = 'TESTE' AND empresa_id = 77");
            Assert.Equal("SQL", ds.Tables[0].Rows[0]["usuario"]);
            Assert.Equal(1, cs.RetornaUpdate(new List<string> { "DELETE FROM logs WHERE empresa_id = 77" }));
        }

        [Fact]
        public void Comandos_sql_relata_o_erro_do_banco()
        {
            Ambiente.Preparar();
            var ex = Assert.Throws<Exception>(() => new comandos_sql().RetornaDataSet("SELECT * FROM tabela_que_nao_existe"));
            Assert.StartsWith("ERRO BANCO DE DADOS", ex.Message);
        }

        [Fact]
        public void Custom_settings_guarda_o_valor_entre_instancias()
        {
            var valor = Guid.NewGuid().ToString();
            new custom_settings("Teste_01").SalvarCofig(new List<DictionaryEntry> { new DictionaryEntry("senha", valor) });
            Assert.Equal(valor, new custom_settings("Teste_01").RetornaPropriedade("senha").ToString());
        }

        [Fact]
        public void Log_empresa_registra_linha_incluida_e_excluida()
        {
            Ambiente.Preparar();
            var cs = new comandos_sql();
            cs.RetornaUpdate("DELETE FROM logs WHERE formulario = 'Te_01_00'");
            var dt = new DataTable();
            dt.Columns.Add("record_id", typeof(int));
            dt.Columns.Add("nome", typeof(string));
            dt.Rows.Add(5, "APAGADA");
            dt.AcceptChanges();
            dt.Rows[0].Delete();
            dt.Rows.Add(6, "NOVA");

            new log_empresa().iserir_dados(dt, true, "Te_01_00", "nome", "diversos");

            DataTable logs = cs.RetornaDataSet("SELECT comando, id_tabela, dados_linha FROM logs WHERE formulario = 'Te_01_00' ORDER BY id_tabela").Tables[0];
            Assert.Equal(2, logs.Rows.Count);
            Assert.Equal("DELETE", logs.Rows[0]["comando"]);
            Assert.Contains("APAGADA", logs.Rows[0]["dados_linha"].ToString());
            Assert.Equal("INSERT", logs.Rows[1]["comando"]);
            Assert.Equal(6, logs.Rows[1]["id_tabela"]);
        }
    }
}
