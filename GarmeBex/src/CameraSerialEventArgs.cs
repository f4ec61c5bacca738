using System;

namespace GarmeBex
{
    /// <summary>
    /// What the camera reports over its serial line: the event it raised.
    /// </summary>
    public class CameraSerialEventArgs : EventArgs
    {
        /// <summary>The capture button on the handpiece was pressed.</summary>
        public const int EVENT_CAPTURE = 1;

        public int EventCode { get; private set; }

        public CameraSerialEventArgs(int eventCode)
        {
            EventCode = eventCode;
        }
    }
}
