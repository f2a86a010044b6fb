/*
 * Turns the pending edits in two typed ADO.NET tables, cash movements and cost centres, into lists
 * of SQL INSERT, UPDATE and DELETE statement text. The statements are not run here, and no row's
 * state is changed. Each method walks its table's rows by index and uses the row's RowState to
 * choose between a write and a delete. For a write, record_id then decides between INSERT (zero or
 * negative id) and UPDATE (positive id). Field values are spliced into the SQL as literals, and an
 * empty or DBNull field is replaced by a fixed default for its column. Each returned list follows
 * table row order, and the two methods share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;


namespace Welralio.classes
{
    public partial class sql_padrao1
    {
        //CAIXA MOVIMENTO
        public List<string> UpdateCaixaMovimento(dataset.dts1.caixa_movimentoDataTable datasetCaixaMov)
        {
            // One statement is collected per qualifying row; the list is returned empty when no
            // row is added, modified or deleted with a positive original id.
            List<string> comandos = new List<string>();
            // The loop is index-based over Rows, which keeps rows marked Deleted until
            // AcceptChanges runs, so deletions are still visible here.
            for (int i = 0; i < datasetCaixaMov.Rows.Count; i++)
            {
                // Deleted rows go to the else branch, because reading a deleted row's current
                // version throws DeletedRowInaccessibleException; only the Original version can be
                // read there.
                if (datasetCaixaMov.Rows[i].RowState != DataRowState.Deleted)
                {
                    // Unchanged rows produce no statement, so only Added and Modified rows reach
                    // the INSERT/UPDATE choice below.
                    if (datasetCaixaMov.Rows[i].RowState != DataRowState.Unchanged)
                    {
                        // record_id, not RowState, picks INSERT or UPDATE. A row whose id is still
                        // zero or negative is inserted even if marked Modified, and a row with a
                        // positive id is updated even if marked Added. Convert.ToInt32 throws on
                        // DBNull, so every row here must hold a numeric record_id.
                        if (Convert.ToInt32(datasetCaixaMov.Rows[i]["record_id"]) <= 0)
                        {
                            // The column list and the VALUES array below must stay in the same
                            // order, one entry per column. ToString of DBNull is empty, so a null
                            // field takes the default from IsNullOrEmpty. Plain numeric fields
                            // default to 0 and are inserted unquoted. banco, agencia, conta,
                            // cheque and nosso_numero default to '0'. The other text fields
                            // default to ''. vencimento and hora default to NULL, data and
                            // datalimitedesconto to Now(), and status to FALSE. Text values have
                            // each single quote doubled, so a'b becomes 'a''b'. record_id is left
                            // out of the column list, so the placeholder id never reaches the
                            // table.
                            string sql1 = "INSERT INTO caixa_movimento " +
                             " ( " +
                             " caixa_id , " +
                             " tipo , " +
                             " vencimento , " +
                             " pedido , " +
                             " uso , " +
                             " banco , " +
                             " agencia , " +
                             " conta , " +
                             " cheque , " +
                             " parcela , " +
                             " parcelas , " +
                             " linha_digitavel , " +
                             " codigo_barra , " +
                             " juros_dia , " +
                             " nosso_numero , " +
                             " historico , " +
                             " convenio_id , " +
                             " cnpj_cic , " +
                             " valor , " +
                             " auxiliar , " +
                             " diversos_id , " +
                             " nome_conta , " +
                             " hora , " +
                             " nota , " +
                             " cupom , " +
                             " data , " +
                             " status , " +
                             " numero , " +
                             " nrocomum , " +
                             " empresa_id , " +
                             " titulo , " +
                             " nome_rede , " +
                             " nome_administradora , " +
                             " datalimitedesconto , " +
                             " percentual_titulo , " +
                             " modelo_nota, " +
                             "serie) " +
                             " VALUES ( " +
                             string.Join(",", new string[]{
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["caixa_id"].ToString()) ? "0":datasetCaixaMov.Rows[i]["caixa_id"].ToString(),
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["tipo"].ToString()) ? "0":datasetCaixaMov.Rows[i]["tipo"].ToString(),
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["vencimento"].ToString()) ? "NULL":"'"+datasetCaixaMov.Rows[i]["vencimento"].ToString()+"'",
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["pedido"].ToString()) ? "0":datasetCaixaMov.Rows[i]["pedido"].ToString(),
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["uso"].ToString()) ? "0":datasetCaixaMov.Rows[i]["uso"].ToString(),
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["banco"].ToString()) ? "'0'":"'"+datasetCaixaMov.Rows[i]["banco"].ToString().Replace("'","''")+"'",
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["agencia"].ToString()) ? "'0'":"'"+datasetCaixaMov.Rows[i]["agencia"].ToString().Replace("'","''")+"'",
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["conta"].ToString()) ? "'0'":"'"+datasetCaixaMov.Rows[i]["conta"].ToString().Replace("'","''")+"'",
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["cheque"].ToString()) ? "'0'":"'"+datasetCaixaMov.Rows[i]["cheque"].ToString().Replace("'","''")+"'",
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["parcela"].ToString()) ? "0":datasetCaixaMov.Rows[i]["parcela"].ToString(),
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["parcelas"].ToString()) ? "0":datasetCaixaMov.Rows[i]["parcelas"].ToString(),
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["linha_digitavel"].ToString()) ? "''":"'"+datasetCaixaMov.Rows[i]["linha_digitavel"].ToString().Replace("'","''")+"'",
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["codigo_barra"].ToString()) ? "''":"'"+datasetCaixaMov.Rows[i]["codigo_barra"].ToString().Replace("'","''")+"'",
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["juros_dia"].ToString()) ? "0":(datasetCaixaMov.Rows[i]["juros_dia"].ToString().Replace(".","").Replace(",",".")),
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["nosso_numero"].ToString()) ? "'0'":"'"+datasetCaixaMov.Rows[i]["nosso_numero"].ToString().Replace("'","''")+"'",
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["historico"].ToString())? "0":datasetCaixaMov.Rows[i]["historico"].ToString(),
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["convenio_id"].ToString())? "0":datasetCaixaMov.Rows[i]["convenio_id"].ToString(),
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["cnpj_cic"].ToString())? "''":"'"+datasetCaixaMov.Rows[i]["cnpj_cic"].ToString().Replace("'","''")+"'",
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["valor"].ToString()) ? "0" : datasetCaixaMov.Rows[i]["valor"].ToString().Replace(".","").Replace(",","."),
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["auxiliar"].ToString())? "0":datasetCaixaMov.Rows[i]["auxiliar"].ToString(),
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["diversos_id"].ToString())? "0":datasetCaixaMov.Rows[i]["diversos_id"].ToString(),
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["nome_conta"].ToString())? "''":"'"+datasetCaixaMov.Rows[i]["nome_conta"].ToString().Replace("'","''")+"'",
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["hora"].ToString())? "NULL":"'"+datasetCaixaMov.Rows[i]["hora"].ToString()+"'",
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["nota"].ToString()) ? "0" :datasetCaixaMov.Rows[i]["nota"].ToString(),
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["cupom"].ToString()) ? "0" : datasetCaixaMov.Rows[i]["cupom"].ToString(),
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["data"].ToString()) ? "Now()" : "'"+datasetCaixaMov.Rows[i]["data"].ToString()+"'",
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["status"].ToString()) ? "FALSE" : datasetCaixaMov.Rows[i]["status"].ToString(),
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["numero"].ToString()) ? "0" : datasetCaixaMov.Rows[i]["numero"].ToString(),
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["nrocomum"].ToString()) ? "0" : datasetCaixaMov.Rows[i]["nrocomum"].ToString(),
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["empresa_id"].ToString()) ? "0" : datasetCaixaMov.Rows[i]["empresa_id"].ToString(),
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["titulo"].ToString()) ? "0" : datasetCaixaMov.Rows[i]["titulo"].ToString(),
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["nome_rede"].ToString()) ? "''" : "'"+datasetCaixaMov.Rows[i]["nome_rede"].ToString().Replace("'","''")+"'",
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["nome_administradora"].ToString()) ? "''" : "'"+datasetCaixaMov.Rows[i]["nome_administradora"].ToString().Replace("'","''")+"'",
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["datalimitedesconto"].ToString()) ? "Now()" : "'"+datasetCaixaMov.Rows[i]["datalimitedesconto"].ToString()+"'",
                                        string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["percentual_titulo"].ToString()) ? "0" : datasetCaixaMov.Rows[i]["percentual_titulo"].ToString().Replace(".","").Replace(",","."),
                                         string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["modelo_nota"].ToString()) ? "0" : datasetCaixaMov.Rows[i]["modelo_nota"].ToString(),
                                         string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["serie"].ToString()) ? "0" : datasetCaixaMov.Rows[i]["serie"].ToString()
                                        })
                             + ")";
                            // Nothing here writes back a new record_id or calls AcceptChanges, so
                            // the row stays Added or Modified after this method returns.
                            comandos.Add(sql1);
                        }
                        else
                        {
                            // The UPDATE rewrites every column, not only the changed ones, with
                            // the same defaults and conversions as the INSERT. An empty field
                            // therefore overwrites the stored value with its default; for example,
                            // an empty hora sets hora = NULL and an empty data sets data = Now().
                            // For valor, juros_dia and percentual_titulo, dots are removed and the
                            // comma becomes a dot: "1.234,56" becomes "1234,56" and then 1234.56.
                            // Dates are quoted as the value's ToString text with no explicit
                            // format. Any column added to the INSERT list must also be added here
                            // to keep both paths in step.
                            string sql1 = "UPDATE caixa_movimento SET " +
                             " caixa_id = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["caixa_id"].ToString())) ? "0" : datasetCaixaMov.Rows[i]["caixa_id"].ToString()) + ", " +
                             " tipo = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["tipo"].ToString())) ? "0" : datasetCaixaMov.Rows[i]["tipo"].ToString()) + ", " +
                             " vencimento = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["vencimento"].ToString())) ? "NULL" : "'" + datasetCaixaMov.Rows[i]["vencimento"].ToString() + "'") + ", " +
                             " pedido = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["pedido"].ToString())) ? "0" : datasetCaixaMov.Rows[i]["pedido"].ToString()) + ", " +
                             " uso = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["uso"].ToString())) ? "0" : datasetCaixaMov.Rows[i]["uso"].ToString()) + ", " +
                             " banco = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["banco"].ToString())) ? "'0'" : "'" + datasetCaixaMov.Rows[i]["banco"].ToString().Replace("'", "''") + "'") + ", " +
                             " agencia = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["agencia"].ToString())) ? "'0'" : "'" + datasetCaixaMov.Rows[i]["agencia"].ToString().Replace("'", "''") + "'") + ", " +
                             " conta = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["conta"].ToString())) ? "'0'" : "'" + datasetCaixaMov.Rows[i]["conta"].ToString().Replace("'", "''") + "'") + ", " +
                             " cheque = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["cheque"].ToString())) ? "'0'" : "'" + datasetCaixaMov.Rows[i]["cheque"].ToString().Replace("'", "''") + "'") + ", " +
                             " parcela = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["parcela"].ToString())) ? "0" : datasetCaixaMov.Rows[i]["parcela"].ToString())+ ", " +
                             " parcelas = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["parcelas"].ToString())) ? "0" : datasetCaixaMov.Rows[i]["parcelas"].ToString()) + ", " +
                             " linha_digitavel = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["linha_digitavel"].ToString())) ? "''" : "'" + datasetCaixaMov.Rows[i]["linha_digitavel"].ToString().Replace("'", "''") + "'") + ", " +
                             " codigo_barra = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["codigo_barra"].ToString())) ? "''" : "'" + datasetCaixaMov.Rows[i]["codigo_barra"].ToString().Replace("'", "''") + "'") + ", " +
                             " juros_dia = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["juros_dia"].ToString())) ? "0" : (datasetCaixaMov.Rows[i]["juros_dia"].ToString().Replace(".","").Replace(",","."))) + ", " +
                             " nosso_numero = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["nosso_numero"].ToString())) ? "'0'" : "'" + datasetCaixaMov.Rows[i]["nosso_numero"].ToString().Replace("'", "''") + "'") + ", " +
                             " historico = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["historico"].ToString())) ? "0" : datasetCaixaMov.Rows[i]["historico"].ToString()) + ", " +
                             " convenio_id = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["convenio_id"].ToString())) ? "0" : datasetCaixaMov.Rows[i]["convenio_id"].ToString()) + ", " +
                             " cnpj_cic = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["cnpj_cic"].ToString())) ? "''" : "'" + datasetCaixaMov.Rows[i]["cnpj_cic"].ToString().Replace("'", "''") + "'") + ", " +
                             " valor = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["valor"].ToString())) ? "0" : (datasetCaixaMov.Rows[i]["valor"].ToString().Replace(".","").Replace(",","."))) + ", " +
                             " auxiliar = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["auxiliar"].ToString())) ? "0" : datasetCaixaMov.Rows[i]["auxiliar"].ToString()) + ", " +
                             " diversos_id = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["diversos_id"].ToString())) ? "0" : datasetCaixaMov.Rows[i]["diversos_id"].ToString()) + ", " +
                             " nome_conta = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["nome_conta"].ToString())) ? "''" : "'" + datasetCaixaMov.Rows[i]["nome_conta"].ToString().Replace("'", "''") + "'") + ", " +
                             " hora = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["hora"].ToString())) ? "NULL" : "'" + datasetCaixaMov.Rows[i]["hora"].ToString() + "'") + ", " +
                             " nota = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["nota"].ToString())) ? "0" : datasetCaixaMov.Rows[i]["nota"].ToString()) + ", " +
                             " cupom = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["cupom"].ToString())) ? "0" : datasetCaixaMov.Rows[i]["cupom"].ToString()) + ", " +
                             " data = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["data"].ToString())) ? "Now()" : "'" + datasetCaixaMov.Rows[i]["data"].ToString() + "'") + ", " +
                             " status = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["status"].ToString())) ? "FALSE" : datasetCaixaMov.Rows[i]["status"].ToString()) + ", " +
                             " numero = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["numero"].ToString())) ? "0" : datasetCaixaMov.Rows[i]["numero"].ToString()) + ", " +
                             " nrocomum = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["nrocomum"].ToString())) ? "0" : datasetCaixaMov.Rows[i]["nrocomum"].ToString()) + ", " +
                             " empresa_id = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["empresa_id"].ToString())) ? "0" : datasetCaixaMov.Rows[i]["empresa_id"].ToString()) + ", " +
                             " titulo = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["titulo"].ToString())) ? "0" : datasetCaixaMov.Rows[i]["titulo"].ToString())+ ", " +
                             " nome_rede = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["nome_rede"].ToString())) ? "''" : "'"+datasetCaixaMov.Rows[i]["nome_rede"].ToString().Replace("'", "''")+"'")+ ", " +
                             " nome_administradora = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["nome_administradora"].ToString())) ? "''" : "'"+datasetCaixaMov.Rows[i]["nome_administradora"].ToString().Replace("'", "''")+"'")+ ", " +
                             " datalimitedesconto = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["datalimitedesconto"].ToString())) ? "Now()" : "'"+datasetCaixaMov.Rows[i]["datalimitedesconto"].ToString()+"'")+ ", " +
                             " percentual_titulo = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["percentual_titulo"].ToString())) ? "0" : datasetCaixaMov.Rows[i]["percentual_titulo"].ToString().Replace(".","").Replace(",","."))+ ", " +
                             " modelo_nota = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["modelo_nota"].ToString())) ? "0" : datasetCaixaMov.Rows[i]["modelo_nota"].ToString()) + ", " +
                             " serie = " + ((string.IsNullOrEmpty(datasetCaixaMov.Rows[i]["serie"].ToString())) ? "0" : datasetCaixaMov.Rows[i]["serie"].ToString())+  
                             " WHERE record_id =" + datasetCaixaMov.Rows[i]["record_id"].ToString();
                            // The UPDATE is keyed by the row's current record_id. The text ends
                            // with " WHERE record_id =" followed by the id, and the leading space
                            // keeps it apart from the serie value.
                            comandos.Add(sql1);
                        }
                    }
                }
                else
                {
                    // The Original version of record_id is read because the current version of a
                    // deleted row is inaccessible. int.Parse works on its text, so the original id
                    // must be numeric. Only ids above zero produce a DELETE: a row still carrying
                    // a zero or negative placeholder was never inserted, so there is nothing to
                    // remove.
                    if(int.Parse(datasetCaixaMov.Rows[i]["record_id", DataRowVersion.Original].ToString())>0)
                    {
                        // The delete matches on the original id alone, so it removes exactly the
                        // database row that this DataRow was loaded from or last saved as.
                        string delete = "DELETE FROM caixa_movimento WHERE record_id=" + datasetCaixaMov.Rows[i]["record_id", DataRowVersion.Original].ToString();
                        // A deleted row yields at most this one statement; no UPDATE is built for
                        // it, even if its fields were edited before deletion.
                        comandos.Add(delete);
                    }

                }



            }

            // The statements follow row order. For example, row 0 modified with id 5, row 1 added
            // with id -1 and row 2 deleted with original id 9 give an UPDATE ending "record_id
            // =5", then an INSERT, then "DELETE FROM caixa_movimento WHERE record_id=9". A caller
            // running them in sequence applies the edits in that order.
            return comandos;
        }

        //CENTRO CUSTO
        public  List<string> UpdateCentroCusto(dataset.dts1.centro_custoDataTable datasetCentroCusto)
        {
            // The statements for the cost-centre table are collected in row order, using the same
            // state and id rules as UpdateCaixaMovimento. The list is returned empty when nothing
            // qualifies.
            List<string> comandos = new List<string>();
            // Rows marked Deleted are still listed until AcceptChanges, so deletions are reached
            // by this loop as well.
            for (int i =0; i < datasetCentroCusto.Rows.Count; i++)
            {
                // Unchanged rows are skipped up front with continue, which has the same effect as
                // the nested RowState check in UpdateCaixaMovimento.
                if(datasetCentroCusto.Rows[i].RowState == DataRowState.Unchanged) continue;
                // What remains is Added or Modified, which goes to INSERT or UPDATE, or Deleted,
                // which goes to the else branch and reads only Original values.
                if(datasetCentroCusto.Rows[i].RowState != DataRowState.Deleted)
                {

                    // A zero or negative record_id means the row has no table counterpart yet, so
                    // it is inserted whatever its RowState. Convert.ToInt32 throws if record_id is
                    // DBNull.
                    if (Convert.ToInt32(datasetCentroCusto.Rows[i]["record_id"]) <=0)
                    {
                        // Seven columns are written, with record_id left out. Only descricao is
                        // quoted: it gets '' when empty and has its single quotes doubled
                        // otherwise. filho, grupo, sequencia, empresa_id, auxiliar and situacao
                        // are inserted unquoted, and each becomes 0 when empty. For example, an
                        // empty situacao and a descricao of a'b give 'a''b' and 0 in their
                        // positions.
                        string sql1 = "INSERT INTO centro_custo " +
                            " ( descricao, filho, grupo, sequencia, empresa_id, auxiliar, situacao) " +
                            " VALUES ( " +
                            string.Join(",", new string[]{
                                string.IsNullOrEmpty(datasetCentroCusto.Rows[i]["descricao"].ToString()) ? "''" : "'"+datasetCentroCusto.Rows[i]["descricao"].ToString().Replace("'","''")+"'",
                                string.IsNullOrEmpty(datasetCentroCusto.Rows[i]["filho"].ToString()) ? "0" :  datasetCentroCusto.Rows[i]["filho"].ToString() ,
                                string.IsNullOrEmpty(datasetCentroCusto.Rows[i]["grupo"].ToString()) ? "0" :  datasetCentroCusto.Rows[i]["grupo"].ToString() ,
                                string.IsNullOrEmpty(datasetCentroCusto.Rows[i]["sequencia"].ToString()) ? "0" :  datasetCentroCusto.Rows[i]["sequencia"].ToString() ,
                                string.IsNullOrEmpty(datasetCentroCusto.Rows[i]["empresa_id"].ToString()) ? "0" : datasetCentroCusto.Rows[i]["empresa_id"].ToString() ,
                                string.IsNullOrEmpty(datasetCentroCusto.Rows[i]["auxiliar"].ToString()) ? "0" :  datasetCentroCusto.Rows[i]["auxiliar"].ToString() ,
                                string.IsNullOrEmpty(datasetCentroCusto.Rows[i]["situacao"].ToString()) ? "0" :  datasetCentroCusto.Rows[i]["situacao"].ToString()
                                })
                            + ")";
                            // The row's placeholder id and state are left untouched, so the row
                            // still reads as pending after this method returns.
                            comandos.Add(sql1);
                    }
                    else
                    {
                        // All six data columns are rewritten with the same defaults as the INSERT,
                        // so an empty field stores its default (0 or ''). record_id is
                        // concatenated as an object, which yields its ToString text.
                        string sql1 = " UPDATE centro_custo SET descricao = " +
                                ((string.IsNullOrEmpty(datasetCentroCusto.Rows[i]["descricao"].ToString())) ? "''" : "'"+datasetCentroCusto.Rows[i]["descricao"].ToString().Replace("'", "''") + "'") +
                            ",filho = " + ((string.IsNullOrEmpty(datasetCentroCusto.Rows[i]["filho"].ToString())) ? "0" : datasetCentroCusto.Rows[i]["filho"].ToString()) +
                            ", grupo = " + ((string.IsNullOrEmpty(datasetCentroCusto.Rows[i]["grupo"].ToString())) ? "0" : datasetCentroCusto.Rows[i]["grupo"].ToString()) +
                            ", sequencia = " + ((string.IsNullOrEmpty(datasetCentroCusto.Rows[i]["sequencia"].ToString())) ? "0" : datasetCentroCusto.Rows[i]["sequencia"].ToString()) +
                            ", empresa_id = " + ((string.IsNullOrEmpty(datasetCentroCusto.Rows[i]["empresa_id"].ToString())) ? "0" : datasetCentroCusto.Rows[i]["empresa_id"].ToString()) +
                            ", auxiliar = " + ((string.IsNullOrEmpty(datasetCentroCusto.Rows[i]["auxiliar"].ToString())) ? "0" : datasetCentroCusto.Rows[i]["auxiliar"].ToString()) +
                            ", situacao = " + ((string.IsNullOrEmpty(datasetCentroCusto.Rows[i]["situacao"].ToString())) ? "0" : datasetCentroCusto.Rows[i]["situacao"].ToString()) +
                            " WHERE record_id = " + datasetCentroCusto.Rows[i]["record_id"];
                        // One UPDATE is produced per modified row, keyed by the current id.
                        comandos.Add(sql1);

                    }
                }
                else
                {
                    // The original id is read because the current version of a deleted row throws.
                    // A row deleted while still holding a zero or negative id produces no
                    // statement.
                    if(int.Parse(datasetCentroCusto.Rows[i]["record_id", DataRowVersion.Original].ToString())>0)
                    {
                       // The delete is keyed only by the original record_id, so it targets the row
                       // as it was loaded from the table.
                       string delete = "DELETE FROM centro_custo WHERE record_id=" + datasetCentroCusto.Rows[i]["record_id",DataRowVersion.Original].ToString();
                       // At most one DELETE is added per deleted row, in row order among the other
                       // statements.
                       comandos.Add(delete);
                    }
                }

            }

            // The list comes back in table row order, for example an UPDATE, then an INSERT, then
            // a DELETE, if the rows are ordered that way.
            return comandos;
        }

    }
}
