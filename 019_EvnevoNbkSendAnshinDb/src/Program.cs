namespace Evnevo.Nbk.SendAnshinDb
{
    /// <summary>
    /// <para>プログラム起動クラス</para>
    /// <para></para>
    /// <para>Created : 2020/04/14</para>
    /// <para></para>
    /// <para>Update :  2020/05/30</para>
    /// <para>          Win32API削除</para>
    /// </summary>
    class Program
    {
        // Log
        public static string LogFilePath = "";

        /// <summary>
        /// <para>プログラム起動関数</para>
        /// <para></para>
        /// <para>Created : 2020/04/14</para>
        /// </summary>
        static void Main(string[] args)
        {

            // 起動時引数の確認
            ClSendFile Csf = new ClSendFile();
            foreach (string toggle in args)
            {
                if (toggle == @"/w")
                {
                    Csf.Overwrite = true;
                    break;
                }
            }

            Csf.SendFile();

        }   // func(Main)

    }
}
