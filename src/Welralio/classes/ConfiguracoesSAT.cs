/*
 * Plain holder for SAT-related settings, with string and bool auto-properties and no logic or
 * validation. A new instance has null strings and false flags until they are set.
 */
namespace Welralio.classes
{
    public class ConfiguracoesSAT
    {
        public string codigo_ativacao { get; set; }
        public string caixa_padrao { get; set; }
        public string dados_adicionais { get; set; }
        public string versaoSAT { get; set; }
        public string serieSAT { get; set; }

        public string assinatura_ac { get; set; }
        /// <summary>
        /// Defaults to false, as does impressao_direta, when not assigned.
        /// </summary>
        public bool ativar_sat { get; set; }
        public string modelo_sat { get; set; }
        public bool impressao_direta { get; set; }
        public string nome_impressora { get; set; }
        public string serieEquip { get; set; }
        public string tipo_impressoraSAT { get; set; }
        public string porta_impressora { get; set; }
    }
}
