/*
 * Tracks a long task's processed count, total count and cancel request for binding, and derives a
 * whole-number percentage from the two counts.
 */
using System;
using System.Xml.Serialization;

namespace Evnevo.DSAM.ClinicModels
{
    /// <summary>
    /// 進捗状況のモデル
    /// </summary>
    [Serializable()]
    public class ProgressModel : ModelBase
    {
        #region プロパティ
        /// <summary>
        /// 現在処理件数
        /// </summary>
        private int _now;
        [XmlIgnore()]
        public int Now
        {
            get { return _now; }
            set
            {
                _now = value;

                _NotifyPropertyChanged("Now");
                // Changing either count also notifies Progress, so a bound progress bar redraws.
                _NotifyPropertyChanged("Progress");
            }
        }

        /// <summary>
        /// 総処理件数
        /// </summary>
        private int _total;
        [XmlIgnore()]
        public int Total
        {
            get { return _total; }
            set
            {
                _total = value;

                _NotifyPropertyChanged("Total");
                _NotifyPropertyChanged("Progress");
            }
        }

        /// <summary>
        /// 進捗
        /// </summary>
        [XmlIgnore()]
        public int Progress
        {
            // The division is done in double and truncated to an int, so 3 of 8 gives 37.5 and
            // shows 37.
            get { return Total == 0 ? 0 : (int)((double)_now / (double)Total * 100.0); }
        }

        /// <summary>
        /// 処理中断
        /// </summary>
        private bool _isCanceled;
        [XmlIgnore()]
        public bool IsCanceled
        {
            get { return _isCanceled; }
            set
            {
                _isCanceled = value;

                _NotifyPropertyChanged("IsCanceled");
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
            this.Now = 0;
            // The total starts at 1 rather than 0, so Progress reads 0 before a task sets its real
            // total.
            this.Total = 1;
        }
        #endregion
    }
}
