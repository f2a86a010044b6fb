using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Welralio.classes;

namespace nota.Nt_02_00
{
    // Venda com CF-e-SAT: os dados da venda que a impressão do extrato lê
    public class nt_02_00 : Form
    {
        public static ConfiguracoesSAT ConfigSAT = new ConfiguracoesSAT();
        public static monta_nfe MontaNFe = new monta_nfe();
        public static DataRow[] drEmitente, drCliente;
        public static DataTable dsNotas, dtFinanceiro, dtNota;
        public static Label lblRazaoEmitente = new Label(), lblEnderecoEmitente = new Label(), lblNumeroEmitente = new Label(),
            lblCNPJEmitente = new Label(), lblTotalProdutos = new Label(), lblValorTributo = new Label();
        public static TextBox txtNota = new TextBox(), txtCNPJDestinatario = new TextBox(), txtDesconto = new TextBox(),
            txtTotalNota = new TextBox(), txtEnderecoDestinatario = new TextBox(), txtNumeroDestinatario = new TextBox(),
            txtRazaoDestinatario = new TextBox(), txtDadosAdicionais = new TextBox();
        public static string valor_troco = "0,00", chave_acesso = "";
    }
}

namespace nota.Nt_08_00
{
    // Venda com NFC-e: os dados da nota que a impressão do DANFE NFC-e lê
    public class nt_08_00 : Form
    {
        public static ConfiguracoesSAT ConfigSAT = new ConfiguracoesSAT();
        public static ConfiguracoesNFe Configuracoes = new ConfiguracoesNFe();
        public static monta_nfe MontaNFe = new monta_nfe();
        public static DataRow[] drEmitente, drCliente;
        public static DataTable dsNotas, dtFinanceiro, dtNota;
        public static Label lblRazaoEmitente = new Label(), lblEnderecoEmitente = new Label(), lblNumeroEmitente = new Label(),
            lblCNPJEmitente = new Label(), lblTotalProdutos = new Label(), lblValorTributo = new Label(), lblBaseICMS = new Label();
        public static TextBox txtNota = new TextBox(), txtNNota = new TextBox(), txtCNPJDestinatario = new TextBox(), txtDesconto = new TextBox(),
            txtTotalNota = new TextBox(), txtEnderecoDestinatario = new TextBox(), txtNumeroDestinatario = new TextBox(),
            txtRazaoDestinatario = new TextBox(), txtDadosAdicionais = new TextBox();
        public static DateTimePicker dtEmissao = new DateTimePicker();
        public static string valor_troco = "0,00", chave_acesso = "";
    }
}

namespace nota
{
    // Montagem da NF-e/NFC-e: o QR Code da NFC-e e os dados do emitente e dos participantes
    public class monta_nfe
    {
        public ConfiguracoesSAT ConfigSAT = new ConfiguracoesSAT();
        public string digest_value = "";

        // Colunas numéricas dos itens da nota: vazias viram 0 antes da soma dos totais (csTotaisNota)
        public static IEnumerable<string> lista_coluna_itens = new[] { "valor_ipi", "base_icms", "v_icms", "base_icms_sub", "valor_substituicao",
            "pis", "cofins", "item_frete", "item_seguro", "item_outras", "desconto", "total", "valor_iss" };

        // Célula vazia ou nula vale 0
        public static object RetornaZero(object valor)
        {
            return valor == null || valor == DBNull.Value || valor.ToString().Trim() == "" ? 0 : valor;
        }

        // QR Code da NFC-e (leiaute 1.00 da NT 2015/002): parâmetros da nota e o hash SHA-1 deles com o CSC
        public string CriarQrCodeNFCe(string chave, int ambiente, string cpf_cnpj_destinatario, string data_emissao, double valor_nota,
            double valor_icms, string digest, int id_token, string url_consulta, string csc)
        {
            string hex(string texto) => string.Concat(Encoding.UTF8.GetBytes(texto ?? "").Select(b => b.ToString("x2")));
            string documento = new string((cpf_cnpj_destinatario ?? "").Where(char.IsDigit).ToArray());
            string parametros = "chNFe=" + chave + "&nVersao=100&tpAmb=" + ambiente
                + (documento.Length == 11 || documento.Length == 14 ? "&cDest=" + documento : "")
                + "&dhEmi=" + hex(data_emissao) + "&vNF=" + valor_nota.ToString("0.00", CultureInfo.InvariantCulture)
                + "&vICMS=" + valor_icms.ToString("0.00", CultureInfo.InvariantCulture) + "&digVal=" + hex(digest)
                + "&cIdToken=" + id_token.ToString("000000");
            using (var sha1 = SHA1.Create())
            {
                string hash = string.Concat(sha1.ComputeHash(Encoding.UTF8.GetBytes(parametros + csc)).Select(b => b.ToString("X2")));
                return url_consulta + "?" + parametros + "&cHashQRCode=" + hash;
            }
        }

        // Emitente, destinatário e transportadora pelo código (diversos com endereço principal, jurídica e contatos)
        public DataTable RetornaConsultaEmitenteTransportadora(List<int> codigos)
        {
            return new comandos_sql().RetornaDataSet("SELECT d.record_id, j.nome_fantasia AS fantasia, d.nome AS nome_emitente, " +
                "e.endereco || ', ' || e.numero_imovel AS endereco_emitente, e.bairro AS bairro_emitente, e.cidade AS cidade_emitente, " +
                "e.estado AS estado_emitente, d.cgc_cic AS cnpj_emitente, j.inscricao_estadual AS inscricao_estadual_emitente, " +
                "f.descricao AS fone_emitente, m.descricao AS email_emitente FROM diversos d " +
                "LEFT JOIN diversos_juridica j ON j.empresa_id = d.record_id " +
                "LEFT JOIN diversos_enderecos e ON e.empresa_id = d.record_id AND e.tipo_endereco = 1 " +
                "LEFT JOIN diversos_contatos f ON f.empresa_id = d.record_id AND f.tipo = 1 " +
                "LEFT JOIN diversos_contatos m ON m.empresa_id = d.record_id AND m.tipo = 3 " +
                "WHERE d.record_id IN (" + string.Join(",", codigos) + ")").Tables[0];
        }
    }
}
