using System;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace padrao
{
    // Funções comuns a todos os módulos
    public static partial class utilitarios
    {
        // Endereço do servidor de atualização dos arquivos do programa
        public static string endereco_servidor = ConfigurationManager.AppSettings["ServidorAtualizacao"] ?? "http://updates.example/";

        private static readonly byte[] chave = Encoding.ASCII.GetBytes("W3lr4l10-W3ln0z0-Pr0s0lN3");
        private static readonly byte[] vetor = Encoding.ASCII.GetBytes("Welnozo8");

        private static TripleDES Cifra()
        {
            var cifra = TripleDES.Create();
            cifra.Key = chave.Take(24).ToArray();
            cifra.IV = vetor;
            return cifra;
        }

        public static string Criptografar(string texto)
        {
            using (var cifra = Cifra())
            {
                byte[] dados = Encoding.UTF8.GetBytes(texto ?? "");
                return Convert.ToBase64String(cifra.CreateEncryptor().TransformFinalBlock(dados, 0, dados.Length));
            }
        }

        public static string Descriptografar(string texto)
        {
            using (var cifra = Cifra())
            {
                byte[] dados = Convert.FromBase64String(texto ?? "");
                return Encoding.UTF8.GetString(cifra.CreateDecryptor().TransformFinalBlock(dados, 0, dados.Length));
            }
        }

        // String de conexão gravada cifrada
        public static string desc_x(string texto)
        {
            return Descriptografar(texto);
        }

        public static bool ValidaEmail(string email)
        {
            return Regex.IsMatch(email ?? "", @"^[\w!#$%&'*+/=?^`{|}~-]+(\.[\w!#$%&'*+/=?^`{|}~-]+)*@([\w-]+\.)+[A-Za-z]{2,}$");
        }

        // Neutraliza aspas e comentários antes de montar um comando SQL
        public static string verifica_sql_injection(string texto)
        {
            return (texto ?? "").Replace("'", "''").Replace("--", "").Replace(";", ",");
        }

        // Troca cada letra acentuada pela sem acento, mantendo a posição ("É" -> "E")
        public static string RemoverAcentos(string texto)
        {
            if (texto == null) return null;
            var sb = new StringBuilder(texto.Length);
            foreach (char c in texto)
            {
                string d = c.ToString().Normalize(NormalizationForm.FormD);
                sb.Append(d.Length > 0 && CharUnicodeInfo.GetUnicodeCategory(d[0]) != UnicodeCategory.NonSpacingMark ? d[0] : c);
            }
            return sb.ToString();
        }

        // Troca cada caractere que não é letra, dígito ou espaço por um espaço, mantendo a posição ("A&B" -> "A B")
        public static string RemoverCaracteresEspeciais(string texto)
        {
            if (texto == null) return null;
            var sb = new StringBuilder(texto.Length);
            foreach (char c in texto)
                sb.Append(char.IsLetterOrDigit(c) || c == ' ' ? c : ' ');
            return sb.ToString();
        }

        public static string ConverteParaProperCase(string texto)
        {
            return CultureInfo.GetCultureInfo("pt-BR").TextInfo.ToTitleCase((texto ?? "").ToLower());
        }

        // Põe a máscara de CPF (11 dígitos) ou CNPJ (14 dígitos); outro texto volta como veio ("99999": consumidor sem documento)
        public static string RetornaMascaraCPFCNPJ(string documento)
        {
            string d = Regex.Replace(documento ?? "", "[^0-9]", "");
            if (d.Length == 11) return Convert.ToUInt64(d).ToString(@"000\.000\.000\-00");
            if (d.Length == 14) return Convert.ToUInt64(d).ToString(@"00\.000\.000\/0000\-00");
            return documento;
        }

        // Lista, separadas por vírgula, as colunas com valor alterado nas linhas modificadas da tabela
        public static string RetornaCamposModificadosDatatable(DataTable dt, string tabela)
        {
            var campos = new System.Collections.Generic.List<string>();
            foreach (DataRow row in dt.Rows)
            {
                if (row.RowState != DataRowState.Modified) continue;
                foreach (DataColumn col in dt.Columns)
                    if (!campos.Contains(col.ColumnName) && !row[col, DataRowVersion.Original].Equals(row[col, DataRowVersion.Current]))
                        campos.Add(col.ColumnName);
            }
            return string.Join(",", campos);
        }

        // Avisa o suporte por e-mail (servidor SMTP do arquivo de configuração)
        public static bool EnviarEmail(string assunto, string strMensagem, bool html)
        {
            string login = "maladireta@vendor.example";
            var email = new MailMessage(login, ConfigurationManager.AppSettings["email_suporte"] ?? "suporte@vendor.example");
            email.Subject = assunto;
            email.IsBodyHtml = html;
            email.Body = strMensagem.Trim();
            var smtp = new SmtpClient(ConfigurationManager.AppSettings["smtp_servidor"] ?? "smtp.gmail.com", int.Parse(ConfigurationManager.AppSettings["smtp_porta"] ?? "587"));
            smtp.EnableSsl = ConfigurationManager.AppSettings["smtp_ssl"] != "false";
            smtp.Credentials = new NetworkCredential(login, "<SMTP_PASSWORD>");
            smtp.Send(email);
            return true;
        }
    }
}
