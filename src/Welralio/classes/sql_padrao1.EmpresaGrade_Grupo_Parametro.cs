/*
 * Turns the pending changes of three typed DataTables (empresa_grade_itens, empresa_grupo and
 * empresa_parametro) into lists of SQL statement strings, one method per table, without executing
 * them or opening a connection. Each method walks its table's rows in order and picks a statement
 * from the row's DataRowState and its record_id: a deleted row with a positive original id becomes
 * a DELETE, an unchanged row is skipped, and any other row becomes an INSERT when record_id is
 * zero or below and an UPDATE otherwise. Empty column values are replaced by fixed per-column
 * defaults, and text columns are quoted with embedded apostrophes doubled. Row states are read but
 * never reset here, so calling a method twice on the same table returns the same statements.
 */
using dataset;
using dataset.dts2;
using dataset.dts3;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Welralio.classes
{
    public partial class sql_padrao1
    {
        #region UpdateEmpresaGradeItens
        /// <summary>
        /// Builds one statement per changed row of empresa_grade_itens, in row order, so deletes,
        /// inserts and updates come out interleaved as the rows lie in the table. An empty table,
        /// or one with only unchanged rows, yields an empty list.
        /// </summary>
        public List<string> UpdateEmpresaGradeItens(empresa_grade_itensDataTable datasetEmpresaGradeItens)
        {
            // Collects the statements; the list is returned to the caller rather than run here.
            List<string> sqlList = new List<string>();
            // Iterates Rows by index, which includes rows marked Deleted, because those have not
            // been removed until changes are accepted.
            for (int i = 0; i < datasetEmpresaGradeItens.Rows.Count; i++)
            {
                // A deleted row has no Current version, so its key must be read from the Original
                // version below; reading the plain indexer on it would throw.
                if (datasetEmpresaGradeItens.Rows[i].RowState == DataRowState.Deleted)
                {
                    // A record_id of zero or below marks a row that was added locally and never
                    // stored, so deleting it needs no statement; for example an added row with id
                    // -2 that is then deleted yields nothing. int.Parse throws if the original id
                    // is not numeric.
                    if (int.Parse(datasetEmpresaGradeItens.Rows[i]["record_id", DataRowVersion.Original].ToString()) > 0)
                    {
                        // The DELETE targets the key as it was loaded, e.g. original id 17 gives
                        // "DELETE FROM empresa_grade_itens WHERE record_id=17".
                        string sqlString = "DELETE FROM empresa_grade_itens WHERE record_id=" + datasetEmpresaGradeItens.Rows[i]["record_id", DataRowVersion.Original].ToString() + "";
                        sqlList.Add(sqlString);
                    }
                }
                else if (datasetEmpresaGradeItens.Rows[i].RowState == DataRowState.Unchanged)
                {

                }
                else
                {
                    // Reached for Added and Modified rows. The direct (int) cast needs record_id
                    // to hold a boxed int; a DBNull there would throw InvalidCastException.
                    // Non-positive ids mean the row is new and is inserted, letting the database
                    // assign record_id since it is not in the column list.
                    if ((int)datasetEmpresaGradeItens.Rows[i]["record_id"] <= 0)
                    {
                        // DBNull.ToString() returns an empty string, so IsNullOrEmpty turns null
                        // cells into defaults: 0 for the numeric columns and TRUE for ativo,
                        // read_write and disponivel. Booleans are written via ToString, so true
                        // appears as True. campo is wrapped in quotes with each apostrophe
                        // doubled, e.g. O'Neil becomes 'O''Neil', and an empty campo becomes ''.
                        string sqlString = "INSERT INTO empresa_grade_itens " +
                            " (empresa_id, numero, tipo, ativo, read_write, disponivel, campo)" +
                            " VALUES ( " + string.Join(",", new string[]{
                                string.IsNullOrEmpty(datasetEmpresaGradeItens.Rows[i]["empresa_id"].ToString())?"0":datasetEmpresaGradeItens.Rows[i]["empresa_id"].ToString(),
                                string.IsNullOrEmpty(datasetEmpresaGradeItens.Rows[i]["numero"].ToString())?"0":datasetEmpresaGradeItens.Rows[i]["numero"].ToString(),
                                string.IsNullOrEmpty(datasetEmpresaGradeItens.Rows[i]["tipo"].ToString())?"0":datasetEmpresaGradeItens.Rows[i]["tipo"].ToString(),
                                string.IsNullOrEmpty(datasetEmpresaGradeItens.Rows[i]["ativo"].ToString())?"TRUE":datasetEmpresaGradeItens.Rows[i]["ativo"].ToString(),
                                string.IsNullOrEmpty(datasetEmpresaGradeItens.Rows[i]["read_write"].ToString())?"TRUE":datasetEmpresaGradeItens.Rows[i]["read_write"].ToString(),
                                string.IsNullOrEmpty(datasetEmpresaGradeItens.Rows[i]["disponivel"].ToString())?"TRUE":datasetEmpresaGradeItens.Rows[i]["disponivel"].ToString(),
                                string.IsNullOrEmpty(datasetEmpresaGradeItens.Rows[i]["campo"].ToString())?"''":"'" + datasetEmpresaGradeItens.Rows[i]["campo"].ToString().Replace("'", "''") + "'"
                                    })
                                + ")";
                        // Only one statement is added per row, so the list length equals the
                        // number of rows that produced an action.
                        sqlList.Add(sqlString);
                    }
                    else
                    {
                        // Rows with a positive record_id already exist in the database, so every
                        // column is rewritten with the same defaults and quoting as the INSERT;
                        // e.g. a modified row with id 5 and empty ativo ends with "ativo = TRUE,
                        // ... WHERE record_id = 5". The current record_id is used here, unlike the
                        // DELETE branch.
                        string sqlString = "UPDATE empresa_grade_itens " +
                            " SET empresa_id = " + (string.IsNullOrEmpty(datasetEmpresaGradeItens.Rows[i]["empresa_id"].ToString())?"0":datasetEmpresaGradeItens.Rows[i]["empresa_id"].ToString()) +
                            ", numero = " + (string.IsNullOrEmpty(datasetEmpresaGradeItens.Rows[i]["numero"].ToString())?"0":datasetEmpresaGradeItens.Rows[i]["numero"].ToString()) +
                            ", tipo = " + (string.IsNullOrEmpty(datasetEmpresaGradeItens.Rows[i]["tipo"].ToString())?"0":datasetEmpresaGradeItens.Rows[i]["tipo"].ToString()) +
                            ", ativo = " + (string.IsNullOrEmpty(datasetEmpresaGradeItens.Rows[i]["ativo"].ToString())?"TRUE":datasetEmpresaGradeItens.Rows[i]["ativo"].ToString()) +
                            ", read_write = " + (string.IsNullOrEmpty(datasetEmpresaGradeItens.Rows[i]["read_write"].ToString())?"TRUE":datasetEmpresaGradeItens.Rows[i]["read_write"].ToString()) +
                            ", disponivel = " + (string.IsNullOrEmpty(datasetEmpresaGradeItens.Rows[i]["disponivel"].ToString())?"TRUE":datasetEmpresaGradeItens.Rows[i]["disponivel"].ToString()) +
                            ", campo = " + (string.IsNullOrEmpty(datasetEmpresaGradeItens.Rows[i]["campo"].ToString())?"''":"'" + datasetEmpresaGradeItens.Rows[i]["campo"].ToString().Replace("'", "''") + "'") +
                            " WHERE record_id = " + datasetEmpresaGradeItens.Rows[i]["record_id"].ToString()
                            + "";
                        sqlList.Add(sqlString);
                    }
                }
            }
            // The row states of the table are left untouched, so these statements do not mark the
            // rows as saved.
            return sqlList;
        }
        #endregion
        #region UpdateEmpresaGrupo
        /// <summary>
        /// Same state-driven scheme as UpdateEmpresaGradeItens, applied to empresa_grupo; only the
        /// column set and defaults differ.
        /// </summary>
        public List<string> UpdateEmpresaGrupo(empresa_grupoDataTable datasetEmpresaGrupo)
        {
            List<string> sqlList = new List<string>();
            for (int i = 0; i < datasetEmpresaGrupo.Rows.Count; i++)
            {
                // Deleted rows again read record_id from the Original version, since their current
                // values are no longer accessible.
                if (datasetEmpresaGrupo.Rows[i].RowState == DataRowState.Deleted)
                {
                    // Skips deletes of rows whose original id is zero or below, as those were
                    // never written to the table.
                    if (int.Parse(datasetEmpresaGrupo.Rows[i]["record_id", DataRowVersion.Original].ToString()) > 0)
                    {
                        string sqlString = "DELETE FROM empresa_grupo WHERE record_id=" + datasetEmpresaGrupo.Rows[i]["record_id", DataRowVersion.Original].ToString() + "";
                        sqlList.Add(sqlString);
                    }
                }
                else if (datasetEmpresaGrupo.Rows[i].RowState == DataRowState.Unchanged)
                {

                }
                else
                {
                    // Non-positive record_id means an Added row that gets an INSERT; positive
                    // means an existing row that gets an UPDATE.
                    if ((int)datasetEmpresaGrupo.Rows[i]["record_id"] <= 0)
                    {
                        // descricao is the only quoted text column here, with apostrophes doubled;
                        // tipo defaults to FALSE when empty, unlike the TRUE defaults of the flag
                        // columns in the other two tables, and the remaining numeric columns
                        // default to 0.
                        string sqlString = "INSERT INTO empresa_grupo " +
                            " (empresa_id, descricao, filho, sequencia, grupo, tipo, numero)" +
                            " VALUES ( " + string.Join(",", new string[]{
                                string.IsNullOrEmpty(datasetEmpresaGrupo.Rows[i]["empresa_id"].ToString())?"0":datasetEmpresaGrupo.Rows[i]["empresa_id"].ToString(),
                                string.IsNullOrEmpty(datasetEmpresaGrupo.Rows[i]["descricao"].ToString())?"''":"'" + datasetEmpresaGrupo.Rows[i]["descricao"].ToString().Replace("'", "''") + "'",
                                string.IsNullOrEmpty(datasetEmpresaGrupo.Rows[i]["filho"].ToString())?"0":datasetEmpresaGrupo.Rows[i]["filho"].ToString(),
                                string.IsNullOrEmpty(datasetEmpresaGrupo.Rows[i]["sequencia"].ToString())?"0":datasetEmpresaGrupo.Rows[i]["sequencia"].ToString(),
                                string.IsNullOrEmpty(datasetEmpresaGrupo.Rows[i]["grupo"].ToString())?"0":datasetEmpresaGrupo.Rows[i]["grupo"].ToString(),
                                string.IsNullOrEmpty(datasetEmpresaGrupo.Rows[i]["tipo"].ToString())?"FALSE":datasetEmpresaGrupo.Rows[i]["tipo"].ToString(),
                                string.IsNullOrEmpty(datasetEmpresaGrupo.Rows[i]["numero"].ToString())?"0":datasetEmpresaGrupo.Rows[i]["numero"].ToString()
                                    })
                                + ")";
                        sqlList.Add(sqlString);
                    }
                    else
                    {
                        // Rewrites all seven columns with the same defaults as the INSERT, keyed
                        // on the current record_id.
                        string sqlString = "UPDATE empresa_grupo " +
                            " SET empresa_id = " + (string.IsNullOrEmpty(datasetEmpresaGrupo.Rows[i]["empresa_id"].ToString())?"0":datasetEmpresaGrupo.Rows[i]["empresa_id"].ToString()) +
                            ", descricao = " + (string.IsNullOrEmpty(datasetEmpresaGrupo.Rows[i]["descricao"].ToString())?"''":"'" + datasetEmpresaGrupo.Rows[i]["descricao"].ToString().Replace("'", "''") + "'") +
                            ", filho = " + (string.IsNullOrEmpty(datasetEmpresaGrupo.Rows[i]["filho"].ToString())?"0":datasetEmpresaGrupo.Rows[i]["filho"].ToString()) +
                            ", sequencia = " + (string.IsNullOrEmpty(datasetEmpresaGrupo.Rows[i]["sequencia"].ToString())?"0":datasetEmpresaGrupo.Rows[i]["sequencia"].ToString()) +
                            ", grupo = " + (string.IsNullOrEmpty(datasetEmpresaGrupo.Rows[i]["grupo"].ToString())?"0":datasetEmpresaGrupo.Rows[i]["grupo"].ToString()) +
                            ", tipo = " + (string.IsNullOrEmpty(datasetEmpresaGrupo.Rows[i]["tipo"].ToString())?"FALSE":datasetEmpresaGrupo.Rows[i]["tipo"].ToString()) +
                            ", numero = " + (string.IsNullOrEmpty(datasetEmpresaGrupo.Rows[i]["numero"].ToString())?"0":datasetEmpresaGrupo.Rows[i]["numero"].ToString()) +
                            " WHERE record_id = " + datasetEmpresaGrupo.Rows[i]["record_id"].ToString()
                            + "";
                        sqlList.Add(sqlString);
                    }
                }
            }
            // The list may be empty when no row needed a statement.
            return sqlList;
        }
        #endregion
        #region UpdateEmpresaParametro
        /// <summary>
        /// Same state-driven scheme as the other two methods, applied to empresa_parametro with
        /// eight data columns.
        /// </summary>
        public List<string> UpdateEmpresaParametro(empresa_parametroDataTable datasetEmpresaParametro)
        {
            List<string> sqlList = new List<string>();
            for (int i = 0; i < datasetEmpresaParametro.Rows.Count; i++)
            {
                if (datasetEmpresaParametro.Rows[i].RowState == DataRowState.Deleted)
                {
                    // Only deleted rows that had a stored, positive original id produce a DELETE.
                    if (int.Parse(datasetEmpresaParametro.Rows[i]["record_id", DataRowVersion.Original].ToString()) > 0)
                    {
                        string sqlString = "DELETE FROM empresa_parametro WHERE record_id=" + datasetEmpresaParametro.Rows[i]["record_id", DataRowVersion.Original].ToString() + "";
                        sqlList.Add(sqlString);
                    }
                }
                else if (datasetEmpresaParametro.Rows[i].RowState == DataRowState.Unchanged)
                {

                }
                else
                {
                    // Added rows (record_id zero or below) become INSERT statements, other changed
                    // rows become UPDATE statements.
                    if ((int)datasetEmpresaParametro.Rows[i]["record_id"] <= 0)
                    {
                        // campo_string is the only quoted text column, with apostrophes doubled;
                        // status defaults to TRUE when empty, and empresa_id, item, campo_valor,
                        // usuario, grupo and tabela default to 0. Numeric values are inserted as
                        // their ToString text.
                        string sqlString = "INSERT INTO empresa_parametro " +
                            " (empresa_id, item, campo_valor, campo_string, status, usuario, grupo, tabela)" +
                            " VALUES ( " + string.Join(",", new string[]{
                                string.IsNullOrEmpty(datasetEmpresaParametro.Rows[i]["empresa_id"].ToString())?"0":datasetEmpresaParametro.Rows[i]["empresa_id"].ToString(),
                                string.IsNullOrEmpty(datasetEmpresaParametro.Rows[i]["item"].ToString())?"0":datasetEmpresaParametro.Rows[i]["item"].ToString(),
                                string.IsNullOrEmpty(datasetEmpresaParametro.Rows[i]["campo_valor"].ToString())?"0":datasetEmpresaParametro.Rows[i]["campo_valor"].ToString(),
                                string.IsNullOrEmpty(datasetEmpresaParametro.Rows[i]["campo_string"].ToString())?"''":"'" + datasetEmpresaParametro.Rows[i]["campo_string"].ToString().Replace("'", "''") + "'",
                                string.IsNullOrEmpty(datasetEmpresaParametro.Rows[i]["status"].ToString())?"TRUE":datasetEmpresaParametro.Rows[i]["status"].ToString(),
                                string.IsNullOrEmpty(datasetEmpresaParametro.Rows[i]["usuario"].ToString())?"0":datasetEmpresaParametro.Rows[i]["usuario"].ToString(),
                                string.IsNullOrEmpty(datasetEmpresaParametro.Rows[i]["grupo"].ToString())?"0":datasetEmpresaParametro.Rows[i]["grupo"].ToString(),
                                string.IsNullOrEmpty(datasetEmpresaParametro.Rows[i]["tabela"].ToString())?"0":datasetEmpresaParametro.Rows[i]["tabela"].ToString()
                                    })
                                + ")";
                        sqlList.Add(sqlString);
                    }
                    else
                    {
                        // Rewrites all eight columns with the same defaults and quoting as the
                        // INSERT, keyed on the row's current record_id; e.g. id 9 with empty
                        // usuario gives "usuario = 0 ... WHERE record_id = 9".
                        string sqlString = "UPDATE empresa_parametro " +
                            " SET empresa_id = " + (string.IsNullOrEmpty(datasetEmpresaParametro.Rows[i]["empresa_id"].ToString())?"0":datasetEmpresaParametro.Rows[i]["empresa_id"].ToString()) +
                            ", item = " + (string.IsNullOrEmpty(datasetEmpresaParametro.Rows[i]["item"].ToString())?"0":datasetEmpresaParametro.Rows[i]["item"].ToString()) +
                            ", campo_valor = " + (string.IsNullOrEmpty(datasetEmpresaParametro.Rows[i]["campo_valor"].ToString())?"0":datasetEmpresaParametro.Rows[i]["campo_valor"].ToString()) +
                            ", campo_string = " + (string.IsNullOrEmpty(datasetEmpresaParametro.Rows[i]["campo_string"].ToString())?"''":"'" + datasetEmpresaParametro.Rows[i]["campo_string"].ToString().Replace("'", "''") + "'") +
                            ", status = " + (string.IsNullOrEmpty(datasetEmpresaParametro.Rows[i]["status"].ToString())?"TRUE":datasetEmpresaParametro.Rows[i]["status"].ToString()) +
                            ", usuario = " + (string.IsNullOrEmpty(datasetEmpresaParametro.Rows[i]["usuario"].ToString())?"0":datasetEmpresaParametro.Rows[i]["usuario"].ToString()) +
                            ", grupo = " + (string.IsNullOrEmpty(datasetEmpresaParametro.Rows[i]["grupo"].ToString())?"0":datasetEmpresaParametro.Rows[i]["grupo"].ToString()) +
                            ", tabela =" + (string.IsNullOrEmpty(datasetEmpresaParametro.Rows[i]["tabela"].ToString())?"0":datasetEmpresaParametro.Rows[i]["tabela"].ToString()) +
                            " WHERE record_id = " + datasetEmpresaParametro.Rows[i]["record_id"].ToString()
                            + "";
                        sqlList.Add(sqlString);
                    }
                }
            }
            // As with the other two tables, the caller receives statements in row order and the
            // table keeps its pending row states.
            return sqlList;
        }
        #endregion
    }
}
