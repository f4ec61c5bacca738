/*
 * Looks up display text in a language INI file. When no file is set, or the file did not exist
 * when it was chosen, it returns the caller's default. Results come back as raw bytes and are
 * decoded as UTF-8.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace GalriTra.Common
{
    // 用于语言配置的Ini文件操作类
    public class IniLanguage
    {
        [DllImport( "kernel32" )]
        private static extern int GetPrivateProfileString( string section, string key, string def,
                 byte[] retVal, int size, string filePath );

        private string _languagePath = "";
        #region 构造
        public IniLanguage( String iniPath = "" ) {
            _languagePath = "";
            this.ChangeLanguageFile( iniPath );
        }

        public void ChangeLanguageFile( String iniPath = "" ) {
            // An empty path, or a file that does not exist, clears the path instead of keeping the
            // old one, so every later lookup returns its default.
            if ( !String.IsNullOrEmpty( iniPath ) ) {
                if ( File.Exists( iniPath ) ) {
                    _languagePath = iniPath;
                }
                else {
                    _languagePath = "";
                }
                return;
            }
            _languagePath = "";
        }
        #endregion // 构造

        public String GetLanguageText( String section, String key, String strDefault="", bool replaceCRLF=false ) {
            String str = strDefault;
            if ( !String.IsNullOrEmpty( _languagePath ) ) {
                Byte[] buf = new byte[2048];
                GetPrivateProfileString( section, key, strDefault,
                     buf, 2048, _languagePath );
                // The whole 2048-byte buffer is decoded, so the text is cut at the first null
                // character.
                str = Encoding.UTF8.GetString( buf );
                str = str.Remove( str.IndexOf( '\0' ) );
                if ( replaceCRLF ) {
                    // Turns the two characters backslash and n into a real line break, so a value
                    // written as a\nb shows on two lines.
                    str = str.Replace( "\\n", "\n" );
                }
            }
            return str;
        }
    }
}
