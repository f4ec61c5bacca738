/*
 * Reads and writes values in a Windows INI file through the kernel32 private-profile functions,
 * using IniPath for every call. The typed getters fetch the raw text and convert it, returning the
 * given default when the text is empty. The typed writers format numbers with the invariant
 * culture, so a file reads back the same under any locale. Existence checks and deletions go
 * through the same functions, relying on a sentinel default and on null arguments.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Globalization;

namespace GalriTra.Common
{
    public class Ini
    {
        // 缺省测试字符串
        public const String DefProfileTestString = "{63788286-AE30-4D6B-95DF-3B451C1C79F9}";

        #region 内部函数
        /// <summary>
        /// These imports use C#'s default ANSI marshalling, which is why IsSectionExist decodes the
        /// name buffer with Encoding.Default.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileSectionNames(byte[] lpSection, uint nSize, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileSection(string section, byte[] lpSection, uint nSize, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileInt(string section, string key, int ndef, string filePath);

        [DllImport("kernel32")]
        private static extern int WritePrivateProfileString(string section, string key, string val, string filePath);
		#endregion

        #region 属性
		public string IniPath {
            get;
            set;
		}
        #endregion //属性
    
        #region 构造
        /// <summary>
        /// An empty or omitted path means default.ini in the executable's folder.
        /// </summary>
        public Ini( string iniPath="" ) {
            if ( String.IsNullOrEmpty( iniPath ) ) {
                IniPath = System.Windows.Forms.Application.StartupPath + @"\default.ini";
            }
            else {
                IniPath = iniPath;
            }
        }
        #endregion // 构造

        #region 内部函数
        private String GetIniValue( String Section, String Key, String strDefault="" ) {
            // A value longer than the 1024-character buffer comes back truncated.
            StringBuilder sb = new StringBuilder( 1024 );
            GetPrivateProfileString( Section, Key, strDefault, sb, 1024, IniPath );
            return sb.ToString();
        }
        #endregion // 内部函数
    
        #region 检查

        public bool IsKeyExist( String Section, String Key ) {
            // Only a missing key returns the test string, so a key that exists with an empty value
            // still counts as present.
            if ( String.Compare( this.GetString( Section, Key, Ini.DefProfileTestString ), Ini.DefProfileTestString ) == 0 ) {
                return false;
            }
            return true;
        }

        public bool IsSectionExist( String Section ) {
            byte[] buffer = new byte[1024];
            // Section names come back in one buffer, separated by null characters. Only names that
            // fit in the 1024 bytes are seen, and a return of 0 means no names were read.
            int res = GetPrivateProfileSectionNames( buffer, 1024, IniPath );
            if ( res <= 0 ) {
                return false;
            }
            String[] sections = Encoding.Default.GetString( buffer ).Split( new Char[] { '\0' }, StringSplitOptions.RemoveEmptyEntries );
            foreach ( String sec in sections ) {
                // String.Compare is case-sensitive here, so "Main" does not match a section named
                // "main".
                if ( String.Compare( sec, Section ) == 0 ) {
                    return true;
                }
            }
            return false;
        }
        #endregion // 检查

        #region 删除

        public bool DeleteSection( String Section ) {
            // A null key makes WritePrivateProfileString remove the whole section; a nonzero
            // return means it succeeded.
            if ( WritePrivateProfileString( Section, null, "", IniPath ) != 0 ) {
                return true;
            }
            return false;
        }

        public bool DeleteKey( String Section, String Key ) {
            // A null value removes only this key and leaves the rest of the section.
            if ( WritePrivateProfileString( Section, Key, null, IniPath ) != 0 ) {
                return true;
            }
            return false;
        }
        #endregion // 删除

        // READ
        #region 读文件

        public String GetString( String Section, String Key, String strDefault = "" ) {
            return GetIniValue( Section, Key, strDefault );
        }

        public Int32 GetInt( String Section, String Key, Int32 nDefault = 0 ) {
            // GetPrivateProfileInt returns nDefault when the key is missing.
            return GetPrivateProfileInt( Section, Key, nDefault, IniPath );
        }

        public UInt32 GetUint( String Section, String Key, UInt32 nDefault = 0 ) {
            // Reads with an empty default, so a missing key and a key with an empty value both
            // give nDefault.
            String strVal = this.GetIniValue( Section, Key );
            if ( String.IsNullOrEmpty( strVal ) ) {
                return nDefault;
            }
            // Text such as "abc" or "-5" makes Parse throw instead of falling back to the default.
            return UInt32.Parse( strVal, CultureInfo.InvariantCulture );
        }

        public float GetFloat( String Section, String Key, float fDefault = 0) {
            String strVal = this.GetIniValue( Section, Key );
            if ( String.IsNullOrEmpty( strVal ) ) {
                return fDefault;
            }
            // Under the invariant culture the decimal separator is ".", so "1.5" reads as 1.5 on
            // every locale.
            return float.Parse( strVal, CultureInfo.InvariantCulture );
        }

        public double GetDouble( String Section, String Key, double dbDefault = 0 ) {
            String strVal = this.GetIniValue( Section, Key );
            if ( String.IsNullOrEmpty( strVal ) ) {
                return dbDefault;
            }
            return double.Parse( strVal, CultureInfo.InvariantCulture );
        }

        public bool GetBool( String Section, String Key, bool bDefault = false ) {
            String strVal = this.GetIniValue( Section, Key );
            return StringToBool( strVal, bDefault );
        }

        public bool GetIntBool( String Section, String Key, bool bDefault = false) {
            // Any nonzero integer is true; a missing key reads as 0 and so gives false.
            if ( this.GetInt( Section, Key, 0 ) == 0 ) {
                return false;
            }
            return true;
        }

        private bool StringToBool( String str, bool bdefault ) {
            if ( String.IsNullOrEmpty( str ) ) {
                return bdefault;
            }

            Int32 nVal = 0;
            bool bInt = false;
            // A numeric string counts as true when it is nonzero, so "2" is true and "0" is false.
            if ( Int32.TryParse( str, out nVal ) ) {
                bInt = ( nVal != 0 );
            }
            // Otherwise only "true" or "yes", in any letter case, gives true; text such as "no" or
            // "on" gives false.
            return ( ( str.ToLower() == "true" ) || ( str.ToLower() == "yes" ) ) | bInt;
        }

        #endregion // 读文件

        // write
        #region 写文件
        private void WriteIniValue( String Section, String Key, String Value ) {
            // The result of the write is not returned, so callers cannot tell whether it
            // succeeded.
            WritePrivateProfileString( Section, Key, Value, IniPath );
        }

        public void WriteString( String Section, String Key, String Value ) {
            WriteIniValue( Section, Key, Value );
        }

        public void WriteInt( String Section, String Key, Int32 Value ) {
            WriteIniValue( Section, Key, Value.ToString( CultureInfo.InvariantCulture ) );
        }

        public void WriteUint( String Section, String Key, UInt32 Value ) {
            WriteIniValue( Section, Key, Value.ToString( CultureInfo.InvariantCulture ) );
        }

        public void WriteFloat( String Section, String Key, Single Value ) {
            WriteIniValue( Section, Key, Value.ToString( CultureInfo.InvariantCulture ) );
        }

        public void WriteDouble( String Section, String Key, Double Value ) {
            WriteIniValue( Section, Key, Value.ToString( CultureInfo.InvariantCulture ) );
        }

        public void WriteBool( String Section, String Key, bool Value ) {
            // bool.ToString gives "True" or "False"; lowering it stores "true" or "false", which
            // GetBool reads back.
            WriteIniValue( Section, Key, Value.ToString( CultureInfo.InvariantCulture ).ToLower() );
        }

        public void WriteIntBool( String Section, String Key, bool Value ) {
            Int32 nVal;
            if ( Value ) {
                nVal = 1;
            }
            else {
                nVal = 0;
            }
            // Stores 1 or 0, which GetIntBool and GetBool both read back correctly.
            this.WriteInt( Section, Key, nVal );
        }
        #endregion // 写文件
    }
}
