namespace EscProgrammer
{
    partial class FrmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLoadProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.lblDigBrake = new System.Windows.Forms.Label();
            this.cboDigBrake = new System.Windows.Forms.ComboBox();
            this.lblDragBrake = new System.Windows.Forms.Label();
            this.cboDragBrake = new System.Windows.Forms.ComboBox();
            this.lblDeadBand = new System.Windows.Forms.Label();
            this.cboDeadBand = new System.Windows.Forms.ComboBox();
            this.lblMinDrive = new System.Windows.Forms.Label();
            this.cboMinDrive = new System.Windows.Forms.ComboBox();
            this.lblDriveFreq = new System.Windows.Forms.Label();
            this.cboDriveFreq = new System.Windows.Forms.ComboBox();
            this.lblOpMode = new System.Windows.Forms.Label();
            this.cboOpMode = new System.Windows.Forms.ComboBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.menuMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuMain
            // 
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile});
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Size = new System.Drawing.Size(344, 24);
            this.menuMain.TabIndex = 0;
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOpen,
            this.mnuSave,
            this.mnuLoadProfile});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Text = "&File";
            // 
            // mnuOpen
            // 
            this.mnuOpen.Name = "mnuOpen";
            this.mnuOpen.Text = "&Open configuration...";
            this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
            // 
            // mnuSave
            // 
            this.mnuSave.Name = "mnuSave";
            this.mnuSave.Text = "&Save configuration...";
            this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
            // 
            // mnuLoadProfile
            // 
            this.mnuLoadProfile.Name = "mnuLoadProfile";
            this.mnuLoadProfile.Text = "&Load profile...";
            this.mnuLoadProfile.Click += new System.EventHandler(this.mnuLoadProfile_Click);
            // 
            // lblDigBrake
            // 
            this.lblDigBrake.AutoSize = true;
            this.lblDigBrake.Location = new System.Drawing.Point(12, 43);
            this.lblDigBrake.Name = "lblDigBrake";
            this.lblDigBrake.Text = "Dig brake";
            // 
            // cboDigBrake
            // 
            this.cboDigBrake.Location = new System.Drawing.Point(140, 40);
            this.cboDigBrake.Name = "cboDigBrake";
            this.cboDigBrake.Size = new System.Drawing.Size(190, 21);
            this.cboDigBrake.TabIndex = 1;
            // 
            // lblDragBrake
            // 
            this.lblDragBrake.AutoSize = true;
            this.lblDragBrake.Location = new System.Drawing.Point(12, 75);
            this.lblDragBrake.Name = "lblDragBrake";
            this.lblDragBrake.Text = "Drag brake";
            // 
            // cboDragBrake
            // 
            this.cboDragBrake.Location = new System.Drawing.Point(140, 72);
            this.cboDragBrake.Name = "cboDragBrake";
            this.cboDragBrake.Size = new System.Drawing.Size(190, 21);
            this.cboDragBrake.TabIndex = 2;
            // 
            // lblDeadBand
            // 
            this.lblDeadBand.AutoSize = true;
            this.lblDeadBand.Location = new System.Drawing.Point(12, 107);
            this.lblDeadBand.Name = "lblDeadBand";
            this.lblDeadBand.Text = "Dead band";
            // 
            // cboDeadBand
            // 
            this.cboDeadBand.Location = new System.Drawing.Point(140, 104);
            this.cboDeadBand.Name = "cboDeadBand";
            this.cboDeadBand.Size = new System.Drawing.Size(190, 21);
            this.cboDeadBand.TabIndex = 3;
            // 
            // lblMinDrive
            // 
            this.lblMinDrive.AutoSize = true;
            this.lblMinDrive.Location = new System.Drawing.Point(12, 139);
            this.lblMinDrive.Name = "lblMinDrive";
            this.lblMinDrive.Text = "Minimum drive";
            // 
            // cboMinDrive
            // 
            this.cboMinDrive.Location = new System.Drawing.Point(140, 136);
            this.cboMinDrive.Name = "cboMinDrive";
            this.cboMinDrive.Size = new System.Drawing.Size(190, 21);
            this.cboMinDrive.TabIndex = 4;
            // 
            // lblDriveFreq
            // 
            this.lblDriveFreq.AutoSize = true;
            this.lblDriveFreq.Location = new System.Drawing.Point(12, 171);
            this.lblDriveFreq.Name = "lblDriveFreq";
            this.lblDriveFreq.Text = "Drive frequency";
            // 
            // cboDriveFreq
            // 
            this.cboDriveFreq.Location = new System.Drawing.Point(140, 168);
            this.cboDriveFreq.Name = "cboDriveFreq";
            this.cboDriveFreq.Size = new System.Drawing.Size(190, 21);
            this.cboDriveFreq.TabIndex = 5;
            this.cboDriveFreq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblOpMode
            // 
            this.lblOpMode.AutoSize = true;
            this.lblOpMode.Location = new System.Drawing.Point(12, 203);
            this.lblOpMode.Name = "lblOpMode";
            this.lblOpMode.Text = "Operating mode";
            // 
            // cboOpMode
            // 
            this.cboOpMode.Location = new System.Drawing.Point(140, 200);
            this.cboOpMode.Name = "cboOpMode";
            this.cboOpMode.Size = new System.Drawing.Size(190, 21);
            this.cboOpMode.TabIndex = 6;
            this.cboOpMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(12, 236);
            this.lblStatus.Name = "lblStatus";
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 262);
            this.Controls.Add(this.lblDigBrake);
            this.Controls.Add(this.cboDigBrake);
            this.Controls.Add(this.lblDragBrake);
            this.Controls.Add(this.cboDragBrake);
            this.Controls.Add(this.lblDeadBand);
            this.Controls.Add(this.cboDeadBand);
            this.Controls.Add(this.lblMinDrive);
            this.Controls.Add(this.cboMinDrive);
            this.Controls.Add(this.lblDriveFreq);
            this.Controls.Add(this.cboDriveFreq);
            this.Controls.Add(this.lblOpMode);
            this.Controls.Add(this.cboOpMode);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.menuMain);
            this.MainMenuStrip = this.menuMain;
            this.Name = "FrmMain";
            this.Text = "ESC Programmer";
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuMain;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuOpen;
        private System.Windows.Forms.ToolStripMenuItem mnuSave;
        private System.Windows.Forms.ToolStripMenuItem mnuLoadProfile;
        private System.Windows.Forms.Label lblDigBrake;
        internal System.Windows.Forms.ComboBox cboDigBrake;
        private System.Windows.Forms.Label lblDragBrake;
        internal System.Windows.Forms.ComboBox cboDragBrake;
        private System.Windows.Forms.Label lblDeadBand;
        internal System.Windows.Forms.ComboBox cboDeadBand;
        private System.Windows.Forms.Label lblMinDrive;
        internal System.Windows.Forms.ComboBox cboMinDrive;
        private System.Windows.Forms.Label lblDriveFreq;
        internal System.Windows.Forms.ComboBox cboDriveFreq;
        private System.Windows.Forms.Label lblOpMode;
        internal System.Windows.Forms.ComboBox cboOpMode;
        internal System.Windows.Forms.Label lblStatus;
    }
}
