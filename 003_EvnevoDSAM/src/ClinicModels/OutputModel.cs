/*
 * Holds the start and end of the Excel report period and the output type for the export dialog;
 * nothing here is written to XML. The two date setters keep the start on or before the end by
 * pulling the other date along. Each setter also notifies a formatted text copy whose format
 * depends on the output type.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;
using Evnevo.DSAM.Globals;

namespace Evnevo.DSAM.ClinicModels
{
    /// <summary>
    /// Excel出力ダイヤログのモデル
    /// </summary>
    [Serializable()]
    public class OutputModel : ModelBase
    {
        #region プロパティ
        /// <summary>
        /// 出力種別
        /// </summary>
        private GlobalDef.enumExcelType _outputMode;
        [XmlIgnore()]
        public GlobalDef.enumExcelType OutputMode
        {
            get { return _outputMode; }
            set
            {
                _outputMode = value;
                _NotifyPropertyChanged("OutputMode");
                // The display texts depend on the output type, so both are refreshed when it
                // changes.
                _NotifyPropertyChanged("StDate_ReadOnly");
                _NotifyPropertyChanged("EdDate_ReadOnly");
            }
        }
        
        /// <summary>
        /// 出力致期間範囲(開始年月日)
        /// </summary>
        private DateTime _stDate;
        [XmlIgnore()]
        public DateTime StDate
        {
            get { return _stDate; }
            set
            {
                _stDate = value;

                _NotifyPropertyChanged("StDate");
                _NotifyPropertyChanged("StDate_ReadOnly");



                // A start after the end pushes the end up to the start; the nested setter then
                // finds the dates equal and stops. For example, setting the start to the 20th
                // while the end is the 10th moves the end to the 20th.
                if (_stDate > _edDate)
                {
                    EdDate = _stDate;
                }
            }
        }
        /// <summary>
        /// 読取専用(xaml)
        /// </summary>
        [XmlIgnore()]
        public string StDate_ReadOnly
        {
            get
            {
                // Any output type other than the enum's default value shows year and month only;
                // the default value shows the full date.
                if (_outputMode != default(GlobalDef.enumExcelType))
                {
                    return _stDate.ToString("yyyy年MM月",CultureInfo.InvariantCulture);
                }

                return _stDate.ToString("yyyy年MM月dd日", CultureInfo.InvariantCulture);

            }
        }

        /// <summary>
        /// 出力致期間範囲(終了年月日)
        /// </summary>
        private DateTime _edDate;
        [XmlIgnore()]
        public DateTime EdDate
        {
            get { return _edDate; }
            set
            {
                _edDate = value;

                _NotifyPropertyChanged("EdDate");
                _NotifyPropertyChanged("EdDate_ReadOnly");

                // An end before the start pulls the start down to the end, so the setters never
                // loop past one nested call.
                if (_edDate < _stDate)
                {
                    StDate = _edDate;
                }
            }
        }
        /// <summary>
        /// 読取専用(xaml)
        /// </summary>
        [XmlIgnore()]
        public string EdDate_ReadOnly
        {
            get
            {
                if (_outputMode != default(GlobalDef.enumExcelType))
                {
                    return _edDate.ToString("yyyy年MM月", CultureInfo.InvariantCulture);
                }

                return _edDate.ToString("yyyy年MM月dd日", CultureInfo.InvariantCulture);
            }
        }
        #endregion

        #region 標準関数
        /// <summary>
        /// クラス初期化
        /// </summary>
        public override void Init()
        {
            this.SetDefaultValue();
        }

        /// <summary>
        /// 標準値設定
        /// </summary>
        public void SetDefaultValue()
        {
            // On the first call the end is still DateTime.MinValue, so setting the start already
            // pulls the end to today; the second line then sets the same day again.
            this.StDate = DateTime.Today;
            this.EdDate = DateTime.Today;
        }
        #endregion
    }
}
