using System;
using System.Data;

namespace dataset
{
    // Base das tabelas tipadas: colunas "nome:tipo" (i Int32, l Int64, n Decimal, b Boolean, ts/d DateTime,
    // tm TimeSpan, t String); record_id numera as linhas novas com -1, -2, ... (como o DataSet do Visual Studio)
    public class TabelaTipada : DataTable
    {
        protected TabelaTipada(string tabela, string colunas) : base(tabela)
        {
            foreach (string coluna in colunas.Split(','))
            {
                string[] c = coluna.Trim().Split(':');
                Type tipo = c[1] == "i" ? typeof(int) : c[1] == "l" ? typeof(long) : c[1] == "n" ? typeof(decimal) : c[1] == "b" ? typeof(bool)
                    : c[1] == "tm" ? typeof(TimeSpan) : c[1] == "t" ? typeof(string) : typeof(DateTime);
                Columns.Add(c[0], tipo);
            }
            DataColumn id = Columns["record_id"];
            id.AutoIncrement = true;
            id.AutoIncrementSeed = -1;
            id.AutoIncrementStep = -1;
        }
    }
}
