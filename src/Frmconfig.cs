/*
 * Lets the user edit a working copy of the application settings, test a configuration web service,
 * try the barcode scanner and write a registry value for the on-screen keyboard. Each scanner
 * constructor copies the caller's Configuracion field by field into _config, keeps the caller's
 * object in _configact, fills the controls with cargarconfig and hooks one of two scanner types to
 * the read-test list. Checkbox and text handlers write straight into _config. On closing,
 * organizarconfig pulls in the remaining control values, _config is written to disk and exposed
 * through the Configuracion property only if the user answers Yes, and the scanner hookup made by
 * the constructor is undone.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using navegador_sap.wsrfsap;
using System.IO;
using System.Xml.Serialization;
namespace navegador_sap
{
    public partial class frmconfig : Form
    {

        /// <summary>
        /// Set only by the Symbol constructor; btnPA_Click and myReader_ReadNotify dereference it,
        /// and it stays null on the other two construction paths.
        /// </summary>
        private API myScanSA;
        /// <summary>
        /// Kept in a field so myReader_ReadNotify can marshal itself onto the UI thread through the
        /// same delegate, and so the same instance is handed to AttachReadNotify.
        /// </summary>
        private EventHandler myReadNotifyHandler = null;
        private Intermec.DataCollection.BarcodeReader mybrc;
        /// <summary>
        /// Working copy edited by the form; its changes reach _configact only after a Yes on
        /// closing.
        /// </summary>
        private Configuracion _config;
        /// <summary>
        /// Returns the object passed to the constructor until a save on closing swaps in _config.
        /// </summary>
        public Configuracion Configuracion
        {
            get { return _configact; }
            set { _configact = value; }
        }
        private Configuracion _configact;
        /// <summary>
        /// These flags tell frmconfig_Closing which hookup to undo; each constructor sets at most
        /// one of them.
        /// </summary>
        private bool isReaderInitiated = false;
        private bool isIntermecReaderInitiated = false;
       
        /// <summary>
        /// Builds only the controls: no settings are loaded and no scanner is attached, so _config
        /// stays null.
        /// </summary>
        public frmconfig()
        {
            InitializeComponent();
            ClientSize = new Size(320, 320);
        }

        /// <summary>
        /// Settings are copied one by one rather than sharing the object, so scalar edits stay off
        /// the caller's instance until saved; array-valued settings such as Eliminar remain shared
        /// references until organizarconfig assigns a new array.
        /// </summary>
        public frmconfig(API myScanSampleAPI, Configuracion config)
        {
            InitializeComponent();
            myScanSA = myScanSampleAPI;
            _config = new Configuracion();
            _config.Archivoconfig = config.Archivoconfig;
            _config.Archivolog = config.Archivolog;
            _config.Botones = config.Botones;
            _config.Directorioactual = config.Directorioactual;
            _config.Eliminar = config.Eliminar;
            _config.Local = config.Local;
            _config.Log = config.Log;
            _config.Servicio = config.Servicio;
            _config.Urls = config.Urls;
            _config.Urld = config.Urld;
            _configact = config;
            cargarconfig();
            this.txtws.Enabled = !_config.Local;

            // DetachReadNotify runs before this form's handler is attached; frmconfig_Closing
            // calls it again on exit.
            this.myReadNotifyHandler = new EventHandler(this.myReader_ReadNotify);
            myScanSA.DetachReadNotify();
            myScanSA.AttachReadNotify(myReadNotifyHandler);
            isReaderInitiated = true;
            

        }

        /// <summary>
        /// The Intermec path subscribes and starts threaded reading before copying the settings;
        /// the same handler is removed in frmconfig_Closing.
        /// </summary>
        public frmconfig(Intermec.DataCollection.BarcodeReader brc,Configuracion config)
        {
            InitializeComponent();
            mybrc = brc;
            isIntermecReaderInitiated = true;
            mybrc.BarcodeRead +=new Intermec.DataCollection.BarcodeReadEventHandler(bcr_BarcodeReadconfig);
            mybrc.ThreadedRead(true);
            _config = new Configuracion();
            _config.Archivoconfig = config.Archivoconfig;
            _config.Archivolog = config.Archivolog;
            _config.Botones = config.Botones;
            _config.Directorioactual = config.Directorioactual;
            _config.Eliminar = config.Eliminar;
            _config.Local = config.Local;
            _config.Log = config.Log;
            _config.Servicio = config.Servicio;
            _config.Urls = config.Urls;
            _config.Urld = config.Urld;
            _configact = config;

            cargarconfig();
            // A local configuration disables the service address box, the same rule
            // chklocal_CheckStateChanged applies later.
            this.txtws.Enabled = !_config.Local;



        }

        /// <summary>
        /// The Contains check keeps duplicate exclusions out of lbexc. Setting Checked here raises
        /// CheckStateChanged whenever the value changes, and those handlers write the same value
        /// back into _config.
        /// </summary>
        private void cargarconfig()
        {
            this.txtws.Text = _config.Servicio;
            this.txtws.Tag = _config.Servicio;
            foreach (string itemeliminar in _config.Eliminar)
            {
                if (!lbexc.Items.Contains(itemeliminar))
                    lbexc.Items.Add(itemeliminar);
            }
            this.chklocal.Checked = _config.Local;
            this.chklog.Checked = _config.Log;
        }

        private void btnwebGuardar_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stops any read in progress, clears the background flag and starts a foreground read, the
        /// same sequence the read handler uses after a successful scan.
        /// </summary>
        private void btnPA_Click(object sender, EventArgs e)
        {
          
          
           myScanSA.StopRead();
           myScanSA.isBackground = false;
           myScanSA.StartRead(false);
        }

        private void frmconfig_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Up) {
            
            }
            if (e.KeyCode == Keys.Down) { 
            
            }    
            if (e.KeyCode == Keys.Left) {
            }
            if (e.KeyCode == Keys.Right) {
            }
            if (e.KeyCode == Keys.Enter) { }
        }

        /// <summary>
        /// Writes AllowChange under the Sip key with the same two values as the keyboard buttons,
        /// chosen by the checkbox state. An exception is logged only when Log is set and is
        /// otherwise ignored.
        /// </summary>
        private void cbteclado_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                if ((sender as CheckBox).Checked)
                    Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\ControlPanel\\Sip", "AllowChange", "00000001", Microsoft.Win32.RegistryValueKind.String);
                else
                    Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\ControlPanel\\Sip", "AllowChange", "00000000", Microsoft.Win32.RegistryValueKind.String);
            }
            catch (Exception ex)
            {
                if (_config.Log)
                {
                    LOG.guardarlog(ex.Message + Environment.NewLine + ex.StackTrace, _config);
                }
               
            }
        }

        /// <summary>
        /// organizarconfig runs before the prompt so the saved file includes the address and the
        /// exclusion list. On Yes, the edited copy replaces _configact. The scanner hookups are
        /// undone whether or not the user saves.
        /// </summary>
        private void frmconfig_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            organizarconfig();
            if (MessageBox.Show("¿ Desea guardar la configuracion ?", "MILLO",
            MessageBoxButtons.YesNo, MessageBoxIcon.Question,
            MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                guardarconfiguracion(_config);
                _configact = _config;
            }
            if (isReaderInitiated)
                myScanSA.DetachReadNotify();
            else if (isIntermecReaderInitiated)
                mybrc.BarcodeRead -= new Intermec.DataCollection.BarcodeReadEventHandler(bcr_BarcodeReadconfig);
        }

        /// <summary>
        /// Serializes config to Directorioactual\Archivoconfig; FileMode.Create overwrites an
        /// existing file. For example, "\Data" and "config.xml" give "\Data\config.xml". The empty
        /// namespace mapping keeps the default xsi and xsd declarations off the root element.
        /// Returns true on success; on any exception it logs, shows the message and returns false.
        /// </summary>
        public bool guardarconfiguracion(Configuracion config)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(config.GetType());
                FileStream file = new FileStream(string.Format("{0}\\{1}", config.Directorioactual, config.Archivoconfig), FileMode.Create);

                var ns = new XmlSerializerNamespaces();
                ns.Add("", "");

                serializer.Serialize(file, config, ns);

                file.Close();
                file = null;
                return true;
            }
            catch (Exception ex)
            {
                LOG.guardarlog(ex, _configact);
                MessageBox.Show("Error guardando la configuración " + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, "MILLO");

            }
            return false;


        }

        /// <summary>
        /// Servicio is read again because Validating only fires when the box loses focus. Eliminar
        /// gets a freshly built array, so the array shared with the caller's object is not
        /// modified.
        /// </summary>
        private void organizarconfig()
        {
            List<string> excluir=new List<string>();
            _config.Servicio = this.txtws.Text;
            foreach (var item in this.lbexc.Items)
            {
                excluir.Add(item.ToString());  
            }
            _config.Eliminar = excluir.ToArray();
       }

        private void txtws_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _config.Servicio = this.txtws.Text;
        }

        /// <summary>
        /// Checking local disables address entry; unchecking enables it again.
        /// </summary>
        private void chklocal_CheckStateChanged(object sender, EventArgs e)
        {
            _config.Local = (sender as CheckBox).Checked;
            this.txtws.Enabled = !_config.Local;
            
        }

        private void chklog_CheckStateChanged(object sender, EventArgs e)
        {
            _config.Log = (sender as CheckBox).Checked;
        }

        /// <summary>
        /// Writes the "on" value; like its pair below, a failure is logged only when Log is set.
        /// </summary>
        private void btnTecladoon_Click(object sender, EventArgs e)
        {
            try
            {
                Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\ControlPanel\\Sip", "AllowChange", "00000001", Microsoft.Win32.RegistryValueKind.String);
            }
            catch (Exception ex)
            {
                if (_config.Log)
                {
                    LOG.guardarlog(ex.Message + Environment.NewLine + ex.StackTrace, _config);
                }
               
            }
        }

        private void btntecladoof_Click(object sender, EventArgs e)
        {
            try
            {
                Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\ControlPanel\\Sip", "AllowChange", "00000000", Microsoft.Win32.RegistryValueKind.String);
            }
            catch (Exception ex)
            {
                if (_config.Log)
                {
                    LOG.guardarlog(ex.Message + Environment.NewLine + ex.StackTrace, _config);
                }
               
            }
        }

        /// <summary>
        /// Removes the selected exclusion. Errors are logged unconditionally here, unlike the
        /// keyboard handlers.
        /// </summary>
        private void btnQuitar_Click(object sender, EventArgs e)
        {
            try
            {
                lbexc.Items.Remove(lbexc.SelectedItem);
            }
            catch (Exception ex)
            {
                LOG.guardarlog(ex, _configact);
               
            }
        }

        /// <summary>
        /// Calls the service at the typed address. A non-null result replaces the list with "Nombre
        /// - Url" lines, e.g. Nombre "A" and Url "B" give "A - B", and the address is kept in
        /// _config. Any exception is shown to the user and leaves both the list and _config
        /// unchanged.
        /// </summary>
        private void btnwebprobar_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtws.Text))
            {
                try
                {
                    RFSAP rf = new RFSAP();
                    rf.Url = this.txtws.Text;
                    Configuracion cn = rf.Configuraciones();
                    if (cn != null)
                    {
                        this.lbweblista.Items.Clear();
                        if (cn.Urls != null)
                        {
                            foreach (var item in cn.Urls)
                            {
                                this.lbweblista.Items.Add(item.Nombre + " - " + item.Url);
                            }
                        }
                        _config.Servicio = this.txtws.Text;
                    }
                    
                }
                catch (Exception ex) {                    
                    MessageBox.Show("La direccion digitada no parece correcta" + System.Environment.NewLine + ex.Message + ex.StackTrace, "MILLO");                   
                }
            }
        }

        /// <summary>
        /// Ignores empty text and entries already listed; Contains compares the strings by value.
        /// </summary>
        private void btnAgregar_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtexc.Text))
            {
                if (!lbexc.Items.Contains(this.txtexc.Text))
                    lbexc.Items.Add(this.txtexc.Text);            
            }
        }

        private void btnProbar_Click(object sender, EventArgs e)
        {
        }


        #region "Lector datos"
        private void bcr_BarcodeReadconfig(object sender, Intermec.DataCollection.BarcodeReadEventArgs bre)
        {
            HandleData(bre);
        }

        /// <summary>
        /// When the notification arrives off the UI thread, Invoke re-enters this method there
        /// through the stored handler. SUCCESS shows the data and re-arms a foreground read. Device
        /// failure stops and restarts the reader, and a timeout restarts it. CANCELED leaves the
        /// reader idle. Any other result shows a message only for an incompatible read.
        /// </summary>
        private void myReader_ReadNotify(Object Sender, EventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(this.myReadNotifyHandler, new Object[] { Sender, e });
                }
                else
                {
                    Symbol.Barcode.ReaderData data = this.myScanSA.Reader.GetNextReaderData();

                    switch (data.Result)
                    {
                        case Symbol.Results.SUCCESS:
                            this.HandleData(data);
                            this.myScanSA.isBackground = false;
                            this.myScanSA.StartRead(false);
                            break;
                        case Symbol.Results.E_SCN_DEVICEFAILURE:
                            this.myScanSA.StopRead();
                            this.myScanSA.StartRead(false);
                            break;
                        case Symbol.Results.E_SCN_READTIMEOUT:
                            this.myScanSA.StartRead(false);
                            break;
                        case Symbol.Results.CANCELED:
                            break;
                        default:
                            if (data.Result == Symbol.Results.E_SCN_READINCOMPATIBLE)
                            {
                                MessageBox.Show("scanner incompatible", "MILLO");
                            }
                            break;
                    }

                }
            }
            catch (Exception ex)
            {
                LOG.guardarlog(ex.Message + Environment.NewLine + ex.StackTrace, _config);
                MessageBox.Show("Error realizando lectura" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, "Millo");

            }
        }

        /// <summary>
        /// Replaces the list with one line per field of the Symbol read.
        /// </summary>
        private void HandleData(Symbol.Barcode.ReaderData datoleido)
        {
            this.lblectura.Items.Clear();
            this.lblectura.Items.Add("codigo: " + datoleido.Text);
            this.lblectura.Items.Add("tam: " + datoleido.AuxData.Length.ToString());
            this.lblectura.Items.Add("tex adic: " + datoleido.AuxData.Text.ToString());
            this.lblectura.Items.Add("buffer: " + datoleido.BufferSize.ToString());
            this.lblectura.Items.Add("evento: " + datoleido.Event);
            this.lblectura.Items.Add("tipo: " + datoleido.Type.ToString());
            this.lblectura.Items.Add("origen: " + datoleido.Source);
        }

        /// <summary>
        /// The Intermec result shows only the buffer and its character count, e.g. "12345" gives
        /// "tam: 5".
        /// </summary>
        private void HandleData(Intermec.DataCollection.BarcodeReadEventArgs bre)
        {
            this.lblectura.Items.Clear();
            this.lblectura.Items.Add("codigo: " + bre.strDataBuffer);
            this.lblectura.Items.Add("tam: " + bre.strDataBuffer.Length.ToString());
        }
        #endregion

        private void frmconfig_Load(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Clears the read list on a click of the test page unless the inner tab control's selected
        /// index is 2.
        /// </summary>
        private void tbprueba_Click(object sender, EventArgs e)
        {
            if (this.tcscanner.SelectedIndex != 2) {

                this.lblectura.Items.Clear();
            }

        }

        /// <summary>
        /// Shows the text of the chosen "Nombre - Url" entry.
        /// </summary>
        private void lbweblista_SelectedIndexChanged(object sender, EventArgs e)
        {
            MessageBox.Show(this.lbweblista.Text);
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}
