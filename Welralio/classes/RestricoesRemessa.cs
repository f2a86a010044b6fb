namespace Welralio.classes
{
    // Limites de dias de protesto aceitos pelo banco na remessa (ocorrencia_sispag.PreecheRestricoes)
    public class RestricoesRemessa
    {
        public int Qtd_dias_minimo_protesto { get; set; }
        public int Qtd_dias_maximo_protesto { get; set; }
    }
}
