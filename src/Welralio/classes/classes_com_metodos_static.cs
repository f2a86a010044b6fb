/*
 * Holds a per-screen settings store kept in an XML file beside the executable, and a helper that
 * downloads a file over HTTP and unpacks it. custom_settings loads customconfig.xml into a DataSet
 * when it is constructed, rebuilding the file when reading fails. It keeps one table per screen
 * with all values in that table's first row, and rewrites the whole file on each save.
 * download_arquivos builds a URL from a server base address, saves the file into a given folder
 * and then unzips, gunzips or copies it. Download and extraction errors are shown in message boxes
 * instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using Npgsql;
using System.IO;
using System.Collections;
using System.Runtime;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using Ionic.Zip;
using System.IO.Compression;
namespace Welralio.classes
{
    class con_
    {
      public  string retorna_con { get; private set; }

        /// <summary>
        /// Created for every con_ instance by the field initializer, before the empty constructor
        /// body runs.
        /// </summary>
        wsClienteWelnozo.cliente_welnozo ws_ = new wsClienteWelnozo.cliente_welnozo();

        public con_()
        {
        }

    }

    public class custom_settings
    {
        string endereco = Path.Combine(Application.StartupPath, "customconfig.xml");
        public DataSet dsTelas = new DataSet();
        public string Tela = "";

        public custom_settings(string tela)
        {
            Tela = tela;

            // Naming the DataSet before the first write gives a new file's root element this name.
            dsTelas.DataSetName = "Configuracoes";
            dsTelas.Namespace = "Configuracoes";

            try
            {
                // An empty file is written first so AbrirConfig always has something to read; if
                // loading still throws, the catch deletes the file and tries once more, and a
                // failure there escapes to the caller.
                if (!File.Exists(endereco))
                    dsTelas.WriteXml(endereco);

                AbrirConfig();
            }
            catch
            {
                File.Delete(endereco);

                if (!File.Exists(endereco))
                    dsTelas.WriteXml(endereco);

                AbrirConfig();
            }

        }
      
      public void AbrirConfig()
        {
            // Opened outside the try, so a file that cannot be opened throws straight to the
            // constructor's catch.
            StreamReader sr_config = new StreamReader(endereco);
            try
            {
                dsTelas.ReadXml(sr_config);
                sr_config.Close();
                sr_config.Dispose();

                if (dsTelas.Tables.Contains(Tela))
                {
                    // Assigning the same name again makes its casing match Tela, because
                    // DataTableCollection name lookups can match without regard to case.
                    dsTelas.Tables[Tela].TableName = Tela;
                }
                else
                {
                    // Guarantees a table for this screen, so later code can index
                    // dsTelas.Tables[Tela] directly.
                    DataTable dttela = new DataTable();
                    dttela.TableName = Tela;
                    dsTelas.Tables.Add(dttela);
                }
               

                sr_config.Close();
               sr_config.Dispose();
            }
            catch
            {
                sr_config.Close();
                sr_config.Dispose();
                // Malformed XML is replaced by whatever dsTelas currently holds, then reading is
                // retried; this recursion continues for as long as reading keeps failing.
                File.Delete(endereco);

                if (!File.Exists(endereco))
                    dsTelas.WriteXml(endereco);

                AbrirConfig();
            }
        }

        /// <summary>
        /// Each entry becomes a column of the screen table with its value in row 0; duplicate keys
        /// overwrite earlier ones. For example, ("Largura", 300) on an empty table adds a Largura
        /// column and a new row, and a second entry then writes into that same row.
        /// </summary>
        public void SalvarCofig(List<DictionaryEntry> itens)
        {
            if (dsTelas.Tables.Count > 0)
            {
                foreach (DictionaryEntry item in itens)
                {
                    if (dsTelas.Tables[Tela].Columns.Contains(item.Key.ToString()))
                    {
                        if (dsTelas.Tables[Tela].Rows.Count > 0)
                            dsTelas.Tables[Tela].Rows[0][item.Key.ToString()] = item.Value;
                        else
                        {
                            DataRow linha = dsTelas.Tables[Tela].NewRow();
                            linha[item.Key.ToString()] = item.Value;
                            dsTelas.Tables[Tela].Rows.Add(linha);
                        }


                    }
                    else
                    {
                        // Columns.Add(name) creates a string column, so a value saved here is read
                        // back as its text.
                        dsTelas.Tables[Tela].Columns.Add(item.Key.ToString());

                        if (dsTelas.Tables[Tela].Rows.Count > 0)
                            dsTelas.Tables[Tela].Rows[0][item.Key.ToString()] = item.Value;
                        else
                        {
                            DataRow linha = dsTelas.Tables[Tela].NewRow();
                            linha[item.Key.ToString()] = item.Value;
                            dsTelas.Tables[Tela].Rows.Add(linha);
                        }
                    }
                }

                // The whole DataSet is written back, so tables for other screens stay in the file.
                dsTelas.WriteXml(Path.Combine(Application.StartupPath, "customconfig.xml"));
            }
        }

        public object RetornaPropriedade(string item)
        {
            // Callers get DBNull.Value, not null, when nothing has been saved for this key.
            if (dsTelas.Tables[Tela].Rows.Count == 0 || !dsTelas.Tables[Tela].Columns.Contains(item))
                return DBNull.Value;
            return dsTelas.Tables[Tela].Rows[0][item];
        }
    }

    public class download_arquivos
    {
        public string endereco_servidor = padrao.utilitarios.endereco_servidor;
        public DirectoryInfo Pasta_Raiz = new DirectoryInfo(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory.ToString()));
        public DirectoryInfo Pasta_Atualizacao = new DirectoryInfo(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory.ToString(), "Atualizacao"));
        public void Download(string filePath, string fileName, string complemento_endereco_servidor, int metodoDescompressao, string pasta_descompactar)
        {
            try
            {
                string webAddr = System.IO.Path.Combine(endereco_servidor, complemento_endereco_servidor);

                System.Net.WebClient client = new WebClient();

                client = new WebClient();

                // fileName is concatenated directly onto webAddr, so the combined address must
                // already end with a separator.
                Uri uri = new Uri(webAddr + fileName + "?1");
                string webAddr2 = System.IO.Path.Combine(webAddr, fileName);
                // A null proxy makes WebClient connect directly instead of using the system proxy.
                client.Proxy = null;
                // Saved to the same folder and name that descompacta later reads and deletes.
                client.DownloadFile(uri, filePath + "/" + fileName);

                descompacta(filePath, fileName, metodoDescompressao, pasta_descompactar);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        void descompacta(string path_arquivo, string fileName, int metodoDescompressao, string pasta_descompactar)
        {
            try
            {

                // Modes: 1 extracts a zip archive, overwriting existing files; 0 gunzips a single
                // file; 2 copies the file unchanged; any other value only deletes the download.
                if (metodoDescompressao == 1)
                {
                    using (ZipFile zip = ZipFile.Read(System.IO.Path.Combine(path_arquivo, fileName)))
                    {
                        zip.ExtractAll(pasta_descompactar, ExtractExistingFileAction.OverwriteSilently);
                    }
                }
                else if (metodoDescompressao == 0)
                {
                    FileStream input = System.IO.File.OpenRead(System.IO.Path.Combine(path_arquivo, fileName));
                    // The first pass only measures the uncompressed length to size the buffer;
                    // leaveOpen true keeps input usable so it can be rewound for the real read.
                    GZipStream test = new GZipStream(input, CompressionMode.Decompress, true);
                    byte[] temp_ilabel = new byte[readAllBytesFromStream(test)];
                    test.Close();

                    input.Position = 0;
                    // leaveOpen false means closing gzip also closes input.
                    GZipStream gzip = new GZipStream(input, CompressionMode.Decompress, false);
                    int lidos = 0;
                    while (lidos < temp_ilabel.Length)
                    {
                        int bytesLidos = gzip.Read(temp_ilabel, lidos, temp_ilabel.Length - lidos);
                        if (bytesLidos == 0)
                            break;
                        lidos += bytesLidos;
                    }

                    // Only an upper-case ".ZIP" is stripped, so "dados.ZIP" becomes "dados" while
                    // "dados.zip" keeps its name.
                    FileStream output = System.IO.File.Create(System.IO.Path.Combine(pasta_descompactar, fileName.Replace(".ZIP", "")), temp_ilabel.Length);
                    output.Write(temp_ilabel, 0, temp_ilabel.Length);
                    output.Close();
                    gzip.Close();
                }
                else if (metodoDescompressao == 2)
                {
                    System.IO.File.Copy(System.IO.Path.Combine(path_arquivo, fileName), System.IO.Path.Combine(pasta_descompactar, fileName), true);
                }


                System.IO.File.Delete(System.IO.Path.Combine(path_arquivo, fileName));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Problemas na descompactação dos arquivos !!!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns the total number of bytes read to the end of the stream, discarding the data.
        /// For example, a 5000-byte stream gives reads of 2048, 2048 and 904, then 0, for a total
        /// of 5000.
        /// </summary>
        private static int readAllBytesFromStream(Stream stream)
        {
            const int bufferSize = 2048; // Your “bucket” size
            byte[] buffer = new byte[bufferSize]; //Temporary storage for each bit of data retrived from the stream. 
            int count = 0;
            while (true)
            {
                int bytesRead = stream.Read(buffer, 0, bufferSize);
                if (bytesRead == 0)
                {
                    break;
                }

                count = bytesRead + count;
            }
            return count;
        }
    }
}
