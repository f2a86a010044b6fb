/*
 * Property-only classes describing a Pix payment: identifiers, amount as text, key, time, payer
 * details and a list of returns.
 */
using System;
using System.Collections.Generic;

namespace Welralio.classes.Banco
{
    public class ModeloPix
    {
        public class Original
        {
            public string valor { get; set; }
        }

        public class ComponentesValor
        {
            public Original original { get; set; }
        }

        public class Pagador
        {
            public string cpf { get; set; }
            public string nome { get; set; }
        }

        public class Pix
        {
            public string endToEndId { get; set; }
            public string txid { get; set; }
            public string valor { get; set; }
            /// <summary>
            /// Nests the original amount again, also as text.
            /// </summary>
            public ComponentesValor componentesValor { get; set; }
            public string chave { get; set; }
            public DateTime horario { get; set; }
            public string infoPagador { get; set; }

            public Pagador pagador { get; set; }

            /// <summary>
            /// Entries are typed as object, so they carry no defined shape here.
            /// </summary>
            public List<object> devolucoes { get; set; }
        }
    }
}
