/*
 * Shows a modal dialog that runs a caller-supplied DoWork handler on a BackgroundWorker and
 * reports its outcome. RunWorker stores the handler, its argument and a fresh Cancelable, then
 * blocks in ShowDialog. The Load handler starts the worker, which calls the handler with this form
 * as sender, so the handler can reach Cancelable and the ReportProgress methods. On completion the
 * form records Result or Error, sets DialogResult and closes. Any close while the worker is busy
 * is refused and turned into a cancellation request. IsIndeterminate, CanCancel and ParentWnd must
 * be set before RunWorker, because Load reads them.
 */
using Evnevo.DSAM.Utilities;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Evnevo.DSAM.Forms
{
    class ProgressForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set by RunWorker. In Load it decides between starting the worker and, when RunWorker was
        /// not used, centring the form on ParentWnd by hand.
        /// </summary>
        private bool _runWorkerCalled = false;

        /// <summary>
        /// Created in each RunWorker call and disposed and cleared in its finally block, so it
        /// exists only while the dialog is shown.
        /// </summary>
        Cancelable _cancelable;

        /// <summary>
        /// Filled in RunWorkerCompleted: _result only on success, _error only when the handler
        /// threw.
        /// </summary>
        object _result;

        Exception _error;

        DoWorkEventHandler _doWorkHandler;

        object _doWorkArg;

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button cancelButton;

        private System.ComponentModel.BackgroundWorker backgroundWorker;

        private System.Windows.Forms.Label messageLabel;

        private System.Windows.Forms.Integration.ElementHost scaleControlHost;

        private ScaleControl1 progressBar1;

        public object Result
        {
            get { return _result; }
        }

        public Exception Error
        {
            get { return _error; }
        }

        /// <summary>
        /// Owner passed to ShowDialog. When it is null, RunWorker switches the start position to
        /// the centre of the screen.
        /// </summary>
        public IWin32Window ParentWnd
        {
            get;
            set;
        }

        /// <summary>
        /// When true, ReportProgressPercentage ignores percentages and Load sets the bar to
        /// animate.
        /// </summary>
        public bool IsIndeterminate
        {
            get;
            set;
        }

        public bool CanCancel
        {
            get;
            set;
        }

        /// <summary>
        /// Throws FieldAccessException outside RunWorker, because _cancelable is set only between
        /// RunWorker's start and its finally block.
        /// </summary>
        public Cancelable Cancelable
        {
            get
            {
                if (_cancelable == null) { throw new FieldAccessException("_cancelable"); }
                return _cancelable;
            }
        }

        public ProgressForm() : base()
        {
            InitializeComponent();

            this.ParentWnd = null;
            this.CanCancel = true;
            this.IsIndeterminate = true;
        }

        /// <summary>
        /// Blocks until the dialog closes. Afterwards DialogResult is OK, Cancel or Abort, and
        /// Result or Error holds the outcome. The handler and argument are cleared in finally.
        /// </summary>
        public void RunWorker(DoWorkEventHandler doWork, object doWorkArg)
        {
            _runWorkerCalled = true;

            _doWorkHandler = doWork;

            _doWorkArg = doWorkArg;

            _cancelable = new Cancelable();

            if (this.ParentWnd == null) { this.StartPosition = FormStartPosition.CenterScreen; }
            try
            {
                this.ShowDialog(this.ParentWnd);
            }
            finally
            {
                _doWorkHandler = null;
                _doWorkArg = null;

                if (_cancelable != null)
                {
                    _cancelable.Dispose();
                    _cancelable = null;
                }
            }
        }

        public void RunWorker(DoWorkEventHandler doWork)
        {
            this.RunWorker(doWork, null);
        }

        public void ReportProgressMessage(string message)
        {
            // Usually called from the worker thread, so the call is re-run on the UI thread
            // through a blocking Invoke before the label is touched.
            if (this.InvokeRequired) { this.Invoke(new Action(() => { ReportProgressMessage(message); }), null); return; }

            // Once cancellation is requested, messages are dropped so the cancelling text set in
            // FormClosing stays visible.
            if (_cancelable != null && _cancelable.IsCancellationRequested) { return; }

            if (!string.IsNullOrEmpty(message)) { this.messageLabel.Text = message; }
        }

        public void ReportProgressPercentage(int percentage)
        {
            if (this.InvokeRequired) { this.Invoke(new Action(() => { ReportProgressPercentage(percentage); }), null); return; }

            if (_cancelable != null && _cancelable.IsCancellationRequested) { return; }

            if (this.IsIndeterminate) { return; }

            // Negative values are ignored. Others are clamped to the bar's range, so 150 shows as
            // 100 and values below Minimum show as Minimum.
            if (percentage >= 0)
            {
                if (percentage < this.progressBar1.Minimum)
                {
                    this.progressBar1.Value = this.progressBar1.Minimum;
                }
                else if (this.progressBar1.Maximum < percentage)
                {
                    this.progressBar1.Value = this.progressBar1.Maximum;
                }
                else
                {
                    this.progressBar1.Value = (double)percentage;
                }
            }
        }

        private void ProgressForm_Load(object sender, EventArgs e)
        {
            // Places the form so its centre matches the parent's centre. For example, parent Left
            // 100, Right 900 and form width 400 give X = 100 + (800 - 400) / 2 = 300.
            if (!_runWorkerCalled && this.ParentWnd != null && this.ParentWnd.Handle != IntPtr.Zero)
            {
                NativeMethods.RECT parentWndRect = new NativeMethods.RECT();
                NativeMethods.GetWindowRect(this.ParentWnd.Handle, ref parentWndRect);
                this.Location = new Point(parentWndRect.Left + (parentWndRect.Right - parentWndRect.Left - this.Width) / 2, parentWndRect.Top + (parentWndRect.Bottom - parentWndRect.Top - this.Height) / 2);
            }

            this.cancelButton.Visible = this.CanCancel;
            // Without the cancel button, the form shrinks by the button's height to drop the empty
            // row.
            if (!this.CanCancel) { this.Height -= this.cancelButton.Height; }

            this.progressBar1.IsIndeterminate = this.IsIndeterminate;
            this.progressBar1.Maximum = 100;
            this.progressBar1.MinHeight = 0;
            this.progressBar1.Value = 0;

            if (_runWorkerCalled)
            {
                // The worker starts only once the window exists, so RunWorkerCompleted can close
                // it.
                this.backgroundWorker.RunWorkerAsync(_doWorkArg);
            }
        }

        /// <summary>
        /// Handles reports raised through BackgroundWorker.ReportProgress. UserState becomes the
        /// message when it is a non-empty string, and the percentage is clamped as in
        /// ReportProgressPercentage.
        /// </summary>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (_cancelable != null && _cancelable.IsCancellationRequested) { return; }

            string message = e.UserState as string;
            if (!string.IsNullOrEmpty(message))
            {
                this.messageLabel.Text = message;
            }

            // Reads the bar's own mode, which Load copied from IsIndeterminate.
            if (this.progressBar1.IsIndeterminate) { return; }

            if (e.ProgressPercentage >= 0)
            {
                if (e.ProgressPercentage < this.progressBar1.Minimum)
                {
                    this.progressBar1.Value = this.progressBar1.Minimum;
                }
                else if (this.progressBar1.Maximum < e.ProgressPercentage)
                {
                    this.progressBar1.Value = this.progressBar1.Maximum;
                }
                else
                {
                    this.progressBar1.Value = (double)e.ProgressPercentage;
                }
            }
        }

        /// <summary>
        /// Records exactly one outcome. An exception gives Abort with Error set. A cancelled run,
        /// where the handler set e.Cancel, gives Cancel. Otherwise the result is OK with Result
        /// set. The worker is no longer busy here, so Close passes FormClosing.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                _error = e.Error;
                this.DialogResult = DialogResult.Abort;
            }
            else if (e.Cancelled)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else
            {
                _result = e.Result;
                this.DialogResult = DialogResult.OK;
            }

            this.Close();
        }

        private void ProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The cancel button, Esc and any Close while the worker runs all land here. Closing is
            // refused, and cancellation is signalled once through both CancelAsync and Cancelable,
            // with the button disabled.
            if (this.backgroundWorker.IsBusy)
            {
                e.Cancel = true;
                if (!this.Cancelable.IsCancellationRequested)
                {
                    this.messageLabel.Text = "処理をキャンセルしています...";
                    this.cancelButton.Enabled = false;
                    this.backgroundWorker.CancelAsync();
                    this.Cancelable.Cancel();
                }
            }
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {

            // Runs on the worker thread. The form, not the worker, is passed as sender, and the
            // handler's e.Result and e.Cancel flow on to RunWorkerCompleted.
            _doWorkHandler(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The cancel button carries DialogResult.Cancel and is the form's CancelButton, so a click
        /// or Esc starts a close that FormClosing turns into cancellation. ControlBox is off.
        /// </summary>
        private void InitializeComponent()
        {
            this.cancelButton = new System.Windows.Forms.Button();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.messageLabel = new System.Windows.Forms.Label();
            this.scaleControlHost = new System.Windows.Forms.Integration.ElementHost();
            this.progressBar1 = new ScaleControl1();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(155, 65);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(90, 23);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "キャンセル(Esc)";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(12, 9);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Padding = new System.Windows.Forms.Padding(5);
            this.messageLabel.Size = new System.Drawing.Size(370, 23);
            this.messageLabel.TabIndex = 2;
            this.messageLabel.Text = "しばらくお待ちください...";
            this.messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // scaleControlHost
            // 
            this.scaleControlHost.Location = new System.Drawing.Point(14, 36);
            this.scaleControlHost.Name = "scaleControlHost";
            this.scaleControlHost.Size = new System.Drawing.Size(368, 23);
            this.scaleControlHost.TabIndex = 3;
            this.scaleControlHost.TabStop = false;
            this.scaleControlHost.Child = this.progressBar1;
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(394, 100);
            this.ControlBox = false;
            this.Controls.Add(this.scaleControlHost);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ProgressForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "データ同期";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressForm_FormClosing);
            this.Load += new System.EventHandler(this.ProgressForm_Load);
            this.ResumeLayout(false);
        }
    }
}
