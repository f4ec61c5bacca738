/*
 * Delegate signatures for serial camera log text, camera events and image selection.
 */
using System;

namespace GarmeBex
{
    public delegate void CameraSerialLogHandler(String eventLog);
    public delegate void CameraSerialEventHandler(Object sender, CameraSerialEventArgs e);
    public delegate void GroupSelectDelegate(int imageNo, bool selected);
}
