namespace talviTra.Properties
{
    using System.CodeDom.Compiler;
    using System.Configuration;
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.CompilerServices;

    [CompilerGenerated, GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings) SettingsBase.Synchronized(new Settings()));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [UserScopedSetting, DefaultSettingValue("English"), DebuggerNonUserCode]
        public string Language
        {
            get
            {
                return (string) this["Language"];
            }
            set
            {
                this["Language"] = value;
            }
        }

        [ApplicationScopedSetting, DefaultSettingValue("False"), DebuggerNonUserCode]
        public bool LogFlag
        {
            get
            {
                return (bool) this["LogFlag"];
            }
        }

        [DefaultSettingValue("LightCyan"), DebuggerNonUserCode, UserScopedSetting]
        public Color subtitleColor
        {
            get
            {
                return (Color) this["subtitleColor"];
            }
            set
            {
                this["subtitleColor"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("LightGray"), DebuggerNonUserCode]
        public Color titleColor
        {
            get
            {
                return (Color) this["titleColor"];
            }
            set
            {
                this["titleColor"] = value;
            }
        }
    }
}
