using System.ComponentModel;
using System.Windows.Forms;
using Evnevo.MLCL.Utilities;

namespace Evnevo.MLCL.Views
{
    public partial class ProgressDialog
    {
        private DoWorkEventHandler _doWorkHandler;

        private IContainer components = null;
        private ScaleControl1 progress;
        private Button btnCancel;
        private AbortableBackgroundWorker abortableBackgroundWorker;
        private Label lblMessage;
        private System.Windows.Forms.Integration.ElementHost scaleControlHost;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnCancel = new Button();
            this.lblMessage = new Label();
            this.abortableBackgroundWorker = new AbortableBackgroundWorker();
            this.scaleControlHost = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(201, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(106, 24);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "キャンセル(ESC)";
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(10, 20);
            this.lblMessage.Name = "lblMessage";
            this.abortableBackgroundWorker.WorkerReportsProgress = true;
            this.abortableBackgroundWorker.WorkerSupportsCancellation = true;
            this.abortableBackgroundWorker.DoWork += new DoWorkEventHandler(this.OnDoWork);
            this.abortableBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnRunWorkerCompleted);
            this.scaleControlHost.Location = new System.Drawing.Point(10, 60);
            this.scaleControlHost.Name = "scaleControlHost";
            this.scaleControlHost.Size = new System.Drawing.Size(489, 25);
            this.scaleControlHost.TabStop = false;
            this.scaleControlHost.Child = this.progress = new ScaleControl1();
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(513, 140);
            this.Controls.Add(this.scaleControlHost);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "ProgressDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormClosing += new FormClosingEventHandler(this.ProgressDialog_FormClosing);
            this.Load += new System.EventHandler(this.ProgressDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
