/*
 * Turns the pending changes in a dts2 empresa_clientes DataTable into PostgreSQL statement strings
 * for the empresa_clientes table. It does not run them. Each row's RowState and record_id choose
 * its statement: deleted rows with a positive original id give a DELETE, unchanged rows give
 * nothing, rows with record_id of zero or less give an INSERT, and the rest give a full-row
 * UPDATE. The caller gets the strings in row order and must execute them. Rows are not accepted
 * here, so calling again on the same table builds the same statements again.
 */
namespace Welralio.classes
{
  using Welralio.dataset;
  using Welralio.dataset.dts1TableAdapters;
  using Welralio.dataset.dts2TableAdapters;
  using Welralio.dataset.dtsbuscaTableAdapters;
  using Npgsql;
  using System;
  using System.Collections.Generic;
  using System.Data;

  public partial class sql_padrao1
  {


    /// <summary>
    /// Walks the table once and returns one SQL string per row that needs writing. A null table
    /// throws at Rows.Count, and an empty table returns an empty list. Every value is written into
    /// the SQL text as a literal. Empty or DBNull values (DBNull.ToString() is "") fall back to a
    /// fixed default per column: 0 for numbers, TRUE or FALSE for flags, '' for text, and Now() for
    /// data. The list keeps the table's row order, so a DELETE, an INSERT and an UPDATE for
    /// different rows may be interleaved.
    /// </summary>
    public List<string> UpdateEmpresaClientes(dts2.empresa_clientesDataTable datasetEmpresa_clientes)
    {
        // Collects the statements in the order the rows are visited. It is returned unchanged, and
        // nothing here executes it.
        List<string> sql = new List<string>();
        // Uses an index loop over Rows so deleted rows are still visited; they stay in the
        // collection until AcceptChanges is called.
        for (int i = 0; i < datasetEmpresa_clientes.Rows.Count; i++)
        {
            // pega a sql que foi excluida
            if (datasetEmpresa_clientes.Rows[i].RowState == DataRowState.Deleted)
            {
                // A deleted row's current values throw DeletedRowInaccessibleException, so the id
                // is read from the Original version. It has to be the first check, before any
                // plain column access. The original id must be text int.Parse accepts; a DBNull
                // original gives "" and int.Parse throws FormatException. An id of zero or less
                // marks a row that was only ever local, so no DELETE is produced for it.
                if (int.Parse(datasetEmpresa_clientes.Rows[i]["record_id", DataRowVersion.Original].ToString()) > 0)
                {
                    // The id comes from int-parsable text, so it is appended unquoted. For
                    // example, original id 42 gives "DELETE FROM empresa_clientes WHERE
                    // record_id=42".
                    string sqlt = "DELETE FROM empresa_clientes WHERE record_id=" + datasetEmpresa_clientes.Rows[i]["record_id", DataRowVersion.Original].ToString();
                    sql.Add(sqlt);
                }
                // Deleted rows must stop here, because the INSERT/UPDATE test below reads the
                // current record_id, which a deleted row cannot supply.
                continue;
            }

            /* pega a sql que foi editada*/
            if (datasetEmpresa_clientes.Rows[i].RowState == DataRowState.Unchanged )
            {
                // Unchanged rows need no statement. Only Added and Modified rows reach the
                // INSERT/UPDATE choice below.
                continue;
            }

            if (((int)datasetEmpresa_clientes.Rows[i]["record_id"]) <= 0)
            {
                //insert... 
                string nsql = "INSERT INTO empresa_clientes " +
                   " (empresa_id, cliente_id, tipo_cadastro, status, data, emite_nota, redespacho, calcula_impostos, cfo, situacao_cliente, transportadora, faturamento, vencimento, plano_pagamento, conta_banco_id, cobranca, entrega, numero, limite_credito, comissao_vendedor, desconto, regime, tabela, iss, itens, endereco_nota, usuario_web, bloqueado_web, codigo_juro, codigo_desconto, txa_mensal_juro, txa_mensal_desconto, codigo_protesto, nro_dias_protesto, observacao, curva_abc, auxiliar, bloqueio, motivo_bloqueio, id_departamento, transportadora_id, observacao2,cod_dias_baixa,dias_baixa) " +
                   " VALUES ( " +
                      string.Join(",", new string[]{ string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["empresa_id"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["empresa_id"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["cliente_id"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["cliente_id"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["tipo_cadastro"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["tipo_cadastro"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["status"].ToString())?"TRUE":datasetEmpresa_clientes.Rows[i]["status"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["data"].ToString())?"Now()":"'"+datasetEmpresa_clientes.Rows[i]["data"].ToString()+"'",
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["emite_nota"].ToString())?"TRUE":datasetEmpresa_clientes.Rows[i]["emite_nota"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["redespacho"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["redespacho"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["calcula_impostos"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["calcula_impostos"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["cfo"].ToString())?"''":"'"+datasetEmpresa_clientes.Rows[i]["cfo"].ToString().Replace("'","''")+"'",
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["situacao_cliente"].ToString())?"TRUE":datasetEmpresa_clientes.Rows[i]["situacao_cliente"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["transportadora"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["transportadora"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["faturamento"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["faturamento"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["vencimento"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["vencimento"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["plano_pagamento"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["plano_pagamento"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["conta_banco_id"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["conta_banco_id"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["cobranca"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["cobranca"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["entrega"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["entrega"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["numero"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["numero"].ToString(),                  
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["limite_credito"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["limite_credito"].ToString().Replace(".","").Replace(",","."),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["comissao_vendedor"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["comissao_vendedor"].ToString().Replace(".","").Replace(",","."),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["desconto"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["desconto"].ToString().Replace(".","").Replace(",","."),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["regime"].ToString())?"TRUE":datasetEmpresa_clientes.Rows[i]["regime"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["tabela"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["tabela"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["iss"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["iss"].ToString().Replace(".","").Replace(",","."),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["itens"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["itens"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["endereco_nota"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["endereco_nota"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["usuario_web"].ToString())?"''":"'"+datasetEmpresa_clientes.Rows[i]["usuario_web"].ToString().Replace("'","''")+"'",
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["bloqueado_web"].ToString())?"FALSE":datasetEmpresa_clientes.Rows[i]["bloqueado_web"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["codigo_juro"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["codigo_juro"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["codigo_desconto"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["codigo_desconto"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["txa_mensal_juro"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["txa_mensal_juro"].ToString().Replace(".","").Replace(",","."),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["txa_mensal_desconto"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["txa_mensal_desconto"].ToString().Replace(".","").Replace(",","."),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["codigo_protesto"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["codigo_protesto"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["nro_dias_protesto"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["nro_dias_protesto"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["observacao"].ToString())?"''":"'"+datasetEmpresa_clientes.Rows[i]["observacao"].ToString().Replace("'","''")+"'",
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["curva_abc"].ToString())?"''":"'"+datasetEmpresa_clientes.Rows[i]["curva_abc"].ToString().Replace("'","''")+"'",
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["auxiliar"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["auxiliar"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["bloqueio"].ToString())?"FALSE":datasetEmpresa_clientes.Rows[i]["bloqueio"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["motivo_bloqueio"].ToString())?"''":"'"+datasetEmpresa_clientes.Rows[i]["motivo_bloqueio"].ToString().Replace("'","''")+"'",
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["id_departamento"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["id_departamento"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["transportadora_id"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["transportadora_id"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["observacao2"].ToString())?"''":"'"+datasetEmpresa_clientes.Rows[i]["observacao2"].ToString().Replace("'","''")+"'",
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["cod_dias_baixa"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["cod_dias_baixa"].ToString(),
                      string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["dias_baixa"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["dias_baixa"].ToString(),
                      }) +
                      ")";

                // One INSERT per new row is added at the position of that row in the table.
                sql.Add(nsql);
            }
            else
            {
                // The UPDATE rewrites all 44 columns, not only those that changed, with the same
                // defaults and quoting as the INSERT. So an empty cell sets the stored value to
                // its default; for example, an empty observacao sets it to ''. The WHERE clause
                // uses the current record_id, which is positive in this branch, so exactly the row
                // with that id is targeted. For example, id 15 ends with " WHERE record_id =15".
                string nsql = "UPDATE empresa_clientes SET "+
                    "empresa_id = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["empresa_id"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["empresa_id"].ToString())+
                    ", cliente_id = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["cliente_id"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["cliente_id"].ToString())+
                    ", tipo_cadastro = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["tipo_cadastro"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["tipo_cadastro"].ToString())+
                    ", status = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["status"].ToString())?"TRUE":datasetEmpresa_clientes.Rows[i]["status"].ToString())+
                    ", data = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["data"].ToString())?"Now()":"'"+datasetEmpresa_clientes.Rows[i]["data"].ToString()+"'")+
                    ", emite_nota = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["emite_nota"].ToString())?"TRUE":datasetEmpresa_clientes.Rows[i]["emite_nota"].ToString())+
                    ", redespacho = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["redespacho"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["redespacho"].ToString())+
                    ", calcula_impostos = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["calcula_impostos"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["calcula_impostos"].ToString())+
                    ", cfo = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["cfo"].ToString())?"''":"'"+datasetEmpresa_clientes.Rows[i]["cfo"].ToString().Replace("'","''")+"'")+
                    ", situacao_cliente = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["situacao_cliente"].ToString())?"TRUE":datasetEmpresa_clientes.Rows[i]["situacao_cliente"].ToString())+
                    ", transportadora = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["transportadora"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["transportadora"].ToString())+
                    ", faturamento = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["faturamento"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["faturamento"].ToString())+
                    ", vencimento = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["vencimento"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["vencimento"].ToString())+
                    ", plano_pagamento = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["plano_pagamento"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["plano_pagamento"].ToString())+
                    ", conta_banco_id = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["conta_banco_id"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["conta_banco_id"].ToString())+
                    ", cobranca = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["cobranca"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["cobranca"].ToString())+
                    ", entrega = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["entrega"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["entrega"].ToString())+
                    ", numero = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["numero"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["numero"].ToString())+
                    ", limite_credito = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["limite_credito"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["limite_credito"].ToString().Replace(".","").Replace(",","."))+
                    ", comissao_vendedor = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["comissao_vendedor"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["comissao_vendedor"].ToString().Replace(".","").Replace(",","."))+
                    ", desconto = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["desconto"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["desconto"].ToString().Replace(".","").Replace(",","."))+
                    ", regime = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["regime"].ToString())?"TRUE":datasetEmpresa_clientes.Rows[i]["regime"].ToString())+
                    ", tabela = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["tabela"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["tabela"].ToString())+
                    ", iss = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["iss"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["iss"].ToString().Replace(".","").Replace(",","."))+
                    ", itens = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["itens"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["itens"].ToString())+
                    ", endereco_nota = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["endereco_nota"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["endereco_nota"].ToString())+
                    ", usuario_web = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["usuario_web"].ToString())?"''":"'"+datasetEmpresa_clientes.Rows[i]["usuario_web"].ToString().Replace("'","''")+"'")+
                    ", bloqueado_web = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["bloqueado_web"].ToString())?"FALSE":datasetEmpresa_clientes.Rows[i]["bloqueado_web"].ToString())+
                    ", codigo_juro = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["codigo_juro"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["codigo_juro"].ToString())+
                    ", codigo_desconto = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["codigo_desconto"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["codigo_desconto"].ToString())+
                    ", txa_mensal_juro = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["txa_mensal_juro"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["txa_mensal_juro"].ToString().Replace(".","").Replace(",","."))+
                    ", txa_mensal_desconto = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["txa_mensal_desconto"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["txa_mensal_desconto"].ToString().Replace(".","").Replace(",","."))+
                    ", codigo_protesto = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["codigo_protesto"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["codigo_protesto"].ToString())+
                    ", nro_dias_protesto = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["nro_dias_protesto"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["nro_dias_protesto"].ToString())+
                    ", observacao = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["observacao"].ToString())?"''":"'"+datasetEmpresa_clientes.Rows[i]["observacao"].ToString().Replace("'","''")+"'")+
                    ", curva_abc = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["curva_abc"].ToString())?"''":"'"+datasetEmpresa_clientes.Rows[i]["curva_abc"].ToString().Replace("'","''")+"'")+
                    ", auxiliar = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["auxiliar"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["auxiliar"].ToString())+
                    ", bloqueio = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["bloqueio"].ToString())?"FALSE":datasetEmpresa_clientes.Rows[i]["bloqueio"].ToString())+
                    ", motivo_bloqueio = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["motivo_bloqueio"].ToString())?"''":"'"+datasetEmpresa_clientes.Rows[i]["motivo_bloqueio"].ToString().Replace("'","''")+"'")+
                    ", id_departamento = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["id_departamento"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["id_departamento"].ToString())+
                    ", transportadora_id = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["transportadora_id"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["transportadora_id"].ToString())+
                    ", observacao2 = " + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["observacao2"].ToString())?"''":"'"+datasetEmpresa_clientes.Rows[i]["observacao2"].ToString().Replace("'","''")+"'")+
                    ", cod_dias_baixa =" + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["cod_dias_baixa"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["cod_dias_baixa"].ToString())+ 
                    ", dias_baixa =" + (string.IsNullOrEmpty(datasetEmpresa_clientes.Rows[i]["dias_baixa"].ToString())?"0":datasetEmpresa_clientes.Rows[i]["dias_baixa"].ToString())+ 
                    " WHERE record_id =" + datasetEmpresa_clientes.Rows[i]["record_id"].ToString();

                    // Added in row order after any statements from earlier rows, so the caller's
                    // execution order follows the table's row order.
                    sql.Add(nsql);
            }
        }
        // The table's row states are left as they were. Only the returned strings describe the
        // changes; the caller must run them and handle any database failure.
        return sql;
    }
  }
}
