using System;
using System.IO;
using navegador_sap.wsrfsap;

namespace navegador_sap
{
    /// <summary>
    /// Registro de errores en Directorioactual\Archivolog, solo con Log prendido
    /// </summary>
    public static class LOG
    {
        public static void guardarlog(Exception ex, Configuracion config)
        {
            guardarlog(ex.Message + Environment.NewLine + ex.StackTrace, config);
        }

        public static void guardarlog(string mensaje, Configuracion config)
        {
            try
            {
                if (config.Log)
                    File.AppendAllText(Path.Combine(config.Directorioactual, config.Archivolog), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + mensaje + Environment.NewLine);
            }
            catch
            {
                // quien llama ya esta en un catch
            }
        }
    }
}
