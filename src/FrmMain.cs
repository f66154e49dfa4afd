/*
 * Keeps one DataHandle for the life of the window and refreshes the six boxes and the status line
 * from its profile after every change. Opening a file copies its first four blocks into the
 * DataDef arrays, decodes them with FindESCConfig, then shows the result. Saving reads the boxes
 * back into Profile, encodes it with CalculateRawData and writes the blocks out. All three menu
 * actions go through RunOnFile, which logs any exception and reports it.
 */
using System;
using System.Windows.Forms;

namespace EscProgrammer
{
    //The main window: shows the profile for editing and opens, saves and loads its files.
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Shared by open, save and load, so each action replaces the values the previous one left.
        /// </summary>
        private DataHandle dataHandle;

        public FrmMain()
        {
            InitializeComponent();
            dataHandle = new DataHandle();
            // Filling the boxes here means they hold the setting lists before any file is opened.
            ShowProfile();
        }

        private void ShowProfile()
        {
            dataHandle.SetupProfileDisplay(cboDigBrake, cboDragBrake, cboDeadBand, cboMinDrive, cboDriveFreq, cboOpMode);
            DataDef.ProfileDef p = dataHandle.DataConfig.Profile;
            // With motorTimingTrip 12 this line ends "190 °F / 88 °C", as the form tests expect.
            lblStatus.Text = "Saved: " + p.DataTimeValue + "    Motor timing trip: "
                + dataHandle.motor_Temp_Tables_F(p.motorTimingTrip) + " °F / "
                + dataHandle.motor_Temp_Tables_C(p.motorTimingTrip) + " °C";
        }

        /// <summary>
        /// Reads 256 values: block 0 is the configuration block, block 1 the data block, block 2
        /// the timing block and block 3 the extra block, 32 values each.
        /// </summary>
        internal void OpenConfiguration(string path)
        {
            // read returns 256 values, but only the first 128 (blocks 0 to 3) are copied.
            byte[] values = new IOhandle(path).read();
            DataDef d = dataHandle.DataConfig;
            // The DataByte copies keep the bytes that CalculateRawData does not write.
            Array.Copy(values, 0, d.DataByte1, 0, 32);
            Array.Copy(values, 0, d.DataByte2, 0, 32);
            Array.Copy(values, 32, d.RawDataValues, 0, 32);
            Array.Copy(values, 32, d.DataByte3, 0, 32);
            Array.Copy(values, 64, d.RawTimingValues, 0, 32);
            Array.Copy(values, 64, d.DataByte4, 0, 32);
            Array.Copy(values, 96, d.RawExtraData, 0, 32);
            Array.Copy(values, 96, d.DataByte5, 0, 32);
            // CalculateRawData writes the profile number to byte 28 of the configuration block.
            d.CURRENT_PROFILE_NUMBER = d.DataByte1[28];
            // Cleared before each decode.
            d.DATA_OUT_CHECKED = 0;
            dataHandle.FindESCConfig(d.DataByte1);
            ShowProfile();
            // The message comes after the refresh, so the decoded values are already shown behind
            // it.
            if (!string.IsNullOrEmpty(d.ERROR_CHECK_STRING))
                MessageBox.Show(d.ERROR_CHECK_STRING);
        }

        /// <summary>
        /// Writes the profile in the window as blocks 0 to 3 of 256 values, zeros after.
        /// </summary>
        internal void SaveConfiguration(string path)
        {
            DataDef d = dataHandle.DataConfig;
            d.Profile.digBrake = Convert.ToDouble(cboDigBrake.Text);
            d.Profile.dragBrake = Convert.ToDouble(cboDragBrake.Text);
            d.Profile.deadBand = Convert.ToDouble(cboDeadBand.Text);
            d.Profile.minimumDrive = Convert.ToDouble(cboMinDrive.Text);
            // The drive frequency is kept as the zero-based index, so item 2 ("4 kHz") is stored
            // as 2.
            d.Profile.driveFreq = (byte)cboDriveFreq.SelectedIndex;
            d.Profile.OpModeIndex = (byte)(cboOpMode.SelectedIndex + 1);
            // This fills DataByte2 to DataByte5 from Profile. Its range warnings are shown, but
            // the save still goes ahead.
            dataHandle.CalculateRawData();
            if (!string.IsNullOrEmpty(d.ERROR_CHECK_OUT_STRING))
                MessageBox.Show(d.ERROR_CHECK_OUT_STRING);
            // Blocks 4 to 7 are always zero, so the file always has 256 values.
            byte[] values = new byte[256];
            Array.Copy(d.DataByte2, 0, values, 0, 32);
            Array.Copy(d.DataByte3, 0, values, 32, 32);
            Array.Copy(d.DataByte4, 0, values, 64, 32);
            Array.Copy(d.DataByte5, 0, values, 96, 32);
            new IOhandle(path).write(values);
        }

        internal void LoadProfile(string path)
        {
            // FileName must be set before InitData, which loads the profile from that path.
            dataHandle.DataConfig.FileName = path;
            dataHandle.InitData();
            ShowProfile();
        }

        /// <summary>
        /// Disposes the dialog in every case and does nothing on Cancel. An exception from the
        /// action is logged with ClsErrorLog and then shown with the file name.
        /// </summary>
        private void RunOnFile(FileDialog dialog, Action<string> action)
        {
            using (dialog)
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                try
                {
                    action(dialog.FileName);
                }
                catch (Exception ex)
                {
                    new ClsErrorLog("FrmMain", this, ex);
                    MessageBox.Show("Cannot use " + dialog.FileName + ". \r\n\r\n" + ex.Message);
                }
            }
        }

        private void mnuOpen_Click(object sender, EventArgs e)
        {
            RunOnFile(new OpenFileDialog(), OpenConfiguration);
        }

        private void mnuSave_Click(object sender, EventArgs e)
        {
            RunOnFile(new SaveFileDialog(), SaveConfiguration);
        }

        private void mnuLoadProfile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            // Only the profile dialog has a filter; the open and save dialogs list every file.
            dialog.Filter = "Profile (*.xml)|*.xml|All files (*.*)|*.*";
            RunOnFile(dialog, LoadProfile);
        }
    }
}
