/*
 * Checks the totals csTotaisNota computes from nota_item rows. Nota writes each item under
 * empresa_id 994, reads them back in insertion order under the column names the class reads, and
 * fills the columns it does not use with NULL. Each test then calls CalculaTotais and checks the
 * resulting properties.
 */
using Welralio.classes;
using Xunit;

namespace Welralio.Tests
{
    // Totais da nota (csTotaisNota) somados dos itens gravados em nota_item
    public class TotaisNotaTests
    {
        const int Marca = 994;   // empresa_id das linhas de teste

        // Itens: (tipo_produto, total, valor_ipi, v_icms, desconto, pis, cofins, alíquota do ISS nos serviços)
        static csTotaisNota Nota(params string[] itens)
        {
            Ambiente.Preparar();
            var cs = new comandos_sql();
            cs.RetornaUpdate("DELETE FROM nota_item WHERE empresa_id = " + Marca);
            foreach (string item in itens)
                cs.RetornaUpdate("INSERT INTO nota_item (empresa_id, nota, tipo_produto, total, valor_ipi, v_icms, desconto, pis, cofins, icms_percentual) VALUES (" + Marca + ", 1, " + item + ")");
            var totais = new csTotaisNota();
            // The ISS rate is passed as valor_iss, and only for tipo_produto 3; base_icms is the
            // item total.
            totais.DsNotas = cs.RetornaDataSet("SELECT tipo_produto, total, valor_ipi, v_icms, desconto, pis, cofins, total AS base_icms, NULL AS base_icms_sub, " +
                "valor_icms_st AS valor_substituicao, NULL AS item_frete, NULL AS item_seguro, NULL AS item_outras, NULL AS val_deducoes, NULL AS outras_retencoes, " +
                "NULL AS desc_cond, NULL AS desc_indcond, NULL AS val_retido, CASE WHEN tipo_produto = 3 THEN icms_percentual ELSE 0 END AS valor_iss " +
                "FROM nota_item WHERE empresa_id = " + Marca + " ORDER BY record_id").Tables[0];
            return totais;
        }

        [Fact]
        public void TotaisDosItens()
        {
            // The expected ISS of 10 is 5% of the 200 service item, so valor_iss acts as a
            // percentage applied to each service total.
            var t = Nota("1, 100, 10, 17, 5, 0, 0, 18", "3, 200, 0, 0, 0, 0, 0, 5");
            t.CalculaTotais();
            Assert.Equal(100m, t.Total_produtos);
            Assert.Equal(200m, t.Total_servicos);
            Assert.Equal(305m, t.Total_nota);   // 100 + 200 + 10 de IPI - 5 de desconto
            Assert.Equal(10m, t.Valor_ipi);
            Assert.Equal(17m, t.Valor_icms_venda);
            Assert.Equal(5m, t.Total_desconto);
            Assert.Equal(10m, t.Valor_ISS);
        }

        [Fact]
        public void IssComDuasAliquotas()
        {
            var t = Nota("3, 100, 0, 0, 0, 0, 0, 2", "3, 200, 0, 0, 0, 0, 0, 5");
            t.CalculaTotais();
            Assert.Equal(300m, t.Base_ISS);
            Assert.Equal(12m, t.Valor_ISS);   // 100 a 2% + 200 a 5%
        }

        [Fact]
        public void TotaisCalculadosDuasVezes()
        {
            // Calling CalculaTotais a second time must give the same 105, so it must not add onto
            // the sums of the first call.
            var t = Nota("1, 100, 10, 17, 5, 0, 0, 0");
            t.CalculaTotais();
            t.CalculaTotais();
            Assert.Equal(105m, t.Total_nota);
            Assert.Equal(100m, t.Total_produtos);
        }
    }
}
