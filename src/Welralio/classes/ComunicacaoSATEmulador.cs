/*
 * Wraps a native library loaded from a relative path through P/Invoke, and gives it the same
 * string-returning method shape the routing class calls on every driver. Each wrapper draws a
 * session number in 1–999998 from one shared, lock-guarded Random, passes it with the activation
 * code and any other arguments, and reads the returned pointer with PtrToStringAnsi. Every wrapper
 * except TestarSAT catches exceptions, shows an error dialog and returns an empty string.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Welralio.classes;
using System.Collections.Generic;

namespace Welralio.classes
{
    public class ComunicacaoSATEmulador
    {
        /// <summary>
        /// Cdecl with ANSI string marshalling sends strings as null-terminated ANSI text. The
        /// library is bound on the first call, so a missing file surfaces as a DllNotFoundException
        /// inside whichever wrapper calls first.
        /// </summary>
        [DllImport("cfe\\SAT\\DLL\\EMULADOR\\SAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConsultarSAT(int nSessionRandom);

        [DllImport("cfe\\SAT\\DLL\\EMULADOR\\SAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConsultarStatusOperacional(int nSessionRandom, String codigo_ativacao);

        [DllImport("cfe\\SAT\\DLL\\EMULADOR\\SAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr EnviarDadosVenda([MarshalAs(UnmanagedType.I4)] int numeroSessao,
                                               [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao,
                                               [MarshalAs(UnmanagedType.LPStr)] string xmlDadosVenda);

        [DllImport("cfe\\SAT\\DLL\\EMULADOR\\SAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr TesteFimAFim([MarshalAs(UnmanagedType.I4)] int numeroSessao,
                                       [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao,
                                       [MarshalAs(UnmanagedType.LPStr)] string xmlDadosVenda);

        [DllImport("cfe\\SAT\\DLL\\EMULADOR\\SAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CancelarUltimaVenda([MarshalAs(UnmanagedType.I4)] int numeroSessao,
                                              [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao,
                                              [MarshalAs(UnmanagedType.LPStr)] string chave,
                                              [MarshalAs(UnmanagedType.LPStr)] string xmlDadosVenda);

        [DllImport("cfe\\SAT\\DLL\\EMULADOR\\SAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConsultarNumeroSessao([MarshalAs(UnmanagedType.I4)] int numeroSessao,
                                                 [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao,
                                                 [MarshalAs(UnmanagedType.I4)] int cNumeroDeSessao);
        [DllImport("cfe\\SAT\\DLL\\EMULADOR\\SAT.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ExtrairLogs([MarshalAs(UnmanagedType.I4)] int numeroSessao,
                                                 [MarshalAs(UnmanagedType.LPStr)] string codigoDeAtivacao);

        /// <summary>
        /// Makes two native queries, each with its own random session number, and keeps only the
        /// third '|'-separated field of each reply. For a reply "a|b|c|d" the first line becomes
        /// "Consulta ao SAT: c". There is no try/catch, so a null reply or one with fewer than
        /// three fields throws to the caller.
        /// </summary>
        public string TestarSAT(string codigo_ativacao)
        {
            List<string> respotas = new List<string>();

            IntPtr resultConsultaSessao = ConsultarSAT(GetRandomNumber(1, 999999));
            respotas.Add("Consulta ao SAT: " + Marshal.PtrToStringAnsi(resultConsultaSessao).Split('|')[2]);

            IntPtr resultStatusOperacional = ConsultarStatusOperacional(GetRandomNumber(1, 999999), codigo_ativacao);
            respotas.Add("Funcionamento do SAT: " + Marshal.PtrToStringAnsi(resultStatusOperacional).Split('|')[2]);

            // The two lines are joined with "\n", not Environment.NewLine.
            return String.Join("\n", respotas);
        }
        public string EnviarDados(string codigoDeAtivacao, string xmlDadosVenda)
        {
            try
            {
                IntPtr result = EnviarDadosVenda(GetRandomNumber(1, 999999), codigoDeAtivacao, xmlDadosVenda);

                string resultAfterReading = Marshal.PtrToStringAnsi(result);
                return resultAfterReading;
            }
            catch (Exception e)
            {
                // The dialog blocks the calling thread until it is closed. The empty string
                // returned afterwards is the only failure signal the caller receives.
                MessageBox.Show(e.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }
        public string TesteFimAFimHomologacao(string codigoDeAtivacao, string xmlDadosVenda)
        {
            try
            {
                IntPtr result = TesteFimAFim(GetRandomNumber(1, 999999), codigoDeAtivacao, xmlDadosVenda);

                string resultAfterReading = Marshal.PtrToStringAnsi(result);
                return resultAfterReading;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }
        public string CancelarCupom(string codigoDeAtivacao, string chave, string xmlDadosVenda)
        {

            try
            {
                // Both replacements match exact text. For <?xml version="1.0" encoding="utf-8"?>,
                // the first Replace leaves <?xml version="1.0" ?> and the second removes it
                // entirely. Single quotes or "UTF-8" in uppercase leave the declaration in place.
                string xmlDadosSemUTF8 = xmlDadosVenda.Replace("encoding=\"utf-8\"", "").Replace("<?xml version=\"1.0\" ?>", "");

                // The native call receives the key with CFe prepended, so a key "123" is sent as
                // "CFe123".
                IntPtr result = CancelarUltimaVenda(GetRandomNumber(1, 999999), codigoDeAtivacao, "CFe" + chave, xmlDadosSemUTF8);

                string resultAfterReading = Marshal.PtrToStringAnsi(result);
                return resultAfterReading;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }
        public string ConsultaSessao(string codigoDeAtivacao, int nSessao)
        {
            try
            {
                // The first argument is this call's own new session number; nSessao is the earlier
                // session being looked up.
                IntPtr result = ConsultarNumeroSessao(GetRandomNumber(1, 999999), codigoDeAtivacao, nSessao);
                string resultAfterReading = Marshal.PtrToStringAnsi(result);
                return resultAfterReading;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        public string ExtrairLogsSat(string codigoDeAtivacao)
        {
            try
            {
                IntPtr result = ExtrairLogs(GetRandomNumber(1, 999999), codigoDeAtivacao);
                string resultAfterReading = Marshal.PtrToStringAnsi(result);
                return resultAfterReading;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        /// <summary>
        /// A single shared instance avoids the repeated values that separate Random objects,
        /// created in quick succession, can produce from time-based seeds.
        /// </summary>
        private static readonly Random getrandom = new Random();
        private static readonly object syncLock = new object();
        /// <summary>
        /// Returns a value from min up to max - 1, because Random.Next excludes its upper bound;
        /// with (1, 999999) the result lies in 1–999998. The lock is needed because Random is not
        /// thread-safe, and concurrent calls could corrupt its state.
        /// </summary>
        public static int GetRandomNumber(int min, int max)
        {
            lock (syncLock)
            { // synchronize
                return getrandom.Next(min, max);
            }
        }
    }
}
