-- Linhas de referência: a empresa do fornecedor (1) e os menus do sistema
INSERT INTO diversos (record_id, nome, cgc_cic, razao, data, status, atividade_id, tipo_cliente, matriz, classificacao)
VALUES (1, 'WELNOZO SISTEMAS', '00000000000191', 1, now(), true, 1, 1, 0, true);
ALTER SEQUENCE diversos_record_id_seq RESTART WITH 100001;

INSERT INTO empresa_parametro (empresa_id, item, campo_string, status) VALUES
    (1, 5, 'Versão: 5.2.24.42', true);

INSERT INTO menu_welralio (record_id, descricao, status, sistema) VALUES
    (1, 'CADASTROS', true, 0), (2, 'MOVIMENTOS', true, 0), (3, 'RELATÓRIOS', true, 0), (4, 'DIVERSOS', true, 0),
    (5, 'NOTA FISCAL', true, 0), (7, 'PESQUISA', true, 0), (56, 'EXCLUSIVO WELNOZO', true, 0);

-- modulo: 9 geral, 1 fiscal, 2 faturamento, 3 financeiro, 4 OS, 5 compras, 6 estoque, 7 almoxarifado, 8 produção;
-- tipo: 0 abre de padrao.dll (verifica_dlls)
INSERT INTO menu_item (record_id, welralio_id, descricao, programa, tipo, sistema, menu_pnet, modulo) VALUES
    (1, 1, 'SENHAS E LIBERAÇÃO DE MENUS', 'Pa_14_00', 0, 0, true, 9),
    (2, 7, 'SAIR DO SISTEMA', 'Ge_95_00', 0, 0, true, 9);

-- Empresa modelo 298595: o cadastro de teste copia dela grade, plano de contas, contas, parâmetros e pagamentos
INSERT INTO diversos (record_id, nome, cgc_cic, razao, data, status, atividade_id, tipo_cliente, matriz, classificacao)
VALUES (298595, 'EMPRESA MODELO', '00000000000272', 2, now(), true, 1, 1, 0, true),
       (233, 'CONSUMIDOR FINAL', '00000000000353', 1, now(), true, 1, 1, 0, true);
INSERT INTO empresa_grade_itens (empresa_id, numero, tipo, ativo, read_write, disponivel, campo) VALUES
    (298595, 1, 1, true, true, true, 'codigo'), (298595, 2, 1, true, true, true, 'descricao');
INSERT INTO plano (record_id, empresa_id, descricao, filho, sequencia, grupo) VALUES
    (1, 298595, 'RECEITAS', 0, 1, 1), (2, 298595, 'VENDAS', 1, 2, 1), (3, 298595, 'DESPESAS', 0, 3, 2);
ALTER SEQUENCE plano_record_id_seq RESTART WITH 101;
INSERT INTO contas (empresa_id, descricao, auxiliar, filho, sub_conta, tipo, titulos, situacao, grupo, contabil, financeiro, padrao) VALUES
    (298595, 'VENDAS A VISTA', 0, 2, 0, 1, 1, true, 1, false, true, true),
    (298595, 'DESPESAS GERAIS', 0, 3, 0, 2, 2, true, 2, false, true, false);
INSERT INTO contatitulos (empresa, conta, titulos, tipo) VALUES (298595, 1, 1, 1);
INSERT INTO empresa_pagamentos (empresa_id, item, status, opcao) VALUES (298595, 1, true, 1), (298595, 2, true, 2);
INSERT INTO empresa_parametro (empresa_id, item, campo_valor, campo_string, status, usuario, grupo, tabela) VALUES
    (298595, 4, 0, '', false, 0, 0, 0), (298595, 9, 0, '', true, 0, 0, 0), (298595, 11, 0, '', true, 0, 0, 0),
    (298595, 15, 0, '', true, 0, 0, 0), (298595, 22, 0, '', true, 0, 0, 0), (298595, 39, 0, '', true, 0, 0, 0),
    (298595, 48, 0, '', false, 0, 0, 0), (298595, 77, 0, '', false, 0, 0, 0);

INSERT INTO pais (record_id, nome) VALUES (1058, 'BRASIL');
INSERT INTO estados (record_id, uf, nome_estado, pais_id) VALUES
    (35, 'SP', 'SÃO PAULO', 1058), (42, 'SC', 'SANTA CATARINA', 1058), (41, 'PR', 'PARANÁ', 1058), (33, 'RJ', 'RIO DE JANEIRO', 1058);
INSERT INTO cidades (nome_cidade, estado_id, codigo_municipio) VALUES
    ('SAO PAULO', 35, 3550308), ('CAMPINAS', 35, 3509502), ('PORTO BELO', 42, 4213500), ('FLORIANOPOLIS', 42, 4205407),
    ('CURITIBA', 41, 4106902), ('RIO DE JANEIRO', 33, 3304557);
