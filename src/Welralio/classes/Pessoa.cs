/*
 * Holds a party and its address, normalizing text inside the property setters. Dots are stripped
 * from CNPJ and Inscricao_estadual (null or empty becoming "ISENTO"), several fields are cut to 60
 * or 255 characters, "S/N" becomes an empty string in Numero and Telefone, and Telefone loses
 * spaces, parentheses and hyphens. Both parameterized constructors assign through these setters,
 * so the same rules apply whether an object is built in one call or filled afterwards. Several
 * getters trim again on read, so stored and returned text can differ.
 */
using System;
using System.Data.SqlClient;
using padrao;
using System.Windows.Forms;

namespace Welralio.classes
{
    /// <summary>
    /// Most setters call methods on the incoming value, so assigning null to CNPJ, Nome or
    /// Nome_fantasia throws NullReferenceException. A null Inscricao_estadual instead becomes
    /// "ISENTO".
    /// </summary>
    public class Pessoa
    {
        /// <summary>
        /// Leaves all fields null. Nome and Nome_fantasia then read as "", while CNPJ,
        /// Inscricao_estadual and Endereco read as null.
        /// </summary>
        public Pessoa()
        {

        }
        /// <summary>
        /// Each argument passes through its setter. cnpj loses its dots, an empty or null ie is
        /// stored as "ISENTO", and nome or nome_fantasia longer than 60 characters after trimming
        /// is cut.
        /// </summary>
        public Pessoa(string cnpj, string ie, string nome, string nome_fantasia,
        Pessoa_Endereco endereco)
        {
            CNPJ = cnpj;
            Inscricao_estadual = ie;
            Nome = nome;
            Nome_fantasia = nome_fantasia;
            Endereco = endereco;
        }
        
        private string  _CNPJ;
        private string _inscricao_estadual;
        private string _nome;
        private string _nome_fantasia;
        private Pessoa_Endereco _endereco;
        public class Pessoa_Endereco
        {
            /// <summary>
            /// Leaves every field null, so reading Rua, Complemento, Bairro or Cidade before
            /// assigning them throws NullReferenceException from the Trim in their getters.
            /// </summary>
            public Pessoa_Endereco() {

            }
            public Pessoa_Endereco(string rua,
        string numero,
        string complemento,
        string bairro,
        string cep,
        string cod_cidade,
        string cidade,
        string estado,
        string pais,
        string telefone)
            {

                // Seven of the ten arguments are trimmed before reaching their setters, so the
                // length caps count trimmed text and a null among them throws here. numero,
                // cod_cidade and estado pass untrimmed, so a numero of " S/N" does not match the
                // "S/N" check.
                Rua = rua.Trim();
                Numero = numero;
                Complemento = complemento.Trim();
                Bairro = bairro.Trim();
                Cep = cep.Trim();
                Codigo_cidade = cod_cidade;
                Cidade = cidade.Trim();
                Estado = estado;
                Pais = pais.Trim();
                Telefone = telefone.Trim();
            }

            private string _rua;
            private string _numero;
            private string _complemento;
            private string _bairro;
            private string _cep;
            private string _codigo_cidade;
            private string _cidade;
            private string _estado;
            private string _pais;
            private string _telefone;

            public string Rua
            {
                get
                {
                    // Trims on read in addition to the constructor's trim, so a value assigned
                    // directly with surrounding spaces still reads back without them.
                    return _rua.Trim();
                }
                set
                {
                    // Values longer than 255 characters keep only the first 255. Calling ToString
                    // on a null value throws.
                    _rua = value.ToString().Length > 255 ?  value.ToString().Substring(0,255) : value;
                }
            }
            public string Numero
            {
                get
                {
                    return _numero;
                }
                set
                {
                    // Only the exact text "S/N" becomes ""; other spellings such as "s/n" are
                    // stored unchanged.
                    _numero = value == "S/N" ? "" : value;
                }
            }
            public string Complemento
            {
                get
                {
                    return _complemento.Trim();
                }
                set
                {
                    // A 75-character complement keeps its first 60 characters. Bairro and Cidade
                    // below follow the same 60-character rule.
                    _complemento = value.ToString().Length > 60 ? value.ToString().Substring(0, 60) : value;
                }
            }
            public string Bairro
            {
                get
                {
                    return _bairro.Trim();
                }
                set
                {
                    _bairro = value.ToString().Length > 60 ? value.ToString().Substring(0, 60) : value;
                }
            }
            public string Cep
            {
                get
                {
                    // No cap or character filtering is applied; only the constructor trims Cep.
                    return _cep;
                }
                set
                {
                    _cep = value;
                }
            }
            public string Codigo_cidade
            {
                get
                {
                    return _codigo_cidade;
                }
                set
                {
                    _codigo_cidade = value;
                }
            }
            public string Cidade
            {
                get
                {
                    return _cidade.Trim();
                }
                set
                {
                    _cidade = value.ToString().Length > 60 ? value.ToString().Substring(0, 60) : value;
                }
            }
            public string Estado
            {
                get
                {
                    return _estado;
                }
                set
                {
                    _estado = value;
                }
            }
            public string Pais
            {
                get
                {
                    return _pais;
                }
                set
                {
                    // Capped at 60 characters on write but, unlike Cidade, not trimmed on read, so
                    // spaces survive when Pais is assigned directly.
                    _pais = value.ToString().Length > 60 ? value.ToString().Substring(0,60) : value;
                }
            }
            public string Telefone
            {
                get
                {
                    return _telefone;
                }
                set
                {
                    // "(11) 9876-5432" becomes "1198765432", and "S/N" becomes "". The final Trim
                    // only removes whitespace left after the spaces are gone, such as tabs. A null
                    // value throws at Replace.
                    _telefone = value == "S/N" ? "" : value.Replace(" ", "").Replace("(", "").Replace(")", "").Replace("-","").Trim();
                }
            }
        }
        public string CNPJ
        {
            get
            {
                return _CNPJ;
            }
            set
            {
                // Only dots are removed, and slashes and hyphens stay: "12.345/6-7" becomes
                // "12345/6-7".
                _CNPJ = value.Replace(".","");
            }
        }
        public string Inscricao_estadual
        {
            get
            {
                return _inscricao_estadual;
            }
            set
            {
                // "123.456" becomes "123456", and null or "" becomes "ISENTO". A whitespace-only
                // value is not empty, so it is kept as is.
                _inscricao_estadual = string.IsNullOrEmpty(value) ? "ISENTO" : value.Replace(".", "");
            }
        }        
        public string Nome
        {
            get
            {
                return string.IsNullOrEmpty(_nome) ? "" : _nome.Trim();
            }
            set
            {
                // The length check uses trimmed text, but only long values are stored trimmed. "
                // Loja  " is kept with its spaces (the getter trims them), while a value whose
                // trimmed length is 70 is stored as the first 60 characters of the trimmed text.
                _nome = value.ToString().Trim().Length > 60 ? value.ToString().Trim().Substring(0, 60) : value;
            }
        }
        public string Nome_fantasia
        {
            get
            {
                return string.IsNullOrEmpty(_nome_fantasia) ? "" : _nome_fantasia.Trim();
            }
            set
            {
                // Follows the same trim-then-cap rule as Nome.
                _nome_fantasia = value.ToString().Trim().Length > 60 ? value.ToString().Trim().Substring(0, 60) : value;
            }
        }
        /// <summary>
        /// Stores the given Pessoa_Endereco reference, which may be null; the address object is
        /// shared with the caller.
        /// </summary>
        public Pessoa_Endereco Endereco
        {
            get
            {
                return _endereco;
            }
            set
            {
                _endereco = value;
            }
        }

    }


}
