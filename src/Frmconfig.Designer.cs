namespace navegador_sap
{
    partial class frmconfig
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tcconfig = new System.Windows.Forms.TabControl();
            this.tbweb = new System.Windows.Forms.TabPage();
            this.chklocal = new System.Windows.Forms.CheckBox();
            this.lbweblista = new System.Windows.Forms.ListBox();
            this.btnwebprobar = new System.Windows.Forms.Button();
            this.txtws = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tplocal = new System.Windows.Forms.TabPage();
            this.btnAgregar = new System.Windows.Forms.Button();
            this.txtexc = new System.Windows.Forms.TextBox();
            this.chklog = new System.Windows.Forms.CheckBox();
            this.btnQuitar = new System.Windows.Forms.Button();
            this.lbexc = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tpscanner = new System.Windows.Forms.TabPage();
            this.tcscanner = new System.Windows.Forms.TabControl();
            this.tpprueba = new System.Windows.Forms.TabPage();
            this.lblectura = new System.Windows.Forms.ListBox();
            this.btnPA = new System.Windows.Forms.Button();
            this.tpteclado = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.btntecladoof = new System.Windows.Forms.Button();
            this.btnTecladoon = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.tbayuda = new System.Windows.Forms.TabPage();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnSalir = new System.Windows.Forms.Button();
            this.tcconfig.SuspendLayout();
            this.tbweb.SuspendLayout();
            this.tplocal.SuspendLayout();
            this.tpscanner.SuspendLayout();
            this.tcscanner.SuspendLayout();
            this.tpprueba.SuspendLayout();
            this.tpteclado.SuspendLayout();
            this.tbayuda.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcconfig
            // 
            this.tcconfig.Controls.Add(this.tbweb);
            this.tcconfig.Controls.Add(this.tplocal);
            this.tcconfig.Controls.Add(this.tpscanner);
            this.tcconfig.Controls.Add(this.tpteclado);
            this.tcconfig.Controls.Add(this.tbayuda);
            this.tcconfig.Dock = System.Windows.Forms.DockStyle.Top;
            this.tcconfig.Location = new System.Drawing.Point(0, 0);
            this.tcconfig.Name = "tcconfig";
            this.tcconfig.SelectedIndex = 0;
            this.tcconfig.Size = new System.Drawing.Size(328, 272);
            this.tcconfig.TabIndex = 0;
            // 
            // tbweb
            // 
            this.tbweb.Controls.Add(this.chklocal);
            this.tbweb.Controls.Add(this.lbweblista);
            this.tbweb.Controls.Add(this.btnwebprobar);
            this.tbweb.Controls.Add(this.txtws);
            this.tbweb.Controls.Add(this.label1);
            this.tbweb.Location = new System.Drawing.Point(4, 25);
            this.tbweb.Name = "tbweb";
            this.tbweb.Size = new System.Drawing.Size(320, 243);
            this.tbweb.Text = "Web";
            // 
            // chklocal
            // 
            this.chklocal.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.chklocal.Location = new System.Drawing.Point(8, 3);
            this.chklocal.Name = "chklocal";
            this.chklocal.Size = new System.Drawing.Size(134, 20);
            this.chklocal.TabIndex = 8;
            this.chklocal.Text = "Utilizar Config. Local";
            this.chklocal.CheckStateChanged += new System.EventHandler(this.chklocal_CheckStateChanged);
            // 
            // lbweblista
            // 
            this.lbweblista.Location = new System.Drawing.Point(8, 93);
            this.lbweblista.Name = "lbweblista";
            this.lbweblista.Size = new System.Drawing.Size(299, 146);
            this.lbweblista.TabIndex = 5;
            this.lbweblista.SelectedIndexChanged += new System.EventHandler(this.lbweblista_SelectedIndexChanged);
            // 
            // btnwebprobar
            // 
            this.btnwebprobar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnwebprobar.Location = new System.Drawing.Point(252, 3);
            this.btnwebprobar.Name = "btnwebprobar";
            this.btnwebprobar.Size = new System.Drawing.Size(65, 20);
            this.btnwebprobar.TabIndex = 4;
            this.btnwebprobar.Text = "Probar";
            this.btnwebprobar.Click += new System.EventHandler(this.btnwebprobar_Click);
            // 
            // txtws
            // 
            this.txtws.Location = new System.Drawing.Point(8, 49);
            this.txtws.Multiline = true;
            this.txtws.Name = "txtws";
            this.txtws.Size = new System.Drawing.Size(299, 42);
            this.txtws.TabIndex = 2;
            this.txtws.Validating += new System.ComponentModel.CancelEventHandler(this.txtws_Validating);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(203, 20);
            this.label1.Text = "Servicio Configuracion";
            // 
            // tplocal
            // 
            this.tplocal.Controls.Add(this.btnAgregar);
            this.tplocal.Controls.Add(this.txtexc);
            this.tplocal.Controls.Add(this.chklog);
            this.tplocal.Controls.Add(this.btnQuitar);
            this.tplocal.Controls.Add(this.lbexc);
            this.tplocal.Controls.Add(this.label2);
            this.tplocal.Location = new System.Drawing.Point(4, 25);
            this.tplocal.Name = "tplocal";
            this.tplocal.Size = new System.Drawing.Size(320, 243);
            this.tplocal.Text = "Local";
            // 
            // btnAgregar
            // 
            this.btnAgregar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAgregar.Location = new System.Drawing.Point(260, 6);
            this.btnAgregar.Name = "btnAgregar";
            this.btnAgregar.Size = new System.Drawing.Size(57, 21);
            this.btnAgregar.TabIndex = 8;
            this.btnAgregar.Text = "Agregar";
            this.btnAgregar.Click += new System.EventHandler(this.btnAgregar_Click);
            // 
            // txtexc
            // 
            this.txtexc.Location = new System.Drawing.Point(49, 5);
            this.txtexc.Name = "txtexc";
            this.txtexc.Size = new System.Drawing.Size(73, 23);
            this.txtexc.TabIndex = 1;
            // 
            // chklog
            // 
            this.chklog.Location = new System.Drawing.Point(4, 123);
            this.chklog.Name = "chklog";
            this.chklog.Size = new System.Drawing.Size(156, 20);
            this.chklog.TabIndex = 6;
            this.chklog.Text = "Guardar log de errores";
            this.chklog.CheckStateChanged += new System.EventHandler(this.chklog_CheckStateChanged);
            // 
            // btnQuitar
            // 
            this.btnQuitar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnQuitar.Location = new System.Drawing.Point(239, 122);
            this.btnQuitar.Name = "btnQuitar";
            this.btnQuitar.Size = new System.Drawing.Size(68, 21);
            this.btnQuitar.TabIndex = 4;
            this.btnQuitar.Text = "Quitar";
            this.btnQuitar.Click += new System.EventHandler(this.btnQuitar_Click);
            // 
            // lbexc
            // 
            this.lbexc.Location = new System.Drawing.Point(3, 34);
            this.lbexc.Name = "lbexc";
            this.lbexc.Size = new System.Drawing.Size(304, 82);
            this.lbexc.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(4, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 20);
            this.label2.Text = "Excluir";
            // 
            // tpscanner
            // 
            this.tpscanner.Controls.Add(this.tcscanner);
            this.tpscanner.Controls.Add(this.btnPA);
            this.tpscanner.Location = new System.Drawing.Point(4, 25);
            this.tpscanner.Name = "tpscanner";
            this.tpscanner.Size = new System.Drawing.Size(320, 243);
            this.tpscanner.Text = "Escaner";
            // 
            // tcscanner
            // 
            this.tcscanner.Controls.Add(this.tpprueba);
            this.tcscanner.Location = new System.Drawing.Point(8, 3);
            this.tcscanner.Name = "tcscanner";
            this.tcscanner.SelectedIndex = 0;
            this.tcscanner.Size = new System.Drawing.Size(295, 171);
            this.tcscanner.TabIndex = 0;
            // 
            // tpprueba
            // 
            this.tpprueba.Controls.Add(this.lblectura);
            this.tpprueba.Location = new System.Drawing.Point(4, 25);
            this.tpprueba.Name = "tpprueba";
            this.tpprueba.Size = new System.Drawing.Size(287, 142);
            this.tpprueba.Text = "Probar";
            this.tpprueba.Click += new System.EventHandler(this.tbprueba_Click);
            // 
            // lblectura
            // 
            this.lblectura.Location = new System.Drawing.Point(3, 9);
            this.lblectura.Name = "lblectura";
            this.lblectura.Size = new System.Drawing.Size(280, 130);
            this.lblectura.TabIndex = 1;
            // 
            // btnPA
            // 
            this.btnPA.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPA.Location = new System.Drawing.Point(8, 180);
            this.btnPA.Name = "btnPA";
            this.btnPA.Size = new System.Drawing.Size(68, 20);
            this.btnPA.TabIndex = 3;
            this.btnPA.Text = "Prender";
            this.btnPA.Click += new System.EventHandler(this.btnPA_Click);
            // 
            // tpteclado
            // 
            this.tpteclado.Controls.Add(this.label4);
            this.tpteclado.Controls.Add(this.btntecladoof);
            this.tpteclado.Controls.Add(this.btnTecladoon);
            this.tpteclado.Controls.Add(this.label3);
            this.tpteclado.Location = new System.Drawing.Point(4, 25);
            this.tpteclado.Name = "tpteclado";
            this.tpteclado.Size = new System.Drawing.Size(320, 243);
            this.tpteclado.Text = "Teclado";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 66);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(284, 40);
            this.label4.Text = "Este cambio requiere reiniciar el dispositivo movil.";
            // 
            // btntecladoof
            // 
            this.btntecladoof.Location = new System.Drawing.Point(88, 32);
            this.btntecladoof.Name = "btntecladoof";
            this.btntecladoof.Size = new System.Drawing.Size(72, 20);
            this.btntecladoof.TabIndex = 2;
            this.btntecladoof.Text = "Apagar";
            this.btntecladoof.Click += new System.EventHandler(this.btntecladoof_Click);
            // 
            // btnTecladoon
            // 
            this.btnTecladoon.Location = new System.Drawing.Point(10, 32);
            this.btnTecladoon.Name = "btnTecladoon";
            this.btnTecladoon.Size = new System.Drawing.Size(72, 20);
            this.btnTecladoon.TabIndex = 1;
            this.btnTecladoon.Text = "Prender";
            this.btnTecladoon.Click += new System.EventHandler(this.btnTecladoon_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(257, 21);
            this.label3.Text = "Mostrar u Ocultar el teclado de windows";
            // 
            // tbayuda
            // 
            this.tbayuda.Controls.Add(this.textBox2);
            this.tbayuda.Controls.Add(this.textBox1);
            this.tbayuda.Controls.Add(this.label5);
            this.tbayuda.Location = new System.Drawing.Point(4, 25);
            this.tbayuda.Name = "tbayuda";
            this.tbayuda.Size = new System.Drawing.Size(320, 243);
            this.tbayuda.Text = "Ayuda";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(4, 113);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(303, 130);
            this.textBox2.TabIndex = 3;
            this.textBox2.Text = "Version 4.6\r\n- Soporte a Intermec\r\n\r\nVersion 4.5\r\n- control no abrir millo 2 veces\r\n- boton desconectar";
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.Control;
            this.textBox1.Location = new System.Drawing.Point(4, 28);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(303, 78);
            this.textBox1.TabIndex = 1;
            this.textBox1.Text = "F5 - Volver a conectar al servidor\r\nF8 - Activar el panel de lectura\r\nF12 - Prender el scanner\r\nF13 - Ocultar boton Opciones";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(4, 4);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(110, 20);
            this.label5.Text = "Teclas Rapidas";
            // 
            // btnSalir
            // 
            this.btnSalir.Location = new System.Drawing.Point(0, 274);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new System.Drawing.Size(55, 18);
            this.btnSalir.TabIndex = 1;
            this.btnSalir.Text = "Salir";
            this.btnSalir.Click += new System.EventHandler(this.btnSalir_Click);
            // 
            // frmconfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(328, 316);
            this.Controls.Add(this.btnSalir);
            this.Controls.Add(this.tcconfig);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmconfig";
            this.Text = "Configuracion";
            this.Load += new System.EventHandler(this.frmconfig_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmconfig_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmconfig_KeyDown);
            this.tcconfig.ResumeLayout(false);
            this.tbweb.ResumeLayout(false);
            this.tplocal.ResumeLayout(false);
            this.tpscanner.ResumeLayout(false);
            this.tcscanner.ResumeLayout(false);
            this.tpprueba.ResumeLayout(false);
            this.tpteclado.ResumeLayout(false);
            this.tbayuda.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tcconfig;
        private System.Windows.Forms.TabPage tbweb;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtws;
        private System.Windows.Forms.TabPage tplocal;
        private System.Windows.Forms.ListBox lbweblista;
        private System.Windows.Forms.Button btnwebprobar;
        private System.Windows.Forms.TextBox txtexc;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnQuitar;
        private System.Windows.Forms.ListBox lbexc;
        private System.Windows.Forms.TabPage tpscanner;
        private System.Windows.Forms.Button btnPA;
        private System.Windows.Forms.TabPage tpteclado;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chklog;
        private System.Windows.Forms.Button btntecladoof;
        private System.Windows.Forms.Button btnTecladoon;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chklocal;
        private System.Windows.Forms.Button btnAgregar;
        private System.Windows.Forms.TabControl tcscanner;
        private System.Windows.Forms.TabPage tpprueba;
        private System.Windows.Forms.ListBox lblectura;
        private System.Windows.Forms.TabPage tbayuda;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button btnSalir;
    }
}
