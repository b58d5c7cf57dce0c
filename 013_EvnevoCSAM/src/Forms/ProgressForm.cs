/*
 * Runs a caller-supplied job on a BackgroundWorker behind a modal progress dialog, and lets the
 * user cancel it with a button or Escape. RunWorker stores the handler, creates a fresh Cancelable
 * and shows the dialog. The dialog's Load event starts the worker. The job runs on a worker thread
 * with the form as its sender, and pushes text and percentages back through the Invoke-marshalled
 * report methods. When the worker completes, the result and a DialogResult are recorded and the
 * form closes. FormClosing keeps the form open for as long as the worker is still busy.
 */
using Evnevo.CSAM.Common;
using Evnevo.CSAM.WPF;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace Evnevo.CSAM.Forms
{
    /// <summary>
    /// Single-use dialog, because RunWorker disposes the form once ShowDialog returns.
    /// </summary>
    internal class ProgressForm : Form
    {
        #region	public param

        /// <summary>
        /// Owner window passed to ShowDialog; null shows the dialog without an owner.
        /// </summary>
        public IWin32Window ParentWnd { get; set; }
        /// <summary>
        /// Copied to the bar only in Load, so it must be set before RunWorker; while it is true,
        /// every percentage report is ignored.
        /// </summary>
        public bool IsIndeterminate { get; set; }
        public bool CanCancel { get; set; }
        public ClCSAccess m_Access;
        public string m_szErrMsg = string.Empty;

        public ProgressResult Result
        {
            get
            {
                return this._result;
            }
        }
        /// <summary>
        /// Throws FieldAccessException until RunWorker has created the token; the field is not
        /// cleared afterwards, so the token can still be read after RunWorker returns.
        /// </summary>
        public Cancelable Cancelable
        {
            get
            {
                if (this._cancelable == null)
                {
                    throw new System.FieldAccessException("_cancelable");
                }
                return this._cancelable;
            }
        }
        #endregion

        private Cancelable _cancelable;
        private ProgressResult _result;
        private DoWorkEventHandler _doWorkHandler;
        private object _doWorkArg;

        private IContainer components;
        private Label lblExplain;
        private Label lblFileName;
        private Button btnCancel;
        private ElementHost scaleControlHost;
        private ScaleControl progressBar1;
        private BackgroundWorker backgroundWorker;

        public ProgressForm()
        {
            this.InitializeComponent();
            this.ParentWnd = null;
            this.CanCancel = true;
            this.IsIndeterminate = true;
            this.progressBar1.Maximum = 100;
            this.progressBar1.MinHeight = 0;
            this.progressBar1.Value = 0;
        }

        ~ProgressForm()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Blocks the caller until the dialog closes; Result then holds the outcome.
        /// </summary>
        public void RunWorker(DoWorkEventHandler doWork, object doWorkArg)
        {
            this._doWorkHandler = doWork;
            this._doWorkArg = doWorkArg;
            // A new token is created before the dialog opens so that the cancel button, Escape and
            // FormClosing can all reach it without hitting the exception in the getter.
            this._cancelable = new Cancelable();
            try
            {
                this.ShowDialog(this.ParentWnd);
            }
            finally
            {
                this._doWorkHandler = null;
                this._doWorkArg = null;
                // The form is disposed here, so each instance runs exactly one job.
                this.Dispose(true);
            }
        }

        public void ReportProgressMessage(string message, string filename)
        {
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so the worker thread waits until the labels have been
                // updated.
                this.Invoke(new Action(() => this.ReportProgressMessage(message, filename)));
                return;
            }
            this.lblFileName.Text = filename;
            // The file name is always updated, but once cancellation is requested the message is
            // dropped so the "cancelling" text stays visible.
            if (this._cancelable != null && this._cancelable.IsCancellationRequested)
            {
                return;
            }
            if (!string.IsNullOrEmpty(message))
            {
                this.lblExplain.Text = message;
            }
        }

        /// <summary>
        /// Clamps the value into the bar's range; for example, 150 with Maximum 100 sets 100.
        /// </summary>
        public void ReportProgressPercentage(int percentage)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.ReportProgressPercentage(percentage)));
                return;
            }
            if (this._cancelable != null && this._cancelable.IsCancellationRequested)
            {
                return;
            }
            if (this.IsIndeterminate)
            {
                return;
            }
            // Negative values are ignored rather than clamped, which leaves the bar where it was.
            if (percentage >= 0)
            {
                if (percentage < this.progressBar1.Minimum)
                {
                    this.progressBar1.Value = this.progressBar1.Minimum;
                    return;
                }
                if (this.progressBar1.Maximum < percentage)
                {
                    this.progressBar1.Value = this.progressBar1.Maximum;
                    return;
                }
                this.progressBar1.Value = percentage;
            }
        }

        private void OnCancelBtn(object sender, EventArgs e)
        {
            this.lblExplain.Text = "処理をキャンセルしています...";
            // Setting DialogResult on a modal form starts closing it, and FormClosing then holds
            // the form open until the worker finishes.
            this.btnCancel.Enabled = false;
            this.backgroundWorker.CancelAsync();
            this.Cancelable.Cancel();
            this.DialogResult = DialogResult.Cancel;
        }

        private void ClProgressForm_Load(object sender, EventArgs e)
        {
            this.Text = "ソリマチ安心データバンク - 進捗状況";
            // KeyPreview lets the form see Escape before the focused control does.
            this.KeyPreview = true;
            this.progressBar1.IsIndeterminate = this.IsIndeterminate;
            this.progressBar1.Maximum = 100;
            this.progressBar1.MinHeight = 0;
            this.progressBar1.Value = 0;
            // The worker starts only once the dialog is loaded, so its completion handler always
            // has a live form to close.
            this.backgroundWorker.RunWorkerAsync(this._doWorkArg);
        }

        private void ClProgressForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.OnCancelBtn(sender, new EventArgs());

                return;
            }
        }

        protected override CreateParams CreateParams
        {
            [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
            get
            {
                CreateParams createParams = base.CreateParams;
                // Disables the title-bar close box, so the dialog closes only through cancel,
                // Escape or the end of the work.
                createParams.ClassStyle |= 0x200;   // CS_NOCLOSE
                return createParams;
            }
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread with the form as sender; e.Argument is the doWorkArg
            // value, and e.Result is expected to be a ProgressResult.
            this._doWorkHandler(this, e);
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (this._cancelable != null && this._cancelable.IsCancellationRequested)
            {
                return;
            }
            // This checks the bar's own flag, which Load copied from IsIndeterminate.
            if (this.progressBar1.IsIndeterminate)
            {
                return;
            }
            if (e.ProgressPercentage >= 0)
            {
                if (e.ProgressPercentage < this.progressBar1.Minimum)
                {
                    this.progressBar1.Value = this.progressBar1.Minimum;
                    return;
                }
                if (this.progressBar1.Maximum < e.ProgressPercentage)
                {
                    this.progressBar1.Value = this.progressBar1.Maximum;
                    return;
                }
                this.progressBar1.Value = e.ProgressPercentage;
            }
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An error produces a ProgressResult carrying only the exception text and the Abort
            // result; a cancelled run leaves Result unchanged.
            if (e.Error != null)
            {
                this._result = new ProgressResult() { Err = e.Error.ToString() };
                this.DialogResult = DialogResult.Abort;
            }
            else if (e.Cancelled)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else
            {
                // If the job returned any other type, Result becomes null even though DialogResult
                // is OK.
                this._result = e.Result as ProgressResult;
                this.DialogResult = DialogResult.OK;
            }
            // IsBusy is already false here, so FormClosing lets this close go through and
            // ShowDialog returns.
            this.Close();
        }

        private void ProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close attempt is refused while the job is still running.
            if (this.backgroundWorker.IsBusy)
            {
                e.Cancel = true;
                // Only the first attempt stops the worker and sets the token; later attempts just
                // keep waiting.
                if (!this.Cancelable.IsCancellationRequested)
                {
                    this.lblExplain.Text = "処理をキャンセルしています...";
                    this.btnCancel.Enabled = false;
                    this.backgroundWorker.CancelAsync();
                    this.Cancelable.Cancel();
                }
                return;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblExplain = new Label();
            this.lblFileName = new Label();
            this.btnCancel = new Button();
            this.scaleControlHost = new ElementHost();
            this.progressBar1 = new ScaleControl();
            this.backgroundWorker = new BackgroundWorker();
            this.SuspendLayout();
            // 
            // lblExplain
            // 
            this.lblExplain.BackColor = SystemColors.Info;
            this.lblExplain.BorderStyle = BorderStyle.FixedSingle;
            this.lblExplain.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
            this.lblExplain.Location = new Point(10, 18);
            this.lblExplain.Name = "lblExplain";
            this.lblExplain.Size = new Size(489, 24);
            this.lblExplain.TabIndex = 1;
            this.lblExplain.Text = "ソリマチ安心データバンクへファイルを保存しています...";
            this.lblExplain.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblFileName
            // 
            this.lblFileName.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
            this.lblFileName.Location = new Point(12, 53);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new Size(486, 26);
            this.lblFileName.TabIndex = 3;
            this.lblFileName.Text = "ファイル名";
            this.lblFileName.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(202, 113);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(106, 24);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "キャンセル(ESC)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.OnCancelBtn);
            // 
            // scaleControlHost
            // 
            this.scaleControlHost.Location = new Point(12, 82);
            this.scaleControlHost.Name = "scaleControlHost";
            this.scaleControlHost.Size = new Size(487, 23);
            this.scaleControlHost.TabIndex = 7;
            this.scaleControlHost.TabStop = false;
            this.scaleControlHost.Child = this.progressBar1;
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(513, 149);
            this.Controls.Add(this.scaleControlHost);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.lblExplain);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ソリマチ安心データバンク – 進捗状況";
            this.FormClosing += new FormClosingEventHandler(this.ProgressForm_FormClosing);
            this.Load += new EventHandler(this.ClProgressForm_Load);
            this.KeyDown += new KeyEventHandler(this.ClProgressForm_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
