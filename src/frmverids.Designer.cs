namespace navegador_sap
{
    partial class frmverids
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
            this.lbids = new System.Windows.Forms.ListBox();
            this.btnSalir = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbids
            // 
            this.lbids.Location = new System.Drawing.Point(0, 0);
            this.lbids.Name = "lbids";
            this.lbids.Size = new System.Drawing.Size(239, 270);
            this.lbids.TabIndex = 0;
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
            // frmverids
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(239, 298);
            this.Controls.Add(this.btnSalir);
            this.Controls.Add(this.lbids);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmverids";
            this.Text = "IDs leidos";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListBox lbids;
        private System.Windows.Forms.Button btnSalir;
    }
}
