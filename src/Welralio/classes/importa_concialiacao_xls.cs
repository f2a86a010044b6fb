/*
 * Reads rows from the first worksheet of a user-chosen .xls file through Excel interop into an
 * eight-column DataTable. importaSafra shows the file dialog, opens Excel and reads from row 2
 * until column 7 is empty. It keeps the Excel objects in fields shared with LimparExcel, which
 * closes and releases them before reading, after reading, and when reading fails. If the dialog is
 * cancelled, the empty table is returned.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace Welralio.classes
{
    public class importa_concialiacao_xls
    {
        /// <summary>
        /// Set by importaSafra and cleared to null by LimparExcel, so they only hold live objects
        /// while a file is being read.
        /// </summary>
        Excel.Application excelapp = null;
        Excel._Workbook workbook = null;
        Excel._Worksheet worksheet = null;
        private OpenFileDialog ofd = new OpenFileDialog();

        public DataTable importaSafra()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("data", typeof(string));
            dt.Columns.Add("valor", typeof(double));
            dt.Columns.Add("desconto", typeof(double));
            dt.Columns.Add("valor_final", typeof(double));
            dt.Columns.Add("complemento", typeof(string));
            dt.Columns.Add("autorizacao", typeof(string));
            dt.Columns.Add("filename", typeof(string));
            dt.Columns.Add("tipo", typeof(string));

            
            // Clears anything left from an earlier call; on the first call the fields are null and
            // the empty catch blocks swallow the resulting errors.
            LimparExcel();
            ofd.Multiselect = false;
            ofd.Filter = "Arquivos Excel(.*xls)|*.xls";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                excelapp = new Excel.Application();
                workbook =
                excelapp.Workbooks.Open(ofd.FileName);
                Excel.Worksheet Sheet = (Excel.Worksheet)workbook.Worksheets[1];
                // Row 1 is skipped, so the sheet is read as if it has a header row.
                int i = 2;

                try
                {
                    // The loop ends at the first row whose column 7 is blank or only spaces; the
                    // dot-to-slash replacement turns text like "a.b" into "a/b".
                    while (!string.IsNullOrEmpty(Convert.ToString(((Excel.Range)Sheet.Cells[i, 7]).Value).Trim().Replace(".", "/")))
                    {
                        string data = Convert.ToString(((Excel.Range)Sheet.Cells[i, 7]).Value).Trim().Replace(".", "/");
                        double valor = Convert.ToDouble(((Excel.Range)Sheet.Cells[i, 14]).Value);
                        double desconto = Convert.ToDouble(((Excel.Range)Sheet.Cells[i, 15]).Value);
                        double valor_final = Convert.ToDouble(((Excel.Range)Sheet.Cells[i, 21]).Value);
                        // Joins column 11, column 10 and column 19 with " - ", putting "AUT: "
                        // before column 19.
                        string complemento = Convert.ToString(((Excel.Range)Sheet.Cells[i, 11]).Value).Trim() + " - "
                            + Convert.ToString(((Excel.Range)Sheet.Cells[i, 10]).Value).Trim() + " - "
                            + "AUT: " + Convert.ToString(((Excel.Range)Sheet.Cells[i, 19]).Value).Trim();
                        string autorizacao = Convert.ToString(((Excel.Range)Sheet.Cells[i, 19]).Value).Trim();
                        string tipo = Convert.ToString(((Excel.Range)Sheet.Cells[i, 11]).Value).Trim();

                        // Contains is case-sensitive, so "debito" in lower case gets an empty
                        // sign; text holding both DEBITO and CREDITO gets "-" because that test
                        // runs first.
                        if (tipo.Contains("DEBITO") || tipo.Contains("COMPRA"))
                        {
                            tipo = "-";
                        }
                        else if (tipo.Contains("CREDITO"))
                        {
                            tipo = "+";
                        }
                        else
                        {
                            tipo = "";
                        }

                        DataRow linha = dt.NewRow();

                        linha["data"] = data;
                        linha["valor"] = valor;
                        linha["desconto"] = desconto;
                        linha["valor_final"] = valor_final;
                        linha["complemento"] = complemento;
                        linha["autorizacao"] = autorizacao;
                        linha["filename"] = ofd.FileName;
                        linha["tipo"] = tipo;

                        dt.Rows.Add(linha);

                        i = i + 1;
                    }
                }
                catch (Exception)
                {
                    // Excel is shut down before the exception goes on, and the rows read so far
                    // are not returned.
                    LimparExcel();
                    throw;
                }
                LimparExcel();
            }
            return dt;
        }


        /// <summary>
        /// Each step has its own try block, so a failure in one step does not skip the ones after
        /// it; Close(false) closes without saving changes.
        /// </summary>
        private void LimparExcel()
        {
            try
            {
                workbook.Close(false, Type.Missing, Type.Missing);
                excelapp.Quit();
            }
            catch { }
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
            }
            catch { }
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
            }
            catch { }
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(excelapp);
            }
            catch { }

            try
            {
                worksheet = null;
                workbook = null;
                excelapp = null;

                GC.GetTotalMemory(false);
                // The collect, wait and collect sequence runs finalizers for the released COM
                // wrappers before the method returns.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.GetTotalMemory(true);
            }
            catch { }

        }



    }
}
