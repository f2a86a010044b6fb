using System.Windows.Forms;
using Welralio.classes;

namespace Welralio
{
    // Formulário principal com os dados globais da sessão
    public partial class Ge_00_00 : Form
    {
        // Variável de conexão usada no sistema
        public static int ConexaoUtilizar = 0;
        
        // Parâmetros globais do sistema
        public static ParametrosGlobais parametrosGlobais = new ParametrosGlobais();
        
        // Classe para armazenar informações do usuário logado
        public class ConfiguracoesUsuario
        {
            /// <summary> Nome completo do usuário </summary>
            public string NomeCompleto { get; set; }
            
            /// <summary> Cargo do usuário </summary>
            public string Cargo { get; set; }
            
            /// <summary> Código do vendedor </summary>
            public int Vendedor { get; set; }
            
            /// <summary> Código do caixa </summary>
            public int idCaixa { get; set; }
            
            /// <summary> Nome do caixa </summary>
            public string NomeCaixa { get; set; }
            
            /// <summary> Senha para lançamentos no caixa </summary>
            public string SenhaCaixa { get; set; }
            
            /// <summary> Código da operadora de caixa mantida durante todo o período de uso do programa </summary>
            public int Operador { get; set; }
            
            /// <summary> Configurações de e-mail </summary>
            private csEmail configEmail = new csEmail();
            /// <summary>
            /// The field starts with its own csEmail, so reading this property is never null unless
            /// null is assigned here.
            /// </summary>
            public csEmail ConfigEmail {
                // Returns the stored instance itself, so changes made through it alter this user's
                // e-mail settings directly.
                get { return configEmail; }
                // Replaces the whole instance and keeps the given reference.
                set { configEmail = value; }
            }
        }
    }
}
