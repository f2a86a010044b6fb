/*
 * Turns the pending changes in a typed stock DataTable into a list of SQL statement strings, one
 * per changed row, without running any of them. UpdateEstoque walks the rows in table order and
 * picks a statement by row state. Deleted rows become a DELETE keyed on their original record_id.
 * Added or modified rows become an INSERT when record_id is zero or negative, otherwise an UPDATE
 * of the same columns keyed on record_id. Every value is written into the SQL text as a literal,
 * with a fallback literal when the cell's text is empty. The caller must run the returned
 * statements and manage the rows' change state.
 */
using System;
using System.Collections.Generic;
using dataset;
using System.Data;

namespace Welralio.classes
{
    public partial class sql_padrao1
    {
        /// <summary>
        /// Builds the statement list for one estoque table in a single pass and returns it, leaving
        /// the table and its row states as they are. The result holds at most one statement per
        /// row, in row order, so a caller running them in sequence applies deletes, inserts and
        /// updates in the order the rows sit in the table. A table with no rows, or with only
        /// Unchanged rows, yields an empty list rather than null. Each cell value is turned into
        /// text with ToString, and a DBNull cell gives an empty string, so null columns fall back
        /// to the defaults written beside each column.
        /// </summary>
        public List<string> UpdateEstoque(dts3.estoqueDataTable datasetEstoque)
        {
            // Collects the generated SQL text in the order rows are visited. It is also the return
            // value, so its order is the order in which the caller will see the statements, one
            // row at a time.
            List<string> queries = new List<string>();

            // Iterates by index over Rows, which still holds rows marked Deleted until changes are
            // accepted. That is why deletions can be found here at all. The loop only reads row
            // values and never adds or removes rows, so the count stays fixed during the pass.
            for (int i = 0; i < datasetEstoque.Rows.Count; i++)
            {
                // Deleted rows must be tested first: reading a deleted row's current values throws
                // DeletedRowInaccessibleException, so only the else branch below, which reads the
                // Original version, may touch them. Rows in any other state go on to the Unchanged
                // check.
                if (datasetEstoque.Rows[i].RowState != System.Data.DataRowState.Deleted)
                {
                    // Unchanged rows already match what was loaded, so no statement is emitted for
                    // them. Only Added and Modified rows (Detached rows are not in Rows) reach the
                    // insert/update choice below.
                    if (datasetEstoque.Rows[i].RowState != System.Data.DataRowState.Unchanged)
                    {
                        // A record_id of zero or less marks a row not yet stored, so it gets an
                        // INSERT; a positive id is taken as an existing key and gets an UPDATE.
                        // For example record_id -1 gives an INSERT and 57 gives an UPDATE ...
                        // WHERE record_id = 57. int.Parse throws FormatException if the cell is
                        // empty or DBNull, because ToString gives "", which stops the whole method
                        // with no list returned.
                        if (int.Parse(datasetEstoque.Rows[i]["record_id"].ToString()) <= 0)
                        {
                            // The column list and the string.Join arguments are paired purely by
                            // position, so adding, removing or reordering a column means changing
                            // both lists at the same place. Text columns are wrapped in single
                            // quotes with embedded quotes doubled, so a'b becomes 'a''b'. Decimal
                            // columns drop dots and turn commas into dots, so "1.234,56" becomes
                            // 1234.56. Integer and boolean columns go in unquoted as ToString
                            // gives them, e.g. True. Empty cells fall back to 0, '', '0', True,
                            // False, Now() or 99.99 depending on the column. record_id is not
                            // listed, so the database supplies the key.
                            string strinsert = "INSERT INTO estoque " +
                            " ( empresa_id, produto_id, codigo, tipo, icms, ipi, unidade, moeda, abc, local, data, st, nome, codigo_barra, medida_saida, medida_entrada, marckup, quantidade, giro, minimo, maximo, desconto, comissao, peso, custo_mercadoria, custo_medio, custo_indireto, teto, r_b_icms, icmsv, icmsc, cfo_entrada, cfo_saida, grade, codigo1, decimaisq, decimaisu,  marca, aliquota, prazo_vencimento, cf, cf_codigo, percentual_ipi, cst_pis, aliquota_pis, cst_cofins, aliquota_cofins, situacao, iva, codigo_servico, caminho_image, csosn, cst_ipi, gtin, controla_lote, web, destaque, descricao_detalhada, qtd_estocagem,fci,nbs,id_fornecedor,peso_liquido,propriedade_estoque,cest,cenq,pauta,modalidade_st,codigo_anp,dados_tecnicos,nacional, aquisicao) " +
                            " VALUES ( " +
                            /* empresa_id*/ string.Join(",",
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["empresa_id"].ToString()) ? "0" : datasetEstoque.Rows[i]["empresa_id"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["produto_id"].ToString()) ? "0" : datasetEstoque.Rows[i]["produto_id"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["codigo"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["codigo"].ToString().Replace("'", "''") + "'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["tipo"].ToString()) ? "0" : datasetEstoque.Rows[i]["tipo"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["icms"].ToString()) ? "0" : datasetEstoque.Rows[i]["icms"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["ipi"].ToString()) ? "0" : datasetEstoque.Rows[i]["ipi"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["unidade"].ToString()) ? "0" : datasetEstoque.Rows[i]["unidade"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["moeda"].ToString()) ? "0" : datasetEstoque.Rows[i]["moeda"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["abc"].ToString()) ? "'0'" : "'" + datasetEstoque.Rows[i]["abc"].ToString().Replace("\'", "\'\'") + "\'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["local"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["local"].ToString().Replace("\'", "\'\'") + "\'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["data"].ToString()) ? "Now()" : "'" + datasetEstoque.Rows[i]["data"].ToString().Replace("\'", "\'\'") + "\'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["st"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["st"].ToString().Replace("\'", "\'\'") + "\'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["nome"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["nome"].ToString().Replace("'", "''") + "'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["codigo_barra"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["codigo_barra"].ToString().Replace("\'", "\'\'") + "\'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["medida_saida"].ToString()) ? "0" : datasetEstoque.Rows[i]["medida_saida"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["medida_entrada"].ToString()) ? "0" : datasetEstoque.Rows[i]["medida_entrada"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["marckup"].ToString()) ? "0" : datasetEstoque.Rows[i]["marckup"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["quantidade"].ToString()) ? "0" : datasetEstoque.Rows[i]["quantidade"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["giro"].ToString()) ? "0" : datasetEstoque.Rows[i]["giro"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["minimo"].ToString()) ? "0" : datasetEstoque.Rows[i]["minimo"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["maximo"].ToString()) ? "0" : datasetEstoque.Rows[i]["maximo"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["desconto"].ToString()) ? "0" : datasetEstoque.Rows[i]["desconto"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["comissao"].ToString()) ? "0" : datasetEstoque.Rows[i]["comissao"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["peso"].ToString()) ? "0" : datasetEstoque.Rows[i]["peso"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["custo_mercadoria"].ToString()) ? "0" : datasetEstoque.Rows[i]["custo_mercadoria"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["custo_medio"].ToString()) ? "0" : datasetEstoque.Rows[i]["custo_medio"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["custo_indireto"].ToString()) ? "0" : datasetEstoque.Rows[i]["custo_indireto"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["teto"].ToString()) ? "99.99" : datasetEstoque.Rows[i]["teto"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["r_b_icms"].ToString()) ? "0" : datasetEstoque.Rows[i]["r_b_icms"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["icmsv"].ToString()) ? "0" : datasetEstoque.Rows[i]["icmsv"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["icmsc"].ToString()) ? "0" : datasetEstoque.Rows[i]["icmsc"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["cfo_entrada"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["cfo_entrada"].ToString().Replace("\'", "\'\'") + "\'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["cfo_saida"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["cfo_saida"].ToString().Replace("\'", "\'\'") + "\'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["grade"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["grade"].ToString().Replace("\'", "\'\'") + "\'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["codigo1"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["codigo1"].ToString().Replace("\'", "\'\'") + "\'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["decimaisq"].ToString()) ? "0" : datasetEstoque.Rows[i]["decimaisq"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["decimaisu"].ToString()) ? "0" : datasetEstoque.Rows[i]["decimaisu"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["marca"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["marca"].ToString().Replace("'", "''") + "'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["aliquota"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["aliquota"].ToString().Replace("\'", "\'\'") + "\'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["prazo_vencimento"].ToString()) ? "0" : datasetEstoque.Rows[i]["prazo_vencimento"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["cf"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["cf"].ToString().Replace("\'", "\'\'") + "\'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["cf_codigo"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["cf_codigo"].ToString().Replace("\'", "\'\'") + "\'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["percentual_ipi"].ToString()) ? "0" : datasetEstoque.Rows[i]["percentual_ipi"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["cst_pis"].ToString()) ? "0" : datasetEstoque.Rows[i]["cst_pis"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["aliquota_pis"].ToString()) ? "0" : datasetEstoque.Rows[i]["aliquota_pis"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["cst_cofins"].ToString()) ? "0" : datasetEstoque.Rows[i]["cst_cofins"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["aliquota_cofins"].ToString()) ? "0" : datasetEstoque.Rows[i]["aliquota_cofins"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["situacao"].ToString()) ? "True" : datasetEstoque.Rows[i]["situacao"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["iva"].ToString()) ? "0" : datasetEstoque.Rows[i]["iva"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["codigo_servico"].ToString()) ? "0" : datasetEstoque.Rows[i]["codigo_servico"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["caminho_image"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["caminho_image"].ToString().Replace("\'", "\'\'") + "\'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["csosn"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["csosn"].ToString().Replace("\'", "\'\'") + "\'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["cst_ipi"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["cst_ipi"].ToString().Replace("\'", "\'\'") + "\'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["gtin"].ToString()) ? "True" : datasetEstoque.Rows[i]["gtin"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["controla_lote"].ToString()) ? "False" : datasetEstoque.Rows[i]["controla_lote"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["web"].ToString()) ? "False" : datasetEstoque.Rows[i]["web"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["destaque"].ToString()) ? "False" : datasetEstoque.Rows[i]["destaque"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["descricao_detalhada"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["descricao_detalhada"].ToString().Replace("'", "''") + "'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["qtd_estocagem"].ToString()) ? "0" : datasetEstoque.Rows[i]["qtd_estocagem"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["fci"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["fci"].ToString().Replace("\'", "\'\'") + "\'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["nbs"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["nbs"].ToString().Replace("\'", "\'\'") + "\'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["id_fornecedor"].ToString()) ? "0" : datasetEstoque.Rows[i]["id_fornecedor"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["peso_liquido"].ToString()) ? "0" : datasetEstoque.Rows[i]["peso_liquido"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["propriedade_estoque"].ToString()) ? "0" : datasetEstoque.Rows[i]["propriedade_estoque"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["cest"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["cest"].ToString().Replace("\'", "\'\'") + "\'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["cenq"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["cenq"].ToString().Replace("\'", "\'\'") + "\'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["pauta"].ToString()) ? "0" : datasetEstoque.Rows[i]["pauta"].ToString().Replace(".", "").Replace(",", ".")),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["modalidade_st"].ToString()) ? "0" : datasetEstoque.Rows[i]["modalidade_st"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["codigo_anp"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["codigo_anp"].ToString().Replace("\'", "\'\'") + "\'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["dados_tecnicos"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["dados_tecnicos"].ToString().Replace("'", "''") + "'"),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["nacional"].ToString()) ? "true" : datasetEstoque.Rows[i]["nacional"].ToString()),
                            (string.IsNullOrEmpty(datasetEstoque.Rows[i]["aquisicao"].ToString()) ? "0" : datasetEstoque.Rows[i]["aquisicao"].ToString())) +
                            ")";
                            // Stores the finished INSERT text for this row. The new key the
                            // database assigns is not read back here, so the row keeps its zero or
                            // negative record_id until the caller reloads or updates it.
                            queries.Add(strinsert);
                        }
                        else
                        {
                            // Sets the same non-key columns as the INSERT, each written as "column
                            // = literal" and joined with ", ", and uses the same quoting and
                            // decimal conversion, e.g. a quantidade of "2,5" is written as
                            // quantidade = 2.5. record_id itself is never assigned; it only
                            // appears in the WHERE clause, taken unquoted from the current value
                            // already confirmed positive above. Any new column has to be added
                            // here too, or updates will leave it unchanged in the database.
                            string strupdate = " UPDATE estoque SET " +
                            " empresa_id = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["empresa_id"].ToString()) ? "0" : datasetEstoque.Rows[i]["empresa_id"].ToString()) +
                            ", produto_id = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["produto_id"].ToString()) ? "0" : datasetEstoque.Rows[i]["produto_id"].ToString()) +
                            ", codigo = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["codigo"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["codigo"].ToString().Replace("'", "''") + "'") +
                            ", tipo = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["tipo"].ToString()) ? "0" : datasetEstoque.Rows[i]["tipo"].ToString()) +
                            ", icms = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["icms"].ToString()) ? "0" : datasetEstoque.Rows[i]["icms"].ToString()) +
                            ", ipi = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["ipi"].ToString()) ? "0" : datasetEstoque.Rows[i]["ipi"].ToString()) +
                            ", unidade = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["unidade"].ToString()) ? "0" : datasetEstoque.Rows[i]["unidade"].ToString()) +
                            ", moeda = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["moeda"].ToString()) ? "0" : datasetEstoque.Rows[i]["moeda"].ToString()) +
                            ", abc = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["abc"].ToString()) ? "'0'" : "'" + datasetEstoque.Rows[i]["abc"].ToString().Replace("\'", "\'\'") + "\'") +
                            ", local = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["local"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["local"].ToString().Replace("\'", "\'\'") + "\'") +
                            ", data = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["data"].ToString()) ? "Now()" : "'" + datasetEstoque.Rows[i]["data"].ToString().Replace("\'", "\'\'") + "\'") +
                            ", st = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["st"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["st"].ToString().Replace("\'", "\'\'") + "\'") +
                            ", nome = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["nome"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["nome"].ToString().Replace("'", "''") + "'") +
                            ", codigo_barra = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["codigo_barra"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["codigo_barra"].ToString().Replace("\'", "\'\'") + "\'") +
                            ", medida_saida = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["medida_saida"].ToString()) ? "0" : datasetEstoque.Rows[i]["medida_saida"].ToString()) +
                            ", medida_entrada = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["medida_entrada"].ToString()) ? "0" : datasetEstoque.Rows[i]["medida_entrada"].ToString()) +
                            ", marckup = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["marckup"].ToString()) ? "0" : datasetEstoque.Rows[i]["marckup"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", quantidade = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["quantidade"].ToString()) ? "0" : datasetEstoque.Rows[i]["quantidade"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", giro = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["giro"].ToString()) ? "0" : datasetEstoque.Rows[i]["giro"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", minimo = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["minimo"].ToString()) ? "0" : datasetEstoque.Rows[i]["minimo"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", maximo = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["maximo"].ToString()) ? "0" : datasetEstoque.Rows[i]["maximo"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", desconto = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["desconto"].ToString()) ? "0" : datasetEstoque.Rows[i]["desconto"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", comissao = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["comissao"].ToString()) ? "0" : datasetEstoque.Rows[i]["comissao"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", peso = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["peso"].ToString()) ? "0" : datasetEstoque.Rows[i]["peso"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", custo_mercadoria = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["custo_mercadoria"].ToString()) ? "0" : datasetEstoque.Rows[i]["custo_mercadoria"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", custo_medio = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["custo_medio"].ToString()) ? "0" : datasetEstoque.Rows[i]["custo_medio"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", custo_indireto = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["custo_indireto"].ToString()) ? "0" : datasetEstoque.Rows[i]["custo_indireto"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", teto = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["teto"].ToString()) ? "99.99" : datasetEstoque.Rows[i]["teto"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", r_b_icms = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["r_b_icms"].ToString()) ? "0" : datasetEstoque.Rows[i]["r_b_icms"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", icmsv = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["icmsv"].ToString()) ? "0" : datasetEstoque.Rows[i]["icmsv"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", icmsc = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["icmsc"].ToString()) ? "0" : datasetEstoque.Rows[i]["icmsc"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", cfo_entrada = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["cfo_entrada"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["cfo_entrada"].ToString().Replace("\'", "\'\'") + "\'") +
                            ", cfo_saida = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["cfo_saida"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["cfo_saida"].ToString().Replace("\'", "\'\'") + "\'") +
                            ", grade = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["grade"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["grade"].ToString().Replace("\'", "\'\'") + "\'") +
                            ", codigo1 = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["codigo1"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["codigo1"].ToString().Replace("\'", "\'\'") + "\'") +
                            ", decimaisq = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["decimaisq"].ToString()) ? "0" : datasetEstoque.Rows[i]["decimaisq"].ToString()) +
                            ", decimaisu = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["decimaisu"].ToString()) ? "0" : datasetEstoque.Rows[i]["decimaisu"].ToString()) +
                            ", marca = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["marca"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["marca"].ToString().Replace("'", "''") + "'") +
                            ", aliquota = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["aliquota"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["aliquota"].ToString().Replace("\'", "\'\'") + "\'") +
                            ", prazo_vencimento = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["prazo_vencimento"].ToString()) ? "0" : datasetEstoque.Rows[i]["prazo_vencimento"].ToString()) +
                            ", cf = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["cf"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["cf"].ToString().Replace("\'", "\'\'") + "\'") +
                            ", cf_codigo = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["cf_codigo"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["cf_codigo"].ToString().Replace("\'", "\'\'") + "\'") +
                            ", percentual_ipi = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["percentual_ipi"].ToString()) ? "0" : datasetEstoque.Rows[i]["percentual_ipi"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", cst_pis = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["cst_pis"].ToString()) ? "0" : datasetEstoque.Rows[i]["cst_pis"].ToString()) +
                            ", aliquota_pis = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["aliquota_pis"].ToString()) ? "0" : datasetEstoque.Rows[i]["aliquota_pis"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", cst_cofins = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["cst_cofins"].ToString()) ? "0" : datasetEstoque.Rows[i]["cst_cofins"].ToString()) +
                            ", aliquota_cofins = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["aliquota_cofins"].ToString()) ? "0" : datasetEstoque.Rows[i]["aliquota_cofins"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", situacao = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["situacao"].ToString()) ? "True" : datasetEstoque.Rows[i]["situacao"].ToString()) +
                            ", iva = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["iva"].ToString()) ? "0" : datasetEstoque.Rows[i]["iva"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", codigo_servico = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["codigo_servico"].ToString()) ? "0" : datasetEstoque.Rows[i]["codigo_servico"].ToString()) +
                            ", caminho_image = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["caminho_image"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["caminho_image"].ToString().Replace("\'", "\'\'") + "\'") +
                            ", csosn = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["csosn"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["csosn"].ToString().Replace("\'", "\'\'") + "\'") +
                            ", cst_ipi = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["cst_ipi"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["cst_ipi"].ToString().Replace("\'", "\'\'") + "\'") +
                            ", gtin = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["gtin"].ToString()) ? "True" : datasetEstoque.Rows[i]["gtin"].ToString()) +
                            ", controla_lote = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["controla_lote"].ToString()) ? "False" : datasetEstoque.Rows[i]["controla_lote"].ToString()) +
                            ", web = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["web"].ToString()) ? "False" : datasetEstoque.Rows[i]["web"].ToString()) +
                            ", destaque = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["destaque"].ToString()) ? "False" : datasetEstoque.Rows[i]["destaque"].ToString()) +
                            ", descricao_detalhada = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["descricao_detalhada"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["descricao_detalhada"].ToString().Replace("'", "''") + "'") +
                            ", qtd_estocagem = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["qtd_estocagem"].ToString()) ? "0" : datasetEstoque.Rows[i]["qtd_estocagem"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", fci = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["fci"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["fci"].ToString().Replace("\'", "\'\'") + "\'") +
                            ", nbs = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["nbs"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["nbs"].ToString().Replace("\'", "\'\'") + "\'") +
                            ", id_fornecedor = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["id_fornecedor"].ToString()) ? "0" : datasetEstoque.Rows[i]["id_fornecedor"].ToString()) +
                            ", peso_liquido = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["peso_liquido"].ToString()) ? "0" : datasetEstoque.Rows[i]["peso_liquido"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", propriedade_estoque = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["propriedade_estoque"].ToString()) ? "0" : datasetEstoque.Rows[i]["propriedade_estoque"].ToString()) +
                            ", cest = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["cest"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["cest"].ToString().Replace("\'", "\'\'") + "\'") +
                            ", cenq = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["cenq"].ToString()) ? "'999'" : "'" + datasetEstoque.Rows[i]["cenq"].ToString().Replace("\'", "\'\'") + "\'") +
                            ", pauta = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["pauta"].ToString()) ? "0" : "'" + datasetEstoque.Rows[i]["pauta"].ToString().Replace(".", "").Replace(",", ".") + "'") +
                            ", modalidade_st = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["modalidade_st"].ToString()) ? "4" : datasetEstoque.Rows[i]["modalidade_st"].ToString()) +
                            ", codigo_anp = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["codigo_anp"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["codigo_anp"].ToString().Replace("\'", "\'\'") + "\'") +
                            ", dados_tecnicos = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["dados_tecnicos"].ToString()) ? "''" : "'" + datasetEstoque.Rows[i]["dados_tecnicos"].ToString().Replace("'", "''") + "'") +
                            ", nacional = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["nacional"].ToString()) ? "true" : datasetEstoque.Rows[i]["nacional"].ToString()) +
                            ", aquisicao = " + (string.IsNullOrEmpty(datasetEstoque.Rows[i]["aquisicao"].ToString()) ? "0" : datasetEstoque.Rows[i]["aquisicao"].ToString()) +
                            " WHERE record_id = " + datasetEstoque.Rows[i]["record_id"].ToString();
                            // Stores the UPDATE text for this row; its position in the list
                            // matches the row's position in the table among the rows that produce
                            // statements.
                            queries.Add(strupdate);

                        }
                    }


                }
                else
                {
                    // delete
                    if (int.Parse(datasetEstoque.Rows[i]["record_id", DataRowVersion.Original].ToString()) > 0)
                    {
                        // The key is read through DataRowVersion.Original because a deleted row
                        // exposes only its original values. Rows whose original record_id is zero
                        // or less were never stored, so the check above skips them and no DELETE
                        // is emitted. For example a row loaded with record_id 12 and then deleted
                        // yields DELETE FROM estoque WHERE record_id=12. As in the insert branch,
                        // int.Parse throws if that original value is empty.
                        string strdelete = "DELETE FROM estoque WHERE record_id=" +
                            datasetEstoque.Rows[i]["record_id", DataRowVersion.Original].ToString();

                        // Adds the DELETE for this row. It is not moved ahead of or behind the
                        // inserts and updates, so its place in the list still follows the row's
                        // index in the table.
                        queries.Add(strdelete);

                    }

                }
            }
            // Returns the collected statements to the caller, which has to run them. The
            // DataTable's row states are left untouched, so a second call before the changes are
            // accepted would produce the same statements again.
            return queries;
        }

    }
}
