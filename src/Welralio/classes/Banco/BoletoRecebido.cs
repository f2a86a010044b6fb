/*
 * Plain data classes for a boleto JSON document, read with Newtonsoft.Json. Boleto is the
 * top-level object; it nests the beneficiary's account and address in Beneficiario and the Pix
 * fields in QrCode. Property names must match the JSON keys (case is ignored when reading), so
 * renaming one silently leaves it unfilled.
 */
using Newtonsoft.Json;

namespace Welralio.classes.Banco {
    public class BoletoRecebido {

        #region Mapeamento

        public class Beneficiario {
            public int agencia { get; set; }
            public int contaCorrente { get; set; }
            public int tipoEndereco { get; set; }
            public string logradouro { get; set; }
            public string bairro { get; set; }
            public string cidade { get; set; }
            public int codigoCidade { get; set; }
            public string uf { get; set; }
            public int cep { get; set; }
            public string indicadorComprovacao { get; set; }
        }

        public class QrCode {
            public string url { get; set; }
            public string txId { get; set; }
            public string emv { get; set; }
        }
        /// <summary>
        /// numero, linhaDigitavel and codigoBarraNumerico are strings, so their leading zeros
        /// survive. The int fields throw on values beyond int range.
        /// </summary>
        public class Boleto {
            public string numero { get; set; }
            public int numeroCarteira { get; set; }
            public int numeroVariacaoCarteira { get; set; }
            public int codigoCliente { get; set; }
            public string linhaDigitavel { get; set; }
            public string codigoBarraNumerico { get; set; }
            public int numeroContratoCobranca { get; set; }
            public Beneficiario beneficiario { get; set; }
            public QrCode qrCode { get; set; }
            public string observacao { get; set; }
        }

        #endregion
    }
}
