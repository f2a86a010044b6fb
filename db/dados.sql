-- Linhas de referência: a empresa do fornecedor (1) e os menus do sistema
INSERT INTO diversos (record_id, nome, cgc_cic, razao, data, status, atividade_id, tipo_cliente, matriz, classificacao)
VALUES (1, 'WELNOZO SISTEMAS', '00000000000191', 1, now(), true, 1, 1, 0, true);
ALTER SEQUENCE diversos_record_id_seq RESTART WITH 1001;

INSERT INTO empresa_parametro (empresa_id, item, campo_string, status) VALUES
    (1, 5, 'Versão: 5.2.24.42', true);

INSERT INTO menu_welralio (record_id, descricao, status, sistema) VALUES
    (1, 'CADASTROS', true, 0), (2, 'MOVIMENTOS', true, 0), (3, 'RELATÓRIOS', true, 0), (4, 'DIVERSOS', true, 0),
    (5, 'NOTA FISCAL', true, 0), (7, 'PESQUISA', true, 0), (56, 'EXCLUSIVO WELNOZO', true, 0);

INSERT INTO menu_item (record_id, welralio_id, descricao, programa, tipo, sistema, menu_pnet, modulo) VALUES
    (1, 1, 'SENHAS E LIBERAÇÃO DE MENUS', 'Pa_14_00', 0, 0, true, 'padrao');

INSERT INTO pais (record_id, nome) VALUES (1058, 'BRASIL');
INSERT INTO estados (record_id, uf, nome_estado, pais_id) VALUES
    (35, 'SP', 'SÃO PAULO', 1058), (42, 'SC', 'SANTA CATARINA', 1058), (41, 'PR', 'PARANÁ', 1058), (33, 'RJ', 'RIO DE JANEIRO', 1058);
INSERT INTO cidades (nome_cidade, estado_id) VALUES
    ('SAO PAULO', 35), ('CAMPINAS', 35), ('PORTO BELO', 42), ('FLORIANOPOLIS', 42), ('CURITIBA', 41), ('RIO DE JANEIRO', 33);
