/*
 * Defines windows that inherit Meus_Controles.Form_pai3 and differ only in the caption they write
 * into its inherited label_Controles, plus one plain Form that lays out its own progress controls.
 * Ge_01_20 and atualizacao expose their controls as public fields, so the code that opens them
 * fills them in.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Welralio
{
    // Configuração da conexão com o banco de dados
    public class Ge_10_00 : Meus_Controles.Form_pai3
    {
        public Ge_10_00() { label_Controles.Text = "CONFIGURAÇÃO DO BANCO DE DADOS"; }
    }

    // Atalhos do sistema
    public class Ge_01_10 : Meus_Controles.Form_pai3
    {
        public Ge_01_10() { label_Controles.Text = "ATALHOS"; }
    }

    // Outras configurações do usuário
    public class Ge_01_20 : Meus_Controles.Form_pai3
    {
        /// <summary>
        /// Public so the caller can set its text, and AutoSize grows the label to fit it.
        /// </summary>
        public Label lblUsuario = new Label { Location = new Point(20, 60), AutoSize = true };
        public Ge_01_20() { label_Controles.Text = "OUTRAS CONFIGURAÇÕES"; Controls.Add(lblUsuario); }
    }

    // Aviso de títulos em atraso da empresa
    public class Me_02_00 : Meus_Controles.Form_pai3
    {
        public Me_02_00(string cnpj, int empresa) { label_Controles.Text = "TÍTULOS EM ABERTO"; }
    }

    // Suporte: string de conexão
    public class Ge_54_00 : Meus_Controles.Form_pai3
    {
        public Ge_54_00() { label_Controles.Text = "STRING DE CONEXÃO"; }
    }

    // Suporte: autorização
    public class Ge_58_00 : Meus_Controles.Form_pai3
    {
        public Ge_58_00() { label_Controles.Text = "AUTORIZAÇÃO"; }
    }

    // Progresso da atualização do programa
    public class atualizacao : Form
    {
        /// <summary>
        /// Public so the updating code can move the bar; 12 + 360 + 12 = 384 fills the client width
        /// with equal margins.
        /// </summary>
        public ProgressBar progressBar1 = new ProgressBar { Location = new Point(12, 12), Size = new Size(360, 23) };
        /// <summary>
        /// Starts at 44, just under the bar, and ends at 164, leaving 12 of the 176-pixel client
        /// height; ReadOnly stops the user from editing the lines the caller writes.
        /// </summary>
        public TextBox txt_campos = new TextBox { Location = new Point(12, 44), Size = new Size(360, 120), Multiline = true, ReadOnly = true };

        public atualizacao()
        {
            Text = "Atualizando o sistema";
            ClientSize = new Size(384, 176);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(progressBar1);
            Controls.Add(txt_campos);
        }
    }
}
