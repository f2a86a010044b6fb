/*
 * Builds a simplified CT-e on a Cp_06_00 form for a two-delivery road transport inside SP, and
 * checks the signed XML that cte_simplificado produces from it. Preencher stores 7 as the last
 * number in parameter 110 of company 993. Generation then takes number 8 and writes the key, path,
 * XML and schema errors back onto the form, even though the form is never passed to the generator.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using nota;
using Welralio.classes.cte;
using Xunit;

namespace Welralio.Tests
{
    // CT-e Simplificado: o XML gerado do formulário Cp_06_00, numerado pelo parâmetro 110 e assinado
    public class CteSimplificadoTests
    {
        const int Marca = 993;   // empresa_id das linhas de teste
        const string Cnpj = "11222333000181";   // o emitente de CteTests.Parte

        // Um CT-e Simplificado rodoviário de SP com duas entregas, pago pelo remetente
        internal static Cp_06_00 Preencher()
        {
            // Parameter 110 holds 7 as the last number, so the generated CT-e must come out as
            // number 8.
            CteTests.Emitente(Marca, 110, 7);

            var f = new Cp_06_00();
            f.cbVersaoCte.Text = "4.00";
            f.cbCodSitTrib.SelectedIndex = 0;
            f.rbHomo.Checked = true;
            // A fixed emission date makes the key's year and month read 2603 whatever the run
            // date.
            f.dtEmissao.Value = new DateTime(2026, 3, 15, 10, 30, 0);
            f.txtSerie.Text = "1";
            f.txtCFOP.Text = "5353";
            f.txtNatOp.Text = "PRESTACAO DE SERVICO DE TRANSPORTE";
            f.cbOrientacao.Text = "1 - Retrato";
            f.cbTipoEmissao.Text = "1 - Normal";
            f.cbTipoCTE.Text = "5 - Simplificado";
            f.cbTipoTransp.Text = "01 - Rodoviário";
            f.cbTipoServico.Text = "0 - Normal";
            f.cbRetira.Text = "1 - Não";
            f.cbTomador.Text = "0 - Remetente";
            // codigo_municipio_envio is an int here, while Cp_01_00 uses string codes.
            f.codigo_municipio_envio = 3550308; f.cbCidadeEnvioCTe.Text = "SAO PAULO"; f.cbUFEnvioCTe.Text = "SP";
            f.cbUFInicio.Text = "SP"; f.cbUFFim.Text = "SP";
            f.drEmitente = CteTests.Parte("TRANSPORTADORA TESTE", Cnpj, "SAO PAULO", "3550308", "SP");
            f.drTomador = CteTests.Parte("REMETENTE LTDA", "44555666000199", "SAO PAULO", "3550308", "SP");
            f.txtValCarga.Text = "25000"; f.txtProdutoPred.Text = "ELETRONICOS"; f.txtvCargaAverb.Text = "0";
            f.dtQtdCarga.Rows.Add("01 - KG", "PESO BRUTO", "1200");
            // Each delivery row produces one det element, and amounts are typed with a comma as on
            // the form.
            f.dtEntregas.Rows.Add("1", "1", "3550308", "SAO PAULO", "3509502", "CAMPINAS", "300,00", "300,00");
            f.dtEntregas.Rows.Add("2", "2", "3550308", "SAO PAULO", "3548500", "SANTOS", "200,50", "200,50");
            f.dtNotas.Rows.Add("1", "1", "35260344555666000199550010000012341000012345", "", "");
            f.txtBase.Text = "500,50"; f.txtAliqICMS.Text = "12"; f.txtValICMS.Text = "60,06";
            f.txtTotalPrestServico.Text = "500,50"; f.txtValReceber.Text = "500,50";
            f.txtRNTRC.Text = "12345678";
            return f;
        }

        [Fact]
        public void Gera_o_xml_simplificado_assinado_numerado_pelo_parametro_110()
        {
            var f = Preencher();
            new cte_simplificado(2, "4.00").GeraXMLConhecimento400(true);

            // The stored value 7 plus one.
            Assert.Equal(8, f.numero_cte);
            // The first 34 key digits trace as 35 (SP) + 2603 + the CNPJ + 57 + 001 (series) +
            // 000000008 (number).
            Assert.Equal("352603" + Cnpj + "57001000000008", f.chave_cte.Substring(0, 34));
            // Simplified CT-es are written under cte/simplificado/envio, not cte/envio.
            Assert.EndsWith("cte/simplificado/envio/" + f.chave_cte + "_cte.xml", f.caminho_xml);
            Assert.True(File.Exists(f.caminho_xml));
            Assert.Empty(f.dtErros.Rows);
            var doc = new XmlDocument { PreserveWhitespace = true };
            // Whitespace is preserved so the signed text reaches Verifica unchanged.
            doc.LoadXml(f.MeuXML);
            Assert.Equal("CTeSimp", doc.DocumentElement.Name);
            Assert.Equal(2, doc.GetElementsByTagName("det").Count);
            Assert.True(CteTests.Verifica(doc));
        }

        [Fact]
        public void Sem_entregas_o_esquema_acusa_em_dtErros()
        {
            var f = Preencher();
            // Without deliveries, generation still runs, and schema validation must fill dtErros
            // instead of throwing.
            f.dtEntregas.Rows.Clear();
            new cte_simplificado(2, "4.00").GeraXMLConhecimento400(true);

            Assert.NotEmpty(f.dtErros.Rows);
        }
    }
}
