/*
 * Holds settings as string pairs, seeded with defaults in the constructor and overwritten by
 * appSettings entries from a config file beside the executing assembly when Load runs. Typed
 * properties parse values under the lock Load also takes. Default lazily builds one shared
 * instance but does not call Load, so callers must do so for file values to apply.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Evnevo.CSAM
{
    public class ConfigHelper
    {
        /// <summary>
        /// Seeding these keys keeps the properties from throwing KeyNotFoundException before Load
        /// or when the file omits a key.
        /// </summary>
        public ConfigHelper()
        {
            _DicValue["SoapUrl"] = "http://csams-service.example/CSAMS.svc";
            _DicValue["Expect100Continue"] = true.ToString();
            _DicValue["SplitSize"] = "-1";
        }

        private static ConfigHelper _defConfig;
        private static readonly Object _defConfigLock = new Object();
        public static ConfigHelper Default
        {
            get
            {
                if (_defConfig == null)
                {
                    lock (_defConfigLock)
                    {
                        // Rechecking inside the lock stops two threads that both passed the outer
                        // check from each creating an instance.
                        if (_defConfig == null)
                        {
                            _defConfig = new ConfigHelper();
                        }
                    }
                }

                return _defConfig;
            }
        }

        private readonly Dictionary<string, string> _DicValue = new Dictionary<string, string>();

        private readonly Object _DicValueLock = new Object();

        private string configFile = string.Empty;

        public void Load()
        {
            string configFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Evnevo.CSAM.config");
            this.configFile = configFileName;
            // If the file is absent, the defaults stay in place.
            if (File.Exists(configFileName))
            {
                ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap { ExeConfigFilename = configFileName };
                Configuration appConfig = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
                lock (_DicValueLock)
                {
                    foreach (String key in appConfig.AppSettings.Settings.AllKeys)
                    {
                        // Assignment replaces a default or adds a new key; keys with no matching
                        // property are stored but never read.
                        _DicValue[key] = appConfig.AppSettings.Settings[key].Value;
                    }
                }
            }
        }

        /// <summary>
        /// 取得されるSoapのURL
        /// </summary>
        public string SoapUrl
        {
            get
            {
                lock (_DicValueLock)
                {
                    return _DicValue["SoapUrl"];
                }
            }
        }

        public bool Expect100Continue
        {
            get
            {
                lock (_DicValueLock)
                {
                    // Boolean.Parse accepts "True" or "false" in any case; other file text throws
                    // FormatException here on read, not during Load.
                    return Boolean.Parse(_DicValue["Expect100Continue"]);
                }
            }
        }

        public long SplitSize
        {
            get
            {
                lock (_DicValueLock)
                {
                    // A value such as "1.5" throws here.
                    return Int64.Parse(_DicValue["SplitSize"]);
                }
            }
        }

        /// <summary>
        /// Empty until Load runs; set even when the file does not exist.
        /// </summary>
        public string ConfigFile
        {
            get
            {
                return this.configFile;
            }
        }
    }
}
