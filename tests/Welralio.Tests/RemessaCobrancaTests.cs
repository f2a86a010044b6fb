/*
 * Tests the fixed-width records remessa_cobranca builds for each bank and layout. Remessa sets
 * global settings and a bank configuration. Arquivo builds header, detail and trailer records in
 * file order, with the sequence numbers passed by the caller. The theory checks record length,
 * record types and where due date, issue date and amount sit. Other tests cover the payer's
 * inscription, lot numbering and counts, a bad nosso número going to erros_remessa, and one
 * title's occurrence not carrying over to the next record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welralio.classes;
using Welralio.Properties;
using Xunit;

namespace Welralio.Tests
{
    // remessa_cobranca: o arquivo de remessa de cobrança de cada banco e leiaute, montado registro a registro
    public class RemessaCobrancaTests
    {
        public static csTitulo Titulo(string nosso_numero = "14000000000001234")
        {
            // A title for 1234.56, issued 10 Jan 2024 and due 10 Feb 2024; only nosso número
            // varies, because each bank expects its own format.
            return new csTitulo { Especie = "01", Tipo_ocorrencia = "01", Seu_numero = "123", Numero_nota = "456", Numero_pedido = "789",
                Nosso_numero = nosso_numero, Dac_nosso_numero = "5", Parcela_num = "1", Emissao = new DateTime(2024, 1, 10),
                Vencimento = new DateTime(2024, 2, 10), Valor = 1234.56, Cod_instrucao1 = "00", Cod_instrucao2 = "00",
                Cod_instr_cancelada = "0000", Campo_alterar = "" };
        }

        public static cs_Financeiro_cliente Financeiro()
        {
            return new cs_Financeiro_cliente { Cod_juros = "1", Valor_juros = "1,50", Cod_multa = "2", Valor_multa = "2,00",
                Cod_desconto = "0", Valor_desconto = "0,00", Cod_protesto = "3", Dias_protesto = 0, cod_baixa = "1", dias_baixa = 30, dias_multa = 1 };
        }

        public static csDados_Clientes Pagador(string tipo_inscricao, string inscricao = "12345678000199")
        {
            // Tipo_inscricao is passed in the form each layout takes: "02"/"01" for most, and
            // "2"/"1" for hsbc_240.
            return new csDados_Clientes { Tipo_inscricao = tipo_inscricao, Cnpj_cliente = inscricao, Nome_cliente = "JOSÉ DA SILVA COMÉRCIO",
                Endereco_cliente = "RUA DAS FLORES", Numero_imovel_cliente = "100", Cidade_cliente = "SÃO PAULO", Estado_cliente = "SP",
                Cep_cliente = "01234567", Bairro_cliente = "CENTRO", Complemento_cliente = "" };
        }

        public static remessa_cobranca Remessa(string banco, string carteira, string convenio)
        {
            Ambiente.Preparar();
            // The CNPJ and company name are global values the records read, so they must be set
            // before the records are built.
            Settings.Default.SettingCnpj = "11222333000181";
            Ge_00_00.welralio.nome_empresa = "EMPRESA TESTE LTDA";
            var r = new remessa_cobranca(1234.56, 7);
            // Only bank, carteira and convênio change per case; the rest is one fixed
            // configuration for all layouts.
            r.configuracoes_banco = new CsConfigBanco { Banco_selecionado = banco, Nome_banco_selecionado = "BANCO " + banco,
                Agencia_selecionada = "1234", Dac_agencia_selecionada = "5", Conta_selecionada = "12345", Dac_conta_selecionado = "6",
                Carteira_selecionada = carteira, Aceite = "N", Contrato = "123456", Cod_transmissao = "123456789012345",
                Codigo_convenio = convenio, Banco_emite_boleto = true, Especie_documento = "01", Mensagem_banco = "",
                Modalidade_conta = "01", Posto = "01", SeqByte = 2 };
            return r;
        }

        // Linhas do arquivo de cada banco e leiaute
        public static List<string> Arquivo(string nome, remessa_cobranca r, string nosso_numero)
        {
            var t = Titulo(nosso_numero); var f = Financeiro();
            // 400 layouts: header, one detail (bb_400 adds a fine record) and trailer; 240
            // layouts: file header, lot header, segments P, Q and R, lot trailer and file trailer.
            switch (nome)
            {
                case "itau_400": return new List<string> { r.header_itau_400(), r.detalhe_itau_400(t, f, Pagador("02"), 2), r.trailer_itau_400(3) };
                case "santander_400": return new List<string> { r.header_santander_400(), r.detalhe_santander_400(t, f, Pagador("02"), 2), r.trailer_santander_400(3) };
                case "bradesco_400": return new List<string> { r.header_bradesco_400(), r.detalhe_bradesco_400(t, f, Pagador("02"), 2), r.trailer_bradesco_400(3) };
                case "caixa_400": return new List<string> { r.header_caixa_400(), r.detalhe_caixa_400(t, f, Pagador("02"), 2), r.trailer_caixa_400(3) };
                case "bb_400": return new List<string> { r.header_banco_do_brasil_400(), r.detalhe_banco_do_brasil_400(t, f, Pagador("02"), 2), r.detalhe_banco_do_brasil_multa_400(3, f, t), r.trailer_banco_brasil_400(4) };
                case "hsbc_400": return new List<string> { r.header_hsbc_400(), r.detalhe_hsbc_400(t, f, Pagador("02"), 2), r.trailer_HSBC_400(3) };
                case "uniprime_400": return new List<string> { r.header_uniprime_400(), r.detalhe_uniprime_400(t, f, Pagador("02"), 2), r.trailer_Uniprime_400(3) };
                case "itau_240": return new List<string> { r.header_itau_240(), r.header_lote_itau_240(), r.segmento_p_itau_240(t, f, 1), r.segmento_q_itau_240(t, Pagador("02"), 2), r.segmento_r_itau_240(t, f, 3), r.trailer_lote_itau_240(4), r.trailer_itau_240(4) };
                case "bb_240": return new List<string> { r.header_banco_do_brasil_240(), r.header_lote_banco_do_brasil_240(), r.segmentos_p_banco_do_brasil_240(t, f, 1), r.segmento_q_banco_do_brasil_240(t, Pagador("02"), 2), r.segmento_r_banco_do_brasil_240(t, f, 3), r.trailer_lote_banco_do_brasil_240(5), r.trailer_banco_do_brasil_240(7) };
                case "caixa_240": return new List<string> { r.header_caixa_240(), r.header_lote_caixa_240(), r.segmentos_p_caixa_240(t, f, 1), r.segmento_q_caixa_240(t, Pagador("02"), 2), r.segmento_r_caixa_240(t, f, 3), r.trailer_lote_caixa_240(5), r.trailer_caixa_240(7) };
                case "santander_240": return new List<string> { r.header_santander_240(), r.header_lote_santander_240(), r.segmento_p_santander_240(t, f, 1, 1), r.segmento_q_santander_240(t, Pagador("02"), 2, 1), r.segmento_r_santander_240(t, f, 3, 1), r.trailer_lote_santander_240(5), r.trailer_santander_240(7) };
                case "sicoob_240": return new List<string> { r.header_sicoob_240(), r.header_lote_sicoob_240(), r.segmento_p_sicoob_240(t, f, 1), r.segmento_q_sicoob_240(t, Pagador("02"), 2), r.segmento_r_sicoob_240(t, f, 3), r.trailer_do_lote_sicoob_240(5), r.trailer_sicoob_240(7) };
                case "sicredi_240": return new List<string> { r.header_sicredi_240(), r.header_lote_sicredi_240(), r.segmento_p_sicredi_240(t, f, 1), r.segmento_q_sicredi_240(t, Pagador("02"), 2), r.segmento_r_sicredi_240(t, f, 3), r.trailer_do_lote_sicredi_240(5), r.trailer_sicredi_240(7) };
                // hsbc_240 is built without the two header records, so its record-type string
                // lacks the leading 0 and 1.
                case "hsbc_240": return new List<string> { r.segmento_p_hsbc_240(t, f, 1), r.segmento_q_hsbc_240(t, Pagador("2"), 2), r.segmento_r_hsbc_240(t, f, 3), r.trailer_lote_hsbc_240(5), r.trailer_hsbc_240(7) };
            }
            throw new ArgumentException(nome);
        }

        /// <summary>
        /// Each case gives the layout, bank code, carteira, convênio and a nosso número in that
        /// bank's format.
        /// </summary>
        public static IEnumerable<object[]> Bancos => new[] {
            new object[] { "itau_400", "341", "109", "123456", "12345678" }, new object[] { "santander_400", "033", "101", "1234567", "2024/1234567-8" },
            new object[] { "bradesco_400", "237", "09", "1234567", "00001234567" }, new object[] { "caixa_400", "104", "01", "123456", "00001234567" },
            new object[] { "bb_400", "001", "17-019", "1234567", "12345670000001234" }, new object[] { "hsbc_400", "399", "1", "1234567", "00001234567" },
            new object[] { "uniprime_400", "084", "09", "1234567", "00001234567" }, new object[] { "itau_240", "341", "109", "123456", "12345678" },
            new object[] { "bb_240", "001", "17-019", "1234567", "12345670000001234" }, new object[] { "caixa_240", "104", "1", "123456", "14000000000001234" },
            new object[] { "santander_240", "033", "101", "1234567", "0000012345678" }, new object[] { "sicoob_240", "756", "1", "1234567", "1234567-8" },
            new object[] { "sicredi_240", "748", "1", "12345", "24/300001-5" }, new object[] { "hsbc_240", "399", "1", "1234567", "00001234567" } };

        [Theory, MemberData(nameof(Bancos))]
        public void Arquivo_do_banco_tem_cada_registro_no_tamanho_e_os_valores_nas_posicoes(string nome, string banco, string carteira, string convenio, string nosso_numero)
        {
            var r = Remessa(banco, carteira, convenio);
            var linhas = Arquivo(nome, r, nosso_numero);

            // An invalid title yields an empty record and a reason in erros_remessa, so an empty
            // erros_remessa shows every record was built.
            Assert.Equal("", r.erros_remessa.ToString());
            int tamanho = nome.EndsWith("400") ? 400 : 240;
            Assert.All(linhas, l => Assert.Equal(tamanho, l.Length));
            if (tamanho == 400)
            {
                // A 400 header starts with record type 0, operation 1 and REM.
                Assert.StartsWith("01REM", linhas[0]);
                Assert.StartsWith("9", linhas.Last());
                for (int i = 0; i < linhas.Count; i++)
                    Assert.Equal((i + 1).ToString().PadLeft(6, '0'), linhas[i].Substring(394));
                // 1234.56 expressed in cents and zero-padded to 13 digits.
                Assert.Equal("0000000123456", linhas[1].Substring(126, 13));   // valor do título, posições 127-139
                // Dates are ddMMyy: 10 Feb 2024 becomes 100224.
                Assert.Equal("100224", linhas[1].Substring(120, 6));          // vencimento, posições 121-126
                Assert.Equal("100124", linhas[1].Substring(150, 6));          // emissão, posições 151-156
            }
            else
            {
                Assert.All(linhas, l => Assert.Equal(banco, l.Substring(0, 3)));
                // Position 8 holds the record type: 0 file header, 1 lot header, 3 detail, 5 lot
                // trailer and 9 file trailer, giving 0133359.
                var tipos = string.Concat(linhas.Select(l => l[7]));
                Assert.Equal(nome == "hsbc_240" ? "33359" : "0133359", tipos);
                var p = linhas.First(l => l[13] == 'P');
                // In 240 layouts dates are ddMMyyyy and the value takes 15 digits.
                Assert.Equal("10022024", p.Substring(77, 8));                 // vencimento, posições 78-85
                Assert.Equal("000000000123456", p.Substring(85, 15));         // valor, posições 86-100
                // The detail records other than P must be exactly Q then R.
                Assert.Equal("QR", string.Concat(linhas.Where(l => l[7] == '3' && l[13] != 'P').Select(l => l[13])));
            }
        }
    
        [Fact]
        public void Pagador_pessoa_fisica_sai_no_detalhe_400_com_o_cpf_do_titulo_e_zeros_a_esquerda()
        {
            var cpf = Pagador("01", "52998224725");
            // tipo e número de inscrição do pagador, posições 219-234
            Assert.Equal("0100052998224725", Remessa("001", "17-019", "1234567").detalhe_banco_do_brasil_400(Titulo("12345670000001234"), Financeiro(), cpf, 2).Substring(218, 16));
            Assert.Equal("0100052998224725", Remessa("084", "09", "1234567").detalhe_uniprime_400(Titulo("00001234567"), Financeiro(), cpf, 2).Substring(218, 16));
        }

        [Fact]
        public void Itau_e_HSBC_240_numeram_o_lote_e_a_sequencia_e_os_trailers_contam_os_registros()
        {
            var r = Remessa("341", "109", "123456"); var f = Financeiro(); var t1 = Titulo("12345678"); var t2 = Titulo("12345679");
            // Two titles in one lot, whose P, Q and R segments carry sequence numbers 1 to 6.
            var lote = new List<string> { r.header_lote_itau_240(), r.segmento_p_itau_240(t1, f, 1), r.segmento_q_itau_240(t1, Pagador("02"), 2), r.segmento_r_itau_240(t1, f, 3),
                r.segmento_p_itau_240(t2, f, 4), r.segmento_q_itau_240(t2, Pagador("01", "52998224725"), 5), r.segmento_r_itau_240(t2, f, 6), r.trailer_lote_itau_240(7) };

            Assert.All(lote, l => Assert.Equal("0001", l.Substring(3, 4)));                                  // lote, posições 4-7
            Assert.Equal("00001 00002 00003 00004 00005 00006", string.Join(" ", lote.Skip(1).Take(6).Select(l => l.Substring(8, 5))));   // sequência, posições 9-13
            // Lot count 8 = lot header + six segments + lot trailer.
            Assert.Equal("000008", lote.Last().Substring(17, 6));                                            // registros do lote, posições 18-23
            // One lot and 10 records, i.e. the lot's 8 plus the file header and trailer.
            Assert.Equal("000001000010", r.trailer_itau_240(7).Substring(17, 12));                           // lotes e registros do arquivo, posições 18-29

            var h = Remessa("399", "1", "1234567"); t1 = Titulo("00001234567"); t2 = Titulo("00001234568");
            var hsbc = new List<string> { h.segmento_p_hsbc_240(t1, f, 1), h.segmento_q_hsbc_240(t1, Pagador("2"), 2), h.segmento_r_hsbc_240(t1, f, 3),
                h.segmento_p_hsbc_240(t2, f, 4), h.segmento_q_hsbc_240(t2, Pagador("1", "52998224725"), 5), h.segmento_r_hsbc_240(t2, f, 6), h.trailer_lote_hsbc_240(8) };
            // Each 399 record must still carry lot 0001, even without a lot header.
            Assert.All(hsbc, l => Assert.Equal("0001", l.Substring(3, 4)));                                  // lote, posições 4-7
        }

        [Fact]
        public void Titulo_invalido_fica_fora_e_o_motivo_vai_para_erros_remessa()
        {
            var r = Remessa("104", "RG", "123456");
            // A Caixa 240 exige o nosso número de 17 posições
            Assert.Equal("", r.segmentos_p_caixa_240(Titulo("123"), Financeiro(), 1));
            Assert.NotEqual("", r.erros_remessa.ToString());
        }

        [Fact]
        public void Itau_400_baixa_nao_zera_o_cnpj_do_emitente_dos_registros_seguintes()
        {
            var r = Remessa("341", "109", "123456");
            var baixa = Titulo("12345678");
            baixa.Tipo_ocorrencia = "02";
            // For occurrence 02, positions 2-17 are all zeros.
            Assert.Equal("0000000000000000", r.detalhe_itau_400(baixa, Financeiro(), Pagador("02"), 2).Substring(1, 16));
            // The next ordinary title must again carry "02" plus the CNPJ from settings, so the
            // zeroing does not stay on the remessa object.
            Assert.Equal("0211222333000181", r.detalhe_itau_400(Titulo("12345679"), Financeiro(), Pagador("02"), 3).Substring(1, 16));
        }
    }
}
