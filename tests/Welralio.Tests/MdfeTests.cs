/*
 * Tests MDF-e issuing end to end against the database and local folders. Preencher resets the test
 * company's nota_calculos rows and the mdfe output folders, then fills a fresh Md_01_00 form. Each
 * test drives an mdfe instance and reads the results back from that form: numero_mdfe, chave_mdfe,
 * MeuXML, dtErrosXML and ErroEnvio. Autorizar inserts the nota_calculos row that sending updates,
 * so percentual ends at 3 on authorization, 2 on cancellation and 4 on closing. Every test calls
 * Preencher first, because all tests share these rows and folders.
 */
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
        /// <summary>
        /// The emitter CNPJ given to Parte; the key test expects it right after the UF and
        /// year-month digits.
        /// </summary>
        const string Cnpj = "11222333000181";

        // como o código: a pasta do programa + "mdfe/..." (sob o xunit a pasta vem sem a barra final)
        static readonly string Pasta = AppDomain.CurrentDomain.BaseDirectory + "mdfe";

        // Um MDF-e rodoviário de SP para SC com um CT-e, o último número 41 no parâmetro 1
        static Md_01_00 Preencher()
        {
            // CriaXML takes the next number after 41, which is why the tests expect 42.
            CteTests.Emitente(Marca, 1, 41);
            // Removes rows left by earlier tests, so Calculo's Rows[0] is the row the current test
            // inserts.
            new comandos_sql().RetornaUpdate("DELETE FROM nota_calculos WHERE empresa_id = " + Marca);
            // Deleting and recreating each folder means file assertions see only this test's
            // output, for example File.Exists on the procMDFe after a rejection.
            foreach (string p in new[] { "envio", "enviados", "retorno", "erros", "lotes", "encerrados" })   // as pastas da instalação, vazias
            {
                if (Directory.Exists(Path.Combine(Pasta, p))) Directory.Delete(Path.Combine(Pasta, p), true);
                Directory.CreateDirectory(Path.Combine(Pasta, p));
            }
            // The mdfe instances created later are never handed this form, yet the tests read
            // every result back from f.
            var f = new Md_01_00();
            f.drEmitente = new[] { CteTests.Parte("TRANSPORTADORA TESTE", Cnpj, "SAO PAULO", "3550308", "SP") };
            f.txtSerie.Text = "1";
            f.cbTipoEmissao.Text = "1 - Normal";
            f.cbTipoEmitente.SelectedIndex = 0;
            f.cbTipoTransportador.Text = "0 - Nenhum";
            f.cbModal.SelectedIndex = 0;
            f.rbHomo.Checked = true;
            f.lblUFEmitente.Text = "SP";
            // One loading municipality in SP, one unloading municipality in SC and PR as the only
            // state crossed on the way.
            f.dtLocCarr.Rows.Add("SP", "3550308", "SAO PAULO");
            f.dtLocDesc.Rows.Add("SC", "4205407", "FLORIANOPOLIS");
            f.dtUFPercurso.Rows.Add("PR");
            f.txtRNTCRodo.Text = "12345678";
            f.txtPlacaRodo.Text = "ABC1D23"; f.txtTaraRodo.Text = "8000"; f.txtCapRodo.Text = "20000"; f.txtCapm3Rodo.Text = "0";
            f.ckProp.Checked = true;
            f.dtCondutor.Rows.Add("JOSE MOTORISTA", "12345678909");
            f.cbTipoRodado.Text = "03 - Cavalo mecânico"; f.cbTipoCarroceria.Text = "02 - Fechada/Baú"; f.cbUFVeiculo.Text = "SP";
            // The single CT-e; its cidade value ("FLORIANOPOLIS/SC") pairs it with the unloading
            // municipality in dtLocDesc.
            f.dtConhecimento.Rows.Add("FLORIANOPOLIS/SC", "35260311222333000181570010000000421000012345", "", "42");
            f.txtTotalCTEMani.Text = "1"; f.txtTotalNFeMani.Text = "0"; f.txtTotalMDFe.Text = "0";
            // The input uses a decimal comma: 25000,50 comes out as <vCarga>25000.50</vCarga>, the
            // exact text the tampering test replaces.
            f.txtTotalValMerc.Text = "25000,50"; f.cbUnidPesoBruto.Text = "01 - KG"; f.txtPesoBruto.Text = "1200";
            f.ckQRCode.Checked = true; f.cbUFEncerramento.Text = "SC"; f.codigo_municipio_carregamento3 = "4205407";
            return f;
        }

        [Fact]
        public void Gera_o_xml_assinado_e_valido_com_o_proximo_numero()
        {
            var f = Preencher();
            // CriaXML(true) returns the path of the file it wrote under envio/, named after the
            // new key.
            string arquivo = new mdfe("SP").CriaXML(true);

            Assert.Equal(Pasta + "/envio/" + f.chave_mdfe + ".xml", arquivo);
            Assert.Equal(42, f.numero_mdfe);
            Assert.Empty(f.dtErrosXML.Rows);
            // PreserveWhitespace keeps the signed text exactly as written, so the signature check
            // in CteTests.Verifica sees what was signed.
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(f.MeuXML);
            // The infMDFe Id is "MDFe" followed by the 44-digit key.
            Assert.Equal("MDFe" + f.chave_mdfe, doc.GetElementsByTagName("infMDFe")[0].Attributes["Id"].Value);
            Assert.True(CteTests.Verifica(doc));
        }

        // Município de descarga com apóstrofo: o CT-e dele vai no seu infMunDescarga
        [Fact]
        public void Municipio_de_descarga_com_apostrofo_leva_o_seu_cte()
        {
            var f = Preencher();
            // Replaces the whole row, so the unloading city now has an apostrophe in its name; the
            // CT-e's cidade is changed to match.
            f.dtLocDesc.Rows[0].ItemArray = new object[] { "RS", "4317103", "SANT'ANA DO LIVRAMENTO" };
            f.dtConhecimento.Rows[0]["cidade"] = "SANT'ANA DO LIVRAMENTO/RS";
            f.cbUFEncerramento.Text = "RS";
            new mdfe("SP").CriaXML(true);
            var doc = new XmlDocument();
            doc.LoadXml(f.MeuXML);
            // If chCTe is present, the CT-e was matched to the apostrophe municipality and not
            // dropped.
            Assert.Equal("35260311222333000181570010000000421000012345", doc.GetElementsByTagName("chCTe")[0].InnerText);
        }

        [Fact]
        public void Placa_fora_do_padrao_aparece_em_dtErros()
        {
            var f = Preencher();
            // An old-style hyphenated plate fails the plate check; CriaXML still returns, and the
            // check leaves a row in dtErrosXML.
            f.txtPlacaRodo.Text = "ABC-1234";
            new mdfe("SP").CriaXML(true);

            Assert.Contains(f.dtErrosXML.Rows.Cast<DataRow>(), r => r["descricao"].ToString().Contains("placa"));
        }

        // O MDF-e gerado, com a sua linha em nota_calculos (como o formulário grava), enviado à SEFAZ pela recepção síncrona
        static mdfe Autorizar(Md_01_00 f)
        {
            var m = new mdfe("SP");
            m.CriaXML(true);
            // The row is inserted after CriaXML because it needs numero_mdfe, the number just
            // taken; tipo_nota 12 is the value every insert in these tests uses.
            new comandos_sql().RetornaUpdate("INSERT INTO nota_calculos (empresa_id, tipo_nota, numero) VALUES (" + Marca + ", 12, " + f.numero_mdfe + ")");
            // Caixas collects the messages shown during the call into Mensagens; the send must
            // report success.
            using (new Caixas()) Assert.True(m.EnviaMDFeSefaz());
            return m;
        }

        static DataRow Calculo()
        {
            // Preencher deletes the test company's rows, so the first row is the one the current
            // test inserted.
            return new comandos_sql().RetornaDataSet("SELECT * FROM nota_calculos WHERE empresa_id = " + Marca).Tables[0].Rows[0];
        }

        static string Procolo(Md_01_00 f, string pasta = "enviados")
        {
            // The path is the folder, a subfolder for the current month and the file name, e.g.
            // enviados/202603/<key>-procMDFe.xml.
            return Path.Combine(Pasta, pasta, DateTime.Now.ToString("yyyyMM"), f.chave_mdfe + "-procMDFe.xml");
        }

        static string Protocolo(Md_01_00 f)
        {
            var doc = new XmlDocument();
            // Load fails if no procMDFe exists, so callers must authorize the MDF-e first.
            doc.Load(Procolo(f));
            return doc.GetElementsByTagName("nProt")[0].InnerText;
        }

        [Fact]
        public void Envio_sincrono_autoriza_e_grava_o_mdfeProc()
        {
            var f = Preencher();
            Autorizar(f);

            string proc = File.ReadAllText(Procolo(f));
            Assert.Contains("<cStat>100</cStat>", proc);
            Assert.Contains("<chMDFe>" + f.chave_mdfe + "</chMDFe>", proc);
            // A protocol number has 15 digits.
            Assert.Equal(15, Protocolo(f).Length);
            DataRow calculo = Calculo();
            // percentual 3 marks the MDF-e as authorized; nome_calculo joins series and number as
            // "MDF-e 1/42".
            Assert.Equal(3, Convert.ToInt32(calculo["percentual"]));
            Assert.Equal("MDF-e 1/42", calculo["nome_calculo"]);
            // descricao holds the whole mdfeProc, with the UTF-8 declaration directly before the
            // root element.
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"UTF-8\"?><mdfeProc", calculo["descricao"].ToString());
        }

        [Fact]
        public void Reenvio_de_mdfe_autorizado_protocola_pelo_recibo()
        {
            var f = Preencher();
            var m = Autorizar(f);
            f.dtMDFe.Rows.Add(f.MeuXML, "3", f.chave_mdfe);   // o XML gravado em nota_calculos, que o reenvio regrava em envio/
            // Deleting the procMDFe shows that the second send writes it again.
            File.Delete(Procolo(f));
            using (new Caixas()) Assert.True(m.EnviaMDFeSefaz());

            Assert.Contains("<cStat>100</cStat>", File.ReadAllText(Procolo(f)));
            // After the resend, percentual is still 3.
            Assert.Equal(3, Convert.ToInt32(Calculo()["percentual"]));
        }

        [Fact]
        public void Modal_aereo_leva_a_data_do_voo_no_formato_do_esquema()
        {
            var f = Preencher();
            // Both the combo index and modal_id are set to pick the air modal.
            f.cbModal.SelectedIndex = 1; f.modal_id = 2;
            // The flight date must be written as yyyy-MM-dd: 15 March 2026 becomes 2026-03-15.
            f.dtDataVoo.Value = new DateTime(2026, 3, 15);
            new mdfe("SP").CriaXML(false);

            Assert.Contains("<dVoo>2026-03-15</dVoo>", f.MeuXML);
        }

        [Fact]
        public void Mdfe_alterado_depois_de_assinado_e_recusado()
        {
            var f = Preencher();
            var m = new mdfe("SP");
            string arquivo = m.CriaXML(true);
            // Changing the value after signing makes the signature no longer match the content, so
            // the send must fail.
            File.WriteAllText(arquivo, File.ReadAllText(arquivo).Replace("<vCarga>25000.50</vCarga>", "<vCarga>1.00</vCarga>"));
            new comandos_sql().RetornaUpdate("INSERT INTO nota_calculos (empresa_id, tipo_nota, numero) VALUES (" + Marca + ", 12, 42)");
            using (var caixas = new Caixas())
            {
                Assert.False(m.EnviaMDFeSefaz());
                Assert.Contains("Rejeição: Assinatura difere do calculado", caixas.Mensagens);
            }
            // On rejection percentual stays null and no procMDFe is written.
            Assert.Equal(DBNull.Value, Calculo()["percentual"]);
            Assert.False(File.Exists(Procolo(f)));
        }

        [Fact]
        public void Lote_e_consulta_do_recibo_autorizam()
        {
            var f = Preencher();
            var m = new mdfe("SP");
            string arquivo = m.CriaXML(true);
            new comandos_sql().RetornaUpdate("INSERT INTO nota_calculos (empresa_id, tipo_nota, numero) VALUES (" + Marca + ", 12, 42)");
            using (new Caixas())
            {
                // Sends the file as lote 7; the receipt file is named after the lote number padded
                // to 15 digits plus -rec.xml.
                m.Recepcao(m.XmlToString(arquivo), 7, "Md_01_00");
                var ret = new XmlDocument();
                ret.Load(Path.Combine(Pasta, "retorno", "000000000000007-rec.xml"));
                // cStat 103 only means the lot was received; ConsultaProtocolo with the returned
                // nRec gets the authorization.
                Assert.Equal("103", ret.GetElementsByTagName("cStat")[0].InnerText);
                Assert.True(m.ConsultaProtocolo(ret.GetElementsByTagName("nRec")[0].InnerText, 7));
            }
            Assert.Equal(3, Convert.ToInt32(Calculo()["percentual"]));
            Assert.True(File.Exists(Procolo(f)));
        }

        [Fact]
        public void Status_do_servico()
        {
            Preencher();
            Assert.Equal("Servico em Operacao", new mdfe("SP").consulta_status(1, 2, 35));
        }

        [Fact]
        public void Cancelamento_marca_o_calculo_e_avisa_por_email()
        {
            var f = Preencher();
            var m = Autorizar(f);
            // Takes a snapshot of the mail folder, so only messages written during the
            // cancellation are checked.
            var antes = Directory.GetFiles("/tmp/welralio_emails");
            using (var caixas = new Caixas())
            {
                // A plain mdfe() is used, and number, key, protocol and justification all come in
                // as arguments.
                new mdfe().cancelar_mdfe(1, 42, f.chave_mdfe, Protocolo(f), "CARGA DESISTIDA PELO CONTRATANTE", 0);
                Assert.Contains("MDF-e cancelado com sucesso pelo SEFAZ!", caixas.Mensagens);
            }
            // Cancellation sets percentual to 2.
            Assert.Equal(2, Convert.ToInt32(Calculo()["percentual"]));
            Assert.Contains(Directory.GetFiles("/tmp/welralio_emails").Except(antes).Select(File.ReadAllText), t => t.Contains("MDF-e Cancelado com sucesso!"));
        }

        [Fact]
        public void Encerramento_marca_o_calculo_e_move_o_mdfeProc()
        {
            var f = Preencher();
            Autorizar(f);
            using (var caixas = new Caixas())
            {
                new mdfe().encerrar_mdfe(1, 42, f.chave_mdfe, Protocolo(f), "", 0);
                Assert.Contains("MDF-e encerrado com sucesso!", caixas.Mensagens);
            }
            Assert.Equal(4, Convert.ToInt32(Calculo()["percentual"]));
            // Closing moves the procMDFe from enviados into encerrados, under the same month
            // subfolder.
            Assert.True(File.Exists(Procolo(f, "encerrados")));
        }

        [Fact]
        public void Encerrar_de_novo_e_recusado()
        {
            var f = Preencher();
            Autorizar(f);
            string protocolo = Protocolo(f);
            using (new Caixas())
            {
                new mdfe().encerrar_mdfe(1, 42, f.chave_mdfe, protocolo, "", 0);
                // The second closing of the same key is rejected with 609; the text goes to
                // ErroEnvio and to dtErrosXML, and percentual keeps the 4 from the first closing.
                new mdfe().encerrar_mdfe(1, 42, f.chave_mdfe, protocolo, "", 0);
            }
            Assert.StartsWith("609 - Rejeição", f.ErroEnvio);
            Assert.Contains(f.dtErrosXML.Rows.Cast<DataRow>(), r => r["descricao"].ToString() == f.ErroEnvio);
            Assert.Equal(4, Convert.ToInt32(Calculo()["percentual"]));
        }

        [Fact]
        public void Consulta_pela_chave_grava_a_situacao()
        {
            var f = Preencher();
            var m = Autorizar(f);
            using (new Caixas()) m.Consulta(f.chave_mdfe);

            // Consulta saves the reply as retorno/<key>-sit.xml, and its nProt must match the one
            // in the procMDFe.
            string sit = File.ReadAllText(Path.Combine(Pasta, "retorno", f.chave_mdfe + "-sit.xml"));
            Assert.Contains("<cStat>100</cStat>", sit);
            Assert.Contains("<nProt>" + Protocolo(f) + "</nProt>", sit);
        }

        [Fact]
        public void Damdfe_recebe_cabecalho_documentos_e_qrcode()
        {
            var f = Preencher();
            var m = new mdfe("SP");
            m.CriaXML(true);
            // Adds an MDF-e reference in dtMDFeDocs and a status row "3" with empty XML, both read
            // by the report.
            f.dtMDFeDocs.Rows.Add("FLORIANOPOLIS/SC", "35260311222333000181580010000000301000012345", "", "30");
            f.dtMDFe.Rows.Add("", "3", f.chave_mdfe);
            var logo = new DataTable();
            logo.Columns.Add("campo_byte", typeof(byte[]));
            f.drLogo = logo.Rows.Add(new byte[] { 1, 2, 3 });

            // MontaDanfe returns the report object; the cast lets the test read its tables and
            // parameters.
            var r = (CrystalDecisions.CrystalReports.Engine.ReportClass)m.MontaDanfe(1);

            Assert.IsType<Md_01_20>(r);
            DataRow cab = r.Database.Tables["nota"].Dados.Rows[0];
            Assert.Equal("TRANSPORTADORA TESTE", cab["nome_empresa"]);
            // The report shows the key with spaces between groups, so the spaces are removed
            // before comparing.
            Assert.Equal(f.chave_mdfe, cab["nfe_chave_acesso"].ToString().Replace(" ", ""));
            var docs = r.Database.Tables["nota_item"].Dados.Rows.Cast<DataRow>().ToList();
            Assert.Contains(docs, d => d["tipoDoc"].ToString() == "MDFe" && d["chave"].ToString() == "35260311222333000181580010000000301000012345");
            // The CT-e's nDoc must be stored as an int, taken from the "42" in dtConhecimento.
            Assert.Contains(docs, d => d["tipoDoc"].ToString() == "CT-e" && (int)d["nDoc"] == 42);
            // For status "3" the situacao_mdfe parameter is the empty string.
            Assert.Equal("", ((CrystalDecisions.Shared.ParameterDiscreteValue)r.DataDefinition.ParameterFields["situacao_mdfe"].CurrentValues[0]).Value);
            Assert.NotEmpty((byte[])r.Database.Tables["banco"].Dados.Rows[0]["logotipo"]);
        }

        [Fact]
        public void Email_leva_os_arquivos_do_mdfe()
        {
            var f = Preencher();
            var m = new mdfe("SP");
            string arquivo = m.CriaXML(true);
            // Messages are read back as files from /tmp/welralio_emails, not from a mailbox.
            f.ConfigEmail = new Md_01_00.ContaEmail { Email = "mdfe@transportadora.example", Smtp = "127.0.0.1", Porta = "8725", Senha = "x" };
            var antes = Directory.GetFiles("/tmp/welralio_emails");

            Assert.True(m.EnviarEmail("", "Contratante@Cliente.example", "MDF-e 42", "Segue o MDF-e", new[] { arquivo }));

            // Single fails if no new message names the XML attachment, or if more than one does.
            string eml = Directory.GetFiles("/tmp/welralio_emails").Except(antes).Select(File.ReadAllText).Single(t => t.Contains(f.chave_mdfe + ".xml"));
            // The recipient is passed in mixed case and expected in lower case in the message.
            Assert.Contains("contratante@cliente.example", eml);
        }

        [Fact]
        public void Chave_de_acesso_tem_o_digito_do_modulo_11()
        {
            Preencher();
            string chave = new mdfe("SP").gerar_chave_acesso("SP", "1", 42, "1", new DateTime(2026, 3, 15));

            // Expected prefix: 35 for SP, 2603 from the date, the CNPJ, model 58, series 001,
            // number 000000042 and emission type 1.
            Assert.StartsWith("352603" + Cnpj + "58001000000042" + "1", chave);
            int[] peso = { 4, 3, 2, 9, 8, 7, 6, 5 };
            // The weights 4,3,2,9,8,7,6,5 repeat over the 43 digits, so the last digit gets 2 and
            // the weights climb toward 9 moving left, the usual modulo 11 scheme.
            int soma = Enumerable.Range(0, 43).Sum(i => (chave[i] - '0') * peso[i % 8]);
            // A remainder of 0 or 1 gives check digit 0, otherwise 11 minus the remainder; e.g. a
            // sum of 1000 leaves 10 and gives digit 1.
            Assert.Equal(soma % 11 < 2 ? 0 : 11 - soma % 11, chave[43] - '0');
        }
    }
}
