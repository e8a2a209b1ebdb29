using System;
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
        public const string Servidor = "http://localhost:8080";
        private const BindingFlags Privado = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static T Campo<T>(object objeto, string nombre)
        {
            return (T)objeto.GetType().GetField(nombre, Privado).GetValue(objeto);
        }

        public static object Llamar(object objeto, string metodo, params object[] argumentos)
        {
            MethodInfo m = objeto.GetType().GetMethods(Privado | BindingFlags.Public).Single(x => x.Name == metodo
                && x.GetParameters().Select(p => p.ParameterType).SequenceEqual(argumentos.Select(a => a.GetType()), new Asignable()));
            return m.Invoke(objeto, argumentos);
        }

        private class Asignable : System.Collections.Generic.IEqualityComparer<Type>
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
