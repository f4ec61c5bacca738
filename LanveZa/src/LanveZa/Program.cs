/*
 * The entry point keeps one running instance by means of a named mutex. It reads the dir, file,
 * sensor, imgtype, rotate, proc and pini switches and needs dir or file. It loads the language
 * file chosen by the code in cdx.ini, then runs FormXray2 with the parsed values and releases the
 * mutex once that form closes. The shared appLang instance serves GetLanguageText to the rest of
 * the program.
 */
namespace LanveZa
{
    using GalriTra.Common;
    using SISMonitor;
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Management;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;

    internal static class Program
    {
        /// <summary>
        /// Created at startup, so SetLanguageMode normally swaps its file rather than creating it;
        /// text read before that swap comes from this initial instance.
        /// </summary>
        public static IniLanguage appLang = new IniLanguage("");
        public static Log logging = new Log(true);

        [STAThread]
        private static void Main()
        {
            bool createdNew;
            string name = "LanveZaIsRunning";
            // Initially owned: the first process holds the mutex for its whole run, and a later
            // one gets createdNew false.
            Mutex mutex = new Mutex(true, name, out createdNew);
            if (!createdNew)
            {
                Program.logging.WriteLog("[WRN] Instance - LanveZa is already running. (mutex)");
                // A second instance stops here without creating the main form.
                MessageBox.Show("LanveZa is already running.");
            }
            else
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("");
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("");

                // The executable's last write time goes into the log as its date.
                DateTime dt = File.GetLastWriteTime(Assembly.GetExecutingAssembly().Location);
                Program.logging.WriteLog("[INF] Instance - LanveZa Ver.{0} [Date : {1}]", new object[] { Application.ProductVersion, dt.ToShortDateString() });

                string infoIniFile = "";
                string imagepath = "";
                string imagefname = "";
                // Defaults used when a switch is absent: proc is 1, the other numbers 0.
                int fmt = 0;
                int rot = 0;
                int sensor = 0;
                int proc = 1;
                Arguments args = new Arguments(Environment.GetCommandLineArgs());
                if (args["dir"] != null)
                {
                    imagepath = args["dir"];
                }
                if (args["file"] != null)
                {
                    imagefname = args["file"];
                }
                if (args["sensor"] != null)
                {
                    // int.Parse throws on a non-numeric value, and nothing here catches it, so
                    // startup ends before any form appears; the same holds for imgtype, rotate and
                    // proc.
                    sensor = int.Parse(args["sensor"]);
                }
                if (args["imgtype"] != null)
                {
                    fmt = int.Parse(args["imgtype"]);
                }
                if (args["rotate"] != null)
                {
                    rot = int.Parse(args["rotate"]);
                }
                if (args["proc"] != null)
                {
                    proc = int.Parse(args["proc"]);
                }
                if (args["pini"] != null)
                {
                    infoIniFile = args["pini"];
                }
                // Either switch is enough; only when both are missing or empty is the error shown
                // and the run ended.
                if (string.IsNullOrEmpty(imagepath) && string.IsNullOrEmpty(imagefname))
                {
                    MessageBox.Show("Illegal parameter.", "LanveZa", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    // This check only logs; startup continues even if another LanveZa or
                    // CdxDevSuni process is found.
                    if (!ProcessChecker.IsOnlyProcess("LanveZa") || !ProcessChecker.IsOnlyProcess("CdxDevSuni"))
                    {
                        Program.logging.WriteLog("[WRN] Instance - LanveZa is already running. (process check)");
                    }
                    Program.logging.WriteLog("[INF] Instance - Sensor: {0}, Format: {1}, Rotate: {2}", new object[] { sensor, fmt, rot });
                    // Runs before the main form is constructed, so language text read during
                    // construction comes from the chosen file.
                    SetLanguageMode(GetLanguageMode());
                    // Both calls must come before any window is created;
                    // SetCompatibleTextRenderingDefault throws otherwise.
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    // Blocks until the main form closes.
                    Application.Run(new FormXray2(imagepath, imagefname, sensor, fmt, rot, proc, infoIniFile));
                    // Released on the thread that acquired the mutex, after the message loop ends.
                    mutex.ReleaseMutex();
                    Program.logging.WriteLog("===============Finish Logging================");
                    Program.logging.WriteLog("");
                }
            }
        }

        public static string GetFileVersionString(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return "";
            }
            if (!File.Exists(filePath))
            {
                return "";
            }
            try
            {
                return string.Format("{0} [Date : {1}]", FileVersionInfo.GetVersionInfo(filePath).FileVersion, File.GetLastWriteTime(filePath).ToShortDateString());
            }
            catch (Exception)
            {
            }
            return "";
        }

        public static string GetLanguageText(string section, string key, string strDefault = "", bool replaceCRLF = false)
        {
            // Text comes from whichever file SetLanguageMode loaded last.
            return appLang.GetLanguageText(section, key, strDefault, replaceCRLF);
        }

        private static int GetLanguageMode()
        {
            // Fallback for the Language key in the Mode section; 9 lands in the English case of
            // SetLanguageMode.
            int intDefault = 9;
            // Uses the parent of the startup folder; cdx.ini and the Language folder are shared
            // one level above the executable.
            string parentDir = Path.GetDirectoryName(Application.StartupPath);
            Ini ini = new Ini(Path.Combine(parentDir, "cdx.ini"));
            return ini.GetInt("Mode", "Language", intDefault);
        }

        private static void SetLanguageMode(int langMode)
        {
            string parentDir = Path.GetDirectoryName(Application.StartupPath);
            // English is preset so every path ends with a file assigned.
            string langPath = parentDir + @"\Language\cdx_eng.lng";
            // Cases are matched on the primary language ID, not the full LCID, so 1031 maps to
            // 0x07. The two Chinese LCIDs share the primary ID 0x04 and are matched in full.
            int LCID = (langMode == 0x0804 || langMode == 0x0404) ? langMode : Win32api.PrimaryLangId(langMode);
            // For example, 1042 (0x0412) reduces to 0x12 and selects cdx_kor.lng, and 2052
            // (0x0804) is kept whole and selects cdx_chs.lng. A code with no case, such as 1040
            // (primary 0x10), falls to the English file.
            switch (LCID)
            {
                case 0x07:  // Deutsch - LCID:1031
                    langPath = parentDir + @"\Language\cdx_deu.lng";
                    break;
                // Greek has no file of its own here and uses the English one.
                case 0x08: // Greek - LCID:1032
                    langPath = parentDir + @"\Language\cdx_eng.lng";
                    break;
                case 0x09: // English - LCID:1033
                    langPath = parentDir + @"\Language\cdx_eng.lng";
                    break;
                case 0x0A: // Spanish - LCID:1034
                    langPath = parentDir + @"\Language\cdx_spn.lng";
                    break;
                case 0x0C:  // French - LCID:1036
                    langPath = parentDir + @"\Language\cdx_fra.lng";
                    break;
                case 0x11:  // Japanese - LCID:1041
                    langPath = parentDir + @"\Language\cdx_jpn.lng";
                    break;
                case 0x12:  // Korean - LCID:1042
                    langPath = parentDir + @"\Language\cdx_kor.lng";
                    break;
                case 0x19:  // RUSSIAN - LCID:1049
                    langPath = parentDir + @"\Language\cdx_rus.lng";
                    break;
                case 0x1E: // THAI - LCID:1054
                    langPath = parentDir + @"\Language\cdx_tha.lng";
                    break;
                case 0x1F: // TURKISH - LCID:1055
                    langPath = parentDir + @"\Language\cdx_tur.lng";
                    break;
                case 0x0804: // Chinese - LCID:2052
                    langPath = parentDir + @"\Language\cdx_chs.lng";
                    break;
                case 0x0404: // Chinese Traditional - LCID:1028
                    langPath = parentDir + @"\Language\cdx_cht.lng";
                    break;
                default:
                    langPath = parentDir + @"\Language\cdx_eng.lng";
                    break;
            }

            // appLang is set at its declaration, so the else branch is the usual path.
            if (appLang == null)
            {
                appLang = new IniLanguage(langPath);
            }
            else
            {
                appLang.ChangeLanguageFile(langPath);
            }
        }
    }
}
