/*
 * Tests of Ge_00_01's update check against a publication folder that an HTTP server serves.
 * Publicar empties Atualizacao/, writes every file listed in the login form's dtDll table to that
 * folder with one fixed timestamp, and fills datas.txt so the program sees itself as current. Each
 * test then changes one timestamp or datas.txt and runs the whole update through Atualizar, or
 * calls one private step by reflection through Chamar. The tests share Atualizacao/, datas.txt and
 * the publication folder, so each test that depends on them starts with Publicar.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Welralio.classes;
using Xunit;

namespace Welralio.Tests
{
    // Versão e atualização dos arquivos do programa (Ge_00_01) contra os substitutos stubs/atualizacao_servidor.py e stubs/banco_servidor
    public class AtualizacaoTests
    {
        const string Publicacao = "/tmp/welralio_atualizacoes"; // a pasta que o servidor de atualização serve (testar.sh)
        static readonly string Atualizacao = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Atualizacao");
        static readonly string Datas = Path.Combine(Atualizacao, "datas.txt");
        static readonly DateTime Publicado = new DateTime(2026, 1, 5, 10, 0, 0);

        // Publica cada arquivo da lista do programa com a data 'Publicado' (em gzip o arquivo da pasta dos testes, ou 1,2,3 se
        // não há; ou um zip com um .txt) e grava em datas.txt que o programa já tem todos; esvazia Atualizacao/
        static Ge_00_01 Publicar()
        {
            Ambiente.Preparar();
            // Only top-level files are removed: anything downloaded or unpacked by an earlier test
            // would otherwise count as a result of this one.
            foreach (string arquivo in Directory.GetFiles(Atualizacao)) File.Delete(arquivo);
            var login = new Ge_00_01();
            var datas = new System.Collections.Generic.List<string>();
            // One row per published file, with the name read from the arquivo column; the
            // published set follows the program's own list.
            foreach (DataRow dr in ((DataTable)Caixas.Campo(login, "dtDll")).Rows)
            {
                string nome = dr["arquivo"].ToString(), arquivo = Path.Combine(Publicacao, nome);
                // For "os.dll.ZIP" this looks for os.dll beside the tests; when it is absent the
                // payload is 1,2,3, the bytes later tests expect after unpacking.
                string instalado = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, nome.Replace(".ZIP", ""));
                byte[] conteudo = File.Exists(instalado) ? File.ReadAllBytes(instalado) : new byte[] { 1, 2, 3 };
                // EndsWith is case-sensitive, so only names ending in upper-case .ZIP become gzip
                // of the raw bytes; "QRCode.zip" becomes a real zip with one entry, QRCode.txt,
                // whose text is "QRCode.zip".
                if (nome.EndsWith(".ZIP"))
                    using (var gzip = new GZipStream(File.Create(arquivo), CompressionMode.Compress))
                        gzip.Write(conteudo, 0, conteudo.Length);
                else
                    using (var zip = new Ionic.Zip.ZipFile())
                    {
                        zip.AddEntry(Path.ChangeExtension(nome, ".txt"), nome);
                        zip.Save(arquivo);
                    }
                // Set after the file is saved, because saving stamps the current time;
                // compara_datas compares against this value.
                File.SetLastWriteTime(arquivo, Publicado);
                // Each line is "name|timestamp", with the timestamp in the pt-BR culture that
                // Preparar sets; assertions build the expected lines the same way.
                datas.Add(nome + "|" + Publicado);
            }
            File.WriteAllLines(Datas, datas);
            return login;
        }

        // Roda a atualização (verifica_dll). No Mono, o WindowsFormsSynchronizationContext entrega tudo ao primeiro thread de
        // janelas do processo (o de outro teste): a conclusão do BackgroundWorker volta a este thread por um controle dele
        static void Atualizar()
        {
            var login = new Ge_00_01();
            // Installed before verifica_dll so the BackgroundWorker captures this context when it
            // starts and posts its completion through NesteThread.
            SynchronizationContext.SetSynchronizationContext(new NesteThread());
            using (var caixas = new Caixas())
                login.verifica_dll();
        }

        /// <summary>
        /// Post runs callbacks through BeginInvoke on a control created on the thread that built
        /// this context; Send is not overridden and keeps the base behaviour of running on the
        /// caller's thread.
        /// </summary>
        sealed class NesteThread : SynchronizationContext
        {
            readonly Control controle = new Control();
            /// <summary>
            /// CreateControl gives the control a handle now; without a handle, BeginInvoke throws
            /// InvalidOperationException.
            /// </summary>
            public NesteThread() { controle.CreateControl(); }
            public override void Post(SendOrPostCallback d, object state) { controle.BeginInvoke(d, state); }
        }

        static object Chamar(Ge_00_01 login, string metodo, params object[] argumentos)
        {
            // Private instance methods only. A wrong name makes GetMethod return null and Invoke
            // fail with NullReferenceException, and an exception inside the method arrives wrapped
            // in TargetInvocationException.
            return typeof(Ge_00_01).GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(login, argumentos);
        }

        [Fact]
        public void Atualizacao_baixa_e_descompacta_so_o_alterado_e_a_segunda_nao_baixa_nada()
        {
            Publicar();
            string novo = Path.Combine(Atualizacao, "Newtonsoft.Json.txt");
            // Only Newtonsoft.Json.zip is one day newer than its datas.txt line, so it is the only
            // file the update should fetch.
            File.SetLastWriteTime(Path.Combine(Publicacao, "Newtonsoft.Json.zip"), Publicado.AddDays(1));
            Atualizar();

            Assert.True(File.Exists(novo));
            // The downloaded zip is deleted once unpacked, and QRCode, whose date is unchanged, is
            // never fetched.
            Assert.False(File.Exists(Path.Combine(Atualizacao, "Newtonsoft.Json.zip")));
            Assert.False(File.Exists(Path.Combine(Atualizacao, "QRCode.txt")));
            Assert.Contains("Newtonsoft.Json.zip|" + Publicado.AddDays(1), File.ReadAllLines(Datas));
            Assert.Contains("QRCode.zip|" + Publicado, File.ReadAllLines(Datas));

            File.Delete(novo);
            // datas.txt now holds the new timestamp, so a second run fetches nothing and the
            // deleted .txt does not come back.
            Atualizar();
            Assert.False(File.Exists(novo));
        }

        [Fact]
        public void Servidor_de_atualizacao_que_nao_responde_da_fora_do_ar()
        {
            Ambiente.Preparar();
            var login = new Ge_00_01();
            // Points the form at an endpoint where nothing listens, so the request fails at once
            // instead of timing out.
            typeof(Ge_00_01).GetField("endereco_servidor", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(login, "http://127.0.0.1:9/");
            using (var caixas = new Caixas())
            {
                Caixas.Chamar(login, "btnAtualizar_Click");
                // First the confirmation prompt, then the down message, in this order and with
                // nothing else.
                Assert.Equal(new[] { "Deseja realmente atualizar os arquivos?", "Servidor de atualização fora do ar !!!" }, caixas.Mensagens);
            }
        }

        [Fact]
        public void Compara_datas_pede_o_arquivo_de_outra_data_ou_que_falta_em_datas_txt()
        {
            var login = Publicar();
            // Equal timestamps mean nothing to fetch; a one-second difference is enough to ask for
            // the file again.
            Assert.False((bool)Chamar(login, "compara_datas", "QRCode.zip"));
            File.SetLastWriteTime(Path.Combine(Publicacao, "QRCode.zip"), Publicado.AddSeconds(1));
            Assert.True((bool)Chamar(login, "compara_datas", "QRCode.zip"));
            File.WriteAllLines(Datas, File.ReadAllLines(Datas).Where(l => !l.StartsWith("os.dll.ZIP")));
            // A name missing from datas.txt is fetched, and so is every file once datas.txt is
            // deleted, and none of these cases marks the server as down.
            Assert.True((bool)Chamar(login, "compara_datas", "os.dll.ZIP"));
            File.Delete(Datas);
            Assert.True((bool)Chamar(login, "compara_datas", "nota.dll.ZIP"));
            Assert.False(login.servidor_fora_ar);
        }

        [Fact]
        public void Descompacta_por_zip_gzip_e_copia()
        {
            var login = Publicar();
            string copia = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "welralio_copia_" + Guid.NewGuid())).FullName;
            // Registers leia-me.txt with the temporary folder copia as its destination, the folder
            // where the final assertions look for it.
            Chamar(login, "CriaLinhaDLL", "leia-me.txt", false, copia, 2);
            foreach (string nome in new[] { "QRCode.zip", "os.dll.ZIP" })
                File.Copy(Path.Combine(Publicacao, nome), Path.Combine(Atualizacao, nome), true);
            File.WriteAllText(Path.Combine(Atualizacao, "leia-me.txt"), "copiado");

            // One call per kind: a zip is extracted, a .ZIP is gunzipped to the name without .ZIP,
            // and a plain file is copied to its destination; each source file is then removed.
            foreach (string nome in new[] { "QRCode.zip", "os.dll.ZIP", "leia-me.txt" })
                Chamar(login, "descompacta", Atualizacao + "/", nome);

            Assert.Equal("QRCode.zip", File.ReadAllText(Path.Combine(Atualizacao, "QRCode.txt")));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(Atualizacao, "os.dll")));
            Assert.Equal("copiado", File.ReadAllText(Path.Combine(copia, "leia-me.txt")));
            Assert.DoesNotContain(new[] { "QRCode.zip", "os.dll.ZIP", "leia-me.txt" }, n => File.Exists(Path.Combine(Atualizacao, n)));
        }

        [Fact]
        public void Download_arquivos_baixa_do_mesmo_servidor_e_descompacta()
        {
            Publicar();
            using (var caixas = new Caixas())
            {
                // With an empty server argument the file comes from the server already in use; no
                // message is shown, and the file is unpacked into the target folder.
                new download_arquivos().Download(Atualizacao, "os.dll.ZIP", "", 0, Atualizacao);
                Assert.Empty(caixas.Mensagens);
            }
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(Atualizacao, "os.dll")));
        }

        [Fact]
        public void Login_avisa_nova_versao_so_quando_a_publicada_difere()
        {
            Ambiente.Preparar();
            var comm = new comandos_sql();
            try
            {
                // A published version different from the running one must trigger the "new update"
                // tooltip on the login form.
                comm.RetornaUpdate("UPDATE empresa_parametro SET campo_string = 'Versão: 9.9.9.9' WHERE empresa_id = 1 AND item = 5");
                string titulo = null;
                Ambiente.NoPrograma(login => titulo = ((ToolTip)Caixas.Campo(login, "toolTip1")).ToolTipTitle);
                Assert.Equal("Nova Atualização disponível!", titulo);
                Assert.False(Ge_00_00.welralio.Verifica_versao());
            }
            finally
            {
                // Restores the row to the version Verifica_versao treats as current, as the last
                // assertion checks, so other tests see no pending update.
                comm.RetornaUpdate("UPDATE empresa_parametro SET campo_string = 'Versão: 5.2.24.42' WHERE empresa_id = 1 AND item = 5");
            }
            Assert.True(Ge_00_00.welralio.Verifica_versao());
        }
    }
}
