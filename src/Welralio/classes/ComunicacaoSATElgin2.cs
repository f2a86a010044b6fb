/*
 * Exposes the exports of a SAT library at a relative DLL path as instance methods that return the
 * library's text replies. Every call goes the same way: take a fresh session number from the
 * class's shared generator under a lock, call the native function, then copy the returned ANSI
 * pointer into a managed string. TestarSAT runs the device query and then the operational status
 * query. It reduces each pipe-delimited reply to a labelled line and puts any exception into the
 * same text. All other wrappers report failures with a message box and return an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Welralio.classes
{
    public class ComunicacaoSATElgin2
    {
        

        /// <summary>
        /// Only an int is passed here, so no CharSet is needed. The reply pointer is turned into
        /// text by the callers through Marshal.PtrToStringAnsi and is not freed afterwards.
        /// </summary>
        [DllImport("cfe\\SAT\\DLL\\ELGIN\\SATLinker2\\dllsat.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ConsultarSAT(int nSessionRandom);

        [DllImport("cfe\\SAT\\DLL\\ELGIN\\SATLinker2\\dllsat.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ConsultarStatusOperacional(int nSessionRandom, string codigo_ativacao);

        /// <summary>
        /// This path differs from the two above only in letter case, which the Windows file system
        /// ignores.
        /// </summary>
        [DllImport("cfe\\SAT\\DLL\\ELGIN\\SatLinker2\\dllsat.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string xmlDadosVenda);

        [DllImport("cfe\\SAT\\DLL\\ELGIN\\SatLinker2\\dllsat.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr TesteFimAFim(int numeroSessao, string codigoDeAtivacao, string xmlDadosVenda);

        /// <summary>
        /// Takes two session numbers' worth of context: the call's own session number, the
        /// activation code, the prefixed key of the sale to cancel, and the cancellation XML.
        /// </summary>
        [DllImport("cfe\\SAT\\DLL\\ELGIN\\SatLinker2\\dllsat.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr CancelarUltimaVenda(int numeroSessao, string codigoDeAtivacao, string chave, string xmlDadosVenda);

        [DllImport("cfe\\SAT\\DLL\\ELGIN\\SatLinker2\\dllsat.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoDeAtivacao, int cNumeroDeSessao);

        [DllImport("cfe\\SAT\\DLL\\ELGIN\\SatLinker2\\dllsat.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ExtrairLogs(int numeroSessao, string codigoDeAtivacao);
        

        /// <summary>
        /// Returns "\n"-joined lines. Two lines appear on success; fewer appear if an exception
        /// cuts the sequence short.
        /// </summary>
        public string TestarSAT(string codigo_ativacao)
        {
            List<string> retorno = new List<string>();
            try
            {
                string resultado = Marshal.PtrToStringAnsi(ConsultarSAT(classes.ComunicacaoSATElgin2.GetRandomNumber(1, 999999)));
                string[] sep = resultado.Split(new char[] { '|' });
                // The field shown depends on how many '|' pieces the reply has. Three or more use
                // index 2, so "10|08000|SAT em operação" shows "SAT em operação". One piece,
                // meaning no pipe at all, is shown as is. Exactly two pieces show index 1.
                if (sep.Length > 2)
                    retorno.Add("Consulta ao SAT: " + sep[2]);
                else if (sep.Length == 1)
                    retorno.Add("Consulta ao SAT: " + sep[0]);
                else
                    retorno.Add("Consulta ao SAT: " + sep[1]);

                // Gets its own session number; the activation code goes only to this second query.
                resultado = Marshal.PtrToStringAnsi(ConsultarStatusOperacional(classes.ComunicacaoSATElgin2.GetRandomNumber(1, 999999), codigo_ativacao));
                sep = resultado.Split(new char[] { '|' });
                if (sep.Length > 2)
                    retorno.Add("Funcionamento do SAT: " + sep[2]);
                else if (sep.Length == 1)
                    retorno.Add("Consulta ao SAT: " + sep[0]);
                else
                    retorno.Add("Funcionamento do SAT: " + sep[1]);
            }catch(Exception ex )
            {
                // Catches anything, including DllNotFoundException, EntryPointNotFoundException
                // and a null reply reaching Split, and shows it as a report line instead of
                // throwing.
                retorno.Add(ex.Message);
            }
            return string.Join("\n", retorno);

        }

        /// <summary>
        /// Returns whatever the library answered, unparsed; an empty string means an exception was
        /// caught here.
        /// </summary>
        public string EnviarDados(string codigoDeAtivacao, string xmlDadosVenda)
        {
            try
            {
                IntPtr nn = EnviarDadosVenda(classes.ComunicacaoSATElgin2.GetRandomNumber(1, 999999), codigoDeAtivacao, xmlDadosVenda);
                string valor_retorno = Marshal.PtrToStringAnsi(nn);
                return valor_retorno;
            }
            catch (Exception ex)
            {
                // MessageBox.Show needs a UI thread and blocks until the user closes the dialog.
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return "";
            }
        }

        public string TesteFimAFimHomologacao(string codigoDeAtivacao, string xmlDadosVenda)
        {
            try
            {
                // Passes the test XML without changes. Unlike CancelarCupom, it does not strip the
                // XML declaration.
                IntPtr nn = TesteFimAFim(classes.ComunicacaoSATElgin2.GetRandomNumber(1, 999999), codigoDeAtivacao, xmlDadosVenda);
                string valor_retorno = Marshal.PtrToStringAnsi(nn);
                return valor_retorno;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return "";
            }
        }

        public string CancelarCupom(string codigoDeAtivacao, string chave, string xmlDadosVenda)
        {
            try
            {
                // Replace order matters. Removing `encoding="utf-8"` first turns `<?xml
                // version="1.0" encoding="utf-8"?>` into `<?xml version="1.0" ?>`, which the
                // second call can then match exactly. Other spellings of the declaration pass
                // through unchanged. A null argument throws and ends in the dialog below.
                string txt = xmlDadosVenda.Replace("encoding=\"utf-8\"", "").Replace("<?xml version=\"1.0\" ?>", "");
                // The key gets a "CFe" prefix before it is passed.
                IntPtr nn = CancelarUltimaVenda(classes.ComunicacaoSATElgin2.GetRandomNumber(1, 999999), codigoDeAtivacao, "CFe" + chave, txt);
                string valor_retorno = Marshal.PtrToStringAnsi(nn);
                return valor_retorno;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return "";
            }
        }

        public string ConsultaSessao(string codigoDeAtivacao, int nSessao)
        {
            try
            {
                // Looks up the earlier session nSessao; the random number is used only as the
                // session of this lookup call.
                IntPtr nn = ConsultarNumeroSessao(classes.ComunicacaoSATElgin2.GetRandomNumber(1, 999999), codigoDeAtivacao, nSessao);
                string valor_retorno = Marshal.PtrToStringAnsi(nn);
                return valor_retorno;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return "";
            }
        }

        public string ExtrairLogsSat(string codigoDeAtivacao)
        {
            try
            {
                // The whole log comes back as a single string.
                IntPtr nn = ExtrairLogs(classes.ComunicacaoSATElgin2.GetRandomNumber(1, 999999), codigoDeAtivacao);
                string valor_retorno = Marshal.PtrToStringAnsi(nn);
                return valor_retorno;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return "";
            }
        }

        /// <summary>
        /// Created once for the class and shared by every wrapper, so calls close together don't
        /// build new generators that could repeat values.
        /// </summary>
        private static readonly Random getrandom = new Random();
        private static readonly object syncLock = new object();

        /// <summary>
        /// The upper bound is exclusive: (1, 999999) yields 1 through 999998. Locking serialises
        /// access because Random is not safe to use from several threads at once. If max is below
        /// min, Next throws ArgumentOutOfRangeException.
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
