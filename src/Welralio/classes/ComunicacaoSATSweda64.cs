/*
 * Wraps the native SAT library in cfe\SAT\DLL\SWEDA\SS-1000 for 64-bit use, offering sale
 * submission, the end-to-end test, cancellation of the last sale and a two-query device check.
 * Every call gets a fresh session number from a class-wide Random behind a lock, goes through one
 * cdecl export, and has its ANSI reply copied into a managed string. Failures are turned into
 * text: TestarSAT appends the exception message to its report, while the other methods show a
 * modal box and return "".
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Welralio.classes
{
    public class ComunicacaoSATSweda64
    {
        /// <summary>
        /// The 64-bit DLL is declared with cdecl and ANSI strings, and the returned pointer is
        /// read, never freed, by this class.
        /// </summary>
        [DllImport(@"cfe\SAT\DLL\SWEDA\SS-1000\SATDLL_1_0_6_64_bits.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "EnviarDadosVenda")]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string xmlDadosVenda);

        [DllImport(@"cfe\SAT\DLL\SWEDA\SS-1000\SATDLL_1_0_6_64_bits.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "ConsultarStatusOperacional")]
        public static extern IntPtr ConsultarStatusOperacional(int nSessionRandom, string codigo_ativacao);

        [DllImport(@"cfe\SAT\DLL\SWEDA\SS-1000\SATDLL_1_0_6_64_bits.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "ConsultarSAT")]
        public static extern IntPtr ConsultarSAT(int nSessionRandom);

        [DllImport(@"cfe\SAT\DLL\SWEDA\SS-1000\SATDLL_1_0_6_64_bits.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "TesteFimAFim")]
        public static extern IntPtr TesteFimAFim(int numeroSessao, string codigoDeAtivacao, string xmlDadosVenda);

        [DllImport(@"cfe\SAT\DLL\SWEDA\SS-1000\SATDLL_1_0_6_64_bits.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "CancelarUltimaVenda")]
        public static extern IntPtr CancelarUltimaVenda(int numeroSessao, string codigoDeAtivacao, string chave, string xmlDadosVenda);

        /// <summary>
        /// The report has one line per successful query; an exception stops the sequence and adds
        /// its message as the final line.
        /// </summary>
        public string TestarSAT(string codigo_ativacao)
        {
            List<string> items = new List<string>();
            try
            {

                IntPtr retornos = ConsultarSAT(GetRandomNumber(1, 999999));
                // A null reply makes this Split throw into the catch. Three or more fields show
                // the third ("a|b|c" gives "c"), two show the second, and text without '|' is
                // shown whole.
                string[] res = Marshal.PtrToStringAnsi(retornos).Split('|');
                if (res.Length > 2)
                    items.Add("Consulta ao SAT: " + res[2]);
                else if (res.Length == 1)
                    items.Add("Consulta ao SAT: " + res[0]);
                else
                    items.Add("Consulta ao SAT: " + res[1]);


                // Draws its own session number and applies the same selection to the status reply.
                IntPtr retornos2 = ConsultarStatusOperacional(GetRandomNumber(1, 999999), codigo_ativacao);
                res = Marshal.PtrToStringAnsi(retornos2).Split('|');
                if (res.Length > 2)
                    items.Add("Funcionamento do SAT: " + res[2]);
                else if (res.Length == 1)
                    items.Add("Consulta ao SAT: " + res[0]);
                else
                    items.Add("Funcionamento do SAT: " + res[1]);
            }
            catch (Exception ex)
            {
                items.Add(ex.Message);
            }

            return String.Join("\n", items);
        }

        public string EnviarDados(string codigoDeAtivacao, string xmlDadosVenda)
        {
            try
            {
                // The reply is handed back as is; "" instead means an exception occurred and was
                // already shown.
                IntPtr retornos = EnviarDadosVenda(GetRandomNumber(1, 999999), codigoDeAtivacao, xmlDadosVenda);
                string res = Marshal.PtrToStringAnsi(retornos);
                return res;
            }
            catch (Exception exi)
            {
                MessageBox.Show(exi.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return "";
            }
        }

        public string TesteFimAFimHomologacao(string codigoDeAtivacao, string xmlDadosVenda)
        {
            try
            {
                // Uses the end-to-end test export with the XML unchanged.
                IntPtr retornos = TesteFimAFim(GetRandomNumber(1, 999999), codigoDeAtivacao, xmlDadosVenda);
                string res = Marshal.PtrToStringAnsi(retornos);
                return res;
            }
            catch (Exception exi)
            {
                MessageBox.Show(exi.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return "";
            }
        }

        public string CancelarCupom(string codigoDeAtivacao, string chave, string xmlDadosVenda)
        {
            try
            {
                // Removing 'encoding="utf-8"' first turns the usual declaration into '<?xml
                // version="1.0" ?>', so the second Replace can then delete it. Both patterns are
                // exact and case-sensitive.
                string xml = xmlDadosVenda.Replace("encoding=\"utf-8\"", "")
                                          .Replace("<?xml version=\"1.0\" ?>", "");
                
                // The key goes out with "CFe" prepended, so callers pass it bare.
                IntPtr retornos = CancelarUltimaVenda(GetRandomNumber(1, 999999), codigoDeAtivacao, "CFe" + chave, xml);
                string res = Marshal.PtrToStringAnsi(retornos);
                return res;
            }
            catch (Exception exi)
            {
                MessageBox.Show(exi.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return "";
            }
        }

        /// <summary>
        /// Shared across instances; access goes through the lock because Random is not safe for
        /// concurrent use.
        /// </summary>
        private static readonly Random getrandom = new Random();
        private static readonly object syncLock = new object();

        /// <summary>
        /// Next's upper bound is exclusive, so session numbers here are 1 through 999998.
        /// </summary>
        public static int GetRandomNumber(int min, int max)
        {
            lock (syncLock)
            {
                return getrandom.Next(min, max);
            }
        }
    }
}
