/*
 * Shows the given ids in a list, in the order received, until Salir closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace navegador_sap
{
    /// <summary>
    /// Lista de los ids auditados
    /// </summary>
    public partial class frmverids : Form
    {
        public frmverids(List<string> ids)
        {
            InitializeComponent();
            // Items are added one by one as given, and repeats are kept.
            foreach (string id in ids)
            {
                lbids.Items.Add(id);
            }
        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
