/*
 * Sends one HTML newsletter email to a single address, and does it inside the constructor. The
 * private send routine builds the message with a sender decrypted from app settings. It downloads
 * the HTML body from a configured template address, re-decodes that text as UTF-8 and sends it
 * through the configured SMTP server. Errors raised by the send itself are caught and never reach
 * the caller.
 */
using Npgsql;
using padrao;
using System;
using System.Configuration;
using System.Data;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace Welralio.classes
{
    public class EnviaNewsLetter
    {
        StringBuilder str = new StringBuilder();

        /// <summary>
        /// The send runs synchronously inside new, so a malformed address or a failed template
        /// download throws straight out of the constructor.
        /// </summary>
        public EnviaNewsLetter(string email_cliente) {

            envia_welnozo(email_cliente);
        }
        private void envia_welnozo(string email_cliente)
        {

            MailMessage meio_de_campanha = new MailMessage();
            meio_de_campanha.From = new MailAddress(utilitarios.Descriptografar(ConfigurationManager.AppSettings["newsletter_usuario"] ?? "dHoOw0Ed3Y4nnlIn/C3l2ErqUVNtPP8r7gHYEO/f90VYvgf4chLA5q=="), "Welnozo");
            meio_de_campanha.Priority = MailPriority.Normal;
            meio_de_campanha.To.Add(email_cliente);
            meio_de_campanha.Subject = "Sistema para empresas, NF-e, CT-e, SAT";
            meio_de_campanha.IsBodyHtml = true;



            WebProxy objProxy = new WebProxy();
            objProxy.Credentials = new NetworkCredential();
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            WebClient wb = new WebClient();
            wb.Proxy = objProxy; wb.Encoding = Encoding.GetEncoding(1252);
            string htmlCode = wb.DownloadString(ConfigurationManager.AppSettings["newsletter_modelo"] ?? "http://www.vendor.example/pdv/assets/maladireta/newsletter_comercial1_new.html");
            // The text was read as Windows-1252; turning it back into those bytes and decoding
            // them as UTF-8 gives correct characters when the template file itself is UTF-8.
            var bytes = System.Text.Encoding.GetEncoding(1252).GetBytes(htmlCode);
            htmlCode = System.Text.Encoding.UTF8.GetString(bytes);
            meio_de_campanha.Body = htmlCode;
            meio_de_campanha.BodyEncoding = System.Text.Encoding.UTF8;

            // The port falls back to 587 when the setting is absent, and int.Parse throws if the
            // setting is not numeric.
            SmtpClient client1 = new SmtpClient(ConfigurationManager.AppSettings["smtp_servidor"] ?? "smtp.vendor.example", int.Parse(ConfigurationManager.AppSettings["smtp_porta"] ?? "587"));
            client1.Credentials = new NetworkCredential(utilitarios.Descriptografar(ConfigurationManager.AppSettings["newsletter_usuario"] ?? "dHoOw0Ed3Y4nnlIn/C3l2ErqUVNtPP8r7gHYEO/f90VYvgf4chLA5q=="), utilitarios.Descriptografar(ConfigurationManager.AppSettings["newsletter_senha"] ?? "BklrBr4KZ0RWMO6QORXS8g=="));
            // Timeout is in milliseconds, so five seconds.
            client1.Timeout = 5000;
            try
            {
                client1.Send(meio_de_campanha);
            }
            catch (Exception)
            {
                
            }
            // Reached whether or not Send succeeded, because the catch above absorbs its
            // exception.
            meio_de_campanha.Dispose();
            
        }
    }
}
