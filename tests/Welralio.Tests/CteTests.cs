/*
 * Supplies the shared CT-e fixtures: company parameters, party rows and a filled Cp_01_00 form. It
 * also tests the XML generation, access key and signature of conhecimento_eletronico. Emitente
 * resets the company's numbering parameter, and Preencher calls it and then fills the form. The
 * generator is then called without the form, yet it writes the number, key, file path, XML and
 * schema errors back to it. Verifica checks the XML digital signature of a generated document and
 * is also used by CteSimplificadoTests.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography.Xml;
using System.Xml;
using nota;
using Welralio.classes;
using Welralio.Properties;
using Xunit;

namespace Welralio.Tests
{
    // CT-e: o XML gerado do formulário Cp_01_00, a assinatura, a SEFAZ (substituto), a importação e o DACTE
    public class CteTests
    {
        internal const int Marca = 992;   // empresa_id das linhas de teste
        const string Cnpj = "11222333000181";

        /// <summary>
        /// Builds a one-row table in the shape of a person record; each call makes a new table, so
        /// rows from separate calls share nothing. Values are positional: cnpj goes to cgc_cic, and
        /// the name also fills endereco ("Rua " + nome) and fantasia.
        /// </summary>
        internal static DataRow Parte(string nome, string cnpj, string cidade, string codigo, string uf)
        {
            var dt = new DataTable();
            foreach (var c in new[] { "bairro", "cep", "cgc_cic", "cidade", "codigo_municipio", "endereco", "estado", "fantasia", "inscricao_estadual",
                                      "nome", "numero_imovel", "complemento", "contribuinte", "fone", "suframa" })
                dt.Columns.Add(c);
            return dt.Rows.Add("Centro", "01001000", cnpj, cidade, codigo, "Rua " + nome, uf, nome, "123456789", nome, "10", "", "1", "1133334444", "");
        }

        // A empresa emitente de teste, com o último número do conhecimento no parâmetro dado
        internal static void Emitente(int marca, int item, int ultimo)
        {
            Ambiente.Preparar();
            Settings.Default.SettingEmpresa = marca;
            Settings.Default.SettingCnpj = Cnpj;
            Settings.Default.certificado_nfe = "CN=Welralio Teste CTe";
            var cs = new comandos_sql();
            // Deletes the company's whole parameter set before inserting the single row, so each
            // test starts from the same last number whatever earlier runs generated.
            cs.RetornaUpdate("DELETE FROM empresa_parametro WHERE empresa_id = " + marca);
            // With item 34 and last 41, as Preencher uses, the next CT-e is numbered 42.
            cs.RetornaUpdate("INSERT INTO empresa_parametro (empresa_id, item, campo_valor) VALUES (" + marca + ", " + item + ", " + ultimo + ")");
        }

        // Um CT-e rodoviário normal de SP para SC, pago pelo remetente, com uma NF-e
        internal static Cp_01_00 Preencher(string modelo = "57 - CT-e")
        {
            Emitente(Marca, 34, 41);

            var f = new Cp_01_00();
            f.cbModeloCTe.Text = modelo;
            // Index 0 is used for model 57 and 1 for anything else, such as "67 - CT-e OS"; both
            // the text and the index are set.
            f.cbModeloCTe.SelectedIndex = modelo.StartsWith("57") ? 0 : 1;
            // Index 2 is set before the text "4.00"; the 2.00 tests switch to index 0 afterwards.
            f.cbVersaoCte.SelectedIndex = 2;
            f.cbVersaoCte.Text = "4.00";
            f.cbCodXML.SelectedIndex = 0;
            f.cbTomador.SelectedIndex = 0;
            f.cbTipoDoc.SelectedIndex = 0;
            f.cbCodSitTrib.SelectedIndex = 0;
            f.rbHomo.Checked = true;
            // A fixed date keeps the key's year and month at 2603 regardless of the clock.
            f.dtEmissao.Value = new DateTime(2026, 3, 15, 10, 30, 0);
            f.txtSerie.Text = "1";
            f.txtCFOP.Text = "5353";
            f.txtDescricaoCFOP.Text = "PRESTACAO DE SERVICO DE TRANSPORTE";
            f.cbOrientacao.Text = "1 - Retrato";
            f.cbFormaEmissao.Text = "1 - Normal";
            f.cbFinalidadeEmissao.Text = "0 - Normal";
            f.cbTipoTransp.Text = "01 - Rodoviário";
            f.cbTipoServico.Text = "0 - Normal";
            f.cbFormaPagto.Text = "0 - Pago";
            f.cbCidadeInicio.Text = "SAO PAULO"; f.cbUFInicioPrest.Text = "SP"; f.codigo_municipio_inicio = "3550308";
            f.cbCidadeTermino.Text = "FLORIANOPOLIS"; f.cbUFTermino.Text = "SC"; f.codigo_municipio_fim = "4205407";
            f.cidade_emissao = "SAO PAULO"; f.codigo_municipio_emissao = "3550308";
            f.drEmitente = Parte("TRANSPORTADORA TESTE", Cnpj, "SAO PAULO", "3550308", "SP");
            f.drRemetente = Parte("REMETENTE LTDA", "44555666000199", "SAO PAULO", "3550308", "SP");
            f.drDestinatario = Parte("DESTINATARIO SA", "77888999000155", "FLORIANOPOLIS", "4205407", "SC");
            // The payer is the same row object as the sender, in line with cbTomador index 0.
            f.drTomador = f.drRemetente;
            // Money fields take a comma; the XML carries 1500.50, which the tampering tests
            // replace in vRec.
            f.txtValPrestServicos.Text = "1500,50";
            f.txtTotalPrestServico.Text = "1500,50";
            f.txtValReceber.Text = "1500,50";
            // The ICMS value is 12% of 1500,50: 1500.50 × 0.12 = 180.06.
            f.txtBase.Text = "1500,50"; f.txtAliqICMS.Text = "12"; f.txtValICMS.Text = "180,06";
            f.txtValCarga.Text = "25000"; f.txtProdutoPred.Text = "ELETRONICOS";
            f.txtRNTRC.Text = "12345678";
            f.dtQtdCarga.Rows.Add("01 - KG", "PESO BRUTO", "1200");
            // A single NF-e access key is the only document; the CT-e OS and paper-note tests
            // clear or replace this table.
            f.dtNotas.Rows.Add("35260344555666000199550010000012341000012345", "");
            return f;
        }

        [Fact]
        public void Gera_o_xml_4_00_assinado_e_valido_com_chave_e_numero()
        {
            var f = Preencher();
            var ce = new conhecimento_eletronico();
            ce.GeraXMLConhecimento400(true);

            // The value 41 in parameter 34, plus one.
            Assert.Equal(42, f.numero_cte);
            // An access key has 43 data digits and one check digit.
            Assert.Equal(44, f.chave_cte.Length);
            Assert.EndsWith("cte/envio/" + f.chave_cte + "_cte.xml", f.caminho_xml);
            Assert.True(File.Exists(f.caminho_xml));
            Assert.Empty(f.dtErros.Rows);
            // Whitespace is preserved because reformatting the text would change the signed
            // content and fail verification.
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(f.MeuXML);
            Assert.True(Verifica(doc));
        }

        // Cálculo de IBS/CBS marcado sem linhas na tabela: o grupo fica de fora e o CT-e e o CT-e OS são gerados
        [Fact]
        public void Ibs_cbs_marcado_sem_tabela_gera_o_cte_e_o_cte_os()
        {
            var f = Preencher();
            // With IBS/CBS checked but no rows, the group is left out, and the file must still be
            // written with no schema errors.
            f.ckCalculaIBsCBs.Checked = true;
            f.txtTotalDFe.Text = "1500,50";
            new conhecimento_eletronico().GeraXMLConhecimento400(true);
            Assert.True(File.Exists(f.caminho_xml));
            Assert.Empty(f.dtErros.Rows);

            f = Preencher("67 - CT-e OS");
            // The OS variant gets zero in its PIS, COFINS, IR, INSS and CSLL fields and has no
            // NF-e rows.
            f.txtValPIS.Text = f.txtValCofins.Text = f.txtValIR.Text = f.txtValINSS.Text = f.txtValCSLL.Text = "0";
            f.dtNotas.Rows.Clear();
            f.ckCalculaIBsCBs.Checked = true;
            f.txtTotalDFe.Text = "800,00";
            // CT-e OS goes through its own generator method, not GeraXMLConhecimento400.
            new conhecimento_eletronico().GeraXMLConhecimento400_servico(true);
            Assert.True(File.Exists(f.caminho_xml));
        }

        [Fact]
        public void Falta_de_cfop_aparece_em_dtErros()
        {
            var f = Preencher();
            // An empty CFOP must show up as a dtErros row whose descricao mentions CFOP, not as an
            // exception.
            f.txtCFOP.Text = "";
            new conhecimento_eletronico().GeraXMLConhecimento400(true);

            Assert.Contains(f.dtErros.Rows.Cast<DataRow>(), r => r["descricao"].ToString().Contains("CFOP"));
        }

        // O CT-e OS 4.00 e o CT-e 2.00 (gerador legado) também são conferidos pelo esquema
        [Fact]
        public void Falta_de_cfop_no_cte_os_e_no_2_00_aparece_em_dtErros()
        {
            var f = Preencher("67 - CT-e OS");
            f.txtValPIS.Text = f.txtValCofins.Text = f.txtValIR.Text = f.txtValINSS.Text = f.txtValCSLL.Text = "0";
            f.txtCFOP.Text = "";
            f.dtNotas.Rows.Clear();
            new conhecimento_eletronico().GeraXMLConhecimento400_servico(true);
            Assert.Contains(f.dtErros.Rows.Cast<DataRow>(), r => r["descricao"].ToString().Contains("CFOP"));

            f = Preencher();
            // Index 0 selects version 2.00, which the legacy GeraXMLConhecimento generates.
            f.cbVersaoCte.SelectedIndex = 0;
            f.txtCFOP.Text = "";
            new conhecimento_eletronico().GeraXMLConhecimento(true);
            Assert.Contains(f.dtErros.Rows.Cast<DataRow>(), r => r["descricao"].ToString().Contains("CFOP"));
        }

        // Nota em papel no CT-e 2.00: o modelo vem da coluna do modelo, não do número do pedido
        [Fact]
        public void Nota_em_papel_no_2_00_leva_o_modelo_da_nota()
        {
            var f = Preencher();
            f.cbVersaoCte.SelectedIndex = 0;
            // cbTipoDoc index 1 switches to paper notes, and the 24-value row below replaces the
            // NF-e key row.
            f.cbTipoDoc.SelectedIndex = 1;
            f.dtNotas.Rows.Clear();
            // The third value, 7, is the order number and "01 - NF" is the model; the XML keeps
            // only the code before the dash.
            f.dtNotas.Rows.Add("", "", "7", "01 - NF", "1", "555", "10/03/2026", "1000,50", "120,06", "0", "0", "1000,50", "1000,50", "5102", "1200",
                "", "", "", "1000,50", "120,06", "0", "1000,50", "5102", "1200");
            new conhecimento_eletronico().GeraXMLConhecimento(true);
            Assert.Contains("<nPed>7</nPed><mod>01</mod>", f.MeuXML);
        }

        [Fact]
        public void Assinatura_nao_confere_com_um_valor_alterado()
        {
            var f = Preencher();
            new conhecimento_eletronico().GeraXMLConhecimento400(true);
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(f.MeuXML);
            // Changing vRec after signing makes the digest stop matching the signed content.
            doc.GetElementsByTagName("vRec")[0].InnerText = "15.05";

            Assert.False(Verifica(doc));
        }

        [Fact]
        public void Chave_de_acesso_tem_o_digito_do_modulo_11()
        {
            Preencher();
            string chave = new conhecimento_eletronico().gerar_chave_acesso(new DateTime(2026, 3, 15), "1", 42, 1, "SP");

            // The expected prefix traces as 35 (SP) + 2603 + the CNPJ + 57 + 001 + 000000042 + 1.
            Assert.StartsWith("352603" + Cnpj + "57001000000042" + "1", chave);
            int[] peso = { 4, 3, 2, 9, 8, 7, 6, 5 };
            // Weights 4,3,2,9,8,7,6,5 repeat from the left over the 43 data digits; the leading 3
            // and 5 contribute 3×4 + 5×3 = 27.
            int soma = Enumerable.Range(0, 43).Sum(i => (chave[i] - '0') * peso[i % 8]);
            // A remainder of 0 or 1 gives check digit 0; otherwise the digit is 11 minus the
            // remainder, so a sum of 103 leaves 4 and gives 7.
            Assert.Equal(soma % 11 < 2 ? 0 : 11 - soma % 11, chave[43] - '0');
        }

        internal static bool Verifica(XmlDocument doc)
        {
            var assinado = new SignedXml(doc);
            // Takes the first Signature element in the XML-DSig namespace; a document without one
            // makes LoadXml throw rather than return false.
            assinado.LoadXml((XmlElement)doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            // With no key argument, CheckSignature uses the key carried in the signature's
            // KeyInfo, so this proves the content matches the signature, not who signed it.
            return assinado.CheckSignature();
        }
    }
}
