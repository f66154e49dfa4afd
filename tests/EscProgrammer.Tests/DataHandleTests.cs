/*
 * Checks DataHandle decoding and encoding and IOhandle file reading and writing against a fixed
 * configuration from StandardConfig. Decode mimics OpenConfiguration: it sets the profile number,
 * copies blocks 1 to 3 into the Raw arrays, then passes block 0 to FindESCConfig. Encoding tests
 * call CalculateRawData on a decoded handle, then decode its output again to check that values
 * survive the round trip.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EscProgrammer.Tests
{
    public class DataHandleTests
    {
        // A standard-profile configuration file: blocks 0 to 3 of 32 values, zeros after.
        internal static byte[] StandardConfig()
        {
            byte[] v = new byte[256];
            // Two-byte values store the high byte first, for example 0x05 * 256 + 0xDC = 1500.
            v[4] = 0x05; v[5] = 0xDC;   // neutral 1500
            v[6] = 0x07; v[7] = 0xD0;   // high 2000
            v[8] = 0x03; v[9] = 0xE8;   // low 1000
            v[10] = 2;                  // dig brake 20
            v[11] = 1;                  // drag brake 5
            v[12] = 4;                  // dead band 10
            v[13] = 3;                  // minimum drive 15
            v[19] = 2;                  // 4 kHz
            // The form tests expect this trip value to show as 190 °F / 88 °C.
            v[21] = 12;                 // motor timing trip
            v[23] = 2;                  // Proportional
            v[24] = 1;                  // Lipo flag
            v[26] = 0x01; v[27] = 0x2C; // 300 raw = 7.068 V
            v[64] = 0xC3; v[65] = 0x50; // 50000 ticks = 1500 RPM
            v[78] = 0x13; v[79] = 0x88; // 5000 ticks = 15000 RPM
            v[80] = 45;                 // applied timing 15
            // 0x015180 is 86400 seconds, one day after 1 January 1970, so the tests expect
            // 1970-01-02 formatted with "g".
            v[97] = 0x01; v[98] = 0x51; v[99] = 0x80; // 86400 s
            return v;
        }

        /// <summary>
        /// Decode never fills the DataByte arrays, so CalculateRawData writes into zero-filled
        /// blocks, and any byte it does not set stays 0.
        /// </summary>
        static DataHandle Decode(byte[] v, byte profileNumber)
        {
            DataHandle h = new DataHandle();
            DataDef d = h.DataConfig;
            d.CURRENT_PROFILE_NUMBER = profileNumber;
            Array.Copy(v, 32, d.RawDataValues, 0, 32);
            Array.Copy(v, 64, d.RawTimingValues, 0, 32);
            Array.Copy(v, 96, d.RawExtraData, 0, 32);
            byte[] config = new byte[32];
            // Copies only the first 32 values, which is block 0.
            Array.Copy(v, config, 32);
            h.FindESCConfig(config);
            return h;
        }

        [Fact]
        public void FindESCConfig_ProfileOneIsOneBasedAndValuesAreConverted()
        {
            byte[] v = StandardConfig();
            // These stored values 3, 2, 1 and 3 should come back as 2, 1, 0 and 2: one less each,
            // so the stored values are one-based.
            v[16] = 3; v[17] = 2; v[18] = 1; v[19] = 3;
            DataDef.ProfileDef p = Decode(v, 1).DataConfig.Profile;

            Assert.Equal(new byte[] { 2, 1, 0, 2 }, new[] { p.currentLimit, p.brakeFreq, p.brakeEndpoint, p.driveFreq });
            Assert.Equal(7.068, p.LipoCutoff, 3);
            Assert.Equal(1500, p.startRPM);
            Assert.Equal(15000, p.endRPM);
            Assert.Equal(15, p.appTiming);
            Assert.Equal(new DateTime(1970, 1, 2).ToString("g"), p.DataTimeValue);
        }

        [Fact]
        public void FindESCConfig_CustomProfileReadsTenthsAndRangeChecks()
        {
            byte[] v = StandardConfig();
            // Profile 4 reads tenths: 0x05DC = 1500 gives 150.0, which is above the 0-100 range,
            // so it becomes 0 and is reported. 0x7B = 123 gives 12.3, 0x32 = 50 gives 5.0 and 0x41
            // = 65 gives 6.5.
            v[32 + 12] = 0x05; v[32 + 13] = 0xDC; // dig brake 150.0, out of range
            v[32 + 14] = 0x00; v[32 + 15] = 0x7B; // minimum drive 12.3
            v[32 + 16] = 0x00; v[32 + 17] = 0x32; // drag brake 5.0
            v[32 + 18] = 0x00; v[32 + 19] = 0x41; // dead band 6.5
            v[4] = 0x01; v[5] = 0x90;             // neutral 400
            v[24] = 0;                            // Lipo flag
            v[23] = 5;                            // operating mode
            DataDef d = Decode(v, 4).DataConfig;

            Assert.Equal(12.3, d.Profile.minimumDrive);
            Assert.Equal(5.0, d.Profile.dragBrake);
            Assert.Equal(6.5, d.Profile.deadBand);
            // Each out-of-range value is set to 0 and named in the message, except the operating
            // mode, which falls back to 1. The in-range dead band is not named.
            Assert.Equal(0, d.Profile.digBrake);
            Assert.Contains("Dig Brake out of range", d.ERROR_CHECK_STRING);
            Assert.Contains("Lipo Flag out of range", d.ERROR_CHECK_STRING);
            Assert.Contains("Operating Mode out of range", d.ERROR_CHECK_STRING);
            Assert.Equal(1, d.Profile.OpModeIndex);
            Assert.DoesNotContain("Dead Band", d.ERROR_CHECK_STRING);
            Assert.True(d.ERROR_TRANSMITTER);
        }

        [Theory]
        [InlineData(0, 1425, 1575)]
        [InlineData(1, 1470, 1530)]
        public void CalculateRawData_DeadBandBytes(byte reverse, int low, int high)
        {
            // Neutral is 1500 and dead band is 10. Reverse 0 gives 1425 and 1575 (±75), and
            // reverse 1 gives 1470 and 1530 (±30). The low value is in bytes 10 and 11 of
            // DataByte3, and the high value in bytes 8 and 9.
            DataHandle h = Decode(StandardConfig(), 0);
            DataDef d = h.DataConfig;
            d.REVERESE_TRANSMITTER = reverse;
            h.CalculateRawData();

            Assert.Equal(low, d.DataByte3[10] << 8 | d.DataByte3[11]);
            Assert.Equal(high, d.DataByte3[8] << 8 | d.DataByte3[9]);
        }

        [Fact]
        public void CalculateRawData_WritesCustomLayoutThatReadsBack()
        {
            DataHandle h = Decode(StandardConfig(), 0);
            DataDef d = h.DataConfig;
            d.Profile.currentLimit = 3;
            d.Profile.boostRate = 300;
            d.Profile.TempRegul = 1;
            h.CalculateRawData();

            // The 4 in byte 28 is what OpenConfiguration reads as the profile number, so the
            // written file decodes through the custom profile 4 layout below.
            Assert.Equal(new byte[] { 0xA5, 0xA5, 0xA5, 0xA5, 4 },
                new[] { d.DataByte2[10], d.DataByte2[11], d.DataByte2[12], d.DataByte2[13], d.DataByte2[28] });
            Assert.Equal("", d.ERROR_CHECK_OUT_STRING);

            byte[] v = new byte[256];
            Array.Copy(d.DataByte2, 0, v, 0, 32);
            Array.Copy(d.DataByte3, 0, v, 32, 32);
            Array.Copy(d.DataByte4, 0, v, 64, 32);
            Array.Copy(d.DataByte5, 0, v, 96, 32);
            DataDef.ProfileDef p = Decode(v, 4).DataConfig.Profile;
            Assert.Equal(new double[] { 20, 5, 10, 15 }, new[] { p.digBrake, p.dragBrake, p.deadBand, p.minimumDrive });
            // The cutoff is checked to 2 decimal places here but to 3 in the first test.
            Assert.Equal(7.068, p.LipoCutoff, 2);
            Assert.Equal(1500, p.startRPM);
            Assert.Equal(15000, p.endRPM);
            Assert.Equal(15, p.appTiming);
            Assert.Equal(300, p.boostRate);
            Assert.Equal(3, p.currentLimit);
            Assert.Equal(1, p.TempRegul);
        }

        [Fact]
        public void CheckOutgoingConfig_NamesOutOfRangeValues()
        {
            DataHandle h = Decode(StandardConfig(), 0);
            DataDef d = h.DataConfig;
            d.Profile.digBrake = 150;
            d.Profile.minimumDrive = 40;
            h.CalculateRawData();

            Assert.Contains("Dig Brake out of range:0-100", d.ERROR_CHECK_OUT_STRING);
            Assert.Contains("Minimum Drive out of range:0-30", d.ERROR_CHECK_OUT_STRING);
            // CalculateRawData also changes Profile itself, setting an out-of-range value to 0.
            Assert.Equal(0, d.Profile.minimumDrive);
        }

        [Fact]
        public void MotorTempTables_BoundIsInclusive()
        {
            DataHandle h = new DataHandle();
            // Trip 11 gives 200 °F / 93 °C and trip 12 gives 190 °F / 88 °C.
            Assert.Equal(new[] { 200, 190 }, new[] { h.motor_Temp_Tables_F(11), h.motor_Temp_Tables_F(12) });
            Assert.Equal(new[] { 93, 88 }, new[] { h.motor_Temp_Tables_C(11), h.motor_Temp_Tables_C(12) });
        }

        [Fact]
        public void IOhandle_WritesAndReads256Values()
        {
            string path = Path.GetTempFileName();
            byte[] v = new byte[256];
            for (int i = 0; i < 256; i++)
                v[i] = (byte)i;
            new IOhandle(path).write(v);

            string text = File.ReadAllText(path);
            // The file is comma-separated decimal text with no comma after the last value, and
            // reading it returns the same 256 bytes.
            Assert.Equal(256, text.Split(',').Length);
            Assert.EndsWith("255", text);
            Assert.Equal(v, new IOhandle(path).read());
        }
    }
}
