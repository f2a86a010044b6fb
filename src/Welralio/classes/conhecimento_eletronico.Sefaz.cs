/*
 * Talks to the SEFAZ web services for CT-e documents. It writes request XML files (a document
 * batch, a situation query, a receipt query, a signed cancellation or correction event), sets up
 * the matching web service client with header, certificate and URL, and sends the file through
 * acessa_sefaz. acessa_sefaz writes the response text to a return file and moves the request to an
 * error folder on failure. State passes between the methods through shared fields: vXmlNfeDadosMsg
 * holds the current request path (and, during evento, XML text for a while), vStrXmlRetorno holds
 * the last response, and arquivoXML_saida holds the event file. Success flags set by evento are
 * read later by retorno_evento, so evento must run first.
 */
using Ionic.Zip;
using Ionic.Zlib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Web.Services.Description;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Security.Cryptography.X509Certificates;
using RetornoFormatterLibrary;
using System.Data.OleDb;
using System.Data;
using System.Text;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography;
using System.Xml.Serialization;
using nota;
using padrao;
using comandos_SQL;


namespace Welralio.classes
{
    public partial class conhecimento_eletronico
    {
        /// <summary>
        /// Sends the request chosen by tipo_acesso to an already configured client and saves the
        /// response. It returns true when no exception occurred, whatever status the response
        /// itself carries, and false after showing the error.
        /// </summary>
        public bool acessa_sefaz(string tipo_acesso, string cFinalArqEnvio, string cFinalArqRetorno,string tipo)
        {
            // This sets the protocol for the whole process, so every later HTTP call in the
            // application uses TLS 1.2, not only this one.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            
            bool Sucesso = false;
            ErroRetorno = null;
            string xml = "";

            // With "N" the request is read from the path in vXmlNfeDadosMsg. Any other value reads
            // arquivoXML_saida, which evento sets to the signed event file. Both must be file
            // paths because XmlToString opens them.
            if (tipo == "N")
                xml = XmlToString(vXmlNfeDadosMsg);
            else // EVENTO
                xml = XmlToString(arquivoXML_saida);
            // INSTANCIA O XMLDOCUMENT
            XmlDocument oXmlDoc = new XmlDocument();
            // Whitespace is kept so the signed event content is sent exactly as signed;
            // reformatting it would change the digest inside the XML signature.
            oXmlDoc.PreserveWhitespace = true;
            //CARREGA O XMLDOCUMENT COM O TEXTO STRING
            oXmlDoc.LoadXml(xml);
            XmlNode docNFE = null;
            // PEGA O NODE DA NOTA FISCAL

            docNFE = oXmlDoc.DocumentElement;
            // GUARDA O RETORNO DO SERVIÇO
            vStrXmlRetorno = string.Empty;

            // A proxy with empty credentials is assigned to whichever client is used below.
            WebProxy proxy = new WebProxy();
            proxy.Credentials = new NetworkCredential();

            // INICIA O PROCESSO DE CONSUMO DO SERVIÇO DA SEFAZ

            try
            {

                
                switch (tipo_acesso)
                {
                    // ## STATUS DO SEFAZ
                    case "STATUS":
                        // When TpEmis is 3 the call is skipped. vStrXmlRetorno stays empty, an
                        // empty return file is still written after the switch, and the method
                        // returns true; the other guarded cases behave the same way.
                        if (TpEmis != 3)
                        {
                            wsStatusCTe.Proxy = proxy;
                            // The return is written here and again after the switch. Both writes
                            // go to the same path, which GravarXmlRetorno builds from
                            // vXmlNfeDadosMsg.
                            vStrXmlRetorno = wsStatusCTe.cteStatusServicoCT(docNFE).OuterXml;
                            // GERA XML DE RETORNO
                            GravarXmlRetorno("-ped-sta.xml", "-sta.xml");
                        }
                        break;

                    // ## RECEPÇÃO DE LOTE DE NOTAS FISCAIS - ENVIO DE NOTAS FISCAIS
                    case "RECEPCAO":
                        // Events ("E") always use the standard reception client. For "N" the
                        // cbModeloCTe selection picks between the batch client and the OS client,
                        // which must match the client Recepcao gave a URL.
                        if (tipo == "E")
                        {
                            wsRecepcao.Proxy = proxy;
                            vStrXmlRetorno = wsRecepcao.cteRecepcaoLote(docNFE).OuterXml;
                        }
                        else
                        {
                            if (TpEmis != 3)
                            {
                                if (nota.Cp_01_00.cp_01_00.cbModeloCTe.SelectedIndex == 0)
                                {
                                    wsRecepcao.Proxy = proxy;
                                    vStrXmlRetorno = wsRecepcao.cteRecepcaoLote(docNFE).OuterXml;
                                }
                                else
                                {
                                    wsRecepcaoOS.Proxy = proxy;
                                    vStrXmlRetorno = wsRecepcaoOS.cteRecepcaoOS(docNFE).OuterXml;
                                }
                            }
                        }
                        break;

                    // ## RETORNO DE RECEPCAO DE LOTE DE NOTAS FISCAIS
                    case "RET_RECEPCAO":
                        if (TpEmis != 3)
                        {
                            wsRetRecepcao.Proxy = proxy;
                            vStrXmlRetorno = wsRetRecepcao.cteRetRecepcao(docNFE).OuterXml;
                        }
                        break;

                    // ## CANCELAR NOTA
                    case "CANCELAMENTO_EVENTO":
                        // After the call vXmlNfeDadosMsg is pointed at the event file, so the
                        // return file written after the switch is named after it; during evento
                        // the field held XML text instead.
                        wsRecepcaoEvento.Proxy = proxy;
                        vStrXmlRetorno = wsRecepcaoEvento.cteRecepcaoEvento(docNFE).OuterXml;
                        vXmlNfeDadosMsg = arquivoXML_saida;
                        break;
                    // The correction letter uses the same event client and the same file hand-over
                    // as cancellation.
                    case "CCE":
                        wsRecepcaoEvento.Proxy = proxy;
                        vStrXmlRetorno = wsRecepcaoEvento.cteRecepcaoEvento(docNFE).OuterXml;
                        vXmlNfeDadosMsg = arquivoXML_saida;
                        break;
                    // ## CONSULTA STATUS DA NOTA FISCAL
                    case "CONSULTA":
                        if (TpEmis != 3)
                        {
                            wsConsulta.Proxy = proxy;
                            vStrXmlRetorno = wsConsulta.cteConsultaCT(docNFE).OuterXml;
                        }
                        break;

                    case "INUTILIZACAO":
                        if (TpEmis != 3)
                        {
                            wsInutilizacao.Proxy = proxy;
                            vStrXmlRetorno = wsInutilizacao.cteInutilizacaoCT(docNFE).OuterXml;
                        }
                        break;
                }

                // GRAVA O RETORNO DO SERVIÇO
                GravarXmlRetorno(cFinalArqEnvio + ".xml", cFinalArqRetorno + ".xml");
                // An unmatched tipo_acesso also reaches this point, with an empty response file
                // and a true result.
                Sucesso = true;
            }
            catch (WebException c_a)
            {

                // For HTTP and network failures the message is shown and stored. No .err file is
                // written and the request file is left where it is.
                MessageBox.Show("Mensagem do SEFAZ: " + c_a.Message.ToString(), "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ErroRetorno = c_a.Message.ToString();
                Sucesso = false;
            }
            catch (Exception c_b)
            {
                // For events the request path is redirected to the event file, so
                // GravarArqErroServico moves that file into the error folder and names the .err
                // after it.
                if (tipo == "E")
                    vXmlNfeDadosMsg = arquivoXML_saida;
                GravarArqErroServico(cFinalArqEnvio + ".xml", cFinalArqRetorno + ".err", c_b.ToString());
                Sucesso = false;
                ErroRetorno = c_b.Message.ToString();
                MessageBox.Show("Mensagem do SEFAZ: " + c_b.Message.ToString(), "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            return Sucesso;
        }

        /// <summary>
        /// Files a processed XML. "M" moves it into a year-month subfolder of caminho_ (six digits,
        /// year then month), creating the folder if needed. "D" deletes it, and any other option
        /// does nothing.
        /// </summary>
        public void MoveDeleteArq(string caminho_, string cArquivo, string cOpcao)
        {

            FileInfo oArqOrigi = new FileInfo(cArquivo);
            if (cOpcao == "M")
            {
                

                string cPastaDestino = caminho_ + "/" + System.DateTime.Now.ToString("yyyyMM");

                if (!Directory.Exists(cPastaDestino))
                {
                    // SE NÃO EXISTIR O DIRETÓRIO PARA GRAVAR O ARQUIVO DE ENVIO, VAI CRIAR UM NOVO
                    Directory.CreateDirectory(cPastaDestino);
                }

                if (Directory.Exists(cPastaDestino))
                {
                    // The destination keeps the source name without folders, as cut by
                    // ExtrairNomeArq. A file of that name is deleted first because FileInfo.MoveTo
                    // throws when the target already exists.
                    string cArqDestino = cPastaDestino + "/" + ExtrairNomeArq(cArquivo, ".xml") + ".xml";

                    if (File.Exists(cArqDestino))
                    {
                        FileInfo oArqExiste = new FileInfo(cArqDestino);
                        oArqExiste.Delete();
                    }
                    // MOVENDO O ARQUIVO PARA PASTA REFERENTE AO MÊS E ANO CORRENTE PARA ORGANIZAÇÃO
                    oArqOrigi.MoveTo(cArqDestino);
                }
            }
            else if (cOpcao == "D")
                oArqOrigi.Delete();
        }

        /// <summary>
        /// Deletes files in caminho_ whose names match nome_arq at fixed character positions, using
        /// the rule selected by tipo_erro. Callers pass either an identifier or a string of
        /// suffixes laid out for the chosen rule.
        /// </summary>
        public void DeletarArqXMLErro(string caminho_, string nome_arq, string tipo_erro) { 

           



            try
            {



                DirectoryInfo oPasta = new DirectoryInfo(caminho_);
                FileInfo[] arquivos = oPasta.GetFiles();

                if (arquivos.Length > 0)
                {
                    foreach (FileInfo arquivo in arquivos)
                    {

                        // Names under 15 characters are skipped. Rules that slice further (up to
                        // 19 or 52 characters) can still throw on shorter names, which ends the
                        // scan through the catch below.
                        if (arquivo.Name.Length < 15)
                            continue;
                        switch (tipo_erro)
                        {
                            // EXCLUIR PROTOCOLO DE ENVIO
                            case "ENVIO":
                                // Only names exactly 52 characters long are checked. The 9
                                // characters from index 25 are compared, so nome_arq must already
                                // be 9 characters; PadLeft has no effect on a 9-character slice.
                                if (arquivo.Name.Length == 52)
                                {
                                    if (nome_arq == arquivo.Name.Substring(25, 9).PadLeft(9, '0'))
                                        arquivo.Delete();
                                }
                                break;
                            // EXCLUIR INFORMACOES DO ENVIO
                            case "LOTE":
                                // Recepcao passes lot 42 as "000000000000042", so a file such as
                                // "000000000000042-env-lot.err" matches on its first 15
                                // characters.
                                if (nome_arq == arquivo.Name.Substring(0, 15).PadLeft(15, '0'))
                                    arquivo.Delete();
                                break;
                            case "STATUS":
                                // nome_arq needs at least 13 characters. Its characters 0-3, or
                                // 5-12, are compared with the file name starting at index 15.
                                if (nome_arq.Substring(0, 4) == arquivo.Name.Substring(15, 4) || nome_arq.Substring(5, 8) == arquivo.Name.Substring(15, 8))
                                    arquivo.Delete();
                                break;
                            case "RECIBO_PEDIDO":
                                // RetRecepcao passes "-ped-rec -pro-rec ...", giving "-ped-rec"
                                // (0-7) and "-pro-rec" (9-16). These are compared with the 8
                                // characters after a 15-character receipt number, as in
                                // "<receipt>-pro-rec.xml".
                                if (nome_arq.Substring(0, 8) == arquivo.Name.Substring(15, 8) || nome_arq.Substring(9, 8) == arquivo.Name.Substring(15, 8))
                                    arquivo.Delete();
                                break;
                            case "RECIBO":
                                // The whole of nome_arq must equal the first 19 characters of the
                                // file name.
                                if (nome_arq == arquivo.Name.Substring(0,19))
                                    arquivo.Delete();
                                break;
                            case "CANCELAMENTO":
                                // This rule applies only to keys longer than 43 characters. Slices
                                // are compared from index 44 of the file name, just after a
                                // 44-character access key.
                                if (nome_arq.Length > 43)
                                    if (nome_arq.Substring(0, 4) == arquivo.Name.Substring(44, 4) || nome_arq.Substring(5, 8) == arquivo.Name.Substring(44, 8))
                                        arquivo.Delete();
                                break;
                            case "ENCERRAMENTO":
                                if (nome_arq.Length > 43)
                                    if (nome_arq.Substring(0, 4) == arquivo.Name.Substring(44, 4) || nome_arq.Substring(5, 8) == arquivo.Name.Substring(44, 8))
                                        arquivo.Delete();
                                break;
                            case "INUTILIZACAO":
                                if (nome_arq.Substring(0, 4) == arquivo.Name.Substring(39, 4) || nome_arq.Substring(5, 8) == arquivo.Name.Substring(39, 8))
                                    arquivo.Delete();
                                break;
                            case "CONSULTA":
                                // Consulta passes "-sit -ped-sit", so "-sit" and "-ped-sit" are
                                // compared after a 44-character key. Both "<key>-sit.xml" and
                                // "<key>-ped-sit.err" match, and the length check of 52 covers the
                                // 8-character slice.
                                if (arquivo.Name.Length >= 52 && (nome_arq.Substring(0, 4) == arquivo.Name.Substring(44, 4) || nome_arq.Substring(5, 8) == arquivo.Name.Substring(44, 8)))
                                    arquivo.Delete();
                                break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception, including a slice past the end of a short name, stops the loop
                // and leaves the remaining files untouched.
                MessageBox.Show(ex.Message);
            }
        
        }


        /// <summary>
        /// Moves the current request into path_/cte/erros and writes the exception text next to it.
        /// The base name is the request's own, plus pFinalArqErro; for example
        /// "000000000000042-env-lot.xml" with "-rec.err" gives "000000000000042-env-lot-rec.err".
        /// path_ is concatenated directly, so it must end with a separator.
        /// </summary>
        public void GravarArqErroServico(string pFinalArqEnvio, string pFinalArqErro, string cErro)
        {
            MoveArqErro(vXmlNfeDadosMsg);
            string arquivoxml = path_ + @"cte/erros/" + System.IO.Path.GetFileNameWithoutExtension(vXmlNfeDadosMsg) + pFinalArqErro;
            StreamWriter sw = File.CreateText(arquivoxml);
            sw.Write(cErro);
            sw.Close();
        }

        /// <summary>
        /// When the error folder does not exist, the request file is deleted instead of moved. A
        /// failed move is ignored, so writing the .err still goes ahead.
        /// </summary>
        private void MoveArqErro(string cArquivo)
        {
       
            FileInfo oArqOrigi = new FileInfo(cArquivo);

            if (Directory.Exists(path_ + @"cte/erros"))
            {
                string cArqDestino = path_ + @"cte/erros/" + ExtrairNomeArq(cArquivo, ".xml") + ".xml";

                if (File.Exists(cArqDestino))
                {
                    FileInfo oArqExiste = new FileInfo(cArqDestino);
                    oArqExiste.Delete();
                }
                try
                {
                    oArqOrigi.MoveTo(cArqDestino);
                }
                catch
                {
                }
            }
            else
            {
                oArqOrigi.Delete();
            }
        }

        /// <summary>
        /// Returns the part of the path between the last '/' and the first case-insensitive
        /// occurrence of pFinalArq. For example, "C:/dados/lotes/000000000000042-env-lot.xml" with
        /// ".xml" gives "000000000000042-env-lot".
        /// </summary>
        public string ExtrairNomeArq(string pPastaArq, string pFinalArq)
        {
            int Inicio = 0;
            int Fim = 0;
            for (int i = 0; i < pPastaArq.Length; i++)
            {
                // Each match moves i to that slash; the loop's i++ then starts the next search
                // after it. Fim ends up just past the last '/', or 0 when there is none.
                // Backslashes are not treated as separators.
                Inicio = pPastaArq.IndexOf("/", i);
                if (Inicio >= 0)
                {
                    i = Inicio;
                    Fim = Inicio + 1;
                }
                else
                {
                    break;
                }
            }
            // If pFinalArq does not occur, Final is -1, the length is negative and Substring
            // throws ArgumentOutOfRangeException.
            int Final = pPastaArq.ToUpper().IndexOf(pFinalArq.ToUpper());
            string Arq = pPastaArq.Substring(Fim, Final - Fim);
            return Arq;
        }


        /// <summary>
        /// The response is saved in vPastaXMLRetorno under the request file's own name, overwriting
        /// any earlier return for the same request.
        /// </summary>
        private void GravarXmlRetorno(string pFinalArqEnvio, string pFinalArqRetorno)
        {
            
            vArqXMLRetorno = vPastaXMLRetorno + "/" + System.IO.Path.GetFileName(vXmlNfeDadosMsg);

            StreamWriter sw = File.CreateText(vArqXMLRetorno);
            sw.Write(vStrXmlRetorno);
            sw.Close();
        }

        /// <summary>
        /// The argument is a file path, not XML text; the whole file is returned as one string.
        /// </summary>
        public string XmlToString(string arquivoXML)
        {
            // RECEBE O CAMINHO E O NOME DO ARQUIVOS XML
            StreamReader sr = File.OpenText(arquivoXML);
            //LÊ O ARQUIVO XML
            // e armazena na variavel xml
            string xml = sr.ReadToEnd();
            //  FECHA O ARQUIVO
            sr.Close();
           
            return xml;
        }


        /// <summary>
        /// Sends a CT-e batch. GerarLote writes the batch file, both reception clients get header
        /// and certificate, and only the client for the selected model gets a URL. acessa_sefaz
        /// then sends the batch.
        /// </summary>
        public void Recepcao(string string_xml, int numero_lote, string Formulario)
        {
            

            // This must run first because it sets vXmlNfeDadosMsg to the batch file that
            // acessa_sefaz reads.
            GerarLote(string_xml, numero_lote);
            wsRecepcao_cabeca = new nota.wsRecepcaoCTe.cteCabecMsg();
            wsRecepcao = new nota.wsRecepcaoCTe.CteRecepcao();
            wsRecepcao_cabeca.cUF = vUF.ToString();

            wsRecepcao_cabeca.versaoDados = versao_xml;
            
            wsRecepcao.ClientCertificates.Add(oCertificado);
            wsRecepcao.cteCabecMsgValue = wsRecepcao_cabeca;

            wsRecepcao_cabecaOS = new nota.wsCteRecepcaoOS.cteCabecMsg();
            wsRecepcaoOS = new nota.wsCteRecepcaoOS.CteRecepcaoOS();
            wsRecepcao_cabecaOS.cUF = vUF.ToString();

            wsRecepcao_cabecaOS.versaoDados = versao_xml;
            
            wsRecepcaoOS.ClientCertificates.Add(oCertificado);
            wsRecepcaoOS.cteCabecMsgValue = wsRecepcao_cabecaOS;

            // Index 0 uses service code "1" on the batch client and any other index uses "6" on
            // the OS client. acessa_sefaz repeats this choice, so the selection must not change in
            // between.
            if (nota.Cp_01_00.cp_01_00.cbModeloCTe.SelectedIndex == 0)
            {
                wsRecepcao.Url = RetornaWebService(vUF.ToString(), vAmbiente.ToString(), cVersaoDados, "1");
            }
            else
            {
                wsRecepcaoOS.Url = RetornaWebService(vUF.ToString(), vAmbiente.ToString(), cVersaoDados, "6");
            }

            if (acessa_sefaz("RECEPCAO", "-env-lot", "-rec","N"))
            {
                // On success the batch file goes into the monthly folder under vPastaXMLLotes, and
                // error files for this batch are removed by its 15-digit number.
                MoveDeleteArq(vPastaXMLLotes, vXmlNfeDadosMsg, "M");
                DeletarArqXMLErro(vPastaXMLErro, numero_lote.ToString().PadLeft(15, '0'), "LOTE");
            }
            else
            {
                // The exception path of acessa_sefaz may already have moved the file, hence the
                // existence check.
                if (File.Exists(vXmlNfeDadosMsg))
                    MoveArqErro(vXmlNfeDadosMsg);
            }
        }

        /// <summary>
        /// Builds the batch file from a signed CT-e string and points vXmlNfeDadosMsg at it.
        /// </summary>
        public void GerarLote(string string_xml, int numero_lote)
        {
            

            // Everything before the first "<CTe", such as an XML declaration, is dropped. If
            // "<CTe" is absent, cInicio is -1, the length exceeds the string and Substring throws.
            int cInicio = string_xml.IndexOf("<CTe");
            int cTamanho = string_xml.Length - cInicio;
            string conteudoXML = string_xml.Substring(cInicio, cTamanho);
            string cabecalho = string.Empty;

            

            cabecalho += "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";

            // IDENTIFICAÇÃO DO LOTE
            if (nota.Cp_01_00.cp_01_00.cbModeloCTe.SelectedIndex == 0)
            {
                cabecalho += "<enviCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"" + versao_xml + "\">";
                // Batch 42 becomes idLote "000000000000042"; the same padding names the file.
                cabecalho += "<idLote>" + numero_lote.ToString().PadLeft(15, '0') + "</idLote>";
            }
            // SOMA CABEÇALHO COM O CONTEUDO DO XML
            cabecalho += conteudoXML;
            // FINAL DA IDENTIFICAÇÃO DO LOTE
            if (nota.Cp_01_00.cp_01_00.cbModeloCTe.SelectedIndex == 0)
            {
                cabecalho += "</enviCTe>";
            }
            // The file is written under path_ + "cte/lotes", but the stored path is built from
            // vPastaXMLLotes. The two must name the same folder, or acessa_sefaz cannot open the
            // batch.
            string arquivoxml = path_ + @"cte/lotes/" + numero_lote.ToString().PadLeft(15, '0') + "-env-lot.xml";
            StreamWriter sw = File.CreateText(arquivoxml);
            sw.Write(cabecalho);
            sw.Close();
            vXmlNfeDadosMsg = vPastaXMLLotes + "/" + numero_lote.ToString().PadLeft(15, '0') + "-env-lot.xml";
        }


        /// <summary>
        /// Queries the situation of one CT-e by its access key, using service code "0". On success,
        /// matching error files are cleared and the request file is deleted.
        /// </summary>
        public void Consulta(string chave_) 
        {

            
            vXmlNfeDadosMsg = CriarArqXMLConsulta(chave_);
            wsConsulta_cabeca = new nota.wsConsultaCTe.cteCabecMsg();
            wsConsulta = new nota.wsConsultaCTe.CteConsulta();
            wsConsulta_cabeca.cUF = vUF.ToString();

            wsConsulta_cabeca.versaoDados = versao_xml;
            
            wsConsulta.ClientCertificates.Add(oCertificado);
            wsConsulta.cteCabecMsgValue = wsConsulta_cabeca;
            wsConsulta.Url = RetornaWebService(vUF.ToString(), vAmbiente.ToString(), cVersaoDados, "0");
            if (acessa_sefaz("CONSULTA", "-ped-sit", "-sit", "N"))
            {
                DeletarArqXMLErro(vPastaXMLErro, "-sit -ped-sit", "CONSULTA");
                MoveDeleteArq(vPastaXMLEnvio, vXmlNfeDadosMsg, "D");
            }
        }

        private string CriarArqXMLConsulta(string xChave)
        {
            

            // The trimmed key is used in both chCTe and the file name, and tpAmb comes from
            // vAmbiente.
            string conteudoXML = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><consSitCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"" + versao_xml + "\"><tpAmb>" + vAmbiente.ToString() + "</tpAmb><xServ>CONSULTAR</xServ><chCTe>" + xChave.Trim() + "</chCTe></consSitCTe>";
            string arquivo = vPastaXMLEnvio + "/" + xChave.Trim() + "-ped-sit.xml";
            StreamWriter sw = File.CreateText(arquivo);
            sw.Write(conteudoXML);
            sw.Close();
            return arquivo;

        }
        /// <summary>
        /// Queries the processing result of a batch receipt, using service code "2". On success the
        /// request is deleted and error files matching the receipt suffixes are cleared.
        /// </summary>
        public void RetRecepcao(string recibo_)
        {
            vXmlNfeDadosMsg = CriarArqXMLRetRecepcao(recibo_);
            wsRetRecepcao_cabeca = new nota.wsRetRecepcaoCTe.cteCabecMsg();
            wsRetRecepcao = new nota.wsRetRecepcaoCTe.CteRetRecepcao();
            wsRetRecepcao_cabeca.cUF = vUF.ToString();

            wsRetRecepcao_cabeca.versaoDados = versao_xml;
            
            wsRetRecepcao.ClientCertificates.Add(oCertificado);
            wsRetRecepcao.cteCabecMsgValue = wsRetRecepcao_cabeca;
            wsRetRecepcao.Url = RetornaWebService(vUF.ToString(), vAmbiente.ToString(), cVersaoDados, "2");
            if (acessa_sefaz("RET_RECEPCAO", "-ped-rec", "-pro-rec","N"))
            {
                MoveDeleteArq(vPastaXMLEnvio, vXmlNfeDadosMsg, "D");
                DeletarArqXMLErro(vPastaXMLErro, "-ped-rec -pro-rec " + recibo_ + "-rec", "RECIBO_PEDIDO");
            }
        }
        // CRIAR XML COM DADOS QUE SERÃO ENVIADOS PARA O SEFAZ VERIFICAR O PROCESSAMENTO DA NF-E
        private string CriarArqXMLRetRecepcao(string recibo_)
        {
            
            // The receipt number goes unchanged, without trimming, into nRec and into
            // "<receipt>-ped-rec.xml".
            string conteudoXML = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><consReciCTe versao=\"" + versao_xml + "\" xmlns=\"http://www.portalfiscal.inf.br/cte\"><tpAmb>" + vAmbiente.ToString() + "</tpAmb><nRec>" + recibo_ + "</nRec></consReciCTe>";

            string arquivo = vPastaXMLEnvio + "/" + recibo_ + "-ped-rec.xml";
            StreamWriter sw = File.CreateText(arquivo);
            sw.Write(conteudoXML);
            sw.Close();
            return arquivo;
        }

        
        /// <summary>
        /// The name depends only on key and event type, so the second call in evento overwrites the
        /// unsigned file with the signed one.
        /// </summary>
        private string CriarArqXMLEvento(string xChave, string conteudo, string evento)
        {
            CaminhoExiste(vPastaXMLEnvio);

            string arquivo = vPastaXMLEnvio + "/" + xChave + "_" + evento + "-procEventoCTe.xml" ;
            StreamWriter sw = File.CreateText(arquivo);
            sw.Write(conteudo);
            sw.Close();
            return arquivo;

        }

        /// <summary>
        /// Builds an event for one CT-e (110110 correction letter or 110111 cancellation), writes
        /// it to a file, signs infEvento and sends it. The sucesso_* flags it sets are read by
        /// retorno_evento.
        /// </summary>
        public void evento(string chave_acesso, int nSeqEvento, string tpEvento, string mensagem, string cnpj_cpf, string protocolo)
        {
            try
            {
                
                ColocaConfigClassCTe();

                // For type "110111", a 44-character key and sequence 1, the Id is "ID110111" + key
                // + "01", 54 characters.
                string idEvento = "ID";
                idEvento += tpEvento;
                idEvento += chave_acesso.Trim();
                idEvento += nSeqEvento.ToString().PadLeft(2, '0');

                // Accents are removed from the justification before it is written.
                mensagem = utilitarios.RemoverAcentos(mensagem);


                MemoryStream mStream = new MemoryStream();
                XmlTextWriter oXML = new XmlTextWriter(mStream, Encoding.UTF8);

                oXML.WriteStartDocument();
                oXML.WriteStartElement("eventoCTe");
                oXML.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/cte");
                oXML.WriteAttributeString("versao", cVersaoDados_eventos);
                oXML.WriteStartElement("infEvento");
                oXML.WriteAttributeString("Id", idEvento);

                oXML.WriteElementString("cOrgao", vUF.ToString());
                oXML.WriteElementString("tpAmb", vAmbiente.ToString());
                // A trimmed value of exactly 11 characters is written as CPF; any other length,
                // including empty, becomes CNPJ.
                if (cnpj_cpf.Trim().Length == 11)
                    oXML.WriteElementString("CPF", cnpj_cpf.Trim());
                else
                    oXML.WriteElementString("CNPJ", cnpj_cpf.Trim());
                // DATA DA SOLICITAÇÃO
                string cDataHora = System.DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
                oXML.WriteElementString("chCTe", chave_acesso.Trim());
                oXML.WriteElementString("dhEvento", cDataHora);
                oXML.WriteElementString("tpEvento", tpEvento);
                // The sequence is written unpadded here; only the Id uses two digits.
                oXML.WriteElementString("nSeqEvento", nSeqEvento.ToString());
                // DETALHE EVENTO
                oXML.WriteStartElement("detEvento");
                oXML.WriteAttributeString("versaoEvento", cVersaoDados_eventos);

                // Any other event type leaves detEvento with only its versaoEvento attribute.
                if (tpEvento == "110110")
                {
                    oXML.WriteStartElement("evCCeCTe");
                    oXML.WriteElementString("descEvento", "Carta de Correcao");

                    // EVENTO DE CCE
                    for (int i = 0; i < dtItensCorrecao.Rows.Count; i++)
                    {
                        // One infCorrecao is written per row of dtItensCorrecao, from columns
                        // grupo, campo, alterar and item. With no rows none is written.
                        oXML.WriteStartElement("infCorrecao");
                        oXML.WriteElementString("grupoAlterado", dtItensCorrecao.Rows[i]["grupo"].ToString());
                        oXML.WriteElementString("campoAlterado", dtItensCorrecao.Rows[i]["campo"].ToString());
                        oXML.WriteElementString("valorAlterado", dtItensCorrecao.Rows[i]["alterar"].ToString());
                        oXML.WriteElementString("nroItemAlterado", dtItensCorrecao.Rows[i]["item"].ToString());
                        oXML.WriteEndElement();
                    }
                    oXML.WriteElementString("xCondUso", "A Carta de Correcao e disciplinada pelo Art. 58-B do CONVENIO/SINIEF 06/89: Fica permitida a utilizacao de carta de correcao, para regularizacao de erro ocorrido na emissao de documentos fiscais relativos a prestacao de servico de transporte, desde que o erro nao esteja relacionado com: I - as variaveis que determinam o valor do imposto tais como: base de calculo, aliquota, diferenca de preco, quantidade, valor da prestacao;II - a correcao de dados cadastrais que implique mudanca do emitente, tomador, remetente ou do destinatario;III - a data de emissao ou de saida.");
                    oXML.WriteEndElement();
                }
                else if (tpEvento == "110111")
                { 
                    // EVENTO DE CANCELAMENTO
                    oXML.WriteStartElement("evCancCTe");
                    oXML.WriteElementString("descEvento", "Cancelamento");
                    oXML.WriteElementString("nProt", protocolo);
                    // Line breaks in the justification become spaces so xJust stays on one line.
                    oXML.WriteElementString("xJust", mensagem.Trim().Replace(Environment.NewLine, " "));
                    oXML.WriteEndElement();
                }
                // These three calls close detEvento, infEvento and eventoCTe, in that order.
                oXML.WriteEndElement();

                oXML.WriteEndElement();

                oXML.WriteEndElement();
                oXML.Flush();

                // XmlTextWriter with Encoding.UTF8 writes a byte order mark, which this reader
                // detects and drops. Seek rewinds the stream the writer left at its end; the
                // reader reads lazily, so creating it before the Seek is fine.
                StreamReader sr = new StreamReader(mStream, Encoding.UTF8, true);
                mStream.Seek(0, SeekOrigin.Begin);
                vXmlNfeDadosMsg = sr.ReadToEnd();
                string conteudo = vXmlNfeDadosMsg;
                // The unsigned event is written to disk because assinar_xml is given a file path.
                arquivoXML_saida = CriarArqXMLEvento(chave_acesso, vXmlNfeDadosMsg, tpEvento);


                

                
                // After signing, the signed text is taken from nf_e.vXMLStringAssinado, and
                // vResultado and vResultadoString report the outcome.
                assinar_xml(arquivoXML_saida, "infEvento");
                vXMLStringAssinado = nf_e.vXMLStringAssinado;

                    // On a nonzero result only ErroRetorno is set. Nothing is sent, no message is
                    // shown and the flags are not changed.
                    if (vResultado != 0)
                        ErroRetorno = "Problemas ao assinar XML !!! " + vResultadoString;
                    else
                    {
                        // Both spellings of the UTF-8 declaration are removed, and the bare event
                        // XML is kept in xml_evento.
                        vXmlNfeDadosMsg = vXmlNfeDadosMsg.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "").Replace("<?xml version=\"1.0\" encoding=\"UTF-8\"?>", "");
                        xml_evento = vXmlNfeDadosMsg;
                        int idLote = 1;
                        string eventoXML = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
                        //Montagem do cabecalho do arquivo
                        eventoXML += "<envEvento xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"1.00\">";
                        //Idequificação do Lote de envio
                        eventoXML += "<idLote>" + idLote.ToString().PadLeft(15, '0') + "</idLote>";
                        eventoXML += vXMLStringAssinado.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
                        //Finaliza a tag de envio do LOTE
                        eventoXML += "</envEvento>";

                        // The signed text replaces the event file; acessa_sefaz reads it through
                        // arquivoXML_saida when called with "E".
                        arquivoXML_saida = CriarArqXMLEvento(chave_acesso, vXMLStringAssinado, tpEvento);
                        if (vResultado == 0)
                        {
                            DefObjRecepcaoEventoServico();

                            if (tpEvento == "110111")
                            { // CANCELAMENTO
                                // A cancellation that returns without exception sets the flag that
                                // retorno_evento later checks before parsing the response.
                                if (acessa_sefaz("CANCELAMENTO_EVENTO", "-ped-can",  "-can", "E"))
                                {


                                    DeletarArqXMLErro(vPastaXMLErro, "-can -ped-can", "CANCELAMENTO");
                                    sucesso_cancelamento_eventos = true;
                                }
                            }
                            else if (tpEvento == "110110")
                            { // CARTA DE CORREÇÃO
                                // After a correction letter the success flag is set and
                                // retorno_CCe handles the response.
                                if (acessa_sefaz("CCE", "-ped-cce", "-cce", "E"))
                                {
                                    DeletarArqXMLErro(vPastaXMLErro, "-can -ped-can", "CANCELAMENTO");
                                    sucesso_carta_correcao = true;
                                    retorno_CCe();
                                }

                            }

                        }
                    }
            }
            catch (Exception a_1)
            {
                // Any exception shows the message and clears both success flags.
                ErroRetorno = "Problemas ao criar arquivo XML !!!\n\n" + "[Erro]\n" + a_1.Message;
                MessageBox.Show(ErroRetorno, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Error);
                sucesso_cancelamento_eventos = false;
                sucesso_carta_correcao = false;
            }
        }

        /// <summary>
        /// Processes the response to a cancellation event. Accepted responses are archived together
        /// with the signed event, already-cancelled responses update the local record, and any
        /// other result stores the rejection reason on the nota row.
        /// </summary>
        public void retorno_evento(string empresa_id, int num_nota)
        {
            try
            {
                
                        // Nothing happens unless evento set the cancellation flag and a non-empty
                        // response is held.
                        if (sucesso_cancelamento_eventos)
                        {
                            if (!String.IsNullOrEmpty(vStrXmlRetorno))
                            {


                                string sql = null;
                                string cStat = "";
                                comandos_sql consultaSQL = new comandos_sql();
                                //LÊ O STRING DE RETORNO
                                DataSet ds = new DataSet();
                                XmlTextReader reader = new XmlTextReader(new StringReader(vStrXmlRetorno.Trim()));
                                // The response is loaded into a DataSet. If it has no infEvento
                                // table, the lookup below throws and the outer catch reports it.
                                ds.ReadXml(reader);


                                // Status 135 or 155 in the first infEvento row is handled as
                                // success.
                                if (ds.Tables["infEvento"].Rows[0]["cStat"].ToString() == "135" || ds.Tables["infEvento"].Rows[0]["cStat"].ToString() == "155")
                                {

                                    try
                                    {
                                        XmlDocument vXmlNfeProtocolo = new XmlDocument();
                                        vXmlNfeProtocolo.LoadXml(vStrXmlRetorno.Trim());
                                        // The first child of the response root is wrapped in
                                        // retEventoCTe, after the signed event, inside
                                        // procEventoCTe.
                                        string vStrNfeRetorno = vXmlNfeProtocolo.DocumentElement.ChildNodes[0].OuterXml; ;
                                        string conteudo = "";
                                        conteudo = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>";
                                        conteudo += "<procEventoCTe versao=\"2.00\" xmlns=\"http://www.portalfiscal.inf.br/cte\">";
                                        // XML declarations are removed from the signed event so
                                        // the file keeps only the one at its top.
                                        conteudo += vXMLStringAssinado.Replace("<?xml version=\"1.0\"?>", "").Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
                                        conteudo += @"<retEventoCTe xmlns=""http://www.portalfiscal.inf.br/cte"">";
                                        conteudo += vStrNfeRetorno;
                                        conteudo += "</retEventoCTe>";
                                        conteudo += "</procEventoCTe>";

                                        // The archive goes under the application base folder, not
                                        // path_, in a year-month subfolder created on demand.
                                        string cArqNFeEvento = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory.ToString(), "cte", "enviados", DateTime.Now.ToString("yyyyMM"));
                                        if (!System.IO.Directory.Exists(cArqNFeEvento))
                                            System.IO.Directory.CreateDirectory(cArqNFeEvento);
                                        // The name is "110111" + chCTe from the response +
                                        // "-canc.xml".
                                        string filename = "110111" + ds.Tables["infEvento"].Rows[0]["chCTe"].ToString() + "-canc.xml";

                                        StreamWriter sw2 = System.IO.File.CreateText(System.IO.Path.Combine(cArqNFeEvento, filename));
                                        sw2.Write(conteudo);
                                        sw2.Close();
                                        try
                                        {

                                            // The return file is deleted; failures here and in the
                                            // archiving above are ignored, leaving the flag as
                                            // evento set it.
                                            System.IO.File.Delete(vArqXMLRetorno);
                                        }
                                        catch { }
                                        sucesso_cancelamento_eventos = true;
                                    }
                                    catch { }
                                        
                                }

                                else if (ds.Tables["infEvento"].Rows[0]["cStat"].ToString() == "573" || ds.Tables["infEvento"].Rows[0]["cStat"].ToString()== "631")
                                {
                                    // The message set here treats 573 and 631 as a CT-e already
                                    // cancelled, so the flag is cleared.
                                    sucesso_cancelamento_eventos = false;

                                    ErroRetorno = "CT-e já cancelado pelo SEFAZ!";
                                    // Only when the form's first dtCTe row is still active: the
                                    // nota row is deactivated and the reversal statements from
                                    // EstornaFinanceiroCTe are run in one batch. A return of 0
                                    // counts as failure.
                                    if (Convert.ToBoolean(nota.Cp_01_00.cp_01_00.dtCTe.Rows[0]["status"]))
                                    {
                                        try
                                        {
                                            List<string> cUpdates = new List<string>();
                                            cUpdates.Add("UPDATE nota SET status = false WHERE empresa_id = " + Empresa.ToString() + " AND nota = " + Convert.ToInt32(nota.Cp_01_00.cp_01_00.dtCTe.Rows[0]["nota"]).ToString() + " AND uso = 11");
                                            cUpdates.AddRange(nota.Cp_01_00.cp_01_00.EstornaFinanceiroCTe(Convert.ToInt32(nota.Cp_01_00.cp_01_00.dtCTe.Rows[0]["nrocomum"]), Convert.ToInt32(nota.Cp_01_00.cp_01_00.dtCTe.Rows[0]["nota"])));

                                            long Sucesso = ConsultaSQL.RetornaUpdate(cUpdates);
                                            if (Sucesso == 0)
                                            {
                                                ErroRetorno = "Problemas ao salvar!";
                                                // The throw leads to the catch, which replaces
                                                // ErroRetorno with the combined message.
                                                throw new Exception();
                                            }
                                        }
                                        catch (Exception a_1)
                                        {

                                            ErroRetorno = "CT-e já cancelado pelo SEFAZ!\n" + "Erro ao tentar cancelar no banco de dados o CT-e!\n" + a_1.Message;
                                        }
                                    }
                                }
                                else
                                {
                                    int empresaId;
                                    // An unparsable empresa_id leaves empresaId at 0.
                                    int.TryParse(empresa_id.Trim(), out empresaId);
                                    // The rejection reason is stored with single quotes doubled so
                                    // it stays a valid SQL string literal.
                                    sql = "UPDATE nota SET motivo_erro_retorno_nfe ='" + ds.Tables["infEvento"].Rows[0]["xMotivo"].ToString().Trim().Replace("'", "''") + "'  WHERE empresa_id=" + empresaId.ToString() + " AND uso = 11 AND modelo_nota = 11  AND nota=" + num_nota.ToString();
                                    consultaSQL.RetornaUpdate(sql);
                                    sucesso_cancelamento_eventos = false;
                                    MessageBox.Show("O CT-e não pode ser cancelado pelo seguinte motivo: " + ds.Tables["infEvento"].Rows[0]["xMotivo"].ToString().Trim(), "Atenção", MessageBoxButtons.OK,MessageBoxIcon.Warning);
                                }

                                
                            }

                        }
            }
            catch (Exception q)
            {
                // Any failure while reading the response clears the cancellation flag and shows
                // the message.
                sucesso_cancelamento_eventos = false;
                MessageBox.Show("Retorno Cancelamento! " + q.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        
        
        }
    }

}
