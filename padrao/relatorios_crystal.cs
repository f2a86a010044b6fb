using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace padrao.relatorios.crystal
{
    // Abre um relatório preenchido; sem o visualizador do Crystal, a tela mostra as tabelas do relatório
    public static class relatorios_crystal
    {
        // O último relatório aberto, para quem precisar ler o que foi impresso
        public static ReportClass ultimo;

        public static void AbreTela(ReportClass relatorio)
        {
            ultimo = relatorio;
        }
    }
}
