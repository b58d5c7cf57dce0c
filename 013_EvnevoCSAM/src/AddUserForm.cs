namespace Evnevo.CSAM
{
    /// <summary>
    /// 新規利用者登録画面 (ClCSAccess が呼ぶ名前)。画面そのものは ClAddUserForm。
    /// </summary>
    internal class AddUserForm : ClAddUserForm
    {
        /// <summary>
        /// サブ製品記号
        /// </summary>
        public string BSymbol { get; set; }

        /// <summary>
        /// 製品バージョン
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 期限状態 (ClCSAccess が使う Common.Def の型で返す)
        /// </summary>
        public new Common.Def.TERMSTATUS TimeLimitFlg
        {
            get { return (Common.Def.TERMSTATUS)base.TimeLimitFlg; }
        }
    }
}
