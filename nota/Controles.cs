using System.Data;
using System.Windows.Forms;

namespace nota
{
    // Construção dos controles e tabelas dos formulários do módulo
    internal static class Controles
    {
        // Combo com os itens na ordem em que o código os trata
        public static ComboBox Combo(params string[] itens)
        {
            ComboBox cb = new ComboBox();
            cb.Items.AddRange(itens);
            return cb;
        }

        // Tabela com colunas de texto
        public static DataTable Tabela(params string[] colunas)
        {
            DataTable dt = new DataTable();
            foreach (string c in colunas)
                dt.Columns.Add(c);
            return dt;
        }
    }
}
