/*
 * Builds FrmMain without showing it and calls its internal open, save and load methods directly,
 * skipping the dialogs, then checks the internal boxes and status label. Input files are temporary
 * files of comma-joined byte values or XML text.
 */
using System;
using System.IO;
using Xunit;

namespace EscProgrammer.Tests
{
    public class FrmMainTests
    {
        static string WriteFile(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void Start_FillsBoxesFromSettings()
        {
            using (FrmMain f = new FrmMain())
            {
                Assert.Equal("ESC Programmer", f.Text);
                // The constructor already fills the boxes: 11 dig brake entries, "4 kHz" at drive
                // frequency index 2, and three one-based modes.
                Assert.Equal(11, f.cboDigBrake.Items.Count);
                Assert.Equal("4 kHz", f.cboDriveFreq.Items[2]);
                Assert.Equal(new object[] { "Dig", "Proportional", "Single Output" }, System.Linq.Enumerable.Cast<object>(f.cboOpMode.Items));
            }
        }

        [Fact]
        public void Open_ShowsProfileSavedTimeAndTemperature()
        {
            using (FrmMain f = new FrmMain())
            {
                // string.Join on a byte array writes each byte as a decimal number, which is the
                // same text IOhandle reads.
                f.OpenConfiguration(WriteFile(string.Join(",", DataHandleTests.StandardConfig())));

                Assert.Equal("20", f.cboDigBrake.Text);
                Assert.Equal("10", f.cboDeadBand.Text);
                Assert.Equal("4 kHz", f.cboDriveFreq.Text);
                Assert.Equal("Proportional", f.cboOpMode.Text);
                Assert.Contains(new DateTime(1970, 1, 2).ToString("g"), f.lblStatus.Text);
                Assert.Contains("190 °F / 88 °C", f.lblStatus.Text);
            }
        }

        [Fact]
        public void Save_WritesChangedValueThatOpensAgain()
        {
            string saved = Path.GetTempFileName();
            using (FrmMain f = new FrmMain())
            {
                f.OpenConfiguration(WriteFile(string.Join(",", DataHandleTests.StandardConfig())));
                f.cboDigBrake.Text = "35";
                f.SaveConfiguration(saved);
                Assert.Equal(256, File.ReadAllText(saved).Split(',').Length);
            }
            using (FrmMain f = new FrmMain())
            {
                f.OpenConfiguration(saved);
                Assert.Equal("35", f.cboDigBrake.Text);
                Assert.Equal("Proportional", f.cboOpMode.Text);
            }
        }

        [Fact]
        public void LoadProfile_ShowsXmlProfile()
        {
            using (FrmMain f = new FrmMain())
            {
                // driveFreq 1 is a zero-based index and shows as "2 kHz"; OpModeIndex 3 is
                // one-based and shows as "Single Output".
                f.LoadProfile(WriteFile("<Profile><digBrake>40</digBrake><deadBand>6</deadBand>"
                    + "<driveFreq>1</driveFreq><OpModeIndex>3</OpModeIndex></Profile>"));

                Assert.Equal("40", f.cboDigBrake.Text);
                Assert.Equal("6", f.cboDeadBand.Text);
                Assert.Equal("2 kHz", f.cboDriveFreq.Text);
                Assert.Equal("Single Output", f.cboOpMode.Text);
            }
        }
    }
}
