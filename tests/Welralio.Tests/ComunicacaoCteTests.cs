/*
 * Tests send the CT-e, the CT-e OS and the simplified CT-e through comunicacao_cte and
 * cte_simplificado to a local SEFAZ HTTP server. They then check the files written under per-month
 * sent folders and the nota and nota_calculos rows. Autorizar fixes the order a send needs:
 * generate the XML from the filled form, write the nota and nota_calculos rows, add the XML and
 * CT-e rows to the form tables, and only then call EnviaCTeSefaz. The percentual column of
 * nota_calculos follows the state: 1 as inserted, 2 after authorization, 3 after cancellation.
 * Caixas records message boxes, and most tests expect none.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using nota;
using Welralio.classes;
using Welralio.classes.cte;
using Welralio.Properties;
using Xunit;

namespace Welralio.Tests
{
    // CT-e 4.00 e CT-e Simplificado pela SEFAZ por HTTP (substituto stubs/sefaz_cte_servidor.py): status, autorização, cancelamento, CC-e
    public class ComunicacaoCteTests
    {
        static comandos_sql cs { get { return new comandos_sql(); } }

        static DataRow Linha(string sql)
        {
            // Returns the first row of the first table. A query that finds nothing throws here and
            // fails the test.
            return cs.RetornaDataSet(sql).Tables[0].Rows[0];
        }

        static XmlElement Arquivo(string caminho)
        {
            var doc = new XmlDocument();
            doc.Load(caminho);
            return doc.DocumentElement;
        }

        // As linhas que o formulário grava antes de enviar: a nota (uso) e o seu XML em nota_calculos (tipo_nota)
        static void Linhas(int marca, int uso, int tipo, int numero)
        {
            // Both tables are cleared for the company, so each test finds only the rows it
            // inserts.
            cs.RetornaUpdate("DELETE FROM nota WHERE empresa_id = " + marca);
            cs.RetornaUpdate("DELETE FROM nota_calculos WHERE empresa_id = " + marca);
            // The uso value goes into both uso and modelo_nota. Status is true and there is no
            // protocol yet, as before a send.
            cs.RetornaUpdate("INSERT INTO nota (empresa_id, uso, modelo_nota, nota, status) VALUES (" + marca + ", " + uso + ", " + uso + ", " + numero + ", true)");
            // percentual 1 is the starting state, which authorization moves to 2 and cancellation
            // to 3.
            cs.RetornaUpdate("INSERT INTO nota_calculos (empresa_id, tipo_nota, numero, percentual) VALUES (" + marca + ", " + tipo + ", " + numero + ", 1)");
        }

        // Gera o CT-e (ou o CT-e OS) do formulário e o autoriza pela comunicacao_cte
        static comunicacao_cte Autorizar(Cp_01_00 f, bool os = false)
        {
            var ce = new conhecimento_eletronico();
            // The generated XML lands in f.MeuXML, which is read below.
            if (os) ce.GeraXMLConhecimento400_servico(true); else ce.GeraXMLConhecimento400(true);
            Linhas(CteTests.Marca, 11, 14, f.numero_cte);
            // These rows must be in the form tables before the send.
            f.dtCTeXML.Rows.Add(f.MeuXML);
            f.dtCTe.Rows.Add(f.numero_cte, 7, true);
            var com = new comunicacao_cte(2, "4.00");
            // A false return stops the test here, before any file is checked.
            Assert.True(com.EnviaCTeSefaz());
            return com;
        }

        static string Protocolo(int marca, int uso, int numero)
        {
            // ToString on a null protocol gives an empty string, which the CT-e OS test compares
            // against.
            return Linha("SELECT protocolo_nfe FROM nota WHERE empresa_id = " + marca + " AND uso = " + uso + " AND nota = " + numero)[0].ToString();
        }

        [Fact]
        public void Status_pela_comunicacao_cte()
        {
            CteTests.Preencher();
            // Status query with UF code 35 and tpAmb 2. The server's success text is expected
            // back.
            using (new Caixas())
                Assert.Equal("Serviço em Operação", new comunicacao_cte(2, "4.00").ConsultaStatus(35, "4.00", "2"));
        }

        // Sem o certificado configurado no repositório: avisa e devolve o erro, sem chamar a SEFAZ
        [Fact]
        public void Sem_certificado_o_status_devolve_o_erro()
        {
            CteTests.Preencher();
            CteSimplificadoTests.Preencher();
            // No installed certificate has this subject. It is restored in the finally block, so
            // later tests still find the real one.
            Settings.Default.certificado_nfe = "CN=Outro Certificado";
            try
            {
                using (var caixas = new Caixas())
                {
                    // Both classes return the same error string instead of calling the server, and
                    // show it in a box.
                    Assert.Equal("<erro>Certificado não localizado!</erro>", new comunicacao_cte(2, "4.00").ConsultaStatus(35, "4.00", "2"));
                    Assert.Equal("<erro>Certificado não localizado!</erro>", new cte_simplificado(2, "4.00").ConsultaStatus(35, "4.00", "2"));
                    Assert.Contains("Certificado não localizado!", caixas.Mensagens);
                }
            }
            finally { Settings.Default.certificado_nfe = "CN=Welralio Teste CTe"; }
        }

        [Fact]
        public void Autoriza_o_cte_grava_o_cteProc_e_as_linhas()
        {
            var f = CteTests.Preencher();
            using (var caixas = new Caixas())
            {
                var com = Autorizar(f);

                // Files go under a yyyyMM folder for the sending month, named by the key plus
                // -procCTe.xml.
                var proc = Arquivo(Path.Combine(com.vPastaXMLEnviados, DateTime.Now.ToString("yyyyMM"), f.chave_cte + "-procCTe.xml"));
                Assert.Equal("cteProc", proc.Name);
                Assert.Equal("CTe", proc.FirstChild.Name);
                Assert.Equal("100", proc.GetElementsByTagName("cStat")[0].InnerText);
                string nProt = proc.GetElementsByTagName("nProt")[0].InnerText;
                // The nProt in the file must also be saved as the protocolo_nfe of nota 42.
                Assert.Equal(nProt, Protocolo(CteTests.Marca, 11, 42));
                var calculos = Linha("SELECT percentual, descricao FROM nota_calculos WHERE empresa_id = " + CteTests.Marca + " AND tipo_nota = 14 AND numero = 42");
                // percentual went from 1 to 2, and descricao holds the returned XML with the same
                // nProt.
                Assert.Equal(2, Convert.ToInt32(calculos["percentual"]));
                Assert.Contains("<nProt>" + nProt + "</nProt>", calculos["descricao"].ToString());
                Assert.Empty(caixas.Mensagens);
            }
        }

        [Fact]
        public void Autoriza_o_cte_os()
        {
            var f = CteTests.Preencher("67 - CT-e OS");
            // The OS variant gets its retention values set to zero and its notes cleared.
            f.txtValPIS.Text = f.txtValCofins.Text = f.txtValIR.Text = f.txtValINSS.Text = f.txtValCSLL.Text = "0";
            f.dtNotas.Rows.Clear();
            using (var caixas = new Caixas())
            {
                var com = Autorizar(f, true);

                var proc = Arquivo(Path.Combine(com.vPastaXMLEnviados, DateTime.Now.ToString("yyyyMM"), f.chave_cte + "-procCTe.xml"));
                // In this cteProc the first child is CTeOS, where the road CT-e has CTe.
                Assert.Equal("CTeOS", proc.FirstChild.Name);
                Assert.Equal("100", proc.GetElementsByTagName("cStat")[0].InnerText);
                Assert.NotEqual("", Protocolo(CteTests.Marca, 11, f.numero_cte));
                Assert.Empty(caixas.Mensagens);
            }
        }

        [Fact]
        public void Segunda_autorizacao_e_duplicidade_com_o_mesmo_protocolo()
        {
            var f = CteTests.Preencher();
            using (var caixas = new Caixas())
            {
                Autorizar(f);
                string nProt = Protocolo(CteTests.Marca, 11, 42);
                // Clearing the protocol makes the CT-e look unsent. The second send must get the
                // same nProt back from the duplicate answer, with no box shown.
                cs.RetornaUpdate("UPDATE nota SET protocolo_nfe = NULL WHERE empresa_id = " + CteTests.Marca);

                Assert.True(new comunicacao_cte(2, "4.00").EnviaCTeSefaz());
                Assert.Equal(nProt, Protocolo(CteTests.Marca, 11, 42));
                Assert.Empty(caixas.Mensagens);
            }
        }

        [Fact]
        public void Cancela_o_cte_e_o_ja_cancelado_so_acerta_a_nota()
        {
            var f = CteTests.Preencher();
            using (var caixas = new Caixas())
            {
                var com = Autorizar(f);
                string nProt = Protocolo(CteTests.Marca, 11, 42);
                com.CancelarCTe(f.chave_cte, "Cancelado por erro de digitacao", nProt, "2");

                // Cancel event files are named with the prefix 110111, then the key, then
                // -canc.xml, in the month folder under cte/enviados in the base directory.
                var proc = Arquivo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cte", "enviados", DateTime.Now.ToString("yyyyMM"), "110111" + f.chave_cte + "-canc.xml"));
                Assert.Equal("retEventoCTe", proc.LastChild.Name);
                Assert.Equal("infEvento", proc.LastChild.FirstChild.Name);
                // The event reply must carry cStat 135. The nota status turns false, the reason is
                // saved, and percentual becomes 3.
                Assert.Equal("135", proc.GetElementsByTagName("cStat")[0].InnerText);
                var nota = Linha("SELECT status, motivo_cancelamento FROM nota WHERE empresa_id = " + CteTests.Marca + " AND uso = 11 AND nota = 42");
                Assert.False((bool)nota["status"]);
                Assert.Equal("Cancelado por erro de digitacao", nota["motivo_cancelamento"]);
                Assert.Equal(3, Convert.ToInt32(Linha("SELECT percentual FROM nota_calculos WHERE empresa_id = " + CteTests.Marca + " AND tipo_nota = 14 AND numero = 42")[0]));

                // Setting status back to true and cancelling again covers the case of a CT-e that
                // is already cancelled. The nota row must be set to false again, still without a
                // box.
                cs.RetornaUpdate("UPDATE nota SET status = true WHERE empresa_id = " + CteTests.Marca);
                com.CancelarCTe(f.chave_cte, "Cancelado por erro de digitacao", nProt, "2");
                Assert.False((bool)Linha("SELECT status FROM nota WHERE empresa_id = " + CteTests.Marca + " AND uso = 11 AND nota = 42")[0]);
                Assert.Empty(caixas.Mensagens);
            }
        }

        [Fact]
        public void Carta_de_correcao_pela_comunicacao_cte()
        {
            var f = CteTests.Preencher();
            using (var caixas = new Caixas())
            {
                var com = Autorizar(f);
                // dtItensCorrecao starts without columns, so the test adds grupo, campo, alterar
                // and item before adding the single correction row.
                foreach (var c in new[] { "grupo", "campo", "alterar", "item" })
                    com.dtItensCorrecao.Columns.Add(c);
                com.dtItensCorrecao.Rows.Add("ide", "xMunFim", "JOINVILLE", "1");
                com.CartaCorrecao(f.chave_cte);

                Assert.True(com.sucesso_carta_correcao);
                // CC-e files are named with the prefix 110110 and end in -cce.xml, under cte/cce
                // by month. valorAlterado must hold the new value.
                var cce = Arquivo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cte", "cce", DateTime.Now.ToString("yyyyMM"), "110110" + f.chave_cte + "-cce.xml"));
                Assert.Equal("JOINVILLE", cce.GetElementsByTagName("valorAlterado")[0].InnerText);
                Assert.Equal("infEvento", cce.LastChild.FirstChild.Name);
                Assert.Empty(caixas.Mensagens);
            }
        }

        [Fact]
        public void Status_pelo_cte_simplificado()
        {
            CteSimplificadoTests.Preencher();
            using (new Caixas())
                Assert.Equal("Serviço em Operação", new cte_simplificado(2, "4.00").ConsultaStatus(35, "4.00", "2"));
        }

        // CT-e Simplificado: gera do Cp_06_00, autoriza e cancela
        [Fact]
        public void Simplificado_autorizado_e_cancelado()
        {
            var f = CteSimplificadoTests.Preencher();
            using (var caixas = new Caixas())
            {
                var simp = new cte_simplificado(2, "4.00");
                simp.GeraXMLConhecimento400(true);
                // The simplified CT-e uses company 993, uso 37, tipo_nota 33 and number 8,
                // matching the checks below.
                Linhas(993, 37, 33, 8);
                // The key generated above is copied to txtChaveAcesso before the send.
                f.txtChaveAcesso.Text = f.chave_cte;
                f.dtCTeXML.Rows.Add(f.MeuXML);
                f.dtCTe.Rows.Add(8, 7, true);

                Assert.True(simp.EnviaCTeSefaz());
                var proc = Arquivo(Path.Combine(simp.vPastaXMLEnviados, DateTime.Now.ToString("yyyyMM"), f.chave_cte + "-procCTe.xml"));
                Assert.Equal("CTeSimp", proc.FirstChild.Name);
                string nProt = Protocolo(993, 37, 8);
                Assert.Equal(proc.GetElementsByTagName("nProt")[0].InnerText, nProt);
                // The same percentual states apply as for the full CT-e: 2 after authorization.
                Assert.Equal(2, Convert.ToInt32(Linha("SELECT percentual FROM nota_calculos WHERE empresa_id = 993 AND tipo_nota = 33 AND numero = 8")[0]));

                simp.CancelarCTe(f.chave_cte, "Cancelado por erro de digitacao", nProt, "2");
                Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cte", "enviados", DateTime.Now.ToString("yyyyMM"), "110111" + f.chave_cte + "-canc.xml")));
                Assert.False((bool)Linha("SELECT status FROM nota WHERE empresa_id = 993 AND uso = 37 AND nota = 8")[0]);
                Assert.Empty(caixas.Mensagens);
            }
        }
    }
}
