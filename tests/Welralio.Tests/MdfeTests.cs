using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using nota;
using Welralio.classes;
using Welralio.Properties;
using Xunit;

namespace Welralio.Tests
{
    // MDF-e: o XML do formulário Md_01_00, a assinatura e a validação, a SEFAZ (substituto stubs/mdfe_servidor.py), o DAMDFE
    public class MdfeTests
    {
        const int Marca = 996;   // empresa_id das linhas de teste
        const string Cnpj = "11222333000181";

        // como o código: a pasta do programa + "mdfe/..." (sob o xunit a pasta vem sem a barra final)
        static readonly string Pasta = AppDomain.CurrentDomain.BaseDirectory + "mdfe";

        // Um MDF-e rodoviário de SP para SC com um CT-e, o último número 41 no parâmetro 1
        static Md_01_00 Preencher()
        {
            CteTests.Emitente(Marca, 1, 41);
            new comandos_sql().RetornaUpdate("DELETE FROM nota_calculos WHERE empresa_id = " + Marca);
            var f = new Md_01_00();
            f.drEmitente = new[] { CteTests.Parte("TRANSPORTADORA TESTE", Cnpj, "SAO PAULO", "3550308", "SP") };
            f.txtSerie.Text = "1";
            f.cbTipoEmissao.Text = "1 - Normal";
            f.cbTipoEmitente.SelectedIndex = 0;
            f.cbTipoTransportador.Text = "0 - Nenhum";
            f.cbModal.SelectedIndex = 0;
            f.rbHomo.Checked = true;
            f.lblUFEmitente.Text = "SP";
            f.dtLocCarr.Rows.Add("SP", "3550308", "SAO PAULO");
            f.dtLocDesc.Rows.Add("SC", "4205407", "FLORIANOPOLIS");
            f.dtUFPercurso.Rows.Add("PR");
            f.txtRNTCRodo.Text = "12345678";
            f.txtPlacaRodo.Text = "ABC1D23"; f.txtTaraRodo.Text = "8000"; f.txtCapRodo.Text = "20000"; f.txtCapm3Rodo.Text = "0";
            f.ckProp.Checked = true;
            f.dtCondutor.Rows.Add("JOSE MOTORISTA", "12345678909");
            f.cbTipoRodado.Text = "03 - Cavalo mecânico"; f.cbTipoCarroceria.Text = "02 - Fechada/Baú"; f.cbUFVeiculo.Text = "SP";
            f.dtConhecimento.Rows.Add("FLORIANOPOLIS/SC", "35260311222333000181570010000000421000012345", "", "42");
            f.txtTotalCTEMani.Text = "1"; f.txtTotalNFeMani.Text = "0"; f.txtTotalMDFe.Text = "0";
            f.txtTotalValMerc.Text = "25000,50"; f.cbUnidPesoBruto.Text = "01 - KG"; f.txtPesoBruto.Text = "1200";
            f.ckQRCode.Checked = true; f.cbUFEncerramento.Text = "SC"; f.codigo_municipio_carregamento3 = "4205407";
            return f;
        }

        [Fact]
        public void Gera_o_xml_assinado_e_valido_com_o_proximo_numero()
        {
            var f = Preencher();
            string arquivo = new mdfe("SP").CriaXML(true);

            Assert.Equal(Pasta + "/envio/" + f.chave_mdfe + ".xml", arquivo);
            Assert.Equal(42, f.numero_mdfe);
            Assert.Empty(f.dtErrosXML.Rows);
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(f.MeuXML);
            Assert.Equal("MDFe" + f.chave_mdfe, doc.GetElementsByTagName("infMDFe")[0].Attributes["Id"].Value);
            Assert.True(CteTests.Verifica(doc));
        }

        [Fact]
        public void Chave_de_acesso_tem_o_digito_do_modulo_11()
        {
            Preencher();
            string chave = new mdfe("SP").gerar_chave_acesso("SP", "1", 42, "1", new DateTime(2026, 3, 15));

            Assert.StartsWith("352603" + Cnpj + "58001000000042" + "1", chave);
            int[] peso = { 4, 3, 2, 9, 8, 7, 6, 5 };
            int soma = Enumerable.Range(0, 43).Sum(i => (chave[i] - '0') * peso[i % 8]);
            Assert.Equal(soma % 11 < 2 ? 0 : 11 - soma % 11, chave[43] - '0');
        }
    }
}
