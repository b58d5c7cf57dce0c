// The program's settings (EV1.exe.config, applicationSettings), as the settings designer writes them.
using System.Configuration;

namespace Evnevo.VM1EX.Properties
{
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized returns a wrapper that serializes access, and the field is created once per
        /// process, so every Default call returns the same shared instance.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>起動時にデバッガのアタッチを待つ</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("False")]
        public bool Debug
        {
            // These settings are getter-only and application-scoped: values come from the config
            // file and cannot be saved at run time. A key absent from the file yields its
            // DefaultSettingValue text converted to the property type, here false.
            get { return (bool)this["Debug"]; }
        }

        /// <summary>メッセージウインドウを表示する</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("False")]
        public bool ShowMsgWindow
        {
            get { return (bool)this["ShowMsgWindow"]; }
        }

        /// <summary>MA1とのインターフェースバージョン</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("1")]
        public short IfVersion
        {
            // The unboxing cast matches the property type, which the settings provider uses when
            // converting the stored text.
            get { return (short)this["IfVersion"]; }
        }

        /// <summary>起動時の証憑取得で1回に受け取るファイルの上限(MB)</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("5")]
        public int FirstGetFileCount
        {
            get { return (int)this["FirstGetFileCount"]; }
        }

        /// <summary>証憑イメージ取得タイマーで1回に取得する件数</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("10")]
        public int GetFileBlockSize
        {
            // With the defaults, the timer takes up to 10 images every 2000 ms (next setting),
            // which is at most 300 a minute.
            get { return (int)this["GetFileBlockSize"]; }
        }

        /// <summary>証憑イメージ取得タイマーの間隔(ミリ秒)</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("2000")]
        public int GetFileTimerWait
        {
            get { return (int)this["GetFileTimerWait"]; }
        }

        /// <summary>操作パネルを自動で表示する(1)</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("1")]
        public int PanelAuto
        {
            get { return (int)this["PanelAuto"]; }
        }

        /// <summary>ヘルプのURL</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("https://help.example/ev1/")]
        public string UrlHelp
        {
            get { return (string)this["UrlHelp"]; }
        }
    }
}
