/*
 * Builds in-memory lookup lists of codes and texts for a fixed set of three-digit bank numbers,
 * through two constructors that fill separate members. The three-argument constructor chooses
 * builder methods by bank: arr_cod_movimento gets the bank's movement codes, and arr_ocorrencia
 * gets the occurrence reasons for the given movement code and layout. The one-argument constructor
 * fills the DataTables for document species, remittance occurrences, instructions, instruction
 * cancellations and tips, which RetornaSigla and PesquisaDica then query. The ArrayList builders
 * only append, while the species, remittance-occurrence and instruction builders clear their
 * table's rows before refilling it.
 */
using System;
using System.Linq;
using System.Collections;
using System.Data;

namespace Welralio.classes
{
    /// <summary>
    /// Holds all lookup state in public fields, so callers read the lists and tables directly after
    /// construction instead of through methods. Which members are populated depends on the
    /// constructor used. After the three-argument one, the DataTables have no columns or rows.
    /// After the one-argument one, both ArrayLists are empty. Every entry is literal text written
    /// in this class; nothing is loaded from outside.
    /// </summary>
    public class ocorrencia_sispag
    {
        /// <summary>
        /// Occurrence entries appended by the monta_ and monta methods, one string per reason. Each
        /// string starts with the reason code and continues with its text, but the form varies by
        /// method: "01Código do Banco Inválido" has no separator, "01 - Tarifa de Extrato de
        /// Posição" uses " - ", and "01-Por saldo" uses "-". Some codes are letters or four digits.
        /// The ArrayList is untyped, so readers get object and must cast to string.
        /// </summary>
        public ArrayList arr_ocorrencia = new ArrayList();
        /// <summary>
        /// Movement-code entries appended by the pega_mensagem_movimento_ and pegaMovimento
        /// methods, in the same code-then-text form as arr_ocorrencia, e.g. "02Entrada Confirmada"
        /// or "02 - Entrada Confirmada" depending on bank and layout. It holds the bank's whole
        /// catalogue of movement codes and is not narrowed by the ocorrencia passed to the
        /// constructor.
        /// </summary>
        public ArrayList arr_cod_movimento = new ArrayList();
        /// <summary>
        /// Species-of-document rows with string columns banco, sigla, descricao and numero. The
        /// one-argument constructor adds these columns before any row is written, because
        /// CriaEspecieDoc fills them without creating them. RetornaSigla searches this table by
        /// numero.
        /// </summary>
        public DataTable dtEspecieDoc = new DataTable();
        /// <summary>
        /// Remittance occurrence rows (id, descricao) filled by montaOcorrenciaRemessa. The columns
        /// are created by IncluirOcorrenciaRemessa on its first insert, so after the one-argument
        /// constructor runs for a bank with no case there, this table has no columns at all.
        /// </summary>
        public DataTable dtOcorrenciaRemessa = new DataTable();
        /// <summary>
        /// Instruction rows (id, descricao) filled by montaInstrucoes. The columns appear on the
        /// first IncluirInstrucoesRemessa call, and every descricao is stored in upper case.
        /// </summary>
        public DataTable dtInstrucoes = new DataTable();
        /// <summary>
        /// Instruction-cancellation rows (id, descricao) with four-digit ids. montaInstrucoesCanc
        /// adds rows only for bank "341"; for other banks the table keeps no columns.
        /// </summary>
        public DataTable dtInstCanc = new DataTable();
        public DataTable dtCamposAlterar = new DataTable();
        /// <summary>
        /// Tip rows keyed by codigo. CriaDicas creates the columns and its rows, and PesquisaDica
        /// looks a row up by codigo.
        /// </summary>
        public DataTable dtDicas = new DataTable();

        /// <summary>
        /// Restriction values for remittances. PreecheRestricoes writes protest day bounds into it
        /// for bank "237". The instance exists from construction onward, so its members can be read
        /// whether or not a bank-specific value was written.
        /// </summary>
        public RestricoesRemessa restricoes = new RestricoesRemessa();

        /// <summary>
        /// Fills the two ArrayLists for one bank. banco is the three-digit bank number as text.
        /// ocorrencia is the movement code whose reasons are wanted. layout chooses between a
        /// bank's list variants where the builder checks it. Each case calls the movement builder
        /// before the occurrence builder; they write to different lists, so the order does not
        /// change the result. The DataTables are not touched.
        /// </summary>
        public ocorrencia_sispag(string banco, string ocorrencia, int layout)
        {
            // Exact string match on banco: "341" matches, but "0341" or "341 " does not. An
            // unmatched or null value runs no case and leaves both lists empty.
            switch (banco)
            {
                // The movement code is first mapped through retorna_tabela_Itau, which passes only
                // a fixed set of codes and turns every other code into "". For example, ocorrencia
                // "06" yields no occurrence entries, while "03" yields the 60 entries of table
                // "03".
                case "341":
                    pega_mensagem_movimento_Itau(layout);
                    monta_ocorrencias_Itau(retorna_tabela_Itau(ocorrencia), layout);
                    break;

                // The movement code reaches monta_ocorrencias_Bradesco unchanged. That method
                // picks one of its three lists from the code.
                case "237":
                    pega_mensagem_movimento_Bradesco(layout);
                    monta_ocorrencias_Bradesco(ocorrencia, layout);
                    break;

                // ocorrencia is passed on unchanged, but its expected form depends on layout.
                // monta_ocorrencias_Caixa compares layout 1 against two-digit codes such as "03",
                // and every other layout against single-character codes "1" to "4".
                case "104":
                    pega_mensagem_movimento_Caixa(layout);
                    monta_ocorrencias_Caixa(ocorrencia, layout);
                    break;

                // pega_mensagem_movimento_Santander adds the same list whatever layout it
                // receives, and retorna_tabela_Santander returns ocorrencia unchanged. The
                // occurrence list for this bank therefore depends only on the movement code.
                case "033":
                    pega_mensagem_movimento_Santander(1);
                    monta_ocorrencias_Santanader(retorna_tabela_Santander(ocorrencia), layout);
                    break;
                // Layout 1 gives the 22-entry movement list in " - " form; any other layout gives
                // seven liquidation entries. The occurrence list is chosen from the movement code
                // alone.
                case "001":
                    pega_mensagem_movimento_BancoBrasil(layout);
                    monta_ocorrencias_BancoBrasil(ocorrencia, layout);
                    break;
                // Unlike most cases, ocorrencia is not passed on. montaOcorrenciasSicoob adds the
                // same five entries for every movement code, and pegaMovimentoSicoob adds movement
                // entries only for layout 1.
                case "756":
                    pegaMovimentoSicoob(layout);
                    montaOcorrenciasSicoob(layout);
                    break;
                // monta_ocorrencias_Sicredi supplies the occurrence reasons, adding entries only
                // for movement codes "03", "26" and "30". pegaMovimentoSicredi adds movement
                // entries only for layout 1.
                case "748":
                    pegaMovimentoSicredi(layout);
                    monta_ocorrencias_Sicredi(ocorrencia, layout);
                    break;
                // As with "756", ocorrencia is not used. montaOcorrenciasUniprime adds one fixed
                // list, and pegaMovimentoUniprime adds movement entries for layouts other than 1.
                case "084":
                    pegaMovimentoUniprime(layout);
                    montaOcorrenciasUniprime(layout);
                    break;
            }
        }

        /// <summary>
        /// Fills the DataTables for one bank and leaves both ArrayLists empty. Species, remittance
        /// occurrences and instructions vary by banco. The tip table gets its entry for any banco,
        /// including one with no case anywhere. restricoes is not written here.
        /// </summary>
        public ocorrencia_sispag(string banco)
        {
            // These four columns must exist before CriaEspeciesBanco runs. CriaEspecieDoc assigns
            // dr["banco"] and the other fields without adding columns, and DataRow throws when a
            // column name is missing from its table.
            dtEspecieDoc.Columns.Add("banco", typeof(string));
            dtEspecieDoc.Columns.Add("sigla", typeof(string));
            dtEspecieDoc.Columns.Add("descricao", typeof(string));
            dtEspecieDoc.Columns.Add("numero", typeof(string));

            // montaOcorrenciaRemessa and montaInstrucoes clear their own tables first. The
            // remittance, instruction and cancellation tables create their columns lazily in their
            // Incluir methods, which is why only dtEspecieDoc is prepared here.
            CriaEspeciesBanco(banco);
            montaOcorrenciaRemessa(banco);
            montaInstrucoes(banco);
            montaInstrucoesCanc(banco);

            // Runs for every banco, so PesquisaDica("01") finds its row after this constructor
            // whichever bank was requested.
            CriaDicas();

        }
        /// <summary>
        /// Looks up a species sigla by its number in dtEspecieDoc. It gives a result only after the
        /// one-argument constructor has added the numero column and the bank's rows. The filtered
        /// view is copied into a new table and its first row is read. With no match the result is
        /// the empty string: RetornaSigla("50") for bank "341" returns "" because that bank has no
        /// species 50.
        /// </summary>
        public string RetornaSigla(string numero)
        {
            DataView dv = new DataView(dtEspecieDoc);
            // Single quotes are doubled before the value goes into the filter literal, which is
            // the escape form of DataColumn expressions. An input of 1'2 becomes numero ='1''2'
            // and is compared as a whole instead of closing the literal early. Null becomes the
            // empty string, which matches no stored number because every number added is two
            // digits.
            dv.RowFilter = "numero ='" + (numero ?? "").Replace("'", "''") + "'";
            // Trim removes padding that some siglas carry. For bank "001", number "14" is stored
            // with sigla "  TM", and RetornaSigla("14") returns "TM". For bank "756", number "25"
            // returns "CÉDULA", because the sigla was uppercased on insert.
            if (dv.ToTable().Rows.Count > 0)
                return dv.ToTable().Rows[0]["sigla"].ToString().Trim();
            else
                return "";
        }
        //---------------Bradesco ----------------------------------------
        public void monta_ocorrencias_Bradesco(string cod_movimento, int layout)
        {
            if (layout == 1)
            {
            }
            else if (layout == 2)
            {
                // In layout 2 the movement code picks one of three lists: rejection reasons for
                // the codes tested here, tariffs for "28", or payment forms for "06". Any other
                // movement code, such as "14", adds nothing. The tests are exact string
                // comparisons, so "2" does not match "02".
                if (cod_movimento == "02" || cod_movimento == "03" || cod_movimento == "09" || cod_movimento == "10" || cod_movimento == "24" || cod_movimento == "27" || cod_movimento == "30" || cod_movimento == "32" || cod_movimento == "35")
                {
                    // Codes 01 through 86 in order. Each code is written directly before its text
                    // with no separator, so the code is the first two characters of the entry.
                    arr_ocorrencia.Add("01Código do Banco Inválido");
                    arr_ocorrencia.Add("02Código do Registro Detalhe Inválido");
                    arr_ocorrencia.Add("03Código do Segmento Inválido");
                    arr_ocorrencia.Add("04Código de Movimento Não Permitido para Carteira");
                    arr_ocorrencia.Add("05Código de Movimento Inválido");
                    arr_ocorrencia.Add("06Tipo/Número de Inscrição do Cedente Inválidos");
                    arr_ocorrencia.Add("07Agência/Conta/DV Inválido");
                    arr_ocorrencia.Add("08Nosso Número Inválido");
                    arr_ocorrencia.Add("09Nosso Número Duplicado");
                    arr_ocorrencia.Add("10Carteira Inválida");
                    arr_ocorrencia.Add("11Forma de Cadastramento do Título Inválido");
                    arr_ocorrencia.Add("12Tipo de Documento Inválido");
                    arr_ocorrencia.Add("13Identificação da Emissão do Bloqueto Inválida");
                    arr_ocorrencia.Add("14Identificação da Distribuição do Bloqueto Inválida");
                    arr_ocorrencia.Add("15Características da Cobrança Incompatíveis");
                    arr_ocorrencia.Add("16Data de Vencimento Inválida");
                    arr_ocorrencia.Add("17Data de Vencimento Anterior a Data de Emissão");
                    arr_ocorrencia.Add("18Vencimento Fora do Prazo de Operação");
                    arr_ocorrencia.Add("19Título a Cargo de Bancos Correspondentes com Vencimento Inferior a XX Dias");
                    arr_ocorrencia.Add("20Valor do Titulo Inválido");
                    arr_ocorrencia.Add("21Espécie do Título Inválida");
                    arr_ocorrencia.Add("22Espécie do Título Não Permitida para a Carteira");
                    arr_ocorrencia.Add("23Aceite Inválido");
                    arr_ocorrencia.Add("24Data da Emissão Inválida");
                    arr_ocorrencia.Add("25Data da Emissão Posterior a data de Entrada");
                    arr_ocorrencia.Add("26Código de Juros de Mora Inválido");
                    arr_ocorrencia.Add("27Valor/Taxa de Juros de Mora Inválido");
                    arr_ocorrencia.Add("28Código do Desconto Inválido");
                    arr_ocorrencia.Add("29Valor do Desconto Maior ou Igual ao Valor do Título");
                    arr_ocorrencia.Add("30Desconto a Conceder Não Confere");
                    arr_ocorrencia.Add("31Concessão de Desconto - Já Existe Desconto Anterior");
                    arr_ocorrencia.Add("32Valor do IOF Inválido");
                    arr_ocorrencia.Add("33Valor do Abatimento Inválido");
                    arr_ocorrencia.Add("34Valor do Abatimento Maior ou Igual ao Valor do Título");
                    arr_ocorrencia.Add("35Valor a Conceder Não Confere");
                    arr_ocorrencia.Add("36Concessão de Abatimento - Já Existe Abatimento Anterior");
                    arr_ocorrencia.Add("37Código para Protesto Inválido");
                    arr_ocorrencia.Add("38Prazo para Protesto Inválido");
                    arr_ocorrencia.Add("39Pedido de Protesto Não Permitido para o Título");
                    arr_ocorrencia.Add("40Título com Ordem de Protesto Emitida");
                    arr_ocorrencia.Add("41Pedido de Cancelamento/Sustação para Títulos sem Instrução de Protesto");
                    arr_ocorrencia.Add("42Código para Baixa/Devolução Inválido");
                    arr_ocorrencia.Add("43Prazo para Baixa/Devolução Inválido");
                    arr_ocorrencia.Add("44Código da Moeda Inválido");
                    arr_ocorrencia.Add("45Nome do Sacado Não Informado");
                    arr_ocorrencia.Add("46Tipo/Número de Inscrição do Sacado Inválidos");
                    arr_ocorrencia.Add("47Endereço do Sacado Não Informado");
                    arr_ocorrencia.Add("48CEP Inválido");
                    arr_ocorrencia.Add("49CEP Sem Praça de Cobrança [Não Localizado]");
                    arr_ocorrencia.Add("50CEP Referente a um Banco Correspondente");
                    arr_ocorrencia.Add("51CEP Incompatível com a Unidade da Federação");
                    arr_ocorrencia.Add("52Unidade da Federação Inválida");
                    arr_ocorrencia.Add("53Tipo/Número de Inscrição do Sacador/Avalista Inválidos");
                    arr_ocorrencia.Add("54Sacador/Avalista Não Informado");
                    arr_ocorrencia.Add("55Nosso Número no Banco Correspondente Não Informado");
                    arr_ocorrencia.Add("56Código do Banco Correspondente Não Informado");
                    arr_ocorrencia.Add("57Código da Multa Inválido");
                    arr_ocorrencia.Add("58Data da Multa Inválida");
                    arr_ocorrencia.Add("59Valor/Percentual da Multa Inválido");
                    arr_ocorrencia.Add("60Movimento para Título Não Cadastrado");
                    arr_ocorrencia.Add("61Alteração da Agência Cobradora/DV Inválida");
                    arr_ocorrencia.Add("62Tipo de Impressão Inválido");
                    arr_ocorrencia.Add("63Entrada para Título já Cadastrado");
                    arr_ocorrencia.Add("64Número da Linha Inválido");
                    arr_ocorrencia.Add("65Código do Banco para Débito Inválido");
                    arr_ocorrencia.Add("66Agência/Conta/DV para Débito Inválido");
                    arr_ocorrencia.Add("67Dados para Débito Incompatível com a Identificação da Emissão do Bloqueto");
                    arr_ocorrencia.Add("68Débito Automático Agendado");
                    arr_ocorrencia.Add("69Débito Não Agendado - Erro nos Dados da Remessa");
                    arr_ocorrencia.Add("70Débito Não Agendado - Sacado Não Consta do Cadastro de Autorizante");
                    arr_ocorrencia.Add("71Débito Não Agendado - Cedente Não Autorizado pelo Sacado");
                    arr_ocorrencia.Add("72Débito Não Agendado - Cedente Não Participa da Modalidade Débito Automático");
                    arr_ocorrencia.Add("73Débito Não Agendado - Código de Moeda Diferente de Real[R$]");
                    arr_ocorrencia.Add("74Débito Não Agendado - Data Vencimento Inválida");
                    arr_ocorrencia.Add("75Débito Não Agendado, Conforme seu Pedido, Título Não Registrado");
                    arr_ocorrencia.Add("76Débito Não Agendado, Tipo/Num. Inscrição do Debitado, Inválido");
                    arr_ocorrencia.Add("77Transferência para Desconto Não Permitida para a Carteira do Título");
                    arr_ocorrencia.Add("78Data Inferior ou Igual ao Vencimento para Débito Automático");
                    arr_ocorrencia.Add("79Data Juros de Mora Inválido");
                    arr_ocorrencia.Add("80Data do Desconto Inválida");
                    arr_ocorrencia.Add("81Tentativas de Débito Esgotadas - Baixado");
                    arr_ocorrencia.Add("82Tentativas de Débito Esgotadas - Pendente");
                    arr_ocorrencia.Add("83Limite Excedido");
                    arr_ocorrencia.Add("84Número Autorização Inexistente");
                    arr_ocorrencia.Add("85Título com Pagamento Vinculado");
                    arr_ocorrencia.Add("86Seu Número Inválido");
                }
                else if (cod_movimento == "28")
                {
                    // Twenty tariff and cost entries, codes 01 to 20, added for movement "28".
                    // Numbering restarts at 01 in each list, so the same prefix means different
                    // things depending on which movement selected the list: "01" here is a tariff,
                    // but in the rejection list it is an invalid bank code.
                    arr_ocorrencia.Add("01Tarifa de Extrato de Posição");
                    arr_ocorrencia.Add("02Tarifa de manutenção de Título Vencido");
                    arr_ocorrencia.Add("03Tarifa de Sustação");
                    arr_ocorrencia.Add("04Tarifa de Protesto");
                    arr_ocorrencia.Add("05Tarifa de Outras Instruções");
                    arr_ocorrencia.Add("06Tarifa de Outras Ocorrências");
                    arr_ocorrencia.Add("07Tarifa de Envio de Duplicata ao Sacado");
                    arr_ocorrencia.Add("08Custas de Protesto");
                    arr_ocorrencia.Add("09Custas de Sustação de Protesto");
                    arr_ocorrencia.Add("10Custas de cartório Distribuidor");
                    arr_ocorrencia.Add("11Custas de Edital");
                    arr_ocorrencia.Add("12Tarifa Sobre Devolução de Título Vencido");
                    arr_ocorrencia.Add("13Tarifa Sobre Registro Cobrada na Baixa/Liquidação");
                    arr_ocorrencia.Add("14Tarifa Sobre Reapresentação Automática");
                    arr_ocorrencia.Add("15Tarifa Sobre Rateio de Crédito");
                    arr_ocorrencia.Add("16Tarifa Sobre Informações Via Fax");
                    arr_ocorrencia.Add("17Tarifa Sobre Prorrogação de Vencimento");
                    arr_ocorrencia.Add("18Tarifa Sobre Alteração de Abatimento/Desconto");
                    arr_ocorrencia.Add("19Tarifa Sobre Arquivo Mensal [Em Ser]");
                    arr_ocorrencia.Add("20Tarifa Sobre Emissão de Bloqueto Pré-Emitido pelo Banco");
                }
                else if (cod_movimento == "06")
                {
                    // The "06" list has only three codes, and they are not contiguous: 01, 02 and
                    // 42.
                    arr_ocorrencia.Add("01Título pago com dinheiro");
                    arr_ocorrencia.Add("02Título pago com cheque");
                    arr_ocorrencia.Add("42Rateio não efetuado");
                }


            }

        }

        /// <summary>
        /// Adds the bank "237" movement-code catalogue for layout 2: 29 entries from "02" to "69"
        /// in ascending order. Nothing in it depends on the movement code given to the constructor.
        /// </summary>
        public void pega_mensagem_movimento_Bradesco(int layout)
        {
            if (layout == 1)
            {
            }
            else if (layout == 2)
            {
                // Each code is written directly before its text. Here "28" is the movement that
                // makes monta_ocorrencias_Bradesco add its tariff list, and "06" the one that adds
                // the payment-form list.
                arr_cod_movimento.Add("02Entrada Confirmada");
                arr_cod_movimento.Add("03Entrada Rejeitada");
                arr_cod_movimento.Add("06Liquidação");
                arr_cod_movimento.Add("09Baixa automática");
                arr_cod_movimento.Add("10Baixado conforme instruções da Agência");
                arr_cod_movimento.Add("11Em Ser - Arquivo de Títulos pendentes");
                arr_cod_movimento.Add("12Abatimento Concedido");
                arr_cod_movimento.Add("13Abatimento Cancelado");
                arr_cod_movimento.Add("14Vencimento Alterado");
                arr_cod_movimento.Add("15Liquidação em Cartório");
                arr_cod_movimento.Add("16Título Pago em Cheque – Vinculado");
                arr_cod_movimento.Add("17Liquidação após baixa ou Título não registrado");
                arr_cod_movimento.Add("18Acerto de Depositária");
                arr_cod_movimento.Add("19Confirmação Recebimento Instrução de Protesto");
                arr_cod_movimento.Add("20Confirmação Recebimento Instrução de Sustação/Cancelamento de Protesto");
                arr_cod_movimento.Add("21Acerto do Controle do Participante");
                arr_cod_movimento.Add("22Título Com Pagamento Cancelado");
                arr_cod_movimento.Add("23Remessa a Cartório (Aponte em Cartório)");
                arr_cod_movimento.Add("24Entrada rejeitada por CEP Irregular");
                arr_cod_movimento.Add("27Baixa Rejeitada");
                arr_cod_movimento.Add("28Débito de Tarifas/Custas");
                arr_cod_movimento.Add("30Alteracao de Dados Rejeitados");
                arr_cod_movimento.Add("32Instrução Rejeitada");
                arr_cod_movimento.Add("33Confirmação da Alteração dos Dados do rateio de Crédito");
                arr_cod_movimento.Add("34Retirado de Cartório e Manutenção Carteira");
                arr_cod_movimento.Add("40Estorno de pagamento");
                arr_cod_movimento.Add("55Sustado judicial");
                arr_cod_movimento.Add("68Acerto dos dados do rateio de Crédito");
                arr_cod_movimento.Add("69Cancelamento dos dados do rateio");


            }
        }

        #region Itau
        /// <summary>
        /// Maps a movement code to the name of its occurrence table. "03", "15", "16", "17", "18",
        /// "25", "57" and "69" are returned unchanged; every other code, including null, becomes
        /// "". monta_ocorrencias_Itau has no case for "", so unlisted movements add no occurrence
        /// entries.
        /// </summary>
        private string retorna_tabela_Itau(string ocorrencia)
        {
            switch (ocorrencia)
            {
                case "03":
                    return "03";
                case "15":
                    return "15";
                case "16":
                    return "16";
                case "17":
                    return "17";
                case "18":
                    return "18";
                case "25":
                    return "25";
                case "57":
                    return "57";
                case "69":
                    return "69";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Adds the occurrence entries of one table, chosen by exact match on tabela. Codes restart
        /// in each table, so "04" means one reason in table "03" and another in table "15". Tables
        /// "25" and "57" use four-digit codes: "1339NÃO RECEBEU A MERCADORIA" carries code 1339,
        /// not 13.
        /// </summary>
        public void monta_ocorrencias_Itau(string tabela, int layout)
        {
            // An unmatched tabela adds nothing, including the "" that retorna_tabela_Itau returns.
            switch (tabela)
            {
                // Sixty reason entries, mostly in ascending code order. Codes 91 to 96 are added
                // after 99, so the list keeps insertion order, not numeric order.
                case "03":
                    arr_ocorrencia.Add("03NÃO FOI POSSÍVEL ATRIBUIR A AGÊNCIA PELO CEP OU CEP INVÁLIDO");
                    arr_ocorrencia.Add("04SIGLA DO ESTADO INVÁLIDA");
                    arr_ocorrencia.Add("05PRAZO DA OPERAÇÃO MENOR QUE PRAZO MÍNIMO OU MAIOR QUE O MÁXIMO");
                    arr_ocorrencia.Add("07VALOR DO TÍTULO MAIOR QUE 10.000.000,00");
                    arr_ocorrencia.Add("08NÃO INFORMADO OU DESLOCADO");
                    arr_ocorrencia.Add("09AGÊNCIA ENCERRADA");
                    arr_ocorrencia.Add("10NÃO INFORMADO OU DESLOCADO");
                    arr_ocorrencia.Add("11CEP NÃO NUMÉRICO");
                    arr_ocorrencia.Add("12NOME NÃO INFORMADO OU DESLOCADO (BANCOS CORRESPONDENTES)");
                    arr_ocorrencia.Add("13CEP INCOMPATÍVEL COM A SIGLA DO ESTADO");
                    arr_ocorrencia.Add("14NOSSO NÚMERO JÁ REGISTRADO NO CADASTRO DO BANCO OU FORA DA FAIXA");
                    arr_ocorrencia.Add("15NOSSO NÚMERO EM DUPLICIDADE NO MESMO MOVIMENTO");
                    arr_ocorrencia.Add("18DATA DE ENTRADA INVÁLIDA PARA OPERAR COM ESTA CARTEIRA");
                    arr_ocorrencia.Add("19OCORRÊNCIA INVÁLIDA");
                    arr_ocorrencia.Add("21CARTEIRA NÃO ACEITA DEPOSITÁRIA CORRESPONDENTE/ESTADO DA AGÊNCIA DIFERENTE DO ESTADO DO SACADO/AG. COBRADORA NÃO CONSTA NO CADASTRO OU ENCERRANDO");
                    arr_ocorrencia.Add("22CARTEIRA NÃO PERMITIDA (NECESSÁRIO CADASTRAR FAIXA LIVRE)");
                    arr_ocorrencia.Add("26AGÊNCIA/CONTA NÃO LIBERADA PARA OPERAR COM COBRANÇA");
                    arr_ocorrencia.Add("27CNPJ DO CEDENTE INAPTO");
                    arr_ocorrencia.Add("29CATEGORIA DA CONTA INVÁLIDA");
                    arr_ocorrencia.Add("30ENTRADAS BLOQUEADAS, CONTA SUSPENSA EM COBRANÇA");
                    arr_ocorrencia.Add("31CONTA NÃO TEM PERMISSÃO PARA PROTESTAR (CONTATE SEU GERENTE)");
                    arr_ocorrencia.Add("35IOF MAIOR QUE 5%");
                    arr_ocorrencia.Add("36QUANTIDADE DE MOEDA INCOMPATÍVEL COM VALOR DO TÍTULO");
                    arr_ocorrencia.Add("37NÃO NUMÉRICO OU IGUAL A ZEROS");
                    arr_ocorrencia.Add("42NOSSO NÚMERO FORA DE FAIXA");
                    arr_ocorrencia.Add("52EMPRESA NÃO ACEITA BANCO CORRESPONDENTE");
                    arr_ocorrencia.Add("53EMPRESA NÃO ACEITA BANCO CORRESPONDENTE - COBRANÇA MENSAGEM");
                    arr_ocorrencia.Add("54BANCO CORRESPONDENTE - TÍTULO COM VENCIMENTO INFERIOR A 15 DIAS ");
                    arr_ocorrencia.Add("55CEP NÃO PERTENCE À DEPOSITÁRIA INFORMADA");
                    arr_ocorrencia.Add("56VENCTO SUPERIOR A 180 DIAS DA DATA DE ENTRADA");
                    arr_ocorrencia.Add("57CEP SÓ DEPOSITÁRIA BCO DO BRASIL COM VENCTO INFERIOR A 8 DIAS");
                    arr_ocorrencia.Add("60VALOR DO ABATIMENTO INVÁLIDO");
                    arr_ocorrencia.Add("61JUROS DE MORA MAIOR QUE O PERMITIDO");
                    arr_ocorrencia.Add("63VALOR DA IMPORTÂNCIA POR DIA DE DESCONTO (IDD) NÃO PERMITIDO");
                    arr_ocorrencia.Add("64DATA DE EMISSÃO DO TÍTULO INVÁLIDA");
                    arr_ocorrencia.Add("65TAXA INVÁLIDA (VENDOR)");
                    arr_ocorrencia.Add("66INVALIDA/FORA DE PRAZO DE OPERAÇÃO (MÍNIMO OU MÁXIMO)");
                    arr_ocorrencia.Add("67VALOR DO TÍTULO/QUANTIDADE DE MOEDA INVÁLIDO");
                    arr_ocorrencia.Add("68CARTEIRA INVÁLIDA");
                    arr_ocorrencia.Add("69CARTEIRA INVÁLIDA PARA TÍTULOS COM RATEIO DE CRÉDITO");
                    arr_ocorrencia.Add("70CEDENTE NÃO CADASTRADO PARA FAZER RATEIO DE CRÉDITO");
                    arr_ocorrencia.Add("78DUPLICIDADE DE AGÊNCIA/CONTA BENEFICIÁRIA DO RATEIO DE CRÉDITO");
                    arr_ocorrencia.Add("80QUANTIDADE DE CONTAS BENEFICIÁRIAS DO RATEIO MAIOR DO QUE O PERMITIDO (MÁXIMO DE 30 CONTAS POR TÍTULO)");
                    arr_ocorrencia.Add("81CONTA PARA RATEIO DE CRÉDITO INVÁLIDA / NÃO PERTENCE AO ITAÚ");
                    arr_ocorrencia.Add("82DESCONTO/ABATIMENTO NÃO PERMITIDO PARA TÍTULOS COM RATEIO DE CRÉDITO");
                    arr_ocorrencia.Add("83VALOR DO TÍTULO MENOR QUE A SOMA DOS VALORES ESTIPULADOS PARA RATEIO");
                    arr_ocorrencia.Add("84AGÊNCIA/CONTA BENEFICIÁRIA DO RATEIO É A CENTRALIZADORA DE CRÉDITO DO CEDENTE");
                    arr_ocorrencia.Add("85AGÊNCIA/CONTA DO CEDENTE É CONTRATUAL / RATEIO DE CRÉDITO NÃO PERMITIDO");
                    arr_ocorrencia.Add("86CÓDIGO DO TIPO DE VALOR INVÁLIDO / NÃO PREVISTO PARA TÍTULOS COM RATEIO DE CRÉDITO");
                    arr_ocorrencia.Add("87REGISTRO TIPO 4 SEM INFORMAÇÃO DE AGÊNCIAS/CONTAS BENEFICIÁRIAS DO RATEIO");
                    arr_ocorrencia.Add("90COBRANÇA MENSAGEM - NÚMERO DA LINHA DA MENSAGEM INVÁLIDO OU QUANTIDADE DE LINHAS EXCEDIDAS");
                    arr_ocorrencia.Add("97COBRANÇA MENSAGEM SEM MENSAGEM (SÓ DE CAMPOS FIXOS), PORÉM COM REGISTRO DO TIPO 7 OU 8");
                    arr_ocorrencia.Add("98REGISTRO MENSAGEM SEM FLASH CADASTRADO OU FLASH INFORMADO DIFERENTE DO CADASTRADO");
                    arr_ocorrencia.Add("99CONTA DE COBRANÇA COM FLASH CADASTRADO E SEM REGISTRO DE MENSAGEM CORRESPONDENTE");
                    arr_ocorrencia.Add("91DAC AGÊNCIA / CONTA CORRENTE INVÁLIDO");
                    arr_ocorrencia.Add("92DAC AGÊNCIA/CONTA/CARTEIRA/NOSSO NÚMERO INVÁLIDO");
                    arr_ocorrencia.Add("93SIGLA ESTADO INVÁLIDA");
                    arr_ocorrencia.Add("94SIGLA ESTADA INCOMPATÍVEL COM CEP DO SACADO");
                    arr_ocorrencia.Add("95CEP DO SACADO NÃO NUMÉRICO OU INVÁLIDO");
                    arr_ocorrencia.Add("96ENDEREÇO / NOME / CIDADE SACADO INVÁLIDO");
                    break;
                // Reasons for movement "17", codes 02 to 87 in ascending order. Some texts repeat
                // wording from table "03", such as code 04, but the tables are separate lists and
                // a code may carry a different text in each.
                case "17":

                    arr_ocorrencia.Add("02AGÊNCIA COBRADORA INVÁLIDA OU COM O MESMO CONTEÚDO");
                    arr_ocorrencia.Add("04SIGLA DO ESTADO INVÁLIDA");
                    arr_ocorrencia.Add("05DATA DE VENCIMENTO INVÁLIDA OU COM O MESMO CONTEÚDO");
                    arr_ocorrencia.Add("06VALOR DO TÍTULO COM OUTRA ALTERAÇÃO SIMULTÂNEA");
                    arr_ocorrencia.Add("08NOME DO SACADO COM O MESMO CONTEÚDO");
                    arr_ocorrencia.Add("09AGÊNCIA/CONTA INCORRETA");
                    arr_ocorrencia.Add("11CEP INVÁLIDO");
                    arr_ocorrencia.Add("13SEU NÚMERO COM O MESMO CONTEÚDO");
                    arr_ocorrencia.Add("16ABATIMENTO/ALTERAÇÃO DO VALOR DO TÍTULO OU SOLICITAÇÃO DE BAIXA BLOQUEADA");
                    arr_ocorrencia.Add("20ESPÉCIE INVÁLIDA");
                    arr_ocorrencia.Add("21AGÊNCIA COBRADORA NÃO CONSTA NO CADASTRO DE DEPOSITÁRIA OU EM ENCERRAMENTO");
                    arr_ocorrencia.Add("23DATA DE EMISSÃO DO TÍTULO INVÁLIDA OU COM MESMO CONTEÚDO");
                    arr_ocorrencia.Add("41CAMPO ACEITE INVÁLIDO OU COM MESMO CONTEÚDO");
                    arr_ocorrencia.Add("42ALTERAÇÃO INVÁLIDA PARA TÍTULO VENCIDO");
                    arr_ocorrencia.Add("43ALTERAÇÃO BLOQUEADA – VENCIMENTO JÁ ALTERADO");
                    arr_ocorrencia.Add("53INSTRUÇÃO COM O MESMO CONTEÚDO");
                    arr_ocorrencia.Add("54DATA VENCIMENTO PARA BANCOS CORRESPONDENTES INFERIOR AO ACEITO PELO BANCO");
                    arr_ocorrencia.Add("55ALTERAÇÕES IGUAIS PARA O MESMO CONTROLE (AGÊNCIA/CONTA/CARTEIRA/NOSSO NÚMERO)");
                    arr_ocorrencia.Add("56CNPJ/CPF INVÁLIDO NÃO NUMÉRICO OU ZERADO");
                    arr_ocorrencia.Add("57PRAZO DE VENCIMENTO INFERIOR A 15 DIAS");
                    arr_ocorrencia.Add("60VALOR DE IOF – ALTERAÇÃO NÃO PERMITIDA PARA CARTEIRAS DE N.S. – MOEDA VARIÁVEL");
                    arr_ocorrencia.Add("61TÍTULO JÁ BAIXADO OU LIQUIDADO OU NÃO EXISTE TÍTULO CORRESPONDENTE NO SISTEMA");
                    arr_ocorrencia.Add("66ALTERAÇÃO NÃO PERMITIDA PARA CARTEIRAS DE NOTAS DE SEGUROS – MOEDA VARIÁVEL");
                    arr_ocorrencia.Add("81ALTERAÇÃO BLOQUEADA – TÍTULO COM PROTESTO");
                    arr_ocorrencia.Add("87ALTERAÇÃO BLOQUEADA – TÍTULO COM RATEIO DE CRÉDITO");
                    break;
                // Reasons for movement "16", which pega_mensagem_movimento_Itau lists as
                // INSTRUÇÕES REJEITADAS. The codes run up to 38.
                case "16":

                    arr_ocorrencia.Add("01INSTRUÇÃO/OCORRÊNCIA NÃO EXISTENTE");
                    arr_ocorrencia.Add("03CONTA NÃO TEM PERMISSÃO PARA PROTESTAR (CONTATE SEU GERENTE)");
                    arr_ocorrencia.Add("06NOSSO NÚMERO IGUAL A ZEROS");
                    arr_ocorrencia.Add("09CNPJ/CPF DO SACADOR/AVALISTA INVÁLIDO");
                    arr_ocorrencia.Add("10VALOR DO ABATIMENTO IGUAL OU MAIOR QUE O VALOR DO TÍTULO");
                    arr_ocorrencia.Add("11SEGUNDA INSTRUÇÃO/OCORRÊNCIA NÃO EXISTENTE");
                    arr_ocorrencia.Add("14REGISTRO EM DUPLICIDADE");
                    arr_ocorrencia.Add("15CNPJ/CPF INFORMADO SEM NOME DO SACADOR/AVALISTA");
                    arr_ocorrencia.Add("19VALOR DO ABATIMENTO MAIOR QUE 90% DO VALOR DO TÍTULO");
                    arr_ocorrencia.Add("20EXISTE SUSTACAO DE PROTESTO PENDENTE PARA O TITULO");
                    arr_ocorrencia.Add("21TÍTULO NÃO REGISTRADO NO SISTEMA");
                    arr_ocorrencia.Add("22TÍTULO BAIXADO OU LIQUIDADO");
                    arr_ocorrencia.Add("23INSTRUÇÃO NÃO ACEITA POR TER SIDO EMITIDO ÚLTIMO AVISO AO SACADO");
                    arr_ocorrencia.Add("24INSTRUÇÃO INCOMPATÍVEL - EXISTE INSTRUÇÃO DE PROTESTO PARA O TÍTULO");
                    arr_ocorrencia.Add("25INSTRUÇÃO INCOMPATÍVEL – NÃO EXISTE INSTRUÇÃO DE PROTESTO PARA O TÍTULO");
                    arr_ocorrencia.Add("26INSTRUÇÃO NÃO ACEITA POR JÁ TER SIDO EMITIDA A ORDEM DE PROTESTO AO CARTÓRIO");
                    arr_ocorrencia.Add("27INSTRUÇÃO NÃO ACEITA POR NÃO TER SIDO EMITIDA A ORDEM DE PROTESTO AO CARTÓRIO");
                    arr_ocorrencia.Add("28JÁ EXISTE UMA MESMA INSTRUÇÃO CADASTRADA ANTERIORMENTE PARA O TÍTULO");
                    arr_ocorrencia.Add("29VALOR LÍQUIDO + VALOR DO ABATIMENTO DIFERENTE DO VALOR DO TÍTULO REGISTRADO");
                    arr_ocorrencia.Add("0EXISTE UMA INSTRUÇÃO DE NÃO PROTESTAR ATIVA PARA O TÍTULO");
                    arr_ocorrencia.Add("31EXISTE UMA OCORRÊNCIA DO SACADO QUE BLOQUEIA A INSTRUÇÃO");
                    arr_ocorrencia.Add("32DEPOSITÁRIA DO TÍTULO = 9999 OU CARTEIRA NÃO ACEITA PROTESTO");
                    arr_ocorrencia.Add("33ALTERAÇÃO DE VENCIMENTO IGUAL À REGISTRADA NO SISTEMA OU QUE TORNA O TÍTULO VENCIDO");
                    arr_ocorrencia.Add("34INSTRUÇÃO DE EMISSÃO DE AVISO DE COBRANÇA PARA TÍTULO VENCIDO ANTES DO VENCIMENTO");
                    arr_ocorrencia.Add("35SOLICITAÇÃO DE CANCELAMENTO DE INSTRUÇÃO INEXISTENTE");
                    arr_ocorrencia.Add("36TÍTULO SOFRENDO ALTERAÇÃO DE CONTROLE (AGÊNCIA/CONTA/CARTEIRA/NOSSO NÚMERO)");
                    arr_ocorrencia.Add("37INSTRUÇÃO NÃO PERMITIDA PARA A CARTEIRA");
                    arr_ocorrencia.Add("38INSTRUÇÃO NÃO PERMITIDA PARA TÍTULO COM RATEIO DE CRÉDITO");
                    break;
                // Eight reasons for movement "15", which pega_mensagem_movimento_Itau lists as
                // BAIXAS REJEITADAS. The codes run from 01 to 11 with gaps.
                case "15":

                    arr_ocorrencia.Add("01CARTEIRA/Nº NÚMERO NÃO NUMÉRICO");
                    arr_ocorrencia.Add("04NOSSO NÚMERO EM DUPLICIDADE NUM MESMO MOVIMENTO");
                    arr_ocorrencia.Add("05SOLICITAÇÃO DE BAIXA PARA TÍTULO JÁ BAIXADO OU LIQUIDADO");
                    arr_ocorrencia.Add("06SOLICITAÇÃO DE BAIXA PARA TÍTULO NÃO REGISTRADO NO SISTEMA");
                    arr_ocorrencia.Add("07COBRANÇA PRAZO CURTO – SOLICITAÇÃO DE BAIXA P/ TÍTULO NÃO REGISTRADO NO SISTEMA");
                    arr_ocorrencia.Add("08SOLICITAÇÃO DE BAIXA PARA TÍTULO EM FLOATING");
                    arr_ocorrencia.Add("10VALOR DO TITULO FAZ PARTE DE GARANTIA DE EMPRESTIMO");
                    arr_ocorrencia.Add("11PAGO ATRAVÉS DO SISPAG POR CRÉDITO EM C/C E NÃO BAIXADO");
                    break;
                // Four entries for movement "18": code 16, then 40 to 42.
                case "18":

                    arr_ocorrencia.Add("16ABATIMENTO/ALTERAÇÃO DO VALOR DO TÍTULO OU SOLICITAÇÃO DE BAIXA BLOQUEADOS");
                    arr_ocorrencia.Add("40NÃO APROVADA DEVIDO AO IMPACTO NA ELEGIBILIDADE DE GARANTIAS");
                    arr_ocorrencia.Add("41AUTOMATICAMENTE REJEITADA");
                    arr_ocorrencia.Add("42CONFIRMA RECEBIMENTO DE INSTRUÇÃO – PENDENTE DE ANÁLISE");
                    break;
                // Entries for movement "25" use four-digit codes, e.g. "1313" followed by its
                // text. Several texts end in a colon, as in "1461QUE PAGARÁ O TÍTULO EM:".
                // Whatever value that text introduces is not part of the entry.
                case "25":

                    arr_ocorrencia.Add("1313SOLICITA A PRORROGAÇÃO DO VENCIMENTO PARA:");
                    arr_ocorrencia.Add("1321SOLICITA A DISPENSA DOS JUROS DE MORA");
                    arr_ocorrencia.Add("1339NÃO RECEBEU A MERCADORIA");
                    arr_ocorrencia.Add("1347A MERCADORIA CHEGOU ATRASADA");
                    arr_ocorrencia.Add("1354A MERCADORIA CHEGOU AVARIADA");
                    arr_ocorrencia.Add("1362A MERCADORIA CHEGOU INCOMPLETA");
                    arr_ocorrencia.Add("1370A MERCADORIA NÃO CONFERE COM O PEDIDO");
                    arr_ocorrencia.Add("1388A MERCADORIA ESTÁ À DISPOSIÇÃO");
                    arr_ocorrencia.Add("1396DEVOLVEU A MERCADORIA");
                    arr_ocorrencia.Add("1404NÃO RECEBEU A FATURA");
                    arr_ocorrencia.Add("1412A FATURA ESTÁ EM DESACORDO COM A NOTA FISCAL");
                    arr_ocorrencia.Add("1420O PEDIDO DE COMPRA FOI CANCELADO");
                    arr_ocorrencia.Add("1438A DUPLICATA FOI CANCELADA");
                    arr_ocorrencia.Add("1446QUE NADA DEVE OU COMPROU");
                    arr_ocorrencia.Add("1453QUE MANTÉM ENTENDIMENTOS COM O SACADOR");
                    arr_ocorrencia.Add("1461QUE PAGARÁ O TÍTULO EM:");
                    arr_ocorrencia.Add("1479QUE PAGOU O TÍTULO DIRETAMENTE AO CEDENTE EM:");
                    arr_ocorrencia.Add("1487QUE PAGARÁ O TÍTULO DIRETAMENTE AO CEDENTE EM:");
                    arr_ocorrencia.Add("1495QUE O VENCIMENTO CORRETO É:");
                    arr_ocorrencia.Add("1503QUE TEM DESCONTO OU ABATIMENTO DE:");
                    arr_ocorrencia.Add("1719SACADO NÃO FOI LOCALIZADO; CONFIRMAR ENDEREÇO");
                    arr_ocorrencia.Add("1727SACADO ESTÁ EM REGIME DE CONCORDATA");
                    arr_ocorrencia.Add("1735SACADO ESTÁ EM REGIME DE FALÊNCIA");
                    arr_ocorrencia.Add("1750SACADO SE RECUSA A PAGAR JUROS BANCÁRIOS");
                    arr_ocorrencia.Add("1768SACADO SE RECUSA A PAGAR COMISSÃO DE PERMANÊNCIA");
                    arr_ocorrencia.Add("1776NÃO FOI POSSÍVEL A ENTREGA DO BOLETO AO SACADO");
                    arr_ocorrencia.Add("1784BOLETO NÃO ENTREGUE, MUDOU-SE / DESCONHECIDO");
                    arr_ocorrencia.Add("1792BOLETO NÃO ENTREGUE, CEP ERRADO / INCOMPLETO");
                    arr_ocorrencia.Add("1800BOLETO NÃO ENTREGUE, NÚMERO NÃO EXISTE/ENDEREÇO INCOMPLETO");
                    arr_ocorrencia.Add("1818BOLETO NÃO RETIRADO PELO SACADO. REENVIADO PELO CORREIO PARA CARTEIRAS COM EMISSÃO PELO BANCO");
                    arr_ocorrencia.Add("1826ENDEREÇO DE E-MAIL INVÁLIDO/COBRANÇA MENSAGEM. BOLETO ENVIADO PELO CORREIO");
                    arr_ocorrencia.Add("1834BOLETO DDA, DIVIDA RECONHECIDA PELO SACADO");
                    arr_ocorrencia.Add("1842BOLETO DDA, DIVIDA NÃO RECONHECIDA PELO SACADO");
                    break;
                // Entries for movement "24" mostly use four-digit codes. Each text ends with a
                // space that is part of the stored string, so exact text comparisons must allow
                // for it.
                case "24":

                    arr_ocorrencia.Add("1610DOCUMENTAÇÃO SOLICITADA AO CEDENTE ");
                    arr_ocorrencia.Add("3103INSUFICIENCIA DE DADOS NO MODELO 4006 ");
                    arr_ocorrencia.Add("3111SUSTAÇÃO SOLICITADA AG. CEDENTE ");
                    arr_ocorrencia.Add("3129TITULO NAO ENVIADO A CARTORIO ");
                    arr_ocorrencia.Add("3137AGUARDAR UM DIA UTIL APOS O VENCTO PARA PROTESTAR ");
                    arr_ocorrencia.Add("3145DM/DMI SEM COMPROVANTE AUTENTICADO OU DECLARACAO ");
                    arr_ocorrencia.Add("3152FALTA CONTRATO DE SERV(AG.CED:ENVIAR) ");
                    arr_ocorrencia.Add("3160NOME DO SACADO INCOMPLETO/INCORRETO ");
                    arr_ocorrencia.Add("3178NOME DO CEDENTE INCOMPLETO/INCORRETO ");
                    arr_ocorrencia.Add("3186NOME DO SACADOR INCOMPLETO/INCORRETO ");
                    arr_ocorrencia.Add("3194TIT ACEITO: IDENTIF ASSINANTE DO CHEQ ");
                    arr_ocorrencia.Add("3202TIT ACEITO: RASURADO OU RASGADO ");
                    arr_ocorrencia.Add("3210TIT ACEITO: FALTA TIT.(AG.CED:ENVIAR) ");
                    arr_ocorrencia.Add("3228ATOS DA CORREGEDORIA ESTADUAL ");
                    arr_ocorrencia.Add("3236NAO FOI POSSIVEL EFETUAR O PROTESTO ");
                    arr_ocorrencia.Add("3244PROTESTO SUSTADO / CEDENTE NÃO ENTREGOU A DOCUMENTAÇÃO ");
                    arr_ocorrencia.Add("3251DOCUMENTACAO IRREGULAR ");
                    arr_ocorrencia.Add("3269DATA DE EMISSÃO DO TÍTULO INVÁLIDA / IRREGULAR ");
                    arr_ocorrencia.Add("3277ESPECIE INVALIDA PARA PROTESTO ");
                    arr_ocorrencia.Add("3285PRAÇA NÃO ATENDIDA PELA REDE BANCÁRIA ");
                    arr_ocorrencia.Add("3293CENTRALIZADORA DE PROTESTO NAO RECEBEU A DOCUMENTACAO ");
                    arr_ocorrencia.Add("301CNPJ/CPF DO SACADO INVÁLIDO / INCORRETO ");
                    arr_ocorrencia.Add("319SACADOR/AVALISTA E PESSOA FÍSICA ");
                    arr_ocorrencia.Add("3327CEP DO SACADO INCORRETO ");
                    arr_ocorrencia.Add("3335DEPOSITÁRIA INCOMPATÍVEL COM CEP DO SACADO ");
                    arr_ocorrencia.Add("3343CNPJ/CPF SACADOR INVALIDO / INCORRETO ");
                    arr_ocorrencia.Add("3350ENDEREÇO DO SACADO INSUFICIENTE ");
                    arr_ocorrencia.Add("3368PRAÇA PAGTO INCOMPATÍVEL COM ENDEREÇO ");
                    arr_ocorrencia.Add("3376FALTA NÚMERO/ESPÉCIE DO TÍTULO ");
                    arr_ocorrencia.Add("3384TÍTULO ACEITO S/ ASSINATURA DO SACADOR ");
                    arr_ocorrencia.Add("3392TÍTULO ACEITO S/ ENDOSSO CEDENTE OU IRREGULAR ");
                    arr_ocorrencia.Add("3400TÍTULO SEM LOCAL OU DATA DE EMISSÃO ");
                    arr_ocorrencia.Add("3418TÍTULO ACEITO COM VALOR EXTENSO DIFERENTE DO NUMÉRICO ");
                    arr_ocorrencia.Add("3426TÍTULO ACEITO DEFINIR ESPÉCIE DA DUPLICATA ");
                    arr_ocorrencia.Add("3434DATA EMISSÃO POSTERIOR AO VENCIMENTO ");
                    arr_ocorrencia.Add("3442TÍTULO ACEITO DOCUMENTO NÃO PROTESTÁVEL ");
                    arr_ocorrencia.Add("3459TÍTULO ACEITO EXTENSO VENCIMENTO IRREGULAR ");
                    arr_ocorrencia.Add("3467TÍTULO ACEITO FALTA NOME FAVORECIDO ");
                    arr_ocorrencia.Add("3475TÍTULO ACEITO FALTA PRAÇA DE PAGAMENTO ");
                    arr_ocorrencia.Add("3483TÍTULO ACEITO FALTA CPF ASSINANTE CHEQUE ");
                    arr_ocorrencia.Add("3491FALTA NÚMERO DO TÍTULO (SEU NÚMERO) ");
                    arr_ocorrencia.Add("3509CARTÓRIO DA PRAÇA COM ATIVIDADE SUSPENSA ");
                    arr_ocorrencia.Add("3517DATA APRESENTACAO MENOR QUE A DATA VENCIMENTO ");
                    arr_ocorrencia.Add("3525FALTA COMPROVANTE DA PRESTACAO DE SERVICO ");
                    arr_ocorrencia.Add("3533CNPJ/CPF SACADO INCOMPATIVEL C/ TIPO DE DOCUMENTO ");
                    arr_ocorrencia.Add("3541CNPJ/CPF SACADOR INCOMPATIVEL C/ ESPECIE ");
                    arr_ocorrencia.Add("3558TIT ACEITO: S/ ASSINATURA DO SACADO ");
                    arr_ocorrencia.Add("3566FALTA DATA DE EMISSAO DO TITULO ");
                    arr_ocorrencia.Add("3574SALDO MAIOR QUE O VALOR DO TITULO ");
                    arr_ocorrencia.Add("3582TIPO DE ENDOSSO INVALIDO ");
                    arr_ocorrencia.Add("3590DEVOLVIDO POR ORDEM JUDICIAL ");
                    arr_ocorrencia.Add("3608DADOS DO TITULO NAO CONFEREM COM DISQUETE ");
                    arr_ocorrencia.Add("3616SACADO E SACADOR AVALISTA SÃO A MESMA PESSOA ");
                    arr_ocorrencia.Add("3624COMPROVANTE ILEGIVEL PARA CONFERENCIA E MICROFILMAGEM ");
                    arr_ocorrencia.Add("3632CONFIRMAR SE SAO DOIS EMITENTES ");
                    arr_ocorrencia.Add("3640ENDERECO DO SACADO IGUAL AO DO SACADOR OU DO PORTADOR ");
                    arr_ocorrencia.Add("3657ENDERECO DO CEDENTE INCOMPLETO OU NAO INFORMADO ");
                    arr_ocorrencia.Add("3665ENDERECO DO EMITENTE NO CHEQUE IGUAL AO DO BANCO SACADO ");
                    arr_ocorrencia.Add("3673FALTA MOTIVO DA DEVOLUCAO NO CHEQUE OU ILEGIVEL ");
                    arr_ocorrencia.Add("3681TITULO COM DIREITO DE REGRESSO VENCIDO ");
                    break;
                // Table "57" holds the same two codes, 1156 and 2261, that montaInstrucoesCanc
                // puts into dtInstCanc for bank "341". The texts here are in upper case.
                case "57":

                    arr_ocorrencia.Add("1156NÃO PROTESTAR ");
                    arr_ocorrencia.Add("2261DISPENSAR JUROS/COMISSÃO DE PERMANÊNCIA ");
                    break;
                // Reasons for movement "69", which pega_mensagem_movimento_Itau lists as CHEQUE
                // DEVOLVIDO; each text ends with a period. In the code 35 entry, the two
                // apostrophes around CHEQUE UNIVERSAL are two literal characters in the C# string,
                // not an escape.
                case "69":

                    arr_ocorrencia.Add("11CHEQUE SEM FUNDOS - PRIMEIRA APRESENTAÇÃO.");
                    arr_ocorrencia.Add("12CHEQUE SEM FUNDOS - SEGUNDA APRESENTAÇÃO.");
                    arr_ocorrencia.Add("13CONTA ENCERRADA.");
                    arr_ocorrencia.Add("14PRÁTICA ESPÚRIA.");
                    arr_ocorrencia.Add("20FOLHA DE CHEQUE CANCELADA POR SOLICITAÇÃO DO CORRENTISTA.");
                    arr_ocorrencia.Add("21CONTRA-ORDEM (OU REVOGAÇÃO) OU OPOSIÇÃO (OU SUSTAÇÃO) AO PAGAMENTO PELO EMITENTE OU PELO PORTADOR.");
                    arr_ocorrencia.Add("22DIVERGÊNCIA OU INSUFICIÊNCIA DE ASSINATURA.");
                    arr_ocorrencia.Add("23CHEQUES EMITIDOS POR ENTIDADES E ÓRGÃOS DA ADMINISTRAÇÃO PÚBLICA FEDERAL DIRETA E INDIRETA, EM DESACORDO COM OS REQUISITOS CONSTANTES DO ARTIGO 74, § 2º, DO DECRETO-LEI Nº 200, DE 25.02.1967.");
                    arr_ocorrencia.Add("24BLOQUEIO JUDICIAL OU DETERMINAÇÃO DO BANCO CENTRAL DO BRASIL.");
                    arr_ocorrencia.Add("25CANCELAMENTO DE TALONÁRIO PELO BANCO SACADO.");
                    arr_ocorrencia.Add("28CONTRA-ORDEM (OU REVOGAÇÃO) OU OPOSIÇÃO (OU SUSTAÇÃO) AO PAGAMENTO OCASIONADA POR FURTO OU ROUBO.");
                    arr_ocorrencia.Add("29CHEQUE BLOQUEADO POR FALTA DE CONFIRMAÇÃO DO RECEBIMENTO DO TALONÁRIO PELO CORRENTISTA.");
                    arr_ocorrencia.Add("30FURTO OU ROUBO DE MALOTES.");
                    arr_ocorrencia.Add("31ERRO FORMAL (SEM DATA DE EMISSÃO, COM O MÊS GRAFADO NUMERICAMENTE, AUSÊNCIA DE ASSINATURA, NÃO-REGISTRO DO VALOR POR EXTENSO).");
                    arr_ocorrencia.Add("32AUSÊNCIA OU IRREGULARIDADE NA APLICAÇÃO DO CARIMBO DE COMPENSAÇÃO.");
                    arr_ocorrencia.Add("33DIVERGÊNCIA DE ENDOSSO.");
                    arr_ocorrencia.Add("34CHEQUE APRESENTADO POR ESTABELECIMENTO BANCÁRIO QUE NÃO O INDICADO NO CRUZAMENTO EM PRETO, SEM O ENDOSSO-MANDATO.");
                    arr_ocorrencia.Add("35CHEQUE FRAUDADO, EMITIDO SEM PRÉVIO CONTROLE OU RESPONSABILIDADE DO ESTABELECIMENTO BANCÁRIO (''CHEQUE UNIVERSAL''), OU AINDA COM ADULTERAÇÃO DA PRAÇA SACADA.");
                    arr_ocorrencia.Add("36CHEQUE EMITIDO COM MAIS DE UM ENDOSSO.");
                    arr_ocorrencia.Add("40MOEDA INVÁLIDA.");
                    arr_ocorrencia.Add("41CHEQUE APRESENTADO A BANCO QUE NÃO O SACADO.");
                    arr_ocorrencia.Add("42CHEQUE NÃO-COMPENSÁVEL NA SESSÃO OU SISTEMA DE COMPENSAÇÃO EM QUE FOI APRESENTADO.");
                    arr_ocorrencia.Add("43CHEQUE, DEVOLVIDO ANTERIORMENTE PELOS MOTIVOS 21, 22, 23, 24, 31 OU 34, NÃO-PASSÍVEL DE REAPRESENTAÇÃO EM VIRTUDE DE PERSISTIR O MOTIVO DA DEVOLUÇÃO.");
                    arr_ocorrencia.Add("44CHEQUE PRESCRITO.");
                    arr_ocorrencia.Add("45CHEQUE EMITIDO POR ENTIDADE OBRIGADA A REALIZAR MOVIMENTAÇÃO E UTILIZAÇÃO DE RECURSOS FINANCEIROS DO TESOURO NACIONAL MEDIANTE ORDEM BANCÁRIA.");
                    arr_ocorrencia.Add("48CHEQUE DE VALOR SUPERIOR AO ESTABELECIDO, EMITIDO SEM A IDENTIFICAÇÃO DO BENEFICIÁRIO, DEVENDO SER DEVOLVIDO A QUALQUER TEMPO.");
                    arr_ocorrencia.Add("49REMESSA NULA, CARACTERIZADA PELA REAPRESENTAÇÃO DE CHEQUE DEVOLVIDO PELOS MOTIVOS 12, 13, 14, 20, 25, 28, 30, 35, 43, 44 E 45, PODENDO A SUA DEVOLUÇÃO OCORRER A QUALQUER TEMPO.");

                    break;
            }
        }

        /// <summary>
        /// Adds the 62 movement codes for bank "341", from "02" to "73", with the same list for
        /// every layout. Every code that retorna_tabela_Itau passes through, such as "15" and "69",
        /// appears in this list.
        /// </summary>
        public void pega_mensagem_movimento_Itau(int layout)
        {
            arr_cod_movimento.Add("02ENTRADA CONFIRMADA");
            arr_cod_movimento.Add("03ENTRADA REJEITADA");
            arr_cod_movimento.Add("04ALTERAÇÃO DE DADOS - NOVA ENTRADA");
            arr_cod_movimento.Add("05ALTERAÇÃO DE DADOS – BAIXA");
            arr_cod_movimento.Add("06LIQUIDAÇÃO NORMAL");
            arr_cod_movimento.Add("07LIQUIDAÇÃO PARCIAL – COBRANÇA INTELIGENTE (B2B)");
            arr_cod_movimento.Add("08LIQUIDAÇÃO EM CARTÓRIO");
            arr_cod_movimento.Add("09BAIXA SIMPLES");
            arr_cod_movimento.Add("10BAIXA POR TER SIDO LIQUIDADO");
            arr_cod_movimento.Add("11EM SER (SÓ NO RETORNO MENSAL)");
            arr_cod_movimento.Add("12ABATIMENTO CONCEDIDO");
            arr_cod_movimento.Add("13ABATIMENTO CANCELADO");
            arr_cod_movimento.Add("14VENCIMENTO ALTERADO");
            arr_cod_movimento.Add("15BAIXAS REJEITADAS");
            arr_cod_movimento.Add("16INSTRUÇÕES REJEITADAS");
            arr_cod_movimento.Add("17ALTERAÇÃO DE DADOS REJEITADOS");
            arr_cod_movimento.Add("18COBRANÇA CONTRATUAL - INSTRUÇÕES/ALTERAÇÕES REJEITADAS/PENDENTES");
            arr_cod_movimento.Add("19CONFIRMA RECEBIMENTO DE INSTRUÇÃO DE PROTESTO");
            arr_cod_movimento.Add("20CONFIRMA RECEBIMENTO DE INSTRUÇÃO DE SUSTAÇÃO DE PROTESTO /TARIFA");
            arr_cod_movimento.Add("21CONFIRMA RECEBIMENTO DE INSTRUÇÃO DE NÃO PROTESTAR");
            arr_cod_movimento.Add("23TÍTULO ENVIADO A CARTÓRIO/TARIFA");
            arr_cod_movimento.Add("24INSTRUÇÃO DE PROTESTO REJEITADA / SUSTADA / PENDENTE");
            arr_cod_movimento.Add("25ALEGAÇÕES DO SACADO");
            arr_cod_movimento.Add("26TARIFA DE AVISO DE COBRANÇA");
            arr_cod_movimento.Add("27TARIFA DE EXTRATO POSIÇÃO (B40X)");
            arr_cod_movimento.Add("28TARIFA DE RELAÇÃO DAS LIQUIDAÇÕES");
            arr_cod_movimento.Add("29TARIFA DE MANUTENÇÃO DE TÍTULOS VENCIDOS");
            arr_cod_movimento.Add("30DÉBITO MENSAL DE TARIFAS (PARA ENTRADAS E BAIXAS)");
            arr_cod_movimento.Add("32BAIXA POR TER SIDO PROTESTADO");
            arr_cod_movimento.Add("33CUSTAS DE PROTESTO");
            arr_cod_movimento.Add("34CUSTAS DE SUSTAÇÃO");
            arr_cod_movimento.Add("35CUSTAS DE CARTÓRIO DISTRIBUIDOR");
            arr_cod_movimento.Add("36CUSTAS DE EDITAL");
            arr_cod_movimento.Add("37TARIFA DE EMISSÃO DE BOLETO/TARIFA DE ENVIO DE DUPLICATA");
            arr_cod_movimento.Add("38TARIFA DE INSTRUÇÃO");
            arr_cod_movimento.Add("39TARIFA DE OCORRÊNCIAS");
            arr_cod_movimento.Add("40TARIFA MENSAL DE EMISSÃO DE BOLETO/TARIFA MENSAL DE ENVIO DE DUPLICATA");
            arr_cod_movimento.Add("41DÉBITO MENSAL DE TARIFAS – EXTRATO DE POSIÇÃO (B4EP/B4OX)");
            arr_cod_movimento.Add("42DÉBITO MENSAL DE TARIFAS – OUTRAS INSTRUÇÕES");
            arr_cod_movimento.Add("43DÉBITO MENSAL DE TARIFAS – MANUTENÇÃO DE TÍTULOS VENCIDOS");
            arr_cod_movimento.Add("44DÉBITO MENSAL DE TARIFAS – OUTRAS OCORRÊNCIAS");
            arr_cod_movimento.Add("45DÉBITO MENSAL DE TARIFAS – PROTESTO");
            arr_cod_movimento.Add("46DÉBITO MENSAL DE TARIFAS – SUSTAÇÃO DE PROTESTO");
            arr_cod_movimento.Add("47BAIXA COM TRANSFERÊNCIA PARA DESCONTO");
            arr_cod_movimento.Add("48CUSTAS DE SUSTAÇÃO JUDICIAL");
            arr_cod_movimento.Add("51TARIFA MENSAL REF A ENTRADAS BANCOS CORRESPONDENTES NA CARTEIRA");
            arr_cod_movimento.Add("52TARIFA MENSAL BAIXAS NA CARTEIRA");
            arr_cod_movimento.Add("53TARIFA MENSAL BAIXAS EM BANCOS CORRESPONDENTES NA CARTEIRA");
            arr_cod_movimento.Add("54TARIFA MENSAL DE LIQUIDAÇÕES NA CARTEIRA");
            arr_cod_movimento.Add("55TARIFA MENSAL DE LIQUIDAÇÕES EM BANCOS CORRESPONDENTES NA CARTEIRA");
            arr_cod_movimento.Add("56CUSTAS DE IRREGULARIDADE");
            arr_cod_movimento.Add("57INSTRUÇÃO CANCELADA");
            arr_cod_movimento.Add("59BAIXA POR CRÉDITO EM C/C ATRAVÉS DO SISPAG");
            arr_cod_movimento.Add("60ENTRADA REJEITADA CARNÊ");
            arr_cod_movimento.Add("61TARIFA EMISSÃO AVISO DE MOVIMENTAÇÃO DE TÍTULOS (2154)");
            arr_cod_movimento.Add("62DÉBITO MENSAL DE TARIFA - AVISO DE MOVIMENTAÇÃO DE TÍTULOS (2154)");
            arr_cod_movimento.Add("63TÍTULO SUSTADO JUDICIALMENTE");
            arr_cod_movimento.Add("64ENTRADA CONFIRMADA COM RATEIO DE CRÉDITO");
            arr_cod_movimento.Add("69CHEQUE DEVOLVIDO");
            arr_cod_movimento.Add("71ENTRADA REGISTRADA, AGUARDANDO AVALIAÇÃO");
            arr_cod_movimento.Add("72BAIXA POR CRÉDITO EM C/C ATRAVÉS DO SISPAG SEM TÍTULO CORRESPONDENTE");
            arr_cod_movimento.Add("73CONFIRMAÇÃO DE ENTRADA NA COBRANÇA SIMPLES – ENTRADA NÃO ACEITA NA COBRANÇA CONTRATUAL");
        }
        #endregion

        /// <summary>
        /// Rebuilds dtOcorrenciaRemessa with one bank's remittance occurrence codes. Old rows are
        /// cleared, then IncluirOcorrenciaRemessa inserts one row per code in the written order.
        /// Only "341", "001", "033", "104" and "237" have cases. For other banks the table ends up
        /// empty, and without columns if nothing was ever inserted.
        /// </summary>
        public void montaOcorrenciaRemessa(string banco)
        {
            // Clearing keeps the columns, so a second call for another bank replaces the rows
            // instead of appending to the previous bank's list.
            dtOcorrenciaRemessa.Rows.Clear();
            switch (banco)
            {
                // Descriptions are stored exactly as written, because IncluirOcorrenciaRemessa,
                // unlike IncluirInstrucoesRemessa, does not change their case. This bank's rows
                // are upper case, while those of "001" and "033" are mixed case.
                case "341":
                    IncluirOcorrenciaRemessa("01", "REMESSA");
                    IncluirOcorrenciaRemessa("02", "PEDIDO DE BAIXA");
                    IncluirOcorrenciaRemessa("04", "CONCESSÃO DE ABATIMENTO (INDICADOR 12.5)");
                    IncluirOcorrenciaRemessa("05", "CANCELAMENTO DE ABATIMENTO");
                    IncluirOcorrenciaRemessa("06", "ALTERAÇÃO DO VENCIMENTO");
                    IncluirOcorrenciaRemessa("07", "ALTERAÇÃO DO USO DA EMPRESA");
                    IncluirOcorrenciaRemessa("08", "ALTERAÇÃO DO SEU NÚMERO");
                    IncluirOcorrenciaRemessa("09", "PROTESTAR");
                    IncluirOcorrenciaRemessa("10", "NÃO PROTESTAR");
                    IncluirOcorrenciaRemessa("11", "PROTESTO PARA FINS FALIMENTARES");
                    IncluirOcorrenciaRemessa("18", "SUSTAR O PROTESTO");
                    IncluirOcorrenciaRemessa("31", "ALTERAÇÃO DE OUTROS DADOS");
                    IncluirOcorrenciaRemessa("34", "BAIXA POR TER SIDO PAGO DIRETAMENTE AO CEDENTE");
                    IncluirOcorrenciaRemessa("35", "CANCELAMENTO DE INSTRUÇÃO");
                    IncluirOcorrenciaRemessa("37", "ALTERAÇÃO DO VENCIMENTO E SUSTAR PROTESTO");
                    IncluirOcorrenciaRemessa("38", "CEDENTE NÃO CONCORDA COM ALEGAÇÃO DO SACADO");
                    IncluirOcorrenciaRemessa("47", "CEDENTE SOLICITA DISPENSA DE JUROS");
                    break;

                // Codes 01 to 12 with no gaps, as for bank "104"; the other banks skip codes.
                case "001":
                    IncluirOcorrenciaRemessa("01", "Registro de titulos");
                    IncluirOcorrenciaRemessa("02", "Solicitacao de Baixa");
                    IncluirOcorrenciaRemessa("03", "Pedido de debito em conta");
                    IncluirOcorrenciaRemessa("04", "Concessao de abatimento");
                    IncluirOcorrenciaRemessa("05", "Cancel. de abatimento");
                    IncluirOcorrenciaRemessa("06", "Alteracao de vcto. de titulo");
                    IncluirOcorrenciaRemessa("07", "Alteracao do numero de controle do participante");
                    IncluirOcorrenciaRemessa("08", "Alteracao do numero do titulo dado pelo cedente");
                    IncluirOcorrenciaRemessa("09", "Instrucao para protestar");
                    IncluirOcorrenciaRemessa("10", "Instrucao para sustar protesto");
                    IncluirOcorrenciaRemessa("11", "Instrucao para dispensar juros");
                    IncluirOcorrenciaRemessa("12", "Alteracao de nome e endereco do sacado");
                    break;
                // Row order follows the calls, so "18" comes before "10" and "11" in this table.
                // Anything that needs numeric order must sort by id.
                case "033":
                    IncluirOcorrenciaRemessa("01", "Entrada de título");
                    IncluirOcorrenciaRemessa("02", "Pedido de baixa");
                    IncluirOcorrenciaRemessa("04", "Concessão de abatimento");
                    IncluirOcorrenciaRemessa("05", "Cancelamento de abatimento");
                    IncluirOcorrenciaRemessa("06", "Alteração de vencimento");
                    IncluirOcorrenciaRemessa("07", "Alteração da identificação do título na empresa");
                    IncluirOcorrenciaRemessa("08", "Alteração seu número");
                    IncluirOcorrenciaRemessa("09", "Pedido de Protesto");
                    IncluirOcorrenciaRemessa("18", "Pedido de Sustação de Protesto");
                    IncluirOcorrenciaRemessa("10", "Concessão de Desconto");
                    IncluirOcorrenciaRemessa("11", "Cancelamento de desconto");
                    IncluirOcorrenciaRemessa("31", "Alteração de outros dados");
                    IncluirOcorrenciaRemessa("98", "Não Protestar");
                    break;

                // The same id means different things per bank. Here "03" is Concessão de
                // Abatimento; for "001" it is Pedido de debito em conta; and "341" has no "03" row
                // at all.
                case "104":
                    IncluirOcorrenciaRemessa("01", "Entrada de Título");
                    IncluirOcorrenciaRemessa("02", "Pedido de Baixa");
                    IncluirOcorrenciaRemessa("03", "Concessão de Abatimento");
                    IncluirOcorrenciaRemessa("04", "Cancelamento do Abatimento");
                    IncluirOcorrenciaRemessa("05", "Alteração do Vencimento");
                    IncluirOcorrenciaRemessa("06", "Alteração do Uso da Empresa");
                    IncluirOcorrenciaRemessa("07", "Alteração do Prazo de Protesto");
                    IncluirOcorrenciaRemessa("08", "Alteração do Prazo de Devolução");
                    IncluirOcorrenciaRemessa("09", "Alteração de Outros Dados");
                    IncluirOcorrenciaRemessa("10", "Alt de Dados c/ Emissão/Emissão de Bloqueto");
                    IncluirOcorrenciaRemessa("11", "Alteração da Opção de Protesto para Devolução");
                    IncluirOcorrenciaRemessa("12", "Alteração da Opção de Devolução para Protesto");
                    break;

                // Seventeen rows, codes 01 to 69. The rateio codes 68 and 69 are also the last two
                // movement codes in pega_mensagem_movimento_Bradesco.
                case "237":
                    IncluirOcorrenciaRemessa("01", "Remessa");
                    IncluirOcorrenciaRemessa("02", "Pedido de baixa");
                    IncluirOcorrenciaRemessa("04", "Concessão de abatimento");
                    IncluirOcorrenciaRemessa("05", "Cancelamento de abatimento concedido");
                    IncluirOcorrenciaRemessa("06", "Alteração de vencimento");
                    IncluirOcorrenciaRemessa("07", "Alteração do controle do participante");
                    IncluirOcorrenciaRemessa("08", "Alteração de seu número");
                    IncluirOcorrenciaRemessa("09", "Pedido de protesto");
                    IncluirOcorrenciaRemessa("18", "Sustar protesto e baixar Título");
                    IncluirOcorrenciaRemessa("19", "Sustar protesto e manter em carteira");
                    IncluirOcorrenciaRemessa("22", "Transferência Cessão crédito ID. Prod. 10");
                    IncluirOcorrenciaRemessa("23", "Transferência entre Carteiras");
                    IncluirOcorrenciaRemessa("24", "Dev. Transferência entre Carteiras");
                    IncluirOcorrenciaRemessa("31", "Alteração de outros dados");
                    IncluirOcorrenciaRemessa("35", "Desagendamento do débito automático");
                    IncluirOcorrenciaRemessa("68", "Acerto nos dados do rateio de Crédito");
                    IncluirOcorrenciaRemessa("69", "Cancelamento do rateio de crédito.");
                    break;
            }
        }

        /// <summary>
        /// Rebuilds dtInstrucoes with one bank's instruction codes. Old rows are cleared, then
        /// IncluirInstrucoesRemessa inserts rows in the written order, uppercasing each
        /// description. Banks "341", "001", "033", "104" and "237" have cases, and each starts with
        /// id "00" NENHUMA. Any other bank leaves the table empty.
        /// </summary>
        public void montaInstrucoes(string banco)
        {
            // As in montaOcorrenciaRemessa, only rows are cleared; the id and descricao columns
            // stay once created.
            dtInstrucoes.Rows.Clear();
            switch (banco)
            {
                // Mixed-case text inside descriptions is uppercased on insert. Id "09" is stored
                // as "PROTESTAR (EMITE AVISO AO SACADO APÓS XX DIAS DO VENCIMENTO, E ENVIA AO
                // CARTÓRIO APÓS 5 DIAS ÚTEIS)", with the letters XX kept as written.
                case "341":
                    IncluirInstrucoesRemessa("00", "NENHUMA");
                    IncluirInstrucoesRemessa("02", "DEVOLVER APÓS 05 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("03", "DEVOLVER APÓS 30 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("05", "RECEBER CONFORME INSTRUÇÕES NO PRÓPRIO TÍTULO");
                    IncluirInstrucoesRemessa("06", "DEVOLVER APÓS 10 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("07", "DEVOLVER APÓS 15 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("08", "DEVOLVER APÓS 20 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("09", "PROTESTAR (emite aviso ao sacado após XX dias do vencimento, e envia ao cartório após 5 dias úteis)");
                    IncluirInstrucoesRemessa("10", "NÃO PROTESTAR (inibe protesto, quando houver instrução permanente na conta corrente)");
                    IncluirInstrucoesRemessa("11", "DEVOLVER APÓS 25 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("12", "DEVOLVER APÓS 35 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("13", "DEVOLVER APÓS 40 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("14", "DEVOLVER APÓS 45 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("15", "DEVOLVER APÓS 50 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("16", "DEVOLVER APÓS 55 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("17", "DEVOLVER APÓS 60 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("18", "DEVOLVER APÓS 90 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("19", "NÃO RECEBER APÓS 05 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("20", "NÃO RECEBER APÓS 10 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("21", "NÃO RECEBER APÓS 15 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("22", "NÃO RECEBER APÓS 20 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("23", "NÃO RECEBER APÓS 25 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("24", "NÃO RECEBER APÓS 30 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("25", "NÃO RECEBER APÓS 35 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("26", "NÃO RECEBER APÓS 40 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("27", "NÃO RECEBER APÓS 45 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("28", "NÃO RECEBER APÓS 50 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("29", "NÃO RECEBER APÓS 55 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("30", "IMPORTÂNCIA DE DESCONTO POR DIA");
                    IncluirInstrucoesRemessa("31", "NÃO RECEBER APÓS 60 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("32", "NÃO RECEBER APÓS 90 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("33", "CONCEDER ABATIMENTO REF. À PIS-PASEP/COFIN/CSSL, MESMO APÓS VENCIMENTO");
                    IncluirInstrucoesRemessa("34", "PROTESTAR APÓS XX DIAS CORRIDOS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("35", "PROTESTAR APÓS XX DIAS ÚTEIS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("37", "RECEBER ATÉ O ÚLTIMO DIA DO MÊS DE VENCIMENTO");
                    IncluirInstrucoesRemessa("38", "CONCEDER DESCONTO MESMO APÓS VENCIMENTO");
                    IncluirInstrucoesRemessa("39", "NÃO RECEBER APÓS O VENCIMENTO");
                    IncluirInstrucoesRemessa("40", "CONCEDER DESCONTO CONFORME NOTA DE CRÉDITO");
                    IncluirInstrucoesRemessa("42", "PROTESTO PARA FINS FALIMENTARES");
                    IncluirInstrucoesRemessa("43", "SUJEITO A PROTESTO SE NÃO FOR PAGO NO VENCIMENTO");
                    IncluirInstrucoesRemessa("44", "IMPORTÂNCIA POR DIA DE ATRASO A PARTIR DE DDMMAA");
                    IncluirInstrucoesRemessa("45", "TEM DIA DA GRAÇA");
                    IncluirInstrucoesRemessa("47", "DISPENSAR JUROS/COMISSÃO DE PERMANÊNCIA");
                    IncluirInstrucoesRemessa("51", "RECEBER SOMENTE COM A PARCELA ANTERIOR QUITADA");
                    IncluirInstrucoesRemessa("52", "EFETUAR O PAGAMENTO SOMENTE ATRAVÉS DESTE BOLETO E NA REDE BANCÁRIA");
                    IncluirInstrucoesRemessa("54", "APÓS VENCIMENTO PAGÁVEL SOMENTE NA EMPRESA");
                    IncluirInstrucoesRemessa("57", "SOMAR VALOR DO TÍTULO AO VALOR DO CAMPO MORA/MULTA CASO EXISTA");
                    IncluirInstrucoesRemessa("58", "DEVOLVER APÓS 365 DIAS DE VENCIDO");
                    IncluirInstrucoesRemessa("59", "COBRANÇA NEGOCIADA. PAGÁVEL SOMENTE POR ESTE BOLETO NA REDE BANCÁRIA");
                    IncluirInstrucoesRemessa("61", "TÍTULO ENTREGUE EM PENHOR EM FAVOR DO CEDENTE ACIMA");
                    IncluirInstrucoesRemessa("62", "TÍTULO TRANSFERIDO A FAVOR DO CEDENTE");
                    IncluirInstrucoesRemessa("78", "VALOR DA IDA ENGLOBA MULTA DE 10% PRO RATA");
                    IncluirInstrucoesRemessa("79", "COBRAR JUROS APÓS 15 DIAS DA EMISSÃO (para títulos com vencimento à vista)");
                    IncluirInstrucoesRemessa("80", "PAGAMENTO EM CHEQUE: SOMENTE RECEBER COM CHEQUE DE EMISSÃO DO SACADO");
                    IncluirInstrucoesRemessa("83", "OPERAÇÃO REF A VENDOR");
                    IncluirInstrucoesRemessa("84", "APÓS VENCIMENTO CONSULTAR A AGÊNCIA CEDENTE");
                    IncluirInstrucoesRemessa("86", "ANTES DO VENCIMENTO OU APÓS 15 DIAS, PAGÁVEL SOMENTE EM NOSSA SEDE");
                    IncluirInstrucoesRemessa("88", "NÃO RECEBER ANTES DO VENCIMENTO");
                    IncluirInstrucoesRemessa("90", "NO VENCIMENTO PAGÁVEL EM QUALQUER AGÊNCIA BANCÁRIA");
                    IncluirInstrucoesRemessa("93", "MENSAGENS NOS BOLETOS COM 30 POSIÇÕES");
                    IncluirInstrucoesRemessa("94", "MENSAGENS NOS BOLETOS COM 40 POSIÇÕES");
                    break;

                // These descriptions are mixed case and end up upper case: "Nao protestar" under
                // id "07" is stored as "NAO PROTESTAR". Rows keep the written order, which is not
                // sorted by id.
                case "001":
                    IncluirInstrucoesRemessa("00", "NENHUMA");
                    IncluirInstrucoesRemessa("03", "Protestar no terceiro dia util apos vencido");
                    IncluirInstrucoesRemessa("04", "Protestar no quarto dia util apos vencido");
                    IncluirInstrucoesRemessa("05", "Protestar no quinto dia util apos vencido");
                    IncluirInstrucoesRemessa("06", "Protestar XX dias.");
                    IncluirInstrucoesRemessa("07", "Nao protestar");
                    IncluirInstrucoesRemessa("10", "Protestar no 10º dia corrido apos vencido");
                    IncluirInstrucoesRemessa("15", "Protestar no 15º dia corrido apos vencido");
                    IncluirInstrucoesRemessa("20", "Protestar no 20º dia corrido apos vencido");
                    IncluirInstrucoesRemessa("22", "Conceder desconto só até a data estipulada");
                    IncluirInstrucoesRemessa("25", "Protestar no 25º dia corrido apos vencido");
                    IncluirInstrucoesRemessa("30", "Protestar no 30º dia corrido apos vencido");
                    IncluirInstrucoesRemessa("35", "Protestar no 35º dia corrido apos vencido");
                    IncluirInstrucoesRemessa("45", "Protestar no 45º dia corrido apos vencido");
                    IncluirInstrucoesRemessa("40", "Protestar no 40º dia corrido apos vencido");
                    IncluirInstrucoesRemessa("42", "Devolver");
                    IncluirInstrucoesRemessa("44", "Baixar");
                    IncluirInstrucoesRemessa("45", "Protestar no 45º dia corrido apos vencido");
                    IncluirInstrucoesRemessa("46", "Entregar ao sacado franco de pagamento");
                    break;
                // Five instructions with ids 00, 02, 03, 04 and 06, stored upper case as written.
                case "033":
                    IncluirInstrucoesRemessa("00", "NENHUMA");
                    IncluirInstrucoesRemessa("02", "BAIXAR APÓS QUINZE DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("03", "BAIXAR APÓS 30 DIAS DO VENCIMENTO");
                    IncluirInstrucoesRemessa("04", "NÃO BAIXAR");
                    IncluirInstrucoesRemessa("06", "PROTESTAR");
                    break;
                // Only two rows; "Protestar com XX dias" is stored as "PROTESTAR COM XX DIAS".
                case "104":
                    IncluirInstrucoesRemessa("00", "NENHUMA");
                    IncluirInstrucoesRemessa("01", "Protestar com XX dias");
                    break;
                // Ids 00, 06 and 08 to 15. The amounts and day counts in these texts, such as the
                // 10% fine in id "10", are description only; nothing in this class computes from
                // them.
                case "237":
                    IncluirInstrucoesRemessa("00", "NENHUMA");
                    IncluirInstrucoesRemessa("06", "PROTESTAR");
                    IncluirInstrucoesRemessa("08", "Não cobrar juros de mora");
                    IncluirInstrucoesRemessa("09", "Não receber após o vencimento");
                    IncluirInstrucoesRemessa("10", "Multa de 10% após o 4º dia do Vencimento.");
                    IncluirInstrucoesRemessa("11", "Não receber após o 8º dia  do vencimento.");
                    IncluirInstrucoesRemessa("12", "Cobrar encargos após o 5º dia do vencimento.");
                    IncluirInstrucoesRemessa("13", "Cobrar encargos após o 10º dia do vencimento.");
                    IncluirInstrucoesRemessa("14", "Cobrar encargos após o 15º dia do vencimento");
                    IncluirInstrucoesRemessa("15", "Conceder desconto mesmo se pago após o vencimento.");

                    break;

            }
        }

        /// <summary>
        /// Adds instruction-cancellation codes. Only bank "341" has any: the four-digit ids 1156
        /// and 2261. dtInstCanc is not cleared here, so each call appends its rows; the
        /// one-argument constructor calls this method once.
        /// </summary>
        public void montaInstrucoesCanc(string banco)
        {
            switch (banco)
            {
                case "341":
                    IncluirInstrucoesCancRemessa("1156", "Não Protestar");
                    IncluirInstrucoesCancRemessa("2261", "Dispensar juros/comissão de permanência");
                    break;
            }
        }

        /// <summary>
        /// Appends one (id, descricao) row to dtOcorrenciaRemessa, creating both columns on the
        /// first call. The table has no key, so an id already present becomes a second row instead
        /// of replacing the first.
        /// </summary>
        public void IncluirOcorrenciaRemessa(string id, string descricao)
        {
            // Only the id column is checked, but both columns are always added together, so if id
            // exists then descricao exists too.
            if (!dtOcorrenciaRemessa.Columns.Contains("id"))
            {
                dtOcorrenciaRemessa.Columns.Add("id", typeof(string));
                dtOcorrenciaRemessa.Columns.Add("descricao", typeof(string));
            }

            DataRow dr = dtOcorrenciaRemessa.NewRow();
            dr["id"] = id;
            dr["descricao"] = descricao;
            dtOcorrenciaRemessa.Rows.Add(dr);
        }

        /// <summary>
        /// Appends one instruction row, keeping id as given and storing descricao uppercased.
        /// Columns are created on first use, as in IncluirOcorrenciaRemessa.
        /// </summary>
        public void IncluirInstrucoesRemessa(string id, string descricao)
        {
            if (!dtInstrucoes.Columns.Contains("id"))
            {
                dtInstrucoes.Columns.Add("id", typeof(string));
                dtInstrucoes.Columns.Add("descricao", typeof(string));
            }

            DataRow dr = dtInstrucoes.NewRow();
            dr["id"] = id;
            // ToUpper follows the current culture and also uppercases accented letters, so "Não
            // cobrar juros de mora" becomes "NÃO COBRAR JUROS DE MORA". A null descricao fails
            // here, because ToUpper is called on it.
            dr["descricao"] = descricao.ToUpper();
            dtInstrucoes.Rows.Add(dr);
        }
        /// <summary>
        /// Appends one row to dtInstCanc with the same lazy column creation. Unlike
        /// IncluirInstrucoesRemessa it keeps the description's case, so "Não Protestar" is stored
        /// as written.
        /// </summary>
        public void IncluirInstrucoesCancRemessa(string id, string descricao)
        {
            if (!dtInstCanc.Columns.Contains("id"))
            {
                dtInstCanc.Columns.Add("id", typeof(string));
                dtInstCanc.Columns.Add("descricao", typeof(string));
            }

            DataRow dr = dtInstCanc.NewRow();
            dr["id"] = id;
            dr["descricao"] = descricao;
            dtInstCanc.Rows.Add(dr);
        }

        #region Caixa
        /// <summary>
        /// Adds the occurrence reasons for one bank "104" movement code. Layout 1 compares
        /// two-digit movement codes and adds entries in " - " form. Every other layout switches on
        /// the single-character codes "1" to "4" and adds entries such as "A01Movimento sem Cedente
        /// Correspondente".
        /// </summary>
        public void monta_ocorrencias_Caixa(string cod_movimento, int layout)
        {
            if (layout == 1)
            {
                // Rejection reasons for movements "03", "26" and "30", which
                // pega_mensagem_movimento_Caixa lists in layout 1 as Entrada Rejeitada, Instrução
                // Rejeitada and Alteração de Dados Rejeitada. The codes are not contiguous: 04 and
                // 17 to 19, for instance, are absent.
                if (cod_movimento == "03" || cod_movimento == "26" || cod_movimento == "30")
                {
                    arr_ocorrencia.Add("01 - Código do banco inválido.");
                    arr_ocorrencia.Add("02 - Código do registro inválido.");
                    arr_ocorrencia.Add("03 - Código do segmento inválido.");
                    arr_ocorrencia.Add("05 - Código de movimento inválido.");
                    arr_ocorrencia.Add("06 - Tipo/número de inscrição do cedente inválido.");
                    arr_ocorrencia.Add("07 - Agência/Conta/DV inválido.");
                    arr_ocorrencia.Add("08 - Nosso número inválido.");
                    arr_ocorrencia.Add("09 - Nosso número duplicado.");
                    arr_ocorrencia.Add("10 - Carteira inválida.");
                    arr_ocorrencia.Add("11 - Forma de cadastramento do título inválido.");
                    arr_ocorrencia.Add("12 - Tipo de documento inválido.");
                    arr_ocorrencia.Add("13 - Identificação da emissão do bloqueto inválida.");
                    arr_ocorrencia.Add("14 - Identificação da distribuição do bloqueto inválida.");
                    arr_ocorrencia.Add("15 - Características da cobrança incompatíveis.");
                    arr_ocorrencia.Add("16 - Data de vencimento inválida.");
                    arr_ocorrencia.Add("20 - Valor do título inválido.");
                    arr_ocorrencia.Add("21 - Espécie do título inválida.");
                    arr_ocorrencia.Add("23 - Aceite inválido.");
                    arr_ocorrencia.Add("24 - Data da emissão inválida.");
                    arr_ocorrencia.Add("26 - Código de juros de mora inválido.");
                    arr_ocorrencia.Add("27 - Valor/Taxa de juros de mora inválido.");
                    arr_ocorrencia.Add("28 - Código do desconto inválido.");
                    arr_ocorrencia.Add("29 - Valor do desconto maior ou igual ao valor do título.");
                    arr_ocorrencia.Add("30 - Desconto a conceder não confere.");
                    arr_ocorrencia.Add("32 - Valor do IOF inválido.");
                    arr_ocorrencia.Add("33 - Valor do abatimento inválido.");
                    arr_ocorrencia.Add("37 - Código para protesto inválido.");
                    arr_ocorrencia.Add("38 - Prazo para protesto inválido.");
                    arr_ocorrencia.Add("40 - Título com ordem de protesto emitida.");
                    arr_ocorrencia.Add("42 - Código para baixa/devolução inválido.");
                    arr_ocorrencia.Add("43 - Prazo para baixa/devolução inválido.");
                    arr_ocorrencia.Add("44 - Código da moeda inválido.");
                    arr_ocorrencia.Add("45 - Nome do sacado não informado.");
                    arr_ocorrencia.Add("46 - Tipo/número de inscrição do sacado inválido.");
                    arr_ocorrencia.Add("47 - Endereço do sacado não informado.");
                    arr_ocorrencia.Add("48 - CEP inválido.");
                    arr_ocorrencia.Add("49 - CEP sem praça de cobrança (não localizado).");
                    arr_ocorrencia.Add("52 - Unidade da federação inválida.");
                    arr_ocorrencia.Add("53 - Tipo/número de inscrição do sacador/avalista inválido.");
                    arr_ocorrencia.Add("57 - Código da multa inválido.");
                    arr_ocorrencia.Add("58 - Data da multa inválida.");
                    arr_ocorrencia.Add("59 - Valor/Percentual da multa inválido.");
                    arr_ocorrencia.Add("60 - Movimento para título não cadastrado.");
                    arr_ocorrencia.Add("61 - Agência cobradora inválida.");
                    arr_ocorrencia.Add("62 - Tipo de impressão inválido.");
                    arr_ocorrencia.Add("63 - Entrada para título já cadastrado.");
                    arr_ocorrencia.Add("68 - Movimentação inválida para o título.");
                    arr_ocorrencia.Add("69 - Alteração de dados inválida.");
                    arr_ocorrencia.Add("70 - Apelido do cliente não cadastrado.");
                    arr_ocorrencia.Add("71 - Erro na composição do arquivo.");
                    arr_ocorrencia.Add("72 - Lote de serviço inválido.");
                    arr_ocorrencia.Add("73 - Código do cedente inválido.");
                    arr_ocorrencia.Add("74 - Cedente não pertence a cobrança eletrônica/apelido não confere com cedente.");
                    arr_ocorrencia.Add("75 - Nome da empresa inválido.");
                    arr_ocorrencia.Add("76 - Nome do banco inválido.");
                    arr_ocorrencia.Add("77 - Código da remessa inválido.");
                    arr_ocorrencia.Add("78 - Data/Hora de geração do arquivo inválida.");
                    arr_ocorrencia.Add("79 - Número seqüencial do arquivo inválido.");
                    arr_ocorrencia.Add("80 - Número da versão do Layout do arquivo/lote inválido.");
                    arr_ocorrencia.Add("81 - Literal ‘REMESSA-TESTE’ válida somente para fase de testes.");
                    arr_ocorrencia.Add("82 - Literal ‘REMESSA-TESTE’ obrigatório para fase de testes.");
                    arr_ocorrencia.Add("83 - Tipo/número de inscrição da empresa inválido.");
                    arr_ocorrencia.Add("84 - Tipo de operação inválido.");
                    arr_ocorrencia.Add("85 - Tipo de serviço inválido.");
                    arr_ocorrencia.Add("86 - Forma de lançamento inválido.");
                    arr_ocorrencia.Add("87 - Número da remessa inválido.");
                    arr_ocorrencia.Add("88 - Número da remessa menor/igual que da remessa anterior.");
                    arr_ocorrencia.Add("89 - Lote de serviço divergente.");
                    arr_ocorrencia.Add("90 - Número seqüencial do registro inválido.");
                    arr_ocorrencia.Add("91 - Erro na seqüência de segmento do registro detalhe.");
                    arr_ocorrencia.Add("92 - Código de movimento divergente entre grupo de segmentos.");
                    arr_ocorrencia.Add("93 - Quantidade de registros no lote inválido.");
                    arr_ocorrencia.Add("94 - Quantidade de registros no lote divergente.");
                    arr_ocorrencia.Add("95 - Quantidade de lotes do arquivo inválido.");
                    arr_ocorrencia.Add("96 - Quantidade de lotes no arquivo divergente.");
                    arr_ocorrencia.Add("97 - Quantidade de registros no arquivo inválido.");
                    arr_ocorrencia.Add("98 - Quantidade de registros no arquivo divergente.");
                }
                else if (cod_movimento == "28")
                {

                    // Eleven tariff and cost entries for movement "28", codes 01 to 11, in the
                    // same " - " form.
                    arr_ocorrencia.Add("01 - Tarifa de Extrato de Posição");
                    arr_ocorrencia.Add("02 - Tarifa de Manutenção de Título Vencido");
                    arr_ocorrencia.Add("03 - Tarifa de Sustação");
                    arr_ocorrencia.Add("04 - Tarifa de Protesto");
                    arr_ocorrencia.Add("05 - Tarifa de Outras Instruções");
                    arr_ocorrencia.Add("06 - Tarifa de Outras Ocorrências");
                    arr_ocorrencia.Add("07 - Tarifa de Envio de Duplicata ao Sacado");
                    arr_ocorrencia.Add("08 - Custas de Protesto");
                    arr_ocorrencia.Add("09 - Custas de Sustação de Protesto");
                    arr_ocorrencia.Add("10 - Custas de Cartório Distribuidor");
                    arr_ocorrencia.Add("11 - Custas de Edital");
                }

                // This test is a separate if, not an else-if, but its codes share none with the
                // chain before it. For any one movement code, at most one of the three lists is
                // added. "06", "09" and "17" are the layout-1 movements Liquidação, Baixa and
                // liquidation after write-off.
                if (cod_movimento == "06" || cod_movimento == "09" || cod_movimento == "17")
                {
                    arr_ocorrencia.Add("02 - Casas Lotéricas");
                    arr_ocorrencia.Add("03 - Liquidação no próprio Banco");
                    arr_ocorrencia.Add("04 - Compensação Eletrônica");
                    arr_ocorrencia.Add("05 - Compensação Convencional");
                    arr_ocorrencia.Add("06 - Outros Canais");
                    arr_ocorrencia.Add("07 - Correspondente Não Bancário");
                    arr_ocorrencia.Add("08 - Em Cartório");
                    arr_ocorrencia.Add("09 - Comandada Banco");
                    arr_ocorrencia.Add("10 - Comandada Cliente Arquivo");
                }
            }
            else
            {
                // Cases are one-character strings, so "1" matches but "01" does not. Unmatched
                // codes add nothing.
                switch (cod_movimento)
                {
                    // Each entry is the letter A plus two digits, followed directly by the text,
                    // e.g. "A12Movimento Duplicado".
                    case "1":
                        arr_ocorrencia.Add("A01Movimento sem Cedente Correspondente");
                        arr_ocorrencia.Add("A02Movimento sem Título Correspondente");
                        arr_ocorrencia.Add("A08Movimento para Título já com Movimentação no dia");
                        arr_ocorrencia.Add("A09Nosso Número não Pertence ao Cedente");
                        arr_ocorrencia.Add("A10Inclusão de Título já Existente");
                        arr_ocorrencia.Add("A12Movimento Duplicado");
                        arr_ocorrencia.Add("A13Entrada Inválida para Cobrança Caucionada (Cedente não possui conta Caução)");
                        arr_ocorrencia.Add("A20CEP do Sacado não Encontrado (Não foi possível a Determinação da Agência Cobradora para o Título)");
                        arr_ocorrencia.Add("A21Agência Cobradora não Encontrada (Agência Designada para Cobradora não Cadastrada no Sistema)");
                        arr_ocorrencia.Add("A22Agência Cedente não Encontrada (Agência do Cedente não Cadastrada no Sistema)");
                        arr_ocorrencia.Add("A45Data de Vencimento com prazo mais de 1 ano");
                        arr_ocorrencia.Add("A49Movimento Inválido para Título Baixado/Liquidado");
                        arr_ocorrencia.Add("A50Movimento Inválido para Título enviado ao Cartório");
                        arr_ocorrencia.Add("A54Faixa de CEP da Agência Cobradora não Abrange CEP do Sacado");
                        arr_ocorrencia.Add("A55Título já com Opção de Devolução");
                        arr_ocorrencia.Add("A56Processo de Protesto em Andamento");
                        arr_ocorrencia.Add("A57Título já com Opção de Protesto");
                        arr_ocorrencia.Add("A58Processo de Devolução em Andamento");
                        arr_ocorrencia.Add("A59Novo Prazo p/ Protesto/Devolução Inválido");
                        arr_ocorrencia.Add("A76Alteração de Prazo de Protesto Inválida");
                        arr_ocorrencia.Add("A77Alteração de Prazo de Devolução Inválida");
                        arr_ocorrencia.Add("A81CEP do Sacado Inválido");
                        arr_ocorrencia.Add("A82CGC/CPF do Sacado Inválido (Dígito não Confere)");
                        break;
                    case "2":
                        arr_ocorrencia.Add("B00Acata Comissão por Dia (recomendável)");
                        arr_ocorrencia.Add("51Acata Condições de Cadastramento na CAIXA");
                        break;
                    case "3":
                        arr_ocorrencia.Add("C888888 Vencimento contra- apresentação");
                        arr_ocorrencia.Add("C999999 Vencimento à Vista");
                        arr_ocorrencia.Add("CDDMMAA Outros Vencimentos");
                        break;
                    case "4":
                        arr_ocorrencia.Add("D01Remessa sem Registro Tipo 0");
                        arr_ocorrencia.Add("02 Identificação da Empresa na CAIXA Inválida");
                        arr_ocorrencia.Add("03 Número da Remessa Inválido");
                        arr_ocorrencia.Add("04 Cedente não Pertence a Cobrança Escritural");
                        arr_ocorrencia.Add("05 Código da Remessa Inválido");
                        arr_ocorrencia.Add("06 Literal Remessa Inválida");
                        arr_ocorrencia.Add("07 Código de Serviço Inválido");
                        arr_ocorrencia.Add("08 Literal de Serviço Inválida");
                        arr_ocorrencia.Add("09 Código do Banco Inválido");
                        arr_ocorrencia.Add("10 Nome do Banco Inválido");
                        arr_ocorrencia.Add("11 Data de Gravação Inválida");
                        arr_ocorrencia.Add("12 Número da Remessa já Processada");
                        arr_ocorrencia.Add("13 Tipo de Registro Esperado Inválido");
                        arr_ocorrencia.Add("14 Tipo de Ocorrência Inválido");
                        arr_ocorrencia.Add("15 Literal Remessa Inválida para Fase de Testes");
                        arr_ocorrencia.Add("16 Identificação da Empresa do Registro Tipo 0 Difere da Identificação do Registro Tipo 1");
                        arr_ocorrencia.Add("17 Identificação na CAIXA Inválida (Nosso Número Inválido)");
                        arr_ocorrencia.Add("18 Código da Carteira Inválido");
                        arr_ocorrencia.Add("19 Número Seguencial do Registro Inválido");
                        arr_ocorrencia.Add("20 Tipo de Inscrição da Empresa Inválido");
                        arr_ocorrencia.Add("21 Número de Inscrição da Empresa Inválido");
                        arr_ocorrencia.Add("22 Literal Rem. TST Válida Somente para a Fase de Testes");
                        arr_ocorrencia.Add("23 Taxa de Comissão de Permanência Inválida");
                        arr_ocorrencia.Add("24 Nosso Número Inválido para Cobrança Rápida");
                        arr_ocorrencia.Add("25 Dígito do Nosso Número não Confere");
                        arr_ocorrencia.Add("26 Data de Vencimento Inválida");
                        arr_ocorrencia.Add("27 Valor do Título Inválido");
                        arr_ocorrencia.Add("28 Espécie de Título Inválida");
                        arr_ocorrencia.Add("29 Código de Aceite Inválido");
                        arr_ocorrencia.Add("30 Data de Emissão do Título Inválida");
                        arr_ocorrencia.Add("31 Instrução de Cobrança 1 Inválida");
                        arr_ocorrencia.Add("32 Instrução de Cobrança 2 Inválida");
                        arr_ocorrencia.Add("33 Instrução de Cobrança 3 Inválida");
                        arr_ocorrencia.Add("34 Valor de Juros Inválido");
                        arr_ocorrencia.Add("35 Data do Desconto Inválida");
                        arr_ocorrencia.Add("36 Valor do Desconto Inválido");
                        arr_ocorrencia.Add("37 Valor do IOF Inválido");
                        arr_ocorrencia.Add("38 Valor do Abatimento Inválido");
                        arr_ocorrencia.Add("39 Tipo de Inscrição do Sacado Inválido");
                        arr_ocorrencia.Add("40 Número de Inscrição do Sacado Inválido");
                        arr_ocorrencia.Add("41 Número de Inscrição do Sacado Obrigatório");
                        arr_ocorrencia.Add("42 Nome do Sacado Obrigatório");
                        arr_ocorrencia.Add("43 Endereço do Sacado Obrigatório");
                        arr_ocorrencia.Add("44 C.E.P. do Sacado Inválido");
                        arr_ocorrencia.Add("45 Cidade do Sacado Obrigatório");
                        arr_ocorrencia.Add("46 Estado do Sacado Inválido");
                        arr_ocorrencia.Add("47 Data da Multa Inválida");
                        arr_ocorrencia.Add("48 Valor da Multa Inválida");
                        arr_ocorrencia.Add("49 Prazo de Protesto/Devolução Inválido");
                        arr_ocorrencia.Add("50 Prazo do Protesto Inválido");
                        arr_ocorrencia.Add("51 Prazo de Devolução Inválido");
                        arr_ocorrencia.Add("52 Moeda Inválida");
                        arr_ocorrencia.Add("53 “Uso da Empresa” Obrigatório");
                        arr_ocorrencia.Add("54 Remessa sem registro TIPO 9");
                        break;
                }
            }
        }

        /// <summary>
        /// Adds bank "104" movement codes. Layout 1 gives 24 entries in " - " form, from "02" to
        /// "45". Every other layout gives 29 entries with no separator, from "01" to "99".
        /// </summary>
        public void pega_mensagem_movimento_Caixa(int layout)
        {
            if (layout == 1)
            {
                arr_cod_movimento.Add("02 - Entrada Confirmada");
                arr_cod_movimento.Add("03 - Entrada Rejeitada");
                arr_cod_movimento.Add("04 - Transferência de Carteira/Entrada");
                arr_cod_movimento.Add("05 - Transferência de Carteira/Baixa");
                arr_cod_movimento.Add("06 - Liquidação");
                arr_cod_movimento.Add("09 - Baixa");
                arr_cod_movimento.Add("12 - Confirmação Recebimento Instrução de Abatimento");
                arr_cod_movimento.Add("13 - Confirmação Recebimento Instrução de Cancelamento Abatimento");
                arr_cod_movimento.Add("14 - Confirmação Recebimento Instrução Alteração de Vencimento");
                arr_cod_movimento.Add("17 - Liquidação Após Baixa ou Liquidação Título Não Registrado");
                arr_cod_movimento.Add("19 - Confirmação Recebimento Instrução de Protesto");
                arr_cod_movimento.Add("20 - Confirmação Recebimento Instrução de Sustação/Cancelamento de Protesto");
                arr_cod_movimento.Add("23 - Remessa a Cartório (Aponte em Cartório)");
                arr_cod_movimento.Add("24 - Retirada de Cartório e Manutenção em Carteira");
                arr_cod_movimento.Add("25 - Protestado e Baixado (Baixa por Ter Sido Protestado)");
                arr_cod_movimento.Add("26 - Instrução Rejeitada");
                arr_cod_movimento.Add("27 - Confirmação do Pedido de Alteração de Outros Dados");
                arr_cod_movimento.Add("28 - Débito de Tarifas/Custas");
                arr_cod_movimento.Add("30 - Alteração de Dados Rejeitada");
                arr_cod_movimento.Add("36 - Confirmação de envio de e-mail/SMS");
                arr_cod_movimento.Add("37 - Envio de e-mail/SMS rejeitado");
                arr_cod_movimento.Add("43 - Estorno de Protesto/Sustação");
                arr_cod_movimento.Add("44 - Estorno de Baixa/Liquidação");
                arr_cod_movimento.Add("45 - Alteração de dados");
            }
            else
            {
                // In this list "01" is the confirmed entry and "99" the rejection of a title,
                // whereas in layout 1 "02" is the confirmed entry. A code number can therefore
                // mean different events depending on layout.
                arr_cod_movimento.Add("01Entrada Confirmada");
                arr_cod_movimento.Add("02Baixa Confirmada");
                arr_cod_movimento.Add("03Abatimento Concedido");
                arr_cod_movimento.Add("04Abatimento Cancelado");
                arr_cod_movimento.Add("05Vencimento Alterado");
                arr_cod_movimento.Add("06Uso da Empresa Alterado");
                arr_cod_movimento.Add("07Prazo de Protesto Alterado");
                arr_cod_movimento.Add("08Prazo de Devolução Alterado");
                arr_cod_movimento.Add("09Alteração Confirmada");
                arr_cod_movimento.Add("10Alteração com Reemissão de Bloqueto Confirmada");
                arr_cod_movimento.Add("11Alteração da Opção de Protesto para Devolução");
                arr_cod_movimento.Add("12Alteração da Opção de Devolução para protesto");
                arr_cod_movimento.Add("20Em Ser");
                arr_cod_movimento.Add("21Liquidação");
                arr_cod_movimento.Add("22Liquidação em Cartório");
                arr_cod_movimento.Add("23Baixa por Devolução");
                arr_cod_movimento.Add("24Baixa por Franco Pagamento");
                arr_cod_movimento.Add("25Baixa por Protesto");
                arr_cod_movimento.Add("26Título enviado para Cartório");
                arr_cod_movimento.Add("27Sustação de Protesto");
                arr_cod_movimento.Add("28Estorno de Protesto");
                arr_cod_movimento.Add("29Estorno de Sustação de Protesto");
                arr_cod_movimento.Add("30Alteração de Título");
                arr_cod_movimento.Add("31Tarifa sobre Título Vencido");
                arr_cod_movimento.Add("32Outras Tarifas de Alteração");
                arr_cod_movimento.Add("33Estorno de Baixa/Liquidação");
                arr_cod_movimento.Add("34Transferência de Carteira/Entrada");
                arr_cod_movimento.Add("35Transferência de Carteira/Baixa");
                arr_cod_movimento.Add("99Rejeição do Título");
            }

        }
        #endregion

        #region Santander
        /// <summary>
        /// Returns ocorrencia unchanged, so the "033" path in the constructor passes the raw
        /// movement code to monta_ocorrencias_Santanader.
        /// </summary>
        private string retorna_tabela_Santander(string ocorrencia)
        {
            return ocorrencia;
        }

        /// <summary>
        /// Adds the 21 movement codes for bank "033", from "02" to "30", with the same entries for
        /// any layout value.
        /// </summary>
        public void pega_mensagem_movimento_Santander(int layout)
        {
            arr_cod_movimento.Add("02ENTRADA CONFIRMADA");
            arr_cod_movimento.Add("03ENTRADA REJEITADA");
            arr_cod_movimento.Add("04TRANSFERÊNCIA DE CARTEIRA/ENTRADA");
            arr_cod_movimento.Add("05TRANSFERÊNCIA DE CARTEIRA/BAIXA");
            arr_cod_movimento.Add("06LIQUIDAÇÃO");
            arr_cod_movimento.Add("09BAIXA");
            arr_cod_movimento.Add("11TÍTULOS EM CARTEIRA");
            arr_cod_movimento.Add("12ABATIMENTO CONCEDIDO");
            arr_cod_movimento.Add("13ABATIMENTO CANCELADO");
            arr_cod_movimento.Add("14VENCIMENTO ALTERADO");
            arr_cod_movimento.Add("17LIQUIDAÇÃO APÓS BAIXA OU NÃO REGISTRADA");
            arr_cod_movimento.Add("19CONFIRMA RECEBIMENTO DE INSTRUÇÃO DE PROTESTO");
            arr_cod_movimento.Add("20CONFIRMA RECEBIMENTO DE INSTRUÇÃO DE SUSTAÇÃO DE PROTESTO");
            arr_cod_movimento.Add("23TÍTULO ENVIADO A CARTÓRIO/TARIFA");
            arr_cod_movimento.Add("24RETIRA DE CARTÓRIO");
            arr_cod_movimento.Add("25Baixa por Protesto");
            arr_cod_movimento.Add("26Instrução Rejeitada");
            arr_cod_movimento.Add("27Confirmação de pedido de alteração de dados");
            arr_cod_movimento.Add("28Débito de tarifas/custas");
            arr_cod_movimento.Add("29Ocorrências do Sacado");
            arr_cod_movimento.Add("30Alteração de dados rejeitada");



        }
        /// <summary>
        /// Adds reasons for bank "033" movement codes. "03", "26" and "30" add 64 rejection
        /// reasons, codes 01 to 64. "06", "09" and "17" add 13 liquidation-form entries. Any other
        /// code adds nothing. The two code sets share no member, so at most one list is added.
        /// </summary>
        public void monta_ocorrencias_Santanader(string cod_movimento, int layout)
        {
            if (cod_movimento == "03" || cod_movimento == "26" || cod_movimento == "30")
            {
                arr_ocorrencia.Add("01Código do Banco Inválido");
                arr_ocorrencia.Add("02Código do Registro Detalhe Inválido");
                arr_ocorrencia.Add("03Código do Segmento Inválido");
                arr_ocorrencia.Add("04Código de Movimento Não Permitido para Carteira");
                arr_ocorrencia.Add("05Código de Movimento Inválido");
                arr_ocorrencia.Add("06Tipo/Número de Inscrição do Cedente Inválidos");
                arr_ocorrencia.Add("07Agência/Conta/DV Inválido");
                arr_ocorrencia.Add("08Nosso Número Inválido");
                arr_ocorrencia.Add("09Nosso Número Duplicado");
                arr_ocorrencia.Add("10Carteira Inválida");
                arr_ocorrencia.Add("11Forma de Cadastramento do Título Inválido");
                arr_ocorrencia.Add("12Tipo de Documento Inválido");
                arr_ocorrencia.Add("13Identificação da Emissão do Bloqueto Inválida");
                arr_ocorrencia.Add("14Identificação da Distribuição do Bloqueto Inválida");
                arr_ocorrencia.Add("15Características da Cobrança Incompatíveis");
                arr_ocorrencia.Add("16Data de Vencimento Inválida");
                arr_ocorrencia.Add("17Data de Vencimento Anterior a Data de Emissão");
                arr_ocorrencia.Add("18Vencimento Fora do Prazo de Operação");
                arr_ocorrencia.Add("19Título a Cargo de Bancos Correspondentes com Vencimento Inferior a XX Dias");
                arr_ocorrencia.Add("20Valor do Titulo Inválido");
                arr_ocorrencia.Add("21Espécie do Título Inválida");
                arr_ocorrencia.Add("22Espécie do Título Não Permitida para a Carteira");
                arr_ocorrencia.Add("23Aceite Inválido");
                arr_ocorrencia.Add("24Data da Emissão Inválida");
                arr_ocorrencia.Add("25Data da Emissão Posterior a data de Entrada");
                arr_ocorrencia.Add("26Código de Juros de Mora Inválido");
                arr_ocorrencia.Add("27Valor/Taxa de Juros de Mora Inválido");
                arr_ocorrencia.Add("28Código do Desconto Inválido");
                arr_ocorrencia.Add("29Valor do Desconto Maior ou Igual ao Valor do Título");
                arr_ocorrencia.Add("30Desconto a Conceder Não Confere");
                arr_ocorrencia.Add("31Concessão de Desconto - Já Existe Desconto Anterior");
                arr_ocorrencia.Add("32Valor do IOF Inválido");
                arr_ocorrencia.Add("33Valor do Abatimento Inválido");
                arr_ocorrencia.Add("34Valor do Abatimento Maior ou Igual ao Valor do Título");
                arr_ocorrencia.Add("35Valor a Conceder Não Confere");
                arr_ocorrencia.Add("36Concessão de Abatimento - Já Existe Abatimento Anterior");
                arr_ocorrencia.Add("37Código para Protesto Inválido");
                arr_ocorrencia.Add("38Prazo para Protesto Inválido");
                arr_ocorrencia.Add("39Pedido de Protesto Não Permitido para o Título");
                arr_ocorrencia.Add("40Título com Ordem de Protesto Emitida");
                arr_ocorrencia.Add("41Pedido de Cancelamento/Sustação para Títulos sem Instrução de Protesto");
                arr_ocorrencia.Add("42Código para Baixa/Devolução Inválido");
                arr_ocorrencia.Add("43Prazo para Baixa/Devolução Inválido");
                arr_ocorrencia.Add("44Código da Moeda Inválido");
                arr_ocorrencia.Add("45Nome do Sacado Não Informado");
                arr_ocorrencia.Add("46Tipo/Número de Inscrição do Sacado Inválidos");
                arr_ocorrencia.Add("47Endereço do Sacado Não Informado");
                arr_ocorrencia.Add("48CEP Inválido");
                arr_ocorrencia.Add("49CEP Sem Praça de Cobrança [Não Localizado]");
                arr_ocorrencia.Add("50CEP Referente a um Banco Correspondente");
                arr_ocorrencia.Add("51CEP Incompatível com a Unidade da Federação");
                arr_ocorrencia.Add("52Unidade da Federação Inválida");
                arr_ocorrencia.Add("53Tipo/Número de Inscrição do Sacador/Avalista Inválidos");
                arr_ocorrencia.Add("54Sacador/Avalista Não Informado");
                arr_ocorrencia.Add("55Nosso Número no Banco Correspondente Não Informado");
                arr_ocorrencia.Add("56Código do Banco Correspondente Não Informado");
                arr_ocorrencia.Add("57Código da Multa Inválido");
                arr_ocorrencia.Add("58Data da Multa Inválida");
                arr_ocorrencia.Add("59Valor/Percentual da Multa Inválido");
                arr_ocorrencia.Add("60Movimento para Título Não Cadastrado");
                arr_ocorrencia.Add("61Alteração da Agência Cobradora/DV Inválida");
                arr_ocorrencia.Add("62Tipo de Impressão Inválido");
                arr_ocorrencia.Add("63Entrada para Título já Cadastrado");
                arr_ocorrencia.Add("64Número da Linha Inválido");

            }
            else if (cod_movimento == "06" || cod_movimento == "09" || cod_movimento == "17")
            {

                // Codes restart at 01, so "03" here means No Próprio Banco, not the rejection code
                // 03 in the other branch.
                arr_ocorrencia.Add("01Por Saldo");
                arr_ocorrencia.Add("02Por Conta");
                arr_ocorrencia.Add("03No Próprio Banco");
                arr_ocorrencia.Add("04Compensação Eletrônica");
                arr_ocorrencia.Add("05Compensação Convencional");
                arr_ocorrencia.Add("06Por Meio Eletrônico");
                arr_ocorrencia.Add("07Após Feriado Local");
                arr_ocorrencia.Add("08Em Cartório");
                arr_ocorrencia.Add("09Comandada Banco");
                arr_ocorrencia.Add("10Comandada Cliente Arquivo");
                arr_ocorrencia.Add("11Comandada Cliente On-line");
                arr_ocorrencia.Add("12Decurso Prazo - Cliente");
                arr_ocorrencia.Add("13Decurso Prazo - Banco");
            }
        }
        #endregion

        #region Banco do Brasil
        /// <summary>
        /// Adds bank "001" movement codes. Layout 1 gives 22 entries in " - " form, from "02" to
        /// "30". Any other layout gives seven liquidation entries with no separator.
        /// </summary>
        public void pega_mensagem_movimento_BancoBrasil(int layout)
        {
            if (layout == 1)
            {
                arr_cod_movimento.Add("02 - Entrada confirmada.");
                arr_cod_movimento.Add("03 - Entrada rejeitada.");
                arr_cod_movimento.Add("04 - Transferencia de carteira/entrada.");
                arr_cod_movimento.Add("05 - Transferencia de carteira/baixa.");
                arr_cod_movimento.Add("06 - Liquidacao.");
                arr_cod_movimento.Add("09 - Baixa.");
                arr_cod_movimento.Add("11 - Titulos em carteira /em ser/.");
                arr_cod_movimento.Add("12 - Confirmacao recebimento instrucao de abatimento.");
                arr_cod_movimento.Add("13 - Confirmacao recebimento instrucao de cancelamento abatimento.");
                arr_cod_movimento.Add("14 - Confirmacao recebimento instrucao alteração de vencimento.");
                arr_cod_movimento.Add("15 - Franco de pagamento.");
                arr_cod_movimento.Add("17 - Liquidacao apos baixa ou liquidacao titulo não registrado.");
                arr_cod_movimento.Add("19 - Confirmacao recebimento instrucao de protesto.");
                arr_cod_movimento.Add("20 - Confirmacao recebimento instrucao de sustacao/cancelamento de protesto.");
                arr_cod_movimento.Add("23 - Remessa a cartorio /aponte em cartorio.");
                arr_cod_movimento.Add("24 - Retirada de cartorio e manutencao em carteira.");
                arr_cod_movimento.Add("25 - Protestado e baixado /baixa por ter sido protestado.");
                arr_cod_movimento.Add("26 - Instrucao rejeitada.");
                arr_cod_movimento.Add("27 - Confirmacao do pedido de alteracao de outros dados.");
                arr_cod_movimento.Add("28 - Debito de tarifas/custas.");
                arr_cod_movimento.Add("29 - Ocorrencias do sacado.");
                arr_cod_movimento.Add("30 - Alteracao de dados rejeitada.");

            }
            else
            {

                // Codes 01 to 09 with 06 and 08 absent. "01" here is Liquidação normal, so these
                // codes do not line up with the layout-1 list.
                arr_cod_movimento.Add("01Liquidação normal");
                arr_cod_movimento.Add("02Por conta");
                arr_cod_movimento.Add("03Liquidação por saldo");
                arr_cod_movimento.Add("04Liquidação com cheque a compensar");
                arr_cod_movimento.Add("05Liquidação sem registro");
                arr_cod_movimento.Add("07Liquidação na apresentação");
                arr_cod_movimento.Add("09Liquidação em cartório");

            }
        }

        /// <summary>
        /// Adds reasons for a bank "001" movement code. The three branches test disjoint code sets,
        /// so at most one list is added, and any other code adds nothing. The rejection list has
        /// the same 64 entries as the "033" one. The tariff list uses " - ", and the liquidation
        /// list has no separator.
        /// </summary>
        public void monta_ocorrencias_BancoBrasil(string cod_movimento, int layout)
        {
            if (cod_movimento == "03" || cod_movimento == "26" || cod_movimento == "30")
            {
                arr_ocorrencia.Add("01Código do Banco Inválido");
                arr_ocorrencia.Add("02Código do Registro Detalhe Inválido");
                arr_ocorrencia.Add("03Código do Segmento Inválido");
                arr_ocorrencia.Add("04Código de Movimento Não Permitido para Carteira");
                arr_ocorrencia.Add("05Código de Movimento Inválido");
                arr_ocorrencia.Add("06Tipo/Número de Inscrição do Cedente Inválidos");
                arr_ocorrencia.Add("07Agência/Conta/DV Inválido");
                arr_ocorrencia.Add("08Nosso Número Inválido");
                arr_ocorrencia.Add("09Nosso Número Duplicado");
                arr_ocorrencia.Add("10Carteira Inválida");
                arr_ocorrencia.Add("11Forma de Cadastramento do Título Inválido");
                arr_ocorrencia.Add("12Tipo de Documento Inválido");
                arr_ocorrencia.Add("13Identificação da Emissão do Bloqueto Inválida");
                arr_ocorrencia.Add("14Identificação da Distribuição do Bloqueto Inválida");
                arr_ocorrencia.Add("15Características da Cobrança Incompatíveis");
                arr_ocorrencia.Add("16Data de Vencimento Inválida");
                arr_ocorrencia.Add("17Data de Vencimento Anterior a Data de Emissão");
                arr_ocorrencia.Add("18Vencimento Fora do Prazo de Operação");
                arr_ocorrencia.Add("19Título a Cargo de Bancos Correspondentes com Vencimento Inferior a XX Dias");
                arr_ocorrencia.Add("20Valor do Titulo Inválido");
                arr_ocorrencia.Add("21Espécie do Título Inválida");
                arr_ocorrencia.Add("22Espécie do Título Não Permitida para a Carteira");
                arr_ocorrencia.Add("23Aceite Inválido");
                arr_ocorrencia.Add("24Data da Emissão Inválida");
                arr_ocorrencia.Add("25Data da Emissão Posterior a data de Entrada");
                arr_ocorrencia.Add("26Código de Juros de Mora Inválido");
                arr_ocorrencia.Add("27Valor/Taxa de Juros de Mora Inválido");
                arr_ocorrencia.Add("28Código do Desconto Inválido");
                arr_ocorrencia.Add("29Valor do Desconto Maior ou Igual ao Valor do Título");
                arr_ocorrencia.Add("30Desconto a Conceder Não Confere");
                arr_ocorrencia.Add("31Concessão de Desconto - Já Existe Desconto Anterior");
                arr_ocorrencia.Add("32Valor do IOF Inválido");
                arr_ocorrencia.Add("33Valor do Abatimento Inválido");
                arr_ocorrencia.Add("34Valor do Abatimento Maior ou Igual ao Valor do Título");
                arr_ocorrencia.Add("35Valor a Conceder Não Confere");
                arr_ocorrencia.Add("36Concessão de Abatimento - Já Existe Abatimento Anterior");
                arr_ocorrencia.Add("37Código para Protesto Inválido");
                arr_ocorrencia.Add("38Prazo para Protesto Inválido");
                arr_ocorrencia.Add("39Pedido de Protesto Não Permitido para o Título");
                arr_ocorrencia.Add("40Título com Ordem de Protesto Emitida");
                arr_ocorrencia.Add("41Pedido de Cancelamento/Sustação para Títulos sem Instrução de Protesto");
                arr_ocorrencia.Add("42Código para Baixa/Devolução Inválido");
                arr_ocorrencia.Add("43Prazo para Baixa/Devolução Inválido");
                arr_ocorrencia.Add("44Código da Moeda Inválido");
                arr_ocorrencia.Add("45Nome do Sacado Não Informado");
                arr_ocorrencia.Add("46Tipo/Número de Inscrição do Sacado Inválidos");
                arr_ocorrencia.Add("47Endereço do Sacado Não Informado");
                arr_ocorrencia.Add("48CEP Inválido");
                arr_ocorrencia.Add("49CEP Sem Praça de Cobrança [Não Localizado]");
                arr_ocorrencia.Add("50CEP Referente a um Banco Correspondente");
                arr_ocorrencia.Add("51CEP Incompatível com a Unidade da Federação");
                arr_ocorrencia.Add("52Unidade da Federação Inválida");
                arr_ocorrencia.Add("53Tipo/Número de Inscrição do Sacador/Avalista Inválidos");
                arr_ocorrencia.Add("54Sacador/Avalista Não Informado");
                arr_ocorrencia.Add("55Nosso Número no Banco Correspondente Não Informado");
                arr_ocorrencia.Add("56Código do Banco Correspondente Não Informado");
                arr_ocorrencia.Add("57Código da Multa Inválido");
                arr_ocorrencia.Add("58Data da Multa Inválida");
                arr_ocorrencia.Add("59Valor/Percentual da Multa Inválido");
                arr_ocorrencia.Add("60Movimento para Título Não Cadastrado");
                arr_ocorrencia.Add("61Alteração da Agência Cobradora/DV Inválida");
                arr_ocorrencia.Add("62Tipo de Impressão Inválido");
                arr_ocorrencia.Add("63Entrada para Título já Cadastrado");
                arr_ocorrencia.Add("64Número da Linha Inválido");

            }
            else if (cod_movimento == "28")
            {
                // Eleven entries, codes 01 to 11, in " - " form and written without accents,
                // unlike the other two lists in this method.
                arr_ocorrencia.Add("01 - Tarifa de extrato de posicao.");
                arr_ocorrencia.Add("02 - Tarifa de manutencao de titulo vencido.");
                arr_ocorrencia.Add("03 - Tarifa de sustacao.");
                arr_ocorrencia.Add("04 - Tarifa de protesto.");
                arr_ocorrencia.Add("05 - Tarifa de outras instrucoes.");
                arr_ocorrencia.Add("06 - Tarifa de outras ocorrencias.");
                arr_ocorrencia.Add("07 - Tarifa de envio de duplicata ao sacado.");
                arr_ocorrencia.Add("08 - Custas de protesto.");
                arr_ocorrencia.Add("09 - Custas de sustacao de protesto.");
                arr_ocorrencia.Add("10 - Custas do cartorio distribuidor.");
                arr_ocorrencia.Add("11 - Custas de edital.");
            }
            else if (cod_movimento == "06" || cod_movimento == "09" || cod_movimento == "17")
            {

                // Liquidation forms 01 to 13 for movements "06", "09" and "17", with the same
                // texts as the "033" list.
                arr_ocorrencia.Add("01Por Saldo");
                arr_ocorrencia.Add("02Por Conta");
                arr_ocorrencia.Add("03No Próprio Banco");
                arr_ocorrencia.Add("04Compensação Eletrônica");
                arr_ocorrencia.Add("05Compensação Convencional");
                arr_ocorrencia.Add("06Por Meio Eletrônico");
                arr_ocorrencia.Add("07Após Feriado Local");
                arr_ocorrencia.Add("08Em Cartório");
                arr_ocorrencia.Add("09Comandada Banco");
                arr_ocorrencia.Add("10Comandada Cliente Arquivo");
                arr_ocorrencia.Add("11Comandada Cliente On-line");
                arr_ocorrencia.Add("12Decurso Prazo - Cliente");
                arr_ocorrencia.Add("13Decurso Prazo - Banco");
            }
        }
        #endregion

        #region Sicredi
        /// <summary>
        /// Adds reasons for bank "748" only when the movement code is "03", "26" or "30". Other
        /// codes, such as "28", add nothing. Entries put "-" between code and text.
        /// </summary>
        public void monta_ocorrencias_Sicredi(string cod_movimento, int layout)
        {

            if (cod_movimento == "03" || cod_movimento == "26" || cod_movimento == "30")
            {
                arr_ocorrencia.Add("01-Código do banco inválido");
                arr_ocorrencia.Add("02-Código do registro detalhe inválido");
                arr_ocorrencia.Add("03-Código do segmento inválido");
                arr_ocorrencia.Add("04-Código de movimento não permitido para carteira");
                arr_ocorrencia.Add("05-Código de movimento inválido");
                arr_ocorrencia.Add("06-Tipo/número de inscrição do beneficiário inválidos");
                arr_ocorrencia.Add("07-Cooperativa crédito/agência/conta/DV inválido");
                arr_ocorrencia.Add("08-Nosso número inválido");
                arr_ocorrencia.Add("09-Nosso número duplicado");
                arr_ocorrencia.Add("10-Carteira inválida");
                arr_ocorrencia.Add("11-Forma de cadastramento do título inválido");
                arr_ocorrencia.Add("12-Tipo de documento inválido");
                arr_ocorrencia.Add("13-Identificação da emissão do boleto inválida");
                arr_ocorrencia.Add("14-Identificação da distribuição do boleto inválida");
                arr_ocorrencia.Add("15-Características da cobrança incompatíveis");
                arr_ocorrencia.Add("16-Data de vencimento inválida");
                arr_ocorrencia.Add("17-Data de vencimento anterior a data de emissão");
                arr_ocorrencia.Add("18-Vencimento fora do prazo de operação");
                arr_ocorrencia.Add("20-Valor do título inválido");
                arr_ocorrencia.Add("21-Espécie do título inválida");
                arr_ocorrencia.Add("22-Espécie do título não permitida para a carteira");
                arr_ocorrencia.Add("23-Aceite inválido");
                arr_ocorrencia.Add("24-Data da emissão inválida");
                arr_ocorrencia.Add("25-Data da emissão posterior a data de entrada");
                arr_ocorrencia.Add("26-Código de juros de mora inválido");
                arr_ocorrencia.Add("27-Valor/taxa de juros de mora inválido");
                arr_ocorrencia.Add("28-Código do desconto inválido");
                arr_ocorrencia.Add("29-Valor do desconto maior ou igual ao valor do título");
                arr_ocorrencia.Add("30-Desconto a conceder não confere");
                arr_ocorrencia.Add("31-Concessão de desconto - já existe desconto anterior");
                arr_ocorrencia.Add("33-Valor do abatimento inválido");
                arr_ocorrencia.Add("34-Valor do abatimento maior ou igual ao valor do título");
                arr_ocorrencia.Add("35-Valor a conceder não confere");
                arr_ocorrencia.Add("36-Concessão de abatimento - já existe abatimento anterior");
                arr_ocorrencia.Add("37-Código para protesto inválido");
                arr_ocorrencia.Add("38-Prazo para protesto inválido");
                arr_ocorrencia.Add("39-Pedido de protesto não permitido para o título");
                arr_ocorrencia.Add("40-Título com ordem de protesto emitida");
                arr_ocorrencia.Add("41-Pedido de cancelamento/sustação para títulos sem instrução de protesto");
                arr_ocorrencia.Add("44-Código da moeda inválido");
                arr_ocorrencia.Add("45-Nome do pagador não informado");
                arr_ocorrencia.Add("46-Tipo/número de inscrição do pagador inválidos");
                arr_ocorrencia.Add("47-Endereço do pagador não informado");
                arr_ocorrencia.Add("48-CEP inválido");
                arr_ocorrencia.Add("53-Tipo/número de inscrição do Beneficiário Final inválido");
                arr_ocorrencia.Add("54-Beneficiário Final não informado");
                arr_ocorrencia.Add("55-Nosso número no banco correspondente não informado");
                arr_ocorrencia.Add("56-Código do banco correspondente não informado");
                arr_ocorrencia.Add("57-Código da multa inválido");
                arr_ocorrencia.Add("58-Data da multa inválida");
                arr_ocorrencia.Add("59-Valor/percentual da multa inválido");
                arr_ocorrencia.Add("60-Movimento para título não cadastrado");
                arr_ocorrencia.Add("61-Liquidação PIX");
                arr_ocorrencia.Add("62-Tipo de impressão inválido");
                arr_ocorrencia.Add("63-Entrada para título já cadastrado");
                arr_ocorrencia.Add("64-Número da linha inválido");
                arr_ocorrencia.Add("79-Data juros de mora inválida");
                arr_ocorrencia.Add("80-Data do desconto inválida");
                arr_ocorrencia.Add("84-Número autorização inexistente");
                arr_ocorrencia.Add("85-Título com pagamento vinculado");
                arr_ocorrencia.Add("86-Seu número inválido");
                arr_ocorrencia.Add("87-Código para protesto inválido");
                // The last three codes are letter pairs such as "A4" and "CZ", so this list cannot
                // be assumed to hold only numeric codes.
                arr_ocorrencia.Add("A4-Pagador DDA");
                arr_ocorrencia.Add("CZ-Instrução Inválida");
                arr_ocorrencia.Add("L6-Tipo de comando de instrução inválida para beneficiário pessoa física");
            }
        }
        /// <summary>
        /// Adds the bank "756" movement codes for layout 1: codes "02" to "86" with a "-"
        /// separator. Other layouts add nothing.
        /// </summary>
        public void pegaMovimentoSicoob(int layout)
        {
            if(layout == 1)
            {
                arr_cod_movimento.Add("02-Entrada Confirmada");
                arr_cod_movimento.Add("03-Entrada Rejeitada");
                arr_cod_movimento.Add("04-Transferência de Carteira/ Entrada");
                arr_cod_movimento.Add("05-Transferência de Carteira/ Baixa");
                arr_cod_movimento.Add("06-Liquidação");
                arr_cod_movimento.Add("07-Confirmação do Recebimento da Instrução de Desconto");
                arr_cod_movimento.Add("08-Confirmação do Recebimento do Cancelamento do Desconto");
                arr_cod_movimento.Add("09-Baixa");
                arr_cod_movimento.Add("11-Títulos em Carteira(Em Ser)");
                arr_cod_movimento.Add("12-Confirmação Recebimento Instrução de Abatimento");
                arr_cod_movimento.Add("13-Confirmação Recebimento Instrução de Cancelamento Abatimento");
                arr_cod_movimento.Add("14-Confirmação Recebimento Instrução Alteração de Vencimento");
                arr_cod_movimento.Add("15-Franco de Pagamento");
                arr_cod_movimento.Add("17-Liquidação Após Baixa ou Liquidação Título Não Registrado");
                arr_cod_movimento.Add("19-Confirmação Recebimento Instrução de Protesto");
                arr_cod_movimento.Add("20-Confirmação Recebimento Instrução de Sustação/ Cancelamento de Protesto");
                arr_cod_movimento.Add("23-Remessa a Cartório(Aponte em Cartório)");
                arr_cod_movimento.Add("24-Retirada de Cartório e Manutenção em Carteira");
                arr_cod_movimento.Add("25-Protestado e Baixado(Baixa por Ter Sido Protestado)");
                arr_cod_movimento.Add("26-Instrução Rejeitada");
                arr_cod_movimento.Add("27-Confirmação do Pedido de Alteração de Outros Dados");
                arr_cod_movimento.Add("28-Débito de Tarifas/ Custas");
                arr_cod_movimento.Add("29-Ocorrências do Pagador");
                arr_cod_movimento.Add("30-Alteração de Dados Rejeitada");
                arr_cod_movimento.Add("33-Confirmação da Alteração dos Dados do Rateio de Crédito");
                arr_cod_movimento.Add("34-Confirmação do Cancelamento dos Dados do Rateio de Crédito");
                arr_cod_movimento.Add("35-Confirmação do Desagendamento do Débito Automático");
                arr_cod_movimento.Add("36-Confirmação de envio de e-mail / SMS");
                arr_cod_movimento.Add("37-Envio de e-mail / SMS rejeitado");
                arr_cod_movimento.Add("38-Confirmação de alteração do Prazo Limite de Recebimento");
                arr_cod_movimento.Add("39-Confirmação de Dispensa de Prazo Limite de Recebimento");
                arr_cod_movimento.Add("40-Confirmação da alteração do número do título dado pelo Beneficiário");
                arr_cod_movimento.Add("41-Confirmação da alteração do número controle do Participante");
                arr_cod_movimento.Add("42-Confirmação da alteração dos dados do Pagador");
                arr_cod_movimento.Add("43-Confirmação da alteração dos dados do Pagadorr / Avalista");
                arr_cod_movimento.Add("44-Título pago com cheque devolvido");
                arr_cod_movimento.Add("45-Título pago com cheque compensado");
                arr_cod_movimento.Add("46-Instrução para cancelar protesto confirmada");
                arr_cod_movimento.Add("47-Instrução para protesto para fins falimentares confirmada");
                arr_cod_movimento.Add("48-Confirmação de instrução de transferência de carteira/ modalidade de cobrança");
                arr_cod_movimento.Add("49-Alteração de contrato de cobrança");
                arr_cod_movimento.Add("50-Título pago com cheque pendente de liquidação");
                arr_cod_movimento.Add("51-Título DDA reconhecido pelo Pagador");
                arr_cod_movimento.Add("52-Título DDA não reconhecido pelo Pagador");
                arr_cod_movimento.Add("53-Título DDA recusado pela CIP");
                arr_cod_movimento.Add("54-Confirmação da Instrução de Baixa de Título Negativado sem Protesto");
                arr_cod_movimento.Add("55-Confirmação de Pedido de Dispensa de Multa");
                arr_cod_movimento.Add("56-Confirmação do Pedido de Cobrança de Multa");
                arr_cod_movimento.Add("57-Confirmação do Pedido de Alteração de Cobrança de Juros");
                arr_cod_movimento.Add("58-Confirmação do Pedido de Alteração do Valor / Data de Desconto");
                arr_cod_movimento.Add("59-Confirmação do Pedido de Alteração do Beneficiário do Título");
                arr_cod_movimento.Add("60-Confirmação do Pedido de Dispensa de Juros de Mora");
                arr_cod_movimento.Add("85-Confirmação de Desistência de Protesto");
                arr_cod_movimento.Add("86-Confirmação de cancelamento do Protesto");
            }
            else { }

        }

        /// <summary>
        /// Adds five fixed entries for bank "756", whatever the layout. The constructor passes no
        /// movement code here, so these same entries appear for every ocorrencia.
        /// </summary>
        public void montaOcorrenciasSicoob(int layout)
        {
            arr_ocorrencia.Add("03-Tarifa de Desistência");
            arr_ocorrencia.Add("04-Tarifa de Protesto");
            arr_ocorrencia.Add("08-Custas de Protesto");
            arr_ocorrencia.Add("11-Forma de Cadastramento do Título Inválido");
            arr_ocorrencia.Add("21-Tarifa de Gravação Eletrônica");
        }
        #endregion
        /// <summary>
        /// Adds the bank "748" movement codes for layout 1. Most are two-digit numbers, but the
        /// list also has letter codes "P1", "P2", "P3" and "P6" and ends with "61". Other layouts
        /// add nothing.
        /// </summary>
        public void pegaMovimentoSicredi(int layout)
        {
            if (layout == 1)
            {
                arr_cod_movimento.Add("02-Entrada Confirmada");
                arr_cod_movimento.Add("03-Entrada Rejeitada");
                arr_cod_movimento.Add("06-Liquidação");
                arr_cod_movimento.Add("07-Confirmação do Recebimento da Instrução de Desconto");
                arr_cod_movimento.Add("08-Confirmação do Recebimento do Cancelamento do Desconto");
                arr_cod_movimento.Add("09-Baixa");
                arr_cod_movimento.Add("12-Confirmação Recebimento Instrução de Abatimento");
                arr_cod_movimento.Add("13-Confirmação Recebimento Instrução de Cancelamento Abatimento");
                arr_cod_movimento.Add("14-Confirmação Recebimento Instrução Alteração de Vencimento");
                arr_cod_movimento.Add("15-Franco de Pagamento");
                arr_cod_movimento.Add("17-Liquidação Após Baixa ou Liquidação Título Não Registrado");
                arr_cod_movimento.Add("19-Confirmação Recebimento Instrução de Protesto");
                arr_cod_movimento.Add("20-Confirmação Recebimento Instrução de Sustação/ Cancelamento de Protesto");
                arr_cod_movimento.Add("23-Remessa a Cartório(Aponte em Cartório)");
                arr_cod_movimento.Add("24-Retirada de Cartório e Manutenção em Carteira");
                arr_cod_movimento.Add("26-Instrução Rejeitada");
                arr_cod_movimento.Add("27-Confirmação do Pedido de Alteração de Outros Dados");
                arr_cod_movimento.Add("28-Débito de Tarifas/ Custas");
                arr_cod_movimento.Add("30-Alteração de Dados Rejeitada");
                arr_cod_movimento.Add("36-Baixa Rejeitada");
                arr_cod_movimento.Add("51-Título DDA reconhecido pelo Pagador");
                arr_cod_movimento.Add("52-Título DDA não reconhecido pelo Pagador");
                arr_cod_movimento.Add("78-Confirmação de recebimento de pedido de negativação");
                arr_cod_movimento.Add("79-Confirmação de recebimento de pedido de exclusão de negativação");
                arr_cod_movimento.Add("80-Confirmação de entrada de negativação");
                arr_cod_movimento.Add("81-Entrada de negativação rejeitada");
                arr_cod_movimento.Add("82-Confirmação de exclusão de negativação");
                arr_cod_movimento.Add("83-Exclusão de Negativação rejeitada");
                arr_cod_movimento.Add("84-Exclusão de negativação por outros motivos");
                // This text ends with a carriage return and line feed, and the "61" entry at the
                // end of the list ends with a space. Both are part of the stored strings, so
                // display or comparison code sees them.
                arr_cod_movimento.Add("85-Ocorrência informacional por outros motivos \r\n");
                arr_cod_movimento.Add("91-Intenção de pagamento");
                arr_cod_movimento.Add("P1-Confirmado COM QrCode");
                arr_cod_movimento.Add("P2-Confirmado SEM QrCode");
                arr_cod_movimento.Add("P3-Chave Inválida");
                arr_cod_movimento.Add("P6-txid em duplicidade/invalid");
                arr_cod_movimento.Add("61-Liquidação PIX ");
            }
            else { }

        }
        /// <summary>
        /// Builds a liquidation-form list for bank "748" with the same entries for any layout. It
        /// appends to arr_ocorrencia like the other builders, so running it after
        /// monta_ocorrencias_Sicredi leaves both lists together. Codes "30" and "31" sit between
        /// "08" and "09", so the order is not numeric.
        /// </summary>
        public void montaOcorrenciasSicredi(int layout)
        {
            arr_ocorrencia.Add("01-Por saldo");
            arr_ocorrencia.Add("02-Por conta");
            arr_ocorrencia.Add("03-Liquidação no banco em dinheiro");
            arr_ocorrencia.Add("04-Compensação eletrônica");
            arr_ocorrencia.Add("05-Compensação convencional");
            arr_ocorrencia.Add("06-Por meio eletrônico");
            arr_ocorrencia.Add("07-Após feriado local");
            arr_ocorrencia.Add("08-Em cartório");
            arr_ocorrencia.Add("30-Liquidação no banco em cheque");
            arr_ocorrencia.Add("31-Liquidação em banco correspondente");
            arr_ocorrencia.Add("09-Comandada banco");
            arr_ocorrencia.Add("10-Comandada cliente arquivo");
            arr_ocorrencia.Add("11-Comandada cliente on - line");
            arr_ocorrencia.Add("12-Decurso prazo -cliente");
            arr_ocorrencia.Add("13-Decurso prazo -banco");
            arr_ocorrencia.Add("14-Protestado");
            arr_ocorrencia.Add("15-Título excluído");
            arr_ocorrencia.Add("61-Liquidação PIX");
        }

        /// <summary>
        /// Adds the bank "084" movement codes for layouts other than 1: thirteen entries from "02"
        /// to "33" in "-" form.
        /// </summary>
        private void pegaMovimentoUniprime(int layout)
        {
            if (layout == 1)
            {
            }
            else
            {
                arr_cod_movimento.Add("02-Entrada Confirmada");
                arr_cod_movimento.Add("03-Entrada Rejeitada");
                arr_cod_movimento.Add("06-Liquidação normal(sem motivo)");
                arr_cod_movimento.Add("09-Baixado Automat.via Arquivo");
                arr_cod_movimento.Add("10-Baixado conforme instruções da Agência");
                arr_cod_movimento.Add("12-Abatimento Concedido");
                arr_cod_movimento.Add("13-Abatimento Cancelado");
                arr_cod_movimento.Add("14-Vencimento Alterado");
                arr_cod_movimento.Add("17-Liquidação após baixa ou Título não registrado");
                arr_cod_movimento.Add("28-Débito de tarifas/ custas");
                arr_cod_movimento.Add("30-Alteração de Outros Dados Rejeitados");
                arr_cod_movimento.Add("32-Instrução Rejeitada");
                arr_cod_movimento.Add("33-Confirmação Pedido");
            }
        }

        /// <summary>
        /// Adds twenty-six rejection reasons for bank "084", whatever the layout. The constructor
        /// passes no movement code, so the list is the same for every ocorrencia.
        /// </summary>
        private void montaOcorrenciasUniprime(int layout)
        {
            arr_ocorrencia.Add("01-Código do Banco inválido");
            arr_ocorrencia.Add("04-Código de ocorrência não permitido para a carteira");
            arr_ocorrencia.Add("05-Código da ocorrência não numérico");
            arr_ocorrencia.Add("08-Nosso número inválido");
            arr_ocorrencia.Add("16-Data de vencimento inválido");
            arr_ocorrencia.Add("17-Data de vencimento anterior à data de emissão");
            arr_ocorrencia.Add("18-Vencimento fora do prazo de operação");
            arr_ocorrencia.Add("24-Data de emissão Inválida");
            arr_ocorrencia.Add("26-Código de juros de mora inválido");
            arr_ocorrencia.Add("27-Valor/taxa de juros de mora inválido");
            arr_ocorrencia.Add("28-Código de desconto inválido");
            arr_ocorrencia.Add("29-Valor do desconto maior/igual ao valor do Título");
            arr_ocorrencia.Add("30-Desconto a conceder não confere");
            arr_ocorrencia.Add("31-Concessão de desconto já existente (Desconto anterior)");
            arr_ocorrencia.Add("33-Valor do abatimento inválido");
            arr_ocorrencia.Add("34-Valor do abatimento maior/igual ao valor do Título");
            arr_ocorrencia.Add("42-Código para baixa/devolução inválido");
            arr_ocorrencia.Add("46-Tipo/número de inscrição do pagador inválidos");
            arr_ocorrencia.Add("48-Cep Inválido");
            arr_ocorrencia.Add("53-Tipo/Número de inscrição do sacador/avalista inválidos");
            arr_ocorrencia.Add("54-Sacador/avalista não informado");
            arr_ocorrencia.Add("57-Código da multa inválido");
            arr_ocorrencia.Add("58-Data da multa inválida");
            arr_ocorrencia.Add("60-Movimento para Título não cadastrado");
            arr_ocorrencia.Add("79-Data de Juros de mora Inválida");
            arr_ocorrencia.Add("80-Data do desconto inválida");
        }
        /// <summary>
        /// Appends one species row, uppercasing both sigla and descricao. descricao joins number,
        /// sigla and text with hyphens: ("104", "02", "DM", "Duplicata Mercantil") stores
        /// "02-DM-DUPLICATA MERCANTIL". Spaces in the arguments are kept, so bank "001" number "14"
        /// with sigla "  TM" stores "14-  TM-TRIPLICATA MERCANTIL"; that is why RetornaSigla trims.
        /// </summary>
        private void CriaEspecieDoc(string banco, string numero, string sigla, string descricao)
        {
            DataRow dr = dtEspecieDoc.NewRow();
            dr["banco"] = banco;
            dr["sigla"] = sigla.ToUpper();
            // banco is stored but RetornaSigla does not filter on it. The table holds only one
            // bank's rows at a time, because CriaEspeciesBanco clears it first.
            dr["descricao"] = numero + "-" + sigla.ToUpper() + "-" + descricao.ToUpper();
            dr["numero"] = numero;
            dtEspecieDoc.Rows.Add(dr);
        }

        /// <summary>
        /// Replaces dtEspecieDoc's rows with one bank's species. A bank without a case, such as
        /// "748", leaves the table empty, and RetornaSigla then returns "" for any number. Within
        /// each bank's list every number is a unique two-digit string, so RetornaSigla's first-row
        /// read has only one candidate.
        /// </summary>
        private void CriaEspeciesBanco(string banco)
        {
            // Rows are cleared here because the columns are added once in the constructor.
            // Clearing keeps those columns, so a second call for another bank still has banco,
            // sigla, descricao and numero available.
            dtEspecieDoc.Rows.Clear();
            switch (banco)
            {
                // From "14" on, siglas carry two leading spaces, which stay in both sigla and
                // descricao. Sigla "Outros" for "99" is stored as "OUTROS".
                case "001":
                    CriaEspecieDoc("001", "01", "CH", "Cheque");
                    CriaEspecieDoc("001", "02", "DM", "Duplicata Mercantil");
                    CriaEspecieDoc("001", "03", "DMI", "Duplicata Mercantil p/ Indicacao");
                    CriaEspecieDoc("001", "04", "DS", "Duplicata de Servico");
                    CriaEspecieDoc("001", "05", "DSI", "Duplicata de Servico p/ Indicacao");
                    CriaEspecieDoc("001", "06", "DR", "Duplicata Rural");
                    CriaEspecieDoc("001", "07", "LC", "Letra de Cambio");
                    CriaEspecieDoc("001", "08", "NCC", "Nota de Credito Comercial");
                    CriaEspecieDoc("001", "09", "NCE", "Nota de Credito A Exportacao");
                    CriaEspecieDoc("001", "10", "NCI", "Nota de Credito Industrial");
                    CriaEspecieDoc("001", "11", "NCR", "Nota de Credito Rural");
                    CriaEspecieDoc("001", "12", "NP", "Nota Promissoria");
                    CriaEspecieDoc("001", "13", "NPR", "Nota Promissoria Rural");
                    CriaEspecieDoc("001", "14", "  TM", "Triplicata Mercantil");
                    CriaEspecieDoc("001", "15", "  TS", "Triplicata de Servico");
                    CriaEspecieDoc("001", "16", "  NS", "Nota de Seguro");
                    CriaEspecieDoc("001", "17", "  RC", "Recibo");
                    CriaEspecieDoc("001", "18", "  FAT", "Fatura");
                    CriaEspecieDoc("001", "19", "  ND", "Nota de Debito");
                    CriaEspecieDoc("001", "20", "  AP", "Apolice de Seguro");
                    CriaEspecieDoc("001", "21", "  ME", "Mensalidade Escolar");
                    CriaEspecieDoc("001", "22", "  PC", "Parcela de Consorcio");
                    CriaEspecieDoc("001", "99", "Outros", "Outros");
                    break;
                // Numbers are not contiguous here: "97" is CH and "98" is ND, while bank "001"
                // uses "01" for CH and "19" for ND. A number has a meaning only together with its
                // bank.
                case "033":
                    CriaEspecieDoc("033", "02", "DM", "DUPLICATA MERCANTIL");
                    CriaEspecieDoc("033", "04", "DS", "DUPLICATA DE SERVICO");
                    CriaEspecieDoc("033", "12", "NP", "NOTA PROMISSORIA");
                    CriaEspecieDoc("033", "13", "NR", "NOTA PROMISSORIA RURAL");
                    CriaEspecieDoc("033", "17", "RC", "RECIBO");
                    CriaEspecieDoc("033", "20", "AP", "APOLICE DE SEGURO");
                    CriaEspecieDoc("033", "97", "CH", "CHEQUE");
                    CriaEspecieDoc("033", "98", "ND", "NOTA PROMISSORIA DIRETA");
                    break;
                case "104":
                    CriaEspecieDoc("104", "01", "CH", "Cheque");
                    CriaEspecieDoc("104", "02", "DM", "Duplicata Mercantil");
                    CriaEspecieDoc("104", "03", "DMI", "Duplicata Mercantil p/ Indicação");
                    CriaEspecieDoc("104", "04", "DS", "Duplicata de Serviço");
                    CriaEspecieDoc("104", "05", "DSI", "Duplicata de Serviço p/ Indicação");
                    CriaEspecieDoc("104", "06", "DR", "Duplicata Rural");
                    CriaEspecieDoc("104", "07", "LC", "Letra de Câmbio");
                    CriaEspecieDoc("104", "08", "NCC", "Nota de Crédito Comercial");
                    CriaEspecieDoc("104", "09", "NCE", "Nota de Crédito a Exportação");
                    CriaEspecieDoc("104", "10", "NCI", "Nota de Crédito Industrial");
                    CriaEspecieDoc("104", "11", "NCR", "Nota de Crédito Rural");
                    CriaEspecieDoc("104", "12", "NP", "Nota Promissória");
                    CriaEspecieDoc("104", "13", "NPR", "Nota Promissória Rural");
                    CriaEspecieDoc("104", "14", "TM", "Triplicata Mercantil");
                    CriaEspecieDoc("104", "15", "TS", "Triplicata de Serviço");
                    CriaEspecieDoc("104", "16", "NS", "Nota de Seguro");
                    CriaEspecieDoc("104", "17", "RC", "Recibo");
                    CriaEspecieDoc("104", "18", "FAT", "Fatura");
                    CriaEspecieDoc("104", "19", "ND", "Nota de Débito");
                    CriaEspecieDoc("104", "20", "AP", "Apólice de Seguro");
                    CriaEspecieDoc("104", "21", "ME", "Mensalidade Escolar");
                    CriaEspecieDoc("104", "22", "PC", "Parcela de Consórcio");
                    CriaEspecieDoc("104", "23", "NF", "Nota Fiscal");
                    CriaEspecieDoc("104", "24", "DD", "Documento de Dívida");
                    CriaEspecieDoc("104", "25", "CPR", "Cédula de Produto Rural");
                    CriaEspecieDoc("104", "99", "OU", "Outros");
                    break;
                // For this bank "01" is DM, whereas for "001" and "104" it is CH. The result of
                // RetornaSigla("01") therefore depends on which bank filled the table.
                case "237":
                    CriaEspecieDoc("237", "01", "DM", "Duplicata");
                    CriaEspecieDoc("237", "02", "NP", "Nota Promissória");
                    CriaEspecieDoc("237", "03", "NS", "Nota de Seguro");
                    CriaEspecieDoc("237", "04", "CS", "Cobrança Seriada");
                    CriaEspecieDoc("237", "05", "REC", "Recibo");
                    CriaEspecieDoc("237", "10", "LC", "Letras de Câmbio");
                    CriaEspecieDoc("237", "11", "ND", "Nota de Débito");
                    CriaEspecieDoc("237", "12", "DS", "Duplicata de Serv.");
                    CriaEspecieDoc("237", "99", "OUTROS", "Outros");
                    break;
                // The text for "08" ends with a space, so descricao is stored as "08-DS-DUPLICATA
                // DE SERVIÇO " while the sigla has no padding.
                case "341":
                    CriaEspecieDoc("341", "01", "DM", "DUPLICATA MERCANTIL");
                    CriaEspecieDoc("341", "02", "NP", "NOTA PROMISSÓRIA");
                    CriaEspecieDoc("341", "03", "NS", "NOTA DE SEGURO");
                    CriaEspecieDoc("341", "04", "ME", "MENSALIDADE ESCOLAR");
                    CriaEspecieDoc("341", "05", "REC", "RECIBO");
                    CriaEspecieDoc("341", "06", "C", "CONTRATO");
                    CriaEspecieDoc("341", "07", "CS", "COSSEGUROS");
                    CriaEspecieDoc("341", "08", "DS", "DUPLICATA DE SERVIÇO ");
                    CriaEspecieDoc("341", "09", "LC", "LETRA DE CÂMBIO");
                    CriaEspecieDoc("341", "13", "ND", "NOTA DE DÉBITOS");
                    CriaEspecieDoc("341", "15", "DD", "DOCUMENTO DE DÍVIDA");
                    CriaEspecieDoc("341", "16", "EC", "ENCARGOS CONDOMINIAIS");
                    CriaEspecieDoc("341", "99", "DIVERSOS", "DIVERSOS");
                    break;
                // Most texts here start with a space, which ends up after the second hyphen, e.g.
                // "02-DM- DUPLICATA MERCANTIL".
                case "756":
                    CriaEspecieDoc("756", "01", "CH", "Cheque");
                    CriaEspecieDoc("756", "02", "DM", " Duplicata Mercantil");
                    CriaEspecieDoc("756", "03", "DMI", "Duplicata Mercantil p/ Indica\u008Dção");
                    CriaEspecieDoc("756", "04", "DS", " Duplicata de Servi\u008Do");
                    CriaEspecieDoc("756", "05", "DSI", " Duplicata de Servi\u008Do p/ Indica\u008Dção");
                    CriaEspecieDoc("756", "06", "DR", " Duplicata Rural");
                    CriaEspecieDoc("756", "07", "LC", " Letra de Câmbio");
                    CriaEspecieDoc("756", "08", "NCC", " Nota de Crédito Comercial");
                    CriaEspecieDoc("756", "09", "NCE", " Nota de Crédito a Exporta\u008Dção");
                    CriaEspecieDoc("756", "10", "NCI", " Nota de Crédito Industrial");
                    CriaEspecieDoc("756", "11", "NCR", " Nota de Crédito Rural");
                    CriaEspecieDoc("756", "12", "NP", " Nota Promissória");
                    CriaEspecieDoc("756", "13", "NPR", " Nota Promissória Rural");
                    CriaEspecieDoc("756", "14", "TM", " Triplicata Mercantil");
                    CriaEspecieDoc("756", "15", "TS", " Triplicata de Serviç\u008Do");
                    CriaEspecieDoc("756", "16", "NS", " Nota de Seguro");
                    CriaEspecieDoc("756", "17", "RC", " Recibo");
                    CriaEspecieDoc("756", "18", "FAT", " Fatura");
                    CriaEspecieDoc("756", "19", "ND", " Nota de Débito");
                    CriaEspecieDoc("756", "20", "AP", " Apólice de Seguro");
                    CriaEspecieDoc("756", "21", "ME", " Mensalidade Escolar");
                    CriaEspecieDoc("756", "22", "PC", " Parcela de Consórcio");
                    CriaEspecieDoc("756", "23", "NF", " Nota Fiscal");
                    CriaEspecieDoc("756", "24", "DD", " Documento de Dívida");
                    // Sigla and text are split differently in this row: the sigla is "Cédula",
                    // stored as "CÉDULA", and the text is " de Produto Rural".
                    CriaEspecieDoc("756", "25", "Cédula", " de Produto Rural");
                    CriaEspecieDoc("756", "32", "BDP", " Boleto de Proposta");
                    CriaEspecieDoc("756", "99", "Outros", " Outros");
                    break;
                // Numbers follow the "237" list, with "30" added for BDP, where bank "756" uses
                // "32".
                case "084":
                    CriaEspecieDoc("084", "01", "DM", "Duplicata Mercantil");
                    CriaEspecieDoc("084", "02", "NP", "Nota Promissória");
                    CriaEspecieDoc("084", "03", "NS", "Nota de Seguro");
                    CriaEspecieDoc("084", "04", "CS", "Cobrança Seriada");
                    CriaEspecieDoc("084", "05", "REC", "Recibo");
                    CriaEspecieDoc("084", "10", "LC", "Letras de Câmbio");
                    CriaEspecieDoc("084", "11", "ND", "Nota de Débito");
                    CriaEspecieDoc("084", "12", "DS", "Duplicata de Serviço");
                    CriaEspecieDoc("084", "30", "BDP", "Boleto de Proposta");
                    break;

            }
        }
        /// <summary>
        /// Adds the tip rows to dtDicas, creating the codigo and descricao columns only when the
        /// table has none. It is public and does not clear rows, so each call appends another "01"
        /// row; PesquisaDica still returns the first.
        /// </summary>
        public void CriaDicas()
        {
            if (dtDicas.Columns.Count == 0)
            {
                dtDicas.Columns.Add("codigo", typeof(string));
                dtDicas.Columns.Add("descricao", typeof(string));
            }

            // The single tip, under code "01", is added whatever bank the constructor received.
            CriaLinhaDica("01", "O BRADESCO NÃO POSSUI CAMPO ESPECÍFICO PARA O PROTESTO, QUANDO POSSUI INSTRUÇÃO DE PROTESTO, NÃO É POSSÍVEL UTILIZAR OUTRAS INSTRUÇÕES");



        }

        /// <summary>
        /// Appends one tip row. The columns must already exist, and CriaDicas creates them before
        /// its first call here.
        /// </summary>
        private void CriaLinhaDica(string codigo, string descricao)
        {
            DataRow dr = dtDicas.NewRow();
            dr["codigo"] = codigo;
            dr["descricao"] = descricao;
            dtDicas.Rows.Add(dr);
        }

        /// <summary>
        /// Returns the description of the first tip whose codigo equals the argument. It returns ""
        /// when no tip matches or when codigo is null, since null becomes "" and no tip has an
        /// empty code. Unlike RetornaSigla, the text is returned without trimming.
        /// </summary>
        public string PesquisaDica(string codigo)
        {
            DataView dv = new DataView(dtDicas);
            // Quotes are doubled as in RetornaSigla, so a code containing an apostrophe is matched
            // literally instead of ending the filter string.
            dv.RowFilter = "codigo = '" + (codigo ?? "").Replace("'", "''") + "'";
            if (dv.ToTable().Rows.Count > 0)
                return dv.ToTable().Rows[0]["descricao"].ToString();
            else
                return "";
        }

        /// <summary>
        /// For bank "237", sets the protest day bounds on restricoes to a minimum of 7 and a
        /// maximum of 30. Other banks leave restricoes unchanged.
        /// </summary>
        private void PreecheRestricoes(string banco)
        {
            switch (banco)
            {
                case "237":
                    restricoes.Qtd_dias_minimo_protesto = 7;
                    restricoes.Qtd_dias_maximo_protesto = 30;
                    break;
            }




        }






    }


}
