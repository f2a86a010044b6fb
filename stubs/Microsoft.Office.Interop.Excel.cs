// Substitui Microsoft.Office.Interop.Excel (o Excel por COM, não servido por registro): os membros que
// importa_concialiacao_xls usa. A leitura da pasta de trabalho (.xls e .xlsx) fica com o pacote ExcelDataReader.
using System;
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();

        /// <summary>
        /// The method is empty here. In Excel, Quit closes the Excel application.
        /// </summary>
        public void Quit() { }
    }

    public class Workbooks
    {
        public _Workbook Open(string Filename)
        {
            var folhas = new List<Worksheet>();
            // Open here reads every sheet into memory and closes the file before returning, unlike
            // Excel, which keeps the workbook open until Close.
            using (var fluxo = File.Open(Filename, FileMode.Open, FileAccess.Read))
            using (var leitor = ExcelReaderFactory.CreateReader(fluxo))
            {
                do
                {
                    var linhas = new List<object[]>();
                    while (leitor.Read())
                    {
                        var linha = new object[leitor.FieldCount];
                        for (int c = 0; c < linha.Length; c++) linha[c] = leitor.GetValue(c);
                        linhas.Add(linha);
                    }
                    folhas.Add(new Worksheet { Cells = new Range(linhas, null) });
                } while (leitor.NextResult());
            }
            return new _Workbook(folhas);
        }
    }

    public class _Workbook
    {
        private readonly List<Worksheet> folhas;

        internal _Workbook(List<Worksheet> folhas) { this.folhas = folhas; }

        // Folhas numeradas a partir de 1, como no Excel
        public Sheets Worksheets { get { return new Sheets(folhas); } }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook) { }
    }

    public class Sheets
    {
        private readonly List<Worksheet> folhas;

        internal Sheets(List<Worksheet> folhas) { this.folhas = folhas; }

        public object this[object Index] { get { return folhas[Convert.ToInt32(Index) - 1]; } }
    }

    public class _Worksheet { }

    public class Worksheet : _Worksheet
    {
        public Range Cells { get; internal set; }
    }

    public class Range
    {
        private readonly List<object[]> linhas;

        internal Range(List<object[]> linhas, object valor) { this.linhas = linhas; Value = valor; }

        // Célula (linha, coluna) numeradas a partir de 1; fora da área lida, célula vazia
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int linha = Convert.ToInt32(RowIndex) - 1, coluna = Convert.ToInt32(ColumnIndex) - 1;
                object valor = linha < linhas.Count && coluna < linhas[linha].Length ? linhas[linha][coluna] : null;
                return new Range(linhas, valor is DBNull ? null : valor);
            }
        }

        public object Value { get; }
    }
}
