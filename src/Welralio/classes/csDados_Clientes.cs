/*
 * Carries one client's registration and address data as ten string properties, each a direct
 * wrapper over its private field with no trimming, padding or validation. Values come out exactly
 * as they were set, and unset ones read as null, so any fixed-width formatting or length limit has
 * to be applied by the code that consumes these properties. The properties are independent and can
 * be assigned in any order.
 */
namespace Welralio.classes
{
    public class csDados_Clientes
    {

        /// <summary>
        /// Numeric-looking values such as the document number, the property number and the postal
        /// code are kept as strings. As a result, leading zeros survive and no arithmetic or range
        /// check is applied.
        /// </summary>
        private string tipo_inscricao;
        private string cnpj_cliente;
        private string nome_cliente;
        private string endereco_cliente;
        private string numero_imovel_cliente;
        private string cidade_cliente;
        /// <summary>
        /// This is free text, and nothing restricts its length or case.
        /// </summary>
        private string estado_cliente;
        private string cep_cliente;
        private string bairro_cliente;
        /// <summary>
        /// Null and empty strings are both accepted and kept distinct, and nothing converts one
        /// into the other.
        /// </summary>
        private string complemento_cliente;

        public string Tipo_inscricao
        {
            get
            {
                return tipo_inscricao;
            }

            set
            {
                tipo_inscricao = value;
            }
        }
        public string Cnpj_cliente
        {
            get
            {
                return cnpj_cliente;
            }

            set
            {
                cnpj_cliente = value;
            }
        }
        public string Nome_cliente
        {
            get
            {
                return nome_cliente;
            }

            set
            {
                nome_cliente = value;
            }
        }
        public string Endereco_cliente
        {
            get
            {
                return endereco_cliente;
            }

            set
            {
                endereco_cliente = value;
            }
        }
        public string Numero_imovel_cliente
        {
            get
            {
                return numero_imovel_cliente;
            }

            set
            {
                numero_imovel_cliente = value;
            }
        }

        public string Cidade_cliente
        {
            get
            {
                return cidade_cliente;
            }

            set
            {
                cidade_cliente = value;
            }
        }

        public string Estado_cliente
        {
            get
            {
                return estado_cliente;
            }

            set
            {
                estado_cliente = value;
            }
        }

        public string Cep_cliente
        {
            get
            {
                return cep_cliente;
            }

            set
            {
                cep_cliente = value;
            }
        }

        public string Bairro_cliente
        {
            get
            {
                return bairro_cliente;
            }

            set
            {
                bairro_cliente = value;
            }
        }

        public string Complemento_cliente
        {
            get
            {
                return complemento_cliente;
            }

            set
            {
                complemento_cliente = value;
            }
        }
    }
}
