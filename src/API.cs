using System;

namespace navegador_sap
{
    /// <summary>
    /// Manejo del lector motorola: encender, apagar y pedir lecturas
    /// </summary>
    public class API
    {
        /// <summary>
        /// lector del dispositivo
        /// </summary>
        public Symbol.Barcode.Reader Reader = null;

        /// <summary>
        /// con la lectura en segundo plano no se piden lecturas
        /// </summary>
        public bool isBackground = false;

        private bool lecturaPendiente = false;
        private int avisosCancelados = 0;
        private EventHandler manejadorLectura = null;

        public bool InitReader()
        {
            try
            {
                Reader = new Symbol.Barcode.Reader();
                // se suscribe antes que los formularios para saber que la lectura termino; el aviso de
                // una lectura cancelada por StopRead no es de la lectura que empezo despues
                Reader.ReadNotify += delegate
                {
                    lock (this)
                    {
                        if (avisosCancelados > 0)
                            avisosCancelados--;
                        else
                            lecturaPendiente = false;
                    }
                };
                Reader.Actions.Enable();
                return true;
            }
            catch (Exception)
            {
                Reader = null;
                return false;
            }
        }

        public void TermReader()
        {
            if (Reader != null)
            {
                Reader.Actions.Flush();
                Reader.Actions.Disable();
                Reader.Dispose();
                Reader = null;
            }
        }

        public void StartRead(bool disparo)
        {
            if (Reader != null && !lecturaPendiente && !isBackground)
            {
                lecturaPendiente = true;
                Reader.Actions.Read(new Symbol.Barcode.ReaderData());
            }
        }

        public void StopRead()
        {
            if (Reader != null)
            {
                Reader.Actions.Flush();
                lock (this)
                {
                    if (lecturaPendiente)
                        avisosCancelados++;
                    lecturaPendiente = false;
                }
            }
        }

        public void AttachReadNotify(EventHandler manejador)
        {
            manejadorLectura = manejador;
            Reader.ReadNotify += manejador;
        }

        public void DetachReadNotify()
        {
            if (manejadorLectura != null)
                Reader.ReadNotify -= manejadorLectura;
            manejadorLectura = null;
        }
    }
}
