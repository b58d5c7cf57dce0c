namespace Evnevo.DSAM.Constants
{
    /// <summary>
    /// サーバー上の月次業務プロダクト区分。
    /// </summary>
    public enum ProductCode
    {
        None = 0,
        MA = 1, // 試算表
        MR = 2, // 医科
    }
}
