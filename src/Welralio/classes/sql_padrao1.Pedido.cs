/*
 * Turns the pending changes in a pedido data table into SQL statement strings, one per changed
 * row, and returns them without running any of them. Rows are visited in table order. Deleted rows
 * become DELETE statements keyed on their original record_id. Added or modified rows become an
 * INSERT when record_id is zero or negative, or an UPDATE of the same thirty columns when it is
 * positive. Row states are left as they are, so the caller executes the list and accepts the
 * changes afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace Welralio.classes {
    public partial class sql_padrao1 {
        /// <summary>
        /// Builds the statements for every row whose state is Deleted, Added or Modified, skipping
        /// Unchanged rows. Each value is spliced straight into the SQL text from the row's string
        /// form. An empty string, which is what a DBNull column gives, becomes a per-column
        /// default: 0, False, True for status, Now() for dates, '' for text, or 9 for
        /// frete_por_conta.
        /// </summary>
        public List<string> UpdatePedido(dataset.dts4.pedidoDataTable datasetPedido) {
            // Holds statements in the same order as the rows, so a caller running them in sequence
            // applies deletes, inserts and updates interleaved as the table holds them.
            List<string> ret = new List<string>();
            // The loop uses an index, not foreach, because each branch reads several columns of
            // the same row by position.
            for (int i = 0; i < datasetPedido.Rows.Count; i++) {
                // A deleted row's current values cannot be read, so this branch reads only the
                // Original version of record_id.
                if (datasetPedido.Rows[i].RowState == System.Data.DataRowState.Deleted) {
                    // Only rows that already had a positive key are deleted in the database. A row
                    // added and then deleted before saving still has a key of zero or less and
                    // produces no statement, because it was never stored.
                    if (int.Parse(datasetPedido.Rows[i]["record_id", System.Data.DataRowVersion.Original].ToString()) > 0) {
                        // The key is appended as plain digits, for example record_id 42 gives
                        // DELETE FROM pedido WHERE record_id=42.
                        string sql = "DELETE FROM pedido WHERE record_id=" + datasetPedido.Rows[i]["record_id", System.Data.DataRowVersion.Original].ToString();
                        ret.Add(sql);
                    }
                } else {
                    // Unchanged rows are skipped, so only Added and Modified rows reach the INSERT
                    // or UPDATE choice.
                    if (datasetPedido.Rows[i].RowState != System.Data.DataRowState.Unchanged) {
                        // record_id is unboxed as long here, so the column must hold a long or the
                        // cast throws. A value of zero or less marks a row not yet stored, for
                        // example a new row with key -1 goes to INSERT, while key 42 goes to
                        // UPDATE.
                        if ((long)datasetPedido.Rows[i]["record_id"] <= 0) {
                            // The column list leaves out record_id, so the database assigns the
                            // new key. It names thirty columns, and the value array below must
                            // keep exactly the same order and count.
                            string sql = "INSERT INTO pedido " +
" ( empresa_id, uso, pedido, itens, cliente_id, situacao, emissao, entrega, vendedor, em_uso, pedido_original, status, lancamento, venda_dia, caixa, tipo, destino, transferencia, transporte_id, possui_cupom, possui_nota, nrocomum, n_os, atualizou_estoque, plano_pagamento_id, hora, total_pedido, comissao_vendedor, ordem_producao,frete_por_conta) ";
                            // Booleans go in unquoted as True or False, from the value's ToString.
                            // emissao and entrega are formatted as yyyy-MM-dd HH:mm:ss with the
                            // invariant culture and quoted. lancamento and hora are quoted as
                            // their raw ToString text. An empty hora takes the local clock as
                            // HH:mm:ss. Money columns drop every dot and then turn commas into
                            // dots, so 1.234,56 becomes 1234.56. Text columns double each single
                            // quote, so O'X is written as 'O''X'.
                            sql += " VALUES ( " + string.Join(",", new string[]{
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["empresa_id"].ToString()) ? "0" :   datasetPedido.Rows[i]["empresa_id"].ToString(), // empresa_id
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["uso"].ToString()) ? "0" :   datasetPedido.Rows[i]["uso"].ToString(), // uso
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["pedido"].ToString()) ? "0" :   datasetPedido.Rows[i]["pedido"].ToString(), // pedido
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["itens"].ToString()) ? "0" :   datasetPedido.Rows[i]["itens"].ToString(), // itens
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["cliente_id"].ToString()) ? "0" :   datasetPedido.Rows[i]["cliente_id"].ToString(), // cliente_id
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["situacao"].ToString()) ? "False" :   datasetPedido.Rows[i]["situacao"].ToString(), // situacao
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["emissao"].ToString()) ? "Now()" : "'" +    Convert.ToDateTime(datasetPedido.Rows[i]["emissao"]).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'", // emissao
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["entrega"].ToString()) ? "Now()" : "'" +    Convert.ToDateTime(datasetPedido.Rows[i]["entrega"]).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'", // entrega
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["vendedor"].ToString()) ? "0" :   datasetPedido.Rows[i]["vendedor"].ToString(), // vendedor
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["em_uso"].ToString()) ? "False" :   datasetPedido.Rows[i]["em_uso"].ToString(), // em_uso
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["pedido_original"].ToString()) ?"''" : "'" +   datasetPedido.Rows[i]["pedido_original"].ToString().Replace("'", "''") + "'", // pedido_original
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["status"].ToString()) ? "True" :   datasetPedido.Rows[i]["status"].ToString(), // status
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["lancamento"].ToString()) ? "Now()" : "'" +    datasetPedido.Rows[i]["lancamento"].ToString() + "'", // lancamento
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["venda_dia"].ToString()) ? "0" :   datasetPedido.Rows[i]["venda_dia"].ToString(), // venda_dia
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["caixa"].ToString()) ? "False" :   datasetPedido.Rows[i]["caixa"].ToString(), // caixa
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["tipo"].ToString()) ? "0" :   datasetPedido.Rows[i]["tipo"].ToString(), // tipo
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["destino"].ToString()) ? "0" :   datasetPedido.Rows[i]["destino"].ToString(), // destino
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["transferencia"].ToString()) ? "0" :   datasetPedido.Rows[i]["transferencia"].ToString(), // transferencia
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["transporte_id"].ToString()) ? "0" :   datasetPedido.Rows[i]["transporte_id"].ToString(), // transporte_id
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["possui_cupom"].ToString()) ? "False" :   datasetPedido.Rows[i]["possui_cupom"].ToString(), // possui_cupom
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["possui_nota"].ToString()) ? "False" :   datasetPedido.Rows[i]["possui_nota"].ToString(), // possui_nota
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["nrocomum"].ToString()) ? "0" :   datasetPedido.Rows[i]["nrocomum"].ToString(), // nrocomum
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["n_os"].ToString()) ? "0" :   datasetPedido.Rows[i]["n_os"].ToString(), // n_os
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["atualizou_estoque"].ToString()) ? "False" :   datasetPedido.Rows[i]["atualizou_estoque"].ToString(), // atualizou_estoque
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["plano_pagamento_id"].ToString()) ? "0" :   datasetPedido.Rows[i]["plano_pagamento_id"].ToString(), // plano_pagamento_id
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["hora"].ToString()) ? "'" + DateTime.Now.ToString("HH:mm:ss") + "'" : "'" + datasetPedido.Rows[i]["hora"].ToString() + "'", // hora
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["total_pedido"].ToString()) ? "0" :   datasetPedido.Rows[i]["total_pedido"].ToString().Replace(".", "").Replace(",", "."), // total_pedido
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["comissao_vendedor"].ToString()) ? "0" :   datasetPedido.Rows[i]["comissao_vendedor"].ToString().Replace(".", "").Replace(",", "."), // comissao_vendedor
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["ordem_producao"].ToString()) ? "''" : "'" +   datasetPedido.Rows[i]["ordem_producao"].ToString().Replace("'", "''") + "'", // ordem_producao
                                string.IsNullOrEmpty(datasetPedido.Rows[i]["frete_por_conta"].ToString()) ? "9" :   datasetPedido.Rows[i]["frete_por_conta"].ToString() // frete_por_conta
                            }) + ")";
                            // The INSERT is added as one string. The new key produced by the
                            // database is not read back here, so the row's record_id stays at its
                            // non-positive value until something else reloads it.
                            ret.Add(sql);
                        } else {
                            // Sets the same thirty columns with the same defaults and conversions
                            // as the INSERT, so a change to one column's handling needs to be made
                            // in both places. The WHERE clause uses the current record_id, for
                            // example record_id 42 ends with WHERE record_id = 42. Empty fields
                            // are written back as their defaults, so a modified row with an empty
                            // status is stored as True.
                            string sql = " UPDATE pedido SET "
+ "empresa_id = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["empresa_id"].ToString()) ? "0" :   datasetPedido.Rows[i]["empresa_id"].ToString()) // empresa_id
+ ", uso = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["uso"].ToString()) ? "0" :   datasetPedido.Rows[i]["uso"].ToString()) // uso
+ ", pedido = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["pedido"].ToString()) ? "0" :   datasetPedido.Rows[i]["pedido"].ToString()) // pedido
+ ", itens = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["itens"].ToString()) ? "0" :   datasetPedido.Rows[i]["itens"].ToString()) // itens
+ ", cliente_id = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["cliente_id"].ToString()) ? "0" :   datasetPedido.Rows[i]["cliente_id"].ToString()) // cliente_id
+ ", situacao = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["situacao"].ToString()) ? "False" :   datasetPedido.Rows[i]["situacao"].ToString()) // situacao
+ ", emissao = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["emissao"].ToString()) ? "Now()" : "'" +    Convert.ToDateTime(datasetPedido.Rows[i]["emissao"]).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'") // emissao
+ ", entrega = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["entrega"].ToString()) ? "Now()" : "'" +    Convert.ToDateTime(datasetPedido.Rows[i]["entrega"]).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'") // entrega
+ ", vendedor = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["vendedor"].ToString()) ? "0" :   datasetPedido.Rows[i]["vendedor"].ToString()) // vendedor
+ ", em_uso = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["em_uso"].ToString()) ? "False" :   datasetPedido.Rows[i]["em_uso"].ToString()) // em_uso
+ ", pedido_original = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["pedido_original"].ToString()) ? "''" : "'" +   datasetPedido.Rows[i]["pedido_original"].ToString().Replace("'", "''") + "'") // pedido_original
+ ", status = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["status"].ToString()) ? "True" :   datasetPedido.Rows[i]["status"].ToString()) // status
+ ", lancamento = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["lancamento"].ToString()) ? "Now()" : "'" +    datasetPedido.Rows[i]["lancamento"].ToString() + "'") // lancamento
+ ", venda_dia = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["venda_dia"].ToString()) ? "0" :   datasetPedido.Rows[i]["venda_dia"].ToString()) // venda_dia
+ ", caixa = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["caixa"].ToString()) ? "False" :   datasetPedido.Rows[i]["caixa"].ToString()) // caixa
+ ", tipo = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["tipo"].ToString()) ? "0" :   datasetPedido.Rows[i]["tipo"].ToString()) // tipo
+ ", destino = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["destino"].ToString()) ? "0" :   datasetPedido.Rows[i]["destino"].ToString()) // destino
+ ", transferencia = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["transferencia"].ToString()) ? "0" :   datasetPedido.Rows[i]["transferencia"].ToString()) // transferencia
+ ", transporte_id = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["transporte_id"].ToString()) ? "0" :   datasetPedido.Rows[i]["transporte_id"].ToString()) // transporte_id
+ ", possui_cupom = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["possui_cupom"].ToString()) ? "False" :   datasetPedido.Rows[i]["possui_cupom"].ToString()) // possui_cupom
+ ", possui_nota = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["possui_nota"].ToString()) ? "False" :   datasetPedido.Rows[i]["possui_nota"].ToString()) // possui_nota
+ ", nrocomum = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["nrocomum"].ToString()) ? "0" :   datasetPedido.Rows[i]["nrocomum"].ToString()) // nrocomum
+ ", n_os = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["n_os"].ToString()) ? "0" :   datasetPedido.Rows[i]["n_os"].ToString()) // n_os
+ ", atualizou_estoque = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["atualizou_estoque"].ToString()) ? "False" :   datasetPedido.Rows[i]["atualizou_estoque"].ToString()) // atualizou_estoque
+ ", plano_pagamento_id = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["plano_pagamento_id"].ToString()) ? "0" :   datasetPedido.Rows[i]["plano_pagamento_id"].ToString()) // plano_pagamento_id
+ ", hora = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["hora"].ToString()) ? "'" + DateTime.Now.ToString("HH:mm:ss") + "'" : "'" + datasetPedido.Rows[i]["hora"].ToString() + "'") // hora
+ ", total_pedido = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["total_pedido"].ToString()) ? "0" :   datasetPedido.Rows[i]["total_pedido"].ToString().Replace(".", "").Replace(",", ".")) // total_pedido
+ ", comissao_vendedor = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["comissao_vendedor"].ToString()) ? "0" :   datasetPedido.Rows[i]["comissao_vendedor"].ToString().Replace(".", "").Replace(",", ".")) // comissao_vendedor
+ ", ordem_producao = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["ordem_producao"].ToString()) ? "''" : "'" +   datasetPedido.Rows[i]["ordem_producao"].ToString().Replace("'", "''")+"'") + ", frete_por_conta = " + (string.IsNullOrEmpty(datasetPedido.Rows[i]["frete_por_conta"].ToString()) ? "9" : datasetPedido.Rows[i]["frete_por_conta"].ToString()) + " WHERE record_id = " + datasetPedido.Rows[i]["record_id"].ToString();
                            // One UPDATE is added per modified or added row with a positive key,
                            // whether or not any column value actually differs from the original.
                            ret.Add(sql);
                        }
                    }
                }
            }
            // An empty list comes back when the table has no rows or every row is Unchanged. The
            // same list is also returned when every deleted row had a key of zero or less.
            return ret;
        }
    }
}
