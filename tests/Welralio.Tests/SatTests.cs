using System;
using System.Linq;
using System.Text;
using Welralio.classes;
using Xunit;

namespace Welralio.Tests
{
    // CF-e-SAT por ComunicacaoSAT, contra o substituto stubs/sat.c (código de ativação 12345678)
    public class SatTests
    {
        const string Ativacao = "12345678";

        internal static string Venda(string vMP) =>
            "<CFe><infCFe versaoDadosEnt=\"0.08\"><ide><CNPJ>16716114000172</CNPJ><signAC>SGR</signAC><numeroCaixa>001</numeroCaixa></ide>" +
            "<emit><CNPJ>61099008000141</CNPJ><IE>111111111111</IE><indRatISSQN>N</indRatISSQN></emit><dest><CPF>12345678909</CPF></dest>" +
            "<det nItem=\"1\"><prod><cProd>1</cProd><xProd>CAFÉ</xProd><CFOP>5102</CFOP><uCom>UN</uCom><qCom>2.0000</qCom><vUnCom>10.50</vUnCom><indRegra>A</indRegra></prod><imposto/></det>" +
            "<det nItem=\"2\"><prod><cProd>2</cProd><xProd>PÃO</xProd><CFOP>5102</CFOP><uCom>KG</uCom><qCom>1.5000</qCom><vUnCom>4.99</vUnCom><indRegra>A</indRegra><vDesc>0.50</vDesc></prod><imposto/></det>" +
            "<total/><pgto><MP><cMP>01</cMP><vMP>" + vMP + "</vMP></MP></pgto></infCFe></CFe>";

        static bool DigitoConfere(string chave)
        {
            int soma = 0, peso = 2;
            for (int i = 42; i >= 0; i--) { soma += (chave[i] - '0') * peso; peso = peso == 9 ? 2 : peso + 1; }
            int dv = 11 - soma % 11;
            return chave[43] - '0' == (dv >= 10 ? 0 : dv);
        }

        [Fact]
        public void Venda_autorizada_com_total_e_chave_e_cancelada()
        {
            var sat = new ComunicacaoSAT(0, Ativacao);
            string[] r = sat.EnviarDados(Venda("50.00")).Split('|');
            Assert.Equal("06000", r[1]);
            Assert.Equal("27.99", r[9]);
            Assert.Matches("^CFe[0-9]{44}$", r[8]);
            Assert.True(DigitoConfere(r[8].Substring(3)));
            Assert.Contains("<vTroco>22.01</vTroco>", Encoding.UTF8.GetString(Convert.FromBase64String(r[6])));
            Assert.Equal("07000", sat.CancelarCupom(r[8].Substring(3), "<CFeCanc><infCFe chCanc=\"" + r[8] + "\"><ide/><emit/><dest/><total/></infCFe></CFeCanc>").Split('|')[1]);
        }

        [Fact]
        public void Codigo_de_ativacao_errado_e_recusado()
        {
            Assert.Equal("06001", new ComunicacaoSAT(0, "00000000").EnviarDados(Venda("50.00")).Split('|')[1]);
        }

        [Fact]
        public void Venda_com_pagamento_menor_que_o_total_e_recusada()
        {
            Assert.Equal("06010", new ComunicacaoSAT(0, Ativacao).EnviarDados(Venda("20.00")).Split('|')[1]);
        }

        [Theory]
        [InlineData(0)] [InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)] [InlineData(6)] [InlineData(7)]
        [InlineData(8)] [InlineData(9)] [InlineData(10)] [InlineData(11)] [InlineData(13)] [InlineData(14)] [InlineData(15)]
        [InlineData(16)] [InlineData(17)] [InlineData(18)] [InlineData(19)] [InlineData(20)] [InlineData(21)] [InlineData(22)]
        public void Modelo_consulta_vende_testa_busca_a_sessao_cancela_e_extrai_o_log(int modelo)
        {
            var sat = new ComunicacaoSAT(modelo, Ativacao);
            Assert.Contains("SAT em operação", sat.ConsultarSAT());
            string venda = sat.EnviarDados(Venda("30.00"));
            string[] r = venda.Split('|');
            Assert.Equal("06000", r[1]);
            Assert.Equal("09000", sat.TestarHomologacao(Venda("30.00")).Split('|')[1]);
            bool temSessao = !new[] { 2, 4, 5 }.Contains(modelo), temLog = !new[] { 2, 4, 5, 7, 8 }.Contains(modelo);
            Assert.Equal(temSessao ? venda : "", sat.ConsultaUltimaSessao(int.Parse(r[0])));
            Assert.Equal("07000", sat.CancelarCupom(r[8].Substring(3), "<CFeCanc><infCFe chCanc=\"" + r[8] + "\"><ide/><emit/><dest/><total/></infCFe></CFeCanc>").Split('|')[1]);
            string log = sat.ExtrairLogs();
            if (temLog) Assert.Contains("Emitido com sucesso", Encoding.UTF8.GetString(Convert.FromBase64String(log.Split('|')[5])));
            else Assert.Equal("", log);
        }

        [Fact]
        public void Cancelar_chave_que_nao_e_a_da_ultima_venda_e_recusado()
        {
            var sat = new ComunicacaoSAT(0, Ativacao);
            string chave = sat.EnviarDados(Venda("50.00")).Split('|')[8].Substring(3);
            string outra = chave.Substring(0, 40) + (chave[40] == '9' ? "0" : "9") + chave.Substring(41);
            Assert.Equal("07007", sat.CancelarCupom(outra, "<CFeCanc/>").Split('|')[1]);
        }
    }
}
