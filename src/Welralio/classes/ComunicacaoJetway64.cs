/*
 * Binds a native SAT library's exports with StdCall and wraps each one in an instance method
 * returning text. Every call gets a new random session number from a static, lock-guarded Random
 * owned by this class, then copies the returned pointer as an ANSI string. TestarSAT runs the SAT
 * query and the operational-status query in turn and builds a labeled report from selected
 * pipe-separated fields. The remaining wrappers catch any exception, show a modal error and return
 * "".
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Welralio.classes
{
    public class ComunicacaoJetway64
    {
        /// <summary>
        /// The DLL's bitness has to match the running process, or loading fails with
        /// BadImageFormatException on the first call.
        /// </summary>
        [DllImport("cfe\\SAT\\DLL\\Jetway\\JS1000\\SAT64.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ConsultarSAT(int nSessionRandom);


        [DllImport("cfe\\SAT\\DLL\\Jetway\\JS1000\\SAT64.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ConsultarStatusOperacional(
                                          int nSessionRandom, string codigo_ativacao);


        [DllImport("cfe\\SAT\\DLL\\Jetway\\JS1000\\SAT64.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string xmlDadosVenda);


        [DllImport("cfe\\SAT\\DLL\\Jetway\\JS1000\\SAT64.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr TesteFimAFim(int numeroSessao, string codigoDeAtivacao, string xmlDadosVenda);


        [DllImport("cfe\\SAT\\DLL\\Jetway\\JS1000\\SAT64.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr CancelarUltimaVenda(int numeroSessao, string codigoDeAtivacao, string chave, string xmlDadosVenda);


        [DllImport("cfe\\SAT\\DLL\\Jetway\\JS1000\\SAT64.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ConsultarNumeroSessao(int numeroSessao, string codigoDeAtivacao, int cNumeroDeSessao);


        [DllImport("cfe\\SAT\\DLL\\Jetway\\JS1000\\SAT64.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ExtrairLogs(int numeroSessao, string codigoDeAtivacao);


        /// <summary>
        /// Runs the two queries one after the other; an exception from either leaves this method,
        /// because nothing here catches it.
        /// </summary>
        public string TestarSAT(string codigo_ativacao)
        {
            List<string> lista = new List<string>();

            //Consultar SAT
            IntPtr ptrStringConsulta = ConsultarSAT(GetRandomNumber(1, 999999));
            // Null from a zero pointer is replaced with "", so Split returns one empty element
            // rather than throwing.
            string[] retorno = (Marshal.PtrToStringAnsi(ptrStringConsulta) ?? "").Split('|');
            // For "r|s|t" the report shows "t"; for "r|s", "s"; and for plain "r", "r".
            if (retorno.Length > 2)
                lista.Add("Consulta ao SAT: " + retorno[2]);
            else if (retorno.Length == 1)
                lista.Add("Consulta ao SAT: " + retorno[0]);
            else
                lista.Add("Consulta ao SAT: " + retorno[1]);

            //Consultar Status Operacional
            IntPtr ptrStringUltimaSessao = ConsultarStatusOperacional(GetRandomNumber(1, 999999), codigo_ativacao);
            string[] retornoStatus = (Marshal.PtrToStringAnsi(ptrStringUltimaSessao) ?? "").Split('|');

            // Applies the same three-way field choice to the status reply.
            if (retornoStatus.Length > 2)
                lista.Add("Funcionamento do SAT: " + retornoStatus[2]);
            else if (retornoStatus.Length == 1)
                lista.Add("Funcionamento do SAT: " + retornoStatus[0]);
            else
                lista.Add("Funcionamento do SAT: " + retornoStatus[1]);

            // Adds every field of the first query, one per line, under the "Geral" label.
            lista.Add("Geral: " + string.Join("\n", retorno));

            return string.Join("\n", lista);
        }
        

        public string EnviarDados(string codigoDeAtivacao, string xmlDadosVenda)
        {
            try
            {
                //Enviar Dados Venda SAT
                IntPtr ptrString = EnviarDadosVenda(GetRandomNumber(1, 999999), codigoDeAtivacao, xmlDadosVenda);   
                // Returns null if the library handed back a zero pointer; "" comes only from the
                // catch below.
                string retorno = Marshal.PtrToStringAnsi(ptrString);
                return retorno;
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
                // The test export receives the XML exactly as given.
                IntPtr ptrString = TesteFimAFim(GetRandomNumber(1, 999999), codigoDeAtivacao, xmlDadosVenda);
                string retorno = Marshal.PtrToStringAnsi(ptrString);
                return retorno;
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
                // After the first Replace, the declaration `<?xml version="1.0"
                // encoding="utf-8"?>` reads `<?xml version="1.0" ?>`, which the second Replace
                // then removes. Both are exact, case-sensitive matches.
                var dadosVenda = xmlDadosVenda.Replace("encoding=\"utf-8\"", "").Replace("<?xml version=\"1.0\" ?>", "");

                // The native call gets "CFe" plus the key, for example "CFe321" for "321".
                IntPtr ptrString = CancelarUltimaVenda(GetRandomNumber(1, 999999), codigoDeAtivacao, "CFe"+chave, dadosVenda);
                string retorno = Marshal.PtrToStringAnsi(ptrString);
                return retorno;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }
       
        
        public string ConsultaSessao( string codigoDeAtivacao, int nSessao)
        {
            try
            {
                // The random number tags this request; nSessao is the prior session whose result
                // is wanted.
                IntPtr ptrString = ConsultarNumeroSessao(GetRandomNumber(1, 999999), codigoDeAtivacao, nSessao);
                string retorno = Marshal.PtrToStringAnsi(ptrString);
                return retorno;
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
                IntPtr ptrString = ExtrairLogs(GetRandomNumber(1, 999999), codigoDeAtivacao);
                string retorno = Marshal.PtrToStringAnsi(ptrString);
                return retorno;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }
      
        #region CLASS RandomNumber

        private static readonly Random getrandom = new Random();
        private static readonly object syncLock = new object();
        /// <summary>
        /// The lock keeps concurrent callers from using Random at the same time. Next's max is
        /// exclusive, so values run from 1 to 999998.
        /// </summary>
        public static int GetRandomNumber(int min, int max)
        {
            lock (syncLock)
            {
                return getrandom.Next(min, max);
            }
        }
        #endregion
    }
}
