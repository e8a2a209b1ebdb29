/*
 * Runs a full-screen web browser on a Windows CE handheld that opens one of a configured list of
 * URLs and types each scanned barcode into the loaded page as simulated key presses followed by
 * Enter. On load it asks the platform for its manufacturer and starts either the Symbol reader API
 * or the Intermec reader, and both feed HandleData. HandleData sends a code at once when the
 * browser is idle and nothing is waiting, and otherwise queues it. The send timer is switched off
 * by Navigating and on again by DocumentCompleted, so queued codes are typed one per finished
 * page, and exit and closing are refused while any remain. An options dialog can replace the
 * configuration, and an audit panel keeps the distinct codes that were typed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

using System.Runtime.InteropServices;
using System.Threading;
using System.Web.Services.Protocols;
using System.Web.Services;

using navegador_sap.wsrfsap;
using Selnerix.RF.UI;
using System.Drawing;

namespace navegador_sap
{
    /// <summary>
    ///     LANZADOR DE SAP
    ///     
    ///     Navegador con lectura de scanner motorola o intermec</summary>
    public class frmNavegador : Form
    {
        #region enmSystemParametersInfo enum

        /// <summary>
        /// Action codes for SystemParametersInfo; only SPI_GETPLATFORMMANUFACTURER is passed in
        /// this class, to pick which scanner to start.
        /// </summary>
        private enum enmSystemParametersInfo : int 
        { 
            SPI_GETPLATFORMTYPE = 0x0101, /* Determine if smartphone or PTM */ 
            SPI_GETOEMINFO = 0x0102, /* Get OEM Info */ 
            SPI_GETPROJECTNAME = 0x0103, /* Get Project Code Name */ 
            SPI_GETPLATFORMNAME = 0x0104, /* Get Platform Name */ 
            SPI_GETBOOTMENAME = 0x0105, /* Get BootMe Name */ 
            SPI_GETPLATFORMMANUFACTURER = 0x0106, /* Get Platform Manufacturer Name */ 
            SPI_GETUUID = 0x0107, /* Get Platform's Uuid from WinCE HAL. */ 
            SPI_GETGUIDPATTERN = 0x0108            /* Get the GUID Partner ID */ 
        }

        #endregion

        #region Funciones WinCE

        /// <summary>
        /// Presiona una tecla determinada
        /// </summary>
		[DllImport("coredll.dll", EntryPoint = "keybd_event", SetLastError = true)]
        public static extern void keybd_event(
        byte bVk,
        byte bScan,
        int dwFlags,
        int dwExtraInfo);

        /// <summary>
        /// Consulta la informacion del sistema por medio del parametro
        /// segun la const enmSystemParametersInfo
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "SystemParametersInfo", SetLastError = true)]  // SystemParametersInfo (for string buffers CE 3.0>)
        private static extern int SystemParametersInfoString(int uiAction, int uiParam, StringBuilder pvParam, int fWinIni); 

        #endregion

        #region mantenimiento del diccionario de teclas

        /// <summary>
        /// dicionario de caracteres especiales para conversion en teclas
        /// </summary>
        private static Dictionary<char, byte> KeyPresses;

        #endregion

        /// <summary>
        /// Application name used as the form title and as the caption of every message box; it
        /// stays empty unless the configuration constructor sets it.
        /// </summary>
        private string Version = "";

        #region Scaner Intermec independencia

        /// <summary>
        /// Controlador de las lecturas del scaner intermec
        /// </summary>
        private Intermec.DataCollection.BarcodeReader bcr;

        #endregion

        #region controles

        /// <summary>
        /// Browser that receives the simulated keystrokes; its IsBusy and ReadyState decide whether
        /// a scan is typed now or queued.
        /// </summary>
        private System.Windows.Forms.WebBrowser hwb;
        /// <summary>
        /// Sends one queued code per tick and then switches itself off; the designer sets a 10 ms
        /// interval and starts it enabled.
        /// </summary>
        private System.Windows.Forms.Timer tmrEnvio;
        /// <summary>
        /// Its item order matches ListaUrls, so SelectedIndex is used directly as an index into
        /// that list.
        /// </summary>
        private System.Windows.Forms.ComboBox cboUrls;
        private Selnerix.RF.UI.Botonimagen btnat;
        private Selnerix.RF.UI.Botonimagen btnad;
        private Selnerix.RF.UI.Botonimagen btnConectar;
        private Selnerix.RF.UI.Botonimagen btnexit;
        private Selnerix.RF.UI.Botonimagen btnopc;
        private Selnerix.RF.UI.Botonimagen btnAuditar;
        private System.Windows.Forms.Panel pnlAuditar;
        private System.Windows.Forms.Label lblIDs;
        private Selnerix.RF.UI.Botonimagen btnLimpiar;
        /// <summary>
        /// Shows the queue length, refreshed each time a page finishes loading.
        /// </summary>
        private System.Windows.Forms.Label lblCola;
        private System.Windows.Forms.Button btnAuditarIDs;
        private System.Windows.Forms.Button btnVerIDsLeidos;
        /// <summary>
        /// Keeps the wait cursor in step with the browser's loading state.
        /// </summary>
        private System.Windows.Forms.Timer tmrbloq;
        /// <summary>
        /// Closes the form after 3000 ms, which gives the logoff page from desconectar time to load
        /// before exit.
        /// </summary>
        private System.Windows.Forms.Timer tmrsalir;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion


        /// <summary>
        /// Fills ListaUrls and the combo box in the same order, so a combo index selects the
        /// matching urlSAP; the 120 x 120 client size set here replaces the designer size until
        /// Load maximizes the window.
        /// </summary>
        public frmNavegador(urlSAP[] listaUrls)
        {
            ListaUrls.AddRange(listaUrls);
            InitializeComponent();
            this.ClientSize = new Size(120, 120);
            foreach (urlSAP url in listaUrls)
            {
                cboUrls.Items.Add(url.Nombre);
            }
            this.Text = this.Version;
        }

        /// <summary>
        /// constructor por instancia de configuracion
        /// </summary>
        /// <param name="config">objeto de configuracion</param>
        /// <param name="nombre">Nombre de la aplicacion para mostrar en los mensajes</param>
        public frmNavegador(Configuracion config, string nombre)
        {
            // Set before the try block so message boxes raised later carry the application name
            // even if the rest of the setup fails.
            Version = nombre;
            try
            {
                if (config != null)
                    this._config = config;


                // The URLs are copied before InitializeComponent creates the combo box, and the
                // combo is then filled from ListaUrls to keep both lists aligned.
                ListaUrls.AddRange(config.Urls);
                InitializeComponent();
                foreach (urlSAP url in ListaUrls)
                {
                    cboUrls.Items.Add(url.Nombre);
                }
                this.Text = this.Version;

                // When Botones has entries, four buttons are hidden first and only the ones named
                // are shown again; btnad and btnat are not hidden here, so naming them only sets
                // them visible. With no entries the designer visibility is kept.
                if (config.Botones != null)
                    if (config.Botones.GetLength(0) > 0)
                    {
                        this.btnexit.Visible = false;
                        this.btnopc.Visible = false;
                        this.btnConectar.Visible = false;
                        this.btnAuditar.Visible = false;

                        #region configurar botones a mostrar

                        foreach (string sBoton in config.Botones)
                        {
                            // Names are trimmed and lower-cased before matching, so " Apagar" and
                            // "APAGAR" both show the exit button; unknown names are ignored.
                            switch (sBoton.Trim().ToLower())
                            {
                                case "apagar":
                                    this.btnexit.Visible = true;
                                    break;
                                case "adelante":
                                    this.btnad.Visible = true;
                                    break;
                                case "atras":
                                    this.btnat.Visible = true;
                                    break;
                                case "opciones":
                                    this.btnopc.Visible = true;
                                    break;
                                case "conectar":
                                    this.btnConectar.Visible = true;
                                    break;
                                case "auditar":
                                    this.btnAuditar.Visible = true;
                                    break;
                            }
                        }
                        #endregion
                    }

            }
            catch (Exception ex)
            {
                // Any failure during setup is logged, and the form is left as far as it got.
                LOG.guardarlog(ex, _config);
            }
        }

        /// <summary>
        /// Constructor defautl
        /// </summary>
        public frmNavegador()
        {
            InitializeComponent();
        }

        #region botones

        /// <summary>
        /// Navigates to the URL at the selected combo index; new Uri throws on a malformed address,
        /// which is reported together with the configured text.
        /// </summary>
        private void conectar_Click(object sender, EventArgs e)
        {
            if (cboUrls.SelectedIndex != -1)
            {
                try
                {
                    this.hwb.Url = new Uri(ListaUrls[cboUrls.SelectedIndex].Url.Trim());
                }
                catch (Exception ex)
                {
                    MessageBox.Show("La url no esta bien formada. " + ListaUrls[cboUrls.SelectedIndex].Url + " - " + ex.Message, Version);
                }
            }
            else
            {
                MessageBox.Show("Debe selecciona una opcion valida", Version);
            }
        }
        /// <summary>
        /// KeyPreview is on, so the form sees these keys before the focused control: F13 toggles
        /// the options button, F4 exits, F12 restarts a Symbol read, F5 connects and F8 toggles the
        /// audit panel.
        /// </summary>
        private void frmNavegador_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode ==Keys.Up)
            {
            }

            if (e.KeyCode ==Keys.Down)
            {
            }

            if (e.KeyCode ==Keys.Left)
            {
            }

            if (e.KeyCode ==Keys.Right)
            {

            }
            if (e.KeyCode == Keys.Enter)
            {
                // On Enter the browser's busy state is polled at most ten times before the handler
                // returns.
                int intIntentos = 0;
                while (this.hwb.IsBusy)
                {
                    if (intIntentos >= 10)
                        break;
                    intIntentos++;
                }
            }
            if (e.KeyCode == Keys.F13)
            {
                btnopc.Visible = !btnopc.Visible;
            }
            if (e.KeyCode == Keys.F4)
            {
                Exit_Click(sender, e);
            }
            // F12 only acts when the Symbol reader started; the read is stopped and started again
            // in the foreground.
            if (e.KeyCode == Keys.F12 && isReaderInitiated)
            {
                // evento para prender el botton 
                myScanSampleAPI.StopRead();
                myScanSampleAPI.isBackground = false;
                myScanSampleAPI.StartRead(false);

            }
            else if (e.KeyCode == Keys.F5)
            {
                conectar_Click(sender, e);
            }
            else if (e.KeyCode == Keys.F8)
            {
                pnlAuditar.Visible = !pnlAuditar.Visible;
            }
        }
        #region navegador

        /// <summary>
        /// Stops the send timer so no queued code is typed into a page that is still loading, and
        /// shows the wait cursor.
        /// </summary>
        private void hwb_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            this.tmrEnvio.Enabled = false;
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
        }
        /// <summary>
        /// A finished page refreshes the queue count and enables the send timer, whose next tick
        /// types one queued code; focus goes back to the browser so the keystrokes land in the
        /// page.
        /// </summary>
        private void hwb_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            lblCola.Text = IdsQueue.Count.ToString() ;
            this.tmrEnvio.Enabled = true;
            hwb.Focus();
        } 

        #endregion
        /// <summary>
        /// Exit is refused while codes are queued, and the send timer is turned on to drain them.
        /// Otherwise the Symbol reader is released, the logoff URL is loaded without messages and
        /// tmrsalir closes the form 3000 ms later.
        /// </summary>
        private void Exit_Click(object sender, EventArgs e)
        {
            if (IdsQueue.Count > 0)
            {
                this.tmrEnvio.Enabled = true;
                MessageBox.Show("Faltan Ids por procesar", Version);       
            }
            else
            {
                if(isReaderInitiated)
                {
                    myScanSampleAPI.DetachReadNotify();
                    myScanSampleAPI.TermReader();
                }
                this.tmrEnvio.Enabled = false;
                this.desconectar(false);
                this.tmrsalir.Enabled = true;
                
            }
        }

        /// <summary>
        /// Cancels the close while codes remain queued and restarts the send timer so they can
        /// still be typed.
        /// </summary>
        private void frmNavegador_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (IdsQueue.Count > 0)
            {
                this.tmrEnvio.Enabled = true;
                MessageBox.Show("Faltan Ids por procesar", Version);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Evento que lee cada vez que el motorola leyo algo valido
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void myReader_ReadNotify(Object Sender, EventArgs e)
        {
            try
            {
                // The notification can arrive off the UI thread, so it is re-dispatched through
                // the same handler with Invoke before the reader data or any control is touched.
                if (this.InvokeRequired)
                {
                    this.Invoke(myReadNotifyHandler, new object[] { Sender, e });
                }
                else
                {
                    // Read the data from the Reader
                    Symbol.Barcode.ReaderData myData = myScanSampleAPI.Reader.GetNextReaderData();

                    // Check the ReaderData's Result
                    switch (myData.Result)
                    {
                        // The next read is started only after HandleData has queued or sent the code.
                        case Symbol.Results.SUCCESS:
                            // Handle the Data locally.
                            HandleData(myData);

                            // A new read is started after each successful scan, so the reader
                            // keeps scanning in the background.
                            myScanSampleAPI.StartRead(false);
                            break;
                        // A cancelled read is restarted at once so the scanner stays armed.
                        case Symbol.Results.CANCELED:
                            // The Read has been Canceled before being finished.
                            // Prepare to restart the read
                            myScanSampleAPI.StartRead(false);
                            break;
                        // With no data or a disabled interface the read is stopped and started
                        // again rather than shown to the user.
                        case Symbol.Results.NOREAD_INTERFACEREADERDISABLED: // PRUEBA PARA QUE NO SALGA MENSAJE DE DESCONECTADO
                        case Symbol.Results.NOREAD_ERROR:
                            // There is no data in the reader to be read.
                            myScanSampleAPI.StopRead();
                            myScanSampleAPI.StartRead(false);
                            break;
                        default: // Something else happened. Notify the User
                            if (myData.Result == Symbol.Results.NOREAD_INTERFACEREADERDISABLED)
                            {
                                MessageBox.Show("scanner incompatible", Version);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Read errors are logged and shown, and the reader is not restarted in this path.
                LOG.guardarlog(ex.Message + Environment.NewLine + ex.StackTrace, _config);
                MessageBox.Show("Error realizando lectura" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, Version);
            }
        }
        #endregion

        #region Logica del sistema
        /// <summary>
        /// True only after the Symbol reader API initialized; exit, F12 and the read handling
        /// depend on it.
        /// </summary>
        private bool isReaderInitiated = false;
        /// <summary>
        /// Set when the Intermec reader is started.
        /// </summary>
        private bool isIntermecReaderInitiated = false;

        /// <summary>
        /// listado de url configuradas en el lanzador
        /// </summary>
        private List<urlSAP> ListaUrls = new List<urlSAP>();

        /// <summary>
        /// Cola de Datos a procesar, dado que la central aveces esta ocupada esperando a comosguir enviar los 
        /// siguuentes comandos
        /// </summary>
        private Queue<string> IdsQueue = new Queue<string>();

        /// <summary>
        /// variable para contar los registros que se han leido
        /// </summary>
        private int registrosLeidos = 0;

        /// <summary>
        /// variable para saber las lecturas que se han procesado
        /// </summary>
        private int registrosProcesados = 0;

        /// <summary>
        /// Configuracion del lanzador
        /// </summary>
        private Configuracion _config = new Configuracion();

        /// <summary>
        /// Envia el siguiente dato pendiente de la cola
        /// </summary>
        private void tmrEnvio_Tick(object sender, EventArgs e)
        {
            if (IdsQueue.Count > 0)
            {

                // IdsQueue is a queue, so each tick sends the oldest code first. The
                // timer turns itself off after one send and is only turned on again by
                // DocumentCompleted, Exit_Click or the Closing handler, so at most one queued code
                // goes out per finished page load.
                sendDataWebBrowser(IdsQueue.Dequeue());
                registrosProcesados++;
            }
            this.tmrEnvio.Enabled = false;
        }

        /// <summary>
        /// lista de los ids enviados al navegador
        /// </summary>
        private List<string> lsids = new List<string>();
        /// <summary>
        /// Toggled by btnAuditarIDs; while true, sendDataWebBrowser records each distinct code it
        /// types into lsids.
        /// </summary>
        private bool blnauditarids = false;

        /// <summary>
        /// Funcion que envia el dato leido en modo comando (escribiendo cada caracter
        /// </summary>
        /// <param name="data"></param>
        private void sendDataWebBrowser(string data)
        {
            #region eliminacion escape

            // Each non-blank Eliminar entry is removed everywhere in the code before typing; for
            // example, with Eliminar {"-"} the code "A-123-B" is typed as "A123B".
            if(this._config.Eliminar!=null)
            {
                if (this._config.Eliminar.GetLength(0) > 0)
                {
                    foreach (string dato in this._config.Eliminar)
                    {
                        if (string.IsNullOrEmpty(dato.Trim()))
                            continue;
                        if (data.Contains(dato))
                        {
                            data = data.Replace(dato, "");
                        }
                    }
                }
            }
            #endregion

            // Convert the string into an array of characters.
            char[] xch = data.ToCharArray();

            byte keyvalue;

            // The browser's window handle is passed as keybd_event's extra-info value; the keys go
            // to whatever window has focus, which is why focus is kept on the browser.
            Int32 Handle = hwb.Handle.ToInt32();
            foreach (char ch in xch)
            {
                // The character's code, raised to upper case, is used as the virtual key unless the
                // table maps it. Digits and letters line up with their virtual keys this way, but
                // the punctuation in KeyPresses does not.
                keyvalue = convertirchar(ch);
                // Flag 0 presses the key and flag 2 (KEYEVENTF_KEYUP) releases it, so each
                // character is a full press and release.
                keybd_event(keyvalue, 0, 0, Handle);
                keybd_event(keyvalue, 0, 2, Handle);
            }
            // The closing Enter submits the typed code to the page.
            keybd_event((byte)Keys.Enter, 0, 0, Handle);
            keybd_event((byte)Keys.Enter, 0, 2, Handle);
            
            // encargado de capturar lso ids escritos
            if (blnauditarids)
            {
                // Codes already in lsids are skipped, so each distinct code is listed once.
                string sid = lsids.Find(s => s == data);
                if (sid == null)
                {
                    // When the list holds more than 150 codes it is emptied before the new one is
                    // added; at 151 entries the next new code leaves the count at 1.
                    if (lsids.Count > 150)
                        lsids.Clear();
                    lsids.Add(data);
                    lblIDs.Text = lsids.Count.ToString();
                }                
            }

        }

        /// <summary>
        /// Metodo encargado de convertir el caracter en la tecla virtual correspondiente
        /// </summary>
        /// <param name="key">caracter a convertir</param>
        /// <returns>byte en forma de virtual key</returns>
        private byte convertirchar(char key)
        {
            // Requires cargarteclas to have filled KeyPresses during Load. Unmapped characters use
            // their upper-cased code: 'a' gives 65 and '5' gives 53, the virtual keys for A and 5.
            if (KeyPresses.ContainsKey(key))
                return KeyPresses[key];
            else return (byte)char.ToUpperInvariant(key);
        }

        #region botones anterior y siguiente
        /// <summary>
        /// Moves forward in the browser history.
        /// </summary>
        private void btnAdelante_Click(object sender, EventArgs e)
        {
            hwb.GoForward();
        }

        /// <summary>
        /// Moves back in the browser history.
        /// </summary>
        private void btnAtras_Click(object sender, EventArgs e)
        {
            hwb.GoBack();
        } 
        #endregion


        /// <summary>
        /// Evento despues de Leer
        /// </summary>
        /// <param name="TheReaderData">Data Leida</param>
        private void HandleData(Symbol.Barcode.ReaderData TheReaderData)
        {
            // A scan is queued when the browser is busy or when earlier codes are still waiting,
            // so codes are typed in scan order. For example, with two codes queued and the browser
            // idle, a new scan becomes the third in line rather than being typed ahead of them.
            if (hwb.IsBusy)
                // armar la cola
            {
                this.IdsQueue.Enqueue(TheReaderData.Text);

                // registrosLeidos counts only scans that went through the queue, not those typed
                // at once.
                registrosLeidos++; // sumar numero de datos leidos, cuestiones de debug
            }
            else if (IdsQueue.Count > 0)
            {
                // sigue llenando la lista si ya hay datos
                this.IdsQueue.Enqueue(TheReaderData.Text);
                registrosLeidos++; // sumar numero de datos leidos, cuestiones de debug
            }
            else // no esta busy entoces mostrar lo que hay
                sendDataWebBrowser(TheReaderData.Text);
        }

        /// <summary>
        /// Evento despues de Leer
        /// </summary>
        /// <param name="TheReaderData">Data Leida</param>
        private void HandleData(String TheReaderData)
        {
            // Same queue-or-send rule as the ReaderData overload, used for the plain text
            // delivered by the Intermec reader.
            if (hwb.IsBusy)
            // armar la cola
            {
                this.IdsQueue.Enqueue(TheReaderData);

                registrosLeidos++; // sumar numero de datos leidos, cuestiones de debug
            }
            else if (IdsQueue.Count > 0)
            {
                // sigue llenando la lista si ya hay datos
                this.IdsQueue.Enqueue(TheReaderData);
                registrosLeidos++; // sumar numero de datos leidos, cuestiones de debug
            }
            else // no esta busy entoces mostrar lo que hay
                sendDataWebBrowser(TheReaderData);
        }
        #endregion


        #region scaners
        /// <summary>
        /// Symbol reader wrapper, created in prendermotorola and null when the other reader or none
        /// is in use.
        /// </summary>
        private API myScanSampleAPI = null;
        /// <summary>
        /// Kept in a field so the same delegate can be re-attached after the options dialog and
        /// used for Invoke.
        /// </summary>
        private EventHandler myReadNotifyHandler = null;
        /// <summary>
        /// Lower-cased manufacturer name read at load; the reader paths are chosen by substring
        /// checks on it.
        /// </summary>
        private string manufacturer = string.Empty;

        private void barcode1_OnRead(object sender, Symbol.Barcode.ReaderData readerData)
        {
        }


        /// <summary>
        /// Builds the table of punctuation characters that cannot be typed by their character code.
        /// A new dictionary is created on each call, so calling it again does not hit duplicate-key
        /// errors from Add; the field is static and shared by every form instance.
        /// </summary>
        private void cargarteclas()
        {
            try
            {
                KeyPresses = new Dictionary<char, byte>();
                // caracter ';'
                KeyPresses.Add(';', (byte)Keys.OemSemicolon);
                // caracter ','
                KeyPresses.Add(',', (byte)Keys.Oemcomma);
                // caracter '='
                KeyPresses.Add('=', (byte)Keys.Oemplus);
                // caracter '-'
                KeyPresses.Add('-', (byte)Keys.OemMinus);
                // caracter '/'
                KeyPresses.Add('/', (byte)Keys.OemQuestion);
                // caracter '\'
                KeyPresses.Add('\\', (byte)Keys.OemPipe);
                // caracter '.'
                KeyPresses.Add('.', (byte)Keys.OemPeriod);
            }
            catch (Exception)
            {
                // Any failure while filling the table is reported to the user and the form carries
                // on.
                MessageBox.Show("Error cargando la conversion de caracteres especiales", "MILLO", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }

        }

        /// <summary>
        /// Consultar por nombre del fabricante del Dispositivo
        /// </summary>
        /// <returns></returns>
        private static string ConsultarFabricanteDispositivo()
        {
            // A 256-character buffer is given, with its capacity as uiParam. A nonzero return
            // means success, and the name is trimmed and lower-cased; on failure an empty string
            // is returned and neither scanner is started.
            StringBuilder sb = new StringBuilder(256);
            if (SystemParametersInfoString((int)enmSystemParametersInfo.SPI_GETPLATFORMMANUFACTURER, sb.Capacity, sb, 0) != 0)
                return sb.ToString().Trim().ToLower();
            else
                return String.Empty;
        }

        /// <summary>
        /// Intermec reads go through the same HandleData queue-or-send rule as Symbol reads.
        /// </summary>
        private void bcr_BarcodeRead(object sender, Intermec.DataCollection.BarcodeReadEventArgs bre)
        {
            HandleData(bre.strDataBuffer);
        }

        /// <summary>
        /// Metodo encargado de inicializar el scanner intermec
        /// </summary>
        private void prenderintermec()
        {
            // Creates the reader, hooks the read event and starts threaded reading, after which
            // scans arrive through bcr_BarcodeRead.
            bcr = new Intermec.DataCollection.BarcodeReader();
            bcr.BarcodeRead += new Intermec.DataCollection.BarcodeReadEventHandler(this.bcr_BarcodeRead);
            bcr.ThreadedRead(true);
            this.isIntermecReaderInitiated = true;
        }

        /// <summary>
        /// metodo encargado de inicializar el scaner motorola
        /// </summary>
        private void prendermotorola()
        {

            // If the reader fails to initialize the user is told and the application exits;
            // otherwise a read is started and the notification handler attached.
            myScanSampleAPI = new API();
            isReaderInitiated = myScanSampleAPI.InitReader();
            if (isReaderInitiated == false)
            {
                MessageBox.Show("No es posible encender el scanner", Version);
                Application.Exit();
            }
            else
            {
                // iniciar la lectura asincrona
                myScanSampleAPI.StartRead(false);

                // Instantiate our EventHandler (defined below)
                myReadNotifyHandler = new System.EventHandler(myReader_ReadNotify);

                // Attach the EventHandler to the API
                myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);

                // initiate I2OF5
                myScanSampleAPI.Reader.Decoders.I2OF5.Enabled = true;
                myScanSampleAPI.Reader.Decoders.I2OF5.MinimumLength = 0;
                myScanSampleAPI.Reader.Decoders.I2OF5.MaximumLength = 0;

                // Enable the Feedback Options
                myScanSampleAPI.Reader.Actions.SetParameters();
            }
            
        }
        #endregion

        /// <summary>
        /// Order matters: the key table must exist before any scan is typed, and the manufacturer
        /// must be known before a reader is chosen. Contains is used, so a manufacturer string with
        /// extra words still matches.
        /// </summary>
        private void frmNavegador_Load(object sender, EventArgs e)
        {
            // maximizar la ventana
            this.WindowState = FormWindowState.Maximized;
            // cargar la tabla de teclas si es un caracter especial
            cargarteclas();

            // identificar fabricante
            manufacturer = ConsultarFabricanteDispositivo();

            if(this.manufacturer.ToLower().Trim().Contains("motorola"))
            {
                // prender scanner MESPI
                prendermotorola();
            }
            else if(this.manufacturer.ToLower().Trim().Contains("intermec"))
            {
                // prendre scaneer intermec
                prenderintermec();
            }
        }

        private void frmNavegador_Deactivate(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The read handler is detached while the options dialog is open so scans are not typed
        /// into the browser behind it, then re-attached. Removing with a new delegate instance
        /// works because delegates compare equal by target and method.
        /// </summary>
        private void btnopc_Click(object sender, EventArgs e)
        {
            try
            {
                #region cast al frmconfig

                frmconfig opcion = null;
                #endregion 

                #region prendido desprendida del scaner
                if (this.manufacturer.Contains("intermec"))
                {
                    // le quita la lectura al scaner
                    bcr.BarcodeRead -= new Intermec.DataCollection.BarcodeReadEventHandler(this.bcr_BarcodeRead);
                    // obtiene el form
                    opcion = new frmconfig(bcr, _config);
                    opcion.ShowDialog();

                    // pone la lectura
                    bcr.BarcodeRead += new Intermec.DataCollection.BarcodeReadEventHandler(this.bcr_BarcodeRead);
                }
                else if (this.manufacturer.Contains("motorola"))
                {
                    myScanSampleAPI.DetachReadNotify();

                    // obtiene el form
                    opcion = new frmconfig(myScanSampleAPI, _config);
                    opcion.ShowDialog();

                    // pone la lectura
                    myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);
                }
                #endregion
                // The dialog's Configuracion replaces the current settings, including the Eliminar
                // list and the disconnect URLs. With no scanner there is no dialog.
                if (opcion != null)
                    this._config = opcion.Configuracion;
            }
            catch (Exception ex)
            {
                // Errors are both logged and shown, with the stack trace in the message box.
                LOG.guardarlog(ex, _config);
                MessageBox.Show("Error configurando parametros " + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, Version);
            }
        }

        /// <summary>
        /// Character 124 is '|', a second way to toggle the options button besides F13.
        /// </summary>
        private void frmNavegador_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 124)
            {
                btnopc.Visible = !btnopc.Visible;
            }
        }

        private void frmNavegador_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows or hides the audit panel, as F8 does.
        /// </summary>
        private void btnAuditar_Click(object sender, EventArgs e)
        {
            this.pnlAuditar.Visible = !this.pnlAuditar.Visible;
        }

        /// <summary>
        /// Empties the audit list and resets its counter.
        /// </summary>
        private void btnLimpiar_Click(object sender, EventArgs e)
        {
            lblIDs.Text = "0";
            lsids.Clear();
        }

        /// <summary>
        /// On Enter (character 13) focus returns to the browser.
        /// </summary>
        private void txttimer_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13) // 13 retorno
            {
                try
                {
                    hwb.Focus();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error actualizando el intervalo. digite uno valido", Version, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    LOG.guardarlog(ex, _config);
                }
            }
        }

        private void txttimer_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each toggle clears the list, so an audit always starts empty, and focus returns to the
        /// browser so scans keep reaching the page.
        /// </summary>
        private void btnAuditarIDs_Click(object sender, EventArgs e)
        {
            this.blnauditarids = !blnauditarids;
            if (this.blnauditarids)
                this.btnAuditarIDs.Text = "Apagar";
            else this.btnAuditarIDs.Text = "Prender";
            lsids.Clear();
            this.hwb.Focus();
        }

        /// <summary>
        /// The dialog receives the same list object that is being filled.
        /// </summary>
        private void btnVerIDsLeidos_Click(object sender, EventArgs e)
        {
            frmverids ids = new frmverids(this.lsids);
            ids.ShowDialog();
        }

        /// <summary>
        /// Shows the wait cursor while the browser is busy or loading and the default cursor
        /// otherwise; any exception is ignored so the timer keeps running.
        /// </summary>
        private void tmrbloq_Tick(object sender, EventArgs e)
        {
            try
            {
                if (hwb.IsBusy || hwb.ReadyState == WebBrowserReadyState.Loading)
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                else
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            catch 
            {
                
            }
        }
        /// <summary>
        /// Loads the logoff URL for the current selection, with messages shown on failure.
        /// </summary>
        private void btndesconectar_Click(object sender, EventArgs e)
        {
            this.desconectar(true);
        }

        /// <summary>
        /// Delegate used to post the logoff navigation through BeginInvoke.
        /// </summary>
        private delegate void delsalir(string url);
        private void salir(string url)
        {
            this.hwb.Url = new Uri(url);
        }
        /// <summary>
        /// Finds every Urld entry whose name matches the combo text, trimmed and
        /// case-insensitively, and navigates to it. With no selection it returns silently; mensaje
        /// decides whether missing or malformed addresses are reported.
        /// </summary>
        private void desconectar(bool mensaje)
        {
            if (string.IsNullOrEmpty(this.cboUrls.Text))
                return;
            if (_config.Urld == null)
            {
                if (mensaje)
                {
                    MessageBox.Show("No se puede desconectar, falta direccion", Version, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }
            else
            {
                if (_config.Urld.GetLength(0) == 0)
                {
                    if (mensaje)
                    {
                        MessageBox.Show("No se puede desconectar, falta direccion", Version, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    }
                }
                else
                {
                    foreach (urlSAP url in _config.Urld)
                    {
                        // Every matching entry is loaded in turn, each waiting for the previous
                        // page to finish.
                        if (url.Nombre.Trim().ToLower() == this.cboUrls.Text.Trim().ToLower())
                        {
                            try
                            {
                                // The navigation is posted with BeginInvoke, so this method does
                                // not wait inside the Url setter. The loop below waits at most
                                // about 180 × 100 ms = 18 s for the page to stop loading, handling
                                // the window's messages meanwhile, so that the posted navigation runs.
                                this.hwb.BeginInvoke(new delsalir(salir), new object[] { url.Url.Trim() });

                                int cont = 0;
                                while (hwb.IsBusy || hwb.ReadyState == WebBrowserReadyState.Loading)
                                {
                                    Application.DoEvents();
                                    Thread.Sleep(100);
                                    cont++;
                                    if (cont > 179)
                                    {
                                        break;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                if (mensaje)
                                {
                                    MessageBox.Show("La url no esta bien formada. " + url.Nombre + " - " + url.Url + " - " + ex.Message, Version);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes the form; the Closing handler can still cancel this if codes were queued in the
        /// meantime.
        /// </summary>
        private void tmrsalir_Tick(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNavegador));
            this.hwb = new System.Windows.Forms.WebBrowser();
            this.tmrEnvio = new System.Windows.Forms.Timer();
            this.cboUrls = new System.Windows.Forms.ComboBox();
            this.pnlAuditar = new System.Windows.Forms.Panel();
            this.btnVerIDsLeidos = new System.Windows.Forms.Button();
            this.btnAuditarIDs = new System.Windows.Forms.Button();
            this.lblCola = new System.Windows.Forms.Label();
            this.lblIDs = new System.Windows.Forms.Label();
            this.tmrbloq = new System.Windows.Forms.Timer();
            this.tmrsalir = new System.Windows.Forms.Timer();
            this.btnLimpiar = new Selnerix.RF.UI.Botonimagen();
            this.btnAuditar = new Selnerix.RF.UI.Botonimagen();
            this.btnopc = new Selnerix.RF.UI.Botonimagen();
            this.btnexit = new Selnerix.RF.UI.Botonimagen();
            this.btnConectar = new Selnerix.RF.UI.Botonimagen();
            this.btnad = new Selnerix.RF.UI.Botonimagen();
            this.btnat = new Selnerix.RF.UI.Botonimagen();
            this.pnlAuditar.SuspendLayout();
            this.SuspendLayout();
            // 
            // hwb
            // 
            this.hwb.Location = new System.Drawing.Point(0, 31);
            this.hwb.Name = "hwb";
            this.hwb.Size = new System.Drawing.Size(239, 267);
            this.hwb.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.hwb_Navigating);
            this.hwb.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.hwb_DocumentCompleted);
            // 
            // tmrEnvio
            // 
            this.tmrEnvio.Enabled = true;
            this.tmrEnvio.Interval = 10;
            this.tmrEnvio.Tick += new System.EventHandler(this.tmrEnvio_Tick);
            // 
            // cboUrls
            // 
            this.cboUrls.Location = new System.Drawing.Point(22, 3);
            this.cboUrls.Name = "cboUrls";
            this.cboUrls.Size = new System.Drawing.Size(60, 22);
            this.cboUrls.TabIndex = 0;
            // 
            // pnlAuditar
            // 
            this.pnlAuditar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlAuditar.Controls.Add(this.btnVerIDsLeidos);
            this.pnlAuditar.Controls.Add(this.btnAuditarIDs);
            this.pnlAuditar.Controls.Add(this.lblCola);
            this.pnlAuditar.Controls.Add(this.btnLimpiar);
            this.pnlAuditar.Controls.Add(this.lblIDs);
            this.pnlAuditar.Location = new System.Drawing.Point(0, 26);
            this.pnlAuditar.Name = "pnlAuditar";
            this.pnlAuditar.Size = new System.Drawing.Size(239, 23);
            this.pnlAuditar.Visible = false;
            // 
            // btnVerIDsLeidos
            // 
            this.btnVerIDsLeidos.Location = new System.Drawing.Point(176, 0);
            this.btnVerIDsLeidos.Name = "btnVerIDsLeidos";
            this.btnVerIDsLeidos.Size = new System.Drawing.Size(41, 19);
            this.btnVerIDsLeidos.TabIndex = 25;
            this.btnVerIDsLeidos.TabStop = false;
            this.btnVerIDsLeidos.Text = "Ver";
            this.btnVerIDsLeidos.Click += new System.EventHandler(this.btnVerIDsLeidos_Click);
            // 
            // btnAuditarIDs
            // 
            this.btnAuditarIDs.Location = new System.Drawing.Point(104, 1);
            this.btnAuditarIDs.Name = "btnAuditarIDs";
            this.btnAuditarIDs.Size = new System.Drawing.Size(69, 19);
            this.btnAuditarIDs.TabIndex = 24;
            this.btnAuditarIDs.TabStop = false;
            this.btnAuditarIDs.Text = "Prender";
            this.btnAuditarIDs.Click += new System.EventHandler(this.btnAuditarIDs_Click);
            // 
            // lblCola
            // 
            this.lblCola.Location = new System.Drawing.Point(271, 1);
            this.lblCola.Name = "lblCola";
            this.lblCola.Size = new System.Drawing.Size(17, 20);
            // 
            // lblIDs
            // 
            this.lblIDs.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.lblIDs.Location = new System.Drawing.Point(3, 0);
            this.lblIDs.Name = "lblIDs";
            this.lblIDs.Size = new System.Drawing.Size(73, 20);
            this.lblIDs.Text = "0";
            this.lblIDs.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tmrbloq
            // 
            this.tmrbloq.Enabled = true;
            this.tmrbloq.Tick += new System.EventHandler(this.tmrbloq_Tick);
            // 
            // tmrsalir
            // 
            this.tmrsalir.Interval = 3000;
            this.tmrsalir.Tick += new System.EventHandler(this.tmrsalir_Tick);
            // 
            // btnLimpiar
            // 
            this.btnLimpiar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.btnLimpiar.Image = ((System.Drawing.Image)(resources.GetObject("btnLimpiar.Image")));
            this.btnLimpiar.Location = new System.Drawing.Point(83, 0);
            this.btnLimpiar.Name = "btnLimpiar";
            this.btnLimpiar.Size = new System.Drawing.Size(19, 21);
            this.btnLimpiar.TabIndex = 18;
            this.btnLimpiar.Click += new System.EventHandler(this.btnLimpiar_Click);
            // 
            // btnAuditar
            // 
            this.btnAuditar.Image = ((System.Drawing.Image)(resources.GetObject("btnAuditar.Image")));
            this.btnAuditar.Location = new System.Drawing.Point(152, 3);
            this.btnAuditar.Name = "btnAuditar";
            this.btnAuditar.Size = new System.Drawing.Size(21, 21);
            this.btnAuditar.TabIndex = 16;
            this.btnAuditar.Click += new System.EventHandler(this.btnAuditar_Click);
            // 
            // btnopc
            // 
            this.btnopc.Image = ((System.Drawing.Image)(resources.GetObject("btnopc.Image")));
            this.btnopc.Location = new System.Drawing.Point(175, 3);
            this.btnopc.Name = "btnopc";
            this.btnopc.Size = new System.Drawing.Size(19, 21);
            this.btnopc.TabIndex = 13;
            this.btnopc.Click += new System.EventHandler(this.btnopc_Click);
            // 
            // btnexit
            // 
            this.btnexit.Image = ((System.Drawing.Image)(resources.GetObject("btnexit.Image")));
            this.btnexit.Location = new System.Drawing.Point(196, 3);
            this.btnexit.Name = "btnexit";
            this.btnexit.Size = new System.Drawing.Size(21, 21);
            this.btnexit.TabIndex = 10;
            this.btnexit.Click += new System.EventHandler(this.Exit_Click);
            // 
            // btnConectar
            // 
            this.btnConectar.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btnConectar.Image = ((System.Drawing.Image)(resources.GetObject("btnConectar.Image")));
            this.btnConectar.Location = new System.Drawing.Point(83, 3);
            this.btnConectar.Name = "btnConectar";
            this.btnConectar.Size = new System.Drawing.Size(21, 21);
            this.btnConectar.TabIndex = 9;
            this.btnConectar.Click += new System.EventHandler(this.conectar_Click);
            // 
            // btnad
            // 
            this.btnad.Image = ((System.Drawing.Image)(resources.GetObject("btnad.Image")));
            this.btnad.Location = new System.Drawing.Point(129, 3);
            this.btnad.Name = "btnad";
            this.btnad.Size = new System.Drawing.Size(21, 21);
            this.btnad.TabIndex = 8;
            this.btnad.Click += new System.EventHandler(this.btnAdelante_Click);
            // 
            // btnat
            // 
            this.btnat.Image = ((System.Drawing.Image)(resources.GetObject("btnat.Image")));
            this.btnat.Location = new System.Drawing.Point(106, 3);
            this.btnat.Name = "btnat";
            this.btnat.Size = new System.Drawing.Size(21, 21);
            this.btnat.TabIndex = 7;
            this.btnat.Click += new System.EventHandler(this.btnAtras_Click);
            // 
            // frmNavegador
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(239, 298);
            this.ControlBox = false;
            this.Controls.Add(this.pnlAuditar);
            this.Controls.Add(this.btnAuditar);
            this.Controls.Add(this.btnopc);
            this.Controls.Add(this.btnexit);
            this.Controls.Add(this.btnConectar);
            this.Controls.Add(this.btnad);
            this.Controls.Add(this.btnat);
            this.Controls.Add(this.cboUrls);
            this.Controls.Add(this.hwb);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "frmNavegador";
            this.Text = "Millo 4.5";
            this.Deactivate += new System.EventHandler(this.frmNavegador_Deactivate);
            this.Load += new System.EventHandler(this.frmNavegador_Load);
            this.Activated += new System.EventHandler(this.frmNavegador_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmNavegador_Closing);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmNavegador_KeyPress);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmNavegador_KeyDown);
            this.pnlAuditar.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
