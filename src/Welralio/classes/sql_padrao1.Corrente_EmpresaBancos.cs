/*
 * Turns the pending edits in two typed DataTables into SQL command strings, one statement per
 * changed row, for the corrente and empresa_bancos tables. Both methods walk the rows in order and
 * work the same way. Unchanged rows are skipped. Added or Modified rows become an INSERT when
 * record_id is zero or less, and an UPDATE keyed on record_id otherwise. Deleted rows become a
 * DELETE keyed on the original record_id. Every value is written into the SQL text as a literal,
 * with text wrapped in single quotes and embedded quotes doubled. Nothing is executed here, so the
 * caller must take the lists before AcceptChanges runs, because that call resets every row state
 * and drops deleted rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using dataset.dts1;
using dataset.dts2;
using dataset.dts3;
using System.Data;
using dataset.dts0;

namespace Welralio.classes
{
    public partial class sql_padrao1
    {
        /// <summary>
        /// Builds the statement list for a corrente table. Each row gives at most one statement, so
        /// the list never holds more entries than Rows.Count, and an empty table or one with only
        /// Unchanged rows returns an empty list. Statements follow the row order of the table, not
        /// any order of inserts before updates or deletes.
        /// </summary>
        public System.Collections.Generic.List<string> UpdateCorrente(correnteDataTable datasetCorrente)
        {
            // Filled in row order and handed back to the caller, who is responsible for running
            // the statements.
            System.Collections.Generic.List<string> sqlUpdateCorrente = new System.Collections.Generic.List<string>();
            // Indexing over Rows also visits rows marked Deleted, because DataTable keeps them in
            // the collection until AcceptChanges.
            for (int i = 0; i < datasetCorrente.Rows.Count; i++)
            {
                // The Deleted test has to come first. Reading a current field of a deleted row
                // throws DeletedRowInaccessibleException, which is why the delete branch reads
                // only the Original version.
                if (datasetCorrente.Rows[i].RowState != System.Data.DataRowState.Deleted)
                {
                    // Unchanged rows produce no statement, so only Added and Modified rows reach
                    // the insert-or-update choice below.
                    if (datasetCorrente.Rows[i].RowState != System.Data.DataRowState.Unchanged)
                    {
                        // The explicit cast unboxes, so record_id must hold a boxed long; DBNull
                        // or another numeric type throws InvalidCastException. A value of zero or
                        // less is taken as a row not yet in the database, and a positive value as
                        // an existing key.
                        if ((long)datasetCorrente.Rows[i]["record_id"] <= 0)
                        {//Insert
                            // The column list leaves out record_id, so the database supplies it,
                            // and the 29 values below must stay in exactly the same order as these
                            // 29 column names. Empty fields take defaults: 0 for numbers, FALSE
                            // for status and contra, TRUE for situacao, '' for text, Now() for
                            // data and lancamento, and the application clock's current time as
                            // 'HH:mm' for hora. For valor and cartao, dots are removed and the
                            // comma becomes a dot, so a string such as 1.234,56 is written as
                            // 1234.56. That conversion expects the value to print in comma-decimal
                            // form.
                            string strInsert = @"INSERT INTO corrente " +
                            " ( empresa_id, historico_id, valor, data, status, complemento, caixa_id, auxiliar_conta, diversos_id, auxiliar_centrocusto, historico, hora, nome_conta, lancamento, numero, tipo, numero_banco, cartao, " +
                            " operacao, convenio_id, pedido, contra, situacao, titulo, baixa, nrocomum, nota, uso, modelo_nota) " +
                            " VALUES ( " + String.Join(",", new string[] {
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["empresa_id"].ToString())?"0":datasetCorrente.Rows[i]["empresa_id"].ToString()),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["historico_id"].ToString())?"0":datasetCorrente.Rows[i]["historico_id"].ToString()),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["valor"].ToString())?"0":datasetCorrente.Rows[i]["valor"].ToString().Replace(".","").Replace(",",".")),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["data"].ToString())?"Now()":"'" + datasetCorrente.Rows[i]["data"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["status"].ToString())?"FALSE":datasetCorrente.Rows[i]["status"].ToString()),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["complemento"].ToString())?"''":"'" + datasetCorrente.Rows[i]["complemento"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["caixa_id"].ToString())?"0":datasetCorrente.Rows[i]["caixa_id"].ToString()),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["auxiliar_conta"].ToString())?"0":datasetCorrente.Rows[i]["auxiliar_conta"].ToString()),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["diversos_id"].ToString())?"0":datasetCorrente.Rows[i]["diversos_id"].ToString()),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["auxiliar_centrocusto"].ToString())?"0":datasetCorrente.Rows[i]["auxiliar_centrocusto"].ToString()),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["historico"].ToString())?"''":"'" + datasetCorrente.Rows[i]["historico"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["hora"].ToString())?"'" + DateTime.Now.ToString("HH:mm") + "'":"'" + datasetCorrente.Rows[i]["hora"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["nome_conta"].ToString())?"''":"'" + datasetCorrente.Rows[i]["nome_conta"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["lancamento"].ToString())?"Now()":"'" + datasetCorrente.Rows[i]["lancamento"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["numero"].ToString())?"0":datasetCorrente.Rows[i]["numero"].ToString()),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["tipo"].ToString())?"0":datasetCorrente.Rows[i]["tipo"].ToString()),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["numero_banco"].ToString())?"0":datasetCorrente.Rows[i]["numero_banco"].ToString()),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["cartao"].ToString())?"0":datasetCorrente.Rows[i]["cartao"].ToString().Replace(".","").Replace(",",".")),

                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["operacao"].ToString())?"0":datasetCorrente.Rows[i]["operacao"].ToString()),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["convenio_id"].ToString())?"0":datasetCorrente.Rows[i]["convenio_id"].ToString()),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["pedido"].ToString())?"0":datasetCorrente.Rows[i]["pedido"].ToString()),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["contra"].ToString())?"FALSE":datasetCorrente.Rows[i]["contra"].ToString()),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["situacao"].ToString())?"TRUE":datasetCorrente.Rows[i]["situacao"].ToString()),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["titulo"].ToString())?"0":datasetCorrente.Rows[i]["titulo"].ToString()),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["baixa"].ToString())?"0":datasetCorrente.Rows[i]["baixa"].ToString()),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["nrocomum"].ToString())?"0":datasetCorrente.Rows[i]["nrocomum"].ToString()),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["nota"].ToString())?"0":datasetCorrente.Rows[i]["nota"].ToString()),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["uso"].ToString())?"0":datasetCorrente.Rows[i]["uso"].ToString()),
                                                   (string.IsNullOrEmpty(datasetCorrente.Rows[i]["modelo_nota"].ToString())?"0":datasetCorrente.Rows[i]["modelo_nota"].ToString())
                                                  }) + ")";
                            // One INSERT per new row. Nothing here sends it to the database or
                            // writes the generated key back into the row.
                            sqlUpdateCorrente.Add(strInsert);
                        }
                        else
                        {//Update
                            // Every one of the 29 columns is rewritten, not just the changed ones,
                            // using the same defaults as the insert. A field cleared in the row
                            // therefore stores 0, FALSE, TRUE, '', Now() or the current time, and
                            // never NULL. The WHERE clause uses the current record_id, which the
                            // earlier check has proven to be above zero.
                            String strUpdate = @"UPDATE corrente SET " +
                            " empresa_id = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["empresa_id"].ToString()) ? "0" : datasetCorrente.Rows[i]["empresa_id"].ToString()) +
                            ", historico_id = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["historico_id"].ToString()) ? "0" : datasetCorrente.Rows[i]["historico_id"].ToString()) +
                            ", valor = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["valor"].ToString()) ? "0" : datasetCorrente.Rows[i]["valor"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", data = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["data"].ToString()) ? "Now()" : "'" + datasetCorrente.Rows[i]["data"].ToString().Replace("'", "''") + "'") +
                            ", status = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["status"].ToString()) ? "FALSE" : datasetCorrente.Rows[i]["status"].ToString()) +
                            ", complemento = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["complemento"].ToString()) ? "''" : "'" + datasetCorrente.Rows[i]["complemento"].ToString().Replace("'", "''") + "'") +
                            ", caixa_id = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["caixa_id"].ToString()) ? "0" : datasetCorrente.Rows[i]["caixa_id"].ToString()) +
                            ", auxiliar_conta = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["auxiliar_conta"].ToString()) ? "0" : datasetCorrente.Rows[i]["auxiliar_conta"].ToString()) +
                            ", diversos_id = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["diversos_id"].ToString()) ? "0" : datasetCorrente.Rows[i]["diversos_id"].ToString()) +
                            ", auxiliar_centrocusto = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["auxiliar_centrocusto"].ToString()) ? "0" : datasetCorrente.Rows[i]["auxiliar_centrocusto"].ToString()) +
                            ", historico = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["historico"].ToString()) ? "''" : "'" + datasetCorrente.Rows[i]["historico"].ToString().Replace("'", "''") + "'") +
                            ", hora = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["hora"].ToString()) ? "'" + DateTime.Now.ToString("HH:mm") + "'" : "'" + datasetCorrente.Rows[i]["hora"].ToString().Replace("'", "''") + "'") +
                            ", nome_conta = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["nome_conta"].ToString()) ? "''" : "'" + datasetCorrente.Rows[i]["nome_conta"].ToString().Replace("'", "''") + "'") +
                            ", lancamento = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["lancamento"].ToString()) ? "Now()" : "'" + datasetCorrente.Rows[i]["lancamento"].ToString().Replace("'", "''") + "'") +
                            ", numero = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["numero"].ToString()) ? "0" : datasetCorrente.Rows[i]["numero"].ToString()) +
                            ", tipo = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["tipo"].ToString()) ? "0" : datasetCorrente.Rows[i]["tipo"].ToString()) +
                            ", numero_banco = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["numero_banco"].ToString()) ? "0" : datasetCorrente.Rows[i]["numero_banco"].ToString()) +
                            ", cartao = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["cartao"].ToString()) ? "0" : datasetCorrente.Rows[i]["cartao"].ToString().Replace(".", "").Replace(",", ".")) +
                            ", operacao = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["operacao"].ToString()) ? "0" : datasetCorrente.Rows[i]["operacao"].ToString()) +
                            ", convenio_id = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["convenio_id"].ToString()) ? "0" : datasetCorrente.Rows[i]["convenio_id"].ToString()) +
                            ", pedido = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["pedido"].ToString()) ? "0" : datasetCorrente.Rows[i]["pedido"].ToString()) +
                            ", contra = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["contra"].ToString()) ? "FALSE" : datasetCorrente.Rows[i]["contra"].ToString()) +
                            ", situacao = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["situacao"].ToString()) ? "TRUE" : datasetCorrente.Rows[i]["situacao"].ToString()) +
                            ", titulo = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["titulo"].ToString()) ? "0" : datasetCorrente.Rows[i]["titulo"].ToString()) +
                            ", baixa = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["baixa"].ToString()) ? "0" : datasetCorrente.Rows[i]["baixa"].ToString()) +
                            ", nrocomum = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["nrocomum"].ToString()) ? "0" : datasetCorrente.Rows[i]["nrocomum"].ToString()) +
                            ", nota = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["nota"].ToString()) ? "0" : datasetCorrente.Rows[i]["nota"].ToString()) +
                            ", uso = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["uso"].ToString()) ? "0" : datasetCorrente.Rows[i]["uso"].ToString()) +
                            ", modelo_nota = " + (string.IsNullOrEmpty(datasetCorrente.Rows[i]["modelo_nota"].ToString()) ? "0" : datasetCorrente.Rows[i]["modelo_nota"].ToString()) +
                            " WHERE record_id =" + datasetCorrente.Rows[i]["record_id"].ToString();
                            // The UPDATE is queued in the same position the row holds in the
                            // table.
                            sqlUpdateCorrente.Add(strUpdate);
                        }
                    }
                }
                else
                {//Delete
                    // Deleted rows expose only their Original values, so record_id is read from
                    // that version. An Added row that is then deleted is removed from the table
                    // outright and never reaches this branch, so every row here has an Original
                    // version. The id must fit in an Int32 for int.Parse. A row whose original id
                    // is zero or less produces no DELETE.
                    if (int.Parse(datasetCorrente.Rows[i]["record_id", System.Data.DataRowVersion.Original].ToString()) > 0)
                    {
                        // The key comes from the Original version, so it matches the row as it was
                        // loaded, even if record_id was edited before the delete.
                        String strDelete = "DELETE FROM corrente WHERE record_id=" + datasetCorrente.Rows[i]["record_id", System.Data.DataRowVersion.Original].ToString() + "";
                        // Deletes are queued alongside inserts and updates in row order. A row is
                        // never deleted before it is processed.
                        sqlUpdateCorrente.Add(strDelete);
                    }
                }
            }
            // The list can be empty. Even then it is a new list, never null.
            return sqlUpdateCorrente;
        }
        /// <summary>
        /// Works through an empresa_bancos table with the same insert, update and delete rules as
        /// UpdateCorrente. The column set is different, and so are the defaults: most fields here
        /// are quoted text. Rows, order of output and empty input behave exactly as in that method.
        /// </summary>
        public System.Collections.Generic.List<string> UpdateEmpresaBancos(empresa_bancosDataTable datasetEmpresa_bancos)
        {
            // Holds statements in the same order as the table rows.
            System.Collections.Generic.List<string> sqlUpdateEmpresaBancos = new System.Collections.Generic.List<string>();

            // Deleted rows are still in Rows at this point, so they get visited too.
            for (int i = 0; i < datasetEmpresa_bancos.Rows.Count; i++)
            {
                // The Deleted check comes first, because reading a current value of a deleted row
                // would throw.
                if (datasetEmpresa_bancos.Rows[i].RowState != System.Data.DataRowState.Deleted)
                {
                    // Added and Modified rows pass this check. Unchanged rows give no statement.
                    if (datasetEmpresa_bancos.Rows[i].RowState != System.Data.DataRowState.Unchanged)
                    {
                        // Convert.ToInt32 accepts any numeric type stored in record_id, unlike the
                        // unboxing cast in UpdateCorrente. A DBNull value still throws
                        // InvalidCastException. Zero or less means insert, and a positive value
                        // means update.
                        if (System.Convert.ToInt32(datasetEmpresa_bancos.Rows[i]["record_id"]) <= 0)
                        {//Insert
                            // The column list leaves out record_id and names 22 columns, and the
                            // 22 values must stay in the same order. Text columns from banco
                            // through dac_agencia, operacao among them, are quoted with single
                            // quotes doubled, and default to '' when empty. empresa_id,
                            // carteira_id, modalidade_conta and auxiliar default to 0, and
                            // emite_boleto defaults to FALSE. Numeric and boolean values are
                            // written unquoted, as their ToString text.
                            String strInsert = @"INSERT INTO empresa_bancos " +
                            " ( empresa_id, banco, agencia, conta, especie, aceite, carteira, documento, nosso_numero, instrucoes, seu_numero, " +
                            "  cedente, operacao, local, dac_conta, dac_banco, cheque, dac_agencia, carteira_id, modalidade_conta, auxiliar, emite_boleto )" +
                            " VALUES ( " + string.Join(",", new string[] {
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["empresa_id"].ToString())?"0":datasetEmpresa_bancos.Rows[i]["empresa_id"].ToString()),
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["banco"].ToString())?"''":"'" + datasetEmpresa_bancos.Rows[i]["banco"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["agencia"].ToString())?"''":"'" + datasetEmpresa_bancos.Rows[i]["agencia"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["conta"].ToString())?"''":"'" + datasetEmpresa_bancos.Rows[i]["conta"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["especie"].ToString())?"''":"'" + datasetEmpresa_bancos.Rows[i]["especie"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["aceite"].ToString())?"''":"'" + datasetEmpresa_bancos.Rows[i]["aceite"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["carteira"].ToString())?"''":"'" + datasetEmpresa_bancos.Rows[i]["carteira"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["documento"].ToString())?"''":"'" + datasetEmpresa_bancos.Rows[i]["documento"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["nosso_numero"].ToString())?"''":"'" + datasetEmpresa_bancos.Rows[i]["nosso_numero"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["instrucoes"].ToString())?"''":"'" + datasetEmpresa_bancos.Rows[i]["instrucoes"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["seu_numero"].ToString())?"''":"'" + datasetEmpresa_bancos.Rows[i]["seu_numero"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["cedente"].ToString())?"''":"'" + datasetEmpresa_bancos.Rows[i]["cedente"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["operacao"].ToString())?"''":"'" + datasetEmpresa_bancos.Rows[i]["operacao"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["local"].ToString())?"''":"'" + datasetEmpresa_bancos.Rows[i]["local"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["dac_conta"].ToString())?"''":"'" + datasetEmpresa_bancos.Rows[i]["dac_conta"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["dac_banco"].ToString())?"''":"'" + datasetEmpresa_bancos.Rows[i]["dac_banco"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["cheque"].ToString())?"''":"'" + datasetEmpresa_bancos.Rows[i]["cheque"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["dac_agencia"].ToString())?"''":"'" + datasetEmpresa_bancos.Rows[i]["dac_agencia"].ToString().Replace("'","''") + "'"),
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["carteira_id"].ToString())?"0":datasetEmpresa_bancos.Rows[i]["carteira_id"].ToString()),
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["modalidade_conta"].ToString())?"0":datasetEmpresa_bancos.Rows[i]["modalidade_conta"].ToString()),
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["auxiliar"].ToString())?"0":datasetEmpresa_bancos.Rows[i]["auxiliar"].ToString()),
                                                   (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["emite_boleto"].ToString())?"FALSE":datasetEmpresa_bancos.Rows[i]["emite_boleto"].ToString())
                                                  }) + ")";
                            // The INSERT is queued. The key the database assigns is not read back
                            // here.
                            sqlUpdateEmpresaBancos.Add(strInsert);
                        }
                        else
                        {//Update
                            // All 22 columns are rewritten with the same defaults as the insert,
                            // so an empty field overwrites the stored value instead of leaving it
                            // as it was. The row is matched on its current record_id.
                            String strUpdate = @"UPDATE empresa_bancos SET " +
                            " empresa_id = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["empresa_id"].ToString()) ? "0" : datasetEmpresa_bancos.Rows[i]["empresa_id"].ToString()) +
                            ", banco = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["banco"].ToString()) ? "''" : "'" + datasetEmpresa_bancos.Rows[i]["banco"].ToString().Replace("'", "''") + "'") +
                            ", agencia = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["agencia"].ToString()) ? "''" : "'" + datasetEmpresa_bancos.Rows[i]["agencia"].ToString().Replace("'", "''") + "'") +
                            ", conta = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["conta"].ToString()) ? "''" : "'" + datasetEmpresa_bancos.Rows[i]["conta"].ToString().Replace("'", "''") + "'") +
                            ", especie = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["especie"].ToString()) ? "''" : "'" + datasetEmpresa_bancos.Rows[i]["especie"].ToString().Replace("'", "''") + "'") +
                            ", aceite = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["aceite"].ToString()) ? "''" : "'" + datasetEmpresa_bancos.Rows[i]["aceite"].ToString().Replace("'", "''") + "'") +
                            ", carteira = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["carteira"].ToString()) ? "''" : "'" + datasetEmpresa_bancos.Rows[i]["carteira"].ToString().Replace("'", "''") + "'") +
                            ", documento = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["documento"].ToString()) ? "''" : "'" + datasetEmpresa_bancos.Rows[i]["documento"].ToString().Replace("'", "''") + "'") +
                            ", nosso_numero = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["nosso_numero"].ToString()) ? "''" : "'" + datasetEmpresa_bancos.Rows[i]["nosso_numero"].ToString().Replace("'", "''") + "'") +
                            ", instrucoes = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["instrucoes"].ToString()) ? "''" : "'" + datasetEmpresa_bancos.Rows[i]["instrucoes"].ToString().Replace("'", "''") + "'") +
                            ", seu_numero = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["seu_numero"].ToString()) ? "''" : "'" + datasetEmpresa_bancos.Rows[i]["seu_numero"].ToString().Replace("'", "''") + "'") +
                            ", cedente = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["cedente"].ToString()) ? "''" : "'" + datasetEmpresa_bancos.Rows[i]["cedente"].ToString().Replace("'", "''") + "'") +
                            ", operacao = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["operacao"].ToString()) ? "''" : "'" + datasetEmpresa_bancos.Rows[i]["operacao"].ToString().Replace("'", "''") + "'") +
                            ", local = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["local"].ToString()) ? "''" : "'" + datasetEmpresa_bancos.Rows[i]["local"].ToString().Replace("'", "''") + "'") +
                            ", dac_conta = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["dac_conta"].ToString()) ? "''" : "'" + datasetEmpresa_bancos.Rows[i]["dac_conta"].ToString().Replace("'", "''") + "'") +
                            ", dac_banco = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["dac_banco"].ToString()) ? "''" : "'" + datasetEmpresa_bancos.Rows[i]["dac_banco"].ToString().Replace("'", "''") + "'") +
                            ", cheque = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["cheque"].ToString()) ? "''" : "'" + datasetEmpresa_bancos.Rows[i]["cheque"].ToString().Replace("'", "''") + "'") +
                            ", dac_agencia = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["dac_agencia"].ToString()) ? "''" : "'" + datasetEmpresa_bancos.Rows[i]["dac_agencia"].ToString().Replace("'", "''") + "'") +
                            ", carteira_id = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["carteira_id"].ToString()) ? "0" : datasetEmpresa_bancos.Rows[i]["carteira_id"].ToString()) +
                            ", modalidade_conta = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["modalidade_conta"].ToString()) ? "0" : datasetEmpresa_bancos.Rows[i]["modalidade_conta"].ToString()) +
                            ", auxiliar = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["auxiliar"].ToString()) ? "0" : datasetEmpresa_bancos.Rows[i]["auxiliar"].ToString()) +
                            ", emite_boleto = " + (string.IsNullOrEmpty(datasetEmpresa_bancos.Rows[i]["emite_boleto"].ToString()) ? "FALSE" : datasetEmpresa_bancos.Rows[i]["emite_boleto"].ToString()) +
                            " WHERE record_id =" + datasetEmpresa_bancos.Rows[i]["record_id"].ToString();
                            // The UPDATE is queued in row order.
                            sqlUpdateEmpresaBancos.Add(strUpdate);
                        }
                    }
                }
                else
                {//Delete
                    // Only the Original version of a deleted row can be read, and rows that were
                    // added and then deleted are already gone from the table. The original id must
                    // parse as an Int32, and a DELETE is written only when it is greater than
                    // zero.
                    if (int.Parse(datasetEmpresa_bancos.Rows[i]["record_id", System.Data.DataRowVersion.Original].ToString()) > 0)
                    {
                        // The original key is used, so the statement targets the row as it stood
                        // when it was loaded.
                        String strDelete = "DELETE FROM empresa_bancos WHERE record_id=" + datasetEmpresa_bancos.Rows[i]["record_id", System.Data.DataRowVersion.Original].ToString() + "";
                        // Deletes are queued in with inserts and updates, following the row order.
                        sqlUpdateEmpresaBancos.Add(strDelete);
                    }
                }
            }
            // The list is returned unexecuted. The row states stay untouched, so calling this
            // again before AcceptChanges produces the same statements.
            return sqlUpdateEmpresaBancos;
        }


    }

}
