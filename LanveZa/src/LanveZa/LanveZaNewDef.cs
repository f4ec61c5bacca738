/*
 * Declares the interop types shared with a native scanner library: cdecl callback delegates
 * gathered in CALLBACK_SET, packed structs for scanner info, image lists and a received image, the
 * enums they carry, and result codes used by the sensor modules. CALLBACK_SET marshals each field
 * as a function pointer, so the delegates stored in it must stay referenced on the managed side
 * for as long as native code may call them.
 */
using System;
using System.Runtime.InteropServices;


namespace LanveZa
{
/// <summary>
/// Without Pack=1 this struct uses natural alignment: offset at 0, ip at 2, image_resolution at 3,
/// width at 4, height at 8, and image_data at 12 in a 32-bit process or 16 in a 64-bit one.
/// </summary>
public unsafe struct CRUXCAN_IMAGE
{
    public ushort offset;
    public IP_SIZE ip;
    public IMAGE_RESOLUTION image_resolution;
    public Int32 width;
    public Int32 height;
    public ushort* image_data;        	// Image data pointer
}

/// <summary>
/// Field order sets each function pointer's slot in the native table, and Pack=1 places the slots
/// back to back.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public unsafe struct CALLBACK_SET
{
	[MarshalAs(UnmanagedType.FunctionPtr)]
	public ON_SCANNER_STATUS_EVENT scanner_status_event;
	[MarshalAs(UnmanagedType.FunctionPtr)]
	public ON_IMAGE_RCV_DONE_EVENT image_rcv_done_event;
	[MarshalAs(UnmanagedType.FunctionPtr)]
	public ON_IMAGE_LIST_RCV_DONE_EVENT image_list_rcv_done_event;
	[MarshalAs(UnmanagedType.FunctionPtr)]
	public ON_IMAGE_PROGRESS_EVENT image_progress_event;
	[MarshalAs(UnmanagedType.FunctionPtr)]
	public ON_TWAIN_SCAN_EVENT twain_scan_event;
	[MarshalAs(UnmanagedType.FunctionPtr)]
	public ON_TWAIN_CANCEL_EVENT twain_cancel_event;
}

[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public unsafe delegate void ON_IMAGE_RCV_DONE_EVENT(
    CRUXCAN_IMAGE* cruxcan_image );

[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public unsafe delegate void ON_IMAGE_LIST_RCV_DONE_EVENT(
    IMAGE_LIST* image_list);

[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void ON_IMAGE_PROGRESS_EVENT(
    int pct);

/// <summary>
/// file_name arrives as a raw sbyte pointer, so the handler reads the characters itself, for
/// example with new string(file_name).
/// </summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public unsafe delegate void ON_TWAIN_SCAN_EVENT(
    sbyte* file_name);

[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void ON_TWAIN_CANCEL_EVENT();

[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void ON_SCANNER_STATUS_EVENT(
    SCANNER_STATUS scanner_status);

/// <summary>
/// These values match the sizes written into IMAGE_LIST: 500 entries and 50 name characters per
/// entry.
/// </summary>
internal enum CONSTANTS
{
	MAX_NAME_SIZE = 50,
	MAX_IMAGE_SIZE = 500
}

[StructLayout(LayoutKind.Sequential, Pack=1)]
public unsafe struct UDIStruct
{
    /// <summary>
    /// With Pack=1 the fixed arrays total 50 bytes, and the terminator makes the struct 51 bytes.
    /// </summary>
    public fixed sbyte delim0[4];
    public fixed sbyte const0[4];
    public fixed sbyte company[6];
    public fixed sbyte type[4];
    public fixed sbyte delim1[4];
    public fixed sbyte promonth[6];
    public fixed sbyte delim2[4];
    public fixed sbyte model[3];
    public fixed sbyte obl[3];
    public fixed sbyte offset[2];
    public fixed sbyte delim3[4];
    public fixed sbyte pn[6];
    public sbyte nullTerm;
}

/// <summary>
/// With Pack=1 the layout totals 512 bytes: 44 bytes of header fields, the 51-byte UDI block, one
/// reserved byte, a 4-byte status and 412 trailing bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public unsafe struct SCANNER_INFO
{
    public fixed byte struct_ver[4];
    public fixed sbyte name[20];
    public fixed byte fw_ver[4];
    public fixed byte fpga_ver[4];
    public fixed byte ip_addr[4];
    public fixed byte mac_addr[6];
    public fixed byte reserved1[2];
    public UDIStruct udi;
    public fixed sbyte reserved2[1];
    /// <summary>
    /// SCANNER_STATUS has an int backing type, so it occupies four bytes here.
    /// </summary>
    public SCANNER_STATUS status;
    public fixed byte bytes[412];
}

public enum IMAGE_RESOLUTION : byte
{
    eir_SR = 0,	///< Super Resolution
    eir_HR = 1,	///< High Resolution
}

/// <summary>
/// The sbyte backing lets eis_None be -1 and keeps the value one byte wide, like the ip_size
/// entries of IMAGE_LIST.
/// </summary>
public enum IP_SIZE : sbyte
{
    eis_None = -1,
    eis_IP0 = 0,
    eis_IP1 = 1,
    eis_IP2 = 2,
    eis_IP3 = 3
}

public enum SCANNER_STATUS
{
    ss_disconnected = 0,
    ss_waiting = 1,
    ss_ready = 2,
    ss_scan = 3,
    ss_transfer = 4,
    ss_busy = 5,
    ss_system = 6
}

/// <summary>
/// Every array holds 500 slots and the names share one 500 by 50 = 25,000-byte block; with Pack=1
/// the struct is 4 + 4000 + 500 + 25000 + 2000 + 500 = 32,004 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=1)]
public unsafe struct IMAGE_LIST
{
    public uint cur_image_num;
    public fixed double image_date[500];
    public fixed byte image_mode[500];
    public fixed sbyte name[500 * 50];
    public fixed uint name_index[500];
    public fixed sbyte ip_size[500];
}

/// <summary>
/// Declare Type Definition
/// </summary>
public enum ScanDevice
{
    Suni = 0,
    Schick = 1,
    Optime = 2,
    Cruxcan = 3,
    Pluto = 4
}

public enum Oem
{
    None = 0
}

/// <summary>
/// Result of XrayBase.AuthDevice: Failure blocks the station.
/// </summary>
public enum AuthResult
{
    Failure = 0,
    Success = 1
}

/// <summary>
/// Return codes of the sensor modules (OpenDevice counts a success as one sensor found).
/// </summary>
public static class Define
{
    /// <summary>
    /// Success is 1 and failure 0, unlike the Win32 constant of the same name, which is 0.
    /// </summary>
    public const int ERROR_SUCCESS = 1;
    public const int ERROR_FAILURE = 0;

    /// <summary>
    /// Image status codes polled from the CDR sensor control (XraySchick.GetImageStatus).
    /// </summary>
    public const int cdrErr_Error_AutoTake_Not_Supported = 1;
    public const int cdrErr_Error_No_Sensor = 2;
    public const int cdrErr_Error_Firmware_Required = 3;
    public const int cdrErr_Error_Wrong_Sensor = 4;
    public const int cdrErr_Error_Sensor_Comm_Failure = 5;
    public const int cdrErr_Image_Available = 6;
    public const int cdrErr_Sensor_Init_Busy = 7;
    public const int cdrErr_Waiting_For_Image = 8;
    public const int cdrErr_Reading_Sensor_Busy = 9;
}

public static class Macros
{
    public const int FUNCTION_SUCCESS = 1;
    public const int FUNCTION_FAIL = 0;
}

public enum ScanMode
{
    ScanWait = 0,
    AutoClose = 1,
    Continuous = 2
}

/// <summary>
/// Callback Function Definition
/// </summary>

public delegate void CheckSerialEvent(string serialNo, bool isValid);
public delegate void UpdateProgressEvent(int curValue, int maxValue);
/// <summary>
/// blinking and bWait default to false, so callers may pass only the text and color.
/// </summary>
public delegate void UpdateStatusEvent(string statusText, System.Drawing.Color textColor, bool blinking = false, bool bWait = false);
/// <summary>
/// Invoking without an argument reports success.
/// </summary>
public delegate void ScanCompleteEvent(bool bSuccess = true);
public delegate void ScanAbortedEvent(bool bAborted);

} // end of namespace LanveZa
