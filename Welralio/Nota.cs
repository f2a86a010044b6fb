/*
 * Keeps two sets of per-process sale state in static fields, one for CF-e-SAT and one for NFC-e,
 * plus a builder class with NFC-e and database helpers. UrlConsultaNFCe picks a state's
 * consultation address from the first two digits of the access key and the environment. That is
 * the kind of address CriarQrCodeNFCe takes as url_consulta to prefix its hashed query string.
 * RetornaZero turns empty item cells into zero, and RetornaConsultaEmitenteTransportadora loads
 * participant rows through comandos_sql.
 */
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
        /// <summary>
        /// Static, so a single set of sale data exists per process and is shared by every nt_02_00
        /// instance and by any code that reads these fields through the type name.
        /// </summary>
        public static ConfiguracoesSAT ConfigSAT = new ConfiguracoesSAT();
        public static monta_nfe MontaNFe = new monta_nfe();
        /// <summary>
        /// Static references start as null and stay null until some caller assigns the issuer and
        /// customer rows.
        /// </summary>
        public static DataRow[] drEmitente, drCliente;
        public static DataTable dsNotas, dtFinanceiro, dtNota;
        /// <summary>
        /// Created once when the type initializes and added to no control collection here, so they
        /// act only as holders of values through their Text property.
        /// </summary>
        public static Label lblRazaoEmitente = new Label(), lblEnderecoEmitente = new Label(), lblNumeroEmitente = new Label(),
            lblCNPJEmitente = new Label(), lblTotalProdutos = new Label(), lblValorTributo = new Label();
        public static TextBox txtNota = new TextBox(), txtCNPJDestinatario = new TextBox(), txtDesconto = new TextBox(),
            txtTotalNota = new TextBox(), txtEnderecoDestinatario = new TextBox(), txtNumeroDestinatario = new TextBox(),
            txtRazaoDestinatario = new TextBox(), txtDadosAdicionais = new TextBox();
        /// <summary>
        /// The change amount starts as comma-decimal text, the pt-BR form that Program sets as the
        /// thread culture; the access key starts empty.
        /// </summary>
        public static string valor_troco = "0,00", chave_acesso = "";
    }
}

namespace nota.Nt_08_00
{
    // Venda com NFC-e: os dados da nota que a impressão do DANFE NFC-e lê
    public class nt_08_00 : Form
    {
        public static ConfiguracoesSAT ConfigSAT = new ConfiguracoesSAT();
        /// <summary>
        /// Unlike nt_02_00, this class also carries NF-e configuration next to the SAT
        /// configuration.
        /// </summary>
        public static ConfiguracoesNFe Configuracoes = new ConfiguracoesNFe();
        public static monta_nfe MontaNFe = new monta_nfe();
        public static DataRow[] drEmitente, drCliente;
        public static DataTable dsNotas, dtFinanceiro, dtNota;
        /// <summary>
        /// Same holders as nt_02_00 plus lblBaseICMS, the ICMS base shown on the NFC-e.
        /// </summary>
        public static Label lblRazaoEmitente = new Label(), lblEnderecoEmitente = new Label(), lblNumeroEmitente = new Label(),
            lblCNPJEmitente = new Label(), lblTotalProdutos = new Label(), lblValorTributo = new Label(), lblBaseICMS = new Label();
        /// <summary>
        /// Adds txtNNota to the set nt_02_00 has; like the labels, these boxes are shared static
        /// holders and not on any visible form.
        /// </summary>
        public static TextBox txtNota = new TextBox(), txtNNota = new TextBox(), txtCNPJDestinatario = new TextBox(), txtDesconto = new TextBox(),
            txtTotalNota = new TextBox(), txtEnderecoDestinatario = new TextBox(), txtNumeroDestinatario = new TextBox(),
            txtRazaoDestinatario = new TextBox(), txtDadosAdicionais = new TextBox();
        /// <summary>
        /// A DateTimePicker takes the current moment as its Value when it is built, so until
        /// assigned this holds the time the type was initialized.
        /// </summary>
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
        /// <summary>
        /// Starts empty; callers store a digest here when they have one.
        /// </summary>
        public string digest_value = "";

        // Colunas numéricas dos itens da nota: vazias viram 0 antes da soma dos totais (csTotaisNota)
        public static IEnumerable<string> lista_coluna_itens = new[] { "valor_ipi", "base_icms", "v_icms", "base_icms_sub", "valor_substituicao",
            "pis", "cofins", "item_frete", "item_seguro", "item_outras", "desconto", "total", "valor_iss" };

        // Célula vazia ou nula vale 0
        public static object RetornaZero(object valor)
        {
            // Null, DBNull and blank or whitespace text all return a boxed int 0; anything else
            // comes back unchanged and unconverted, so "5" stays the string "5" and 3.2m stays
            // decimal.
            return valor == null || valor == DBNull.Value || valor.ToString().Trim() == "" ? 0 : valor;
        }

        // Endereço da consulta da NFC-e pelo QR Code, por UF (código da UF, os 2 primeiros dígitos da chave): produção, homologação
        static readonly Dictionary<string, string[]> consulta_nfce = new Dictionary<string, string[]>
        {
            ["12"] = new[] { "http://www.sefaznet.ac.gov.br/nfce/qrcode", "http://www.hml.sefaznet.ac.gov.br/nfce/qrcode" },
            ["27"] = new[] { "http://nfce.sefaz.al.gov.br/QRCode/consultarNFCe.jsp", "http://nfce.sefaz.al.gov.br/QRCode/consultarNFCe.jsp" },
            ["13"] = new[] { "https://sistemas.sefaz.am.gov.br/nfceweb/consultarNFCe.jsp", "https://sistemas.sefaz.am.gov.br/nfceweb-hom/consultarNFCe.jsp" },
            ["16"] = new[] { "https://www.sefaz.ap.gov.br/nfce/nfcep.php", "https://www.sefaz.ap.gov.br/nfcehml/nfce.php" },
            ["29"] = new[] { "http://nfe.sefaz.ba.gov.br/servicos/nfce/modulos/geral/NFCEC_consulta_chave_acesso.aspx", "http://hnfe.sefaz.ba.gov.br/servicos/nfce/modulos/geral/NFCEC_consulta_chave_acesso.aspx" },
            ["23"] = new[] { "http://nfce.sefaz.ce.gov.br/pages/ShowNFCe.html", "http://nfceh.sefaz.ce.gov.br/pages/ShowNFCe.html" },
            ["53"] = new[] { "http://www.fazenda.df.gov.br/nfce/qrcode", "http://www.fazenda.df.gov.br/nfce/qrcode" },
            ["32"] = new[] { "http://app.sefaz.es.gov.br/ConsultaNFCe/qrcode.aspx", "http://homologacao.sefaz.es.gov.br/ConsultaNFCe/qrcode.aspx" },
            ["52"] = new[] { "https://nfeweb.sefaz.go.gov.br/nfeweb/sites/nfce/danfeNFCe", "https://nfewebhomolog.sefaz.go.gov.br/nfeweb/sites/nfce/danfeNFCe" },
            ["21"] = new[] { "http://www.nfce.sefaz.ma.gov.br/portal/consultarNFCe.jsp", "http://www.hom.nfce.sefaz.ma.gov.br/portal/consultarNFCe.jsp" },
            ["31"] = new[] { "https://portalsped.fazenda.mg.gov.br/portalnfce/sistema/qrcode.xhtml", "https://hportalsped.fazenda.mg.gov.br/portalnfce/sistema/qrcode.xhtml" },
            ["50"] = new[] { "http://www.dfe.ms.gov.br/nfce/qrcode", "http://www.dfe.ms.gov.br/nfce/qrcode" },
            ["51"] = new[] { "http://www.sefaz.mt.gov.br/nfce/consultanfce", "http://homologacao.sefaz.mt.gov.br/nfce/consultanfce" },
            ["15"] = new[] { "https://appnfc.sefa.pa.gov.br/portal/view/consultas/nfce/nfceForm.seam", "https://appnfc.sefa.pa.gov.br/portal-homologacao/view/consultas/nfce/nfceForm.seam" },
            ["25"] = new[] { "http://www.sefaz.pb.gov.br/nfce", "http://www.sefaz.pb.gov.br/nfcehom" },
            ["26"] = new[] { "http://nfce.sefaz.pe.gov.br/nfce/consulta", "http://nfcehomolog.sefaz.pe.gov.br/nfce/consulta" },
            ["22"] = new[] { "http://www.sefaz.pi.gov.br/nfce/qrcode", "http://www.sefaz.pi.gov.br/nfce/qrcode" },
            ["41"] = new[] { "http://www.fazenda.pr.gov.br/nfce/qrcode", "http://www.fazenda.pr.gov.br/nfce/qrcode" },
            ["33"] = new[] { "http://www4.fazenda.rj.gov.br/consultaNFCe/QRCode", "http://www4.fazenda.rj.gov.br/consultaNFCe/QRCode" },
            ["24"] = new[] { "http://nfce.set.rn.gov.br/consultarNFCe.aspx", "http://hom.nfce.set.rn.gov.br/consultarNFCe.aspx" },
            ["11"] = new[] { "http://www.nfce.sefin.ro.gov.br/consultanfce/consulta.jsp", "http://www.nfce.sefin.ro.gov.br/consultanfce/consulta.jsp" },
            ["14"] = new[] { "https://www.sefaz.rr.gov.br/servlet/qrcode", "http://200.174.88.103:8080/nfce/servlet/qrcode" },
            ["43"] = new[] { "https://www.sefaz.rs.gov.br/NFCE/NFCE-COM.aspx", "https://www.sefaz.rs.gov.br/NFCE/NFCE-COM.aspx" },
            ["42"] = new[] { "https://sat.sef.sc.gov.br/nfce/consulta", "https://hom.sat.sef.sc.gov.br/nfce/consulta" },
            ["28"] = new[] { "http://www.nfce.se.gov.br/nfce/qrcode", "http://www.hom.nfe.se.gov.br/nfce/qrcode" },
            ["35"] = new[] { "https://www.nfce.fazenda.sp.gov.br/NFCeConsultaPublica/Paginas/ConsultaQRCode.aspx", "https://www.homologacao.nfce.fazenda.sp.gov.br/NFCeConsultaPublica/Paginas/ConsultaQRCode.aspx" },
            ["17"] = new[] { "http://www.sefaz.to.gov.br/nfce/qrcode", "http://homologacao.sefaz.to.gov.br/nfce/qrcode" },
        };

        // Endereço da consulta da NFC-e da chave no ambiente (1 produção, 2 homologação)
        public string UrlConsultaNFCe(string chave, int ambiente)
        {
            // The first two characters of the key are the state code and ambiente 1 or 2 becomes
            // index 0 or 1: a key starting with "35" and ambiente 2 returns the second address
            // stored under "35". An unlisted code throws KeyNotFoundException, and an ambiente
            // other than 1 or 2 throws IndexOutOfRangeException.
            return consulta_nfce[chave.Substring(0, 2)][ambiente - 1];
        }

        // QR Code da NFC-e (leiaute 1.00 da NT 2015/002): parâmetros da nota e o hash SHA-1 deles com o CSC
        public string CriarQrCodeNFCe(string chave, int ambiente, string cpf_cnpj_destinatario, string data_emissao, double valor_nota,
            double valor_icms, string digest, int id_token, string url_consulta, string csc)
        {
            // Lowercase hex of the UTF-8 bytes, so "A" becomes "41"; null is treated as empty and
            // yields "".
            string hex(string texto) => string.Concat(Encoding.UTF8.GetBytes(texto ?? "").Select(b => b.ToString("x2")));
            // Keeps only the digits, so "123.456.789-01" becomes the 11-digit "12345678901".
            string documento = new string((cpf_cnpj_destinatario ?? "").Where(char.IsDigit).ToArray());
            // cDest is added only for 11 digits (CPF) or 14 digits (CNPJ), and any other length
            // leaves it out. Amounts use the invariant culture so the pt-BR comma never appears,
            // making 12.5 "12.50". id_token is padded to six digits, making 1 "000001".
            string parametros = "chNFe=" + chave + "&nVersao=100&tpAmb=" + ambiente
                + (documento.Length == 11 || documento.Length == 14 ? "&cDest=" + documento : "")
                + "&dhEmi=" + hex(data_emissao) + "&vNF=" + valor_nota.ToString("0.00", CultureInfo.InvariantCulture)
                + "&vICMS=" + valor_icms.ToString("0.00", CultureInfo.InvariantCulture) + "&digVal=" + hex(digest)
                + "&cIdToken=" + id_token.ToString("000000");
            // The using block disposes the hash object once the string is built.
            using (var sha1 = SHA1.Create())
            {
                // The CSC is appended only to the hashed input, never to the returned URL; the
                // digest is written in uppercase hex, unlike the lowercase hex in dhEmi and
                // digVal.
                string hash = string.Concat(sha1.ComputeHash(Encoding.UTF8.GetBytes(parametros + csc)).Select(b => b.ToString("X2")));
                // Result is base address, "?", the unsigned parameters, then cHashQRCode with the
                // 40-character SHA-1 hex.
                return url_consulta + "?" + parametros + "&cHashQRCode=" + hash;
            }
        }

        // Emitente, destinatário e transportadora pelo código (diversos com endereço principal, jurídica e contatos)
        public DataTable RetornaConsultaEmitenteTransportadora(List<int> codigos)
        {
            // LEFT JOINs keep a participant even when it has no legal-entity data, address or
            // contact, leaving those columns null. Phone and e-mail come from contacts of types 1
            // and 3. A participant with several contacts of one type yields one row per match.
            // codigos {5, 9} become "IN (5,9)".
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
