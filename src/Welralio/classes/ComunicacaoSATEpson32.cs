/*
 * Wraps a 32-bit native SAT library with Cdecl exports. Each public method draws a fresh session
 * number from the shared, locked Random, calls the matching export with ANSI strings and copies
 * the reply into a managed string. TestarSAT condenses two status replies into labelled lines and
 * lets exceptions propagate. The other wrappers return the raw reply, or show a Windows Forms
 * error box and return an empty string when the call throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Welralio.classes
{
    public class ComunicacaoSATEpson32
    {
        /// <summary>
        /// Cdecl has to match how the exports were built, because a mismatch unbalances the stack
        /// in a 32-bit process. The relative path is resolved when the library first loads, on the
        /// first call to any export.
        /// </summary>
        [DllImport(@"cfe\SAT\DLL\EPSON\A10\GERSAT_x32.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConsultarSAT(int nSessionRandom);
        [DllImport(@"cfe\SAT\DLL\EPSON\A10\GERSAT_x32.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConsultarStatusOperacional(int nSessionRandom, string codigo_ativacao);
        [DllImport(@"cfe\SAT\DLL\EPSON\A10\GERSAT_x32.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string xmlDadosVenda);
        [DllImport(@"cfe\SAT\DLL\EPSON\A10\GERSAT_x32.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr TesteFimAFim(int numeroSessao, string codigoDeAtivacao, string xmlDadosVenda);
        [DllImport(@"cfe\SAT\DLL\EPSON\A10\GERSAT_x32.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CancelarUltimaVenda(int numeroSessao, string codigoDeAtivacao, string chave, string xmlDadosVenda);
        [DllImport(@"cfe\SAT\DLL\EPSON\A10\GERSAT_x32.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoDeAtivacao, int cNumeroDeSessao);
        /// <summary>
        /// ExactSpelling makes the runtime look up only ExtrairLogs. Otherwise it would also try
        /// the ANSI-suffixed ExtrairLogsA, which it considers for string parameters.
        /// </summary>
        [DllImport(@"cfe\SAT\DLL\EPSON\A10\GERSAT_x32.dll", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ExtrairLogs(int numeroSessao, string codigoDeAtivacao);

        /// <summary>
        /// Has no try/catch, so a load failure or a native fault reaches the caller rather than
        /// becoming a line of text.
        /// </summary>
        public string TestarSAT(string codigo_ativacao)
        {
            List<string> ret = new List<string>();
            IntPtr pos = ConsultarSAT(GetRandomNumber(1, 999999));
            // A null reply becomes an empty string, which splits into one empty field. The result
            // is a line with an empty message rather than an exception.
            string[] retorno = (Marshal.PtrToStringAnsi(pos) ?? "").Split('|');
            // With three or more fields the third is shown, so "a|b|c" gives "c". A reply with no
            // pipe is shown whole, and exactly two fields show the second.
            if (retorno.Length > 2)
                ret.Add("Consulta ao SAT: " + retorno[2]);
            else if (retorno.Length == 1)
                ret.Add("Consulta ao SAT: " + retorno[0]);
            else
                ret.Add("Consulta ao SAT: " + retorno[1]);
            pos = ConsultarStatusOperacional(GetRandomNumber(1, 999999), codigo_ativacao);
            retorno = (Marshal.PtrToStringAnsi(pos) ?? "").Split('|');
            if (retorno.Length > 2)
                ret.Add("Funcionamento do SAT: " + retorno[2]);
            else if (retorno.Length == 1)
                ret.Add("Funcionamento do SAT: " + retorno[0]);
            else
                ret.Add("Funcionamento do SAT: " + retorno[1]);
            return string.Join("\n", ret);
        }
        public string EnviarDados(string codigoDeAtivacao, string xmlDadosVenda)
        {
            try
            {
                var pos = EnviarDadosVenda(GetRandomNumber(1, 999999), codigoDeAtivacao, xmlDadosVenda);
                // Null when the library returns a null pointer, because PtrToStringAnsi does not
                // throw then. The empty string in the catch marks a caught exception.
                var retorno = Marshal.PtrToStringAnsi(pos);
                return retorno;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "Atenção!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return "";
            }
        }
        public string TesteFimAFimHomologacao(string codigoDeAtivacao, string xmlDadosVenda)
        {
            try
            {
                var pos = TesteFimAFim(GetRandomNumber(1, 999999), codigoDeAtivacao, xmlDadosVenda);
                var retorno = Marshal.PtrToStringAnsi(pos);
                return retorno;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "Atenção!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return "";
            }
        }
        public string CancelarCupom(string codigoDeAtivacao, string chave, string xmlDadosVenda)
        {
            try
            {
                // Order matters: stripping encoding="utf-8" first reduces <?xml version="1.0"
                // encoding="utf-8"?> to <?xml version="1.0" ?>, which the second Replace removes.
                // Other spellings of the declaration are left in place.
                var xmlDadosVenda1 = xmlDadosVenda.Replace("encoding=\"utf-8\"", "").Replace("<?xml version=\"1.0\" ?>", "");
                // The key is prefixed with "CFe", so "123" becomes "CFe123".
                var pos = CancelarUltimaVenda(GetRandomNumber(1, 999999), codigoDeAtivacao, "CFe" + chave, xmlDadosVenda1);
                var retorno = Marshal.PtrToStringAnsi(pos);
                return retorno;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "Atenção!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return "";
            }
        }
        public string ConsultaSessao(string codigoDeAtivacao, int nSessao)
        {
            try
            {
                // The random first argument is this call's own session; nSessao is the earlier
                // session number being queried.
                var pos = ConsultarNumeroSessao(GetRandomNumber(1, 999999), codigoDeAtivacao, nSessao);
                var retorno = Marshal.PtrToStringAnsi(pos);
                return retorno;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "Atenção!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return "";
            }
        }
        public string ExtrairLogsSat(string codigoDeAtivacao)
        {
            try
            {
                // Calls the ExactSpelling-bound export. The reply follows the same
                // null-versus-empty rules as EnviarDados.
                var pos = ExtrairLogs(GetRandomNumber(1, 999999), codigoDeAtivacao);
                var retorno = Marshal.PtrToStringAnsi(pos);
                return retorno;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "Atenção!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return "";
            }
        }

        /// <summary>
        /// Static and shared across instances. Random is not thread-safe, so draws are serialized
        /// on syncLock.
        /// </summary>
        private static readonly Random getrandom = new Random();
        private static readonly object syncLock = new object();
        public static int GetRandomNumber(int min, int max)
        {
            lock (syncLock)
            { // synchronize
                // Next excludes its upper bound, so (1, 999999) gives values from 1 to 999998.
                return getrandom.Next(min, max);
            }
        }
    }
}
