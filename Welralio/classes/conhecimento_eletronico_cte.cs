using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Xml;

namespace Welralio.classes
{
    // Membros que conhecimento_eletronico chama e nenhuma das suas cópias declara, escritos a partir dos irmãos
    // (comunicacao_cte, cte_simplificado, mdfe)
    public partial class conhecimento_eletronico
    {
        private void CaminhoExiste(string pasta)
        {
            if (!Directory.Exists(pasta))
                Directory.CreateDirectory(pasta);
        }

        // Certificado, ambiente, UF e forma de emissão tirados do formulário do CT-e
        private void ColocaConfigClassCTe()
        {
            oCertificado = pega_certificado();
            vAmbiente = nota.Cp_01_00.cp_01_00.rbHomo.Checked ? 2 : 1;
            vUF = Convert.ToInt32(codigo_municipio(nota.Cp_01_00.cp_01_00.drEmitente["estado"].ToString()).ToString().Substring(0, 2));
            TpEmis = Convert.ToInt32(nota.Cp_01_00.cp_01_00.cbFormaEmissao.Text.Substring(0, 1));
        }

        private void DefObjRecepcaoEventoServico()
        {
            wsRecepcaoEvento_cabeca = new nota.wsEventoCTe.cteCabecMsg();
            wsRecepcaoEvento = new nota.wsEventoCTe.CteRecepcaoEvento();
            wsRecepcaoEvento_cabeca.cUF = vUF.ToString();
            wsRecepcaoEvento_cabeca.versaoDados = cVersaoDados_eventos;
            wsRecepcaoEvento.ClientCertificates.Add(oCertificado);
            wsRecepcaoEvento.cteCabecMsgValue = wsRecepcaoEvento_cabeca;
            wsRecepcaoEvento.Url = RetornaWebService(vUF.ToString(), vAmbiente.ToString(), cVersaoDados, "5");
        }

        // Guarda a CC-e registrada (procEventoCTe) em cte/cce/yyyyMM, como a CartaCorrecao da comunicacao_cte
        private void retorno_CCe()
        {
            DataSet ds = new DataSet();
            ds.ReadXml(new XmlTextReader(new StringReader(vStrXmlRetorno.Trim())));
            if (ds.Tables["infEvento"].Rows[0]["cStat"].ToString() != "135" && ds.Tables["infEvento"].Rows[0]["cStat"].ToString() != "155")
            {
                ErroRetorno = ds.Tables["infEvento"].Rows[0]["xMotivo"].ToString();
                sucesso_carta_correcao = false;
                return;
            }

            XmlDocument retorno = new XmlDocument();
            retorno.LoadXml(vStrXmlRetorno.Trim());
            string conteudo = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>";
            conteudo += "<procEventoCTe versao=\"" + cVersaoDados_eventos + "\" xmlns=\"http://www.portalfiscal.inf.br/cte\">";
            conteudo += vXMLStringAssinado.Replace("<?xml version=\"1.0\"?>", "").Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
            conteudo += "<retEventoCTe xmlns=\"http://www.portalfiscal.inf.br/cte\">" + retorno.DocumentElement.ChildNodes[0].OuterXml + "</retEventoCTe>";
            conteudo += "</procEventoCTe>";

            string pasta = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cte", "cce", DateTime.Now.ToString("yyyyMM"));
            CaminhoExiste(pasta);
            File.WriteAllText(Path.Combine(pasta, "110110" + ds.Tables["infEvento"].Rows[0]["chCTe"].ToString() + "-cce.xml"), conteudo);
        }

        // Endereço de um serviço da SEFAZ do CT-e: a chave "SefazCTe" do config, quando existe, troca o servidor e mantém o caminho
        internal static string EnderecoSefaz(string endereco)
        {
            string servidor = ConfigurationManager.AppSettings["SefazCTe"];
            if (string.IsNullOrEmpty(servidor) || string.IsNullOrEmpty(endereco))
                return endereco;
            return servidor.TrimEnd('/') + new Uri(endereco).PathAndQuery;
        }
    }
}

// Tipos de documento anterior do CT-e (complemento e anulação), lidos por Validacao
namespace Welralio.nCTe
{
    public class CTeOutros
    {
        public class Complemento { public string Chave_acesso { get; set; } }
        public class Anulacao { public string Chave_acesso { get; set; } }
    }
}

// Namespaces que os arquivos do CT-e importam sem usar nada deles: só existem se tiverem um tipo
namespace Welralio.funcoes { public static class funcoes_diversas { } }
namespace RetornoFormatterLibrary { internal class Formatador { } }
namespace comandos_SQL { internal class Comandos { } }
namespace dataset.DataSetCTETableAdapters { internal class TableAdapterManager { } }
