/*
 * Plain value-type holder for three integer settings and one flag; being a struct, assignment
 * copies it.
 */
using System.Windows.Forms;
using GalriTra.Common;
using Microsoft.Win32;

namespace LanveZa
{
    public struct XraySuniParam
    {
        public int Sensitivity { get; set; }
        public int Threshold { get; set; }
        public int IntegrationTime { get; set; }
        public bool Binned { get; set; }
    }
}
