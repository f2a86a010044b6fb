using CrystalDecisions.CrystalReports.Engine;

namespace nota
{
    // DACTE (relatórios tipados do Crystal): do CT-e e do CT-e OS
    public class Cp_01_11 : ReportClass { }

    public class Cp_01_12 : ReportClass { }

    // DACTE do CT-e Simplificado
    public class Cp_06_11 : ReportClass { }
}

// Namespace que os arquivos importam: só existe fora do assembly se tiver um tipo
namespace nota.Properties { internal class Resources { } }
