/*
 * Tests ocorrencia_sispag's lookups. Built from bank, occurrence code and layout, it fills
 * arr_cod_movimento with movement descriptions and arr_ocorrencia with reason texts. Built from a
 * bank alone, it exposes the remessa option tables and the RetornaSigla and PesquisaDica lookups.
 */
using System.Data;
using System.Linq;
using Welralio.classes;
using Xunit;

namespace Welralio.Tests
{
    // ocorrencia_sispag: as descrições do movimento e dos motivos de uma ocorrência de retorno; as tabelas de opções da remessa de um banco
    public class OcorrenciaSispagTests
    {
        [Theory]
        [InlineData("341", "03", 1, "03ENTRADA REJEITADA", "03NÃO FOI POSSÍVEL ATRIBUIR A AGÊNCIA PELO CEP OU CEP INVÁLIDO")]
        [InlineData("341", "16", 1, "16INSTRUÇÕES REJEITADAS", "01INSTRUÇÃO/OCORRÊNCIA NÃO EXISTENTE")]
        [InlineData("237", "28", 2, "28Débito de Tarifas/Custas", "01Tarifa de Extrato de Posição")]
        [InlineData("104", "06", 1, "06 - Liquidação", "02 - Casas Lotéricas")]
        [InlineData("104", "03", 1, "03 - Entrada Rejeitada", "01 - Código do banco inválido.")]
        [InlineData("104", "21", 2, "21Liquidação", null)]   // Caixa CNAB 400: a tabela de movimentos do 400
        public void Descricoes_do_movimento_e_dos_motivos(string banco, string ocorrencia, int layout, string movimento, string primeiro_motivo)
        {
            var o = new ocorrencia_sispag(banco, ocorrencia, layout);
            Assert.Contains(movimento, o.arr_cod_movimento.Cast<string>());
            // FirstOrDefault gives null when a movement has no reasons, as for bank 104, layout 2,
            // code 21.
            Assert.Equal(primeiro_motivo, o.arr_ocorrencia.Cast<string>().FirstOrDefault());
        }

        [Fact]
        public void Tabelas_de_opcoes_da_remessa_do_banco()
        {
            var o = new ocorrencia_sispag("341");
            Assert.Equal("DM", o.RetornaSigla("01"));
            // A code with no mapping returns an empty string.
            Assert.Equal("", o.RetornaSigla("98"));
            Assert.Contains(o.dtOcorrenciaRemessa.Rows.Cast<DataRow>(), r => (string)r["id"] == "02" && (string)r["descricao"] == "PEDIDO DE BAIXA");
            Assert.Contains(o.dtInstrucoes.Rows.Cast<DataRow>(), r => (string)r["id"] == "09");
            Assert.Equal(new[] { "1156", "2261" }, o.dtInstCanc.Rows.Cast<DataRow>().Select(r => (string)r["id"]));
            Assert.StartsWith("O BRADESCO", o.PesquisaDica("01"));
        }
    }
}
