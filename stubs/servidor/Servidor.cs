// Stand-in for the company's servers: the SAP pages that the launcher connects to (GET /sap/<system>,
// its form's field "codigo", and the logoff page /sap/<system>/salir) and the configuration web
// service wsrfsap (POST /wsrfsap.asmx, SOAP 1.1 Configuraciones, answered from configuracion.xml).
// Usage: mono servidor.exe [port, 8080] [wait before each page, in ms]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Servidor
{
    static class Programa
    {
        private const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Tempuri = "http://tempuri.org/";
        private static readonly Dictionary<string, List<string>> recibidos = new Dictionary<string, List<string>>();
        private static int espera;

        static void Main(string[] args)
        {
            int puerto = args.Length > 0 ? int.Parse(args[0]) : 8080;
            espera = args.Length > 1 ? int.Parse(args[1]) : 0;
            HttpListener oyente = new HttpListener();
            oyente.Prefixes.Add(string.Format("http://localhost:{0}/", puerto));
            oyente.Start();
            Console.WriteLine("servidor: http://localhost:{0}/", puerto);
            while (true)
            {
                HttpListenerContext contexto = oyente.GetContext();
                ThreadPool.QueueUserWorkItem(delegate { Atender(contexto); });
            }
        }

        private static void Atender(HttpListenerContext contexto)
        {
            string[] partes = contexto.Request.Url.AbsolutePath.Trim('/').Split('/');
            int estado = 200;
            string tipo = "text/html; charset=utf-8", respuesta;
            if (contexto.Request.HttpMethod == "POST" && partes[0] == "wsrfsap.asmx")
            {
                tipo = "text/xml; charset=utf-8";
                respuesta = Servicio(new StreamReader(contexto.Request.InputStream).ReadToEnd(), out estado);
            }
            else if (partes.Length >= 2 && partes.Length <= 3 && partes[0] == "sap")
            {
                Thread.Sleep(espera);
                respuesta = Pagina(Uri.UnescapeDataString(partes[1]), partes.Length == 3 && partes[2] == "salir", contexto.Request.QueryString["codigo"]);
            }
            else
            {
                estado = 404;
                respuesta = "No encontrado";
            }
            byte[] datos = Encoding.UTF8.GetBytes(respuesta);
            contexto.Response.StatusCode = estado;
            contexto.Response.ContentType = tipo;
            contexto.Response.ContentLength64 = datos.Length;
            contexto.Response.OutputStream.Write(datos, 0, datos.Length);
            contexto.Response.Close();
        }

        private static string Pagina(string sistema, bool salir, string codigo)
        {
            if (salir)
            {
                Console.WriteLine("{0}: salir", sistema);
                return "<html><head><title>" + WebUtility.HtmlEncode(sistema) + "</title></head><body>Sesion cerrada</body></html>";
            }
            StringBuilder lista = new StringBuilder();
            lock (recibidos)
            {
                if (!recibidos.ContainsKey(sistema))
                    recibidos[sistema] = new List<string>();
                if (codigo != null)
                {
                    recibidos[sistema].Add(codigo);
                    Console.WriteLine("{0}: {1}", sistema, codigo);
                }
                foreach (string recibido in recibidos[sistema])
                    lista.Append("<li>").Append(WebUtility.HtmlEncode(recibido)).Append("</li>");
            }
            string nombre = WebUtility.HtmlEncode(sistema);
            return "<html><head><title>" + nombre + "</title></head><body><h1>" + nombre + "</h1>"
                + "<form action=\"/sap/" + Uri.EscapeDataString(sistema) + "\"><input type=\"text\" name=\"codigo\"></form>"
                + "<ul>" + lista + "</ul></body></html>";
        }

        private static string Servicio(string peticion, out int estado)
        {
            XNamespace soap = Soap;
            XElement llamada = null;
            try
            {
                XElement cuerpo = XDocument.Parse(peticion).Root.Element(soap + "Body");
                llamada = cuerpo == null ? null : cuerpo.Elements().FirstOrDefault();
            }
            catch (System.Xml.XmlException)
            {
            }
            XElement contenido;
            if (llamada != null && llamada.Name == Tempuri + "Configuraciones")
            {
                estado = 200;
                XElement configuracion = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "configuracion.xml"));
                foreach (XElement elemento in configuracion.DescendantsAndSelf())
                    elemento.Name = Tempuri + elemento.Name.LocalName;
                configuracion.Name = Tempuri + "ConfiguracionesResult";
                contenido = new XElement(Tempuri + "ConfiguracionesResponse", configuracion);
            }
            else
            {
                estado = 500;
                contenido = new XElement(soap + "Fault",
                    new XElement("faultcode", "soap:Client"),
                    new XElement("faultstring", "Operacion desconocida: " + (llamada == null ? "(ninguna)" : llamada.Name.ToString())));
            }
            return new XDocument(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XElement(soap + "Body", contenido))).ToString();
        }
    }
}
