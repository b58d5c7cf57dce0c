/*
 * Keeps the user's settings (facility code, user ID, ss, serial, password, a start and end month,
 * sync mode and role numbers) as properties that raise change notifications for data binding. Init
 * sets the file name from GlobalDef.UserName and empty defaults. Load asks the base class for a
 * stored instance and copies its values across, and Save hands this instance to the base class for
 * writing. In XML the password appears only as Password_Encrypted, produced by DSAccess, and only
 * while SavePassword is on. The month setters snap to whole months and keep the start no later
 * than the end.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Windows;
using System.Security.Cryptography;
using System.Collections.ObjectModel;

using Evnevo.DSAM.Utilities;

namespace Evnevo.DSAM.ClinicModels
{
    [Serializable]
    public class UserInfoModel : ModelBase
    {
        //-------------------------------------------
        public override void Init()
        {
            //--------------------------
            FileName = Evnevo.DSAM.Globals.GlobalDef.UserName;
            //--------------------------

            SelectedData = new SynchroData();
            // Load never copies this collection, so it keeps whatever was added since Init.
            listSynchroData = new ObservableCollection<SynchroData>();

            IACC_CD = "";
            UserID = "";
            ss = "";
            Serial = "";
            // Assigning an empty password runs the setter's side effect, so ShowPassword_IsEnabled
            // becomes true here too.
            Password = "";
            ShowPassword = false;
            SavePassword = false;
            UseStDate = false;
            UseEdDate = false;
            WindowsRoll = 0;
            TaxRoll = 0;

        }

        //-------------------------------------------
        public void Load()
        {
            UserInfoModel userInfoModel;
            // When _LoadProc returns false nothing below runs and every current value stays as it
            // was.
            if (_LoadProc(out userInfoModel) == true)
            {
                Ver = userInfoModel.Ver;
                SelectedData = userInfoModel.SelectedData;
                IACC_CD = userInfoModel.IACC_CD;
                UserID = userInfoModel.UserID;
                ss = userInfoModel.ss;
                Serial = userInfoModel.Serial;
                // Goes through the encrypted form: the setter decrypts into _password, and an
                // empty stored value leaves the current password in place.
                Password_Encrypted = userInfoModel.Password_Encrypted;
                SavePassword = userInfoModel.SavePassword;
                // The loaded instance's StDate getter returns null when its UseStDate is false, so
                // the start month is then cleared here; EdDate behaves the same way. EdDate is
                // assigned last, so its loaded value always stands, and StDate is pulled back if
                // it is later.
                StDate = userInfoModel.StDate;
                EdDate = userInfoModel.EdDate;
                UseStDate = userInfoModel.UseStDate;
                UseEdDate = userInfoModel.UseEdDate;
                SyncMode = userInfoModel.SyncMode;
                WindowsRoll = userInfoModel.WindowsRoll;
                TaxRoll = userInfoModel.TaxRoll;

                // Replaces the version copied above with GlobalDef.XMLVersion, so the next Save
                // writes the current version.
                Ver = Evnevo.DSAM.Globals.GlobalDef.XMLVersion;
            }
        }

        //-------------------------------------------
        public void Save()
        {
            // Both values are captured because the Password setter sets ShowPassword_IsEnabled to
            // true whenever the password becomes empty. The finally block restores both even if
            // _SaveProc throws.
            string password = Password;
            bool showPasswordIsEnabled = ShowPassword_IsEnabled;
            try
            {
                // With SavePassword off the password is blanked, so Password_Encrypted serializes
                // as an empty string and no encrypted text is written.
                Password = (this.SavePassword == true)? Password: string.Empty;
                _SaveProc(this);
            }
            finally
            {
                Password = password;
                ShowPassword_IsEnabled = showPasswordIsEnabled;
            }
        }


        #region プロパティ
        //-------------------------------------------
        [XmlElement]
        public SynchroData SelectedData
        {
            get { return _selectedData; }

            // Notifies on every assignment, even when the same value is assigned again; every
            // other setter here follows that pattern.
            set { _selectedData = value; _NotifyPropertyChanged("SelectedData"); }
        }
        //---------------------------------
        /// <summary>医療機関コード</summary>
        [XmlElement]
        public string IACC_CD
        {
            get { return _iacc_CD; }
            set { _iacc_CD = value; _NotifyPropertyChanged("IACC_CD"); }
        }
        /// <summary>字配コード</summary>
        [XmlElement]
        public string UserID
        {
            get { return _user_ID; }
            set { _user_ID = value; _NotifyPropertyChanged("UserID"); }
        }
        /// <summary>Submitter Staff ID（ss）</summary>
        [XmlElement]
        public string ss
        {
            get { return _ss; }
            set { _ss = value; _NotifyPropertyChanged("ss"); }
        }
        //---------------------------------
        /// <summary>「暗号化して格納されたパスワード」</summary>
        [XmlElement]
        public string Password_Encrypted
        {
            get
            {
                // Encrypts _password through DSAccess on every read. Serialization reads this
                // getter, so the file holds only encrypted text while Password itself is
                // XmlIgnore.
                if (string.IsNullOrEmpty(_password) == false) return _dsAccess.Encrypt(_password);
                else return string.Empty;
            }
            set
            {
                // Null or empty input is ignored rather than clearing the password, so a file
                // without a saved password keeps the current one.
                if (string.IsNullOrEmpty(value)) return;
                _password = _dsAccess.Decrypt(value);
                _NotifyPropertyChanged("Password");
                _NotifyPropertyChanged("Password_Encrypted");
            }
        }
        //-------------------------------------------
        /// <summary>字配端末に設定されたパスワード</summary>
        [XmlIgnore]
        public string Password
        {
            get { return _password; }
            set 
            {
                _password = value; 
                // Both names are raised because Password_Encrypted is derived from _password.
                _NotifyPropertyChanged("Password");
                _NotifyPropertyChanged("Password_Encrypted");
                if (string.IsNullOrEmpty(_password))
                {
                    //ログアウト操作によりパスワードをクリアした場合は、パスワードクリア可能に変更
                    ShowPassword_IsEnabled = true;
                }
            }
        }
        //---------------------------------
        /// <summary>パスワードの保存</summary>
        [XmlElement]
        public bool SavePassword
        {
            get { return _savePassword; }
            set { _savePassword = value; _NotifyPropertyChanged("SavePassword"); }
        }
        //---------------------------------
        /// <summary>受付データのシーケンス</summary>
        [XmlElement]
        public string Serial
        {
            get { return _serial; }
            set { _serial = value; _NotifyPropertyChanged("Serial"); }
        }
        //---------------------------------
        /// <summary>受付を開始した年月</summary>
        [XmlElement("StDate", DataType="date")]
        public DateTime? StDate
        {
            get
            {
                // The stored month survives while UseStDate is false; only this getter hides it,
                // which is why UseStDate's setter also raises StDate.
                if (_useStDate == false) return null;
                else return _stDate;
            }
            set
            {
                DateTime? date = null;
                // Any day is normalized to the 1st of its month, e.g. the 17th of month 5 becomes
                // the 1st of month 5.
                if (value != null)
                    date = new DateTime(value.Value.Year, value.Value.Month, 1,
                        new System.Globalization.GregorianCalendar());
                _stDate = date;
                _NotifyPropertyChanged("StDate");
                // The lifted comparison is false when either side is null, so no clamping happens
                // then. Otherwise a start after the end moves EdDate into the same month; EdDate's
                // setter stores that month's last day, its own check fails, and the exchange
                // stops. The fields are compared directly, so this runs even while the Use flags
                // are off.
                if (_stDate > _edDate)
                    EdDate = _stDate;
            }
        }
        //---------------------------------
        /// <summary>受付を開始年月を使用する</summary>
        [XmlElement]
        public bool UseStDate
        {
            get { return _useStDate; }
            // Also raises StDate, because that getter's result depends on this flag.
            set { _useStDate = value; _NotifyPropertyChanged("UseStDate"); _NotifyPropertyChanged("StDate"); }
        }
        //---------------------------------
        /// <summary>受付を終了した年月</summary>
        [XmlElement("EdDate", DataType = "date")]
        public DateTime? EdDate
        {
            get
            {
                if (UseEdDate == false) return null;
                else return _edDate;
            }
            set
            {
                DateTime? date = null;
                if (value != null)
                {
                    int year = value.Value.Year;
                    int month = value.Value.Month;
                    // Rounds up to the month's last day via DaysInMonth, e.g. month 2 gives 29 in
                    // a leap year and 28 otherwise, and month 4 gives 30.
                    int day = DateTime.DaysInMonth(year, month);
                    date = new DateTime(year, month, day, new System.Globalization.GregorianCalendar());
                }
                _edDate = date;
                _NotifyPropertyChanged("EdDate");
                // Mirrors StDate's check: an end before the start pulls StDate to the 1st of the
                // same month. That is not after the end, so the calls stop there.
                if (_edDate < _stDate)
                    StDate = _edDate;
            }
        }
        //---------------------------------
        /// <summary>受付を終了年月を使用する</summary>
        [XmlElement]
        public bool UseEdDate
        {
            get { return _useEdDate; }
            set { _useEdDate = value; _NotifyPropertyChanged("UseEdDate"); _NotifyPropertyChanged("EdDate"); }
        }
        //---------------------------------
        /// <summary>選択した字配コードの同期状態のステータス</summary>
        [XmlElement]
        public int SyncMode
        {
            get { return _SyncMode; }
            // Also raises SyncMode_Str, which is computed from this value.
            set { _SyncMode = value; _NotifyPropertyChanged("SyncMode"); _NotifyPropertyChanged("SyncMode_Str"); }
        }
        //-------------------------------------------
        /// <summary>Dsam同期状態の文字列を取得</summary>
        [XmlIgnore]
        public string SyncMode_Str
        {
            // The int is cast to byte; in an unchecked context only the low 8 bits remain, e.g.
            // 256 maps to 0.
            get { return Mgrs.DSAMMgr.GetDsamStateMsg((byte)(_SyncMode)); }
        }
        //---------------------------------
        /// <summary>窓口承認者IDを使用する 0：使用しない、1：対象外の場合は使用しない、2：対象外の場合も常に使用する</summary>
        [XmlElement]
        public int WindowsRoll
        {
            get { return _windowsRoll; }
            set { _windowsRoll = value; _NotifyPropertyChanged("WindowsRoll"); }
        }
        //---------------------------------
        [XmlElement]
        public int TaxRoll
        {
            get { return _taxRoll; }
            set { _taxRoll = value; _NotifyPropertyChanged("TaxRoll"); }
        }
        //-------------------------------------------
        /// <summary>パスワードを表示するボタン</summary>
        [XmlIgnore]
        public bool ShowPassword
        {
            get { return _showPassword; }
            set { _showPassword = value; _NotifyPropertyChanged("ShowPassword"); }
        }
        //-------------------------------------------
        /// <summary>パスワードクリア可能判別</summary>
        [XmlIgnore]
        public bool ShowPassword_IsEnabled
        {
            get { return _showPassword_IsEnabled; }
            set { _showPassword_IsEnabled = value; _NotifyPropertyChanged("ShowPassword_IsEnabled"); }
        }
        //---------------------------------
        /// <summary>課権限:1:『資格確認画面P1』が表示可能,0:『資格確認+受付登録』が表示可能</summary>
        [XmlIgnore]
        public int UserClass
        {
            get { return _userClass; }
            set { _userClass = value; _NotifyPropertyChanged("UserClass"); }
        }
        //---------------------------------
        //---------------------------------
        /// <summary>医療機関/字配コードの状態</summary>
        [XmlIgnore]
        public System.Collections.ObjectModel.ObservableCollection<SynchroData> listSynchroData { get; set; }



        #endregion
        #region フィールド
        //-------------------------------------------
        public DSAccess _dsAccess = new DSAccess();
        //論理削除の画面操作対象の情報
        SynchroData _selectedData;

        //-----------------------
        /// <summary>医療機関コード</summary>
        string _iacc_CD;
        /// <summary>字配コード</summary>
        string _user_ID;
        /// <summary>字配課別コード</summary>
        string _ss;
        /// <summary>字配端末に設定されたパスワード</summary>
        string _password;
        /// <summary>パスワードの保存</summary>
        bool _savePassword;
        /// <summary>受付データのシーケンス</summary>
        string _serial;
        /// <summary>受付を開始した年月</summary>
        DateTime? _stDate;
        /// <summary>受付を終了した年月</summary>
        DateTime? _edDate;
        /// <summary>受付を開始年月を使用する</summary>
        bool _useStDate;
        /// <summary>受付を終了年月を使用する</summary>
        bool _useEdDate;
        /// <summary>選択した字配コードの同期状態のステータス</summary>
        int _SyncMode;
        /// <summary>窓口承認者IDを使用する 0：使用しない、1：対象外の場合は使用しない、2：対象外の場合も常に使用する</summary>
        int _windowsRoll;
        int _taxRoll;
        /// <summary>パスワードを表示するボタン</summary>
        bool _showPassword;
        /// <summary>パスワードクリア可能判別</summary>
        bool _showPassword_IsEnabled;

        /// <summary>課権限:1:『資格確認画面P1』が表示可能,0:『資格確認+受付登録』が表示可能</summary>
        int _userClass;

        #endregion
    }

}
