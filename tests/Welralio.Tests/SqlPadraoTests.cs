/*
 * Checks, against a live database, that each generator method of sql_padrao1 turns the pending
 * changes of a typed DataTable into SQL that comandos_sql can run. Generator methods are found by
 * name through reflection and given a fresh instance of their parameter's table type. They are
 * called again after each change, so every call sees the row's current state. Test rows are tagged
 * with empresa_id 990, deleted before each run and read back by that tag. Separate tests cover the
 * stock statements and the participant query CarregaDiversos.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welralio.classes;
using Xunit;

// Os testes abrem formulários (Ge_00_00): uma classe de cada vez
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Welralio.Tests
{
    // sql_padrao1: as linhas incluídas, alteradas e excluídas de uma tabela tipada viram comandos que,
    // rodados por comandos_sql, deixam o banco como a tabela mostra
    public class SqlPadraoTests
    {
        const int Marca = 990;   // empresa_id das linhas de teste

        /// <summary>
        /// Each name must be a public method of sql_padrao1 whose first parameter is a DataTable
        /// subtype and which returns List&lt;string&gt;; both theories run once per name.
        /// </summary>
        public static IEnumerable<object[]> Metodos => new[] {
            "UpdateEmpresaGradeItens", "UpdateEmpresaGrupo", "UpdateEmpresaParametro", "UpdateCaixaMovimento",
            "UpdateCentroCusto", "UpdateNota_item", "UpdateCorrente", "UpdateEmpresaBancos",
            "UpdateCentroCusto_m", "UpdateComissao", "UpdateContrapartida", "UpdateEstoque",
            "UpdateEmpresaClientes", "UpdatePedido", "UpdateProdutos_receita", "UpdateSispag",
            "UpdatePedido_item", "UpdateEstoque_Venda", "UpdateMensagens", "UpdateTitulos",
            "UpdateEmpresaServicos" }.Select(m => new object[] { m });

        [Theory, MemberData(nameof(Metodos))]
        public void Grava_linhas_incluidas_alteradas_e_excluidas(string metodo)
        {
            Ambiente.Preparar();
            var cs = new comandos_sql();
            var gerar = typeof(sql_padrao1).GetMethod(metodo);
            // The table is built from the parameter type so its columns and TableName are the ones
            // the generator reads.
            var tabela = (DataTable)Activator.CreateInstance(gerar.GetParameters()[0].ParameterType);
            // A delegate rather than a stored list: each call rebuilds the commands from the row's
            // RowState at that moment.
            Func<List<string>> comandos = () => (List<string>)gerar.Invoke(new sql_padrao1(), new object[] { tabela });
            string t = tabela.TableName;
            // Maximum length of each database column, with 100 where the column has none, so
            // Preencher can cut strings to fit.
            var tamanhos = cs.RetornaDataSet("SELECT column_name, coalesce(character_maximum_length, 100) AS n FROM information_schema.columns WHERE table_name = '" + t + "'")
                .Tables[0].Rows.Cast<DataRow>().ToDictionary(c => c["column_name"].ToString(), c => Convert.ToInt32(c["n"]));
            // Clears rows left by an earlier failed run, since Conferir and the count checks
            // expect only this run's row.
            cs.RetornaUpdate("DELETE FROM " + t + " WHERE empresa_id = " + Marca);

            // inclusão: record_id negativo (ainda sem número no banco)
            DataRow linha = tabela.NewRow();
            Preencher(linha, tamanhos, 1);
            tabela.Rows.Add(linha);
            // The Added row must yield an INSERT; the database assigns the real record_id.
            cs.RetornaUpdate(comandos());
            Conferir(cs, linha);

            // linha sem alteração não gera comando
            linha["record_id"] = Convert.ChangeType(cs.RetornaScalar("SELECT record_id FROM " + t + " WHERE empresa_id = " + Marca), tabela.Columns["record_id"].DataType);
            tabela.AcceptChanges();
            Assert.Empty(comandos());

            // alteração de todas as colunas
            Preencher(linha, tamanhos, 2);
            // The second fill changes every column but record_id (for example int 4 to 5, 1234.56
            // to 7.891), so the UPDATE must write them all.
            cs.RetornaUpdate(comandos());
            Conferir(cs, linha);

            // exclusão de linha com record_id positivo
            linha.Delete();
            // A Deleted row with a positive record_id must produce exactly one command, and it
            // must be a DELETE.
            Assert.StartsWith("DELETE", comandos().Single().Trim(), StringComparison.OrdinalIgnoreCase);
            cs.RetornaUpdate(comandos());
            Assert.Equal(0, cs.RetornaScalar("SELECT count(*) FROM " + t + " WHERE empresa_id = " + Marca));
        }

        // linha nova com record_id 0 e células vazias: o INSERT e o UPDATE rodam no banco
        [Theory, MemberData(nameof(Metodos))]
        public void Grava_linha_nova_com_record_id_0_e_celulas_vazias(string metodo)
        {
            Ambiente.Preparar();
            var cs = new comandos_sql();
            var gerar = typeof(sql_padrao1).GetMethod(metodo);
            var tabela = (DataTable)Activator.CreateInstance(gerar.GetParameters()[0].ParameterType);
            Func<List<string>> comandos = () => (List<string>)gerar.Invoke(new sql_padrao1(), new object[] { tabela });
            string t = tabela.TableName;
            cs.RetornaUpdate("DELETE FROM " + t + " WHERE empresa_id = " + Marca);
            DataRow linha = tabela.NewRow();
            // Zero instead of a negative id; every cell except record_id and empresa_id stays
            // DBNull.
            linha["record_id"] = Convert.ChangeType(0, tabela.Columns["record_id"].DataType);
            linha["empresa_id"] = Marca;
            tabela.Rows.Add(linha);
            cs.RetornaUpdate(comandos());
            linha["record_id"] = Convert.ChangeType(cs.RetornaScalar("SELECT record_id FROM " + t + " WHERE empresa_id = " + Marca), tabela.Columns["record_id"].DataType);
            tabela.AcceptChanges();
            // SetModified forces an UPDATE carrying the same DBNull cells; the count of 1 shows
            // the INSERT created one row and the UPDATE ran without adding another.
            linha.SetModified();
            cs.RetornaUpdate(comandos());
            Assert.Equal(1, cs.RetornaScalar("SELECT count(*) FROM " + t + " WHERE empresa_id = " + Marca));
        }

        [Fact]
        public void Atualiza_estoque_baixa_na_venda_e_repoe_na_devolucao()
        {
            Ambiente.Preparar();
            var cs = new comandos_sql();
            // Uses the company from settings rather than 990, since the stock statements take no
            // company argument.
            int empresa = Properties.Settings.Default.SettingEmpresa;
            cs.RetornaUpdate("DELETE FROM estoque WHERE codigo = 'TESTE-EST'");
            cs.RetornaUpdate("INSERT INTO estoque (empresa_id, codigo, quantidade) VALUES (" + empresa + ", 'TESTE-EST', 10)");
            // From 10, taking off 2.555 with 2 as the last argument must leave 7.44; the next call
            // must add 1.5, giving 8.94.
            cs.RetornaUpdate(new List<string> { new sql_padrao1().Atualiza_estoque("TESTE-EST", 2.555m, true, 2) });
            Assert.Equal(7.44m, cs.RetornaDataSet("SELECT quantidade FROM estoque WHERE codigo = 'TESTE-EST'").Tables[0].Rows[0][0]);
            cs.RetornaUpdate(new List<string> { new sql_padrao1().Atualiza_estoque_String("TESTE-EST", 1.5m, false, true, 2) });
            Assert.Equal(8.94m, cs.RetornaDataSet("SELECT quantidade FROM estoque WHERE codigo = 'TESTE-EST'").Tables[0].Rows[0][0]);
        }

        [Fact]
        public void CarregaDiversos_traz_os_participantes_pedidos()
        {
            Ambiente.Preparar();
            var cs = new comandos_sql();
            // The doubled quote is SQL escaping, so the name is read back as D'ÁVILA.
            long id = cs.RetornaScalar("INSERT INTO diversos (nome, cgc_cic) VALUES ('TRANSPORTES D''ÁVILA', '12345678000195') RETURNING record_id");
            // The OUTRO row must be left out by the record_id filter; the address of type 1 and
            // the contact supply the address fields and fone.
            cs.RetornaUpdate(new List<string> {
                "INSERT INTO diversos (nome) VALUES ('OUTRO')",
                "INSERT INTO diversos_enderecos (empresa_id, tipo_endereco, cep, endereco, numero_imovel, bairro, cidade, estado) VALUES (" + id + ", 1, '89000000', 'RUA A', '10', 'CENTRO', 'BLUMENAU', 'SC')",
                "INSERT INTO diversos_contatos (empresa_id, tipo, local, descricao) VALUES (" + id + ", 1, 1, '4733330000')" });

            // The filter text is added to the query's own conditions and uses its alias d.
            DataTable d = new sql_padrao1().CarregaDiversos(" AND d.record_id in (" + id + ")", new List<string> { "1" });

            Assert.Equal(1, d.Rows.Count);
            var r = d.Rows[0];
            // pais is not inserted here, so BRASIL has to come from CarregaDiversos or the
            // database.
            Assert.Equal("TRANSPORTES D'ÁVILA|12345678000195|RUA A|10|CENTRO|BLUMENAU|SC|BRASIL|89000000|4733330000",
                string.Join("|", new[] { "nome", "cgc_cic", "endereco", "numero_imovel", "bairro", "cidade", "estado", "pais", "cep", "fone" }.Select(c => r[c].ToString())));
            Assert.True(d.Columns.Contains("inscricao_estadual"));
        }

        // Valores de cada tipo; o texto leva apóstrofo e acento, o decimal tem casas
        static void Preencher(DataRow linha, Dictionary<string, int> tamanhos, int vez)
        {
            foreach (DataColumn c in linha.Table.Columns)
            {
                // record_id is left to the database on insert and kept as read back on update.
                if (c.ColumnName == "record_id") continue;
                // Each type gets a different value for vez 1 and 2, so every column changes
                // between passes; strings are cut to 7 characters or the column length, whichever
                // is less, so São João becomes São Joã.
                object v = c.ColumnName == "empresa_id" ? Marca
                    : c.DataType == typeof(int) ? 3 + vez
                    : c.DataType == typeof(decimal) ? (vez == 1 ? 1234.56m : 7.891m)
                    : c.DataType == typeof(bool) ? vez == 1
                    : c.DataType == typeof(DateTime) ? new DateTime(2024, 12, 24 + vez)
                    : c.DataType == typeof(TimeSpan) ? new TimeSpan(13, 40 + vez, 0)
                    : (object)(vez == 1 ? "D'Ávila" : "São João").Substring(0, Math.Min(7, tamanhos[c.ColumnName]));
                linha[c] = v;
            }
        }

        static void Conferir(comandos_sql cs, DataRow linha)
        {
            // Expects exactly one row tagged 990 and compares every column but record_id by
            // ToString, so the value read back must print the same as the row's value.
            DataTable banco = cs.RetornaDataSet("SELECT * FROM " + linha.Table.TableName + " WHERE empresa_id = " + Marca).Tables[0];
            Assert.Equal(1, banco.Rows.Count);
            foreach (DataColumn c in linha.Table.Columns)
                if (c.ColumnName != "record_id")
                    Assert.True(linha[c].ToString() == banco.Rows[0][c.ColumnName].ToString(), c.ColumnName + ": " + linha[c] + " <> " + banco.Rows[0][c.ColumnName]);
        }
    }
}
