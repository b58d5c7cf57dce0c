/*
 * WPF user control hosted through an ElementHost in ProgressForm. Each property forwards directly
 * to the progressBar1 element declared in its XAML, so WinForms code can drive the bar.
 */
using System.Windows.Controls;

namespace Evnevo.DSAM.Forms
{
    /// <summary>
    /// 進捗バー表示用コントロール
    /// </summary>
    internal partial class ScaleControl1 : UserControl
    {
        public ScaleControl1()
        {
            InitializeComponent();
        }

        public bool IsIndeterminate
        {
            get { return progressBar1.IsIndeterminate; }
            set { progressBar1.IsIndeterminate = value; }
        }

        public double Minimum
        {
            get { return progressBar1.Minimum; }
            set { progressBar1.Minimum = value; }
        }

        public double Maximum
        {
            get { return progressBar1.Maximum; }
            set { progressBar1.Maximum = value; }
        }

        public double Value
        {
            get { return progressBar1.Value; }
            // WPF's ProgressBar coerces values outside Minimum..Maximum into that range.
            set { progressBar1.Value = value; }
        }
    }
}
