using System;
using System.Linq;

namespace padrao
{
    // Utilitários usados pelo MDF-e (Welralio.classes.mdfe) e pelo CIOT (e_frete_ciot)
    public static partial class utilitarios
    {
        // Endereço do serviço: com a chave dada no arquivo de configuração (um servidor local), o mesmo caminho nesse servidor
        public static string EnderecoServico(string chave, string url)
        {
            string servidor = System.Configuration.ConfigurationManager.AppSettings[chave];
            return servidor == null ? url : servidor + new Uri(url).PathAndQuery;
        }

        // Só os dígitos do texto ("12.345-6" -> "123456")
        public static string RetornaNumeros(string texto)
        {
            return new string((texto ?? "").Where(char.IsDigit).ToArray());
        }

        // Remove (sem deixar espaço) cada caractere que não é letra, dígito ou espaço
        public static string RemoverCaracteresEspeciais2(string texto)
        {
            return new string((texto ?? "").Where(c => char.IsLetterOrDigit(c) || c == ' ').ToArray());
        }
    }
}
