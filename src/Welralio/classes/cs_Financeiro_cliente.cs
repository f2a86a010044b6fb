/*
 * Groups a set of codes, values and day counts as mutable properties, each reading or writing one
 * private field with no validation. The Valor_ members are strings rather than numbers, so they
 * are stored exactly as given and any parsing or formatting happens in the code that uses them.
 * The day counts are ints that default to 0.
 */
namespace Welralio.classes
{
    public class cs_Financeiro_cliente
    {
        private string cod_juros;
        private string valor_juros;
        private string cod_multa;
        private string valor_multa;
        private string cod_desconto;
        private string valor_desconto;
        private string cod_protesto;
        private int dias_protesto;
        /// <summary>
        /// In this class the private fields Cod_baixa, Dias_baixa and Dias_multa are capitalised
        /// while their public properties are lowercase, the reverse of the other members. Because
        /// C# is case-sensitive, the two spellings name different members, so code inside the class
        /// must choose the field or the property deliberately.
        /// </summary>
        private string Cod_baixa;
        private int Dias_baixa;
        private int Dias_multa;

        public string Cod_juros
        {
            get
            {
                return cod_juros;
            }
            set
            {
                cod_juros = value;
            }
        }
        public string Valor_juros
        {
            get
            {
                return valor_juros;
            }
            set
            {
                valor_juros = value;
            }
        }
        public string Cod_multa
        {
            get
            {
                return cod_multa;
            }
            set
            {
                cod_multa = value;
            }
        }
        public string Valor_multa
        {
            get
            {
                return valor_multa;
            }
            set
            {
                valor_multa = value;
            }
        }
        public string Cod_desconto
        {
            get
            {
                return cod_desconto;
            }
            set
            {
                cod_desconto = value;
            }
        }
        public string Valor_desconto
        {
            get
            {
                return valor_desconto;
            }
            set
            {
                valor_desconto = value;
            }
        }
        public string Cod_protesto
        {
            get
            {
                return cod_protesto;
            }
            set
            {
                cod_protesto = value;
            }
        }

        public int Dias_protesto
        {
            get
            {
                return dias_protesto;
            }
            set
            {
                dias_protesto = value;
            }
        }

        /// <summary>
        /// This property wraps the capitalised field Cod_baixa, so writing through either name
        /// changes the same value.
        /// </summary>
        public string cod_baixa
        {
            get
            {
                return Cod_baixa;
            }
            set
            {
                Cod_baixa = value;
            }
        }

        public int dias_baixa
        {
            get
            {
                return Dias_baixa;
            }
            set
            {
                Dias_baixa = value;
            }
        }
        /// <summary>
        /// This value is independent of the multa code and value above, and nothing checks that
        /// they are set together.
        /// </summary>
        public int dias_multa
        {
            get
            {
                return Dias_multa;
            }
            set
            {
                Dias_multa = value;
            }
        }
    }
}
