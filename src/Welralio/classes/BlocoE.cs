/*
 * Carries a start and end date, both set by the constructor; their order is never checked.
 */
using System;

namespace Welralio.classes
{
    public class BlocoE
    {
        public BlocoE(DateTime data_inicial, DateTime data_final)
        {
            Data_Inicial = data_inicial;
            Data_Final = data_final;
        }

        public DateTime Data_Inicial { get; set; }

        public DateTime Data_Final { get; set; }
    }
}
