/*
 * Builds a signed CT-e from a filled Cp_01_00, wraps it in a cteProc file with a fixed
 * authorization protocol, and checks what ImportarXML puts in DadosCTe. The DACTE tests pass that
 * DadosCTe, or one built by hand, to the Monta builders and read the report's data tables and
 * parameters instead of printing them. The builders that take participant ids need rows in
 * diversos, diversos_juridica and diversos_enderecos, which Participante writes. ChaveEQr checks
 * the barcode string and the QR image that each report stores.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using CrystalDecisions.CrystalReports.Engine;
using MessagingToolkit.QRCode.Codec;
using nota;
using Welralio.classes;
using Welralio.classes.cte;
using Xunit;

namespace Welralio.Tests
{
    // CT-e autorizado: a importação do XML (ImportarXML) e o DACTE, lido nas tabelas e parâmetros que o relatório guarda
    public class CteDacteTests
    {
        // O XML gerado e assinado, dentro de um cteProc com o protocolo de autorização
        static string Autorizado(Cp_01_00 f)
        {
            // Generation leaves the signed XML in f.MeuXML and the key in f.chave_cte, and both
            // are read below.
            new conhecimento_eletronico().GeraXMLConhecimento400(true);
            string arquivo = Path.Combine(Path.GetTempPath(), f.chave_cte + "-procCTe.xml");
            // Taking the Substring from <CTe drops whatever comes before the CTe element, so it
            // nests inside cteProc. The protCTe carries the same key, cStat 100 and a fixed nProt.
            File.WriteAllText(arquivo, "<cteProc xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"4.00\">" + f.MeuXML.Substring(f.MeuXML.IndexOf("<CTe")) +
                "<protCTe versao=\"4.00\"><infProt><tpAmb>2</tpAmb><verAplic>1</verAplic><chCTe>" + f.chave_cte + "</chCTe><dhRecbto>2026-03-15T10:31:00-03:00</dhRecbto>" +
                "<nProt>135260000000001</nProt><cStat>100</cStat><xMotivo>Autorizado o uso do CT-e</xMotivo></infProt></protCTe></cteProc>");
            return arquivo;
        }

        // Um participante em diversos, com inscrição estadual e endereço de tipo 1; record_id dado ou da sequência
        static string Participante(string nome, string cnpj, int id = 0)
        {
            var cs = new comandos_sql();
            // With an id, old rows for that id are removed from the three tables and the diversos
            // row is inserted with that record_id. Without an id, the database assigns record_id
            // and RETURNING hands it back.
            if (id > 0)
                cs.RetornaUpdate(new List<string> { "DELETE FROM diversos WHERE record_id = " + id, "DELETE FROM diversos_juridica WHERE empresa_id = " + id,
                    "DELETE FROM diversos_enderecos WHERE empresa_id = " + id, "INSERT INTO diversos (record_id, nome, cgc_cic) VALUES (" + id + ", '" + nome + "', '" + cnpj + "')" });
            else
                id = (int)cs.RetornaScalar("INSERT INTO diversos (nome, cgc_cic) VALUES ('" + nome + "', '" + cnpj + "') RETURNING record_id");
            // Both tables key the participant by empresa_id = record_id. IE 123456789 and the
            // address reappear formatted on the DACTE, for example RUA TRANSPORTADORA TESTE, 10
            // CEP: 01001-000.
            cs.RetornaUpdate(new List<string> {
                "INSERT INTO diversos_juridica (empresa_id, inscricao_estadual) VALUES (" + id + ", '123456789')",
                "INSERT INTO diversos_enderecos (empresa_id, tipo_endereco, cep, endereco, numero_imovel, bairro, cidade, estado) VALUES (" + id + ", 1, '01001000', 'RUA " + nome + "', '10', 'CENTRO', 'SAO PAULO', 'SP')" });
            return id.ToString();
        }

        static DataTable Tabela(ReportDocument r, string nome) => r.Database.Tables[nome].Dados;

        /// <summary>
        /// Returns the first current value of a discrete parameter.
        /// </summary>
        static object Parametro(ReportDocument r, string nome) => ((CrystalDecisions.Shared.ParameterDiscreteValue)r.DataDefinition.ParameterFields[nome].CurrentValues[0]).Value;

        // O código de barras (Code-128C da fonte: início, pares de dígitos, verificador, fim) volta à chave; o QR é o da consulta
        // da SEFAZ-SP em homologação, na coluna logotipo da tabela dada
        static void ChaveEQr(ReportDocument r, string chave, string tabela_qr)
        {
            string barras = (string)Parametro(r, "chave_acesso_barra");
            // Characters 1 to 23 are the 22 key pairs plus the check value. Each maps back to a
            // number: char 128 gives 0, chars up to 126 lose 32, and higher chars lose 100. For
            // example, 'C' (67) gives 35 and char 195 gives 95.
            int[] pares = barras.Substring(1, 23).Select(c => c == 128 ? 0 : c <= 126 ? c - 32 : c - 100).ToArray();
            // The first and last characters are the start and stop symbols, so the whole string is
            // 25 characters long.
            Assert.Equal("ÍÎ", barras.Substring(0, 1) + barras.Substring(24));
            // The 22 pairs, each written as two digits, rebuild the 44-digit key.
            Assert.Equal(chave, string.Concat(pares.Take(22).Select(p => p.ToString("00"))));
            // The check value is 105 plus each pair times its position counted from 1, modulo 103.
            // A key starting with 35 adds 35 × 1 for its first pair.
            Assert.Equal((105 + pares.Take(22).Select((p, i) => p * (i + 1)).Sum()) % 103, pares[22]);

            // The expected QR is encoded from the homologation query URL with the key and tpAmb=2,
            // then compared byte for byte with the stored image.
            var qr = padrao.utilitarios.imageToByteArray(new QRCodeEncoder().Encode("https://homologacao.nfe.fazenda.sp.gov.br/CTeConsulta/qrCode?chCTe=" + chave + "&tpAmb=2"));
            Assert.Equal(qr, (byte[])Tabela(r, tabela_qr).Rows[0]["logotipo"]);
        }

        [Fact]
        public void Importa_o_cte_autorizado_com_as_partes_os_valores_e_o_numero()
        {
            var f = CteTests.Preencher();
            DadosCTe d = new conhecimento_eletronico().ImportarXML(Autorizado(f));

            Assert.True(d.importou_sucesso);
            // The tomador comes back as Remetente, and the DACTE tests later find that party's
            // CNPJ in the tomador table.
            Assert.Equal(f.chave_cte + "|42|1|Remetente", string.Join("|", d.chave_acesso, d.numero_cte, d.serie, d.tomador));
            // em homologação os nomes de remetente e destinatário são o aviso da SEFAZ
            Assert.Equal("TRANSPORTADORA TESTE|11222333000181|44555666000199|Rua REMETENTE LTDA|77888999000155|FLORIANOPOLIS|SC",
                string.Join("|", d.endereco_emitente.nome, d.endereco_emitente.cnpj, d.endereco_remetente.cnpj, d.endereco_remetente.endereco,
                    d.endereco_destinatario.cnpj, d.endereco_destinatario.cidade, d.endereco_destinatario.uf));
            // Values come back as text with comma decimals and two places. For example, 180,06 is
            // 12% of 1500,50.
            Assert.Equal("1500,50|1500,50|1500,50|12,00|180,06|25000,00",
                string.Join("|", d.valor_prest_servico, d.valor_receber, d.valorBase, d.aliquota_icms, d.valor_icms, d.valor_mercadoria));
            Assert.Equal(1234, d.dtNotas.Rows[0]["nota"]);   // o número da NF-e, tirado da sua chave
        }

        [Fact]
        public void Importa_cada_nfe_e_cada_quantidade_da_carga()
        {
            var f = CteTests.Preencher();
            // The unit 00 - M3 comes back as 00-M3, in the same way the existing KG row comes back
            // as 01-KG.
            f.dtQtdCarga.Rows.Add("00 - M3", "VOLUME", "3,5");
            // A second NF-e key, whose nNF field 000001235 becomes nota 1235.
            f.dtNotas.Rows.Add("35260344555666000199550010000012351000012346", "");
            DadosCTe d = new conhecimento_eletronico().ImportarXML(Autorizado(f));

            Assert.Equal("1234|1235", string.Join("|", d.dtNotas.Rows.Cast<DataRow>().Select(r => r["nota"])));
            Assert.Equal("01-KG 1200|00-M3 3,5", string.Join("|", d.dtQtdCarga.Rows.Cast<DataRow>().Select(r => r["cod_unid_medido"] + " " + r["qtd_carga"])));
        }

        // Nota em papel (infNF) e outro documento (infOutros): o valor com casas decimais e o número como escritos no XML
        [Theory]
        [InlineData(1, "nota")]
        [InlineData(2, "nDoc")]
        public void Importa_o_valor_e_o_numero_do_documento(int tipo, string coluna_numero)
        {
            var f = CteTests.Preencher();
            // Per the InlineData, index 1 gives the paper-note group with its number in nota, and
            // index 2 gives the other-document group with its number in nDoc.
            f.cbTipoDoc.SelectedIndex = tipo;
            f.dtNotas.Rows.Clear();
            f.dtNotas.Rows.Add("", "", "7", "01 - NF", "1", "555", "10/03/2026", "1000,50", "120,06", "0", "0", "1000,50", "1000,50", "5102", "1200",
                "99 - Outros", "MANIFESTO", "555");
            DataRow r = new conhecimento_eletronico().ImportarXML(Autorizado(f)).dtNotas.Rows[0];

            // The text 1000,50 is parsed into the double 1000.5.
            Assert.Equal(1000.5, r["vNF"]);
            Assert.Equal("555", r[coluna_numero].ToString());
        }

        // Nota em papel sem número de pedido: a importação a guarda e o DACTE a mostra como NF com o seu número
        [Fact]
        public void Dacte_da_nota_em_papel_sem_pedido_traz_o_seu_numero()
        {
            var f = CteTests.Preencher();
            f.cbTipoDoc.SelectedIndex = 1;
            f.dtNotas.Rows.Clear();
            f.dtNotas.Rows.Add("", "", "", "01 - NF", "1", "555", "10/03/2026", "1000,50", "120,06", "0", "0", "1000,50", "1000,50", "5102", "1200",
                "99 - Outros", "MANIFESTO", "555");
            var ce = new conhecimento_eletronico();
            // MontaDacteXML returns the report as object, and the cast gives access to its tables.
            var r = (Cp_01_11)ce.MontaDacteXML(1, false, ce.ImportarXML(Autorizado(f)));
            DataRow nf = Tabela(r, "comissao").Rows[0];
            // The comissao table lists the documents, here with type NF and number 555.
            Assert.Equal("NF|555", nf["tipo"] + "|" + nf["nrodoc"]);
        }

        [Fact]
        public void Dacte_do_xml_tem_as_partes_os_valores_a_chave_e_o_qr()
        {
            var f = CteTests.Preencher();
            var ce = new conhecimento_eletronico();
            var r = (Cp_01_11)ce.MontaDacteXML(1, false, ce.ImportarXML(Autorizado(f)));

            // The emitter name, and the formatted CNPJ with IE, arrive as report parameters.
            Assert.Equal("TRANSPORTADORA TESTE|CNPJ: 11.222.333/0001-81 IE: 123456789",
                Parametro(r, "nome_empresa") + "|" + Parametro(r, "cnpj_ie_emit"));
            // banco holds the remetente, banco_carteiras the destinatário and centro_custo the
            // tomador, which here is the remetente again. All of them show a formatted CNPJ.
            Assert.Equal("44.555.666/0001-99", Tabela(r, "banco").Rows[0]["cgc_cic"]);
            Assert.Equal("77.888.999/0001-55|FLORIANOPOLIS", Tabela(r, "banco_carteiras").Rows[0]["cgc_cic"] + "|" + Tabela(r, "banco_carteiras").Rows[0]["cidade"]);
            Assert.Equal("44.555.666/0001-99", Tabela(r, "centro_custo").Rows[0]["cgc_cic"]);
            DataRow cabeca = Tabela(r, "nota").Rows[0];
            // Doubles lose the trailing zero, so 1500,50 shows as 1500,5.
            Assert.Equal("42|1500,5|1500,5|180,06", string.Join("|", cabeca["nota"], cabeca["valor_servico"], cabeca["valor_receber"], cabeca["valor_icms"]));
            ChaveEQr(r, f.chave_cte, "banco");
        }

        // Participantes lidos do banco pelos ids; o tomador "Outro" (toma4) sai no quadro do tomador
        [Fact]
        public void Dacte_pelos_participantes_do_banco_traz_o_tomador_outro()
        {
            var f = CteTests.Preencher();
            // Index 4 picks the Outro tomador, which gets its own party row.
            f.cbTomador.SelectedIndex = 4;
            f.drTomador = CteTests.Parte("PAGADOR LTDA", "55666777000188", "CURITIBA", "4106902", "PR");
            var ce = new conhecimento_eletronico();
            DadosCTe d = ce.ImportarXML(Autorizado(f));
            // Ids of fresh diversos rows replace the ones the import filled, so MontaDanfe takes
            // the names from the database.
            d.id_emitente = Participante("TRANSPORTADORA TESTE", "11222333000181");
            d.id_remetente = Participante("REMETENTE LTDA", "44555666000199");
            d.id_destinatario = Participante("DESTINATARIO SA", "77888999000155");
            d.id_tomador = Participante("PAGADOR LTDA", "55666777000188");
            var r = (Cp_01_11)ce.MontaDanfe(1, false, d);

            Assert.Equal("TRANSPORTADORA TESTE", Parametro(r, "nome_empresa"));
            Assert.Equal("REMETENTE LTDA", Tabela(r, "banco").Rows[0]["nome"]);
            Assert.Equal("DESTINATARIO SA", Tabela(r, "banco_carteiras").Rows[0]["nome"]);
            Assert.Equal("PAGADOR LTDA|55.666.777/0001-88", Tabela(r, "centro_custo").Rows[0]["nome"] + "|" + Tabela(r, "centro_custo").Rows[0]["cgc_cic"]);
            Assert.Equal(1500.5, Tabela(r, "nota").Rows[0]["valor_servico"]);
            ChaveEQr(r, f.chave_cte, "banco");
        }

        [Fact]
        public void Dacte_do_cte_os_tem_o_tomador_os_valores_a_chave_e_o_qr()
        {
            var f = CteTests.Preencher("67 - CT-e OS");
            var ce = new conhecimento_eletronico();
            // Built by hand, with empty tables for insurance, notes and cargo quantities.
            var d = new DadosCTe { numero_cte = "43", serie = "1", modelo_cte = "67", situacao = "AUTORIZADO", data_emissao = "15/03/2026 10:30:00",
                previsao_entrega = "16/03/2026", valor_mercadoria = "0", valor_prest_servico = "800,00", valor_receber = "800,00", valorBase = "800,00",
                aliquota_icms = "12", valor_icms = "96,00", valor_red_base = "0", dtSeguro = new DataTable(), dtNotas = new DataTable(), dtQtdCarga = new DataTable() };
            // The key is generated from the form's issue date for number 43, series 1 and state
            // SP.
            d.chave_acesso = ce.gerar_chave_acesso(f.dtEmissao.Value, "1", 43, 1, "SP");
            d.endereco_emitente.uf = "SP";
            d.rodoviario_os.taf = "123456789012";
            d.id_emitente = Participante("TRANSPORTADORA TESTE", "11222333000181");
            d.id_tomador = Participante("CONTRATANTE LTDA", "44555666000199");
            var r = (Cp_01_12)ce.MontaDanfeServico(1, false, d);

            Assert.Equal("TRANSPORTADORA TESTE|123456789012", Parametro(r, "nome_empresa") + "|" + Parametro(r, "taf"));
            Assert.Equal("CONTRATANTE LTDA|44.555.666/0001-99", Tabela(r, "centro_custo").Rows[0]["nome"] + "|" + Tabela(r, "centro_custo").Rows[0]["cgc_cic"]);
            DataRow cabeca = Tabela(r, "nota").Rows[0];
            Assert.Equal("43|800|800", string.Join("|", cabeca["nota"], cabeca["valor_servico"], cabeca["valor_receber"]));
            ChaveEQr(r, d.chave_acesso, "banco");

            d.id_emitente = "0";   // emitente que não está no banco: o quadro fica em branco
            Assert.Equal("", Parametro((Cp_01_12)ce.MontaDanfeServico(1, false, d), "nome_empresa"));
        }

        // CT-e Simplificado: o DACTE pelos participantes do banco (MontaDacte) e pelo emitente do XML (MontaDacteXML); o quadro do
        // tomador traz só o tomador, mesmo com a empresa (record_id = empresa_id) entre as linhas lidas
        [Fact]
        public void Dacte_do_simplificado_traz_o_emitente_o_tomador_e_o_qr()
        {
            var f = CteSimplificadoTests.Preencher();
            var simp = new cte_simplificado(2, "4.00");
            simp.GeraXMLConhecimento400(true);
            var d = new DadosCTe { chave_acesso = f.chave_cte, numero_cte = "8", serie = "1", modelo_cte = "57", situacao = "AUTORIZADO", data_emissao = "15/03/2026 10:30:00",
                previsao_entrega = "16/03/2026", valor_mercadoria = "25000", valor_prest_servico = "500,50", valor_receber = "500,50", valorBase = "500,50",
                aliquota_icms = "12", valor_icms = "60,06", valor_red_base = "0", dtSeguro = new DataTable(), dtNotas = new DataTable(), dtQtdCarga = new DataTable() };
            d.endereco_emitente = new EnderecoDiversos { nome = "TRANSPORTADORA TESTE", cnpj = "11222333000181", ie = "123456789", endereco = "RUA DA EMPRESA", numero_imovel = "10",
                cidade = "SAO PAULO", uf = "SP" };
            // record_id 993 equals the company id of the simplified CT-e, so the company itself is
            // among the rows read. centro_custo must still list only the tomador.
            d.id_emitente = Participante("TRANSPORTADORA TESTE", "11222333000181", 993);
            d.id_tomador = Participante("REMETENTE LTDA", "44555666000199");

            // Both builders get the same DadosCTe. MontaDacte takes the emitter address from the
            // database row, with its CEP, and MontaDacteXML takes it from endereco_emitente,
            // without a CEP.
            foreach (var (monta, endereco) in new (Func<object>, string)[] { (() => simp.MontaDacte(1, false, d), "RUA TRANSPORTADORA TESTE, 10 CEP: 01001-000"),
                                                                             (() => simp.MontaDacteXML(1, false, d), "RUA DA EMPRESA, 10") })
            {
                var r = (Cp_06_11)monta();
                Assert.Equal("TRANSPORTADORA TESTE|CNPJ: 11.222.333/0001-81 IE: 123456789|" + endereco,
                    Parametro(r, "nome_empresa") + "|" + Parametro(r, "cnpj_ie_emit") + "|" + Parametro(r, "endereco_empresa"));
                // Joining every row's name proves the tomador is the only row.
                Assert.Equal("REMETENTE LTDA", string.Join(",", Tabela(r, "centro_custo").Rows.Cast<DataRow>().Select(t => t["nome"])));
                Assert.Equal("8|500,5", Tabela(r, "nota").Rows[0]["nota"] + "|" + Tabela(r, "nota").Rows[0]["valor_servico"]);
                ChaveEQr(r, f.chave_cte, "banco");
            }
        }
    }
}
