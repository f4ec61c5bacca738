using System;
using System.Diagnostics;

namespace SISMonitor
{
    /// <summary>
    /// Tells whether a program runs only once on this machine.
    /// </summary>
    public static class ProcessChecker
    {
        /// <summary>
        /// True when no process of this name runs besides the current one.
        /// </summary>
        public static bool IsOnlyProcess( String processName ) {
            int self = Process.GetCurrentProcess().Id;
            foreach ( Process process in Process.GetProcessesByName( processName ) ) {
                if ( process.Id != self ) {
                    return false;
                }
            }
            return true;
        }
    }
}
