/*
 * Carries one settings record: a serial key, a password and a cloud ID as strings, several save,
 * display and login flags, and a list of per-function FunctionInfoSaveVer entries. Each member is
 * a pass-through property over a private field with no checks, so callers decide what any value
 * means. The class is marked serializable so the whole record, list included, can be persisted or
 * copied as one object graph.
 */
using System;
using System.Collections.Generic;

namespace Evnevo.CSAM
{
    [Serializable]
    public class SadbSettings
    {
        /// <summary>
        /// The strings start as string.Empty rather than null, so reading them on a fresh instance
        /// never yields null until null is assigned.
        /// </summary>
        private string serialKey = string.Empty;
        private string password = string.Empty;
        private string sCloudID = string.Empty;
        /// <summary>
        /// All flags start false, so a new instance reports not logged in, no SADB saving and no
        /// login, backup or licence display.
        /// </summary>
        private bool saveToSadb = false;
        private bool showSadbLogin = false;
        private bool showBackup = false;
        private bool isUserLoggedIn = false;
        private bool isDispLisence = false;
        /// <summary>
        /// Unlike the other fields, this one has no initializer, so FunctionInfoList stays null
        /// until a list is assigned; callers must check it before iterating or adding entries.
        /// </summary>
        private List<FunctionInfoSaveVer> functionInfoList;

        //-------------------------------------------------------
        /// <summary>
        /// シリアルキー
        /// </summary>
        //-------------------------------------------------------
        public string SerialKey
        {
            get { return serialKey; }
            set { serialKey = value; }
        }
        //-------------------------------------------------------
        /// <summary>
        /// パスワード
        /// </summary>
        //-------------------------------------------------------
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        //-------------------------------------------------------
        /// <summary>
        /// クラウドＩＤ
        /// </summary>
        //-------------------------------------------------------
        public string SCloudID
        {
            get { return sCloudID; }
            set { sCloudID = value; }
        }

        //-------------------------------------------------------
        /// <summary>
        /// ＳＡＤＢ保存するかどうか
        /// </summary>
        //-------------------------------------------------------
        public bool SaveToSadb
        {
            get { return saveToSadb; }
            set { saveToSadb = value; }
        }

        //-------------------------------------------------------
        /// <summary>
        /// ＳＡＤＢログイン画面を表示する
        /// </summary>
        //-------------------------------------------------------
        public bool ShowSadbLogin
        {
            get { return showSadbLogin; }
            set { showSadbLogin = value; }
        }

        //-------------------------------------------------------
        /// <summary>
        /// バックアップを表示する
        /// </summary>
        //-------------------------------------------------------
        public bool ShowBackup
        {
            get { return showBackup; }
            set { showBackup = value; }
        }
        /// <summary>
        /// This flag behaves like the others; nothing in this class sets it, so its value reflects
        /// only what callers assign.
        /// </summary>
        public bool IsUserLoggedIn
        {
            get { return isUserLoggedIn; }
            set { isUserLoggedIn = value; }
        }

        //-------------------------------------------------------
        /// <summary>
        /// 利用規約表示フラグ
        /// </summary>
        //-------------------------------------------------------
        public bool IsDispLisence
        {
            get { return isDispLisence; }
            set { isDispLisence = value; }
        }

        public List<FunctionInfoSaveVer> FunctionInfoList
        {
            get { return functionInfoList; }
            set { functionInfoList = value; }
        }
    }
}
