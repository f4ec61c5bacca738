/*
 * Mirrors the native detector library's numeric codes and fixed-size records so they can cross the
 * interop boundary unchanged. Four Pack = 1 structs carry an integer key beside inline ANSI text
 * buffers for product, command, enumeration and error descriptions. The enums that follow name
 * status codes, modes, file kinds, image tags, product numbers and Wi-Fi settings. Several enums
 * hold single-bit values that can be OR-ed into masks, while others leave gaps or jump to outlying
 * values, so a raw number received from native code may carry no declared name.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace iDetector {

    /// <summary>
    /// Laid out with no padding: a 4-byte number, then 128- and 256-character inline buffers, which
    /// under the default ANSI marshaling total 388 bytes per record, the same size and shape as
    /// EnumItem.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ProdInfo {
        public Int32 nProdNo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string strName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string strDescription;
    };

    /// <summary>
    /// Only 132 bytes under Pack = 1 and ANSI marshaling: the 4-byte ID is followed directly by the
    /// 128-character name buffer, with no pointer to a separate string.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CmdInfo {
        public Int32 nCmdID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string strName;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EnumItem {
        public Int32 nVal;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string strName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string strDescription;
    };

    /// <summary>
    /// Two 256-character inline buffers after the 4-byte code make each record 516 bytes; the text
    /// is held inside the struct rather than behind a pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ErrorInfo {
        public Int32 nErrorCode;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string strDescription;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string strSolution;
    }

/////////////////////////////////////////////////////////////////
    public enum PARAM_VALIDATOR {
        Validator_Null  = 0,
        Validator_MinMax = 1,
        Validator_Enum = 2,
        Validator_FilePath = 3,
        Validator_IP = 4,
        Validator_MAC = 5,
        Validator_FpdSN = 6,
    }

    public enum Enm_AuthMode {
        Enm_AuthMode_Null = 0,
        Enm_AuthMode_PCID = 1,
        Enm_AuthMode_UserCode = 2,
        Enm_AuthMode_DetSN = 3,
    }

    /// <summary>
    /// The low members 0, 1 and 2 sit apart from single-bit members 0x2000 through 0x80000. As
    /// masks, OEM (0x7FFF) covers bits 0 to 14: Test (0x2000) AND OEM is 0x2000, but WriteSN
    /// (0x8000) AND OEM is 0, as is every higher bit. Full (0x7FFFFFFF) covers every member listed.
    /// Basic is 0, so it contributes no bit to any mask.
    /// </summary>
    public enum Enm_Authority {
        Enm_Authority_Basic = 0,
        Enm_Authority_RawImage = 1,

        Enm_Authority_UserDetConfig = 2,

        Enm_Authority_Test = 8192,              // 0x2000
        Enm_Authority_FactoryConfig = 16384,    // 0x4000
        Enm_Authority_WriteSN = 32768,          // 0x8000
        Enm_Authority_EMS = 65536,              // 0x10000
        Enm_Authority_RemoveGrid = 131072,      // 0x20000
        Enm_Authority_VirtualGrid = 262144,      // 0x40000
        
        Enm_Authority_DynaNoiseReduct = 524288,  // 0x80000

        Enm_Authority_OEM = 32767, //0x7FFF
        Enm_Authority_Full = 2147483647, // 0x7FFFFFFF
    };

    public enum Enm_Battery_Warn {
        Enm_Battery_Normal = 0,
        Enm_Battery_LowPower = 1,
        Enm_Battery_PowerOff = 2,
    };

    /// <summary>
    /// Values don't follow the binning factor: 2x2, 3x3 and 4x4 are 1 to 3, 8x8 jumps to 7 and 1x2
    /// to 129, so converting between a factor and a member needs an explicit mapping rather than
    /// arithmetic.
    /// </summary>
    public enum Enm_Binning {
        Enm_Binning_Null = 0,
        Enm_Binning_2x2 = 1,
        Enm_Binning_3x3 = 2,
        Enm_Binning_4x4 = 3,
        Enm_Binning_8x8 = 7,

        Enm_Binning_1x2 = 129,
    }

    /// <summary>
    /// Members 1 to 15 run in order, the number in each name rising by 0.6 per step (value 5 is
    /// 3_0, value 10 is 6_0), but the 9_6 member is 31 rather than the 16 the pattern would give,
    /// and 0 is reserved.
    /// </summary>
    public enum Enm_COF_PGA {
        Enm_COF_PGA_Reserved = 0,
        Enm_COF_PGA_0_6_pC = 1,
        Enm_COF_PGA_1_2_pC = 2,
        Enm_COF_PGA_1_8_pC = 3,
        Enm_COF_PGA_2_4_pC = 4,
        Enm_COF_PGA_3_0_pC = 5,
        Enm_COF_PGA_3_6_pC = 6,
        Enm_COF_PGA_4_2_pC = 7,
        Enm_COF_PGA_4_8_pC = 8,
        Enm_COF_PGA_5_4_pC = 9,
        Enm_COF_PGA_6_0_pC = 10,
        Enm_COF_PGA_6_6_pC = 11,
        Enm_COF_PGA_7_2_pC = 12,
        Enm_COF_PGA_7_8_pC = 13,
        Enm_COF_PGA_8_4_pC = 14,
        Enm_COF_PGA_9_0_pC = 15,
        Enm_COF_PGA_9_6_pC = 31,
    }

    public enum Enm_CaliDataState {
        Enm_CaliDataState_NoData = 0, 
        Enm_CaliDataState_Valid = 1,  
        Enm_CaliDataState_ValidWarn = 2, 
        Enm_CaliDataState_OutOfDate = 3, 
        Enm_CaliDataState_ParamMisMatch = 4,
    };

    public enum Enm_ConnectionState {
        Enm_ConnState_Unknown = 0,
        Enm_ConnState_HardwareBreak = 1,
        Enm_ConnState_NotConnected = 2,
        Enm_ConnState_LowRate = 3,
        Enm_ConnState_OK = 4,
    };

    public enum Enm_ConnectType {
        Enm_ConnType_Off = 0,
        Enm_ConnType_Cable = 1,
        Enm_ConnType_Ethernet = 2,
    };

    /// <summary>
    /// Hardware options occupy the low 16 bits, and each software option is its hardware twin
    /// shifted left by 16: Gain 4 becomes 0x40000, GridRemoval 256 becomes 0x1000000. The value 8
    /// and its shifted 0x80000 are unused. Members OR together, so HW_PreOffset | HW_Gain |
    /// HW_Defect is 1 + 4 + 16 = 21, and (mask &gt;&gt; 16) &amp; 0xFFFF brings the software part
    /// into hardware positions.
    /// </summary>
    public enum Enm_CorrectOption {
        Enm_CorrectOp_HW_PreOffset = 1,
        Enm_CorrectOp_HW_PostOffset = 2,
        Enm_CorrectOp_HW_Gain = 4,
        Enm_CorrectOp_HW_Defect = 16,
        Enm_CorrectOp_HW_Ghost = 32,
        Enm_CorrectOp_HW_Lag = 64,
        Enm_CorrectOp_HW_MicroPhony = 128,
        Enm_CorrectOp_HW_GridRemoval = 256,
        Enm_CorrectOp_HW_VirtualGrid = 512,

        Enm_CorrectOp_SW_PreOffset = 65536, //0x10000
        Enm_CorrectOp_SW_PostOffset = 131072, //0x20000
        Enm_CorrectOp_SW_Gain = 262144, // 0x40000
        Enm_CorrectOp_SW_Defect = 1048576, // 0x100000
        Enm_CorrectOp_SW_Ghost = 2097152, // 0x200000
        Enm_CorrectOp_SW_Lag = 4194304, // 0x400000
        Enm_CorrectOp_SW_MicroPhony = 8388608, // 0x800000
        Enm_CorrectOp_SW_GridRemoval = 16777216, // 0x1000000
        Enm_CorrectOp_SW_VirtualGrid = 33554432,  // 0x2000000
    }

    /// <summary>
    /// Members 1 to 5 share width 1024 and shrink in line count, while 6 to 11 are square sizes;
    /// 512x512 (6) and 256x256 (7) come before 3072x3072 (8), so member value doesn't rank by size.
    /// </summary>
    public enum Enm_Zoom {
        Enm_Zoom_Null = 0,
        Enm_Zoom_1024x640 = 1, // 640 lines
        Enm_Zoom_1024x320 = 2, // 320 lines, 
        Enm_Zoom_1024x4 = 3, // 4 lines 

        Enm_Zoom_1024x2 = 4, // 2 lines 

        Enm_Zoom_1024x1 = 5, // 1 lines
        Enm_Zoom_512x512 = 6,
        Enm_Zoom_256x256 = 7,

        Enm_Zoom_3072x3072 = 8,
        Enm_Zoom_2048x2048 = 9,
        Enm_Zoom_1536x1536 = 10,
        Enm_Zoom_1024x1024 = 11,
    };

    public enum Enm_DetectorSleepMode {
        Enm_DetectorSleepMode_Normal = 0,
        Enm_DetectorSleepMode_Deep= 1,
    }

    public enum Enm_DetectorState {
        Enm_State_Unknown = 0,
        Enm_State_Ready = 1,
        Enm_State_Busy = 2,
        Enm_State_Sleeping = 3,
    };

    public enum Enm_DriveMode {
        Enm_DriveMode_Single = 0,
        Enm_DriveMode_Dual = 1,
        Enm_DriveMode_Dual2 = 2,
    };

    public enum Enm_DynaFlag {
        Enm_DynaFlag_Static = 0,
        Enm_DynaFlag_Dynamic = 1,
    };

    public enum Enm_EthernetProtocol {
        Enm_Ethernet_UDP = 0,
        Enm_Ethernet_TCP = 1,
    };

    /// <summary>
    /// The four members from 0x80 up all have bit 7 set, so (mode &amp; 0x80) != 0 tells them apart
    /// from Manual, AEC and Manual2. These are codes, not combinable bits: Pulse | Manual equals
    /// Continous (0x81), and Manual2 is 4 rather than 3.
    /// </summary>
    public enum Enm_ExpMode {
        Enm_ExpMode_Null = 0,
        Enm_ExpMode_Manual = 1,
        Enm_ExpMode_AEC = 2,
        Enm_ExpMode_Manual2 = 4,

        Enm_ExpMode_Pulse = 128, // 0x80
        Enm_ExpMode_Continous = 129,  // 0x81
        Enm_ExpMode_Linewise = 130,   // 0x82
        Enm_ExpMode_Flush = 131,   // 0x83
    }

    /// <summary>
    /// Value 3 and every number from 8 to 159 have no member; the three members from 160 form a
    /// separate block.
    /// </summary>
    public enum Enm_FileTypes {
        Enm_File_Offset = 1,
        Enm_File_Gain = 2,
        Enm_File_Defect = 4,
        Enm_File_Lag = 5,
        Enm_File_GridRemoval = 6,
        Enm_File_CertiFile = 7,

        Enm_File_ArmLog = 160,
        Enm_File_Firmware = 161,
        Enm_File_CustomFile = 162,
    };

    public enum Enm_FluroSync {
        Enm_FluroSync_FreeRun = 0,
        Enm_FluroSync_SyncIn = 1,
        Enm_FluroSync_SyncOut = 2,
    };

    public enum Enm_FreesyncSubFlow {
        Enm_FreesyncSubFlow_Reserved = 0,
        Enm_FreesyncSubFlow_NFNR = 1,
        Enm_FreesyncSubFlow_FFNR = 2,
        Enm_FreesyncSubFlow_3 = 3,
        Enm_FreesyncSubFlow_4 = 4,
        Enm_FreesyncSubFlow_5 = 5,
    };

    /// <summary>
    /// Post is 1 and Pre is 2 here, the reverse of Enm_CorrectOption, where HW_PreOffset is 1 and
    /// HW_PostOffset is 2, so values can't be passed between the two by cast.
    /// </summary>
    public enum Enm_HWOffsetType {
        Enm_OffsetType_Null = 0,
        Enm_OffsetType_Post = 1,
        Enm_OffsetType_Pre= 2,
    };

    /// <summary>
    /// Values 256 through 306 are the baseline TIFF tag numbers for the same fields, for example
    /// 256 width, 257 height and 273 strip offsets. The later members use numbers above 32768:
    /// 32769 to 32794 run without gaps, and a second block runs from 40962 to 40973.
    /// </summary>
    public enum Enm_ImageTag {
        Enm_ImageTag_Width = 256,
        Enm_ImageTag_Height = 257,
        Enm_ImageTag_BitsPerSample = 258,
        Enm_ImageTag_Compression = 259,
        Enm_ImageTag_PhotoMetric = 262,
        Enm_ImageTag_Description = 270,
        Enm_ImageTag_Maker = 271,
        Enm_ImageTag_Model = 272,
        Enm_ImageTag_StripOffsets = 273,
        Enm_ImageTag_Orientation = 274,
        Enm_ImageTag_SamplePerPixel = 277,
        Enm_ImageTag_RowsPerStrip = 278,
        Enm_ImageTag_StripByteCounts = 279,
        Enm_ImageTag_XResolution = 282,
        Enm_ImageTag_YResolution = 283,
        Enm_ImageTag_ResolutionUnit = 296,
        Enm_ImageTag_Software = 305,
        Enm_ImageTag_DateTime = 306,

        // below are private tags:
        Enm_ImageTag_FrameNo = 32769,
        Enm_ImageTag_Temperature = 32770,
        Enm_ImageTag_RealFrequency = 32771,
        Enm_ImageTag_ExposureDelay = 32772,
        Enm_ImageTag_AcquireTime = 32773,
        Enm_ImageTag_KV = 32774,
        Enm_ImageTag_MA = 32775,
        Enm_ImageTag_MS = 32776,
        Enm_ImageTag_SID = 32777,
        Enm_ImageTag_Dose = 32778,
        Enm_ImageTag_ExposureLine = 32779,

        Enm_ImageTag_CorrectFlag = 32780,
        Enm_ImageTag_BinningMode = 32781,
        Enm_ImageTag_XRayWindow = 32782,
        Enm_ImageTag_FrameRate = 32783,

        Enm_ImageTag_BodyPartSection = 32784,
        Enm_ImageTag_BodyPart = 32785,
        Enm_ImageTag_DoseRate = 32786,

        Enm_ImageTag_AvgValue = 32787,
        Enm_ImageTag_CenterValue = 32788,
        Enm_ImageTag_ImageQualityNG = 32789,
        Enm_ImageTag_LagPositionNG = 32790,

        Enm_ImageTag_iRayProductNO = 32791,
        Enm_ImageTag_ExposureStatus = 32792,
        Enm_ImageTag_ImageID = 32793,
        Enm_ImageTag_EnergyType = 32794,

        Enm_ImageTag_FirmwareVer = 40962,   // 0xA002
        Enm_ImageTag_SoftwareVer = 40963,
        Enm_ImageTag_FpdSerialNo = 40964,
        Enm_ImageTag_Filter = 40965,
        Enm_ImageTag_CheckID = 40966,
        Enm_ImageTag_PatientID = 40967,
        Enm_ImageTag_PatientName = 40968,
        Enm_ImageTag_PatientGender = 40969,
        Enm_ImageTag_PatientAge = 40970,
        Enm_ImageTag_PatientWeight = 40971,
        Enm_ImageTag_PatientHeight = 40972,
        Enm_ImageTag_PatientSize = 40973,
    };

    /// <summary>
    /// The energy members are 0 to 2, while All is 255, far outside that run; it is not the OR of
    /// Energy1 and Energy2, which would be 3.
    /// </summary>
    public enum Enm_ImageEnergyType {
        Enm_ImageEnergy_Normal = 0,
        Enm_ImageEnergy_Energy1 = 1,
        Enm_ImageEnergy_Energy2 = 2,
        Enm_ImageEnergy_All = 255,
    };

    /// <summary>
    /// Eight adjustments numbered 0 to 7; a 180-degree turn has its own member (4) instead of being
    /// two 90-degree steps, and there is no anticlockwise 180.
    /// </summary>
    public enum Enm_ImgAdjMethod {
        Enm_ImgAdjMethod_NULL = 0,
        Enm_ImgAdjMethod_HorizontalFlip = 1,
        Enm_ImgAdjMethod_VerticalFlip = 2,
        Enm_ImgAdjMethod_ClockwiseRotate90 = 3,
        Enm_ImgAdjMethod_ClockwiseRotate180 = 4,
        Enm_ImgAdjMethod_AnticlockwiseRotate90 = 5,
        Enm_ImgAdjMethod_BackslashFlip = 6,
        Enm_ImgAdjMethod_SlashFlip = 7,
    };

    public enum Enm_ImgChType {
        Enm_ImgCh_Ethernet = 0,
        Enm_ImgCh_Cameralink = 1,
        Enm_ImgCh_GigeVision = 2,
    }

    public enum Enm_InnerSubFlow {
        Enm_InnerSubFlow_ClearAcq = 0,
        Enm_InnerSubFlow_CycleAcq = 1,
    }

    public enum Enm_NetworkInterface {
        Enm_NetworkInterface_Unknown = 0,
        Enm_NetworkInterface_Cable = 1,
        Enm_NetworkInterface_Wifi = 2,
    }

    /// <summary>
    /// Starts at 1, so default(Enm_NetworkBand), which is 0, has no name.
    /// </summary>
    public enum Enm_NetworkBand {
        Enm_NetworkBand_1G = 1,
        Enm_NetworkBand_2_5G = 2,
        Enm_NetworkBand_5G = 3,
        Enm_NetworkBand_10G = 4,
    }

    public enum Enm_OutModeCapTrig {
        Enm_OutModeCapTrig_X_ON = 0,
        Enm_OutModeCapTrig_Prep = 1,
    };

    /// <summary>
    /// Ten steps numbered 0 to 9, each member's value equal to the digit in its name.
    /// </summary>
    public enum Enm_PGA {
        Enm_PGA_0 = 0,
        Enm_PGA_1 = 1,
        Enm_PGA_2 = 2,
        Enm_PGA_3 = 3,
        Enm_PGA_4 = 4,
        Enm_PGA_5 = 5,
        Enm_PGA_6 = 6,
        Enm_PGA_7 = 7,
        Enm_PGA_8 = 8,
        Enm_PGA_9 = 9,
    };

    public enum Enm_PrepCapMode {
        Enm_PrepCapMode_ClearAcq = 0,
        Enm_PrepCapMode_Acq2 = 1,
    };

    /// <summary>
    /// Starts at 1, so the default value 0 has no member; values 1 to 8 rise with the dose number
    /// in each name, from 5 to 500.
    /// </summary>
    public enum Enm_TriggerThreshold {
	    Enm_TriggerThreshold_5uGy = 1,
	    Enm_TriggerThreshold_20uGy = 2,
	    Enm_TriggerThreshold_50uGy = 3,
	    Enm_TriggerThreshold_100uGy = 4,
	    Enm_TriggerThreshold_150uGy = 5,
	    Enm_TriggerThreshold_200uGy = 6,
	    Enm_TriggerThreshold_300uGy = 7,
	    Enm_TriggerThreshold_500uGy  = 8,
    };

    /// <summary>
    /// Members aren't in numeric order: Mars1012V (41) is declared after Pluto0406X (46), and a
    /// block starting at Venu1717F (1) follows the 160s. Every member has its own value, so
    /// Enum.GetName returns a single name. Most numbers between 1 and 188 are unlisted, though, and
    /// a product number outside the list casts to an unnamed value that Enum.IsDefined rejects.
    /// </summary>
    public enum Enm_ProdType {
        Enm_Prd_Mammo1012F = 11,
        Enm_Prd_NDT0505F = 12,
        Enm_Prd_Venu1417W = 22,
        Enm_Prd_Penu1417P = 25,
        Enm_Prd_Senu1417P = 28,
        Enm_Prd_Venu1717M2 = 29,
        Enm_Prd_Mars1417V = 32,
        Enm_Prd_Penu1417P_plus = 33,
        Enm_Prd_Mars1717V = 37,
        Enm_Prd_Venu1717MF = 38,
        Enm_Prd_Sars1417 = 39,
        Enm_Prd_Mars1417X = 42,
        Enm_Prd_Mars1717XU = 45,
        Enm_Prd_Pluto0406X = 46,
        Enm_Prd_Mars1012V = 41,
        Enm_Prd_Mercu1717V = 48,
        Enm_Prd_Mercu1616TE = 49,
        Enm_Prd_Mercu1616VE = 50,
        Enm_Prd_Mars1717XF = 51,
        Enm_Prd_Mars1417XF = 52,
        Enm_Prd_Mars1717X = 53,
        Enm_Prd_Venu1717MN = 58,
        Enm_Prd_Mars1417V2 = 59,
        Enm_Prd_Venu1012V = 60,
        Enm_Prd_NDT1012MA = 61,
        Enm_Prd_Mars1717V2 = 62,

        Enm_Prd_NDT1012M = 64,
        Enm_Prd_NDT1616HE = 65,
        Enm_Prd_Jupi1012X = 66,
        
        Enm_Prd_NDT0505J = 68,
        Enm_Prd_Venu1717X = 72,
        Enm_Prd_Jupi0505X = 73,
        Enm_Prd_Mercu1616TN = 75,
        Enm_Prd_Venu1717MX = 80,
        Enm_Prd_Mars1417V3 = 85,
        Enm_Prd_Pluto0900X = 87,
        Enm_Prd_Venu1012VD = 88,
        Enm_Prd_Venu1717XV = 91,
        Enm_Prd_Mars1717V3 = 92,
        Enm_Prd_Luna1417XM = 93,
        Enm_Prd_Mercu1717V1 = 96,
        Enm_Prd_Pluto0900X1 = 97,
        Enm_Prd_NDT1012LA = 98,
        Enm_Prd_Mars1417XM = 101,
        Enm_Prd_Jupi0606X1 = 102,
        Enm_Prd_Pluto0600X = 104,
        Enm_Prd_NDT1717M = 108,
        Enm_Prd_NDT1417MA = 109,
        Enm_Prd_Pluto0001X = 111,
        Enm_Prd_Mars1717VS = 119,
        Enm_Prd_Venu1717XS = 121,
        Enm_Prd_Luna1013XE = 123,
        Enm_Prd_NDT0900P = 125,
        Enm_Prd_Mars1417VK = 128,
        Enm_Prd_NDT0505J1 = 130,
        Enm_Prd_NDT0406P = 131,
        Enm_Prd_Pluto0406X_CSM = 133,
        Enm_Prd_Jupi0506X = 135,
        Enm_Prd_NDT0202M = 136,
        Enm_Prd_INDUSTREX3025D = 142,
        Enm_Prd_Mercu1717V2 = 156,
        Enm_Prd_Mercu1717V3 = 159,
        Enm_Prd_Mercu1717XU = 160,
        
        Enm_Prd_Venu1717F = 1,
        Enm_Prd_Mercu0909F = 6,
        Enm_Prd_NDT0909M = 56,

        Enm_Prd_Jupi1717X = 47,
        Enm_Prd_Jupi0606X = 74,
        Enm_Prd_Jupi1212X = 90,
        Enm_Prd_Jupi1216X = 99,
        Enm_Prd_Jupi0606ZO = 137,
        Enm_Prd_Jupi1212ZO = 138,
        Enm_Prd_Jupi0808ZO = 139,
        Enm_Prd_Jupi0909X = 155,

        Enm_Prd_Pluto0002X = 146,
        Enm_Prd_NDT1417LA= 150,
        Enm_Prd_NDT1717HE = 161,
        Enm_Prd_Luna1012X = 166,
        Enm_Prd_NDT1013LA = 167,
        Enm_Prd_NDT1616HE2 = 168,
        Enm_Prd_NDT0606HS = 169,
        Enm_Prd_NDT0909HS = 170,
        Enm_Prd_NDT1012HS = 171,
        Enm_Prd_Mars1717X2 = 173,
        Enm_Prd_NDT1717M3 = 178,
        Enm_Prd_Venu1748V = 152,
        Enm_Prd_Jupi1012XL = 175,
        Enm_Prd_Mercu1717X = 188,
    };

    public enum Enm_ReXferMode {
        Enm_ReXferMode_Null = 0,
        Enm_ReXferMode_Packet = 1,
        Enm_ReXferMode_Frame = 2,
    };

    public enum Enm_ScannedState {
        Enm_ScannedState_NotFound= 0,
        Enm_ScannedState_Occupy = 1,
        Enm_ScannedState_Standby = 2,
    }

    public enum Enm_SignalLevel {
        Enm_SignalLevel_Low = 0,
        Enm_SignalLevel_High = 1,
    }

    public enum Enm_SubProductNo {
        Enm_SubProductNo_GoS = 0,
        Enm_SubProductNo_CsI = 1,
        Enm_SubProductNo_CsI400 = 2,
        Enm_SubProductNo_CsI550 = 3,
        Enm_SubProductNo_CsI500 = 4,
        Enm_SubProductNo_CsI600 = 5,
        Enm_SubProductNo_CsICMOS1 = 6,
        Enm_SubProductNo_Reserved7 = 7,
        Enm_SubProductNo_Reserved8 = 8,
        Enm_SubProductNo_Reserved9 = 9,
        Enm_SubProductNo_Reserved10 = 10,
    };

    /// <summary>
    /// Off is 0 and On is 1, so the default value of this type is Off.
    /// </summary>
    public enum Enm_Switch {
        Enm_Off = 0,
        Enm_On = 1,
    };

    /// <summary>
    /// Shares values 0 to 2 with Enm_DetectorState (Unknown, Ready, Busy) but has no value 3.
    /// </summary>
    public enum Enm_SyncWorkState {
        Enm_SyncWorkState_Unknown = 0,
        Enm_SyncWorkState_Ready = 1,
        Enm_SyncWorkState_Busy = 2,
    };

    /// <summary>
    /// Uses the same 0, 1, 2 ladder as Enm_Battery_Warn, with PowerOff at 2 in both.
    /// </summary>
    public enum Enm_Temperature_State {
        Enm_Temperature_Normal = 0,
        Enm_Temperature_Warning = 1,
        Enm_Temperature_PowerOff = 2,
    };

    /// <summary>
    /// Eight modes numbered 0 to 7 without gaps; Outer is 0, so an unset field of this type reads
    /// as Outer.
    /// </summary>
    public enum Enm_TriggerMode {
        Enm_TriggerMode_Outer = 0,
        Enm_TriggerMode_Inner = 1,
        Enm_TriggerMode_Soft = 2,
        Enm_TriggerMode_Prep = 3,
        Enm_TriggerMode_Service = 4,
	    Enm_TriggerMode_FreeSync = 5,
	    Enm_TriggerMode_AED_DC  = 6,
	    Enm_TriggerMode_AED_AC = 7,
	};

    public enum Enm_Transaction {
	    Enm_Transaction_Null = 0,
	    Enm_Transaction_GainGen = 1,
	    Enm_Transaction_DefectGen = 2,
	    Enm_Transaction_LagGen = 3,
	    Enm_Transaction_GridGen = 4,
	    Enm_Transaction_Stitching = 5,
    };
    
    public enum Enm_SoftwareSubFlow {
	    Enm_SoftwareSubFlow_Normal = 0,
	    Enm_SoftwareSubFlow_OverlieAcq = 1,
    }

    public enum Enm_FullWell {
        Enm_FullWell_0 = 0,
        Enm_FullWell_1 = 1,
    }

    /// <summary>
    /// Every value fits in one byte: device IDs 1 to 4 and 0x10 sit low, while AllInOne (0xF0),
    /// WebApp (0xF1) and None (0xFF) sit at the top of the byte range.
    /// </summary>
    public enum Enm_FW_DeviceType {
        Enm_FW_DeviceType_MainFPGA = 1,
        Enm_FW_DeviceType_ReadFPGA1 = 2,
        Enm_FW_DeviceType_ReadFPGA2 = 3,
        Enm_FW_DeviceType_ControlBox = 4,
        Enm_FW_DeviceType_MCU1 = 0x10,
        Enm_FW_DeviceType_AllInOne = 0xF0,

        Enm_FW_DeviceType_WebApp = 0xF1,
        Enm_FW_DeviceType_None = 0xff,
    }

    public enum Enm_Wifi_BandWidth {
        Enm_Wifi_Band_HT20 = 0,
        Enm_Wifi_Band_HT40_Plus = 1,
        Enm_Wifi_Band_HT40_Minus = 2,
        Enm_Wifi_Band_HT80 = 3,
    }

    /// <summary>
    /// Each member's value equals the channel number in its name, so a channel number casts
    /// straight to the enum; 14 to 35, 37 to 39 and others have no member.
    /// </summary>
    public enum Enm_Wifi_Channel {
        Enm_Wifi_Chnl_1 = 1,
        Enm_Wifi_Chnl_2 = 2,
        Enm_Wifi_Chnl_3 = 3,
        Enm_Wifi_Chnl_4 = 4,
        Enm_Wifi_Chnl_5 = 5,
        Enm_Wifi_Chnl_6 = 6,
        Enm_Wifi_Chnl_7 = 7,
        Enm_Wifi_Chnl_8 = 8,
        Enm_Wifi_Chnl_9 = 9,
        Enm_Wifi_Chnl_10 = 10,
        Enm_Wifi_Chnl_11 = 11,
        Enm_Wifi_Chnl_12 = 12,
        Enm_Wifi_Chnl_13 = 13,
        Enm_Wifi_Chnl_36 = 36,
        Enm_Wifi_Chnl_40 = 40,
        Enm_Wifi_Chnl_44 = 44,
        Enm_Wifi_Chnl_48 = 48,
        Enm_Wifi_Chnl_149 = 149,
        Enm_Wifi_Chnl_153 = 153,
        Enm_Wifi_Chnl_157 = 157,
        Enm_Wifi_Chnl_161 = 161,
        Enm_Wifi_Chnl_165 = 165,
    };

    /// <summary>
    /// Country members run 0 to 45 without gaps, then ByLetter jumps to 0xFFFF (65535), so a bounds
    /// check of 0 to 45 would exclude it.
    /// </summary>
    public enum Enm_Wifi_CountryCode {
        Enm_Wifi_Country_CN = 0,
        Enm_Wifi_Country_DE = 1,
        Enm_Wifi_Country_FR = 2,
        Enm_Wifi_Country_GB = 3,
        Enm_Wifi_Country_HK = 4,
        Enm_Wifi_Country_IT = 5,
        Enm_Wifi_Country_KR = 6,
        Enm_Wifi_Country_NL = 7,
        Enm_Wifi_Country_RU = 8,
        Enm_Wifi_Country_US = 9,
        Enm_Wifi_Country_WW = 10,
        Enm_Wifi_Country_JP = 11,
        Enm_Wifi_Country_EU = 12,
        Enm_Wifi_Country_CA = 13,
        Enm_Wifi_Country_BR = 14,
        Enm_Wifi_Country_MX = 15,
        Enm_Wifi_Country_IN = 16,
        Enm_Wifi_Country_ID = 17,
        Enm_Wifi_Country_TW = 18,
        Enm_Wifi_Country_NP = 19,
        Enm_Wifi_Country_BD = 20,
        Enm_Wifi_Country_VN = 21,
        Enm_Wifi_Country_MY = 22,
        Enm_Wifi_Country_PK = 23,
        Enm_Wifi_Country_TR = 24,
        Enm_Wifi_Country_EG = 25,
        Enm_Wifi_Country_AR = 26,
        Enm_Wifi_Country_SG = 27,
        Enm_Wifi_Country_TH = 28,
        Enm_Wifi_Country_PH = 29,
        Enm_Wifi_Country_AU = 30,
        Enm_Wifi_Country_CO = 31,
        Enm_Wifi_Country_PR = 32,
        Enm_Wifi_Country_UA = 33,
        Enm_Wifi_Country_LK = 34,
        Enm_Wifi_Country_IR = 35,
        Enm_Wifi_Country_SA = 36,
        Enm_Wifi_Country_ZA = 37,
        Enm_Wifi_Country_KE = 38,
        Enm_Wifi_Country_TZ = 39,
        Enm_Wifi_Country_GH = 40,
        Enm_Wifi_Country_RS = 41,
        Enm_Wifi_Country_DZ = 42,
        Enm_Wifi_Country_IL = 43,
        Enm_Wifi_Country_MA = 44,
        Enm_Wifi_Country_AE = 45,

        Enm_Wifi_Country_ByLetter = 0xFFFF, // typed by letter
    };

    public enum Enm_Wifi_Frequency  {
        Enm_Wifi_Freq_2GHz = 0,
        Enm_Wifi_Freq_5GHz = 1,
    }

    public enum Enm_Wifi_Security {
        Enm_Wifi_WPA_WPA2_PSK = 0,
        Enm_Wifi_WPA_PSK = 1,
        Enm_Wifi_WPA2_PSK = 2,
    };
}

#pragma warning restore 1591
