using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using navegador_sap;
using navegador_sap.wsrfsap;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    /// <summary>
    /// Reaches the forms' private members and waits for the stand-ins, as the program runs them.
    /// </summary>
    static class Ayuda
    {
        private const BindingFlags Privado = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static T Campo<T>(object objeto, string nombre)
        {
            return (T)objeto.GetType().GetField(nombre, Privado).GetValue(objeto);
        }

        /// <summary>Calls a method of the object, or a static one when the object is a Type.</summary>
        public static object Llamar(object objeto, string metodo, params object[] argumentos)
        {
            Type tipo = objeto as Type ?? objeto.GetType();
            MethodInfo m = tipo.GetMethods(Privado | BindingFlags.Public).Single(x => x.Name == metodo
                && x.GetParameters().Select(p => p.ParameterType).SequenceEqual(argumentos.Select(a => a.GetType()), new Asignable()));
            return m.Invoke(objeto is Type ? null : objeto, argumentos);
        }

        private class Asignable : IEqualityComparer<Type>
        {
            public bool Equals(Type parametro, Type argumento) { return parametro.IsAssignableFrom(argumento); }
            public int GetHashCode(Type t) { return 0; }
        }

        public static void Clic(object formulario, string manejador)
        {
            Llamar(formulario, manejador, formulario, EventArgs.Empty);
        }

        /// <summary>Pumps the UI thread until the condition holds, for at most 15 s.</summary>
        public static void Esperar(Func<bool> condicion)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Stopwatch reloj = Stopwatch.StartNew();
            while (!condicion())
            {
                Assert.True(reloj.Elapsed.TotalSeconds < 15, "tiempo agotado");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Once a form that fits shows (a dialog, a message box), acts on it as its user would.</summary>
        public static void Al(Func<Form, bool> cual, Action<Form> accion)
        {
            System.Windows.Forms.Timer reloj = new System.Windows.Forms.Timer { Interval = 50 };
            reloj.Tick += delegate
            {
                Form formulario = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && cual(f));
                if (formulario != null)
                {
                    reloj.Stop();
                    accion(formulario);
                }
            };
            reloj.Start();
        }

        public static void Responder(string boton)
        {
            Al(f => f.GetType().Name == "MessageBoxForm" && f.Controls.OfType<Button>().Any(b => b.Text == boton),
                f => f.Controls.OfType<Button>().First(b => b.Text == boton).PerformClick());
        }

        /// <summary>frmNavegador shown, as the program starts it, on a device of the given maker.</summary>
        public static frmNavegador Abrir(Configuracion config, string fabricante)
        {
            Environment.SetEnvironmentVariable("FABRICANTE", fabricante);
            frmNavegador navegador = new frmNavegador(config, "MILLO");
            navegador.Show();
            Esperar(() => navegador.ContainsFocus);
            return navegador;
        }

        /// <summary>Turns the form's reader off, so that no later scan reaches it, and disposes it.</summary>
        public static void Cerrar(frmNavegador navegador)
        {
            API motorola = Campo<API>(navegador, "myScanSampleAPI");
            if (motorola != null && motorola.Reader != null)
                motorola.TermReader();
            Intermec.DataCollection.BarcodeReader intermec = Campo<Intermec.DataCollection.BarcodeReader>(navegador, "bcr");
            if (intermec != null)
                intermec.ThreadedRead(false);
            Campo<Queue<string>>(navegador, "IdsQueue").Clear();
            navegador.Dispose();
        }

        /// <summary>Selects a system and connects to it, then waits for its page.</summary>
        public static WebBrowser Conectar(frmNavegador navegador, int sistema)
        {
            WebBrowser hwb = Campo<WebBrowser>(navegador, "hwb");
            Campo<ComboBox>(navegador, "cboUrls").SelectedIndex = sistema;
            Clic(navegador, "conectar_Click");
            Esperar(() => !hwb.IsBusy);
            return hwb;
        }

        /// <summary>The addresses of the pages that hwb finishes loading from now on.</summary>
        public static List<string> Cargadas(frmNavegador navegador)
        {
            List<string> cargadas = new List<string>();
            Campo<WebBrowser>(navegador, "hwb").DocumentCompleted += (s, e) => cargadas.Add(e.Url.ToString());
            return cargadas;
        }

        /// <summary>The shipped src/config.xml, as the program reads it.</summary>
        public static Configuracion ConfigLocal()
        {
            using (FileStream archivo = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.xml")))
            {
                Configuracion config = (Configuracion)new XmlSerializer(typeof(Configuracion)).Deserialize(archivo);
                config.Directorioactual = Path.GetTempPath();
                return config;
            }
        }

        /// <summary>A scan: one line appended to the file that ESCANER names.</summary>
        public static void Escanear(string codigo)
        {
            File.AppendAllText(Environment.GetEnvironmentVariable("ESCANER"), codigo + "\n");
        }

        /// <summary>The codes that the server stand-in's system has received, in order.</summary>
        public static string[] Recibidos(string url)
        {
            using (WebClient cliente = new WebClient())
                return Regex.Matches(cliente.DownloadString(url), "<li>(.*?)</li>").Cast<Match>().Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToArray();
        }

        public static string Unico()
        {
            return DateTime.Now.Ticks.ToString().Substring(8);
        }
    }
}
