/*
 * Holds everything one configuration needs in one place. OpenConfiguration copies each 32-value
 * block of a file into two arrays here: a DataByte copy and, for blocks 1 to 3, a Raw copy.
 * FindESCConfig decodes those into Profile and the error fields. CalculateRawData turns Profile
 * back into DataByte2 to DataByte5, which SaveConfiguration writes out.
 */
using System.Collections.Generic;

namespace EscProgrammer
{
    //This class holds the ESC's configuration: the raw byte blocks, the transmitter values, the
    //settings lists and the decoded profile.
    public class DataDef
    {
        /// <summary>
        /// These lists are not created here, so they stay null until other code fills them.
        /// </summary>
        public List<string> MinimumBrakeDef;
        public List<string> DragBrakeDef;
        public List<string> DeadBandDef;
        public List<string> MinimumDriveDef;
        public List<string> ThrottleCurveDef;
        public List<string> BrakeCurveDef;
        public List<string> CurrentCutoffDef;
        public List<string> BrakeFreqDef;
        public List<string> BrakeEndpointDef;
        public List<string> DriveFreqDef;
        public List<string> MotorTimingDef;
        public List<string> MotorTimingTripDef;
        public List<string> StartRPMDef;
        public List<string> EndRPMDef;
        public List<string> AppliedTimingDef;
        public List<string> BoostTimingDef;
        public List<string> BoostRateDef;

        public string FileName;
        /// <summary>
        /// FrmMain shows the in-string after FindESCConfig and the out-string after
        /// CalculateRawData, but only when it is not empty; the tests expect "... out of range"
        /// entries in them.
        /// </summary>
        public string ERROR_CHECK_STRING;
        public string ERROR_CHECK_OUT_STRING;
        /// <summary>
        /// The tests expect this to be true when the neutral value in bytes 4 and 5 is 400.
        /// </summary>
        public bool ERROR_TRANSMITTER;

        public int Throttle_EE_Mark;
        public int Throttle_Neutral;
        public int Throttle_HighVal;
        public int Throttle_LowVal;
        public int UPDATED;
        public int DATA_IN_CHECKED;
        public int DATA_OUT_CHECKED;
        /// <summary>
        /// Profile 4 makes FindESCConfig read brake and drive values as tenths from the data block;
        /// the tests also use 0 and 1.
        /// </summary>
        public byte CURRENT_PROFILE_NUMBER;
        /// <summary>
        /// The tests expect dead band bytes 1425/1575 when this is 0 and 1470/1530 when it is 1,
        /// for neutral 1500.
        /// </summary>
        public byte REVERESE_TRANSMITTER;

        // One block of 32 bytes each; a configuration file holds 8 such blocks.
        public byte[] DataByte1 = new byte[32];
        /// <summary>
        /// DataByte2 to DataByte5 are what SaveConfiguration writes, at offsets 0, 32, 64 and 96;
        /// DataByte1 keeps block 0 as it was read.
        /// </summary>
        public byte[] DataByte2 = new byte[32];
        public byte[] DataByte3 = new byte[32];
        public byte[] DataByte4 = new byte[32];
        public byte[] DataByte5 = new byte[32];
        /// <summary>
        /// The Raw arrays are the decode inputs for blocks 1 to 3; saving never reads them.
        /// </summary>
        public byte[] RawDataValues = new byte[32];
        public byte[] RawTimingValues = new byte[32];
        public byte[] RawExtraData = new byte[32];

        /// <summary>
        /// Created once with the DataDef, so every numeric field starts at zero until a file or
        /// profile is decoded.
        /// </summary>
        public ProfileDef Profile = new ProfileDef();

        public class ProfileDef
        {
            public double digBrake;
            public double dragBrake;
            public double deadBand;
            public double minimumDrive;
            public byte driveFreq;
            /// <summary>
            /// One-based: FrmMain stores the combo index plus 1, and an out-of-range mode is
            /// decoded as 1.
            /// </summary>
            public byte OpModeIndex;
            public byte DBDFlag;
            public byte TempRegul;
            public byte throttle;
            public byte brake;
            public byte currentLimit;
            public byte brakeFreq;
            public byte brakeEndpoint;
            public byte motorTiming;
            public byte motorTimingTrip;
            public byte reverseDisable;
            public byte LipoFlag;
            public byte TurboModeFlag;
            public double LipoCutoff;
            public double startRPM;
            public double endRPM;
            public int appTiming;
            public int boostTiming;
            public int boostRate;
            /// <summary>
            /// A formatted date, for example DateTime(1970, 1, 2).ToString("g") for 86400 seconds
            /// in the extra block.
            /// </summary>
            public string DataTimeValue;
        }
    }
}
