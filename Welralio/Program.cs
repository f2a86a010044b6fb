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
            Application.Run(new Ge_00_00());
        }
    }
}
