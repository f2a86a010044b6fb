/*
 * Looks up a Brazilian postal code (CEP) through the CEP web service client as soon as the object
 * is constructed, and splits the comma-separated reply into the street, district, city and state
 * properties. The properties are filled by the time the constructor returns. They stay null when
 * the reply reports the code as not found or badly formatted.
 */
namespace Welralio.classes
{
    public class busca_endereco
    {
        padrao.WsCep.CEPService service_cep = new padrao.WsCep.CEPService();

        #region variaveis
        private string cep_ = null;
        public string Cep
        {
            get { return cep_; }
            set { cep_ = value; }
        }

        private string endereco_ = null;
        public string Endereco
        {
            get { return endereco_; }
            set { endereco_ = value; }
        }

        private string bairro_ = null;
        public string Bairro
        {
            get { return bairro_; }
            set { bairro_ = value; }
        }

        private string uf_ = null;
        public string Uf
        {
            get { return uf_; }
            set { uf_ = value; }
        }

        private string cidade_ = null;
        public string Cidade
        {
            get { return cidade_; }
            set { cidade_ = value; }
        }
        #endregion

        public busca_endereco(string Cep)
        {
            cep_ = Cep;
            acessa_webservice();
        }

        void acessa_webservice()
        {
            // mesma consulta do cadastro de empresa: "logradouro, bairro, cidade, UF"
            string d = service_cep.obterLogradouroAuth(cep_, "<CEP_USUARIO>", "<CEP_SENHA>");
            if (d.Contains("não encontrado") || d.Contains("não está no formato"))
                return;
            // The reply must hold at least four comma-separated parts in the order street,
            // district, city, state; for example "Rua A, Centro, Campinas, SP" gives Endereco "Rua
            // A" and Uf "SP".
            string[] dados = d.Split(',');
            endereco_ = dados[0].Trim();
            bairro_ = dados[1].Trim();
            cidade_ = dados[2].Trim();
            uf_ = dados[3].Trim();
        }
    }
}
