// STAND-IN (stubs/): a API HTTP do banco remoto do fornecedor, usada por comandos_sql no modo remoto (banco_local = false) e
// pela consulta da versão (Retorna_versao). Roda o SQL recebido no PostgreSQL local. Uso: mono banco_servidor.exe porta conexão
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Npgsql;

class banco_servidor
{
    static void Main(string[] args)
    {
        var ouvinte = new HttpListener();
        ouvinte.Prefixes.Add("http://127.0.0.1:" + args[0] + "/conexao/");
        ouvinte.Start();
        while (true)
        {
            HttpListenerContext pedido = ouvinte.GetContext();
            ThreadPool.QueueUserWorkItem(_ => Responder(pedido, args[1]));
        }
    }

    // Corpo: base64 do SQL em URL-encode. Resposta: base64 do DataSet (XML com esquema) em gzip, ou o número de linhas / o valor
    static void Responder(HttpListenerContext pedido, string conexao)
    {
        int status = 200;
        string resposta;
        try
        {
            string corpo = new StreamReader(pedido.Request.InputStream).ReadToEnd();
            string sql = HttpUtility.UrlDecode(Encoding.UTF8.GetString(Convert.FromBase64String(corpo)), Encoding.UTF8);
            using (var con = new NpgsqlConnection(conexao))
            {
                con.Open();
                var cmd = new NpgsqlCommand(sql, con);
                switch (pedido.Request.Url.AbsolutePath)
                {
                    case "/conexao/RetornaDataset":
                        var ds = new DataSet();
                        new NpgsqlDataAdapter(cmd).Fill(ds);
                        var memoria = new MemoryStream();
                        using (var gzip = new GZipStream(memoria, CompressionMode.Compress))
                            ds.WriteXml(gzip, XmlWriteMode.WriteSchema);
                        resposta = Convert.ToBase64String(memoria.ToArray());
                        break;
                    case "/conexao/RetornaUpdate":
                        resposta = cmd.ExecuteNonQuery().ToString();
                        break;
                    case "/conexao/RetornaScalar":
                        resposta = Convert.ToInt64(cmd.ExecuteScalar()).ToString();
                        break;
                    default:
                        status = 404;
                        resposta = "";
                        break;
                }
            }
        }
        catch (Exception e)
        {
            status = 500;
            resposta = e.Message;
        }
        byte[] bytes = Encoding.UTF8.GetBytes(resposta);
        pedido.Response.StatusCode = status;
        pedido.Response.ContentType = "text/plain; charset=utf-8";
        pedido.Response.OutputStream.Write(bytes, 0, bytes.Length);
        pedido.Response.Close();
    }
}
