/*
 * Starts the navigator form for the fixed name MILLO with settings read from config.xml in the
 * program's own folder. Unless Local is set, the two lists of SAP systems, Urls and Urld, are then
 * replaced by the ones the configuration service returns.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using navegador_sap.wsrfsap;

namespace navegador_sap
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Configuracion config = LeerConfiguracion(Path.GetDirectoryName(typeof(Program).Assembly.Location));
            Application.Run(new frmNavegador(config, "MILLO"));
        }

        /// <summary>
        /// Lee config.xml del directorio; sin config local las listas de sistemas vienen del servicio
        /// </summary>
        static Configuracion LeerConfiguracion(string directorio)
        {
            Configuracion config;
            XmlSerializer serializer = new XmlSerializer(typeof(Configuracion));
            using (FileStream archivo = new FileStream(Path.Combine(directorio, "config.xml"), FileMode.Open, FileAccess.Read))
            {
                config = (Configuracion)serializer.Deserialize(archivo);
            }
            // This overwrites whatever the file held, so LOG resolves Archivolog against the
            // program's folder.
            config.Directorioactual = directorio;

            if (!config.Local)
            {
                try
                {
                    RFSAP rf = new RFSAP();
                    rf.Url = config.Servicio;
                    // A call that throws is only logged, and a null answer changes nothing; either
                    // way the lists from config.xml stay.
                    Configuracion remota = rf.Configuraciones();
                    if (remota != null)
                    {
                        config.Urls = remota.Urls;
                        config.Urld = remota.Urld;
                    }
                }
                catch (Exception ex)
                {
                    LOG.guardarlog(ex, config);
                }
            }
            return config;
        }
    }
}
