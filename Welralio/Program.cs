using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace Welralio
{
    static class Program
    {
        // Início do programa: a janela principal (Ge_00_00) abre o login no seu Load
        [STAThread]
        static void Main()
        {
            CultureInfo ptBR = new CultureInfo("pt-BR");
            Thread.CurrentThread.CurrentCulture = ptBR;
            Thread.CurrentThread.CurrentUICulture = ptBR;
            CultureInfo.DefaultThreadCurrentCulture = ptBR;
            CultureInfo.DefaultThreadCurrentUICulture = ptBR;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Ge_00_00 principal = new Ge_00_00();
            // Mono: Application.Exit fecha as janelas, mas os laços de mensagens abertos não terminam e o login e a janela
            // principal, já fechados, ainda são mostrados (ObjectDisposedException): terminados os handlers, o programa termina, como no .NET
            principal.Disposed += (s, e) =>
            {
                Application.Idle += (s2, e2) => Environment.Exit(0);
                Application.ThreadException += (s2, e2) => Environment.Exit(0);
            };
            try { Application.Run(principal); } catch (ObjectDisposedException) when (principal.IsDisposed) { }
        }
    }
}
