using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace padrao.relatorios.crystal
{
    // Abre um relatório preenchido. Substituto do visualizador do Crystal (um renderizador, não refeito): não mostra nada,
    // guarda o relatório para quem precisar ler o que seria impresso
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
