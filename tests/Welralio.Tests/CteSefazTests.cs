/*
 * Runs CT-e documents built by CteTests.Preencher through the legacy SEFAZ web service calls of
 * conhecimento_eletronico, then checks the XML files those calls leave on disk. Each test
 * generates and signs the CT-e, sends it as lot 42, reads the receipt number back from the saved
 * lot return and asks for the result. It then works from the returned protocol: status query,
 * lookup by key, cancellation and correction letter events. The key and number are read from the
 * form returned by Preencher, not from ce. Caixas wraps each test, and its Mensagens must stay
 * empty.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using nota;
using Welralio.classes;
using Xunit;

namespace Welralio.Tests
{
    // CT-e pelos web services legados da SEFAZ (substituto stubs/sefaz_cte_servidor.py): status, lote e recibo, consulta, eventos
    public class CteSefazTests
    {
        const string Cnpj = "11222333000181";

        /// <summary>
        /// Loads the whole file and returns its root element; a missing file throws rather than
        /// giving null.
        /// </summary>
        static XmlElement Arquivo(string caminho)
        {
            var doc = new XmlDocument();
            doc.Load(caminho);
            return doc.DocumentElement;
        }

        /// <summary>
        /// Returns the text of the first element with that name at any depth; when none matches,
        /// the indexer gives null and reading InnerText throws.
        /// </summary>
        static string Valor(XmlElement elemento, string tag)
        {
            return elemento.GetElementsByTagName(tag)[0].InnerText;
        }

        // Gera o CT-e do formulário, manda no lote e consulta o recibo; devolve o infProt do retorno da consulta do recibo
        static XmlElement Enviar(conhecimento_eletronico ce, Cp_01_00 f, Func<string, string> mudar = null)
        {
            // Must run before Recepcao: it fills f.MeuXML, the text that gets sent, and the key
            // the tests compare against.
            ce.GeraXMLConhecimento400(true);
            // The optional mudar rewrites the already signed XML before sending, so a test can
            // tamper with the content without re-signing; 42 is the lot number that names the lot
            // files read next.
            ce.Recepcao(mudar == null ? f.MeuXML : mudar(f.MeuXML), 42, "Cp_01_00");
            // The receipt number comes from the lot return saved as 000000000000042-env-lot.xml,
            // which is lot 42 padded to fifteen digits.
            string nRec = Valor(Arquivo(ce.vPastaXMLRetorno + "/000000000000042-env-lot.xml"), "nRec");
            ce.RetRecepcao(nRec);
            // The answer to the receipt query is read from <nRec>-ped-rec.xml, and only its first
            // infProt is returned.
            return (XmlElement)Arquivo(ce.vPastaXMLRetorno + "/" + nRec + "-ped-rec.xml").GetElementsByTagName("infProt")[0];
        }

        [Fact]
        public void Status_da_sefaz_em_operacao()
        {
            // Uses the same company and numbering parameter as Preencher, but no form, since the
            // status query needs no CT-e.
            CteTests.Emitente(CteTests.Marca, 34, 41);
            using (var caixas = new Caixas())
            {
                Assert.Equal("Serviço em Operação", new conhecimento_eletronico().consulta_status(1, 2, 35));
                Assert.Empty(caixas.Mensagens);
            }
        }

        [Fact]
        public void Lote_enviado_e_recibo_com_o_protocolo_de_autorizacao()
        {
            var f = CteTests.Preencher();
            using (var caixas = new Caixas())
            {
                var ce = new conhecimento_eletronico();
                var retorno = Enviar(ce, f);

                // cStat 100 is the authorized result, and chCTe must echo the key generated on the
                // form.
                Assert.Equal("100", Valor(retorno, "cStat"));
                Assert.Equal(f.chave_cte, Valor(retorno, "chCTe"));
                // The protocol number is "13526", then the nine-digit CT-e number at key positions
                // 25 to 33, then the check digit at position 43; for number 42 the middle part is
                // 000000042.
                Assert.Equal("13526" + f.chave_cte.Substring(25, 9) + f.chave_cte.Substring(43), Valor(retorno, "nProt"));
                // The sent lot is also kept under the lots folder in a yyyyMM subfolder for the
                // run month, so this path follows the clock, not the emission date.
                Assert.True(File.Exists(ce.vPastaXMLLotes + "/" + DateTime.Now.ToString("yyyyMM") + "/000000000000042-env-lot.xml"));
                Assert.Empty(caixas.Mensagens);
            }
        }

        [Fact]
        public void Cte_com_valor_mudado_depois_da_assinatura_e_recusado()
        {
            var f = CteTests.Preencher();
            using (new Caixas())
            {
                // The XML carries vRec with a dot although the form holds "1500,50"; changing it
                // after signing must make the service answer 297.
                var retorno = Enviar(new conhecimento_eletronico(), f, xml => xml.Replace("<vRec>1500.50</vRec>", "<vRec>15.05</vRec>"));

                Assert.Equal("297", Valor(retorno, "cStat"));
                Assert.Contains("Assinatura difere", Valor(retorno, "xMotivo"));
            }
        }

        [Fact]
        public void Consulta_pela_chave_de_um_cte_autorizado()
        {
            var f = CteTests.Preencher();
            using (new Caixas())
            {
                var ce = new conhecimento_eletronico();
                Enviar(ce, f);
                ce.Consulta(f.chave_cte);
                var retorno = Arquivo(ce.vPastaXMLRetorno + "/" + f.chave_cte + "-ped-sit.xml");

                Assert.Equal("100", Valor(retorno, "cStat"));
                // The key lookup leaves no request file ped-sit.xml in the sending folder, while
                // the answer is read from the return folder.
                Assert.False(File.Exists(ce.vPastaXMLEnvio + "/" + f.chave_cte + "-ped-sit.xml"));
            }
        }

        [Fact]
        public void Cancelamento_grava_o_procEventoCTe_e_o_repetido_cancela_a_nota()
        {
            var f = CteTests.Preencher();
            var cs = new comandos_sql();
            // Resets the test company's nota rows and inserts invoice 42 with status true, so the
            // final check can see retorno_evento change it.
            cs.RetornaUpdate("DELETE FROM nota WHERE empresa_id = " + CteTests.Marca);
            cs.RetornaUpdate("INSERT INTO nota (empresa_id, uso, modelo_nota, nota, status) VALUES (" + CteTests.Marca + ", 11, 11, 42, true)");
            // Adds CT-e 42 to the form's dtCTe, matching the number later passed to
            // retorno_evento.
            f.dtCTe.Rows.Add(42, 7, true);
            using (var caixas = new Caixas())
            {
                var ce = new conhecimento_eletronico();
                string nProt = Valor(Enviar(ce, f), "nProt");
                // 110111 is the cancellation event, and it takes the authorization protocol
                // obtained just above.
                ce.evento(f.chave_cte, 1, "110111", "Cancelado por erro de digitação", Cnpj, nProt);
                ce.retorno_evento(CteTests.Marca.ToString(), 42);

                Assert.True(ce.sucesso_cancelamento_eventos);
                // The event result is stored as procEventoCTe under cte/enviados/yyyyMM in the
                // application folder, named by event code plus key with -canc.xml.
                var proc = Arquivo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cte", "enviados", DateTime.Now.ToString("yyyyMM"), "110111" + f.chave_cte + "-canc.xml"));
                Assert.Equal("procEventoCTe", proc.Name);
                Assert.Equal(nProt, Valor(proc, "nProt"));
                Assert.Equal("135", Valor(proc, "cStat"));

                // Sending the same cancellation again is refused. retorno_evento then reports
                // failure with the already-cancelled message and sets the nota row's status to
                // false.
                ce.evento(f.chave_cte, 1, "110111", "Cancelado por erro de digitação", Cnpj, nProt);
                ce.retorno_evento(CteTests.Marca.ToString(), 42);

                Assert.False(ce.sucesso_cancelamento_eventos);
                Assert.Equal("CT-e já cancelado pelo SEFAZ!", ce.ErroRetorno);
                Assert.False((bool)cs.RetornaDataSet("SELECT status FROM nota WHERE empresa_id = " + CteTests.Marca + " AND nota = 42").Tables[0].Rows[0][0]);
                Assert.Empty(caixas.Mensagens);
            }
        }

        [Fact]
        public void Carta_de_correcao_registrada_em_cte_cce()
        {
            var f = CteTests.Preencher();
            using (var caixas = new Caixas())
            {
                var ce = new conhecimento_eletronico();
                Enviar(ce, f);
                // The group, field, new value and item columns are added here before the
                // correction row.
                foreach (var c in new[] { "grupo", "campo", "alterar", "item" })
                    ce.dtItensCorrecao.Columns.Add(c);
                ce.dtItensCorrecao.Rows.Add("ide", "xMunFim", "JOINVILLE", "1");
                // 110110 is the correction letter event; it reads its changes from dtItensCorrecao
                // and gets an empty text and protocol.
                ce.evento(f.chave_cte, 1, "110110", "", Cnpj, "");

                Assert.True(ce.sucesso_carta_correcao);
                // The result is stored under cte/cce/yyyyMM, with the new value in valorAlterado
                // and cStat 135.
                var cce = Arquivo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cte", "cce", DateTime.Now.ToString("yyyyMM"), "110110" + f.chave_cte + "-cce.xml"));
                Assert.Equal("JOINVILLE", Valor(cce, "valorAlterado"));
                Assert.Equal("135", Valor(cce, "cStat"));
                Assert.Empty(caixas.Mensagens);
            }
        }
    }
}
