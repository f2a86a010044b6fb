namespace financeiro
{
    // STAND-IN (stubs/): impressora fiscal Daruma, estado do cupom fiscal.
    // Stand-in do dispositivo: sem impressora ligada, nenhum cupom fica aberto.
    public class DarumaCupom
    {
        public string StatusCupom = "0";

        public void VerificaEstadoImpressora()
        {
            StatusCupom = "0";
        }

        public void cancelaCupom()
        {
            StatusCupom = "0";
        }
    }
}
