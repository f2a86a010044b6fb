/*
 * Writes a plain-text boleto file for each row marked for printing into financeiro/boletos under
 * the application base directory, repeats the same block once per copy, and reports the outcome as
 * a returned string instead of throwing.
 */
using System;
using System.Data;
using System.IO;
using System.Text;

namespace financeiro2
{
    // Impressão de boletos (chamada por BoletoAPICaixa depois do registro no banco)
    public class Fn_24_00
    {
        public static Fn_24_00 fn_24_00 = new Fn_24_00();

        // Monta o boleto de cada linha (modelo 2 = Caixa) e grava em financeiro/boletos/<nosso_numero>.txt; "ok" quando imprimiu todos
        public string GerarImpressaoBoleto(int modelo, int vias, DataRow[] boletos)
        {
            // Any exception, whether from a missing column, an unconvertible value or file I/O,
            // becomes its message as the result, so callers must compare the result with "ok".
            try
            {
                string pasta = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "financeiro", "boletos");
                Directory.CreateDirectory(pasta);
                foreach (DataRow boleto in boletos)
                {
                    if (!Convert.ToBoolean(boleto["imprimir"])) continue;
                    // Stops at the first selected row with a blank digitable line, and files
                    // already written for earlier rows remain on disk.
                    if (boleto["linha_digitavel"].ToString().Trim() == "") return "Boleto " + boleto["titulo"] + " sem linha digitável!";
                    var texto = new StringBuilder();
                    for (int via = 0; via < vias; via++)
                    {
                        texto.AppendLine("Modelo " + modelo + "   " + boleto["linha_digitavel"]);
                        texto.AppendLine("Beneficiário: " + boleto["ag_codcedente"] + "   Nosso número: " + boleto["nosso_numero"]);
                        texto.AppendLine("Pagador: " + boleto["nome"]);
                        texto.AppendLine("Vencimento: " + Convert.ToDateTime(boleto["vencimento"]).ToString("dd/MM/yyyy") + "   Valor: " + Convert.ToDouble(boleto["valor"]).ToString("N2"));
                        texto.AppendLine("Instruções: " + boleto["instrucoes1"]);
                        texto.AppendLine(boleto["codigo_barra_num"].ToString());
                    }
                    // The file name is the nosso_numero, so a repeated number overwrites the
                    // earlier file.
                    File.WriteAllText(Path.Combine(pasta, boleto["nosso_numero"] + ".txt"), texto.ToString(), Encoding.UTF8);
                }
                return "ok";
            }
            catch (Exception erro)
            {
                return erro.Message;
            }
        }
    }
}
