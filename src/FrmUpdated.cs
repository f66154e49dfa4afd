/*
 * Builds a fixed-size tool window centred on screen with one docked label; the constructor only
 * lays it out.
 */
using System.Windows.Forms;

namespace EscProgrammer
{
    //A small form that tells the user the ESC configuration was updated.
    public class FrmUpdated : Form
    {
        private Label lblUpdated;

        public FrmUpdated()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblUpdated = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblUpdated
            // 
            this.lblUpdated.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUpdated.Name = "lblUpdated";
            this.lblUpdated.Text = "The ESC configuration was updated.";
            this.lblUpdated.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FrmUpdated
            // 
            this.ClientSize = new System.Drawing.Size(260, 80);
            this.Controls.Add(this.lblUpdated);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmUpdated";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Updated";
            this.ResumeLayout(false);
        }
    }
}
