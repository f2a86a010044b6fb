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
        // Corta o texto no tamanho máximo do campo
        public static string VerificaTamanho(string texto, int tamanho)
        {
            return texto != null && texto.Length > tamanho ? texto.Substring(0, tamanho) : texto;
        }

        // 8 dígitos: 00000-000
        public static string RetornaMascaraCep(string cep)
        {
            string d = new string((cep ?? "").Where(char.IsDigit).ToArray());
            return d.Length == 8 ? d.Substring(0, 5) + "-" + d.Substring(5) : cep;
        }

        public static byte[] imageToByteArray(Image imagem)
        {
            using (MemoryStream ms = new MemoryStream())
            {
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
            return new ParameterValues { valor };
        }
    }
}
