/*
 * Declares the contract a caller uses to check a serial with the cloud service. Every check takes
 * the serial as input and hands back its results only through out parameters, beside a short
 * return value. The dates come back as YYYYMMDD integers; an error code and a message string come
 * back too. One variant also returns a type code. Settable properties carry the serial and serial
 * version for the next connection, and the directory of the service proxy files.
 */
namespace Evnevo.Bk.SCloud.Client
{
    /// <summary>
    /// Every member is get/set or a method, so an implementation can keep the next-session serial
    /// and version between calls.
    /// </summary>
    public interface ISCloudClient
    {
        #region public Property (Next_Session)

        //--------------------------------
        // 次回接続用のシリアルを公開
        //--------------------------------
        string Nextserial { get; set; }

        //--------------------------------
        // 次回接続用のシリアルバージョンを公開
        //--------------------------------
        string NextserialVer { get; set; }

        #endregion

        /// <summary>
        /// Evnevo.SCloudサービスのプロキシファイルのパス
        /// 
        /// プロキシファイルが格納されるディレクトリパスを記載します。
        /// - プロキシファイル名
        ///     SCloudClient.Service.cs
        ///     SCloudClient.Reference.cs
        /// </summary>
        string ProxyFilePath { get; set; }



        /// <summary>
        /// Has the same parameter list as AuthenticateEvnevoClub. Because all results are out
        /// parameters, C# makes an implementation assign every one of them before returning
        /// normally, even on failure.
        /// </summary>
        short AuthenticateIxnera(string serial, out int ymdEndDateSoriClub, out int ymdServer , out int daysRemaining, out string strRet, out int errCode);


        /// <summary>
        /// ｵﾝﾗｲﾝｸﾗﾌﾞ認証処理
        /// </summary>
        /// <param name="serial">認証用の番号</param>
        /// <param name="ymdEndDateSoriClub">契約終了日（YYYYMMDD）</param>
        /// <param name="ymdServer">サーバーの日付（YYYYMMDD）</param>
        /// <param name="daysRemaining">契約終了日までの日数</param>
        short AuthenticateEvnevoClub(string serial, out int ymdEndDateSoriClub, out int ymdServer, out int daysRemaining, out string strRet, out int errCode);


        /// <summary>
        /// ｵﾝﾗｲﾝｸﾗﾌﾞ認証処理
        /// </summary>
        /// <param name="ymdEnd">契約終了日 (YYYYMMDD)</param>
        /// <param name="ymdServer">サーバーの日付（YYYYMMDD）</param>
        /// <param name="daysRemaining">契約終了日までの日数</param>
        short AuthenticateOnlineEvnevoClub(string serial, out int ymdEnd, out int ymdServer, out int daysRemaining, out string strRet, out int errCode);

        /// <summary>
        /// ｵﾝﾗｲﾝｸﾗﾌﾞ認証処理(VER_付き）
        /// </summary>
        /// <param name="ymdEnd">契約終了日 (YYYYMMDD)</param>
        /// <param name="ymdServer">サーバーの日付（YYYYMMDD）</param>
        /// <param name="daysRemaining">契約終了日までの日数</param>
        /// <param name="syuKb">種別区分</param>
        short AuthenticateOnlineEvnevoClub2(string serial, out int ymdEnd, out int ymdServer, out int daysRemaining, out int syuKb, out string strRet, out int errCode);


        /// <summary>
        /// ｵﾝﾗｲﾝｸﾗﾌﾞのﾕｰｻﾞ情報（都道府県）
        /// 
        /// 都道府県のみ取得します。
        /// </summary>
        short GetOnlineEvnevoClubUserData_TDF(string serial, out string todoufuken, out string strRet);



    }
}
