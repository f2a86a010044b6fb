using System;
using System.Globalization;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Welralio;

namespace Welralio.Tests
{
    // Prepara cada teste como o programa: cultura pt-BR e a janela principal em Ge_00_00.welralio
    public static class Ambiente
    {
        /// <summary>
        /// Sets the cultures of the calling thread only, so a test that works on another thread
        /// must call this there too, as NoPrograma does.
        /// </summary>
        public static void Preparar()
        {
            var ptBR = new CultureInfo("pt-BR");
            Thread.CurrentThread.CurrentCulture = ptBR;
            Thread.CurrentThread.CurrentUICulture = ptBR;
            // Created only when missing, so every test after the first reuses the same
            // Ge_00_00.welralio.
            if (Ge_00_00.welralio == null) Ge_00_00.welralio = new Ge_00_00();
        }

        // Abre o programa como Program.Main (a janela principal abre o login no seu Load), roda a ação na tela de login e,
        // fechado o login, a de naJanela na janela principal; cnpj é o CNPJ salvo por um login anterior
        public static void NoPrograma(Action<Ge_00_01> acao, Action<Ge_00_00> naJanela = null, string cnpj = "")
        {
            Exception erro = null;
            bool feito = false, fechando = false, fechado = false;
            // Application.Run blocks, so the program gets its own thread and the test waits on it
            // with Join.
            var t = new Thread(() =>
            {
                Preparar();
                Welralio.Properties.Settings.Default.SettingCnpj = cnpj; // "": como na primeira abertura, o login começa sem CNPJ
                var principal = new Ge_00_00();
                // Polls every 100 ms from inside the message loop, since the login is shown
                // modally while the main window loads.
                var relogio = new System.Windows.Forms.Timer { Interval = 100 };
                relogio.Tick += (s, e) =>
                {
                    var login = Ge_00_01.Login;
                    // feito makes the action run once, and only after the login is visible and
                    // modal, when its dialog loop is running.
                    if (!feito && login != null && login.Visible && login.Modal)
                    {
                        feito = true;
                        // Runs after the Tick returns; an exception is kept in erro and rethrown
                        // on the test thread, not lost on this one.
                        login.BeginInvoke((Action)(() =>
                        {
                            try { acao(login); } catch (Exception ex) { erro = ex; }
                            // The action may already have closed the login; closing it lets the
                            // main window go on.
                            if (!login.IsDisposed) login.Close();
                        }));
                    }
                    else if (feito && principal.Visible && !fechando)
                    {
                        // fechando keeps later ticks from queueing the close twice.
                        fechando = true;
                        principal.BeginInvoke((Action)(() =>
                        {
                            if (naJanela != null)
                                try { naJanela(principal); } catch (Exception ex) { erro = ex; }
                            // Set before Close, so the ticks that follow close any modal form left
                            // open and Application.Run can return.
                            fechado = true;
                            principal.Close();
                        }));
                    }
                    else if (fechado)
                        foreach (Form f in System.Linq.Enumerable.ToList(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                            if (f.Modal) f.Close(); // ao fechar, o gerente vê padrao.Ge_95_00
                };
                relogio.Start();
                // Clears a login left by an earlier run, so the timer never acts on a stale form.
                Ge_00_01.Login = null;
                Application.Run(principal);
            });
            // Read on the test thread before the program starts, so they can be put back even when
            // the run times out.
            var config = Welralio.Properties.Settings.Default;
            int empresa = config.SettingEmpresa;
            string usuario = config.SettingUsuario;
            // Windows Forms needs a single-threaded apartment, and it must be set before Start.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            // Waits at most 120000 ms; on timeout the thread keeps running, but the settings are
            // still restored before the throw.
            bool terminou = t.Join(120000);
            // o login grava empresa e usuário nas configurações: os outros testes seguem com os de antes
            config.SettingEmpresa = empresa;
            config.SettingUsuario = usuario;
            config.SettingCnpj = "";
            config.Save();
            if (!terminou) throw new TimeoutException("a ação não terminou");
            // Rethrows the action's exception with its original stack trace.
            if (erro != null) ExceptionDispatchInfo.Capture(erro).Throw();
        }
    }
}
