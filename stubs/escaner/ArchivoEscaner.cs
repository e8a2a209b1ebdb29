// Stand-in for the scanner hardware of both SDKs: each line appended to the file that the
// environment variable ESCANER names, after a reader starts, is one scan.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Escaner
{
    internal class ArchivoEscaner
    {
        public readonly string Ruta = Environment.GetEnvironmentVariable("ESCANER");
        private long posicion;
        private readonly List<byte> resto = new List<byte>();
        private readonly Queue<string> lineas = new Queue<string>();

        public ArchivoEscaner()
        {
            posicion = Existe() ? new FileInfo(Ruta).Length : 0;
        }

        private bool Existe()
        {
            return !string.IsNullOrEmpty(Ruta) && File.Exists(Ruta);
        }

        /// <summary>The next scan, or null when none has been appended.</summary>
        public string Siguiente()
        {
            if (lineas.Count == 0 && Existe())
            {
                using (FileStream archivo = new FileStream(Ruta, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                {
                    archivo.Seek(posicion, SeekOrigin.Begin);
                    int b;
                    while ((b = archivo.ReadByte()) != -1)
                    {
                        posicion++;
                        if (b != '\n')
                        {
                            resto.Add((byte)b);
                            continue;
                        }
                        string linea = Encoding.UTF8.GetString(resto.ToArray()).TrimEnd('\r');
                        resto.Clear();
                        if (linea.Length > 0)
                            lineas.Enqueue(linea);
                    }
                }
            }
            return lineas.Count > 0 ? lineas.Dequeue() : null;
        }
    }
}
