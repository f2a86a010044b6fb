using System.Globalization;
using System.Threading;
using Welralio;

namespace Welralio.Tests
{
    // Prepara cada teste como o programa: cultura pt-BR e a janela principal em Ge_00_00.welralio
    public static class Ambiente
    {
        public static void Preparar()
        {
            var ptBR = new CultureInfo("pt-BR");
            Thread.CurrentThread.CurrentCulture = ptBR;
            Thread.CurrentThread.CurrentUICulture = ptBR;
            if (Ge_00_00.welralio == null) Ge_00_00.welralio = new Ge_00_00();
        }
    }
}
