/*
 * Builds a pipe-delimited fiscal bookkeeping text file block by block and writes it under the
 * application's base directory. GeraArquivo reads the DataTables and scalar values held by the
 * Bloco0, BlocoC, BlocoD, BlocoE, BlocoH and BlocoK objects, together with checkbox states on the
 * static padrao.Pa_26_00.pa_26_00 instance. It appends one line per record to a single
 * StringBuilder in the fixed order 0, B, C, D, E, G, H, K, 1, 9, then the 9999 total. Each block
 * keeps a local line counter that feeds its closing x990 record, the 9900 per-type counts and the
 * final 9999 total, so any line added anywhere must also raise the matching counter.
 * ConverteTipoProduto maps a stored item-type code to the code written in each 0200 line. The
 * public contador and contadorBackGround fields advance as records and stages are written and can
 * be read by other code while generation runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace Welralio.classes
{
    /// <summary>
    /// Holds one data object per block and produces the whole file in one GeraArquivo call. The
    /// block fields must be set, through the eight-argument constructor or directly, before that
    /// call for every block whose checkbox is ticked. GeraArquivo dereferences them without null
    /// checks, apart from a blocoK test inside block 9, and block 9 also reads bloco0 even when
    /// block 0 itself is not written.
    /// </summary>
    public class spedFiscal
    {
        /// <summary>
        /// Source of every block 0 record: the emitter and accountant rows, the participant,
        /// product, unit, fuel, consumption, conversion, asset and cost-centre tables, the period
        /// dates, purpose code and profile. GeraArquivo adds rows to its unit and product tables
        /// and overwrites some cells, so the object is changed by each call.
        /// </summary>
        public Bloco0 bloco0;

        private Boolean mostra_bloco0 = false;

        /// <summary>
        /// Supplies dtNotasFiscais for the C100 and C101 lines and dtDocRef, dtCupomRef, dtColeta,
        /// dtCFe and dtDocImport for the C113 to C120 runs written after them.
        /// </summary>
        public BlocoC blocoC;

        private Boolean mostra_blocoC = false;

        /// <summary>
        /// Holds dtConhecimentos, whose rows carry the full transport document XML in column "xml"
        /// and a boolean text in "status" that selects the D100 situation code.
        /// </summary>
        public BlocoD blocoD;

        private Boolean mostra_blocoD = false;

        /// <summary>
        /// Only Data_Inicial and Data_Final are read from this object, for the period fields of
        /// E100 and E500.
        /// </summary>
        public BlocoE blocoE;

        private Boolean mostra_blocoE = false;

        public BlocoG blocoG;

        private Boolean mostra_blocoG = false;

        /// <summary>
        /// Supplies the inventory table for H010, plus data_inventario, Total_Inventario and
        /// tipo_inventario for H005 and ContaAnalitica, which is copied into every H010.
        /// </summary>
        public BlocoH blocoH;

        private Boolean mostra_blocoH = false;

        /// <summary>
        /// Supplies the production order, item, raw material, third-party and adjustment tables for
        /// block K, its period dates and layout_bloco_k. Block 9 also tests it for null before
        /// listing the K record types.
        /// </summary>
        public BlocoK blocoK;

        private Boolean mostra_blocoK = false;

        public Bloco9 bloco9;

        private Boolean mostra_bloco1 = false;

        /// <summary>
        /// Counts detail records as they are written: each 0150, 0190, 0200, 0206, 0210, 0220,
        /// C100, C101, transport document, K200, K230, K235, K250 and K255 line adds one.
        /// GeraArquivo never resets it, so repeated calls on the same object keep adding to it.
        /// </summary>
        public int contador = 0;

        /// <summary>
        /// Stage counter raised once after each stage of GeraArquivo. One call makes nine
        /// increments, the same number as total_passos. It starts at 0 only when the object is
        /// constructed, so a second call on the same object takes it from 9 to 18.
        /// </summary>
        public int contadorBackGround = 0;

        /// <summary>
        /// The number of contadorBackGround increments that one GeraArquivo call makes. It must be
        /// kept in step if a stage is added to or removed from GeraArquivo.
        /// </summary>
        public int total_passos = 9;

        /// <summary>
        /// Stores the eight block objects as given, with no null checks. GeraArquivo reads and
        /// changes the DataTables reachable through these references.
        /// </summary>
        public spedFiscal(Bloco0 bloco0_, BlocoC blocoC_, BlocoD blocoD_, BlocoE blocoE_, BlocoG blocoG_, BlocoH blocoH_, BlocoK blocoK_, Bloco9 bloco9_)
        {
            this.bloco0 = bloco0_;
            this.blocoC = blocoC_;
            this.blocoD = blocoD_;
            this.blocoE = blocoE_;
            this.blocoG = blocoG_;
            this.blocoH = blocoH_;
            this.blocoK = blocoK_;
            this.bloco9 = bloco9_;

        }

        /// <summary>
        /// Leaves every block field null. The caller must assign the public block fields before
        /// GeraArquivo reaches a block that reads them, or a NullReferenceException ends the run
        /// before any file is written.
        /// </summary>
        public spedFiscal()
        {
        }

        /// <summary>
        /// Normalises tipo to at least two characters by left-padding it with '0', then maps it to
        /// the two-digit type written in each 0200 line. For example, "6" becomes "06" and returns
        /// "00", and "1" becomes "01" and returns "04". Values of three or more characters are not
        /// padded and fall to the default "99". A null tipo throws before the switch is reached.
        /// </summary>
        public string ConverteTipoProduto(string tipo)
        {
            // Several inputs share a result: "03", "05" and "15" return "99" like the default, and
            // "04" and "09" both return "05". The 0200 loop passes the abc column here, not tipo.
            switch (tipo.PadLeft(2, '0'))
            {
                case "01":
                    return "04"; // Embalagem
                case "02":
                    return "01"; // Matéria-Prima
                case "03":
                    return "99"; // Produto em Processo
                case "04":
                    return "05"; // Serviços
                case "05":
                    return "99"; // Subproduto
                case "06":
                    return "00"; // Mercadoria para Revenda
                case "07":
                    return "02"; // Produto Intermediário
                case "08":
                    return "03"; // Produto Acabado
                case "09":
                    return "05"; // Serviços
                case "10":
                    return "06"; // Outros Insumos
                case "11":
                    return "07"; // Imobilizados
                case "12":
                    return "08"; // Bens de Uso e Consumo
                case "13":
                    return "09"; // Outras
                case "14":
                    return "10"; // Operacional
                case "15":
                    return "99"; // Resíduo
                default:
                    return "99"; // Todos os outros códigos não previstos nos itens anteriores
            }
        }
    
        /// <summary>
        /// Builds the whole file in memory and writes it only at the end. If an exception is thrown
        /// earlier, for example by a missing DataRow column, a failed Convert call or an empty
        /// Select result, nothing reaches disk. Block 0 is written only when chBloco0 is ticked,
        /// and blocks B and G are always written empty. When their checkbox is clear, blocks C, D,
        /// E, H, K and 1 fall back to an opening record with indicator 1 and a closing record with
        /// count 2. Block 9 needs chBloco9, but the 9999 line and the file write happen in every
        /// case.
        /// </summary>
        public void GeraArquivo()
        {
            // One running line count per block. Each block's closing x990 record prints its own
            // counter, and the 9999 record sums all ten, so every appended line must raise exactly
            // one of them.
            int qtd_bloco0 = 0;
            int qtd_blocoB = 0;
            int qtd_blocoC = 0;
            int qtd_blocoD = 0;
            int qtd_blocoE = 0;
            int qtd_blocoG = 0;
            int qtd_blocoH = 0;
            int qtd_blocoK = 0;
            int qtd_bloco1 = 0;
            int qtd_bloco9 = 0;

            // Per-record-type totals used as the counts of the matching explicit 9900 lines in
            // block 9. qtd_registro0400 and qtd_registro0450 are never raised in this method.
            int qtd_registro0150 = 0;
            int qtd_registro0190 = 0;
            int qtd_registro0200 = 0;
            int qtd_registro0206 = 0;
            int qtd_registro0400 = 0;
            int qtd_registro0450 = 0;
            int qtd_registroH010 = 0;
            int qtd_registroK200 = 0;
            int qtd_registroK230 = 0;
            int qtd_registroK235 = 0;
            int qtd_registroK270 = 0;
            int qtd_registroK275 = 0;
            int qtd_registroK280 = 0;

            //captura os tipos de registros existentes
            List<String> tipos_registros_existentes = new List<string>();
            // The whole file accumulates here. AppendLine ends each record with
            // Environment.NewLine, and the block 9 scan later splits this text on '\n' to count
            // record types.
            StringBuilder sb = new StringBuilder();

            if (padrao.Pa_26_00.pa_26_00.chBloco0.Checked == true)
            {
                // Block 0 needs the company and accountant rows first. Select returns the
                // dtParticipantes rows whose record_id equals the SettingEmpresa setting or
                // bloco0.idContabilista. Indexing [0] throws IndexOutOfRangeException when no row
                // matches. Both ids are concatenated unquoted into the filter, so they are read as
                // numeric literals.
                bloco0.drEmitente = bloco0.dtParticipantes.Select("record_id = " + Welralio.Properties.Settings.Default.SettingEmpresa)[0];

                bloco0.drContabilista = bloco0.dtParticipantes.Select("record_id = " + bloco0.idContabilista)[0];

                // The record type is stored together with its leading pipe. Joining with "|" and
                // ending with an empty element then gives a line that starts and ends with a pipe,
                // such as |0000|...|.
                List<String> linhaRegistroAux = new List<String>();
                tipos_registros_existentes.Add("0000");
                tipos_registros_existentes.Add("0001");
                tipos_registros_existentes.Add("0005");
                tipos_registros_existentes.Add("0100");
                tipos_registros_existentes.Add("0150");
                tipos_registros_existentes.Add("0190");
                tipos_registros_existentes.Add("0200");
                tipos_registros_existentes.Add("0400");
                tipos_registros_existentes.Add("0990");

                linhaRegistroAux.Add("|0000");

                // The first two fields come straight from bloco0's layout and purpose codes. The
                // same codigo_finalidade later decides which block K records are produced.
                linhaRegistroAux.Add(bloco0.codigo_leiaute.ToString());
                linhaRegistroAux.Add(bloco0.codigo_finalidade.ToString());
                // Dates use the ddMMyyyy pattern: two-digit day, two-digit month and four-digit
                // year, with no separators.
                linhaRegistroAux.Add(bloco0.Data_Inicial.ToString("ddMMyyyy").Trim());
                linhaRegistroAux.Add(bloco0.Data_Final.ToString("ddMMyyyy").Trim());
                // Free text such as names, addresses, complements and districts passes through
                // RemoverAcentos and then RemoverCaracteresEspeciais before being trimmed.
                linhaRegistroAux.Add(padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.drEmitente["nome"].ToString())));
                // The same document column fills one of two fields depending on its length.
                // Fourteen characters go in the first field, eleven in the second, and any other
                // length leaves both empty. The length is taken from the untrimmed text.
                if (bloco0.drEmitente["cgc_cic"].ToString().Length==14)
                {
                    linhaRegistroAux.Add(bloco0.drEmitente["cgc_cic"].ToString());
                }
                else
                {
                    linhaRegistroAux.Add("");
                }

                if (bloco0.drEmitente["cgc_cic"].ToString().Length == 11)
                {
                    linhaRegistroAux.Add(bloco0.drEmitente["cgc_cic"].ToString());
                }
                else
                {
                    linhaRegistroAux.Add("");
                }
                 
                // The state, municipal code, registrations and profile follow in fixed positions.
                // Each empty-value test adds "" on its empty branch, so a blank column always
                // keeps its position in the line.
                linhaRegistroAux.Add(bloco0.drEmitente["estado"].ToString());
                
                if (string.IsNullOrEmpty(bloco0.drEmitente["inscricao_estadual"].ToString()))
                {
                    linhaRegistroAux.Add("");
                }
                else
                {
                    linhaRegistroAux.Add(bloco0.drEmitente["inscricao_estadual"].ToString());
                }
                linhaRegistroAux.Add(bloco0.drEmitente["codigo_municipio"].ToString());
               
                if (string.IsNullOrEmpty(bloco0.drEmitente["inscricao_municipal"].ToString()))
                {
                    linhaRegistroAux.Add("");
                }
                else
                {
                    linhaRegistroAux.Add(bloco0.drEmitente["inscricao_municipal"].ToString());
                }

                if (string.IsNullOrEmpty(bloco0.drEmitente["suframa"].ToString()))
                {
                    linhaRegistroAux.Add("");
                }
                else
                {
                    linhaRegistroAux.Add(bloco0.drEmitente["suframa"].ToString());
                }

                // Perfil and indicador_atividade are written as they stand. The final empty
                // element produces the closing pipe.
                linhaRegistroAux.Add(bloco0.Perfil);
                linhaRegistroAux.Add(bloco0.indicador_atividade.ToString());
                linhaRegistroAux.Add("");
                // qtd_bloco0 is raised once for each line appended in this block. The 0990 line
                // later prints this running total.
                qtd_bloco0++;
                sb.AppendLine(string.Join("|", linhaRegistroAux.ToArray()));

                //Registro 0001
                List<String> linhaRegistroAux2 = new List<String>();
                // In this branch 0001 always carries indicator 0, because block 0 is being written
                // with content.
                linhaRegistroAux2.Add("|0001");
                linhaRegistroAux2.Add("0");
                linhaRegistroAux2.Add("");
                qtd_bloco0++;
                sb.AppendLine(string.Join("|", linhaRegistroAux2.ToArray()));

                // Registro 0005
                List<String> linhaRegistroAux3 = new List<String>();
                linhaRegistroAux3.Add("|0005");
                // The trade name is cleaned and trimmed before the emptiness test, so a name made
                // only of characters that the cleaning removes is written as an empty field.
                if (string.IsNullOrEmpty(padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.drEmitente["fantasia"].ToString())).Trim()))
                {
                    linhaRegistroAux3.Add("");
                }
                else
                {
                    linhaRegistroAux3.Add(padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.drEmitente["fantasia"].ToString())).Trim());
                }

                // CEP, street, number, complement and district of the emitter follow the trade
                // name in this order.
                linhaRegistroAux3.Add(bloco0.drEmitente["CEP"].ToString());
                linhaRegistroAux3.Add(padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.drEmitente["endereco"].ToString())).Trim());
                linhaRegistroAux3.Add(bloco0.drEmitente["numero_imovel"].ToString().Trim());
                if (string.IsNullOrEmpty(padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.drEmitente["complemento"].ToString())).Trim()))
                {
                    linhaRegistroAux3.Add("");
                }
                else
                {
                    linhaRegistroAux3.Add(padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.drEmitente["complemento"].ToString())).Trim());
                }

                linhaRegistroAux3.Add(padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.drEmitente["bairro"].ToString())).Trim());
                // Parentheses, hyphens and spaces are removed from the phone before it is tested
                // and written, so "(12) 34-56" becomes "123456".
                if (string.IsNullOrEmpty(bloco0.drEmitente["fone"].ToString().Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Trim()))
                {
                    linhaRegistroAux3.Add("");
                }
                else
                {
                    linhaRegistroAux3.Add(bloco0.drEmitente["fone"].ToString().Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Trim());
                }
                // A fixed empty field sits between the phone and the e-mail.
                linhaRegistroAux3.Add("");
                if (string.IsNullOrEmpty(bloco0.drEmitente["email"].ToString()))
                {
                    linhaRegistroAux3.Add("");
                }
                else
                {
                    linhaRegistroAux3.Add(bloco0.drEmitente["email"].ToString().Trim());
                }
                linhaRegistroAux3.Add("");
                qtd_bloco0++;
                sb.AppendLine(string.Join("|", linhaRegistroAux3.ToArray()));

                // Registro 0015
                List<String> tmpContribuintesSubstitutos = new List<String>();
                // Writes one 0015 line per row of dtContribuintesSubstitutos, with the state and
                // trimmed registration. The scratch list can be cleared and reused because each
                // line is joined and appended before the next row is read.
                for (int k=0; k <= bloco0.dtContribuintesSubstitutos.Rows.Count-1; k++)
                {
                    tmpContribuintesSubstitutos.Clear();
                    tmpContribuintesSubstitutos.Add("|0015");
                    tmpContribuintesSubstitutos.Add(bloco0.dtContribuintesSubstitutos.Rows[k]["uf"].ToString());
                    tmpContribuintesSubstitutos.Add(bloco0.dtContribuintesSubstitutos.Rows[k]["inscricao_estadual"].ToString().Trim());
                    tmpContribuintesSubstitutos.Add("");
                    qtd_bloco0 ++;
                    sb.AppendLine(string.Join("|", tmpContribuintesSubstitutos.ToArray()));
                }

                //Registro 0100
                List<String> linhaRegistroAux4 = new List<String>();
                linhaRegistroAux4.Add("|0100");
                // The accountant's line takes its name and document from drContabilista. Unlike
                // 0000 and 0150, the document goes into a single field whatever its length.
                linhaRegistroAux4.Add(padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.drContabilista["nome"].ToString())).Trim());
                linhaRegistroAux4.Add(bloco0.drContabilista["cgc_cic"].ToString().Trim());
                // The CRC from bloco0.crcContabilista is first copied into the accountant DataRow,
                // so the row inside dtParticipantes is itself changed. The test then reads the
                // value back. The table must contain a "crc" column or this assignment throws.
                bloco0.drContabilista["crc"] = bloco0.crcContabilista;
                if (string.IsNullOrEmpty(bloco0.drContabilista["crc"].ToString()))
                {
                    linhaRegistroAux4.Add(""); 
                }
                else
                {
                    linhaRegistroAux4.Add(bloco0.drContabilista["crc"].ToString());
                }
                linhaRegistroAux4.Add("");
                // The accountant's CEP, address, number, complement and district follow the empty
                // field after the CRC. The phone is stripped of punctuation as in 0005.
                linhaRegistroAux4.Add(bloco0.drContabilista["cep"].ToString().Trim());
                linhaRegistroAux4.Add(padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.drContabilista["endereco"].ToString())).Trim());
                linhaRegistroAux4.Add(bloco0.drContabilista["numero_imovel"].ToString().Trim());
                if (string.IsNullOrEmpty(padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.drContabilista["complemento"].ToString())).Trim()))
                {
                    linhaRegistroAux4.Add("");
                }
                else
                {
                    linhaRegistroAux4.Add(padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.drContabilista["complemento"].ToString())).Trim());
                }

                linhaRegistroAux4.Add(padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.drContabilista["bairro"].ToString())).Trim());
                
                if (string.IsNullOrEmpty(bloco0.drContabilista["fone"].ToString().Replace("(","").Replace(")","").Replace("-","").Replace(" ","").Trim() ))
                {
                    linhaRegistroAux4.Add("");
                }
                else
                {
                    linhaRegistroAux4.Add(bloco0.drContabilista["fone"].ToString().Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Trim());
                }
                linhaRegistroAux4.Add("");
                if (string.IsNullOrEmpty(bloco0.drContabilista["email"].ToString().Trim()))
                {
                    linhaRegistroAux4.Add("");
                }
                else
                {
                    linhaRegistroAux4.Add(bloco0.drContabilista["email"].ToString().Trim());
                }
                // The municipality code ends the 0100 data. The trailing empty element closes the
                // line.
                linhaRegistroAux4.Add(bloco0.drContabilista["codigo_municipio"].ToString().Trim());
                linhaRegistroAux4.Add("");
                qtd_bloco0++;
                sb.AppendLine(string.Join("|", linhaRegistroAux4.ToArray()));

                // Registro 0150 
                List<String> linhaRegistroAux5 = new List<String>();

                // Every participant except the accountant row and the configured company row
                // becomes one 0150 line. record_id values are compared as text, so "7" and "07"
                // are treated as different.
                for (int i = 0; i <= bloco0.dtParticipantes.Rows.Count - 1; i++)
                {
                    if ((bloco0.dtParticipantes.Rows[i]["record_id"].ToString() != bloco0.drContabilista["record_id"].ToString()) && (bloco0.dtParticipantes.Rows[i]["record_id"].ToString() != Welralio.Properties.Settings.Default.SettingEmpresa.ToString()))
                    {
                        linhaRegistroAux5 = new List<String>();
                        linhaRegistroAux5.Add("|0150");
                        // The trimmed cgc_cic serves as the participant code in the first field.
                        // It also appears again in the CNPJ or CPF field, chosen by the same 14/11
                        // length rule used for 0000.
                        linhaRegistroAux5.Add(bloco0.dtParticipantes.Rows[i]["cgc_cic"].ToString().Trim());
                        linhaRegistroAux5.Add(padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.dtParticipantes.Rows[i]["nome"].ToString())).Trim());
                        // codigo_pais is written unchanged, followed by the document split,
                        // registration, municipality, SUFRAMA and address fields.
                        linhaRegistroAux5.Add(bloco0.dtParticipantes.Rows[i]["codigo_pais"].ToString());
                        if (bloco0.dtParticipantes.Rows[i]["cgc_cic"].ToString().Length==14)
                        {
                            linhaRegistroAux5.Add(bloco0.dtParticipantes.Rows[i]["cgc_cic"].ToString().Trim());
                        }
                        else
                        {
                            linhaRegistroAux5.Add("");
                        }

                        if (bloco0.dtParticipantes.Rows[i]["cgc_cic"].ToString().Length == 11)
                        {
                            linhaRegistroAux5.Add(bloco0.dtParticipantes.Rows[i]["cgc_cic"].ToString().Trim());
                        }
                        else
                        {
                            linhaRegistroAux5.Add("");
                        }
                        

                        if (string.IsNullOrEmpty(bloco0.dtParticipantes.Rows[i]["inscricao_estadual"].ToString().Trim()))
                        {
                            linhaRegistroAux5.Add("");
                        }
                        else
                        {
                            linhaRegistroAux5.Add(bloco0.dtParticipantes.Rows[i]["inscricao_estadual"].ToString().Trim());
                        }
                        linhaRegistroAux5.Add(bloco0.dtParticipantes.Rows[i]["codigo_municipio"].ToString().Trim());
                        if (string.IsNullOrEmpty(bloco0.dtParticipantes.Rows[i]["suframa"].ToString().Trim()))
                        {
                            linhaRegistroAux5.Add("");
                        }
                        else
                        {
                            linhaRegistroAux5.Add(bloco0.dtParticipantes.Rows[i]["suframa"].ToString().Trim());
                        }
                        linhaRegistroAux5.Add(padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.dtParticipantes.Rows[i]["endereco"].ToString())).Trim());
                        linhaRegistroAux5.Add(bloco0.dtParticipantes.Rows[i]["numero_imovel"].ToString().Trim());
                        if (string.IsNullOrEmpty(padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.dtParticipantes.Rows[i]["complemento"].ToString())).Trim()))
                        {
                            linhaRegistroAux5.Add("");
                        }
                        else
                        {
                            linhaRegistroAux5.Add(padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.dtParticipantes.Rows[i]["complemento"].ToString())).Trim());
                        }

                        linhaRegistroAux5.Add(padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.dtParticipantes.Rows[i]["bairro"].ToString())).Trim());

                        linhaRegistroAux5.Add("");
                        // Each 0150 raises the block total, contador and qtd_registro0150. The
                        // last of these becomes the explicit count in the 9900 line for 0150.
                        qtd_bloco0++;
                        sb.AppendLine(string.Join("|", linhaRegistroAux5.ToArray()));
                        contador += 1;
                        qtd_registro0150 += 1;
                    }

                }

                //Registro 0190 -Unidades de Medida
                List<String> tempRegistro190 = new List<string>();

                // Before any 0190 is written, units used by services and then by products that are
                // missing from dtUnidadeMedida are added to that table. This covers both sources
                // that later feed 0200. The lookup matches the raw unit text, while the added row
                // stores the cleaned and trimmed text.
                for (int c = 0; c < bloco0.dtServicoE.Rows.Count; c++)
                {
                    // The unit is placed inside single quotes in the filter expression, so it is
                    // compared as a string value.
                    DataRow[] rows = bloco0.dtUnidadeMedida.Select("unidade_nro = '" + bloco0.dtServicoE.Rows[c]["unidade"] + "'");
                    if (rows.Length == 0)
                    {
                        DataRow rw = bloco0.dtUnidadeMedida.NewRow();
                        rw["unidade_nro"] = padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.dtServicoE.Rows[c]["unidade"].ToString())).Trim();
                        rw["descricao"] = padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.dtServicoE.Rows[c]["descricao"].ToString())).Trim();
                        bloco0.dtUnidadeMedida.Rows.Add(rw);
                    }
                }

                // Product-derived unit rows also copy abreviado, the column that 0190 prints as
                // its second field.
                for (int i = 0; i <= bloco0.dtProdutos.Rows.Count - 1; i++)
                {
                    DataRow[] rows = bloco0.dtUnidadeMedida.Select("unidade_nro = '" + bloco0.dtProdutos.Rows[i]["unidade"] + "'");
                    if (rows.Length == 0)
                    {
                        DataRow rw = bloco0.dtUnidadeMedida.NewRow();
                        rw["unidade_nro"] = padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.dtProdutos.Rows[i]["unidade"].ToString())).Trim();
                        rw["descricao"] = padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.dtProdutos.Rows[i]["descricao"].ToString())).Trim();
                        rw["abreviado"] = padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.dtProdutos.Rows[i]["abreviado"].ToString())).Trim();
                        bloco0.dtUnidadeMedida.Rows.Add(rw);
                    }
                }

                tempRegistro190 = new List<string>();
                // Writes one 0190 per row of dtUnidadeMedida, covering both the rows that were
                // already there and those just added. qtd_registro0190 ends equal to that row
                // count.
                for (int i = 0; i <= bloco0.dtUnidadeMedida.Rows.Count - 1; i++)
                {
                    tempRegistro190 = new List<string>();
                    tempRegistro190.Add("|0190");
                    tempRegistro190.Add(padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.dtUnidadeMedida.Rows[i]["unidade_nro"].ToString())).Trim());
                    tempRegistro190.Add(padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.dtUnidadeMedida.Rows[i]["abreviado"].ToString())).Trim());
                    tempRegistro190.Add("");
                    qtd_bloco0++;
                    sb.AppendLine(string.Join("|", tempRegistro190.ToArray()));
                    contador += 1;
                    qtd_registro0190 += 1;
                }

                //Registro 0200 
                List<String> linhaRegistroAux6 = new List<String>();

                // Services whose codigo is missing from dtProdutos are appended to it with an
                // empty ncm, so the 0200 loop below covers products and services alike. A second
                // call on the same object finds these rows already present and adds none.
                for (int i = 0; i <= bloco0.dtServicoE.Rows.Count - 1; i++)
                {
                    DataRow[] rows = bloco0.dtProdutos.Select("codigo = '" + bloco0.dtServicoE.Rows[i]["codigo"] + "'");
                    if (rows.Length == 0)
                    {
                        DataRow rw = bloco0.dtProdutos.NewRow();
                        rw["codigo"] = bloco0.dtServicoE.Rows[i]["codigo"].ToString().Trim();
                        rw["produto"] = padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.dtServicoE.Rows[i]["produto"].ToString())).Trim();
                        rw["codigo_barra"] = bloco0.dtServicoE.Rows[i]["codigo_barra"].ToString().Trim();
                        rw["unidade"] = padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.dtServicoE.Rows[i]["unidade"].ToString())).Trim();
                        rw["abc"] = bloco0.dtServicoE.Rows[i]["abc"].ToString().Trim();
                        rw["tipo"] = bloco0.dtServicoE.Rows[i]["tipo"].ToString().Trim();
                        rw["ncm"] = "";
                        rw["codigo_servico"] = bloco0.dtServicoE.Rows[i]["codigo_servico"].ToString().Trim();
                        rw["icmsv"] = bloco0.dtServicoE.Rows[i]["icmsv"].ToString().Trim();
                        // CEST is left-padded to seven characters on the copied row, so "123"
                        // becomes "0000123".
                        rw["cest"] = bloco0.dtServicoE.Rows[i]["cest"].ToString().Trim().PadLeft(7, '0');
                        rw["descricao"] = padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.dtServicoE.Rows[i]["descricao"].ToString())).Trim();
                        rw["gtin"] = bloco0.dtServicoE.Rows[i]["gtin"].ToString().Trim();
                        bloco0.dtProdutos.Rows.Add(rw);
                    }

                }

                linhaRegistroAux6 = new List<String>();
                // Writes one 0200 per row of dtProdutos, now including the merged services. Every
                // field is built in a fixed position, and each optional value contributes ""
                // rather than being left out.
                for (int i = 0; i <= bloco0.dtProdutos.Rows.Count - 1; i++)
                {
                    linhaRegistroAux6 = new List<String>();
                    linhaRegistroAux6.Add("|0200");
                    linhaRegistroAux6.Add(bloco0.dtProdutos.Rows[i]["codigo"].ToString().Trim());
                    linhaRegistroAux6.Add(padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.dtProdutos.Rows[i]["produto"].ToString())).Trim());
                    // Convert.ToBoolean needs gtin to hold a boolean or a value it can convert.
                    // Only when it is true is codigo_barra written, and only when its trimmed
                    // length is 8, 12, 13 or 14; otherwise the field is empty.
                    if (Convert.ToBoolean(bloco0.dtProdutos.Rows[i]["gtin"]))
                    {
                        if ((bloco0.dtProdutos.Rows[i]["codigo_barra"].ToString().Trim().Length == 8)
                            || (bloco0.dtProdutos.Rows[i]["codigo_barra"].ToString().Trim().Length == 12)
                            || (bloco0.dtProdutos.Rows[i]["codigo_barra"].ToString().Trim().Length == 13)
                            || (bloco0.dtProdutos.Rows[i]["codigo_barra"].ToString().Trim().Length == 14)
                        ) 
                        {
                            linhaRegistroAux6.Add(bloco0.dtProdutos.Rows[i]["codigo_barra"].ToString().Trim());
                        }
                        else
                        {
                            linhaRegistroAux6.Add("");
                        }
                    }
                    else
                    {
                        linhaRegistroAux6.Add("");
                    }
                    linhaRegistroAux6.Add("");
                    linhaRegistroAux6.Add(padrao.utilitarios.RemoverCaracteresEspeciais(padrao.utilitarios.RemoverAcentos(bloco0.dtProdutos.Rows[i]["unidade"].ToString())).Trim());
                    // The item type comes from the abc column through ConverteTipoProduto. For
                    // example, abc "8" is padded to "08" and written as "03".
                    linhaRegistroAux6.Add(this.ConverteTipoProduto(bloco0.dtProdutos.Rows[i]["abc"].ToString().Trim()));
                    // A tipo of "3" leaves the NCM field empty. "1" and every other value, which
                    // share the default label, write the trimmed ncm.
                    switch (bloco0.dtProdutos.Rows[i]["tipo"].ToString().Trim())
                    {
                        case "1": default: //Mercadoria
                            linhaRegistroAux6.Add(bloco0.dtProdutos.Rows[i]["ncm"].ToString().Trim());
                            break;
                        case "3": //Serviço
                            linhaRegistroAux6.Add("");
                            break;
                    }
                    linhaRegistroAux6.Add("");

                    // The two-character NCM prefix is written only when the company row's
                    // contribuinte equals 1, ncm is not blank and tipo is not 3. Convert.ToInt32
                    // throws on a DBNull contribuinte or a non-numeric tipo, and Substring throws
                    // when ncm is shorter than two characters.
                    if (Convert.ToInt32(bloco0.drEmitente["contribuinte"]) == 1)
                    {

                        if (!String.IsNullOrEmpty(bloco0.dtProdutos.Rows[i]["ncm"].ToString().Trim()))
                        {
                            if (Convert.ToInt32(bloco0.dtProdutos.Rows[i]["tipo"]) == 3) // serviço
                            {
                                linhaRegistroAux6.Add("");
                            }
                            else
                            {
                                linhaRegistroAux6.Add(bloco0.dtProdutos.Rows[i]["ncm"].ToString().Trim().Substring(0, 2));
                            }
                        }
                        else
                        {
                            linhaRegistroAux6.Add("");
                        }
                    }
                    else
                    {
                        linhaRegistroAux6.Add("");
                    }

                    // An empty codigo_servico or one equal to "0" prints nothing. Other values are
                    // padded to four characters and split after the second with a dot, so "107"
                    // becomes "0107" and then "01.07".
                    if ((String.IsNullOrEmpty(bloco0.dtProdutos.Rows[i]["codigo_servico"].ToString())) ||
                        (bloco0.dtProdutos.Rows[i]["codigo_servico"].ToString() == "0")
                     )
                    {
                        linhaRegistroAux6.Add("");
                    }
                    else
                    {
                        string strAux = bloco0.dtProdutos.Rows[i]["codigo_servico"].ToString().PadLeft(4, '0');
                        strAux = strAux.Substring(0, 2) + "." + strAux.Substring(2);
                        linhaRegistroAux6.Add(strAux);
                    }

                    // An empty icmsv prints "0,00". Otherwise the "n2" format and the removal of
                    // "." depend on a culture whose group separator is "." and decimal separator
                    // is ",", as in pt-BR, where 1234.5 gives "1.234,50" and then "1234,50".
                    if (String.IsNullOrEmpty(bloco0.dtProdutos.Rows[i]["icmsv"].ToString()))
                    {
                        linhaRegistroAux6.Add("0,00");
                    }
                    else
                    {
                        linhaRegistroAux6.Add(Convert.ToDouble(bloco0.dtProdutos.Rows[i]["icmsv"]).ToString("n2").Replace(".",""));
                    }

                    // CEST is re-padded on the row itself, so an empty value becomes "0000000".
                    // The following test treats that value like a missing CEST and prints an empty
                    // field.
                    bloco0.dtProdutos.Rows[i]["cest"] = bloco0.dtProdutos.Rows[i]["cest"].ToString().Trim().PadLeft(7, '0');
                    if (String.IsNullOrEmpty(bloco0.dtProdutos.Rows[i]["cest"].ToString().Trim()) ||
                        (bloco0.dtProdutos.Rows[i]["cest"].ToString().Trim() == "0000000"))
                    {
                        linhaRegistroAux6.Add("");
                    }
                    else
                    {
                        linhaRegistroAux6.Add(bloco0.dtProdutos.Rows[i]["cest"].ToString().Trim());
                    }

                    linhaRegistroAux6.Add("");
                    // Each 0200 raises the block total, contador and qtd_registro0200, which block
                    // 9 reports in the explicit 9900 line for 0200.
                    qtd_bloco0++;
                    sb.AppendLine(string.Join("|", linhaRegistroAux6.ToArray()));
                    contador += 1;
                    qtd_registro0200 += 1;
                }


                // Registro 0205
                List<String> linhaRegistroAux61 = new List<String>();
                // Writes one 0205 per row of dtAlteracaoProduto. Both date columns must convert
                // with Convert.ToDateTime; a DBNull in either throws InvalidCastException.
                for (int i = 0; i <= bloco0.dtAlteracaoProduto.Rows.Count - 1; i++)
                {
                    linhaRegistroAux61 = new List<String>();
                    linhaRegistroAux61.Add("|0205");
                    linhaRegistroAux61.Add(bloco0.dtAlteracaoProduto.Rows[i]["desc_anterior"].ToString().Trim());
                    linhaRegistroAux61.Add(Convert.ToDateTime(bloco0.dtAlteracaoProduto.Rows[i]["data_inicial"]).ToString("ddMMyyyy"));
                    linhaRegistroAux61.Add(Convert.ToDateTime(bloco0.dtAlteracaoProduto.Rows[i]["data_final"]).ToString("ddMMyyyy"));
                    linhaRegistroAux61.Add(bloco0.dtAlteracaoProduto.Rows[i]["cod_anterior"].ToString().Trim());
                    linhaRegistroAux61.Add("");
                    qtd_bloco0++;
                    sb.AppendLine(string.Join("|", linhaRegistroAux61.ToArray()));
                }


                // Registro 0206 

                List<String> linhaRegistroAux62 = new List<String>();
                // The fuel type list is extended only when fuel rows exist, matching the block 9
                // test on the same table before it writes the 9900 line for 0206.
                if (bloco0.dtCombustiveis.Rows.Count > 0)
                {
                    tipos_registros_existentes.Add("0206");
                }

                // Writes one 0206 per fuel row with its trimmed code. The count is kept in
                // qtd_registro0206 for the matching 9900 line.
                for (int i = 0; i <= bloco0.dtCombustiveis.Rows.Count - 1; i++)
                {
                    linhaRegistroAux62 = new List<String>();
                    linhaRegistroAux62.Add("|0206");
                    linhaRegistroAux62.Add(bloco0.dtCombustiveis.Rows[i]["codigo"].ToString().Trim());
                    linhaRegistroAux62.Add("");
                    qtd_bloco0++;
                    contador += 1;
                    qtd_registro0206 += 1;
                    sb.AppendLine(string.Join("|", linhaRegistroAux62.ToArray()));
                }


                // Registro 0210
                List<String> linhaRegistroAux7 = new List<String>();
                // Writes one 0210 per consumption row. Quantity and loss use six decimals with "."
                // removed, so 2.5 prints "2,500000" under pt-BR.
                for (int i = 0; i <= bloco0.dtConsumo.Rows.Count - 1; i++)
                {
                    linhaRegistroAux7.Clear();
                    linhaRegistroAux7.Add("|0210");
                    linhaRegistroAux7.Add(bloco0.dtConsumo.Rows[i]["codigo"].ToString().Trim());
                    linhaRegistroAux7.Add(Convert.ToDouble(bloco0.dtConsumo.Rows[i]["quantidade"]).ToString("n6").Replace(".", ""));
                    linhaRegistroAux7.Add(Convert.ToDouble(bloco0.dtConsumo.Rows[i]["qtde_perda"]).ToString("n6").Replace(".",""));
                    linhaRegistroAux7.Add("");
                    qtd_bloco0++;
                    contador += 1;
                    sb.AppendLine(string.Join("|", linhaRegistroAux7.ToArray()));
                }

                // Registro 0220
                List<String> linhaRegistroAux9 = new List<String>();
                // Writes one 0220 per conversion row with the unit as stored and the factor at six
                // decimals. These lines have no qtd_registro counter, so block 9 lists them
                // through its scan.
                for (int i = 0; i <= bloco0.dtUnidadeConversao.Rows.Count - 1; i++)
                {
                    linhaRegistroAux9.Clear();
                    linhaRegistroAux9.Add("|0220");
                    linhaRegistroAux9.Add(bloco0.dtUnidadeConversao.Rows[i]["unidade"].ToString());
                    linhaRegistroAux9.Add(Convert.ToDouble(bloco0.dtUnidadeConversao.Rows[i]["fator"]).ToString("n6").Replace(".",""));
                    linhaRegistroAux9.Add("");
                    qtd_bloco0++;
                    contador += 1;
                    sb.AppendLine(string.Join("|", linhaRegistroAux9.ToArray()));

                }
                
                // Registro 0300
                List<String> linhaRegistroAux10 = new List<String>();
                // Writes one 0300 per asset row. The trimmed codigo fills both the first data
                // field and the fourth, around the type and the untrimmed description.
                for (int i = 0; i <= bloco0.dtAtivoImobilizado.Rows.Count - 1; i++)
                {
                    linhaRegistroAux10.Clear();
                    linhaRegistroAux10.Add("|0300");
                    linhaRegistroAux10.Add(bloco0.dtAtivoImobilizado.Rows[i]["codigo"].ToString().Trim());
                    linhaRegistroAux10.Add(bloco0.dtAtivoImobilizado.Rows[i]["tipo_mercadoria"].ToString());
                    linhaRegistroAux10.Add(bloco0.dtAtivoImobilizado.Rows[i]["descricao"].ToString().Trim());
                    linhaRegistroAux10.Add(bloco0.dtAtivoImobilizado.Rows[i]["codigo"].ToString().Trim());
                    linhaRegistroAux10.Add(bloco0.dtAtivoImobilizado.Rows[i]["conta_analitica"].ToString());
                    linhaRegistroAux10.Add(bloco0.dtAtivoImobilizado.Rows[i]["nro_parcelas"].ToString());
                    linhaRegistroAux10.Add("");
                    qtd_bloco0++;
                    sb.AppendLine(string.Join("|", linhaRegistroAux10.ToArray()));

                }

                // Registro 0305
                List<String> linhaRegistroAux11 = new List<String>();
                // Writes one 0305 per asset-use row. The cost centre, name and useful life are
                // copied as text.
                for (int i = 0; i <= bloco0.dtUtilizacaoAtivo.Rows.Count - 1; i++)
                {
                    linhaRegistroAux11.Clear();
                    linhaRegistroAux11.Add("|0305");
                    linhaRegistroAux11.Add(bloco0.dtUtilizacaoAtivo.Rows[i]["centro_custo"].ToString());
                    linhaRegistroAux11.Add(bloco0.dtUtilizacaoAtivo.Rows[i]["nome"].ToString().Trim());
                    linhaRegistroAux11.Add(bloco0.dtUtilizacaoAtivo.Rows[i]["vida_util"].ToString());
                    linhaRegistroAux11.Add("");
                    qtd_bloco0++;
                    sb.AppendLine(string.Join("|", linhaRegistroAux11.ToArray()));
                }

                // Registro 0600
                List<String> tmpCentroCusto = new List<String>();
                // Writes one 0600 per cost-centre row. The change date goes first in ddMMyyyy form
                // and must be convertible with Convert.ToDateTime.
                for (int i = 0; i <= bloco0.dtCentrosCusto.Rows.Count - 1; i++)
                {
                    tmpCentroCusto.Clear();
                    tmpCentroCusto.Add("|0600");
                    tmpCentroCusto.Add(Convert.ToDateTime(bloco0.dtCentrosCusto.Rows[i]["data_alteracao"]).ToString("ddMMyyyy"));
                    tmpCentroCusto.Add(bloco0.dtCentrosCusto.Rows[i]["codigo"].ToString().Trim());
                    tmpCentroCusto.Add(bloco0.dtCentrosCusto.Rows[i]["nome"].ToString().Trim());
                    tmpCentroCusto.Add("");
                    qtd_bloco0++;
                    sb.AppendLine(string.Join("|", tmpCentroCusto.ToArray()));

                }

                //Bloco 0

                List<String> linhaRegistro0990 = new List<String>();
                // Raising the count before 0990 is printed makes the total include the 0990 line
                // itself. For example, 0000, 0001, 0005, 0100 and one each of 0150, 0190 and 0200
                // make 7, so 0990 prints 8.
                qtd_bloco0++;
                linhaRegistro0990.Add("|0990");
                linhaRegistro0990.Add(qtd_bloco0.ToString());
                linhaRegistro0990.Add("");
                sb.AppendLine(string.Join("|", linhaRegistro0990.ToArray()));
            
            }
            // First stage increment, applied whether or not block 0 was written.
            contadorBackGround = contadorBackGround + 1;

            // Block B is written unconditionally as an empty block: B001 with indicator 1 and B990
            // with count 2. Its first element is "" followed by the type, which gives the same
            // |B001|1| shape as block 0's leading-pipe style.
            List<String> linhaEncerrramentoBlocoB = new List<String>();
            List<String> linhaEncerrramentoBlocoB2 = new List<String>();
            linhaEncerrramentoBlocoB2.Add("");
            linhaEncerrramentoBlocoB2.Add("B001");
            linhaEncerrramentoBlocoB2.Add("1");
            linhaEncerrramentoBlocoB2.Add("");
            qtd_blocoB++;
            linhaEncerrramentoBlocoB.Add("");
            linhaEncerrramentoBlocoB.Add("B990");
            linhaEncerrramentoBlocoB.Add("2");
            linhaEncerrramentoBlocoB.Add("");
            qtd_blocoB++;
            sb.AppendLine(string.Join("|", linhaEncerrramentoBlocoB2.ToArray()));
            sb.AppendLine(string.Join("|", linhaEncerrramentoBlocoB.ToArray()));


            if (padrao.Pa_26_00.pa_26_00.chBlocoC.Checked == true)
            {
                List<String> linhaRegistro0001 = new List<string>();

                // With no notes the block is still opened and closed, with indicator 1 and a C990
                // count of 2 that covers C001 and C990.
                if (blocoC.dtNotasFiscais.Rows.Count <= 0)
                {
                    linhaRegistro0001.Add("");
                    linhaRegistro0001.Add("C001");
                    linhaRegistro0001.Add("1");
                    linhaRegistro0001.Add("");
                    qtd_blocoC++;

                    List<String> linhaRegistroC999 = new List<string>();
                    linhaRegistroC999.Add("");
                    linhaRegistroC999.Add("C990");
                    linhaRegistroC999.Add("2");
                    linhaRegistroC999.Add("");
                    qtd_blocoC++;
                    sb.AppendLine(string.Join("|", linhaRegistro0001.ToArray()));
                    sb.AppendLine(string.Join("|", linhaRegistroC999.ToArray()));
                }
                else
                {

                    // C001 with indicator 0 opens a block that will hold at least one C100.
                    linhaRegistro0001.Add("");
                    linhaRegistro0001.Add("C001");
                    linhaRegistro0001.Add("0");
                    linhaRegistro0001.Add("");
                    qtd_blocoC++;

                    sb.AppendLine(string.Join("|", linhaRegistro0001.ToArray()));

                    List<String> linhaRegistroC100 = new List<string>();

                    // REGISTRO FILHO - 02
                    for (int i = 0; i <= blocoC.dtNotasFiscais.Rows.Count - 1; i++)
                    {
                        linhaRegistroC100 = new List<string>();
                        linhaRegistroC100.Add("|C100");

                        // In the short layouts a tipo of "1" or "0" is copied into the first
                        // field, and any other tipo adds no field. The model "55" is added only
                        // when uso is "6".
                        if ((blocoC.dtNotasFiscais.Rows[i]["situacao"].ToString() == "02") || (blocoC.dtNotasFiscais.Rows[i]["situacao"].ToString() == "04"))
                        {
                            if (blocoC.dtNotasFiscais.Rows[i]["tipo"].ToString() == "1")
                            { linhaRegistroC100.Add("1");}
                            else if ( blocoC.dtNotasFiscais.Rows[i]["tipo"].ToString() == "0")
                                linhaRegistroC100.Add("0");
                            linhaRegistroC100.Add("0");
                            linhaRegistroC100.Add("");

                            if (blocoC.dtNotasFiscais.Rows[i]["uso"].ToString() == "6")
                                linhaRegistroC100.Add("55");

                            linhaRegistroC100.Add(blocoC.dtNotasFiscais.Rows[i]["situacao"].ToString());
                            linhaRegistroC100.Add(blocoC.dtNotasFiscais.Rows[i]["serie"].ToString());
                            linhaRegistroC100.Add(blocoC.dtNotasFiscais.Rows[i]["nota"].ToString());
                            linhaRegistroC100.Add(blocoC.dtNotasFiscais.Rows[i]["nfe_chave_acesso"].ToString());
                            // Twenty-one empty fields follow the access key. The last of them
                            // produces the closing pipe.
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            
                        }
                        else if (blocoC.dtNotasFiscais.Rows[i]["situacao"].ToString() == "05")
                        {
                            if (blocoC.dtNotasFiscais.Rows[i]["tipo"].ToString() == "1")
                            { linhaRegistroC100.Add("1"); }
                            else if (blocoC.dtNotasFiscais.Rows[i]["tipo"].ToString() == "0")
                                linhaRegistroC100.Add("0");
                            linhaRegistroC100.Add("0");
                            linhaRegistroC100.Add("");

                            if (blocoC.dtNotasFiscais.Rows[i]["uso"].ToString() == "6")
                                linhaRegistroC100.Add("55");

                            linhaRegistroC100.Add(blocoC.dtNotasFiscais.Rows[i]["situacao"].ToString());
                            linhaRegistroC100.Add(blocoC.dtNotasFiscais.Rows[i]["serie"].ToString());
                            linhaRegistroC100.Add(blocoC.dtNotasFiscais.Rows[i]["nota"].ToString());
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");
                            linhaRegistroC100.Add("");

                        }
                        else if (blocoC.dtNotasFiscais.Rows[i]["situacao"].ToString() == "00")
                        {
                            if (blocoC.dtNotasFiscais.Rows[i]["tipo"].ToString() == "1")
                            { linhaRegistroC100.Add("1"); }
                            else if (blocoC.dtNotasFiscais.Rows[i]["tipo"].ToString() == "0")
                                linhaRegistroC100.Add("0");

                            linhaRegistroC100.Add("0");

                            // In the full layout the participant field is the issuer's CNPJ for
                            // tipo "0" and the recipient's for tipo "1". Any other tipo adds no
                            // field here.
                            if (blocoC.dtNotasFiscais.Rows[i]["tipo"].ToString() == "0")
                            {
                                linhaRegistroC100.Add(blocoC.dtNotasFiscais.Rows[i]["cnpj_emitente"].ToString()); 
                            }
                            else if (blocoC.dtNotasFiscais.Rows[i]["tipo"].ToString() == "1")
                            {
                                linhaRegistroC100.Add(blocoC.dtNotasFiscais.Rows[i]["cnpj_destinatario"].ToString());    
                            }
                            
                            if (blocoC.dtNotasFiscais.Rows[i]["uso"].ToString() == "6")
                                linhaRegistroC100.Add("55");

                            linhaRegistroC100.Add(blocoC.dtNotasFiscais.Rows[i]["situacao"].ToString());
                            linhaRegistroC100.Add(blocoC.dtNotasFiscais.Rows[i]["serie"].ToString());
                            linhaRegistroC100.Add(blocoC.dtNotasFiscais.Rows[i]["nota"].ToString());
                            linhaRegistroC100.Add(blocoC.dtNotasFiscais.Rows[i]["nfe_chave_acesso"].ToString());
                            // data_emissao and data_saida must both be convertible dates. A DBNull
                            // in either throws InvalidCastException from Convert.ToDateTime.
                            linhaRegistroC100.Add(Convert.ToDateTime(blocoC.dtNotasFiscais.Rows[i]["data_emissao"]).ToString("ddMMyyyy"));
                            linhaRegistroC100.Add(Convert.ToDateTime(blocoC.dtNotasFiscais.Rows[i]["data_saida"]).ToString("ddMMyyyy"));
                            // Money values pass through decimal and the "n2" format and then lose
                            // their "." group separators. Under pt-BR, 1500 becomes "1.500,00" and
                            // is written as "1500,00".
                            linhaRegistroC100.Add(Convert.ToDecimal(blocoC.dtNotasFiscais.Rows[i]["total"]).ToString("n2").Replace(".", ""));
                            linhaRegistroC100.Add(blocoC.dtNotasFiscais.Rows[i]["tipo_pagamento"].ToString());
                            linhaRegistroC100.Add(Convert.ToDecimal(blocoC.dtNotasFiscais.Rows[i]["desconto"]).ToString("n2").Replace(".", ""));
                            // A fixed "0,00" sits between desconto and mercadoria, and
                            // frete_por_conta is copied as stored before the freight, insurance
                            // and other-expense amounts.
                            linhaRegistroC100.Add("0,00");
                            linhaRegistroC100.Add(Convert.ToDecimal(blocoC.dtNotasFiscais.Rows[i]["mercadoria"]).ToString("n2").Replace(".", ""));
                            linhaRegistroC100.Add(blocoC.dtNotasFiscais.Rows[i]["frete_por_conta"].ToString());

                            linhaRegistroC100.Add(Convert.ToDecimal(blocoC.dtNotasFiscais.Rows[i]["frete"]).ToString("n2").Replace(".", ""));
                            linhaRegistroC100.Add(Convert.ToDecimal(blocoC.dtNotasFiscais.Rows[i]["seguro"]).ToString("n2").Replace(".", ""));
                            linhaRegistroC100.Add(Convert.ToDecimal(blocoC.dtNotasFiscais.Rows[i]["outras_despesas"]).ToString("n2").Replace(".", ""));
                            // The ICMS, substitution, IPI, PIS and COFINS amounts follow in fixed
                            // order. The final empty element closes the line.
                            linhaRegistroC100.Add(Convert.ToDecimal(blocoC.dtNotasFiscais.Rows[i]["base_icms"]).ToString("n2").Replace(".", ""));
                            linhaRegistroC100.Add(Convert.ToDecimal(blocoC.dtNotasFiscais.Rows[i]["valor_icms"]).ToString("n2").Replace(".", ""));
                            linhaRegistroC100.Add(Convert.ToDecimal(blocoC.dtNotasFiscais.Rows[i]["base_st"]).ToString("n2").Replace(".", ""));
                            linhaRegistroC100.Add(Convert.ToDecimal(blocoC.dtNotasFiscais.Rows[i]["valor_st"]).ToString("n2").Replace(".", ""));
                            linhaRegistroC100.Add(Convert.ToDecimal(blocoC.dtNotasFiscais.Rows[i]["valor_ipi"]).ToString("n2").Replace(".", ""));
                            linhaRegistroC100.Add(Convert.ToDecimal(blocoC.dtNotasFiscais.Rows[i]["valor_pis"]).ToString("n2").Replace(".", ""));
                            linhaRegistroC100.Add(Convert.ToDecimal(blocoC.dtNotasFiscais.Rows[i]["valor_cofins"]).ToString("n2").Replace(".", ""));
                            linhaRegistroC100.Add(Convert.ToDecimal(blocoC.dtNotasFiscais.Rows[i]["valor_pis_st"]).ToString("n2").Replace(".", ""));
                            linhaRegistroC100.Add(Convert.ToDecimal(blocoC.dtNotasFiscais.Rows[i]["valor_cofins_st"]).ToString("n2").Replace(".", ""));
                            linhaRegistroC100.Add("");
                       
                        }
                        // The C100 is counted and appended for every note, including notes whose
                        // situacao matched no branch.
                        qtd_blocoC++;
                        contador += 1;
                        sb.AppendLine(string.Join("|", linhaRegistroC100.ToArray()));
                    List<String> linhaRegistroC101 = new List<String>();
                        linhaRegistroC101.Clear();
                        if ((Convert.ToDouble(blocoC.dtNotasFiscais.Rows[i]["valor_fcp"]) > 0) ||
                            (Convert.ToDouble(blocoC.dtNotasFiscais.Rows[i]["valor_icms_uf_dest"]) > 0) ||
                            (Convert.ToDouble(blocoC.dtNotasFiscais.Rows[i]["valor_icms_uf_rem"]) > 0) 
                        )
                        {
                         
                                linhaRegistroC101.Add("|C101");
                                linhaRegistroC101.Add(Convert.ToDecimal(blocoC.dtNotasFiscais.Rows[i]["valor_fcp"]).ToString("n2").Replace(".", ""));
                                linhaRegistroC101.Add(Convert.ToDecimal(blocoC.dtNotasFiscais.Rows[i]["valor_icms_uf_dest"]).ToString("n2").Replace(".", ""));
                                linhaRegistroC101.Add(Convert.ToDecimal(blocoC.dtNotasFiscais.Rows[i]["valor_icms_uf_rem"]).ToString("n2").Replace(".", ""));
                                linhaRegistroC101.Add(""); 
                                qtd_blocoC++;
                                contador += 1;
                            sb.AppendLine(string.Join("|", linhaRegistroC101.ToArray()));
                        }
                    }

                // C113-> C116

                List<String> linhaRegistroC113 = new List<String>();
                // C113, C114, C115, C116 and C120 lines are written in runs after every C100 and
                // C101, one per row of their tables, not under the note they belong to. These
                // lists have no trailing empty element, so the closing pipe is added by
                // concatenation.
                for (int i = 0; i <= blocoC.dtDocRef.Rows.Count - 1; i++)
                {
                    linhaRegistroC113.Clear();
                    linhaRegistroC113.Add("|C113");
                    linhaRegistroC113.Add(blocoC.dtDocRef.Rows[i]["informacao"].ToString());
                    linhaRegistroC113.Add(blocoC.dtDocRef.Rows[i]["tipo"].ToString());
                    linhaRegistroC113.Add(blocoC.dtDocRef.Rows[i]["tipo_emissao"].ToString());
                    linhaRegistroC113.Add(blocoC.dtDocRef.Rows[i]["participante"].ToString());
                    linhaRegistroC113.Add(blocoC.dtDocRef.Rows[i]["cod_documento"].ToString());
                    linhaRegistroC113.Add(blocoC.dtDocRef.Rows[i]["serie"].ToString());
                    linhaRegistroC113.Add("");
                    linhaRegistroC113.Add(blocoC.dtDocRef.Rows[i]["nota"].ToString());
                    // data_emissao is written with a plain ToString here, unlike C116, which
                    // formats its date as ddMMyyyy.
                    linhaRegistroC113.Add(blocoC.dtDocRef.Rows[i]["data_emissao"].ToString());
                    qtd_blocoC++;
                    sb.AppendLine(string.Join("|", linhaRegistroC113.ToArray()) + "|");
                }

                    
                // 'Referenciado ao ECF
                List<String> linhaRegistroC114 = new List<String>();
                // Each cupom reference row gives one C114 with model, ECF serial, register number,
                // document number and date copied as stored.
                for (int i = 0; i <= blocoC.dtCupomRef.Rows.Count - 1; i++)
                {
                    linhaRegistroC114.Clear();
                    linhaRegistroC114.Add("|C114");
                    linhaRegistroC114.Add(blocoC.dtCupomRef.Rows[i]["COD_MOD"].ToString());
                    linhaRegistroC114.Add(blocoC.dtCupomRef.Rows[i]["ECF_FAB"].ToString());
                    linhaRegistroC114.Add(blocoC.dtCupomRef.Rows[i]["ECF_CX"].ToString());
                    linhaRegistroC114.Add(blocoC.dtCupomRef.Rows[i]["NUM_DOC"].ToString());
                    linhaRegistroC114.Add(blocoC.dtCupomRef.Rows[i]["DT_DOC"].ToString());
                    qtd_blocoC++;
                    sb.AppendLine(string.Join("|", linhaRegistroC114.ToArray()) + "|");
                }
               
                // '- Coloca aqui  registro C115
                List<String> linhaRegistroC115 = new List<String>();
                // Each row of dtColeta gives one C115 with pickup and delivery identifiers copied
                // as stored.
                for (int i = 0; i <= blocoC.dtColeta.Rows.Count - 1; i++)
                {
                    linhaRegistroC115.Clear();
                    linhaRegistroC115.Add("|C115");
                    linhaRegistroC115.Add(blocoC.dtColeta.Rows[i]["IND_CARGA"].ToString());
                    linhaRegistroC115.Add(blocoC.dtColeta.Rows[i]["CNPJ_COL"].ToString());
                    linhaRegistroC115.Add(blocoC.dtColeta.Rows[i]["IE_COL"].ToString());
                    linhaRegistroC115.Add(blocoC.dtColeta.Rows[i]["CPF_COL"].ToString());
                    linhaRegistroC115.Add(blocoC.dtColeta.Rows[i]["COD_MUN_COL"].ToString());
                    linhaRegistroC115.Add(blocoC.dtColeta.Rows[i]["CNPJ_ENTG"].ToString());
                    linhaRegistroC115.Add(blocoC.dtColeta.Rows[i]["IE_ENTG"].ToString());
                    linhaRegistroC115.Add(blocoC.dtColeta.Rows[i]["CPF_ENTG"].ToString());
                    linhaRegistroC115.Add(blocoC.dtColeta.Rows[i]["COD_MUN_ENTG"].ToString());
                    qtd_blocoC++;
                    sb.AppendLine(string.Join("|", linhaRegistroC115.ToArray()) + "|");
                }

                // '- Coloca aqui registro C116
                List<String> linhaRegistroC116 = new List<String>();
                // Each row of dtCFe gives one C116 with the fixed model "59", series, access key,
                // number and an emission date formatted as ddMMyyyy.
                for (int i = 0; i <= blocoC.dtCFe.Rows.Count - 1; i++)
                {
                    linhaRegistroC116.Clear();
                    linhaRegistroC116.Add("|C116");
                    linhaRegistroC116.Add("59");
                    linhaRegistroC116.Add(blocoC.dtCFe.Rows[i]["serie"].ToString());
                    linhaRegistroC116.Add(blocoC.dtCFe.Rows[i]["nfe_chave_acesso"].ToString());
                    linhaRegistroC116.Add(blocoC.dtCFe.Rows[i]["nota"].ToString());
                    linhaRegistroC116.Add(Convert.ToDateTime(blocoC.dtCFe.Rows[i]["data_emissao"]).ToString("ddMMyyyy"));
                    qtd_blocoC++;
                    sb.AppendLine(string.Join("|", linhaRegistroC116.ToArray()) + "|");
                }

                // '- Coloca aqui  registros C120

                List<String> linhaRegistroC120 = new List<String>();
                // Each import document gives one C120 with a fixed "0" first field, the document
                // number, PIS and COFINS amounts in "n2" form and num_draw.
                for (int i = 0; i <= blocoC.dtDocImport.Rows.Count - 1; i++)
                {
                    linhaRegistroC120.Clear();
                    linhaRegistroC120.Add("|C120");
                    linhaRegistroC120.Add("0");
                    linhaRegistroC120.Add(blocoC.dtDocImport.Rows[i]["nro_doc"].ToString());
                    linhaRegistroC120.Add(Convert.ToDecimal(blocoC.dtDocImport.Rows[i]["pis"]).ToString("n2").Replace(".", ""));
                    linhaRegistroC120.Add(Convert.ToDecimal(blocoC.dtDocImport.Rows[i]["cofins"]).ToString("n2").Replace(".", ""));
                    linhaRegistroC120.Add(blocoC.dtDocImport.Rows[i]["num_draw"].ToString());
                    qtd_blocoC++;
                    sb.AppendLine(string.Join("|", linhaRegistroC120.ToArray()) + "|");
                }

                // '- Registro 990

                List<String> linhaRegistroC990 = new List<String>();
                // C990 is counted before it is printed, as 0990 is. For example, one note with a
                // C101 and no C113 to C120 rows gives C001, C100, C101 and C990, printed as 4.
                qtd_blocoC++;
                linhaRegistroC990.Add("");
                linhaRegistroC990.Add("C990");
                linhaRegistroC990.Add(qtd_blocoC.ToString());
                linhaRegistroC990.Add("");
                sb.AppendLine(string.Join("|", linhaRegistroC990.ToArray()));
              }
            }
            else if (padrao.Pa_26_00.pa_26_00.chBlocoC.Checked == false)
            {
                // With chBlocoC clear, block C is the same empty pair as for an empty note table:
                // C001 with indicator 1 and C990 with count 2.
                List<String> linhaRegistro0001 = new List<string>();
                List<String> linhaRegistroC990 = new List<string>();

                linhaRegistro0001.Add("");
                linhaRegistro0001.Add("C001");
                linhaRegistro0001.Add("1");
                linhaRegistro0001.Add("");
                qtd_blocoC++;

                linhaRegistroC990.Add("");
                linhaRegistroC990.Add("C990");
                linhaRegistroC990.Add("2");
                linhaRegistroC990.Add("");
                qtd_blocoC++;

                sb.AppendLine(string.Join("|", linhaRegistro0001.ToArray()));
                sb.AppendLine(string.Join("|", linhaRegistroC990.ToArray()));
            }

            //fim do bloco C  

            contadorBackGround = contadorBackGround + 1;

            if (padrao.Pa_26_00.pa_26_00.chBlocoD.Checked == true)
            {
                List<String> tmpD100 = new List<String>();
                List<String> tmpNotaD190 = new List<String>();
                List<String> Tmp_NOTA_D197 = new List<String>();
                if (blocoD.dtConhecimentos.Rows.Count > 0)
                {
                    // abre o bloco D COM MOVIMENTO
                    List<String> tmpD001p = new List<String>();
                    // D001 with indicator 0 is written only when at least one transport document
                    // row exists.
                    tmpD001p.Add("");
                    tmpD001p.Add("D001");
                    tmpD001p.Add("0");
                    tmpD001p.Add("");
                    qtd_blocoD++; sb.AppendLine(string.Join("|", tmpD001p.ToArray()));

                    DataSet dsXml2 = new DataSet();

                    // percorre todos os CTEs, monta os registros D100, D190 e D197

                    for (int i = 0; i <= blocoD.dtConhecimentos.Rows.Count - 1; i++)
                    {
                        // The XML text of each row is loaded into a fresh DataSet. Its tables are
                        // named after XML elements such as ide, vPrest, toma3 and ICMS00, so every
                        // lookup by table name and Rows[0] assumes one such element per document.
                        // A missing table throws when it is indexed.
                        XmlTextReader xmlreader = new XmlTextReader(new StringReader(blocoD.dtConhecimentos.Rows[i]["xml"].ToString().Trim()));
                        // With no resolver the reader fetches no external entities or DTDs that
                        // the document references.
                        xmlreader.XmlResolver = null;
                        dsXml2 = new DataSet();
                        dsXml2.ReadXml(xmlreader);


                        // Per-document values shared by the D100, D190 and D197 lines.
                        // STR_CST_ICMS holds the CST, dAliqReducao holds pRedBC, dbICMS and dvICMS
                        // hold base and value, and dbcISS receives the rate read from the
                        // pICMS-style fields. All of them are reset for each document.
                        String STR_CST_ICMS = "";
                        Double dAliqReducao = 0;
                        Double dbcISS = 0;
                        Double dVlISS = 0;
                        Double dbICMS = 0;
                        Double dvICMS = 0;

                        tmpD100 = new List<String>();
 
                        // D100 starts with two fixed values, "1" and "0", before the taker CNPJ.
                        tmpD100.Add("");
                        tmpD100.Add("D100");
                        tmpD100.Add("1");
                        tmpD100.Add("0");
                        
                        // The taker CNPJ comes either from toma3, whose toma value 0 to 3 selects
                        // the rem, exped, receb or dest table, or directly from toma4. A toma
                        // outside 0 to 3 adds an empty field, and a document with neither table
                        // adds no field at all.
                        if (dsXml2.Tables.Contains("toma3")==true)
                        {  
                            string retorno_variavel_toma;
                            retorno_variavel_toma = "";
                            switch (Convert.ToString(dsXml2.Tables["toma3"].Rows[0]["toma"]))
                                {
                                    case "0":
                                        { retorno_variavel_toma = dsXml2.Tables["rem"].Rows[0]["CNPJ"].ToString(); break; }
                                    case "1":
                                        { retorno_variavel_toma = dsXml2.Tables["exped"].Rows[0]["CNPJ"].ToString(); break; }
                                    case "2":
                                        { retorno_variavel_toma = dsXml2.Tables["receb"].Rows[0]["CNPJ"].ToString(); break; }
                                    case "3":
                                        { retorno_variavel_toma = dsXml2.Tables["dest"].Rows[0]["CNPJ"].ToString(); break; }
                                }
                            tmpD100.Add(retorno_variavel_toma);
                        }
                        else if (dsXml2.Tables.Contains("toma4") == true)
                        {
                            tmpD100.Add(dsXml2.Tables["toma4"].Rows[0]["CNPJ"].ToString());    
                        }                 
                      // The model code is copied from ide/mod.
                      tmpD100.Add(dsXml2.Tables["ide"].Rows[0]["mod"].ToString());
                     // status must parse as "True" or "False" (case-insensitive, trimmed); an
                     // empty value throws FormatException. False writes "04" and true writes "00".
                     if (!Convert.ToBoolean(blocoD.dtConhecimentos.Rows[i]["status"].ToString()))
                         {
                          tmpD100.Add("04");
                         }
                         else
                         {
                         tmpD100.Add("00");
                         }
                         tmpD100.Add(dsXml2.Tables["ide"].Rows[0]["serie"].ToString());
                         tmpD100.Add("0");
                         // The series, a fixed "0" and the document number precede the key.
                         tmpD100.Add(dsXml2.Tables["ide"].Rows[0]["nCT"].ToString());
                         // Removing "CTe" from the infCte id attribute leaves the rest of the id
                         // as the key field.
                         tmpD100.Add(dsXml2.Tables["infCte"].Rows[0]["id"].ToString().Replace("CTe", ""));
                         // dhEmi fills both date fields. Convert.ToDateTime parses it with the
                         // current culture before it is reformatted as ddMMyyyy.
                         tmpD100.Add(Convert.ToDateTime(dsXml2.Tables["ide"].Rows[0]["dhEmi"].ToString()).ToString("ddMMyyyy"));
                         tmpD100.Add(Convert.ToDateTime(dsXml2.Tables["ide"].Rows[0]["dhEmi"].ToString()).ToString("ddMMyyyy"));
                         tmpD100.Add(dsXml2.Tables["ide"].Rows[0]["tpCTe"].ToString());
                         tmpD100.Add(""); 
                         // XML decimals use ".", so vRec and vTPrest are copied as text with "."
                         // replaced by ",". For example, "150.75" becomes "150,75".
                         tmpD100.Add(dsXml2.Tables["vPrest"].Rows[0]["vRec"].ToString().Replace(".", ","));
                         tmpD100.Add("0,00"); 
                         tmpD100.Add("");                  
                         tmpD100.Add(dsXml2.Tables["vPrest"].Rows[0]["vTPrest"].ToString().Replace(".", ","));
                         // Only the groups ICMS00, ICMS20, ICMS60, ICMS90 and ICMSOutraUF are
                         // checked. Each group present appends its own base-and-value pair and
                         // overwrites the shared variables, so a document holding two of them gets
                         // two pairs in D100 and the later group's numbers in D190 and D197. When
                         // none is present, both fields are "0,00" and the shared values stay 0.
                         if ((dsXml2.Tables.Contains("ICMS00") == true) ||
                             (dsXml2.Tables.Contains("ICMS20") == true) ||
                             (dsXml2.Tables.Contains("ICMS60") == true) ||
                             (dsXml2.Tables.Contains("ICMS90") == true) ||
                             (dsXml2.Tables.Contains("ICMSOutraUF") == true)
                        ) 
                         {
                            if (dsXml2.Tables.Contains("ICMS00") == true)
                            {
                                dAliqReducao = 0;
                                dbICMS = Convert.ToDouble(dsXml2.Tables["ICMS00"].Rows[0]["vBC"].ToString().Replace(".", ","));
                                dvICMS = Convert.ToDouble(dsXml2.Tables["ICMS00"].Rows[0]["vICMS"].ToString().Replace(".", ","));
                                dbICMS = Convert.ToDouble(dsXml2.Tables["ICMS00"].Rows[0]["vBC"].ToString().Replace(".", ","));
                                dbcISS = Convert.ToDouble(dsXml2.Tables["ICMS00"].Rows[0]["pICMS"].ToString().Replace(".", ","));
                                tmpD100.Add(dbICMS.ToString());
                                tmpD100.Add(dvICMS.ToString());

                                STR_CST_ICMS = "00";
                            }
                            if (dsXml2.Tables.Contains("ICMS20") == true)
                            {
                                // ICMS20 is the only standard group that also reads a reduction
                                // percentage. The others set dAliqReducao to 0.
                                dAliqReducao = Convert.ToDouble(dsXml2.Tables["ICMS20"].Rows[0]["pRedBC"].ToString().Replace(".", ","));
                                dbICMS = Convert.ToDouble(dsXml2.Tables["ICMS20"].Rows[0]["vBC"].ToString().Replace(".", ","));
                                dvICMS = Convert.ToDouble(dsXml2.Tables["ICMS20"].Rows[0]["vICMS"].ToString().Replace(".", ","));
                                dbICMS = Convert.ToDouble(dsXml2.Tables["ICMS20"].Rows[0]["vBC"].ToString().Replace(".", ","));
                                tmpD100.Add(dbICMS.ToString());
                                tmpD100.Add(dvICMS.ToString());
                                STR_CST_ICMS = "20";
                                dbcISS = Convert.ToDouble(dsXml2.Tables["ICMS20"].Rows[0]["pICMS"].ToString().Replace(".", ","));
                            }

                            if (dsXml2.Tables.Contains("ICMS60") == true)
                            {
                                dAliqReducao = 0;
                                // ICMS60 takes the retained base, value and rate fields (vBCSTRet,
                                // vICMSSTRet, pICMSSTRet) instead of vBC, vICMS and pICMS.
                                dbICMS = Convert.ToDouble(dsXml2.Tables["ICMS60"].Rows[0]["vBCSTRet"].ToString().Replace(".", ","));
                                dvICMS = Convert.ToDouble(dsXml2.Tables["ICMS60"].Rows[0]["vICMSSTRet"].ToString().Replace(".", ","));
                                tmpD100.Add(dbICMS.ToString());
                                tmpD100.Add(dvICMS.ToString());
                                STR_CST_ICMS = "60";
                                dbcISS = Convert.ToDouble(dsXml2.Tables["ICMS60"].Rows[0]["pICMSSTRet"].ToString().Replace(".", ","));
                            }

                            if (dsXml2.Tables.Contains("ICMS90") == true)
                            {
                                dAliqReducao = 0;
                                dbICMS = Convert.ToDouble(dsXml2.Tables["ICMS90"].Rows[0]["vBC"].ToString().Replace(".", ","));
                                dvICMS = Convert.ToDouble(dsXml2.Tables["ICMS90"].Rows[0]["vICMS"].ToString().Replace(".", ","));
                                dbICMS = Convert.ToDouble(dsXml2.Tables["ICMS90"].Rows[0]["vBC"].ToString().Replace(".", ","));
                                tmpD100.Add(dbICMS.ToString());
                                tmpD100.Add(dvICMS.ToString());
                                STR_CST_ICMS = "90";
                                 dbcISS = Convert.ToDouble(dsXml2.Tables["ICMS90"].Rows[0]["pICMS"].ToString().Replace(".", ","));
                            }

                            if (dsXml2.Tables.Contains("ICMSOutraUF") == true)
                            {
                                // ICMSOutraUF writes its base and value into D100 as the XML text
                                // with "," in place of ".", so they keep the XML's decimal places.
                                // Its CST is set to "00".
                                dAliqReducao = Convert.ToDouble(dsXml2.Tables["ICMSOutraUF"].Rows[0]["pRedBCOutraUF"].ToString().Replace(".", ","));
                                dbICMS = Convert.ToDouble(dsXml2.Tables["ICMSOutraUF"].Rows[0]["vBCOutraUF"].ToString().Replace(".", ","));
                                dvICMS = Convert.ToDouble(dsXml2.Tables["ICMSOutraUF"].Rows[0]["vICMSOutraUF"].ToString().Replace(".", ","));
                                dbICMS = Convert.ToDouble(dsXml2.Tables["ICMSOutraUF"].Rows[0]["vBCOutraUF"].ToString().Replace(".", ","));
                                tmpD100.Add(dsXml2.Tables["ICMSOutraUF"].Rows[0]["vBCOutraUF"].ToString().Replace(".", ","));
                                tmpD100.Add(dsXml2.Tables["ICMSOutraUF"].Rows[0]["vICMSOutraUF"].ToString().Replace(".", ","));
                                STR_CST_ICMS = "00";
                                dbcISS = Convert.ToDouble(dsXml2.Tables["ICMSOutraUF"].Rows[0]["pICMSOutraUF"].ToString().Replace(".", ","));
                            }
                        }
                        else
                        {
                            tmpD100.Add("0,00");
                            tmpD100.Add("0,00");
                        }

                        // After the ICMS pair come a fixed "0,00", an empty field, a fixed "0",
                        // the start and end municipality codes, and the closing empty element.
                        tmpD100.Add("0,00");
                        tmpD100.Add(""); 
                        tmpD100.Add("0");
                        tmpD100.Add(dsXml2.Tables["ide"].Rows[0]["cMunIni"].ToString());
                        tmpD100.Add(dsXml2.Tables["ide"].Rows[0]["cMunFim"].ToString());
                        tmpD100.Add(""); 
                    // D100 has no qtd_blocoD increment of its own. The += 3 after D197 counts
                    // D100, D190 and D197 together.
                    sb.AppendLine(string.Join("|", tmpD100.ToArray()));

                    // D190 - PASSA APENAS UM REGISTRO DE NF CONSOLIDADO

                    // montando a tmp a ser inserida na tabela D190
                    tmpNotaD190 = new List<String>();
                    // One D190 per document, built from the values left by the ICMS section: CST,
                    // the ide cfop, rate, a fixed "0,00", base, value and dAliqReducao. A document
                    // without an ICMS group gets an empty CST and values printed as "0".
                    tmpNotaD190.Add("");
                    tmpNotaD190.Add("D190");
                    tmpNotaD190.Add(STR_CST_ICMS);
                    tmpNotaD190.Add(dsXml2.Tables["ide"].Rows[0]["cfop"].ToString());
                    tmpNotaD190.Add(dbcISS.ToString());
                    tmpNotaD190.Add("0,00");
                    tmpNotaD190.Add(dbICMS.ToString());
                    tmpNotaD190.Add(dvICMS.ToString()); 
                    tmpNotaD190.Add(dAliqReducao.ToString());
                    tmpNotaD190.Add("");
                    tmpNotaD190.Add("");


                    // montando o D197
                    Tmp_NOTA_D197 = new List<String>();
                    // D197 repeats the base, rate and value after three empty fields, followed by
                    // a fixed "0,00".
                    Tmp_NOTA_D197.Add("");
                    Tmp_NOTA_D197.Add("D197");
                    Tmp_NOTA_D197.Add("");
                    Tmp_NOTA_D197.Add("");
                    Tmp_NOTA_D197.Add("");
                    Tmp_NOTA_D197.Add(dbICMS.ToString());
                    Tmp_NOTA_D197.Add(dbcISS.ToString());
                    Tmp_NOTA_D197.Add(dvICMS.ToString());
                    Tmp_NOTA_D197.Add("0,00");
                    Tmp_NOTA_D197.Add(""); 
                    // Three lines per document. With two transport documents, qtd_blocoD reaches 1
                    // + 6 = 7 before D990, which then prints 8.
                    qtd_blocoD += 3;
                        sb.AppendLine(string.Join("|", tmpNotaD190.ToArray()));
                        sb.AppendLine(string.Join("|", Tmp_NOTA_D197.ToArray()));
                        contador += 1;
                        
                    }

                    List<String> tmpD990 = new List<String>();

                    qtd_blocoD ++;
                    tmpD990.Add("");
                    tmpD990.Add("D990");
                    tmpD990.Add(qtd_blocoD.ToString());
                    tmpD990.Add("");

                    sb.AppendLine(string.Join("|", tmpD990.ToArray()));
                    
                }
                else
                {
                    // abre o bloco de dados de transporte
                    List<String> tmpD001 = new List<String>();
                    List<String> tmpD990 = new List<String>();

                    // With an empty dtConhecimentos, block D is written as D001 with indicator 1
                    // and D990 with count 2.
                    tmpD001.Add("");
                    tmpD001.Add("D001");
                    tmpD001.Add("1");
                    tmpD001.Add("");
                    qtd_blocoD++;

                    tmpD990.Add("");
                    tmpD990.Add("D990");
                    tmpD990.Add("2");
                    tmpD990.Add("");
                    qtd_blocoD++;

                    sb.AppendLine(string.Join("|", tmpD001.ToArray()));
                    sb.AppendLine(string.Join("|", tmpD990.ToArray()));
                }
            }
            else
            {
                // abre o bloco de dados de transporte
                List<String> tmpD001 = new List<String>();
                List<String> tmpD990 = new List<String>();

                // With chBlocoD clear, the same empty D pair is written without touching blocoD,
                // so blocoD may be null here.
                tmpD001.Add("");
                tmpD001.Add("D001");
                tmpD001.Add("1");
                tmpD001.Add("");
                qtd_blocoD++;

                tmpD990.Add("");
                tmpD990.Add("D990");
                tmpD990.Add("2");
                tmpD990.Add("");
                qtd_blocoD++;

                sb.AppendLine(string.Join("|", tmpD001.ToArray()));
                sb.AppendLine(string.Join("|", tmpD990.ToArray()));
            }

            // Third stage increment, after block D.
            contadorBackGround += 1;
            if (padrao.Pa_26_00.pa_26_00.chBlocoE.Checked == true)
            {
                // With chBlocoE ticked, block E always writes E001, E100 and an E110 of fourteen
                // "0,00" values. E500, E510 and E520 are added only when ckProducao is ticked, so
                // E990 prints 4, or 7 with the three extra records.
                List<String> tmpE001 = new List<String>();
                tmpE001.Add("");
                tmpE001.Add("E001");
                tmpE001.Add("0");
                tmpE001.Add("");
                sb.AppendLine(string.Join("|", tmpE001.ToArray()));
                qtd_blocoE ++;

                List<String> tmpE100 = new List<String>();
                tmpE100.Add("");
                tmpE100.Add("E100");
                // The E100 period comes from blocoE's own dates, not from bloco0's.
                tmpE100.Add(blocoE.Data_Inicial.ToString("ddMMyyyy"));
                tmpE100.Add(blocoE.Data_Final.ToString("ddMMyyyy"));
                tmpE100.Add("");
                qtd_blocoE ++;
                sb.AppendLine(string.Join("|", tmpE100.ToArray()));

                List<String> tmpE110 = new List<String>();
                tmpE110.Add("");
                tmpE110.Add("E110");
                tmpE110.Add("0,00");
                tmpE110.Add("0,00");
                tmpE110.Add("0,00");
                tmpE110.Add("0,00");
                tmpE110.Add("0,00");
                tmpE110.Add("0,00");
                tmpE110.Add("0,00");
                tmpE110.Add("0,00");
                tmpE110.Add("0,00");
                tmpE110.Add("0,00");
                tmpE110.Add("0,00");
                tmpE110.Add("0,00");
                tmpE110.Add("0,00");
                tmpE110.Add("0,00");
                tmpE110.Add("");
                qtd_blocoE ++;
                sb.AppendLine(string.Join("|", tmpE110.ToArray()));


                if (padrao.Pa_26_00.pa_26_00.ckProducao.Checked == true)
                {
                    List<String> tmpE500 = new List<String>();
                    tmpE500.Add ("");
                    tmpE500.Add("E500");
                    tmpE500.Add("1");
                    tmpE500.Add(blocoE.Data_Inicial.ToString("ddMMyyyy"));
                    tmpE500.Add(blocoE.Data_Final.ToString("ddMMyyyy"));
                    tmpE500.Add("");
                    sb.AppendLine(string.Join("|", tmpE500.ToArray()));
                    qtd_blocoE ++;

                    List<String> tmpE510 = new List<String>();
                    // E510 holds fixed values, "5102" and "00" followed by three zero amounts, and
                    // reads no table.
                    tmpE510.Add("");
                    tmpE510.Add("E510");
                    tmpE510.Add("5102");
                    tmpE510.Add("00");
                    tmpE510.Add("0,00");
                    tmpE510.Add("0,00");
                    tmpE510.Add("0,00");
                    tmpE510.Add("");
                    qtd_blocoE ++;
                    sb.AppendLine(string.Join("|", tmpE510.ToArray()));
                         
                    List<String> tmpE520 = new List<String>();
                    tmpE520.Add("");
                    tmpE520.Add("E520");
                    tmpE520.Add("0,00");
                    tmpE520.Add("0,00");
                    tmpE520.Add("0,00");
                    tmpE520.Add("0,00");
                    tmpE520.Add("0,00");
                    tmpE520.Add("0,00");
                    tmpE520.Add("0,00");
                    tmpE520.Add("");
                    sb.AppendLine(string.Join("|", tmpE520.ToArray()));
                    qtd_blocoE ++;
                }
                // E990 is counted before it is printed, so its value includes itself.
                qtd_blocoE ++;
                List<String> tmpE990 = new List<String>();
                
                tmpE990.Add("");
                tmpE990.Add("E990");
                tmpE990.Add(qtd_blocoE.ToString());
                tmpE990.Add("");
                sb.AppendLine(string.Join("|", tmpE990.ToArray()));
    
            }
            else
            {
                 //abre o bloco E sem movimento
                List<String> tmpE001 = new List<String>();
                // With chBlocoE clear, block E is E001 with indicator 1 and E990 with count 2, and
                // blocoE is not read.
                List<String> TMP_BLOCO_E990 = new List<String>();
                tmpE001.Add("");
                tmpE001.Add("E001");
                tmpE001.Add("1");
                tmpE001.Add("");
                qtd_blocoE ++;
                
                TMP_BLOCO_E990.Add("");
                TMP_BLOCO_E990.Add("E990");
                TMP_BLOCO_E990.Add("2");
                TMP_BLOCO_E990.Add("");
                qtd_blocoE ++;

                sb.AppendLine(string.Join("|", tmpE001.ToArray()));
                sb.AppendLine(string.Join("|", TMP_BLOCO_E990.ToArray()));
            }

            // Fourth stage increment, after block E.
            contadorBackGround += 1;

            {
                 //abre o bloco G sem movimento
                List<String> tmpG001 = new List<String>();
                // Block G has no checkbox and is always the empty pair: G001 with indicator 1 and
                // G990 with count 2. The bare braces only limit the lifetime of the two lists.
                List<String> TMP_BLOCO_G990 = new List<String>();
                tmpG001.Add("");
                tmpG001.Add("G001");
                tmpG001.Add("1");  
                tmpG001.Add("");
                qtd_blocoG++;
                TMP_BLOCO_G990.Add("");
                TMP_BLOCO_G990.Add("G990");
                TMP_BLOCO_G990.Add("2");
                TMP_BLOCO_G990.Add("");
                qtd_blocoG++;

                sb.AppendLine(string.Join("|", tmpG001.ToArray()));
                sb.AppendLine(string.Join("|", TMP_BLOCO_G990.ToArray()));

            }

            // inicio do bloco H
            List<String> SupH001 = new List<String>();
            List<String> SupH005 = new List<String>();
            if (padrao.Pa_26_00.pa_26_00.chBlocoH.Checked == true)
            {
                // H001's indicator is "0" when dtInventario has rows and "1" otherwise. H005, H020
                // and H990 are written in both cases.
                SupH001.Add("");
                SupH001.Add("H001");
                SupH001.Add((blocoH.dtInventario.Rows.Count > 0) ? "0" : "1");
                SupH001.Add("");
                qtd_blocoH++;
    
                 sb.AppendLine(string.Join("|", SupH001.ToArray()));

                // TMPH005
                SupH005.Add("");
                SupH005.Add("H005");
                // H005 carries the inventory date, the total formatted as "n2" without "." and
                // tipo_inventario as stored.
                SupH005.Add(blocoH.data_inventario.ToString("ddMMyyyy"));
                SupH005.Add(blocoH.Total_Inventario.ToString("n2").Replace(".", ""));
                SupH005.Add(blocoH.tipo_inventario);
                SupH005.Add("");
                qtd_blocoH++;
                
                sb.AppendLine(string.Join("|", SupH005.ToArray()));

                // qtd_registroH010 takes the row count directly, which matches the loop below: it
                // writes one H010 per row with no filter.
                qtd_registroH010 = blocoH.dtInventario.Rows.Count;

                List<String> linhasBlocoH010 = new List<String>();
                for (int i=0; i <= blocoH.dtInventario.Rows.Count-1; i++)
                {
                    linhasBlocoH010.Clear();
                    linhasBlocoH010.Add("");
                    linhasBlocoH010.Add("H010");
                    // Code and unit are copied as stored. Quantity and unit cost use two decimals,
                    // so a quantity with more digits is rounded when printed.
                    linhasBlocoH010.Add(blocoH.dtInventario.Rows[i]["codigo"].ToString());
                    linhasBlocoH010.Add(blocoH.dtInventario.Rows[i]["unidade"].ToString());
                    linhasBlocoH010.Add(Convert.ToDecimal(blocoH.dtInventario.Rows[i]["quantidade"]).ToString("n2").Replace(".", ""));
                    linhasBlocoH010.Add(Convert.ToDecimal(blocoH.dtInventario.Rows[i]["custo_mercadoria"]).ToString("n2").Replace(".", ""));
                    // The line total is computed in decimal as quantidade × custo_mercadoria. For
                    // example, 2.5 × 4 = 10, written "10,00".
                    linhasBlocoH010.Add((Convert.ToDecimal(blocoH.dtInventario.Rows[i]["quantidade"]) * Convert.ToDecimal(blocoH.dtInventario.Rows[i]["custo_mercadoria"])).ToString("n2").Replace(".", ""));
                    linhasBlocoH010.Add(blocoH.dtInventario.Rows[i]["propriedade_estoque"].ToString());
                    linhasBlocoH010.Add("");
                    linhasBlocoH010.Add("");
                    // The same ContaAnalitica value goes into every H010, between two empty fields
                    // before it and two after.
                    linhasBlocoH010.Add(blocoH.ContaAnalitica);
                    linhasBlocoH010.Add("");
                    linhasBlocoH010.Add("");
                    qtd_blocoH++;
                    sb.AppendLine(string.Join("|", linhasBlocoH010.ToArray()));
                }
                // TMPH020

                List<String> linhasBlocoH020 = new List<String>();
                // One H020 with fixed values is written whatever the inventory holds.
                // (0).ToString("n2") prints "0,00" under pt-BR.
                linhasBlocoH020.Clear();
                linhasBlocoH020.Add("");
                linhasBlocoH020.Add("H020");
                linhasBlocoH020.Add("000");
                linhasBlocoH020.Add("0");
                linhasBlocoH020.Add((0).ToString("n2"));
                linhasBlocoH020.Add("");
                qtd_blocoH++;
                
                sb.AppendLine(string.Join("|", linhasBlocoH020.ToArray()));

                // H990 is counted before it is printed. Three inventory rows give H001, H005,
                // three H010, H020 and H990, printed as 7.
                qtd_blocoH++;
                List<String> tmpH990 = new List<String>();
                tmpH990.Add("");
                tmpH990.Add("H990");
                tmpH990.Add(qtd_blocoH.ToString());
                tmpH990.Add("");
                sb.AppendLine(string.Join("|", tmpH990.ToArray()));
            }
            else
            {
                // abre o bloco H sem movimento
                SupH001.Add("");
                SupH001.Add("H001");
                SupH001.Add("1");
                SupH001.Add("");
                qtd_blocoH++;

                List<String> TMP_BLOCO_H990 = new List<String>();
                TMP_BLOCO_H990.Add("");
                TMP_BLOCO_H990.Add("H990");
                TMP_BLOCO_H990.Add("2");
                TMP_BLOCO_H990.Add("");
                qtd_blocoH++;
                sb.AppendLine(string.Join("|", SupH001.ToArray()));
                sb.AppendLine(string.Join("|", TMP_BLOCO_H990.ToArray()));
            }

            //' --------------- BLOCO K ---------- 
            //' inicial do bloco K 
            List<String> tmpK100 = new List<String>();
            // These scratch lists are declared outside the block K branch so that block 9 can test
            // tmpK270, Supk275 and tmpK280 for a non-zero Count when deciding whether to list
            // K270, K275 and K280. Each list is non-empty only if at least one line of its type
            // was built in this call.
            List<String> tmpK200 = new List<String>();
            List<String> tmpK230 = new List<String>();
            List<String> tmpK235 = new List<String>();
            List<String> tmpK250 = new List<String>();
            List<String> tmpK255 = new List<String>();
            List<String> tmpK270 = new List<String>();
            List<String> Supk275 = new List<String>();
            List<String> tmpK280 = new List<String>();
                if (padrao.Pa_26_00.pa_26_00.chBlocoK.Checked == true)
            {
                // Block K opens with content when any of dtOrdemProducao, dtItens or
                // dtAcertosBlocoK has rows. The else branch is reached only when all three are
                // empty, so its test always holds there.
                if ((blocoK.dtOrdemProducao.Rows.Count > 0) ||
                    (blocoK.dtItens.Rows.Count > 0) ||
                    (blocoK.dtAcertosBlocoK.Rows.Count > 0)
                )
                {
                    List<String> tmpK001P = new List<String>();
                    List<String> tmpK010P = new List<String>();
                    tipos_registros_existentes.Add("k001");
                    tipos_registros_existentes.Add("k100");
                    tipos_registros_existentes.Add("k990");
                    tmpK001P.Add("");
                    tmpK001P.Add("K001");
                    tmpK001P.Add("0");
                    tmpK001P.Add("");
                    sb.AppendLine(string.Join("|", tmpK001P.ToArray()));

                    // In this branch qtd_blocoK is raised after each write rather than before; the
                    // total comes out the same.
                    qtd_blocoK++;
                    tmpK010P.Add("");
                    tmpK010P.Add("K010");
                    // K010 prints layout_bloco_k as stored, and K100 repeats blocoK's period
                    // dates.
                    tmpK010P.Add(blocoK.layout_bloco_k.ToString());
                    tmpK010P.Add("");

                    sb.AppendLine(string.Join("|", tmpK010P.ToArray()));
                    
                    qtd_blocoK += 1;
                    //BLOCO K100
                    tmpK100.Add("");
                    tmpK100.Add("K100");
                    tmpK100.Add(blocoK.Data_Inicial.ToString("ddMMyyyy"));
                    tmpK100.Add(blocoK.Data_Final.ToString("ddMMyyyy"));
                    tmpK100.Add("");

                    sb.AppendLine(string.Join("|", tmpK100.ToArray()));
                    
                    qtd_blocoK ++;

                    //    '- 200 Estoque Escriturado

                    if (bloco0.codigo_finalidade == 0) // Apenas para arquivos Originais
                    {
                        if (blocoK.dtItens.Rows.Count > 0)
                        {
                            tipos_registros_existentes.Add("k200");
                        }
                        //' percorre os itens somados do bloco K
                      
                        for (int i = 0; i <= blocoK.dtItens.Rows.Count - 1; i++)
                        {
                            // prepara a monta do registro 200 do K
                          
                            if ((blocoK.dtItens.Rows[i]["abc"].ToString() != "11") &&
                                (blocoK.dtItens.Rows[i]["abc"].ToString() != "12") &&
                                (blocoK.dtItens.Rows[i]["abc"].ToString() != "13")
                            )
                            {
                                tmpK200.Clear();
                                tmpK200.Add("");
                                tmpK200.Add("K200");
                                // Every K200 is dated with the final date of blocoK's period, not
                                // a per-item date.
                                tmpK200.Add(blocoK.Data_Final.ToString("ddMMyyyy"));
                                tmpK200.Add(blocoK.dtItens.Rows[i]["codigo"].ToString().Trim()); // ' Codigo do item
                                // Quantities above zero print with three decimals, so 12.5 becomes
                                // "12,500". Zero or negative quantities print "0,00".
                                if (Convert.ToDouble(blocoK.dtItens.Rows[i]["quantidade"]) > 0)
                                {
                                    tmpK200.Add(Convert.ToDouble(blocoK.dtItens.Rows[i]["quantidade"]).ToString("n3").Replace(".",""));
                                }
                                else
                                {
                                    tmpK200.Add("0,00");
                                }
                                tmpK200.Add(blocoK.dtItens.Rows[i]["propriedade_estoque"].ToString());
                                // The owner CNPJ is written only when propriedade_estoque is "2";
                                // otherwise the field is empty.
                                if (blocoK.dtItens.Rows[i]["propriedade_estoque"].ToString() == "2")
                                {
                                    tmpK200.Add(blocoK.dtItens.Rows[i]["cnpj"].ToString());
                                }
                                else 
                                {
                                    tmpK200.Add("");
                                }
                                tmpK200.Add("");

                                sb.AppendLine(string.Join("|", tmpK200.ToArray()));
                                // Each K200 raises qtd_registroK200, which block 9 prints in its
                                // explicit 9900 line for K200.
                                qtd_blocoK += 1;
                                contador += 1;
                                qtd_registroK200 += 1;
                            }
                        }
                        
                        //' Bloco K  ' registros de produção
                        //' K230  - BENEFICIAMENTO, DESMONTAGEM, PROD CONJUNTA
                        //' Ordem de Produção

                        if (padrao.Pa_26_00.pa_26_00.ckProducao.Checked == true)
                        {
                            // Each production order gives one K230, with its emission and delivery
                            // dates, order number, code and quantity at three decimals, followed
                            // immediately by its K235 lines.
                            if (blocoK.dtOrdemProducao.Rows.Count > 0)
                            {
                                tipos_registros_existentes.Add("k230");
                            }
                            for (int i = 0; i <= blocoK.dtOrdemProducao.Rows.Count - 1; i++)
                            {
                                // prepara a monta do registro 230 do K
                                tmpK230.Clear();
                                tmpK230.Add("");
                                tmpK230.Add("K230");
                                tmpK230.Add(Convert.ToDateTime(blocoK.dtOrdemProducao.Rows[i]["emissao"]).ToString("ddMMyyyy"));
                                tmpK230.Add(Convert.ToDateTime(blocoK.dtOrdemProducao.Rows[i]["entrega"]).ToString("ddMMyyyy"));
                                tmpK230.Add(blocoK.dtOrdemProducao.Rows[i]["pedido"].ToString());
                                tmpK230.Add(blocoK.dtOrdemProducao.Rows[i]["codigo"].ToString().Trim());
                                tmpK230.Add(Convert.ToDouble(blocoK.dtOrdemProducao.Rows[i]["quantidade"]).ToString("n3").Replace(".",""));

                                tmpK230.Add("");
                                sb.AppendLine(string.Join("|", tmpK230.ToArray()));
                                
                                qtd_blocoK +=1 ;
                                contador +=1 ;
                                qtd_registroK230 += 1;

                                // Coloca as matérias primas relacionadas a ordem de produção

                                // captura os registros que tem o mesmo pedido q a op
                                DataRow[] rows;
                                // pedido is placed in the filter without quotes, so it is read as
                                // a numeric literal. Each matching raw-material row with a
                                // positive quantidade becomes a K235 directly under this K230, and
                                // rows with zero or negative quantity are skipped.
                                rows = blocoK.dtMateriaPrima.Select("pedido = " + blocoK.dtOrdemProducao.Rows[i]["pedido"] + "");
                                if (rows.Length > 0)
                                {
                                    tipos_registros_existentes.Add("k235");
                                    for (int j = 0; j <= rows.Length - 1; j++)
                                    {
                                        if (Convert.ToDouble(rows[j]["quantidade"]) > 0)
                                        {
                                            tmpK235.Clear();
                                            tmpK235.Add("");
                                            tmpK235.Add("K235");
                                            tmpK235.Add(Convert.ToDateTime(rows[j]["emissao"]).ToString("ddMMyyyy"));
                                            tmpK235.Add(rows[j]["codigo"].ToString().Trim());
                                            // The K235 quantity uses three decimals like K230, and
                                            // two empty fields close the line.
                                            tmpK235.Add(Convert.ToDouble(rows[j]["quantidade"]).ToString("n3").Replace(".",""));
                                            tmpK235.Add("");
                                            tmpK235.Add("");

                                            sb.AppendLine(string.Join("|", tmpK235.ToArray()));
                                            
                                            qtd_blocoK +=1;
                                            contador +=1 ;
                                            qtd_registroK235 += 1;
                                        }
                                    }
                                }
                            }

                            // Coloca as ordem de produção de terceiros
                            if (blocoK.dtOpTerceiros.Rows.Count > 0)
                            {
                                tipos_registros_existentes.Add("k250");
                            }

                            // K250 and K255 lines have no trailing empty element, so "|" is
                            // concatenated. No qtd_registro variable counts them, so their 9900
                            // lines come from the block 9 scan.
                            for (int i = 0; i <= blocoK.dtOpTerceiros.Rows.Count - 1; i++)
                            {
                                tmpK250.Clear();
                                tmpK250.Add("");
                                tmpK250.Add("K250");
                                tmpK250.Add(Convert.ToDateTime(blocoK.dtOpTerceiros.Rows[i]["emissao"]).ToString("ddMMyyyy"));
                                tmpK250.Add(blocoK.dtOpTerceiros.Rows[i]["codigo"].ToString().Trim());
                                tmpK250.Add(Convert.ToDouble(blocoK.dtOpTerceiros.Rows[i]["quantidade"]).ToString("n3").Replace(".","")); 
                                sb.AppendLine(string.Join("|", tmpK250.ToArray()) + "|");
                                qtd_blocoK +=1 ;
                                contador +=1;
                            }

                            // Coloca as matérias primas de terceiros
                            if (blocoK.dtMateriaPrimaTerceiros.Rows.Count > 0)
                            {
                                tipos_registros_existentes.Add("k255");
                            }

                            // Each third-party raw-material row gives one K255 with date, code and
                            // quantity, written as a flat run after all K250 lines.
                            for (int i = 0; i <= blocoK.dtMateriaPrimaTerceiros.Rows.Count - 1; i++)
                            {
                                tmpK255.Clear();
                                tmpK255.Add("");
                                tmpK255.Add("K255");
                                tmpK255.Add(Convert.ToDateTime(blocoK.dtMateriaPrimaTerceiros.Rows[i]["emissao"]).ToString("ddMMyyyy"));
                                tmpK255.Add(blocoK.dtMateriaPrimaTerceiros.Rows[i]["codigo"].ToString().Trim());
                                tmpK255.Add(Convert.ToDouble(blocoK.dtMateriaPrimaTerceiros.Rows[i]["quantidade"]).ToString("n3").Replace(".",""));                 
                                sb.AppendLine(string.Join("|", tmpK255.ToArray()) + "|");
                                qtd_blocoK +=1 ;
                                contador +=1;
                            }
                        }
                    }
                    else if (bloco0.codigo_finalidade == 1)// "apenas para finalidade de substituição do arquivo original ( codigo_finalidade ado bloco0) 
                    {
                        if (padrao.Pa_26_00.pa_26_00.ckProducao.Checked == true)
                        {

                            // Bloco K 270 + e -
                            // saida
                        
                            for (int i = 0; i <= blocoK.dtAcertosBlocoK.Rows.Count - 1; i++)
                            {
                                // Adjustment rows whose abc is "1" become K270 lines. observacao
                                // and impostos are parsed as dates for the two date fields, so
                                // both must be convertible.
                                if (blocoK.dtAcertosBlocoK.Rows[i]["abc"].ToString() == "1")
                                {
                                    tmpK270.Clear();
                                    tmpK270.Add("");
                                    tmpK270.Add("K270");
                                    tmpK270.Add(Convert.ToDateTime(blocoK.dtAcertosBlocoK.Rows[i]["observacao"]).ToString("ddMMyyyy"));
                                    tmpK270.Add(Convert.ToDateTime(blocoK.dtAcertosBlocoK.Rows[i]["impostos"]).ToString("ddMMyyyy"));
                                    tmpK270.Add(blocoK.dtAcertosBlocoK.Rows[i]["pedido"].ToString());
                                    tmpK270.Add(blocoK.dtAcertosBlocoK.Rows[i]["codigo"].ToString());
                                    //' saida

                                    if (Convert.ToBoolean( blocoK.dtAcertosBlocoK.Rows[i]["operacao"].ToString()))
                                    { 
                                        tmpK270.Add(blocoK.dtAcertosBlocoK.Rows[i]["quantidade"].ToString());
                                        tmpK270.Add("");
                                    }
                                    else
                                    {
                                        tmpK270.Add("0,00");
                                        tmpK270.Add(blocoK.dtAcertosBlocoK.Rows[i]["quantidade"].ToString());
                                    
                                    }
                                    // Each K270 ends with a fixed "1" before the closing empty
                                    // element.
                                    tmpK270.Add("1");
                                    tmpK270.Add("");

                                    sb.AppendLine(string.Join("|", tmpK270.ToArray()));
                                    qtd_blocoK +=1;
                                    qtd_registroK270 += 1;
                                }
                            }

                            // K275
                            for (int i = 0; i <= blocoK.dtAcertosBlocoK.Rows.Count - 1; i++)
                            {
                                // Adjustment rows whose abc is "2" or "4" become K275 lines with
                                // code and a quantity placed by operacao, followed by two empty
                                // fields.
                                if ((blocoK.dtAcertosBlocoK.Rows[i]["abc"].ToString() == "2") ||
                                    (blocoK.dtAcertosBlocoK.Rows[i]["abc"].ToString() == "4")    
                                )
                                {
                                    Supk275.Clear();
                                    Supk275.Add("");
                                    Supk275.Add("K275");
                                    Supk275.Add(blocoK.dtAcertosBlocoK.Rows[i]["codigo"].ToString());
                                    //' saida

                                    if (Convert.ToBoolean(blocoK.dtAcertosBlocoK.Rows[i]["operacao"].ToString()))
                                    {
                                        Supk275.Add(blocoK.dtAcertosBlocoK.Rows[i]["quantidade"].ToString());
                                        Supk275.Add("");  
                                    }
                                    else
                                    {
                                        Supk275.Add("");
                                        Supk275.Add(blocoK.dtAcertosBlocoK.Rows[i]["quantidade"].ToString());
                                    }

                                    Supk275.Add(""); 
                                    Supk275.Add(""); 
                                    sb.AppendLine(string.Join("|", Supk275.ToArray()));
                                    qtd_blocoK +=1;
                                    qtd_registroK275 += 1;
                                }
                            }

                        }
                        // Bloco K 280
                        for (int i = 0; i <= blocoK.dtAcertosBlocoK.Rows.Count - 1; i++)
                        {
                            tmpK280.Clear();
                            tmpK280.Add("");
                            tmpK280.Add("K280");

                            tmpK280.Add(Convert.ToDateTime(blocoK.dtAcertosBlocoK.Rows[i]["impostos"]).ToString("ddMMyyyy"));
                            tmpK280.Add(blocoK.dtAcertosBlocoK.Rows[i]["codigo"].ToString());
                            //' saida
                            if (Convert.ToBoolean(blocoK.dtAcertosBlocoK.Rows[i]["operacao"].ToString()))
                            {
                                tmpK280.Add(blocoK.dtAcertosBlocoK.Rows[i]["quantidade"].ToString());
                                tmpK280.Add("");
                            }
                            else
                            {
                                tmpK280.Add("");
                                tmpK280.Add(blocoK.dtAcertosBlocoK.Rows[i]["quantidade"].ToString());
                            }

                            // propriedade_estoque and cgc_cic are copied as stored, with no test
                            // on the owner type.
                            tmpK280.Add(blocoK.dtAcertosBlocoK.Rows[i]["propriedade_estoque"].ToString());
                            tmpK280.Add(blocoK.dtAcertosBlocoK.Rows[i]["cgc_cic"].ToString());
                            tmpK280.Add("");
                            sb.AppendLine(string.Join("|", tmpK280.ToArray()));
                            qtd_blocoK +=1;
                            qtd_registroK280 += 1;
                        }
                    }

                    // registro de encerramento do bloco K   

                    List<String> linhasK990 = new List<String>();
                    // K990 is counted before it is printed. With purpose 0, two K200 items and
                    // ckProducao clear, the block is K001, K010, K100, two K200 and K990, printed
                    // as 6.
                    qtd_blocoK +=1;
                    linhasK990.Add("");
                    linhasK990.Add("K990");
                    linhasK990.Add(qtd_blocoK.ToString());
                    linhasK990.Add("");
                    sb.AppendLine(string.Join("|", linhasK990.ToArray()));
                }
                else if ((blocoK.dtOrdemProducao.Rows.Count == 0) ||
                         (blocoK.dtItens.Rows.Count == 0) ||
                         (blocoK.dtItens.Rows.Count == 0)
                )
                {
                    // abre o bloco K sem movimento
                    List<String> tmpK001S = new List<String>();
                    List<String> TMP_BLOCO_K900 = new List<String>();
                  

                    // The empty K pair written here is the same as the one in the unchecked
                    // branch: K001 with indicator 1 and K990 with count 2.
                    tmpK001S.Add("");
                    tmpK001S.Add("K001");
                    tmpK001S.Add("1");
                    tmpK001S.Add("");
                    sb.AppendLine(string.Join("|", tmpK001S.ToArray()));

                    qtd_blocoK +=1;

                    TMP_BLOCO_K900.Add("");
                    TMP_BLOCO_K900.Add("K990");
                    TMP_BLOCO_K900.Add("2");
                    TMP_BLOCO_K900.Add("");
                    sb.AppendLine(string.Join("|", TMP_BLOCO_K900.ToArray()));
                    qtd_blocoK +=1;

                }
            }
            else
            {
                // abre o bloco K sem movimento
                List<String> tmpK001S = new List<String>();
                List<String> TMP_BLOCO_K900 = new List<String>();
                // With chBlocoK clear, blocoK is not read while the block is written. Block 9
                // still tests it for null before listing K types.
                tmpK001S.Add("");
                tmpK001S.Add("K001");
                tmpK001S.Add("1");
                tmpK001S.Add("");
                sb.AppendLine(string.Join("|", tmpK001S.ToArray()));
                qtd_blocoK +=1;

                //' fecha o bloco K sem movimento K0
                TMP_BLOCO_K900.Add("");
                TMP_BLOCO_K900.Add("K990");
                TMP_BLOCO_K900.Add("2");
                TMP_BLOCO_K900.Add("");
                sb.AppendLine(string.Join("|", TMP_BLOCO_K900.ToArray()));
                qtd_blocoK +=1;

                
            }
            // regsitro de encerramento de bloco K
        contadorBackGround += 1;

        //' -- inicio do bloco 1
        if (padrao.Pa_26_00.pa_26_00.chBloco1.Checked == true)
            {
                List<String> REG_1001 = new List<String>();

                // Block 1 with content always has exactly three lines: 1001 with indicator 0, one
                // 1010 and 1990.
                REG_1001.Add("");
                REG_1001.Add("1001");
                REG_1001.Add("0");
                REG_1001.Add("");
                qtd_bloco1 ++;

                //' registro 1010
                List<String> TMPB1010 = new List<String>();

                TMPB1010.Add("");
                TMPB1010.Add("1010");
                // 1010 holds thirteen S/N flags, one per checkbox, in this fixed order. Each flag
                // is "S" when its box is ticked and "N" otherwise.
                TMPB1010.Add((padrao.Pa_26_00.pa_26_00.ckExportacao.Checked == true) ? "S" : "N");
                TMPB1010.Add((padrao.Pa_26_00.pa_26_00.ckCreditoICMS.Checked == true) ? "S" : "N");
                TMPB1010.Add((padrao.Pa_26_00.pa_26_00.ckVCombustiveis.Checked == true) ? "S" : "N");
                TMPB1010.Add((padrao.Pa_26_00.pa_26_00.ckUsinaAlcool.Checked == true) ? "S" : "N");
                TMPB1010.Add((padrao.Pa_26_00.pa_26_00.ckInfoPrest.Checked == true) ? "S" : "N");
                TMPB1010.Add((padrao.Pa_26_00.pa_26_00.ckDistEnergia.Checked == true) ? "S" : "N");
                TMPB1010.Add((padrao.Pa_26_00.pa_26_00.ckVendaCartCD.Checked == true) ? "S" : "N");
                TMPB1010.Add((padrao.Pa_26_00.pa_26_00.ckDocFisc.Checked == true)? "S" : "N");
                TMPB1010.Add((padrao.Pa_26_00.pa_26_00.ckServTransp.Checked == true) ? "S" : "N");
                TMPB1010.Add((padrao.Pa_26_00.pa_26_00.CKGiaf1.Checked == true) ? "S" : "N");
                TMPB1010.Add((padrao.Pa_26_00.pa_26_00.CKGiaf3.Checked == true) ? "S" : "N");
                TMPB1010.Add((padrao.Pa_26_00.pa_26_00.CKGiaf4.Checked == true) ? "S" : "N");
                TMPB1010.Add((padrao.Pa_26_00.pa_26_00.ckRessarcimentoICMS.Checked == true) ? "S" : "N");
                TMPB1010.Add("");       

                // The two increments count 1010 and, ahead of time, 1990 itself, so qtd_bloco1
                // reaches 3 and 1990 prints 3.
                qtd_bloco1 ++;
                qtd_bloco1 ++;

                List<String> REG_1990 = new List<String>();
                REG_1990.Add("");
                REG_1990.Add("1990");
                REG_1990.Add (qtd_bloco1.ToString());
                REG_1990.Add("");

                sb.AppendLine(string.Join("|", REG_1001.ToArray()));
                sb.AppendLine(string.Join("|", TMPB1010.ToArray()));
                sb.AppendLine(string.Join("|", REG_1990.ToArray()));
            }
            else
            {
                //' registro sem movimento    
                List<String> SUPBloco1p = new List<String>();
                List<String> tmpx1990p = new List<String>();

                // With chBloco1 clear, the block is 1001 with indicator 1 and 1990, whose count is
                // raised before printing to reach 2.
                SUPBloco1p.Add("");
                SUPBloco1p.Add("1001");
                SUPBloco1p.Add("1");
                SUPBloco1p.Add("");

                qtd_bloco1 ++;


                //'fecha o bloco 1 sem movimento
                tmpx1990p.Add("");
                tmpx1990p.Add("1990");
                qtd_bloco1 ++;
                tmpx1990p.Add(qtd_bloco1.ToString());
                tmpx1990p.Add("");
                sb.AppendLine(string.Join("|", SUPBloco1p.ToArray()));
                sb.AppendLine(string.Join("|", tmpx1990p.ToArray()));
            }

            // Sixth stage increment, after block 1.
            contadorBackGround += 1;
            //' -- final do bloco 1

        //' -- GERAçÃO DO BLOCO 9  
        if (padrao.Pa_26_00.pa_26_00.chBloco9.Checked == true)
            {
                // Block 9 lists, in 9900 lines, how many lines of each record type the file holds.
                // Most entries are written explicitly with either a fixed count of 1 or a
                // qtd_registro counter, guarded by checkbox and table tests. Types not covered are
                // then found by scanning the text built so far.
                List<String> TMP_BLOCO_9001 = new List<String>();
                TMP_BLOCO_9001.Add("");
                TMP_BLOCO_9001.Add("9001");
                TMP_BLOCO_9001.Add("0");
                TMP_BLOCO_9001.Add("");
                qtd_bloco9 ++;

              //'Adiciona os blocos na variavel geral de tipos de registros
                tipos_registros_existentes.Add("9001");
                tipos_registros_existentes.Add("9900");
                tipos_registros_existentes.Add("9990");

                //' registros existentes
                sb.AppendLine(string.Join("|", TMP_BLOCO_9001.ToArray()));
                List<String> TMP_BLOCO_9900 = new List<String>();
                TMP_BLOCO_9900.Clear();
                TMP_BLOCO_9900.Add("");
                TMP_BLOCO_9900.Add("9900");
                // The fixed entries for 0000, 0001, 0005 and 0100 each carry a count of 1,
                // matching the single line block 0 writes for each.
                TMP_BLOCO_9900.Add("0000");
                TMP_BLOCO_9900.Add("1");
                TMP_BLOCO_9900.Add("");
                qtd_bloco9 ++;
                sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                TMP_BLOCO_9900.Clear();
                TMP_BLOCO_9900.Add("");
                TMP_BLOCO_9900.Add("9900");
                TMP_BLOCO_9900.Add("0001");
                TMP_BLOCO_9900.Add("1");
                TMP_BLOCO_9900.Add("");
                qtd_bloco9 ++;
                sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                TMP_BLOCO_9900.Clear();
                TMP_BLOCO_9900.Add("");
                TMP_BLOCO_9900.Add("9900");
                TMP_BLOCO_9900.Add("0005");
                TMP_BLOCO_9900.Add("1");
                TMP_BLOCO_9900.Add("");
                qtd_bloco9 ++;
                sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                TMP_BLOCO_9900.Clear();
                TMP_BLOCO_9900.Add("");
                TMP_BLOCO_9900.Add("9900");
                TMP_BLOCO_9900.Add("0100");
                TMP_BLOCO_9900.Add("1");
                TMP_BLOCO_9900.Add("");
                qtd_bloco9 ++;
                sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                TMP_BLOCO_9900.Clear();
                TMP_BLOCO_9900.Add("");
                TMP_BLOCO_9900.Add("9900");
                TMP_BLOCO_9900.Add("0150");
                // Entries for 0150, 0190 and 0200 use the counters raised while those lines were
                // written.
                TMP_BLOCO_9900.Add(qtd_registro0150.ToString());
                TMP_BLOCO_9900.Add("");
                qtd_bloco9 ++;
                sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                TMP_BLOCO_9900.Clear();
                TMP_BLOCO_9900.Add("");
                TMP_BLOCO_9900.Add("9900");
                TMP_BLOCO_9900.Add("0190");
                TMP_BLOCO_9900.Add(qtd_registro0190.ToString());
                TMP_BLOCO_9900.Add("");
                qtd_bloco9 ++;
                sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                TMP_BLOCO_9900.Clear();
                TMP_BLOCO_9900.Add("");
                TMP_BLOCO_9900.Add("9900");
                TMP_BLOCO_9900.Add("0200");
                TMP_BLOCO_9900.Add(qtd_registro0200.ToString());
                TMP_BLOCO_9900.Add("");
                qtd_bloco9 ++;
                sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                // The 0206 entry is written only when fuel rows exist, so bloco0 must be set even
                // when block 0 itself was not written.
                if (bloco0.dtCombustiveis.Rows.Count > 0)
                {
                    TMP_BLOCO_9900.Clear();
                    TMP_BLOCO_9900.Add("");
                    TMP_BLOCO_9900.Add("9900");
                    TMP_BLOCO_9900.Add("0206");
                    TMP_BLOCO_9900.Add(qtd_registro0206.ToString());
                    TMP_BLOCO_9900.Add("");
                    qtd_bloco9 ++;
                    sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                }
                 
                TMP_BLOCO_9900.Clear();
                TMP_BLOCO_9900.Add("");
                TMP_BLOCO_9900.Add("9900");
                TMP_BLOCO_9900.Add("0400");
                TMP_BLOCO_9900.Add(qtd_registro0400.ToString());
                TMP_BLOCO_9900.Add("");
                qtd_bloco9 ++;
                sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                // The 0450 entry depends only on dtInfoComplementares having rows.
                if (bloco0.dtInfoComplementares.Rows.Count > 0)
                {
                    TMP_BLOCO_9900.Clear();
                    TMP_BLOCO_9900.Add("");
                    TMP_BLOCO_9900.Add("9900");
                    TMP_BLOCO_9900.Add("0450");
                    TMP_BLOCO_9900.Add(qtd_registro0450.ToString());
                    TMP_BLOCO_9900.Add("");
                    qtd_bloco9 ++;
                    sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                }
                 

                TMP_BLOCO_9900.Clear();
                TMP_BLOCO_9900.Add("");
                TMP_BLOCO_9900.Add("9900");
                TMP_BLOCO_9900.Add("0990");
                TMP_BLOCO_9900.Add("1");
                TMP_BLOCO_9900.Add("");
                qtd_bloco9 ++;
                sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                // B001 and B990 are always listed, matching block B, which is always written.
                TMP_BLOCO_9900.Clear();
                TMP_BLOCO_9900.Add("");
                TMP_BLOCO_9900.Add("9900");
                TMP_BLOCO_9900.Add("B001");
                TMP_BLOCO_9900.Add("1");
                TMP_BLOCO_9900.Add("");
                qtd_bloco9 ++;
                sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                TMP_BLOCO_9900.Clear();
                TMP_BLOCO_9900.Add("");
                TMP_BLOCO_9900.Add("9900");
                TMP_BLOCO_9900.Add("B990");
                TMP_BLOCO_9900.Add("1");
                TMP_BLOCO_9900.Add("");
                qtd_bloco9 ++;
                sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                // C001, C990, D001, D990, E001, E990, G001, G990, H001 and H990 are listed with a
                // count of 1 whatever their block's checkbox. Each of those blocks writes exactly
                // one opening line and one closing line in every branch.
                TMP_BLOCO_9900.Clear();
                TMP_BLOCO_9900.Add("");
                TMP_BLOCO_9900.Add("9900");
                TMP_BLOCO_9900.Add("C001");
                TMP_BLOCO_9900.Add("1");
                TMP_BLOCO_9900.Add("");
                qtd_bloco9 ++;
                sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                        TMP_BLOCO_9900 = new List<String>();
                        TMP_BLOCO_9900.Clear();
                        TMP_BLOCO_9900.Add("");
                        TMP_BLOCO_9900.Add("9900");
                        TMP_BLOCO_9900.Add("C990");
                        TMP_BLOCO_9900.Add("1");
                        TMP_BLOCO_9900.Add("");
                        qtd_bloco9 ++;
                        sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                        TMP_BLOCO_9900.Clear();
                        TMP_BLOCO_9900.Add("");
                        TMP_BLOCO_9900.Add("9900");
                        TMP_BLOCO_9900.Add("D001");
                        TMP_BLOCO_9900.Add("1");
                        TMP_BLOCO_9900.Add("");
                        qtd_bloco9 ++;
                        sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                        TMP_BLOCO_9900.Clear();
                        TMP_BLOCO_9900.Add("");
                        TMP_BLOCO_9900.Add("9900");
                        TMP_BLOCO_9900.Add("D990");
                        TMP_BLOCO_9900.Add("1");
                        TMP_BLOCO_9900.Add("");
                        qtd_bloco9 ++;
                        sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                        TMP_BLOCO_9900.Clear();
                        TMP_BLOCO_9900.Add("");
                        TMP_BLOCO_9900.Add("9900");
                        TMP_BLOCO_9900.Add("E001");
                        TMP_BLOCO_9900.Add("1");
                        TMP_BLOCO_9900.Add("");
                        qtd_bloco9 ++;
                        sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                        // E100 and E110 are listed only with chBlocoE, and E500 to E520 also need
                        // ckProducao, the same tests that chose what block E wrote.
                        if (padrao.Pa_26_00.pa_26_00.chBlocoE.Checked == true)
                        {
                            TMP_BLOCO_9900.Clear();
                            TMP_BLOCO_9900.Add("");
                            TMP_BLOCO_9900.Add("9900");
                            TMP_BLOCO_9900.Add("E100");
                            TMP_BLOCO_9900.Add("1");
                            TMP_BLOCO_9900.Add("");
                            qtd_bloco9 ++;
                            sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                            TMP_BLOCO_9900.Clear();
                            TMP_BLOCO_9900.Add("");
                            TMP_BLOCO_9900.Add("9900");
                            TMP_BLOCO_9900.Add("E110");
                            TMP_BLOCO_9900.Add("1");
                            TMP_BLOCO_9900.Add("");
                            qtd_bloco9 ++;
                            sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                            if (padrao.Pa_26_00.pa_26_00.ckProducao.Checked == true)
                            {

                                TMP_BLOCO_9900.Clear();
                                TMP_BLOCO_9900.Add("");
                                TMP_BLOCO_9900.Add("9900");
                                TMP_BLOCO_9900.Add("E500");
                                TMP_BLOCO_9900.Add("1");
                                TMP_BLOCO_9900.Add("");
                                qtd_bloco9 ++;
                                sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                                TMP_BLOCO_9900.Clear();
                                TMP_BLOCO_9900.Add("");
                                TMP_BLOCO_9900.Add("9900");
                                TMP_BLOCO_9900.Add("E510");
                                TMP_BLOCO_9900.Add("1");
                                TMP_BLOCO_9900.Add("");
                                qtd_bloco9 ++;
                                sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                                TMP_BLOCO_9900.Clear();
                                TMP_BLOCO_9900.Add("");
                                TMP_BLOCO_9900.Add("9900");
                                TMP_BLOCO_9900.Add("E520");
                                TMP_BLOCO_9900.Add("1");
                                TMP_BLOCO_9900.Add("");
                                qtd_bloco9 ++;
                                sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                            }
                        }

                        TMP_BLOCO_9900.Clear();
                        TMP_BLOCO_9900.Add("");
                        TMP_BLOCO_9900.Add("9900");
                        TMP_BLOCO_9900.Add("E990");
                        TMP_BLOCO_9900.Add("1");
                        TMP_BLOCO_9900.Add("");
                        qtd_bloco9 ++;
                        sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                        TMP_BLOCO_9900.Clear();
                        TMP_BLOCO_9900.Add("");
                        TMP_BLOCO_9900.Add("9900");
                        TMP_BLOCO_9900.Add("G001");
                        TMP_BLOCO_9900.Add("1");
                        TMP_BLOCO_9900.Add("");
                        qtd_bloco9 ++;
                        sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                        TMP_BLOCO_9900.Clear();
                        TMP_BLOCO_9900.Add("");
                        TMP_BLOCO_9900.Add("9900");
                        TMP_BLOCO_9900.Add("G990");
                        TMP_BLOCO_9900.Add("1");
                        TMP_BLOCO_9900.Add("");
                        qtd_bloco9 ++;
                        sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

 
                        TMP_BLOCO_9900.Clear();
                        TMP_BLOCO_9900.Add("");
                        TMP_BLOCO_9900.Add("9900");
                        TMP_BLOCO_9900.Add("H001");
                        TMP_BLOCO_9900.Add("1");
                        TMP_BLOCO_9900.Add("");
                        qtd_bloco9 ++;
                        sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                        // H005, H010 and H020 are listed only with chBlocoH. The H010 count is the
                        // inventory row count taken earlier.
                        if (padrao.Pa_26_00.pa_26_00.chBlocoH.Checked == true)
                        {
                            TMP_BLOCO_9900.Clear();
                            TMP_BLOCO_9900.Add("");
                            TMP_BLOCO_9900.Add("9900");
                            TMP_BLOCO_9900.Add("H005");
                            TMP_BLOCO_9900.Add("1");
                            TMP_BLOCO_9900.Add("");
                            qtd_bloco9 ++;
                            sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                            TMP_BLOCO_9900.Clear();
                            TMP_BLOCO_9900.Add("");
                            TMP_BLOCO_9900.Add("9900");
                            TMP_BLOCO_9900.Add("H010");
                            TMP_BLOCO_9900.Add(qtd_registroH010.ToString());
                            TMP_BLOCO_9900.Add("");
                            qtd_bloco9 ++;
                            sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                            TMP_BLOCO_9900.Clear();
                            TMP_BLOCO_9900.Add("");
                            TMP_BLOCO_9900.Add("9900");
                            TMP_BLOCO_9900.Add("H020");
                            TMP_BLOCO_9900.Add("1");
                            TMP_BLOCO_9900.Add("");
                            qtd_bloco9 ++;
                            sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                        }

                        TMP_BLOCO_9900.Clear();
                        TMP_BLOCO_9900.Add("");
                        TMP_BLOCO_9900.Add("9900");
                        TMP_BLOCO_9900.Add("H990");
                        TMP_BLOCO_9900.Add("1");
                        TMP_BLOCO_9900.Add("");
                        qtd_bloco9 ++;
                        sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                        // When blocoK is set, K001 is listed if dtOrdemProducao or dtItens has
                        // rows, and K010 and K100 additionally need chBlocoK. When blocoK is null,
                        // fixed K001 and K990 entries are written instead.
                        if (blocoK !=null)
                        {
                            if ((blocoK.dtOrdemProducao.Rows.Count > 0) ||
                                (blocoK.dtItens.Rows.Count > 0)
                            )
                            {
                                TMP_BLOCO_9900.Clear();
                                TMP_BLOCO_9900.Add("");
                                TMP_BLOCO_9900.Add("9900");
                                TMP_BLOCO_9900.Add("K001");
                                TMP_BLOCO_9900.Add("1");
                                TMP_BLOCO_9900.Add("");
                                qtd_bloco9 ++;
                                sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                                if (padrao.Pa_26_00.pa_26_00.chBlocoK.Checked == true)
                                {
                                    TMP_BLOCO_9900.Clear();
                                    TMP_BLOCO_9900.Add("");
                                    TMP_BLOCO_9900.Add("9900");
                                    TMP_BLOCO_9900.Add("K010");
                                    TMP_BLOCO_9900.Add("1");
                                    TMP_BLOCO_9900.Add("");
                                    qtd_bloco9 ++;
                                    sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                                    TMP_BLOCO_9900.Clear();
                                    TMP_BLOCO_9900.Add("");
                                    TMP_BLOCO_9900.Add("9900");
                                    TMP_BLOCO_9900.Add("K100");
                                    TMP_BLOCO_9900.Add("1");
                                    TMP_BLOCO_9900.Add("");
                                    qtd_bloco9 ++;
                                    sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                                }
                            }

                            // K200 takes its count from qtd_registroK200, which excludes items
                            // whose abc is 11, 12 or 13.
                            if (blocoK.dtItens.Rows.Count > 0 && padrao.Pa_26_00.pa_26_00.chBlocoK.Checked == true)
                            {
                                TMP_BLOCO_9900.Clear();
                                TMP_BLOCO_9900.Add("");
                                TMP_BLOCO_9900.Add("9900");
                                TMP_BLOCO_9900.Add("K200");
                                TMP_BLOCO_9900.Add(qtd_registroK200.ToString());
                                TMP_BLOCO_9900.Add("");
                                qtd_bloco9 ++;

                                sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                            }

                            if (((blocoK.dtOrdemProducao.Rows.Count > 0) ||
                                (blocoK.dtItens.Rows.Count > 0)
                            ) && padrao.Pa_26_00.pa_26_00.chBlocoK.Checked == true)
                            {
                                TMP_BLOCO_9900.Clear();
                                TMP_BLOCO_9900.Add("");
                                TMP_BLOCO_9900.Add("9900");
                                TMP_BLOCO_9900.Add("K230");
                                TMP_BLOCO_9900.Add(qtd_registroK230.ToString());
                                TMP_BLOCO_9900.Add("");
                                qtd_bloco9 ++;
                                sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                            }

                            // K235 is listed only when at least one K235 line was written in this
                            // call.
                            if (qtd_registroK235 > 0)
                            {
                                TMP_BLOCO_9900.Clear();
                                TMP_BLOCO_9900.Add("");
                                TMP_BLOCO_9900.Add("9900");
                                TMP_BLOCO_9900.Add("K235");
                                TMP_BLOCO_9900.Add(qtd_registroK235.ToString());
                                TMP_BLOCO_9900.Add("");
                                qtd_bloco9 ++;
                                sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                            }

                            // For purpose 1, K270, K275 and K280 are listed only when their
                            // scratch list was filled at least once during block K.
                            if (bloco0.codigo_finalidade == 1)
                            {
                                if (tmpK270.Count > 0)
                                {
                                    TMP_BLOCO_9900.Clear();
                                    TMP_BLOCO_9900.Add("");
                                    TMP_BLOCO_9900.Add("9900");
                                    TMP_BLOCO_9900.Add("K270");
                                    TMP_BLOCO_9900.Add(qtd_registroK270.ToString());
                                    TMP_BLOCO_9900.Add("");
                                    qtd_bloco9 ++;
                                    sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                                }

                                if (Supk275.Count > 0)
                                {
                                    TMP_BLOCO_9900.Clear();
                                    TMP_BLOCO_9900.Add("");
                                    TMP_BLOCO_9900.Add("9900");
                                    TMP_BLOCO_9900.Add("K275");
                                    TMP_BLOCO_9900.Add(qtd_registroK275.ToString());
                                    TMP_BLOCO_9900.Add("");
                                    qtd_bloco9 ++;
                                    sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                                }

                                if (tmpK280.Count > 0)
                                {
                                    TMP_BLOCO_9900.Clear();
                                    TMP_BLOCO_9900.Add("");
                                    TMP_BLOCO_9900.Add("9900");
                                    TMP_BLOCO_9900.Add("K280");
                                    TMP_BLOCO_9900.Add(qtd_registroK280.ToString());
                                    TMP_BLOCO_9900.Add("");
                                    qtd_bloco9 ++;
                                    sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                                }
                            }

                            if ((blocoK.dtOrdemProducao.Rows.Count > 0) ||
                                (blocoK.dtItens.Rows.Count > 0)
                            )
                            {
                                TMP_BLOCO_9900.Clear();
                                TMP_BLOCO_9900.Add("");
                                TMP_BLOCO_9900.Add("9900");
                                TMP_BLOCO_9900.Add("K990");
                                TMP_BLOCO_9900.Add("1");
                                TMP_BLOCO_9900.Add("");
                                qtd_bloco9 ++;
                                sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                            }
                        }
                        else
                        {
                            TMP_BLOCO_9900.Clear();
                            TMP_BLOCO_9900.Add("");
                            TMP_BLOCO_9900.Add("9900");
                            TMP_BLOCO_9900.Add("K001");
                            TMP_BLOCO_9900.Add("1");
                            TMP_BLOCO_9900.Add("");
                            qtd_bloco9 ++;
                            sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                            TMP_BLOCO_9900.Clear();
                            TMP_BLOCO_9900.Add("");
                            TMP_BLOCO_9900.Add("9900");
                            TMP_BLOCO_9900.Add("K990");
                            TMP_BLOCO_9900.Add("1");
                            TMP_BLOCO_9900.Add("");
                            qtd_bloco9 ++;
                            sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                        }

                        // 1001 and 1990 are always listed, and 1010 only with chBloco1, matching
                        // the three-line and two-line forms of block 1.
                        TMP_BLOCO_9900.Clear();
                        TMP_BLOCO_9900.Add("");
                        TMP_BLOCO_9900.Add("9900");
                        TMP_BLOCO_9900.Add("1001");
                        TMP_BLOCO_9900.Add("1");
                        TMP_BLOCO_9900.Add("");
                        qtd_bloco9 ++;
                        sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                        if (padrao.Pa_26_00.pa_26_00.chBloco1.Checked == true)
                        {
                            TMP_BLOCO_9900.Clear();
                            TMP_BLOCO_9900.Add("");
                            TMP_BLOCO_9900.Add("9900");
                            TMP_BLOCO_9900.Add("1010");
                            TMP_BLOCO_9900.Add("1");
                            TMP_BLOCO_9900.Add("");
                            qtd_bloco9 ++;
                            sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                        }

                        TMP_BLOCO_9900.Clear();
                        TMP_BLOCO_9900.Add("");
                        TMP_BLOCO_9900.Add("9900");
                        TMP_BLOCO_9900.Add("1990");
                        TMP_BLOCO_9900.Add("1");
                        TMP_BLOCO_9900.Add(""); 
                        qtd_bloco9 ++;
                        sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                        // registros escritos que a lista acima não trouxe
                        Dictionary<string, int> escritos = new Dictionary<string, int>();
                        foreach (string linha in sb.ToString().Split('\n'))
                        {
                            string[] campos = linha.Split('|');
                            if (campos.Length > 2 && campos[1] != "9900") escritos[campos[1]] = (escritos.ContainsKey(campos[1]) ? escritos[campos[1]] : 0) + 1;
                        }
                        // For each type found, a 9900 line with its counted total is appended
                        // unless the text already contains "|9900|TYPE|", so explicit entries keep
                        // their own counts. 9001 is skipped because its entry is written next.
                        // Types listed this way include, when present, 0015, 0205, 0210, 0220,
                        // 0300, 0305, 0600, C100, C101, C113 to C120, D100, D190, D197, K250 and
                        // K255. Each appended line raises qtd_bloco9, and sb.ToString() rebuilds
                        // the whole text for every type checked.
                        foreach (KeyValuePair<string, int> registro in escritos)
                            if (!sb.ToString().Contains("|9900|" + registro.Key + "|") && registro.Key != "9001") { sb.AppendLine("|9900|" + registro.Key + "|" + registro.Value + "|"); qtd_bloco9++; }

                        // 9001 is listed with a fixed count of 1.
                        TMP_BLOCO_9900.Clear();
                        TMP_BLOCO_9900.Add("");
                        TMP_BLOCO_9900.Add("9900");
                        TMP_BLOCO_9900.Add("9001");
                        TMP_BLOCO_9900.Add("1");
                        TMP_BLOCO_9900.Add("");
                        qtd_bloco9 ++;
                        sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));

                        // This extra increment, together with the later one after the 9900
                        // self-count line, counts the 9990 and 9999 lines in advance. If X is the
                        // number of 9900 lines written before the self-count line, qtd_bloco9 is X
                        // + 2 when that line is built.
                        qtd_bloco9 += 1;
                        TMP_BLOCO_9900.Clear();
                        TMP_BLOCO_9900.Add("");
                        TMP_BLOCO_9900.Add("9900");
                        TMP_BLOCO_9900.Add("9990");
                        TMP_BLOCO_9900.Add("1");
                        TMP_BLOCO_9900.Add("");
                        qtd_bloco9 ++;
                        sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                        TMP_BLOCO_9900.Clear();
                        TMP_BLOCO_9900.Add("");
                        TMP_BLOCO_9900.Add("9900");
                        // 9990 and 9999 are each listed once, although neither has been written
                        // yet.
                        TMP_BLOCO_9900.Add("9999");
                        TMP_BLOCO_9900.Add("1");
                        TMP_BLOCO_9900.Add("");
                        qtd_bloco9 ++;
                        sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                        TMP_BLOCO_9900.Clear();
                        TMP_BLOCO_9900.Add("");
                        TMP_BLOCO_9900.Add("9900");
                        TMP_BLOCO_9900.Add("9900");
                        // qtd_bloco9 - 1 equals X + 1, the number of 9900 lines including this
                        // one. For example, with 40 earlier 9900 lines it prints 41.
                        TMP_BLOCO_9900.Add((qtd_bloco9-1).ToString());
                        TMP_BLOCO_9900.Add("");
                        qtd_bloco9 ++;
                        sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                        // After this increment qtd_bloco9 is X + 4. 9990 prints X + 3, which
                        // covers 9001, the X + 1 9900 lines and 9990 itself; the remaining unit
                        // stands for the 9999 line.
                        qtd_bloco9 += 1;
                        TMP_BLOCO_9900.Clear();
                        //' fecha o bloco 9001
                        TMP_BLOCO_9900.Add("");
                        TMP_BLOCO_9900.Add("9990");
                        // 9990 closes block 9 with its line count, which includes itself but not
                        // 9999.
                        TMP_BLOCO_9900.Add((qtd_bloco9 - 1).ToString());
                        TMP_BLOCO_9900.Add("");
                        sb.AppendLine(string.Join("|", TMP_BLOCO_9900.ToArray()));
                    }
                // Seventh stage increment, applied whether or not block 9 was written.
                contadorBackGround += 1;
                //' -- FINAL DO BLOCO 9
                Double total_linhas;
                List<String>REG_9999 = new List<String>();
                // The ten block counters are summed as a double. Because qtd_bloco9 already
                // includes one unit for this line, the 9999 value counts every line in the file
                // including itself, and Double.ToString prints a whole number such as 250 without
                // decimals.
                total_linhas = Convert.ToDouble(qtd_bloco0)
                    + Convert.ToDouble(qtd_blocoB) 
                    + Convert.ToDouble(qtd_blocoC) 
                    + Convert.ToDouble(qtd_blocoD) 
                    + Convert.ToDouble(qtd_blocoE) 
                    + Convert.ToDouble(qtd_blocoG) 
                    + Convert.ToDouble(qtd_blocoH) 
                    + Convert.ToDouble(qtd_blocoK) 
                    + Convert.ToDouble(qtd_bloco1) 
                    + Convert.ToDouble(qtd_bloco9);
                REG_9999.Add("");
                REG_9999.Add("9999");
                REG_9999.Add(total_linhas.ToString());
                REG_9999.Add("");

                sb.AppendLine(string.Join("|", REG_9999.ToArray()));
                // Eighth stage increment, after the 9999 line.
                contadorBackGround += 1;
                //' -- ENCERRAMENTO -- Grava as informações no Arquivo

                string strFilePath;
                string caminho_efd;
                // Output goes to an efd folder under the application base directory, in a
                // subfolder named with the current year and month (yyyyMM), which is created when
                // it does not exist.
                caminho_efd = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory.ToString(), "efd", System.DateTime.Now.ToString("yyyyMM"));
                if (!Directory.Exists(caminho_efd)) Directory.CreateDirectory(caminho_efd);
                // The file name combines the SettingCnpj setting and the current month and year
                // (MMyyyy) with a fixed _S1.TXT suffix appended after Path.Combine. An existing
                // file of that name is overwritten, because append is false.
                strFilePath = System.IO.Path.Combine(caminho_efd,"EFDICMSIPI_" + Welralio.Properties.Settings.Default.SettingCnpj + "_" + System.DateTime.Now.ToString("MMyyyy")) + "_S1.TXT";
                
                // Create a file to write to.
                UTF8Encoding encoding = new UTF8Encoding(false);
                // UTF8Encoding(false) writes the text as UTF-8 with no byte-order mark.
                var sw = new StreamWriter(strFilePath, false, encoding);
                sw.Write(sb.ToString());
                sw.Flush();
                sw.Close();
                sw.Dispose();
                // Ninth and last stage increment. contadorBackGround now equals total_passos if it
                // started at zero.
                contadorBackGround += 1;
        }
    }
}
