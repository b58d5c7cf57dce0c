/*
 * Provides the shared base for the models: change notices, the version, ID and update flags
 * written as XML attributes, and generic XML load and save to a file path. The constructor resets
 * the flags and then calls the virtual Init, where a derived model sets its file name and
 * defaults. The owner then calls SetXmlFolderPath before any load or save. While IsLoaded is
 * false, the _IsUpdated helpers ignore changes, so loading and setting defaults never mark a
 * record dirty.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using Evnevo.DSAM.Globals;
using Evnevo.DSAM.Extensions;

namespace Evnevo.DSAM.ClinicModels
{
    /// <summary>
    /// モデル基底クラス
    /// </summary>
    public class ModelBase : INotifyPropertyChanged
    {
        #region メンバー
        /// <summary>
        /// Written as the Ver XML attribute; the constructor sets it to the current XML version.
        /// </summary>
        private string _ver;
        /// <summary>
        /// No
        /// 設定ファイルは 0 
        /// それ以外は DB のデータ番号
        /// </summary>
        private int _id;
        /// <summary>
        /// 同期フラグ
        /// </summary>
        private bool _isSynced;
        /// <summary>
        /// データ更新フラグ＆日付
        /// </summary>
        private bool _isUpdated;
        /// <summary>
        /// Records whether the last load found the file or the last save wrote it; it is not
        /// written to XML.
        /// </summary>
        private bool _existfile;
        private bool _isLoaded;
        #endregion

        #region プロパティ
        /// <summary>
        /// プロパティ更新通知
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// バージョン
        /// </summary>
        [XmlAttribute()]
        public string Ver
        {
            get { return this._ver; }
            set
            {
                this._ver = value;
            }
        }

        /// <summary>
        /// ID
        /// </summary>
        [XmlAttribute()]
        public virtual int ID
        {
            get { return this._id; }
            set
            {
                // Setting the ID never marks the record updated.
                this._id = value;
                this._NotifyPropertyChanged("ID");
            }
        }

        /// <summary>
        /// 同期フラグ
        /// </summary>
        [XmlAttribute()]
        public virtual bool IsSynced
        {
            get { return this._isSynced; }
            set
            {
                this._isSynced = value;
                this._NotifyPropertyChanged("IsSynced");
            }
        }

        /// <summary>
        /// データ更新フラグ
        /// </summary>
        [XmlAttribute()]
        public virtual bool IsUpdated
        {
            get { return this._isUpdated; }
            set
            {
                this._isUpdated = value;
                this._NotifyPropertyChanged("IsUpdated");
            }
        }

        [XmlIgnore()]
        public bool ExistFile
        {
            get { return this._existfile; }
            set
            {
                this._existfile = value;
                this._NotifyPropertyChanged("ExistFile");
            }
        }

        /// <summary>
        /// ファイルパス
        /// </summary>
        [XmlIgnore()]
        public string FilePath { get; private set; }

        /// <summary>
        /// ファイル名
        /// </summary>
        [XmlIgnore()]
        protected string FileName { get; set; }

        /// <summary>
        /// 読込完了
        /// </summary>
        [XmlIgnore()]
        public bool IsLoaded
        {
            get { return _isLoaded; }
            set
            {
                _isLoaded = value;

                _NotifyPropertyChanged("IsLoaded");
            }
        }
        #endregion

        #region 標準関数
        /// <summary>
        /// ディフォルトコンストラクタ
        /// </summary>
        public ModelBase()
        {
            // These assignments run before Init, so a derived Init sees cleared flags and IsLoaded
            // false.
            this.Ver = GlobalDef.XMLVersion;

            this.ExistFile = false;
            this.IsSynced = false;
            this.IsUpdated = false;

            this.IsLoaded = false;

            // This virtual call runs the derived Init before the derived constructor body, so a
            // derived Init must not rely on anything set there.
            this.Init();
        }

        /// <summary>
        /// クラス初期化
        /// </summary>
        public virtual void Init() { }
        #endregion

        #region クラスメソッド
        /// <summary>
        /// クローン作成(シャロー)
        /// </summary>
        /// <typeparam name="Type"></typeparam>
        /// <returns></returns>
        public Type Clone<Type>()
        {
            // Fields are copied by reference, so a copied collection such as a list property is
            // shared with the original; subscribers to PropertyChanged are copied too.
            return (Type)this.MemberwiseClone();
        }

        /// <summary>
        /// XMLファイルパス設定
        /// </summary>
        /// <param name="FolderPath"></param>
        public void SetXmlFolderPath(string FolderPath)
        {
            // FileName is normally set by Init, so this must be called after construction and
            // before any load or save; Path.Combine throws when FileName is null.
            this.FilePath = System.IO.Path.Combine(FolderPath, this.FileName);
        }

        /// <summary>
        /// データ復元(XML逆シリアル化)
        /// </summary>
        /// <typeparam name="Type">復元するデータの型</typeparam>
        /// <param name="data">復元するデータ</param>
        /// <returns>true : 成功</returns>
        protected bool _LoadProc<Type>(out Type data)
        {
            data = default(Type);

            // A missing file is a normal case: it reports false and sets ExistFile instead of
            // throwing.
            if (!File.Exists(this.FilePath))
            {
                this.ExistFile = false;
                return false;
            }
            else
            {
                this.ExistFile = true;
            }

            var serializer = new XmlSerializer(typeof(Type));
            // Errors from opening the file or from malformed XML are not caught and reach the
            // caller.
            using (var fs = new FileStream(this.FilePath, FileMode.Open))
            {
                data = (Type)serializer.Deserialize(fs);
            }
            // A file that deserializes to null counts as a failed load.
            return (data != null);
        }

        /// <summary>
        /// データ保存(XMLシリアル化)
        /// </summary>
        /// <typeparam name="Type">保存するデータの型</typeparam>
        /// <param name="data">保存するデータ</param>
        protected void _SaveProc<Type>(Type data)
        {
            var serializer = new XmlSerializer(typeof(Type));
            // FileMode.Create truncates an existing file, so the serialized data replaces the
            // whole previous content.
            using (var fs = new FileStream(this.FilePath, FileMode.Create))
            {
                serializer.Serialize(fs, data);
            }

            this.ExistFile = true;
        }

        /// <summary>
        /// プロパティ更新通知
        /// </summary>
        /// <param name="propertyName"></param>
        protected void _NotifyPropertyChanged(String propertyName)
        {
            // No event is raised when there are no subscribers.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// データ更新フラグ(デシマル用)
        /// </summary>
        /// <param name="before"></param>
        /// <param name="after"></param>
        protected void _IsUpdated(decimal? before, decimal? after)
        {
            // Changes made before loading has finished are ignored, and IsUpdated is only ever set
            // here, never cleared; clearing it is left to the caller.
            if (IsLoaded)
            {
                if (!before.IsEqual(after))
                    IsUpdated = true;
            }
        }

        /// <summary>
        /// データ更新フラグ(インデックス用)
        /// </summary>
        /// <param name="before"></param>
        /// <param name="after"></param>
        protected void _IsUpdated(int? before, int? after)
        {
            if (IsLoaded)
            {
                if (!before.IsEqual(after))
                    IsUpdated = true;
            }
        }
        
        /// <summary>
        /// データ更新フラグ(真偽値用)
        /// </summary>
        /// <param name="before"></param>
        /// <param name="after"></param>
        protected void _IsUpdated(bool before, bool after)
        {
            if (IsLoaded)
            {
                // Any change in a boolean counts as an update once loaded.
                if (before != after)
                    IsUpdated = true;
            }
        }

        /// <summary>
        /// データ更新フラグ(日付用)
        /// </summary>
        /// <param name="before"></param>
        /// <param name="after"></param>
        protected void _IsUpdated(DateTime before, DateTime after)
        {
            if (IsLoaded)
            {
                // Only the calendar day is compared, so 10:00 and 15:00 on the same day are not a
                // change.
                if (before.Date != after.Date)
                    IsUpdated = true;
            }
        }

        /// <summary>
        /// データ更新フラグ(値の型を問わない)
        /// </summary>
        /// <param name="before"></param>
        /// <param name="after"></param>
        protected void _IsUpdated(object before, object after)
        {
            if (IsLoaded)
            {
                if (!Equals(before, after))
                    IsUpdated = true;
            }
        }
        #endregion
    }
}
