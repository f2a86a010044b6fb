/*
 * Builds and sends SOAP requests to a set of freight web services (drivers, vehicle owners,
 * vehicles, and transport operations with their trips and payments), reading every input from
 * controls and tables on shared forms. Acessa_eFrete is the single entry point. It first calls
 * PegaConfiguracoes to reload the company's login settings, then resolves authentication (a client
 * certificate from the current user's store, or a user name and password), and then runs one
 * branch picked by its numeric code. PegaTelefone turns free phone text into an area code and a
 * number for the parties that carry a phone. SelecionarCertificado lets the user pick a
 * certificate into oCertificado. Results reach the caller through the Boolean return, message
 * boxes, and the public fields CodigoIdentificacaoOperacao and arquivoPDF.
 */
using System;
using System.Linq;
using System.Data;
using padrao;
using System.Windows.Forms;
using nota;

namespace Welralio.classes.CIOT
{
    /// <summary>
    /// An instance keeps the login fields and the last results between calls. The expected sequence
    /// is: create it, optionally call SelecionarCertificado, call Acessa_eFrete once per operation,
    /// then read CodigoIdentificacaoOperacao or arquivoPDF. Because the settings are reloaded on
    /// each call, one instance can be reused across operations.
    /// </summary>
    public class e_frete_ciot
    {
        /// <summary>
        /// Path of a folder under the application's base directory. AppDomain.BaseDirectory
        /// normally ends with a separator, so plain concatenation yields a valid subfolder path. It
        /// is built once when the instance is created.
        /// </summary>
        public string pastaEnvio = System.AppDomain.CurrentDomain.BaseDirectory.ToString() + @"CIOT\EFrete\envio\";
        /// <summary>
        /// Sent as the Integrador value of every request built in Acessa_eFrete, including the
        /// login request.
        /// </summary>
        private string Integrador = "00000000-0000-0000-0000-000000000000";
        /// <summary>
        /// Filled by PegaConfiguracoes from the fourth part of the setting string. When tipo_login
        /// is not 1, Acessa_eFrete refuses to go on while this is empty.
        /// </summary>
        private string Usuario = "";
        /// <summary>
        /// Filled by PegaConfiguracoes from the fifth part of the setting string. It is only placed
        /// in the login request and on the proxy credentials, and is never checked for emptiness.
        /// </summary>
        private string Senha = "";
        /// <summary>
        /// Used only as the version of the driver request. Every other operation writes its own
        /// literal version number.
        /// </summary>
        private int Versao = 2;
        /// <summary>
        /// Chooses the authentication mode. A value of 1 loads oCertificado from the store by
        /// subject name, 0 sends Usuario and Senha inside the login request, and any non-zero value
        /// attaches oCertificado to each service. PegaConfiguracoes overwrites it whenever the
        /// setting string has at least five parts.
        /// </summary>
        private int tipo_login = 1;
        /// <summary>
        /// Holds the operation code returned by a successful send of a transport operation (code
        /// 4). It keeps its previous value when that send fails.
        /// </summary>
        public string CodigoIdentificacaoOperacao = "";
        /// <summary>
        /// Receives the PDF bytes returned by code 6. It stays as it was when the request fails.
        /// </summary>
        public byte[] arquivoPDF;
        public string arquivoHTML;
        /// <summary>
        /// When true, each branch passes the test-environment address to
        /// utilitarios.EnderecoServico instead of the production one. PegaConfiguracoes replaces it
        /// from the settings row's status column.
        /// </summary>
        public Boolean homologacao = false;
        /// <summary>
        /// Client certificate attached to the service proxies whenever tipo_login is not 0. It is
        /// set either by the store lookup in Acessa_eFrete or by SelecionarCertificado.
        /// </summary>
        public System.Security.Cryptography.X509Certificates.X509Certificate2 oCertificado { get; set; }
        /// <summary>
        /// Holds the company parameter row read by PegaConfiguracoes. Acessa_eFrete treats zero
        /// rows as "not configured" and stops.
        /// </summary>
        DataTable dtConfiguracoes = new DataTable();

        /// <summary>
        /// Splits phone text into "areaCode|number" for the callers, which split the result on '|'.
        /// For example, "(11) 3333-4444" becomes "(11) 33334444" once dashes are removed, and then
        /// "11|33334444". Text with no recognised layout, and "S/N" or "SN", give "|", meaning two
        /// empty parts. A null argument throws on Trim, but DataRow values passed through ToString
        /// arrive as "" instead.
        /// </summary>
        public string PegaTelefone(string telefone)
        {
            string ddd = "";
            string numero = "";
            // Dashes are removed before any layout is tested. Because of this, the length checks
            // below count digits only when the text has no spaces or parentheses.
            telefone = telefone.Trim().Replace("-","").Trim();
            // Returns the same "|" that unrecognised text produces. Callers test for "|" or for an
            // empty first part to skip the phone entirely.
            if (telefone == "S/N" || telefone == "SN")
            {
                return "|";
            }
            // Parenthesised area code. For "(11) 33334444", pontoI is 1 and pontoF is 3 - 1 = 2,
            // so Substring(1, 2) gives "11". The number then starts after ')', and Trim leaves
            // "33334444".
            if (telefone.Contains("(") && telefone.Contains(")"))
            {
                int pontoI = telefone.IndexOf('(') + 1;
                int pontoF = telefone.IndexOf(')') - 1;
                ddd = telefone.Substring(pontoI, pontoF - pontoI + 1).Trim();
                pontoI = telefone.IndexOf(')') + 1;
                numero = telefone.Substring(pontoI).Trim();
            }
            else if (telefone.Contains(' '))
            {
                    // Area code up to the first space, with the remaining spaces squeezed out of
                    // the number. For example, "11 3333 4444" gives "11" and "33334444". An
                    // opening "(" without a closing ")" also lands here if the text has a space.
                    int pontoF = telefone.IndexOf(' ');
                    ddd = telefone.Substring(0, pontoF);
                    numero = telefone.Substring(pontoF + 1).Replace(" ","");
             }
            else if (telefone.Length == 10)
            {
                // Ten digits with no separators: the first two are the area code. "1133334444"
                // gives "11|33334444".
                ddd = telefone.Substring(0, 2);
                numero = telefone.Substring(2);
            }
            else if (telefone.Length == 11)
            {
                // Eleven digits: the same two-digit split, so "11987654321" gives "11|987654321".
                // Any other length, such as a bare eight-digit number, matches no branch and
                // returns "|".
                ddd = telefone.Substring(0, 2);
                numero = telefone.Substring(2);
            }

            // Always holds exactly one '|', so Split('|') yields two elements. Callers index [0]
            // and [1] without a length check.
            return ddd + "|" + numero;
        }
        /// <summary>
        /// Runs one service operation chosen by tipo. The codes are: 0 login test; 1 driver; 2
        /// vehicle owner; 3 vehicle; 4 send a transport operation; 5 cancel it; 6 fetch its PDF; 7
        /// add unsent payments; 8 add unsent trips. The method returns true only when the service
        /// reports Sucesso, and it shows a message box for most outcomes. No exception is caught,
        /// so a bad conversion, a missing row or a SOAP fault propagates to the caller.
        /// </summary>
        public Boolean Acessa_eFrete(int tipo)
        {
            // The settings are reloaded on every call, so tipo_login, Usuario, Senha and
            // homologacao reflect the database at call time rather than at construction.
            PegaConfiguracoes();
            // Without the parameter row there is no login mode to trust, so every code stops here
            // and returns false before any network call.
            if (dtConfiguracoes.Rows.Count == 0)
            {
                MessageBox.Show("Dados não configurados! Entre no Conhecimento de Transporte, CIOT e configure na frete!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // In certificate mode the certificate is looked up anew on each call, which replaces
            // any certificate chosen earlier through SelecionarCertificado.
            if(tipo_login == 1)
            {
                System.Security.Cryptography.X509Certificates.X509Certificate2Collection colecao;
                // Opens the current user's personal store. OpenExistingOnly makes Open throw
                // rather than create the store when it does not exist.
                System.Security.Cryptography.X509Certificates.X509Store store = new System.Security.Cryptography.X509Certificates.X509Store("My",System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser);
                store.Open(System.Security.Cryptography.X509Certificates.OpenFlags.OpenExistingOnly);
                colecao = store.Certificates;

                System.Security.Cryptography.X509Certificates.X509Certificate2Collection colecaoFiltrada;
                // Matches the subject distinguished name against the certificado_nfe setting. With
                // validOnly set to false, certificates that fail validation, for example expired
                // ones, are still returned.
                colecaoFiltrada = colecao.Find(System.Security.Cryptography.X509Certificates.X509FindType.FindBySubjectDistinguishedName, Welralio.Properties.Settings.Default.certificado_nfe, false);

                if (colecaoFiltrada.Count == 0)
                {
                    MessageBox.Show("Certificado digital não encontrado! Entre no Conhecimento de Transporte, CIOT e configure na frete!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                else
                {
                    // If several certificates share the subject name, the first one in the
                    // collection is used.
                    oCertificado = colecaoFiltrada[0];
                }
            }
            else
            {
                // This path is reached for every mode other than 1, so mode 0 needs a user name
                // before continuing. Non-zero modes other than 1 later attach whatever
                // oCertificado already holds.
                if (string.IsNullOrEmpty(Usuario))
                {
                    MessageBox.Show("Usuário não configurado! Entre no Conhecimento de Transporte, CIOT e configure na frete!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }

            // Code 0 only checks that the login succeeds; nothing from the response is kept apart
            // from the success flag.
            if (tipo == 0)//login e senha
            {
                // ServicePointManager.SecurityProtocol is process-wide, so TLS 1.2 stays selected
                // for every later connection made by this process. The other codes set no protocol
                // themselves.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                nota.wsEfreteLogon.LoginRequest login = new nota.wsEfreteLogon.LoginRequest();
                login.Integrador = Integrador;
                // The login request uses version 1 regardless of the Versao field.
                login.Versao = 1;
                // The proxy object carries Usuario and Senha as network credentials and is
                // assigned to the logon service below.
                System.Net.WebProxy proxy = new System.Net.WebProxy();
                proxy.Credentials = new System.Net.NetworkCredential(Usuario, Senha);
                nota.wsEfreteLogon.LogonService service = new nota.wsEfreteLogon.LogonService();

                // Mode 0 authenticates with user and password inside the request body. Every other
                // mode authenticates with the client certificate on the connection instead.
                if (tipo_login == 0)
                {
                    login.Usuario = Usuario;
                    login.Senha = Senha;
                }
                else
                {
                    service.ClientCertificates.Add(oCertificado);
                }

                // utilitarios.EnderecoServico receives the "url_efrete" key and the test or
                // production address. The same pattern repeats in each branch with that branch's
                // service address.
                if (homologacao)
                {
                    service.Url = utilitarios.EnderecoServico("url_efrete", "https://dev.efrete.com.br/Services/LogonService.asmx"); 
                }
                else
                {
                    service.Url = utilitarios.EnderecoServico("url_efrete", "https://sistema.efrete.com/Services/LogonService.asmx");
                }
                
                service.Proxy = proxy;     
                nota.wsEfreteLogon.LoginResponse response;
                // On failure the service's error code and message are shown, and execution falls
                // through to the final return false.
                response = service.Login(login);
                if(response.Sucesso)
                {
                    MessageBox.Show("Login efetuado com sucesso!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return true;
                }
                else
                MessageBox.Show(response.Excecao.Codigo + " - " + response.Excecao.Mensagem, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        
            }
            else if (tipo == 1)//motoristas
            {
                // Resolves the municipality code from the city and state combo texts on
                // padrao.Ge_04_00.ge_04_00. Single quotes are doubled so a name with an apostrophe
                // still forms one SQL literal. Both texts must match a row, because Rows[0] is
                // read later without a check.
                DataTable dados = new DataTable();
                comandos_sql cs = new comandos_sql();
                dados.Merge(cs.RetornaDataSet("SELECT c.codigo_municipio FROM cidades c, estados e " +
                                              " WHERE c.estado_id = e.record_id " +
                                              " AND c.nome_cidade = '" + padrao.Ge_04_00.ge_04_00.cbCidade.Text.ToString().Replace("'", "''") + "'" +
                                              " AND e.uf = '" + padrao.Ge_04_00.ge_04_00.cbEstado.Text.ToString().Replace("'", "''") + "'").Tables[0]);
                // The driver branch builds its own service, request, address and phone objects
                // from the driver service's generated types, which are distinct from those of the
                // other services.
                nota.wsEFreteMotorista.MotoristasService service = new nota.wsEFreteMotorista.MotoristasService();
                nota.wsEFreteMotorista.GravarRequest Gravar = new nota.wsEFreteMotorista.GravarRequest();
                nota.wsEFreteMotorista.Endereco endereco = new nota.wsEFreteMotorista.Endereco();
                nota.wsEFreteMotorista.Telefone telefone = new nota.wsEFreteMotorista.Telefone();
                nota.wsEFreteMotorista.Telefones telefones = new nota.wsEFreteMotorista.Telefones();
                nota.wsEFreteMotorista.GravarResponse response;

                if (homologacao)
                {
                    service.Url = utilitarios.EnderecoServico("url_efrete", "https://dev.efrete.com.br/Services/MotoristasService.asmx"); 
                }
                else
                {
                    service.Url = utilitarios.EnderecoServico("url_efrete", "https://sistema.efrete.com/Services/MotoristasService.asmx");
                }
               
                // In mode 0 the driver request goes out with no credential attached; every other
                // mode attaches oCertificado.
                if(tipo_login == 0)
                { }
                else
                    service.ClientCertificates.Add(oCertificado);

                Gravar.Integrador = Integrador;
                Gravar.Versao = Versao;
                // CNH and CPF must hold digits only. A masked value such as one with dots throws
                // FormatException before anything is sent.
                Gravar.CNH = Convert.ToInt64(padrao.Ge_04_00.ge_04_00.txtCnh.Text.Trim());
                Gravar.CPF = Convert.ToInt64(padrao.Ge_04_00.ge_04_00.txtCgcCic.Text.Trim());
                // Convert.ToDateTime parses with the current culture, so the text must follow the
                // machine's date format.
                Gravar.DataNascimento = Convert.ToDateTime(padrao.Ge_04_00.ge_04_00.txtNascimento.Text.Trim());

                endereco.Rua = padrao.Ge_04_00.ge_04_00.txtEndereco.Text.Trim();
                endereco.Numero = padrao.Ge_04_00.ge_04_00.txtNumero.Text.Trim();
                endereco.CEP = padrao.Ge_04_00.ge_04_00.txtCep.Text.Trim();
                // Throws IndexOutOfRangeException when the city/state lookup found no row.
                endereco.CodigoMunicipio = Convert.ToInt32(dados.Rows[0]["codigo_municipio"].ToString());
                endereco.Numero = padrao.Ge_04_00.ge_04_00.txtNumero.Text.Trim();
                endereco.Bairro = padrao.Ge_04_00.ge_04_00.txtBairro.Text.Trim();
                Gravar.Nome = padrao.Ge_04_00.ge_04_00.txtNome.Text.Trim();
                Gravar.Endereco = endereco;

                // PegaTelefone is called twice on the same text. A result of "|" means no usable
                // phone, in which case Telefones stays unset on the request.
                if (PegaTelefone(padrao.Ge_04_00.ge_04_00.txtFone.Text.Trim()) != "|")
                {
                    string[] aux;
                    aux = PegaTelefone(padrao.Ge_04_00.ge_04_00.txtFone.Text.Trim()).Split('|');
                    
                    // A number starting with 9 is sent as mobile and any other as landline. For
                    // example, "987654321" goes to Celular and "33334444" to Fixo. Both parts must
                    // parse as Int32, which nine-digit numbers do.
                    if (aux[1].StartsWith("9") == true)
                    {
                        telefone.DDD = Convert.ToInt32(aux[0]);
                        telefone.Numero = Convert.ToInt32(aux[1]);
                        telefones.Celular = telefone;
                    }
                    else
                    {
                        telefone.DDD = Convert.ToInt32(aux[0]);
                        telefone.Numero = Convert.ToInt32(aux[1]);
                        telefones.Fixo = telefone;
                    }
                    
                    Gravar.Telefones = telefones;

                }
                
                // Synchronous SOAP call. A network or fault error throws out of Acessa_eFrete
                // rather than returning false.
                response = service.Gravar(Gravar);

                if (response.Sucesso)
                {
                    MessageBox.Show("Motorista gravado com sucesso!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return true;
                }
                else
                    MessageBox.Show(response.Excecao.Codigo + " - " + response.Excecao.Mensagem, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);

                // A rejected driver returns false after showing the service's code and message.
                return false;
            }
            else if (tipo == 2)//proprietario veiculo
            {
               
                // Same municipality lookup as the driver branch, using the same combo boxes on
                // padrao.Ge_04_00.ge_04_00, written as a verbatim string.
                DataTable dados = new DataTable();
                comandos_sql cs = new comandos_sql();

                dados.Merge(cs.RetornaDataSet(@"SELECT c.codigo_municipio FROM cidades c, estados e 
                                                WHERE c.estado_id = e.record_id 
                                                AND c.nome_cidade = '" + padrao.Ge_04_00.ge_04_00.cbCidade.Text.ToString().Replace("'", "''") + @"'
                                                AND e.uf = '" + padrao.Ge_04_00.ge_04_00.cbEstado.Text.ToString().Replace("'", "''") + @"'").Tables[0]);
                nota.wsEFreteProprietario.ProprietariosService service = new nota.wsEFreteProprietario.ProprietariosService();
                nota.wsEFreteProprietario.GravarRequest Gravar = new nota.wsEFreteProprietario.GravarRequest();
                nota.wsEFreteProprietario.Endereco endereco = new nota.wsEFreteProprietario.Endereco();
                nota.wsEFreteProprietario.Telefone telefone = new nota.wsEFreteProprietario.Telefone();
                nota.wsEFreteProprietario.Telefones telefones = new nota.wsEFreteProprietario.Telefones();
                nota.wsEFreteProprietario.GravarResponse response;
                // Any non-zero mode attaches the certificate; mode 0 sends this request without
                // one.
                if (tipo_login != 0)
                    service.ClientCertificates.Add(oCertificado);
                
                if(homologacao)
                {
                    service.Url = utilitarios.EnderecoServico("url_efrete", "https://dev.efrete.com/Services/ProprietariosService.asmx?WSDL");
                }
                else
                {
                    service.Url = utilitarios.EnderecoServico("url_efrete", "https://sistema.efrete.com/Services/ProprietariosService.asmx?WSDL");
                }

                Gravar.Integrador = Integrador;
                // The owner request uses version 3.
                Gravar.Versao = 3;       
                
                // An 11-character document number is treated as a natural person and any other
                // length as a company. For example, an 11-digit CPF gives Fisica and a 14-digit
                // CNPJ gives Juridica. The text is trimmed but not stripped of punctuation, so a
                // masked value changes the length and the outcome.
                if(padrao.Ge_04_00.ge_04_00.txtCgcCic.Text.Trim().Length == 11)
                {
                    Gravar.TipoPessoa = nota.wsEFreteProprietario.TipoPessoa.Fisica;
                }
                else
                {
                    Gravar.TipoPessoa = nota.wsEFreteProprietario.TipoPessoa.Juridica;
                }

                // RNTRC and the document must be digits only. The document goes into the CNPJ
                // field for both person types.
                Gravar.RNTRC = Convert.ToInt64(padrao.Ge_04_00.ge_04_00.txtRntrc.Text.Trim());
                Gravar.CNPJ = Convert.ToInt64(padrao.Ge_04_00.ge_04_00.txtCgcCic.Text.Trim());
                Gravar.RazaoSocial = padrao.Ge_04_00.ge_04_00.txtNome.Text.Trim();

                endereco.Rua = padrao.Ge_04_00.ge_04_00.txtEndereco.Text.Trim();
                endereco.Numero = padrao.Ge_04_00.ge_04_00.txtNumero.Text.Trim();
                endereco.CEP = padrao.Ge_04_00.ge_04_00.txtCep.Text.Trim();
                // Requires the lookup above to have returned a row; with none, Rows[0] throws.
                endereco.CodigoMunicipio = Convert.ToInt32(dados.Rows[0]["codigo_municipio"]);
                endereco.Numero = padrao.Ge_04_00.ge_04_00.txtNumero.Text.Trim();
                endereco.Bairro = padrao.Ge_04_00.ge_04_00.txtBairro.Text.Trim();
                Gravar.Endereco = endereco;

                // Same phone handling as the driver branch: no phone when PegaTelefone returns
                // "|", otherwise a leading 9 selects Celular and anything else Fixo.
                if (PegaTelefone(padrao.Ge_04_00.ge_04_00.txtFone.Text.Trim()) != "|")
                {
                    string[] aux = null;
                    
                    aux = PegaTelefone(padrao.Ge_04_00.ge_04_00.txtFone.Text.Trim()).Split('|');

                    if (aux[1].StartsWith("9") == true)
                    {
                        telefone.DDD = Convert.ToInt32(aux[0]);
                        telefone.Numero = Convert.ToInt32(aux[1]);
                        telefones.Celular = telefone;
                    }
                    else
                    {
                        telefone.DDD = Convert.ToInt32(aux[0]);
                        telefone.Numero = Convert.ToInt32(aux[1]);
                        telefones.Fixo = telefone;
                    }

                    Gravar.Telefones = telefones;

                }
              
                // The owner is sent synchronously. A failure shows the service message, here with
                // an information icon, and returns false.
                response = service.Gravar(Gravar);

                if (response.Sucesso)
                {
                    MessageBox.Show("Proprietario do veículo gravado com sucesso!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return true;
                }
                else
                    MessageBox.Show(response.Excecao.Codigo + " - " + response.Excecao.Mensagem, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);

                return false;
            }
            else if (tipo == 3) //veiculos
            {
                
                // The vehicle branch reads the municipality and state from
                // padrao.Ge_52_00.ge_52_00 rather than from the person form used by codes 1 and 2.
                DataTable dados = new DataTable();
                comandos_sql cs = new comandos_sql();

                dados.Merge(cs.RetornaDataSet(@"SELECT c.codigo_municipio FROM cidades c, estados e 
                                                WHERE c.estado_id = e.record_id 
                                                AND c.nome_cidade = '" + padrao.Ge_52_00.ge_52_00.cbMunicipio.Text.ToString().Replace("'", "''") + @"'
                                                AND e.uf = '" + padrao.Ge_52_00.ge_52_00.cbUF.Text.ToString().Replace("'", "''") + @"'").Tables[0]);

                nota.wsEFreteVeiculo.VeiculosService service = new nota.wsEFreteVeiculo.VeiculosService();
                nota.wsEFreteVeiculo.GravarRequest Gravar = new nota.wsEFreteVeiculo.GravarRequest();
                nota.wsEFreteVeiculo.GravarResponse response;
                nota.wsEFreteVeiculo.Veiculo veiculo = new nota.wsEFreteVeiculo.Veiculo();

                if (tipo_login != 0)
                    service.ClientCertificates.Add(oCertificado);

                Gravar.Integrador = Integrador;
                // The vehicle request uses version 1.
                Gravar.Versao = 1;
                if(homologacao)
                {
                    service.Url = utilitarios.EnderecoServico("url_efrete", "https://dev.efrete.com/Services/VeiculosService.asmx?WSDL");
                }
                else
                {
                    service.Url = utilitarios.EnderecoServico("url_efrete", "https://sistema.efrete.com/Services/VeiculosService.asmx?WSDL");
                }

                // Both year combos must hold whole numbers, otherwise Convert.ToInt32 throws
                // FormatException.
                veiculo.AnoFabricacao = Convert.ToInt32(padrao.Ge_52_00.ge_52_00.cbAnoFabricacao.Text);                
                veiculo.AnoModelo = Convert.ToInt32(padrao.Ge_52_00.ge_52_00.cbAnoModelo.Text);
                // Capacities are parsed as doubles in the current culture and rounded to whole
                // units. Math.Round without a mode rounds halves to even, so 12.5 becomes 12 and
                // 13.5 becomes 14.
                veiculo.CapacidadeKg = Convert.ToInt32(Math.Round(Convert.ToDouble(padrao.Ge_52_00.ge_52_00.txtCapacidadeKG.Text),0));
                veiculo.CapacidadeM3 = Convert.ToInt32(Math.Round(Convert.ToDouble(padrao.Ge_52_00.ge_52_00.txtCapacidadeM3.Text),0));
                veiculo.Chassi = padrao.Ge_52_00.ge_52_00.txtChassis.Text.Trim();
                veiculo.CodigoMunicipio = Convert.ToInt32(dados.Rows[0]["codigo_municipio"]);
                veiculo.Cor = padrao.Ge_52_00.ge_52_00.txtCor.Text.Trim();
                veiculo.Marca = padrao.Ge_52_00.ge_52_00.cbMarca.Text;
                veiculo.Modelo = padrao.Ge_52_00.ge_52_00.txtModeloVeiculo.Text.Trim();
                veiculo.NumeroDeEixos = Convert.ToInt32(padrao.Ge_52_00.ge_52_00.cbNumeroEixos.Text);
                veiculo.Placa = padrao.Ge_52_00.ge_52_00.txtPlaca.Text.Trim();
                // Renavam and RNTRC are parsed as Int64. Tara goes straight through
                // Convert.ToInt32, so a weight with decimals throws instead of rounding like the
                // capacities.
                veiculo.Renavam = Convert.ToInt64(padrao.Ge_52_00.ge_52_00.txtRenavam.Text.Trim());
                veiculo.RNTRC = Convert.ToInt64(padrao.Ge_52_00.ge_52_00.txtRntrc.Text.Trim());
                veiculo.Tara = Convert.ToInt32(padrao.Ge_52_00.ge_52_00.txtPeso.Text.Trim());
              
                // The combo text must match an enum name exactly. Any other text, including an
                // empty one, leaves TipoCarroceria at the generated type's default.
                switch (padrao.Ge_52_00.ge_52_00.cbTipoCarroceria.Text)
                {
                    case "Aberta":
                        veiculo.TipoCarroceria = nota.wsEFreteVeiculo.TipoCarroceria.Aberta;
                        break;
                    case "FechadaOuBau":
                        veiculo.TipoCarroceria = nota.wsEFreteVeiculo.TipoCarroceria.FechadaOuBau;
                        break;
                    case "Granelera":
                        veiculo.TipoCarroceria = nota.wsEFreteVeiculo.TipoCarroceria.Granelera;
                        break;
                    case "NaoAplicavel":
                        veiculo.TipoCarroceria = nota.wsEFreteVeiculo.TipoCarroceria.NaoAplicavel;
                        break;
                    case "PortaContainer":
                        veiculo.TipoCarroceria = nota.wsEFreteVeiculo.TipoCarroceria.PortaContainer;
                        break;
                    case "Sider":
                        veiculo.TipoCarroceria = nota.wsEFreteVeiculo.TipoCarroceria.Sider;
                        break;
                    default:
                        break;
                }

                // Same exact-text mapping for the wheel type; unmatched text leaves the default
                // value.
                switch (padrao.Ge_52_00.ge_52_00.cbTipoRodado.Text)
                {
                    case "Cavalo":
                        veiculo.TipoRodado = nota.wsEFreteVeiculo.TipoRodado.Cavalo;
                        break;
                    case "NaoAplicavel":
                        veiculo.TipoRodado = nota.wsEFreteVeiculo.TipoRodado.NaoAplicavel;
                        break;
                    case "Toco":
                        veiculo.TipoRodado = nota.wsEFreteVeiculo.TipoRodado.Toco;
                        break;
                    case "Truck":
                        veiculo.TipoRodado = nota.wsEFreteVeiculo.TipoRodado.Truck;
                        break;
                    default:
                        break;
                }

                Gravar.Veiculo = veiculo;

                // Synchronous send of the vehicle. The outcome handling mirrors the driver branch,
                // with a message box followed by true or false.
                response = service.Gravar(Gravar);

                if (response.Sucesso)
                {
                    MessageBox.Show("Motorista gravado com sucesso!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return true;
                }
                else
                    MessageBox.Show(response.Excecao.Codigo + " - " + response.Excecao.Mensagem, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return false;
            }
            else if (tipo == 4) //ENVIAR A OT
            {
                // The parties come as DataRows prepared on Ot_01_00.ot_01_00. Contratante,
                // Contratado, Motorista and Tomador are read without null checks. Destinatario is
                // read only when cbTac index is 0, while SubContratante and Consignatario are
                // optional and checked for null.
                DataRow drDestinatario = Ot_01_00.ot_01_00.drDestinatario;
                DataRow drMotorista = Ot_01_00.ot_01_00.drMotorista;
                DataRow drContratante = Ot_01_00.ot_01_00.drContratante;
                DataRow drSubContratante = Ot_01_00.ot_01_00.drSubContratante;
                DataRow drConsignatario = Ot_01_00.ot_01_00.drConsignatario;
                DataRow drTomador = Ot_01_00.ot_01_00.drTomador;
                DataRow drContratado = Ot_01_00.ot_01_00.drContratado;

                // One PefService proxy handles this operation. Codes 5 to 8 create their own proxy
                // the same way.
                nota.wsEFretePFServico.PefService service = new nota.wsEFretePFServico.PefService();
                nota.wsEFretePFServico.AdicionarOperacaoTransporteRequest request = new nota.wsEFretePFServico.AdicionarOperacaoTransporteRequest();
                nota.wsEFretePFServico.AdicionarOperacaoTransporteResponse response = new nota.wsEFretePFServico.AdicionarOperacaoTransporteResponse();
                
                if (tipo_login != 0)
                    service.ClientCertificates.Add(oCertificado);

                if (homologacao)
                {
                    service.Url = utilitarios.EnderecoServico("url_efrete", "https://dev.efrete.com/Services/PefService.asmx?WSDL");
                }
                else
                {
                    service.Url = utilitarios.EnderecoServico("url_efrete", "https://sistema.efrete.com/Services/PefService.asmx?WSDL");
                }

                // The cbTac index decides the trip kind. Only index 0 gets the cargo, date, NCM,
                // weight and packaging fields below; any index beyond 3 leaves TipoViagem at its
                // default.
                switch(Ot_01_00.ot_01_00.cbTac.SelectedIndex)
                {
                    case 0://normal
                        request.TipoViagem = nota.wsEFretePFServico.TipoViagem.Viagem;
                        break;
                    case 1://rpct
                        request.TipoViagem = nota.wsEFretePFServico.TipoViagem.RP;
                        break;
                    case 2://redespacho

                        request.TipoViagem = nota.wsEFretePFServico.TipoViagem.Redespacho;
                        break;
                    case 3://redespacho rpct

                        request.TipoViagem = nota.wsEFretePFServico.TipoViagem.RedespachoRP;
                        break;
                    default:
                        break;
                }                

                // Cargo type text is expected as "code-description". Only the part before the
                // first '-' is used, so "5-..." yields 5.
                string[] TipoCarga = Ot_01_00.ot_01_00.cbCodTipoCarga.Text.Split('-');

                request.Integrador = Integrador;
                // Version 7 of the operation request. EmissaoGratuita is always sent as true.
                request.Versao = 7;
                request.EmissaoGratuita = true;
                // The head-office document number must be digits only; the branch document below
                // is optional.
                request.MatrizCNPJ = Convert.ToInt64(Ot_01_00.ot_01_00.txtCNPJMatriz.Text);
                request.BloquearNaoEquiparado = Ot_01_00.ot_01_00.ckBloquearNaoEquiparado.Checked;
                
                // For index 0, each Sim/Não combo becomes a Boolean: only the exact text "Sim"
                // gives true.
                if (Ot_01_00.ot_01_00.cbTac.SelectedIndex == 0)
                {
                    // Convert.ToUInt16 accepts 0 to 65535. A code outside that range throws
                    // OverflowException, and a non-numeric one throws FormatException.
                    request.CodigoTipoCarga = Convert.ToUInt16(TipoCarga[0]);
                    if (Ot_01_00.ot_01_00.cbAltoDesempenho.Text == "Sim")
                    {
                        request.AltoDesempenho = true;
                    }
                    else
                    {
                        request.AltoDesempenho = false;
                    }
                    if (Ot_01_00.ot_01_00.cbDestinacaoComercial.Text == "Sim")
                    {
                        request.DestinacaoComercial = true;
                    }
                    else
                    {
                        request.DestinacaoComercial = false;
                    }
                    // The return CEP is read only when return freight is Sim; otherwise CepRetorno
                    // stays unset.
                    if (Ot_01_00.ot_01_00.cbFreteRetorno.Text == "Sim")
                    {
                        request.FreteRetorno = true;
                        request.CepRetorno = Ot_01_00.ot_01_00.txtCepRetorno.Text;
                    }
                    else
                    {
                        request.FreteRetorno = false;
                    }
                }

                // Exact-text mapping of the payment method for the operation. Text matching none
                // of the three leaves TipoPagamento at its default.
                if (Ot_01_00.ot_01_00.cbTipoPagtoCiot.Text == "eFRETE")
                {
                    request.TipoPagamento = nota.wsEFretePFServico.TipoPagamento.efrete;
                }
                else if (Ot_01_00.ot_01_00.cbTipoPagtoCiot.Text == "outros")
                {
                    request.TipoPagamento = nota.wsEFretePFServico.TipoPagamento.outros;
                }
                else if (Ot_01_00.ot_01_00.cbTipoPagtoCiot.Text == "TransferenciaBancaria")
                {
                    request.TipoPagamento = nota.wsEFretePFServico.TipoPagamento.TransferenciaBancaria;
                }

                // The branch document is sent only when its box is non-empty, and it must then be
                // digits only.
                if (!string.IsNullOrEmpty(Ot_01_00.ot_01_00.txtCNPJFilial.Text))
                {
                    request.FilialCNPJ = Convert.ToInt64(Ot_01_00.ot_01_00.txtCNPJFilial.Text);
                }

                // The OT number is sent as the client's own operation id.
                request.IdOperacaoCliente = Ot_01_00.ot_01_00.txtNumeroOT.Text;
                
                if (Ot_01_00.ot_01_00.cbTac.SelectedIndex == 0)
                {
                    // Formatting the date as "yyyy-MM-dd" and parsing it back drops the time of
                    // day. For example, a picker holding 14:30 on some day yields that same day at
                    // 00:00.
                    request.DataInicioViagem = Convert.ToDateTime(Ot_01_00.ot_01_00.dtIinicioViagem.Value.Date.ToString("yyyy-MM-dd"));
                    request.DataFimViagem = Convert.ToDateTime(Ot_01_00.ot_01_00.dtFimViagem.Value.Date.ToString("yyyy-MM-dd"));
                }
                else
                {
                    // For non-normal kinds no start date is sent at all, so DataInicioViagem must
                    // accept null; only the end date goes out.
                    request.DataInicioViagem = null;
                    request.DataFimViagem = Convert.ToDateTime(Ot_01_00.ot_01_00.dtFimViagem.Value.Date.ToString("yyyy-MM-dd"));
                }

                if(Ot_01_00.ot_01_00.cbTac.SelectedIndex == 0)
                {
                    // The NCM combo must hold a whole number fitting Int32.
                    request.CodigoNCMNaturezaCarga = Convert.ToInt32(Ot_01_00.ot_01_00.cbNCM.Text.Trim());
                }

                if (Ot_01_00.ot_01_00.cbTac.SelectedIndex == 0)
                {
                    // Weight is sent only when it is positive. Zero or a negative value leaves
                    // PesoCarga unset, and non-numeric text throws.
                    if (Convert.ToDecimal(Ot_01_00.ot_01_00.txtPeso.Text) > 0)
                    {
                        request.PesoCarga = Convert.ToDecimal(Ot_01_00.ot_01_00.txtPeso.Text);
                    }
                }
                

                if (Ot_01_00.ot_01_00.cbTac.SelectedIndex == 0)
                {
                    // Packaging follows the combo's item order 0 to 9. Any other index, including
                    // -1 with nothing selected, leaves TipoEmbalagem unset because the switch has
                    // no default.
                    switch(Ot_01_00.ot_01_00.cbTipoEmbalagem.SelectedIndex)
                    {
                        case 0://SemEmbalagem,
                            request.TipoEmbalagem = nota.wsEFretePFServico.TipoEmbalagem.SemEmbalagem;
                            break;
                        case 1://Bag,
                            request.TipoEmbalagem = nota.wsEFretePFServico.TipoEmbalagem.Bag;
                            break;
                        case 2://Caixa
                            request.TipoEmbalagem = nota.wsEFretePFServico.TipoEmbalagem.Caixa;
                            break;
                        case 3://Container
                            request.TipoEmbalagem = nota.wsEFretePFServico.TipoEmbalagem.Container;
                            break;
                        case 4://Engradado
                            request.TipoEmbalagem = nota.wsEFretePFServico.TipoEmbalagem.Engradado;
                            break;
                        case 5://Fardo
                            request.TipoEmbalagem = nota.wsEFretePFServico.TipoEmbalagem.Fardo;
                            break;
                        case 6://Pallet
                            request.TipoEmbalagem = nota.wsEFretePFServico.TipoEmbalagem.Pallet;
                            break;
                        case 7://Saco
                            request.TipoEmbalagem = nota.wsEFretePFServico.TipoEmbalagem.Saco;
                            break;
                        case 8://Tecar
                            request.TipoEmbalagem = nota.wsEFretePFServico.TipoEmbalagem.Tecar;
                            break;
                        case 9://Indefinido
                            request.TipoEmbalagem = nota.wsEFretePFServico.TipoEmbalagem.Indefinido;
                            break;

                    }
                }


                // DataTable.Select() with no filter returns the current rows and leaves out
                // deleted ones, so the array length equals the number of rows that pass the
                // RowState test in the loop below. Detached rows are never in Rows.
                nota.wsEFretePFServico.Viagem[] viagens = new nota.wsEFretePFServico.Viagem[Ot_01_00.ot_01_00.dtViagens.Select().Length];
              

                // These two instances are placeholders. Each accepted row gets fresh objects, so
                // no trip shares its Valores with another.
                nota.wsEFretePFServico.Viagem viagem = new nota.wsEFretePFServico.Viagem();
                nota.wsEFretePFServico.ViagemValores vValores = new nota.wsEFretePFServico.ViagemValores();

                
                // With no trip rows, request.Viagens is never assigned.
                if (Ot_01_00.ot_01_00.dtViagens.Rows.Count > 0)
                {
                    int contador = 0;
                    for (int i = 0; i < Ot_01_00.ot_01_00.dtViagens.Rows.Count; i++)
                    {
                        // contador only advances for kept rows, so deleted rows leave no gap in
                        // the array.
                        if (Ot_01_00.ot_01_00.dtViagens.Rows[i].RowState != DataRowState.Deleted && Ot_01_00.ot_01_00.dtViagens.Rows[i].RowState != DataRowState.Detached)
                        {
                            viagem = new nota.wsEFretePFServico.Viagem();
                            vValores = new nota.wsEFretePFServico.ViagemValores();
                            viagem.CepOrigem = Ot_01_00.ot_01_00.dtViagens.Rows[i]["cep_origem"].ToString();
                            viagem.CepDestino = Ot_01_00.ot_01_00.dtViagens.Rows[i]["cep_destino"].ToString();
                            viagem.CodigoMunicipioOrigem = Convert.ToInt32(Ot_01_00.ot_01_00.dtViagens.Rows[i]["cod_origem"]);
                            viagem.CodigoMunicipioDestino = Convert.ToInt32(Ot_01_00.ot_01_00.dtViagens.Rows[i]["cod_destino"]);
                            viagem.DocumentoViagem = Ot_01_00.ot_01_00.dtViagens.Rows[i]["DocumentoViagem"].ToString();
                            // Distance is converted to UInt32, so a negative value throws
                            // OverflowException.
                            viagem.DistanciaPercorrida = Convert.ToUInt32(Ot_01_00.ot_01_00.dtViagens.Rows[i]["distancia"]);
                            vValores.TotalOperacao = Convert.ToDecimal(Ot_01_00.ot_01_00.dtViagens.Rows[i]["TotalOperacao"]);
                            vValores.TotalViagem = Convert.ToDecimal(Ot_01_00.ot_01_00.dtViagens.Rows[i]["TotalViagem"]);
                            vValores.TotalDeAdiantamento = Convert.ToDecimal(Ot_01_00.ot_01_00.dtViagens.Rows[i]["TotalDeAdiantamento"]);
                            vValores.TotalDeQuitacao = Convert.ToDecimal(Ot_01_00.ot_01_00.dtViagens.Rows[i]["TotalDeQuitacao"]);
                            vValores.Combustivel = Convert.ToDecimal(Ot_01_00.ot_01_00.dtViagens.Rows[i]["Combustivel"]);
                            vValores.Pedagio = Convert.ToDecimal(Ot_01_00.ot_01_00.dtViagens.Rows[i]["Pedagio"]);
                            vValores.OutrosCreditos = Convert.ToDecimal(Ot_01_00.ot_01_00.dtViagens.Rows[i]["OutrosCreditos"]);
                            vValores.JustificativaOutrosCreditos = Ot_01_00.ot_01_00.dtViagens.Rows[i]["JustificativaOutrosCreditos"].ToString();
                            vValores.Seguro = Convert.ToDecimal(Ot_01_00.ot_01_00.dtViagens.Rows[i]["Seguro"]);
                            vValores.OutrosDebitos = Convert.ToDecimal(Ot_01_00.ot_01_00.dtViagens.Rows[i]["OutrosDebitos"]);
                            vValores.JustificativaOutrosDebitos = Ot_01_00.ot_01_00.dtViagens.Rows[i]["JustificativaOutrosDebitos"].ToString();
                            vValores.JustificativaOutrosDebitos = Ot_01_00.ot_01_00.dtViagens.Rows[i]["JustificativaOutrosDebitos"].ToString();
                            viagem.Valores = vValores;

                            // Trip rows use the labels "TransferenciaBancaria", "e-Frete" and
                            // "Parceiro", which differ from the payment table's labels further
                            // down. Other text leaves the trip's TipoPagamento at its default.
                            switch (Ot_01_00.ot_01_00.dtViagens.Rows[i]["TipoPagamento"].ToString())
                            {
                                case "TransferenciaBancaria":
                                    viagem.TipoPagamento = nota.wsEFretePFServico.TipoPagamento.TransferenciaBancaria;
                                    break;
                                case "e-Frete":

                                    viagem.TipoPagamento = nota.wsEFretePFServico.TipoPagamento.efrete;
                                    break;
                                case "Parceiro":

                                    viagem.TipoPagamento = nota.wsEFretePFServico.TipoPagamento.Parceiro;
                                    break;
                            }

                            // Selects the invoices of this trip with a DataTable filter
                            // expression. The trip's numero is inserted unquoted, so it must be
                            // numeric; an empty value makes the expression invalid and Select
                            // throws.
                            DataRow[] dtNotasFiscais = Ot_01_00.ot_01_00.dtNotasFiscais.Select("numero_viagem = " + Ot_01_00.ot_01_00.dtViagens.Rows[i]["numero"].ToString());
                            // Sized to exactly the selected invoices. A trip with no invoices gets
                            // an empty array rather than null.
                            nota.wsEFretePFServico.NotaFiscal[] NotaFiscal = new nota.wsEFretePFServico.NotaFiscal[dtNotasFiscais.Length];
                            int Contador = 0;
                            for (int j = 0; j < dtNotasFiscais.Length; j++)
                            {
                                nota.wsEFretePFServico.NotaFiscal notaFiscal = new nota.wsEFretePFServico.NotaFiscal();

                                notaFiscal.CodigoNCMNaturezaCarga = Convert.ToInt32(dtNotasFiscais[j]["CodigoNCMNaturezaCarga"]);
                                notaFiscal.Data = Convert.ToDateTime(dtNotasFiscais[j]["Data"]);
                                notaFiscal.DescricaoDaMercadoria = dtNotasFiscais[j]["DescricaoDaMercadoria"].ToString().Trim();

                                nota.wsEFretePFServico.DiferencaDeFrete diferenca = new nota.wsEFretePFServico.DiferencaDeFrete();
                                nota.wsEFretePFServico.DiferencaFreteMargem margemGanho = new nota.wsEFretePFServico.DiferencaFreteMargem();
                                nota.wsEFretePFServico.DiferencaFreteMargem margemPerda = new nota.wsEFretePFServico.DiferencaFreteMargem();
                                nota.wsEFretePFServico.DiferencaFreteTolerancia diferencaTolerancia = new nota.wsEFretePFServico.DiferencaFreteTolerancia();
                                nota.wsEFretePFServico.ToleranciaDePerdaDeMercadoria toleranciaMercadoria = new nota.wsEFretePFServico.ToleranciaDePerdaDeMercadoria();

                                // The single TipoDifFrete column drives both margin types, the
                                // tolerance type and diferenca.Tipo. For example, "Absoluto" sets
                                // the three proportion types and leaves diferenca.Tipo at its
                                // default, while "Integral" sets only diferenca.Tipo and leaves
                                // the proportions at their defaults.
                                if(dtNotasFiscais[j]["TipoDifFrete"].ToString() == "Absoluto")
                                {
                                    margemGanho.Tipo = nota.wsEFretePFServico.TipoProporcao.Absoluto;
                                }
                                else if(dtNotasFiscais[j]["TipoDifFrete"].ToString() == "Porcentagem")
                                {
                                    margemGanho.Tipo = nota.wsEFretePFServico.TipoProporcao.Porcentagem;
                                }
                                else if(dtNotasFiscais[j]["TipoDifFrete"].ToString() == "Nenhum")
                                {
                                    margemGanho.Tipo = nota.wsEFretePFServico.TipoProporcao.Nenhum;
                                }
                                diferenca.MargemGanho = margemGanho;

                                if (dtNotasFiscais[j]["TipoDifFrete"].ToString() == "Absoluto")
                                {
                                    margemPerda.Tipo = nota.wsEFretePFServico.TipoProporcao.Absoluto;
                                }
                                else if (dtNotasFiscais[j]["TipoDifFrete"].ToString() == "Porcentagem")
                                {
                                    margemPerda.Tipo = nota.wsEFretePFServico.TipoProporcao.Porcentagem;
                                }
                                else if (dtNotasFiscais[j]["TipoDifFrete"].ToString() == "Nenhum")
                                {
                                    margemPerda.Tipo = nota.wsEFretePFServico.TipoProporcao.Nenhum;
                                }
                                diferenca.MargemPerda = margemPerda;

                                // Any text other than "QuantidadeDesembarque", including empty,
                                // selects QuantidadeDocumento.
                                if (dtNotasFiscais[j]["BaseDifFrete"].ToString() == "QuantidadeDesembarque")
                                {
                                    diferenca.Base = nota.wsEFretePFServico.DiferencaFreteBaseCalculo.QuantidadeDesembarque;
                                }
                                else
                                {
                                    diferenca.Base = nota.wsEFretePFServico.DiferencaFreteBaseCalculo.QuantidadeDocumento;
                                }

                                // These three values are compared against the same TipoDifFrete
                                // column as the proportion types above, so at most one of the two
                                // groups is set for any one row.
                                if (dtNotasFiscais[j]["TipoDifFrete"].ToString() == "SemDiferenca")
                                {
                                    diferenca.Tipo = nota.wsEFretePFServico.DiferencaFreteTipo.SemDiferenca;
                                }
                                else if (dtNotasFiscais[j]["TipoDifFrete"].ToString() == "SomenteUltrapassado")
                                {
                                    diferenca.Tipo = nota.wsEFretePFServico.DiferencaFreteTipo.SomenteUltrapassado;
                                }
                                else if (dtNotasFiscais[j]["TipoDifFrete"].ToString() == "Integral")
                                {
                                    diferenca.Tipo = nota.wsEFretePFServico.DiferencaFreteTipo.Integral;
                                }

                                if (dtNotasFiscais[j]["TipoDifFrete"].ToString() == "Absoluto")
                                {
                                    diferencaTolerancia.Tipo = nota.wsEFretePFServico.TipoProporcao.Absoluto;
                                }
                                else if (dtNotasFiscais[j]["TipoDifFrete"].ToString() == "Nenhum")
                                {
                                    diferencaTolerancia.Tipo = nota.wsEFretePFServico.TipoProporcao.Nenhum;
                                }
                                else if (dtNotasFiscais[j]["TipoDifFrete"].ToString() == "Porcentagem")
                                {
                                    diferencaTolerancia.Tipo = nota.wsEFretePFServico.TipoProporcao.Porcentagem;
                                }
                                diferenca.Tolerancia = diferencaTolerancia;

                                // Exact-text mapping of the unit of measure. Unmatched text leaves
                                // UnidadeDeMedidaDaMercadoria at its default.
                                if (dtNotasFiscais[j]["UnidadeDeMedidaDaMercadoria"].ToString() == "Indefinido")
                                {
                                    notaFiscal.UnidadeDeMedidaDaMercadoria = nota.wsEFretePFServico.UnidadeDeMedidaDaMercadoria.Indefinido;
                                }
                                else if (dtNotasFiscais[j]["UnidadeDeMedidaDaMercadoria"].ToString() == "Kg")
                                {
                                    notaFiscal.UnidadeDeMedidaDaMercadoria = nota.wsEFretePFServico.UnidadeDeMedidaDaMercadoria.Kg;
                                }
                                else if (dtNotasFiscais[j]["UnidadeDeMedidaDaMercadoria"].ToString() == "Tonelada")
                                {
                                    notaFiscal.UnidadeDeMedidaDaMercadoria = nota.wsEFretePFServico.UnidadeDeMedidaDaMercadoria.Tonelada;
                                }

                                // Exact-text mapping of the loss calculation. Unmatched text
                                // leaves TipoDeCalculo at its default.
                                if (dtNotasFiscais[j]["TipoDeCalculo"].ToString() == "QuebraIntegral")
                                {
                                    notaFiscal.TipoDeCalculo = nota.wsEFretePFServico.ViagemTipoDeCalculo.QuebraIntegral;
                                }
                                else if (dtNotasFiscais[j]["TipoDeCalculo"].ToString() == "QuebraSomenteUltrapassado")
                                {
                                    notaFiscal.TipoDeCalculo = nota.wsEFretePFServico.ViagemTipoDeCalculo.QuebraSomenteUltrapassado;
                                }
                                else if (dtNotasFiscais[j]["TipoDeCalculo"].ToString() == "SemQuebra")
                                {
                                    notaFiscal.TipoDeCalculo = nota.wsEFretePFServico.ViagemTipoDeCalculo.SemQuebra;
                                }


                                // Tolerance type uses its own column and enum, whose absolute
                                // value is named ValorAbsoluto rather than Absoluto.
                                if (dtNotasFiscais[j]["TipoToleranciaPerdaMerc"].ToString() == "Porcentagem")
                                {
                                    toleranciaMercadoria.Tipo = nota.wsEFretePFServico.TipoToleranciaDePerdaDeMercadoria.Porcentagem;
                                }
                                else if (dtNotasFiscais[j]["TipoToleranciaPerdaMerc"].ToString() == "ValorAbsoluto")
                                {
                                    toleranciaMercadoria.Tipo = nota.wsEFretePFServico.TipoToleranciaDePerdaDeMercadoria.ValorAbsoluto;
                                }
                                else if (dtNotasFiscais[j]["TipoToleranciaPerdaMerc"].ToString() == "Nenhum")
                                {
                                    toleranciaMercadoria.Tipo = nota.wsEFretePFServico.TipoToleranciaDePerdaDeMercadoria.Nenhum;
                                }

                                notaFiscal.ToleranciaDePerdaDeMercadoria = toleranciaMercadoria;
                                toleranciaMercadoria.Valor = Convert.ToDecimal(dtNotasFiscais[j]["ValorToleranciaPerdaMerc"].ToString());
                                notaFiscal.DiferencaDeFrete = diferenca;
                                // The invoice number and series are sent as text exactly as
                                // stored. The numeric columns below go through Convert.ToDecimal,
                                // which uses the current culture when the value is a string.
                                notaFiscal.Numero = dtNotasFiscais[j]["Numero"].ToString();
                                notaFiscal.QuantidadeDaMercadoriaNoEmbarque = Convert.ToDecimal(dtNotasFiscais[j]["QuantidadeDaMercadoriaNoEmbarque"].ToString());
                                notaFiscal.Serie = dtNotasFiscais[j]["Serie"].ToString();
                                notaFiscal.ValorDaMercadoriaPorUnidade = Convert.ToDecimal(dtNotasFiscais[j]["ValorDaMercadoriaPorUnidade"]);
                                notaFiscal.ValorDoFretePorUnidadeDeMercadoria = Convert.ToDecimal(dtNotasFiscais[j]["ValorDoFretePorUnidadeDeMercadoria"].ToString());
                                notaFiscal.ValorTotal = Convert.ToDecimal(dtNotasFiscais[j]["ValorTotal"].ToString());

                                // Contador counts all selected invoices, so it always equals j
                                // here, and the array ends up fully filled.
                                NotaFiscal[Contador] = notaFiscal;
                                Contador++;
                            }

                            viagem.NotasFiscais = NotaFiscal;

                            // The trip lands at the next free slot, indexed by the count of rows
                            // kept so far.
                            viagens[contador] = viagem;
                            contador++;
                        }
                    }


                    // Assigned only when the trip table has rows; otherwise the request goes
                    // without trips.
                    request.Viagens = viagens;
                }

                // Every tax box must hold a decimal in the current culture. An empty box makes
                // Convert.ToDecimal throw FormatException.
                nota.wsEFretePFServico.Impostos impostos = new nota.wsEFretePFServico.Impostos();

                impostos.IRRF = Convert.ToDecimal(Ot_01_00.ot_01_00.txtIRRF.Text);
                impostos.SestSenat = Convert.ToDecimal(Ot_01_00.ot_01_00.txtSEST.Text);
                impostos.INSS = Convert.ToDecimal(Ot_01_00.ot_01_00.txtINSS.Text);
                impostos.ISSQN = Convert.ToDecimal(Ot_01_00.ot_01_00.txtISSQN.Text);
                impostos.OutrosImpostos = Convert.ToDecimal(Ot_01_00.ot_01_00.txtOutrosImpostos.Text);
                impostos.DescricaoOutrosImpostos = Ot_01_00.ot_01_00.txtDescricaoImpostos.Text;
                
                nota.wsEFretePFServico.Contratado contratado = new nota.wsEFretePFServico.Contratado();
                // The contracted party needs a numeric document and an RNTRC that fits Int32.
                contratado.CpfOuCnpj = Convert.ToInt64(drContratado["cgc_cic"]);
                contratado.RNTRC = Convert.ToInt32(drContratado["rntrc"]);
                
                nota.wsEFretePFServico.Motorista mMotorista = new nota.wsEFretePFServico.Motorista();
                nota.wsEFretePFServico.Telefone mTelefone = new nota.wsEFretePFServico.Telefone();
                nota.wsEFretePFServico.Telefones mTelefones = new nota.wsEFretePFServico.Telefones();

                // The driver row's document and CNH columns must be numeric; DBNull or text
                // throws.
                mMotorista.CpfOuCnpj = Convert.ToInt64(drMotorista["cgc_cic"]);
                mMotorista.CNH = Convert.ToInt64(drMotorista["cnh"]);
                string[] auxMotorista = PegaTelefone(drMotorista["fone"].ToString()).Split('|');
                
                // The phone is sent only when PegaTelefone found an area code. Whatever the branch
                // below decides, it is placed in Celular.
                if (!string.IsNullOrEmpty(auxMotorista[0]))
                {
                    mTelefone.DDD = Convert.ToInt32(auxMotorista[0]);
                    mTelefone.Numero = Convert.ToInt32(auxMotorista[1]);

                    if (auxMotorista[1].StartsWith("9") == true)
                    {
                        mMotorista.Celular = mTelefone;
                    }
                    else
                    {
                        mMotorista.Celular = mTelefone;
                    }
                }

                request.Motorista = mMotorista;

                nota.wsEFretePFServico.Destinatario destinatario = new nota.wsEFretePFServico.Destinatario();
                nota.wsEFretePFServico.Endereco endDestinatario = new nota.wsEFretePFServico.Endereco();
                nota.wsEFretePFServico.Telefone telDestinatario = new nota.wsEFretePFServico.Telefone();
                nota.wsEFretePFServico.Telefones telsDestinatario = new nota.wsEFretePFServico.Telefones();

                // The recipient is filled only for the normal kind (index 0). For other kinds an
                // empty Destinatario object is still assigned to the request further down.
                if (Ot_01_00.ot_01_00.cbTac.SelectedIndex == 0)
                {
                        destinatario.NomeOuRazaoSocial = drDestinatario["nome"].ToString();
                        destinatario.CpfOuCnpj = Convert.ToInt64(drDestinatario["cgc_cic"]);
                        endDestinatario.Bairro = drDestinatario["bairro"].ToString();
                        endDestinatario.Rua = drDestinatario["endereco"].ToString();
                        // DBNull turns into "" through ToString, so a missing house number is sent
                        // as "S/N". The same rule is repeated for every party below.
                        if (!string.IsNullOrEmpty(drDestinatario["numero_imovel"].ToString()))
                        {
                            endDestinatario.Numero = drDestinatario["numero_imovel"].ToString();
                        }
                        else
                        {
                            endDestinatario.Numero = "S/N";
                        }
                        endDestinatario.Complemento = drDestinatario["complemento"].ToString();
                        endDestinatario.CEP = drDestinatario["cep"].ToString();
                        endDestinatario.CodigoMunicipio = Convert.ToInt32(drDestinatario["codigo_municipio"]);
                        destinatario.EMail = drDestinatario["email"].ToString();
                        string[] auxDestinatario = PegaTelefone(drDestinatario["fone"].ToString()).Split('|');
                        if (!string.IsNullOrEmpty(auxDestinatario[0]))
                        {
                            telDestinatario.DDD = Convert.ToInt32(auxDestinatario[0]);
                            telDestinatario.Numero = Convert.ToInt32(auxDestinatario[1]);
                        }
                        // Each party's ResponsavelPeloPagamento copies its own checkbox on the
                        // form.
                        if(Ot_01_00.ot_01_00.ckDestResp.Checked)
                        {
                            destinatario.ResponsavelPeloPagamento = true;
                        }
                        else
                        {
                            destinatario.ResponsavelPeloPagamento = false;
                        }
                        // Celular is always assigned, so when no phone was found an empty Telefone
                        // object is sent.
                        telsDestinatario.Celular = telDestinatario;
                        destinatario.Endereco = endDestinatario;
                        destinatario.Telefones = telsDestinatario;
                }


                nota.wsEFretePFServico.Contratante contratante = new nota.wsEFretePFServico.Contratante();
                nota.wsEFretePFServico.Endereco endContratante = new nota.wsEFretePFServico.Endereco();
                nota.wsEFretePFServico.Telefone telContratante = new nota.wsEFretePFServico.Telefone();
                nota.wsEFretePFServico.Telefones telsContratante = new nota.wsEFretePFServico.Telefones();

                // The contracting party is always required: its row must exist and its RNTRC must
                // fit Int32.
                contratante.RNTRC = Convert.ToInt32(drContratante["rntrc"]);
                contratante.NomeOuRazaoSocial = drContratante["nome"].ToString();
                contratante.CpfOuCnpj = Convert.ToInt64(drContratante["cgc_cic"]);
                endContratante.Bairro = drContratante["bairro"].ToString();
                endContratante.Rua = drContratante["endereco"].ToString();
                if (!string.IsNullOrEmpty(drContratante["numero_imovel"].ToString()))
                {
                    endContratante.Numero = drContratante["numero_imovel"].ToString();
                }
                else
                {
                    endContratante.Numero = "S/N";
                }
                endContratante.Complemento = drContratante["complemento"].ToString();
                endContratante.CEP = drContratante["cep"].ToString();
                endContratante.CodigoMunicipio = Convert.ToInt32(drContratante["codigo_municipio"]);
                contratante.EMail = drContratante["email"].ToString();
                string[] auxContratante = PegaTelefone(drContratante["fone"].ToString()).Split('|');
                if(!string.IsNullOrEmpty(auxContratante[0]))
                {
                    telContratante.DDD = Convert.ToInt32(auxContratante[0]);
                    telContratante.Numero = Convert.ToInt32(auxContratante[1]);
                    // Same leading-9 rule as codes 1 and 2: mobile when the number starts with 9,
                    // landline otherwise.
                    if (auxContratante[1].StartsWith("9") == true)
                    {
                        telsContratante.Celular = telContratante;
                    }
                    else
                    {
                        telsContratante.Fixo = telContratante;
                    }
                    // Unlike the recipient, the contractor gets Telefones only when a phone was
                    // recognised.
                    contratante.Telefones = telsContratante;
                }

                if(Ot_01_00.ot_01_00.ckContratanteResp.Checked)
                {
                    contratante.ResponsavelPeloPagamento = true;
                }
                else
                {
                    contratante.ResponsavelPeloPagamento = false;
                }

                contratante.Endereco = endContratante;

                nota.wsEFretePFServico.Subcontratante subContratante = new nota.wsEFretePFServico.Subcontratante();
                nota.wsEFretePFServico.Endereco endSubContratante = new nota.wsEFretePFServico.Endereco();
                nota.wsEFretePFServico.Telefone telSubContratante = new nota.wsEFretePFServico.Telefone();
                nota.wsEFretePFServico.Telefones telsSubContratante = new nota.wsEFretePFServico.Telefones();

                // The subcontractor is optional. request.Subcontratante is assigned only when the
                // row exists, so the objects created above go unused otherwise.
                if (drSubContratante != null)
                {
                    subContratante.NomeOuRazaoSocial = drSubContratante["nome"].ToString();
                    subContratante.CpfOuCnpj = Convert.ToInt64(drSubContratante["cgc_cic"]);
                    endSubContratante.Bairro = drSubContratante["bairro"].ToString();
                    endSubContratante.Rua = drSubContratante["endereco"].ToString();
                    if (!string.IsNullOrEmpty(drSubContratante["numero_imovel"].ToString()))
                    {
                        endSubContratante.Numero = drSubContratante["numero_imovel"].ToString();
                    }
                    else
                    {
                        endSubContratante.Numero = "S/N";
                    }
                    endSubContratante.Complemento = drSubContratante["complemento"].ToString();
                    endSubContratante.CEP = drSubContratante["cep"].ToString();
                    endSubContratante.CodigoMunicipio = Convert.ToInt32(drSubContratante["codigo_municipio"]);
                    subContratante.EMail = drSubContratante["email"].ToString();
                    string[] auxSubContratante = PegaTelefone(drSubContratante["fone"].ToString()).Split('|');
                    if(!string.IsNullOrEmpty(auxSubContratante[0]))
                    {
                        telSubContratante.DDD = Convert.ToInt32(auxSubContratante[0]);
                        telSubContratante.Numero = Convert.ToInt32(auxSubContratante[1]);

                        telsSubContratante.Celular = telSubContratante;
                    }

                    if(Ot_01_00.ot_01_00.ckSubContratanteResp.Checked)
                    {
                        subContratante.ResponsavelPeloPagamento = true;
                    }
                    else
                    {
                        subContratante.ResponsavelPeloPagamento = false;
                    }

                    subContratante.Endereco = endSubContratante;
                    // Telefones is attached even when no phone was found, so the subcontractor may
                    // carry an empty set.
                    subContratante.Telefones = telsSubContratante;
                    
                    request.Subcontratante = subContratante;
                }


                // The consignee is built entirely inside the null check, and its Telefones is set
                // only when a phone was found.
                if (drConsignatario != null)
                {
                    nota.wsEFretePFServico.Consignatario consignatario = new nota.wsEFretePFServico.Consignatario();
                    nota.wsEFretePFServico.Endereco endConsignatario = new nota.wsEFretePFServico.Endereco();
                    nota.wsEFretePFServico.Telefone telConsignatario = new nota.wsEFretePFServico.Telefone();
                    nota.wsEFretePFServico.Telefones telsConsignatario = new nota.wsEFretePFServico.Telefones();

                    consignatario.NomeOuRazaoSocial = drConsignatario["nome"].ToString();
                    consignatario.CpfOuCnpj = Convert.ToInt64(drConsignatario["cgc_cic"]);
                    endConsignatario.Bairro = drConsignatario["bairro"].ToString();
                    endConsignatario.Rua = drConsignatario["endereco"].ToString();
                    if (!string.IsNullOrEmpty(drConsignatario["numero_imovel"].ToString()))
                    {
                        endConsignatario.Numero = drConsignatario["numero_imovel"].ToString();
                    }
                    else
                    {
                        endConsignatario.Numero = "S/N";
                    }
                    endConsignatario.Complemento = drConsignatario["complemento"].ToString();
                    endConsignatario.CEP = drConsignatario["cep"].ToString();
                    endConsignatario.CodigoMunicipio = Convert.ToInt32(drConsignatario["codigo_municipio"]);
                    consignatario.EMail = drConsignatario["email"].ToString();
                    string[] auxConsignatario = PegaTelefone(drConsignatario["fone"].ToString()).Split('|');
                    if (!string.IsNullOrEmpty(auxConsignatario[0]))
                    {
                        telConsignatario.DDD = Convert.ToInt32(auxConsignatario[0]);
                        telConsignatario.Numero = Convert.ToInt32(auxConsignatario[1]);

                        telsConsignatario.Celular = telConsignatario;

                        consignatario.Telefones = telsConsignatario;
                    }

                    if (Ot_01_00.ot_01_00.ckConsignatarioResp.Checked)
                    {
                        consignatario.ResponsavelPeloPagamento = true;
                    }
                    else
                    {
                        consignatario.ResponsavelPeloPagamento = false;
                    }
                    consignatario.Endereco = endConsignatario;

                    request.Consignatario = consignatario;
                }

                // The service taker is always required, and its row is read without a null check.
                nota.wsEFretePFServico.TomadorServico tomadorServico = new nota.wsEFretePFServico.TomadorServico();
                nota.wsEFretePFServico.Endereco endTomador = new nota.wsEFretePFServico.Endereco();
                nota.wsEFretePFServico.Telefone telTomador = new nota.wsEFretePFServico.Telefone();
                nota.wsEFretePFServico.Telefones telsTomador = new nota.wsEFretePFServico.Telefones();

                tomadorServico.NomeOuRazaoSocial = drTomador["nome"].ToString();
                tomadorServico.CpfOuCnpj = Convert.ToInt64(drTomador["cgc_cic"]);
                endTomador.Bairro = drTomador["bairro"].ToString();
                endTomador.Rua = drTomador["endereco"].ToString();
                if (!string.IsNullOrEmpty(drTomador["numero_imovel"].ToString()))
                {
                    endTomador.Numero = drTomador["numero_imovel"].ToString();
                }
                else
                {
                    endTomador.Numero = "S/N";
                }
                endTomador.Complemento = drTomador["complemento"].ToString();
                endTomador.CEP = drTomador["cep"].ToString();
                endTomador.CodigoMunicipio = Convert.ToInt32(drTomador["codigo_municipio"]);
                tomadorServico.EMail = drTomador["email"].ToString();
                string[] auxTomador = PegaTelefone(drTomador["fone"].ToString()).Split('|');
                if (!string.IsNullOrEmpty(auxTomador[0]))
                {
                    telTomador.DDD = Convert.ToInt32(auxTomador[0]);
                    telTomador.Numero = Convert.ToInt32(auxTomador[1]);

                    telsTomador.Celular = telTomador;

                    tomadorServico.Telefones = telsTomador;
                }

                if (Ot_01_00.ot_01_00.ckTomadorResp.Checked)
                {
                    tomadorServico.ResponsavelPeloPagamento = true;
                }
                else
                {
                    tomadorServico.ResponsavelPeloPagamento = false;
                }
                
                tomadorServico.Endereco = endTomador;



                // As with the trips, Select() leaves out deleted rows, so the array length equals
                // the number of vehicles kept by the loop.
                nota.wsEFretePFServico.Veiculo[] veiculos = new nota.wsEFretePFServico.Veiculo[Ot_01_00.ot_01_00.dtVeiculos.Select().Length];
                nota.wsEFretePFServico.Veiculo veiculo2 = new nota.wsEFretePFServico.Veiculo();

                if (Ot_01_00.ot_01_00.dtVeiculos.Rows.Count > 0)
                {
                    for (int i = 0; i < Ot_01_00.ot_01_00.dtVeiculos.Rows.Count; i++)
                    {
                        if (Ot_01_00.ot_01_00.dtVeiculos.Rows[i].RowState != DataRowState.Deleted && Ot_01_00.ot_01_00.dtVeiculos.Rows[i].RowState != DataRowState.Detached)
                        {
                            veiculo2 = new nota.wsEFretePFServico.Veiculo();
                            veiculo2.Placa = Ot_01_00.ot_01_00.dtVeiculos.Rows[i]["placa"].ToString();

                            // The number of non-null slots is the next free index, because slots
                            // fill strictly in order. For example, the first kept row goes to
                            // index 0 and the second to index 1. Each placement rescans the array.
                            veiculos[veiculos.Count(v => v != null)] = veiculo2;
                        }
                    }
                }



                // Sized by Select(), which excludes deleted rows. The loop skips only Deleted
                // rows, which matches because detached rows are not in Rows.
                nota.wsEFretePFServico.Pagamento[] pagament = new nota.wsEFretePFServico.Pagamento[Ot_01_00.ot_01_00.dtPagamentos.Select().Length];
                nota.wsEFretePFServico.Pagamento pagamento = new nota.wsEFretePFServico.Pagamento();
                nota.wsEFretePFServico.InformacoesBancarias infBanc = new nota.wsEFretePFServico.InformacoesBancarias();

                int cont = 0;
                for (int i = 0; i < Ot_01_00.ot_01_00.dtPagamentos.Rows.Count; i++)
                {
                    if (Ot_01_00.ot_01_00.dtPagamentos.Rows[i].RowState == DataRowState.Deleted)
                        continue;
                    pagamento = new nota.wsEFretePFServico.Pagamento();
                    infBanc = new nota.wsEFretePFServico.InformacoesBancarias();
                    pagamento.IdPagamentoCliente = Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["IdPagamentoCliente"].ToString();
                    pagamento.DataDeLiberacao = Convert.ToDateTime(Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["DataDeLiberacao"]);
                    pagamento.Valor = Convert.ToDecimal(Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["Valor"].ToString());
                    // Payment rows use their own labels. "Tranferência Bancária" (spelled as
                    // stored), "E-Frete" and "Outros" map to TransferenciaBancaria, efrete and
                    // Parceiro respectively. Other text leaves the default.
                    switch (Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["TipoPagamento"].ToString())
                    {
                        case "Tranferência Bancária":
                            pagamento.TipoPagamento = nota.wsEFretePFServico.TipoPagamento.TransferenciaBancaria;

                            break;
                        case "E-Frete":

                            pagamento.TipoPagamento = nota.wsEFretePFServico.TipoPagamento.efrete;
                            break;
                        case "Outros":

                            pagamento.TipoPagamento = nota.wsEFretePFServico.TipoPagamento.Parceiro;
                            break;
                    }

                    // Category labels must match exactly, accents included. "Quitação" maps to
                    // Quitacao and "Sem Categoria" to SemCategoria; other text leaves the default.
                    switch (Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["Categoria"].ToString())
                    {
                        case "Adiantamento":
                            pagamento.Categoria = nota.wsEFretePFServico.CategoriaPagamento.Adiantamento;
                            break;
                        case "Estadia":
                            pagamento.Categoria = nota.wsEFretePFServico.CategoriaPagamento.Estadia;
                            break;
                        case "Frota":
                            pagamento.Categoria = nota.wsEFretePFServico.CategoriaPagamento.Frota;
                            break;
                        case "Quitação":
                            pagamento.Categoria = nota.wsEFretePFServico.CategoriaPagamento.Quitacao;
                            break;
                        case "Sem Categoria":
                            pagamento.Categoria = nota.wsEFretePFServico.CategoriaPagamento.SemCategoria;
                            break;
                    }
                    pagamento.Documento = Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["Documento"].ToString();
                    infBanc.Agencia = Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["agencia"].ToString();
                    infBanc.Conta = Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["conta"].ToString();
                    infBanc.InstituicaoBancaria = Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["InstituicaoBancaria"].ToString();
                    // The account type mapping is also by exact text. Unmatched text leaves
                    // TipoConta at its default.
                    switch (Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["TipoConta"].ToString())
                    {
                        case "Conta Corrente":
                            infBanc.TipoConta = nota.wsEFretePFServico.TipoConta.ContaCorrente;
                            break;
                        case "Conta Poupança":
                            infBanc.TipoConta = nota.wsEFretePFServico.TipoConta.ContaPoupanca;
                            break;
                        case "Conta Pagamentos":
                            infBanc.TipoConta = nota.wsEFretePFServico.TipoConta.ContaPagamentos;
                            break;
                        case "Indefinido":
                            infBanc.TipoConta = nota.wsEFretePFServico.TipoConta.Indefinido;
                            break;
                    }
                    pagamento.InformacoesBancarias = infBanc;

                    pagament[cont] = pagamento;
                    cont++;
                }
                // All non-deleted payments go out with the operation, whatever their enviado flag.
                // Code 7 is the one that filters on that flag.
                request.Pagamentos = pagament;

                request.Contratado = contratado;
                request.Contratante = contratante;
                request.Destinatario = destinatario;
                request.Impostos = impostos;
                request.Integrador = Integrador;
                request.Motorista = mMotorista;
                request.TomadorServico = tomadorServico;
                request.Veiculos = veiculos;

                // Sends the complete operation synchronously. Exceptions from the call propagate
                // past the EstornarOT step below.
                response = service.AdicionarOperacaoTransporte(request);

                if (response.Sucesso)
                {
                    MessageBox.Show("Ordem enviada com sucesso!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // The returned operation code is stored for the caller. Codes 5 to 8 later
                    // take the code from txtCIOT instead of this field.
                    CodigoIdentificacaoOperacao = response.CodigoIdentificacaoOperacao;
                    return true;
                }
                else
                {
                    MessageBox.Show(response.Excecao.Codigo+" - "+response.Excecao.Mensagem, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // After a rejected send, the form's EstornarOT runs, and control then falls
                // through to the final return false.
                Ot_01_00.ot_01_00.EstornarOT();
            }
            else if (tipo == 5)//CANCELAR
            {
                // Cancellation needs only the operation code from txtCIOT and the reason text,
                // sent as version 1.
                nota.wsEFretePFServico.PefService service = new nota.wsEFretePFServico.PefService();
                nota.wsEFretePFServico.CancelarOperacaoTransporteRequest request = new nota.wsEFretePFServico.CancelarOperacaoTransporteRequest();
                nota.wsEFretePFServico.CancelarOperacaoTransporteResponse response = new nota.wsEFretePFServico.CancelarOperacaoTransporteResponse();

                request.CodigoIdentificacaoOperacao = Ot_01_00.ot_01_00.txtCIOT.Text;
                request.Integrador = Integrador;
                request.Motivo = Ot_01_00.ot_01_00.txtMotivoCancelamento.Text.Trim();
                request.Versao = 1;

                if (tipo_login != 0)
                    service.ClientCertificates.Add(oCertificado);
                if(homologacao)
                {
                    service.Url = utilitarios.EnderecoServico("url_efrete", "https://dev.efrete.com/Services/PefService.asmx?WSDL");
                }
                else
                {
                    service.Url = utilitarios.EnderecoServico("url_efrete", "https://sistema.efrete.com/Services/PefService.asmx?WSDL");
                }
                
                response = service.CancelarOperacaoTransporte(request);

                if (response.Sucesso)
                {
                    MessageBox.Show("Cancelado com sucesso!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return true;
                }
                else
                {
                    MessageBox.Show(response.Excecao.Codigo + " - " + response.Excecao.Mensagem, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);                    
                }
                return false;
            }
            else if (tipo == 6)//PDF
            {
                // PDF retrieval uses the operation code in txtCIOT and version 1 of the request.
                nota.wsEFretePFServico.ObterOperacaoTransportePdfRequest request = new nota.wsEFretePFServico.ObterOperacaoTransportePdfRequest();
                nota.wsEFretePFServico.ObterOperacaoTransportePdfResponse response = new nota.wsEFretePFServico.ObterOperacaoTransportePdfResponse();
                nota.wsEFretePFServico.PefService service = new nota.wsEFretePFServico.PefService();
                
                request.CodigoIdentificacaoOperacao = Ot_01_00.ot_01_00.txtCIOT.Text;
                request.Integrador = Integrador;
                request.Versao = 1;
                if (tipo_login != 0)
                    service.ClientCertificates.Add(oCertificado);
                if (homologacao)
                {
                    service.Url = utilitarios.EnderecoServico("url_efrete", "https://dev.efrete.com/Services/PefService.asmx?WSDL");
                }
                else
                {
                    service.Url = utilitarios.EnderecoServico("url_efrete", "https://sistema.efrete.com/Services/PefService.asmx?WSDL");
                }
                response = service.ObterOperacaoTransportePdf(request);

                if (response.Sucesso)
                {
                    // On success the bytes are stored without any message. The caller is expected
                    // to read arquivoPDF after a true result.
                    arquivoPDF = response.Pdf;
                    return true;
                }
                else
                {
                    MessageBox.Show(response.Excecao.Codigo + " - " + response.Excecao.Mensagem, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }
            else if (tipo == 7)//Adicionar Pagamentos
            {
                // Adds payments to an existing operation identified by txtCIOT, using version 3 of
                // the request.
                nota.wsEFretePFServico.AdicionarPagamentoRequest request = new nota.wsEFretePFServico.AdicionarPagamentoRequest();
                nota.wsEFretePFServico.AdicionarPagamentoResponse response = new nota.wsEFretePFServico.AdicionarPagamentoResponse();
                nota.wsEFretePFServico.PefService service = new nota.wsEFretePFServico.PefService();

                request.CodigoIdentificacaoOperacao = Ot_01_00.ot_01_00.txtCIOT.Text;
                request.Integrador = Integrador;
                request.Versao = 3;

                if(homologacao)
                {
                    service.Url = utilitarios.EnderecoServico("url_efrete", "https://dev.efrete.com/Services/PefService.asmx?WSDL");
                }
                else
                {
                    service.Url = utilitarios.EnderecoServico("url_efrete", "https://sistema.efrete.com/Services/PefService.asmx?WSDL");
                }


                // The first pass counts the rows not yet sent, so the array below can be sized
                // exactly. The second pass applies the same two tests, which keeps cont within
                // bounds.
                int Selecionados = 0;

                for (int i = 0; i < Ot_01_00.ot_01_00.dtPagamentos.Rows.Count; i++)
                {
                    if (Ot_01_00.ot_01_00.dtPagamentos.Rows[i].RowState != DataRowState.Deleted && Ot_01_00.ot_01_00.dtPagamentos.Rows[i].RowState != DataRowState.Detached)
                    {
                        // Convert.ToBoolean throws on DBNull, so every row must hold a value in
                        // "enviado".
                        if (!Convert.ToBoolean(Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["enviado"]))
                        {
                            Selecionados++;
                        }
                    }
                }
                // With nothing pending, no request is made and the method returns false.
                if (Selecionados == 0)
                {
                    MessageBox.Show("Nenhum pagamento a registrar!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                // The array holds only the unsent rows; rows already sent are not repeated.
                nota.wsEFretePFServico.Pagamento3[] pagamento3 = new nota.wsEFretePFServico.Pagamento3[Selecionados];
                nota.wsEFretePFServico.Pagamento3 pagamento = new nota.wsEFretePFServico.Pagamento3();
                nota.wsEFretePFServico.InformacoesBancarias infBanc = new nota.wsEFretePFServico.InformacoesBancarias();

                int cont = 0;
                for (int i = 0; i < Ot_01_00.ot_01_00.dtPagamentos.Rows.Count; i++)
                {
                    if (Ot_01_00.ot_01_00.dtPagamentos.Rows[i].RowState != DataRowState.Deleted && Ot_01_00.ot_01_00.dtPagamentos.Rows[i].RowState != DataRowState.Detached)
                    {
                        if (!Convert.ToBoolean(Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["enviado"]))
                        {
                            pagamento = new nota.wsEFretePFServico.Pagamento3();
                            infBanc = new nota.wsEFretePFServico.InformacoesBancarias();
                            pagamento.IdPagamentoCliente = Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["IdPagamentoCliente"].ToString();
                            pagamento.DataDeLiberacao = Convert.ToDateTime(Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["DataDeLiberacao"]);
                            pagamento.Valor = Convert.ToDecimal(Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["Valor"].ToString());
                            switch (Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["TipoPagamento"].ToString())
                            {
                                case "Tranferência Bancária":
                                    pagamento.TipoPagamento = nota.wsEFretePFServico.TipoPagamento.TransferenciaBancaria;

                                    break;
                                case "E-Frete":
                                    
                                    pagamento.TipoPagamento = nota.wsEFretePFServico.TipoPagamento.efrete;
                                    break;
                                case "Outros":

                                    pagamento.TipoPagamento = nota.wsEFretePFServico.TipoPagamento.Parceiro;
                                    break;
                            }

                            switch (Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["Categoria"].ToString())
                            {
                                case "Adiantamento":
                                    pagamento.Categoria = nota.wsEFretePFServico.CategoriaPagamento.Adiantamento;
                                    break;
                                case "Estadia":
                                    pagamento.Categoria = nota.wsEFretePFServico.CategoriaPagamento.Estadia;
                                    break;
                                case "Frota":
                                    pagamento.Categoria = nota.wsEFretePFServico.CategoriaPagamento.Frota;
                                    break;
                                case "Quitação":
                                    pagamento.Categoria = nota.wsEFretePFServico.CategoriaPagamento.Quitacao;
                                    break;
                                case "Sem Categoria":
                                    pagamento.Categoria = nota.wsEFretePFServico.CategoriaPagamento.SemCategoria;
                                    break;
                            }
                            pagamento.Documento = Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["Documento"].ToString();
                            infBanc.Agencia = Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["agencia"].ToString();
                            infBanc.Conta = Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["conta"].ToString();
                            infBanc.InstituicaoBancaria = Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["InstituicaoBancaria"].ToString();
                            switch (Ot_01_00.ot_01_00.dtPagamentos.Rows[i]["TipoConta"].ToString())
                            {
                                case "Conta Corrente":
                                    infBanc.TipoConta = nota.wsEFretePFServico.TipoConta.ContaCorrente;
                                    break;
                                case "Conta Poupança":
                                    infBanc.TipoConta = nota.wsEFretePFServico.TipoConta.ContaPoupanca;
                                    break;
                                case "Conta Pagamentos":
                                    infBanc.TipoConta = nota.wsEFretePFServico.TipoConta.ContaPagamentos;
                                    break;
                                case "Indefinido":
                                    infBanc.TipoConta = nota.wsEFretePFServico.TipoConta.Indefinido;
                                    break;
                            }
                            pagamento.InformacoesBancarias = infBanc;

                            pagamento3[cont] = pagamento;
                            cont++;

                        }
                    }
                }

                request.Pagamentos = pagamento3;
                // The certificate is attached after the request is built. What matters is that it
                // is in place before the AdicionarPagamento call.
                if (tipo_login != 0)
                    service.ClientCertificates.Add(oCertificado);
                response = service.AdicionarPagamento(request);

                if (response.Sucesso)
                {
                    MessageBox.Show("Pagamento efetuado com sucesso!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // The rows' "enviado" flags are not changed here, so the caller must mark them
                    // after a true result, or the next call sends them again.
                    return true;
                }
                else
                {
                    MessageBox.Show(response.Excecao.Codigo + " - " + response.Excecao.Mensagem, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return false;
            }
            else if(tipo == 8)//viagens
            {
                nota.wsEFretePFServico.AdicionarViagemRequest request = new nota.wsEFretePFServico.AdicionarViagemRequest();
                nota.wsEFretePFServico.AdicionarViagemResponse response = new nota.wsEFretePFServico.AdicionarViagemResponse();
                nota.wsEFretePFServico.PefService service = new nota.wsEFretePFServico.PefService();

                // For the normal kind, more than one row in the trip table blocks the call.
                // Rows.Count also counts rows marked Deleted.
                if (Ot_01_00.ot_01_00.dtViagens.Rows.Count > 0)
                {
                    if(Ot_01_00.ot_01_00.cbTac.SelectedIndex == 0)//normal
                    {
                        if(Ot_01_00.ot_01_00.dtViagens.Rows.Count > 1)
                        {
                            MessageBox.Show("Não é possível adicionar viagens para o tipo de viagem padrão", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                    }
                }


                // contador sizes the array in the first pass, and cont fills it in the second.
                // Both passes use the same filter, so they agree.
                int cont = 0, contador = 0;
                for (int i = 0; i < Ot_01_00.ot_01_00.dtViagens.Rows.Count; i++)
                {
                    if (Ot_01_00.ot_01_00.dtViagens.Rows[i].RowState != DataRowState.Deleted && Ot_01_00.ot_01_00.dtViagens.Rows[i].RowState != DataRowState.Detached)
                    {
                        // Only trips whose "enviada" flag is false are sent. A DBNull in that
                        // column makes Convert.ToBoolean throw.
                        if (!Convert.ToBoolean(Ot_01_00.ot_01_00.dtViagens.Rows[i]["enviada"]))
                        {
                            contador++;
                        }
                    }
                }

                // A trip for this request uses the Viagem2 type, which carries no distance, and
                // its invoices use NotaFiscal2, which has no freight-difference block.
                nota.wsEFretePFServico.Viagem2[] viagem = new nota.wsEFretePFServico.Viagem2[contador];
                nota.wsEFretePFServico.Viagem2 viagem2 = new nota.wsEFretePFServico.Viagem2();
                nota.wsEFretePFServico.ViagemValores vValores = new nota.wsEFretePFServico.ViagemValores();

                for (int i = 0; i < Ot_01_00.ot_01_00.dtViagens.Rows.Count; i++)
                {
                    if (Ot_01_00.ot_01_00.dtViagens.Rows[i].RowState != DataRowState.Deleted && Ot_01_00.ot_01_00.dtViagens.Rows[i].RowState != DataRowState.Detached)
                    {
                        if (!Convert.ToBoolean(Ot_01_00.ot_01_00.dtViagens.Rows[i]["enviada"]))
                        {
                            // Fresh objects for every kept row, as in code 4, so trips never share
                            // Valores.
                            viagem2 = new nota.wsEFretePFServico.Viagem2();
                            vValores = new nota.wsEFretePFServico.ViagemValores();
                            viagem2.CepOrigem = Ot_01_00.ot_01_00.dtViagens.Rows[i]["cep_origem"].ToString();
                            viagem2.CepDestino = Ot_01_00.ot_01_00.dtViagens.Rows[i]["cep_destino"].ToString();
                            viagem2.CodigoMunicipioOrigem = Convert.ToInt32(Ot_01_00.ot_01_00.dtViagens.Rows[i]["cod_origem"]);
                            viagem2.CodigoMunicipioDestino = Convert.ToInt32(Ot_01_00.ot_01_00.dtViagens.Rows[i]["cod_destino"]);
                            viagem2.DocumentoViagem = Ot_01_00.ot_01_00.dtViagens.Rows[i]["DocumentoViagem"].ToString();
                            vValores.TotalOperacao = Convert.ToDecimal(Ot_01_00.ot_01_00.dtViagens.Rows[i]["TotalOperacao"]);
                            vValores.TotalViagem = Convert.ToDecimal(Ot_01_00.ot_01_00.dtViagens.Rows[i]["TotalViagem"]);
                            vValores.TotalDeAdiantamento = Convert.ToDecimal(Ot_01_00.ot_01_00.dtViagens.Rows[i]["TotalDeAdiantamento"]);
                            vValores.TotalDeQuitacao = Convert.ToDecimal(Ot_01_00.ot_01_00.dtViagens.Rows[i]["TotalDeQuitacao"]);
                            vValores.Combustivel = Convert.ToDecimal(Ot_01_00.ot_01_00.dtViagens.Rows[i]["Combustivel"]);
                            vValores.Pedagio = Convert.ToDecimal(Ot_01_00.ot_01_00.dtViagens.Rows[i]["Pedagio"]);
                            vValores.OutrosCreditos = Convert.ToDecimal(Ot_01_00.ot_01_00.dtViagens.Rows[i]["OutrosCreditos"]);
                            vValores.JustificativaOutrosCreditos = Ot_01_00.ot_01_00.dtViagens.Rows[i]["JustificativaOutrosCreditos"].ToString();
                            vValores.Seguro = Convert.ToDecimal(Ot_01_00.ot_01_00.dtViagens.Rows[i]["Seguro"]);
                            vValores.OutrosDebitos = Convert.ToDecimal(Ot_01_00.ot_01_00.dtViagens.Rows[i]["OutrosDebitos"]);
                            vValores.JustificativaOutrosDebitos = Ot_01_00.ot_01_00.dtViagens.Rows[i]["JustificativaOutrosDebitos"].ToString();
                            vValores.JustificativaOutrosDebitos = Ot_01_00.ot_01_00.dtViagens.Rows[i]["JustificativaOutrosDebitos"].ToString();
                            viagem2.Valores = vValores;

                            switch (Ot_01_00.ot_01_00.dtViagens.Rows[i]["TipoPagamento"].ToString())
                            {
                                case "TransferenciaBancaria":
                                    viagem2.TipoPagamento = nota.wsEFretePFServico.TipoPagamento.TransferenciaBancaria;
                                    break;
                                case "e-Frete":

                                    viagem2.TipoPagamento = nota.wsEFretePFServico.TipoPagamento.efrete;
                                    break;
                                case "Parceiro":

                                    viagem2.TipoPagamento = nota.wsEFretePFServico.TipoPagamento.Parceiro;
                                    break;
                            }

                            

                            // Invoices are linked to the trip by numero through the same unquoted
                            // filter expression as code 4, so numero must be numeric.
                            DataRow[] dtNotasFiscais = Ot_01_00.ot_01_00.dtNotasFiscais.Select("numero_viagem = " + Ot_01_00.ot_01_00.dtViagens.Rows[i]["numero"].ToString());
                            nota.wsEFretePFServico.NotaFiscal2[] NotaFiscal = new nota.wsEFretePFServico.NotaFiscal2[dtNotasFiscais.Length];
                            int Contador = 0;
                            for (int j = 0; j < dtNotasFiscais.Length; j++)
                            {
                                nota.wsEFretePFServico.NotaFiscal2 notaFiscal = new nota.wsEFretePFServico.NotaFiscal2();

                                notaFiscal.CodigoNCMNaturezaCarga = Convert.ToInt32(dtNotasFiscais[j]["CodigoNCMNaturezaCarga"]);
                                notaFiscal.Data = Convert.ToDateTime(dtNotasFiscais[j]["Data"]);
                                notaFiscal.DescricaoDaMercadoria = dtNotasFiscais[j]["DescricaoDaMercadoria"].ToString().Trim();

                                // Uses the ...1 variants of the tolerance, unit and calculation
                                // enums, which belong to NotaFiscal2, with the same exact-text
                                // matching as code 4.
                                nota.wsEFretePFServico.ToleranciaDePerdaDeMercadoria1 toleranciaMercadoria = new nota.wsEFretePFServico.ToleranciaDePerdaDeMercadoria1();

                                if (dtNotasFiscais[j]["UnidadeDeMedidaDaMercadoria"].ToString() == "Indefinido")
                                {
                                    notaFiscal.UnidadeDeMedidaDaMercadoria = nota.wsEFretePFServico.UnidadeDeMedidaDaMercadoria1.Indefinido;
                                }
                                else if (dtNotasFiscais[j]["UnidadeDeMedidaDaMercadoria"].ToString() == "Kg")
                                {
                                    notaFiscal.UnidadeDeMedidaDaMercadoria = nota.wsEFretePFServico.UnidadeDeMedidaDaMercadoria1.Kg;
                                }
                                else if (dtNotasFiscais[j]["UnidadeDeMedidaDaMercadoria"].ToString() == "Tonelada")
                                {
                                    notaFiscal.UnidadeDeMedidaDaMercadoria = nota.wsEFretePFServico.UnidadeDeMedidaDaMercadoria1.Tonelada;
                                }

                                if (dtNotasFiscais[j]["TipoDeCalculo"].ToString() == "QuebraIntegral")
                                {
                                    notaFiscal.TipoDeCalculo = nota.wsEFretePFServico.ViagemTipoDeCalculo1.QuebraIntegral;
                                }
                                else if (dtNotasFiscais[j]["TipoDeCalculo"].ToString() == "QuebraSomenteUltrapassado")
                                {
                                    notaFiscal.TipoDeCalculo = nota.wsEFretePFServico.ViagemTipoDeCalculo1.QuebraSomenteUltrapassado;
                                }
                                else if (dtNotasFiscais[j]["TipoDeCalculo"].ToString() == "SemQuebra")
                                {
                                    notaFiscal.TipoDeCalculo = nota.wsEFretePFServico.ViagemTipoDeCalculo1.SemQuebra;
                                }


                                if (dtNotasFiscais[j]["TipoToleranciaPerdaMerc"].ToString() == "Porcentagem")
                                {
                                    toleranciaMercadoria.Tipo = nota.wsEFretePFServico.TipoToleranciaDePerdaDeMercadoria1.Porcentagem;
                                }
                                else if (dtNotasFiscais[j]["TipoToleranciaPerdaMerc"].ToString() == "ValorAbsoluto")
                                {
                                    toleranciaMercadoria.Tipo = nota.wsEFretePFServico.TipoToleranciaDePerdaDeMercadoria1.ValorAbsoluto;
                                }
                                else if (dtNotasFiscais[j]["TipoToleranciaPerdaMerc"].ToString() == "Nenhum")
                                {
                                    toleranciaMercadoria.Tipo = nota.wsEFretePFServico.TipoToleranciaDePerdaDeMercadoria1.Nenhum;
                                }

                                notaFiscal.ToleranciaDePerdaDeMercadoria = toleranciaMercadoria;
                                toleranciaMercadoria.Valor = Convert.ToDecimal(dtNotasFiscais[j]["ValorToleranciaPerdaMerc"].ToString());
                                notaFiscal.Numero = dtNotasFiscais[j]["Numero"].ToString();
                                notaFiscal.QuantidadeDaMercadoriaNoEmbarque = Convert.ToDecimal(dtNotasFiscais[j]["QuantidadeDaMercadoriaNoEmbarque"].ToString());
                                notaFiscal.Serie = dtNotasFiscais[j]["Serie"].ToString();
                                notaFiscal.ValorDaMercadoriaPorUnidade = Convert.ToDecimal(dtNotasFiscais[j]["ValorDaMercadoriaPorUnidade"]);
                                notaFiscal.ValorDoFretePorUnidadeDeMercadoria = Convert.ToDecimal(dtNotasFiscais[j]["ValorDoFretePorUnidadeDeMercadoria"].ToString());
                                notaFiscal.ValorTotal = Convert.ToDecimal(dtNotasFiscais[j]["ValorTotal"].ToString());

                                NotaFiscal[Contador] = notaFiscal;
                                Contador++;
                            }
                            viagem2.NotasFiscais = NotaFiscal;
                            // cont indexes only unsent trips, so the array has no null gaps.
                            viagem[cont] = viagem2;
                            cont++;
                        }
                    }

                }

                
                // The trips are added to the operation whose code is in txtCIOT, using version 3
                // of the request.
                request.CodigoIdentificacaoOperacao = Ot_01_00.ot_01_00.txtCIOT.Text;
                request.Versao = 3;
                request.Integrador = Integrador;
                request.Viagens = viagem;

                if (tipo_login != 0)
                    service.ClientCertificates.Add(oCertificado);
                if(homologacao)
                {
                    service.Url = utilitarios.EnderecoServico("url_efrete", "https://dev.efrete.com/Services/PefService.asmx?WSDL");
                }
                else
                {
                    service.Url = utilitarios.EnderecoServico("url_efrete", "https://sistema.efrete.com/Services/PefService.asmx?WSDL");
                }

                response = service.AdicionarViagem(request);

                if (response.Sucesso)
                {
                    // As with payments, the "enviada" flags are left for the caller to update
                    // after a true result.
                    MessageBox.Show("Viagem enviada com sucesso!", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return true;
                }
                else
                {
                    MessageBox.Show(response.Excecao.Codigo + " - " + response.Excecao.Mensagem, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }

            // Reached for an unknown tipo, a failed login check (code 0) and a rejected operation
            // send (code 4).
            return false;

        }

        /// <summary>
        /// Loads the company's parameter row and, when it is present, sets the login mode, the
        /// credentials and the environment. Acessa_eFrete calls it first; it can also be called on
        /// its own to refresh the fields.
        /// </summary>
        public void PegaConfiguracoes()
        {
            comandos_sql cs = new comandos_sql();
            dtConfiguracoes.Rows.Clear();
            // The company id comes from the SettingEmpresa setting and is concatenated into the
            // query. The result replaces dtConfiguracoes entirely, so Acessa_eFrete sees zero rows
            // when the row is absent.
            dtConfiguracoes = cs.RetornaDataSet(@"SELECT campo_string, status FROM empresa_parametro WHERE empresa_id = " + Welralio.Properties.Settings.Default.SettingEmpresa.ToString() +" and item = 94").Tables[0];
            if (dtConfiguracoes.Rows.Count > 0)
            {
                // The parameter text is split on '|', and parts 2, 3 and 4 give tipo_login,
                // Usuario and Senha. For example, "a|b|0|nome|senha" yields mode 0, user "nome"
                // and password "senha". With fewer than five parts the three fields keep their
                // previous values.
                string[] aux = dtConfiguracoes.Rows[0]["campo_string"].ToString().Split('|');
                if (aux.Length > 4)
                {
                    tipo_login = Convert.ToInt32(aux[2]);
                    Usuario = aux[3];
                    Senha = aux[4];
                }
                // The status column decides the environment: true selects the test addresses.
                // Convert.ToBoolean accepts Boolean values and numbers, with non-zero meaning
                // true.
                homologacao = Convert.ToBoolean(dtConfiguracoes.Rows[0]["status"]);
            }

        }

        /// <summary>
        /// Shows the system certificate picker and stores the chosen certificate in oCertificado.
        /// It returns false, after a warning, when nothing is picked. A later Acessa_eFrete call in
        /// mode 1 replaces this choice with the store lookup by subject name.
        /// </summary>
        public Boolean SelecionarCertificado()
        {
            // Placeholder only; it is replaced by the selected certificate before it is used.
            System.Security.Cryptography.X509Certificates.X509Certificate2 certificado = new System.Security.Cryptography.X509Certificates.X509Certificate2();
            System.Security.Cryptography.X509Certificates.X509Store store = new System.Security.Cryptography.X509Certificates.X509Store("MY", System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser);
            store.Open(System.Security.Cryptography.X509Certificates.OpenFlags.OpenExistingOnly);

            System.Security.Cryptography.X509Certificates.X509Certificate2Collection colecao;
            colecao = store.Certificates;

            System.Security.Cryptography.X509Certificates.X509Certificate2Collection colecaoFiltrada;
            // Only certificates whose key usage includes digital signature are offered. validOnly
            // set to false keeps invalid or expired certificates in the list.
            colecaoFiltrada = colecao.Find(System.Security.Cryptography.X509Certificates.X509FindType.FindByKeyUsage, System.Security.Cryptography.X509Certificates.X509KeyUsageFlags.DigitalSignature, false);

            System.Security.Cryptography.X509Certificates.X509Certificate2Collection scollection;
            // Opens a modal dialog allowing a single selection. Cancelling it returns an empty
            // collection.
            scollection = System.Security.Cryptography.X509Certificates.X509Certificate2UI.SelectFromCollection(colecaoFiltrada, "Certificado(s) Digital(is) disponível(is)",
                        "Selecione o certificado digital para uso no aplicativo", System.Security.Cryptography.X509Certificates.X509SelectionFlag.SingleSelection);

            if (scollection.Count == 0)
            {
                string Mensagem = "Nenhum certificado digital foi selecionado " + "ou o certificado selecionado está com problemas.";

                MessageBox.Show(Mensagem, "Advertência", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else
            {
                certificado = scollection[0];
                // The choice is kept on the instance and is attached to the service proxies for
                // any non-zero tipo_login.
                this.oCertificado = certificado;
                return true;
            }
        }
    }
}
