/*
 * Queries product data by GTIN, using the certificate selected by subject name in the settings. It
 * checks the description and NCM returned for a known code and the messages raised for refused
 * codes.
 */
using System;
using Welralio.classes;
using Xunit;

namespace Welralio.Tests
{
    // Consulta de GTIN por consultarGTIN, contra o substituto stubs/gtin_servidor.py, com o certificado do emitente (stubs/certificado_teste.sh, repositório My)
    public class GtinTests
    {
        static consultarGTIN Consulta()
        {
            Ambiente.Preparar();
            Properties.Settings.Default.certificado_nfe = "CN=Welralio Teste CTe";
            return new consultarGTIN();
        }

        [Fact]
        public void Gtin_traz_os_dados_do_produto()
        {
            var t = Consulta().ConsultarGTIN("7891000315507");
            Assert.Equal("LEITE EM PO NINHO INTEGRAL 400G", t.Rows[0]["xProd"]);
            Assert.Equal("04022110", t.Rows[0]["NCM"]);
        }

        [Fact]
        public void Gtin_recusado_pela_sefaz_da_o_motivo()
        {
            // Assert.Throws<Exception> passes only when the thrown type is exactly Exception, not
            // a subclass of it.
            var e = Assert.Throws<Exception>(() => Consulta().ConsultarGTIN("7891000315508"));
            Assert.Contains("GTIN inválido", e.Message);
            Assert.Contains("não encontrado", Assert.Throws<Exception>(() => Consulta().ConsultarGTIN("7891000315514")).Message);
        }
    }
}
