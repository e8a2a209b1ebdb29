/*
 * Holds the SOAP client for the configuration service and the data it exchanges. Configuraciones
 * sends an empty wrapped call to whatever Url is set on the proxy and returns the answer as a
 * Configuracion. The public properties of Configuracion are also what Program reads from
 * config.xml through XmlSerializer.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace navegador_sap.wsrfsap
{
    /// <summary>
    /// Cliente del servicio web de configuracion
    /// </summary>
    [WebServiceBinding(Name = "RFSAPSoap", Namespace = "http://tempuri.org/")]
    public class RFSAP : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://tempuri.org/Configuraciones", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Configuracion Configuraciones()
        {
            object[] resultados = this.Invoke("Configuraciones", new object[0]);
            // Invoke returns the wrapped response's values, and element 0 is the return value. It
            // is null when the service sends none, which Program checks before use.
            return (Configuracion)resultados[0];
        }
    }

    public class Configuracion
    {
        public string Archivoconfig { get; set; }
        public string Archivolog { get; set; }
        public string Directorioactual { get; set; }
        public string Servicio { get; set; }
        public bool Local { get; set; }
        public bool Log { get; set; }
        public string[] Botones { get; set; }
        public string[] Eliminar { get; set; }
        public urlSAP[] Urls { get; set; }
        public urlSAP[] Urld { get; set; }
    }

    public class urlSAP
    {
        public string Nombre { get; set; }
        public string Url { get; set; }
    }
}
