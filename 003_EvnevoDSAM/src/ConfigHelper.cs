/*
 * Holds the client's service addresses and its numeric, boolean and time settings as strings in
 * one dictionary. The constructor seeds defaults, and Load overwrites them from a settings file
 * beside the running executable. Load can first apply a built-in alternate address set and then
 * prefer keys ending in "_SC" for those same addresses. Every property reads its key under a lock
 * and parses it on each call, so later loads are seen at once and malformed text fails only when
 * the property is read. Default only creates a shared instance; file values appear only after Load
 * is called on it.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Evnevo.DSAM
{
    /// <summary>
    /// 設定ファイル(Evnevo.DSAM.config)の設定値にアクセスするためのヘルパーです。
    /// </summary>
    internal class ConfigHelper
    {
        /// <summary>設定ファイル名</summary>
        private const string MA1Config = "Evnevo.DSAM.config";
        /// <summary>
        /// Read instead of the regular file when Load is called with IsMR true.
        /// </summary>
        private const string MR1Config = "Evnevo.DSAM.config.Deploy";

        private static readonly object _defaultInstanceLock = new object();
        private static ConfigHelper _defaultInstance = null;

        /// <summary>ConfigHelperを取得します。</summary>
        /// <value>The ConfigHelper.</value>
        public static ConfigHelper Default
        {
            get
            {
                // Checked once outside the lock to skip locking after creation, and again inside
                // so that two first callers build only one instance.
                if (_defaultInstance == null)
                {
                    lock (_defaultInstanceLock)
                    {
                        if (_defaultInstance == null)
                        {
                            // The new instance has only the constructor defaults; nothing here
                            // calls Load.
                            _defaultInstance = new ConfigHelper();
                        }
                    }
                }
                return _defaultInstance;
            }
        }

        /// <summary>
        /// Every key a property reads is seeded in the constructor, and Load only adds or
        /// overwrites entries, so property lookups never miss a key.
        /// </summary>
        private readonly Dictionary<string, string> _valueHolder = new Dictionary<string, string>();
        /// <summary>
        /// Guards both the writes in Load and every property read, so a reader never sees the
        /// dictionary in the middle of an update.
        /// </summary>
        private readonly object _valueHolderLock = new object();

        /// <summary>商工会モード用の設定値</summary>
        private static readonly Dictionary<string, string> _ScivalueHolder = new Dictionary<string, string>
        {
            { "SoapUrl", "https://soap.assoc-service.example/IACCS.svc" },
            { "WebApiUrl", "https://webapi.assoc-service.example/api/" },
            { "OptionWebApiUrl", "https://webapi.assoc-service.example/api/" },
            { "ReportUrl", "https://sub.assoc-service.example/" },
            { "TabkaiWebApiUrl", "https://tablet-webapi.assoc-service.example/api/" },
            { "FssWebApiUrl", "https://mllinkwebapi.assoc-service.example/api/" },
            { "WebAppUrl", "https://main.assoc-service.example/" },
            { "WebPortalUrl", "https://portal.assoc-service.example/" },
            { "BPWebApiUrl", "https://batchprint.assoc-service.example/api/" }
        };

        /// <summary>コンストラクタ</summary>
        public ConfigHelper()
        {
            // 設定ファイルの値キャッシュの初期化。
            // 基本的には今までの値と同じにしておきます
            _valueHolder["SoapUrl"] = "http://soap.vendor-cloud.example/IACCS.svc";
            _valueHolder["WebApiUrl"] = "http://webapi.vendor-cloud.example/api/";
            _valueHolder["OptionWebApiUrl"] = "http://webapi.vendor-cloud.example/api/";
            _valueHolder["ReportUrl"] = "https://report.office-service.example/";
            _valueHolder["TabkaiWebApiUrl"] = "http://tablet-webapi.vendor-cloud.example/api/";
            _valueHolder["FssWebApiUrl"] = "https://mldetail.office-service.example/api/";
            _valueHolder["WebAppUrl"] = "https://main.office-service.example/";
            _valueHolder["WebPortalUrl"] = "https://portal.office-service.example/";
            _valueHolder["BPWebApiUrl"] = "";
            // Non-text values are stored as their ToString output so the properties can parse them
            // back: true becomes "True", 1024 * 1024 becomes "1048576" and three minutes becomes
            // "00:03:00". Values in the settings file must use formats that bool.Parse, int.Parse
            // and TimeSpan.Parse accept.
            _valueHolder["Expect100Continue"] = true.ToString();
            _valueHolder["SplitSize"] = (1024 * 1024).ToString();
            _valueHolder["Timeout"] = new TimeSpan(0, 3, 0).ToString();
            _valueHolder["UploadFilesRetryCount"] = 0.ToString();
            _valueHolder["SendFileRetryCount"] = 0.ToString();
            _valueHolder["OutLog"] = false.ToString();
            _valueHolder["SoapKeepAliveEnabled"] = true.ToString();
            _valueHolder["TabKaiSplitSize"] = 500.ToString();
            _valueHolder["DecompressVerify"] = true.ToString();
            _valueHolder["DecompressVerifyTimeout"] = (-1).ToString();
            _valueHolder["EnableOverTLS1"] = true.ToString();
            _valueHolder["FssTimeOut"] = new TimeSpan(0, 5, 0).ToString();
            _valueHolder["FssSplitSize"] = (1024 * 8).ToString();
        }

        /// <summary>設定ファイルをロードする</summary>
        public void Load(bool IsMR = false, long ShokokaiMode = 0)
        {
            // Built-in alternate addresses go in first, so a plain key in the settings file still
            // overrides them; only the "_SC" keys below give them priority again. If the file is
            // missing, these built-in addresses stay in effect.
            if (ShokokaiMode.Equals(1))
            {
                lock (_valueHolderLock)
                {
                    foreach (string key in _ScivalueHolder.Keys)
                    {
                        _valueHolder[key] = _ScivalueHolder[key];
                    }
                }
            }

            // 専用の設定ファイルを開く
            string currentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // The directory is the application's base folder (next to the executable), not the
            // working directory, so the file is found wherever the process was started.
            var configPath = Path.Combine(currentDirectory, IsMR ? MR1Config : MA1Config);
            // Without the file, Load changes nothing beyond the alternate set above, and the
            // defaults stay.
            if (File.Exists(configPath))
            {
                //一般ユーザーレベルの設定を開く
                var map = new ExeConfigurationFileMap
                {
                    ExeConfigFilename = configPath
                };
                var configValue = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
                lock (_valueHolderLock)
                {
                    // 設定を全件読み込む
                    foreach (string key in configValue.AppSettings.Settings.AllKeys)
                    {
                        // Every key in appSettings is copied, including keys no property reads,
                        // and each one overwrites any earlier value with the same key.
                        _valueHolder[key] = configValue.AppSettings.Settings[key].Value;
                    }

                    // Example with ShokokaiMode 1: a file holding SoapUrl=A and SoapUrl_SC=B ends
                    // with B. A file holding only SoapUrl=A ends with A, because the plain key
                    // already replaced the built-in value.
                    if (ShokokaiMode.Equals(1))
                    {
                        //商工会モードなら、"_SC"付きを読み込んで上書き
                        foreach (string key in _ScivalueHolder.Keys)
                        {
                            // Only keys in the alternate set are checked for the suffix; a
                            // suffixed key for any other setting is stored under its suffixed name
                            // and never read.
                            try
                            {
                                // The settings indexer returns null for an absent key, so reading
                                // Value throws NullReferenceException, and the catch turns that
                                // into keeping the current value.
                                _valueHolder[key] = configValue.AppSettings.Settings[key + "_SC"].Value;
                            }
                            catch (System.NullReferenceException)
                            {
                                //"_SC"付きが存在しなければそのまま
                            }
                        }
                    }
                }
            }
        }

        public string SoapUrl
        {
            get
            {
                // Reads under the lock that Load holds while it writes, so this read waits for any
                // write loop in progress.
                lock (_valueHolderLock)
                {
                    return _valueHolder["SoapUrl"];
                }
            }
        }

        public string WebApiUrl
        {
            get
            {
                lock (_valueHolderLock)
                {
                    return _valueHolder["WebApiUrl"];
                }
            }
        }

        public string OptionWebApiUrl
        {
            get
            {
                lock (_valueHolderLock)
                {
                    return _valueHolder["OptionWebApiUrl"];
                }
            }
        }

        public string ReportUrl
        {
            get
            {
                lock (_valueHolderLock)
                {
                    return _valueHolder["ReportUrl"];
                }
            }
        }

        public string TabkaiWebApiUrl
        {
            get
            {
                lock (_valueHolderLock)
                {
                    return _valueHolder["TabkaiWebApiUrl"];
                }
            }
        }

        public bool DecompressVerify
        {
            get
            {
                lock (_valueHolderLock)
                {
                    // bool.Parse accepts True or False in any letter case, with surrounding white
                    // space; any other text throws FormatException here rather than during Load.
                    return bool.Parse(_valueHolder["DecompressVerify"]);
                }
            }
        }

        public int DecompressVerifyTimeout
        {
            get
            {
                lock (_valueHolderLock)
                {
                    // Parsed again on every read; text that int.Parse rejects throws each time the
                    // property is read.
                    return int.Parse(_valueHolder["DecompressVerifyTimeout"]);
                }
            }
        }

        public string FssWebApiUrl
        {
            get
            {
                lock (_valueHolderLock)
                {
                    return _valueHolder["FssWebApiUrl"];
                }
            }
        }

        public string WebAppUrl
        {
            get
            {
                lock (_valueHolderLock)
                {
                    return _valueHolder["WebAppUrl"];
                }
            }
        }

        public string WebPortalUrl
        {
            get
            {
                lock (_valueHolderLock)
                {
                    return _valueHolder["WebPortalUrl"];
                }
            }
        }

        public string BPWebApiUrl
        {
            get
            {
                lock (_valueHolderLock)
                {
                    return _valueHolder["BPWebApiUrl"];
                }
            }
        }
        public bool Expect100Continue
        {
            get
            {
                lock (_valueHolderLock)
                {
                    return bool.Parse(_valueHolder["Expect100Continue"]);
                }
            }
        }

        public int SplitSize
        {
            get
            {
                lock (_valueHolderLock)
                {
                    // Text outside the int range makes int.Parse throw OverflowException here.
                    return int.Parse(_valueHolder["SplitSize"]);
                }
            }
        }

        public TimeSpan Timeout
        {
            get
            {
                lock (_valueHolderLock)
                {
                    // The default text is "00:03:00". TimeSpan.Parse reads "00:10:00" as ten
                    // minutes and throws FormatException or OverflowException on text it cannot
                    // read.
                    return TimeSpan.Parse(_valueHolder["Timeout"]);
                }
            }
        }

        public int UploadFilesRetryCount
        {
            get
            {
                lock (_valueHolderLock)
                {
                    return int.Parse(_valueHolder["UploadFilesRetryCount"]);
                }
            }
        }
        public int SendFileRetryCount
        {
            get
            {
                lock (_valueHolderLock)
                {
                    return int.Parse(_valueHolder["SendFileRetryCount"]);
                }
            }
        }
        public bool OutLog
        {
            get
            {
                lock (_valueHolderLock)
                {
                    return bool.Parse(_valueHolder["OutLog"]);
                }
            }
        }

        public bool SoapKeepAliveEnabled
        {
            get
            {
                lock (_valueHolderLock)
                {
                    return bool.Parse(_valueHolder["SoapKeepAliveEnabled"]);
                }
            }
        }

        public int TabKaiSplitSize
        {
            get
            {
                lock (_valueHolderLock)
                {
                    // The default is 500, seeded separately from SplitSize so the two sizes are
                    // set independently.
                    return int.Parse(_valueHolder["TabKaiSplitSize"]);
                }
            }
        }

        public bool EnableOverTLS1
        {
            get
            {
                lock (_valueHolderLock)
                {
                    return bool.Parse(_valueHolder["EnableOverTLS1"]);
                }
            }
        }

        public TimeSpan FssTimeOut
        {
            get
            {
                lock (_valueHolderLock)
                {
                    // The default is "00:05:00", five minutes, and it is kept separate from
                    // Timeout.
                    return TimeSpan.Parse(_valueHolder["FssTimeOut"]);
                }
            }
        }

        public int FssSplitSize
        {
            get
            {
                lock (_valueHolderLock)
                {
                    // The default is 8192 (1024 * 8).
                    return int.Parse(_valueHolder["FssSplitSize"]);
                }
            }
        }
    }
}
