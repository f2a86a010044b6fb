/*
 * Turns the pending edits in a pedido_item DataTable into a list of SQL statement strings, one per
 * row that needs writing, without running them. Each row is sorted by its RowState. Added or
 * modified rows become an INSERT or an UPDATE depending on whether record_id is positive. Deleted
 * rows become a DELETE keyed on the record_id they held before deletion. Unchanged rows produce
 * nothing. Every value is written straight into the SQL text as a literal, with fixed defaults for
 * empty cells, so the text is complete on its own and needs no parameters.
 */
using System;
using System.Collections.Generic;
using dataset.dts4;

namespace Welralio.classes
{
    public partial class sql_padrao1
    {
        /// <summary>
        /// Walks the table once by index and returns the statements in row order, so a DELETE for
        /// row 2 sits between the statements for rows 1 and 3. The caller receives only text.
        /// Nothing here opens a connection, and nothing calls AcceptChanges, so the table's row
        /// states stay as they were. The same table yields the same list if it is passed in again.
        /// </summary>
        public List<string> UpdatePedido_item(pedido_itemDataTable datasetPedido_Item) {
    // Collects one statement per row that needs writing. A table with no rows, or with only
    // unchanged rows, leaves this empty, and the empty list is returned.
    List<string> valores = new List<string>();
    
    // The loop indexes Rows directly instead of using foreach. Deleted rows are still in the
    // collection, so they are visited here too and can produce a DELETE.
    for (int i = 0; i < datasetPedido_Item.Rows.Count; i++)
    {
        // Deleted rows must be split off before any column is read. Reading the current version of
        // a Deleted row throws DeletedRowInaccessibleException, so those rows are handled in the
        // else branch through their Original version.
        if (datasetPedido_Item.Rows[i].RowState != System.Data.DataRowState.Deleted)
        {
            // Unchanged rows are skipped, so only Added and Modified rows reach the INSERT or
            // UPDATE code below.
            if (datasetPedido_Item.Rows[i].RowState != System.Data.DataRowState.Unchanged)
            {
                // The choice between INSERT and UPDATE depends on the stored record_id, not on
                // whether the RowState is Added or Modified. For example, a row with record_id -1
                // produces an INSERT, and a row with record_id 57 produces an UPDATE ... WHERE
                // record_id = 57. The unboxing cast needs the column to hold a boxed long. A
                // DBNull or any other type throws InvalidCastException here and stops the whole
                // method.
                if ((long)datasetPedido_Item.Rows[i]["record_id"] <= 0)
                {
                    
                    // record_id is left out of the column list, and the VALUES entries must line
                    // up with the column names one for one, in the same order. For each cell,
                    // ToString is checked first. DBNull.ToString() returns an empty string, so a
                    // null cell takes the default shown in its entry. Text columns are wrapped in
                    // single quotes with each inner quote doubled, so x'y becomes 'x''y'. Amount
                    // columns go through two replacements: every dot is dropped, then each comma
                    // becomes a dot. For example, "1.234,56" becomes "1234,56" and then "1234.56".
                    string sql = "INSERT INTO pedido_item  " +
                                "(empresa_id, uso, pedido, item, codigo, atualizou_estoque, unidade, produto, tipo_produto, status, marca, unidade_nro,  estoque_id, quantidade, unitario, desconto, teto, tipo, operacao, custo, despesa, decimaisq, decimaisu, tabela, grade, produto_id, conta_despesa, centro_custo, cfo, pis, cofins, imp_vii, ipi, n_os, observacao, lotes, icms_percentual, frete, receita, peso,seguro,outras_despesas,impostos,recebido,iss, perc_ibs_uf, perc_ibs_municipio, perc_cbs, perc_imp_sel, perc_imp_sel_especifico) " +
                        " VALUES ( " +
                        string.Join(",", new string[]{
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["empresa_id"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["empresa_id"].ToString())),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["uso"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["uso"].ToString())),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["pedido"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["pedido"].ToString())),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["item"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["item"].ToString())),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["codigo"].ToString()) ? "''" : "'" + datasetPedido_Item.Rows[i]["codigo"].ToString().Replace("'", "''") + "'")),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["atualizou_estoque"].ToString()) ? "False" : datasetPedido_Item.Rows[i]["atualizou_estoque"].ToString())),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["unidade"].ToString()) ? "''" : "'" + datasetPedido_Item.Rows[i]["unidade"].ToString().Replace("'", "''") + "'")),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["produto"].ToString()) ? "''" : "'" + datasetPedido_Item.Rows[i]["produto"].ToString().Replace("'", "''") + "'")),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["tipo_produto"].ToString()) ? "1" : datasetPedido_Item.Rows[i]["tipo_produto"].ToString())),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["status"].ToString()) ? "True" : datasetPedido_Item.Rows[i]["status"].ToString())),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["marca"].ToString()) ? "''" : "'" + datasetPedido_Item.Rows[i]["marca"].ToString().Replace("'", "''") + "'")),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["unidade_nro"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["unidade_nro"].ToString())),                
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["estoque_id"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["estoque_id"].ToString())),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["quantidade"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["quantidade"].ToString().Replace(".", "").Replace(",", "."))),                
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["unitario"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["unitario"].ToString().Replace(".", "").Replace(",", "."))),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["desconto"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["desconto"].ToString().Replace(".", "").Replace(",", "."))),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["teto"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["teto"].ToString().Replace(".", "").Replace(",", "."))),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["tipo"].ToString()) ? "1" : datasetPedido_Item.Rows[i]["tipo"].ToString())),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["operacao"].ToString()) ? "False" : datasetPedido_Item.Rows[i]["operacao"].ToString())),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["custo"].ToString()) ? "False" : datasetPedido_Item.Rows[i]["custo"].ToString())),                
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["despesa"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["despesa"].ToString().Replace(".", "").Replace(",", "."))),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["decimaisq"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["decimaisq"].ToString())),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["decimaisu"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["decimaisu"].ToString())),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["tabela"].ToString()) ? "1" : datasetPedido_Item.Rows[i]["tabela"].ToString())),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["grade"].ToString()) ? "''" : "'" + datasetPedido_Item.Rows[i]["grade"].ToString().Replace("'", "''") + "'")),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["produto_id"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["produto_id"].ToString())),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["conta_despesa"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["conta_despesa"].ToString())),                
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["centro_custo"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["centro_custo"].ToString())),                                      
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["cfo"].ToString()) ? "''" : "'" + datasetPedido_Item.Rows[i]["cfo"].ToString().Replace("'", "''") + "'")),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["pis"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["pis"].ToString().Replace(".", "").Replace(",", "."))),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["cofins"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["cofins"].ToString().Replace(".", "").Replace(",", "."))),                                        
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["imp_vii"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["imp_vii"].ToString().Replace(".", "").Replace(",", "."))),                                     
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["ipi"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["ipi"].ToString().Replace(".", "").Replace(",", "."))),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["n_os"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["n_os"].ToString())),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["observacao"].ToString()) ? "''" : "'" + datasetPedido_Item.Rows[i]["observacao"].ToString().Replace("'", "''") + "'")),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["lotes"].ToString()) ? "''" : "'" + datasetPedido_Item.Rows[i]["lotes"].ToString().Replace("'", "''") + "'")),                
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["icms_percentual"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["icms_percentual"].ToString().Replace(".", "").Replace(",", "."))),                                            
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["frete"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["frete"].ToString().Replace(".", "").Replace(",", "."))),                
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["receita"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["receita"].ToString())),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["peso"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["peso"].ToString().Replace(".", "").Replace(",", "."))),
		((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["seguro"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["seguro"].ToString().Replace(".", "").Replace(",", "."))),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["outras_despesas"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["outras_despesas"].ToString().Replace(".", "").Replace(",", "."))),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["impostos"].ToString()) ? "''" : "'" + datasetPedido_Item.Rows[i]["impostos"].ToString().Replace("'", "''") + "'")),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["recebido"].ToString()) ? "false" : datasetPedido_Item.Rows[i]["recebido"].ToString())),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["iss"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["iss"].ToString().Replace(".", "").Replace(",", "."))),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["perc_ibs_uf"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["perc_ibs_uf"].ToString().Replace(".", "").Replace(",", "."))),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["perc_ibs_municipio"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["perc_ibs_municipio"].ToString().Replace(".", "").Replace(",", "."))),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["perc_cbs"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["perc_cbs"].ToString().Replace(".", "").Replace(",", "."))),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["perc_imp_sel"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["perc_imp_sel"].ToString().Replace(".", "").Replace(",", "."))),
                 ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["perc_imp_sel_especifico"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["perc_imp_sel_especifico"].ToString().Replace(".", "").Replace(",", ".")))                 
                        }) + ")";

                    // Each INSERT is added at the position of its row, so the statements in the
                    // list keep the same order as the rows in the table.
                    valores.Add(sql);
                }
                else
                {

                    // The UPDATE writes every column, not just the ones that changed, using the
                    // same defaults, quoting and comma-to-dot rules as the INSERT. Any change to
                    // how one column is formatted therefore has to be made in both branches. The
                    // WHERE clause uses the current record_id exactly as ToString gives it. If
                    // that id was edited in the table, the statement targets the new value, not
                    // the original.
                    string sql = " UPDATE pedido_item SET " +
                 "empresa_id = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["empresa_id"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["empresa_id"].ToString()))
                     + ", uso = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["uso"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["uso"].ToString()))
                     + ", pedido = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["pedido"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["pedido"].ToString()))
                     + ", item = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["item"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["item"].ToString()))
                     + ", codigo = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["codigo"].ToString()) ? "''" : "'" + datasetPedido_Item.Rows[i]["codigo"].ToString().Replace("'", "''") + "'"))
                     + ", atualizou_estoque = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["atualizou_estoque"].ToString()) ? "False" : datasetPedido_Item.Rows[i]["atualizou_estoque"].ToString()))
                     + ", unidade = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["unidade"].ToString()) ? "''" : "'" + datasetPedido_Item.Rows[i]["unidade"].ToString().Replace("'", "''") + "'"))
                     + ", produto = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["produto"].ToString()) ? "''" : "'" + datasetPedido_Item.Rows[i]["produto"].ToString().Replace("'", "''") + "'"))
                     + ", tipo_produto = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["tipo_produto"].ToString()) ? "1" : datasetPedido_Item.Rows[i]["tipo_produto"].ToString()))
                     + ", status = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["status"].ToString()) ? "True" : datasetPedido_Item.Rows[i]["status"].ToString()))
                     + ", marca = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["marca"].ToString()) ? "''" : "'" + datasetPedido_Item.Rows[i]["marca"].ToString().Replace("'", "''") + "'"))
                     + ", unidade_nro = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["unidade_nro"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["unidade_nro"].ToString()))
                     + ", estoque_id = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["estoque_id"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["estoque_id"].ToString()))
                     + ", quantidade = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["quantidade"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["quantidade"].ToString().Replace(".", "").Replace(",", ".")))
                     + ", unitario = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["unitario"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["unitario"].ToString().Replace(".", "").Replace(",", ".")))
                     + ", desconto = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["desconto"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["desconto"].ToString().Replace(".", "").Replace(",", ".")))
                     + ", teto = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["teto"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["teto"].ToString().Replace(".", "").Replace(",", ".")))
                     + ", tipo = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["tipo"].ToString()) ? "1" : datasetPedido_Item.Rows[i]["tipo"].ToString()))
                     + ", operacao = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["operacao"].ToString()) ? "False" : datasetPedido_Item.Rows[i]["operacao"].ToString()))
                     + ", custo = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["custo"].ToString()) ? "False" : datasetPedido_Item.Rows[i]["custo"].ToString()))
                     + ", despesa = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["despesa"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["despesa"].ToString().Replace(".", "").Replace(",", ".")))
                     + ", decimaisq = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["decimaisq"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["decimaisq"].ToString()))
                     + ", decimaisu = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["decimaisu"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["decimaisu"].ToString()))
                     + ", tabela = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["tabela"].ToString()) ? "1" : datasetPedido_Item.Rows[i]["tabela"].ToString()))
                     + ", grade = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["grade"].ToString()) ? "''" : "'" + datasetPedido_Item.Rows[i]["grade"].ToString().Replace("'", "''") + "'"))
                     + ", produto_id = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["produto_id"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["produto_id"].ToString()))
                     + ", conta_despesa = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["conta_despesa"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["conta_despesa"].ToString()))
                     + ", centro_custo = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["centro_custo"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["centro_custo"].ToString()))
                     + ", cfo = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["cfo"].ToString()) ? "''" : "'" + datasetPedido_Item.Rows[i]["cfo"].ToString().Replace("'", "''") + "'"))
                     + ", pis = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["pis"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["pis"].ToString().Replace(".", "").Replace(",", ".")))
                     + ", cofins = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["cofins"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["cofins"].ToString().Replace(".", "").Replace(",", ".")))
                     + ", imp_vii = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["imp_vii"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["imp_vii"].ToString().Replace(".", "").Replace(",", ".")))
                     + ", ipi = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["ipi"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["ipi"].ToString().Replace(".", "").Replace(",", ".")))
                     + ", n_os = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["n_os"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["n_os"].ToString()))
                     + ", observacao = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["observacao"].ToString()) ? "''" : "'" + datasetPedido_Item.Rows[i]["observacao"].ToString().Replace("'", "''") + "'"))
                     + ", lotes = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["lotes"].ToString()) ? "''" : "'" + datasetPedido_Item.Rows[i]["lotes"].ToString().Replace("'", "''") + "'"))
                     + ", icms_percentual = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["icms_percentual"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["icms_percentual"].ToString().Replace(".", "").Replace(",", ".")))
                     + ", frete = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["frete"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["frete"].ToString().Replace(".", "").Replace(",", ".")))
                     + ", receita = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["receita"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["receita"].ToString()))
                     + ", peso = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["peso"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["peso"].ToString().Replace(".", "").Replace(",", ".")))
                     + ", seguro = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["seguro"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["seguro"].ToString().Replace(".", "").Replace(",", ".")))
                     + ", outras_despesas = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["outras_despesas"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["outras_despesas"].ToString().Replace(".", "").Replace(",", ".")))
                     + ", impostos = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["impostos"].ToString()) ? "''" : "'" + datasetPedido_Item.Rows[i]["impostos"].ToString().Replace("'", "''") + "'"))
                     + ", recebido = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["recebido"].ToString()) ? "false" : datasetPedido_Item.Rows[i]["recebido"].ToString()))
                     + ", iss = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["iss"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["iss"].ToString().Replace(".", "").Replace(",", ".")))
                     + ", perc_ibs_uf = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["perc_ibs_uf"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["perc_ibs_uf"].ToString().Replace(".", "").Replace(",", ".")))
                     + ", perc_ibs_municipio = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["perc_ibs_municipio"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["perc_ibs_municipio"].ToString().Replace(".", "").Replace(",", ".")))
                     + ", perc_cbs = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["perc_cbs"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["perc_cbs"].ToString().Replace(".", "").Replace(",", ".")))
                     + ", perc_imp_sel = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["perc_imp_sel"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["perc_imp_sel"].ToString().Replace(".", "").Replace(",", ".")))
                     + ", perc_imp_sel_especifico = " + ((string.IsNullOrEmpty(datasetPedido_Item.Rows[i]["perc_imp_sel_especifico"].ToString()) ? "0" : datasetPedido_Item.Rows[i]["perc_imp_sel_especifico"].ToString().Replace(".", "").Replace(",", ".")))                                           
                 + " WHERE record_id = " + datasetPedido_Item.Rows[i]["record_id"].ToString();
                    // The UPDATE goes into the same list as the INSERTs and DELETEs, so the caller
                    // sees one sequence covering all the changed rows.
                    valores.Add(sql);
                }

            }
        }
        else
        {

            // A Deleted row keeps its values only in the Original version, so record_id is read
            // from that version. Its text is parsed as an int. A row that was added and then
            // deleted before any save has no Original version, so it is no longer Deleted and
            // never reaches this branch. A row whose original id is zero or negative is skipped,
            // so it produces no DELETE.
            if (int.Parse(datasetPedido_Item.Rows[i]["record_id", System.Data.DataRowVersion.Original].ToString()) > 0)
            {
                // The DELETE matches on the original id text alone. For example, an original
                // record_id of 42 gives DELETE FROM pedido_item WHERE record_id=42.
                string sql = "DELETE FROM pedido_item WHERE record_id=" + datasetPedido_Item.Rows[i]["record_id", System.Data.DataRowVersion.Original].ToString();
                // A DELETE is added only when the original id is positive, so deleted rows with no
                // saved id add nothing to the list.
                valores.Add(sql);
            }
        }


    }

    // Returns the collected statements. They are in table index order and are not grouped by kind,
    // so a DELETE and an INSERT can be mixed in the same list.
    return valores;
    }
    }
}
