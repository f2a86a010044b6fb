/*
 * Groups a date range, seven DataTables and an integer layout value. The constructor assigns all
 * of them once, and they stay mutable through public setters. No table is read, joined or
 * validated here, so keeping them consistent with each other rests with the caller.
 */
using System;
using System.Data;

namespace Welralio.classes
{
    public class BlocoK
    {
        /// <summary>
        /// Two parameter names differ from the properties they fill: tableProducoes goes to
        /// dtOrdemProducao and tableMPTereceiros to dtMateriaPrimaTerceiros, so trace tables by
        /// property name. All seven tables share one type, leaving positional order as the only
        /// guard.
        /// </summary>
        public BlocoK(
            DateTime data_inicial,
            DateTime data_final,
            DataTable tableItens,
            DataTable tableMovimentacoes,
            DataTable tableProducoes,
            DataTable tableMateriaPrima,
            DataTable tableOpTerceiros,
            DataTable tableMPTereceiros,
            DataTable tableAcertosBlocoK,
            int Layout_bloco_k)
        {
            // The dates are stored as given; nothing checks that data_inicial precedes data_final.
            Data_Inicial = data_inicial;
            Data_Final = data_final;
            dtItens = tableItens;
            dtMovimentacoes = tableMovimentacoes;
            dtOrdemProducao = tableProducoes;
            dtMateriaPrima = tableMateriaPrima;
            dtOpTerceiros = tableOpTerceiros;
            dtMateriaPrimaTerceiros = tableMPTereceiros;
            dtAcertosBlocoK = tableAcertosBlocoK;
            layout_bloco_k = Layout_bloco_k;
        }
        public DateTime Data_Inicial { get; set; }

        public DateTime Data_Final { get; set; }

        public DataTable dtItens { get; set; }
        
        public DataTable dtMovimentacoes { get; set; }

        public DataTable dtOrdemProducao { get; set; }

        public DataTable dtMateriaPrima { get; set; }

        public DataTable dtOpTerceiros { get; set; }

        public DataTable dtMateriaPrimaTerceiros { get; set; }

        public DataTable dtAcertosBlocoK { get; set; }

        public int layout_bloco_k { get; set;  }
    }
}
