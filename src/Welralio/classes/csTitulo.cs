/*
 * Holds one record's identifiers, dates, amount, instruction codes and payment texts as mutable
 * properties. Most accessors pass values through untouched. Four string getters, however, left-pad
 * their stored value with '0' to at least two characters, so those fields are normalised on every
 * read rather than on write. For that reason those four must hold a non-null value before they are
 * read. No property depends on another, so assignment order does not matter.
 */
namespace Welralio.classes
{
    public class csTitulo
    {
        private string especie;
        private string tipo_ocorrencia;
        private string seu_numero;
        private string numero_nota;
        private string numero_pedido;
        private int uso;
        /// <summary>
        /// Nosso_numero and Dac_nosso_numero are separate strings, and nothing here computes or
        /// verifies the second from the first.
        /// </summary>
        private string nosso_numero;
        private string dac_nosso_numero;
        private string parcela_num;
        /// <summary>
        /// Both DateTime fields read as DateTime.MinValue when never set, and no check ties Emissao
        /// to Vencimento.
        /// </summary>
        private System.DateTime emissao;
        private System.DateTime vencimento;
        /// <summary>
        /// The amount is held as a double, so sums and products of amounts can carry binary
        /// rounding error.
        /// </summary>
        private double valor;
        private string cod_instrucao1;
        private string cod_instrucao2;
        private string cod_instr_cancelada;
        private string campo_alterar;
        /// <summary>
        /// Tipo_Pagamento and Uso are ints that default to 0, and any int value is accepted.
        /// </summary>
        private int tipo_Pagamento;
        private string linha_Digitavel;
        private string codigo_Barras;
        private string codigo_Barras_numerico;

        public string Especie
        {
            get
            {
                return especie;
            }
            set
            {
                especie = value;
            }
        }

        public string Tipo_ocorrencia
        {
            get
            {
                // PadLeft only widens: "1" reads back as "01", "12" stays "12", and "123" stays
                // "123" because nothing truncates. If the field is null, this call throws
                // NullReferenceException, so the property must be set before it is read.
                return tipo_ocorrencia.PadLeft(2, '0'); ;
            }
            set
            {
                // The setter stores the raw value and padding happens only on read, so the field
                // itself may still hold "1".
                tipo_ocorrencia = value;
            }
        }

        public string Seu_numero
        {
            get
            {
                return seu_numero;
            }
            set
            {
                seu_numero = value;
            }
        }

        public string Numero_nota
        {
            get
            {
                return numero_nota;
            }
            set
            {
                numero_nota = value;
            }
        }

        public string Numero_pedido
        {
            get
            {
                return numero_pedido;
            }
            set
            {
                numero_pedido = value;
            }
        }

        public int Uso
        {
            get
            {
                return uso;
            }
            set
            {
                uso = value;
            }
        }

        public string Nosso_numero
        {
            get
            {
                return nosso_numero;
            }
            set
            {
                nosso_numero = value;
            }
        }

        public string Dac_nosso_numero
        {
            get
            {
                return dac_nosso_numero;
            }
            set
            {
                dac_nosso_numero = value;
            }
        }
        public string Parcela_num
        {
            get
            {
                return parcela_num;
            }
            set
            {
                parcela_num = value;
            }
        }

        public System.DateTime Emissao
        {
            get
            {
                return emissao;
            }
            set
            {
                emissao = value;
            }
        }

        public System.DateTime Vencimento
        {
            get
            {
                return vencimento;
            }
            set
            {
                vencimento = value;
            }
        }

        public double Valor
        {
            get
            {
                return valor;
            }
            set
            {
                valor = value;
            }
        }

        public string Cod_instrucao1
        {
            get
            {
                // This getter applies the same two-character left padding as Tipo_ocorrencia, so
                // "5" reads back as "05".
                return cod_instrucao1.PadLeft(2, '0'); ;
            }
            set
            {
                cod_instrucao1 = value;
            }
        }

        public string Cod_instrucao2
        {
            get
            {
                // This value is padded on read like Cod_instrucao1, and a value of three or more
                // characters is returned whole.
                return cod_instrucao2.PadLeft(2, '0');
            }
            set
            {
                cod_instrucao2 = value;
            }
        }

        public string Cod_instr_cancelada
        {
            get
            {
                // This value is also padded on read, so an unset field throws here instead of
                // returning null.
                return cod_instr_cancelada.PadLeft(2, '0');
            }
            set
            {
                cod_instr_cancelada = value;
            }
        }

        public string Campo_alterar
        {
            get
            {
                // Unlike the padded codes above, this value is returned exactly as stored.
                return campo_alterar;
            }

            set
            {
                campo_alterar = value;
            }
        }

        public int Tipo_Pagamento
        {
            get
            {
                return tipo_Pagamento;
            }
            set
            {
                tipo_Pagamento = value;
            }
        }

        /// <summary>
        /// Linha_Digitavel, Codigo_Barras and Codigo_Barras_Numerico are independent strings.
        /// Nothing derives one from another or checks that they agree.
        /// </summary>
        public string Linha_Digitavel
        {
            get
            {
                return linha_Digitavel;
            }
            set
            {
                linha_Digitavel = value;
            }
        }

        public string Codigo_Barras
        {
            get
            {
                return codigo_Barras;
            }
            set
            {
                codigo_Barras = value;
            }
        }

        public string Codigo_Barras_Numerico
        {
            get
            {
                return codigo_Barras_numerico;
            }
            set
            {
                codigo_Barras_numerico = value;
            }
        }
    }
}
