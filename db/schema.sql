-- Welralio: tabelas lidas e gravadas pelo programa (PostgreSQL)
-- O programa grava datas como dd/MM/yyyy: o servidor usa DateStyle 'ISO, DMY' (ver cria_banco.sh)

CREATE TABLE diversos (
    record_id serial PRIMARY KEY,
    nome varchar(100), cgc_cic varchar(18), razao int4, data timestamp, status boolean,
    atividade_id int4, tipo_cliente int4, matriz int4, classificacao boolean
);

CREATE TABLE diversos_enderecos (
    record_id serial PRIMARY KEY,
    empresa_id int4, item int4, tipo_endereco int4, cep varchar(9), endereco varchar(100),
    numero_imovel varchar(20), complemento varchar(60), bairro varchar(60), cidade varchar(60), estado varchar(30)
);

CREATE TABLE diversos_contatos (
    record_id serial PRIMARY KEY,
    empresa_id int4, tipo int4, local int4, descricao varchar(100), complemento varchar(100)
);

CREATE TABLE diversos_juridica (
    record_id serial PRIMARY KEY,
    empresa_id int4, matriz_id int4, matriz_filial int4, tipo_empresa int4, nome_fantasia varchar(100),
    inscricao_estadual varchar(20), inscricao_municipal varchar(20), suframa varchar(20), cnae_fiscal varchar(10)
);

CREATE TABLE empresa_clientes (
    record_id serial PRIMARY KEY,
    empresa_id int4, cliente_id int4, tipo_cadastro int4, status boolean, data timestamp,
    situacao_cliente boolean, contratado boolean, data_implantacao timestamp, acesso_pweb boolean DEFAULT false,
    usuario_web varchar(30), plano_pagamento int4, tabela int4, cfo varchar(10),
    txa_mensal_desconto numeric, observacao text, curva_abc varchar(1), auxiliar int4, bloqueio boolean,
    motivo_bloqueio text, id_departamento int4, transportadora_id int4, observacao2 text, calcula_impostos int4,
    emite_nota boolean, redespacho int4, nro_dias_protesto int4, codigo_protesto int4, txa_mensal_juro numeric,
    codigo_desconto int4, codigo_juro int4, bloqueado_web boolean, endereco_nota int4, itens int4, iss numeric,
    regime boolean, desconto numeric, comissao_vendedor numeric, limite_credito numeric, numero int4, entrega int4,
    cobranca int4, conta_banco_id int4, vencimento int4, faturamento int4, transportadora int4,
    cod_dias_baixa int4, dias_baixa int4
);

CREATE TABLE empresa_senhas (
    record_id serial PRIMARY KEY,
    empresa_id int4, usuario varchar(30), senha varchar(30), tipo_usuario int4, foto bytea, duracao int4,
    ultimo_acesso timestamp, dados_adicionais text, data timestamp, tipo_senha int4
);

CREATE TABLE empresa_parametro (
    record_id serial PRIMARY KEY,
    empresa_id int4, item int4, campo_string text, campo_valor numeric, campo_byte bytea, status boolean,
    usuario int4, grupo int4, tabela int4
);

CREATE TABLE menu_welralio (
    record_id int4 PRIMARY KEY, descricao varchar(60), status boolean, sistema int4
);

CREATE TABLE empresa_menu_welralio (
    record_id serial PRIMARY KEY,
    empresa_id int4, usuario varchar(30), menu_welralio int4, status boolean, disponivel boolean
);

CREATE TABLE menu_item (
    record_id int4 PRIMARY KEY, welralio_id int4 NOT NULL, descricao varchar(80), programa varchar(30),
    tipo int4, sistema int4, menu_pnet boolean, modulo int4
);

CREATE TABLE empresa_menu_item (
    record_id serial PRIMARY KEY,
    empresa_id int4, usuario varchar(30), menu_item int4, status boolean, disponivel boolean, welralio_id int4
);

CREATE TABLE titulos (
    record_id serial PRIMARY KEY,
    empresa_id int4, titulo int4, situacao boolean, saldo numeric, vencimento date,
    origem int4, comissao numeric, valor numeric, baixas int4, complemento text, nrocomum int4, posicao boolean, sispag boolean, sequencia_duplicata int4, numero_duplicata int4, observacao text, pedido int4, nota int4, uso int4, modelo_nota int4
);

CREATE TABLE caixa_movimento (
    record_id serial PRIMARY KEY,
    empresa_id int4, titulo int4, diversos_id int4,
    caixa_id int4, tipo int4, vencimento date, pedido int4, uso int4, banco text, agencia text, conta text, cheque text, parcela int4, parcelas int4, linha_digitavel text, codigo_barra text, juros_dia numeric, nosso_numero text, historico int4, convenio_id int4, cnpj_cic text, valor numeric, auxiliar int4, nome_conta text, hora time, nota int4, cupom int4, data timestamp, status boolean, numero int4, nrocomum int4, nome_rede text, nome_administradora text, datalimitedesconto timestamp, percentual_titulo numeric, modelo_nota int4, serie int4
);

CREATE TABLE logs (
    record_id serial PRIMARY KEY,
    comando varchar(20), data_hora timestamp, usuario varchar(30), tabela varchar(60), id_tabela int4,
    maquina varchar(60), empresa_id int4, formulario varchar(30), dados_linha text, campo_principal text,
    campos_alterados text
);

CREATE TABLE pais (record_id int4 PRIMARY KEY, nome varchar(60));
CREATE TABLE estados (record_id int4 PRIMARY KEY, uf varchar(2), nome_estado varchar(60), pais_id int4);
CREATE TABLE cidades (record_id serial PRIMARY KEY, nome_cidade varchar(60), estado_id int4, codigo_municipio int4);

-- Empresa modelo copiada pelo cadastro de teste (Me_03_00)
CREATE TABLE empresa_grade_itens (
    record_id serial PRIMARY KEY,
    empresa_id int4, numero int4, tipo int4, ativo boolean, read_write boolean, disponivel boolean, campo varchar(60)
);
CREATE TABLE plano (
    record_id serial PRIMARY KEY,
    empresa_id int4, descricao varchar(60), filho int4, sequencia int4, grupo int4
);
CREATE TABLE contas (
    record_id serial PRIMARY KEY,
    empresa_id int4, descricao varchar(60), auxiliar int4, filho int4, sub_conta int4, tipo int4, titulos int4,
    situacao boolean, grupo int4, contabil boolean, financeiro boolean, padrao boolean
);
CREATE TABLE contatitulos (
    record_id serial PRIMARY KEY,
    empresa int4, conta int4, titulos int4, tipo int4
);
CREATE TABLE empresa_pagamentos (
    record_id serial PRIMARY KEY,
    empresa_id int4, item int4, status boolean, opcao int4
);

-- Tabelas gravadas por sql_padrao1 (UpdateX)
CREATE TABLE centro_custo_m (
    record_id serial PRIMARY KEY,
    empresa_id int4, auxiliar int4, auxiliar_c int4, valor numeric, data date, nrocomum int4, tipo int4, id_pedido int4, quantidade numeric, pedido int4, nota int4, uso int4, modelo_nota int4
);

CREATE TABLE comissao (
    record_id serial PRIMARY KEY,
    empresa_id int4, pedido int4, produtos text, vendedor int4, comissao numeric, valor numeric, total numeric, nrocomum int4, tipo int4
);

CREATE TABLE contrapartida (
    record_id bigserial PRIMARY KEY,
    conta int4, contra int4, empresa_id int4, nrocomum int4
);

CREATE TABLE pedido (
    record_id bigserial PRIMARY KEY,
    empresa_id int4, uso int4, pedido int4, itens int4, cliente_id int4, situacao boolean, emissao timestamp, entrega timestamp, vendedor int4, em_uso boolean, pedido_original text, status boolean, lancamento timestamp, venda_dia int4, caixa boolean, tipo int4, destino int4, transferencia int4, transporte_id int4, possui_cupom boolean, possui_nota boolean, nrocomum int4, n_os int4, atualizou_estoque boolean, plano_pagamento_id int4, hora time, total_pedido numeric, comissao_vendedor numeric, ordem_producao text, frete_por_conta int4, valor_troco numeric
);

CREATE TABLE estoque (
    record_id serial PRIMARY KEY,
    empresa_id int4, produto_id int4, codigo text, tipo int4, icms int4, ipi int4, unidade int4, moeda int4, abc text, local text, data timestamp, st text, nome text, codigo_barra text, medida_saida int4, medida_entrada int4, marckup numeric, quantidade numeric, giro numeric, minimo numeric, maximo numeric, desconto numeric, comissao numeric, peso numeric, custo_mercadoria numeric, custo_medio numeric, custo_indireto numeric, teto numeric, r_b_icms numeric, icmsv numeric, icmsc numeric, cfo_entrada text, cfo_saida text, grade text, codigo1 text, decimaisq int4, decimaisu int4, marca text, aliquota text, prazo_vencimento int4, cf text, cf_codigo text, percentual_ipi numeric, cst_pis int4, aliquota_pis numeric, cst_cofins int4, aliquota_cofins numeric, situacao boolean, iva numeric, codigo_servico int4, caminho_image text, csosn text, cst_ipi text, gtin boolean, controla_lote boolean, web boolean, destaque boolean, descricao_detalhada text, qtd_estocagem numeric, fci text, nbs text, id_fornecedor int4, peso_liquido numeric, propriedade_estoque int4, cest text, cenq text, pauta numeric, modalidade_st int4, codigo_anp text, dados_tecnicos text, nacional boolean, aquisicao int4
);

CREATE TABLE corrente (
    record_id bigserial PRIMARY KEY,
    empresa_id int4, historico_id int4, valor numeric, data timestamp, status boolean, complemento text, caixa_id int4, auxiliar_conta int4, diversos_id int4, auxiliar_centrocusto int4, historico text, hora time, nome_conta text, lancamento timestamp, numero int4, tipo int4, numero_banco int4, cartao numeric, operacao int4, convenio_id int4, pedido int4, contra boolean, situacao boolean, titulo int4, baixa int4, nrocomum int4, nota int4, uso int4, modelo_nota int4
);

CREATE TABLE empresa_bancos (
    record_id serial PRIMARY KEY,
    empresa_id int4, banco text, agencia text, conta text, especie text, aceite text, carteira text, documento text, nosso_numero text, instrucoes text, seu_numero text, cedente text, operacao text, local text, dac_conta text, dac_banco text, cheque text, dac_agencia text, carteira_id int4, modalidade_conta int4, auxiliar int4, emite_boleto boolean
);

CREATE TABLE empresa_servicos (
    record_id serial PRIMARY KEY,
    empresa_id int4, cliente_id int4, servico text, status boolean, tipo_faturamento int4, numero_parcelas int4, data timestamp, valor numeric, corrige boolean
);

CREATE TABLE estoque_venda (
    record_id serial PRIMARY KEY,
    empresa_id int4, unidade int4, data timestamp, codigo text, tabela int4, valor numeric, data_final timestamp
);

CREATE TABLE mensagens (
    record_id serial PRIMARY KEY,
    empresa_id int4, tipo text, numero int4, sequencia int4, descricao text, modelo_nota int4
);

CREATE TABLE pedido_item (
    record_id bigserial PRIMARY KEY,
    empresa_id int4, uso int4, pedido int4, item int4, codigo text, atualizou_estoque boolean, unidade text, produto text, tipo_produto int4, status boolean, marca text, unidade_nro int4, estoque_id int4, quantidade numeric, unitario numeric, desconto numeric, teto numeric, tipo int4, operacao boolean, custo boolean, despesa numeric, decimaisq int4, decimaisu int4, tabela int4, grade text, produto_id int4, conta_despesa int4, centro_custo int4, cfo text, pis numeric, cofins numeric, imp_vii numeric, ipi numeric, n_os int4, observacao text, lotes text, icms_percentual numeric, frete numeric, receita int4, peso numeric, seguro numeric, outras_despesas numeric, impostos text, recebido boolean, iss numeric, perc_ibs_uf numeric, perc_ibs_municipio numeric, perc_cbs numeric, perc_imp_sel numeric, perc_imp_sel_especifico numeric
);

CREATE TABLE produtos_receita (
    record_id serial PRIMARY KEY,
    empresa_id int4, codigo text, componente text, unidade int4, tipo int4, quantidade numeric, custo numeric, observacao text
);

CREATE TABLE sispag (
    record_id serial PRIMARY KEY,
    empresa_id int4, nome text, vencimento timestamp, valor numeric, remessa int4, data timestamp, tipo text, modelo text, banco text, agencia text, conta text, acrescimo numeric, desconto numeric, valor_pago numeric, pendente boolean, retorno_erro boolean, baixado boolean, ocorrencia text, titulo int4, cliente_id int4, nosso_numero text, linha_digitavel text, codigo_barra text, carteira text, ag_codcedente text, codigo_barra_num text, pedido int4, nota int4, qr_code_pix text, qr_code_url text
);

-- Notas de serviço (NFS-e, modelo_nota = 12): gravadas pelo envio e pelo cancelamento (NFsePortoBelo.cs, estorno.cs);
-- CT-e (uso 11) e CT-e Simplificado (uso 37): chave, protocolo e cancelamento gravados pela SEFAZ (comunicacao_cte.cs, cte_simplificado.cs)
CREATE TABLE nota (
    record_id serial PRIMARY KEY,
    empresa_id int4, modelo_nota int4, nota int4, numero int4, status boolean, protocolo_nfe text, resposta_situacao text, motivo_erro_retorno_nfe text,
    uso int4, nfe_chave_acesso text, motivo_cancelamento text
);

CREATE TABLE nota_item (
    record_id serial PRIMARY KEY,
    empresa_id int4, uso int4, item int4, atualizou_estoque boolean, situacao_tributaria text, unidade text, produto text, cfo text, cf text, tipo_produto int4, status boolean, marca text, ncm text, unidade_nro int4, icms int4, destino int4, ipi int4, estoque_id int4, quantidade numeric, ipi_percentual numeric, icms_percentual numeric, unitario numeric, desconto numeric, operacao boolean, custo boolean, nota int4, cupom int4, codigo text, decimaisq int4, decimaisu int4, cst_pis int4, aliquota_pis numeric, cst_cofins int4, aliquota_cofins numeric, r_b_icms_per numeric, r_b_icms_valor numeric, r_b_icms_s_per numeric, r_b_icms_s_valor numeric, conta_despesa int4, centro_custo int4, cliente_id int4, codigo_servico int4, pis numeric, cofins numeric, imp_vii numeric, valor_ipi numeric, modelo_nota int4, valor_icms_st numeric, total numeric, v_icms numeric, cst_ipi text, dados_issqn text, saldo numeric, qtd_estocagem numeric, diferenca numeric, serie numeric, icms_antecipado numeric, valor_difal numeric, unid_comercial text, qtde_comercial numeric, valor_comercial numeric, cst_imp_sel text, cod_class_imp_sel text, perc_imp_sel numeric, perc_imp_sel_especifico numeric, valor_imposto_seletivo numeric, cst_ibs_cbs text, cod_class_ibs_cbs text, bc_ibs_cbs numeric, perc_ibs_uf numeric, valor_ibs_uf numeric, perc_ibs_municipio numeric, valor_ibs_municipio numeric, perc_cbs numeric, valor_cbs numeric
);

CREATE TABLE centro_custo (
    record_id serial PRIMARY KEY,
    descricao text, filho int4, grupo int4, sequencia int4, empresa_id int4, auxiliar int4, situacao int4
);

CREATE TABLE empresa_grupo (
    record_id serial PRIMARY KEY,
    empresa_id int4, descricao text, filho int4, sequencia int4, grupo int4, tipo boolean, numero int4
);

-- Lida pela impressão do pedido de venda (impressora_nao_fiscal.cs): tabela_id 25 = formas de pagamento
CREATE TABLE tabelasitens (
    record_id serial PRIMARY KEY,
    tabela_id int4, item int4, descricao text
);

-- Cálculos dos documentos: MDF-e (tipo_nota 12; percentual 3 autorizado, 2 cancelado, 4 encerrado; descricao = mdfeProc);
-- CT-e (14) e Simplificado (33): percentual 2 autorizado (descricao = cteProc), 3 cancelado
CREATE TABLE nota_calculos (
    record_id serial PRIMARY KEY,
    empresa_id int4, tipo_nota int4, numero int4, uso int4, nome_calculo text, percentual int4, descricao text
);
