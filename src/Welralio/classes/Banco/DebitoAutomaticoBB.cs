/*
 * Builds a fixed-width automatic-debit text file from the given blocks and writes it under the
 * application folder. Each line is padded to 150 characters and checked. The file holds a header
 * line A, optional C and D lines, one E line per debit, and a trailer Z with the line count and
 * the debit total. A per-company sequence kept in empresa_parametro item 123 numbers the header
 * and names the file. That sequence is advanced only after the file is written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using Welralio;
using padrao;

namespace Welralio.classes.Banco
{
    public class DebitoAutomaticoBB
    {
        /// <summary>
        /// Company id read from application settings when the object is built; it filters the
        /// parameter query and the update below.
        /// </summary>
        public int Empresa = Welralio.Properties.Settings.Default.SettingEmpresa;
        public comandos_sql comandos_Sql = new comandos_sql();
        /// <param name="blocoA">Obj do blocoA</param>
        /// <param name="blocoC">Obj do blocoC</param>
        /// <param name="blocoD">Obj do blocoD</param>
        /// <param name="blocoE">List de Blocos E</param>
        public bool GerarArquivo(int tipo_gerar_aquivo, BlocoA blocoA, BlocoC blocoC, BlocoD blocoD, List<BlocoE> blocoE)
        {
            // Adds up the valor_debito of each E line written, so the trailer total matches the E
            // lines; it stays 0 when the list is empty.
            double soma_total = 0;//TOTAL DA SOMATÓRIA DOS DEBITOS; 

            // busco o nº da ultima movimentação feita no controle de arquivo magnetico
            int ultimo_arquiv_mag = 1;
            DataTable Tabela_parametros_empresa = new DataTable();
            // The stored campo_valor is used as the number for this file; the update at the end
            // stores the next one.
            Tabela_parametros_empresa.Merge(comandos_Sql.RetornaDataSet("SELECT * FROM empresa_parametro WHERE empresa_id = " + Empresa + " AND item = 123").Tables[0]);
            if (Tabela_parametros_empresa.Rows.Count > 0)
            {
                ultimo_arquiv_mag = Convert.ToInt32(Tabela_parametros_empresa.Rows[0]["campo_valor"]);
            }
            else
            {
                // With no row yet, a row is created with 1, matching the default above, so the
                // first file is 000001 and the final update has a row to change.
                comandos_Sql.RetornaUpdate("INSERT INTO empresa_parametro(empresa_id, item, campo_valor) VALUES( " + Empresa + ", 123, 1)");
            }
            //busco na empresa parametro a ultima movimentação feita no controle de arquivo magnetico

            // verifico se o diretório do arquivo existe, se não existir é criado.
            String volPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "financeiro", "debito_automatico", "banco_do_brasil");
            if (!Directory.Exists(volPath))
            {
                // Creates the whole folder chain, including any missing parent folders.
                Directory.CreateDirectory(volPath);
            }
            //FIM verifico se o diretório do arquivo existe, se não existir é criado.
            StringBuilder MyString = new StringBuilder();

            //iniciar a criação do header arquivo
            try
            {
                StringBuilder HeaderArquivo = new StringBuilder();
                HeaderArquivo.Append("A");
                HeaderArquivo.Append("1");
                // PadRight never truncates, so a convenio code longer than 20 characters makes the
                // header longer than 150 and fails the check below.
                HeaderArquivo.Append(blocoA.codigo_convenio.PadRight(20, ' '));
                // Names are cut or padded to exactly 20 characters, unlike the convenio code.
                HeaderArquivo.Append(Ge_00_00.welralio.nome_empresa.Length > 20 ? Ge_00_00.welralio.nome_empresa.Substring(0, 20) : Ge_00_00.welralio.nome_empresa.PadRight(20, ' '));
                HeaderArquivo.Append(blocoA.codigo_banco.PadLeft(3, '0'));
                HeaderArquivo.Append(blocoA.nome_banco.Length > 20 ? blocoA.nome_banco.Substring(0, 20) : blocoA.nome_banco.PadRight(20, ' '));
                HeaderArquivo.Append(DateTime.Now.ToString("yyyyMMdd"));
                // Same six-digit sequence as the file name, e.g. 42 becomes 000042.
                HeaderArquivo.Append(ultimo_arquiv_mag.ToString().PadLeft(6, '0'));
                HeaderArquivo.Append("04");
                HeaderArquivo.Append("DEBITO AUTOMATICO");
                HeaderArquivo.Append(" ".PadLeft(52, ' '));

                // Widths add up to 1+1+20+20+3+20+8+6+2+17+52 = 150; any field that is too long
                // makes this check fail.
                if (HeaderArquivo.ToString().Length != 150)
                {
                    throw new Exception("O header deve ter 150 posições!");
                }
                MyString.AppendLine(HeaderArquivo.ToString());
            }
            catch (Exception ex)
            {
                // Each section shows its error in a message box and returns false before anything
                // is written, so neither the file nor the sequence update happens.
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //INICIAR A CRIAÇÃO BLOCO C
            if (tipo_gerar_aquivo == 1)
            {
                // C and D lines are written only when tipo_gerar_aquivo is 1; any other value
                // gives just the header, the E lines and the trailer.
                try
                {
                    StringBuilder blocoC_ = new StringBuilder();
                    blocoC_.Append("C");
                    blocoC_.Append(blocoC.identf_cliente.PadRight(25, ' '));
                    blocoC_.Append(blocoC.agencia_debito.PadRight(4, ' '));
                    blocoC_.Append(blocoC.identif_cliente.PadRight(14, ' '));
                    blocoC_.Append(blocoC.ocorrencia_1.PadRight(40, ' '));
                    blocoC_.Append(blocoC.ocorrencia_2.PadRight(40, ' '));
                    blocoC_.Append(" ".PadLeft(25, ' '));
                    blocoC_.Append(blocoC.cod_movimento.PadLeft(1, ' '));

                    // 1+25+4+14+40+40+25+1 = 150, so cod_movimento must be a single character and
                    // each text field must fit its width.
                    if (blocoC_.ToString().Length != 150)
                    {
                        throw new Exception("O bloco C deve ter 150 posições!");
                    }
                    MyString.AppendLine(blocoC_.ToString());
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                //FIM BLOCO C

                //INCIAR A CRIAÇÃO BLOCO D
                try
                {
                    StringBuilder blocoD_ = new StringBuilder();
                    blocoD_.Append("D");
                    blocoD_.Append(blocoD.identific_cliente_anterior.PadRight(25, ' '));
                    blocoD_.Append(blocoD.agencia_debito.PadRight(4, ' '));
                    blocoD_.Append(blocoD.ident_cliente_banco.PadRight(14, ' '));
                    blocoD_.Append(blocoD.ident_cliente_atual.PadRight(25, ' '));
                    // ocorrencia is right-aligned with leading spaces, unlike the left-aligned
                    // fields around it.
                    blocoD_.Append(blocoD.ocorrencia.PadLeft(60, ' '));
                    blocoD_.Append(" ".PadLeft(20, ' '));
                    blocoD_.Append(blocoD.cod_movimento.PadLeft(1, '0'));

                    // 1+25+4+14+25+60+20+1 = 150.
                    if (blocoD_.ToString().Length != 150)
                    {
                        throw new Exception("O bloco D deve ter 150 posições!");
                    }
                    MyString.AppendLine(blocoD_.ToString());
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                //FIM BLOCO D
            }
            //INICIAR A CRIAÇÃO BLOCOS E

            try
            {
                for (int i = 0; i < blocoE.Count; i++)
                {
                    StringBuilder blocoE_ = new StringBuilder();
                    blocoE_.Append("E");
                    // Accents and special characters are stripped first, then the padded text is
                    // cut to exactly 25 characters, so this field cannot break the line length.
                    blocoE_.Append(utilitarios.RemoverCaracteresEspeciais(utilitarios.RemoverAcentos(blocoE[i].identific_cliente_empresa)).PadRight(25, ' ').Substring(0, 25));
                    blocoE_.Append(blocoE[i].ag_debito.PadRight(4, ' '));
                    blocoE_.Append(blocoE[i].identific_cliente_banco.Length > 14 ? blocoE[i].identific_cliente_banco.Substring(0, 14) : blocoE[i].identific_cliente_banco.PadRight(14, ' '));
                    // data_venc is parsed with the current culture and written as yyyyMMdd.
                    blocoE_.Append(Convert.ToDateTime(blocoE[i].data_venc).ToString("yyyyMMdd"));
                    // Amount in cents without separators: 1234.5 formats as 1,234.50 or 1.234,50
                    // depending on culture, both become 123450, padded to 000000000123450.
                    blocoE_.Append(Convert.ToDouble(blocoE[i].valor_debito).ToString("N2").Replace(".", "").Replace(",", "").PadLeft(15, '0'));
                    blocoE_.Append("03");
                    blocoE_.Append(" ".PadLeft(49, ' '));
                    blocoE_.Append(" ".PadLeft(10, '0'));
                    blocoE_.Append(" ".PadLeft(1, ' '));
                    blocoE_.Append(" ".PadRight(20, ' '));
                    blocoE_.Append(blocoE[i].cod_movimento);

                    // The fixed parts total 149 characters, so cod_movimento must be exactly one
                    // character.
                    if (blocoE_.ToString().Length != 150)
                    {
                        throw new Exception("O bloco E deve ter 150 posições!");
                    }
                    MyString.AppendLine(blocoE_.ToString());
                    // Added only after the line passes its check, so the total covers only the
                    // lines that were written.
                    soma_total = soma_total + Convert.ToDouble(blocoE[i].valor_debito); //somatória dos valores débito
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            //FIM BLOCOS E
            //INICIO bloco Z
            try
            {
                StringBuilder blocoZ = new StringBuilder();
                blocoZ.Append("Z");
                // The count includes the header and trailer, plus C and D for type 1: three E
                // lines give 000007 for type 1 and 000005 otherwise.
                blocoZ.Append((blocoE.Count + (tipo_gerar_aquivo == 1 ? 4 : 2)).ToString().Replace(".", "").PadLeft(6, '0'));
                // Total in cents over 17 digits, with the same separator stripping as the E
                // amounts.
                blocoZ.Append(soma_total.ToString("N2").Replace(".", "").Replace(",", "").PadLeft(17, '0'));
                blocoZ.Append(" ".PadLeft(126, ' '));
     
                // 1+6+17+126 = 150.
                if (blocoZ.ToString().Length != 150)
                {
                    throw new Exception("O bloco Z deve ter 150 posições!");
                }
                MyString.AppendLine(blocoZ.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            //FIM BLOCO Z

            var encodingLatin1 = Encoding.GetEncoding(1252, new EncoderReplacementFallback("?"), new DecoderReplacementFallback("?"));
            // Turns every line break into CRLF; the Windows-1252 encoding above writes a question
            // mark for any character it cannot represent.
            var resultado = MyString.ToString()
                .Replace("\r\n", "\n")
                .Replace("\n", "\r\n");

            // cria e grava o arquivo em código latin 1
            var nome_arquivo = Path.Combine(volPath, ultimo_arquiv_mag.ToString().PadLeft(6, '0') + ".txt"); // Nome do arquivo para incluir na remessa
            // Append is false, so an existing file with the same sequence name is overwritten.
            var sw = new StreamWriter(nome_arquivo, false, encodingLatin1);
            sw.Write(resultado);
            sw.Close();
            sw.Dispose();

            //atualiza o parametro da empresa do nº da movimentacao gravando o proximo a ser gerado
            long resposta_param = comandos_Sql.RetornaUpdate("UPDATE empresa_parametro SET campo_valor = " + (ultimo_arquiv_mag + 1) + " WHERE item = 123 AND empresa_id = " + Empresa);
            //FIM atualiza o parametro da empresa do nº da movimentacao gravando o proximo a ser gerado


            return true;
        }
    }

    /// <summary>
    /// Header inputs: the convenio code, the bank code padded to three digits with zeros, and the
    /// bank name.
    /// </summary>
    public class BlocoA
    {
        public BlocoA() { }
        public string codigo_convenio { get; set; }
        public string codigo_banco { get; set; }
        public string nome_banco { get; set; }
    }

    /// <summary>
    /// Fields for the optional C line, each placed in its fixed-width slot.
    /// </summary>
    public class BlocoC
    {
        public BlocoC() { }
        public string identf_cliente { get; set; }
        public string agencia_debito { get; set; }
        public string identif_cliente { get; set; }
        public string ocorrencia_1 { get; set; }
        public string ocorrencia_2 { get; set; }
        public string cod_movimento { get; set; }
    }

    /// <summary>
    /// Fields for the optional D line, written only when tipo_gerar_aquivo is 1.
    /// </summary>
    public class BlocoD
    {
        public BlocoD() { }
        public string identific_cliente_anterior { get; set; }
        public string agencia_debito { get; set; }
        public string ident_cliente_banco { get; set; }
        public string ident_cliente_atual { get; set; }
        public string ocorrencia { get; set; }
        public string cod_movimento { get; set; }
    }

    /// <summary>
    /// One debit; valor_debito feeds both its E line and the trailer total.
    /// </summary>
    public class BlocoE
    {
        public BlocoE() { }
        public string identific_cliente_empresa { get; set; }
        public string ag_debito { get; set; }
        public string identific_cliente_banco { get; set; }
        public string data_venc { get; set; }
        public double valor_debito { get; set; }
        public string cod_movimento { get; set; }
    }
    /// <summary>
    /// Pairs a record count with a total value, the two figures the Z line carries.
    /// </summary>
    public class BlocoZ
    {
        public int tot_Reg_arquivos { get; set; }

        public double val_tot_regi_arq { get; set; }
    }
}
