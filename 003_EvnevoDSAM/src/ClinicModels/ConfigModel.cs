/*
 * Holds the application settings and persists them as one object through _LoadProc and _SaveProc.
 * These cover window size, position and state, the end-message and MR switches, column layouts for
 * two grids, and proxy settings. Init sets defaults, Load overlays them with stored values when
 * the file can be read, and Save writes the whole object back. The output mode and the output
 * folder and file paths are XmlIgnore, so they last only for the session. OutputFilePath routes
 * reads and writes to the DR or MR path according to OutputMode.
 */
using System;
using System.Xml.Serialization;
using Evnevo.DSAM.Globals;
using System.Collections.ObjectModel;
using System.Linq;

namespace Evnevo.DSAM.ClinicModels
{
    [Serializable]
    public class ConfigModel : ModelBase
    {
        #region DataGridColumnStructure
        /// <summary>
        /// Describes one grid column: No identifies it, DisplayIndex gives its position and Width
        /// its width. Because this is a struct, an element read from a column collection is a copy,
        /// so changing it means assigning it back into the collection.
        /// </summary>
        public struct Column
        {
            public int No;
            public int DisplayIndex;
            public double Width;
        }
        #endregion

        #region メンバー変数
        private double _windowWidth;
        private double _windowHeight;
        private double _windowTop;
        private double _windowLeft;
        private Boolean _isWindowMaximized;
        private Boolean _showEndMsg;
        private Boolean _useMR;
        private ObservableCollection<Column> _dr_columns;
        private ObservableCollection<Column> _mr_columns;
        private ProxyInfo _proxyinfo;
        private GlobalDef.enumExcelType _outputMode;
        private string _outputFolderPath;
        private string _outputFilePathDR;
        private string _outputFilePathMR;

        #endregion

        #region パブリックメソッド
        public override void Init()
        {
            FileName = GlobalDef.ConfigName;
            ExistFile = false;
            WindowWidth = 900.0f;
            WindowHeight = 575.0f;
            // The position defaults to NaN rather than 0, so an unsaved position can be told apart
            // from a real coordinate at the screen edge.
            WindowTop = double.NaN;
            WindowLeft = double.NaN;
            IsWindowMaximized = false;
            ShowEndMsg = true;
            UseMR = true;
            OutputFolderPath = "";
            OutputFilePathDR = "";
            OutputFilePathMR = "";
            // The proxy defaults select the IE setting with the proxy enabled and an empty
            // address, port and credentials.
            proxyinfo = new ProxyInfo()
            {
                UseIESetting = true,
                UseProxy = true,
                Address = "",
                Password = "",
                Port = "",
                UserId = "",
            };
        }

        public void Load()
        {
            // Both column lists are created empty before reading, so they are non-null even if the
            // file can't be loaded. The empty MR list also serves as the fallback below.
            DR_Columns = new ObservableCollection<ConfigModel.Column>();
            MR_Columns = new ObservableCollection<ConfigModel.Column>();

            // XMLファイルの読み込み（デシリアライズ）
            ConfigModel config;
            if (_LoadProc(out config))
            {
                Ver = config.Ver;
                WindowWidth = config.WindowWidth;
                WindowHeight = config.WindowHeight;
                WindowTop = config.WindowTop;
                WindowLeft = config.WindowLeft;
                IsWindowMaximized = config.IsWindowMaximized;
                ShowEndMsg = config.ShowEndMsg;
                UseMR = config.UseMR;
                DR_Columns = config.DR_Columns;
                // Loaded MR columns are rejected if any has No above 10. Columns numbered 0 to 10
                // are taken as stored, but a single No of 11 keeps the empty list made above.
                MR_Columns = config.MR_Columns.Where(n => n.No > 10).Count() > 0 ? MR_Columns : config.MR_Columns;
                proxyinfo = config.proxyinfo;

                // After a load the version is always set to the current XMLVersion, so the next
                // Save writes that version.
                Ver = GlobalDef.XMLVersion;
            }
        }

        public void Save()
        {
            // Serializes this instance as a whole, which leaves out the XmlIgnore output settings.
            _SaveProc(this);
        }
        #endregion

        #region プロパティ
        [XmlElement]
        public double WindowWidth
        {
            get => _windowWidth;
            set
            {
                _windowWidth = value;
                _NotifyPropertyChanged(nameof(WindowWidth));
            }
        }

        [XmlElement]
        public double WindowHeight
        {
            get => _windowHeight;
            set
            {
                _windowHeight = value;
                _NotifyPropertyChanged(nameof(WindowHeight));
            }
        }

        [XmlElement]
        public double WindowTop
        {
            get => _windowTop;
            set
            {
                _windowTop = value;
                _NotifyPropertyChanged(nameof(WindowTop));
            }
        }

        [XmlElement]
        public double WindowLeft
        {
            get => _windowLeft;
            set
            {
                _windowLeft = value;
                _NotifyPropertyChanged(nameof(WindowLeft));
            }
        }

        [XmlElement]
        public Boolean IsWindowMaximized
        {
            get => _isWindowMaximized;
            set
            {
                _isWindowMaximized = value;
                _NotifyPropertyChanged(nameof(IsWindowMaximized));
            }
        }

        [XmlElement]
        public Boolean ShowEndMsg
        {
            get => _showEndMsg;
            set
            {
                _showEndMsg = value;
                _NotifyPropertyChanged(nameof(ShowEndMsg));
            }
        }


        [XmlElement]
        public Boolean UseMR
        {
            get => _useMR;
            set
            {
                _useMR = value;
                _NotifyPropertyChanged(nameof(UseMR));
            }
        }

        [XmlElement]
        public ObservableCollection<Column> DR_Columns
        {
            get => _dr_columns;
            set
            {
                _dr_columns = value;
                _NotifyPropertyChanged(nameof(DR_Columns));
            }
        }

        [XmlElement]
        public ObservableCollection<Column> MR_Columns
        {
            get => _mr_columns;
            set
            {
                _mr_columns = value;
                _NotifyPropertyChanged(nameof(MR_Columns));
            }
        }

        /// <summary>
        /// XmlElement without a name uses the property name, so the element in the file is called
        /// proxyinfo, and renaming the property changes the stored format.
        /// </summary>
        [XmlElement]
        public ProxyInfo proxyinfo
        {
            get => _proxyinfo;
            set
            {
                _proxyinfo = value;
                _NotifyPropertyChanged(nameof(proxyinfo));
            }
        }

        /// <summary>
        /// Not persisted; it chooses which path OutputFilePath reads and writes.
        /// </summary>
        [XmlIgnore]
        public GlobalDef.enumExcelType OutputMode
        {
            get => _outputMode;
            set
            {
                _outputMode = value;
                _NotifyPropertyChanged(nameof(OutputMode));
            }
        }

        [XmlIgnore]
        public string OutputFolderPath
        {
            get => _outputFolderPath;
            set
            {
                _outputFolderPath = value;
                _NotifyPropertyChanged(nameof(OutputFolderPath));
            }
        }

        /// <summary>
        /// Any OutputMode other than DR or MR reads as an empty string, and a write in that mode is
        /// discarded.
        /// </summary>
        [XmlIgnore]
        public string OutputFilePath
        {
            get
            {
                switch (OutputMode)
                {
                    case GlobalDef.enumExcelType.DR:
                        return OutputFilePathDR;
                    case GlobalDef.enumExcelType.MR:
                        return OutputFilePathMR;
                }
                return "";
            }
            set
            {
                switch (OutputMode)
                {
                    case GlobalDef.enumExcelType.DR:
                        OutputFilePathDR = value;
                        break;
                    case GlobalDef.enumExcelType.MR:
                        OutputFilePathMR = value;
                        break;
                }
            }
        }

        [XmlIgnore]
        public string OutputFilePathDR
        {
            get => _outputFilePathDR;
            set
            {
                _outputFilePathDR = value;
                _NotifyPropertyChanged(nameof(OutputFilePathDR));
                // OutputFilePath returns this value when OutputMode is DR, so it is notified as
                // well.
                _NotifyPropertyChanged(nameof(OutputFilePath));
            }
        }

        [XmlIgnore]
        public string OutputFilePathMR
        {
            get => _outputFilePathMR;
            set
            {
                _outputFilePathMR = value;
                _NotifyPropertyChanged(nameof(OutputFilePathMR));
                // OutputFilePath returns this value when OutputMode is MR, so it is notified as
                // well.
                _NotifyPropertyChanged(nameof(OutputFilePath));
            }
        }
        #endregion
    }
}
