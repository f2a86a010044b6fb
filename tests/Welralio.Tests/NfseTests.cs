/*
 * Tests the Porto Belo NFS-e client against the database and the nota_servico folder. Preparar
 * resets the test company's nota and corrente rows, inserts RPS 12 and deletes the output folder.
 * Enviar then posts a minimal RPS file with a password: "segredo" is accepted and an empty one is
 * refused. The cancellation and DANFSE tests also set static fields on ns_04_00 before calling,
 * because those fields persist between tests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using nota.Ns_04_00;
using padrao.relatorios.crystal;
using Welralio.classes;
using Welralio.classes.nfse;
using Welralio.Properties;
using Xunit;

namespace Welralio.Tests
{
    // NFS-e de Porto Belo (portal da IPM, substituto stubs/nfse_servidor.py): envio do RPS, cancelamento, código da cidade, DANFSE
    public class NfseTests
    {
        const int Marca = 995;   // empresa_id das linhas de teste
        const int Rps = 12;

        // como o código: a pasta do programa + "nota_servico/..." (sob o xunit a pasta vem sem a barra final)
        static readonly string Pasta = AppDomain.CurrentDomain.BaseDirectory + "nota_servico";

        static comandos_sql Preparar()
        {
            Ambiente.Preparar();
            // Settings.Default is global, so the company and CNPJ are set again on every run.
            Settings.Default.SettingEmpresa = Marca;
            Settings.Default.SettingCnpj = "11222333000181";
            var cs = new comandos_sql();
            cs.RetornaUpdate("DELETE FROM nota WHERE empresa_id = " + Marca);
            cs.RetornaUpdate("DELETE FROM corrente WHERE empresa_id = " + Marca);
            // The RPS starts with status true; an accepted cancellation must turn it false.
            cs.RetornaUpdate("INSERT INTO nota (empresa_id, modelo_nota, nota, status) VALUES (" + Marca + ", 12, " + Rps + ", true)");
            // Only the root folder is removed; the assertions expect enviados and pendente to
            // exist again after the calls.
            if (Directory.Exists(Pasta)) Directory.Delete(Pasta, true);
            return cs;
        }

        static DataRow Nota(comandos_sql cs)
        {
            return cs.RetornaDataSet("SELECT * FROM nota WHERE empresa_id = " + Marca).Tables[0].Rows[0];
        }

        static List<string> Enviar(string senha)
        {
            string rps = Path.Combine(Path.GetTempPath(), "rps_teste.xml");
            // The file holds only the RPS number and the total, written with a decimal comma.
            File.WriteAllText(rps, "<nfse><rps><nro_recibo_provisorio>" + Rps + "</nro_recibo_provisorio></rps><nf><valor_total>200,00</valor_total></nf></nfse>");
            using (var caixas = new Caixas())
            {
                new NFsePortoBelo().EnviarNFse("teste", senha, "PORTO BELO", rps, Rps);
                return caixas.Mensagens;
            }
        }

        [Fact]
        public void EnviaORps()
        {
            var cs = Preparar();
            Assert.Equal(new[] { "Nota Transmitida com sucesso!" }, Enviar("segredo"));
            DataRow nota = Nota(cs);
            Assert.Equal(1012, Convert.ToInt32(nota["numero"]));   // 1000 + o RPS, como o portal respondeu
            // The protocol stored from the reply is 16 characters long.
            Assert.Equal(16, nota["protocolo_nfe"].ToString().Length);
            Assert.Equal("http://127.0.0.1/nfse/1012", nota["resposta_situacao"]);
            // The returned XML is kept as enviados/nfe_<NFS-e number>.xml, the file the DANFSE
            // test reads.
            Assert.Contains("<numero_nfse>1012</numero_nfse>", File.ReadAllText(Path.Combine(Pasta, "enviados", "nfe_1012.xml")));
        }

        [Fact]
        public void RpsRecusado()
        {
            var cs = Preparar();
            Enviar("");
            DataRow nota = Nota(cs);
            // A refusal stores the portal's code 00002 at the start of the error text, leaves
            // numero null and keeps the RPS in pendente/12.xml.
            Assert.StartsWith("00002", nota["motivo_erro_retorno_nfe"].ToString());
            Assert.Equal(DBNull.Value, nota["numero"]);
            Assert.True(File.Exists(Path.Combine(Pasta, "pendente", Rps + ".xml")));
        }

        static bool Cancelar(comandos_sql cs, int numero_nfse)
        {
            // A cash movement for the same RPS on cashier 7; an accepted cancellation must remove
            // it.
            cs.RetornaUpdate("INSERT INTO corrente (empresa_id, caixa_id, nota, modelo_nota, valor) VALUES (" + Marca + ", 7, " + Rps + ", 12, 200)");
            // dtPedido gives the cashier id, 7, matching the corrente row.
            ns_04_00.dtPedido = new DataTable();
            ns_04_00.dtPedido.Columns.Add("id_caixa");
            ns_04_00.dtPedido.Rows.Add(7);
            using (new Caixas())
                return new NFsePortoBelo().CancelarNFse("teste", "segredo", Rps, numero_nfse, "Erro no valor", "PORTO BELO");
        }

        // Aceito (00001): a nota fica cancelada e o caixa estornado; recusado (NFS-e inexistente): nada muda
        [Theory]
        [InlineData(1012, true)]
        [InlineData(5, false)]
        public void CancelaANfseEEstornaSoQuandoAceito(int numero_nfse, bool aceito)
        {
            var cs = Preparar();
            Assert.Equal(aceito, Cancelar(cs, numero_nfse));
            Assert.Equal(!aceito, (bool)Nota(cs)["status"]);
            // Accepted leaves no corrente row; refused keeps the one inserted.
            Assert.Equal(aceito ? 0 : 1, cs.RetornaDataSet("SELECT * FROM corrente WHERE empresa_id = " + Marca).Tables[0].Rows.Count);
        }

        [Fact]
        public void CodigoDaCidade()
        {
            // Only the Porto Belo name has a code; any other city returns an empty string.
            Assert.Equal("8265", new NFsePortoBelo().CodigoCidade("PORTO BELO"));
            Assert.Equal("", new NFsePortoBelo().CodigoCidade("SAO PAULO"));
        }

        [Fact]
        public void DanfseDoArquivoDeRetorno()
        {
            Preparar();
            // Enviar runs first so that enviados/nfe_1012.xml exists for LeXML.
            Enviar("segredo");
            ns_04_00.dtEmitente = new DataTable();
            foreach (var c in new[] { "inscricao_municipal", "endereco", "cidade", "estado", "fone", "email" }) ns_04_00.dtEmitente.Columns.Add(c);
            ns_04_00.dtEmitente.Rows.Add("123", "Rua A", "PORTO BELO", "SC", "4733330000", "a@b.com");
            var tomador = new DataTable();
            foreach (var c in new[] { "cgc_cic", "nome", "inscricao_municipal", "endereco", "fone", "cidade", "estado", "email" }) tomador.Columns.Add(c);
            ns_04_00.drTomador = tomador.Rows.Add("44555666000177", "Tomador", "", "Rua B", "", "ITAJAI", "SC", "");
            // The tax fields are set as text with a decimal comma.
            foreach (var t in new[] { ns_04_00.txtValorPIS, ns_04_00.txtValorCofins, ns_04_00.txtValorIRRF, ns_04_00.txtValorINSS, ns_04_00.txtDeducao, ns_04_00.txtDescCondicionado })
                t.Text = "0,00";
            ns_04_00.txtValorISS.Text = "10,00";
            ns_04_00.txtTotalServico.Text = ns_04_00.txtValorLiquido.Text = ns_04_00.txtBaseCalculo.Text = "200,00";
            // LeXML builds the DANFSE; relatorios_crystal.ultimo holds the last report, so its
            // parameters can be checked.
            new NFsePortoBelo().LeXML(Path.Combine(Pasta, "enviados", "nfe_1012.xml"));
            var campos = relatorios_crystal.ultimo.DataDefinition.ParameterFields;
            Assert.Equal("1012", ((CrystalDecisions.Shared.ParameterDiscreteValue)campos["nota"].CurrentValues[0]).Value);
            Assert.Equal("200,00", ((CrystalDecisions.Shared.ParameterDiscreteValue)campos["total_servico"].CurrentValues[0]).Value);
            // The competência is the month of the test run, in MM/yyyy form.
            Assert.Equal(DateTime.Today.ToString("MM/yyyy"), ((CrystalDecisions.Shared.ParameterDiscreteValue)campos["competencia"].CurrentValues[0]).Value);
        }

        [Fact]
        public void CopiaDaConfiguracao()
        {
            var config = new ConfiguracoesNFe { nome_configuracao = "NFS-e" };
            // ShallowCopy returns a separate object: assigning a field on the copy leaves the
            // original unchanged.
            var copia = config.ShallowCopy();
            copia.nome_configuracao = "outra";
            Assert.Equal("NFS-e", config.nome_configuracao);
            Assert.Equal("outra", copia.nome_configuracao);
        }
    }
}
