/*
 * Translates an FSS call result into an FssResultCode by checking, in order, a manually set error
 * code, the HTTP status offset by 30000 and the internal error code offset by 20000, before
 * falling back to success or generic failure. Helpers parse codes from strings, cast them to int
 * and copy file-list entries into FssFileInfo objects. Any exception during evaluation becomes
 * eEvalResultExceptionOccurred.
 */
using Evnevo.DSAM.ComDef.FileShareService;
using Evnevo.DSAM.Constants.FileShareService;
using Evnevo.DSAM.Web.FileShareService;
using System;
using System.Linq;

namespace Evnevo.DSAM.Extensions {
    /// <summary>
    /// FSS結果コード拡張
    /// </summary>
    internal static class FssResultCodeExtensions {
        #region "public method"
        /// <summary>
        /// FSS実行結果 => FSS結果コード
        /// </summary>
        /// <param name="source">FSS実行結果</param>
        /// <param name="bStatsOnly">True:StatusCodeのみをみて判断、 False:ErrCodeを含めて評価</param>
        /// <returns>FSS結果コード</returns>
        public static FssResultCode ToFssResultCode(this FssRestReturn source, bool bStatsOnly = false) {
            FssResultCode ret;

            int intVal;

            try {
                // A hand-set error code is used as the result code itself, with no offset, and the
                // status code is ignored; an undefined value gives eEvalResultExceptionOccurred.
                if (source.ErrorCodeUpdateManualy) {
                    if (Enum.IsDefined(typeof(FssResultCode), source.ErrCode)) {
                        intVal = source.ErrCode;
                        ret = ToFssResultCode(intVal.ToString());
                    } else {
                        ret = FssResultCode.eEvalResultExceptionOccurred;
                    }
                    
                } else {
                    
                    intVal = 0;
                    // ①まずFSS本体のHTTPステータスで判定
                    intVal = source.StatusCode + 30000;
                    if (Enum.IsDefined(typeof(FssResultCode), intVal)) {
                        ret = ToFssResultCode(intVal.ToString());
                        
                    } else {
                        // ②ステータスコード以外のチェックなら終了
                        if (bStatsOnly) {
                            if (200 <= source.StatusCode && source.StatusCode < 300) {
                                ret = FssResultCode.sSucceeded;
                            } else {
                                ret = FssResultCode.eHttpProtocolError;
                            }

                        } else {
                            // ③FSS本体でエラーがない場合、FSSサービスクラスの内部エラーをFSSResultCodeに変換
                            intVal = source.ErrCode + 20000;
                            if (Enum.IsDefined(typeof(FssResultCode), intVal)) {
                                ret = ToFssResultCode(intVal.ToString());
                                
                            } else {
                                if (source.ErrCode == 0) {
                                    ret = FssResultCode.sSucceeded;
                                } else {
                                    ret = FssResultCode.eFailed;
                                }

                            }
                        }

                    }
                }

            } catch {
                ret = FssResultCode.eEvalResultExceptionOccurred;
            }

            return ret;
        }

        /// <summary>
        /// 文字列 => FSS結果コード
        /// </summary>
        /// <param name="source">文字列</param>
        /// <returns>FSS結果コード</returns>
        public static FssResultCode ToFssResultCode(this string source) {
            // Accepts member names or numeric strings; null, empty or unparsable text gives
            // eFailed. Numeric strings are not checked against defined members.
            try {
                return (FssResultCode)Enum.Parse(typeof(FssResultCode), source);
            }
            catch {
                return FssResultCode.eFailed;
            }
        }

        /// <summary>
        /// FSS結果コード => int
        /// </summary>
        /// <param name="source">FSS結果コード</param>
        /// <returns>整数</returns>
        public static int ToInt(this FssResultCode source) {
            return (int)source;
        }

        /// <summary>
        /// ファイル一覧 返却データ => COM 用ファイル情報
        /// </summary>
        /// <param name="source">ファイル一覧 返却データ</param>
        /// <param name="fileInfos">ファイル情報</param>
        public static void ToFssFileInfoArray(this FssGetFileListData[] source, out FssFileInfo[] fileInfos) {
            // The output has the same length and order as source; a null source makes Select
            // throw.
            fileInfos = source.Select(d => new FssFileInfo {
                Id = d.Id,
                Name = d.Name,
                Memo = d.Memo,
                UpdateDate = d.UpdateDate,
                UpdateTime = d.UpdateTime
            }).ToArray();
        }
        #endregion
    }
}
