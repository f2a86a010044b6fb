/*
 * Writes audit entries to the logs table for data changes, either from DataTables with pending
 * changes or from raw INSERT/UPDATE statements. The DataTable path (iserir_dados and its GetSQL
 * twin) runs only when the caller passes true for gera_log. It turns each added, modified and
 * deleted row into an entry holding the command, record_id, a value description and a key label,
 * then either executes the log INSERT or returns it as text. The statement path queues SQL with
 * CriaLinhaLotesLog into dtLotesConsultas, then ExecutaLoteDados or ExecutaLoteDadosGetSQL parses
 * each queued statement to describe its fields. That path is gated by possui_log, read once in the
 * constructor, so one instance must both queue and flush.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Welralio.classes
{
    public class log_empresa
    {
        /// <summary>
        /// Machine name captured once at construction and written into the maquina column of every
        /// log entry.
        /// </summary>
        string nome_maquina = Environment.MachineName.ToString();
        /// <summary>
        /// Overwritten by each iserir_dados call. When it comes back null or empty, modified rows
        /// are left out of that call's log.
        /// </summary>
        string campos_alterados = null;
        /// <summary>
        /// Queue of statements awaiting logging. Each row holds the SQL text, the DataTable and row
        /// index (read only for UPDATEs), tipo (0 for INSERT, anything else for UPDATE), the record
        /// id, the key label and the table name.
        /// </summary>
        public DataTable dtLotesConsultas = new DataTable();

        /// <summary>
        /// Whether the company has logging switched on. It gates only the batch methods and stays
        /// false if the parameter read in the constructor throws.
        /// </summary>
        bool possui_log = false;
        public log_empresa()
        {
            // Columns are added before the parameter query, so a failing query (swallowed below)
            // still leaves a usable queue with logging off.
            try
            {
                dtLotesConsultas.Columns.Add("consulta", typeof(string));
                dtLotesConsultas.Columns.Add("datatable", typeof(object));
                dtLotesConsultas.Columns.Add("indice", typeof(int));
                dtLotesConsultas.Columns.Add("tipo", typeof(int));
                dtLotesConsultas.Columns.Add("id_tabela", typeof(int));
                dtLotesConsultas.Columns.Add("campo_principal", typeof(string));
                dtLotesConsultas.Columns.Add("nome_tabela", typeof(string));
                dtLotesConsultas.Rows.Clear();
                possui_log = gera_log();
            }
            catch
            { }
        }
        /// <summary>
        /// Reads parameter item 39 for the company held in settings. Returns true only when a row
        /// exists and its status is true. A DBNull or non-boolean status makes the cast throw; the
        /// constructor swallows that.
        /// </summary>
        public bool gera_log()
        {
            bool retorna = false;
            classes.comandos_sql cs = new classes.comandos_sql();
            string consulta = "SELECT status FROM empresa_parametro WHERE empresa_id=" + Welralio.Properties.Settings.Default.SettingEmpresa.ToString() + " AND item=39";
            DataTable dt = cs.RetornaDataSet(consulta).Tables[0];
            if(dt.Rows.Count > 0)
            {
                if ((bool)dt.Rows[0]["status"]) retorna = true;
            }
            return retorna;
        }

        public void iserir_dados(DataTable dt, bool gera_log, string formulario, string campo_principal, string nome_tabela)
        {
            if (gera_log)
            {
                campos_alterados = padrao.utilitarios.RetornaCamposModificadosDatatable(dt, nome_tabela);
                DataTable dtFinal = new DataTable();
                dtFinal.Columns.Add("comando", typeof(string));
                dtFinal.Columns.Add("id_tabela", typeof(int));
                dtFinal.Columns.Add("dados_linha", typeof(string));
                dtFinal.Columns.Add("campo_principal", typeof(string));
                dtFinal.Columns.Add("campo_alterado", typeof(string));

                DataRow row;
                DataTable dtAdd = new DataTable();
                DataTable dtModify = new DataTable();
                DataTable dtDelete = new DataTable();
                dtAdd = dt.GetChanges(DataRowState.Added);
                dtModify = dt.GetChanges(DataRowState.Modified);
                dtDelete = dt.GetChanges(DataRowState.Deleted);

                // Modified rows are logged only when the helper reports changed fields for this
                // table.
                if (string.IsNullOrEmpty(campos_alterados))
                    dtModify = null;

                if (dtAdd != null)
                {
                    foreach (DataRow r in dtAdd.Rows)
                    {
                        row = dtFinal.NewRow();
                        row["comando"] = "INSERT";
                        row["id_tabela"] = Convert.ToInt32(r["record_id"]);
                        row["campo_principal"] = campo_principal;
                        // dados_linha starts as DBNull, whose ToString is empty, so values build
                        // up as " | a | b". The Trim below leaves "| a | b".
                        for (Int32 ic = 0; ic < dt.Columns.Count; ic++)
                        {
                            row["dados_linha"] = row["dados_linha"].ToString() + " | " + r[ic].ToString();
                        }
                        row["campo_alterado"] = row["dados_linha"].ToString().Trim();
                        dtFinal.Rows.Add(row);
                    }
                }
                if (dtModify != null)
                {
                    string note, note2;
                    string note3 = null;
                    for (Int32 ir = 0; ir < dtModify.Rows.Count; ir++)
                    {
                        note = string.Empty;
                        row = dtFinal.NewRow();
                        row["comando"] = "UPDATE";
                        row["id_tabela"] = Convert.ToInt32(dtModify.Rows[ir]["record_id"]);
                        // Only columns whose Original and Current text differ are noted. For
                        // example, a valor going from 10 to 12 gives "[valor]->12 | ".
                        for (Int32 jc = 0; jc < dtModify.Columns.Count; jc++)
                        {
                            note2 = dtModify.Rows[ir][dtModify.Columns[jc].ColumnName, DataRowVersion.Original].ToString();
                            note3 = dtModify.Rows[ir][dtModify.Columns[jc].ColumnName, DataRowVersion.Current].ToString();
                            if (note2 != note3) note = note + "[" + dtModify.Columns[jc].ColumnName + "]->" + note3 + " | ";
                        }
                        // Example: "@codigo|nome" on a row with codigo 7 and nome X stores 7 as
                        // the key and prefixes the note with "(nome-X) ". Without '@', the first
                        // part is stored as the literal key.
                        string[] campo_principal2 = campo_principal.Split('|');
                        if (campo_principal2.Length > 1)
                            note = "(" + campo_principal2[1].ToString() + "-" + dtModify.Rows[ir][campo_principal2[1].ToString()].ToString() + ") " + note;
                        row["campo_alterado"] = string.IsNullOrEmpty(note) ? string.Empty : note;
                        if (campo_principal2[0].Substring(0, 1) == "@")
                        {
                            row["campo_principal"] = dtModify.Rows[ir][campo_principal2[0].Substring(1)].ToString();
                        }
                        else
                            row["campo_principal"] = campo_principal2[0];
                        dtFinal.Rows.Add(row);
                    }
                }
                if (dtDelete != null)
                {
                    // Deleted rows are taken from dt itself with a Deleted row-state filter. Their
                    // values exist only in the Original version, so every read below asks for it.
                    DataRow[] lstDel = dt.Select(null, null, DataViewRowState.Deleted);
                    foreach (DataRow r in lstDel)
                    {
                        row = dtFinal.NewRow();
                        row["comando"] = "DELETE";
                        row["id_tabela"] = r["record_id", DataRowVersion.Original];
                        row["campo_principal"] = campo_principal;
                        for (Int32 ic = 0; ic < dt.Columns.Count; ic++)
                        {
                            row["dados_linha"] = row["dados_linha"].ToString() + " | " + r[ic, DataRowVersion.Original].ToString();
                        }
                        row["campo_alterado"] = row["dados_linha"].ToString().Trim();
                        dtFinal.Rows.Add(row);
                    }
                }
                if (dtFinal != null)
                {
                    // An exception here, such as a non-numeric id, shows a message box and skips
                    // the remaining entries. Inserir already swallows its own database errors.
                    try
                    {
                        // Entries go out in the order built: inserts, then updates, then deletes.
                        for(int i = 0; i < dtFinal.Rows.Count; i++)
                        {
                            Inserir(dtFinal.Rows[i]["comando"].ToString().Trim(), nome_tabela, Convert.ToInt32(dtFinal.Rows[i]["id_tabela"].ToString().Trim()), dtFinal.Rows[i]["dados_linha"].ToString().Trim(), formulario, dtFinal.Rows[i]["campo_principal"].ToString(), dtFinal.Rows[i]["campo_alterado"].ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Same row classification as iserir_dados, but returns one log INSERT statement per entry
        /// instead of running it, so the caller can execute them alongside its own statements.
        /// Returns an empty list when gera_log is false.
        /// </summary>
        public List<string> iserir_dadosGetSQL(DataTable dt, bool gera_log, string formulario, string campo_principal, string nome_tabela)
        {
            List<string> lstRetorno = new List<string>();
            if (gera_log)
            {
                campos_alterados = padrao.utilitarios.RetornaCamposModificadosDatatable(dt, nome_tabela);
                DataTable dtFinal = new DataTable();
                dtFinal.Columns.Add("comando", typeof(string));
                dtFinal.Columns.Add("id_tabela", typeof(int));
                dtFinal.Columns.Add("dados_linha", typeof(string));
                dtFinal.Columns.Add("campo_principal", typeof(string));
                dtFinal.Columns.Add("campo_alterado", typeof(string));

                DataRow row;
                DataTable dtAdd = new DataTable();
                DataTable dtModify = new DataTable();
                DataTable dtDelete = new DataTable();
                dtAdd = dt.GetChanges(DataRowState.Added);
                dtModify = dt.GetChanges(DataRowState.Modified);
                dtDelete = dt.GetChanges(DataRowState.Deleted);

                if (string.IsNullOrEmpty(campos_alterados))
                    dtModify = null;
                
                if (dtAdd != null)
                {
                    foreach (DataRow r in dtAdd.Rows)
                    {
                        row = dtFinal.NewRow();
                        row["comando"] = "INSERT";
                        row["id_tabela"] = Convert.ToInt32(r["record_id"]);
                        row["campo_principal"] = campo_principal;
                        for (Int32 ic = 0; ic < dt.Columns.Count; ic++)
                        {
                            row["dados_linha"] = row["dados_linha"].ToString() + " | " + r[ic].ToString();
                        }
                        row["campo_alterado"] = row["dados_linha"].ToString().Trim();
                        dtFinal.Rows.Add(row);
                    }
                }
                if (dtModify != null)
                {
                    string note, note2;
                    string note3 = null;
                    for (Int32 ir = 0; ir < dtModify.Rows.Count; ir++)
                    {
                        note = string.Empty;
                        row = dtFinal.NewRow();
                        row["comando"] = "UPDATE";
                        row["id_tabela"] = Convert.ToInt32(dtModify.Rows[ir]["record_id"]);
                        for (Int32 jc = 0; jc < dtModify.Columns.Count; jc++)
                        {
                            note2 = dtModify.Rows[ir][dtModify.Columns[jc].ColumnName, DataRowVersion.Original].ToString();
                            note3 = dtModify.Rows[ir][dtModify.Columns[jc].ColumnName, DataRowVersion.Current].ToString();
                            if (note2 != note3) note = note + "[" + dtModify.Columns[jc].ColumnName + "]->" + note3 + " | ";
                        }
                        string[] campo_principal2 = campo_principal.Split('|');
                        if (campo_principal2.Length > 1)
                            note = "(" + campo_principal2[1].ToString() + "-" + dtModify.Rows[ir][campo_principal2[1].ToString()].ToString() + ") " + note;
                        row["campo_alterado"] = string.IsNullOrEmpty(note) ? string.Empty : note;
                        if (campo_principal2[0].Substring(0, 1) == "@")
                        {
                            row["campo_principal"] = dtModify.Rows[ir][campo_principal2[0].Substring(1)].ToString();
                        }
                        else
                            row["campo_principal"] = campo_principal2[0];
                        dtFinal.Rows.Add(row);
                    }
                }
                if (dtDelete != null)
                {
                    DataRow[] lstDel = dt.Select(null, null, DataViewRowState.Deleted);
                    foreach (DataRow r in lstDel)
                    {
                        row = dtFinal.NewRow();
                        row["comando"] = "DELETE";
                        row["id_tabela"] = r["record_id", DataRowVersion.Original];
                        row["campo_principal"] = campo_principal;
                        for (Int32 ic = 0; ic < dt.Columns.Count; ic++)
                        {
                            row["dados_linha"] = row["dados_linha"].ToString() + " | " + r[ic, DataRowVersion.Original].ToString();
                        }
                        row["campo_alterado"] = row["dados_linha"].ToString().Trim();
                        dtFinal.Rows.Add(row);
                    }
                }
                if (dtFinal != null)
                {
                    try
                    {
                        for (int i = 0; i < dtFinal.Rows.Count; i++)
                        {
                            lstRetorno.Add(InserirGetSQL(dtFinal.Rows[i]["comando"].ToString().Trim(), nome_tabela, Convert.ToInt32(dtFinal.Rows[i]["id_tabela"].ToString().Trim()), dtFinal.Rows[i]["dados_linha"].ToString().Trim(), formulario, dtFinal.Rows[i]["campo_principal"].ToString(), dtFinal.Rows[i]["campo_alterado"].ToString()));
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
            return lstRetorno;
        }

        /// <summary>
        /// Runs one INSERT into logs, using the database's Now() as the timestamp and user, company
        /// and machine from settings. Single quotes in text values are doubled so they stay inside
        /// their literals. Any failure is swallowed, including the NullReferenceException from a
        /// null dados_linha, campo_principal or campos_alterados.
        /// </summary>
        public void Inserir(string comando, string tabela, int id_tabela, string dados_linha, string formulario, string campo_principal, string campos_alterados)
        {
            try
            {
                classes.comandos_sql cs = new comandos_sql();
                cs.RetornaUpdate("INSERT INTO logs(comando, data_hora, usuario, tabela, id_tabela, maquina, empresa_id, formulario, dados_linha, campo_principal, campos_alterados) VALUES('" + comando.Replace("'", "''") + "', Now(), '" + Welralio.Properties.Settings.Default.SettingUsuario.Replace("'", "''") + "', '" + (tabela ?? "").Replace("'", "''") + "', " + id_tabela.ToString() + ", '" + nome_maquina.Replace("'", "''") + "', " + Welralio.Properties.Settings.Default.SettingEmpresa.ToString() + ", '" + (formulario ?? "").Replace("'", "''") + "', '" + dados_linha.Replace("'", "''") + "', '" + campo_principal.Replace("'", "''") + "', '" + campos_alterados.Replace("'", "''") + "')");
            }
            catch { }
        }
        /// <summary>
        /// Builds the same statement as Inserir but as text. Here a null dados_linha,
        /// campo_principal or campos_alterados throws to the caller.
        /// </summary>
        public string InserirGetSQL(string comando, string tabela, int id_tabela, string dados_linha, string formulario, string campo_principal, string campos_alterados)
        {
            return "INSERT INTO logs(comando, data_hora, usuario, tabela, id_tabela, maquina, empresa_id, formulario, dados_linha, campo_principal, campos_alterados) VALUES('" + comando.Replace("'", "''") + "', Now(), '" + Welralio.Properties.Settings.Default.SettingUsuario.Replace("'", "''") + "', '" + (tabela ?? "").Replace("'", "''") + "', " + id_tabela.ToString() + ", '" + nome_maquina.Replace("'", "''") + "', " + Welralio.Properties.Settings.Default.SettingEmpresa.ToString() + ", '" + (formulario ?? "").Replace("'", "''") + "', '" + dados_linha.Replace("'", "''") + "', '" + campo_principal.Replace("'", "''") + "', '" + campos_alterados.Replace("'", "''") + "')";
        }
        
        /// <summary>
        /// Compares each SET assignment of an UPDATE against row indiceRow of dt. For every pair
        /// that differs case-insensitively it appends "col=&gt;tableValue=sqlValue | ". A piece
        /// that throws, such as a column absent from dt, is skipped.
        /// </summary>
        public string RetornaCamposUpdate(string consulta, DataTable dt, int indiceRow)
        {
            StringBuilder sb = new StringBuilder();
            string dtVal = "";
            string sqlVal = "";
            // Protects '=' and ',' inside quoted literals, so the splits below cut only between
            // assignments and between name and value.
            consulta = RemoveInc(consulta);
            // Takes the text between SET and WHERE. For "UPDATE t SET a='x', b=2 WHERE id=1" the
            // start lands on the space after SET and the length reaches the space before WHERE,
            // leaving "a='x', b=2" after Trim. Without " WHERE " the length goes negative and
            // Substring throws.
            string consulta2 = consulta.Substring(consulta.IndexOf(" SET ") + 4, (consulta.IndexOf(" WHERE ") - consulta.IndexOf("SET") + 3) - 5).Trim();
            string[] consulta3 = consulta2.Split(',');
            for (int i = 0; i < consulta3.Length; i++)
            {
                try
                {
                    consulta3[i] = consulta3[i].Replace("'", "").Trim();
                    string[] h = consulta3[i].Split('=');
                    // Quotes are stripped first; then the protected characters are restored in the
                    // value.
                    sqlVal = h[1].Trim().Replace("±", ",").Replace("¶", "=");
                    // Double and Decimal columns are compared as two-decimal text. Empty or DBNull
                    // cells are first set to 0 in dt itself, which changes the caller's table.
                    if(dt.Columns[h[0].Trim()].DataType.ToString() == "System.Double" || dt.Columns[h[0].Trim()].DataType.ToString() == "System.Decimal")
                    {
                        if(dt.Rows[indiceRow][h[0].Trim()] == null)
                            dt.Rows[indiceRow][h[0].Trim()] = 0;
                        if (string.IsNullOrEmpty(dt.Rows[indiceRow][h[0].Trim()].ToString()))
                            dt.Rows[indiceRow][h[0].Trim()] = 0;

                        // The n2 format plus the two Replace calls assume a culture that writes
                        // 1234.5 as "1.234,50", giving "1234.50". The SQL value "1234.5" becomes
                        // "1234,5", parses back to 1234.5 under that culture and also ends as
                        // "1234.50", so the two compare equal.
                        dtVal = (Convert.ToDouble(dt.Rows[indiceRow][h[0].Trim()])).ToString("n2").Replace(".", "").Replace(",", ".");
                        sqlVal = Convert.ToDouble(sqlVal.Replace(".", ",")).ToString("n2").Replace(".", "").Replace(",", ".");
                    }
                    else
                        dtVal = dt.Rows[indiceRow][h[0].Trim()].ToString();

                    if (dtVal.ToLower() != sqlVal.ToLower())
                    {
                        // h[0] is not trimmed, so the name keeps any leading space left by the
                        // comma split.
                        sb.Append(h[0] + "=>" + dtVal + "=" + sqlVal + " | ");
                    }
                }
                catch
                { }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Pairs each column in an INSERT's column list with the value at the same position, quotes
        /// removed, as "col=&gt;value | ". Example: "INSERT INTO t (a, b) VALUES ('x,y', 2)" gives
        /// "a=&gt;x,y |  b=&gt; 2 | ". A values list shorter than the column list throws
        /// IndexOutOfRangeException.
        /// </summary>
        public string RetornaCamposInsert(string consulta)
        {
            consulta = RemoveInc(consulta);
            // Columns are read between the first "(" and the first ")" of the whole statement.
            // Values are read between the "(" after VALUES and the last ")".
            string consulta2 = consulta.Substring(consulta.ToUpper().IndexOf("(") + 1, (consulta.ToUpper().IndexOf(")") - consulta.ToUpper().IndexOf("(") - 1)).Trim();
            string consulta3 = consulta.Substring(consulta.IndexOf("VALUES")).Trim();
            consulta3 = consulta3.Substring(consulta3.IndexOf("(") + 1, (consulta3.LastIndexOf(")") - consulta3.IndexOf("(") - 1)).ToString().Replace("'", "");
            string[] l = consulta2.Split(',');
            string[] c = consulta3.Split(',');
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < l.Length; i++)
            {
                sb.Append(l[i] + "=>" + c[i].Replace("±", ",").Replace("¶", "=") + " | ");
            }

            return sb.ToString();
        }

        /// <summary>
        /// When company logging is on, writes one log entry per queued statement. Fields are
        /// described with RetornaCamposInsert for tipo "0" and RetornaCamposUpdate otherwise, and
        /// dados_linha is left empty. The first exception ends the loop silently. The queue is not
        /// cleared, so a second call logs the same rows again.
        /// </summary>
        public void ExecutaLoteDados(string formulario)
        {
            if (possui_log)
            {
                string campos = "";
                try
                {
                    for (int il = 0; il < dtLotesConsultas.Rows.Count; il++)
                    {
                        string nomeTabela = dtLotesConsultas.Rows[il]["nome_tabela"].ToString();
                        if (dtLotesConsultas.Rows[il]["tipo"].ToString() == "0")
                            campos = RetornaCamposInsert(dtLotesConsultas.Rows[il]["consulta"].ToString());
                        else
                            campos = RetornaCamposUpdate(dtLotesConsultas.Rows[il]["consulta"].ToString(), (DataTable)dtLotesConsultas.Rows[il]["datatable"], Convert.ToInt32(dtLotesConsultas.Rows[il]["indice"]));
                        Inserir((dtLotesConsultas.Rows[il]["tipo"].ToString() == "0") ? "INSERT" : "UPDATE", dtLotesConsultas.Rows[il]["nome_tabela"].ToString(), Convert.ToInt32(dtLotesConsultas.Rows[il]["id_tabela"]), "", formulario, dtLotesConsultas.Rows[il]["campo_principal"].ToString(), campos);

                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Same as ExecutaLoteDados but collects the log statements and returns them. Statements
        /// built before an exception are still returned.
        /// </summary>
        public List<string> ExecutaLoteDadosGetSQL(string formulario)
        {
            List<string> lstRetorno = new List<string>();
            if (possui_log)
            {
                string campos = "";
                try
                {
                    for (int il = 0; il < dtLotesConsultas.Rows.Count; il++)
                    {
                        string nomeTabela = dtLotesConsultas.Rows[il]["nome_tabela"].ToString();
                        if (dtLotesConsultas.Rows[il]["tipo"].ToString() == "0")
                            campos = RetornaCamposInsert(dtLotesConsultas.Rows[il]["consulta"].ToString());
                        else
                            campos = RetornaCamposUpdate(dtLotesConsultas.Rows[il]["consulta"].ToString(), (DataTable)dtLotesConsultas.Rows[il]["datatable"], Convert.ToInt32(dtLotesConsultas.Rows[il]["indice"]));
                        lstRetorno.Add(InserirGetSQL((dtLotesConsultas.Rows[il]["tipo"].ToString() == "0") ? "INSERT" : "UPDATE", dtLotesConsultas.Rows[il]["nome_tabela"].ToString(), Convert.ToInt32(dtLotesConsultas.Rows[il]["id_tabela"]), "", formulario, dtLotesConsultas.Rows[il]["campo_principal"].ToString(), campos));

                    }
                }
                catch { }
            }
            return lstRetorno;
        }

        /// <summary>
        /// Walks the SQL once and toggles an inside-literal state on each quote. Inside a literal
        /// '=' becomes '¶' and ',' becomes '±', so "a='1,2'" becomes "a='1±2'". A doubled quote
        /// closes and reopens the literal, so escaped text stays protected. Text that already
        /// contains '¶' or '±' reads back as '=' or ',' in the descriptions.
        /// </summary>
        string RemoveInc(String line)
        {
            StringBuilder sb = new StringBuilder();
            int skip = 0;
            var csvLine = line;
            for (int i = 0; i < csvLine.Length; i++)
            {
                var c = csvLine[i];
                if (c == '\'' || skip == 1)
                {
                    if (skip == 0)
                        sb.Append(c);
                    else
                    {
                        if (c == '=') sb.Append('¶'); else if (c == ',') sb.Append('±'); else sb.Append(c);
                    }
                    if (c == '\'')
                        skip++;
                    if (skip == 2)
                        skip = 0;
                }
                else
                    sb.Append(c);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Queues a statement for ExecutaLoteDados. The DataTable is stored by reference and read
        /// only when the batch runs, so row indiceRow must still hold the values to compare against
        /// at that point. A failure to set the table's name is ignored.
        /// </summary>
        public void CriaLinhaLotesLog(string consulta, DataTable dt, int indiceRow, int tipo, int id_tabela, string campo_principal, string nome_tabela)
        {//TIPO   0=INSERT    1=UPDATE
            try { dt.TableName = nome_tabela; } catch { }
            DataRow r = dtLotesConsultas.NewRow();
            r["consulta"] = consulta;
            r["datatable"] = dt;
            r["indice"] = indiceRow;
            r["tipo"] = tipo;
            r["id_tabela"] = id_tabela;
            r["campo_principal"] = campo_principal;
            r["nome_tabela"] = nome_tabela;

            dtLotesConsultas.Rows.Add(r);

        }
    }
}
