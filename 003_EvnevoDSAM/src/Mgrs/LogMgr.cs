/*
 * Appends batches of log entries to a text file on the desktop when logging is enabled in
 * configuration. The two WriteLog overloads behave the same; one takes entries whose code is a
 * DsamResultCode, the other entries whose code is an int. Each call loads a ConfigHelper and
 * returns early when OutLog is false. Otherwise it opens dsam_<productCd>.log for appending,
 * writes each entry and ends the batch with a blank line. Any exception, from config loading or
 * file access, is swallowed, so logging never fails the caller.
 */
using Evnevo.DSAM.Constants;
using System;
using System.Globalization;
using System.IO;

namespace Evnevo.DSAM.Mgrs
{
    class LogMgr
    {
        /// <summary>
        /// Log entry whose error code is a DsamResultCode. Success means no error details are
        /// written.
        /// </summary>
        public struct stLogData
        {
            public DateTime processTime;
            public string processURI;
            public string ErrorBody;
            public DsamResultCode ErrorCode;
            public string ErrorMessage;
            public string ErrorMethod;
        }

        /// <summary>
        /// Same layout as stLogData, but the code is a plain int and 0 means success.
        /// </summary>
        public struct stLogData2
        {
            public DateTime processTime;
            public string processURI;
            public string ErrorBody;
            public int ErrorCode;
            public string ErrorMessage;
            public string ErrorMethod;
        }
        /// <summary>
        /// ログ出力処理(ファイル)
        /// </summary>
        public void WriteLog(string productCd, SafeList<stLogData> logdatas)
        {
            try
            {
                ConfigHelper configHelper = new ConfigHelper();
                // The first argument is true only for product code MR1, and the second is always
                // 0.
                configHelper.Load(productCd == "MR1", 0);
                if (!configHelper.OutLog)
                {
                    return;
                }

                // The placeholder is filled after combining with the desktop path, so productCd
                // MR1 writes dsam_MR1.log on the desktop. true opens the file for appending.
                using (StreamWriter outFile = new StreamWriter(string.Format(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "dsam_{0}.log"), productCd), true))
                {
                    foreach (stLogData data in logdatas)
                    {
                        // Entries with an ErrorMethod are written as time plus method and the
                        // message, whatever their code. Other entries are written as time plus
                        // URI.
                        if (!string.IsNullOrEmpty(data.ErrorMethod))
                        {
                            outFile.WriteLine(data.processTime.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + " " + data.ErrorMethod);
                            outFile.WriteLine("■ErrorMessage : " + data.ErrorMessage);
                        }
                        else
                        {
                            outFile.WriteLine(data.processTime.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + " " + data.processURI);
                            // Error details follow only for non-success codes, and the message
                            // line only when it is non-empty.
                            if (data.ErrorCode != DsamResultCode.Success)
                            {
                                if (!string.IsNullOrEmpty(data.ErrorMessage))
                                {
                                    outFile.WriteLine("■ErrorMessage : " + data.ErrorMessage);
                                }
                                outFile.WriteLine("■ErrorCode : " + data.ErrorCode.ToString());
                                outFile.WriteLine("■ErrorBody : " + data.ErrorBody);
                            }
                        }
                    }

                    // A blank line separates this batch from the next one appended.
                    outFile.WriteLine("");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// ログ出力処理(ファイル)
        /// </summary>
        public void WriteLog(string productCd, SafeList<stLogData2> logdatas)
        {
            try
            {
                ConfigHelper configHelper = new ConfigHelper();
                configHelper.Load(productCd == "MR1", 0);
                if (!configHelper.OutLog)
                {
                    return;
                }

                using (StreamWriter outFile = new StreamWriter(string.Format(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "dsam_{0}.log"), productCd), true))
                {
                    foreach (stLogData2 data in logdatas)
                    {
                        if (!string.IsNullOrEmpty(data.ErrorMethod))
                        {
                            outFile.WriteLine(data.processTime.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + " " + data.ErrorMethod);
                            outFile.WriteLine("■ErrorMessage : " + data.ErrorMessage);
                        }
                        else
                        {
                            outFile.WriteLine(data.processTime.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + " " + data.processURI);
                            // Here 0 plays the role that Success plays in the other overload.
                            if (data.ErrorCode != 0)
                            {
                                if (!string.IsNullOrEmpty(data.ErrorMessage))
                                {
                                    outFile.WriteLine("■ErrorMessage : " + data.ErrorMessage);
                                }
                                outFile.WriteLine("■ErrorCode : " + data.ErrorCode.ToString());
                                outFile.WriteLine("■ErrorBody : " + data.ErrorBody);
                            }
                        }
                    }

                    outFile.WriteLine("");
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
