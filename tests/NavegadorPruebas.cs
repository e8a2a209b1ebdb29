/*
 * Tests frmNavegador and Program.LeerConfiguracion. Private handlers are called through
 * reflection, and each test checks what the window shows, which pages it loads and what the local
 * test pages receive. Startup reads config.xml and takes the system lists from the web service,
 * keeping the local lists when the service fails or Local is set. Scans are either typed into the
 * page at once or queued and sent one per tmrEnvio tick while the page is busy. Most tests open
 * the window with Abrir and close it in finally so a failed assertion does not leave it running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using navegador_sap;
using navegador_sap.wsrfsap;
using Xunit;
using static tests.Ayuda;

namespace tests
{
    public class NavegadorPruebas
    {
        /// <summary>
        /// LeerConfiguracion is called by name on this type through Llamar.
        /// </summary>
        private static readonly Type Programa = typeof(frmNavegador).Assembly.GetType("navegador_sap.Program");

        [Fact]
        public void Inicio_ConServicioMuestraSusSistemas()
        {
            // Any trailing '/' is trimmed, and Directorioactual must come back exactly as the
            // string passed in.
            string directorio = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            Configuracion config = (Configuracion)Llamar(Programa, "LeerConfiguracion", directorio);

            Assert.Equal(directorio, config.Directorioactual);
            // With the service reachable, both lists come from it, e.g. the exit page of CALIDAD
            // is .../calidad/salir.
            Assert.Equal(new[] { "CALIDAD", "DESARROLLO" }, config.Urls.Select(u => u.Nombre));
            Assert.Equal("http://localhost:8080/sap/calidad/salir", config.Urld[0].Url);
            // The constructor alone fills cboUrls with the system names, without the form being
            // shown.
            ComboBox sistemas = Campo<ComboBox>(new frmNavegador(config, "MILLO"), "cboUrls");
            Assert.Equal(new[] { "CALIDAD", "DESARROLLO" }, sistemas.Items.Cast<string>());
        }

        [Fact]
        public void Inicio_SinServicioQuedanLasListasLocalesYSeRegistraElError()
        {
            string directorio = Path.Combine(Path.GetTempPath(), "inicio" + Unico());
            Directory.CreateDirectory(directorio);
            string[] lineas = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.xml"));
            // Pointing the endpoint at noexiste.asmx makes the service call fail while the rest of
            // config.xml stays the same.
            File.WriteAllLines(Path.Combine(directorio, "config.xml"), lineas.Select(l => l.Replace("wsrfsap.asmx", "noexiste.asmx")));

            Configuracion config = (Configuracion)Llamar(Programa, "LeerConfiguracion", directorio);

            Assert.Equal(new[] { "PRODUCCION", "PRUEBAS" }, config.Urls.Select(u => u.Nombre));
            Assert.Equal(new[] { "PRODUCCION", "PRUEBAS" }, config.Urld.Select(u => u.Nombre));
            // The failure is logged to log.txt, and the text names the service method
            // RFSAP.Configuraciones.
            Assert.Contains("RFSAP.Configuraciones", File.ReadAllText(Path.Combine(directorio, "log.txt")));

            // The original endpoint is back here, yet the list stays PRODUCCION. This shows that
            // Local true skips the service. Deleting log.txt first makes its absence afterwards
            // prove nothing was logged.
            File.WriteAllLines(Path.Combine(directorio, "config.xml"), lineas.Select(l => l.Replace("<Local>false", "<Local>true")));
            File.Delete(Path.Combine(directorio, "log.txt"));
            config = (Configuracion)Llamar(Programa, "LeerConfiguracion", directorio);
            Assert.Equal("PRODUCCION", config.Urls[0].Nombre);
            Assert.False(File.Exists(Path.Combine(directorio, "log.txt")));
        }

        [Fact]
        public void Inicio_BotonesMuestraSoloLosNombrados()
        {
            Configuracion config = ConfigLocal();
            // " Conectar " and "AUDITAR" are expected to show btnConectar and btnAuditar, so names
            // match trimmed and without case; "otro" matches no button.
            config.Botones = new[] { " Conectar ", "AUDITAR", "otro" };
            frmNavegador navegador = Abrir(config, "");
            try
            {
                Assert.True(Campo<Control>(navegador, "btnConectar").Visible);
                Assert.True(Campo<Control>(navegador, "btnAuditar").Visible);
                Assert.False(Campo<Control>(navegador, "btnexit").Visible);
                Assert.False(Campo<Control>(navegador, "btnopc").Visible);
                // Back and forward stay visible although they are not in Botones.
                Assert.True(Campo<Control>(navegador, "btnat").Visible);
                Assert.True(Campo<Control>(navegador, "btnad").Visible);
                // With an empty reader name, neither a Motorola API nor a bcr reader is created.
                Assert.Null(Campo<API>(navegador, "myScanSampleAPI"));
                Assert.Null(Campo<object>(navegador, "bcr"));

                // F12 restarts only a Motorola read; F13 or '|' shows and hides the options button,
                // F8 or the audit button the audit panel
                Llamar(navegador, "frmNavegador_KeyDown", navegador, new KeyEventArgs(Keys.F12));
                Control opciones = Campo<Control>(navegador, "btnopc"), auditar = Campo<Control>(navegador, "pnlAuditar");
                Llamar(navegador, "frmNavegador_KeyDown", navegador, new KeyEventArgs(Keys.F13));
                Assert.True(opciones.Visible);
                Llamar(navegador, "frmNavegador_KeyPress", navegador, new KeyPressEventArgs('|'));
                Assert.False(opciones.Visible);
                Llamar(navegador, "frmNavegador_KeyDown", navegador, new KeyEventArgs(Keys.F8));
                Assert.True(auditar.Visible);
                Clic(navegador, "btnAuditar_Click");
                Assert.False(auditar.Visible);
            }
            finally
            {
                Cerrar(navegador);
            }
        }

        [Fact]
        public void Conectar_CargaLaPaginaDelSistemaElegido()
        {
            Configuracion config = ConfigLocal();
            frmNavegador navegador = Abrir(config, "");
            try
            {
                List<string> cargadas = Cargadas(navegador);
                // Connecting to system 1 loads exactly that system's page once.
                Conectar(navegador, 1);

                Assert.Equal(new[] { config.Urls[1].Url }, cargadas);
            }
            finally
            {
                Cerrar(navegador);
            }
        }

        [Fact]
        public void AtrasYAdelante_RecorrenLasPaginasVisitadas()
        {
            Configuracion config = ConfigLocal();
            frmNavegador navegador = Abrir(config, "");
            try
            {
                List<string> cargadas = Cargadas(navegador);
                Conectar(navegador, 0);
                Conectar(navegador, 1);

                // Page loads are asynchronous, so each step waits for the count: back is the third
                // load (Urls[0]) and forward the fourth (Urls[1]).
                Clic(navegador, "btnAtras_Click");
                Esperar(() => cargadas.Count == 3);
                Clic(navegador, "btnAdelante_Click");
                Esperar(() => cargadas.Count == 4);
                Assert.Equal(new[] { config.Urls[0].Url, config.Urls[1].Url, config.Urls[0].Url, config.Urls[1].Url }, cargadas);
            }
            finally
            {
                Cerrar(navegador);
            }
        }

        [Fact]
        public void EscaneoMotorola_EscribeEnLaPaginaYEncolaEnOrdenMientrasCarga()
        {
            Configuracion config = ConfigLocal();
            // Only "]C1" occurs in the scan below, so the page should receive u + "\x.y".
            config.Eliminar = new[] { " ", "]C1" };
            string pagina = config.Urls[0].Url, u = Unico();
            frmNavegador navegador = Abrir(config, "motorola");
            try
            {
                WebBrowser hwb = Conectar(navegador, 0);
                Queue<string> cola = Campo<Queue<string>>(navegador, "IdsQueue");

                // idle page: the scan is typed at once, less the Eliminar entries, '\', '.' and lower case included
                Escanear("]C1" + u + "\\x.y");
                Esperar(() => Recibidos(pagina).Contains(u + "\\x.y"));

                // codes already waiting: a fresh code waits behind them, one goes out per tick
                Esperar(() => !hwb.IsBusy);
                // Put straight in the queue to stand for a code already waiting, so HandleData
                // must append behind it.
                cola.Enqueue(u + "1");
                Llamar(navegador, "HandleData", new Symbol.Barcode.ReaderData { Text = u + "2" });
                Assert.Equal(new[] { u + "1", u + "2" }, cola);
                Llamar(navegador, "tmrEnvio_Tick", navegador, EventArgs.Empty);
                Assert.Equal(new[] { u + "2" }, cola);
                // After this tick the timer is off with u2 still queued, yet u2 must still reach
                // the page before the next step.
                Assert.False(Campo<Timer>(navegador, "tmrEnvio").Enabled);

                // page loading: the code is queued and goes out after the page loads
                Esperar(() => Recibidos(pagina).Contains(u + "2") && !hwb.IsBusy);
                // Reloading the page makes it busy, so the next scan must stay in the queue until
                // the load ends.
                Clic(navegador, "conectar_Click");
                Assert.True(hwb.IsBusy);
                Llamar(navegador, "HandleData", new Symbol.Barcode.ReaderData { Text = u + "3" });
                Assert.Equal(new[] { u + "3" }, cola);
                Esperar(() => Recibidos(pagina).Contains(u + "3"));

                // The page must have received all four codes in scan order.
                Assert.Equal(new[] { u + "\\x.y", u + "1", u + "2", u + "3" }, Recibidos(pagina).Where(c => c.StartsWith(u)));
            }
            finally
            {
                Cerrar(navegador);
            }
        }

        [Fact]
        public void EscaneoIntermec_EscribeEnLaPagina()
        {
            Configuracion config = ConfigLocal();
            string u = Unico();
            frmNavegador navegador = Abrir(config, "intermec");
            try
            {
                Conectar(navegador, 1);
                Escanear(u);
                Esperar(() => Recibidos(config.Urls[1].Url).Contains(u));
            }
            finally
            {
                Cerrar(navegador);
            }
        }

        [Fact]
        public void Auditar_RegistraCodigosDistintosYVerLosLista()
        {
            // The window is never shown, so Load does not run and cargarteclas is called by hand.
            frmNavegador navegador = new frmNavegador(ConfigLocal(), "MILLO");
            Llamar(navegador, "cargarteclas"); // as Load does
            List<string> ids = Campo<List<string>>(navegador, "lsids");
            Label contador = Campo<Label>(navegador, "lblIDs");
            Clic(navegador, "btnAuditarIDs_Click");
            // With auditing on, the repeated "1" is not added again: two distinct codes, counter
            // "2".
            foreach (string codigo in new[] { "1", "2", "1" })
                Llamar(navegador, "sendDataWebBrowser", codigo);
            Assert.Equal(new[] { "1", "2" }, ids);
            Assert.Equal("2", contador.Text);

            object[] vistos = null;
            // frmverids must list the same codes in reading order.
            Al(f => f is frmverids, f =>
            {
                vistos = Campo<ListBox>(f, "lbids").Items.Cast<object>().ToArray();
                Campo<Button>(f, "btnSalir").PerformClick();
            });
            Clic(navegador, "btnVerIDsLeidos_Click");
            Assert.Equal(new object[] { "1", "2" }, vistos);

            Clic(navegador, "btnLimpiar_Click");
            Assert.Equal("0", contador.Text);
            // With 151 codes held (100 to 250), one more scan leaves the list holding only that
            // scan.
            ids.AddRange(Enumerable.Range(100, 151).Select(i => i.ToString()));
            Llamar(navegador, "sendDataWebBrowser", "3");
            Assert.Equal(new[] { "3" }, ids);
            // A second click turns auditing off and empties the list.
            Clic(navegador, "btnAuditarIDs_Click");
            Assert.Empty(ids);
            navegador.Dispose();
        }

        [Fact]
        public void Salir_AbreLaPaginaDeCierreYCierraLaVentana()
        {
            Configuracion config = ConfigLocal();
            frmNavegador navegador = Abrir(config, "motorola");
            // The API is captured before exit so its Reader can be checked after the window
            // releases it.
            API lector = Campo<API>(navegador, "myScanSampleAPI");
            List<string> cargadas = Cargadas(navegador);
            Conectar(navegador, 1);

            // the page is loading again: exit waits for it without holding the window
            Clic(navegador, "conectar_Click");
            Stopwatch reloj = Stopwatch.StartNew();
            Clic(navegador, "Exit_Click");
            // Exit must return within 3 seconds even while the page is still loading.
            Assert.True(reloj.Elapsed.TotalSeconds < 3);

            Assert.Null(lector.Reader);
            // The close is left to tmrsalir rather than done inside the click.
            Assert.True(Campo<Timer>(navegador, "tmrsalir").Enabled);
            Esperar(() => navegador.IsDisposed);
            // Distinct is needed because Urls[1] loads twice (Conectar and conectar_Click),
            // followed by that system's exit page.
            Assert.Equal(new[] { config.Urls[1].Url, config.Urld[1].Url }, cargadas.Distinct());
        }

        [Fact]
        public void Salir_ConCodigosEnColaSeNiega()
        {
            frmNavegador navegador = Abrir(ConfigLocal(), "");
            try
            {
                // while the message shows, the send timer lets the queued code out
                Queue<string> cola = Campo<Queue<string>>(navegador, "IdsQueue");
                cola.Enqueue("1");
                Responder("OK");
                Clic(navegador, "Exit_Click");
                // With a code queued, exit refuses, and tmrsalir is not started.
                Assert.False(Campo<Timer>(navegador, "tmrsalir").Enabled);
                // The first code was sent during the message, so the queue is filled again to
                // check that Close is refused as well.
                cola.Enqueue("2");
                Responder("OK");
                navegador.Close();
                Assert.False(navegador.IsDisposed);
            }
            finally
            {
                Cerrar(navegador);
            }
        }
    }
}
