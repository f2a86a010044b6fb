/*
 * Carries a flat, mutable set of settings whose property names point to invoice, tax, printing and
 * financial options, plus references to a DataSet1, a DataTable, a DataRow and a string array.
 * Every member is a plain get/set pair with no validation, conversion or change notification, so
 * whatever a caller assigns is exactly what later readers get back. Unset members keep the C#
 * defaults: 0 for numbers, false for flags, and null for strings, arrays and data objects. The
 * only behaviour is ShallowCopy, which makes the value members independent but leaves the copy
 * sharing every referenced object with the original.
 */
using dataset;
//using Welralio.Apoio;
//using Welralio.objetos;
//using padrao.Funcoes;
using System.Data;
using System.Data.Common;

//using Welralio.padrao;

namespace Welralio.classes
{
    /// <summary>
    /// There is no constructor, so a new instance starts with every member at its default and must
    /// be filled in by the caller; nothing here marks which members are required, and
    /// CarregouConfigCompleto is never set by this class itself.
    /// </summary>
    public class ConfiguracoesNFe
    {

        /// <summary>
        /// Auto-properties like this one behave exactly like the field-backed properties further
        /// down: both start as null and accept any value, including an empty string.
        /// </summary>
        public string nome_configuracao { get; set; }
        /// <summary>
        /// Kept as free text, so no version format is checked when it is assigned.
        /// </summary>
        public string VersaoXML { get; set; }

        /// <summary>
        /// Stored as a long while Conta_Debito_vendas is an int, so a number above 2,147,483,647
        /// fits here but cannot be moved into the debit property without a cast that can overflow.
        /// </summary>
        public long Conta_Credito_vendas { get; set; }

        /// <summary>
        /// The name is stored apart from the account number, so assigning Conta_Credito_vendas does
        /// not update this text; callers must keep the pair in step.
        /// </summary>
        public string Nome_Conta_Credito { get; set; }

        public int Conta_Debito_vendas { get; set; }

        public string Nome_Conta_Debito { get; set; }

        /// <summary>
        /// Paired with Nome_conta_caixa in the same loose way as the credit and debit accounts;
        /// nothing links the number to its name.
        /// </summary>
        public long Conta_caixa { get; set; }

        public string Nome_conta_caixa { get; set; }

        /// <summary>
        /// Held as a raw int code with no enumeration or range check, so any value, including
        /// negatives, is accepted.
        /// </summary>
        public int FormaPagto { get; set; }

        /// <summary>
        /// Private backing field; the setter below only assigns, so the property behaves the same
        /// as an auto-property and no other code runs on a change.
        /// </summary>
        int ambiente_nota;
        public int Ambiente_nota
        {
            get { return ambiente_nota; }
            set
            {
                ambiente_nota = value;
            }
        }
        int tipo_regime;
        public int Tipo_regime
        {
            get { return tipo_regime; }
            set
            {
                tipo_regime = value;
            }
        }
        /// <summary>
        /// A string rather than a number, so leading zeros and letters are kept; a caller that
        /// needs a numeric series must parse it and handle a failed parse.
        /// </summary>
        string serie_nota;
        public string Serie_nota
        {
            get { return serie_nota; }
            set
            {
                serie_nota = value;
            }
        }

        /// <summary>
        /// Kept apart from Serie_nota, so the two series can hold different values and changing one
        /// leaves the other untouched.
        /// </summary>
        string serie_nfce;
        public string Serie_nfce
        {
            get { return serie_nfce; }
            set
            {
                serie_nfce = value;
            }
        }
        /// <summary>
        /// Stored as text exactly as given; no length or format check is made.
        /// </summary>
        string cfop_padrao;
        public string Cfop_padrao
        {
            get { return cfop_padrao; }
            set
            {
                cfop_padrao = value;
            }
        }
        int orientacao;
        public int Orientacao
        {
            get { return orientacao; }
            set
            {
                orientacao = value;
            }
        }

        bool imprime_val_comercial;
        public bool Imprime_val_comercial
        {
            get { return imprime_val_comercial; }
            set
            {
                imprime_val_comercial = value;
            }
        }
        bool monitoracao;
        public bool Monitoracao
        {
            get { return monitoracao; }
            set
            {
                monitoracao = value;
            }
        }
        bool gera_financeiro;
        public bool Gera_financeiro
        {
            get { return gera_financeiro; }
            set
            {
                gera_financeiro = value;
            }
        }
        /// <summary>
        /// An int setting that is not linked to the string tipo_transmissao near the end of the
        /// class; the two can disagree.
        /// </summary>
        int transmissao_nfce;
        public int Transmissao_Nfce
        {
            get { return transmissao_nfce; }
            set
            {
                transmissao_nfce = value;
            }
        }

        int presencao_consumidor;
        public int Presencao_consumidor
        {
            get { return presencao_consumidor; }
            set
            {
                presencao_consumidor = value;
            }
        }

        bool imprimir_vencimentos;
        public bool Imprimir_vencimentos
        {
            get { return imprimir_vencimentos; }
            set
            {
                imprimir_vencimentos = value;
            }
        }

        bool salvar_pdf_nfe;
        public bool Salvar_pdf_nfe
        {
            get { return salvar_pdf_nfe; }
            set
            {
                salvar_pdf_nfe = value;
            }
        }
        /// <summary>
        /// An int, unlike the bool flags around it, so it can hold more than two states.
        /// </summary>
        int possui_permissao;
        public int Possui_permissao
        {
            get { return possui_permissao; }
            set
            {
                possui_permissao = value;
            }
        }
        /// <summary>
        /// A double, while the ISSQN, INSS, IRRF and CSLL percentages are decimal; C# has no
        /// implicit conversion between the two, so mixing them in arithmetic needs an explicit
        /// cast.
        /// </summary>
        double aliquota_icms_permissao;
        public double Aliquota_icms_permissao
        {
            get { return aliquota_icms_permissao; }
            set
            {
                aliquota_icms_permissao = value;
            }
        }

        /// <summary>
        /// Calcula_IPI, Calcula_ICMS, Calcula_ISSQN and Calcula_substituicao are ints rather than
        /// bools, so each can carry more than an on/off state.
        /// </summary>
        int calcula_IPI;
        public int Calcula_IPI
        {
            get { return calcula_IPI; }
            set
            {
                calcula_IPI = value;
            }
        }
        int calcula_ICMS;
        public int Calcula_ICMS
        {
            get { return calcula_ICMS; }
            set
            {
                calcula_ICMS = value;
            }
        }
        int calcula_ISSQN;
        public int Calcula_ISSQN
        {
            get { return calcula_ISSQN; }
            set
            {
                calcula_ISSQN = value;
            }
        }
        /// <summary>
        /// Decimal with no scale enforced: both 5 and 0.05 are stored as given, so readers must
        /// agree on which form is meant.
        /// </summary>
        decimal percentual_issqn;
        public decimal Percentual_issqn
        {
            get { return percentual_issqn; }
            set
            {
                percentual_issqn = value;
            }
        }

        int calcula_substituicao;
        public int Calcula_substituicao
        {
            get { return calcula_substituicao; }
            set
            {
                calcula_substituicao = value;
            }
        }

        /// <summary>
        /// Null by default, so readers should allow for a missing message as well as an empty one.
        /// </summary>
        string msg_padrao;
        public string Msg_padrao
        {
            get { return msg_padrao; }
            set
            {
                msg_padrao = value;
            }
        }

        string msg_fisco;
        public string Msg_fisco
        {
            get { return msg_fisco; }
            set
            {
                msg_fisco = value;
            }
        }

        bool imprime_msg_cliente;
        public bool Imprime_msg_cliente
        {
            get
            {
                return imprime_msg_cliente;
            }
            set
            {
                imprime_msg_cliente = value;
            }
        }

        bool nao_imprime_msg_cfop;
        public bool Nao_imprime_msg_cfop
        {
            get
            {
                return nao_imprime_msg_cfop;
            }
            set
            {
                nao_imprime_msg_cfop = value;
            }
        }

        bool imprime_endereco_entrega;
        public bool Imprime_endereco_entrega
        {
            get
            {
                return imprime_endereco_entrega;
            }
            set
            {
                imprime_endereco_entrega = value;
            }
        }

        /// <summary>
        /// The field is imprime_pedidos_agrupados while the property is spelled
        /// Imprime_pedidos_Agrupapados; searches for either name need the exact spelling.
        /// </summary>
        bool imprime_pedidos_agrupados;
        public bool Imprime_pedidos_Agrupapados
        {
            get
            {
                return imprime_pedidos_agrupados;
            }
            set
            {
                imprime_pedidos_agrupados = value;
            }
        }

        /// <summary>
        /// The backing field name differs from the property name Imprime_enderecos_dadosAdicionais,
        /// and the flag is separate from Imprime_endereco_entrega above.
        /// </summary>
        bool imprime_endereco_entrega_dadosAdic;
        public bool Imprime_enderecos_dadosAdicionais
        {
            get
            {
                return imprime_endereco_entrega_dadosAdic;
            }
            set
            {
                imprime_endereco_entrega_dadosAdic = value;
            }
        }

        bool imprimir_fci_dados_adicionais;
        public bool Imprimir_fci_dados_adicionais
        {
            get { return imprimir_fci_dados_adicionais; }
            set
            {
                imprimir_fci_dados_adicionais = value;
            }
        }

        int config_financ;
        public int Config_financ
        {
            get { return config_financ; }
            set
            {
                config_financ = value;
            }
        }

        /// <summary>
        /// An auto-property placed among field-backed ones; it works the same way and defaults to
        /// false.
        /// </summary>
        public bool MostrarCupom
        {
            get;
            set;
        }

        int tipo_plano_pagamento;
        public int Tipo_plano_pagamento
        {
            get
            {
                return tipo_plano_pagamento;
            }
            set
            {
                tipo_plano_pagamento = value;
            }
        }

        /// <summary>
        /// No check limits the value to a day of the month, so 0 (the default), 31 or a negative
        /// number are all stored unchanged.
        /// </summary>
        int dia_fixo_plano;
        public int Dia_fixo_plano
        {
            get
            {
                return dia_fixo_plano;
            }
            set
            {
                dia_fixo_plano = value;
            }
        }

        bool possui_log;
        public bool Possui_log
        {
            get
            {
                return possui_log;
            }
            set
            {
                possui_log = value;
            }
        }

        /// <summary>
        /// Holds a reference to a DataRow; ShallowCopy shares this same row, so a column edited
        /// through a copy is also changed in the original.
        /// </summary>
        DataRow logoTipoDanfe;
        public DataRow LogoTipoDanfe
        {
            get { return logoTipoDanfe; }
            set
            {
                logoTipoDanfe = value;
            }
        }


        /// <summary>
        /// A plain int with no increment logic here; whatever counter value a caller assigns is
        /// kept.
        /// </summary>
        int sequencia_NFeScan;
        public int Sequencia_NFeScan
        {
            get { return sequencia_NFeScan; }
            set
            {
                sequencia_NFeScan = value;
            }
        }
        bool possui_nfe_importacao;
        public bool Possui_nfe_importacao
        {
            get
            {
                return possui_nfe_importacao;
            }
            set
            {
                possui_nfe_importacao = value;
            }
        }

        /// <summary>
        /// Setting this flag does not change PercICMSPessoaFisica; the two are assigned and read
        /// independently.
        /// </summary>
        bool definirICMSPessoaFisica;
        public bool DefinirICMSPessoaFisica
        {
            get
            {
                return definirICMSPessoaFisica;
            }
            set
            {
                definirICMSPessoaFisica = value;
            }
        }

        double percICMSPessoaFisica;
        public double PercICMSPessoaFisica
        {
            get
            {
                return percICMSPessoaFisica;
            }
            set
            {
                percICMSPessoaFisica = value;
            }
        }

        /// <summary>
        /// The DataSet1 is held by reference, so every copy made by ShallowCopy and the original
        /// point to the same data.
        /// </summary>
        DataSet1 dsConfig;
        public DataSet1 DsConfig
        {
            get
            {
                return dsConfig;
            }
            set
            {
                dsConfig = value;
            }
        }

        bool adicionarBaseICMSIPI;
        public bool AdicionarBaseICMSIPI
        {
            get { return adicionarBaseICMSIPI; }
            set
            {
                adicionarBaseICMSIPI = value;
            }
        }

        int modeloNota;
        public int ModeloNota
        {
            get { return modeloNota; }
            set
            {
                modeloNota = value;
            }
        }

        bool utilizarCNAE_MT;
        public bool UtilizarCNAE_MT
        {
            get { return utilizarCNAE_MT; }
            set
            {
                utilizarCNAE_MT = value;
            }
        }

        /// <summary>
        /// Number and description of this account, like the other account pairs, are stored
        /// separately and not kept in step.
        /// </summary>
        long contaCrediarioNumero;
        public long ContaCrediarioNumero
        {
            get { return contaCrediarioNumero; }
            set
            {
                contaCrediarioNumero = value;
            }
        }

        string contaCrediarioDescricao;
        public string ContaCrediarioDescricao
        {
            get { return contaCrediarioDescricao; }
            set
            {
                contaCrediarioDescricao = value;
            }
        }

        /// <summary>
        /// No range check: a negative or very large count of decimal places is stored unchanged,
        /// and any code using it for rounding receives it as is.
        /// </summary>
        int casas_decimais_quantidade;
        public int Casas_decimais_quantidade
        {
            get { return casas_decimais_quantidade; }
            set
            {
                casas_decimais_quantidade = value;
            }
        }

        int casas_decimais_unitario;
        public int Casas_decimais_unitario
        {
            get { return casas_decimais_unitario; }
            set
            {
                casas_decimais_unitario = value;
            }
        }

        bool bloqueiaBackupXML;
        public bool BloqueiaBackupXML
        {
            get { return bloqueiaBackupXML; }
            set
            {
                bloqueiaBackupXML = value;
            }
        }

        bool enviar_xml_pdf;
        public bool Enviar_xml_pdf
        {
            get { return enviar_xml_pdf; }
            set
            {
                enviar_xml_pdf = value;
            }
        }

        string tipo_endereco_padrao;
        public string Tipo_endereco_padrao
        {
            get { return tipo_endereco_padrao; }
            set
            {
                tipo_endereco_padrao = value;
            }
        }

        /// <summary>
        /// The field is named Exigibilidade_ISSQN and its property Exigibilidade_ISSQN1, the
        /// reverse of the usual field/property naming, so take care not to confuse them.
        /// </summary>
        int Exigibilidade_ISSQN;
        public int Exigibilidade_ISSQN1
        {
            get { return Exigibilidade_ISSQN; }
            set
            {
                Exigibilidade_ISSQN = value;
            }
        }

        int incentivo_fiscal_ISSQN;
        public int Incentivo_fiscal_ISSQN
        {
            get { return incentivo_fiscal_ISSQN; }
            set
            {
                incentivo_fiscal_ISSQN = value;
            }
        }

        /// <summary>
        /// The field ISS_retido and the property ISS_Retido differ only in the case of one letter;
        /// C# treats them as separate members.
        /// </summary>
        int ISS_retido;
        public int ISS_Retido
        {
            get { return ISS_retido; }
            set
            {
                ISS_retido = value;
            }
        }
        /// <summary>
        /// CalculaINSS, CalculaIRRF and CalculaCSLL are bools, unlike the int Calcula_* members,
        /// and none of them changes its matching percentage.
        /// </summary>
        bool calculaINSS;
        public bool CalculaINSS
        {
            get { return calculaINSS; }
            set
            {
                calculaINSS = value;
            }
        }
        bool calculaIRRF;
        public bool CalculaIRRF
        {
            get { return calculaIRRF; }
            set
            {
                calculaIRRF = value;
            }
        }
        bool calculaCSLL;
        public bool CalculaCSLL
        {
            get { return calculaCSLL; }
            set
            {
                calculaCSLL = value;
            }
        }
        /// <summary>
        /// Like Percentual_issqn, these percentages are decimals kept exactly as assigned, with no
        /// scale or range enforced.
        /// </summary>
        decimal percentualINSS;
        public decimal PercentualINSS
        {
            get { return percentualINSS; }
            set
            {
                percentualINSS = value;
            }
        }
        decimal percentualIRRF;
        public decimal PercentualIRRF
        {
            get { return percentualIRRF; }
            set
            {
                percentualIRRF = value;
            }
        }
        decimal percentualCSLL;
        public decimal PercentualCSLL
        {
            get { return percentualCSLL; }
            set
            {
                percentualCSLL = value;
            }
        }

        int cRegTribISSQN;
        public int CRegTribISSQN
        {
            get { return cRegTribISSQN; }
            set
            {
                cRegTribISSQN = value;
            }
        }

        /// <summary>
        /// CalculaIBS, CalculaCBS and CalculaIS are int auto-properties starting at 0 and accept
        /// any integer.
        /// </summary>
        public int CalculaIBS { get; set; }

        public int CalculaCBS { get; set; }

        public int CalculaIS { get; set; }

        /// <summary>
        /// The setter keeps the caller's array itself, so later changes to that array's elements by
        /// the caller show up here, and ShallowCopy shares it too; it is null until assigned.
        /// </summary>
        string[] lista_autorizadaXML;
        public string[] Lista_autorizadaXML
        {
            get { return lista_autorizadaXML; }
            set
            {
                lista_autorizadaXML = value;
            }
        }

        bool espelhar_CFOP;

        public bool Espelhar_CFOP
        {
            get { return espelhar_CFOP; }
            set
            {
                espelhar_CFOP = value;
            }
        }

        bool imprimir_data_saida;

        public bool Imprimir_data_saida
        {
            get { return imprimir_data_saida; }
            set
            {
                imprimir_data_saida = value;
            }
        }

        bool endereco_entrega_xml;

        public bool Endereco_entrega_xml
        {
            get { return endereco_entrega_xml; }
            set
            {
                endereco_entrega_xml = value;
            }
        }

        bool endereco_retirada_xml;

        public bool Endereco_retirada_xml
        {
            get { return endereco_retirada_xml; }
            set
            {
                endereco_retirada_xml = value;
            }
        }

        /// <summary>
        /// Shared by reference with any ShallowCopy result, like DsConfig and LogoTipoDanfe.
        /// </summary>
        DataTable dtConfiguracoes;
        public DataTable DtConfiguracoes
        {
            get { return dtConfiguracoes; }
            set
            {
                dtConfiguracoes = value;
            }
        }
        //Manter esse método

        public ConfiguracoesNFe ShallowCopy()
        {
            // MemberwiseClone copies every field, including the hidden fields behind
            // auto-properties: numbers, flags and decimals become independent, and strings stay
            // shared but are immutable, so reassigning one on the copy leaves the original alone.
            // DsConfig, DtConfiguracoes, LogoTipoDanfe and Lista_autorizadaXML point to the very
            // same objects in both; for example copy.Serie_nota = "2" keeps the original's series,
            // but copy.Lista_autorizadaXML[0] = "x" changes the original's array as well.
            return (ConfiguracoesNFe)this.MemberwiseClone();
        }

        /// <summary>
        /// An int code with no check on which values are valid.
        /// </summary>
        int tipoMontaParcela;
        public int TipoMontaParcela
        {
            get { return tipoMontaParcela; }
            set
            {
                tipoMontaParcela = value;
            }
        }

        /// <summary>
        /// Indica se está retornando todos os dados necessários para configurar uma nota.
        /// </summary>
        public bool CarregouConfigCompleto { get; set; }

        /// <summary>
        /// Email do contador obtido do Database
        /// </summary>
        public string Email_contador { get; set; }

        /// <summary>
        /// Natureza da operação relacionada ao ISSQN do XML
        /// </summary>
        public string NatOpISSQN { get; set; }

        /// <summary>
        /// Each of the five SomaDesp flags is stored on its own; setting one never changes another.
        /// </summary>
        public bool SomaDespIPI { get; set; }

        public bool SomaDespICMS { get; set; }

        public bool SomaDespPIS { get; set; }

        public bool SomaDespCOFINS { get; set; }

        public bool SomaDespSubst { get; set; }

        /// <summary>
        /// The five SubDesc flags likewise stand alone and all default to false.
        /// </summary>
        public bool SubDescIPI { get; set; }

        public bool SubDescICMS { get; set; }

        public bool SubDescPIS { get; set; }

        public bool SubDescCOFINS { get; set; }

        public bool SubDescSubst { get; set; }

        /// <summary>
        /// These two flags start with a lowercase letter, unlike most members, so name lookups must
        /// match that exact case.
        /// </summary>
        public bool subICMSBasePIS { get; set; }

        public bool subICMSBaseCOFINS { get; set; }

        /// <summary>
        /// Ints like the other Calcula members, defaulting to 0.
        /// </summary>
        public int CalculaPIS { get; set; }

        public int CalculaCOFINS { get; set; }

        /// <summary>
        /// Null until assigned; no length or format is enforced.
        /// </summary>
        public string CodigoSegurancaConsumidor { get; set; }

        /// <summary>
        /// Defaults to false, so an instance that never sets it keeps the non-skipping behaviour
        /// that its readers apply for false.
        /// </summary>
        public bool naoEstornarPedido { get; set; }

        /// <summary>
        /// A string, separate from the int Transmissao_Nfce; nothing keeps the two in agreement.
        /// </summary>
        public string tipo_transmissao { get; set; }

        /// <summary>
        /// A private backing field behind a setter that only assigns, so VersaoQrcode holds any
        /// string, null by default.
        /// </summary>
        private string versaoQrcode;

        public string VersaoQrcode
        {
            get { return versaoQrcode; }
            set
            {
                versaoQrcode = value;
            }
        }
    }
}
