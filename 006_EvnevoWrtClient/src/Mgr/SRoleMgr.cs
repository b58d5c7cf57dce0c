/*
 * Classifies product serials, builds user records for them and calls the cloud user service
 * through SCloudSClient proxies. GetMinKakuUserStruct and IsExistUser are the main entry points.
 * Both first run IsBussiessUser to reject unknown serials and pick a UsingMode. They answer demo,
 * KMA1 and certain prefixed serials locally with fixed records, and otherwise ask the service
 * through Authenticate_MinKaku, or through GetUserInfo followed by IsExistSCloudUser. Each service
 * call opens a fresh client in a using block, and most methods turn exceptions into a
 * pipe-separated "status|action|code" string with code S901 instead of throwing, so callers must
 * compare these strings literally.
 */
using System;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.IO;
using System.Web;
using System.Security;
using Evnevo.Wrt.Client.Common;
using Evnevo.Wrt.Client.SCloudS;
using System.Security.Cryptography;
using AESEncrypt = Evnevo.CSAM.AESEncrypt;

namespace Evnevo.Wrt.Client.Mgr
{
    /// <summary>
    /// Holds no per-user state; the only field is the configuration helper, so one instance can
    /// serve repeated calls, and each method returns its results through out parameters and status
    /// strings.
    /// </summary>
    public class SRoleMgr
    {
        /// <summary>
        /// Supplies MinkakuSCloudUrl, the endpoint passed to CreateInstance.CreateSCloudSClient by
        /// every service method except GetSCloudInfo.
        /// </summary>
        ConfigHelper _config = new Common.ConfigHelper();
        public SRoleMgr()
        {
        }

        //########## クラウド関連 ##########

        private enum UsingMode
        {
            /// <summary>未利用</summary>
            None,
            /// <summary>会計王11</summary>
            Kaikeio,
            /// <summary>農業簿記</summary>
            Nogyo,
            /// <summary>上記以外は「中小企業版」 </summary>
            SMB,
            /// <summary>会計王OA</summary>
            KMA1,
            /// <summary>OA管理</summary>
            OAK

        }

        /// <summary>
        /// Serial rules used by IsBussiessUser and GetMinKakuUserStruct: a serial is checked after
        /// hyphens are removed, must then be 16 or 13 characters long, and its first character
        /// picks the product family; KCloud_Serial is compared against the first five characters.
        /// </summary>
        private const string KingS_Serial_StartChar = "2";
        private const string KingS_Serial_SeparateChar = "-";
        private const string AgriS_Serial_StartChar = "1";
        private const int Serial_Length = 16;
        private const int OldSerial_Length = 13;
        private const string KCloud_Serial = "23411";

        /// <summary>
        /// Accepts the server certificate only when the TLS stack reports no policy errors at all;
        /// any name mismatch, chain problem or missing certificate makes it return false and the
        /// HTTPS request fails.
        /// </summary>
        public bool OnRemoteCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Registers the callback on ServicePointManager, which is static, so the validation rule
        /// applies to every HTTPS request made through ServicePointManager in the process, not only
        /// to cloud calls, and stays in place after this method returns.
        /// </summary>
        public void SetHTTPSSecurityMode()
        {
            WSHttpBinding myBinding = new WSHttpBinding(SecurityMode.Transport);
            myBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(OnRemoteCertificateValidationCallback);
        }
        /// <summary>
        /// 中小企業版・農業版のシリアルでクラウド認証を行う
        /// </summary>
        /// <param name="isAgri">農業版のとき真</param>
        /// <param name="s">シリアル</param>
        /// <param name="i">ID</param>
        /// <param name="p">パスワード</param>
        /// <returns>認証できたか</returns>
        private bool Authenticate_MinKaku(bool isAgri, string s, string i, string p, out string szServiceSerial, out string szReceivedSCloudID, out bool bOnlineReg, out int syuku, out string strRet, out RegisterStruct userinfo)
        {
            // Authenticate_MinKaku installs the certificate rule before opening the client, so the
            // validation for this connection goes through OnRemoteCertificateValidationCallback.
            SetHTTPSSecurityMode();
            // Unlike the other service methods, the catch below rethrows, so connection or fault
            // exceptions reach GetMinKakuUserStruct and its caller instead of being turned into an
            // S901 string.
            using (SCloudSClient sc = CreateInstance.CreateSCloudSClient(_config.MinkakuSCloudUrl))
            {
                try
                {
                    bool bResult = false;
                    if (isAgri)
                    {
                        // The farming flag selects the Agri operation; every other mode, including
                        // Kaikeio serials that reach this point, goes to the SMB operation with
                        // the same arguments.
                        bResult = sc.Authenticate_MinKaku_Agri(out szServiceSerial, out szReceivedSCloudID, out bOnlineReg, out syuku, out strRet, out userinfo, s, i, p);
                    }
                    else
                    {
                        bResult = sc.Authenticate_MinKaku_SMB(out szServiceSerial, out szReceivedSCloudID, out bOnlineReg, out syuku, out strRet, out userinfo, s, i, p);
                    }
                    if (bResult == false)
                    {
                        // The status string is expected as at least three pipe-separated fields,
                        // "status|action|code", and the code is read from index 2.
                        string[] retVals = strRet.Split('|');
                        if (retVals[0] == "NG")
                        {
                            // Net effect of the branches: the "SC" suffix is added to every
                            // failure code except S002 and S003. For example, "NG|認証|S005" becomes
                            // "NG|認証|S005SC", while "NG|認証|S002" is returned unchanged.
                            if (retVals[2] == "S005" || retVals[2] == "S006")
                            {
                                strRet = strRet + "SC";
                            }
                            else
                            {
                                if (retVals[2] != "S002" && retVals[2] != "S003")
                                {
                                    strRet = strRet + "SC";
                                }
                            }
                            return false;
                        }
                    }
                    return true;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// SCloudユーザー登録(他サービス)
        /// </summary>
        /// <param name="SHIN_CD"></param>
        /// <param name="userInfo"></param>
        /// <param name="szSCloudID"></param>
        /// <param name="ServiceSerial"></param>
        /// <returns></returns>
        public string AddOtherSvcUser(string SHIN_CD, RegisterStruct userInfo, out string szSCloudID, out string ServiceSerial)
        {
            // Outputs start empty so that callers get defined values even when the service call
            // throws and the catch returns early.
            szSCloudID = string.Empty;
            ServiceSerial = string.Empty;
            string rslt;
            using (SCloudSClient sc = CreateInstance.CreateSCloudSClient(_config.MinkakuSCloudUrl))
            {
                try
                {
                    if (!sc.AddServiceSerialNo(out szSCloudID, out ServiceSerial, out rslt, userInfo.SerialKey, userInfo.Password, SHIN_CD))
                    {
                        // A failure message that has no pipe is wrapped into the standard form.
                        // For example, a bare "timeout" becomes "NG|登録|S901:timeout". Messages
                        // that already have pipe fields pass through unchanged.
                        rslt = (rslt.Split('|').Length > 1 ? rslt : string.Format("NG|登録|S901:{0}", rslt));
                        return rslt;
                    }

                    return rslt;
                }
                catch (Exception err)
                {
                    // Exceptions are reported with the action field "取得" rather than "登録", so
                    // callers matching on the full string see a different prefix for transport
                    // errors.
                    return string.Format("NG|取得|S901:{0}", err.Message);
                }
            }
        }

        /// <summary>
        /// SCloudユーザー登録(会計王)
        /// </summary>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public string AddUser(int servicetype, RegisterStruct userInfo, string sAddType, ref string szSCloudID)
        {
            // Two paths. For any add type other than "再登録" the user is registered through
            // AddSCloudUser. For "再登録" the existing cloud record is re-authenticated through
            // GetSCloudInfo, and only its message is returned; its bool result is ignored.
            string SCloudSerialNo = string.Empty;
            try
            {
                if (sAddType != "再登録")
                {
                    string sSCloudtRet = AddSCloudUser(servicetype, userInfo, sAddType, ref szSCloudID, out SCloudSerialNo);

                    string[] rstArray = sSCloudtRet.Split('|');
                    string sResult;
                    if (rstArray[0] == "NG")
                    {
                        // NG results get "SC" appended unless the code is exactly S001. For
                        // example, "NG|登録|S004" becomes "NG|登録|S004SC". A code with extra text
                        // such as "S901:msg" is not equal to "S001", so it is suffixed too.
                        sResult = (!(rstArray[2] == "S001") ? sSCloudtRet + "SC" : sSCloudtRet);
                    }
                    else
                    {
                        sResult = sSCloudtRet;
                    }
                    return sResult;
                }

                string szRslt;
                GetSCloudInfo(userInfo.SerialKey, userInfo.Password, szSCloudID, out szRslt);
                return szRslt;
            }
            catch (Exception err)
            {
                return string.Format("NG|登録|S901:{0}", err.Message);
            }
        }

        /// <summary>
        /// Only "新規" counts as a new registration; every other add type, including typos, is sent
        /// to the service as false. The service may rewrite szSCloudID through the ref parameter.
        /// </summary>
        public string AddSCloudUser(int servicetype, RegisterStruct userInfo, string sAddType, ref string szSCloudID, out string SCloudSerial)
        {
            SCloudSerial = string.Empty;
            bool bAddtype = sAddType=="新規";
            using (SCloudSClient sc = CreateInstance.CreateSCloudSClient(_config.MinkakuSCloudUrl))
            {
                try
                {
                    // Only the serial, password, company and user names with their readings,
                    // phone, mail and address are copied into a fresh record. Every other
                    // RegisterStruct field is sent with its default value, whatever the caller put
                    // in userInfo.
                    RegisterStruct reg = new RegisterStruct();
                    reg.SerialKey = userInfo.SerialKey;
                    reg.Password = userInfo.Password;
                    reg.UserCompany = userInfo.UserCompany;
                    reg.UserCompany_F = userInfo.UserCompany_F;
                    reg.UserName = userInfo.UserName;
                    reg.UserName_F = userInfo.UserName_F;
                    reg.Tel = userInfo.Tel;
                    reg.EMail = userInfo.EMail;
                    reg.ADR = userInfo.ADR;

                    string retval;
                    // The service's status string is returned as is, with no "SC" suffix; AddUser
                    // adds the suffix after it inspects the code.
                    sc.AddServiceUser(out retval, out SCloudSerial, reg, servicetype,bAddtype,ref szSCloudID);
                    return retval;
                }
                catch (Exception err)
                {
                    return string.Format("NG|認証|S901:{0}", err.Message);
                }
            }
        }

        /// <summary>
        /// シリアルの引き継ぎ
        /// </summary>
        /// <param name="OldSerial"></param>
        /// <param name="Password"></param>
        /// <param name="NewSerial"></param>
        /// <param name="SHIN_CD"></param>
        /// <returns></returns>
        public string CreateNewSerialData(string OldSerial, string Password, string NewSerial,string SHIN_CD)
        {
            // Used when a serial is replaced: the service is given the old serial with its
            // password, the new serial and SHIN_CD.
            using (SCloudSClient sc = CreateInstance.CreateSCloudSClient(_config.MinkakuSCloudUrl))
            {
                try
                {
                    string retMsg;
                    if (!sc.CreateNewSerialData(out retMsg,OldSerial, Password, NewSerial,SHIN_CD))
                    {
                        // On failure the service message is returned verbatim, so it may lack the
                        // "status|action|code" shape that other methods enforce.
                        return retMsg;
                    }

                    // A successful call with an empty message is normalised to "OK|更新|S000", so
                    // callers can rely on an OK status string after success.
                    return (retMsg.Length > 0 ? retMsg : "OK|更新|S000");
                }
                catch (Exception err)
                {
                    return string.Format("NG|取得|S901:{0}", err.Message);
                }
            }
        }

        /// <summary>
        /// クラウドのユーザーの存在チェック
        /// </summary>
        /// <param name="userinfo"></param>
        /// <returns></returns>
        public string CheckSCloudUser(RegisterStruct userinfo, out string sAddType, out string RcvSCloudID)
        {
            // sAddType defaults to "更新", and an exception leaves it at that value while
            // RcvSCloudID is cleared.
            sAddType = "更新";
            // Only the identity fields, serial and password are copied; the address and the
            // remaining fields keep their defaults in the lookup record.
            RegisterStruct reg = new RegisterStruct();
            reg.UserCompany = userinfo.UserCompany;
            reg.UserCompany_F = userinfo.UserCompany_F;
            reg.UserName = userinfo.UserName;
            reg.UserName_F = userinfo.UserName_F;
            reg.Tel = userinfo.Tel;
            reg.EMail = userinfo.EMail;
            reg.SerialKey = userinfo.SerialKey;
            reg.Password = userinfo.Password;

            using (SCloudSClient sc = CreateInstance.CreateSCloudSClient(_config.MinkakuSCloudUrl))
            {
                try
                {
                    bool hitflg = true;
                    string sRtn;
                    sc.CheckRegistryUser(out hitflg, out RcvSCloudID, out sRtn, reg, true);
                    // "SC" is appended to any non-empty message, whether its status is OK or NG.
                    // An empty message stays empty, so an empty return value means the service
                    // reported nothing.
                    sRtn += (string.IsNullOrEmpty(sRtn) ? "" : "SC");
                    // The hit flag is initialised to true, but the out call always overwrites it;
                    // true from the service maps to "新規" and false to "更新".
                    sAddType = (hitflg ? "新規" : "更新");
                    return (sRtn);
                }
                catch (Exception err)
                {
                    RcvSCloudID = string.Empty;
                    return string.Format("NG|取得|S901:{0}", err.Message);
                }
            }
        }

        /// <summary>
        /// Re-authenticates an existing cloud user through Authenticate_SADB. Unlike the other
        /// methods, the client comes from the parameterless constructor rather than CreateInstance
        /// with MinkakuSCloudUrl, so its endpoint is whatever that constructor configures.
        /// </summary>
        private bool GetSCloudInfo(string szSerialKey, string szPassword, string szSCloudID,out string szRslt)
        {
            using (SCloudSClient sc = new SCloudSClient())
            {
                try
                {
                    string szServiceSerial;
                    string szReceivedSCloudID;
                    bool bOnlineReg;
                    string strRet;
                    RegisterStruct userinfo = new RegisterStruct();
                    // Note the argument order: the cloud ID is passed before the password, the
                    // reverse of this method's own parameters.
                    if (sc.Authenticate_SADB(out szServiceSerial, out szReceivedSCloudID, out bOnlineReg, out strRet, out userinfo, szSerialKey, szSCloudID, szPassword))
                    {
                        szRslt = strRet;
                        return true;
                    }
                    else
                    {
                        string[] retVals = strRet.Split('|');

                        if (retVals[0] == "NG")
                        {
                            // Same suffix rule as Authenticate_MinKaku: every NG code except S002
                            // and S003 gets "SC", and all three NG branches return false.
                            if (retVals[2] == "S005" || retVals[2] == "S006")
                            {
                                szRslt = strRet + "SC";
                                return false;
                            }
                            else
                            {
                                if (retVals[2] != "S002" && retVals[2] != "S003")
                                {
                                    szRslt = strRet + "SC";
                                    return false;
                                }
                                szRslt = strRet;
                                return false;
                                
                            }
                        }
                    }
                }
                catch (Exception err)
                {
                    szRslt = string.Format("NG|取得|S901:{0}", err.Message);
                    return false;
                }
            }
            // Reached only when authentication fails and the status field is not "NG"; the caller
            // then receives the fixed "999|異常終了" string.
            szRslt = "999|異常終了";
            return false;
        }

        /// <summary>
        /// 会計王等のシリアルかどうか
        /// </summary>
        /// <param name="serialTemp"></param>
        /// <returns></returns>
        private bool IsBussiessUser(string serialTemp, out bool isDemo, out UsingMode usingMode)
        {
            // SMB is the starting value, but each path that returns true assigns Kaikeio, KMA1 or
            // Nogyo, so SMB only ever reaches callers together with a false result.
            usingMode = UsingMode.SMB; // 通常は小規模であろう
            isDemo = false;
            if (string.IsNullOrEmpty(serialTemp))
            {
                return false;
            }

            // Length is checked before any Substring call, so the later fixed-position reads of up
            // to eight characters cannot run past the end.
            if (serialTemp.Length != Serial_Length && serialTemp.Length != OldSerial_Length)
            {
                return false;
            }

            string s = serialTemp.Substring(0, 1);

            // The first character decides the family: "2" and "1" are product serials, and a
            // lower-case "s" is a demo serial. Because GetMinKakuUserStruct lower-cases its input
            // first, an upper-case "S" typed by the user is also treated as demo there.
            if (s != KingS_Serial_StartChar && s != AgriS_Serial_StartChar)
            {
                if (s != "s")
                {
                    return false;
                }
                isDemo = true;
            }

            if (isDemo)
            {
                // Demo serials are recognised only by their first eight characters. For example,
                // "S000-ACC0-1234-5678" normalises to "s000acc012345678" and yields Kaikeio; any
                // other "s" prefix returns false with isDemo still true.
                string ds = serialTemp.Substring(0, 8);
                if (ds == "s000acc0")
                {
                    usingMode = UsingMode.Kaikeio;
                }
                else if (ds == "s000agri")
                {
                    usingMode = UsingMode.Nogyo;
                }
                else
                {
                    return false;
                }
            }
            else if (s == KingS_Serial_StartChar)
            {
                // 会計王OAはuseTypeを変更する
                usingMode = UsingMode.Kaikeio;
                // Among "2" serials, the five-character KCloud_Serial prefix is checked after
                // Kaikeio is assigned, so it overrides that mode with KMA1.
                if (serialTemp.Substring(0, 5) == KCloud_Serial)
                {
                    usingMode = UsingMode.KMA1;
                }
            }
            else
            {
                // Only first character "1" reaches this branch, because every other character
                // already returned false above.
                usingMode = UsingMode.Nogyo;
            }
            return true;
        }

        /// <summary>
        /// 入力文字列のSHA256ハッシュから15桁の数字文字列を作る
        /// </summary>
        /// <param name="input">入力文字列</param>
        /// <returns>ハッシュを10進数に変換して15桁にしたもの</returns>
        private string ConvertTo15DigitNumber(string input)
        {
            // SHA256ハッシュを計算
            using (SHA256 sha256 = SHA256.Create())
            {
                // The hex string of a SHA-256 hash is always 64 characters, so "0" plus the hash
                // is 65 characters and is cut to 15. The result is "0" followed by the first 14
                // hex digits, whose value is at most 72057594037927935 and so fits in UInt64.
                byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(input));
                string hexString = BitConverter.ToString(hash).Replace("-", "");

                // 先頭に0を付けた16進数文字列を作成
                string temp16Hex = "0" + hexString;
                // 15桁未満なら末尾を 0 で埋める
                if (temp16Hex.Length < 15)
                {
                    temp16Hex = temp16Hex.PadRight(15, '0');
                }
                // 15桁を超える場合は切り捨てる
                else if (temp16Hex.Length > 15)
                {
                    temp16Hex = temp16Hex.Substring(0, 15);
                }
                // 15桁の16進数文字列を10進数に変換
                string temp10det = (UInt64.Parse(temp16Hex, System.Globalization.NumberStyles.HexNumber)).ToString();

                // 10進数化して15桁になったかを確認して保存する
                if (temp10det.Length < 15)
                {
                    temp10det = temp10det.PadRight(15, '0');
                }
                else if (temp10det.Length > 15)
                {
                    temp10det = temp10det.Substring(0, 15);
                }
                long temp;
                if (long.TryParse(temp10det, out temp))
                {
                    return temp10det;
                }
                else
                {
                    //エラー対策
                    return "099999999999999";
                }
            }
        }

        /// <summary>
        /// シリアル・仮名・パスワードより中規模版ユーザー構造体を取得する
        /// </summary>
        /// <param name="serial">シリアル</param>
        /// <param name="i">カタカナ名</param>
        /// <param name="p">パスワード</param>
        /// <param name="isDemo">・・・(out)</param>
        /// <param name="szServiceSerial">・・・(out)</param>
        /// <param name="szReceivedSCloudID">-</param>
        /// <param name="bOnlineReg">-</param>
        /// <param name="usetype">-</param>
        /// <param name="strRet">戻り値メッセージ</param>
        /// <param name="userStruct">・・・(out)</param>
        /// <returns></returns>
        public int GetMinKakuUserStruct(string serial, string i, string p, out bool isDemo,
                                        out string szServiceSerial,
                                        out string szReceivedSCloudID,
                                        out bool bOnlineReg,
                                        out int usetype,
                                        out int iAgreement,
                                        out string strRet,
                                        out RegisterStruct userStruct)
        {
            // Normalisation order: hyphens are removed, the text is lower-cased and then trimmed,
            // so "2xxx-xxxx-..." and its upper-case form map to the same 16- or 13-character key
            // used by every check below.
            string serialTemp = serial.Replace(KingS_Serial_SeparateChar, string.Empty);
            serialTemp = serialTemp.ToLower();
            serialTemp = serialTemp.Trim();

            strRet = string.Empty;
            bOnlineReg = false;
            szServiceSerial = string.Empty;
            szReceivedSCloudID = string.Empty;

            UsingMode mode;
            // Return codes for callers: -1 means the serial is not a recognised product or demo
            // serial, 0 means a user record was produced (locally or by the service), and -2 means
            // the service rejected the credentials, with the reason in strRet.
            if (!IsBussiessUser(serialTemp, out isDemo, out mode))
            {
                // 対象プロダクトシリアル以下のためエラー
                usetype = 0;
                iAgreement = 0;
                userStruct = new RegisterStruct();
                strRet = string.Empty;
                return -1;
            }
            // usetype carries the enum's ordinal: None is 0, Kaikeio 1, Nogyo 2, SMB 3, KMA1 4 and
            // OAK 5.
            usetype = (int)mode;
            // サーグも含めて、kaikeioと中規模がデモの際はここに入ることになる
            if (isDemo)
            {
                // The integer 9 is concatenated with the 15-digit hash string, giving a
                // 16-character service serial such as "9123456700000000". Because it is derived
                // only from the password, the same demo password always maps to the same serial
                // key.
                szServiceSerial = 9 + ConvertTo15DigitNumber(p);
                string username = szServiceSerial;
                string pw = p;

                if (username.Length > 20)
                {
                    username = username.Substring(0, 20); // シリアルキー長20バイトを超えていたら20バイトまで切る 
                }
                userStruct = new RegisterStruct();
                userStruct.SerialKey = username;
                userStruct.Password = pw;
                userStruct.UserCompany = "サンプル株式会社";
                userStruct.UserCompany_F = "サンプル";
                userStruct.UserName = "デモユーザー";
                userStruct.UserName_F = "デモユーザー";
                userStruct.Tel = "03-1234-5678";
                userStruct.EMail = "demo@mail.example";
                userStruct.ADR = string.Empty;

                userStruct.Black = string.Empty;
                userStruct.Bun_Cd = string.Empty;
                userStruct.Busyo_Nm = string.Empty;
                userStruct.Fax = string.Empty;
                userStruct.Mail_Mgz = string.Empty;
                userStruct.Post = string.Empty;
                userStruct.TDF = string.Empty;
                userStruct.Tori_KB = string.Empty;
                userStruct.UserCD = string.Empty;

                bOnlineReg = false;
                iAgreement = 0;
                // A demo serial returns 0 while strRet carries "NG|存在|S001", so callers must read
                // both values to tell a demo user from an authenticated one.
                strRet = "NG|存在|S001";
                return 0;
             }

            if (UsingMode.KMA1 == mode)
            {
                string username = serialTemp;
                // For KMA1 serials no service call is made; the stored password is an encryption
                // of the serial itself, and the password argument p is ignored.
                string pw = AESEncrypt.EncryptString(serialTemp, "YOUR_AES_KEY");

                if (username.Length > 20)
                {
                    username = username.Substring(0, 20); // シリアルキー長20バイトを超えていたら20バイトまで切る 
                }
                userStruct = new RegisterStruct();
                userStruct.SerialKey = username;
                userStruct.Password = pw;
                userStruct.UserCompany = "";
                userStruct.UserCompany_F = "";
                userStruct.UserName = "SAAGユーザー";
                userStruct.UserName_F = "";
                userStruct.Tel = "";
                userStruct.EMail = "";
                userStruct.ADR = string.Empty;

                userStruct.Black = string.Empty;
                userStruct.Bun_Cd = string.Empty;
                userStruct.Busyo_Nm = string.Empty;
                userStruct.Fax = string.Empty;
                userStruct.Mail_Mgz = string.Empty;
                userStruct.Post = string.Empty;
                userStruct.TDF = string.Empty;
                userStruct.Tori_KB = string.Empty;
                userStruct.UserCD = string.Empty;

                bOnlineReg = false;
                szServiceSerial = serialTemp;
                // KMA1 is the only branch that sets iAgreement to a non-zero value without the
                // service.
                iAgreement = 6; // 会計王専門版
                return 0; // 認証OK
            }

            // Prefix test on the normalised serial: the first six characters must match and the
            // characters at indexes 7 and 8 must be "90". The character at index 6 is not
            // examined, so "2420115904..." passes while "24201190..." does not.
            if (mode == UsingMode.Kaikeio && serialTemp.Substring(0, 6) == "242011" && serialTemp.Substring(7, 2) == "90")
            {    // 本番環境のデモシリアル  "242011xx90........"   
                // かつ疑似ユーザーの場合
                string username = serialTemp;
                string pw = AESEncrypt.EncryptString(serialTemp, "YOUR_AES_KEY");

                if (username.Length > 20)
                {
                    username = username.Substring(0, 20); // シリアルキー長20バイトを超えていたら20バイトまで切る 
                }
                userStruct = new RegisterStruct();
                userStruct.SerialKey = username;
                userStruct.Password = pw;
                userStruct.UserCompany = "";
                userStruct.UserCompany_F = "";
                userStruct.UserName = "SAAGユーザー";
                userStruct.UserName_F = "";
                userStruct.Tel = "";
                userStruct.EMail = "";
                userStruct.ADR = string.Empty;

                userStruct.Black = string.Empty;
                userStruct.Bun_Cd = string.Empty;
                userStruct.Busyo_Nm = string.Empty;
                userStruct.Fax = string.Empty;
                userStruct.Mail_Mgz = string.Empty;
                userStruct.Post = string.Empty;
                userStruct.TDF = string.Empty;
                userStruct.Tori_KB = string.Empty;
                userStruct.UserCD = string.Empty;

                bOnlineReg = false;
                szServiceSerial = serialTemp;
                iAgreement = 0;
                return 0; // 認証OK
            }
            // Same shape as the previous check with a different six-character prefix; this branch
            // also reports usetype as OAK (5) instead of Kaikeio.
            if (mode == UsingMode.Kaikeio && serialTemp.Substring(0, 6) == "228910" && serialTemp.Substring(7, 2) == "90")
            {    // 本番環境のデモシリアル  "228910xx90........"
                // かつ疑似ユーザーの場合
                string username = serialTemp;
                string pw = AESEncrypt.EncryptString(serialTemp, "YOUR_AES_KEY");

                if (username.Length > 20)
                {
                    username = username.Substring(0, 20); // シリアルキー長20バイトを超えていたら20バイトまで切る 
                }
                userStruct = new RegisterStruct();
                userStruct.SerialKey = username;
                userStruct.Password = pw;
                userStruct.UserCompany = "テスト官公庁";
                userStruct.UserCompany_F = "テストカンコウチョウ";
                userStruct.UserName = "テスト官公庁ユーザー";
                userStruct.UserName_F = "テストカンコウチョウユーザー";
                userStruct.Tel = "";
                userStruct.EMail = "";
                userStruct.ADR = string.Empty;

                userStruct.Black = string.Empty;
                userStruct.Bun_Cd = string.Empty;
                userStruct.Busyo_Nm = string.Empty;
                userStruct.Fax = string.Empty;
                userStruct.Mail_Mgz = string.Empty;
                userStruct.Post = string.Empty;
                userStruct.TDF = string.Empty;
                userStruct.Tori_KB = string.Empty;
                userStruct.UserCD = string.Empty;

                bOnlineReg = false;
                szServiceSerial = serialTemp;
                iAgreement = 0;
                mode = UsingMode.OAK;
                usetype = (int)mode;
                return 0; // 認証OK。
            }

            // Only Nogyo uses the Agri operation; Kaikeio serials that did not match a prefix
            // above go to the SMB operation. The service's contract value comes back through
            // iAgreement.
            if (Authenticate_MinKaku(mode == UsingMode.Nogyo, serialTemp, i, p, out szServiceSerial, out szReceivedSCloudID, out bOnlineReg, out iAgreement, out strRet, out userStruct))
            {
                // On success the record's serial key is replaced with the service serial, and the
                // password with the plain value the user typed, overriding what the service
                // returned.
                userStruct.SerialKey = szServiceSerial;
                userStruct.Password = p;
                return 0; // 認証OK
            }

            // 認証NGの内容は戻値メッセージで判断
            return -2;
        }

        /// <summary>
        /// 会計王等のユーザーの存在チェック
        /// </summary>
        /// <param name="serialTemp"></param>
        /// <param name="isHostData"></param>
        /// <returns></returns>
        public bool IsExistUser(string serialTemp, out bool isDemo,
                                              out bool isHostData,      //メインデータベースで入力された時T
                                              out bool isScloudUser,    //クラウドで入力された時T
                                              out string szServiceSerial,
                                              out RegisterStruct userinfo,
                                              out string strRet)
        {
            // Unlike GetMinKakuUserStruct, no hyphen removal, lower-casing or trimming happens
            // here, so serialTemp must already be normalised or IsBussiessUser may reject it.
            UsingMode usingMode;
            if (!IsBussiessUser(serialTemp, out isDemo, out usingMode))
            {
                isHostData = false;
                isScloudUser = false;
                szServiceSerial = string.Empty;
                userinfo = new RegisterStruct();
                strRet = string.Empty;
                return false;
            }

            // サーグも含めて、kaikeioと中規模がデモの際はここに入ることになる
            if (isDemo)
            {
                // Demo serials are accepted locally with a fixed sample record and an empty
                // service serial, without any service call.
                isHostData = false;
                isScloudUser = false;
                szServiceSerial = string.Empty;
                userinfo = new RegisterStruct();
                userinfo.SerialKey = serialTemp;
                userinfo.Password = string.Empty;
                userinfo.UserCompany = "サンプル株式会社";
                userinfo.UserCompany_F = "サンプル";
                userinfo.UserName = "デモユーザー";
                userinfo.UserName_F = "デモユーザー";
                userinfo.Tel = "03-1234-5678";
                userinfo.EMail = "demo@mail.example";
                userinfo.ADR = string.Empty;

                userinfo.Black = string.Empty;
                userinfo.Bun_Cd = string.Empty;
                userinfo.Busyo_Nm = string.Empty;
                userinfo.Fax = string.Empty;
                userinfo.Mail_Mgz = string.Empty;
                userinfo.Post = string.Empty;
                userinfo.TDF = string.Empty;
                userinfo.Tori_KB = string.Empty;
                userinfo.UserCD = string.Empty;

                strRet = string.Empty;
                return true;
            }
            // KMA1 serials are also accepted locally, but szServiceSerial is set to the serial
            // itself.
            if ((UsingMode.KMA1 == usingMode))
            {
                isHostData = false;
                isScloudUser = false;
                szServiceSerial = serialTemp;
                userinfo = new RegisterStruct();
                userinfo.SerialKey = serialTemp;
                userinfo.Password = string.Empty;
                userinfo.UserCompany = "サンプル株式会社";
                userinfo.UserCompany_F = "サンプル";
                userinfo.UserName = "SAAGユーザー";
                userinfo.UserName_F = "サーグユーザー";
                userinfo.Tel = "03-1234-5678";
                userinfo.EMail = "demo@mail.example";
                userinfo.ADR = string.Empty;

                userinfo.Black = string.Empty;
                userinfo.Bun_Cd = string.Empty;
                userinfo.Busyo_Nm = string.Empty;
                userinfo.Fax = string.Empty;
                userinfo.Mail_Mgz = string.Empty;
                userinfo.Post = string.Empty;
                userinfo.TDF = string.Empty;
                userinfo.Tori_KB = string.Empty;
                userinfo.UserCD = string.Empty;

                strRet = string.Empty;
                return true;
            }
                // 大規模シリアル
            if (GetUserInfo(serialTemp, out userinfo, out strRet))
            {
                if (string.IsNullOrEmpty(userinfo.SerialKey))
                {
                    userinfo.SerialKey = serialTemp;
                }
                // The record is rejected with S009SC when Tori_KB is anything but "0" or when
                // Black is 3 or more. For example, Tori_KB "0" with Black "2" passes, while Black
                // "3" fails.
                if (userinfo.Tori_KB != "0" || Convert.ToInt32(userinfo.Black) >= 3)
                {
                    isHostData = false;
                    isScloudUser = false;
                    szServiceSerial = string.Empty;
                    strRet = "NG|認証|S009SC";
                    return false;
                }

                if (string.IsNullOrEmpty(userinfo.UserCD))
                {
                    isHostData = false;
                    isScloudUser = false;
                    szServiceSerial = string.Empty;
                    strRet = "NG|認証|S010SC";
                    return false;
                }

                string sCustomerCode = userinfo.UserCD;
                string sCloudID;
                bool isAddType;
                // 14 is the service-type number sent to the cloud lookup for these serials. When
                // the lookup fails, strRet keeps the message produced by IsExistSCloudUser.
                if (!IsExistSCloudUser(sCustomerCode, serialTemp, 14, out sCloudID, out szServiceSerial, out isAddType, out strRet))
                {
                    isHostData = false;
                    isScloudUser = false;
                    szServiceSerial = string.Empty;
                    return false;
                }
                isHostData = true;
                // Only the exact string "OK|存在|S000" counts as an existing cloud user. Any other
                // successful status returns false with isHostData still true, so callers can tell
                // the serial exists but has no matching cloud account.
                if (strRet == "OK|存在|S000")
                {
                    isScloudUser = true;
                    return true;
                }
                isScloudUser = true;//会計王11クラウド版アカウントにユーザー登録されていない
                // An empty cloud ID means no cloud account at all; otherwise isScloudUser reports
                // the service's add-type flag while the method still returns false.
                if (sCloudID.Length==0)
                {
                    isScloudUser = false;//小規模クラウド版アカウントにユーザー登録されていない
                    return false;
                }
                isScloudUser = isAddType;
                return false;
            }

            // サテライト（大規模ＪＡＰＤＦ出力）で発行されたシリアル
            if (usingMode == UsingMode.Kaikeio && serialTemp.Substring(0, 6) == "242011" && serialTemp.Substring(7, 2) == "90")
            {
                // 本番環境のデモシリアル  "242011xx90........"   
                // かつ疑似ユーザーの場合
                if (IsCheckLimitOSKSerial(serialTemp, out strRet))
                {
                    isHostData = false;
                    isScloudUser = false;
                    szServiceSerial = serialTemp;
                    userinfo = new RegisterStruct();
                    userinfo.SerialKey = serialTemp;
                    userinfo.Password = string.Empty;
                    userinfo.UserCompany = "";
                    userinfo.UserCompany_F = "";
                    userinfo.UserName = "SAAGユーザー";
                    userinfo.UserName_F = "";
                    userinfo.Tel = "";
                    userinfo.EMail = "";
                    userinfo.ADR = string.Empty;

                    userinfo.Black = string.Empty;
                    userinfo.Bun_Cd = string.Empty;
                    userinfo.Busyo_Nm = string.Empty;
                    userinfo.Fax = string.Empty;
                    userinfo.Mail_Mgz = string.Empty;
                    userinfo.Post = string.Empty;
                    userinfo.TDF = string.Empty;
                    userinfo.Tori_KB = string.Empty;
                    userinfo.UserCD = string.Empty;

                    // True is returned only for the exact status "OK|認証|S100"; any other message
                    // from the service yields false, even though the record has been filled in.
                    return strRet == "OK|認証|S100";
                }
            }
            else if (usingMode == UsingMode.Kaikeio && serialTemp.Substring(0, 6) == "228910" && serialTemp.Substring(7, 2) == "90")
            {
                // 本番環境のデモシリアル  "228910xx90........"
                // かつ疑似ユーザーの場合
                if (IsCheckLimitOSKSerial(serialTemp, out strRet))
                {
                    isHostData = false;
                    isScloudUser = false;
                    szServiceSerial = serialTemp;
                    userinfo = new RegisterStruct();
                    userinfo.SerialKey = serialTemp;
                    userinfo.Password = string.Empty;
                    userinfo.UserCompany = "テスト官公庁";
                    userinfo.UserCompany_F = "テストカンコウチョウ";
                    userinfo.UserName = "テスト官公庁ユーザー";
                    userinfo.UserName_F = "テストカンコウチョウユーザー";
                    userinfo.Tel = "06-1234-5678";
                    userinfo.EMail = "demo@mail.example";
                    userinfo.ADR = string.Empty;

                    userinfo.Black = string.Empty;
                    userinfo.Bun_Cd = string.Empty;
                    userinfo.Busyo_Nm = string.Empty;
                    userinfo.Fax = string.Empty;
                    userinfo.Mail_Mgz = string.Empty;
                    userinfo.Post = string.Empty;
                    userinfo.TDF = string.Empty;
                    userinfo.Tori_KB = string.Empty;
                    userinfo.UserCD = string.Empty;
                    usingMode = UsingMode.OAK;
                    return strRet == "OK|認証|S100";
                }
            }

            // Reached for serials that match no prefix, or when the pseudo-user check fails.
            // userinfo and strRet keep the values left by GetUserInfo or IsCheckLimitOSKSerial.
            isHostData = false;
            isScloudUser = false;
            szServiceSerial = string.Empty;
            return false;
        }


        /// <summary>
        /// ユーザー情報を取得する
        /// </summary>
        /// <param name="userinfo"></param>
        /// <returns></returns>
        public bool GetUserInfo(string szSerialKey, out RegisterStruct userinfo,out string strRet)
        {
            // The record is reset first, so a caller gets an empty RegisterStruct rather than an
            // unassigned value when the service call throws.
            userinfo = new RegisterStruct();
            using (SCloudSClient sc = CreateInstance.CreateSCloudSClient(_config.MinkakuSCloudUrl))
            {
                try
                {
                    string sRtn;
                    // A false result with an empty message becomes "NG|認証|S010". A false result
                    // that has a message keeps that message.
                    if (!sc.GetUserData(out userinfo, out sRtn, szSerialKey) && sRtn.Length == 0)
                    {
                        sRtn = "NG|認証|S010";
                    }
                    // Any message containing "NG" anywhere is suffixed with "SC". For example,
                    // "NG|認証|S010" becomes "NG|認証|S010SC".
                    if (sRtn.IndexOf("NG") != -1)
                    {
                        sRtn = sRtn = sRtn + "SC";
                    }
                    strRet = sRtn;
                    
                }
                catch (Exception err)
                {
                    strRet = string.Format("NG|取得|S901:{0}", err.Message);
                }
            }

            
            // Success is decided by the message text, not by the service's bool: any message
            // containing "OK" returns true, and an exception message never does, because it starts
            // with "NG".
            if (strRet.IndexOf("OK") == -1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// クラウドのユーザーの存在チェック
        /// </summary>
        /// <param name="userinfo"></param>
        /// <returns></returns>
        public bool IsExistSCloudUser(string CustomerCode, string SerialKey,
                                                        int serviceType,
                                                        out string SCloudID,
                                                        out string ServiceSerial,
                                                        out bool IsAddtype,
                                                        out string strRet)
        {
            // The service's bool is returned unchanged; only the message is adjusted. IsExistUser
            // reads the message, SCloudID and IsAddtype even when this returns true.
            using (SCloudSClient sc = CreateInstance.CreateSCloudSClient(_config.MinkakuSCloudUrl))
            {
                try
                {
                    bool bRslt = sc.IsExistUserByOtherService(out SCloudID,
                                                              out ServiceSerial,
                                                              out IsAddtype,
                                                              out strRet,
                                                              CustomerCode, SerialKey, serviceType);
                    // NG messages get "SC" appended here, so callers comparing against codes such
                    // as S009SC or S010SC see the same suffix convention.
                    if (strRet.IndexOf("NG") != -1)
                    {
                        strRet = strRet + "SC";
                    }
                    return bRslt;
                }
                catch (Exception err)
                {
                    // On an exception every out value is reset, so callers can safely read
                    // SCloudID.Length afterwards.
                    SCloudID = string.Empty;
                    ServiceSerial = string.Empty;
                    IsAddtype = false;
                    strRet = string.Format("NG|認証|S901:{0}", err.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// 別のユーザーがクラウドにアクセスしているのチェック
        /// </summary>
        /// <param name="SerialKey"></param>
        /// <returns></returns>
        public string IsOnlineUser(string SerialKey)
        {
            // Reports whether another session is active for the serial, using the same
            // normalisation as CreateNewSerialData. A failure message without pipe fields is
            // wrapped as "NG|存在|S901:...". A success with an empty message becomes "OK|存在|S000".
            using (SCloudSClient sc = CreateInstance.CreateSCloudSClient(_config.MinkakuSCloudUrl))
            {
                try
                {
                    string rslt;
                    if (!sc.IsOnlineUser(out rslt, SerialKey))
                    {
                        return (rslt.Split('|').Length > 1 ? rslt : string.Format("NG|存在|S901:{0}", rslt));
                    }
                    return (rslt.Length > 0 ? rslt : "OK|存在|S000");
                    
                }
                catch (Exception err)
                {
                    return (string.Format("NG|存在|S901:{0}", err.Message));
                }
            }
        }

        /// <summary>
        /// サテライトで出力された大規模シリアル番号の有効性チェック
        /// </summary>
        /// <param name="szSerialKey"></param>
        /// <returns></returns>
        public bool IsCheckLimitOSKSerial( string szSerialKey, out string strRet)
        {
            // Thin wrapper over the service check used by IsExistUser for prefixed serials.
            // Callers treat a true result as valid only when strRet is also "OK|認証|S100".
            using (SCloudSClient sc = CreateInstance.CreateSCloudSClient(_config.MinkakuSCloudUrl))
            {
                try
                { 
                    return sc.CheckLimitOSKSerial(out strRet, szSerialKey);
                }
                catch (Exception err)
                {
                    strRet = string.Format("NG|認証|S901:{0}", err.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the cloud ID and the stored password of a serial. encPw is filled only when the
        /// service reports success. On an exception the result is false, encPw stays empty, and
        /// result carries an "NG|取得|S901:" message.
        /// </summary>
        internal bool GetUserDataWithPw(string serialNo, out string scloudId, out string encPw, out string result)
        {
            scloudId = string.Empty;
            encPw = string.Empty;
            bool bRslt = false;
            using (SCloudSClient sc = CreateInstance.CreateSCloudSClient(_config.MinkakuSCloudUrl))
            {
                try
                {
                    RegisterStruct userinfo = new RegisterStruct();
                    bRslt = sc.GetUserData2(out userinfo, out scloudId, out result, serialNo);
                    // The password is copied only when the service call succeeds, so encPw stays
                    // empty on any failure.
                    if (bRslt) encPw = userinfo.Password;
                }
                catch (Exception err)
                {
                    result = string.Format("NG|取得|S901:{0}", err.Message);
                }
            }
            return bRslt;
        }
    }
}
