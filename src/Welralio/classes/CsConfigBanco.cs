/*
 * Holds one set of configuration values as plain mutable properties. Each property only reads or
 * writes its own value, with no validation, conversion or change notification, so whatever a
 * caller assigns comes back unchanged. The first group wraps explicit private fields, and the
 * later group mixes expression-bodied wrappers with auto-properties; callers see no difference
 * between the two styles. No member depends on another, so properties can be set in any order, and
 * any value left unset keeps its type's default.
 */
namespace Welralio.classes
{
    public class CsConfigBanco
    {
        /// <summary>
        /// The string fields start as null, so code that concatenates, pads or measures them must
        /// handle a configuration whose fields were never filled.
        /// </summary>
        private string banco_selecionado;
        private string nome_banco_selecionado;
        private string agencia_selecionada;
        private string dac_agencia_selecionada;
        private string conta_selecionada;
        private string dac_conta_selecionado;
        private string carteira_selecionada;
        private string aceite;
        private string contrato;
        private string cod_transmissao;
        private string codigo_convenio;
        /// <summary>
        /// This is the only bool in the type, and it reads as false until it is explicitly set.
        /// </summary>
        private bool banco_emite_boleto;
        private string especie_documento;
        /// <summary>
        /// This field is an int rather than a string, so comparisons against it are numeric and an
        /// unset layout reads as 0.
        /// </summary>
        private int layoutArquivo;
        private string mensagem_banco;
        private string modalidade_conta;
        private string posto;
        /// <summary>
        /// Because the field is a short, its range is -32768 to 32767. A wider value reaches it
        /// only through an explicit cast, and in an unchecked context that cast wraps, so 32768
        /// becomes -32768.
        /// </summary>
        private short seqByte;
        private string workspace;
        private string tipo_chave_pix;
        private string chave_pix;

        public string Banco_selecionado
        {
            get
            {
                return banco_selecionado;
            }
            set
            {
                banco_selecionado = value;
            }
        }

        public string Nome_banco_selecionado
        {
            get
            {
                return nome_banco_selecionado;
            }
            set
            {
                nome_banco_selecionado = value;
            }
        }

        public string Agencia_selecionada
        {
            get
            {
                return agencia_selecionada;
            }
            set
            {
                agencia_selecionada = value;
            }
        }

        public string Dac_agencia_selecionada
        {
            get
            {
                return dac_agencia_selecionada;
            }
            set
            {
                dac_agencia_selecionada = value;
            }
        }

        public string Conta_selecionada
        {
            get
            {
                return conta_selecionada;
            }
            set
            {
                conta_selecionada = value;
            }
        }

        public string Dac_conta_selecionado
        {
            get
            {
                return dac_conta_selecionado;
            }
            set
            {
                dac_conta_selecionado = value;
            }
        }

        public string Carteira_selecionada
        {
            get
            {
                return carteira_selecionada;
            }
            set
            {
                carteira_selecionada = value;
            }
        }

        public string Aceite
        {
            get
            {
                return aceite;
            }
            set
            {
                aceite = value;
            }
        }

        public string Contrato
        {
            get
            {
                return contrato;
            }
            set
            {
                contrato = value;
            }
        }
        public string Cod_transmissao
        {
            get
            {
                return cod_transmissao;
            }
            set
            {
                cod_transmissao = value;
            }
        }

        public string Codigo_convenio
        {
            get
            {
                return codigo_convenio;
            }
            set
            {
                codigo_convenio = value;
            }
        }

        public bool Banco_emite_boleto
        {
            get
            {
                return banco_emite_boleto;
            }
            set
            {
                banco_emite_boleto = value;
            }
        }

        public string Especie_documento
        {
            get
            {
                return especie_documento;
            }
            set
            {
                especie_documento = value;
            }
        }

        public int LayoutArquivo
        {
            get
            {
                return layoutArquivo;
            }
            set
            {
                layoutArquivo = value;
            }
        }

        public string Mensagem_banco
        {
            get
            {
                return mensagem_banco;
            }
            set
            {
                mensagem_banco = value;
            }
        }

        public string Modalidade_conta
        {
            get
            {
                return modalidade_conta;
            }

            set
            {
                modalidade_conta = value;
            }
        }

        /// <summary>
        /// From here on, properties use expression-bodied accessors or auto-properties. The
        /// auto-properties have no named field in this type, so even code inside the class can
        /// reach their values only through the property.
        /// </summary>
        public string Posto { get => posto; set => posto = value; }
        public short SeqByte { get => seqByte; set => seqByte = value; }
        public string Workspace { get => workspace; set => workspace = value; }
        /// <summary>
        /// These day counts default to 0 when unset, and nothing here rejects negative numbers.
        /// </summary>
        public int DiasProtesto { get; set; }
        public int DiasNegativacao { get; set; }
        /// <summary>
        /// This value is typed as string rather than bool, so any text is accepted, and its meaning
        /// rests entirely on how readers compare it.
        /// </summary>
        public string HabilitarPix { get; set; }
        public string AceiteTitVenc { get; set; }
        public int LimiteDiasVenc { get; set; }
        public string TipoJuros { get; set; }
        /// <summary>
        /// The rates are doubles, so a value such as 0.1 is held in binary floating point and may
        /// not print back exactly when formatted with many digits.
        /// </summary>
        public double PercJuros { get; set; }
        public string TipoMulta { get; set; }
        public double PercMulta { get; set; }
        public string TipoDesc1 { get; set; }
        public double PercDesc1 { get; set; }
        public int DiasExp1 { get; set; }
        /// <summary>
        /// These two strings are kept side by side with no check that one is set whenever the other
        /// is.
        /// </summary>
        public string Tipo_chave_pix { get => tipo_chave_pix; set => tipo_chave_pix = value; }
        public string Chave_pix { get => chave_pix; set => chave_pix = value; }
        /// <summary>
        /// This is a plain int that defaults to 0, and nothing here ties it to any of the other
        /// fields.
        /// </summary>
        public int IdConta { get; set; }

    }
}
