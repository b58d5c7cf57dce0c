/*
 * Wraps a single WPF ProgressBar, declared in the XAML, in a user control that a Windows Forms
 * ElementHost can hold. It forwards the indeterminate flag, range and value straight to that bar.
 */
using Evnevo.CSAM.Common;
using Evnevo.CSAM.WPF;
using System.Diagnostics.CodeAnalysis;

namespace Evnevo.CSAM.Forms
{
    internal partial class ScaleControl
        : System.Windows.Controls.UserControl
    {
        #region public プロパティ
        /// <summary>
        /// WPF animates the bar continuously while this is true, whatever Value holds.
        /// </summary>
        public bool IsIndeterminate
        {
            get
            {
                return this.progressBar1.IsIndeterminate;
            }
            set
            {
                this.progressBar1.IsIndeterminate = value;
            }
        }
        public double Minimum
        {
            get
            {
                return this.progressBar1.Minimum;
            }
            set
            {
                this.progressBar1.Minimum = value;
            }
        }
        public double Maximum
        {
            get
            {
                return this.progressBar1.Maximum;
            }
            set
            {
                this.progressBar1.Maximum = value;
            }
        }
        /// <summary>
        /// WPF's RangeBase coerces the value into the Minimum to Maximum range.
        /// </summary>
        public double Value
        {
            get
            {
                return this.progressBar1.Value;
            }
            set
            {
                this.progressBar1.Value = value;
            }
        }
        #endregion

        public ScaleControl()
        {
            // Loads the XAML that creates progressBar1; every property above depends on it.
            InitializeComponent();
        }
    }
}
