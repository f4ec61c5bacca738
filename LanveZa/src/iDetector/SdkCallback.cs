/*
 * Declares the callback signature (event ID, level, message, two integers and a pointer with its
 * length) and two severity scales.
 */
using System;

#pragma warning disable 1591

namespace iDetector {
    public delegate void SdkCallbackEventHandler(
        Int32 nEventID, Int32 nEventLevel, string strMsg,
        Int32 nParam1, Int32 nParam2, Int32 nPtrParamLen, IntPtr pParam
    );

    public enum Enm_LogLevel {
        Enm_LogLevel_Debug= 0,
        Enm_LogLevel_Info = 1,
        Enm_LogLevel_Warn = 2,
        Enm_LogLevel_Error= 3,
        Enm_LogLevel_Always = 4
    };

    /// <summary>
    /// Info is 0 here but 1 in Enm_LogLevel, so the two scales can't be cast into each other.
    /// </summary>
    public enum Enm_EventLevel {
        Enm_EventLevel_Info = 0,
        Enm_EventLevel_Warn = 1,
        Enm_EventLevel_Error = 2,
        Enm_EventLevel_Notify = 3,
    };
} // iDetector

#pragma warning restore 1591
