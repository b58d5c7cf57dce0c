using System;

namespace Evnevo.DSAM.Globals
{
    /// <summary>
    /// グローバル定義
    /// </summary>
    public class GlobalDef
    {
        #region ファイル名関連定義

        /// <summary>
        /// XMLバージョン
        /// </summary>
        public static string XMLVersion = "3";

        /// <summary>
        /// Config.XMLファイル名
        /// </summary>
        public static string ConfigName = "config.xml";

        /// <summary>
        /// 病名XMLファイル名
        /// </summary>
        public static string BHDName = "bhddata.xml";

        /// <summary>
        /// DDXMLファイル名
        /// </summary>
        public static string DDName = "dddata.xml";

        /// <summary>
        /// MRXMLファイル名
        /// </summary>
        public static string MRName = "mrdata.xml";

        /// <summary>
        /// SockingXMLファイル名
        /// </summary>
        public static string SKName = "skdata.xml";

        /// <summary>
        /// SEiSSexXMLファイル名
        /// </summary>
        public static string SSName = "ssdata.xml";

        /// <summary>
        /// DSAMUserXMLファイル名
        /// </summary>
        public static string UserName = "userdata.xml";

        /// <summary>
        /// Excel出力データ種別
        /// </summary>
        public enum enumExcelType
        {
            /// <summary>
            /// 調剤報酬・診療報酬
            /// </summary>
            DR = 0,
            /// <summary>
            /// 電子薬歴
            /// </summary>
            MR = 1
        }

        #endregion

        #region 区分

        /// <summary>
        /// ラジオボタン区分
        /// </summary>
        public enum enumRadio
        {
            /// <summary>
            /// 選択しない
            /// </summary>
            None = 0,

            /// <summary>
            /// ボタン１
            /// </summary>
            Button1 = 1,

            /// <summary>
            /// ボタン２
            /// </summary>
            Button2 = 2,
        }

        /// <summary>
        /// Textからenum型に変換する
        /// </summary>
        public static enumRadio RadioParse(string text)
        {
            if (string.IsNullOrEmpty(text)) { return enumRadio.Button1; }
            if (text.Trim() == "0" || text.Trim() == "None") { return enumRadio.None; }
            if (text.Trim() == "1" || text.Trim() == "Button1") { return enumRadio.Button1; }
            if (text.Trim() == "2" || text.Trim() == "Button2") { return enumRadio.Button2; }
            return enumRadio.Button1;
        }

        #endregion
    }
}
