/*
 * Wraps a remote JSON-over-HTTP service. Each public method packs its arguments into a JObject and
 * posts it through StartAsync to ApiUrl plus an endpoint name. It then blocks on the reply and
 * reads named fields out of the returned JSON. ApiUrl is the only instance state: it is set once
 * in the constructor, either to the built-in default or to an application setting, so every call
 * made through one instance goes to the same base address. Each method returns the reply's result
 * text, and any extra values come back through out parameters. User records pass through
 * CreateInstance, which converts between SCloudUserStruct and JSON text.
 */
using System;
using System.Configuration;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using AnshinDbApi;
using AnshinDbApi.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Evnevo.Nbk.Cloud.Common;
using Evnevo.Nbk.Cloud.Model;

namespace Evnevo.Nbk.Cloud
{
    /// <summary>
    /// わくぶっく決済クラウド API 問い合わせクラス
    /// </summary>
    public class AnshinDbApi
    {
        /// <summary>
        /// わくぶっく決済クラウド API の URL（アプリケーション設定ファイルに指定があればそちらを使用する）
        /// </summary>
        private readonly string ApiUrl = "https://sadb.example/anshindb/api";

        /// <summary>
        /// わくぶっく決済クラウド API 問い合わせクラスのインスタンスを初期化する
        /// </summary>
        public AnshinDbApi()
        {
            // Reading the executable's configuration can throw ConfigurationException. That
            // exception is caught and ignored, so the built-in default URL stays in effect.
            try
            {
                // Opens the .config file that belongs to the assembly containing this class,
                // located through the assembly's path on disk, rather than the host process's
                // default configuration.
                Configuration config = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly()
                    .Location);
                KeyValueConfigurationElement element = config.AppSettings.Settings["URL_AnshinDpApi"];
                // A missing key or an empty value leaves the default in place. A trailing slash is
                // trimmed so that appending "/Authenticate" and the other endpoint names never
                // produces a double slash; for example, "base/" becomes "base".
                if (element != null && !string.IsNullOrEmpty(element.Value))
                {
                    ApiUrl = element.Value.TrimEnd('/');
                }
            }
            catch (ConfigurationException)
            {
            }
        }


        /// <summary>
        /// わくぶっく決済クラウド API に問い合わせを行う
        /// </summary>
        /// <param name="param">送信データ</param>
        /// <param name="uri">アドレス</param>
        /// <returns>受信データ(JSON形式)</returns>
        static async private Task<string> StartAsync(JObject param, string uri)
        {
            // Serializes the request object to JSON text and sends it as a UTF-8 body with the
            // content type application/json.
            var json = JsonConvert.SerializeObject(param);
            var contentData = new StringContent(json, Encoding.UTF8, "application/json");
            Task<string> readTask;
            // A new HttpClient is created for each request and disposed at the end of the block.
            using (HttpClient client = new HttpClient())
            {
                // ConfigureAwait(false) lets the rest of the method resume on a thread-pool
                // thread. Every caller blocks on .Result, and resuming on a captured
                // synchronization context would need the very thread that is blocked.
                var response = await client.PostAsync(uri, contentData).ConfigureAwait(false);
                // The body is read whatever the HTTP status code is, so an error page reaches the
                // caller's JSON parser in the same way as a normal reply.
                readTask = response.Content.ReadAsStringAsync();
            }
            // Blocks until the body text is available and returns it, to be parsed as JSON by the
            // public method that called this.
            return readTask.Result;
        }

        /// <summary>
        /// ユーザー認証を行う。
        /// </summary>
        /// <param name="szSerialKey">認証キー</param>
        /// <param name="szPassword">パスワード</param>
        /// <param name="szSCloudID">MMJデータ管理ID</param>
        /// <param name="userinfo">利用者情報(出力)</param>
        /// <param name="szReceivedSCloudID">決済cloud IDの再発行を通知する。初回や決済cloud情報の紛失等で新しい決済cloud情報を発行 したクライアント装置の場合は、付与決済cloud IDの情報で返却される。</param>
        /// <returns>処理結果</returns>
        public string Authenticate(string szSerialKey, string szPassword, string szSCloudID,
            out SCloudUserStruct userinfo, out string szReceivedSCloudID)
        {
            // Sends the serial key, password and cloud ID under the field names the Authenticate
            // endpoint reads.
            JObject jsonData = new JObject();
            jsonData.Add("szSerialKey", szSerialKey);
            jsonData.Add("szPassword", szPassword);
            jsonData.Add("szSCloudID", szSCloudID);
            // Runs synchronously: .Result blocks the calling thread until the reply arrives, and
            // any failure inside StartAsync surfaces as an AggregateException.
            string jsonStr = StartAsync(jsonData, ApiUrl + "/Authenticate").Result;
            // The reply must be a JSON object. JObject.Parse throws on anything else, including an
            // empty body.
            JObject resData = new JObject(JObject.Parse(jsonStr));

            string strRet = resData.GetStringValue("strRet");
            // The user record arrives as a string field and is converted by CreateInstance. The
            // global:: prefix is needed because this class is itself named AnshinDbApi, which
            // would otherwise hide the namespace of the same name.
            userinfo = global::AnshinDbApi.Common.CreateInstance.CreateSCloudUserStruct(resData.GetStringValue("userinfo"));
            szReceivedSCloudID = resData.GetStringValue("szReceivedSCloudID");
            return strRet;
        }

        /// <summary>
        /// 利用者情報が存在するかどうかを確認する。
        /// </summary>
        /// <param name="szSerialKey">認証キー</param>
        /// <param name="serviceType">製品種別</param>
        /// <returns>処理結果</returns>
        public string IsExistUser(string szSerialKey, int serviceType)
        {
            JObject jsonData = new JObject();
            jsonData.Add("szSerialKey", szSerialKey);
            // serviceType is sent as a JSON number, while every other field in this request is a
            // string.
            jsonData.Add("serviceType", serviceType);
            string jsonStr = StartAsync(jsonData, ApiUrl + "/IsExistUser").Result;
            JObject resData = new JObject(JObject.Parse(jsonStr));

            // Only strRet is read; any other field in the reply is ignored.
            string strRet = resData.GetStringValue("strRet");
            return strRet;
        }

        /// <summary>
        /// わくぶっく決済データをわくぶっく決済クラウドにアップロードする。
        /// </summary>
        /// <param name="serialKey">ユーザーのシリアル番号</param>
        /// <param name="password">ユーザーのパスワード</param>
        /// <param name="sCloudID">アプリ識別番号</param>
        /// <param name="productInfo">製品識別番号</param>
        /// <param name="fileName">ファイル名</param>
        /// <param name="fileDateTime">ファイル生成日時</param>
        /// <param name="filePath">ファイルのパス</param>
        /// <param name="fileByteData">ファイルデータ</param>
        /// <returns>処理結果</returns>
        public string SendFile(string serialKey, string password, string sCloudID, string productInfo, string fileName,
            DateTime fileDateTime, string filePath, byte[] fileByteData)
        {
            var jsonData = new JObject();
            jsonData.Add("szSerialKey", serialKey);
            jsonData.Add("szPassword", password);
            jsonData.Add("szSCloudID", sCloudID);
            jsonData.Add("szProductInfo", productInfo);
            jsonData.Add("szFileName", fileName);
            jsonData.Add("szFilePath", filePath);
            // dtNowTime is taken in UTC at the moment of the call, while dtFileDateTime is passed
            // on exactly as the caller supplied it. Json.NET writes both as ISO 8601 dates, and
            // each value's DateTimeKind decides whether a time-zone marker is added.
            jsonData.Add("dtNowTime", DateTime.UtcNow);
            jsonData.Add("dtFileDateTime", fileDateTime);
            // The file travels as Base64 text inside the JSON body, so every 3 bytes become 4
            // characters. A null array throws here, before any request is sent.
            jsonData.Add("byFileData", Convert.ToBase64String(fileByteData));
            var jsonStr = StartAsync(jsonData, ApiUrl + "/SendFile").Result;

            var resData = new JObject(JObject.Parse(jsonStr));
            var strRet = resData.GetStringValue("strRet");
            return strRet;
        }


        /// <summary>
        /// わくぶっく決済データ転送要求をわくぶっく決済クラウドから取消す。 
        /// </summary>
        /// <param name="serialKey">ユーザーのシリアル番号</param>
        /// <param name="password">ユーザーのパスワード</param>
        /// <param name="sCloudID">アプリ識別番号</param>
        /// <param name="productInfo">製品識別番号</param>
        /// <param name="fileName">ファイル名</param>
        /// <returns>処理結果</returns>
        public string CancelSendFile(string serialKey, string password, string sCloudID, string productInfo,
            string fileName)
        {
            JObject jsonData = new JObject();
            jsonData.Add("szSerialKey", serialKey);
            jsonData.Add("szPassword", password);
            jsonData.Add("szSCloudID", sCloudID);
            jsonData.Add("szProductInfo", productInfo);
            jsonData.Add("szFileName", fileName);
            // Sends the same five identifying fields as DeleteFile and CheckFileExist; only the
            // endpoint name differs.
            var jsonStr = StartAsync(jsonData, ApiUrl + "/CancelSendFile").Result;
            var resData = new JObject(JObject.Parse(jsonStr));
            var strRet = resData.GetStringValue("strRet");
            return strRet;
        }

        /// <summary>
        /// ユーザーに対応するわくぶっく決済データの一覧を取得する
        /// </summary>
        /// <param name="serialKey">ユーザーのシリアル番号</param>
        /// <param name="password">ユーザーのパスワード</param>
        /// <param name="sCloudID">アプリ識別番号</param>
        /// <param name="productInfo">製品識別番号</param>
        /// <param name="fileListJson">ファイル一覧(JSON形式)</param>
        /// <returns>処理結果</returns>
        public string GetFileList(string serialKey, string password, string sCloudID, string productInfo,
            out string fileListJson)
        {
            var jsonData = new JObject();
            jsonData.Add("szSerialKey", serialKey);
            jsonData.Add("szPassword", password);
            jsonData.Add("szSCloudID", sCloudID);
            jsonData.Add("szProductInfo", productInfo);
            var jsonStr = StartAsync(jsonData, ApiUrl + "/GetFileList").Result;
            var resData = new JObject(JObject.Parse(jsonStr));

            var strRet = resData.GetStringValue("strRet");
            // The file list is returned as raw JSON text from szJson and is left for the caller to
            // parse.
            fileListJson = resData.GetStringValue("szJson");
            return strRet;
        }

        /// <summary>
        /// わくぶっく決済データの一覧数を取得する。
        /// </summary>
        /// <param name="serialKey">ユーザーのシリアル番号</param>
        /// <param name="password">ユーザーのパスワード</param>
        /// <param name="sCloudID">アプリ識別番号</param>
        /// <param name="productInfo">製品識別番号</param>
        /// <param name="fileListCount">ファイル一覧数</param>
        /// <returns>処理結果</returns>
        public string GetFileListCount(string serialKey, string password, string sCloudID, string productInfo,
            out int fileListCount)
        {
            var jsonData = new JObject();
            jsonData.Add("szSerialKey", serialKey);
            jsonData.Add("szPassword", password);
            jsonData.Add("szSCloudID", sCloudID);
            jsonData.Add("szProductInfo", productInfo);
            var jsonStr = StartAsync(jsonData, ApiUrl + "/GetFileListCount").Result;
            var resData = new JObject(JObject.Parse(jsonStr));

            // Unlike the other methods, this one reads fields with GetValue directly. A missing
            // strRet or fileCount gives null and throws here or on the next line, and the int cast
            // throws when fileCount cannot be converted to an integer.
            var strRet = resData.GetValue("strRet").ToString();
            fileListCount = (int) resData.GetValue("fileCount");
            return strRet;
        }

        /// <summary>
        /// 利用者情報を新規登録する
        /// </summary>
        /// <param name="userInfo">利用者情報</param>
        /// <param name="sAddType">新規追加登録の区分</param>
        /// <param name="szSCloudID">決済cloud ID </param>
        /// <returns>処理結果</returns>
        public string AddUser(SCloudUserStruct userInfo, string sAddType, string szSCloudID)
        {
            var jsonData = new JObject();
            // The user record is embedded as a JSON string built by CreateJsonString, not as a
            // nested object. This matches how Authenticate and GetUserInfo receive userinfo as a
            // string.
            jsonData.Add("userData", CreateInstance.CreateJsonString(userInfo));
            jsonData.Add("sAddType", sAddType);
            jsonData.Add("szSCloudID", szSCloudID);
            var jsonStr = StartAsync(jsonData, ApiUrl + "/AddUser").Result;

            var resData = new JObject(JObject.Parse(jsonStr));
            var strRet = resData.GetStringValue("strRet");
            return strRet;
        }

        /// <summary>
        /// わくぶっく決済データをわくぶっく決済クラウドから削除する。 
        /// </summary>
        /// <param name="serialKey">ユーザーのシリアル番号</param>
        /// <param name="password">ユーザーのパスワード</param>
        /// <param name="sCloudID">アプリ識別番号</param>
        /// <param name="productInfo">製品識別番号</param>
        /// <param name="fileName">ファイル名</param>
        /// <returns>処理結果</returns>
        public string DeleteFile(string serialKey, string password, string sCloudID, string productInfo,
            string fileName)
        {
            JObject jsonData = new JObject();
            jsonData.Add("szSerialKey", serialKey);
            jsonData.Add("szPassword", password);
            jsonData.Add("szSCloudID", sCloudID);
            jsonData.Add("szProductInfo", productInfo);
            jsonData.Add("szFileName", fileName);
            // Posts to the DeleteFile endpoint and, like CancelSendFile, returns only strRet.
            var jsonStr = StartAsync(jsonData, ApiUrl + "/DeleteFile").Result;
            var resData = new JObject(JObject.Parse(jsonStr));
            var strRet = resData.GetStringValue("strRet");
            return strRet;
        }



        /// <summary>
        /// 指定した決済データが存在しているか否かを返却する。
        /// </summary>
        /// <param name="serialKey">ユーザーのシリアル番号</param>
        /// <param name="password">ユーザーのパスワード</param>
        /// <param name="sCloudID">アプリ識別番号</param>
        /// <param name="productInfo">製品識別番号</param>
        /// <param name="fileName">ファイル名</param>
        /// <param name="retExist">返却文字</param>
        /// <returns>処理結果</returns>
        public string CheckFileExist(string serialKey, string password, string sCloudID, string productInfo,
            string fileName, out string retExist)
        {
            JObject jsonData = new JObject();
            jsonData.Add("szSerialKey", serialKey);
            jsonData.Add("szPassword", password);
            jsonData.Add("szSCloudID", sCloudID);
            jsonData.Add("szProductInfo", productInfo);
            jsonData.Add("szFileName", fileName);
            var jsonStr = StartAsync(jsonData, ApiUrl + "/CheckFileExist").Result;
            var resData = new JObject(JObject.Parse(jsonStr));
            // Existence is reported in strRetExist, separately from the strRet result code; both
            // are handed back as text.
            retExist = resData.GetStringValue("strRetExist");
            var strRet = resData.GetStringValue("strRet");
            return strRet;
        }

        /// <summary>
        /// 指定した決済データをダウンロードする。またそのときのわくぶっく決済データのバイナリを取得する
        /// </summary>
        /// <param name="serialKey">ユーザーのシリアル番号</param>
        /// <param name="password">ユーザーのパスワード</param>
        /// <param name="sCloudID">アプリ識別番号</param>
        /// <param name="productInfo">製品識別番号</param>
        /// <param name="fileName">ファイル名</param>
        /// <param name="fileByteData">指定した決済データのバイナリ</param>
        /// <returns>処理結果</returns>
        public string GetFile(string serialKey, string password, string sCloudID, string productInfo, string fileName,
            out byte[] fileByteData)
        {
            var jsonData = new JObject();
            jsonData.Add("szSerialKey", serialKey);
            jsonData.Add("szPassword", password);
            jsonData.Add("szSCloudID", sCloudID);
            jsonData.Add("szProductInfo", productInfo);
            jsonData.Add("szFileName", fileName);
            var jsonStr = StartAsync(jsonData, ApiUrl + "/GetFile").Result;

            var resData = new JObject(JObject.Parse(jsonStr));
            var strRet = resData.GetStringValue("strRet");
            // byteData is decoded from Base64, and Convert.FromBase64String throws FormatException
            // when the text is not valid Base64.
            fileByteData = Convert.FromBase64String(resData.GetStringValue("byteData"));
            return strRet;
        }

        /// <summary>
        /// わくぶっく決済クラウド利用者情報を取得する。
        /// </summary>
        /// <param name="szSerialKey">認証キー</param>
        /// <param name="userinfo">利用者情報(出力)</param>
        /// <returns>処理結果</returns>
        public string GetUserInfo(string szSerialKey, out SCloudUserStruct userinfo)
        {
            var jsonData = new JObject();
            jsonData.Add("szSerialKey", szSerialKey);
            var jsonStr = StartAsync(jsonData, ApiUrl + "/GetUserInfo").Result;

            var resData = new JObject(JObject.Parse(jsonStr));
            var strRet = resData.GetStringValue("strRet");
            // Converts the record the same way Authenticate does.
            userinfo = CreateInstance.CreateSCloudUserStruct(resData.GetStringValue("userinfo"));
            return strRet;
        }

        /// <summary>
        /// Looks up a user by serial key alone and returns the reply's SCloudID, sServiceEMail,
        /// SerialKeys and Password fields through the out parameters.
        /// </summary>
        public string IsExistSCloudUser3(string SerialKey, out string SCloudID, out string sServiceEMail,
            out string SerialKeys, out string Password)
        {
            var jsonData = new JObject();
            // The request field is named SerialKey here, without the sz prefix that the other
            // endpoints use.
            jsonData.Add("SerialKey", SerialKey);
            var jsonStr = StartAsync(jsonData, ApiUrl + "/IsExistSCloudUser3").Result;

            var resData = new JObject(JObject.Parse(jsonStr));
            var strRet = resData.GetStringValue("strRet");
            SCloudID = resData.GetStringValue("SCloudID");
            sServiceEMail = resData.GetStringValue("sServiceEMail");
            SerialKeys = resData.GetStringValue("SerialKeys");
            Password = resData.GetStringValue("Password");
            return strRet;
        }


        /// <summary>
        /// Being internal, this can be called only from within this assembly. It posts to the
        /// Agree3 endpoint, and migrate is sent as the text "True" or "False" from bool.ToString(),
        /// not as a JSON boolean.
        /// </summary>
        internal string Agree(string serialKey, bool migrate, string revisionInfo)
        {
            var jsonData = new JObject();
            jsonData.Add("serialKey", serialKey);
            jsonData.Add("migrate", migrate.ToString());
            // Calling ToString on a string gives the same string, but it throws if revisionInfo is
            // null.
            jsonData.Add("revision", revisionInfo.ToString());
            var jsonStr = StartAsync(jsonData, ApiUrl + "/Agree3").Result;

            var resData = new JObject(JObject.Parse(jsonStr));
            var strRet = resData.GetStringValue("strRet");
            return strRet;
        }

        /// <summary>
        /// Queries GetAgree3 and returns strRet and szRevData joined by a single space; for
        /// example, "A" and "B" give "A B". A caller recovers the two parts by splitting at that
        /// space.
        /// </summary>
        public string GetAgree(string serialKey)
        {
            var jsonData = new JObject();
            jsonData.Add("serialKey", serialKey);
            var jsonStr = StartAsync(jsonData, ApiUrl + "/GetAgree3").Result;

            var resData = new JObject(JObject.Parse(jsonStr));
            var strRet = resData.GetStringValue("strRet");
            strRet += " " + resData.GetStringValue("szRevData");
            return strRet;
        }
    }
}
