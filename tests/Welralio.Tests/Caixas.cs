using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Welralio.Tests
{
    // Responde, por um Timer, as caixas de mensagem e os formulários modais que o código testado abre
    public sealed class Caixas : IDisposable
    {
        public readonly List<string> Mensagens = new List<string>();
        /// <summary>
        /// Answers Yes to every message unless replaced.
        /// </summary>
        public Func<string, DialogResult> Resposta = m => DialogResult.Yes;
        public Action<Form> Formulario;
        private readonly HashSet<Form> vistos = new HashSet<Form>();
        /// <summary>
        /// A Windows Forms timer ticks on the thread that created it, and only while that thread
        /// pumps messages, for example inside a modal dialog.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 150 };

        public Caixas()
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // vistos.Add is false for a form already handled, so each form is answered
                    // only once.
                    if (!f.Visible || !vistos.Add(f)) continue;
                    // Relies on the type name and private field of Mono's message box; if the
                    // field is absent, GetValue on null throws inside the Tick.
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        string texto = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                        Mensagens.Add(texto);
                        // Setting DialogResult closes the modal message box with that answer.
                        f.DialogResult = Resposta(texto);
                    }
                    else if (f.Modal && Formulario != null)
                    {
                        // fora do Tick: as caixas que o formulário abrir ainda são respondidas por este Timer
                        var acao = Formulario;
                        f.BeginInvoke((Action)(() => acao(f)));
                    }
                }
            };
            timer.Start();
        }

        public void Dispose() { timer.Dispose(); }

        // Responde a janela de abrir arquivo do Mono: o nome na caixa "File name:" e o botão Open. Ela abre na Área de
        // Trabalho, e sem essa pasta mostra um erro e não fecha
        public static Action<Form> Abrir(string arquivo)
        {
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            return f =>
            {
                // Single throws unless exactly one control matches; the exact-type check leaves
                // out ComboBox subclasses.
                f.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = arquivo;
                f.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
            };
        }

        public static object Campo(object o, string nome)
        {
            return o.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        public static void Chamar(object o, string metodo, EventArgs argumentos = null)
        {
            // Calls an event handler with o as sender, and with EventArgs.Empty when no arguments
            // are given.
            o.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, new object[] { o, argumentos ?? EventArgs.Empty });
        }
    }
}
