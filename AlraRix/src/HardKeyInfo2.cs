/*
 * Lays out a fixed 100-byte block, field by field with no padding, so it can be marshaled to and
 * from raw memory.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace AlraRix
{
	/// <summary>
	/// Structure for the hardware security key information.
	/// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct HardKeyInfo2
    {
		/// <summary>
		/// With Pack = 1, dwSerialInfo starts at offset 1 instead of 4, so each offset is the sum
		/// of the sizes before it.
		/// </summary>
		public byte btVer;
		public uint dwSerialInfo;
		public uint dwSoftwareVer;
		public ushort wLicenseCount;
		public ushort wAgentCode;

		public ushort wYear;
		public byte btMonth;
		public byte btDay;

		public ushort wPanoType;
		public ushort wCephType;
		public ushort wCTType;
		public ushort wDCamType;
		public uint  dwOtherType;
		public uint  dwReservedType1;
		public uint  dwReservedType2;

		public ushort wTrialYear;
		public byte btTrialMonth;
		public byte btTrialDay;
		public byte btTrialCount;

        /// <summary>
        /// ByValArray stores these 9 bytes inline at offset 42, not as a pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
		public byte[] szYoyangNo;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)]
		public byte[] szClinicNm;

        /// <summary>
        /// The final 18 bytes run from offset 82 to 100.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
		public byte[] szReserved;
    }
}
