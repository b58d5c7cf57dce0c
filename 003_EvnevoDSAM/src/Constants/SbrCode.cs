namespace Evnevo.DSAM.Constants
{
    /// <summary>
    /// サーバー上のサブルーチン区分。
    /// </summary>
    public enum SbrCode
    {
        Clinic = 15,
    }
}
