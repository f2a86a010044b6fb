/*
 * Collects CTe values in a flat, mostly string-typed form: party ids, one EnderecoDiversos per
 * party, flags and DataTables side by side. The constructor creates all six address objects and
 * the rodoviario_os holder, so those are non-null from the start. Every other string and DataTable
 * stays null, the doubles 0 and the flags false until assigned. Amounts, rates and dates such as
 * valor_receber, aliquota_icms and data_emissao are strings, so parsing and formatting happen
 * wherever an instance is filled or read.
 */
namespace Welralio.classes
{
    public class DadosCTe
    {
        /// <summary>
        /// Every address property gets its own new instance, so writing to endereco_remetente never
        /// affects another party's address.
        /// </summary>
        public DadosCTe()
        {
            endereco_remetente = new EnderecoDiversos();
            endereco_destinatario = new EnderecoDiversos();
            endereco_expedidor = new EnderecoDiversos();
            endereco_recebedor = new EnderecoDiversos();
            endereco_emitente = new EnderecoDiversos();
            endereco_tomador = new EnderecoDiversos();

            // Matches the bool default; it stays false unless the code filling the object sets it.
            importou_sucesso = false;
            // Because rodoviario_os is created here, its fields, such as
            // rodoviario_os.placa_veiculo, can be set without a null check.
            rodoviario_os = new ModalTipo.RodoviarioOS();
        }

        public string modelo_cte { get; set; }
        public string versaoXML { get; set; }
        public string id_remetente { get; set; }
        public string id_destinatario { get; set; }
        public string id_expedidor { get; set; }
        public string id_recebedor { get; set; }
        public string id_emitente { get; set; }
        public string id_tomador { get; set; }
        public EnderecoDiversos endereco_remetente { get; set; }
        public EnderecoDiversos endereco_destinatario { get; set; }
        public EnderecoDiversos endereco_expedidor { get; set; }
        public EnderecoDiversos endereco_recebedor { get; set; }
        public EnderecoDiversos endereco_emitente { get; set; }
        public EnderecoDiversos endereco_tomador { get; set; }
        public ModalTipo.RodoviarioOS rodoviario_os { get; set; }
        public string finalidade { get; set; }
        public string tipo_servico { get; set; }
        public string situacao { get; set; }
        public string tomador { get; set; }
        public string forma_pagto { get; set; }
        public string cfop { get; set; }
        public string cidade_inicio { get; set; }
        public string cidade_fim { get; set; }
        public string produto_predominante { get; set; }
        /// <summary>
        /// Kept as text with no decimal conversion, so formatting such as the decimal separator is
        /// whatever the filler wrote.
        /// </summary>
        public string valor_mercadoria { get; set; }
        public string status { get; set; }        
        /// <summary>
        /// None of these tables is created here; each is null until assigned.
        /// </summary>
        public System.Data.DataTable dtSeguro { get; set; }
        public System.Data.DataTable dtNotas { get; set; }
        public System.Data.DataTable dtVeicPrincipal { get; set; }
        public System.Data.DataTable dtMotorista { get; set; }
        public System.Data.DataTable dtQtdCarga { get; set; }
        public System.Data.DataTable dtCidades { get; set; }
        /// <summary>
        /// cod_situacao_trib and cod_sit_trib are two separate properties, and setting one leaves
        /// the other unchanged.
        /// </summary>
        public string cod_situacao_trib { get; set; }
        public string aliquota_icms { get; set; }
        public string nome_tomador { get; set; }
        public string valor_prest_servico { get; set; }
        public string valor_receber { get; set; }
        public string cod_sit_trib { get; set; }
        public string valorBase { get; set; }
        public string valor_icms { get; set; }
        public string valor_red_base { get; set; }
        public string observacao { get; set; }
        public string impostos_aproximado { get; set; }
        public string rntrc { get; set; }
        public string ciot { get; set; }
        public string previsao_entrega { get; set; }
        public string numero_cte { get; set; }
        public string data_emissao { get; set; }
        public string chave_acesso { get; set; }
        public string protocolo_nfe { get; set; }
        public string serie { get; set; }
        public string tipo_medida { get; set; }
        public bool importou_sucesso { get; set; }
        public bool destinatario_diversos { get; set; }
        public bool remetente_diversos { get; set; }
        public string outras_caracteristicas_carga { get; set; }
        public double cubagem { get; set; }
        public double qtdeVolume { get; set; }

        /// <summary>
        /// Nothing in the class links each tipo_medida string to a quantity; the pairing is up to
        /// the code that fills and reads it.
        /// </summary>
        public string tipo_medida2 { get; set; }
        public string tipo_medida3 { get; set; }

        public double qtde_medida2 { get; set; }
        public double qtde_medida3 { get; set; }
    }

    public class EnderecoDiversos
    {
        /// <summary>
        /// All eleven properties start as "" rather than null, so Trim or Length on a fresh
        /// instance does not throw.
        /// </summary>
        public EnderecoDiversos()
        {
            cnpj = "";
            nome = "";
            endereco = "";
            numero_imovel = "";
            cep = "";
            bairro = "";
            cidade = "";
            uf = "";
            pais = "";
            fone = "";
            ie = "";
        }
        
        public string cnpj { get; set; }
        public string nome { get; set; }
        public string endereco { get; set; }
        public string numero_imovel { get; set; }
        public string cep { get; set; }
        public string bairro { get; set; }
        public string cidade { get; set; }
        public string uf { get; set; }
        public string pais { get; set; }
        public string fone { get; set; }
        public string ie { get; set; }
    }


}
