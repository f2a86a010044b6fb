/*
 * Most tests write the company's CIOT configuration, fill the forms that one Acessa_eFrete code
 * reads, and make the call inside a Caixas so message boxes are answered and recorded. Each then
 * checks the return value, the recorded messages or the XML request the local server saved under
 * Pasta. Configurar rewrites the parameter 94 row for Marca before a new e_frete_ciot is built.
 * Aberta opens an operation with code 4, so the cancel, PDF, payment and trip codes find a CIOT in
 * txtCIOT. Enviado reads only the newest request of a kind, so each check must follow its own
 * call.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using nota;
using padrao;
using Welralio.classes;
using Welralio.classes.CIOT;
using Welralio.Properties;
using Xunit;

namespace Welralio.Tests
{
    // CIOT (e-Frete, substituto stubs/efrete_servidor.py): cada Acessa_eFrete(tipo) com os dados do seu formulário
    public class CiotTests
    {
        /// <summary>
        /// Company id for every row these tests write. Deleting by it before each insert keeps one
        /// test's parameter rows from leaking into the next.
        /// </summary>
        const int Marca = 994;   // empresa_id das linhas de teste
        /// <summary>
        /// Folder where the local server writes each request it receives, as files ending in
        /// -&lt;operation&gt;.xml that Enviado searches.
        /// </summary>
        const string Pasta = "/tmp/welralio_efrete";   // onde o substituto grava o que recebe

        // Configuração do e-Frete da empresa (parâmetro 94: "?|?|tipo_login|usuário|senha", status = homologação)
        static e_frete_ciot Configurar(int tipo_login = 1)
        {
            Ambiente.Preparar();
            // Set before any SQL, so the company the program works with is Marca, whose rows are
            // written below.
            Settings.Default.SettingEmpresa = Marca;
            // The same subject that ComunicacaoCteTests puts back in its finally block after
            // trying a certificate that cannot be found.
            Settings.Default.certificado_nfe = "CN=Welralio Teste CTe";
            var cs = new comandos_sql();
            // Deleting first leaves exactly one item 94 row for Marca, whatever earlier tests
            // wrote.
            cs.RetornaUpdate("DELETE FROM empresa_parametro WHERE empresa_id = " + Marca);
            // The third '|' field carries tipo_login. For example, Configurar(0) stores
            // 'x|y|0|transportadora|segredo', and the login test then expects the fourth field,
            // transportadora, as Usuario in the request.
            cs.RetornaUpdate("INSERT INTO empresa_parametro (empresa_id, item, campo_string, status) VALUES (" + Marca + ", 94, 'x|y|" + tipo_login + "|transportadora|segredo', true)");
            return new e_frete_ciot();
        }

        // O último pedido da operação que o substituto recebeu
        static XmlDocument Enviado(string operacao)
        {
            var doc = new XmlDocument();
            // Sorting by last write time and taking the last file picks the newest request of that
            // operation, so a test reads its own Gravar and not one from an earlier test. With no
            // matching file, Last throws and the test fails.
            doc.Load(Directory.GetFiles(Pasta, "*-" + operacao + ".xml").OrderBy(File.GetLastWriteTimeUtc).Last());
            return doc;
        }

        static string[] Valores(XmlDocument doc, string campo)
        {
            // local-name() matches the element whatever its namespace. Every match comes back in
            // document order, so comparing whole arrays also checks how many were sent: a single
            // Placa proves the deleted vehicle was left out.
            return doc.SelectNodes("//*[local-name()='" + campo + "']").Cast<XmlNode>().Select(n => n.InnerText).ToArray();
        }

        static DataRow Parte(string nome, string documento)
        {
            // Plain string columns, filled by position in the Rows.Add call below.
            var dt = new DataTable();
            foreach (var c in new[] { "nome", "cgc_cic", "bairro", "endereco", "numero_imovel", "complemento", "cep", "codigo_municipio", "email", "fone", "rntrc", "cnh" })
                dt.Columns.Add(c);
            // Rows.Add returns the new row, already inside dt. Its cnh 98765432109 is the CNH the
            // opening test expects in the request.
            return dt.Rows.Add(nome, documento, "Centro", "Rua " + nome, "10", "", "88000000", "4205407", "contato@parte.example", "(48) 99988-7766", "12345678", "98765432109");
        }

        static Ge_04_00 Pessoa(string documento)
        {
            var f = new Ge_04_00();
            // City and state are given by name. The driver test expects them to become
            // CodigoMunicipio 4205407 in the request.
            f.cbCidade.Text = "FLORIANOPOLIS"; f.cbEstado.Text = "SC";
            // An 11-digit document (a CPF), unlike the 14-digit CNPJ that makes the owner tests
            // expect TipoPessoa Juridica.
            f.txtCgcCic.Text = documento; f.txtCnh.Text = "98765432109"; f.txtNascimento.Text = "10/05/1980"; f.txtRntrc.Text = "12345678";
            f.txtNome.Text = "JOSE MOTORISTA"; f.txtEndereco.Text = "Rua das Flores"; f.txtNumero.Text = "10"; f.txtCep.Text = "88000000";
            f.txtBairro.Text = "Centro"; f.txtFone.Text = "(48) 3333-4444";
            return f;
        }

        // Uma operação normal de SP para SC: um veículo (e um excluído), uma viagem com uma nota e um pagamento (e um excluído)
        static Ot_01_00 Operacao()
        {
            var f = new Ot_01_00();
            f.cbTac.SelectedIndex = 0;
            f.cbCodTipoCarga.Text = "5 - Carga geral"; f.cbAltoDesempenho.Text = "Não"; f.cbDestinacaoComercial.Text = "Não"; f.cbFreteRetorno.Text = "Não";
            f.cbTipoPagtoCiot.Text = "eFRETE"; f.cbNCM.Text = "8471"; f.cbTipoEmbalagem.SelectedIndex = 2;
            // Ticks gives a different operation number on each run and in each test.
            f.txtCNPJMatriz.Text = "11222333000181"; f.txtNumeroOT.Text = DateTime.Now.Ticks.ToString(); f.txtPeso.Text = "1200";
            f.txtIRRF.Text = f.txtSEST.Text = f.txtINSS.Text = f.txtISSQN.Text = f.txtOutrosImpostos.Text = "0";
            // One DataRow serves as both contracted party and driver, so its CNH 98765432109 is
            // what the opening sends.
            f.drContratado = f.drMotorista = Parte("JOSE MOTORISTA", "12345678909");
            // The same row fills all three of these roles.
            f.drDestinatario = f.drContratante = f.drTomador = Parte("CLIENTE SA", "11222333000181");
            // Fields are set by position. The 10 next to Bonus and the 5 next to Multa are the
            // OutrosCreditos and OutrosDebitos that the trip test expects.
            f.dtViagens.Rows.Add("01001000", "88000000", "3550308", "4205407", "CT-e 42", "700", "1500", "1500", "500", "1000", "0", "100",
                "10", "Bonus", "0", "5", "Multa", "e-Frete", "1", "False");
            f.dtNotasFiscais.Rows.Add("1", "8471", "10/12/2026", "ELETRONICOS", "SemDiferenca", "QuantidadeDesembarque", "Kg", "SemQuebra", "Nenhum",
                "0", "1234", "1200", "1", "20", "1,25", "24000");
            f.dtVeiculos.Rows.Add("XYZ9Z99");
            f.dtPagamentos.Rows.Add("P0", "15/12/2026", "100", "Adiantamento", "", "1234", "5678", "001", "Conta Corrente", "E-Frete", "False");
            // AcceptChanges turns the first rows from Added to Unchanged, so the Delete below only
            // marks them Deleted. A Delete on an Added row would remove the row from the table
            // instead.
            f.dtVeiculos.AcceptChanges(); f.dtPagamentos.AcceptChanges();
            // Each table now holds a Deleted row before the live one. So dtPagamentos.Rows[1] is
            // P1, which the payment test marks as sent, and the opening test expects only ABC1D23
            // and P1.
            f.dtVeiculos.Rows[0].Delete(); f.dtPagamentos.Rows[0].Delete();
            f.dtVeiculos.Rows.Add("ABC1D23");
            f.dtPagamentos.Rows.Add("P1", "15/12/2026", "500", "Adiantamento", "", "1234", "5678", "001", "Conta Corrente", "E-Frete", "False");
            return f;
        }

        // Abre a operação e põe o CIOT no formulário, como a tela faz
        static Ot_01_00 Aberta(e_frete_ciot ciot)
        {
            var f = Operacao();
            // Code 4 opens the operation. The Caixas is disposed right after, so later calls that
            // show boxes need their own.
            using (new Caixas()) Assert.True(ciot.Acessa_eFrete(4));
            // The later codes act on this CIOT, and the cancel test expects it inside the
            // confirmation message.
            f.txtCIOT.Text = ciot.CodigoIdentificacaoOperacao;
            return f;
        }

        [Fact]
        public void Login_com_usuario_e_senha()
        {
            var ciot = Configurar(0);
            using (var caixas = new Caixas())
            {
                // Login type 0 uses user and password. Caixas captures the success text from the
                // message box.
                Assert.True(ciot.Acessa_eFrete(0));
                Assert.Contains("Login efetuado com sucesso!", caixas.Mensagens);
            }
            // Usuario must be the fourth field of the configuration string.
            Assert.Equal(new[] { "transportadora" }, Valores(Enviado("Login"), "Usuario"));
        }

        [Fact]
        public void Grava_o_motorista_com_a_cidade_e_a_cnh()
        {
            var ciot = Configurar();
            // The returned form is not kept. The request must carry the CNH typed in it and the
            // code of the city named in it.
            Pessoa("12345678909");
            using (new Caixas()) Assert.True(ciot.Acessa_eFrete(1));
            var doc = Enviado("Gravar");
            Assert.Equal(new[] { "98765432109" }, Valores(doc, "CNH"));
            Assert.Equal(new[] { "4205407" }, Valores(doc, "CodigoMunicipio"));
        }

        [Fact]
        public void Grava_o_proprietario_pessoa_juridica()
        {
            var ciot = Configurar();
            Pessoa("11222333000181");
            // Code 2 records the owner. A 14-digit document must give TipoPessoa Juridica.
            using (new Caixas()) Assert.True(ciot.Acessa_eFrete(2));
            Assert.Equal(new[] { "Juridica" }, Valores(Enviado("Gravar"), "TipoPessoa"));
        }

        // Com login por usuário e senha não há certificado: os demais serviços vão sem ele
        [Fact]
        public void Com_usuario_e_senha_grava_o_proprietario()
        {
            var ciot = Configurar(0);
            Pessoa("11222333000181");
            using (new Caixas()) Assert.True(ciot.Acessa_eFrete(2));
            Assert.Equal(new[] { "Juridica" }, Valores(Enviado("Gravar"), "TipoPessoa"));
        }

        [Fact]
        public void Grava_o_veiculo()
        {
            var ciot = Configurar();
            // The vehicle form is filled by name. Code 3 must turn SAO PAULO/SP into
            // CodigoMunicipio 3550308 and send the plate and body type as typed.
            var f = new Ge_52_00();
            f.cbMunicipio.Text = "SAO PAULO"; f.cbUF.Text = "SP"; f.cbAnoFabricacao.Text = "2020"; f.cbAnoModelo.Text = "2021";
            f.txtCapacidadeKG.Text = "20000"; f.txtCapacidadeM3.Text = "80"; f.txtChassis.Text = "9BWZZZ377VT004251"; f.txtCor.Text = "BRANCA";
            f.cbMarca.Text = "VOLVO"; f.txtModeloVeiculo.Text = "FH 540"; f.cbNumeroEixos.Text = "3"; f.txtPlaca.Text = "ABC1D23";
            f.txtRenavam.Text = "12345678901"; f.txtRntrc.Text = "12345678"; f.txtPeso.Text = "8000";
            f.cbTipoCarroceria.Text = "FechadaOuBau"; f.cbTipoRodado.Text = "Cavalo";
            using (new Caixas()) Assert.True(ciot.Acessa_eFrete(3));
            var doc = Enviado("Gravar");
            Assert.Equal(new[] { "ABC1D23" }, Valores(doc, "Placa"));
            Assert.Equal(new[] { "FechadaOuBau" }, Valores(doc, "TipoCarroceria"));
            Assert.Equal(new[] { "3550308" }, Valores(doc, "CodigoMunicipio"));
        }

        [Fact]
        public void Abre_a_operacao_com_os_veiculos_em_uso_e_guarda_o_ciot()
        {
            var ciot = Configurar();
            Aberta(ciot);

            // The CIOT must be exactly twelve digits.
            Assert.Matches("^[0-9]{12}$", ciot.CodigoIdentificacaoOperacao);
            var doc = Enviado("AdicionarOperacaoTransporte");
            // Only the live rows are sent: ABC1D23 and P1, not the Deleted XYZ9Z99 and P0.
            Assert.Equal(new[] { "ABC1D23" }, Valores(doc, "Placa"));
            Assert.Equal(new[] { "P1" }, Valores(doc, "IdPagamentoCliente"));
            Assert.Equal("98765432109", Valores(doc, "CNH").Single());
        }

        [Fact]
        public void Cancela_a_operacao_e_depois_nao_ha_pdf()
        {
            var ciot = Configurar();
            var f = Aberta(ciot);
            f.txtMotivoCancelamento.Text = "Carga desistida";
            using (var caixas = new Caixas())
            {
                Assert.True(ciot.Acessa_eFrete(5));
                // After the cancel, the PDF code returns false for the same operation.
                Assert.False(ciot.Acessa_eFrete(6));
                // The confirmation text embeds the CIOT that Aberta put in txtCIOT.
                Assert.Contains("OT05 - Operação " + f.txtCIOT.Text + " cancelada", caixas.Mensagens);
            }
        }

        [Fact]
        public void Pdf_da_operacao()
        {
            var ciot = Configurar();
            var f = Aberta(ciot);
            Assert.True(ciot.Acessa_eFrete(6));
            // ASCII decoding keeps one character per byte, which is enough to find the %PDF header
            // and the CIOT digits.
            string pdf = System.Text.Encoding.ASCII.GetString(ciot.arquivoPDF);
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains(f.txtCIOT.Text, pdf);
        }

        [Fact]
        public void Pagamentos_vao_com_o_seu_tipo()
        {
            var ciot = Configurar();
            var f = Aberta(ciot);
            // Rows[1] is P1, which comes after the Deleted P0. Marking it as sent leaves P2 and P3
            // as the payments to add.
            f.dtPagamentos.Rows[1]["enviado"] = "True";
            // The payment type text is mapped in row order: Tranferência Bancária becomes
            // TransferenciaBancaria and Outros becomes Parceiro.
            f.dtPagamentos.Rows.Add("P2", "20/12/2026", "300", "Estadia", "", "", "", "", "Indefinido", "Tranferência Bancária", "False");
            f.dtPagamentos.Rows.Add("P3", "22/12/2026", "700", "Quitação", "", "", "", "", "Indefinido", "Outros", "False");
            using (new Caixas()) Assert.True(ciot.Acessa_eFrete(7));
            var doc = Enviado("AdicionarPagamento");
            Assert.Equal(new[] { "P2", "P3" }, Valores(doc, "IdPagamentoCliente"));
            Assert.Equal(new[] { "TransferenciaBancaria", "Parceiro" }, Valores(doc, "TipoPagamento"));
        }

        [Fact]
        public void Viagens_levam_creditos_e_debitos()
        {
            var ciot = Configurar();
            Aberta(ciot);
            // Code 8 adds the trip from dtViagens to the opened operation.
            using (new Caixas()) Assert.True(ciot.Acessa_eFrete(8));
            var doc = Enviado("AdicionarViagem");
            Assert.Equal("10", Valores(doc, "OutrosCreditos").Single());
            Assert.Equal("5", Valores(doc, "OutrosDebitos").Single());
        }

        [Fact]
        public void Telefone_com_ddd_entre_parenteses_separa_ddd_e_numero()
        {
            // The 55 before the parentheses is dropped. The area code is the digits inside them,
            // and the number loses its hyphen, giving 48 and 33334444.
            string[] partes = new e_frete_ciot().PegaTelefone("55 (48) 3333-4444").Split('|');

            Assert.Equal("48", partes[0]);
            // Trim lets the landline check look only at the digits, while the mobile case below
            // checks the whole string.
            Assert.Equal("33334444", partes[1].Trim());
            // celular: o número começa pelo 9, sem o espaço depois do parêntese
            Assert.Equal("48|998123456", new e_frete_ciot().PegaTelefone("(48) 99812-3456"));
        }

        [Fact]
        public void Sem_configuracao_do_e_frete_avisa_e_nao_acessa()
        {
            Ambiente.Preparar();
            Settings.Default.SettingEmpresa = Marca;
            // Configurar is not called here. The rows are removed, so no configuration exists for
            // Marca.
            new comandos_sql().RetornaUpdate("DELETE FROM empresa_parametro WHERE empresa_id = " + Marca);
            using (var caixas = new Caixas())
            {
                // Code 4 returns false, and the recorded box text begins with Dados não
                // configurados.
                Assert.False(new e_frete_ciot().Acessa_eFrete(4));
                Assert.Contains(caixas.Mensagens, m => m.StartsWith("Dados não configurados"));
            }
        }

        [Fact]
        public void Configuracao_so_com_dois_campos_nao_quebra_a_leitura()
        {
            Ambiente.Preparar();
            Settings.Default.SettingEmpresa = Marca;
            var cs = new comandos_sql();
            cs.RetornaUpdate("DELETE FROM empresa_parametro WHERE empresa_id = " + Marca);
            // Only two fields are given, so the login type, user and password positions are
            // missing.
            cs.RetornaUpdate("INSERT INTO empresa_parametro (empresa_id, item, campo_string, status) VALUES (" + Marca + ", 94, 'x|y', true)");
            var ciot = new e_frete_ciot();
            // Reading the short string must not throw, and status true must still set homologacao.
            ciot.PegaConfiguracoes();

            Assert.True(ciot.homologacao);
        }
    }
}
