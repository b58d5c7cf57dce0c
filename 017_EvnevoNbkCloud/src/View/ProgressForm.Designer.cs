using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Evnevo.Nbk.Cloud.View
{
    public partial class ProgressForm : Form
    {
        #region --- Variables ---

        private DoWorkEventHandler _doWorkHandler = null;
        private object _doWorkArg = null;

        #endregion


        #region --- Designer 編集エリア ---

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;
        private ScaleControl1 progress;
        private System.Windows.Forms.Button btnCancel;
        private Evnevo.Nbk.Cloud.Common.AbortableBackgroundWorker abortableBackgroundWorker;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblExplain;
        private System.Windows.Forms.PictureBox pictureBox1;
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
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.lblExplain = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.abortableBackgroundWorker = new Evnevo.Nbk.Cloud.Common.AbortableBackgroundWorker();
            this.scaleControlHost = new System.Windows.Forms.Integration.ElementHost();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(201, 155);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(106, 24);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "キャンセル(ESC)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(90, 76);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(35, 12);
            this.lblMessage.TabIndex = 2;
            this.lblMessage.Text = "label1";
            // 
            // lblExplain
            // 
            this.lblExplain.BackColor = System.Drawing.SystemColors.Info;
            this.lblExplain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblExplain.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblExplain.Location = new System.Drawing.Point(10, 18);
            this.lblExplain.Name = "lblExplain";
            this.lblExplain.Size = new System.Drawing.Size(489, 24);
            this.lblExplain.TabIndex = 3;
            this.lblExplain.Text = "サンプル安心データバンクへファイルを保存しています...";
            this.lblExplain.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Evnevo.Nbk.Cloud.Properties.Resources.Progress;
            this.pictureBox1.Location = new System.Drawing.Point(12, 60);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(56, 58);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // abortableBackgroundWorker
            // 
            this.abortableBackgroundWorker.WorkerReportsProgress = true;
            this.abortableBackgroundWorker.WorkerSupportsCancellation = true;
            this.abortableBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.OnDoWork);
            this.abortableBackgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.OnProgressChanged);
            this.abortableBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.OnRunWorkerCompleted);
            // 
            // scaleControlHost
            // 
            this.scaleControlHost.Location = new System.Drawing.Point(10, 124);
            this.scaleControlHost.Name = "scaleControlHost";
            this.scaleControlHost.Size = new System.Drawing.Size(489, 25);
            this.scaleControlHost.TabIndex = 7;
            this.scaleControlHost.TabStop = false;
            this.scaleControlHost.Child = this.progress = new ScaleControl1();
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(513, 201);
            this.Controls.Add(this.scaleControlHost);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblExplain);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ProgressForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "サンプル安心データバンク";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressForm_FormClosing);
            this.Load += new System.EventHandler(this.ProgressForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
