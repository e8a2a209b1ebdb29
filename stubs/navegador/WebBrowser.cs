// Stand-in for the browser engine (renderer) of Mono's WebBrowser control, loaded as the assembly
// mono-webkit when MONO_BROWSER_ENGINE=webkit. It fetches pages over HTTP and shows their text and,
// for the first form's first text input, a text box whose Enter submits the form with GET.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        private SynchronizationContext contexto;
        private Label texto;
        private TextBox entrada;
        private string accion;
        private string campo;
        private string direccion;
        private readonly List<string> historia = new List<string>();
        private readonly List<string> paginas = new List<string>();
        private int indice = -1;
        private int navegacion;

        public bool Load(IntPtr handle, int width, int height)
        {
            contexto = SynchronizationContext.Current;
            Control control = Control.FromHandle(handle);
            texto = new Label { Dock = DockStyle.Fill };
            entrada = new TextBox { Dock = DockStyle.Top, Visible = false };
            entrada.KeyDown += Entrada_KeyDown;
            control.Controls.Add(texto);
            control.Controls.Add(entrada);
            control.GotFocus += delegate { if (entrada.Visible) entrada.Focus(); };
            return true;
        }

        private void Entrada_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
                return;
            e.SuppressKeyPress = true;
            // Sends only the first text field, always with GET, whatever the form's method and
            // other inputs are; a real engine submits every field and honours the method.
            Go(new Uri(new Uri(direccion), accion).GetLeftPart(UriPartial.Path) + "?" + Uri.EscapeDataString(campo) + "=" + Uri.EscapeDataString(entrada.Text));
        }

        public void Go(string url)
        {
            historia.RemoveRange(indice + 1, historia.Count - indice - 1);
            paginas.RemoveRange(indice + 1, paginas.Count - indice - 1);
            historia.Add(url);
            paginas.Add(null);
            indice = historia.Count - 1;
            Cargar();
        }

        // Mono's WebBrowser turns busy before it calls Back, Forward or Reload (it reloads whenever
        // it is enabled or disabled, as around a modal dialog) and idle only when a load finishes:
        // each of them ends with a load, from the history's copy where there is nowhere to go.
        public bool Back()
        {
            bool puede = CanGoBack;
            if (puede)
                indice--;
            Cargar();
            return puede;
        }

        public bool Forward()
        {
            bool puede = CanGoForward;
            if (puede)
                indice++;
            Cargar();
            return puede;
        }

        public bool CanGoBack { get { return indice > 0; } }
        public bool CanGoForward { get { return indice < historia.Count - 1; } }
        public int HistoryCount { get { return historia.Count; } }

        /// <summary>Shows the page of the history's current entry, fetched once when first visited.</summary>
        private void Cargar()
        {
            string url = indice < 0 ? "about:blank" : historia[indice], html = indice < 0 ? "" : paginas[indice];
            int entrada = indice;
            LoadStartedEventArgs inicio = new LoadStartedEventArgs(url, "");
            if (LoadStarted != null)
                LoadStarted(this, inicio);
            if (inicio.Cancel)
                return;
            int esta = ++navegacion;
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    if (html == null)
                    {
                        using (WebClient cliente = new WebClient())
                            html = cliente.DownloadString(url);
                    }
                }
                catch (System.Exception ex)
                {
                    html = WebUtility.HtmlEncode(ex.Message);
                }
                contexto.Post(delegate
                {
                    if (esta == navegacion)
                    {
                        if (entrada >= 0)
                            paginas[entrada] = html;
                        Mostrar(url, html);
                    }
                }, null);
            });
        }

        private void Mostrar(string url, string html)
        {
            direccion = url;
            Match formulario = Regex.Match(html, @"<form\b([^>]*)>(.*?)</form>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            campo = null;
            foreach (Match input in Regex.Matches(formulario.Groups[2].Value, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
            {
                string tipo = Atributo(input.Value, "type") ?? "text";
                if (tipo.Equals("text", StringComparison.OrdinalIgnoreCase) && Atributo(input.Value, "name") != null)
                {
                    campo = Atributo(input.Value, "name");
                    break;
                }
            }
            accion = Atributo(formulario.Groups[1].Value, "action") ?? "";
            texto.Text = WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", " ").Trim());
            entrada.Text = "";
            entrada.Visible = campo != null;
            if (entrada.Visible && entrada.Parent.ContainsFocus)
                entrada.Focus();
            if (LoadCommited != null)
                LoadCommited(this, new LoadCommitedEventArgs(url));
            if (LoadFinished != null)
                LoadFinished(this, new LoadFinishedEventArgs(url));
        }

        private static string Atributo(string etiqueta, string nombre)
        {
            Match valor = Regex.Match(etiqueta, @"\b" + nombre + @"\s*=\s*(""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase);
            return valor.Success ? WebUtility.HtmlDecode(valor.Groups[2].Value + valor.Groups[3].Value + valor.Groups[4].Value) : null;
        }

        /// <summary>
        /// The flags are ignored here.
        /// </summary>
        public void Go(string url, LoadFlags flags) { Go(url); }
        /// <summary>
        /// Moving by history index does nothing in this stub, whereas a real engine goes to that
        /// entry.
        /// </summary>
        public void Go(int index) { }
        public void Go(int index, bool relative) { }
        public void Home() { }
        public void Reload() { Cargar(); }
        public void Reload(ReloadOption option) { Cargar(); }
        /// <summary>
        /// Does nothing, so a load already under way still completes and is shown; a real engine
        /// stops it.
        /// </summary>
        public void Stop() { }

        public void Activate() { }
        public void Deactivate() { }
        /// <summary>
        /// Scripts never run here.
        /// </summary>
        public void ExecuteScript(string script) { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        /// <summary>
        /// No Render overload shows the given content, unlike a real engine, which displays it.
        /// </summary>
        public void Render(byte[] data) { }
        public void Render(string html) { }
        public void Render(string html, string uri, string contentType) { }
        public void Resize(int width, int height) { }
        public void Shutdown() { }

        /// <summary>
        /// There is no DOM here: Document is null, where a real engine gives the loaded page's
        /// document.
        /// </summary>
        public IDocument Document { get { return null; } }
        public bool Initialized { get { return true; } }
        public INavigation Navigation { get { return this; } }
        public bool Offline { get; set; }
        public IWindow Window { get { return null; } }

        public event AlertEventHandler Alert;
        public event ContextMenuEventHandler ContextMenuShown;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event EventHandler Focus;
        public event NodeEventHandler KeyDown;
        public event NodeEventHandler KeyPress;
        public event NodeEventHandler KeyUp;
        public event LoadCommitedEventHandler LoadCommited;
        public event LoadFinishedEventHandler LoadFinished;
        public event LoadStartedEventHandler LoadStarted;
        public event NodeEventHandler MouseClick;
        public event NodeEventHandler MouseDoubleClick;
        public event NodeEventHandler MouseDown;
        public event NodeEventHandler MouseEnter;
        public event NodeEventHandler MouseLeave;
        public event NodeEventHandler MouseMove;
        public event NodeEventHandler MouseUp;
        /// <summary>
        /// This event is never raised in this stub, and neither are the mouse, key, progress and
        /// status events, which a real engine raises.
        /// </summary>
        public event NavigationRequestedEventHandler NavigationRequested;
        public event ProgressChangedEventHandler ProgressChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event StatusChangedEventHandler StatusChanged;
    }
}
