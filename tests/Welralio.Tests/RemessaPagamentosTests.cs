using System;
using System.Collections.Generic;
using System.Linq;
using Welralio.classes;
using Welralio.Properties;
using Xunit;

namespace Welralio.Tests
{
    // remessa_pagamentos: o arquivo de pagamento a fornecedores do Itaú e do BB (CNAB 240) e do Bradesco (Multipag, 500)
    public class RemessaPagamentosTests
    {
        static csTitulo Titulo(int tipo_pagamento)
        {
            return new csTitulo { Tipo_ocorrencia = "00", Seu_numero = "123", Nosso_numero = "", Emissao = new DateTime(2024, 1, 10),
                Vencimento = new DateTime(2024, 2, 10), Valor = 1234.56, Cod_instrucao1 = "", Cod_instrucao2 = "", Cod_instr_cancelada = "1",
                Tipo_Pagamento = tipo_pagamento };
        }

        static csDados_Clientes Dados(string nome)
        {
            return new csDados_Clientes { Tipo_inscricao = "2", Cnpj_cliente = "12345678000199", Nome_cliente = nome, Endereco_cliente = "RUA DAS FLORES",
                Numero_imovel_cliente = "100", Cidade_cliente = "SAO PAULO", Estado_cliente = "SP", Cep_cliente = "01234567", Bairro_cliente = "CENTRO", Complemento_cliente = "" };
        }

        static CsConfigBanco Conta(string banco, string agencia, string conta)
        {
            return new CsConfigBanco { Banco_selecionado = banco, Agencia_selecionada = agencia, Dac_agencia_selecionada = "5", Conta_selecionada = conta,
                Dac_conta_selecionado = "6", Carteira_selecionada = "009", Codigo_convenio = "123456" };
        }

        static remessa_pagamentos Remessa()
        {
            Ambiente.Preparar();
            Settings.Default.SettingCnpj = "11222333000181";
            Ge_00_00.welralio.nome_empresa = "EMPRESA TESTE LTDA";
            return new remessa_pagamentos(1234.56, 7, 1, 1234.56);
        }

        // Um TED de 1.234,56 ao fornecedor no Santander (033); o arquivo e o registro do pagamento
        [Theory]
        [InlineData("341", 240, 2)]
        [InlineData("001", 240, 2)]
        [InlineData("237", 500, 1)]
        public void Arquivo_de_pagamento_com_cada_registro_no_tamanho_e_os_valores_nas_posicoes(string banco, int tamanho, int detalhe)
        {
            var r = Remessa();
            var t = Titulo(16);
            var empresa = Dados("EMPRESA TESTE LTDA"); var fornecedor = Dados("FORNECEDOR DE PECAS LTDA");
            var conta = Conta(banco, "1234", "12345"); var favorecido = Conta("033", "4321", "98765");
            var financeiro = new cs_Financeiro_cliente { Valor_juros = "0,00" };
            List<string> linhas;
            if (banco == "341")
                linhas = new List<string> { r.header_240_itau(conta), r.header_lote_240_itau(empresa, conta, favorecido, t),
                    r.segmento_a_e_j_itau(t, financeiro, fornecedor, favorecido, 1), r.trailer_do_lote_itaú(1, 3, 1234.56), r.trailer_itau_240(5, 1) };
            else if (banco == "001")
                linhas = new List<string> { r.header_240_banco_do_brasil(conta), r.header_do_lote_banco_do_brasil(empresa, conta, favorecido, t, 1),
                    r.segmento_a_e_g_banco_do_brasil(t, financeiro, fornecedor, favorecido, 1, 1), r.trailer_do_lote_banco_do_brasil(1, 3, 1234.56), r.trailer_banco_do_brasil_240(5, 1) };
            else
            {
                r.configuracoes_banco = conta;
                linhas = new List<string> { r.header_bradesco_500(), r.detalhe_bradesco_500(t, financeiro, fornecedor, favorecido, 2), r.trailer_bradesco_500(3) };
            }

            Assert.Equal("", r.erros_remessa.ToString());
            Assert.All(linhas, l => Assert.Equal(tamanho, l.Length));
            string d = linhas[detalhe];
            if (tamanho == 240)
            {
                Assert.Equal(new[] { "0000", "0001", "0001", "0001", "9999" }, linhas.Select(l => l.Substring(3, 4)));   // lote
                Assert.Equal("01359", string.Concat(linhas.Select(l => l[7])));
                Assert.Equal("00001A", d.Substring(8, 6));                     // sequência e segmento
                Assert.Equal("033", d.Substring(20, 3));                        // banco do favorecido, posições 21-23
                Assert.Equal("10022024", d.Substring(93, 8));                   // data do pagamento, 94-101
                Assert.Equal("000000000123456", d.Substring(119, 15));          // valor, 120-134
                Assert.Equal("000000000000123456", linhas[3].Substring(23, 18)); // soma do lote, 24-41
                Assert.Equal("000001000005", linhas[4].Substring(17, 12));      // lotes e registros do arquivo, 18-29
                Assert.Equal(banco == "001" ? "000700" : "000000", d.Substring(14, 6));   // movimento e câmara (TED no BB), 15-20
                Assert.Equal(banco == "341" ? "16" : "", r.RetornaForma(banco, linhas[1].Substring(11, 2)));   // forma do lote (o BB não tem tabela)
            }
            else
            {
                Assert.Equal("03304321500000000987656 ", d.Substring(95, 24));  // banco, agência, conta e dígitos do favorecido, 96-119
                Assert.Equal("000000000123456", d.Substring(204, 15));          // valor do pagamento, 205-219
                Assert.Equal("16", r.RetornaForma(banco, d.Substring(263, 2)));  // modalidade, 264-265
                Assert.Equal(new[] { "000001", "000002", "000003" }, linhas.Select(l => l.Substring(494)));
                Assert.Equal("00000000000123456", linhas[2].Substring(7, 17));  // valor total
            }
        }

        // Boleto (14): a forma do lote é 01 (boleto do próprio banco) quando o título diz 1, senão 05
        [Theory]
        [InlineData("1", "01")]
        [InlineData("0", "05")]
        public void Forma_do_lote_de_boletos_no_BB(string cod_instr_cancelada, string forma)
        {
            var t = Titulo(14);
            t.Cod_instr_cancelada = cod_instr_cancelada;
            string lote = Remessa().header_do_lote_banco_do_brasil(Dados("EMPRESA TESTE LTDA"), Conta("001", "1234", "12345"), Conta("001", "4321", "98765"), t, 1);
            Assert.Equal("C20" + forma, lote.Substring(8, 5));
        }

        // Empresa com CPF: o número de inscrição no header do lote vai com zeros à esquerda, posições 19-32
        [Theory]
        [InlineData("341")]
        [InlineData("001")]
        public void Lote_de_empresa_com_CPF_leva_o_numero_com_zeros_a_esquerda(string banco)
        {
            var r = Remessa();
            var empresa = Dados("EMPRESA TESTE LTDA");
            empresa.Tipo_inscricao = "1"; empresa.Cnpj_cliente = "12345678909";
            var conta = Conta(banco, "1234", "12345"); var favorecido = Conta("033", "4321", "98765");
            string lote = banco == "341" ? r.header_lote_240_itau(empresa, conta, favorecido, Titulo(16))
                                         : r.header_do_lote_banco_do_brasil(empresa, conta, favorecido, Titulo(16), 1);
            Assert.Equal("100012345678909", lote.Substring(17, 15));
        }

        // Boleto pago pela linha digitável (17): o segmento J do Itaú leva o código de barras de 44 dígitos (o campo livre sem os
        // dígitos dos campos) e o detalhe do Bradesco, o fator de vencimento e o valor
        [Fact]
        public void Boleto_pela_linha_digitavel_leva_o_codigo_de_barras_e_o_fator()
        {
            var r = Remessa();
            var t = Titulo(17);
            t.Cod_instrucao1 = "10492746482596010004500000119271691650000015862"; t.Valor = 158.62;
            var fornecedor = Dados("FORNECEDOR DE PECAS LTDA"); var favorecido = Conta("104", "4321", "98765");
            var financeiro = new cs_Financeiro_cliente { Valor_juros = "0,00" };
            Assert.Equal("10496916500000158622746425960100040000011927", r.segmento_a_e_j_itau(t, financeiro, fornecedor, favorecido, 1).Substring(17, 44));
            r.configuracoes_banco = Conta("237", "1234", "12345");
            Assert.Equal("91650000015862", r.detalhe_bradesco_500(t, financeiro, fornecedor, favorecido, 2).Substring(190, 14));
        }
    }
}
