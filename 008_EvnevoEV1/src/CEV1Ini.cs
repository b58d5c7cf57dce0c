// The viewer's settings file (EV1.ini in the viewer's folder of the host's AP version under My
// Documents): display modes, sizes, window position and the guide line, read at start and saved
// when the viewer closes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Evnevo.VM1EX
{
    public class CEV1Ini
    {
        private const string C_SECTION = "EV1";
        private static readonly CEV1Ini _instance = new CEV1Ini();

        private CEV1Ini()
        {
            ModeRendohyoji = "0";
            ModeJidotenpu = "0";
            SizeThumbnail = "100";
            SizeView = "100";
            SizeForm = "";
            SizeSprit = "";
            SLineDisp = "0";
            SLinePos = "0";
        }

        public static CEV1Ini Instance
        {
            get { return _instance; }
        }

        public string FilePath { get; private set; }

        public string ModeRendohyoji { get; set; }   // 連動表示
        public string ModeJidotenpu { get; set; }    // 自動添付
        public string SizeThumbnail { get; set; }    // サムネイル倍率
        public string SizeView { get; set; }         // 表示倍率
        public string SizeForm { get; set; }         // 画面位置 left,top,width,height
        public string SizeSprit { get; set; }        // サムネイル領域幅
        public string SLineDisp { get; set; }        // 基準線表示
        public string SLinePos { get; set; }         // 基準線位置

        /// <summary>設定を読み込む</summary>
        /// <param name="apVer">MA1のAPバージョン</param>
        public void Read(string apVer)
        {
            FilePath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), string.Format(CComDef.C_DOWNLOAD_PATH, apVer)), "EV1.ini");
            if (!File.Exists(FilePath)) return;

            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            bool inSection = false;
            foreach (string raw in File.ReadAllLines(FilePath, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line.StartsWith("["))
                {
                    inSection = string.Equals(line.Trim('[', ']'), C_SECTION, StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                int eq = line.IndexOf('=');
                if (inSection && eq > 0) values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            string v;
            if (values.TryGetValue("ModeRendohyoji", out v)) ModeRendohyoji = v;
            if (values.TryGetValue("ModeJidotenpu", out v)) ModeJidotenpu = v;
            if (values.TryGetValue("SizeThumbnail", out v)) SizeThumbnail = v;
            if (values.TryGetValue("SizeView", out v)) SizeView = v;
            if (values.TryGetValue("SizeForm", out v)) SizeForm = v;
            if (values.TryGetValue("SizeSprit", out v)) SizeSprit = v;
            if (values.TryGetValue("SLineDisp", out v)) SLineDisp = v;
            if (values.TryGetValue("SLinePos", out v)) SLinePos = v;
        }

        /// <summary>設定を保存する</summary>
        public void Save()
        {
            if (string.IsNullOrEmpty(FilePath)) return;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllLines(FilePath, new[]
                {
                    "[" + C_SECTION + "]",
                    "ModeRendohyoji=" + ModeRendohyoji,
                    "ModeJidotenpu=" + ModeJidotenpu,
                    "SizeThumbnail=" + SizeThumbnail,
                    "SizeView=" + SizeView,
                    "SizeForm=" + SizeForm,
                    "SizeSprit=" + SizeSprit,
                    "SLineDisp=" + SLineDisp,
                    "SLinePos=" + SLinePos,
                }, Encoding.UTF8);
            }
            catch (IOException ex)
            {
                CLog.Instance.OutErrorMsg("CEV1Ini.Save", ex);
            }
        }
    }
}
