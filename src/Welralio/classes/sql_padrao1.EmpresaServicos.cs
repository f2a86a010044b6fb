/*
 * Turns the pending changes of an empresa_servicos DataTable into SQL statement strings, one per
 * affected row, in the table's row order, without touching a database. Added or modified rows
 * become an INSERT when record_id is zero or negative and an UPDATE otherwise. Deleted rows become
 * a DELETE only when their original record_id is positive. Every column value is either replaced
 * by a fixed default when its text is empty or wrapped by Literal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace Welralio.classes
{
    public partial class sql_padrao1
    {
        /// <summary>
        /// Returns the statements for the caller to run, or an empty list when no row is added,
        /// modified or deleted.
        /// </summary>
        public List<string> UpdateEmpresaServicos(dataset.dts3.empresa_servicosDataTable datasetEmpresaServicos)
        {
            List<string> List = new List<string>();

            // Rows still holds rows marked Deleted until AcceptChanges is called, so they are
            // visited here too.
            for (int i = 0; i < datasetEmpresaServicos.Rows.Count; i++)
            {
                switch (datasetEmpresaServicos.Rows[i].RowState)
                {
                    case DataRowState.Added:
                    case DataRowState.Modified:
                        // The choice between INSERT and UPDATE rests on record_id, not on the row
                        // state, so a Modified row whose id is 0 is still inserted. The cast
                        // throws if record_id holds DBNull or a non-int value.
                        if ((int)datasetEmpresaServicos.Rows[i]["record_id"] <= 0)
                        {
                            // Empty values fall back to 0 for the ids and counts, '' for servico,
                            // TRUE for status, Now() for data and FALSE for corrige. For valor,
                            // the text "1.234,56" becomes "1234,56" once the dots are removed,
                            // then "1234.56" once the comma is replaced, and Literal quotes it as
                            // '1234.56'.
                            string query = "INSERT INTO empresa_servicos " +
                                " (empresa_id, cliente_id, servico, status, tipo_faturamento, numero_parcelas, data, valor, corrige) " +
                                " VALUES ( " +
                                string.Join(",", new string[] {
                                    string.IsNullOrEmpty(datasetEmpresaServicos.Rows[i]["empresa_id"].ToString()) ? "0" : Literal(datasetEmpresaServicos.Rows[i]["empresa_id"].ToString()),
                                    string.IsNullOrEmpty(datasetEmpresaServicos.Rows[i]["cliente_id"].ToString()) ? "0" : Literal(datasetEmpresaServicos.Rows[i]["cliente_id"].ToString()),
                                    string.IsNullOrEmpty(datasetEmpresaServicos.Rows[i]["servico"].ToString()) ? "''" : Literal(datasetEmpresaServicos.Rows[i]["servico"].ToString()),
                                    string.IsNullOrEmpty(datasetEmpresaServicos.Rows[i]["status"].ToString()) ? "TRUE" : Literal(datasetEmpresaServicos.Rows[i]["status"].ToString()),
                                    string.IsNullOrEmpty(datasetEmpresaServicos.Rows[i]["tipo_faturamento"].ToString()) ? "0" : Literal(datasetEmpresaServicos.Rows[i]["tipo_faturamento"].ToString()),
                                    string.IsNullOrEmpty(datasetEmpresaServicos.Rows[i]["numero_parcelas"].ToString()) ? "0" : Literal(datasetEmpresaServicos.Rows[i]["numero_parcelas"].ToString()),
                                    string.IsNullOrEmpty(datasetEmpresaServicos.Rows[i]["data"].ToString()) ? "Now()" : Literal(datasetEmpresaServicos.Rows[i]["data"].ToString()),
                                    string.IsNullOrEmpty(datasetEmpresaServicos.Rows[i]["valor"].ToString()) ? "0" : Literal(datasetEmpresaServicos.Rows[i]["valor"].ToString().Replace(".","").Replace(",",".")),
                                    string.IsNullOrEmpty(datasetEmpresaServicos.Rows[i]["corrige"].ToString()) ? "FALSE" : Literal(datasetEmpresaServicos.Rows[i]["corrige"].ToString())
                                })+
                                ")";
                            List.Add(query);

                        }
                        else
                        {
                            // Uses the same defaults and valor conversion as the INSERT, and
                            // targets the row by its record_id written as an unquoted integer.
                            string query = "UPDATE empresa_servicos " +
                                " SET empresa_id = " +(string.IsNullOrEmpty(datasetEmpresaServicos.Rows[i]["empresa_id"].ToString()) ? "0" : Literal(datasetEmpresaServicos.Rows[i]["empresa_id"].ToString()))+
                                ", cliente_id = " +(string.IsNullOrEmpty(datasetEmpresaServicos.Rows[i]["cliente_id"].ToString()) ? "0" : Literal(datasetEmpresaServicos.Rows[i]["cliente_id"].ToString())) +
                                ", servico = " +(string.IsNullOrEmpty(datasetEmpresaServicos.Rows[i]["servico"].ToString()) ? "''" : Literal(datasetEmpresaServicos.Rows[i]["servico"].ToString())) +
                                ", status = " +(string.IsNullOrEmpty(datasetEmpresaServicos.Rows[i]["status"].ToString()) ? "TRUE" : Literal(datasetEmpresaServicos.Rows[i]["status"].ToString())) +
                                ", tipo_faturamento = " +(string.IsNullOrEmpty(datasetEmpresaServicos.Rows[i]["tipo_faturamento"].ToString()) ? "0" : Literal(datasetEmpresaServicos.Rows[i]["tipo_faturamento"].ToString())) +
                                ", numero_parcelas = " +(string.IsNullOrEmpty(datasetEmpresaServicos.Rows[i]["numero_parcelas"].ToString()) ? "0" : Literal(datasetEmpresaServicos.Rows[i]["numero_parcelas"].ToString())) +
                                ", data = " +(string.IsNullOrEmpty(datasetEmpresaServicos.Rows[i]["data"].ToString()) ? "Now()" : Literal(datasetEmpresaServicos.Rows[i]["data"].ToString())) +
                                ", valor =" +(string.IsNullOrEmpty(datasetEmpresaServicos.Rows[i]["valor"].ToString()) ? "0" : Literal(datasetEmpresaServicos.Rows[i]["valor"].ToString().Replace(".", "").Replace(",", "."))) +
                                ", corrige =" +(string.IsNullOrEmpty(datasetEmpresaServicos.Rows[i]["corrige"].ToString()) ? "FALSE" : Literal(datasetEmpresaServicos.Rows[i]["corrige"].ToString())) +
                                " WHERE record_id = " + ((int)datasetEmpresaServicos.Rows[i]["record_id"]).ToString();

                            List.Add(query);
                        }
                        break;

                    // Unchanged rows add no statement.
                    case DataRowState.Unchanged:
                        break;
                    case DataRowState.Deleted:
                        // A Deleted row throws when its current values are read, so the id is
                        // taken from the Original version. int.Parse throws if that value is empty
                        // or not numeric.
                        if (int.Parse(datasetEmpresaServicos.Rows[i]["record_id",DataRowVersion.Original].ToString()) > 0)
                        {
                            // A row that was never saved has an id of zero or less and is skipped,
                            // since it has nothing to delete.
                            string query = "DELETE FROM empresa_servicos WHERE record_id=" + int.Parse(datasetEmpresaServicos.Rows[i]["record_id", DataRowVersion.Original].ToString()).ToString();
                            List.Add(query);
                        }
                        break;
                    // Detached rows add no statement.
                    case DataRowState.Detached:
                        break;
                    default:
                        break;
                }
            }

            return List;
        }

        /// <summary>
        /// Wraps the text in single quotes and doubles every quote inside it, so O'Brien becomes
        /// 'O''Brien'. The value must not be null, and the callers above always pass the output of
        /// ToString().
        /// </summary>
        private static string Literal(string value)
        {
            return "'" + value.Replace("'", "''") + "'";
        }
    }
}
