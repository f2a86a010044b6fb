/*
 * Turns the pending changes in three typed DataTables into SQL command strings, one list per
 * table, without opening any connection. Each method walks its table's rows in index order and
 * reads each row's RowState. New or edited rows become an INSERT or an UPDATE, depending on
 * whether record_id is above zero. Deleted rows become a DELETE keyed by their original record_id,
 * and unchanged rows are skipped. Values are spliced into the SQL text as literals, with empty
 * cells replaced by defaults and comma-decimal text rewritten with a point, and the caller decides
 * when to run the returned statements.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

//Arquivo de SQL de todas as tabelas de cada DataSet
namespace Welralio.classes
{
    public partial class sql_padrao1
    {
        /// <summary>
        /// Collects the statements for centro_custo_m. An empty table, or one whose rows are all
        /// Unchanged, yields an empty list. Row states are only read, never accepted, so a second
        /// call on the same table returns the same statements again.
        /// </summary>
        public List<string> UpdateCentroCusto_m(dataset.dts1.centro_custo_mDataTable datasetCentroCusto_m)
		{
			List<string> x = new List<string>();
			for (int i = 0; i < datasetCentroCusto_m.Rows.Count; i++)
			{
				// Deleted rows take the else branch because their current values can no longer be
				// read; only the Original version is available there.
				if (datasetCentroCusto_m.Rows[i].RowState != DataRowState.Deleted)
				{
					// Unchanged rows produce nothing, so only Added or Modified rows reach the id
					// test below.
					if (datasetCentroCusto_m.Rows[i].RowState != DataRowState.Unchanged)
					{
						// A record_id of zero or less marks a row not yet stored, so it gets an
						// INSERT that leaves record_id out; a positive id gets an UPDATE on that
						// key. Convert.ToInt64 throws if the cell is DBNull.
						if (Convert.ToInt64(datasetCentroCusto_m.Rows[i]["record_id"]) <= 0)
						{
							// Each cell goes through ToString, and DBNull gives an empty string,
							// so an empty or null cell becomes the literal 0, except data, which
							// becomes NULL. For valor and quantidade the points are dropped and
							// the comma turned into a point, so "1.234,56" becomes "1234.56". The
							// data text is wrapped in single quotes with each embedded quote
							// doubled. The column list and the value array both hold thirteen
							// entries and must stay in the same order.
							string comm = ("INSERT INTO centro_custo_m "
                             		+ " ( empresa_id, auxiliar, auxiliar_c, valor, data, nrocomum, tipo, id_pedido, quantidade, pedido, nota, uso, modelo_nota) "
                             		+ " VALUES ( " + string.Join(",", new string[]{
                    string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["empresa_id"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["empresa_id"].ToString(),
                    string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["auxiliar"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["auxiliar"].ToString(),
                    string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["auxiliar_c"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["auxiliar_c"].ToString(),
                    string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["valor"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["valor"].ToString().Replace(".","").Replace(",","."),
                    string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["data"].ToString()) ? "NULL": "'" + datasetCentroCusto_m.Rows[i]["data"].ToString().Replace("'", "''") + "'",
                    string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["nrocomum"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["nrocomum"].ToString(),
                    string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["tipo"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["tipo"].ToString(),
                    string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["id_pedido"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["id_pedido"].ToString(),
                    string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["quantidade"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["quantidade"].ToString().Replace(".","").Replace(",","."),
                    string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["pedido"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["pedido"].ToString(),
                    string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["nota"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["nota"].ToString(),
                    string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["uso"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["uso"].ToString(),
                    string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["modelo_nota"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["modelo_nota"].ToString()
                                                   }) + ")");
							x.Add(comm);
						}
						else
						{
							// Overwrites the same thirteen columns under the same default and
							// formatting rules as the INSERT, so a cell cleared in the row is
							// written back as 0 or NULL rather than left as it was.
							string comm = ("UPDATE centro_custo_m "
							+ " SET empresa_id = " + (string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["empresa_id"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["empresa_id"].ToString()) + ", auxiliar = " + (string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["auxiliar"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["auxiliar"].ToString()) + ", auxiliar_c = " + (string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["auxiliar_c"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["auxiliar_c"].ToString()) + ", valor = " + (string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["valor"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["valor"].ToString().Replace(".","").Replace(",",".")) + ", data = " + (string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["data"].ToString()) ? "NULL": "'" + datasetCentroCusto_m.Rows[i]["data"].ToString().Replace("'", "''") + "'") + ", nrocomum = " + (string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["nrocomum"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["nrocomum"].ToString()) + ", tipo = " + (string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["tipo"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["tipo"].ToString()) + ", id_pedido = " + (string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["id_pedido"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["id_pedido"].ToString()) + ", quantidade = " + (string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["quantidade"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["quantidade"].ToString().Replace(".","").Replace(",",".")) + ", pedido = " + (string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["pedido"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["pedido"].ToString()) + ", nota = " + (string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["nota"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["nota"].ToString()) + ", uso = " + (string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["uso"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["uso"].ToString()) + ", modelo_nota = " + (string.IsNullOrEmpty(datasetCentroCusto_m.Rows[i]["modelo_nota"].ToString()) ? "0": datasetCentroCusto_m.Rows[i]["modelo_nota"].ToString()) + " WHERE record_id = " + datasetCentroCusto_m.Rows[i]["record_id"].ToString());

							x.Add(comm);
						}
					}
				}
				else
				{
					// The Original version holds the id the row had before Delete was called. A
					// deleted row whose original id is zero or less produces no DELETE. int.Parse
					// throws OverflowException for an id beyond the Int32 range.
					if (int.Parse(datasetCentroCusto_m.Rows[i]["record_id", DataRowVersion.Original].ToString()) > 0)
					{
						string comm = ("DELETE FROM centro_custo_m WHERE record_id=" + datasetCentroCusto_m.Rows[i]["record_id", DataRowVersion.Original]);
						x.Add(comm);
					}
				}
			}
			// Statements follow the table's row order, so running them in list order applies the
			// changes in that order.
			return x;
		}
		/// <summary>
		/// Same row-state walk for comissao, over nine columns, of which produtos is the only
		/// quoted text column.
		/// </summary>
		public List<string> UpdateComissao(dataset.dts1.comissaoDataTable datasetComissao)
		{
			List<string> x = new List<string>();
			for (int i = 0; i < datasetComissao.Rows.Count; i++)
			{
				if (datasetComissao.Rows[i].RowState != DataRowState.Deleted)
				{
					if (datasetComissao.Rows[i].RowState != DataRowState.Unchanged)
					{
						// Convert.ToInt32 is used here, so a record_id outside the Int32 range
						// throws OverflowException on this path.
						if (Convert.ToInt32(datasetComissao.Rows[i]["record_id"]) <= 0)
						{

							// An empty produtos becomes the SQL empty string '' rather than 0. A
							// non-empty produtos is quoted with embedded quotes doubled, so a'b
							// becomes 'a''b'. comissao, valor and total get the point and comma
							// rewrite, so "12,5" becomes "12.5". There are nine columns and nine
							// values, in matching order.
							string comm = ("INSERT INTO comissao "
								+ " (empresa_id, pedido, produtos, vendedor, comissao, valor, total, nrocomum,tipo) "
								+ " VALUES ( " + string.Join(",", new string[]{string.IsNullOrEmpty(datasetComissao.Rows[i]["empresa_id"].ToString()) ? "0": datasetComissao.Rows[i]["empresa_id"].ToString(),string.IsNullOrEmpty(datasetComissao.Rows[i]["pedido"].ToString()) ? "0": datasetComissao.Rows[i]["pedido"].ToString(),string.IsNullOrEmpty(datasetComissao.Rows[i]["produtos"].ToString()) ? "''": "'" + datasetComissao.Rows[i]["produtos"].ToString().Replace("'", "''") + "'",string.IsNullOrEmpty(datasetComissao.Rows[i]["vendedor"].ToString()) ? "0": datasetComissao.Rows[i]["vendedor"].ToString(),string.IsNullOrEmpty(datasetComissao.Rows[i]["comissao"].ToString()) ? "0": datasetComissao.Rows[i]["comissao"].ToString().Replace(".","").Replace(",","."),string.IsNullOrEmpty(datasetComissao.Rows[i]["valor"].ToString()) ? "0": datasetComissao.Rows[i]["valor"].ToString().Replace(".","").Replace(",","."),string.IsNullOrEmpty(datasetComissao.Rows[i]["total"].ToString()) ? "0": datasetComissao.Rows[i]["total"].ToString().Replace(".","").Replace(",","."),string.IsNullOrEmpty(datasetComissao.Rows[i]["nrocomum"].ToString()) ? "0": datasetComissao.Rows[i]["nrocomum"].ToString(),string.IsNullOrEmpty(datasetComissao.Rows[i]["tipo"].ToString()) ? "0": datasetComissao.Rows[i]["tipo"].ToString()}) + ")");
							x.Add(comm);
						}
						else
						{
							// Writes the same nine columns with the same defaults and formatting
							// as the INSERT, keyed on the current record_id.
							string comm = ("UPDATE comissao "
								+ "SET empresa_id = " + (string.IsNullOrEmpty(datasetComissao.Rows[i]["empresa_id"].ToString()) ? "0": datasetComissao.Rows[i]["empresa_id"].ToString()) + ", pedido = " + (string.IsNullOrEmpty(datasetComissao.Rows[i]["pedido"].ToString()) ? "0": datasetComissao.Rows[i]["pedido"].ToString()) + ", produtos = " + (string.IsNullOrEmpty(datasetComissao.Rows[i]["produtos"].ToString()) ? "''": "'" + datasetComissao.Rows[i]["produtos"].ToString().Replace("'", "''") + "'") + ", vendedor = " + (string.IsNullOrEmpty(datasetComissao.Rows[i]["vendedor"].ToString()) ? "0": datasetComissao.Rows[i]["vendedor"].ToString()) + ", comissao = " + (string.IsNullOrEmpty(datasetComissao.Rows[i]["comissao"].ToString()) ? "0": datasetComissao.Rows[i]["comissao"].ToString().Replace(".","").Replace(",",".")) + ", valor = " + (string.IsNullOrEmpty(datasetComissao.Rows[i]["valor"].ToString()) ? "0": datasetComissao.Rows[i]["valor"].ToString().Replace(".","").Replace(",",".")) + ", total = " + (string.IsNullOrEmpty(datasetComissao.Rows[i]["total"].ToString()) ? "0": datasetComissao.Rows[i]["total"].ToString().Replace(".","").Replace(",",".")) + ", nrocomum = " + (string.IsNullOrEmpty(datasetComissao.Rows[i]["nrocomum"].ToString()) ? "0": datasetComissao.Rows[i]["nrocomum"].ToString()) + ", tipo = " + (string.IsNullOrEmpty(datasetComissao.Rows[i]["tipo"].ToString()) ? "0": datasetComissao.Rows[i]["tipo"].ToString()) + " WHERE record_id = " + datasetComissao.Rows[i]["record_id"].ToString());

							x.Add(comm);
						}
					}
				}
				else
				{
					// A deleted comissao row with an original id of zero or less yields no
					// statement, as in the other tables.
					if (int.Parse(datasetComissao.Rows[i]["record_id", DataRowVersion.Original].ToString()) > 0)
					{
						string comm = ("DELETE FROM comissao WHERE record_id=" + datasetComissao.Rows[i]["record_id", DataRowVersion.Original]);
						x.Add(comm);
					}
				}
			}
			return x;
		}
		/// <summary>
		/// Same row-state walk for contrapartida, whose four columns all go in unquoted and without
		/// the decimal rewrite.
		/// </summary>
		public List<string> UpdateContrapartida(dataset.dts1.contrapartidaDataTable datasetContrapartida)
		{
			List<string> x = new List<string>();
			for (int i = 0; i < datasetContrapartida.Rows.Count; i++)
			{
				if (datasetContrapartida.Rows[i].RowState != DataRowState.Deleted)
				{
					if (datasetContrapartida.Rows[i].RowState != DataRowState.Unchanged)
					{
						// The direct cast to long needs the cell to hold a boxed Int64; DBNull or
						// any other stored type throws InvalidCastException instead of being
						// converted.
						if ((long)datasetContrapartida.Rows[i]["record_id"] <= 0)
						{
							// conta, contra, empresa_id and nrocomum each fall back to 0 when the
							// cell is empty or DBNull.
							string comm = ("INSERT INTO contrapartida "
								+ " (conta, contra, empresa_id, nrocomum) "
								+ " VALUES ( " + string.Join(",", new string[]{string.IsNullOrEmpty(datasetContrapartida.Rows[i]["conta"].ToString()) ? "0": datasetContrapartida.Rows[i]["conta"].ToString(),string.IsNullOrEmpty(datasetContrapartida.Rows[i]["contra"].ToString()) ? "0": datasetContrapartida.Rows[i]["contra"].ToString(),string.IsNullOrEmpty(datasetContrapartida.Rows[i]["empresa_id"].ToString()) ? "0": datasetContrapartida.Rows[i]["empresa_id"].ToString(),string.IsNullOrEmpty(datasetContrapartida.Rows[i]["nrocomum"].ToString()) ? "0": datasetContrapartida.Rows[i]["nrocomum"].ToString()}) + ")");
							x.Add(comm);
						}
						else
						{
							// Overwrites all four columns for the row whose record_id matches the
							// current value in the table.
							string comm = ("UPDATE contrapartida "
								+ " SET conta = " + (string.IsNullOrEmpty(datasetContrapartida.Rows[i]["conta"].ToString()) ? "0": datasetContrapartida.Rows[i]["conta"].ToString()) + ", contra = " + (string.IsNullOrEmpty(datasetContrapartida.Rows[i]["contra"].ToString()) ? "0": datasetContrapartida.Rows[i]["contra"].ToString()) + ", empresa_id = " + (string.IsNullOrEmpty(datasetContrapartida.Rows[i]["empresa_id"].ToString()) ? "0": datasetContrapartida.Rows[i]["empresa_id"].ToString()) + ", nrocomum = " + (string.IsNullOrEmpty(datasetContrapartida.Rows[i]["nrocomum"].ToString()) ? "0": datasetContrapartida.Rows[i]["nrocomum"].ToString()) + " WHERE record_id = " + datasetContrapartida.Rows[i]["record_id"].ToString());

							x.Add(comm);
						}
					}
				}
				else
				{
					// Reads the Original version because the row is deleted, and skips ids of zero
					// or less.
					if (int.Parse(datasetContrapartida.Rows[i]["record_id", DataRowVersion.Original].ToString()) > 0)
					{
						string comm = ("DELETE FROM contrapartida WHERE record_id=" + datasetContrapartida.Rows[i]["record_id", DataRowVersion.Original]);
						x.Add(comm);
					}
				}
			}
			// Returns the statements in row order, possibly as an empty list.
			return x;
		}
    }
}
