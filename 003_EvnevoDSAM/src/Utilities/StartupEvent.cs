/*
 * Provides three helpers: generic JSON conversion through DataContractJsonSerializer over UTF-8
 * bytes, a file verifier and a one-instance TLS setup. The verifier runs AccCabUtil.exe from the
 * application base directory against a file, waits up to a configured timeout and maps the exit
 * code to a DsamResultCode with a message. It records its steps through LogMgr under the context's
 * product code. The TLS setup optionally sets the process-wide ServicePointManager protocols and
 * logs only when that step throws.
 */
using System;
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Mgrs;
using Evnevo.DSAM.Web;

namespace Evnevo.DSAM.Utilities
{
    internal static class JsonUtil
    {
        public static string SerializeToString<T>(T target)
        {
            // Decodes the UTF-8 bytes produced by SerializeToByteArray, so both methods yield the
            // same JSON text.
            return System.Text.Encoding.UTF8.GetString(SerializeToByteArray(target));
        }

        public static byte[] SerializeToByteArray<T>(T target)
        {
            // The serializer is built for the type argument T, so the data contract comes from T
            // as declared at the call site.
            var serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(T));
            using (var stream = new System.IO.MemoryStream())
            {
                serializer.WriteObject(stream, target);
                // ToArray copies the written bytes out before the using block disposes the stream.
                return stream.ToArray();
            }
        }

        public static T Deserialize<T>(string json)
        {
            // The overloads chain from string to UTF-8 bytes to a stream, and only the stream
            // overload actually reads.
            return Deserialize<T>(System.Text.Encoding.UTF8.GetBytes(json));
        }

        public static T Deserialize<T>(byte[] json)
        {
            using (var stream = new System.IO.MemoryStream(json))
            {
                return Deserialize<T>(stream);
            }
        }

        public static T Deserialize<T>(System.IO.Stream json)
        {
            var serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(T));
            // ReadObject returns object, so the result is cast to T.
            return (T)serializer.ReadObject(json);
        }
    }

    class VerifyUtil
    {
        /// <summary>
        /// The context is used only for its ProductCd when writing logs, and the ?. at the log call
        /// tolerates a null context.
        /// </summary>
        private DsamContext _ctx;

        public VerifyUtil(DsamContext srcCtx)
        {
            _ctx = srcCtx;
        }

        /// <summary>
        /// 終了コードをDSAMのコードとメッセージに変換する
        /// 参考：DEC.cbp
        ///　　　プロジェクト「AccCabUtil」　共通カスタム定義／プロパティ／Common preprocessor directives
        /// </summary>
        /// <param name="result"></param>
        /// <param name="exitCode"></param>
        private void ChangeDecompressVerifyResultToDsamResult(ref SimpleResult result, int exitCode)
        {
            // Codes 2 and 3 share VerifyErr3, and codes 5 and 6 share VerifyErr5. Code 11 and
            // every unlisted code, including the 8 used for a missing executable, fall to
            // VerifyErr1.
            switch (exitCode)
            {
                case 0: /* ACCERR_SUCCESSFUL */
                    result.ErrCode = DsamResultCode.Succeeded;
                    result.ErrMessage = string.Empty;
                    break;
                case 1:	/* ACCERR_EXPAND_ERROR  */
                    result.ErrCode = DsamResultCode.VerifyErr2;
                    result.ErrMessage = "検証処理の解凍過程でエラーが発生しました";
                    break;
                case 2:	/* ACCERR_NO_ARGUMENT   */
                case 3:	/* ACCERR_ILLEGAL_PARAM */
                    result.ErrCode = DsamResultCode.VerifyErr3;
                    result.ErrMessage = "検証処理にてパスを認識できませんでした";
                    break;
                case 4: /* ACCERR_CANT_DECRYPT  */
                    result.ErrCode = DsamResultCode.VerifyErr4;
                    result.ErrMessage = "検証処理にて復号化に失敗しました";
                    break;
                case 5:	/* ACCERR_RW_ERROR      */
                case 6:	/* ACCERR_UNEXPECTED    */
                    result.ErrCode = DsamResultCode.VerifyErr5;
                    result.ErrMessage = "検証処理のファイル操作中に予期せぬエラーが発生しました";
                    break;
                case 7:	/* ACCERR_BROKEN_CONTENT*/
                    result.ErrCode = DsamResultCode.VerifyErr6;
                    result.ErrMessage = "検証対象のファイル形式が不正です";
                    break;
                case 11: /* その他の例外 */
                default:
                    result.ErrCode = DsamResultCode.VerifyErr1;
                    result.ErrMessage = "検証処理でエラーが発生しました";
                    break;
            }
            // Only code 0 leaves the message empty, so every failure gets the code appended; exit
            // code 4 yields "検証処理にて復号化に失敗しました(4)。".
            if (result.ErrMessage != string.Empty)
            {
                result.ErrMessage = result.ErrMessage + "(" + exitCode.ToString() + ")。";
            }
        }

        /// <summary>
        /// 解凍チェック（検証）を実行する
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public SimpleResult ExecDecompressVerify(string filepath)
        {
            // The result starts as success, so the "ready" log entry records Succeeded before the
            // tool runs.
            SimpleResult result = new SimpleResult() { ErrCode = DsamResultCode.Succeeded, ErrMessage = string.Empty };
            // The process is created outside the try so the finally block can dispose it on every
            // path, even when it was never started.
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            var logDatas = new SafeList<LogMgr.stLogData>();

            try
            {
                string utilPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AccCabUtil.exe");
                // A missing executable is mapped through code 8, which lands in the default case
                // and produces VerifyErr1 with "(8)"; no process is started.
                if (System.IO.File.Exists(utilPath) == false) {
                    ChangeDecompressVerifyResultToDsamResult(ref result, (int)8); /* 独自エラーコードへ変換 */
                    logDatas.Add(new LogMgr.stLogData() { processTime = DateTime.Now, ErrorCode = result.ErrCode, ErrorMessage = result.ErrMessage });
                } else {
                    proc.StartInfo.FileName = utilPath;
                    // Passes /K and /B, then the quoted file path after /S and its containing
                    // directory after /D.
                    proc.StartInfo.Arguments = "/K /B /S\"" + filepath + "\" /D\"" + System.IO.Path.GetDirectoryName(filepath) + "\"";
                    logDatas.Add(new LogMgr.stLogData() { processTime = DateTime.Now, processURI = "AccCabUtil.exe is ready. Verify execute.", ErrorCode = result.ErrCode });
                    proc.Start();
                    // WaitForExit with a timeout returns false if the tool is still running; it is
                    // then killed and awaited without limit so that ExitCode can be read.
                    if (proc.WaitForExit(ConfigHelper.Default.DecompressVerifyTimeout) == false)
                    {
                        proc.Kill();
                        proc.WaitForExit();
                    }
                    ChangeDecompressVerifyResultToDsamResult(ref result, proc.ExitCode);
                    logDatas.Add(new LogMgr.stLogData() { processTime = DateTime.Now, processURI = "Verify finished.", ErrorCode = result.ErrCode });
                }
            }
            catch (Exception ex)
            {
                // Any exception, from starting the process or reading its exit code, is rethrown
                // as a DsamException carrying only the original message.
                throw new DsamException("解凍検証処理にて例外が発生しました。\n" + ex.Message);
            }
            finally
            {
                // Logs are written on every path, including after an exception, with whatever
                // entries were collected up to that point.
                LogMgr logger = new LogMgr();
                logger.WriteLog(_ctx?.ProductCd, logDatas);
                proc.Dispose();
            }
            return result;
        }

        public SimpleResult MakeDecompessVerifyFilePath(string srcpath, out string dstpath)
        {
            dstpath = "";
            SimpleResult result = new SimpleResult()
            {
                ErrCode = DsamResultCode.Succeeded,
                ErrMessage = string.Empty,
            };
            // srcpath must contain a directory separator; otherwise indx is -1 and Substring
            // throws.
            int indx = srcpath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            string strWork = srcpath.Substring(0, indx);

            // For example, "C:\work\a.cab" gives "C:\work\CMPVRY001.tmp", and the result is always
            // Succeeded.
            dstpath = strWork + System.IO.Path.DirectorySeparatorChar + "CMPVRY001.tmp";
            return result;
        }

    }

    /// <summary>
    /// HTTPマネージャに紐づくサービスポイント設定
    /// </summary>
    sealed class ServicePointManagerConfig
    {
        /// <summary>
        /// The instance is created lazily by Inst and then shared for the rest of the process.
        /// </summary>
        private static ServicePointManagerConfig _inst = null;

        /// <summary>
        /// The caller sets this before Setup so that any error log is filed under the right
        /// product; it defaults to empty.
        /// </summary>
        public string ProductCd { set; get; }

        private ServicePointManagerConfig()
        {
            _inst = null;
            ProductCd = "";
        }

        static public ServicePointManagerConfig Inst()
        {
            if (_inst == null)
            {
                _inst = new ServicePointManagerConfig();
            }
            return _inst;
        }

        public void Setup()
        {
            var logDatas = new SafeList<LogMgr.stLogData>();

            try
            {
                // The protocols are changed only when the config flag is true, and the assignment
                // replaces the whole protocol set rather than adding to it.
                if (ConfigHelper.Default.EnableOverTLS1 == true)
                {
                    // TSL1.1及びTSL1.2を有効にする
                    // 既定でも利用できる環境は多そうだが、明示的に指定しておく
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                }
            }
            catch (Exception ex)
            {
                logDatas.Add(new LogMgr.stLogData() { processTime = DateTime.Now, ErrorMessage = ex.Message, ErrorMethod = "ServicePointManagerConfig.Setup" });
            }
            finally
            {
                // A log is written only if the protocol assignment threw.
                if (0 < logDatas.Count)
                {
                    LogMgr logger = new LogMgr();
                    logger.WriteLog(ProductCd, logDatas);
                }
            }
        }

    }


}
