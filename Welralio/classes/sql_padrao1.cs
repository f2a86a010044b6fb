namespace Welralio.classes
{
    public partial class sql_padrao1
    {
        // Log ligado para a empresa (item 39): o mesmo teste de log_empresa
        public bool gera_log()
        {
            return new log_empresa().gera_log();
        }

        // Registra na tabela logs um erro ocorrido num formulário
        public void relata_erros(string formulario, string mensagem, string metodo, string pilha)
        {
            new log_empresa().Inserir("ERRO", "", 0, pilha ?? "", formulario, metodo, mensagem ?? "");
        }
    }
}
