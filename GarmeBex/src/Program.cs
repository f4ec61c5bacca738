using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace GarmeBex
{
    static class Program
    {
        public static GalriTra.Common.IniLanguage appLang = new GalriTra.Common.IniLanguage("");
        public static GalriTra.Common.Log logging = new GalriTra.Common.Log(true);

        /// <summary>
        /// 해당 애플리케이션의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The named mutex makes this a single-instance tool; a second launch finds it already
            // owned and exits before any logging or argument parsing.
            string appName = "GarmeBexIsRunning";
            bool createNew;
            // The mutex must stay referenced until ReleaseMutex at the end of Main, since that
            // later use is what keeps it from being collected while the form runs.
            Mutex mutex = new Mutex(true, appName, out createNew);

            if (!createNew)
            {
                MessageBox.Show("GarmeBex is already running.");
                return;
            }

            //-.Setting locale
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("");

            //-.Set to log writing
            DateTime appBuildDt = File.GetLastWriteTime(Assembly.GetExecutingAssembly().Location);
            // The build date shown in the log is the executable's last write time, so copying or
            // touching the file changes it.
            logging.WriteLog("[INF] Instance - GarmeBex Ver.{0} [Build : {1}]",
                                Application.ProductVersion, appBuildDt.ToShortDateString());

            //-.Read Execution Variable
            int mode = 0;
            string pini = "";
            string workDir = "";
            string filename = "";
            int imgType = 0;

            // mode, dir, imgtype, pini and file are read; Int32.Parse throws on a non-numeric mode
            // or imgtype, ending startup before any form appears.
            GalriTra.Common.Arguments CmdArgs = new GalriTra.Common.Arguments(Environment.GetCommandLineArgs());

            if (CmdArgs["mode"] != null) mode = Int32.Parse(CmdArgs["mode"]);
            if (CmdArgs["dir"] != null) workDir = CmdArgs["dir"];
            if (CmdArgs["imgtype"] != null) imgType = Int32.Parse(CmdArgs["imgtype"]);
            if (CmdArgs["pini"] != null) pini = CmdArgs["pini"];
            if (CmdArgs["file"] != null) filename = CmdArgs["file"];

            //-.Check Mandatory Parameters
            if ((mode == 0) && (string.IsNullOrEmpty(workDir)))
            {
                //.Report Error
                MessageBox.Show("Illegal capture parameter.", "CdxCaputre", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Mode 0 is still capture, so it cannot run without a working folder; any other
                // mode passes this check even with no dir.
                return;
            }

            //-.Check for Process existence
            if (SISMonitor.ProcessChecker.IsOnlyProcess("GarmeBex") == false)
                logging.WriteLog("[WRN] Instance - GarmeBex is already running. (process check)");

            //-.Language setting
            SetLanguageMode(GetLanguageMode());

            //-.Execute the application
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Mode 1 records video to filename (the file argument); every other mode value opens
            // the still capture form.
            if (mode == 1)
                Application.Run(new FormRecord(filename, pini));
            else Application.Run(new FormCapture(workDir, imgType, pini));

            //-.Release mutex
            mutex.ReleaseMutex();
        }

        private static int GetLanguageMode()
        {
            GalriTra.Common.Ini configIni = new GalriTra.Common.Ini(Path.Combine(Application.StartupPath, "cdx.ini"));

            // The stored value is a Windows language id; 9 is the fallback when cdx.ini has no
            // Language key under Mode.
            return configIni.GetInt("Mode", "Language", 9);    //.English as default
        }

        private static void SetLanguageMode(int langMode)
        {
            // Language files sit in a Language folder beside the startup folder, one level up.
            string iniPath = Path.GetDirectoryName(Application.StartupPath);
            string filename = iniPath + @"\Language\cdx_eng.lng";

            // The primary language id is used for most cases, so every regional variant of a
            // language shares one file. The two Chinese ids share the primary id 4 and are
            // matched in full.
            switch ((langMode == 2052 || langMode == 1028) ? langMode : GalriTra.Common.Win32api.PrimaryLangId(langMode))
            {
                case GalriTra.Common.Win32api.LANG_GERMAN:
                    filename = iniPath + @"\Language\cdx_deu.lng";
                    break;
                case GalriTra.Common.Win32api.LANG_FRENCH:
                    filename = iniPath + @"\Language\cdx_fra.lng";
                    break;
                case GalriTra.Common.Win32api.LANG_KOREAN:
                    filename = iniPath + @"\Language\cdx_kor.lng";
                    break;
                case GalriTra.Common.Win32api.LANG_JAPANESE:
                    filename = iniPath + @"\Language\cdx_jpn.lng";
                    break;
                case GalriTra.Common.Win32api.LANG_RUSSIAN:
                    filename = iniPath + @"\Language\cdx_rus.lng";
                    break;
                case GalriTra.Common.Win32api.LANG_SPANISH:
                    filename = iniPath + @"\Language\cdx_spn.lng";
                    break;
                case GalriTra.Common.Win32api.LANG_THAI:
                    filename = iniPath + @"\Language\cdx_tha.lng";
                    break;
                case GalriTra.Common.Win32api.LANG_TURKISH:
                    filename = iniPath + @"\Language\cdx_tur.lng";
                    break;
                case 2052:  //.Simplified Chinese
                    filename = iniPath + @"\Language\cdx_chs.lng";
                    break;
                case 1028:  //.Traditional Chinese
                    filename = iniPath + @"\Language\cdx_cht.lng";
                    break;
            }

            // appLang is created in its field initializer, so the usual path swaps the file on the
            // existing object.
            if (appLang == null)
                appLang = new GalriTra.Common.IniLanguage(filename);
            else appLang.ChangeLanguageFile(filename);
        }

        public static string GetLanguageText(string section, string key, string strDefault = "", bool replaceCRLF = false)
        {
            return appLang.GetLanguageText(section, key, strDefault, replaceCRLF);
        }
    }
}
