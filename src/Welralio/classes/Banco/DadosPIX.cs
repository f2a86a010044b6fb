/*
 * Carries PIX-related values between other code as mutable properties over private fields, with no
 * validation or formatting, so every string starts as null and Valor as zero until set.
 */
namespace Welralio.classes.Banco
{
    public class DadosPIX
    {
        string cpf_cnpj;
        string nome;
        /// <summary>
        /// Decimal keeps the amount exact in base ten, so a value such as 0.10 is stored without
        /// binary rounding.
        /// </summary>
        decimal valor;
        string chave_pix;
        string solicitacao;
        string complemento;
        string txtid;

        /// <summary>
        /// Each property passes values straight to its field, so null, empty or unformatted text is
        /// kept as given.
        /// </summary>
        public string Cpf_cnpj { get => cpf_cnpj; set => cpf_cnpj = value; }
        public string Nome { get => nome; set => nome = value; }
        public decimal Valor { get => valor; set => valor = value; }
        public string Chave_pix { get => chave_pix; set => chave_pix = value; }
        public string Solicitacao { get => solicitacao; set => solicitacao = value; }
        public string Complemento { get => complemento; set => complemento = value; }
        public string Txtid { get => txtid; set => txtid = value; }
    }
}
