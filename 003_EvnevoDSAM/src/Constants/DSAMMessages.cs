namespace Evnevo.DSAM.Constants
{
    /// <summary>
    /// DSAM メッセージ
    /// </summary>
    internal static class DSAMMessages
    {
        /// <summary>一括印刷：発注フォルダに送信するファイルがない</summary>
        public const string Err_0003basedBP = "送信するファイルがありません。発注フォルダを確認してください。";
    }
}
