/*
 * Tests the options form (frmconfig) and the LOG class against a local configuration. One test
 * opens the options form from a running frmNavegador, edits the exclusion list and saves it. It
 * then checks that the XML file on disk and the navigator's own _config agree. Other tests drive
 * the form by itself with a Motorola API or an Intermec reader, and check that a log line is
 * written only while Log is on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;
using navegador_sap;
using navegador_sap.wsrfsap;
using Xunit;
using static tests.Ayuda;

namespace tests
{
    public class ConfigPruebas
    {
        [Fact]
        public void Opciones_GuardarEscribeElXmlYElNavegadorSigueConEl()
        {
            Configuracion config = ConfigLocal();
            config.Archivoconfig = "opciones" + Unico() + ".xml";
            frmNavegador navegador = Abrir(config, "motorola");
            List<string> cargadas = Cargadas(navegador);
            Conectar(navegador, 0);

            // The handler is set up before the options button is clicked, so it can act on the
            // options form while that click is still running.
            Al(f => f is frmconfig, f =>
            {
                TextBox excluir = Campo<TextBox>(f, "txtexc");
                // The empty text and the second "X1" are expected to be ignored, so the list ends
                // as the existing "]C1" plus a single "X1" (checked below).
                foreach (string texto in new[] { "X1", "", "X1" })
                {
                    excluir.Text = texto;
                    Clic(f, "btnAgregar_Click");
                }
                // The answer is queued before Salir so the save question raised on leaving the
                // form is answered Yes and the file gets written.
                Responder("Yes");
                Campo<Button>(f, "btnSalir").PerformClick();
            });
            Clic(navegador, "btnopc_Click");
            Esperar(() => !Campo<WebBrowser>(navegador, "hwb").IsBusy);

            Configuracion guardada;
            using (FileStream archivo = File.OpenRead(Path.Combine(config.Directorioactual, config.Archivoconfig)))
                guardada = (Configuracion)new XmlSerializer(typeof(Configuracion)).Deserialize(archivo);
            Configuracion actual = Campo<Configuracion>(navegador, "_config");
            // The file and the navigator's in-memory _config must both hold the new options, so
            // saving also hands the edited configuration back to the navigator.
            foreach (Configuracion leida in new[] { guardada, actual })
            {
                Assert.Equal(new[] { "]C1", "X1" }, leida.Eliminar);
                Assert.Equal(config.Urld.Select(u => u.Url), leida.Urld.Select(u => u.Url));
                Assert.Equal(config.Urls.Select(u => u.Url), leida.Urls.Select(u => u.Url));
                Assert.Equal(config.Servicio, leida.Servicio);
                Assert.True(leida.Log);
            }

            Clic(navegador, "Exit_Click");
            Esperar(() => navegador.IsDisposed);
            // Connected to system 0, so the last page loaded on exit is that system's exit page,
            // Urld[0].
            Assert.Equal(config.Urld[0].Url, cargadas.Last());
        }

        [Fact]
        public void Opciones_WebYTeclado()
        {
            // The reader is started before the form gets it and stopped before the form is
            // disposed.
            API lector = new API();
            lector.InitReader();
            frmconfig opciones = new frmconfig(lector, ConfigLocal());
            CheckBox local = Campo<CheckBox>(opciones, "chklocal");
            TextBox servicio = Campo<TextBox>(opciones, "txtws");

            local.CheckState = CheckState.Checked;
            Assert.False(servicio.Enabled);
            local.CheckState = CheckState.Unchecked;
            Assert.True(servicio.Enabled);

            // Each system is listed as "NAME - url".
            Clic(opciones, "btnwebprobar_Click");
            Assert.Equal(new object[] { "CALIDAD - http://localhost:8080/sap/calidad", "DESARROLLO - http://localhost:8080/sap/desarrollo" },
                Campo<ListBox>(opciones, "lbweblista").Items.Cast<object>());

            Clic(opciones, "btnTecladoon_Click");
            // The keyboard buttons write AllowChange under the Sip key as a string, "00000001" for
            // on and "00000000" for off.
            Assert.Equal("00000001", Registry.GetValue("HKEY_CURRENT_USER\\ControlPanel\\Sip", "AllowChange", null));
            Clic(opciones, "btntecladoof_Click");
            Assert.Equal("00000000", Registry.GetValue("HKEY_CURRENT_USER\\ControlPanel\\Sip", "AllowChange", null));
            lector.TermReader();
            opciones.Dispose();
        }

        [Fact]
        public void Opciones_EscanerMuestraCadaLecturaYLuegoElNavegadorSigueLeyendo()
        {
            string u = Unico();
            Configuracion config = ConfigLocal();
            frmNavegador navegador = Abrir(config, "motorola");
            try
            {
                Conectar(navegador, 0);
                List<object> leidas = null;
                Al(f => f is frmconfig, f =>
                {
                    ListBox lista = Campo<ListBox>(f, "lblectura");
                    Clic(f, "btnPA_Click");
                    Escanear(u + "1");
                    Stopwatch reloj = Stopwatch.StartNew();
                    // Closes the form once a reading appears or after 10 seconds, so a missed scan
                    // fails the assertion instead of leaving the form open.
                    Al(g => g == f && (lista.Items.Count > 0 || reloj.Elapsed.TotalSeconds > 10), g =>
                    {
                        leidas = lista.Items.Cast<object>().Take(2).ToList();
                        Responder("No");
                        g.Close();
                    });
                });
                Clic(navegador, "btnopc_Click");
                // "tam" is the code length: u plus "1" gives 11, and u plus "22" below gives 12.
                Assert.Equal(new object[] { "codigo: " + u + "1", "tam: 11" }, leidas);
                // After the options form closes, scans must reach the navigator's page again.
                Escanear(u + "2");
                Esperar(() => Recibidos(config.Urls[0].Url).Contains(u + "2"));
            }
            finally
            {
                Cerrar(navegador);
            }

            // The form is built here straight on an Intermec reader with no navigator.
            // ThreadedRead(false) stops reading before the form is disposed.
            Intermec.DataCollection.BarcodeReader intermec = new Intermec.DataCollection.BarcodeReader();
            frmconfig opciones = new frmconfig(intermec, ConfigLocal());
            ListBox lectura = Campo<ListBox>(opciones, "lblectura");
            Escanear(u + "22");
            Esperar(() => lectura.Items.Count > 0);
            Assert.Equal(new object[] { "codigo: " + u + "22", "tam: 12" }, lectura.Items.Cast<object>());
            intermec.ThreadedRead(false);
            opciones.Dispose();
        }

        [Fact]
        public void Log_EscribeSoloConLogPrendido()
        {
            Configuracion config = ConfigLocal();
            config.Archivolog = "log" + Unico() + ".txt";
            string archivo = Path.Combine(config.Directorioactual, config.Archivolog);

            // With Log off, no file is created at all.
            config.Log = false;
            LOG.guardarlog("apagado", config);
            Assert.False(File.Exists(archivo));

            config.Log = true;
            LOG.guardarlog("prendido", config);
            LOG.guardarlog(new InvalidOperationException("falla"), config);
            // Both the string and the exception overloads add one line each, in call order, ending
            // in a space and the message.
            string[] lineas = File.ReadAllLines(archivo);
            Assert.EndsWith(" prendido", lineas[0]);
            Assert.EndsWith(" falla", lineas[1]);
        }
    }
}
