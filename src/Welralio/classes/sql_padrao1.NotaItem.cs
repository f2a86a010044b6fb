/*
 * Turns the pending changes of a nota_item DataTable into SQL statement text, one statement per
 * changed row, without opening any connection. UpdateNota_item walks the rows in table order and
 * picks a statement from each row's RowState and record_id. Added or modified rows with a
 * record_id of zero or less become an INSERT, and those with a positive record_id become an UPDATE
 * keyed on record_id. Deleted rows with a positive original record_id become a DELETE. Every cell
 * value is written into the statement as a literal: text is quoted with its apostrophes doubled,
 * decimal text is converted from comma-decimal form, and empty or null cells get fixed defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welralio.classes
{

    public partial class sql_padrao1
    {

        //NOTA_ITEM

        public List<string> UpdateNota_item(dataset.dts3.nota_itemDataTable datasetNota_item)
        {
            // Statements are appended in the order the rows are visited, so the list order follows
            // the row order of the table. Each row adds at most one statement, and unchanged rows
            // add none. The list is created fresh on every call and only filled here, so the
            // caller receives a list that no other code shares.
            List<string> querysList = new List<string>();
            // Uses an index loop over Rows, which still holds rows marked Deleted until their
            // changes are accepted; this is what lets the else branch below see deletions at all.
            // Nothing inside the loop adds or removes rows, so the indices stay valid for the
            // whole pass. RowState is read before any cell value because a Deleted row's current
            // values can't be read, and reading them would throw.
            for (int i = 0; i < datasetNota_item.Rows.Count; i++)
            {
                // Se a linha não estiver apagada, executamos insert ou update.
                if (datasetNota_item.Rows[i].RowState != System.Data.DataRowState.Deleted)
                {
                    // Unchanged rows are skipped, so only Added and Modified rows reach the
                    // insert-or-update choice. That choice reads record_id through
                    // Convert.ToInt32, so the cell must hold a number. A DBNull there makes the
                    // conversion throw, and the row does not fall into the insert path. For
                    // example, a row with record_id 0 or -1 goes to INSERT, while a row loaded
                    // with record_id 57 goes to UPDATE.
                    if (datasetNota_item.Rows[i].RowState != System.Data.DataRowState.Unchanged)
                    {
                        // Inserção (record_id = 0).
                        if (Convert.ToInt32(datasetNota_item.Rows[i]["record_id"]) <= 0)
                        {
                            // The column list comes first and the values follow as one string.Join
                            // call. The two lists match only by position, so a column that is
                            // added, removed or moved must change at the same position in both,
                            // and in the UPDATE below. record_id is not in the column list, so the
                            // INSERT never supplies it. Every value passes the same empty test. A
                            // DBNull cell gives an empty string from ToString, so null and empty
                            // cells both get the fallback written after the question mark: '' for
                            // text, 0 or False for most others, 1 for a few columns, and True for
                            // status.
                            string q2 = "INSERT INTO nota_item " +
        " ( empresa_id, " +
        "uso, " +
        "item, " +
        "atualizou_estoque, " +
        "situacao_tributaria, " +
        "unidade, " +
        "produto, " +
        "cfo, " +
        "cf, " +
        "tipo_produto, " +
        "status, " +
        "marca, " +
        "ncm, " +
        "unidade_nro, " +
        "icms, " +
        "destino, " +
        "ipi, " +
        "estoque_id, " +
        "quantidade, " +
        "ipi_percentual, " +
        "icms_percentual, " +
        "unitario, " +
        "desconto, " +
        "operacao, " +
        "custo, " +
        "nota, " +
        "cupom, " +
        "codigo, " +
        "decimaisq, " +
        "decimaisu, " +
        "cst_pis, " +
        "aliquota_pis, " +
        "cst_cofins, " +
        "aliquota_cofins, " +
        "r_b_icms_per, " +
        "r_b_icms_valor, " +
        "r_b_icms_s_per, " +
        "r_b_icms_s_valor, " +
        "conta_despesa, " +
        "centro_custo, " +
        "cliente_id, " +
        "codigo_servico, " +
        "pis, " +
        "cofins, " +
        "imp_vii, " +
        "valor_ipi, " +
        "modelo_nota, " +
        "valor_icms_st, " +
        "total, " +
        "v_icms, " +
        "cst_ipi," +
        "dados_issqn, " +
        "saldo, " +
        "qtd_estocagem, " +
        "diferenca, " +
        "serie, " +
         "icms_antecipado, " +
                                            "valor_difal," +
                                            //--seção de tag do exterior para NFE / tributos ---
               " unid_comercial, " +
               " qtde_comercial, " +
               " valor_comercial, " +

                " cst_imp_sel, " +
                " cod_class_imp_sel, " +
                " perc_imp_sel, " +
                " perc_imp_sel_especifico, " +
                " valor_imposto_seletivo, " +

                " cst_ibs_cbs, " +
                " cod_class_ibs_cbs, " +
                " bc_ibs_cbs, " +

               " perc_ibs_uf, " +
               " valor_ibs_uf, " +

               " perc_ibs_municipio, " +
               " valor_ibs_municipio, " +

               " perc_cbs, " +
               " valor_cbs) " +

                " VALUES ( " +
            string.Join(",",
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["empresa_id"].ToString()) ? "0" : datasetNota_item.Rows[i]["empresa_id"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["uso"].ToString()) ? "0" : datasetNota_item.Rows[i]["uso"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["item"].ToString()) ? "0" : datasetNota_item.Rows[i]["item"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["atualizou_estoque"].ToString()) ? "False" : datasetNota_item.Rows[i]["atualizou_estoque"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["situacao_tributaria"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["situacao_tributaria"].ToString().Replace("'", "''") + "'",
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["unidade"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["unidade"].ToString().Replace("'", "''") + "'",
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["produto"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["produto"].ToString().Replace("'", "''") + "'",
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["cfo"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["cfo"].ToString().Replace("'", "''") + "'",
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["cf"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["cf"].ToString().Replace("'", "''") + "'",
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["tipo_produto"].ToString()) ? "1" : datasetNota_item.Rows[i]["tipo_produto"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["status"].ToString()) ? "True" : datasetNota_item.Rows[i]["status"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["marca"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["marca"].ToString().Replace("'", "''") + "'",
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["ncm"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["ncm"].ToString().Replace("'", "''") + "'",
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["unidade_nro"].ToString()) ? "1" : datasetNota_item.Rows[i]["unidade_nro"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["icms"].ToString()) ? "1" : datasetNota_item.Rows[i]["icms"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["destino"].ToString()) ? "1" : datasetNota_item.Rows[i]["destino"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["ipi"].ToString()) ? "1" : datasetNota_item.Rows[i]["ipi"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["estoque_id"].ToString()) ? "0" : datasetNota_item.Rows[i]["estoque_id"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["quantidade"].ToString()) ? "0" : datasetNota_item.Rows[i]["quantidade"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["ipi_percentual"].ToString()) ? "0" : datasetNota_item.Rows[i]["ipi_percentual"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["icms_percentual"].ToString()) ? "0" : datasetNota_item.Rows[i]["icms_percentual"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["unitario"].ToString()) ? "0" : datasetNota_item.Rows[i]["unitario"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["desconto"].ToString()) ? "0" : datasetNota_item.Rows[i]["desconto"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["operacao"].ToString()) ? "False" : datasetNota_item.Rows[i]["operacao"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["custo"].ToString()) ? "False" : datasetNota_item.Rows[i]["custo"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["nota"].ToString()) ? "0" : datasetNota_item.Rows[i]["nota"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["cupom"].ToString()) ? "0" : datasetNota_item.Rows[i]["cupom"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["codigo"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["codigo"].ToString().Replace("'", "''") + "'",
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["decimaisq"].ToString()) ? "0" : datasetNota_item.Rows[i]["decimaisq"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["decimaisu"].ToString()) ? "0" : datasetNota_item.Rows[i]["decimaisu"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["cst_pis"].ToString()) ? "0" : datasetNota_item.Rows[i]["cst_pis"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["aliquota_pis"].ToString()) ? "0" : datasetNota_item.Rows[i]["aliquota_pis"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["cst_cofins"].ToString()) ? "0" : datasetNota_item.Rows[i]["cst_cofins"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["aliquota_cofins"].ToString()) ? "0" : datasetNota_item.Rows[i]["aliquota_cofins"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["r_b_icms_per"].ToString()) ? "0" : datasetNota_item.Rows[i]["r_b_icms_per"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["r_b_icms_valor"].ToString()) ? "0" : datasetNota_item.Rows[i]["r_b_icms_valor"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["r_b_icms_s_per"].ToString()) ? "0" : datasetNota_item.Rows[i]["r_b_icms_s_per"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["r_b_icms_s_valor"].ToString()) ? "0" : datasetNota_item.Rows[i]["r_b_icms_s_valor"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["conta_despesa"].ToString()) ? "0" : datasetNota_item.Rows[i]["conta_despesa"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["centro_custo"].ToString()) ? "0" : datasetNota_item.Rows[i]["centro_custo"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["cliente_id"].ToString()) ? "0" : datasetNota_item.Rows[i]["cliente_id"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["codigo_servico"].ToString()) ? "0" : datasetNota_item.Rows[i]["codigo_servico"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["pis"].ToString()) ? "0" : datasetNota_item.Rows[i]["pis"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["cofins"].ToString()) ? "0" : datasetNota_item.Rows[i]["cofins"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["imp_vii"].ToString()) ? "0" : datasetNota_item.Rows[i]["imp_vii"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["valor_ipi"].ToString()) ? "0" : datasetNota_item.Rows[i]["valor_ipi"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["modelo_nota"].ToString()) ? "1" : datasetNota_item.Rows[i]["modelo_nota"].ToString(),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["valor_icms_st"].ToString()) ? "0" : datasetNota_item.Rows[i]["valor_icms_st"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["total"].ToString()) ? "0" : datasetNota_item.Rows[i]["total"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["v_icms"].ToString()) ? "0" : datasetNota_item.Rows[i]["v_icms"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["cst_ipi"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["cst_ipi"].ToString().Replace("'", "''") + "'",
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["dados_issqn"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["dados_issqn"].ToString().Replace("'", "''") + "'",
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["saldo"].ToString()) ? "0" : datasetNota_item.Rows[i]["saldo"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["qtd_estocagem"].ToString()) ? "0" : datasetNota_item.Rows[i]["qtd_estocagem"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["diferenca"].ToString()) ? "0" : datasetNota_item.Rows[i]["diferenca"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["serie"].ToString()) ? "0" : datasetNota_item.Rows[i]["serie"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["icms_antecipado"].ToString()) ? "0" : datasetNota_item.Rows[i]["icms_antecipado"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["valor_difal"].ToString()) ? "0" : datasetNota_item.Rows[i]["valor_difal"].ToString().Replace(".", "").Replace(",", "."),


           string.IsNullOrEmpty(datasetNota_item.Rows[i]["unid_comercial"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["unid_comercial"].ToString().Replace("'", "''") + "'",
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["qtde_comercial"].ToString()) ? "0" : datasetNota_item.Rows[i]["qtde_comercial"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["valor_comercial"].ToString()) ? "0" : datasetNota_item.Rows[i]["valor_comercial"].ToString().Replace(".", "").Replace(",", "."),



           string.IsNullOrEmpty(datasetNota_item.Rows[i]["cst_imp_sel"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["cst_imp_sel"].ToString().Replace("'", "''") + "'",
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["cod_class_imp_sel"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["cod_class_imp_sel"].ToString().Replace("'", "''") + "'",
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["perc_imp_sel"].ToString()) ? "0" : datasetNota_item.Rows[i]["perc_imp_sel"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["perc_imp_sel_especifico"].ToString()) ? "0" : datasetNota_item.Rows[i]["perc_imp_sel_especifico"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["valor_imposto_seletivo"].ToString()) ? "0" : datasetNota_item.Rows[i]["valor_imposto_seletivo"].ToString().Replace(".", "").Replace(",", "."),


           string.IsNullOrEmpty(datasetNota_item.Rows[i]["cst_ibs_cbs"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["cst_ibs_cbs"].ToString().Replace("'", "''") + "'",
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["cod_class_ibs_cbs"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["cod_class_ibs_cbs"].ToString().Replace("'", "''") + "'",
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["bc_ibs_cbs"].ToString()) ? "0" : datasetNota_item.Rows[i]["bc_ibs_cbs"].ToString().Replace(".", "").Replace(",", "."),


           string.IsNullOrEmpty(datasetNota_item.Rows[i]["perc_ibs_uf"].ToString()) ? "0" : datasetNota_item.Rows[i]["perc_ibs_uf"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["valor_ibs_uf"].ToString()) ? "0" : datasetNota_item.Rows[i]["valor_ibs_uf"].ToString().Replace(".", "").Replace(",", "."),


           string.IsNullOrEmpty(datasetNota_item.Rows[i]["perc_ibs_municipio"].ToString()) ? "0" : datasetNota_item.Rows[i]["perc_ibs_municipio"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["valor_ibs_municipio"].ToString()) ? "0" : datasetNota_item.Rows[i]["valor_ibs_municipio"].ToString().Replace(".", "").Replace(",", "."),

           string.IsNullOrEmpty(datasetNota_item.Rows[i]["perc_cbs"].ToString()) ? "0" : datasetNota_item.Rows[i]["perc_cbs"].ToString().Replace(".", "").Replace(",", "."),
           string.IsNullOrEmpty(datasetNota_item.Rows[i]["valor_cbs"].ToString()) ? "0" : datasetNota_item.Rows[i]["valor_cbs"].ToString().Replace(".", "").Replace(",", ".")) + ")";





                            // At this point q2 holds one complete statement. Text cells are
                            // wrapped in quotes with each apostrophe doubled, so D'agua becomes
                            // 'D''agua'. Decimal cells first lose every period and then swap the
                            // comma for a period, so 1.234,56 becomes 1234,56 and then 1234.56.
                            // Integer and flag cells are copied as their ToString text with no
                            // quotes, so a bool cell is written as True or False.
                            querysList.Add(q2);
                        }
                        else
                        {
                            // Writes every column named in the INSERT, using the same fallbacks
                            // and conversions the INSERT would use for that cell. The whole stored
                            // row is therefore overwritten with the DataRow's current values, not
                            // just the columns the user edited. The WHERE clause takes record_id
                            // from ToString with no fallback; it is the positive value that routed
                            // the row to this branch. For example, a row with record_id 57,
                            // unidade kg and an empty quantidade yields unidade = 'kg' and
                            // quantidade = 0, ending in WHERE record_id = 57. A column added here
                            // must also be added to the INSERT.
                            string q2 = " UPDATE nota_item SET " +
         " empresa_id = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["empresa_id"].ToString()) ? "0" : datasetNota_item.Rows[i]["empresa_id"].ToString()) + ", uso = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["uso"].ToString()) ? "0" : datasetNota_item.Rows[i]["uso"].ToString()) + ", item = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["item"].ToString()) ? "0" : datasetNota_item.Rows[i]["item"].ToString()) + ", atualizou_estoque = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["atualizou_estoque"].ToString()) ? "False" : datasetNota_item.Rows[i]["atualizou_estoque"].ToString()) + ", situacao_tributaria = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["situacao_tributaria"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["situacao_tributaria"].ToString().Replace("'", "''") + "'") + ", unidade = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["unidade"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["unidade"].ToString().Replace("'", "''") + "'") + ", produto = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["produto"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["produto"].ToString().Replace("'", "''") + "'") + ", cfo = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["cfo"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["cfo"].ToString().Replace("'", "''") + "'") + ", cf = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["cf"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["cf"].ToString().Replace("'", "''") + "'") + ", tipo_produto = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["tipo_produto"].ToString()) ? "1" : datasetNota_item.Rows[i]["tipo_produto"].ToString()) + ", status = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["status"].ToString()) ? "True" : datasetNota_item.Rows[i]["status"].ToString()) + ", marca = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["marca"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["marca"].ToString().Replace("'", "''") + "'") + ", ncm = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["ncm"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["ncm"].ToString().Replace("'", "''") + "'") + ", unidade_nro = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["unidade_nro"].ToString()) ? "1" : datasetNota_item.Rows[i]["unidade_nro"].ToString()) + ", icms = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["icms"].ToString()) ? "1" : datasetNota_item.Rows[i]["icms"].ToString()) + ", destino = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["destino"].ToString()) ? "1" : datasetNota_item.Rows[i]["destino"].ToString()) + ", ipi = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["ipi"].ToString()) ? "1" : datasetNota_item.Rows[i]["ipi"].ToString()) + ", estoque_id = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["estoque_id"].ToString()) ? "0" : datasetNota_item.Rows[i]["estoque_id"].ToString()) + ", quantidade = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["quantidade"].ToString()) ? "0" : datasetNota_item.Rows[i]["quantidade"].ToString().Replace(".", "").Replace(",", ".")) + ", ipi_percentual = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["ipi_percentual"].ToString()) ? "0" : datasetNota_item.Rows[i]["ipi_percentual"].ToString().Replace(".", "").Replace(",", ".")) + ", icms_percentual = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["icms_percentual"].ToString()) ? "0" : datasetNota_item.Rows[i]["icms_percentual"].ToString().Replace(".", "").Replace(",", ".")) + ", unitario = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["unitario"].ToString()) ? "0" : datasetNota_item.Rows[i]["unitario"].ToString().Replace(".", "").Replace(",", ".")) + ", desconto = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["desconto"].ToString()) ? "0" : datasetNota_item.Rows[i]["desconto"].ToString().Replace(".", "").Replace(",", ".")) + ", operacao = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["operacao"].ToString()) ? "False" : datasetNota_item.Rows[i]["operacao"].ToString()) + ", custo = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["custo"].ToString()) ? "False" : datasetNota_item.Rows[i]["custo"].ToString()) + ", nota = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["nota"].ToString()) ? "0" : datasetNota_item.Rows[i]["nota"].ToString()) + ", cupom = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["cupom"].ToString()) ? "0" : datasetNota_item.Rows[i]["cupom"].ToString()) + ", codigo = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["codigo"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["codigo"].ToString().Replace("'", "''") + "'") + ", decimaisq = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["decimaisq"].ToString()) ? "0" : datasetNota_item.Rows[i]["decimaisq"].ToString()) + ", decimaisu = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["decimaisu"].ToString()) ? "0" : datasetNota_item.Rows[i]["decimaisu"].ToString()) + ", cst_pis = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["cst_pis"].ToString()) ? "0" : datasetNota_item.Rows[i]["cst_pis"].ToString()) + ", aliquota_pis = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["aliquota_pis"].ToString()) ? "0" : datasetNota_item.Rows[i]["aliquota_pis"].ToString().Replace(".", "").Replace(",", ".")) + ", cst_cofins = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["cst_cofins"].ToString()) ? "0" : datasetNota_item.Rows[i]["cst_cofins"].ToString()) + ", aliquota_cofins = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["aliquota_cofins"].ToString()) ? "0" : datasetNota_item.Rows[i]["aliquota_cofins"].ToString().Replace(".", "").Replace(",", ".")) + ", r_b_icms_per = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["r_b_icms_per"].ToString()) ? "0" : datasetNota_item.Rows[i]["r_b_icms_per"].ToString().Replace(".", "").Replace(",", ".")) + ", r_b_icms_valor = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["r_b_icms_valor"].ToString()) ? "0" : datasetNota_item.Rows[i]["r_b_icms_valor"].ToString().Replace(".", "").Replace(",", ".")) + ", r_b_icms_s_per = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["r_b_icms_s_per"].ToString()) ? "0" : datasetNota_item.Rows[i]["r_b_icms_s_per"].ToString().Replace(".", "").Replace(",", ".")) + ", r_b_icms_s_valor = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["r_b_icms_s_valor"].ToString()) ? "0" : datasetNota_item.Rows[i]["r_b_icms_s_valor"].ToString().Replace(".", "").Replace(",", ".")) + ", conta_despesa = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["conta_despesa"].ToString()) ? "0" : datasetNota_item.Rows[i]["conta_despesa"].ToString()) + ", centro_custo = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["centro_custo"].ToString()) ? "0" : datasetNota_item.Rows[i]["centro_custo"].ToString()) + ", cliente_id = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["cliente_id"].ToString()) ? "0" : datasetNota_item.Rows[i]["cliente_id"].ToString()) + ", codigo_servico = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["codigo_servico"].ToString()) ? "0" : datasetNota_item.Rows[i]["codigo_servico"].ToString()) + ", pis = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["pis"].ToString()) ? "0" : datasetNota_item.Rows[i]["pis"].ToString().Replace(".", "").Replace(",", ".")) + ", cofins = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["cofins"].ToString()) ? "0" : datasetNota_item.Rows[i]["cofins"].ToString().Replace(".", "").Replace(",", ".")) + ", imp_vii = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["imp_vii"].ToString()) ? "0" : datasetNota_item.Rows[i]["imp_vii"].ToString().Replace(".", "").Replace(",", ".")) + ", valor_ipi = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["valor_ipi"].ToString()) ? "0" : datasetNota_item.Rows[i]["valor_ipi"].ToString().Replace(".", "").Replace(",", ".")) + ", modelo_nota = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["modelo_nota"].ToString()) ? "1" : datasetNota_item.Rows[i]["modelo_nota"].ToString()) + ", valor_icms_st = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["valor_icms_st"].ToString()) ? "0" : datasetNota_item.Rows[i]["valor_icms_st"].ToString().Replace(".", "").Replace(",", ".")) + ", total = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["total"].ToString()) ? "0" : datasetNota_item.Rows[i]["total"].ToString().Replace(".", "").Replace(",", ".")) + ", v_icms = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["v_icms"].ToString()) ? "0" : datasetNota_item.Rows[i]["v_icms"].ToString().Replace(".", "").Replace(",", ".")) + ", cst_ipi = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["cst_ipi"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["cst_ipi"].ToString().Replace("'", "''") + "'") + ", dados_issqn =" + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["dados_issqn"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["dados_issqn"].ToString().Replace("'", "''") + "'") + ", saldo = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["saldo"].ToString()) ? "0" : datasetNota_item.Rows[i]["saldo"].ToString().Replace(".", "").Replace(",", ".")) + ", qtd_estocagem = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["qtd_estocagem"].ToString()) ? "0" : datasetNota_item.Rows[i]["qtd_estocagem"].ToString().Replace(".", "").Replace(",", ".")) + ", diferenca = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["diferenca"].ToString()) ? "0" : datasetNota_item.Rows[i]["diferenca"].ToString().Replace(".", "").Replace(",", ".")) + ", serie = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["serie"].ToString()) ? "0" : datasetNota_item.Rows[i]["serie"].ToString().Replace(".", "").Replace(",", ".")) + ", icms_antecipado = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["icms_antecipado"].ToString()) ? "0" : datasetNota_item.Rows[i]["icms_antecipado"].ToString().Replace(".", "").Replace(",", ".")) + ", valor_difal = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["valor_difal"].ToString()) ? "0" : datasetNota_item.Rows[i]["valor_difal"].ToString().Replace(".", "").Replace(",", ".")) +
          ", unid_comercial = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["unid_comercial"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["unid_comercial"].ToString().Replace("'", "''") + "'") +
          ", qtde_comercial = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["qtde_comercial"].ToString()) ? "0" : datasetNota_item.Rows[i]["qtde_comercial"].ToString().Replace(".", "").Replace(",", ".")) +
          ", valor_comercial = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["valor_comercial"].ToString()) ? "0" : datasetNota_item.Rows[i]["valor_comercial"].ToString().Replace(".", "").Replace(",", ".")) +

          //--Imposto seletivo, IBS e CBS"
         ", cst_imp_sel = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["cst_imp_sel"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["cst_imp_sel"].ToString().Replace("'", "''") + "'") +
          ", cod_class_imp_sel = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["cod_class_imp_sel"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["cod_class_imp_sel"].ToString().Replace("'", "''") + "'") +
          ", perc_imp_sel = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["perc_imp_sel"].ToString()) ? "0" : datasetNota_item.Rows[i]["perc_imp_sel"].ToString().Replace(".", "").Replace(",", ".")) +
          ", perc_imp_sel_especifico = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["perc_imp_sel_especifico"].ToString()) ? "0" : datasetNota_item.Rows[i]["perc_imp_sel_especifico"].ToString().Replace(".", "").Replace(",", ".")) +
          ", valor_imposto_seletivo = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["valor_imposto_seletivo"].ToString()) ? "0" : datasetNota_item.Rows[i]["valor_imposto_seletivo"].ToString().Replace(".", "").Replace(",", ".")) +

          ", cst_ibs_cbs = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["cst_ibs_cbs"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["cst_ibs_cbs"].ToString().Replace("'", "''") + "'") +
          ", cod_class_ibs_cbs = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["cod_class_ibs_cbs"].ToString()) ? "''" : "'" + datasetNota_item.Rows[i]["cod_class_ibs_cbs"].ToString().Replace("'", "''") + "'") +
          ", bc_ibs_cbs = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["bc_ibs_cbs"].ToString()) ? "0" : datasetNota_item.Rows[i]["bc_ibs_cbs"].ToString().Replace(".", "").Replace(",", ".")) +

          ", perc_ibs_uf = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["perc_ibs_uf"].ToString()) ? "0" : datasetNota_item.Rows[i]["perc_ibs_uf"].ToString().Replace(".", "").Replace(",", ".")) +
          ", valor_ibs_uf = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["valor_ibs_uf"].ToString()) ? "0" : datasetNota_item.Rows[i]["valor_ibs_uf"].ToString().Replace(".", "").Replace(",", ".")) +

          ", perc_ibs_municipio = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["perc_ibs_municipio"].ToString()) ? "0" : datasetNota_item.Rows[i]["perc_ibs_municipio"].ToString().Replace(".", "").Replace(",", ".")) +
         ", valor_ibs_municipio = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["valor_ibs_municipio"].ToString()) ? "0" : datasetNota_item.Rows[i]["valor_ibs_municipio"].ToString().Replace(".", "").Replace(",", ".")) +
         ", perc_cbs = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["perc_cbs"].ToString()) ? "0" : datasetNota_item.Rows[i]["perc_cbs"].ToString().Replace(".", "").Replace(",", ".")) +
         ", valor_cbs = " + (string.IsNullOrEmpty(datasetNota_item.Rows[i]["valor_cbs"].ToString()) ? "0" : datasetNota_item.Rows[i]["valor_cbs"].ToString().Replace(".", "").Replace(",", ".")) +

         " WHERE record_id = " + datasetNota_item.Rows[i]["record_id"].ToString();





                            // Updates go into the same list as inserts, so the list mixes them in
                            // table row order instead of grouping them by kind. Nothing here
                            // checks that record_id still exists in the database. An UPDATE whose
                            // WHERE matches no row is still returned as text and would only report
                            // zero affected rows when executed.
                            querysList.Add(q2);
                        }


                    }
                }
                else // A linha foi excluída.
                {
                    // Registro com ID 0 foi excluído da DataTable, então não existia
                    // no banco de dados, logo, não precisamos fazer nada para ele.
                    if (int.Parse(datasetNota_item.Rows[i]["record_id", System.Data.DataRowVersion.Original].ToString()) > 0)
                    {
                        // The key comes from DataRowVersion.Original because a deleted row's
                        // current values can't be read. Original holds the values from the last
                        // time changes were accepted on the row. The check above parses that same
                        // text with int.Parse, so a DBNull or non-numeric original key throws
                        // there, and only a positive key reaches this line. For example, a row
                        // loaded with record_id 57 and then deleted gives DELETE FROM nota_item
                        // WHERE record_id=57. No other column is read, so the row's other original
                        // values play no part.
                        string q2 = "DELETE FROM nota_item WHERE record_id=" + datasetNota_item.Rows[i]["record_id", System.Data.DataRowVersion.Original].ToString();
                        // Deletes are appended in the same pass as inserts and updates, not in a
                        // separate phase. Their place in the list therefore follows the deleted
                        // row's index in the table. A deleted row whose original record_id is zero
                        // or less adds nothing, so the list can be shorter than the number of
                        // changed rows.
                        querysList.Add(q2);
                    }
                }
            }

            // Only text is returned. The DataTable is read but never changed, and AcceptChanges is
            // not called, so every RowState stays as it was. Calling the method again on the same
            // table returns the same statements. An empty table, or one whose rows are all
            // Unchanged, returns an empty list, never null.
            return querysList;
        }

    }

}
