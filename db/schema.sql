-- Welralio: tabelas lidas e gravadas pelo programa (PostgreSQL)
-- O programa grava datas como dd/MM/yyyy: o banco usa DateStyle 'ISO, DMY' (ver cria_banco.sh)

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
    cobranca int4, conta_banco_id int4, vencimento int4, faturamento int4, transportadora int4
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
    empresa_id int4, titulo int4, situacao boolean, saldo numeric, vencimento date
);

CREATE TABLE caixa_movimento (
    record_id serial PRIMARY KEY,
    empresa_id int4, titulo int4, diversos_id int4
);

CREATE TABLE logs (
    record_id serial PRIMARY KEY,
    comando varchar(20), data_hora timestamp, usuario varchar(30), tabela varchar(60), id_tabela int4,
    maquina varchar(60), empresa_id int4, formulario varchar(30), dados_linha text, campo_principal text,
    campos_alterados text
);

CREATE TABLE pais (record_id int4 PRIMARY KEY, nome varchar(60));
CREATE TABLE estados (record_id int4 PRIMARY KEY, uf varchar(2), nome_estado varchar(60), pais_id int4);
CREATE TABLE cidades (record_id serial PRIMARY KEY, nome_cidade varchar(60), estado_id int4);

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
