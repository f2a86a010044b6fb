/*
 * Declares P/Invoke entry points into the native MP2032.DLL, each returning the int status the
 * library gives back. With no CharSet given, strings are marshalled by the DllImport default,
 * which is ANSI.
 */
using System.Runtime.InteropServices;

namespace Welralio.classes
{
    // Impressora térmica Bematech MP-4200 TH pela biblioteca MP2032.DLL do fabricante (no Mono: stubs/mp2032.c)
    public static class BematechMP4200
    {
        [DllImport("MP2032.DLL")] public static extern int ConfiguraModeloImpressora(int modelo);
        [DllImport("MP2032.DLL")] public static extern int IniciaPorta(string porta);
        [DllImport("MP2032.DLL")] public static extern int FechaPorta();
        [DllImport("MP2032.DLL")] public static extern int BematechTX(string texto);
        [DllImport("MP2032.DLL")] public static extern int FormataTX(string texto, int tipoLetra, int italico, int sublinhado, int expandido, int enfatizado);
        /// <summary>
        /// The command text and its length go separately, so tamanho must match the bytes to send.
        /// </summary>
        [DllImport("MP2032.DLL")] public static extern int ComandoTX(string comando, int tamanho);
        [DllImport("MP2032.DLL")] public static extern int ConfiguraCodigoBarras(int altura, int largura, int posicaoHRI, int fonte, int margem);
        [DllImport("MP2032.DLL")] public static extern int ImprimeCodigoBarrasCODE128(string codigo);
        [DllImport("MP2032.DLL")] public static extern int ImprimeCodigoQRCODE(int correcao, int modulo, int tipo, int versao, int codificacao, string dados);
    }
}
