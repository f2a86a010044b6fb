/*
 * The file adds stateless helpers to utilitarios: gzip-plus-base64 text compression, field
 * truncation, the CEP mask and PNG bytes from an image. CrystalFuncoes wraps one value as a report
 * parameter value list.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CrystalDecisions.Shared;

namespace padrao
{
    // Utilitários usados pelo CT-e (Welralio.classes.conhecimento_eletronico)
    public static partial class utilitarios
    {
        // CT-e 4.00: o XML vai compactado em gzip e em base64 no corpo do SOAP
        public static string CompressGZip(string texto, System.Text.Encoding codificacao)
        {
            // A null encoding falls back to UTF-8. A null texto makes GetBytes throw.
            byte[] dados = (codificacao ?? System.Text.Encoding.UTF8).GetBytes(texto);
            using (MemoryStream ms = new MemoryStream())
            {
                // The GZipStream must be disposed before ToArray, because disposing it writes the
                // last block and the gzip footer. The dispose also closes ms, but ToArray still
                // works on a closed MemoryStream.
                using (System.IO.Compression.GZipStream gz = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Compress))
                    gz.Write(dados, 0, dados.Length);
                return System.Convert.ToBase64String(ms.ToArray());
            }
        }

        // Corta o texto no tamanho máximo do campo
        public static string VerificaTamanho(string texto, int tamanho)
        {
            // Null comes back as null. For example, ("ABCDE", 3) gives "ABC". A negative tamanho
            // makes Substring throw.
            return texto != null && texto.Length > tamanho ? texto.Substring(0, tamanho) : texto;
        }

        // 8 dígitos: 00000-000
        public static string RetornaMascaraCep(string cep)
        {
            string d = new string((cep ?? "").Where(char.IsDigit).ToArray());
            // For example, "12.345-678" gives the digits "12345678", which become "12345-678". Any
            // other digit count returns the input as given.
            return d.Length == 8 ? d.Substring(0, 5) + "-" + d.Substring(5) : cep;
        }

        public static byte[] imageToByteArray(Image imagem)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // The bytes are always PNG, whatever the image's source format.
                imagem.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }
    }

    // Parâmetros dos relatórios do Crystal
    public static class CrystalFuncoes
    {
        // Um valor discreto para ApplyCurrentValues
        public static ParameterValues DefinirParametros(object valor)
        {
            ParameterValues valores = new ParameterValues();
            ParameterDiscreteValue discreto = new ParameterDiscreteValue();
            discreto.Value = valor;
            valores.Add(discreto);
            return valores;
        }
    }
}
