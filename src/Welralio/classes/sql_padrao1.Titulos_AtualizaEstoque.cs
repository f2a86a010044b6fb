/*
 * Builds SQL command text for the titulos table and for stock quantities, without running any of
 * it; callers receive strings to execute. UpdateTitulos walks a typed titulos table and emits one
 * INSERT, UPDATE or DELETE per changed row, chosen by RowState and record_id, and fills empty
 * columns with fixed defaults. Atualiza_estoque and Atualiza_estoque_String produce an UPDATE on
 * estoque that adds or subtracts a quantity for one product code of the company held in Empresa.
 * Values are written into the text as literals: numbers are converted from comma-decimal form, and
 * text has its single quotes doubled.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using dataset;
using System.Data;
using Ionic.Zip;
using System.Drawing.Printing;
using System.Xml.XPath;
using System.Security.Cryptography.X509Certificates;
using MessagingToolkit.QRCode.Codec;
using MessagingToolkit.QRCode.Codec.Data;
using System.Security.Cryptography;
using Newtonsoft.Json;
using dataset.dts4TableAdapters;


namespace Welralio.classes
{
    public partial class sql_padrao1
    {
        comandos_sql sql_ = new comandos_sql();

        /// <summary>
        /// Company id from the application settings, read when the object is created; the stock
        /// commands filter on it rather than on any argument.
        /// </summary>
        int Empresa = Properties.Settings.Default.SettingEmpresa;

        /// <summary>
        /// Returns commands in row order. Unchanged rows produce nothing, so an empty table, or one
        /// with no changes, gives an empty list. Commands are only built; the row states in the
        /// table are neither accepted nor changed.
        /// </summary>
        public List<String> UpdateTitulos(dts4.titulosDataTable datasetTitulos)
        {
            List<String> comando_sql = new List<string>();
            for (int i = 0; i < datasetTitulos.Rows.Count; i++)
            {
                // Deleted rows go to the else branch because their current values can no longer be
                // read; only their Original version is available.
                if (datasetTitulos.Rows[i].RowState != DataRowState.Deleted)
                {
                    if (datasetTitulos.Rows[i].RowState != DataRowState.Unchanged)
                    {
                        // Unboxing with (long) requires the record_id column to hold Int64. A
                        // record_id of zero or below marks a row not yet stored and becomes an
                        // INSERT, while a positive one becomes an UPDATE of that record.
                        if ((long)datasetTitulos.Rows[i]["record_id"] <= 0)
                        {
                            // Each column is read through ToString, so DBNull gives "" and the
                            // default after "?" is used: 0 for numbers, Now() for vencimento, True
                            // for situacao and posicao, False for sispag, and '' for text. For
                            // saldo, comissao and valor, "." is dropped and then "," becomes ".",
                            // so 1234,56 and 1.234,56 both become 1234.56. In complemento and
                            // observacao single quotes are doubled, so d'agua becomes 'd''agua'.
                            string inserirTitulos = "INSERT INTO titulos " +
                                                    " (origem, vencimento, saldo, comissao, empresa_id, valor, situacao, baixas, complemento, nrocomum, titulo, " +
                                                    " posicao, sispag, sequencia_duplicata, numero_duplicata, observacao, pedido, nota, uso, modelo_nota) VALUES ( " +
                                                    String.Join(",", new string[] { 
                                                                            string.IsNullOrEmpty(datasetTitulos.Rows[i]["origem"].ToString()) ? "0" : datasetTitulos.Rows[i]["origem"].ToString(),
                                                                            string.IsNullOrEmpty(datasetTitulos.Rows[i]["vencimento"].ToString()) ? "Now()" : "'" + datasetTitulos.Rows[i]["vencimento"].ToString() + "'",
                                                                            string.IsNullOrEmpty(datasetTitulos.Rows[i]["saldo"].ToString()) ? "0" : datasetTitulos.Rows[i]["saldo"].ToString().Replace(".","").Replace(",","."),
                                                                            string.IsNullOrEmpty(datasetTitulos.Rows[i]["comissao"].ToString()) ? "0" : datasetTitulos.Rows[i]["comissao"].ToString().Replace(".","").Replace(",","."),
                                                                            string.IsNullOrEmpty(datasetTitulos.Rows[i]["empresa_id"].ToString()) ? "0" : datasetTitulos.Rows[i]["empresa_id"].ToString(),
                                                                            string.IsNullOrEmpty(datasetTitulos.Rows[i]["valor"].ToString()) ? "0" : datasetTitulos.Rows[i]["valor"].ToString().Replace(".","").Replace(",","."),
                                                                            string.IsNullOrEmpty(datasetTitulos.Rows[i]["situacao"].ToString()) ? "True" : datasetTitulos.Rows[i]["situacao"].ToString(),
                                                                            string.IsNullOrEmpty(datasetTitulos.Rows[i]["baixas"].ToString()) ? "0" : datasetTitulos.Rows[i]["baixas"].ToString(),
                                                                            string.IsNullOrEmpty(datasetTitulos.Rows[i]["complemento"].ToString()) ? "''" : "'"+datasetTitulos.Rows[i]["complemento"].ToString().Replace("'", "''")+"'",
                                                                            string.IsNullOrEmpty(datasetTitulos.Rows[i]["nrocomum"].ToString()) ? "0" : datasetTitulos.Rows[i]["nrocomum"].ToString(),
                                                                            string.IsNullOrEmpty(datasetTitulos.Rows[i]["titulo"].ToString()) ? "0" : datasetTitulos.Rows[i]["titulo"].ToString(),
                                                                            string.IsNullOrEmpty(datasetTitulos.Rows[i]["posicao"].ToString()) ? "True" : datasetTitulos.Rows[i]["posicao"].ToString(),
                                                                            string.IsNullOrEmpty(datasetTitulos.Rows[i]["sispag"].ToString()) ? "False" : datasetTitulos.Rows[i]["sispag"].ToString(),
                                                                            string.IsNullOrEmpty(datasetTitulos.Rows[i]["sequencia_duplicata"].ToString()) ? "0" : datasetTitulos.Rows[i]["sequencia_duplicata"].ToString(),
                                                                            string.IsNullOrEmpty(datasetTitulos.Rows[i]["numero_duplicata"].ToString()) ? "0" : datasetTitulos.Rows[i]["numero_duplicata"].ToString(),
                                                                            string.IsNullOrEmpty(datasetTitulos.Rows[i]["observacao"].ToString()) ? "''" : "'"+datasetTitulos.Rows[i]["observacao"].ToString().Replace("'", "''")+"'",
                                                                            string.IsNullOrEmpty(datasetTitulos.Rows[i]["pedido"].ToString()) ? "0" : datasetTitulos.Rows[i]["pedido"].ToString(),
                                                                            string.IsNullOrEmpty(datasetTitulos.Rows[i]["nota"].ToString()) ? "0" : datasetTitulos.Rows[i]["nota"].ToString(),
                                                                            string.IsNullOrEmpty(datasetTitulos.Rows[i]["uso"].ToString()) ? "0" : datasetTitulos.Rows[i]["uso"].ToString(),
                                                                            string.IsNullOrEmpty(datasetTitulos.Rows[i]["modelo_nota"].ToString()) ? "0" : datasetTitulos.Rows[i]["modelo_nota"].ToString()
                                                                              }) + ")";
                            // The values are joined by position, so their order must match the
                            // column list in the INSERT text.
                            comando_sql.Add(inserirTitulos);
                        }
                        else
                        {
                            // Applies the same conversions and defaults as the INSERT, but names
                            // each column beside its value, so order is free here; the row is
                            // matched by its current record_id.
                            string atualizarTitulos = " UPDATE titulos SET " +
                                                    " origem = " + (string.IsNullOrEmpty(datasetTitulos.Rows[i]["origem"].ToString()) ? "0" : datasetTitulos.Rows[i]["origem"].ToString()) +
                                                    ", vencimento = " + (string.IsNullOrEmpty(datasetTitulos.Rows[i]["vencimento"].ToString()) ? "Now()"  : "'" + datasetTitulos.Rows[i]["vencimento"].ToString() + "'") +
                                                    ", saldo = " + (string.IsNullOrEmpty(datasetTitulos.Rows[i]["saldo"].ToString()) ? "0" : datasetTitulos.Rows[i]["saldo"].ToString().Replace(".", "").Replace(",", ".")) +
                                                    ", comissao = " + (string.IsNullOrEmpty(datasetTitulos.Rows[i]["comissao"].ToString()) ? "0" : datasetTitulos.Rows[i]["comissao"].ToString().Replace(".", "").Replace(",", ".")) +
                                                    ", empresa_id = " + (string.IsNullOrEmpty(datasetTitulos.Rows[i]["empresa_id"].ToString()) ? "0" : datasetTitulos.Rows[i]["empresa_id"].ToString()) +
                                                    ", valor = " + (string.IsNullOrEmpty(datasetTitulos.Rows[i]["valor"].ToString()) ? "0" : datasetTitulos.Rows[i]["valor"].ToString().Replace(".","").Replace(",",".")) +
                                                    ", situacao = " + (string.IsNullOrEmpty(datasetTitulos.Rows[i]["situacao"].ToString()) ? "True" : datasetTitulos.Rows[i]["situacao"].ToString()) +
                                                    ", baixas = " + (string.IsNullOrEmpty(datasetTitulos.Rows[i]["baixas"].ToString()) ? "0" : datasetTitulos.Rows[i]["baixas"].ToString()) +
                                                    ", complemento = " + (string.IsNullOrEmpty(datasetTitulos.Rows[i]["complemento"].ToString()) ? "''" : "'"+datasetTitulos.Rows[i]["complemento"].ToString().Replace("'", "''")+"'") +
                                                    ", nrocomum = " + (string.IsNullOrEmpty(datasetTitulos.Rows[i]["nrocomum"].ToString()) ? "0" : datasetTitulos.Rows[i]["nrocomum"].ToString()) +
                                                    ", titulo = " + (string.IsNullOrEmpty(datasetTitulos.Rows[i]["titulo"].ToString()) ? "0" : datasetTitulos.Rows[i]["titulo"].ToString()) +
                                                    ", posicao = " + (string.IsNullOrEmpty(datasetTitulos.Rows[i]["posicao"].ToString()) ? "True" : datasetTitulos.Rows[i]["posicao"].ToString()) +
                                                    ", sispag = " + (string.IsNullOrEmpty(datasetTitulos.Rows[i]["sispag"].ToString()) ? "False" : datasetTitulos.Rows[i]["sispag"].ToString()) +
                                                    ", sequencia_duplicata = " + (string.IsNullOrEmpty(datasetTitulos.Rows[i]["sequencia_duplicata"].ToString()) ? "0" : datasetTitulos.Rows[i]["sequencia_duplicata"].ToString()) +
                                                    ", numero_duplicata = " + (string.IsNullOrEmpty(datasetTitulos.Rows[i]["numero_duplicata"].ToString()) ? "0" : datasetTitulos.Rows[i]["numero_duplicata"].ToString()) +
                                                    ", observacao = " + (string.IsNullOrEmpty(datasetTitulos.Rows[i]["observacao"].ToString()) ? "''" : "'"+datasetTitulos.Rows[i]["observacao"].ToString().Replace("'", "''")+"'") +
                                                    ", uso = " + (string.IsNullOrEmpty(datasetTitulos.Rows[i]["uso"].ToString()) ? "0" : datasetTitulos.Rows[i]["uso"].ToString()) +
                                                    ", pedido = "+ (string.IsNullOrEmpty(datasetTitulos.Rows[i]["pedido"].ToString()) ? "0" : datasetTitulos.Rows[i]["pedido"].ToString()) +
                                                    ", nota = " + (string.IsNullOrEmpty(datasetTitulos.Rows[i]["nota"].ToString()) ? "0": datasetTitulos.Rows[i]["nota"].ToString()) +
                                                    ", modelo_nota = " + (string.IsNullOrEmpty(datasetTitulos.Rows[i]["modelo_nota"].ToString()) ? "0" : datasetTitulos.Rows[i]["modelo_nota"].ToString()) +
                                                    " WHERE record_id = " + datasetTitulos.Rows[i]["record_id"];
                            comando_sql.Add(atualizarTitulos);
                        }
                    }
                }
                else
                {
                    // A deleted row whose original record_id is zero or below was never stored, so
                    // no DELETE is emitted for it. int.Parse reads the original value's text, so a
                    // record_id beyond the Int32 range throws OverflowException here.
                    if (int.Parse(datasetTitulos.Rows[i]["record_id", DataRowVersion.Original].ToString()) > 0)
                    {
                        string excluirTitulos = "DELETE FROM titulos WHERE record_id=" + datasetTitulos.Rows[i]["record_id", DataRowVersion.Original];
                        comando_sql.Add(excluirTitulos);
                    }
                }
            }
            return comando_sql;
        }
        /// <summary>
        /// Returns an UPDATE on estoque: saida false adds quantidade and true subtracts it, and the
        /// sum is cast to decimal and cut by TRUNC to casas_qtde decimal places. With a
        /// comma-decimal culture, quantidade 2,5 gives "quantidade + 2.5"; stock of 10.129 with
        /// casas_qtde 2 is then stored as 12.62, truncated rather than rounded.
        /// </summary>
        public String Atualiza_estoque(string codigo, decimal quantidade, bool saida, int casas_qtde)
        {
            string comando_estoque = "";
            // Only one branch can apply because saida is a bool, so the empty starting value is
            // never returned.
            if (saida == false)
            {
                // A null codigo becomes an empty code, and single quotes in it are doubled so the
                // quoted literal stays closed.
                comando_estoque = " UPDATE estoque SET quantidade = TRUNC(CAST( quantidade + " + quantidade.ToString().Replace(".", "").Replace(",", ".") + " as decimal), " + casas_qtde.ToString() + ") WHERE empresa_id = " + Empresa.ToString() + " AND codigo ='" + (codigo ?? "").Replace("'", "''") + "'";
            }
            else if (saida == true)
            {
                comando_estoque = " UPDATE estoque SET quantidade = TRUNC(CAST( quantidade - " + quantidade.ToString().Replace(".", "").Replace(",", ".") + " as decimal), " + casas_qtde.ToString() + ") WHERE empresa_id = " + Empresa.ToString() + " AND codigo ='" + (codigo ?? "").Replace("'", "''") + "'";
            }
            return comando_estoque;
        }

        /// <summary>
        /// Produces the same text as Atualiza_estoque for the same codigo, quantidade, saida and
        /// casas_qtde, including the decimal conversion, truncation and quote handling.
        /// </summary>
        public String Atualiza_estoque_String(string codigo, decimal quantidade, bool saida, bool transaction, int casas_qtde)
        {
            string comando_estoque = "";
            if (saida == false)
            {
                comando_estoque = " UPDATE estoque SET quantidade = TRUNC(CAST( quantidade + " + quantidade.ToString().Replace(".", "").Replace(",", ".") + " as decimal), " + casas_qtde.ToString() + ") WHERE empresa_id = " + Empresa.ToString() + " AND codigo ='" + (codigo ?? "").Replace("'", "''") + "'";
            }
            else if (saida == true)
            {
                comando_estoque = " UPDATE estoque SET quantidade = TRUNC(CAST( quantidade - " + quantidade.ToString().Replace(".", "").Replace(",", ".") + " as decimal), " + casas_qtde.ToString() + ") WHERE empresa_id = " + Empresa.ToString() + " AND codigo ='" + (codigo ?? "").Replace("'", "''") + "'";
            }
            return comando_estoque;
        }
    }
}
