/*
 * WPF user control whose four properties read and write its progressBar1 element directly, so this
 * class stores no state of its own.
 */
using System.Windows.Controls;

namespace Evnevo.MLCL.Views
{
    /// <summary>
    /// ScaleControl1.xaml の相互作用ロジック
    /// </summary>
    internal partial class ScaleControl1 : UserControl
    {

        #region Cons

        /// <summary>
        /// InitializeComponent loads the XAML and assigns progressBar1. Before it runs, that field
        /// is null and the properties would throw.
        /// </summary>
        public ScaleControl1()
        {
            this.InitializeComponent();
        }

        #endregion


        #region Prop

        /// <summary>
        /// When true, the bar plays a continuous animation and does not show Value.
        /// </summary>
        public bool IsIndeterminate
        {
            get => this.progressBar1.IsIndeterminate;
            set => this.progressBar1.IsIndeterminate = value;
        }

        public double Minimum
        {
            get => this.progressBar1.Minimum;
            set => this.progressBar1.Minimum = value;
        }

        public double Maximum
        {
            get => this.progressBar1.Maximum;
            set => this.progressBar1.Maximum = value;
        }

        /// <summary>
        /// ProgressBar coerces Value into the Minimum–Maximum range. With Maximum 100, setting 150
        /// reads back as 100; raising Maximum to 200 later re-coerces it to 150.
        /// </summary>
        public double Value
        {
            get => this.progressBar1.Value;
            set => this.progressBar1.Value = value;
        }

        #endregion

    }
}
