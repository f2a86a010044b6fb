/*
 * Stores the DataTable given to the constructor; Total_Inventario, data_inventario,
 * tipo_inventario and ContaAnalitica stay at 0, DateTime.MinValue, null and null until set.
 */
using System;
using System.Data;

namespace Welralio.classes
{
    public class BlocoH
    {
        public Double Total_Inventario { get; set; }

        public DataTable dtInventario { get; set; }

        public DateTime data_inventario { get; set; }

        public string tipo_inventario { get; set; }

        public string ContaAnalitica { get; set; }
        public BlocoH(DataTable dt_inventario)
        {
            dtInventario = dt_inventario;
        }
    }
}
