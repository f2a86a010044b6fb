/*
 * Declares typed tables built from TabelaTipada, each passing its table name and a "name:type"
 * column list to the base constructor. They are nested inside partial DataSet classes, or placed
 * in dataset.dtsN namespaces, so that existing qualified names resolve. Empty TableAdapterManager
 * classes exist only so that imported namespaces are defined. Every list includes record_id, which
 * the base constructor turns into the negative auto-number. A column with no ":type" would make
 * construction throw IndexOutOfRangeException, and a repeated name would throw
 * DuplicateNameException.
 */
using System.Data;
using dataset;

// Tabelas tipadas gravadas por Welralio.classes.sql_padrao1: só as colunas que o código lê, com os tipos que ele usa.
// As tabelas escritas como dataset.dtsN.X (dentro de Welralio.classes) ficam em Welralio.dataset;
// as importadas por "using dataset.dtsN;" ficam nos namespaces dataset.dtsN.
namespace Welralio.dataset
{
    public partial class dts1 : DataSet
    {
        public partial class caixa_movimentoDataTable : TabelaTipada
        {
            /// <summary>
            /// vencimento uses d and data uses ts, both DateTime in TabelaTipada; hora is TimeSpan;
            /// juros_dia, valor and percentual_titulo are decimal.
            /// </summary>
            public caixa_movimentoDataTable() : base("caixa_movimento", "record_id:i, caixa_id:i, tipo:i, vencimento:d, pedido:i, uso:i, banco:t, agencia:t, conta:t, cheque:t, parcela:i, parcelas:i, linha_digitavel:t, codigo_barra:t, juros_dia:n, nosso_numero:t, historico:i, convenio_id:i, cnpj_cic:t, valor:n, auxiliar:i, diversos_id:i, nome_conta:t, hora:tm, nota:i, cupom:i, data:ts, status:b, numero:i, nrocomum:i, empresa_id:i, titulo:i, nome_rede:t, nome_administradora:t, datalimitedesconto:ts, percentual_titulo:n, modelo_nota:i, serie:i") { }
        }
        public partial class centro_custoDataTable : TabelaTipada
        {
            /// <summary>
            /// Every column except descricao is Int32.
            /// </summary>
            public centro_custoDataTable() : base("centro_custo", "record_id:i, descricao:t, filho:i, grupo:i, sequencia:i, empresa_id:i, auxiliar:i, situacao:i") { }
        }
        public partial class centro_custo_mDataTable : TabelaTipada
        {
            /// <summary>
            /// data uses d, which maps to DateTime the same as ts; valor and quantidade are
            /// decimal.
            /// </summary>
            public centro_custo_mDataTable() : base("centro_custo_m", "record_id:i, empresa_id:i, auxiliar:i, auxiliar_c:i, valor:n, data:d, nrocomum:i, tipo:i, id_pedido:i, quantidade:n, pedido:i, nota:i, uso:i, modelo_nota:i") { }
        }
        public partial class comissaoDataTable : TabelaTipada
        {
            /// <summary>
            /// produtos is text; comissao, valor and total are decimal.
            /// </summary>
            public comissaoDataTable() : base("comissao", "record_id:i, empresa_id:i, pedido:i, produtos:t, vendedor:i, comissao:n, valor:n, total:n, nrocomum:i, tipo:i") { }
        }
        public partial class contrapartidaDataTable : TabelaTipada
        {
            /// <summary>
            /// record_id is Int64 here, so the negative auto-numbering runs on long values.
            /// </summary>
            public contrapartidaDataTable() : base("contrapartida", "record_id:l, conta:i, contra:i, empresa_id:i, nrocomum:i") { }
        }
    }

    public partial class dts2 : DataSet
    {
        public partial class empresa_clientesDataTable : TabelaTipada
        {
            /// <summary>
            /// Flags such as status, emite_nota, regime and bloqueio are boolean; limite_credito,
            /// desconto, iss and the monthly rates are decimal.
            /// </summary>
            public empresa_clientesDataTable() : base("empresa_clientes", "record_id:i, empresa_id:i, cliente_id:i, tipo_cadastro:i, status:b, data:ts, emite_nota:b, redespacho:i, calcula_impostos:i, cfo:t, situacao_cliente:b, transportadora:i, faturamento:i, vencimento:i, plano_pagamento:i, conta_banco_id:i, cobranca:i, entrega:i, numero:i, limite_credito:n, comissao_vendedor:n, desconto:n, regime:b, tabela:i, iss:n, itens:i, endereco_nota:i, usuario_web:t, bloqueado_web:b, codigo_juro:i, codigo_desconto:i, txa_mensal_juro:n, txa_mensal_desconto:n, codigo_protesto:i, nro_dias_protesto:i, observacao:t, curva_abc:t, auxiliar:i, bloqueio:b, motivo_bloqueio:t, id_departamento:i, transportadora_id:i, observacao2:t, cod_dias_baixa:i, dias_baixa:i") { }
        }
    }

    public partial class dts3 : DataSet
    {
        public partial class empresa_servicosDataTable : TabelaTipada
        {
            /// <summary>
            /// status and corrige are boolean, data is DateTime and valor is decimal.
            /// </summary>
            public empresa_servicosDataTable() : base("empresa_servicos", "record_id:i, empresa_id:i, cliente_id:i, servico:t, status:b, tipo_faturamento:i, numero_parcelas:i, data:ts, valor:n, corrige:b") { }
        }
        public partial class estoque_vendaDataTable : TabelaTipada
        {
            /// <summary>
            /// data and data_final are both DateTime; codigo is text.
            /// </summary>
            public estoque_vendaDataTable() : base("estoque_venda", "record_id:i, empresa_id:i, unidade:i, data:ts, codigo:t, tabela:i, valor:n, data_final:ts") { }
        }
        public partial class mensagensDataTable : TabelaTipada
        {
            /// <summary>
            /// tipo is text in this table, not Int32.
            /// </summary>
            public mensagensDataTable() : base("mensagens", "record_id:i, empresa_id:i, tipo:t, numero:i, sequencia:i, descricao:t, modelo_nota:i") { }
        }
        public partial class nota_itemDataTable : TabelaTipada
        {
            /// <summary>
            /// Tax amounts and rates are decimal. cst_ipi, cst_ibs_cbs and the classification codes
            /// are text, while cst_pis and cst_cofins are Int32 and serie is decimal.
            /// </summary>
            public nota_itemDataTable() : base("nota_item", "record_id:i, empresa_id:i, uso:i, item:i, atualizou_estoque:b, situacao_tributaria:t, unidade:t, produto:t, cfo:t, cf:t, tipo_produto:i, status:b, marca:t, ncm:t, unidade_nro:i, icms:i, destino:i, ipi:i, estoque_id:i, quantidade:n, ipi_percentual:n, icms_percentual:n, unitario:n, desconto:n, operacao:b, custo:b, nota:i, cupom:i, codigo:t, decimaisq:i, decimaisu:i, cst_pis:i, aliquota_pis:n, cst_cofins:i, aliquota_cofins:n, r_b_icms_per:n, r_b_icms_valor:n, r_b_icms_s_per:n, r_b_icms_s_valor:n, conta_despesa:i, centro_custo:i, cliente_id:i, codigo_servico:i, pis:n, cofins:n, imp_vii:n, valor_ipi:n, modelo_nota:i, valor_icms_st:n, total:n, v_icms:n, cst_ipi:t, dados_issqn:t, saldo:n, qtd_estocagem:n, diferenca:n, serie:n, icms_antecipado:n, valor_difal:n, unid_comercial:t, qtde_comercial:n, valor_comercial:n, cst_imp_sel:t, cod_class_imp_sel:t, perc_imp_sel:n, perc_imp_sel_especifico:n, valor_imposto_seletivo:n, cst_ibs_cbs:t, cod_class_ibs_cbs:t, bc_ibs_cbs:n, perc_ibs_uf:n, valor_ibs_uf:n, perc_ibs_municipio:n, valor_ibs_municipio:n, perc_cbs:n, valor_cbs:n") { }
        }
        public partial class estoqueDataTable : TabelaTipada
        {
            /// <summary>
            /// gtin is boolean, not text; csosn, cest, cenq, nbs and fci are text; quantities,
            /// costs and rates are decimal.
            /// </summary>
            public estoqueDataTable() : base("estoque", "record_id:i, empresa_id:i, produto_id:i, codigo:t, tipo:i, icms:i, ipi:i, unidade:i, moeda:i, abc:t, local:t, data:ts, st:t, nome:t, codigo_barra:t, medida_saida:i, medida_entrada:i, marckup:n, quantidade:n, giro:n, minimo:n, maximo:n, desconto:n, comissao:n, peso:n, custo_mercadoria:n, custo_medio:n, custo_indireto:n, teto:n, r_b_icms:n, icmsv:n, icmsc:n, cfo_entrada:t, cfo_saida:t, grade:t, codigo1:t, decimaisq:i, decimaisu:i, marca:t, aliquota:t, prazo_vencimento:i, cf:t, cf_codigo:t, percentual_ipi:n, cst_pis:i, aliquota_pis:n, cst_cofins:i, aliquota_cofins:n, situacao:b, iva:n, codigo_servico:i, caminho_image:t, csosn:t, cst_ipi:t, gtin:b, controla_lote:b, web:b, destaque:b, descricao_detalhada:t, qtd_estocagem:n, fci:t, nbs:t, id_fornecedor:i, peso_liquido:n, propriedade_estoque:i, cest:t, cenq:t, pauta:n, modalidade_st:i, codigo_anp:t, dados_tecnicos:t, nacional:b, aquisicao:i") { }
        }
    }

    public partial class dts4 : DataSet
    {
        public partial class pedidoDataTable : TabelaTipada
        {
            /// <summary>
            /// record_id is Int64; hora is TimeSpan; emissao, entrega and lancamento are DateTime.
            /// </summary>
            public pedidoDataTable() : base("pedido", "record_id:l, empresa_id:i, uso:i, pedido:i, itens:i, cliente_id:i, situacao:b, emissao:ts, entrega:ts, vendedor:i, em_uso:b, pedido_original:t, status:b, lancamento:ts, venda_dia:i, caixa:b, tipo:i, destino:i, transferencia:i, transporte_id:i, possui_cupom:b, possui_nota:b, nrocomum:i, n_os:i, atualizou_estoque:b, plano_pagamento_id:i, hora:tm, total_pedido:n, comissao_vendedor:n, ordem_producao:t, frete_por_conta:i") { }
        }
        public partial class titulosDataTable : TabelaTipada
        {
            /// <summary>
            /// record_id is Int64; situacao, posicao and sispag are boolean.
            /// </summary>
            public titulosDataTable() : base("titulos", "record_id:l, origem:i, vencimento:ts, saldo:n, comissao:n, empresa_id:i, valor:n, situacao:b, baixas:i, complemento:t, nrocomum:i, titulo:i, posicao:b, sispag:b, sequencia_duplicata:i, numero_duplicata:i, observacao:t, pedido:i, nota:i, uso:i, modelo_nota:i") { }
        }
        public partial class produtos_receitaDataTable : TabelaTipada
        {
            /// <summary>
            /// codigo and componente are text; quantidade and custo are decimal.
            /// </summary>
            public produtos_receitaDataTable() : base("produtos_receita", "record_id:i, empresa_id:i, codigo:t, componente:t, unidade:i, tipo:i, quantidade:n, custo:n, observacao:t") { }
        }
        public partial class sispagDataTable : TabelaTipada
        {
            /// <summary>
            /// tipo, modelo and ocorrencia are text; pendente, retorno_erro and baixado are
            /// boolean.
            /// </summary>
            public sispagDataTable() : base("sispag", "record_id:i, empresa_id:i, nome:t, vencimento:ts, valor:n, remessa:i, data:ts, tipo:t, modelo:t, banco:t, agencia:t, conta:t, acrescimo:n, desconto:n, valor_pago:n, pendente:b, retorno_erro:b, baixado:b, ocorrencia:t, titulo:i, cliente_id:i, nosso_numero:t, linha_digitavel:t, codigo_barra:t, carteira:t, ag_codcedente:t, codigo_barra_num:t") { }
        }
    }

}

// Namespaces que os arquivos importam: um namespace só existe fora do assembly se tiver um tipo
namespace Welralio.dataset.dts1TableAdapters { public class TableAdapterManager { } }
namespace Welralio.dataset.dts2TableAdapters { public class TableAdapterManager { } }
namespace Welralio.dataset.dtsbuscaTableAdapters { public class TableAdapterManager { } }

// "using dataset;" + dts3.X / dts4.X: os tipos aninhados são herdados, é a mesma tabela
namespace Welralio
{
    /// <summary>
    /// Inside namespace Welralio, dts3.X reaches the nested class inherited from
    /// Welralio.dataset.dts3, which is the same type and not a copy.
    /// </summary>
    public class dts3 : Welralio.dataset.dts3 { }
    public class dts4 : Welralio.dataset.dts4 { }
}

namespace dataset
{
    public partial class DataSet1 : DataSet { }
}

namespace dataset.dts0
{
    public partial class correnteDataTable : TabelaTipada
    {
        /// <summary>
        /// record_id is Int64; hora is TimeSpan; contra, status and situacao are boolean.
        /// </summary>
        public correnteDataTable() : base("corrente", "record_id:l, empresa_id:i, historico_id:i, valor:n, data:ts, status:b, complemento:t, caixa_id:i, auxiliar_conta:i, diversos_id:i, auxiliar_centrocusto:i, historico:t, hora:tm, nome_conta:t, lancamento:ts, numero:i, tipo:i, numero_banco:i, cartao:n, operacao:i, convenio_id:i, pedido:i, contra:b, situacao:b, titulo:i, baixa:i, nrocomum:i, nota:i, uso:i, modelo_nota:i") { }
    }
}
namespace dataset.dts1
{
    public partial class empresa_bancosDataTable : TabelaTipada
    {
        /// <summary>
        /// Apart from the id columns, carteira_id, modalidade_conta, auxiliar and emite_boleto,
        /// every column is text.
        /// </summary>
        public empresa_bancosDataTable() : base("empresa_bancos", "record_id:i, empresa_id:i, banco:t, agencia:t, conta:t, especie:t, aceite:t, carteira:t, documento:t, nosso_numero:t, instrucoes:t, seu_numero:t, cedente:t, operacao:t, local:t, dac_conta:t, dac_banco:t, cheque:t, dac_agencia:t, carteira_id:i, modalidade_conta:i, auxiliar:i, emite_boleto:b") { }
    }
}
namespace dataset.dts2
{
    public partial class empresa_grade_itensDataTable : TabelaTipada
    {
        /// <summary>
        /// ativo, read_write and disponivel are boolean; campo is text.
        /// </summary>
        public empresa_grade_itensDataTable() : base("empresa_grade_itens", "record_id:i, empresa_id:i, numero:i, tipo:i, ativo:b, read_write:b, disponivel:b, campo:t") { }
    }
    public partial class empresa_grupoDataTable : TabelaTipada
    {
        /// <summary>
        /// tipo is boolean in this table.
        /// </summary>
        public empresa_grupoDataTable() : base("empresa_grupo", "record_id:i, empresa_id:i, descricao:t, filho:i, sequencia:i, grupo:i, tipo:b, numero:i") { }
    }
}
namespace dataset.dts3
{
    public partial class empresa_parametroDataTable : TabelaTipada
    {
        /// <summary>
        /// A parameter holds both an Int32 value and a text value side by side.
        /// </summary>
        public empresa_parametroDataTable() : base("empresa_parametro", "record_id:i, empresa_id:i, item:i, campo_valor:i, campo_string:t, status:b, usuario:i, grupo:i, tabela:i") { }
    }
}
namespace dataset.dts4
{
    public partial class pedido_itemDataTable : TabelaTipada
    {
        /// <summary>
        /// record_id is Int64; lotes and impostos are text; the perc_ columns are decimal.
        /// </summary>
        public pedido_itemDataTable() : base("pedido_item", "record_id:l, empresa_id:i, uso:i, pedido:i, item:i, codigo:t, atualizou_estoque:b, unidade:t, produto:t, tipo_produto:i, status:b, marca:t, unidade_nro:i, estoque_id:i, quantidade:n, unitario:n, desconto:n, teto:n, tipo:i, operacao:b, custo:b, despesa:n, decimaisq:i, decimaisu:i, tabela:i, grade:t, produto_id:i, conta_despesa:i, centro_custo:i, cfo:t, pis:n, cofins:n, imp_vii:n, ipi:n, n_os:i, observacao:t, lotes:t, icms_percentual:n, frete:n, receita:i, peso:n, seguro:n, outras_despesas:n, impostos:t, recebido:b, iss:n, perc_ibs_uf:n, perc_ibs_municipio:n, perc_cbs:n, perc_imp_sel:n, perc_imp_sel_especifico:n") { }
    }
}
namespace dataset.dts4TableAdapters { public class TableAdapterManager { } }
namespace dataset.DataSetCTETableAdapters { public class TableAdapterManager { } }
