/*
 * Converts ESC configuration between raw byte blocks and the editable values held in one shared
 * DataDef, and shows those values in WinForms combo boxes. The constructor fills DataDef's option
 * lists from application settings and may load a saved file. FindESCConfig then decodes a
 * configuration byte block, plus DataDef's raw value arrays, into Profile fields and clamps them
 * through checkIncomingConfig, after which SetupProfileDisplay can present them. CalculateRawData
 * runs the other way, encoding Profile into DataDef's outgoing byte arrays with a time stamp. The
 * option lists double as lookup tables, since bytes from the ESC are used as indexes into them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace EscProgrammer
{
    //This class is the brains of the program.  It handles all of the data conversion, storage, and presentaion
    //to and from the UI to the ESC

    public class DataHandle
    {
        /// <summary>
        /// The one DataDef every method reads and writes; replacing it through the DataConfig
        /// setter switches all later calls to the new object without rebuilding its lists.
        /// </summary>
        DataDef data;

        internal DataHandle()
        {
            data = new DataDef();
            // InitData has to run before the other methods, since FindESCConfig and
            // SetupProfileDisplay index into the lists it creates.
            InitData();
        }
        internal DataDef DataConfig { get { return data; } set { data = value; } }

        /// <summary>
        /// Builds each option list as a new List&lt;string&gt; filled item by item from the
        /// matching settings collection, so adding or removing entries in DataDef's lists leaves
        /// the settings untouched; calling it again replaces every list. Entry order matters
        /// because ESC bytes and combo box indexes select entries by position.
        /// </summary>
        internal void InitData()
        {
            //Assign the overrideable settings to class lists, if them.
            data.MinimumBrakeDef = new List<string>();
            foreach (var item in Properties.Settings.Default.defaultMinBrake)
                data.MinimumBrakeDef.Add(item);
            data.DragBrakeDef = new List<string>();
            foreach (var item in Properties.Settings.Default.defaultDragBrake)
                data.DragBrakeDef.Add(item);
            data.DeadBandDef = new List<string>();
            foreach (var item in Properties.Settings.Default.defaultDeadBand)
                data.DeadBandDef.Add(item);
            data.MinimumDriveDef = new List<string>();
            foreach (var item in Properties.Settings.Default.defaultMinDrive)
                data.MinimumDriveDef.Add(item);
            data.ThrottleCurveDef = new List<string>();
            foreach (var item in Properties.Settings.Default.defaultThrottleCurve)
                data.ThrottleCurveDef.Add(item);
            data.BrakeCurveDef = new List<string>();
            foreach (var item in Properties.Settings.Default.defaultBrakeCurve)
                data.BrakeCurveDef.Add(item);
            data.CurrentCutoffDef = new List<string>();
            foreach (var item in Properties.Settings.Default.defaultCurrentLimit)
                data.CurrentCutoffDef.Add(item);
            data.BrakeFreqDef = new List<string>();
            foreach (var item in Properties.Settings.Default.defaultBrakeFreq)
                data.BrakeFreqDef.Add(item);
            data.BrakeEndpointDef = new List<string>();
            foreach (var item in Properties.Settings.Default.defaultBrakeEndpoints)
                data.BrakeEndpointDef.Add(item);
            data.DriveFreqDef = new List<string>();
            foreach (var item in Properties.Settings.Default.defaultDriveFreq)
                data.DriveFreqDef.Add(item);
            data.MotorTimingDef = new List<string>();
            foreach (var item in Properties.Settings.Default.defaultMotorTiming)
                data.MotorTimingDef.Add(item);
            data.MotorTimingTripDef = new List<string>();
            foreach (var item in Properties.Settings.Default.defaultMotorTimingTrip)
                data.MotorTimingTripDef.Add(item);
            data.StartRPMDef = new List<string>();
            foreach (var item in Properties.Settings.Default.defaultStartRPM)
                data.StartRPMDef.Add(item);
            data.EndRPMDef = new List<string>();
            foreach (var item in Properties.Settings.Default.defaultEndRPM)
                data.EndRPMDef.Add(item);
            data.AppliedTimingDef = new List<string>();
            foreach (var item in Properties.Settings.Default.defaultAppTiming)
                data.AppliedTimingDef.Add(item);
            data.BoostTimingDef = new List<string>();
            foreach (var item in Properties.Settings.Default.defaultBoostTiming)
                data.BoostTimingDef.Add(item);
            data.BoostRateDef = new List<string>();
            foreach (var item in Properties.Settings.Default.defaultBoostRate)
                data.BoostRateDef.Add(item);

            //Load previous config if in files
            if (data.FileName != null && data.FileName != "")
            {
                // The XML reader is handed this same DataDef before GetConfig, so it works on the
                // object the rest of the class uses; no file is opened unless FileName is non-null
                // and non-empty.
                XMLhandle xml = new XMLhandle(data.FileName, "XMLSchemaProfiles.xsd");
                xml.data = data;
                xml.GetConfig();
            }
        }

        /// <summary>
        /// Fills six combo boxes with option lists and shows the current Profile. c1 to c4 get free
        /// text, e.g. a dig brake of 12.5 shows as "12.5" even when no list entry matches, while c7
        /// and c8 are chosen by index and so need valid indexes.
        /// </summary>
        internal void SetupProfileDisplay(ComboBox c1, ComboBox c2, ComboBox c3, ComboBox c4,
            ComboBox c7, ComboBox c8)
        {
            // DataSource is cleared first because WinForms rejects changes to Items while a data
            // source is bound.
            c1.DataSource = null ;
            c1.Items.Clear();
            c1.Items.AddRange(data.MinimumBrakeDef.ToArray());
            
            c2.DataSource = null;
            c2.Items.Clear();
            c2.Items.AddRange(data.DragBrakeDef.ToArray());

            c3.DataSource = null ;
            c3.Items.Clear();
            c3.Items.AddRange(data.DeadBandDef.ToArray());
            c4.DataSource = null ;
            c4.Items.Clear();
            c4.Items.AddRange(data.MinimumDriveDef.ToArray());
           
            c7.Visible = true;
            c7.DataSource = null;
            c7.Items.Clear();
            c7.Items.AddRange(data.DriveFreqDef.ToArray());
            // The mode list for c8 is fixed here rather than taken from settings.
            c8.Items.Clear();
            c8.Items.Add("Dig");
            c8.Items.Add("Proportional");
            c8.Items.Add("Single Output");

            DataDef.ProfileDef p = data.Profile;
            c1.Text =  p.digBrake.ToString();
            c2.Text =  p.dragBrake.ToString();
            c3.Text =  p.deadBand.ToString();
            c4.Text =  p.minimumDrive.ToString();
            // SelectedIndex throws ArgumentOutOfRangeException past the last item; this relies on
            // checkIncomingConfig bounding driveFreq by the settings list that DriveFreqDef was
            // copied from.
            c7.SelectedIndex =  (int)p.driveFreq;
            // OpModeIndex is one-based: 1 to 3 select the three entries added above, 0 gives -1
            // (no selection); checkIncomingConfig resets a value above 3 to 1.
            c8.SelectedIndex = (int)p.OpModeIndex -1;
            // Forces DBDFlag to 1 each time the display is set up, replacing the bit FindESCConfig
            // decoded; CalculateRawData then sets 0x40 in DataByte2[0].
            this.DataConfig.Profile.DBDFlag = 1;

        }

        /// <summary>
        /// Decodes configBytes, which needs at least 28 entries, together with RawDataValues,
        /// RawTimingValues (32 or more) and RawExtraData, which must already be filled. Two-byte
        /// values are high byte first, e.g. 0x05 and 0xDC give 1500. Profile 4 takes brake, drive
        /// and dead band from RawDataValues in tenths; other profiles use configBytes 10 to 13 as
        /// list indexes, which throws when a byte is not below the list's count.
        /// </summary>
        internal void FindESCConfig(byte[] configBytes)
        {
            data.ERROR_TRANSMITTER = false;  //RESET the transmitter error flag
            data.Throttle_EE_Mark = configBytes[2] << 8 | configBytes[3];
            data.Throttle_Neutral = configBytes[4] << 8 | configBytes[5];
            data.Throttle_HighVal = configBytes[6] << 8 | configBytes[7];
            data.Throttle_LowVal = configBytes[8] << 8 | configBytes[9];

            if (data.CURRENT_PROFILE_NUMBER == 4) // Custom Profiles
            {
                // Stored in tenths, e.g. 0x00 and 0x32 give 50 and so 5.0.
                data.Profile.deadBand = (data.RawDataValues[18] << 8 | data.RawDataValues[19]) / 10d;
                // UPDATED is set by a successful CalculateRawData; here it is shown once as a
                // notice and then cleared.
                if (data.UPDATED == 1)
                {
                    FrmUpdated frm = new FrmUpdated();
                    frm.Show();
                    // DoEvents lets the form paint before Sleep blocks the UI thread for three
                    // seconds.
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(3000);
                    frm.Close();
                    data.UPDATED = 0;
                }
            }
            else
            {
                data.Profile.deadBand = Convert.ToDouble(data.DeadBandDef[configBytes[12]]);
            }
            
            // Bit 0 of the first byte selects the reversed transmitter; CalculateRawData writes it
            // back to the same bit.
            if ((configBytes[0] & 0x01) == 0x01)
            {
                data.REVERESE_TRANSMITTER = 1;
            }
            else
            {
                data.REVERESE_TRANSMITTER = 0;
            }
            
            
            if (data.CURRENT_PROFILE_NUMBER == 4) //custom profile
            {
                data.Profile.minimumDrive = (data.RawDataValues[14] << 8 | data.RawDataValues[15]) / 10d;
                data.Profile.digBrake = (data.RawDataValues[12] << 8 | data.RawDataValues[13]) / 10d;
                data.Profile.dragBrake = (data.RawDataValues[16] << 8 | data.RawDataValues[17]) / 10d;
            }
            else
            {
                data.Profile.digBrake = Convert.ToDouble(data.MinimumBrakeDef[configBytes[10]]);
                data.Profile.dragBrake = Convert.ToDouble(data.DragBrakeDef[configBytes[11]]);
                data.Profile.deadBand = Convert.ToDouble(data.DeadBandDef[configBytes[12]]);
                data.Profile.minimumDrive = Convert.ToDouble(data.MinimumDriveDef[configBytes[13]]);
            }
            data.Profile.throttle = configBytes[14];
            data.Profile.brake = configBytes[15];
            // Profile 1 stores these four settings one higher, so one is subtracted, e.g. 3
            // becomes 2; a raw 0 wraps to 255 through the byte cast.
            data.Profile.currentLimit = (data.CURRENT_PROFILE_NUMBER == 1) ? (byte)(configBytes[16] - 1) : configBytes[16];
            data.Profile.brakeFreq = (data.CURRENT_PROFILE_NUMBER == 1) ? (byte)(configBytes[17] - 1) : configBytes[17];
            data.Profile.brakeEndpoint = (data.CURRENT_PROFILE_NUMBER == 1) ? (byte)(configBytes[18] - 1) : configBytes[18];
            data.Profile.driveFreq = (data.CURRENT_PROFILE_NUMBER == 1) ? (byte)(configBytes[19] - 1) : configBytes[19];
            data.Profile.motorTimingTrip = configBytes[21];
            data.Profile.reverseDisable = configBytes[22];
            data.Profile.LipoFlag = configBytes[24];
            data.Profile.OpModeIndex = configBytes[23];
            // For a byte b, (b << 1) >> 7 equals b >> 6, so the flag is 1 only when bit 6 (0x40)
            // is set and bit 7 is clear, e.g. 0x41 gives 1 but 0xC1 gives 3 and so 0.
            if ((configBytes[0] << 1) >> 7 == 1)
                data.Profile.DBDFlag = 1;
            else
                data.Profile.DBDFlag = 0;
            // Equals 1 only when bit 2 is set and bits 3 to 7 are clear. TempRegul is assigned
            // again from RawTimingValues[31] below, and that value is the one kept.
            if ((configBytes[1] << 5) >> 7 == 1)
                data.Profile.TempRegul = 1;
            else
                data.Profile.TempRegul = 0;


            // The raw value is multiplied by 4.88 and 4.828 and divided by 1000, e.g. 700 gives
            // about 16.49; CalculateRawData applies the inverse.
            data.Profile.LipoCutoff = (configBytes[26] << 8) | configBytes[27];
            data.Profile.LipoCutoff = (data.Profile.LipoCutoff * 4.88 * 4.828) / 1000;

            // A raw value r becomes 60 / (r × 0.8 / 1,000,000), which is 75,000,000 / r, e.g. 7500
            // gives 10000; both RPM values are cut to whole numbers below.
            data.Profile.startRPM = data.RawTimingValues[0] << 8 | data.RawTimingValues[1];

            data.Profile.startRPM = ((1 / (data.Profile.startRPM * .8 / 1000000)) * 60);
            data.Profile.endRPM = data.RawTimingValues[14] << 8 | data.RawTimingValues[15];
            data.Profile.endRPM = ((1 / (data.Profile.endRPM * .8 / 1000000)) * 60);

            // Stored as 60 minus the timing, e.g. a raw 40 gives 20.
            data.Profile.appTiming = 60 - data.RawTimingValues[16];
            data.Profile.boostTiming = data.RawTimingValues[17];
            data.Profile.boostRate = data.RawTimingValues[18] << 8 | data.RawTimingValues[19];
            data.Profile.TurboModeFlag = data.RawTimingValues[20];

            data.Profile.startRPM = (int)data.Profile.startRPM;
            data.Profile.endRPM = (int)data.Profile.endRPM;

            data.Profile.TempRegul = data.RawTimingValues[31];
            
            //calculate time:
            int i2;
            // Four bytes, high byte first, form a signed count of seconds after the epoch below,
            // the layout CalculateRawData writes to DataByte5.
            i2 = data.RawExtraData[0] << 24;
            i2 |= data.RawExtraData[1] << 16;
            i2 |= data.RawExtraData[2] << 8;
            i2 |= data.RawExtraData[3];

            // The DateTime has no UTC kind and is not converted, so the "g" short date and time
            // string shows the stored value without local-time adjustment; CalculateRawData stamps
            // it from UtcNow.
            DateTime dt2 = (new DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(i2);

            data.Profile.DataTimeValue = dt2.ToString("g");
            checkIncomingConfig();
        }

        /// <summary>
        /// Encodes Profile and transmitter values into DataByte2, DataByte3, DataByte4 and
        /// DataByte5, which must reach indexes 28, 19, 31 and 3. CURRENT_PROFILE_NUMBER is set to 4
        /// first, so the output is a custom profile and the 0xA5 branches below are the ones taken.
        /// Any exception is logged and shown, leaving bytes written before it in place and UPDATED
        /// unchanged.
        /// </summary>
        internal void CalculateRawData()
        {
            try
            {
                int err1 = 0;
                int err2 = 0;
                int digVal;
                data.CURRENT_PROFILE_NUMBER = 4;
                data.DataByte2[28] = data.CURRENT_PROFILE_NUMBER;

                if (data.REVERESE_TRANSMITTER == 1)//Reverse Transmitter
                {
                    // Reverse transmitter: half the dead band is 600 × deadBand% / 2, e.g.
                    // deadBand 5 and neutral 1500 give 15, so d1 is 1485 and d2 is 1515; d1 goes
                    // to bytes 10 and 11, d2 to 8 and 9, high byte first.
                    int d1 = data.Throttle_Neutral - (int)(((600d * (data.Profile.deadBand / 100d)) / 2d));
                    data.DataByte3[10] = (byte)(d1 >> 8);
                    data.DataByte3[11] = (byte)(d1);
                    int d2 = data.Throttle_Neutral + (int)(((600d * (data.Profile.deadBand / 100d)) / 2d));
                    data.DataByte3[8] = (byte)(d2 >> 8);
                    data.DataByte3[9] = (byte)(d2);

                    // Only the whole part of deadBand is stored here; the tenths copy goes to
                    // bytes 18 and 19.
                    data.DataByte3[6] = (byte)((int)data.Profile.deadBand >> 8);
                    data.DataByte3[7] = (byte)(data.Profile.deadBand);

                    // Spans are measured in the opposite direction from the normal branch: err1
                    // from d1 to HighVal, err2 from d2 to LowVal.
                    err1 = (d1 - data.Throttle_HighVal);
                    err2 = (data.Throttle_LowVal - d2);
                }
                else //Normal Transmitter
                {
                    // Normal transmitter: the half band scales with neutral, e.g. neutral 1500 and
                    // deadBand 5 give (int)37.5 = 37, so d1 is 1463 and d2 is 1537.
                    int d1 = data.Throttle_Neutral - (int)((data.Throttle_Neutral * (data.Profile.deadBand / 100)) / 2);
                    data.DataByte3[10] = (byte)(d1 >> 8);
                    data.DataByte3[11] = (byte)(d1);
                    int d2 = data.Throttle_Neutral + (int)((data.Throttle_Neutral * (data.Profile.deadBand / 100)) / 2);
                    data.DataByte3[8] = (byte)(d2 >> 8);
                    data.DataByte3[9] = (byte)(d2);

                    data.DataByte3[6] = (byte)((int)data.Profile.deadBand >> 8);
                    data.DataByte3[7] = (byte)(data.Profile.deadBand);

                    // err1 is the span above the band and err2 the span below it, e.g. HighVal
                    // 1900 with d2 1537 gives err1 363.
                    err1 = (data.Throttle_HighVal - d2);
                    err2 = (d1 - data.Throttle_LowVal);

                }

                // Dig and drag brake scale err2 and minimum drive scales err1 by their
                // percentages, truncated to int, e.g. 363 at 10% gives 36 in bytes 2 and 3.
                digVal = (int)(err2 * (data.Profile.digBrake / 100));
                data.DataByte3[0] = (byte)(digVal >> 8);
                data.DataByte3[1] = (byte)(digVal);
                // The percentage is kept in tenths with further decimals dropped, e.g. 12.37 gives
                // 123; FindESCConfig reads bytes 12 to 19 of this layout from RawDataValues
                // divided by 10.
                digVal = (int)((int)(data.Profile.digBrake * 10) / 10d * 10);
                data.DataByte3[12] = (byte)(digVal >> 8);
                data.DataByte3[13] = (byte)(digVal);

                digVal = (int)(err1 * (data.Profile.minimumDrive / 100));
                data.DataByte3[2] = (byte)(digVal >> 8);
                data.DataByte3[3] = (byte)(digVal);
                digVal = (int)((int)(data.Profile.minimumDrive * 10) / 10d * 10);
                data.DataByte3[14] = (byte)(digVal >> 8);
                data.DataByte3[15] = (byte)(digVal);

                digVal = (int)(err2 * (data.Profile.dragBrake / 100));
                data.DataByte3[4] = (byte)(digVal >> 8);
                data.DataByte3[5] = (byte)(digVal);
                digVal = (int)((int)(data.Profile.dragBrake * 10) / 10d * 10);
                data.DataByte3[16] = (byte)(digVal >> 8);
                data.DataByte3[17] = (byte)(digVal);

                digVal = (int)((int)(data.Profile.deadBand * 10) / 10d * 10);
                data.DataByte3[18] = (byte)(digVal >> 8);
                data.DataByte3[19] = (byte)(digVal);

                //Reverse,  DB/D flag, Temp Regul flag;
                data.DataByte2[0] = (data.Profile.DBDFlag == 0) ? data.REVERESE_TRANSMITTER : (byte)(data.REVERESE_TRANSMITTER | 0x40);
                // With the line above, this rebuilds the flag bits FindESCConfig reads: bit 0 for
                // reverse and 0x40 for DBDFlag in byte 0, and bit 2 for TempRegul in byte 1, where
                // the other bits are kept and TempRegul 0 leaves the byte as it was.
                data.DataByte2[1] = (data.Profile.TempRegul == 0) ? data.DataByte2[1] : (byte)(data.DataByte2[1] | 4);
                //Transmitter Values:
                    data.DataByte2[2] = (byte)(data.Throttle_EE_Mark >> 8);
                    data.DataByte2[3] = (byte)(data.Throttle_EE_Mark);
                    data.DataByte2[4] = (byte)(data.Throttle_Neutral >> 8);
                    data.DataByte2[5] = (byte)(data.Throttle_Neutral);
                    data.DataByte2[6] = (byte)(data.Throttle_HighVal >> 8);
                    data.DataByte2[7] = (byte)(data.Throttle_HighVal);
                    data.DataByte2[8] = (byte)(data.Throttle_LowVal >> 8);
                    data.DataByte2[9] = (byte)(data.Throttle_LowVal);
                //Brake comand:
                
                data.DataByte2[10] =  (data.CURRENT_PROFILE_NUMBER == 4) ? (byte)0xA5 : data.DataByte1[10];
                data.DataByte2[11] =  (data.CURRENT_PROFILE_NUMBER == 4) ? (byte)0xA5 : data.DataByte1[11];
                data.DataByte2[12] =  (data.CURRENT_PROFILE_NUMBER == 4) ? (byte)0xA5 : data.DataByte1[12];
                data.DataByte2[13] =  (data.CURRENT_PROFILE_NUMBER == 4) ? (byte)0xA5 : data.DataByte1[13];
                //Profile Settings:
                data.DataByte2[14] = data.Profile.throttle;
                // These settings go back to the byte positions FindESCConfig reads, with no
                // profile 1 offset because the output is profile 4.
                data.DataByte2[15] = data.Profile.brake;
                data.DataByte2[16] = data.Profile.currentLimit;
                data.DataByte2[17] = data.Profile.brakeFreq;
                data.DataByte2[18] = data.Profile.brakeEndpoint;
                data.DataByte2[19] = data.Profile.driveFreq;
                data.DataByte2[20] = data.Profile.motorTiming;
                data.DataByte2[22] = data.Profile.reverseDisable;
                data.DataByte2[24] = data.Profile.LipoFlag;
                data.DataByte2[23] = data.Profile.OpModeIndex;
                // Inverse of FindESCConfig's scaling: 16.49 gives about 699.9, which
                // Convert.ToUInt16 rounds to 700; a result outside 0 to 65535 throws
                // OverflowException, reported by the catch below.
                ushort voltage = Convert.ToUInt16((data.Profile.LipoCutoff * 1000) / 4.828 / 4.88);
                data.DataByte2[26] = (byte)(voltage / 256);
                data.DataByte2[27] = (byte)(voltage & 0xFF);
                
                //Temp Regul.
                data.DataByte4[31] = data.Profile.TempRegul;
                
                //Timing:
                for (int i = 0; i < 8; i++)
                {
                    // Eight periods, high byte first, fill bytes 0 to 15, each 75,000,000 / rpm.
                    // Entries 0 to 6 step from startRPM in sevenths of the range and entry 7 uses
                    // endRPM, e.g. 10000 to 17000 gives 7500, then 6818, ending at 4411.
                    if (i == 7)
                    {
                        data.DataByte4[i*2] = (byte)((UInt32)((1 / ((data.Profile.endRPM / 60)) * 1000000) / .8) >> 8);
                        data.DataByte4[(i*2) + 1] = (byte)(UInt32)((1 / ((data.Profile.endRPM / 60)) * 1000000) / .8);
                    }
                    else 
                    {
                        data.DataByte4[i*2] = (byte)((UInt32)((1 / (((data.Profile.startRPM + (((data.Profile.endRPM - data.Profile.startRPM) / 7d) * i)) / 60)) * 1000000) / .8) >> 8);
                        data.DataByte4[(i*2) + 1] = (byte)(UInt32)((1 / (((data.Profile.startRPM + (((data.Profile.endRPM - data.Profile.startRPM) / 7d) * i)) / 60)) * 1000000) / .8);
                    }
                }

                // Stored as 60 minus applied timing, matching the read of byte 16.
                data.DataByte4[16] = (byte)(60 - data.Profile.appTiming);
                data.DataByte4[18] = (byte)(data.Profile.boostRate >> 8);
                data.DataByte4[19] = (byte)(data.Profile.boostRate);
                data.DataByte4[17] = (byte) (data.Profile.boostTiming);
                data.DataByte4[20] = data.Profile.TurboModeFlag;
                for (int i = 0; i < 8; i++)
                {
                    // Bytes 21 to 28 fall from 55 towards 60 - appTiming in seven equal steps,
                    // floored, e.g. appTiming 20 gives 55, 52, 50 and onward towards 40.
                    data.DataByte4[21 + i] = (byte)Math.Floor(55d - ((55d - (60 - data.Profile.appTiming)) / 7) * i);
                }

                // Current UTC time in whole seconds, stored high byte first; each shift pair
                // isolates one byte, e.g. (i1 << 8) >> 24 keeps bits 16 to 23, and the byte cast
                // drops the sign extension.
                TimeSpan t = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0));
                double secondsSinceEpoch = t.TotalSeconds;
                int i1 = (int)secondsSinceEpoch;
                data.DataByte5[0] = (byte)(i1 >> 24);
                data.DataByte5[1] = (byte)(((i1 << 8) >> 24));
                data.DataByte5[2] = (byte)(((i1 << 16) >> 24));
                data.DataByte5[3] = (byte)(((i1 << 24) >> 24));

                // The outgoing check runs only while DATA_OUT_CHECKED is 0, and
                // checkOutgoingConfig sets it to 1, so later calls skip it unless the flag is
                // cleared elsewhere.
                if (data.DATA_OUT_CHECKED == 0)
                {//Check that the total number of bytes sum up to the same total number of bytes allocated with no gaps.
                    checkOutgoingConfig();
                }
                // Reached only when encoding completes; FindESCConfig later shows the update
                // notice for a custom profile and clears this.
                data.UPDATED = 1;
            }
            catch (Exception e)
            {
                new ClsErrorLog("ClsData", this, null);
                MessageBox.Show("An error occured when converting data for transmit.  Please reset the values and try again. \n" + e.Message);
            }
        }

        // check Data
        private void checkIncomingConfig()
        {
            // Each out-of-range value is reset and a line is added to ERROR_CHECK_STRING, which is
            // empty when everything passes. Brake, drive and dead band bounds are the first and
            // last settings entries parsed as numbers, so those lists must be in ascending order,
            // and a failing value takes the first entry.
            data.DATA_IN_CHECKED = 1;
            String s = "";
            // Dig Brake
            if (data.Profile.digBrake < double.Parse(Properties.Settings.Default.defaultMinBrake[0].ToString()) || data.Profile.digBrake > double.Parse(Properties.Settings.Default.defaultMinBrake[Properties.Settings.Default.defaultMinBrake.Count - 1].ToString()))
            {
                s += "Dig Brake out of range\r\n";
                data.Profile.digBrake = double.Parse(Properties.Settings.Default.defaultMinBrake[0].ToString());
            }
            // Drag Brake
            if (data.Profile.dragBrake < double.Parse(Properties.Settings.Default.defaultDragBrake[0].ToString()) || data.Profile.dragBrake > double.Parse(Properties.Settings.Default.defaultDragBrake[Properties.Settings.Default.defaultDragBrake.Count - 1].ToString()))
            {
                s += "Drag / Hill Brake out of range\r\n";
                data.Profile.dragBrake = double.Parse(Properties.Settings.Default.defaultDragBrake[0].ToString());
            }
            // Dead Band
            if (data.Profile.deadBand < double.Parse(Properties.Settings.Default.defaultDeadBand[0].ToString()) || data.Profile.deadBand > double.Parse(Properties.Settings.Default.defaultDeadBand[Properties.Settings.Default.defaultDeadBand.Count - 1].ToString()))
            {
                s += "Dead Band out of range\r\n";
                data.Profile.deadBand = double.Parse(Properties.Settings.Default.defaultDeadBand[0].ToString());
            }
            // Minimum Drive
            if (data.Profile.minimumDrive < double.Parse(Properties.Settings.Default.defaultMinDrive[0].ToString()) || data.Profile.minimumDrive > double.Parse(Properties.Settings.Default.defaultMinDrive[Properties.Settings.Default.defaultMinDrive.Count -1].ToString()))
            {
                s += "Minimum Drive out of range\r\n";
                data.Profile.minimumDrive = double.Parse(Properties.Settings.Default.defaultMinDrive[0].ToString());
            }
            // Drive Frequency
            if (data.Profile.driveFreq < 0 || data.Profile.driveFreq > Properties.Settings.Default.defaultDriveFreq.Count - 1)
            {
                s += "Drive Frequency out of range\r\n";
                data.Profile.driveFreq = 0;
            }


            if(data.Profile.LipoFlag < 1 || data.Profile.LipoFlag > 3){
                s += "Lipo Flag out of range\r\n";
                data.Profile.LipoFlag = 1;
            }

            // Operating Mode: 1 to 3 select a mode and 0 none; SetupProfileDisplay throws above 3.
            if (data.Profile.OpModeIndex > 3)
            {
                s += "Operating Mode out of range\r\n";
                data.Profile.OpModeIndex = 1;
            }

            // Transmitter EE, Neutral, HighVal, LowVal
            if (data.Throttle_Neutral < 500 || data.Throttle_Neutral > 5000 || data.Throttle_LowVal < 500 || data.Throttle_LowVal > 5000 || data.Throttle_HighVal < 500 || data.Throttle_HighVal > 5000)
            { 
                    // Neutral, high and low must each lie in 500 to 5000 inclusive; on failure the
                    // values are kept and ERROR_TRANSMITTER is raised instead.
                    s += "Transmitter values out of range\r\n" + 
                    "You are advised to do a one-touch on your speed controller.";
                    data.ERROR_TRANSMITTER = true;
            }
            else data.ERROR_TRANSMITTER = false;



            data.ERROR_CHECK_STRING = s;

        }

        // check Data
        private void checkOutgoingConfig()
        {
            // Uses the same bounds as checkIncomingConfig, adds a voltage cut-off check against
            // defaultVoltageCutoff, and puts the allowed first-to-last range in each message. Only
            // minimum drive and drive frequency are reset; other failing values are reported and
            // kept. The text goes to ERROR_CHECK_OUT_STRING.
            data.DATA_OUT_CHECKED = 1;
            String s = "";
            // Dig Brake
            if (data.Profile.digBrake < double.Parse(Properties.Settings.Default.defaultMinBrake[0].ToString()) || data.Profile.digBrake > double.Parse(Properties.Settings.Default.defaultMinBrake[Properties.Settings.Default.defaultMinBrake.Count - 1].ToString()))
            {
                s += "Dig Brake out of range:" + Properties.Settings.Default.defaultMinBrake[0].ToString() + "-" + Properties.Settings.Default.defaultMinBrake[Properties.Settings.Default.defaultMinBrake.Count - 1].ToString() + "\r\n";
            }
            // Drag Brake
            if (data.Profile.dragBrake < double.Parse(Properties.Settings.Default.defaultDragBrake[0].ToString()) || data.Profile.dragBrake > double.Parse(Properties.Settings.Default.defaultDragBrake[Properties.Settings.Default.defaultDragBrake.Count - 1].ToString()))
            {
                s += "Drag Brake out of range:" + Properties.Settings.Default.defaultDragBrake[0].ToString() + "-" + Properties.Settings.Default.defaultDragBrake[Properties.Settings.Default.defaultDragBrake.Count - 1].ToString() + "\r\n";
            }
            // Dead Band
            if (data.Profile.deadBand < double.Parse(Properties.Settings.Default.defaultDeadBand[0].ToString()) || data.Profile.deadBand > double.Parse(Properties.Settings.Default.defaultDeadBand[Properties.Settings.Default.defaultDeadBand.Count - 1].ToString()))
            {
                    s += "Dead Band out of range:" + Properties.Settings.Default.defaultDeadBand[0].ToString() + "-" + Properties.Settings.Default.defaultDeadBand[Properties.Settings.Default.defaultDeadBand.Count - 1].ToString() + "\r\n";
            }
            // Minimum Drive
            if (data.Profile.minimumDrive < double.Parse(Properties.Settings.Default.defaultMinDrive[0].ToString()) || data.Profile.minimumDrive > double.Parse(Properties.Settings.Default.defaultMinDrive[Properties.Settings.Default.defaultMinDrive.Count - 1].ToString()))
            {
                s += "Minimum Drive out of range:" + Properties.Settings.Default.defaultMinDrive[0].ToString() + "-" + Properties.Settings.Default.defaultMinDrive[Properties.Settings.Default.defaultMinDrive.Count - 1].ToString() + "\r\n";
                data.Profile.minimumDrive = double.Parse(Properties.Settings.Default.defaultMinDrive[0].ToString());
            }
            // Drive Frequency
            if (data.Profile.driveFreq < 0 || data.Profile.driveFreq > Properties.Settings.Default.defaultDriveFreq.Count - 1)
            {
                s += "Drive Frequency out of range\r\n";
                data.Profile.driveFreq = 0;
            }
            //Voltage Cut off
            if (data.Profile.LipoCutoff < double.Parse(Properties.Settings.Default.defaultVoltageCutoff[0].ToString()) || data.Profile.LipoCutoff > double.Parse(Properties.Settings.Default.defaultVoltageCutoff[Properties.Settings.Default.defaultVoltageCutoff.Count - 1].ToString()))
            {
                s += "Voltage Cut-off out of range:" + Properties.Settings.Default.defaultVoltageCutoff[0].ToString() + "-" + Properties.Settings.Default.defaultVoltageCutoff[Properties.Settings.Default.defaultVoltageCutoff.Count - 1].ToString() + "\r\n";
            }

            data.ERROR_CHECK_OUT_STRING = s;
        }

        /// <summary>
        /// The first band whose upper bound is at least temp decides the result, e.g. 30 gives 165,
        /// anything at or below 11 (negatives included) gives 200, and anything above 160 gives 0.
        /// </summary>
        internal int motor_Temp_Tables_F(int temp){
            if (temp <= 11)
                return 200;
            else if (temp <= 14)
                return 190;
            else if (temp <= 20)
                return 180;
            else if (temp <= 28)
                return 170;
            else if (temp <= 32)
                return 165;
            else if (temp <= 36)
                return 160;
            else if (temp <= 40)
                return 155;
            else if (temp <= 43)
                return 150;
            else if (temp <= 47)
                return 145;
            else if (temp <= 51)
                return 140;
            else if (temp <= 55)
                return 135;
            else if (temp <= 59)
                return 130;
            else if (temp <= 65)
                return 125;
            else if (temp <= 70)
                return 120;
            else if (temp <= 76)
                return 115;
            else if (temp <= 82)
                return 110;
            else if (temp <= 89)
                return 105;
            else if (temp <= 95)
                return 100;
            else if (temp <= 104)
                return 95;
            else if (temp <= 109)
                return 90;
            else if (temp <= 124)
                return 80;
            else if (temp <= 128)
                return 68;
            else if (temp <= 160)
                return 40;
            else return 0; 
        }
        /// <summary>
        /// Uses exactly the same band bounds as motor_Temp_Tables_F with a different value column,
        /// e.g. 30 gives 74, so a change to the bands has to be made in both.
        /// </summary>
        internal int motor_Temp_Tables_C(int temp){
            if (temp <= 11)
                return 93;
            else if (temp <= 14)
                return 88;
            else if (temp <= 20)
                return 82;
            else if (temp <= 28)
                return 77;
            else if (temp <= 32)
                return 74;
            else if (temp <= 36)
                return 71;
            else if (temp <= 40)
                return 68;
            else if (temp <= 43)
                return 66;
            else if (temp <= 47)
                return 63;
            else if (temp <= 51)
                return 60;
            else if (temp <= 55)
                return 57;
            else if (temp <= 59)
                return 54;
            else if (temp <= 65)
                return 52;
            else if (temp <= 70)
                return 49;
            else if (temp <= 76)
                return 46;
            else if (temp <= 82)
                return 43;
            else if (temp <= 89)
                return 41;
            else if (temp <= 95)
                return 38;
            else if (temp <= 104)
                return 35;
            else if (temp <= 109)
                return 32;
            else if (temp <= 124)
                return 27;
            else if (temp <= 128)
                return 20;
            else if (temp <= 160)
                return 9;
            else return 0; 
        }
        /// <summary>
        /// Keeps the first digits significant digits of a positive num and drops the rest toward
        /// zero, e.g. 1234.5 with 2: Log10 is about 3.09, ceiling 4, pwr 0.01, 12.345 truncates to
        /// 12, giving 1200. For zero or a negative num, Log10 returns negative infinity or NaN.
        /// </summary>
        private double TruncateSignificant(double num, int digits)
        {
            if (digits < 1)
                throw new ArgumentOutOfRangeException("digits", digits, "number of digits must be >= 1");

            //get the number of digits before the decimal point
            int digitsAboveZero = (int)Math.Ceiling(Math.Log10(num));
            //power of ten to truncate at
            double pwr = Math.Pow(10.0, digits - digitsAboveZero);

            return (int)(num * pwr) / pwr;
        }
    }
}
