namespace Welralio.classes
{
    // Conta de e-mail do usuário (servidor SMTP e credenciais)
    public class csEmail
    {
        public string Smtp { get; set; }
        public int Porta { get; set; }
        public string Email { get; set; }
        public bool Ssl { get; set; }
        public string Usuario { get; set; }
        public string Senha { get; set; }
    }

    // Parâmetros globais da sessão
    public class ParametrosGlobais
    {
    }
}
