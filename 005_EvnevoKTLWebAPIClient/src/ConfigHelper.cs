/*
 * Loads string settings from an optional config file in the application's base directory into an
 * in-memory dictionary and exposes them as locked properties. One shared instance comes from the
 * lazily created Default property. The timeout is always fixed at three minutes, and each URL
 * property returns an empty string when its key was never loaded or set.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;

namespace Evnevo.KTLWebAPI.Client
{
    /// <summary>
    /// コンフィグ情報を保持するクラス
    /// </summary>
    internal class ConfigHelper
    {
        /// <summary>
        /// File name looked up next to the application's base directory, not next to the process's
        /// current directory.
        /// </summary>
        private const string MA1Config = "Evnevo.KTLWebAPI.Client.config";

        /// <summary>
        /// Created on first read of Default and kept for the process lifetime; the constructor is
        /// public, so other instances with their own dictionaries can still exist.
        /// </summary>
        private static ConfigHelper _defaultInstance;
        private static readonly object _defaultInstanceLock = new object();

        /// <summary>
        /// ConfigHelperのインスタンスを取得 
        /// </summary>
        public static ConfigHelper Default
        {
            // Checks once without the lock and again inside it, so concurrent first callers still
            // create only one instance while later reads skip locking.
            get
            {
                if (_defaultInstance == null)
                {
                    lock (_defaultInstanceLock)
                    {
                        if (_defaultInstance == null)
                        {
                            _defaultInstance = new ConfigHelper();
                        }
                    }
                }
                return _defaultInstance;
            }
        }

        /// <summary>
        /// Holds appSettings keys as loaded from the file plus values written through the setters,
        /// all guarded by _valueHolderLock.
        /// </summary>
        private readonly Dictionary<string, string> _valueHolder = new Dictionary<string, string>();
        private readonly object _valueHolderLock = new object();

        /// <summary>
        /// MA1向けコンフィグ作成 
        /// </summary>
        public ConfigHelper()
        {
            // BaseDirectory is the application folder, e.g. the folder of the executable for a
            // desktop app.
            var exeDir = AppDomain.CurrentDomain.BaseDirectory;
            var fileName = Path.Combine(exeDir, MA1Config);

            // When the file is absent nothing is loaded, so every URL getter returns an empty
            // string until its setter is called.
            if (File.Exists(fileName))
            {
                // Maps the named file as an exe config; ConfigurationUserLevel.None reads only
                // that file, with no per-user override files.
                var web = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap
                {
                    ExeConfigFilename = fileName
                }, ConfigurationUserLevel.None);
                lock (_valueHolderLock)
                {
                    foreach (var key in web.AppSettings.Settings.AllKeys)
                    {
                        // Indexer assignment adds or replaces, so keys already present are
                        // overwritten rather than raising a duplicate-key error.
                        _valueHolder[key] = web.AppSettings.Settings[key].Value;
                    }
                }
            }

            // 3分にしておく
            _valueHolder["Timeout"] = TimeSpan.FromMilliseconds(3 * 60 * 1000).ToString();
        }

        /// <summary>
        /// タイムアウト時間を取得
        /// </summary>
        public TimeSpan Timeout
        {
            // The constructor always stores "Timeout" last, so the key exists; the value 3 * 60 *
            // 1000 ms is 180000 ms, stored as "00:03:00" and parsed back to three minutes here,
            // which means any Timeout entry in the file is ignored.
            get
            {
                lock (_valueHolderLock)
                {
                    return TimeSpan.Parse(_valueHolder["Timeout"]);
                }
            }
        }

        /// <summary>
        /// V2KTL申請の本番URL取得 
        /// </summary>
        public string WebKTLUrl
        {
            get
            {
                lock (_valueHolderLock)
                {
                    // The ContainsKey check avoids a KeyNotFoundException; callers must treat an
                    // empty string as not configured.
                    return _valueHolder.ContainsKey("WebKTLUrl") ? _valueHolder["WebKTLUrl"] : "";
                }
            }
            set
            {
                lock (_valueHolderLock)
                {
                    // Changes only the in-memory value for this instance; the config file on disk
                    // is not rewritten, and the change is visible to every caller sharing Default.
                    _valueHolder["WebKTLUrl"] = value;                
                }
            }
        }

        /// <summary>
        /// V2KTL申請の本番時のAPIURL取得 
        /// </summary>
        public string WebApiKTLUrl
        {
            get
            {
                lock (_valueHolderLock)
                {
                    // Same lookup rule as WebKTLUrl: a missing key gives an empty string.
                    return _valueHolder.ContainsKey("WebApiKTLUrl") ? _valueHolder["WebApiKTLUrl"] : "";
                }
            }
            set
            {
                lock (_valueHolderLock)
                {
                    // A null value is stored as given, and the getter then returns null instead of
                    // an empty string.
                    _valueHolder["WebApiKTLUrl"] = value;                
                }
            }
        }

        /// <summary>
        /// 鍵申請(下処理)データ一覧取得
        /// </summary>
        public string GetWktdatalistUrl
        {
            get
            {
                lock (_valueHolderLock)
                {
                    // Reads the key with the same spelling as the property name, so the config
                    // file must use exactly that key.
                    return _valueHolder.ContainsKey("GetWktdatalistUrl") ? _valueHolder["GetWktdatalistUrl"] : "";
                }
            }
            set
            {
                lock (_valueHolderLock)
                {
                    _valueHolder["GetWktdatalistUrl"] = value;
                }
            }
        }
        /// <summary>
        /// 鍵申請(管理一覧情報)一覧取得
        /// </summary>
        public string GetWktprintdatalistUrl
        {
            get
            {
                lock (_valueHolderLock)
                {
                    // Key names are case-sensitive because the dictionary uses the default string
                    // comparer.
                    return _valueHolder.ContainsKey("GetWktprintdatalistUrl") ? _valueHolder["GetWktprintdatalistUrl"] : "";
                }
            }
            set
            {
                lock (_valueHolderLock)
                {
                    _valueHolder["GetWktprintdatalistUrl"] = value;
                }
            }
        }
        /// <summary>
        /// 鍵管理票PDF取得web
        /// </summary>
        public string GetWktPdf3Url
        {
            get
            {
                lock (_valueHolderLock)
                {
                    // Empty string when neither the file nor a setter supplied this key.
                    return _valueHolder.ContainsKey("GetWktPdf3Url") ? _valueHolder["GetWktPdf3Url"] : "";
                }
            }
            set
            {
                lock (_valueHolderLock)
                {
                    _valueHolder["GetWktPdf3Url"] = value;
                }
            }
        }

        #region MA1_V4 最格リリース対応 2023/12/20 added
        /// <summary>
        /// V2最格申請の本番URL
        /// </summary>
        public string WebMinkakuUrl
        {
            get
            {
                lock (_valueHolderLock)
                {
                    // Same pattern as the earlier URL properties: locked read, empty string when
                    // absent.
                    return _valueHolder.ContainsKey("WebMinkakuUrl") ? _valueHolder["WebMinkakuUrl"] : "";
                }
            }
            set
            {
                lock (_valueHolderLock)
                {
                    // Overwrites any value loaded from the file for this key.
                    _valueHolder["WebMinkakuUrl"] = value;
                }
            }
        }

        /// <summary>
        /// 最格申請受付API接続チェック(SAシステム)URL
        /// </summary>
        public string WebMinkakuApiCheckUrl
        {
            get
            {
                lock (_valueHolderLock)
                {
                    // The lock keeps the ContainsKey check and the read together, so a concurrent
                    // setter cannot change the entry between them.
                    return _valueHolder.ContainsKey("WebMinkakuApiCheckUrl") ? _valueHolder["WebMinkakuApiCheckUrl"] : "";
                }
            }
            set
            {
                lock (_valueHolderLock)
                {
                    _valueHolder["WebMinkakuApiCheckUrl"] = value;
                }
            }
        }

        /// <summary>
        /// 最格適合性_受入検査連携票データ登録(SAシステム)URL
        /// </summary>
        public string WebMinkakuApiRenUrl
        {
            get
            {
                lock (_valueHolderLock)
                {
                    // Empty string when neither the file nor a setter supplied this key.
                    return _valueHolder.ContainsKey("WebMinkakuApiRenUrl") ? _valueHolder["WebMinkakuApiRenUrl"] : "";
                }
            }
            set
            {
                lock (_valueHolderLock)
                {
                    _valueHolder["WebMinkakuApiRenUrl"] = value;
                }
            }
        }

        /// <summary>
        /// 最格WEB申請(構成員情報)登録URL
        /// </summary>
        public string WebMinkakuApiMemberUrl
        {
            get
            {
                lock (_valueHolderLock)
                {
                    // Empty string when neither the file nor a setter supplied this key.
                    return _valueHolder.ContainsKey("WebMinkakuApiMemberUrl") ? _valueHolder["WebMinkakuApiMemberUrl"] : "";
                }
            }
            set
            {
                lock (_valueHolderLock)
                {
                    _valueHolder["WebMinkakuApiMemberUrl"] = value;
                }
            }
        }

        /// <summary>
        /// MM019  最格申請 従属証登録(or削除)API URL
        /// </summary>
        public string WebMinkakuApiSubGroupUrl
        {
            get
            {
                lock (_valueHolderLock)
                {
                    // Empty string when neither the file nor a setter supplied this key.
                    return _valueHolder.ContainsKey("WebMinkakuApiSubGroupUrl") ? _valueHolder["WebMinkakuApiSubGroupUrl"] : "";
                }
            }
            set
            {
                lock (_valueHolderLock)
                {
                    // In-memory only, like every setter here; restarting reloads the value from
                    // the file.
                    _valueHolder["WebMinkakuApiSubGroupUrl"] = value;
                }
            }
        }

        #endregion
    }
}
