// Stand-in for the Intermec scanner SDK: ThreadedRead(true) starts one reader thread that raises
// BarcodeRead on that thread for each scan of the ESCANER file (ArchivoEscaner.cs).
using System;
using System.Threading;
using Escaner;

namespace Intermec.DataCollection
{
    public class BarcodeReadEventArgs : EventArgs
    {
        public string strDataBuffer;
    }

    public delegate void BarcodeReadEventHandler(object sender, BarcodeReadEventArgs bre);

    public class BarcodeReader
    {
        public event BarcodeReadEventHandler BarcodeRead;

        private Thread hilo;
        private volatile bool leyendo;

        public void ThreadedRead(bool activar)
        {
            leyendo = activar;
            if (activar && hilo == null)
            {
                ArchivoEscaner archivo = new ArchivoEscaner();
                hilo = new Thread(() => Trabajar(archivo)) { IsBackground = true, Name = "Intermec.DataCollection.BarcodeReader" };
                hilo.Start();
            }
        }

        private void Trabajar(ArchivoEscaner archivo)
        {
            while (true)
            {
                string linea = leyendo ? archivo.Siguiente() : null;
                BarcodeReadEventHandler aviso = BarcodeRead;
                if (linea != null && aviso != null)
                    aviso(this, new BarcodeReadEventArgs { strDataBuffer = linea });
                Thread.Sleep(50);
            }
        }
    }
}
