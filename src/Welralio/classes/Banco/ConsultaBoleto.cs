/*
 * Data classes for a boleto listing read with Newtonsoft.Json. Consulta carries
 * indicadorContinuidade, quantidadeRegistros and proximoIndice alongside the list of Boleto
 * entries.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Welralio.classes.Banco {
    public class ConsultaBoleto {
        #region Mapeamento

        /// <summary>
        /// Dates stay as raw strings and amounts are doubles; no parsing happens here.
        /// </summary>
        public class Boleto {
            public string numeroBoletoBB { get; set; }
            public string estadoTituloCobranca { get; set; }
            public string dataRegistro { get; set; }
            public string dataVencimento { get; set; }
            public string dataMovimento { get; set; }
            public double valorOriginal { get; set; }
            public double valorAtual { get; set; }
            public double valorPago { get; set; }
            public int contrato { get; set; }
            public int carteiraConvenio { get; set; }
            public int variacaoCarteiraConvenio { get; set; }
            public int codigoEstadoTituloCobranca { get; set; }
            public string dataCredito { get; set; }
        }
        public class Consulta {
            public string indicadorContinuidade { get; set; }
            public int quantidadeRegistros { get; set; }
            public int proximoIndice { get; set; }
            /// <summary>
            /// The list is null, not empty, when the JSON has no boletos key, because the property
            /// has no initializer.
            /// </summary>
            public List<Boleto> boletos { get; set; }
        }
        #endregion
    }
}
