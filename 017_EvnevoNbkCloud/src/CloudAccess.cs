/*
 * Connects a desktop application to a cloud storage service through AnshinDbApi, covering
 * authentication, upload, listing, download, duplicate checks, deletion and the usage-agreement
 * flow. Public methods report results as pipe-separated strings such as "001|正常終了". Callers first
 * set the credentials and per-call arguments through properties (FromFilePath, FileName, FileDate,
 * FileTime, ToFilePath), then call a method. That method encrypts the password, runs the request
 * under a waiting or progress form when ShowProgress is true, and passes the server reply to
 * _DoRsltProc. _DoRsltProc maps server codes to results and may open login or registration dialogs
 * and ask the caller to retry. Settings are saved and loaded with BinaryFormatter, limited by a
 * binder to one type, and list and duplicate results are kept in private fields for the getter
 * methods.
 */
using Evnevo.CSAM;
using Evnevo.Nbk.Cloud.Common;
using Evnevo.Nbk.Cloud.Model;
using Evnevo.Nbk.Cloud.Properties;
using Evnevo.Nbk.Cloud.View;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web;
using System.Windows.Forms;

namespace Evnevo.Nbk.Cloud
{
    /// <summary>
    /// 安心データバンクと連携するクラスです。
    /// このクラスは、データを安心データバンクにアップロードしたり、
    /// 安心データバンクから取得したり、(データを)削除したりする機能を提供します。
    /// </summary>
    public class CloudAccess : ICloudAccess
    {
#region プロパティ

        /// <summary>
        /// 親画面のハンドルを取得または設定します。
        /// </summary>
        /// <value>
        /// 親画面が存在する場合、親画面のハンドルを取得または設定します。
        /// 親画面が存在しない場合、0（ゼロ）を設定してください。
        /// </value>
        public long ParentWnd { get; set; }

        /// <summary>
        /// 製品情報を取得または設定します。
        /// </summary>
        public string ProductInfo { get; set; }

        /// <summary>
        /// シリアルナンバー(ソフトウェアID)を取得または設定します。
        /// </summary>
        /// <value>シリアルナンバー(ソフトウェアID)を取得または設定します。</value>
        public string SerialKey { get; set; }

        /// <summary>
        /// パスワードを取得または設定します。
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 暗号化したパスワードを取得または設定します。
        /// </summary>
        /// <value>パスワードを暗号化し、URLエンコードした文字列を取得または設定します。</value>
        public string PasswordEncrypt { get; set; }

        /// <summary>
        /// 安心データバンクのログイン画面を常に表示するか取得または設定します。
        /// </summary>
        public bool ShowSadbLogin { get; set; }

        /// <summary>
        /// 安心データバンク側で認証済みか取得または設定します。
        /// </summary>
        public bool IsUserLoggedIn { get; set; }

        /// <summary>
        /// 認証モードを取得または設定します。
        /// </summary>
        /// <value>
        /// 1：認証に成功した際、利用者の確認メッセージを表示します。
        /// 0：上記以外の場合は初期値０。
        /// サーバー応答の処理後は0に戻ります。
        /// </value>
        public int Auth_Mode { get; set; }

		#region メソッドの引数
        /// <summary>
        /// 送信するデータの保存場所を取得または設定します。
        /// </summary>
        public string FromFilePath { get; set; }

        /// <summary>
        /// ファイル種別を取得または設定します。
        /// </summary>
        public int FileType { get; set; }

        /// <summary>
        /// データ名を取得または設定します。
        /// </summary>
        /// <value>クラウドストレージに保存するデータ名を取得または設定します。</value>
        public string FileName { get; set; }

        /// <summary>
        /// データの更新日を取得または設定します。
        /// </summary>
        /// <value>データの更新日を取得または設定します。</value>
        /// <remarks>
        /// yyyyMMddの形式を使用し、
        /// ・yyyyは年（４桁）
        /// ・MMは月（２桁）
        /// ・ddは日（２桁）
        /// </remarks>
        public long FileDate { get; set; }

        /// <summary>
        /// データの更新時刻を取得または設定します。
        /// </summary>
        /// <value>データの更新時刻を取得または設定します。</value>
        /// <remarks>
        /// hhmmssの形式を使用してください。
        /// ・hhは時（２桁）
        /// ・mmは分（２桁）
        /// ・ssは秒（２桁）
        /// </remarks>
        public long FileTime { get; set; }

        /// <summary>
        /// （会社名など）社名を取得または設定します。
        /// </summary>
        public string Company { get; set; }

        /// <summary>
        /// データIDを取得または設定します。
        /// </summary>
        public string DataID { get; set; }

        /// <summary>
        /// データの保存場所を取得または設定します。
        /// </summary>
        /// <value>受信するデータの保存先ファイルのパスを取得または設定します。</value>
        public string ToFilePath { get; set; }
        #endregion

        /// <summary>
        /// 利用権限の有無を取得または設定します。
        /// </summary>
        /// <value>
        /// true：安心データバンクの機能が利用できるものとします。
        /// false：安心データバンクの機能が利用できないものとします。
        /// 初期値はfalse。
        /// </value>
        public bool CanUseSadb { get; set; }

        /// <summary>
        /// 利用了承画面の表示状態を取得または設定します。
        /// </summary>
        /// <remarks>
        /// trueの場合、DisplayLicenseFormは利用了承画面を表示しません。
        /// </remarks>
        public bool IsScreenDisplay { get; set; }

        /// <summary>
        /// 処理中に進行状況を表示するか取得または設定します。
        /// </summary>
        /// <value>
        /// デフォルトはtrue。
        /// trueの場合、処理中に待機画面または進行状況画面を表示します。
        /// </value>
        public bool ShowProgress { get; set; }

        /// <summary>
        /// 【ソリマチ安心データバンクに保存する】チェックボックスのON/OFFを取得または設定します。
        /// </summary>
        public bool SaveToSadb { get; set; }

        /// <summary>
        /// 【ソリマチ安心データバンクに保存する】チェックボックスの表示/非表示を取得または設定します。
        /// </summary>
        public bool ShowBackup { get; set; }

        /// <summary>
        /// 本ソフトのバージョンを取得または設定します。
        /// </summary>
        public string RevisionVer { get; set; }

        /// <summary>
        /// 本ソフトのリビジョン日付を取得または設定します。
        /// </summary>
        public string RevisionDate { get; set; }

        /// <summary>
        /// 本ソフトのリビジョン日付を取得または設定します。
        /// </summary>
        public string RevisionDateSvc { get; set; }

        /// <summary>
        /// 利用了承画面で確認を行うか取得または設定します。
        /// </summary>
        public bool ShouldConfirm { get; set; }

        #endregion

        // 一覧に表示する項目
        private List<CloudFileDataStruct> files = new List<CloudFileDataStruct>();
        // クラウドのAPIをコールするクラス
        private AnshinDbApi anshinApi = new AnshinDbApi();
        // クラウドストレージID
        private string SCloudID;
        /// <summary>
        /// Snapshot of SerialKey taken just before an authentication or user-existence request;
        /// _CheckChangeUserInfo compares it with the current value to report "003|利用者情報変更".
        /// </summary>
        private string serialKeyBak;
        /// <summary>
        /// Snapshot of Password taken together with serialKeyBak and compared the same way in
        /// _CheckChangeUserInfo.
        /// </summary>
        private string passwordBak;
        /// <summary>
        /// Receives the file count through the out argument of the GetFileListCount request; reset
        /// to 0 at the start of each GetFileListCount call.
        /// </summary>
        private int fileListCount;
        /// <summary>
        /// Set only by CheckFileExist, to 0 or 1, and read by GetSameFileCount, so it holds a valid
        /// value only after CheckFileExist has run.
        /// </summary>
        private int sameFileCount;

        /// <summary>
        /// Sets the defaults that the properties' remarks describe: no usage right until the
        /// agreement flow or the settings grant it, the agreement form not yet marked as shown, no
        /// cloud ID, and progress display on.
        /// </summary>
        public CloudAccess()
        {
            this.CanUseSadb    = false;
            this.IsScreenDisplay = false;
            // An empty ID is sent on the first request; Authenticate replaces it with the ID the
            // server returns, and _ReadDatFile, _Login and _AddUser may also overwrite it.
            this.SCloudID       = string.Empty;
            this.ShowProgress   = true;
        }

        /// <summary>
        /// クラウドストレージを利用可能かチェックします。
        /// </summary>
        /// <returns>
        /// 処理結果を「コード|メッセージ」の形式で返却します。
        /// </returns>
        public string Authenticate()
        {
            // 返値の初期化
            string szRet = string.Empty;

            // doNext controls the retry loop below, and conf holds the user-confirmation text
            // handed to _DoRsltProc.
            bool doNext = false;
            string conf = string.Empty;

            // With no stored serial key, no server request is made; the login dialog opens with an
            // empty serial field and the result is 001 on OK or 002 on cancel.
            if (string.IsNullOrEmpty(this.SerialKey))
            {
                doNext = this._Login(false);
                if (! doNext)
                {
                    return "002|処理中断"; // ログイン画面でキャンセルされた場合
                }
                return "001|正常終了";
            }

            // Repeats the request while _DoRsltProc returns false, which happens after a login or
            // registration dialog has replaced the credentials and the server must be asked again.
            do
            {
                try
                {
                   // リクエスト生成
                    string newSCloudID = string.Empty;
                    // The password is encrypted inside the loop because a dialog in _DoRsltProc
                    // may have changed Password since the previous pass.
                    string tmpPass = ClAESEncrypt.EncryptString(this.Password, "YOUR_ENCRYPTION_KEY");
                    // Snapshots are refreshed on every pass so that _CheckChangeUserInfo compares
                    // against exactly the credentials sent in this request.
                    this.serialKeyBak = this.SerialKey;
                    this.passwordBak = this.Password;
                    SCloudUserStruct userInfo = null;
                    szRet = this.DoWithWaiting(
                        () => this.anshinApi.Authenticate(this.SerialKey, tmpPass, this.SCloudID, out userInfo, out newSCloudID)
                    );
                    // The server may assign or change the cloud ID; it is stored so that every
                    // later request sends the new one and SaveSettings persists it.
                    if (this.SCloudID != newSCloudID)
                    {
                        this.SCloudID = newSCloudID;
                    }
                    // サーバー上に登録されているユーザー名と会社名を取得して、ユーザーに示す
                    if (userInfo.Company != string.Empty || userInfo.Name != string.Empty)
                    {
                        // The confirmation text is built only when the server returned a company
                        // or a name. _DoRsltProc shows it only when Auth_Mode is 1 and the reply
                        // is OK with code S000.
                        conf = string.Format(@"　　会社名　　　　　：{0}
　　氏名　　　　　　：{1}
　　シリアルナンバー：{2}

上記利用者で「ソリマチ安心データバンク」を利用する場合は「はい」を、別の利用者で利用する場合は「いいえ」を選択してください。
利用しない場合は「キャンセル」を選択してください。",
                            userInfo.Company,
                            userInfo.Name,
                            this.SerialKey
                        );
                    }
                }
                catch (Exception e)
                {
                    // Any exception ends the loop at once with code 999 and the exception message
                    // as the third field, so no dialog is shown.
                    szRet = string.Format("999|異常終了|{0}", e.Message);
                    return szRet;
                }

                // エラーメッセージ分割
                string errMsg = szRet;
                // _DoRsltProc resets Auth_Mode to 0 on its first call, so on a retry pass the
                // confirmation dialog is not shown again even though conf is passed again.
                doNext = this._DoRsltProc(errMsg, out szRet, conf);

            } while (!doNext);

            return szRet;
        }

        // 待機画面を表示している間に引数のメソッドを実行します。
        private string DoWithWaiting(Func<string> func)
        {
            // The lambda writes result through the closure; the value returned is whatever result
            // holds when RunWorker returns.
            string result = string.Empty;

            if (this.ShowProgress)
            {
                WaitingForm waiting = new WaitingForm();
                waiting.RunWorker( (sender, arg) => {
                    result = func();
                });
            }
            else
            {
                // Without progress display the call runs directly on the calling thread and no
                // form is created, so exceptions from func reach the caller's catch block
                // unchanged.
                result = func();
            }

            return result;
        }

        // ProgressFormを表示している間に引数のメソッドを実行します。
        private string DoWithProgress(Func<string> func, string message)
        {
            // Same contract as DoWithWaiting, but it shows a progress form with an explanatory
            // message; it is used for the long file transfers in SendFile and GetFile.
            string result = string.Empty;

            if (this.ShowProgress)
            {
                result = this.RunWithProgressForm(func, message);
            }
            else
            {
                result = func();
            }

            return result;
        }

        // ProgressForm (WPF の進行状況バーを持つ) を名指すのはこのメソッドだけにして、
        // 進行状況を表示しない経路では WPF の型を読み込まないようにする。
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string RunWithProgressForm(Func<string> func, string message)
        {
            // Filled by the worker lambda and returned after RunWorker; it stays empty if the
            // worker never assigns it.
            string result = string.Empty;

            ProgressForm progress = new ProgressForm();
            progress.CanCancel      = false; // 安心データバンクはキャンセル機能なし
            progress.ExplainMessage = message;
            // The current FileName is shown as the progress text, so FileName must be set before
            // SendFile or GetFile to show a meaningful label.
            progress.ReportProgressMessage(this.FileName);

            progress.RunWorker((sender, arg) =>
            {
                result = func();
            });

            return result;
        }

        /// <summary>
        /// クラウドストレージに保存するメソッド
        /// </summary>
        /// <returns>
        /// 送信成功の場合、
        /// 成功コード|成功メッセージ
        /// のように返却します。
        /// ※「|」パイプ記号で、左から
        /// 001|正常終了
        /// </returns>
        public string SendFile()
        {
            // 返値の初期化
            string szRet = string.Empty;

            try
            {
                byte[] byteData = null;
                
                szRet = this.DoWithProgress(
                    () =>
                    {
                       {
                            // The whole source file is loaded into memory, and the buffer is sized
                            // from the stream length before the upload request is built.
                            using (FileStream binFileStream = new FileStream(this.FromFilePath, FileMode.Open, FileAccess.Read))
                            {
                                byteData = new byte[binFileStream.Length];
                                binFileStream.Read(byteData, 0, byteData.Length);
                                binFileStream.Close();
                            }
                        }

                        // リクエスト生成
                        string tmpPass = ClAESEncrypt.EncryptString(this.Password, "YOUR_ENCRYPTION_KEY");
                        // FileDate (yyyyMMdd) and FileTime (hhmmss) are split by integer division
                        // and remainder; for example FileTime 93005 gives 93005/10000 = 9 hours,
                        // 93005/100%100 = 30 minutes and 93005%100 = 5 seconds. Out-of-range
                        // parts, such as FileTime 246000, make the DateTime constructor throw.
                        DateTime dtWriteTime = new DateTime(
                            (int)this.FileDate / 10000,     (int)this.FileDate / 100 % 100,      (int)this.FileDate % 100,
                            (int)this.FileTime / 10000,     (int)this.FileTime / 100 % 100,      (int)this.FileTime % 100
                        );
                        // Sends the serial key, encrypted password, cloud ID, product info, target
                        // name, timestamp, source path and file bytes in one request; its reply
                        // string becomes szRet.
                        return this.anshinApi.SendFile(this.SerialKey, tmpPass, this.SCloudID, this.ProductInfo, this.FileName, dtWriteTime, this.FromFilePath, byteData);
                    },
					Resources.ProgressExplainSend
                );

                // With progress display off, the raw server reply is returned without _DoRsltProc.
                // The caller then gets the server's "OK|...|code" form instead of a 001-style
                // result, and no dialogs appear.
                if (! ShowProgress)
                {
                    return szRet;
                }
                // エラーメッセージ分割
                string errMsg = szRet;
                // There is no retry loop here; the boolean from _DoRsltProc is discarded and only
                // the mapped strRet is returned.
                this._DoRsltProc(errMsg, out szRet);

            }
            catch (Exception e)
            {
                // Exceptions from the file read, the timestamp construction or the request become
                // code 999 with the exception message.
                szRet = string.Format("999|異常終了|{0}", e.Message);
                return szRet;
            }

            return szRet;
        }

        /// <summary>
        /// ユーザーの確認を行うメソッド
        /// </summary>
        /// <returns>
        /// 確認成功の場合、
        /// 成功コード|成功メッセージ
        /// のように返却します。 ※「|」パイプ記号で、左から<br/>
        /// 001|正常終了<br/>
        /// の場合はユーザーが存在し、<br/>
        /// 004|利用者不在<br/>
        /// の場合はユーザーが存在しない。
        /// 失敗の場合、
        /// 999|異常終了|理由<br/>
        /// のように返却します。
        /// </returns>
        public string IsExistUser()
		{
            // 返値の初期化
            string szRet = string.Empty;

            try
            {
                // Snapshots the credentials like Authenticate does, so a later
                // _CheckChangeUserInfo compares against the values used here.
                this.serialKeyBak = this.SerialKey;
                this.passwordBak = this.Password;
                string retIsExist = this.DoWithWaiting(
                    () => this.anshinApi.IsExistUser(this.SerialKey, 4)
                );

                // Only this exact reply counts as an existing user. Any other reply, including
                // error replies, maps to 004, and no server code is passed through _DoRsltProc, so
                // this method never opens a dialog.
                if (retIsExist == @"OK|存在|S000")
                {
                    // ユーザ存在
                    szRet = @"001|正常終了";
                }
                else
                {
                    // ユーザ不在
                    szRet = @"004|利用者不在";
                }
            }
            catch (Exception e)
            {
                szRet = string.Format("999|異常終了|{0}", e.Message);
                return szRet;
            }

            return szRet;
        }

        /// <summary>
        /// クラウドストレージへの送信を取り消すメソッド
        /// </summary>
        /// <returns>
        /// サーバー側の戻り値を返却します。
        /// 失敗の場合、<br/>
        /// 999|異常終了|理由<br/>
        /// のように返却します。
        /// </returns>
        public string CancelSendFile()
        {
            // 返値の初期化
            string szRet = string.Empty;

            try
            {
                // リクエスト生成
                string tmpPass = ClAESEncrypt.EncryptString(this.Password, "YOUR_ENCRYPTION_KEY");
                // The server reply is returned as is, without _DoRsltProc, so the caller sees the
                // raw server format and no login or registration dialog appears.
                szRet = this.DoWithWaiting(
                    () => this.anshinApi.CancelSendFile(this.SerialKey, tmpPass, this.SCloudID, this.ProductInfo, this.FileName)
                );

            }
            catch (Exception e)
            {
                szRet = string.Format("999|異常終了|{0}", e.Message);
                return szRet;
            }

            return szRet;
        }

        /// <summary>
        /// クラウドストレージのファイルリストを取得するメソッド
        /// </summary>
        /// <returns>
        /// 成功コード|成功メッセージ<br/>
        /// 001|正常終了<br/>
        /// のように返却します。<br/>
        /// 失敗コード|エラー詳細|理由<br/>
        /// のように返却します。
        /// </returns>
        public string GetFileList()
        {
            // The cached list is emptied first, so a failed or empty request leaves GetListCount
            // at 0 rather than showing stale entries.
            this.files.Clear();

            // 返値の初期化
            string szFileList = string.Empty;
            string szRet = string.Empty;
            bool doNext = false;
            do
            {
                try
                {
                    // リクエスト生成
                    string tmpPass = ClAESEncrypt.EncryptString(this.Password, "YOUR_ENCRYPTION_KEY");
                    szRet = this.DoWithWaiting(
                        () => this.anshinApi.GetFileList(this.SerialKey, tmpPass, this.SCloudID, this.ProductInfo, out szFileList)
                    );

                }
                catch (Exception e)
                {
                    szRet = string.Format("999|異常終了|{0}", e.Message);
                    return szRet;
                }
                // A reply whose third field starts with "M007:" is treated as an empty list and
                // reported as success. It is checked here because the M007 branch in _DoRsltProc
                // matches only the bare field "M007".
                if (szRet.StartsWith("NG|取得|M007:"))
                {
                    return "001|正常終了";
                }
                // エラーメッセージ分割
                string errMsg = szRet;
                // Same retry rule as Authenticate: the loop repeats only after a dialog has
                // replaced the credentials.
                doNext = this._DoRsltProc(errMsg, out szRet);
            } while(!doNext);

            // 受け取ったファイル一覧を変換する
            List<CloudFileDataStruct> tempList = new List<CloudFileDataStruct>();

            // szFileList is parsed only after a reply that _DoRsltProc accepted; it is expected to
            // be a JSON array of objects with FileName, FilePath and FileDateTime.
            Newtonsoft.Json.Linq.JArray Cloud_List = Newtonsoft.Json.Linq.JArray.Parse(szFileList);

            // A fixed en-US culture makes the parsing of FileDateTime independent of the user's
            // regional settings.
            CultureInfo ci = new CultureInfo("en-US");

            foreach (Newtonsoft.Json.Linq.JToken jobj in Cloud_List)
            {
                Newtonsoft.Json.Linq.JObject item = (Newtonsoft.Json.Linq.JObject)jobj;
                // A missing or unparsable FileDateTime makes DateTime.Parse throw here, outside
                // any try block, so the exception reaches the caller.
                DateTime dt = DateTime.Parse(item.GetStringValue("FileDateTime"), ci);
                // Converts the timestamp into the same yyyyMMdd and hhmmss numeric forms that the
                // FileDate and FileTime properties use; for example a time of 14:05:09 becomes
                // 14*10000 + 5*100 + 9 = 140509.
                CloudFileDataStruct tempfile = new CloudFileDataStruct()
                {
                    FileName        = item.GetStringValue("FileName"),
                    FilePath        = item.GetStringValue("FilePath"),
                    FileDate        = dt.Year * 10000 + dt.Month * 100 + dt.Day,
                    FileTime        = dt.Hour * 10000 + dt.Minute * 100 + dt.Second
                };
                tempList.Add(tempfile);
            }

            // Newest first: because the date is encoded as yyyyMMdd and the time as hhmmss,
            // numeric descending order on date and then time matches chronological order.
            var s_list = tempList
                .OrderByDescending(x => x.FileDate)
                .ThenByDescending(x => x.FileTime)
            ;
            // The sorted entries are appended to the field emptied at the start, so index 0 in
            // GetOneFileData is the most recent file.
            files.AddRange(s_list);

            return szRet;
        }

        public string GetFileListCount()
        {
            // Reset first, so an early return or a failed request leaves the count at 0.
            this.fileListCount = 0;

            // 返値の初期化
            string szRet = string.Empty;
            bool doNext = false;
            do
            {
                try
                {
                    // リクエスト生成
                    string tmpPass = ClAESEncrypt.EncryptString(this.Password, "YOUR_ENCRYPTION_KEY");
                    szRet = this.DoWithWaiting(
                        () => this.anshinApi.GetFileListCount(this.SerialKey, tmpPass, this.SCloudID, this.ProductInfo, out this.fileListCount)
                    );
                }
                catch (Exception e)
                {
                    szRet = string.Format("999|異常終了|{0}", e.Message);
                    return szRet;
                }

                // An M007-prefixed reply is treated as "no files" with result 001, and
                // fileListCount stays 0.
                if (szRet.StartsWith("NG|取得|M007:"))
                {
                    return "001|正常終了";
                }

                // エラーメッセージ分割
                string errMsg = szRet;
                doNext = this._DoRsltProc(errMsg, out szRet);
            } while (!doNext);

            return szRet;
        }

        /// <summary>
        /// クラウドストレージから取得できるデータ一覧の行数を返します。
        /// </summary>
        /// <returns>クラウドストレージから取得できるデータ一覧の行数</returns>
        public int GetListCount()
        {
            // Reflects the entries from the last successful GetFileList call, or 0 before any
            // call.
            return this.files.Count;
        }

        /// <summary>
        /// クラウドストレージのデータ一覧の指定行の値を返します。
        /// </summary>
        /// <param name="index">取り出したいデータ一覧の行数</param>
        /// <returns>クラウドストレージのデータ一覧の指定行の値</returns>
        public CloudFileDataStruct GetOneFileData(int index)
        {
            // An out-of-range index returns a new, default-initialised entry instead of throwing,
            // so callers cannot tell an empty entry from a real one by the return value alone.
            if (index >= 0 && index < this.files.Count)
            {
                return this.files[index];
            }

            return new CloudFileDataStruct();
        }

        /// <summary>
        /// クラウドストレージに保存済みのファイルを削除するメソッド
        /// </summary>
        /// <returns>
        /// 成功コード|成功メッセージ<br/>
        /// のように返却します。<br/>
        /// ※「|」パイプ記号で、左から<br/>
        /// 001|正常終了<br/>
        /// 失敗コード|エラー詳細|理由<br/>
        /// のように返却します。
        /// </returns>
        public string DelFile()
        {
            // 返値の初期化
            string szRet = "";
            // Holds the raw server reply before _DoRsltProc maps it into szRet.
            string szMsg = "";

            // リクエスト生成
            string tmpPass = ClAESEncrypt.EncryptString(this.Password, "YOUR_ENCRYPTION_KEY");
            try
            {
                szMsg = this.DoWithWaiting(
                    () => this.anshinApi.DeleteFile(this.SerialKey, tmpPass, this.SCloudID, this.ProductInfo, this.FileName)
                );

                // エラーメッセージ分割
                string errMsg = szMsg;
                // Called once with no retry loop; after a login or registration dialog the
                // deletion is not repeated, and only the mapped result string is returned.
                this._DoRsltProc(errMsg, out szRet);
            }
            catch (Exception e)
            {
                szRet = string.Format("999|異常終了|{0}", e.Message);
                return szRet;
            }

            return szRet;
        }

        /// <summary>
        /// 同名データの存在確認を行うメソッド
        /// </summary>
        /// <returns>
        /// 成功コード|成功メッセージ<br/>
        /// 001|正常終了<br/>
        /// のように返却します。<br/>
        /// 失敗コード|エラー詳細|理由<br/>
        /// のように返却します。<br/>
        /// 同名データの数はGetSameFileCount()で取得します。
        /// </returns>
        public string CheckFileExist()
        {
            // Reset first, so any failure or a "not found" answer leaves GetSameFileCount at 0.
            this.sameFileCount = 0;

            // 返値の初期化
            string szRet = string.Empty;
            string RetExist = string.Empty;
            string szMsg = string.Empty;

            // リクエスト生成
            string tmpPass = ClAESEncrypt.EncryptString(this.Password, "YOUR_ENCRYPTION_KEY");
            try
            {
                // RetExist receives the server's existence flag as text through the closure.
                szMsg = this.DoWithWaiting(
                    () => this.anshinApi.CheckFileExist(this.SerialKey, tmpPass, this.SCloudID, this.ProductInfo, this.FileName, out RetExist)
                );
            }
            catch (Exception e)
            {
                szRet = string.Format("999|異常終了|{0}", e.Message);
                return szRet;
            }

            // エラーメッセージ分割
            string errMsg = szMsg;
            // The flag is read only when _DoRsltProc reports that processing is finished; a retry
            // request is not issued here.
            bool doNext = this._DoRsltProc(errMsg, out szRet);
            if (doNext)
            {
                bool Exist;
                // bool.TryParse accepts "True" or "true" in any letter case; any other text leaves
                // Exist false, so the count stays 0.
                bool.TryParse(RetExist, out Exist);
                if (Exist == true)
                {
                    // The count is at most 1; the server flag only says whether a file with the
                    // same name exists.
                    this.sameFileCount = 1;
                }
            }

            return szRet;
        }

        /// <summary>
        /// クラウドストレージから取得するメソッド
        /// </summary>
        /// <returns>
        /// 成功コード|成功メッセージ<br/>
        /// のように返却します。<br/>
        /// ※「|」パイプ記号で、左から<br/>
        /// 001|正常終了<br/>
        /// 失敗コード|エラー詳細|理由<br/>
        /// のように返却します。
        /// </returns>
        public string GetFile()
        {
            // 返値の初期化
            byte[] retByteFile = null;
            string szRet = string.Empty;
            string szMsg = string.Empty;
            bool doNext;

            // Retries the download only after a dialog in _DoRsltProc has replaced the
            // credentials.
            do
            {
                // Cleared on every pass so a reply from an earlier attempt is never mapped again.
                szMsg = string.Empty;
                doNext = false;
                try
                {
                    // リクエスト生成
                    string tmpPass = ClAESEncrypt.EncryptString(this.Password, "YOUR_ENCRYPTION_KEY");
                    // The file bytes come back through retByteFile, filled by the API's out
                    // argument inside the progress worker.
                    szRet = this.DoWithProgress(
                        () => this.anshinApi.GetFile(
                            this.SerialKey, tmpPass, this.SCloudID, this.ProductInfo, this.FileName, out retByteFile
                        ),
                        Resources.ProgressExplainReceive
                    );
                }
                catch (Exception e)
                {
                    szRet = string.Format("999|異常終了|{0}", e.Message);
                    return szRet;
                }

                // エラーメッセージ分割
                szMsg = szRet;
                // On success szRet becomes the mapped result, such as 001, which is returned after
                // the file is saved.
                doNext = this._DoRsltProc(szMsg, out szRet);
            } while (!doNext);

            // 受け取ったアーカイブファイルを保存する
			try {
                // FileMode.Create overwrites an existing file at ToFilePath; write failures are
                // turned into code 999 below.
                using (FileStream wFileStream = new FileStream(this.ToFilePath, FileMode.Create, FileAccess.Write))
                {
                    wFileStream.Write(retByteFile, 0, retByteFile.Length);
                    wFileStream.Close();
                }
            }catch (Exception e) {
                szRet = string.Format("999|異常終了|{0}", e.Message);
                return szRet;
            }

            // Returns the result mapped by _DoRsltProc in the last loop pass.
            return szRet;
        }

        /// <summary>
        /// 同名のファイルの数を取得します。
        /// </summary>
        /// <returns> 同名のファイルの数</returns>
        /// <remarks>
        /// この値はCheckFileExist()を呼んだ後にしか正しい値とはなりません。
        /// </remarks>
        public int GetSameFileCount()
        {
            return this.sameFileCount;
        }
        #region メッセージボックス

        /// <summary>
        /// 設定情報を読込むメソッド
        /// </summary>
        /// <param name="settingFilePath">設定ファイルのパス</param>
        /// <returns>設定情報の読込の結果</returns>
        public string LoadSettings(string settingFilePath)
        {
            // _ReadDatFile returns false only for an empty path; I/O or deserialisation exceptions
            // are not caught here and reach the caller.
            bool doNext = this._ReadDatFile(settingFilePath);
            if (!doNext)
            {
                return "999|異常終了";
            }

            return "001|正常終了";
        }

        /// <summary>
        /// 設定情報を保存するメソッド
        /// </summary>
        /// <param name="settingFilePath">設定ファイルのパス</param>
        /// <returns>設定情報の保存の結果</returns>
        public string SaveSettings(string settingFilePath)
        {
            // Like LoadSettings, only an empty path gives 999; exceptions from writing the file
            // propagate.
            bool doNext = this._WriteDatFile(settingFilePath);
            if (!doNext)
            {
                return "999|異常終了";
            }

            return "001|正常終了";
        }

        /// <summary>
        /// 利用宣言書を表示するメソッド
        /// </summary>
        public void DisplayLicenseForm()
        {
            // The agreement form is skipped entirely once IsScreenDisplay is true, whether that
            // flag was set by the caller or by an earlier run of this method.
            if (!this.IsScreenDisplay)
            {
                // Asks the server whether the serial key is registered; this call shows no dialog
                // because IsExistUser does not use _DoRsltProc.
                string existUser = this.IsExistUser();

                WindowHandle hWnd = new WindowHandle((IntPtr)this.ParentWnd);
                LicenseForm licenseForm         = new LicenseForm();
                // Any result other than 001, including 004 and 999 errors, makes the form treat
                // the user as new.
                licenseForm.ForNewUser          = existUser != "001|正常終了";
                licenseForm.RevisionDate        = this.RevisionDate;
                licenseForm.RevisionDateSvc     = this.RevisionDateSvc;
                licenseForm.ScreenDisplay       = this.IsScreenDisplay;
                licenseForm.ShouldConfirm       = this.ShouldConfirm;
                licenseForm.ShowDialog(hWnd);

                // Usage is granted only when the dialog closes with OK.
                this.CanUseSadb = (licenseForm.DialogResult == DialogResult.OK);
                // Copies back the display state chosen in the form, so a later call can skip the
                // form.
                this.IsScreenDisplay = licenseForm.ScreenDisplay;
                // A new user who accepted must also complete registration; cancelling the
                // registration form withdraws the usage right.
                if (this.CanUseSadb && licenseForm.ForNewUser)
                {
                    this.CanUseSadb = this._AddUser();
                }
                if (this.CanUseSadb)
                {
                    try
                    {
                        // Sends the agreement to the server; the second argument is true for an
                        // existing user, and the version text is RevisionVer and RevisionDate
                        // joined by one space.
                        this.anshinApi.Agree(this.SerialKey, ! licenseForm.ForNewUser, this.RevisionVer + " " + this.RevisionDate);
                    }
                    catch(Exception)
                    {
                        // システム中断不可・以下画面遷移メソッドのためなし
                    }
                }
            }
        }

        #endregion

        #region バイナリファイルの処理


        /// <summary>
        /// 設定情報を読み込むメソッド
        /// </summary>
        /// <param name="szFilePath">設定情報を保存したファイルのパス</param>
        /// <returns>設定情報を読取れたかどうか</returns>
        private bool _ReadDatFile(string szFilePath)
        {
            // 引数チェック
            if (string.IsNullOrEmpty(szFilePath))
            {
                // An empty path is the only case reported as false; all other failures surface as
                // exceptions.
                return false;
            }

            // SadbSettings構造体の中には、シリアルナンバーと
            // クラウドID・必要であれば会社名を保存しておく。

            if (!File.Exists(szFilePath))
            {
                // When no settings file exists yet, a default one with SaveToSadb on is written
                // and then read back below, so a first run always starts from a file.
                var nv           = new SadbSettings();
                nv.SaveToSadb    = true;
                this._SaveBinary<SadbSettings>(szFilePath, nv);
            }

            // バイナリで読込
            var b       = this._LoadBinary<SadbSettings>(szFilePath);
            // Every stored field is copied into the properties; this mapping must stay in step
            // with _WriteDatFile.
            this.SerialKey      = b.SerialKey;
            this.Password       = b.Password;
            this.SaveToSadb     = b.SaveToSadb;
            this.ShowSadbLogin  = b.ShowSadbLogin;
            this.ShowBackup     = b.ShowBackup;
            this.IsUserLoggedIn = b.IsUserLoggedIn;
            this.SCloudID       = b.SCloudID;
            // The stored IsDispLisence flag restores CanUseSadb, so an agreement given earlier
            // survives a restart.
            this.CanUseSadb     = b.IsDispLisence;

            if (! string.IsNullOrEmpty(b.Password))
            {
                // PasswordEncrypt is recomputed only when a password is stored; otherwise it keeps
                // its current value.
                this.PasswordEncrypt = HttpUtility.UrlEncode(
                    ClAESEncrypt.EncryptString(b.Password, "YOUR_ENCRYPTION_KEY")
                );
            }

            return true;
        }

        /// <summary>
        /// 設定情報を書き込むメソッド
        /// </summary>
        /// <param name="szFilePath">設定情報を保存するファイルのパス</param>
        /// <returns>設定情報を書き込めたかどうか</returns>
        private bool _WriteDatFile(string szFilePath)
        {
            // 引数チェック
            if (string.IsNullOrEmpty(szFilePath))
            {
                return false;
            }

            // SadbSettings構造体を生成
            var b = new SadbSettings();
            b.SerialKey = this.SerialKey;
            b.Password = this.Password;
            b.SaveToSadb = this.SaveToSadb;
            b.ShowSadbLogin = this.ShowSadbLogin;
            b.ShowBackup = this.ShowBackup;
            b.IsUserLoggedIn = this.IsUserLoggedIn;
            b.SCloudID = this.SCloudID;
            b.IsDispLisence = this.CanUseSadb;

            // バイナリで書込
            this._SaveBinary<SadbSettings>(szFilePath, b);

            if (! string.IsNullOrEmpty(b.Password))
            {
                // Keeps PasswordEncrypt consistent with the password just saved.
                this.PasswordEncrypt = HttpUtility.UrlEncode(
                    ClAESEncrypt.EncryptString(b.Password, "YOUR_ENCRYPTION_KEY")
                );
            }

            return true;
        }
        

        /// <summary>
        /// バイナリファイルを読取るメソッド。
        /// </summary>
        /// <typeparam name="T">構造体オブジェクト</typeparam>
        /// <param name="fpath">バイナリファイルのファイルパス</param>
        /// <returns>読取ったデータから表現するインスタンス</returns>
        private T _LoadBinary<T>(string fpath)
        {
            using (FileStream binary = new FileStream(fpath, FileMode.Open, FileAccess.Read))
            {
                // 直列化されたファイルからデータを構成します。
                // 読み込める型はTのみに制限します。
                BinaryFormatter bf = new BinaryFormatter();
                // The binder rejects every type except T, so a file containing another type makes
                // Deserialize throw SerializationException instead of returning it.
                bf.Binder = new AllowedTypeBinder(typeof(T));
                T xml = (T)bf.Deserialize(binary);

                return xml;
            }
        }
        
        /// <summary>
        /// オブジェクトをファイルに書き込むメソッド
        /// </summary>
        /// <typeparam name="T">構造体オブジェクト</typeparam>
        /// <param name="fpath">バイナリファイルのファイルパス</param>
        /// <param name="target">書込むインスタンス</param>
        private void _SaveBinary<T>(string fpath, T target)
        {
            // FileMode.Create truncates an existing file, so the new contents fully replace the
            // previous settings.
            using (FileStream binary = new FileStream(fpath, FileMode.Create, FileAccess.Write))
            {
                BinaryFormatter bf      = new BinaryFormatter();

                // targetの情報を直列化してbinaryに書込む
                bf.Serialize(binary, target);   
            }
        }

        /// <summary>
        /// 指定した型以外の復元を許可しないバインダー
        /// </summary>
        private sealed class AllowedTypeBinder : SerializationBinder
        {
            /// <summary>
            /// The only type this binder lets the deserialiser create.
            /// </summary>
            private readonly Type allowedType;

            public AllowedTypeBinder(Type allowedType)
            {
                this.allowedType = allowedType;
            }

            /// <summary>
            /// Both the full type name and the simple assembly name must match. Because only
            /// AssemblyName.Name is compared, a stream recorded with another version of the same
            /// assembly still binds to the allowed type.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == this.allowedType.FullName &&
                    new AssemblyName(assemblyName).Name == this.allowedType.Assembly.GetName().Name)
                {
                    return this.allowedType;
                }
                throw new SerializationException("許可されていない型です: " + typeName);
            }
        }

        #endregion

        #region フォーム表示

        /// <summary>
        /// 専用のフォームを使ってユーザー登録機能を実装したメソッド
        /// </summary>
        /// <returns>ユーザー登録に成功したかどうか</returns>
        private bool _AddUser()
        {
            // ParentWnd becomes the dialog owner; a value of 0 gives IntPtr.Zero.
            WindowHandle hWnd = new WindowHandle((IntPtr)this.ParentWnd);

            var form        = new AddUserForm();
            form.SerialKey  = this.SerialKey;
            // Both password fields start empty, so the user must always type a new password when
            // registering.
            form.Password1  = string.Empty;
            form.Password2  = string.Empty;
            form.SCloudID   = this.SCloudID;
            DialogResult dr = form.ShowDialog(hWnd);

            if (dr != DialogResult.OK)
            {
                return false;
            }
            // The form's values are copied back only on OK; a cancelled registration leaves the
            // credentials and cloud ID unchanged.
            this.SerialKey      = form.SerialKey;
            this.Password       = form.Password1;
            this.SCloudID       = form.SCloudID;
            return true;
        }

        /// <summary>
        /// 専用のフォームを使ってログイン機能を実装したメソッド
        /// </summary>
        /// <param name="bUseNowSerialLey">すでにある情報を使用するかどうか</param>
        /// <returns>ログインに成功したかどうか</returns>
        private bool _Login(bool bUseNowSerialLey = true)
        {
            WindowHandle hWnd = new WindowHandle((IntPtr)this.ParentWnd);

            LoginForm form  = new LoginForm();
            // When bUseNowSerialLey is false the serial field starts empty; Authenticate and the
            // "No" answer in _DoRsltProc use this to let the user log in as someone else.
            form.SerialKey  = bUseNowSerialLey? this.SerialKey: string.Empty;
            // OtherSerial is true only when no serial key is stored yet.
            form.OtherSerial= string.IsNullOrEmpty(this.SerialKey);
            form.Password   = string.Empty;
            form.SCloudID   = this.SCloudID;
            DialogResult dr = form.ShowDialog(hWnd);

            if (dr != DialogResult.OK)
            {
                return false;
            }
            // Credentials and the cloud ID are replaced only after OK, so a cancelled login keeps
            // the previous values.
            this.SerialKey      = form.SerialKey;
            this.Password       = form.Password;
            this.SCloudID       = form.SCloudID;

            // The user chose registration from the login form; cancelling registration there
            // counts as a failed login.
            if (form.AddUser)
            {
                bool doNext = this._AddUser();
                if (!doNext)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region 返値動作

        /// <summary>
        /// サーバー応答振分メソッド
        /// </summary>
        /// <param name="szErrMsg">サーバー側の戻り値</param>
        /// <param name="strRet">呼び出し元へ返す処理結果</param>
        /// <param name="sMsg">認証成功時に表示する利用者確認メッセージ</param>
        /// <returns>
        /// true：処理を終了します。
        /// false：再度リクエストを行う必要があります。
        /// </returns>
        private bool _DoRsltProc(string szErrMsg, out string strRet, string sMsg = "")
        {
            // 返値の初期化
            bool doNext     = false;    // falseをセットしている所は、再認証
            // Auth_Mode is read and reset to 0 on every call, so the user-confirmation dialog can
            // appear at most once per time the caller sets Auth_Mode to 1.
            int auth_mode   = this.Auth_Mode;
            this.Auth_Mode  = 0;
            // Default result; branches that start a retry (S001, S002 after a successful dialog)
            // leave it as 001.
            strRet          = @"001|正常終了";
            WindowHandle hWnd = new WindowHandle((IntPtr)this.ParentWnd);

            // エラーメッセージ分割
            string[] arrErrMsg = szErrMsg.Split('|');
            // The third field may carry a code and a message separated by a colon, for example
            // "S010:text" gives "S010" and "text".
            string[] arrErrMsgM = (arrErrMsg.Length > 2) ? arrErrMsg[2].Split(':') : null;
            
            // 想定外（規定に引っかからない）のエラー値エラー
            if (arrErrMsg.Length != 3)
            {
                // Any reply without exactly three fields gives a 999 result and false, which makes
                // the looping callers send the request again.
                strRet = strRet = string.Format("999|異常終了|{0}", arrErrMsg);
                return false;
            }

            // The OK branch always returns true, so an OK reply never causes a retry.
            if (arrErrMsg[0] == @"OK")
            {
                // OKの場合
                // ①ユーザー存在
                if (arrErrMsg[2] == @"S000")
                {
                    // ユーザー存在
                    doNext = this._CheckChangeUserInfo();
                    // doNext only chooses between 003, when the credentials differ from the
                    // snapshot, and 001.
                    strRet = doNext? "003|利用者情報変更" : "001|正常終了";
                    if (auth_mode == 1 && sMsg != "")
                    {
                        // Button2 is the default, so pressing Enter selects "No" and opens the
                        // login dialog.
                        DialogResult dialogRes = MessageBox.Show(hWnd, sMsg,
                            "ソリマチ安心データバンク",
                            MessageBoxButtons.YesNoCancel,
                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                        if (dialogRes == DialogResult.No)
                        {
                            // After a successful login the new credentials take effect for later
                            // calls; this call still returns true with the result already set.
                            doNext = this._Login(false);
                            if (!doNext)
                            {
                                strRet = "002|処理中断"; // ログイン画面でキャンセルされた場合
                            }
                        }
                        else if (dialogRes == DialogResult.Cancel)
                        {
                            strRet = "002|処理中断"; // [キャンセル]ボタンで中断
                        }
                    }
                }
                else
                {
                    // それ以外
                    strRet = string.Format("999|異常終了|{0}", arrErrMsgM[1]);
                }
                return true;
            }
            else if (arrErrMsg[0] == @"NG")
            {
                // NGの場合
                // ②シリアルチェックエラー
                if (arrErrMsg[2] == @"S001" || arrErrMsg[2] == @"S001SC")
                {
                    // ユーザー未登録（登録後は再認証）
                    bool added = this._AddUser();
                    if (!added)
                    {
                        strRet = string.Format("002|処理中断"); // ログイン画面のキャンセルと同様
                        doNext = true;
                    }
                }
                // ③パスワードチェックエラー
                else if (arrErrMsg[2] == @"S002")
                {
                    // パスワード確認（ログイン後は再認証）
                    bool loggedIn = this._Login();
                    if (!loggedIn)
                    {
                        strRet = string.Format("002|処理中断"); // ログイン画面のキャンセルと同様
                        doNext = true;
                    }
                }
                // ④アカウントロックエラー
                else if (arrErrMsg[2] == @"S008SC")
                {
                    // ユーザー未登録
                    if (!this._AddUser())
                    {
                        strRet = @"002|処理中断"; // ログイン画面のキャンセルと同様
                    }
                    doNext = true;
                }
                // ⑤ロック解除要求エラー
                else if (arrErrMsg[2] == @"S009SC")
                {
                    // ロック解除要求（要問合せ）
                    MessageBox.Show(hWnd, "ログイン認証に失敗しました。\r\n"
                        + "恐れ入りますが、弊社お問合せ窓口までご連絡ください。",
                        @"ソリマチ安心データバンク",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning
                    );
                    // The user can only acknowledge the message, so processing always stops with
                    // 002.
                    strRet = @"002|処理中断"; // [OK]ボタンで中断
                    doNext = true;
                }
                // ⑥容量エラー
                else if (arrErrMsg[2] == @"S010" || (arrErrMsgM != null && arrErrMsgM.Length > 0 && arrErrMsgM[0] == @"S010"))
                {
                    // Matches the code either as a whole third field or as the code part before a
                    // colon.
                    MessageBox.Show(hWnd, "安心データバンクの容量が不足しているため、安心データバンクへ保存できません。\r\n"
                        + "データ復元(リストア)の「安心データバンク復元」機能を使って不要なバックアップデータを削除してください。",
                        "ソリマチ安心データバンク",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning
                    );
                    strRet = @"002|処理中断"; // [OK]ボタンで中断
                    doNext = true;
                }
                // ⑦支払い督促致者エラー
                else if (arrErrMsg[2] == @"S010SC")
                {
                    // 支払い督促致者
                    strRet = string.Format("002|処理中断|{0}", arrErrMsg[2]); // ログイン画面のキャンセルと同様
                    // The server code is kept as the third field so the caller can tell this stop
                    // apart from a plain cancellation.
                    doNext = true;
                }
                // ⑧退会処理エラー
                else if (arrErrMsg[2] == @"S011SC")
                {
                    // 退会処理致者
                    strRet = string.Format("002|処理中断|{0}", arrErrMsg[2]); // ログイン画面のキャンセルと同様
                    // Same as S010SC: stop with 002 and pass the code to the caller.
                    doNext = true;
                }
                // ⑨バックアップファイル不存在エラー
                else if (arrErrMsg[2] == @"M007")
                {
                    // バックアップファイル不存在
                    strRet = "100|取得対象ファイルが存在しない";
                    // Maps a missing file to 100 and stops; GetFileList and GetFileListCount catch
                    // the colon form before reaching here.
                    doNext = true;
                }
                // ⑩上記に当てはまらないエラーエラー
                else
                {
                    // A "code:message" third field supplies its message as the reason; anything
                    // else gets a fixed generic message.
                    if (arrErrMsgM != null && arrErrMsgM.Length == 2)
                    {
                        strRet = string.Format("999|異常終了|{0}", arrErrMsgM[1]);
                    }
                    else
                    {
                        // 何も分からないエラーに対して
                        strRet = string.Format("999|異常終了|{0}", "アプリケーションエラーが発生しました。\r\nしばらく経ってから再度実行してください。");
                    }
                    doNext = true;
                }
            }
            // A three-field reply whose status is neither OK nor NG falls through with false and
            // 001, so looping callers send the request again.
            return doNext;
        }

        /// <summary>
        /// 初期値と現在値の比較をする処理
        /// </summary>
        /// <returns>比較結果</returns>
        private bool _CheckChangeUserInfo()
        {
            // True when SerialKey or Password differs from the snapshot taken by the last
            // Authenticate or IsExistUser call.
            bool changeUserInfo = 
                (this.serialKeyBak != this.SerialKey) ||
                (this.passwordBak != this.Password);
            return changeUserInfo;
        }
        #endregion

        public string GetAgree()
        {
            string szRet = string.Empty;

            // With no serial key the method returns an empty string without contacting the server,
            // so callers must treat "" as "not checked".
            if (string.IsNullOrEmpty(this.SerialKey))
            {
                return szRet;
            }

            try
            {
                // The server reply is returned unprocessed; only exceptions are converted, into
                // code 999 with their message.
                szRet = this.DoWithWaiting(
                    () => this.anshinApi.GetAgree(this.SerialKey)
                );
            }
            catch (Exception e)
            {
                szRet = string.Format("999|異常終了|{0}", e.Message);
                return szRet;
            }

            return szRet;
        }


   }
}
