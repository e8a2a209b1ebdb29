// Stand-in for the Motorola (Symbol) scanner SDK: a Reader whose reads complete with the scans of
// the ESCANER file (ArchivoEscaner.cs), raising ReadNotify from the reader's own thread.
using System;
using System.Collections.Generic;
using System.Threading;
using Escaner;

namespace Symbol
{
    public enum Results
    {
        SUCCESS = 0,
        CANCELED,
        NOREAD_INTERFACEREADERDISABLED,
        NOREAD_ERROR,
        E_SCN_DEVICEFAILURE,
        E_SCN_READTIMEOUT,
        E_SCN_READINCOMPATIBLE
    }
}

namespace Symbol.Generic
{
    public class ReaderData
    {
        public Results Result { get; set; }
    }
}

namespace Symbol.Barcode
{
    public class AuxData
    {
        public int Length { get; set; }
        public string Text { get; set; }
    }

    public class ReaderData : Symbol.Generic.ReaderData
    {
        public string Text { get; set; }
        public AuxData AuxData { get; set; }
        public int BufferSize { get; set; }
        public string Event { get; set; }
        public string Type { get; set; }
        public string Source { get; set; }
    }

    public class I2OF5
    {
        public bool Enabled { get; set; }
        public int MinimumLength { get; set; }
        public int MaximumLength { get; set; }
    }

    public class Decoders
    {
        public I2OF5 I2OF5 { get; } = new I2OF5();
    }

    public class Actions
    {
        private readonly Reader lector;

        internal Actions(Reader lector)
        {
            this.lector = lector;
        }

        public void Enable() { lector.Encender(); }
        public void Disable() { lector.Apagar(); }
        public void Read(ReaderData datos) { lector.Leer(datos); }
        public void Flush() { lector.Cancelar(); }
        /// <summary>
        /// This is empty here, so changed Decoders settings such as the I2OF5 lengths never reach
        /// scanning; in the Symbol SDK it sends the changed parameters to the scanner.
        /// </summary>
        public void SetParameters() { }
    }

    public class Reader : IDisposable
    {
        public event EventHandler ReadNotify;
        public Actions Actions { get; }
        public Decoders Decoders { get; } = new Decoders();

        private readonly object candado = new object();
        private readonly Queue<ReaderData> terminadas = new Queue<ReaderData>();
        private ReaderData pendiente;
        private int avisos;
        private ArchivoEscaner archivo;
        private volatile bool encendido;

        public Reader()
        {
            Actions = new Actions(this);
        }

        public ReaderData GetNextReaderData()
        {
            lock (candado)
                return terminadas.Count > 0 ? terminadas.Dequeue() : null;
        }

        internal void Encender()
        {
            if (encendido)
                return;
            archivo = new ArchivoEscaner();
            encendido = true;
            new Thread(Trabajar) { IsBackground = true, Name = "Symbol.Barcode.Reader" }.Start();
        }

        internal void Apagar()
        {
            encendido = false;
        }

        internal void Leer(ReaderData datos)
        {
            lock (candado)
                pendiente = datos;
        }

        internal void Cancelar()
        {
            lock (candado)
            {
                if (pendiente != null)
                    Terminar(Results.CANCELED, "");
            }
        }

        private void Terminar(Results resultado, string texto)
        {
            pendiente.Result = resultado;
            pendiente.Text = texto;
            pendiente.AuxData = new AuxData { Length = texto.Length, Text = texto };
            pendiente.BufferSize = texto.Length;
            pendiente.Event = resultado.ToString();
            pendiente.Type = "texto";
            pendiente.Source = archivo.Ruta;
            terminadas.Enqueue(pendiente);
            pendiente = null;
            avisos++;
        }

        private void Trabajar()
        {
            while (encendido)
            {
                int aviso;
                lock (candado)
                {
                    string linea = pendiente != null ? archivo.Siguiente() : null;
                    if (linea != null)
                        Terminar(Results.SUCCESS, linea);
                    aviso = avisos;
                    avisos = 0;
                }
                for (; aviso > 0 && encendido; aviso--)
                {
                    EventHandler lectura = ReadNotify;
                    if (lectura != null)
                        lectura(this, EventArgs.Empty);
                }
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            Apagar();
        }
    }
}
