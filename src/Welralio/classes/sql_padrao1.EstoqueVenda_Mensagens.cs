/*
 * Turns the pending changes in two typed DataTables into lists of SQL statement strings, one
 * statement per changed row, which the caller must then run. Both methods walk the rows in table
 * order and pick one of four paths by RowState and record_id: DELETE, skip, INSERT or UPDATE.
 * Empty fields are replaced with fixed defaults, dates are written in an invariant "yyyy-MM-dd
 * HH:mm:ss" form, and text values have single quotes doubled. Neither method opens a connection or
 * calls AcceptChanges, so the table keeps its row states after the call.
 */
using System;
using System.Collections.Generic;

namespace Welralio.classes
{
    public partial class sql_padrao1
    {

        // ██████╗    █████╗  ████████╗  █████╗  ███████╗ ███████╗ ████████╗   
        // ██╔══██╗  ██╔══██╗ ╚══██╔══╝ ██╔══██╗ ██╔════╝ ██╔════╝ ╚══██╔══╝   
        // ██║  ██║  ███████║    ██║    ███████║ ███████╗ █████╗      ██║      
        // ██║  ██║  ██╔══██║    ██║    ██╔══██║ ╚════██║ ██╔══╝      ██║      
        // ██████╔╝  ██║  ██║    ██║    ██║  ██║ ███████║ ███████╗    ██║      
        // ╚═════╝   ╚═╝  ╚═╝    ╚═╝    ╚═╝  ╚═╝ ╚══════╝ ╚══════╝    ╚═╝      
                                                                          
                                                                          
        //  ██████╗   ██████╗  ███╗   ██╗ ████████╗ ██████╗   ██████╗   ██╗       ███████╗
        // ██╔════╝  ██╔═══██╗ ████╗  ██║ ╚══██╔══╝ ██╔══██╗ ██╔═══██╗ ██║       ██╔════╝
        // ██║       ██║   ██║ ██╔██╗ ██║    ██║    ██████╔╝ ██║   ██║ ██║       █████╗  
        // ██║       ██║   ██║ ██║╚██╗██║    ██║    ██╔══██╗ ██║   ██║ ██║       ██╔══╝  
        // ╚██████╗  ╚██████╔╝ ██║ ╚████║    ██║    ██║  ██║ ╚██████╔╝ ███████╗  ███████╗
        //  ╚═════╝   ╚═════╝  ╚═╝  ╚═══╝    ╚═╝    ╚═╝  ╚═╝  ╚═════╝  ╚══════╝  ╚══════╝
                                                                                           

        public List<string> UpdateEstoque_Venda(dataset.dts3.estoque_vendaDataTable datasetEstoque_venda)
        {
            // Statements are collected in row order, and only changed rows add one, so a table
            // with no changes returns an empty list rather than null.
            List<string> query = new List<string>();

            for (int i = 0; i < datasetEstoque_venda.Rows.Count; i++)
            {
                // A deleted row has no current values, and reading it without a version would
                // throw, so this branch reads record_id only through DataRowVersion.Original.
                if (datasetEstoque_venda.Rows[i].RowState == System.Data.DataRowState.Deleted)
                {
                    // deletar registros que não estejam marcados
                    if (int.Parse(datasetEstoque_venda.Rows[i]["record_id", System.Data.DataRowVersion.Original].ToString()) > 0)
                    {
                        // Only a positive original id gets a DELETE, because a non-positive id
                        // marks a row that was never stored (see the insert branch), so nothing
                        // exists to remove.
                        string deleteQueryString = "DELETE FROM estoque_venda WHERE record_id=" + datasetEstoque_venda.Rows[i]["record_id", System.Data.DataRowVersion.Original];
                        query.Add(deleteQueryString);
                    }
                    // Deleted rows must leave the loop here, since the later record_id read uses
                    // the current version and would fail on them.
                    continue;
                }

                // Unchanged rows produce no statement. In practice only Added and Modified rows
                // reach the code below.
                if (datasetEstoque_venda.Rows[i].RowState == System.Data.DataRowState.Unchanged)
                {
                    continue;
                }
                // The cast needs record_id to hold a boxed int, so DBNull here throws. A value of
                // zero or less means the row is new. The INSERT leaves record_id out of its column
                // list, while any positive value is treated as an existing key and updated.
                if ((int)datasetEstoque_venda.Rows[i]["record_id"] <= 0)
                {
                    // Insere
                    string queryString =
                    "INSERT INTO estoque_venda " +
                    " (empresa_id, unidade, data, codigo, tabela, valor, data_final) " +
                    " VALUES ( " +
                       String.Join(",",
                        string.IsNullOrEmpty(datasetEstoque_venda.Rows[i]["empresa_id"].ToString()) ? "0" : datasetEstoque_venda.Rows[i]["empresa_id"].ToString(),
                        string.IsNullOrEmpty(datasetEstoque_venda.Rows[i]["unidade"].ToString()) ? "0" : datasetEstoque_venda.Rows[i]["unidade"].ToString(),
                        string.IsNullOrEmpty(datasetEstoque_venda.Rows[i]["data"].ToString()) ? "Now()" : "'" + Convert.ToDateTime(datasetEstoque_venda.Rows[i]["data"]).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "'",
                        string.IsNullOrEmpty(datasetEstoque_venda.Rows[i]["codigo"].ToString()) ? "''" : "'" + datasetEstoque_venda.Rows[i]["codigo"].ToString().Replace("'", "''") + "'",
                        string.IsNullOrEmpty(datasetEstoque_venda.Rows[i]["tabela"].ToString()) ? "1" : datasetEstoque_venda.Rows[i]["tabela"].ToString(),
                        string.IsNullOrEmpty(datasetEstoque_venda.Rows[i]["valor"].ToString()) ? "0" : datasetEstoque_venda.Rows[i]["valor"].ToString().Replace(".", "").Replace(",", "."),
                        string.IsNullOrEmpty(datasetEstoque_venda.Rows[i]["data_final"].ToString()) ? "Now()" : "'" + Convert.ToDateTime(datasetEstoque_venda.Rows[i]["data_final"]).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "'"
                    ) +
                    ")";
                    // Empty fields fall back to 0 for the ids, 1 for tabela, '' for codigo and
                    // Now() for both dates. valor drops dots and then turns commas into dots, so
                    // "1.234,56" becomes "1234,56" and then "1234.56".
                    query.Add(queryString);
                }
                else
                {
                    // atualizar registros
                    string queryString =
                    "UPDATE estoque_venda " +
                    " SET " +
                    "empresa_id = " + (string.IsNullOrEmpty(datasetEstoque_venda.Rows[i]["empresa_id"].ToString()) ? "0" : datasetEstoque_venda.Rows[i]["empresa_id"].ToString()) + ", " +
                    "unidade = " + (string.IsNullOrEmpty(datasetEstoque_venda.Rows[i]["unidade"].ToString()) ? "0" : datasetEstoque_venda.Rows[i]["unidade"].ToString()) + ", " +
                    "data = " + (string.IsNullOrEmpty(datasetEstoque_venda.Rows[i]["data"].ToString()) ? "Now()" : "'" + Convert.ToDateTime(datasetEstoque_venda.Rows[i]["data"]).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "'") + ", " +
                    "codigo = " + (string.IsNullOrEmpty(datasetEstoque_venda.Rows[i]["codigo"].ToString()) ? "''" : "'" + datasetEstoque_venda.Rows[i]["codigo"].ToString().Replace("'", "''") + "'") + ", " +
                    "tabela = " + (string.IsNullOrEmpty(datasetEstoque_venda.Rows[i]["tabela"].ToString()) ? "1" : datasetEstoque_venda.Rows[i]["tabela"].ToString()) + ", " +
                    "valor = " + (string.IsNullOrEmpty(datasetEstoque_venda.Rows[i]["valor"].ToString()) ? "0" : datasetEstoque_venda.Rows[i]["valor"].ToString().Replace(".", "").Replace(",", ".")) + ", " +
                    "data_final =" + (string.IsNullOrEmpty(datasetEstoque_venda.Rows[i]["data_final"].ToString()) ? "Now()" : "'" + Convert.ToDateTime(datasetEstoque_venda.Rows[i]["data_final"]).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "'") +
                    " WHERE record_id = " + datasetEstoque_venda.Rows[i]["record_id"].ToString();
                    // The UPDATE writes every column with the same defaults and conversions as the
                    // INSERT and matches on the current record_id. For example, a row with id 7
                    // ends in "WHERE record_id = 7".
                    query.Add(queryString);
                }
            }
            // The list order follows the row index, so deletes, inserts and updates are
            // interleaved as the rows appear rather than grouped by kind.
            return query;
        }





        //███╗   ███╗███████╗███████╗███████╗ █████╗  ██████╗ ███████╗███╗   ██╗███████╗
        //████╗ ████║██╔════╝██╔════╝██╔════╝██╔══██╗██╔════╝ ██╔════╝████╗  ██║██╔════╝
        //██╔████╔██║█████╗  ███████╗███████╗███████║██║  ███╗█████╗  ██╔██╗ ██║███████╗
        //██║╚██╔╝██║██╔══╝  ╚════██║╚════██║██╔══██║██║   ██║██╔══╝  ██║╚██╗██║╚════██║
        //██║ ╚═╝ ██║███████╗███████║███████║██║  ██║╚██████╔╝███████╗██║ ╚████║███████║
        //╚═╝     ╚═╝╚══════╝╚══════╝╚══════╝╚═╝  ╚═╝ ╚═════╝ ╚══════╝╚═╝  ╚═══╝╚══════╝

        public List<string> UpdateMensagens(dataset.dts3.mensagensDataTable datasetMensagens)
        {
            // Works the same way as UpdateEstoque_Venda, but for the mensagens table and its six
            // columns.
            List<string> query = new List<string>();
            for (int i = 0; i < datasetMensagens.Rows.Count; i++)
            {
                // As above, the record_id of a deleted row is readable only from its original
                // version.
                if (datasetMensagens.Rows[i].RowState == System.Data.DataRowState.Deleted)
                {
                    // deletar registros que não estejam marcados
                    if (int.Parse(datasetMensagens.Rows[i]["record_id", System.Data.DataRowVersion.Original].ToString()) > 0)
                    {
                        // A row whose original id is zero or negative was never saved, so it is
                        // dropped without a statement.
                        string deleteQueryString = "DELETE FROM mensagens WHERE record_id=" + datasetMensagens.Rows[i]["record_id", System.Data.DataRowVersion.Original];
                        query.Add(deleteQueryString);
                    }
                    // This skip keeps deleted rows away from the current-version reads that
                    // follow.
                    continue;
                }

                // Unchanged rows add nothing to the list.
                if (datasetMensagens.Rows[i].RowState == System.Data.DataRowState.Unchanged)
                {
                    continue;
                }
                // A record_id of zero or less sends the row to INSERT, and a positive one sends it
                // to UPDATE by that id. The cast throws if the column holds DBNull or a non-int
                // value.
                if ((int)datasetMensagens.Rows[i]["record_id"] <= 0)
                {
                    // Insere
                    string queryString =
                    "INSERT INTO mensagens " +
                    " (empresa_id, tipo, numero, sequencia, descricao, modelo_nota) " +
                    " VALUES ( " +
                       String.Join(",",
                        string.IsNullOrEmpty(datasetMensagens.Rows[i]["empresa_id"].ToString()) ? "0" : datasetMensagens.Rows[i]["empresa_id"].ToString(),
                        string.IsNullOrEmpty(datasetMensagens.Rows[i]["tipo"].ToString()) ? "'1'" : "'" + datasetMensagens.Rows[i]["tipo"].ToString().Replace("'", "''") + "'",
                        string.IsNullOrEmpty(datasetMensagens.Rows[i]["numero"].ToString()) ? "0" : datasetMensagens.Rows[i]["numero"].ToString(),
                        string.IsNullOrEmpty(datasetMensagens.Rows[i]["sequencia"].ToString()) ? "0" : datasetMensagens.Rows[i]["sequencia"].ToString(),
                        string.IsNullOrEmpty(datasetMensagens.Rows[i]["descricao"].ToString()) ? "''" : "'" + datasetMensagens.Rows[i]["descricao"].ToString().Replace("'", "''") + "'",
                        string.IsNullOrEmpty(datasetMensagens.Rows[i]["modelo_nota"].ToString()) ? "1" : datasetMensagens.Rows[i]["modelo_nota"].ToString()
                    ) +
                    ")";
                    // tipo and descricao are quoted as text with single quotes doubled, so an
                    // empty tipo becomes the string '1' while an empty modelo_nota becomes the
                    // bare number 1. numero and sequencia default to 0.
                    query.Add(queryString);
                }
                else
                {
                    // atualizar registros
                    string queryString =
                    "UPDATE mensagens " +
                    " SET " +
                    "empresa_id = " + (string.IsNullOrEmpty(datasetMensagens.Rows[i]["empresa_id"].ToString()) ? "0" : datasetMensagens.Rows[i]["empresa_id"].ToString()) + ", " +
                    "tipo = " + (string.IsNullOrEmpty(datasetMensagens.Rows[i]["tipo"].ToString()) ? "'1'" : "'" + datasetMensagens.Rows[i]["tipo"].ToString().Replace("'", "''") + "'") + ", " +
                    "numero = " + (string.IsNullOrEmpty(datasetMensagens.Rows[i]["numero"].ToString()) ? "0" : datasetMensagens.Rows[i]["numero"].ToString()) + ", " +
                    "sequencia = " + (string.IsNullOrEmpty(datasetMensagens.Rows[i]["sequencia"].ToString()) ? "0" : datasetMensagens.Rows[i]["sequencia"].ToString()) + ", " +
                    "descricao = " + (string.IsNullOrEmpty(datasetMensagens.Rows[i]["descricao"].ToString()) ? "''" : "'" + datasetMensagens.Rows[i]["descricao"].ToString().Replace("'", "''") + "'") + ", " +
                    "modelo_nota = " + (string.IsNullOrEmpty(datasetMensagens.Rows[i]["modelo_nota"].ToString()) ? "1" : datasetMensagens.Rows[i]["modelo_nota"].ToString()) +
                    " WHERE record_id = " + datasetMensagens.Rows[i]["record_id"].ToString();
                    // The SET list repeats the insert defaults column by column, so the same row
                    // yields matching values whether it is inserted or updated.
                    query.Add(queryString);
                }
            }
            // The returned list holds one statement per deleted row with a positive id, plus one
            // per added or modified row.
            return query;
        }
    }
}
