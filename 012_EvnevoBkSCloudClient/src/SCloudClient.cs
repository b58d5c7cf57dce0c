/*
 * Checks a serial number against a remote SCloud service through a WCF-style proxy and turns the
 * replies into plain ints, strings and short status codes for COM-visible callers. Every public
 * call builds a fresh proxy from Common.CreateInstance, makes one or two service calls, and closes
 * the proxy before reading the results. The online methods first read the server clock, hash a
 * keyword plus that time to the minute into an access token, and send the token with the serial. A
 * successful online check also stores the returned serial and version in Nextserial and
 * NextserialVer. The path given to ProxyFilePath is passed on to the same Common.CreateInstance
 * that creates the proxies.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.InteropServices;
using System.ServiceModel;
using RegisterStruct = Evnevo.Wrt.Client.SCloudS.RegisterStruct;
using DealStruct = Evnevo.Wrt.Client.SCloudS.DealStruct;
using DealStruct2 = Evnevo.Wrt.Client.SCloudS.DealStruct2;

namespace Evnevo.Bk.SCloud.Client
{
    /// <summary>
    /// SCloud.Clientクラス(ISCloudClient)
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SCloudClient : ISCloudClient
    {

        /// <summary>
        /// Prefix of the token source string; the server has to build the same prefix for the
        /// hashed tokens to match.
        /// </summary>
        private static readonly string Keyword = "SCloud";
        /// <summary>
        /// The KyJi value that, like KyJi_Withdrawal, makes the online checks return 0.
        /// </summary>
        private static readonly int KyJi_SCloud = 3;
        private static readonly int KyJi_Withdrawal = 1;

        /// <summary>
        /// 組合員番号認証API
        /// </summary>
        /// <param name="serial"></param>
        /// <param name="ymdEndDateSymeTro"></param>
        /// <param name="ymdServer"></param>
        /// <param name="daysRemaining"></param>
        /// <param name="strRet"></param>
        /// <param name="errCode"></param>
        /// <returns>0:認証正常終了 -1:認証不正終了</returns>
        public short AuthenticateIxnera(string serial,
                                out int ymdEndDateSymeTro, out int ymdServer, out int daysRemaining,
                                out string strRet, out int errCode)
        {
            short ret = 0;
            // Every out value is assigned before the proxy is created, so callers get zeros and an
            // empty message even when the call throws.
            ymdEndDateSymeTro = ymdServer = daysRemaining = 0;
            strRet = string.Empty;
            //0:正常 1:時刻取得失敗 2:該当なし 3:禁配分
            errCode = 0;

            // The using block disposes the proxy after the explicit Close in finally, on both the
            // normal path and the early return.
            using (var proxy = Common.CreateInstance.CreateSCloudSClient())
            {
                DateTime dtEnd, dtServer;
                bool bRet;

                try
                {
                    // The service supplies strRet and errCode directly, so on a normal return
                    // errCode carries the service's own code, not one chosen here.
                    bRet = proxy.Authenticate_Ixnera(out dtEnd, out dtServer, out strRet, out errCode, serial);
                }
                catch (Exception ex)
                {
                    // Any exception, including one raised while connecting, ends the call with -1
                    // in both the return value and errCode, and the dates stay 0.
                    strRet = ex.Message;
                    errCode = -1;
                    return -1;
                }
                finally
                {
                    proxy.Close();
                }

                // The return value reflects only the service's bool; callers must also read
                // errCode to learn why a check failed.
                ret = (bRet) ? (short)0 : (short)-1;
                // When dtEnd is DateTime.MinValue, ymdEndDateSymeTro and daysRemaining stay 0 and
                // only ymdServer is filled.
                if (dtEnd > DateTime.MinValue)
                {
                    ymdEndDateSymeTro = dtEnd.GetYYYYMMDD();
                    // 利用可能残日数
                    TimeSpan ts = dtEnd.Subtract(dtServer);
                    // TimeSpan.Days truncates toward zero, so an end 58 hours after the server
                    // time gives 2, and an end 30 hours before it gives -1.
                    daysRemaining = ts.Days;
                }
                // ymdServer is converted even when the check failed, because dtServer is set by
                // the service call.
                ymdServer = dtServer.GetYYYYMMDD();
            }
            return ret;
        }

        /// <summary>
        /// 会員クラブ認証API
        /// </summary>
        /// <param name="serial"></param>
        /// <param name="ymdEndDateSymeTro"></param>
        /// <param name="ymdServer"></param>
        /// <param name="daysRemaining"></param>
        /// <param name="strRet"></param>
        /// <param name="errCode"></param>
        /// <returns>0:認証正常終了 -1:認証不正終了</returns>
        public short AuthenticateEvnevoClub(string serial,
                                out int ymdEndDateSymeTro, out int ymdServer, out int daysRemaining,
                                out string strRet, out int errCode)
        {
            short ret = 0;
            ymdEndDateSymeTro = ymdServer = daysRemaining = 0;
            strRet = string.Empty;
            //0:正常 1:時刻取得失敗 2:該当なし 3:禁配分
            errCode = 0;

            using (var proxy = Common.CreateInstance.CreateSCloudSClient())
            {
                DateTime dtEnd, dtServer;
                bool bRet;

                try
                {
                    // Same flow as AuthenticateIxnera, differing only in the service operation it
                    // calls.
                    bRet = proxy.Authenticate_Wbk(out dtEnd, out dtServer, out strRet, out errCode, serial);
                }
                catch (Exception ex)
                {
                    strRet = ex.Message;
                    errCode = -1;
                    return -1;
                }
                finally
                {
                    proxy.Close();
                }

                ret = (bRet) ? (short)0 : (short)-1;
                if (dtEnd > DateTime.MinValue)
                {
                    ymdEndDateSymeTro = dtEnd.GetYYYYMMDD();
                    // 利用可能残日数
                    TimeSpan ts = dtEnd.Subtract(dtServer);
                    daysRemaining = ts.Days;
                }
                ymdServer = dtServer.GetYYYYMMDD();
            }
            return ret;
        }
        /// <summary>
        /// 会員クラブ認証API（オンライン版）
        /// </summary>
        /// <param name="serial"></param>
        /// <param name="ymdEnd"></param>
        /// <param name="ymdServer"></param>
        /// <param name="daysRemaining"></param>
        /// <param name="strRet"></param>
        /// <param name="errCode"></param>
        /// <returns>0:認証正常終了 1:認証不正終了 -1:エラー</returns>
        public short AuthenticateOnlineEvnevoClub(string serial,
                                        out int ymdEnd, out int ymdServer, out int daysRemaining,
                                        out string strRet, out int errCode)
        {

            // ret starts at 1, so every path that does not reach the KyJi test returns 1.
            short ret = 1;
            bool bRet = false;
            DateTime dtServer = DateTime.MinValue;
            ymdEnd = ymdServer = daysRemaining = 0;
            strRet = string.Empty;
            //0:正常 1:時刻取得失敗 2:該当なし or 解約日付不正 3:禁配分
            errCode = 0;

            using (var proxy = Common.CreateInstance.CreateSCloudSClient())
            {

                DealStruct2 ds = new DealStruct2();

                try
                {
                    // The server clock is read first because the token has to be built from server
                    // time, not the local clock.
                    proxy.GetServerNowDate(out dtServer);

                    // The token changes every minute, because CreateSource keeps only the time
                    // down to the minute.
                    var token = CreateAccessKey(dtServer);
                    // Unlike the offline checks, errCode is not set by the service here; it is
                    // derived below from bRet, ds.Serial and the end date.
                    bRet = proxy.GetLastSrClubContract2(out ds, out strRet, token, serial);
                    
                    // Nextserial and NextserialVer change only on success with a non-empty serial;
                    // otherwise they keep the values from an earlier call.
                    if (bRet && !string.IsNullOrEmpty(ds.Serial))
                    {
                        this.Nextserial = ds.Serial;
                        this.NextserialVer = $"{ds.ShinVer}";
                    }
                }
                catch (Exception ex)
                {
                    strRet = ex.Message;
                    errCode = -1;
                    return -1;
                }
                finally
                {
                    proxy.Close();
                }

                // ymdServer is filled whenever no exception occurred, even when the contract
                // lookup returned false.
                ymdServer = dtServer.GetYYYYMMDD();
                if (bRet)
                {
                    if (!string.IsNullOrEmpty(ds.Serial))
                    {
                        errCode = 0;
                        // 使用終了日
                        ymdEnd = ds.KyEYmd.GetYYYYMMDD();

                        // 利用可能残日数
                        TimeSpan ts = ds.KyEYmd.Subtract(dtServer);
                        daysRemaining = ts.Days;

                        // A KyJi of 3 or 1 gives 0 and any other value gives 1, so a contract can
                        // return 0 yet still carry errCode 2 when its end date has passed.
                        ret = (ds.KyJi == KyJi_SCloud) ? (short)0 :
                                    (ds.KyJi == KyJi_Withdrawal) ? (short)0 : (short)1;

                        // The comparison uses the converted date ints, so an end date equal to the
                        // server's date still passes even if its time of day is earlier.
                        if (ymdEnd >= ymdServer)
                        {
                            // OK
                        }
                        else
                        {   // 使用終了日が現在日より過去
                            errCode = 2;
                        }
                    }
                    else
                    {
                        // A successful call that returns an empty serial counts as no matching
                        // contract.
                        errCode = 2;
                    }
                }
                else
                {
                    // A false result from the service maps to errCode 3 with ret left at 1.
                    errCode = 3;
                }
            }
            return ret;
        }

        
        /// <summary>
        /// アクセストークン（日本時刻を元にしたハッシュ値）の作成
        /// </summary>
        /// <param name="dtServer"></param>
        /// <returns>アクセストークン（base64でエンコードされたハッシュ値）</returns>
        private static string CreateAccessKey(DateTime dtServer)
        {
            // Combines the two helpers below: it builds the keyword-plus-minute string and then
            // hashes it.
            return CreateHash(CreateSource(Keyword, dtServer));
        }

        /// <summary>
        /// アクセストークンの元文字列を作成する
        /// 「キーワードyyyyMMddHHmm」で作成される文字列
        /// 例：　キーワードが"keyword",日時が"2020/05/09 15:23"の時
        ///     "keyword202005091523"という文字列になる
        /// </summary>
        /// <param name="keyword"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        private static string CreateSource(string keyword, DateTime time)
        {
            StringBuilder source = new StringBuilder(keyword);
            // The fixed-width formats pad each part with zeros, so the source always has the
            // keyword followed by exactly 12 digits for any four-digit year.
            source.AppendFormat("{0:0000}{1:00}{2:00}{3:00}{4:00}",
                        time.Year, time.Month, time.Day, time.Hour, time.Minute);
            return source.ToString();
        }

        /// <summary>
        /// アクセストークン（ハッシュ値）の作成
        /// </summary>
        /// <param name="token"></param>
        /// <returns>アクセストークン（base64でエンコードされたハッシュ値）</returns>
        private static string CreateHash(string token)
        {
            var crypt = new SHA256CryptoServiceProvider();

            // Encoding.Unicode hashes the UTF-16 little-endian bytes, not UTF-8, and the 32-byte
            // SHA-256 digest always becomes a 44-character Base64 string.
            return Convert.ToBase64String(crypt.ComputeHash(Encoding.Unicode.GetBytes(token)));
        }

        /// <summary>
        /// SCloud接続情報ファイルのパスセット
        /// </summary>
        private string proxyFilePath = null;
        /// <summary>
        /// The getter returns only the stored string, while the setter also hands the value to
        /// SetProxyInfo on the factory that creates every proxy used here.
        /// </summary>
        public string ProxyFilePath
        {
            set {
                proxyFilePath = value;
                Common.CreateInstance.SetProxyInfo(value);
            }
            get { return proxyFilePath; }
        }

        /// <summary>
        /// Written only by the two online authentication methods, from the serial in the contract
        /// they receive.
        /// </summary>
        public string Nextserial { get; set; }

        /// <summary>
        /// Holds the contract's ShinVer converted to text by string interpolation.
        /// </summary>
        public string NextserialVer { get; set; }
        
        
        /// <summary>
        /// 会員クラブオンライン版ユーザの都道府県を取得する
        /// </summary>
        /// <param name="serial"></param>
        /// <param name="todoufuken"></param>
        /// <param name="strRet"></param>
        /// <returns>0:正常</returns>
        public short GetOnlineEvnevoClubUserData_TDF(string serial,
                                                out string todoufuken, out string strRet)
        {
            todoufuken = string.Empty;
            strRet = string.Empty;

            RegisterStruct rs = new RegisterStruct();
            short rc = GetOnlineEvnevoClubUserData(serial, out rs, out strRet);
            // The helper returns only 0 or -1, so TDF is copied whenever the service call did not
            // throw.
            if (rc != -1)
            {
                todoufuken = rs.TDF;
            }
            return rc;
        }

        /// <summary>
        /// 会員クラブオンライン版ユーザ情報を取得する
        /// </summary>
        /// <param name="serial"></param>
        /// <param name="userData"></param>
        /// <param name="strRet"></param>
        /// <returns>0:正常</returns>
        internal short GetOnlineEvnevoClubUserData(string serial,
                                                out RegisterStruct userData, out string strRet)
        {
            // Unlike the authentication methods, this one does not return early on an exception:
            // it records -1 and still runs the shared cleanup.
            short rc = 0;
            strRet = string.Empty;

            using (var proxy = Common.CreateInstance.CreateSCloudSClient())
            {
                // userData is assigned before the call so the out parameter has a value even if
                // GetUserData throws.
                userData = new RegisterStruct();

                try
                {
                    proxy.GetUserData(out userData, out strRet, serial);
                }
                catch (Exception ex)
                {
                    strRet = ex.Message;
                    rc = -1;
                }
                finally
                {
                    // A faulted channel is aborted rather than closed, since closing a faulted WCF
                    // channel throws.
                    if (proxy.State == CommunicationState.Faulted)
                        proxy.Abort();
                    else
                        proxy.Close();
                }
            }
            return rc;
        }

        /// <summary>
        /// 会員クラブ認証API（オンライン版）（種別付き）
        /// </summary>
        /// <param name="serial"></param>
        /// <param name="ymdEnd"></param>
        /// <param name="ymdServer"></param>
        /// <param name="daysRemaining"></param>
        /// <param name="syuKb"></param>
        /// <param name="strRet"></param>
        /// <param name="errCode"></param>
        /// <returns>
        ///     0: 認証正常終了
        ///     1: 認証不正終了
        ///    -1: エラー
        /// </returns>
        public short AuthenticateOnlineEvnevoClub2(string serial,
               out int ymdEnd, out int ymdServer, out int daysRemaining, out int syuKb,
               out string strRet, out int errCode)
        {
            short ret = 1;
            bool bRet = false;
            DateTime dtServer = DateTime.MinValue;
            ymdEnd = ymdServer = daysRemaining = 0;
            // syuKb defaults to 2 and is replaced only when a contract with a non-empty serial
            // comes back.
            syuKb = 2;
            strRet = string.Empty;
            //0:正常 1:時刻取得失敗 2:該当なし or 解約日付不正 3:禁配分
            errCode = 0;

            using (var proxy = Common.CreateInstance.CreateSCloudSClient())
            {
                DealStruct2 ds = new DealStruct2();

                try
                {
                    proxy.GetServerNowDate(out dtServer);

                    var token = CreateAccessKey(dtServer);

                    // Same token flow as AuthenticateOnlineEvnevoClub, but through
                    // GetLastSrClubContract3, which also supplies SyuKb.
                    bRet = proxy.GetLastSrClubContract3(out ds, out strRet, token, serial);

                    if (bRet && !string.IsNullOrEmpty(ds.Serial))
                    {
                        this.Nextserial = ds.Serial;
                        this.NextserialVer = $"{ds.ShinVer}";
                    }
                }
                catch (Exception ex)
                {
                    strRet = ex.Message;
                    errCode = -1;
                    return -1;
                }
                finally
                {
                    proxy.Close();
                }

                ymdServer = dtServer.GetYYYYMMDD();
                if (bRet)
                {
                    if (!string.IsNullOrEmpty(ds.Serial))
                    {
                        errCode = 0;
                        // 使用終了日
                        ymdEnd = ds.KyEYmd.GetYYYYMMDD();

                        // 利用可能残日数
                        TimeSpan ts = ds.KyEYmd.Subtract(dtServer);
                        daysRemaining = ts.Days;

                        ret = (ds.KyJi == KyJi_SCloud) ? (short)0 :
                                    (ds.KyJi == KyJi_Withdrawal) ? (short)0 : (short)1;


                        // syuKb is copied before the date check, so an expired contract still
                        // reports its type.
                        syuKb = ds.SyuKb;

                        if (ymdEnd >= ymdServer)
                        {
                            // OK
                        }
                        else
                        {   // 使用終了日が現在日より過去
                            errCode = 2;
                        }
                    }
                    else
                    {
                        errCode = 2;
                    }
                }
                else
                {
                    errCode = 3;
                }
            }
            // Return codes follow AuthenticateOnlineEvnevoClub: -1 on an exception, 0 or 1 from
            // KyJi, and errCode set separately.
            return ret;
        }

    }
}
