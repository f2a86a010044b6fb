/*
 * Runs SQL text against either a local PostgreSQL database through Npgsql or a remote service, and
 * returns the results as DataSets or Int64 counts. The constructor chooses the route. With the
 * banco_local setting off, it probes a primary and then a secondary server over TCP and records
 * the winner in URLUtilizar and the shared Ge_00_00.ConexaoUtilizar flag. With the setting on, it
 * rebuilds an Npgsql connection string from the stored settings. Most public Retorna* methods then
 * branch on banco_local and utilizar_linux: they open a fresh local connection, call the HTTP
 * Conexao* methods, or call the conecta web-service proxy, and remote replies arrive as
 * gzip-compressed XML that BytesToDataSet turns back into a DataSet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Npgsql;
using System.Windows.Forms;
using System.IO;
namespace Welralio.classes
{
    /// <summary>
    /// Each instance does its server probing inside the constructor, so creating one can block on
    /// DNS lookups and TCP connects and can show a message box before it returns.
    /// </summary>
    public class comandos_sql
    {
        public NpgsqlTransaction transaction;
        /// <summary>
        /// Stays null unless the constructor's banco_local branch builds it. The parameterised
        /// RetornaUpdate and RetornaUpdateErros use it whatever banco_local says.
        /// </summary>
        public string connString = null;

        /// <summary>
        /// Replaced by a new connection on every local call and closed and disposed in that call's
        /// finally block, so no open connection is kept between calls.
        /// </summary>
        public NpgsqlConnection con = new NpgsqlConnection();
        /// <summary>
        /// Read from appSettings, with a fallback when the key is absent. The port fields use
        /// int.Parse, so a non-numeric setting throws FormatException while the object is being
        /// constructed.
        /// </summary>
        public string URLPrincipal = System.Configuration.ConfigurationManager.AppSettings["URLPrincipal"] ?? "http://ws.example";
        public int PortaPrincipal = int.Parse(System.Configuration.ConfigurationManager.AppSettings["PortaPrincipal"] ?? "5001");

        /// <summary>
        /// Secondary endpoint, used when the primary probe fails or when Ge_00_00.ConexaoUtilizar
        /// is already 2.
        /// </summary>
        public string URLSecundario = System.Configuration.ConfigurationManager.AppSettings["URLSecundario"] ?? "http://backup.example";
        public int PortaSecundaria = int.Parse(System.Configuration.ConfigurationManager.AppSettings["PortaSecundaria"] ?? "5001");
        
        public string URLUtilizar = "";
        /// <summary>
        /// Web-service proxy used only on the routes where utilizar_linux is false. The constructor
        /// gives it a proxy with empty credentials and, on that route, its Url, an authentication
        /// object and a 20000 timeout.
        /// </summary>
        public Welralio.wsConectaWelnozo.conecta_prosolnet conecta = new Welralio.wsConectaWelnozo.conecta_prosolnet();
        /// <summary>
        /// Defaults to true, and it stays true throughout the constructor because field
        /// initializers run first. While it is true, the query methods go through the HTTP Conexao*
        /// methods rather than conecta.
        /// </summary>
        public bool utilizar_linux = true;

        /// <summary>
        /// Passed as CommandTimeout to the local DataSet calls and to the parameterised updates.
        /// The scalar call and the plain update calls leave the Npgsql default in place.
        /// </summary>
        public int Timeout = 9000000;//segundos
        public comandos_sql()
        {
            // The primary address is the starting choice, so it stays in place when banco_local is
            // true or when neither probe switches it.
            URLUtilizar = URLPrincipal + ":" + PortaPrincipal.ToString();
            //Proxy
            System.Net.WebProxy p = new System.Net.WebProxy();
            p.Credentials = new System.Net.NetworkCredential();
            conecta.Proxy = p;
            //Fim Proxy
            string HostURLToCheck = "";
            int PortNumberToCheck = 0;
            System.Net.Sockets.Socket s = null;

            // Probing happens only on the remote route. The later banco_local check handles the
            // local route, which builds connString instead.
            if (Welralio.Properties.Settings.Default.banco_local == false)
            {

                if (utilizar_linux == true)
                {
                    // Only SocketException is caught around the probes. Any other exception from
                    // resolving the host escapes the constructor.
                    try
                    {
                        // A previous fallback to the secondary server is sticky. With
                        // ConexaoUtilizar already 2, the code skips the primary by jumping
                        // straight into the SocketException handler.
                        if (Ge_00_00.ConexaoUtilizar == 2) { throw new System.Net.Sockets.SocketException(); }
                        HostURLToCheck = URLPrincipal.Replace("http://", "");
                        PortNumberToCheck = PortaPrincipal;
                        System.Net.IPAddress IPToCheck = System.Net.Dns.GetHostAddresses(HostURLToCheck)[0];
                        bool isOpen = false;
                        using (System.Net.Sockets.TcpClient tcpClient = new System.Net.Sockets.TcpClient())
                        {
                            // Any failure to connect, whatever its exception type, becomes isOpen
                            // = false instead of leaving the using block.
                            try
                            {
                                tcpClient.SendTimeout = 10000;
                                tcpClient.Connect(IPToCheck, PortNumberToCheck);
                                isOpen = true;
                            }
                            catch (Exception q)
                            {
                                isOpen = false;
                            }
                        }

                        if (isOpen == true)
                        {
                            URLUtilizar = URLPrincipal + ":" + PortaPrincipal.ToString();
                            // Records the choice in shared static state, which the Conexao*
                            // methods read on every call.
                            Ge_00_00.ConexaoUtilizar = 1;
                        }
                        else
                        {
                            // Rethrown as SocketException so that an unreachable primary takes the
                            // same path as a failed DNS lookup.
                            throw new System.Net.Sockets.SocketException();
                        }

                    }
                    catch (System.Net.Sockets.SocketException e)
                    {
                        try
                        {
                            // Same probe against the secondary host. If its port is closed,
                            // nothing is changed: URLUtilizar stays on the primary and
                            // ConexaoUtilizar keeps its value. Only a SocketException here, such
                            // as a failed lookup, reaches the message box.
                            HostURLToCheck = URLSecundario.Replace("http://", "");
                            PortNumberToCheck = PortaSecundaria;
                            System.Net.IPAddress IPToCheck = System.Net.Dns.GetHostAddresses(HostURLToCheck)[0];
                            bool isOpen = false;
                            using (System.Net.Sockets.TcpClient tcpClient = new System.Net.Sockets.TcpClient())
                            {
                                try
                                {
                                    tcpClient.SendTimeout =10000;
                                    tcpClient.Connect(IPToCheck, PortNumberToCheck);
                                    isOpen = true;
                                }
                                catch (Exception q)
                                {
                                    isOpen = false;
                                }
                            }
                            if (isOpen == true)
                            {
                                URLUtilizar = URLSecundario + ":" + PortaSecundaria.ToString();
                                Ge_00_00.ConexaoUtilizar = 2;
                            }
                        }
                        catch (System.Net.Sockets.SocketException er)
                        {
                            // Shows both servers' error messages. Construction then completes with
                            // URLUtilizar still on the primary address.
                            MessageBox.Show("Servidor fora do ar!\nServidor1:" + e.Message + "\nServidor2:" + er.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }finally{
                    }
                }
                else
                {
                    try
                    {
                        // This route probes fixed hosts on port 2020 with a raw Socket and a
                        // 3-second wait instead of using the configured URLs. On success it points
                        // conecta at that host's ws.asmx endpoint.
                        if (Ge_00_00.ConexaoUtilizar == 2) { throw new System.Net.Sockets.SocketException(); }
                        HostURLToCheck = "pweb.example";
                        PortNumberToCheck = 2020;
                        System.Net.IPAddress IPToCheck = System.Net.Dns.GetHostAddresses(HostURLToCheck)[0];
                        s = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                        IAsyncResult result = s.BeginConnect(IPToCheck, PortNumberToCheck, null, null);

                        // WaitOne returns false if the connect attempt has not completed within
                        // 3000 ms. That case is turned into a SocketException so the backup host
                        // is tried.
                        var success = result.AsyncWaitHandle.WaitOne(3000, true);

                        if (success)
                        {
                            conecta.Url = "http://pweb.example:2020/ws.asmx";
                            Ge_00_00.ConexaoUtilizar = 1;
                        }
                        else
                        {
                            throw new System.Net.Sockets.SocketException();
                        }

                    }
                    catch (System.Net.Sockets.SocketException e)
                    {
                        try
                        {

                            HostURLToCheck = "backup.example";
                            PortNumberToCheck = 2020;
                            System.Net.IPAddress IPToCheck = System.Net.Dns.GetHostAddresses(HostURLToCheck)[0];
                            s = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                            IAsyncResult result = s.BeginConnect(IPToCheck, PortNumberToCheck, null, null);

                            var success = result.AsyncWaitHandle.WaitOne(3000, true);

                            if (success)
                            {
                                conecta.Url = "http://backup.example:2020/ws.asmx";
                                Ge_00_00.ConexaoUtilizar = 2;
                            }
                        }
                        catch (System.Net.Sockets.SocketException j)
                        {
                            MessageBox.Show("Servidor fora do ar!\nServidor1:" + e.Message + "\nServidor2:" + j.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }finally{
                        if (s != null) s.Close();
                    }
                    // Attached after probing, whichever host was chosen, if any. The 20000 timeout
                    // set here is overwritten with 9000000 by the query methods before each
                    // web-service call.
                    Welralio.wsConectaWelnozo.SegurancaAutenticadaWelnozoNet Sg = new wsConectaWelnozo.SegurancaAutenticadaWelnozoNet();
                    Sg.Senha = "SENHA_SERVICO".ToString();
                    conecta.SegurancaAutenticadaWelnozoNetValue = Sg;
                    conecta.Timeout = 20000;
                }
            }

            if (Welralio.Properties.Settings.Default.banco_local == true)
            {
                // Starts from the stored connection string, split on ';' into key=value pieces.
                string[] banco_dados = Welralio.Properties.Settings.Default.ConnectionString.Split(';');

                // When Ge_00_00.welralio.banco_local is false, the pieces come instead from
                // ConnectionStringFinal passed through padrao.utilitarios.desc_x.
                if (Ge_00_00.welralio.banco_local == false)
                {
                    banco_dados = padrao.utilitarios.desc_x(Ge_00_00.welralio.ConnectionStringFinal).Split(';');
                }

                // Keys are matched case-sensitively with Contains, and each Substring cuts the
                // key's length off the front, so a key must begin its piece; "server=db1" yields
                // ";SERVER=db1". The database= piece assigns rather than appends, which discards
                // pieces handled before it, so it must come first.
                foreach (string texto in banco_dados)
                {
                    if (!(String.IsNullOrEmpty(texto)))
                    {
                        if (texto.Contains("database=")) connString = "DATABASE=" + texto.Substring(9);
                        if (texto.Contains("server=")) connString = connString + ";SERVER=" + texto.Substring(7);
                        if (texto.Contains("port=")) connString = connString + ";PORT=" + texto.Substring(5);
                        if (texto.Contains("uid=")) connString = connString + ";UID=" + texto.Substring(4);
                        if (texto.Contains("pwd=")) connString = connString + ";PASSWORD=" + texto.Substring(4);
                        if (texto.Contains("password=")) connString = connString + ";PASSWORD=" + texto.Substring(9);
                        if (texto.Contains("SslMode=")) connString = connString + ";SslMode=" + texto.Substring(8);
                    }
                }

                // Fixed options appended last. Pooling is off, so each call opens and closes its
                // own physical connection.
                connString+=";ClientEncoding=UNICODE;Pooling=False;TrustServerCertificate=true";
            }
        }

        /// <summary>
        /// Runs one query and returns its result sets. Locally it fills a DataSet through
        /// NpgsqlDataAdapter and closes the connection in finally, which is safe to do because a
        /// filled DataSet is disconnected. Remotely it delegates to Conexao, which returns null on
        /// a non-OK status. With utilizar_linux off it calls conecta.banco_select instead, where
        /// any exception is turned into a DataSet holding one empty table named nulo.
        /// </summary>
        public DataSet RetornaDataSet(string str_)
        {
            if (Welralio.Properties.Settings.Default.banco_local == true)
            {

                con = new NpgsqlConnection(connString);
                NpgsqlCommand cmd = new NpgsqlCommand();
                try
                {
                    con.Open();
                    cmd.Connection = con;
                    cmd.CommandText = str_;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandTimeout = Timeout;
                    {
                        NpgsqlDataAdapter da = new NpgsqlDataAdapter();
                        DataSet ds = new DataSet();
                        da.SelectCommand = cmd;
                        da.Fill(ds);
                        return ds;
                    }
                }
                catch (TimeoutException rd)
                {
                    throw new Exception("Ocorreu um erro de conexão!\n\nComo resolver?\n\n-Tente Novamente!\n-Verifique se o cabo de rede está conectado.\n-Verifique com seu técnico responsável se a rede de sua empresa está normal.\n-Verifique se a Internet está funcionando normalmente com seu provedor.");
                }
                catch (NpgsqlException rb)
                {
                    // Connection failures are recognised only by this English text in the Npgsql
                    // message. Every other database error gets the ERRO BANCO DE DADOS prefix.
                    if ((rb.Message.ToString().Contains("Failed to establish a connection to")))
                        throw new Exception("Ocorreu um erro de conexão!\n\nComo resolver?\n\n-Tente Novamente!\n-Verifique se o cabo de rede está conectado.\n-Verifique com seu técnico responsável se a rede de sua empresa está normal.\n-Verifique se a Internet está funcionando normalmente com seu provedor.");
                    throw new Exception("ERRO BANCO DE DADOS: " + rb.Message.ToString());
                }
                catch (Exception e)
                {
                    throw new Exception("ERRO RUNTIME: " + e.Message.ToString());
                }
                finally
                {
                    con.Close();
                    con.Dispose();
                    cmd.Dispose();
                }
            }
            // Reached only when banco_local is false, because the local branch always returns or
            // throws.
            if (utilizar_linux == true)
            {
                return Conexao(str_);
            }
            else
            {
                try
                {
                // Set before every web-service call, replacing whatever timeout conecta had
                // before.
                conecta.Timeout = 9000000;
                DataSet ret = new DataSet("ds");
                ret.Merge(BytesToDataSet(conecta.banco_select(str_)));
                    if (ret==null)
                    {
                        ret = new DataSet();
                        DataTable dt = ret.Tables.Add("nulo");
                    }
                    ret.AcceptChanges();
                    return ret;
                }
                catch (Exception e)
                {
                    // Messages containing "dataSet" are not shown to the user. Either way the
                    // caller receives the nulo placeholder rather than an exception.
                    if (e.Message.Contains("dataSet") == false) MessageBox.Show(e.Message + "\n" + conecta.PegaErro(), "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    DataSet dret = new DataSet("ds");
                    dret = new DataSet();
                    DataTable dt = dret.Tables.Add("nulo");
                    return dret;
                }
            }
        }


        /// <summary>
        /// Joins the statements with ';' into one command, so ["SELECT 1", "SELECT 2"] becomes
        /// "SELECT 1;SELECT 2". The adapter puts each result set in its own table, named Table,
        /// Table1 and so on, and LoadOption.Upsert controls how incoming rows update rows with
        /// matching keys.
        /// </summary>
        public DataSet RetornaDataSet(List<string> str_)
        {
            if (Welralio.Properties.Settings.Default.banco_local == true)
            {

                con = new NpgsqlConnection(connString);
                NpgsqlCommand cmd = new NpgsqlCommand();
                try
                {
                    DataSet ds = new DataSet();
                    con.Open();
                    cmd.Connection = con;
                    cmd.CommandText = String.Join(";", str_);
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandTimeout = Timeout;
                    {
                        NpgsqlDataAdapter da = new NpgsqlDataAdapter();
                        da.SelectCommand = cmd;
                        da.FillLoadOption = System.Data.LoadOption.Upsert;
                        da.Fill(ds);
                        return ds;
                    }
                }
                catch (TimeoutException rd)
                {
                    throw new Exception("Ocorreu um erro de conexão!\n\nComo resolver?\n\n-Tente Novamente!\n-Verifique se o cabo de rede está conectado.\n-Verifique com seu técnico responsável se a rede de sua empresa está normal.\n-Verifique se a Internet está funcionando normalmente com seu provedor.");
                }
                catch (PostgresException rb)
                {
                    if ((rb.MessageText.ToString().Contains("Failed to establish a connection to")))
                        throw new Exception("Ocorreu um erro de conexão!\n\nComo resolver?\n\n-Tente Novamente!\n-Verifique se o cabo de rede está conectado.\n-Verifique com seu técnico responsável se a rede de sua empresa está normal.\n-Verifique se a Internet está funcionando normalmente com seu provedor.");
                    throw new Exception("ERRO BANCO DE DADOS: " + rb.Message.ToString());
                }
                catch (Exception e)
                {
                    throw new Exception("ERRO RUNTIME: " + e.Message.ToString());
                }
                finally
                {
                    con.Close();
                    con.Dispose();
                    cmd.Dispose();
                }
            }
            if (utilizar_linux == true)
            {
                return Conexao(str_);
            }
            else
            {
                // Unlike the single-query overload, this path has no try/catch, so web-service
                // errors reach the caller.
                conecta.Timeout = 9000000;
                DataSet ret = new DataSet("ds");
                ret.Merge(BytesToDataSet(conecta.banco_select_multiplo(str_.ToArray())));
                if (ret == null)
                {
                    ret = new DataSet();
                    DataTable dt = ret.Tables.Add("nulo");
                }
                ret.AcceptChanges();
                return ret;
            }
        }

        /// <summary>
        /// Never touches the local database, whatever banco_local says. A null from Conexao, which
        /// comes from a non-OK status, is replaced by a DataSet with one empty table named nulo, so
        /// the HTTP route hands back a DataSet rather than null.
        /// </summary>
        public DataSet Retorna_versao(string str_)
        {
            if (utilizar_linux == true)
            {
                DataSet ret = new DataSet();
                ret = Conexao(str_);
                if (ret == null)
                {
                    ret = new DataSet();
                    DataTable dt = ret.Tables.Add("nulo");
                }
                ret.AcceptChanges();
                return ret;
            }
            else
            {
                conecta.Timeout = 9000000;
                DataSet ret = new DataSet("ds");
                ret.Merge(BytesToDataSet(conecta.banco_select(str_)));

                if (ret == null)
                {
                    ret = new DataSet();
                    DataTable dt = ret.Tables.Add("nulo");
                }
                ret.AcceptChanges();
                return ret;
            }
        }

        /// <summary>
        /// Returns the first column of the first row as Int64. Convert.ToInt64 gives 0 for a null
        /// result, which is what a query with no rows yields, and throws for DBNull, which surfaces
        /// as ERRO RUNTIME.
        /// </summary>
        public Int64 RetornaScalar(string str_)
        {
            if (Welralio.Properties.Settings.Default.banco_local == true)
            {

                con = new NpgsqlConnection(connString);
                try
                {
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }

                    IDbCommand command = con.CreateCommand();
                    command.CommandText = str_;
                    command.CommandType = CommandType.Text;
                    Int64 ret = System.Convert.ToInt64(command.ExecuteScalar());
                    return ret;
                }
                catch (NpgsqlException rb)
                {
                    throw new Exception("ERRO BANCO DE DADOS: " + rb.Message.ToString());
                }
                catch (Exception e)
                {
                    throw new Exception("ERRO RUNTIME: " + e.Message.ToString());
                }
                finally
                {
                    con.Close();
                    con.Dispose();
                }
            }
            // On the HTTP route a non-OK status also yields 0.
            if (utilizar_linux == true)
            {
                return ConexaoScalar(str_);
            }
            else
            {
                conecta.Timeout = 9000000;
                Int64 ret = (Int64)conecta.banco_scalar(str_);
                return ret;
            }
        }

        /// <summary>
        /// Returns the affected-row count from ExecuteNonQuery; result starts at 0 and receives ret
        /// once, so the two are equal. On the web-service route any exception is shown in a message
        /// box and 0 is returned, so 0 can mean either no rows changed or a failure.
        /// </summary>
        public Int64 RetornaUpdate(string str_)
        {
            if (Welralio.Properties.Settings.Default.banco_local == true)
            {
                con = new NpgsqlConnection(connString);
                Int64 ret = 0;
                Int64 result = 0;
                try
                {

                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }

                    IDbCommand command = con.CreateCommand();
                    command.CommandText = str_;
                    command.CommandType = CommandType.Text;
                    ret = System.Convert.ToInt64(command.ExecuteNonQuery());
                    result += ret;
                    return result;
                }
                catch (NpgsqlException rb)
                {
                    throw new Exception("ERRO BANCO DE DADOS: " + rb.Message.ToString());
                }
                catch (Exception e)
                {
                    throw new Exception("ERRO RUNTIME: " + e.Message.ToString());
                }
                finally
                {
                    con.Close();
                    con.Dispose();
                }
            }
            if (utilizar_linux == true)
            {
                return ConexaoUpdate(str_);
            }
            else
            {
                try
                {
                    conecta.Timeout = 9000000;
                    Int64 ret = (Int64)conecta.banco_update(str_);
                    return ret;
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message + "\n" + conecta.PegaErro(), "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return 0;
                }
            }
        }

        /// <summary>
        /// Sends all statements as one ';'-joined command in a single round trip and returns the
        /// total that ExecuteNonQuery reports for the batch. For example, two UPDATEs touching 3
        /// rows each report 6.
        /// </summary>
        public Int64 RetornaUpdate(List<string> str_Consultas)
        {
            if (Welralio.Properties.Settings.Default.banco_local == true)
            {
                con = new NpgsqlConnection(connString);
                Int64 ret = 0;
                Int64 result = 0;
                try
                {
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }
                    IDbCommand command = con.CreateCommand();
                    command.CommandText = String.Join(";", str_Consultas);
                    command.CommandType = CommandType.Text;
                    ret = System.Convert.ToInt64(command.ExecuteNonQuery());
                    result += ret;
                    return result;
                }
                catch (NpgsqlException rb)
                {
                    throw new Exception("ERRO BANCO DE DADOS: " + rb.Message.ToString());
                }
                catch (Exception e)
                {
                    throw new Exception("ERRO RUNTIME: " + e.Message.ToString());
                }
                finally
                {
                    con.Close();
                    con.Dispose();
                }
            }
            if (utilizar_linux == true)
            {
                return ConexaoUpdate(str_Consultas);
            }
            else
            {
                // No try/catch here, so web-service errors propagate, unlike in the
                // single-statement overload.
                conecta.Timeout = 9000000;
                Int64 ret = (Int64)conecta.banco_update1(str_Consultas.ToArray());
                return ret;
            }
        }
        
        public Int64 RetornaUpdate(string str_, Dictionary<string, Object> parametros)
        {
            con = new NpgsqlConnection(connString);
            Int64 ret = 0;
            Int64 result = 0;
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                NpgsqlCommand command = con.CreateCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = str_;
                command.CommandType = CommandType.Text;
                command.CommandTimeout = Timeout;
                foreach (KeyValuePair<string, Object> pair in parametros)
                {
                    command.Parameters.AddWithValue(pair.Key.ToString(), pair.Value);
                }
                command.CommandText = str_;
                ret = System.Convert.ToInt64(command.ExecuteNonQuery());
                result += ret;
                return result;
            }
            catch (NpgsqlException rb)
            {
                throw new Exception("ERRO BANCO DE DADOS: " + rb.Message.ToString());
            }
            catch (Exception e)
            {
                throw new Exception("ERRO RUNTIME: " + e.Message.ToString());
            }
            finally
            {
                con.Close();
                con.Dispose();
            }
        }

        /// <summary>
        /// Follows the same steps as the parameterised RetornaUpdate: the same connection handling,
        /// parameter binding and error wrapping.
        /// </summary>
        public Int64 RetornaUpdateErros(string str_, Dictionary<string, Object> parametros)
        {
            con = new NpgsqlConnection(connString);
            Int64 ret = 0;
            Int64 result = 0;
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                NpgsqlCommand command = con.CreateCommand();
                command.CommandType = CommandType.Text;
                command.CommandText = str_;
                command.CommandType = CommandType.Text;
                command.CommandTimeout = Timeout;
                foreach (KeyValuePair<string, Object> pair in parametros)
                {
                    command.Parameters.AddWithValue(pair.Key.ToString(), pair.Value);
                }
                command.CommandText = str_;
                ret = System.Convert.ToInt64(command.ExecuteNonQuery());
                result += ret;
                return result;
            }
            catch (NpgsqlException rb)
            {
                throw new Exception("ERRO BANCO DE DADOS: " + rb.Message.ToString());
            }
            catch (Exception e)
            {
                throw new Exception("ERRO RUNTIME: " + e.Message.ToString());
            }
            finally
            {
                con.Close();
                con.Dispose();
            }
        }

        /// <summary>
        /// Posts the query to /conexao/RetornaDataset and rebuilds the DataSet from the reply. The
        /// SQL is URL-encoded as UTF-8, turned into UTF-8 bytes and Base64-encoded, so "SELECT 1"
        /// becomes "SELECT+1" and then "U0VMRUNUKzE=". Each call creates a new HttpClient carrying
        /// the ApiKey header, and .Result blocks the calling thread until the reply arrives. A
        /// non-OK status returns null.
        /// </summary>
        public System.Data.DataSet Conexao(string str_)
        {
            // Once ConexaoUtilizar is 2, URLUtilizar is overwritten with the secondary address,
            // and nothing here switches it back to the primary.
            if (Ge_00_00.ConexaoUtilizar == 2)
            {
                URLUtilizar = URLSecundario + ":" + PortaSecundaria.ToString();
            }
            using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
            {
                client.DefaultRequestHeaders.Add("ApiKey", "API_KEY");
                string conteudoDecodificado = System.Web.HttpUtility.UrlEncode(str_, System.Text.Encoding.UTF8);
                byte[] bytesDecodificado = System.Text.Encoding.UTF8.GetBytes(conteudoDecodificado);
                string conteudo = Convert.ToBase64String(bytesDecodificado);
                System.Net.Http.StringContent content = new System.Net.Http.StringContent(
                    conteudo, Encoding.UTF8, "plain/text");
                var response = client.PostAsync(new Uri(URLUtilizar + "/conexao/RetornaDataset"), content);
                if (response.Result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    string result = response.Result.Content.ReadAsStringAsync().Result;
                    // Quote characters are turned into spaces and trimmed off, so a reply sent as
                    // a quoted string still decodes as Base64 before going through BytesToDataSet.
                    result = result.Replace('"', ' ').Trim();
                    byte[] data = System.Convert.FromBase64String(result);
                    DataSet d = BytesToDataSet(data);
                    d.AcceptChanges();
                    return d;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Same exchange as the single-query Conexao, except that the statements are joined with
        /// ';' before encoding; ["SELECT 1","SELECT 2"] is sent as the encoding of "SELECT 1;SELECT
        /// 2".
        /// </summary>
        public System.Data.DataSet Conexao(List<string> str_)
        {
            if (Ge_00_00.ConexaoUtilizar == 2)
            {
                URLUtilizar = URLSecundario + ":" + PortaSecundaria.ToString();
            }
            using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
            {
                string conteudoDecodificado = System.Web.HttpUtility.UrlEncode(String.Join(";", str_), System.Text.Encoding.UTF8);
                
                byte[] bytesDecodificado=System.Text.Encoding.UTF8.GetBytes(conteudoDecodificado);

                string conteudo = Convert.ToBase64String(bytesDecodificado);

                client.DefaultRequestHeaders.Add("ApiKey", "API_KEY");
                System.Net.Http.StringContent content = new System.Net.Http.StringContent(
                    conteudo, Encoding.UTF8, "plain/text");


                var response = client.PostAsync(new Uri(URLUtilizar + "/conexao/RetornaDataset"), content);
                if (response.Result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    string result = response.Result.Content.ReadAsStringAsync().Result;
                    result = result.Replace('"', ' ').Trim();
                    byte[] data = Convert.FromBase64String(result);
                    DataSet d = BytesToDataSet(data);
                    d.AcceptChanges();
                    return d;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Uses the same encoding as Conexao and posts to /conexao/RetornaUpdate. The reply is
        /// parsed directly with Convert.ToInt64, without the quote stripping that Conexao does, so
        /// a body that is not a plain integer throws FormatException. A non-OK status returns 0.
        /// </summary>
        public Int64 ConexaoUpdate(string str_)
        {
            if (Ge_00_00.ConexaoUtilizar == 2)
            {
                URLUtilizar = URLSecundario + ":" + PortaSecundaria.ToString();
            }
            using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
            {
                string conteudoDecodificado = System.Web.HttpUtility.UrlEncode(str_, System.Text.Encoding.UTF8);
                byte[] bytesDecodificado = System.Text.Encoding.UTF8.GetBytes(conteudoDecodificado);
                string conteudo = Convert.ToBase64String(bytesDecodificado);
                client.DefaultRequestHeaders.Add("ApiKey", "API_KEY");
                System.Net.Http.StringContent content = new System.Net.Http.StringContent(
                    conteudo, Encoding.UTF8, "plain/text");
                var response = client.PostAsync(new Uri(URLUtilizar + "/conexao/RetornaUpdate"), content);
                if (response.Result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    string result = response.Result.Content.ReadAsStringAsync().Result;
                    return System.Convert.ToInt64(result);
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Joins the statements with ';' and otherwise follows the single-statement ConexaoUpdate,
        /// returning the count the service reports or 0 on a non-OK status.
        /// </summary>
        public Int64 ConexaoUpdate(List<string> str_)
        {
            if (Ge_00_00.ConexaoUtilizar == 2)
            {
                URLUtilizar = URLSecundario + ":" + PortaSecundaria.ToString();
            }
            using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
            {
                String conteudoDecodificado = System.Web.HttpUtility.UrlEncode(String.Join(";", str_), System.Text.Encoding.UTF8);
                byte[] bytesDecodificado = System.Text.Encoding.UTF8.GetBytes(conteudoDecodificado);
                string conteudo = Convert.ToBase64String(bytesDecodificado);
                client.DefaultRequestHeaders.Add("ApiKey", "API_KEY");
                System.Net.Http.StringContent content = new System.Net.Http.StringContent(
                    conteudo, Encoding.UTF8, "plain/text");
                var response = client.PostAsync(new Uri(URLUtilizar + "/conexao/RetornaUpdate"), content);
                if (response.Result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    string result = response.Result.Content.ReadAsStringAsync().Result;
                    return System.Convert.ToInt64(result);
                }
                else
                {
                    return 0;
                }

            }
        }

        /// <summary>
        /// Posts to /conexao/RetornaScalar with the same encoding and parses the reply as Int64. A
        /// non-OK status returns 0.
        /// </summary>
        public Int64 ConexaoScalar(string str_)
        {
            if (Ge_00_00.ConexaoUtilizar == 2)
            {
                URLUtilizar = URLSecundario + ":" + PortaSecundaria.ToString();
            }
            using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
            {
                String conteudoDecodificado = System.Web.HttpUtility.UrlEncode(str_, System.Text.Encoding.UTF8);
                byte[] bytesDecodificado = System.Text.Encoding.UTF8.GetBytes(conteudoDecodificado);
                string conteudo = Convert.ToBase64String(bytesDecodificado);
                client.DefaultRequestHeaders.Add("ApiKey", "API_KEY");
                System.Net.Http.StringContent content = new System.Net.Http.StringContent(
                    conteudo, Encoding.UTF8, "plain/text");
                var response = client.PostAsync(new Uri(URLUtilizar + "/conexao/RetornaScalar"), content);
                if (response.Result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    string result = response.Result.Content.ReadAsStringAsync().Result;
                    return System.Convert.ToInt64(result);
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Decodes the remote reply format. The bytes are gzip-decompressed with Ionic.Zlib and
        /// read as XML with XmlReadMode.ReadSchema, so an inline schema defines the tables and
        /// column types. Any failure, such as data that is not gzip, malformed XML or a null array,
        /// makes it return null instead of throwing.
        /// </summary>
        public static DataSet BytesToDataSet(byte[] data)
        {
            try
            {
                var memoryStream = new MemoryStream(data);
                var gzipStream = new Ionic.Zlib.GZipStream(memoryStream, Ionic.Zlib.CompressionMode.Decompress);
                DataSet dataSet = new DataSet();
                dataSet.ReadXml(gzipStream, XmlReadMode.ReadSchema);
                gzipStream.Close();
                memoryStream.Close();
                return dataSet;
            }
            catch (Exception e)
            {
                
            }
            return null;
        }
    }
}
