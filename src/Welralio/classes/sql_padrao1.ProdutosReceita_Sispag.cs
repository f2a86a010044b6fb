/*
 * Turns the pending changes in two typed DataTables, produtos_receita and sispag, into lists of
 * SQL command strings, one command per changed row, without running any of them. Each Update
 * method walks the rows by index and reads each row's RowState. Added or modified rows with a
 * record_id of zero or less become an INSERT, other added or modified rows become an UPDATE,
 * deleted rows with a positive original record_id become a DELETE, and unchanged rows produce
 * nothing. Values are written into the SQL as literals: text is quoted with inner single quotes
 * doubled, decimals go through DecimalInvarianteSql, and empty values are replaced by fixed
 * defaults.
 */
using dataset; using System; using System.Collections.Generic; using System.Linq; using System.Windows.Forms;
namespace Welralio.classes {
    public partial class sql_padrao1 {
        /// <summary>
        /// Returns the commands in the same order as the rows in the table's Rows collection, so an
        /// empty table or one with no pending changes gives an empty list. Nothing here calls
        /// AcceptChanges, so the table keeps its row states after the call.
        /// </summary>
        public List<string> UpdateProdutos_receita(dts4.produtos_receitaDataTable datasetProdutos_receita) {
            List<string> lista1 = new List<string>();
            // Deleted rows stay in Rows until AcceptChanges, so the loop also reaches them. They
            // must be caught by the first test, because reading a current-version column of a
            // deleted row throws; that is why the else branch reads DataRowVersion.Original
            // instead.
            for (int i = 0; i < datasetProdutos_receita.Rows.Count; i++) {
                //QUANDO O STATUS DA LINHA FOR INSERIDO / ALTERADO / EXCLUIDO ELE EXECUTA O IF CORRESPONDENTE AO STATUS DELA
                if (((System.Data.DataRow)datasetProdutos_receita.Rows[i]).RowState != System.Data.DataRowState.Deleted) {
                    // After the Deleted test, the states left here are Added and Modified.
                    // Detached rows are never in Rows, so they cannot reach this branch.
                    if (((System.Data.DataRow)datasetProdutos_receita.Rows[i]).RowState != System.Data.DataRowState.Unchanged){
                        // A record_id of zero or less means the row has no stored counterpart, so
                        // it gets an INSERT even if its state is Modified. A DBNull record_id
                        // makes Convert.ToInt32 throw rather than being treated as zero. record_id
                        // is left out of the column list, and the values array must keep the same
                        // order as that list. A null or DBNull field gives an empty ToString, so
                        // the defaults apply: empresa_id 0, unidade 0, tipo 1, text ''. For
                        // example, a codigo of O'Brien is written as 'O''Brien'.
                        if (Convert.ToInt32(datasetProdutos_receita.Rows[i]["record_id"]) <= 0){
                            //comando para insercao (insert into)
                            string comandoINSERT = "INSERT INTO produtos_receita " +
                                " (empresa_id, codigo, componente, unidade, tipo, quantidade, custo, observacao) " +
                                " VALUES ( " +
                                String.Join(",", new string[] {
                                    String.IsNullOrEmpty(datasetProdutos_receita.Rows[i]["empresa_id"].ToString()) ? "0" : datasetProdutos_receita.Rows[i]["empresa_id"].ToString(),
                                    String.IsNullOrEmpty(datasetProdutos_receita.Rows[i]["codigo"].ToString()) ? "''" : "'" + datasetProdutos_receita.Rows[i]["codigo"].ToString().Replace("'", "''") + "'",
                                    String.IsNullOrEmpty(datasetProdutos_receita.Rows[i]["componente"].ToString()) ? "''" : "'" + datasetProdutos_receita.Rows[i]["componente"].ToString().Replace("'", "''") + "'",
                                    String.IsNullOrEmpty(datasetProdutos_receita.Rows[i]["unidade"].ToString()) ? "0" : datasetProdutos_receita.Rows[i]["unidade"].ToString(),
                                    String.IsNullOrEmpty(datasetProdutos_receita.Rows[i]["tipo"].ToString()) ? "1" : datasetProdutos_receita.Rows[i]["tipo"].ToString(),
                                    String.IsNullOrEmpty(datasetProdutos_receita.Rows[i]["quantidade"].ToString()) ? "0" : DecimalInvarianteSql(datasetProdutos_receita.Rows[i]["quantidade"]),
                                    String.IsNullOrEmpty(datasetProdutos_receita.Rows[i]["custo"].ToString()) ? "0" : DecimalInvarianteSql(datasetProdutos_receita.Rows[i]["custo"]),
                                    String.IsNullOrEmpty(datasetProdutos_receita.Rows[i]["observacao"].ToString()) ? "''" : "'" + datasetProdutos_receita.Rows[i]["observacao"].ToString().Replace("'", "''") + "'" }) +
                                ")";
                            // An INSERT does not write an id back into the row, so after this the
                            // row still has its non-positive record_id.
                            lista1.Add(comandoINSERT);
                        //comando para atualizar postgre (update)
                        } else {
                            // Sets all eight columns from the row's current values, using the same
                            // defaults as the INSERT. A field cleared in the grid is therefore
                            // stored as 0, 1 or '' rather than NULL. The WHERE clause uses the
                            // current record_id, which is positive on this path.
                            string updatestring = " UPDATE produtos_receita SET " +
                                " empresa_id = " + ( String.IsNullOrEmpty(datasetProdutos_receita.Rows[i]["empresa_id"].ToString()) ? "0" : datasetProdutos_receita.Rows[i]["empresa_id"].ToString() ) +
                                ", codigo = " + ( String.IsNullOrEmpty(datasetProdutos_receita.Rows[i]["codigo"].ToString()) ? "''" : "'" + datasetProdutos_receita.Rows[i]["codigo"].ToString().Replace("'", "''") + "'" ) +
                                ", componente = " + ( String.IsNullOrEmpty(datasetProdutos_receita.Rows[i]["componente"].ToString()) ? "''" : "'" + datasetProdutos_receita.Rows[i]["componente"].ToString().Replace("'", "''") + "'" ) +
                                ", unidade = " + ( String.IsNullOrEmpty(datasetProdutos_receita.Rows[i]["unidade"].ToString()) ? "0" : datasetProdutos_receita.Rows[i]["unidade"].ToString() ) +
                                ", tipo = " + ( String.IsNullOrEmpty(datasetProdutos_receita.Rows[i]["tipo"].ToString()) ? "1" : datasetProdutos_receita.Rows[i]["tipo"].ToString() ) +
                                ", quantidade = " + ( String.IsNullOrEmpty(datasetProdutos_receita.Rows[i]["quantidade"].ToString()) ? "0" : DecimalInvarianteSql(datasetProdutos_receita.Rows[i]["quantidade"]) ) +
                                ", custo = " + ( String.IsNullOrEmpty(datasetProdutos_receita.Rows[i]["custo"].ToString()) ? "0" : DecimalInvarianteSql(datasetProdutos_receita.Rows[i]["custo"]) ) +
                                ", observacao = " + ( String.IsNullOrEmpty(datasetProdutos_receita.Rows[i]["observacao"].ToString()) ? "''" : "'" + datasetProdutos_receita.Rows[i]["observacao"].ToString().Replace("'", "''") + "'" ) +
                                " WHERE " + "record_id = " + datasetProdutos_receita.Rows[i]["record_id"].ToString();
                            // Only one UPDATE is added per row, whichever columns actually
                            // changed.
                            lista1.Add(updatestring);
                        }
                    }
                //comando para deletar do postgre o registro excluido
                } else {
                    // Original is the only readable version of a deleted row. An original
                    // record_id of zero or less means the row was added and removed before it was
                    // ever stored, so no DELETE is added. Here int.Parse reads the value's text,
                    // unlike the Convert.ToInt32 call used for the insert test.
                    if (int.Parse(datasetProdutos_receita.Rows[i]["record_id", System.Data.DataRowVersion.Original].ToString()) > 0) {
                        // The id is written into the command as plain digits. Only the record_id
                        // decides which row is removed.
                        string comandoDELETE = "DELETE FROM produtos_receita WHERE record_id=" + datasetProdutos_receita.Rows[i]["record_id", System.Data.DataRowVersion.Original].ToString();
                        lista1.Add(comandoDELETE);
                    }
                }
            }
            // This list may contain INSERT, UPDATE and DELETE commands mixed together in row
            // order, not grouped by kind.
            return lista1;
        }

        /// <summary>
        /// Same rule as UpdateProdutos_receita, applied to the 26 sispag columns. Here record_id is
        /// tested as a 64-bit value for the insert decision.
        /// </summary>
        public List<string> UpdateSispag(dts4.sispagDataTable datasetSispag) {
            List<string> lista1 = new List<string>();
            // Deleted rows are reached here too and are sent to the Original-version branch, as in
            // the loop above.
            for (int i = 0; i < datasetSispag.Rows.Count; i++) {
                //QUANDO O STATUS DA LINHA FOR INSERIDO / ALTERADO / EXCLUIDO ELE EXECUTA O IF CORRESPONDENTE AO STATUS DELA
                if (((System.Data.DataRow)datasetSispag.Rows[i]).RowState != System.Data.DataRowState.Deleted) {
                    // Only Added and Modified rows get past this test. Unchanged rows add no
                    // command.
                    if (((System.Data.DataRow)datasetSispag.Rows[i]).RowState != System.Data.DataRowState.Unchanged){
                        // The values follow the column list one by one. Empty date fields
                        // (vencimento, data) become Now(), unquoted, so the database fills in its
                        // own time when the command runs. Non-empty dates are quoted using
                        // DateTime.ToString in the current culture, so the database must accept
                        // that text. The flags pendente, retorno_erro and baixado are written
                        // unquoted as True or False, defaulting to False. Numeric fields remessa,
                        // titulo and cliente_id default to 0, and text fields default to ''.
                        if ((Convert.ToInt64(datasetSispag.Rows[i]["record_id"]) <= 0L)) {
                            //comando para insercao (insert into)
                            string comandoINSERT = "INSERT INTO sispag " +
                                " (empresa_id, nome, vencimento, valor, remessa, data, tipo, modelo, banco, agencia, conta, acrescimo, desconto, valor_pago, pendente, retorno_erro, baixado, ocorrencia, titulo, cliente_id, nosso_numero, linha_digitavel, codigo_barra, carteira, ag_codcedente, codigo_barra_num) " +
                                " VALUES ( " +
                                String.Join(",", new string[] {
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["empresa_id"].ToString()) ? "0" : datasetSispag.Rows[i]["empresa_id"].ToString(),
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["nome"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["nome"].ToString().Replace("'", "''") + "'",
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["vencimento"].ToString()) ? "Now()" : "'" + datasetSispag.Rows[i]["vencimento"].ToString() + "'",
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["valor"].ToString()) ? "0" : DecimalInvarianteSql(datasetSispag.Rows[i]["valor"]),
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["remessa"].ToString()) ? "0" : datasetSispag.Rows[i]["remessa"].ToString(),
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["data"].ToString()) ? "Now()" : "'" + datasetSispag.Rows[i]["data"].ToString() + "'",
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["tipo"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["tipo"].ToString().Replace("'", "''") + "'",
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["modelo"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["modelo"].ToString().Replace("'", "''") + "'",
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["banco"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["banco"].ToString().Replace("'", "''") + "'",
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["agencia"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["agencia"].ToString().Replace("'", "''") + "'",
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["conta"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["conta"].ToString().Replace("'", "''") + "'",
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["acrescimo"].ToString()) ? "0" : DecimalInvarianteSql(datasetSispag.Rows[i]["acrescimo"]),
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["desconto"].ToString()) ? "0" : DecimalInvarianteSql(datasetSispag.Rows[i]["desconto"]),
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["valor_pago"].ToString()) ? "0" : DecimalInvarianteSql(datasetSispag.Rows[i]["valor_pago"]),
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["pendente"].ToString()) ? "False" : datasetSispag.Rows[i]["pendente"].ToString(),
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["retorno_erro"].ToString()) ? "False" : datasetSispag.Rows[i]["retorno_erro"].ToString(),
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["baixado"].ToString()) ? "False" : datasetSispag.Rows[i]["baixado"].ToString(),
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["ocorrencia"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["ocorrencia"].ToString().Replace("'", "''") + "'",
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["titulo"].ToString()) ? "0" : datasetSispag.Rows[i]["titulo"].ToString(),
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["cliente_id"].ToString()) ? "0" : datasetSispag.Rows[i]["cliente_id"].ToString(),
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["nosso_numero"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["nosso_numero"].ToString().Replace("'", "''") + "'",
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["linha_digitavel"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["linha_digitavel"].ToString().Replace("'", "''") + "'",
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["codigo_barra"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["codigo_barra"].ToString().Replace("'", "''") + "'",
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["carteira"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["carteira"].ToString().Replace("'", "''") + "'",
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["ag_codcedente"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["ag_codcedente"].ToString().Replace("'", "''") + "'",
                                    String.IsNullOrEmpty(datasetSispag.Rows[i]["codigo_barra_num"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["codigo_barra_num"].ToString().Replace("'", "''") + "'" }) +
                                ")";
                            // As in the recipe table, record_id is not in the INSERT, and nothing
                            // here stores a new id back into the row.
                            lista1.Add(comandoINSERT);
                        //comando para atualizar postgre (update)
                        } else {
                            // Uses the same defaults as the INSERT above, including Now() for
                            // empty dates and False for empty flags. An UPDATE that clears
                            // vencimento therefore stamps the execution time instead of storing
                            // NULL. The Convert.ToString calls on literals give back the same
                            // text, so they do not change the result.
                            string updatestring = " UPDATE sispag SET " +
                                "empresa_id = " + ( (string.IsNullOrEmpty(datasetSispag.Rows[i]["empresa_id"].ToString())) ? "0" : datasetSispag.Rows[i]["empresa_id"].ToString() ) +
                                ", nome = " + ( string.IsNullOrEmpty(datasetSispag.Rows[i]["nome"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["nome"].ToString().Replace("'", "''") + "'" ) +
                                ", vencimento = " + ( string.IsNullOrEmpty(datasetSispag.Rows[i]["vencimento"].ToString()) ? Convert.ToString("Now()") : "'" + datasetSispag.Rows[i]["vencimento"].ToString() + "'" ) +
                                ", valor = " + ( (string.IsNullOrEmpty(datasetSispag.Rows[i]["valor"].ToString())) ? "0" : DecimalInvarianteSql(datasetSispag.Rows[i]["valor"]) ) +
                                ", remessa = " + ( string.IsNullOrEmpty(datasetSispag.Rows[i]["remessa"].ToString()) ? "0" : datasetSispag.Rows[i]["remessa"].ToString() ) +
                                ", data = " + ( string.IsNullOrEmpty(datasetSispag.Rows[i]["data"].ToString()) ? Convert.ToString("Now()") : "'" + datasetSispag.Rows[i]["data"].ToString() + "'" ) +
                                ", tipo = " + ( string.IsNullOrEmpty(datasetSispag.Rows[i]["tipo"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["tipo"].ToString().Replace("'", "''") + "'" ) +
                                ", modelo = " + ( string.IsNullOrEmpty(datasetSispag.Rows[i]["modelo"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["modelo"].ToString().Replace("'", "''") + "'" ) +
                                ", banco = " + ( string.IsNullOrEmpty(datasetSispag.Rows[i]["banco"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["banco"].ToString().Replace("'", "''") + "'" ) +
                                ", agencia = " + ( string.IsNullOrEmpty(datasetSispag.Rows[i]["agencia"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["agencia"].ToString().Replace("'", "''") + "'" ) +
                                ", conta = " + ( string.IsNullOrEmpty(datasetSispag.Rows[i]["conta"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["conta"].ToString().Replace("'", "''") + "'" ) +
                                ", acrescimo = " + ( (string.IsNullOrEmpty(datasetSispag.Rows[i]["acrescimo"].ToString())) ? "0" : DecimalInvarianteSql(datasetSispag.Rows[i]["acrescimo"]) ) +
                                ", desconto = " + ( (string.IsNullOrEmpty(datasetSispag.Rows[i]["desconto"].ToString())) ? "0" : DecimalInvarianteSql(datasetSispag.Rows[i]["desconto"]) ) +
                                ", valor_pago = " + ( (string.IsNullOrEmpty(datasetSispag.Rows[i]["valor_pago"].ToString())) ? "0" : DecimalInvarianteSql(datasetSispag.Rows[i]["valor_pago"]) ) +
                                ", pendente = " + ( (string.IsNullOrEmpty(datasetSispag.Rows[i]["pendente"].ToString())) ? Convert.ToString("False") : datasetSispag.Rows[i]["pendente"].ToString() ) +
                                ", retorno_erro = " + ( (string.IsNullOrEmpty(datasetSispag.Rows[i]["retorno_erro"].ToString())) ? Convert.ToString("False") : datasetSispag.Rows[i]["retorno_erro"].ToString() ) +
                                ", baixado = " + ( (string.IsNullOrEmpty(datasetSispag.Rows[i]["baixado"].ToString())) ? Convert.ToString("False") : datasetSispag.Rows[i]["baixado"].ToString() ) +
                                ", ocorrencia = " + ( string.IsNullOrEmpty(datasetSispag.Rows[i]["ocorrencia"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["ocorrencia"].ToString().Replace("'", "''") + "'" ) +
                                ", titulo = " + ( (string.IsNullOrEmpty(datasetSispag.Rows[i]["titulo"].ToString())) ? Convert.ToString("0") : datasetSispag.Rows[i]["titulo"].ToString() ) +
                                ", cliente_id = " + ( (string.IsNullOrEmpty(datasetSispag.Rows[i]["cliente_id"].ToString())) ? Convert.ToString("0") : datasetSispag.Rows[i]["cliente_id"].ToString() ) +
                                ", nosso_numero = " + ( string.IsNullOrEmpty(datasetSispag.Rows[i]["nosso_numero"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["nosso_numero"].ToString().Replace("'", "''") + "'" ) +
                                ", linha_digitavel = " + ( string.IsNullOrEmpty(datasetSispag.Rows[i]["linha_digitavel"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["linha_digitavel"].ToString().Replace("'", "''") + "'" ) +
                                ", codigo_barra = " + ( string.IsNullOrEmpty(datasetSispag.Rows[i]["codigo_barra"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["codigo_barra"].ToString().Replace("'", "''") + "'" ) +
                                ", carteira = " + ( string.IsNullOrEmpty(datasetSispag.Rows[i]["carteira"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["carteira"].ToString().Replace("'", "''") + "'" ) +
                                ", ag_codcedente = " + ( string.IsNullOrEmpty(datasetSispag.Rows[i]["ag_codcedente"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["ag_codcedente"].ToString().Replace("'", "''") + "'" ) +
                                ", codigo_barra_num = " + ( string.IsNullOrEmpty(datasetSispag.Rows[i]["codigo_barra_num"].ToString()) ? "''" : "'" + datasetSispag.Rows[i]["codigo_barra_num"].ToString().Replace("'", "''") + "'" ) +
                                " WHERE " + "record_id = " + datasetSispag.Rows[i]["record_id"].ToString();
                            // One full-row UPDATE per modified sispag row, keyed by its current
                            // record_id.
                            lista1.Add(updatestring);
                        }
                    }
                    //comando para deletar do postgre o registro excluido
                } else {
                    // Reads the Original version because the current values of a deleted row are
                    // inaccessible. Even though record_id is tested as 64-bit on the insert path,
                    // int.Parse here needs the original id to fit in a 32-bit int, or it throws
                    // OverflowException.
                    if (int.Parse(datasetSispag.Rows[i]["record_id", System.Data.DataRowVersion.Original].ToString()) > 0) {
                        // The DELETE is keyed only by record_id, so the row's other columns have
                        // no effect on which row is removed.
                        string comandoDELETE = "DELETE FROM sispag WHERE record_id=" + datasetSispag.Rows[i]["record_id", System.Data.DataRowVersion.Original].ToString();
                        lista1.Add(comandoDELETE);
                    }
                }
            }
            // The caller receives the commands in row order. The row states remain unchanged until
            // the caller accepts the changes.
            return lista1;
        }

        /// <summary>
        /// Formats a decimal with the invariant culture so the SQL always uses a dot as the decimal
        /// separator. For example, 1234,5 under a comma-decimal culture becomes 1234.5, which keeps
        /// the comma from being read as a value separator. Callers only pass values whose ToString
        /// is non-empty, so DBNull never gets here.
        /// </summary>
        private static string DecimalInvarianteSql(object valor) {
            // Convert.ToDecimal uses the current culture if the value is a string. Unlike the
            // other conversions, this call emits no thousands separator, giving output such as
            // 1234.5.
            return Convert.ToDecimal(valor).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
