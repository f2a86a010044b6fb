/*
 * Queries the Receita Federal public site for a company (14-digit CNPJ) or a person (11-digit CPF)
 * in two steps. RecuperaCaptcha fetches the form page, stores its cookies and viewstate, and
 * returns the captcha image URL for a person to read. Consulta then posts the number and the typed
 * captcha using that same cookie container and viewstate, so RecuperaCaptcha must run first.
 * Replies reach RetornoHtml through MontaRetorno, sometimes from a background continuation.
 * Consulta polls RetornoHtml and then vincula_campos copies values from the page's tables into the
 * retorno_ properties. Failures are reported in _erro rather than thrown.
 */
using System;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading.Tasks;

namespace Welralio.classes
{
    public class cnpj_cpf_receita
    {
        /// <summary>
        /// Replaced on each RecuperaCaptcha call and attached to every later request, so the query
        /// runs in the same site session that issued the captcha.
        /// </summary>
        private CookieContainer cookieContainer;
        private string viewState;

        public string _erro { get; set; }
        public string retorno_razao_social { get; set; }
        public string retorno_fantasia { get; set; }
        public string retorno_rua { get; set; }
        public string retorno_numero_imovel { get; set; }
        public string retorno_complemento { get; set; }
        public string retorno_bairro { get; set; }
        public string retorno_cep { get; set; }
        public string retorno_cidade { get; set; }
        public string retorno_estado { get; set; }

        static string UrlDominio = System.Configuration.ConfigurationManager.AppSettings["ReceitaFederal"] ?? "http://www.receita.fazenda.gov.br";
        /// <summary>
        /// UrlBase, UrlGet and UrlPost are switched between the CPF and CNPJ paths by
        /// RecuperaCaptcha and Consulta, and vincula_campos checks UrlGet to pick the page layout
        /// it parses.
        /// </summary>
        string UrlBase = UrlDominio + "/pessoajuridica/cnpj/cnpjreva/";
        string UrlGet = "cnpjreva_solicitacao2.asp";
        string UrlPost = "";
        WebProxy myProxy = new WebProxy();

        /// <summary>
        /// Volatile because MontaRetorno may write it from a thread-pool continuation while
        /// Consulta polls it on the calling thread.
        /// </summary>
        public volatile string RetornoHtml = "";
        /// <summary>
        /// Used only to parse the reply HTML into a DOM. vincula_campos pumps Windows messages
        /// until the document is loaded.
        /// </summary>
        public System.Windows.Forms.WebBrowser webBrowser = new WebBrowser();
        /// <summary>
        /// True while the CNPJ flow waits for its opening GET. MontaRetorno discards that first
        /// reply and clears the flag, so only the next reply is kept.
        /// </summary>
        volatile bool abertura_ = true;

        //Construtor

        public cnpj_cpf_receita()
        {
            myProxy.Credentials = new NetworkCredential();
        }

        public string RecuperaCaptcha(bool cpf = false)
        {
            UrlBase = UrlDominio + (cpf ? "/aplicacoes/atcta/cpf/" : "/pessoajuridica/cnpj/cnpjreva/");
            UrlGet = cpf ? "consultapublica.asp" : "cnpjreva_solicitacao2.asp";
            // A fresh container discards the cookies from any earlier query.
            cookieContainer = new CookieContainer();
            _erro = null;
            string dados;
            int ind;

            string strViewState = "<input type=hidden id=viewstate name=viewstate value='";
            string strImageval = "<img border='0' id='imgcaptcha' alt='Imagem com os caracteres anti rob";
            string imageval = "";

            var httpWebRequestGet = (HttpWebRequest)WebRequest.Create(UrlBase + UrlGet);
            httpWebRequestGet.Proxy = myProxy;
            httpWebRequestGet.CookieContainer = cookieContainer;
            httpWebRequestGet.ContentType = "application/x-www-form-urlencoded";
            httpWebRequestGet.Method = "GET";
            httpWebRequestGet.AllowAutoRedirect = false;
            httpWebRequestGet.Timeout = 20000;

            try
            {
                var streamReader = new StreamReader(httpWebRequestGet.GetResponse().GetResponseStream(), Encoding.GetEncoding("ISO-8859-1"));
                dados = streamReader.ReadToEnd();
                streamReader.Close();

                viewState = dados;
                // Keeps the text between the viewstate marker and the next "'>". For example
                // "value='abc123'>" yields "abc123". If the marker is absent, the page itself is
                // cut at its first "'>".
                ind = viewState.IndexOf(strViewState);
                if (ind >= 0)
                    viewState = viewState.Substring(ind + strViewState.Length);
                ind = viewState.IndexOf("'>");
                if (ind >= 0)
                    viewState = viewState.Substring(0, ind);

                imageval = dados;

                ind = imageval.IndexOf(strImageval);
                if (ind >= 0)
                    imageval = imageval.Substring(ind + 8 + strImageval.Length);

                ind = imageval.IndexOf("'>");
                if (ind >= 0)
                    imageval = imageval.Substring(0, ind);
                // Turns "&amp;" entities in the path into plain "&" separators.
                imageval = imageval.Replace("amp;", "");
            }
            catch (Exception ex)
            {
                _erro = ex.Message;
            }
            try
            {
                // The result is the site domain joined with the extracted path. It is null when
                // nothing was extracted, for example when the GET threw and _erro holds the
                // message.
                if (imageval.Length > 0)
                {
                    return UrlDominio + imageval;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                _erro = ex.Message;
                return null;
            }
        }

        public void Consulta(string cnpj_cpf, string captcha)
        {
            string postData;
            _erro = null;
            RetornoHtml = null;
            abertura_ = true;

            // Only the trimmed length is checked. A formatted CNPJ such as "12.345.678/0001-90"
            // has 18 characters and is rejected. The captcha must be exactly 6 characters.
            if (cnpj_cpf.Trim().Length == 11 || cnpj_cpf.Trim().Length == 14)
            {
                if (captcha.Length < 6 || captcha.Length > 6)
                {
                    _erro = "Quantidade de caracteres da imagem inválido";
                    return;
                }
            }
            else
            {
                _erro = "CNPJ/CPF inválido";
                return;
            }

            if (cnpj_cpf.Trim().Length == 11)
            {
                // The CPF flow has no opening GET, so the flag is cleared here and the first reply
                // is kept.
                abertura_ = false;
                UrlBase = UrlDominio + "/aplicacoes/atcta/cpf/";
                UrlGet = "consultapublica.asp";
                UrlPost = "ConsultaPublicaExibir.asp";

                postData = "txtCPF=" + Uri.EscapeDataString(cnpj_cpf) +
                    "&captcha=" + Uri.EscapeDataString(captcha) +
                    "&captchaAudio=" +
                    "&viewstate=" + Uri.EscapeDataString(viewState) +
                    "&Enviar=Consultar";

                try
                {
                    MyHttpPost(postData);
                }
                catch (Exception ex)
                {
                    _erro = "Ocorreu uma excessão ao consultar o site da Receita Federal\n\n[Erro]\n" + ex.Message;
                }
            }
            else
            {
                UrlBase = UrlDominio + "/pessoajuridica/cnpj/cnpjreva/";
                UrlGet = "cnpjreva_solicitacao2.asp";
                UrlPost = "Valida.asp";
                postData = "origem=comprovante" +
                    "&viewstate=" + Uri.EscapeDataString(viewState) +
                    "&cnpj=" + Uri.EscapeDataString(cnpj_cpf) +
                    "&captcha=" + Uri.EscapeDataString(captcha) +
                    "&captchaAudio=" +
                    "&submit1=Consultar&search_type=cnpj";

                // The CNPJ flow first opens the request page for this number. Its reply arrives
                // asynchronously and only clears abertura_. The loop waits up to 20 s for that or
                // for an error before posting, and posts anyway on timeout.
                MyHttpGet("Cnpjreva_Solicitacao2.asp?cnpj=" + cnpj_cpf);
                var limiteAbertura = DateTime.Now.AddMilliseconds(20000);
                while (abertura_ && string.IsNullOrEmpty(_erro) && DateTime.Now < limiteAbertura)
                    System.Threading.Thread.Sleep(50);
                try
                {
                    MyHttpPost(postData);
                }
                catch (Exception ex)
                {
                    _erro = "Ocorreu uma excessão ao consultar o site da Receita Federal\n\n[Erro]\n" + ex.Message;
                }
            }

            // Polls every 50 ms for up to 20 s, about 400 checks, until a reply or an error
            // appears. Parsing runs only when HTML arrived, and otherwise a timeout message is
            // set.
            if (string.IsNullOrEmpty(_erro))
            {
                var limite = DateTime.Now.AddMilliseconds(20000);
                while (string.IsNullOrEmpty(RetornoHtml) && string.IsNullOrEmpty(_erro) && DateTime.Now < limite)
                {
                    System.Threading.Thread.Sleep(50);
                }
                if (!string.IsNullOrEmpty(RetornoHtml))
                    vincula_campos();
                else if (string.IsNullOrEmpty(_erro))
                    _erro = "Tempo esgotado ao consultar o site da Receita Federal";
            }
        }

        /// <summary>
        /// Posts the form without following redirects automatically. A 302 is followed through
        /// MyHttpGet, whose reply arrives later through MontaRetorno. A 200 body is handed to
        /// MontaRetorno directly.
        /// </summary>
        private void MyHttpPost(string parametros)
        {
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(UrlBase + UrlPost);
            httpWebRequest.Proxy = myProxy;
            httpWebRequest.CookieContainer = cookieContainer;
            httpWebRequest.ContentType = "application/x-www-form-urlencoded";
            httpWebRequest.Method = "POST";
            httpWebRequest.Timeout = 20000;
            httpWebRequest.AllowAutoRedirect = false;
            // The character count equals the byte count here because ISO-8859-1 uses one byte per
            // character and the escaped form data is ASCII.
            httpWebRequest.ContentLength = parametros.Length;

            try
            {
                var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream(), Encoding.GetEncoding("ISO-8859-1"));
                streamWriter.Write(parametros);
                streamWriter.Close();

                var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();

                if (httpWebResponse.StatusCode == HttpStatusCode.Found)
                {
                    string s = httpWebResponse.Headers["Location"];
                    MyHttpGet(s);
                }

                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                {
                    var streamReader = new StreamReader(httpWebRequest.GetResponse().GetResponseStream(), Encoding.GetEncoding("ISO-8859-1"));
                    MontaRetorno(streamReader.ReadToEnd());
                    streamReader.Close();
                }

                httpWebResponse.Close();

            }
            catch (Exception ex)
            {
                // Request failures are stored rather than rethrown, so Consulta's surrounding
                // catch sees only exceptions raised before this try.
                _erro = ex.Message;
            }
        }

        private void MyHttpGet(string url)
        {
            // Relative targets, such as the request page path or a relative Location header, are
            // resolved against the current UrlBase.
            if (!url.Contains("http"))
            {
                url = UrlBase + url;
            }
            try
            {
                var httpWebRequestGet = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequestGet.Proxy = myProxy;
                httpWebRequestGet.CookieContainer = cookieContainer;
                httpWebRequestGet.ContentType = "application/x-www-form-urlencoded";
                httpWebRequestGet.Method = "GET";
                httpWebRequestGet.AllowAutoRedirect = false;

                // Returns immediately. The continuation runs on the thread pool and recursively
                // follows further 302 replies. It passes a 200 body to MontaRetorno. A failed
                // request surfaces through Result as an aggregate exception, and GetBaseException
                // recovers the inner message for _erro.
                Task.Factory
                    .FromAsync<WebResponse>(httpWebRequestGet.BeginGetResponse, httpWebRequestGet.EndGetResponse, this)
                    .ContinueWith((asyncResult) =>
                    {
                        try
                        {
                        var httpWebResponse = asyncResult.Result as HttpWebResponse;
                        string s = httpWebResponse.Headers["Location"];
                        if (httpWebResponse.StatusCode == HttpStatusCode.Found)
                        {
                            MyHttpGet(s);
                        }
                        else
                        {
                            if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                            {
                                var streamReader = new StreamReader(httpWebRequestGet.GetResponse().GetResponseStream(), Encoding.GetEncoding("ISO-8859-1"));
                                MontaRetorno(streamReader.ReadToEnd());
                                streamReader.Close();
                            }
                        }
                        httpWebResponse.Close();
                        }
                        catch (Exception ex)
                        {
                            _erro = ex.GetBaseException().Message;
                        }
                    });
            }
            catch (Exception ex)
            {
                _erro = ex.Message;
            }
        }

        private void MontaRetorno(string response)
        {
            // Any reply that arrives while abertura_ is still true is dropped, and the flag is
            // cleared for the next one.
            if (!abertura_)
            {
                // An error page still becomes RetornoHtml. Because _erro is set first, Consulta's
                // wait loop can stop on the error message.
                if (response.Contains("Erro na Consulta") || response.Contains("Os caracteres da imagem"))
                {
                    _erro = "A imagem de validação se encontra incorreta.\nVerifique e tente novamente.";
                }
                RetornoHtml = response;            
            }
            abertura_ = false;
        }

        private void vincula_campos()
        {
            // The ready-state loop blocks until the control has built the document, so the
            // caller's thread must be able to pump messages.
            webBrowser.DocumentText = RetornoHtml;
            webBrowser.ScriptErrorsSuppressed = true;

            do Application.DoEvents(); while (webBrowser.ReadyState != WebBrowserReadyState.Complete);

            HtmlDocument doc = webBrowser.Document;

            try
            {
                // The CNPJ page is read from fixed table positions: 5 for the name, 6 for the
                // trade name, 10 for street, number and complement, and 11 for CEP, district, city
                // and state. Each table's lines are joined with "|", and labels and values
                // alternate. For example "LOGRADOURO\r\nRUA A\r\nNÚMERO\r\n100" becomes
                // "LOGRADOURO|RUA A|NÚMERO|100", so vet[1] is "RUA A" and vet[3] is "100".
                if (UrlGet == "cnpjreva_solicitacao2.asp" && RetornoHtml.Contains("NOME EMPRESARIAL"))
                {
                    HtmlElementCollection tables = doc.GetElementsByTagName("table");
                    string[] vet;
                    string s;

                    s = tables[5].InnerText.ToString().Replace("\r\n", "|").Replace("\t\t", "").Replace("\t", "");
                    vet = s.Split('|');

                    // Values are cut to the lengths the fields allow (50, 6, 30), and apostrophes
                    // are replaced by spaces.
                    retorno_razao_social = vet[1].Trim().Length > 50 ? vet[1].Trim().Substring(0, 50).Replace("'", " ") : vet[1].Trim().Replace("'", " ");

                    s = tables[6].InnerText.ToString().Replace("\r\n", "|").Replace("\t\t", "").Replace("\t", "");
                    vet = s.Split('|');

                    // A trade name beginning with "*" is stored as empty.
                    retorno_fantasia = vet[1].Trim().StartsWith("*") ? "" : vet[1].Trim().Replace("'", " ");
                    retorno_fantasia = retorno_fantasia.Length > 50 ? retorno_fantasia.Substring(0, 50) : retorno_fantasia;

                    s = tables[10].InnerText.ToString().Replace("\r\n", "|").Replace("\t\t", "").Replace("\t", "");
                    vet = s.Split('|');

                    retorno_rua = vet[1].Trim().Replace("'", " ");
                    retorno_numero_imovel = vet[3].Trim().Replace("'", " ");
                    retorno_numero_imovel = retorno_numero_imovel.Length > 6 ? retorno_numero_imovel.Substring(0, 6) : retorno_numero_imovel;

                    if (vet.Length > 5)
                    {
                        retorno_complemento = vet[5].Trim().Replace("'", " ");
                        retorno_complemento = retorno_complemento.Length > 30 ? retorno_complemento.Substring(0, 30) : retorno_complemento;
                    }

                    s = tables[11].InnerText.ToString().Replace("\r\n", "|").Replace("\t\t", "").Replace("\t", "");
                    vet = s.Split('|');

                    // Dots and hyphens are removed, so "01.234-567" becomes "01234567".
                    retorno_cep = vet[1].Trim().Replace(".", "").Replace("-", "");
                    retorno_bairro = vet[3].Trim().Replace("'", " ").Length > 50 ? vet[3].Trim().Replace("'", " ").Substring(0, 50) : vet[3].Trim().Replace("'", " ");
                    retorno_cidade = vet[5].Trim().Length > 50 ? vet[5].Trim().Substring(0, 50) : vet[5].Trim();
                    retorno_estado = vet[7].Trim();
                }
                else if (UrlGet == "consultapublica.asp" && RetornoHtml.Contains("Nome da Pessoa Física"))
                {
                    // The CPF page is read from its sixth span, taking the text after the first
                    // colon as the person's name. If that fails, the inner catch leaves the name
                    // unset without reporting an error.
                    HtmlElementCollection tables = doc.GetElementsByTagName("span");
                    try
                    {
                        string[] vet = tables[5].InnerText.ToString().Split(':');
                        retorno_razao_social = vet[1].Length > 50 ? vet[1].Substring(0, 50).Trim() : vet[1].Trim();
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
                // Any other failure, such as a table index missing from the page, is reported
                // through _erro, and fields assigned before the failure keep their values.
                _erro = "Problemas aovincular campos";
            }
        }

    }
}
