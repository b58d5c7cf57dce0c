namespace Evnevo.CSAM.Forms
{
    /// <summary>
    /// ProgressForm の処理結果 ("001|…" などの戻り値文字列)
    /// </summary>
    internal class ProgressResult
    {
        public string Err { get; set; }
    }
}
