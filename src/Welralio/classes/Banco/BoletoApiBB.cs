/*
 * Builds the JSON request objects for registering a boleto with a bank API, and fills one from a
 * title row and the bank settings. MontaBoleto reads the title's DataRow and turns its discount,
 * interest and fine codes into the nested Desconto, JurosMora and Multa objects. It derives the
 * payer's document type, looks up the account's stored nosso_numero in empresa_bancos, and
 * assembles a Boleto from these and the CsConfigBanco values. The other nested classes,
 * AlteraBoleto and its parts, are plain property bags for change requests. Nullable fields marked
 * NullValueHandling.Ignore drop out of the JSON whenever MontaBoleto leaves them unset.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Net.Http;
using System.Web.UI.WebControls;
using System.Windows.Forms;
using Ionic.Zip;
using Newtonsoft.Json;
using static System.Net.Mime.MediaTypeNames;
using Formatting = Newtonsoft.Json.Formatting;

namespace Welralio.classes.Banco
{
    /// <summary>
    /// Holds the request models and MontaBoleto. It keeps no instance state, so one instance can
    /// build any number of boletos.
    /// </summary>
    public class BoletoApiBB

    {
        #region Classes

        /// <summary>
        /// Final-beneficiary block. MontaBoleto fills it with fixed literals, not with row or
        /// configuration data.
        /// </summary>
        public class BeneficiarioFinal
        {
            public int tipoInscricao { get; set; }
            public long numeroInscricao { get; set; }
            public string nome { get; set; }
        }
        /// <summary>
        /// Discount block. Which of valor, porcentagem and dataExpiracao get set depends on tipo,
        /// and the ones left null are omitted from the serialized JSON.
        /// </summary>
        public class Desconto
        {
            public int tipo { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string dataExpiracao { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public double? porcentagem { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public double? valor { get; set; }
        }
        /// <summary>
        /// Interest block. MontaBoleto sets exactly one of valor or porcentagem, and the null one
        /// is omitted.
        /// </summary>
        public class JurosMora
        {
            public int tipo { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public double? porcentagem { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public double? valor { get; set; }
        }
        /// <summary>
        /// Fine block. For tipo 1 or 2, data and one amount field are set; for any other tipo only
        /// tipo is serialized.
        /// </summary>
        public class Multa
        {
            public int tipo { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string data { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public double? porcentagem { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public double? valor { get; set; }
        }
        /// <summary>
        /// Payer block. cep is numeric and is parsed from the row's text in MontaBoleto.
        /// </summary>
        public class Pagador
        {
            public int tipoInscricao { get; set; }
            public long numeroInscricao { get; set; }
            public string nome { get; set; }
            public string endereco { get; set; }
            public int cep { get; set; }
            public string cidade { get; set; }
            public string bairro { get; set; }
            public string uf { get; set; }
            public string telefone { get; set; }
            public string email { get; set; }
        }
        /// <summary>
        /// Registration body built by MontaBoleto. All dates are strings in dd.MM.yyyy form.
        /// segundoDesconto and terceiroDesconto have non-nullable amounts and no ignore attributes,
        /// so, unlike desconto, they are serialized even when empty.
        /// </summary>
        public class Boleto
        {
            public long numeroConvenio { get; set; }
            public int numeroCarteira { get; set; }
            public int numeroVariacaoCarteira { get; set; }
            public int codigoModalidade { get; set; }
            public string dataEmissao { get; set; }
            public string dataVencimento { get; set; }
            public double valorOriginal { get; set; }
            public double valorAbatimento { get; set; }
            public int quantidadeDiasProtesto { get; set; }
            public int quantidadeDiasNegativacao { get; set; }
            public int orgaoNegativador { get; set; }
            public string indicadorAceiteTituloVencido { get; set; }
            public int numeroDiasLimiteRecebimento { get; set; }
            public string codigoAceite { get; set; }
            public int codigoTipoTitulo { get; set; }
            public string descricaoTipoTitulo { get; set; }
            public string indicadorPermissaoRecebimentoParcial { get; set; }
            public string numeroTituloBeneficiario { get; set; }
            public string campoUtilizacaoBeneficiario { get; set; }
            public string numeroTituloCliente { get; set; }
            public string mensagemBloquetoOcorrencia { get; set; }
            public Desconto desconto { get; set; }
            public SegundoDesconto segundoDesconto { get; set; }
            public TerceiroDesconto terceiroDesconto { get; set; }
            public JurosMora jurosMora { get; set; }
            public Multa multa { get; set; }
            public Pagador pagador { get; set; }
            public BeneficiarioFinal beneficiarioFinal { get; set; }
            public string indicadorPix { get; set; }


        }


        /// <summary>
        /// Single-purpose change bodies; AlteraBoleto nests each of them under its own property.
        /// </summary>
        public class AlteracaoData
        {
            public string novaDataVencimento { get; set; }
        }
        public class AlteracaoValor
        {
            public double novoValorNominal { get; set; }
        }
        /// <summary>
        /// Up to three discounts in one flat object. The amount fields are non-nullable doubles, so
        /// unused ones serialize as 0.
        /// </summary>
        public class IncluirDesconto
        {
            public int tipoPrimeiroDesconto { get; set; }
            public double valorPrimeiroDesconto { get; set; }
            public double percentualPrimeiroDesconto { get; set; }
            public string dataPrimeiroDesconto { get; set; }
            public int tipoSegundoDesconto { get; set; }
            public double valorSegundoDesconto { get; set; }
            public double percentualSegundoDesconto { get; set; }
            public string dataSegundoDesconto { get; set; }
            public int tipoTerceiroDesconto { get; set; }
            public double valorTerceiroDesconto { get; set; }
            public double percentualTerceiroDesconto { get; set; }
            public string dataTerceiroDesconto { get; set; }
        }
        /// <summary>
        /// Same flat three-discount layout as IncluirDesconto, but with the novo* field names.
        /// </summary>
        public class AlteracaoDesconto
        {
            public int tipoPrimeiroDesconto { get; set; }
            public double novoValorPrimeiroDesconto { get; set; }
            public double novoPercentualPrimeiroDesconto { get; set; }
            public string novaDataLimitePrimeiroDesconto { get; set; }
            public int tipoSegundoDesconto { get; set; }
            public double novoValorSegundoDesconto { get; set; }
            public double novoPercentualSegundoDesconto { get; set; }
            public string novaDataLimiteSegundoDesconto { get; set; }
            public int tipoTerceiroDesconto { get; set; }
            public double novoValorTerceiroDesconto { get; set; }
            public double novoPercentualTerceiroDesconto { get; set; }
            public string novaDataLimiteTerceiroDesconto { get; set; }
        }
        public class AlteracaoDataDesconto
        {
            public string novaDataLimitePrimeiroDesconto { get; set; }
            public string novaDataLimiteSegundoDesconto { get; set; }
            public string novaDataLimiteTerceiroDesconto { get; set; }
        }
        public class AlterarProtesto
        {
            public int quantidadeDiasProtesto { get; set; }
        }
        public class IncluirAbatimento
        {
            public double valorAbatimento { get; set; }
        }
        public class AlterarAbatimento
        {
            public double novoValorAbatimento { get; set; }
        }
        public class IncluirJuros
        {
            public int tipoJuros { get; set; }
            public double valorJuros { get; set; }
            public double taxaJuros { get; set; }
        }
        public class IncluirMulta
        {
            public int tipoMulta { get; set; }
            public double valorMulta { get; set; }
            public string dataInicioMulta { get; set; }
            public double taxaMulta { get; set; }
        }
        /// <summary>
        /// Three integer settings sent together in AlteraBoleto.negativacao.
        /// </summary>
        public class AlterarNegativacao
        {
            public int quantidadeDiasNegativacao { get; set; }
            public int tipoNegativacao { get; set; }
            public int orgaoNegativador { get; set; }
        }
        public class AlteracaoSeuNumero
        {
            public string codigoSeuNumero { get; set; }
        }
        /// <summary>
        /// Payer address change; CEPPagador is an int, like Pagador.cep.
        /// </summary>
        public class AlteracaoEndereco
        {
            public string enderecoPagador { get; set; }
            public string bairroPagador { get; set; }
            public string cidadePagador { get; set; }
            public string UFPagador { get; set; }
            public int CEPPagador { get; set; }
        }
        public class AlteracaoPrazo
        {
            public int quantidadeDiasAceite { get; set; }
        }
        /// <summary>
        /// Change request. Each string indicador field is declared next to the nested object its
        /// name refers to, for example indicadorNovaDataVencimento next to alteracaoData. Some
        /// indicadores, such as indicadorSustacaoProtesto, have no object. None of these properties
        /// carry ignore attributes, so under default serializer settings unset objects serialize as
        /// null.
        /// </summary>
        public class AlteraBoleto
        {
            public long numeroConvenio { get; set; }
            public string indicadorNovaDataVencimento { get; set; }
            public AlteracaoData alteracaoData { get; set; }
            public string indicadorNovoValorNominal { get; set; }
            public AlteracaoValor alteracaoValor { get; set; }
            public string indicadorAtribuirDesconto { get; set; }
            public IncluirDesconto desconto { get; set; }
            public string indicadorAlterarDesconto { get; set; }
            public AlteracaoDesconto alteracaoDesconto { get; set; }
            public string indicadorAlterarDataDesconto { get; set; }
            public AlteracaoDataDesconto alteracaoDataDesconto { get; set; }
            public string indicadorProtestar { get; set; }
            public AlterarProtesto protesto { get; set; }
            public string indicadorSustacaoProtesto { get; set; }
            public string indicadorCancelarProtesto { get; set; }
            public string indicadorIncluirAbatimento { get; set; }
            public IncluirAbatimento abatimento { get; set; }
            public string indicadorAlterarAbatimento { get; set; }
            public AlterarAbatimento alteracaoAbatimento { get; set; }
            public string indicadorCobrarJuros { get; set; }
            public IncluirJuros juros { get; set; }
            public string indicadorDispensarJuros { get; set; }
            public string indicadorCobrarMulta { get; set; }
            public IncluirMulta multa { get; set; }
            public string indicadorDispensarMulta { get; set; }
            public string indicadorNegativar { get; set; }
            public AlterarNegativacao negativacao { get; set; }
            public string indicadorAlterarSeuNumero { get; set; }
            public AlteracaoSeuNumero alteracaoSeuNumero { get; set; }
            public string indicadorAlterarEnderecoPagador { get; set; }
            public AlteracaoEndereco alteracaoEndereco { get; set; }
            public string indicadorAlterarPrazoBoletoVencido { get; set; }
            public AlteracaoPrazo alteracaoPrazo { get; set; }
        }


        /// <summary>
        /// Same fields as Desconto but with plain doubles and no ignore attributes, so an amount
        /// can never be left out.
        /// </summary>
        public class SegundoDesconto
        {
            public string dataExpiracao { get; set; }
            public double porcentagem { get; set; }
            public double valor { get; set; }
        }
        public class TerceiroDesconto
        {
            public string dataExpiracao { get; set; }
            public double porcentagem { get; set; }
            public double valor { get; set; }
        }


        #endregion
        #region Boleto


        /// <summary>
        /// Builds one Boleto from a title row. drTitulo must contain every column read below, with
        /// values Convert can handle; a DBNull in a numeric or date column throws. enviar_email
        /// only decides whether the payer's e-mail is copied. Each call runs one database query to
        /// read the nosso número.
        /// </summary>
        public Boleto MontaBoleto(DataRow drTitulo, CsConfigBanco configuracoes_banco, bool enviar_email)
        {
            Boleto boleto = new Boleto();
            BeneficiarioFinal benificiariFinal = new BeneficiarioFinal();
            Desconto desconto = new Desconto();
            JurosMora juros = new JurosMora();
            Multa multa = new Multa();
            Pagador pagador = new Pagador();
            SegundoDesconto segundoDesconto = new SegundoDesconto();
            TerceiroDesconto terceiroDesconto = new TerceiroDesconto();

            // Fixed beneficiary data, the same for every title and every configuration.
            benificiariFinal.tipoInscricao = 1;
            benificiariFinal.numeroInscricao = 12345678909;
            benificiariFinal.nome = "Fulano Exemplo";


            //monta dados desconto
            desconto.tipo = Convert.ToInt32(drTitulo["codigo_desconto"]);
            if (desconto.tipo == 1)
            {
                // Fixed amounts are rounded to cents, for example 12.3456 becomes 12.35.
                desconto.valor = Math.Round(Convert.ToDouble(drTitulo["txa_mensal_desconto"]), 2);
                // The deadline is the due date shifted by DiasExp1 days. A value of 0 gives the
                // due date itself; a negative value moves the deadline earlier.
                desconto.dataExpiracao = Convert.ToDateTime(drTitulo["vencimento"]).AddDays(configuracoes_banco.DiasExp1).ToString("dd.MM.yyyy");

            }
            else if (desconto.tipo == 2)
            {
                // Percentages are passed as stored, without the rounding applied to fixed amounts.
                desconto.porcentagem = Convert.ToDouble(drTitulo["txa_mensal_desconto"]);
                desconto.dataExpiracao = Convert.ToDateTime(drTitulo["vencimento"]).AddDays(configuracoes_banco.DiasExp1).ToString("dd.MM.yyyy");
            }
            else if (desconto.tipo == 3)
            {
                // Code 3 sends an amount with no expiry date.
                desconto.valor = Math.Round(Convert.ToDouble(drTitulo["txa_mensal_desconto"]), 2);
            }

            //monta dados Juros
            juros.tipo = Convert.ToInt32(drTitulo["codigo_juro"]);
            if (juros.tipo == 1)
            {
                juros.valor = Math.Round(Convert.ToDouble(drTitulo["txa_mensal_juro"]), 2);
            }
            else
            {
                juros.porcentagem = Convert.ToDouble(drTitulo["txa_mensal_juro"]);
            }

            //monta dados multa
            multa.tipo = Convert.ToInt32(drTitulo["tipo_multa"]);
            if (multa.tipo == 1)
            {
                multa.data = Convert.ToDateTime(drTitulo["vencimento"]).AddDays(1).ToString("dd.MM.yyyy");
                multa.valor = Math.Round(Convert.ToDouble(drTitulo["perc_multa"]), 2);
            }
            else if (multa.tipo == 2)
            {
                multa.data = Convert.ToDateTime(drTitulo["vencimento"]).AddDays(1).ToString("dd.MM.yyyy");
                multa.porcentagem = Convert.ToDouble(drTitulo["perc_multa"]);
            }

            //monta dados pagador

            pagador.tipoInscricao = drTitulo["cgc_cic"].ToString().Length == 11 ? 1 : 2;
            pagador.numeroInscricao = Convert.ToInt64(drTitulo["cgc_cic"]);
            pagador.nome = drTitulo["nome"].ToString();
            // Street and house number are joined with ", ".
            pagador.endereco = drTitulo["endereco"].ToString() + ", " + drTitulo["numero_imovel"].ToString();
            // The cep text must parse as an int; a hyphen or an empty value throws
            // FormatException.
            pagador.cep = Convert.ToInt32(drTitulo["cep"].ToString());
            pagador.bairro = drTitulo["nome_bairro"].ToString();
            pagador.cidade = drTitulo["cidade"].ToString();
            pagador.uf = drTitulo["uf"].ToString();
            // An empty string, not null, is used when e-mail is disabled, so the email key is
            // still present in the JSON.
            pagador.email = enviar_email ? drTitulo["email"].ToString() : "";
            pagador.telefone = drTitulo["fone"].ToString();

            //traz o nosso numero
            int proximo_nosso_numero = 0;
            comandos_sql cs = new comandos_sql();

            // Reads the empresa_bancos row matching the company from the application settings and
            // the configured account id.
            DataTable dt2 = cs.RetornaDataSet("SELECT record_id, nosso_numero FROM empresa_bancos " +
                " WHERE empresa_id = " + Properties.Settings.Default.SettingEmpresa.ToString() +
                " and record_id = " + configuracoes_banco.IdConta.ToString()).Tables[0];
            if (dt2.Rows.Count > 0)
            {
                if (!string.IsNullOrEmpty(dt2.Rows[0]["nosso_numero"].ToString()))
                {
                    proximo_nosso_numero = Convert.ToInt32(dt2.Rows[0]["nosso_numero"]) + 1;
                }
            }

            // Carteira_selecionada must have the form "carteira-variação": "17-35" gives
            // numeroCarteira 17 and numeroVariacaoCarteira 35. Without a hyphen, reading index 1
            // below throws IndexOutOfRangeException.
            string[] separar_carteira = configuracoes_banco.Carteira_selecionada.Split('-');

            boleto.codigoAceite = configuracoes_banco.Aceite;
            boleto.beneficiarioFinal = benificiariFinal;
            boleto.campoUtilizacaoBeneficiario = "";
            boleto.codigoModalidade = Convert.ToInt32(configuracoes_banco.Modalidade_conta);
            // Especie_documento is used twice: parsed as a number here, and matched as zero-padded
            // text for the description. For example, "02" gives 2 and "DUPLICATA MERCANTIL".
            boleto.codigoTipoTitulo = Convert.ToInt32(configuracoes_banco.Especie_documento);
            boleto.dataEmissao = Convert.ToDateTime(drTitulo["emissao"]).ToString("dd.MM.yyyy");
            boleto.dataVencimento = Convert.ToDateTime(drTitulo["vencimento"]).ToString("dd.MM.yyyy");
            boleto.jurosMora = juros;
            boleto.pagador = pagador;
            boleto.desconto = desconto;
            boleto.descricaoTipoTitulo = GeraDescricaoTipoTitulo(configuracoes_banco.Especie_documento);
            boleto.indicadorAceiteTituloVencido = configuracoes_banco.AceiteTitVenc;
            boleto.indicadorPermissaoRecebimentoParcial = "N";
            // HabilitarPix and the other CsConfigBanco strings are passed through unchanged.
            boleto.indicadorPix = configuracoes_banco.HabilitarPix;
            // Instructions longer than 165 characters are cut to their first 165.
            boleto.mensagemBloquetoOcorrencia = drTitulo["instrucoes1"].ToString().Length > 165 ? drTitulo["instrucoes1"].ToString().Substring(0,165) : drTitulo["instrucoes1"].ToString();
            boleto.multa = multa;
            boleto.numeroCarteira = Convert.ToInt32(separar_carteira[0]);
            // Codigo_convenio is parsed as an int and then widened into the long property.
            boleto.numeroConvenio = Convert.ToInt32(configuracoes_banco.Codigo_convenio);
            boleto.numeroDiasLimiteRecebimento = configuracoes_banco.LimiteDiasVenc;
            boleto.numeroTituloBeneficiario = drTitulo["titulo"].ToString();
            // Composed as "000", then the convenio left-padded to 7 digits, then the nosso número
            // left-padded to 10. For example, convenio 1234567 and next number 42 give
            // "00012345670000000042", 20 characters. PadLeft never truncates, so longer parts make
            // the result longer.
            boleto.numeroTituloCliente = "000" + configuracoes_banco.Codigo_convenio.ToString().PadLeft(7, '0') + proximo_nosso_numero.ToString().PadLeft(10, '0');
            boleto.numeroVariacaoCarteira = Convert.ToInt32(separar_carteira[1]);
            boleto.orgaoNegativador = 10;
            boleto.pagador = pagador;
            boleto.quantidadeDiasNegativacao = configuracoes_banco.DiasNegativacao;
            boleto.quantidadeDiasProtesto = configuracoes_banco.DiasProtesto;
            // Empty second and third discount objects are attached. Under default serializer
            // settings they go out as zero amounts and null dates.
            boleto.segundoDesconto = segundoDesconto;
            boleto.terceiroDesconto = terceiroDesconto;
            boleto.valorAbatimento = 0;
            // valor is used as stored, without the rounding applied to discounts, interest and
            // fines.
            boleto.valorOriginal = Convert.ToDouble(drTitulo["valor"]);

            return boleto;

        }

        /// <summary>
        /// Maps a two-character especie code to the text sent as descricaoTipoTitulo. Matching is
        /// an exact string comparison, so "2" or " 02" fall through to the default.
        /// </summary>
        private string GeraDescricaoTipoTitulo(string especie_documento)
        {
            switch (especie_documento)
            {
                case "01":
                    return "CHEQUE";

                case "02":
                    return "DUPLICATA MERCANTIL";

                case "03":
                    return "DUPLICATA MTIL POR INDICACAO";

                case "04":
                    return "DUPLICATA DE SERVICO";

                case "05":
                    return "DUPLICATA DE SRVC P / INDICACAO";

                case "06":
                    return "DUPLICATA RURAL";

                case "07":
                    return "LETRA DE CAMBIO";

                case "08":
                    return "NOTA DE CREDITO COMERCIAL";

                case "09":
                    return "NOTA DE CREDITO A EXPORTACAO";

                case "10":
                    return "NOTA DE CREDITO INDULTRIAL";

                case "11":
                    return "NOTA DE CREDITO RURAL";

                case "12":
                    return "NOTA PROMISSORIA";

                case "13":
                    return "NOTA PROMISSORIA RURAL";

                case "14":
                    return "TRIPLICATA MERCANTIL";

                case "15":
                    return "TRIPLICATA DE SERVICO";

                case "16":
                    return "NOTA DE SEGURO";

                case "17":
                    return "RECIBO";

                case "18":
                    return "FATURA";

                case "19":
                    return "NOTA DE DEBITO";

                case "20":
                    return "APOLICE DE SEGURO";

                case "21":
                    return "MENSALIDADE ESCOLAR";

                case "22":
                    return "PARCELA DE CONSORCIO";

                case "23":
                    return "DIVIDA ATIVA DA UNIAO";

                case "24":
                    return "DIVIDA ATIVA DE ESTADO";

                case "25":
                    return "DIVIDA ATIVA DE MUNICIPIO";

                case "31":
                    return "CARTAO DE CREDITO";

                case "32":
                    return "BOLETO PROPOSTA";

                case "33":
                    return "BOLETO APORTE";

                case "99":
                    return "OUTROS";

                // Unlisted codes, for example "26" to "30", get the same text as "99".
                default:
                    return "OUTROS";
            }
        }

        #endregion





    }
}
