// STAND-IN (stubs/): o atualizador WelnozoNet.exe, que o Welralio inicia ao fim da atualização (Ge_00_01) e fecha em seguida.
// Instala na sua pasta os arquivos que a atualização baixou e descompactou em Atualizacao/ (menos datas.txt e os pacotes).
using System;
using System.IO;

class WelnozoNet
{
    static void Main()
    {
        string pasta = AppDomain.CurrentDomain.BaseDirectory;
        foreach (string arquivo in Directory.GetFiles(Path.Combine(pasta, "Atualizacao")))
        {
            string nome = Path.GetFileName(arquivo);
            if (nome == "datas.txt" || nome.EndsWith(".zip", StringComparison.OrdinalIgnoreCase)) continue;
            // apaga antes de copiar: o programa que ainda fecha segue com o arquivo antigo aberto
            File.Delete(Path.Combine(pasta, nome));
            File.Copy(arquivo, Path.Combine(pasta, nome));
            Console.WriteLine("instalado: " + nome);
        }
    }
}
