/*
 * Wraps a native SAT fiscal library through P/Invoke in four classes, one for each combination of
 * device folder and process bitness. Each class loads its DLL from a relative path. Each public
 * method draws a random session number from that class's GetRandomNumber, passes it to a native
 * export along with the activation code and any XML, and copies the returned ANSI C string into a
 * managed string. TestarSAT chains two calls, a device query and then an operational-status query,
 * and picks one field from each pipe-delimited reply to build a short text report. The other
 * methods return the raw reply, or show an error box and return "" when an exception is caught.
 * Apart from the per-class Random and its lock, no state survives between calls, so the methods
 * can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Welralio.classes
{
    /// <summary>
    /// Talks to the 32-bit library in the first model folder through StdCall exports, so it can
    /// only load in a 32-bit process. Its instance methods hold no state, so one instance can be
    /// reused or new ones created freely.
    /// </summary>
    public class ComunicacaoSATBematech32
    {
        /// <summary>
        /// One generator for the whole class, so every instance draws from the same sequence
        /// instead of each starting its own.
        /// </summary>
        private static readonly Random getrandom = new Random();
        /// <summary>
        /// Guards getrandom, because Random is not thread-safe and concurrent Next calls can
        /// corrupt its internal state.
        /// </summary>
        private static readonly object syncLock = new object();

        /// <summary>
        /// Each extern binds a native export of the same name. String arguments are marshalled as
        /// ANSI by default, and each function returns a pointer to a reply string that callers copy
        /// at once with Marshal.PtrToStringAnsi. The pointer is not released here.
        /// </summary>
        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-1000 FI\BemaSAT32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ConsultarSAT(int nSessionRandom);

        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-1000 FI\BemaSAT32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ConsultarStatusOperacional(int nSessionRandom, string codigo_ativacao);

        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-1000 FI\BemaSAT32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string xmlDadosVenda);

        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-1000 FI\BemaSAT32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr TesteFimAFim(int numeroSessao, string codigoDeAtivacao, string xmlDadosVenda);

        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-1000 FI\BemaSAT32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr CancelarUltimaVenda(int numeroSessao, string codigoDeAtivacao, string chave, string xmlDadosVenda);

        /// <summary>
        /// The first int is this call's own session number; the last int is the earlier session
        /// whose outcome is being asked about.
        /// </summary>
        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-1000 FI\BemaSAT32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoDeAtivacao, int cNumeroDeSessao);

        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-1000 FI\BemaSAT32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ExtrairLogs(int numeroSessao, string codigoDeAtivacao);


        /// <summary>
        /// Returns a report of up to two lines, one from ConsultarSAT and one from
        /// ConsultarStatusOperacional, joined with '\n'. Exceptions never leave the method.
        /// </summary>
        public string TestarSAT(string codigo_ativacao)
        {
            List<string> lista = new List<string>();

            try
            {
                // The reply is split on '|'. For "a|b|c|d" the third field "c" is shown, for "a|b"
                // the second field "b", and for text with no pipe the whole text.
                IntPtr ptResult = ConsultarSAT(GetRandomNumber(1, 999999));
                // A null pointer makes PtrToStringAnsi return null, and Split then throws. The
                // catch below turns that into the report, and the status query never runs.
                var result = Marshal.PtrToStringAnsi(ptResult).Split('|');
                if (result.Length > 2)
                    lista.Add("Consulta ao SAT: " + result[2]);
                else
                {
                    if (result.Length == 1)
                        lista.Add("Consulta ao SAT: " + result[0]);
                    else
                        lista.Add("Consulta ao SAT: " + result[1]);
                }
                // Runs only if the first reply parsed. It draws a fresh session number and parses
                // the reply with the same field-count rules.
                IntPtr ptResult1 = ConsultarStatusOperacional(GetRandomNumber(1, 999999), codigo_ativacao);
                result = Marshal.PtrToStringAnsi(ptResult1).Split('|');
                if (result.Length > 2)
                    lista.Add("Funcionamento do SAT: " + result[2]);
                else
                {
                    if (result.Length == 1)
                        lista.Add("Consulta ao SAT: " + result[0]);
                    else
                        lista.Add("Funcionamento do SAT: " + result[1]);
                }
            }
            catch (Exception ex)
            {
                // Exceptions such as DllNotFoundException (DLL not found at the relative path) or
                // EntryPointNotFoundException become a report line. Any line already added stays
                // in front of it.
                lista.Add(ex.Message);
            }
            // After both queries succeed this yields two lines. After a failure it yields the
            // lines gathered so far plus the exception message.
            return String.Join("\n", lista);
        }

        /// <summary>
        /// Sends the sale XML unchanged. An empty string means an exception was caught and already
        /// shown to the user. A null result means the library returned a null pointer.
        /// </summary>
        public string EnviarDados(string codigoDeAtivacao, string xmlDadosVenda)
        {
            try
            {
                IntPtr ptResult = EnviarDadosVenda(GetRandomNumber(1, 999999), codigoDeAtivacao, xmlDadosVenda);
                var result = Marshal.PtrToStringAnsi(ptResult);
                return result;
            }
            catch (Exception ex)
            {
                // Shows a modal box on the calling thread, so this call path must allow UI. The
                // caller gets "" instead of the exception and cannot see the error text.
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        /// <summary>
        /// Same flow as EnviarDados, but through the end-to-end test export. The XML is passed
        /// without any changes.
        /// </summary>
        public string TesteFimAFimHomologacao(string codigoDeAtivacao, string xmlDadosVenda)
        {
            try
            {
                IntPtr ptResult = TesteFimAFim(GetRandomNumber(1, 999999), codigoDeAtivacao, xmlDadosVenda);
                var result = Marshal.PtrToStringAnsi(ptResult);
                return result;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        /// <summary>
        /// Strips the XML declaration, prefixes the key with "CFe", calls CancelarUltimaVenda and
        /// returns the raw reply. It returns "" after showing an error.
        /// </summary>
        public string CancelarCupom(string codigoDeAtivacao, string chave, string xmlDadosVenda)
        {
            try
            {
                // Trace: `<?xml version="1.0" encoding="utf-8"?>...` loses `encoding="utf-8"` and
                // becomes `<?xml version="1.0" ?>...`, which the second Replace then removes
                // exactly. Only lowercase "utf-8" with this spacing matches; other declarations
                // pass through unchanged. A null xmlDadosVenda throws here and lands in the catch.
                string xml = xmlDadosVenda.Replace("encoding=\"utf-8\"", "").Replace("<?xml version=\"1.0\" ?>", "");
                // Callers must pass the key without the "CFe" prefix, or the prefix ends up
                // doubled.
                IntPtr ptResult = CancelarUltimaVenda(GetRandomNumber(1, 999999), codigoDeAtivacao, "CFe" + chave, xml);
                var result = Marshal.PtrToStringAnsi(ptResult);
                return result;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        /// <summary>
        /// Asks the device about the earlier session nSessao, using a fresh random number as this
        /// call's own session. The reply is returned unparsed.
        /// </summary>
        public string ConsultaSessao(string codigoDeAtivacao, int nSessao)
        {
            try
            {
                IntPtr ptResult = ConsultarNumeroSessao(GetRandomNumber(1, 999999), codigoDeAtivacao, nSessao);
                var result = Marshal.PtrToStringAnsi(ptResult);
                return result;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        /// <summary>
        /// Requests the device logs for the activation code and returns the reply text unparsed, or
        /// "" after showing an error.
        /// </summary>
        public string ExtrairLogsSat(string codigoDeAtivacao)
        {
            try
            {
                IntPtr ptResult = ExtrairLogs(GetRandomNumber(1, 999999), codigoDeAtivacao);
                var result = Marshal.PtrToStringAnsi(ptResult);
                return result;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        /// <summary>
        /// Random.Next excludes the upper bound, so the result runs from min to max - 1. With (1,
        /// 999999), callers get 1 through 999998, and 0 and 999999 never occur.
        /// </summary>
        public static int GetRandomNumber(int min, int max)
        {
            // The lock is per class, so the four classes draw from independent generators. Two of
            // them can hand out the same number.
            lock (syncLock)
            {
                // synchronize
                return getrandom.Next(min, max);
            }
        }
    }

    //funciona somente em instaladores de 64bits
    public class ComunicacaoSATBematech64
    {
        /// <summary>
        /// A generator and lock separate from every other class's, so this class's session numbers
        /// can coincide with theirs.
        /// </summary>
        private static readonly Random getrandom = new Random();
        private static readonly object syncLock = new object();

        /// <summary>
        /// Declared Cdecl, while the other 64-bit class uses StdCall. A 64-bit Windows process has
        /// a single calling convention and ignores this setting. This DLL cannot load into a 32-bit
        /// process.
        /// </summary>
        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-1000 FI\BemaSAT64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConsultarSAT(int nSessionRandom);

        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-1000 FI\BemaSAT64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConsultarStatusOperacional(int nSessionRandom, string codigo_ativacao);

        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-1000 FI\BemaSAT64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string xmlDadosVenda);

        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-1000 FI\BemaSAT64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr TesteFimAFim(int numeroSessao, string codigoDeAtivacao, string xmlDadosVenda);

        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-1000 FI\BemaSAT64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CancelarUltimaVenda(int numeroSessao, string codigoDeAtivacao, string chave, string xmlDadosVenda);


        /// <summary>
        /// Builds the same two-line report as the 32-bit classes, but without try/catch. A missing
        /// DLL, a missing entry point or any other exception propagates to the caller instead of
        /// becoming report text.
        /// </summary>
        public string TestarSAT(string codigo_ativacao)
        {
            List<string> lista = new List<string>();


            IntPtr ptResult = ConsultarSAT(GetRandomNumber(1, 999999));
            // `?? ""` turns a null reply into an empty string. "".Split('|') gives a single empty
            // element, so the line reads "Consulta ao SAT: " with nothing after it instead of
            // throwing.
            var result = (Marshal.PtrToStringAnsi(ptResult) ?? "").Split('|');
            if (result.Length > 2)
                lista.Add("Consulta ao SAT: " + result[2]);
            else if (result.Length == 1)
                lista.Add("Consulta ao SAT: " + result[0]);
            else
                lista.Add("Consulta ao SAT: " + result[1]);
            // Because parsing here cannot throw on a null reply, the status query runs after the
            // first query unless the native call itself failed.
            IntPtr ptResult1 = ConsultarStatusOperacional(GetRandomNumber(1, 999999), codigo_ativacao);
            result = (Marshal.PtrToStringAnsi(ptResult1) ?? "").Split('|');
            if (result.Length > 2)
                lista.Add("Funcionamento do SAT: " + result[2]);
            else if (result.Length == 1)
                lista.Add("Funcionamento do SAT: " + result[0]);
            else
                lista.Add("Funcionamento do SAT: " + result[1]);

            // Two lines are always returned when both native calls complete, each carrying its own
            // label.
            return String.Join("\n", lista);
        }

        /// <summary>
        /// Returns the raw reply, null for a null pointer, or "" after a caught exception has been
        /// shown to the user.
        /// </summary>
        public string EnviarDados(string codigoDeAtivacao, string xmlDadosVenda)
        {
            try
            {
                IntPtr ptResult = EnviarDadosVenda(GetRandomNumber(1, 999999), codigoDeAtivacao, xmlDadosVenda);
                var result = Marshal.PtrToStringAnsi(ptResult);
                return result;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        /// <summary>
        /// Passes the XML unchanged to the end-to-end test export. Errors follow the same pattern
        /// as EnviarDados.
        /// </summary>
        public string TesteFimAFimHomologacao(string codigoDeAtivacao, string xmlDadosVenda)
        {
            try
            {
                IntPtr ptResult = TesteFimAFim(GetRandomNumber(1, 999999), codigoDeAtivacao, xmlDadosVenda);
                var result = Marshal.PtrToStringAnsi(ptResult);
                return result;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        /// <summary>
        /// Uses the same declaration stripping and "CFe" key prefix as the 32-bit class, so the
        /// same input rules apply.
        /// </summary>
        public string CancelarCupom(string codigoDeAtivacao, string chave, string xmlDadosVenda)
        {
            try
            {
                // Only the exact lowercase form is removed. For example, `<?xml version="1.0"
                // encoding="UTF-8"?>` passes through to the library.
                string xml = xmlDadosVenda.Replace("encoding=\"utf-8\"", "").Replace("<?xml version=\"1.0\" ?>", "");
                IntPtr ptResult = CancelarUltimaVenda(GetRandomNumber(1, 999999), codigoDeAtivacao, "CFe" + chave, xml);
                var result = Marshal.PtrToStringAnsi(ptResult);
                return result;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        /// <summary>
        /// Returns from 1 to 999998 for the (1, 999999) calls. The class-level lock serialises
        /// draws across threads.
        /// </summary>
        public static int GetRandomNumber(int min, int max)
        {
            lock (syncLock)
            {
                // synchronize
                return getrandom.Next(min, max);
            }
        }
    }

    #region RB-2000 SAT
    //FUNCIONA SOMENTE EM INSTALADORES DE 32 BITS
    public class ComunicacaoSAT2000Bematech32
    {
        /// <summary>
        /// A generator separate from the first two classes', so session numbers are not coordinated
        /// with them.
        /// </summary>
        private static readonly Random getrandom = new Random();
        /// <summary>
        /// Protects getrandom from concurrent Next calls made by different threads.
        /// </summary>
        private static readonly object syncLock = new object();

        /// <summary>
        /// Same exports and StdCall convention as the first class, loaded from the second model
        /// folder. This 32-bit DLL cannot be loaded by a 64-bit process.
        /// </summary>
        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-2000\BemaSAT32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ConsultarSAT(int nSessionRandom);

        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-2000\BemaSAT32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ConsultarStatusOperacional(int nSessionRandom, string codigo_ativacao);

        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-2000\BemaSAT32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string xmlDadosVenda);

        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-2000\BemaSAT32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr TesteFimAFim(int numeroSessao, string codigoDeAtivacao, string xmlDadosVenda);

        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-2000\BemaSAT32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr CancelarUltimaVenda(int numeroSessao, string codigoDeAtivacao, string chave, string xmlDadosVenda);

        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-2000\BemaSAT32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoDeAtivacao, int cNumeroDeSessao);

        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-2000\BemaSAT32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ExtrairLogs(int numeroSessao, string codigoDeAtivacao);


        /// <summary>
        /// Builds the same report as the first class: the third, second or only pipe field of each
        /// reply, joined with '\n'. Any exception is caught and added as text.
        /// </summary>
        public string TestarSAT(string codigo_ativacao)
        {
            List<string> lista = new List<string>();

            try
            {
                IntPtr ptResult = ConsultarSAT(GetRandomNumber(1, 999999));
                // A null reply throws on Split. The catch then records the message and skips the
                // status query.
                var result = Marshal.PtrToStringAnsi(ptResult).Split('|');
                if (result.Length > 2)
                    lista.Add("Consulta ao SAT: " + result[2]);
                else
                {
                    if (result.Length == 1)
                        lista.Add("Consulta ao SAT: " + result[0]);
                    else
                        lista.Add("Consulta ao SAT: " + result[1]);
                }
                // Reached only when the first reply parsed. It uses a new session number and the
                // caller's activation code.
                IntPtr ptResult1 = ConsultarStatusOperacional(GetRandomNumber(1, 999999), codigo_ativacao);
                result = Marshal.PtrToStringAnsi(ptResult1).Split('|');
                if (result.Length > 2)
                    lista.Add("Funcionamento do SAT: " + result[2]);
                else
                {
                    if (result.Length == 1)
                        lista.Add("Consulta ao SAT: " + result[0]);
                    else
                        lista.Add("Funcionamento do SAT: " + result[1]);
                }
            }
            catch (Exception ex)
            {
                // The message is appended after any line already added, so a partial report stays
                // visible.
                lista.Add(ex.Message);
            }
            return String.Join("\n", lista);
        }

        /// <summary>
        /// Returns the raw reply, null for a null pointer, or "" after an exception has been shown
        /// in a modal box.
        /// </summary>
        public string EnviarDados(string codigoDeAtivacao, string xmlDadosVenda)
        {
            try
            {
                IntPtr ptResult = EnviarDadosVenda(GetRandomNumber(1, 999999), codigoDeAtivacao, xmlDadosVenda);
                var result = Marshal.PtrToStringAnsi(ptResult);
                return result;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        public string TesteFimAFimHomologacao(string codigoDeAtivacao, string xmlDadosVenda)
        {
            try
            {
                // The end-to-end test export receives the same arguments as the sale export, and
                // the XML is not altered.
                IntPtr ptResult = TesteFimAFim(GetRandomNumber(1, 999999), codigoDeAtivacao, xmlDadosVenda);
                var result = Marshal.PtrToStringAnsi(ptResult);
                return result;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        public string CancelarCupom(string codigoDeAtivacao, string chave, string xmlDadosVenda)
        {
            try
            {
                // Trace: `<?xml version="1.0" encoding="utf-8"?>` becomes `<?xml version="1.0" ?>`
                // and then is removed entirely. Other spellings are left in place.
                string xml = xmlDadosVenda.Replace("encoding=\"utf-8\"", "").Replace("<?xml version=\"1.0\" ?>", "");
                // The key gets "CFe" prepended, so callers pass the bare key.
                IntPtr ptResult = CancelarUltimaVenda(GetRandomNumber(1, 999999), codigoDeAtivacao, "CFe" + chave, xml);
                var result = Marshal.PtrToStringAnsi(ptResult);
                return result;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        public string ConsultaSessao(string codigoDeAtivacao, int nSessao)
        {
            try
            {
                // nSessao is forwarded as the queried session, while the random number identifies
                // this call.
                IntPtr ptResult = ConsultarNumeroSessao(GetRandomNumber(1, 999999), codigoDeAtivacao, nSessao);
                var result = Marshal.PtrToStringAnsi(ptResult);
                return result;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        public string ExtrairLogsSat(string codigoDeAtivacao)
        {
            try
            {
                // Returns the log reply text unparsed.
                IntPtr ptResult = ExtrairLogs(GetRandomNumber(1, 999999), codigoDeAtivacao);
                var result = Marshal.PtrToStringAnsi(ptResult);
                return result;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        /// <summary>
        /// Range example: (1, 999999) yields 1 through 999998, because the upper bound is
        /// exclusive.
        /// </summary>
        public static int GetRandomNumber(int min, int max)
        {
            lock (syncLock)
            {
                // synchronize
                return getrandom.Next(min, max);
            }
        }
    }

    //funciona somente em instaladores de 64bits
    public class ComunicacaoSAT2000Bematech64
    {
        /// <summary>
        /// Per-class generator, independent of the other three classes.
        /// </summary>
        private static readonly Random getrandom = new Random();
        private static readonly object syncLock = new object();

        /// <summary>
        /// StdCall here has no effect in a 64-bit process, where Windows uses one calling
        /// convention, so these declarations behave the same as Cdecl ones.
        /// </summary>
        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-2000\BemaSAT64.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ConsultarSAT(int nSessionRandom);

        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-2000\BemaSAT64.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ConsultarStatusOperacional(int nSessionRandom, string codigo_ativacao);

        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-2000\BemaSAT64.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string xmlDadosVenda);

        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-2000\BemaSAT64.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr TesteFimAFim(int numeroSessao, string codigoDeAtivacao, string xmlDadosVenda);

        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-2000\BemaSAT64.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr CancelarUltimaVenda(int numeroSessao, string codigoDeAtivacao, string chave, string xmlDadosVenda);

        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-2000\BemaSAT64.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoDeAtivacao, int cNumeroDeSessao);

        [DllImport(@"cfe\SAT\DLL\BEMATECH\RB-2000\BemaSAT64.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ExtrairLogs(int numeroSessao, string codigoDeAtivacao);

        /// <summary>
        /// Unlike the other 64-bit class, this version wraps both queries in try/catch, so a null
        /// reply or a load failure becomes report text instead of an exception.
        /// </summary>
        public string TestarSAT(string codigo_ativacao)
        {
            List<string> lista = new List<string>();

            try
            {
                IntPtr ptResult = ConsultarSAT(GetRandomNumber(1, 999999));
                // A null pointer yields null, and Split throws here, which sends control straight
                // to the catch.
                var result = Marshal.PtrToStringAnsi(ptResult).Split('|');
                if (result.Length > 2)
                    lista.Add("Consulta ao SAT: " + result[2]);
                else
                {
                    if (result.Length == 1)
                        lista.Add("Consulta ao SAT: " + result[0]);
                    else
                        lista.Add("Consulta ao SAT: " + result[1]);
                }
                // Runs only after the first reply parsed. A second random session number is drawn.
                IntPtr ptResult1 = ConsultarStatusOperacional(GetRandomNumber(1, 999999), codigo_ativacao);
                result = Marshal.PtrToStringAnsi(ptResult1).Split('|');
                if (result.Length > 2)
                    lista.Add("Funcionamento do SAT: " + result[2]);
                else
                {
                    if (result.Length == 1)
                        lista.Add("Consulta ao SAT: " + result[0]);
                    else
                        lista.Add("Funcionamento do SAT: " + result[1]);
                }
            }
            catch (Exception ex)
            {
                // The exception message follows any line already gathered.
                lista.Add(ex.Message);
            }
            return String.Join("\n", lista);
        }

        /// <summary>
        /// Same contract as the other EnviarDados methods: raw reply, null for a null pointer, or
        /// "" after a shown error.
        /// </summary>
        public string EnviarDados(string codigoDeAtivacao, string xmlDadosVenda)
        {
            try
            {
                IntPtr ptResult = EnviarDadosVenda(GetRandomNumber(1, 999999), codigoDeAtivacao, xmlDadosVenda);
                var result = Marshal.PtrToStringAnsi(ptResult);
                return result;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        public string TesteFimAFimHomologacao(string codigoDeAtivacao, string xmlDadosVenda)
        {
            try
            {
                IntPtr ptResult = TesteFimAFim(GetRandomNumber(1, 999999), codigoDeAtivacao, xmlDadosVenda);
                var result = Marshal.PtrToStringAnsi(ptResult);
                return result;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        public string CancelarCupom(string codigoDeAtivacao, string chave, string xmlDadosVenda)
        {
            try
            {
                // Strips `encoding="utf-8"` and then the leftover `<?xml version="1.0" ?>`
                // declaration. A null XML throws and is reported in the catch.
                string xml = xmlDadosVenda.Replace("encoding=\"utf-8\"", "").Replace("<?xml version=\"1.0\" ?>", "");
                // Callers pass the key without "CFe", which is prepended here.
                IntPtr ptResult = CancelarUltimaVenda(GetRandomNumber(1, 999999), codigoDeAtivacao, "CFe" + chave, xml);
                var result = Marshal.PtrToStringAnsi(ptResult);
                return result;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        public string ConsultaSessao(string codigoDeAtivacao, int nSessao)
        {
            try
            {
                // Asks about session nSessao under a new random session number and returns the
                // reply unparsed.
                IntPtr ptResult = ConsultarNumeroSessao(GetRandomNumber(1, 999999), codigoDeAtivacao, nSessao);
                var result = Marshal.PtrToStringAnsi(ptResult);
                return result;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        public string ExtrairLogsSat(string codigoDeAtivacao)
        {
            try
            {
                // Returns the log reply as text, or "" after a shown exception.
                IntPtr ptResult = ExtrairLogs(GetRandomNumber(1, 999999), codigoDeAtivacao);
                var result = Marshal.PtrToStringAnsi(ptResult);
                return result;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }

        /// <summary>
        /// Draws 1 through 998 thousand-odd values below max under the class lock. For (1, 999999)
        /// that is 1 to 999998.
        /// </summary>
        public static int GetRandomNumber(int min, int max)
        {
            lock (syncLock)
            {
                // synchronize
                return getrandom.Next(min, max);
            }
        }
    }
    #endregion RB-2000 SAT
}
