/*
 * Shows a modal window that runs a caller's work on an abortable background worker while showing a
 * message and the WPF progress bar ScaleControl1 hosted in the Windows Forms window. RunWorker
 * stores the handler and opens the dialog; Load starts the worker. A close attempt during work
 * becomes one cancel request, and only the completion handler closes the dialog, leaving Abort
 * (error), Cancel or OK in DialogResult and the worker's outcome in Error and Result.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Evnevo.MLCL.Properties;

namespace Evnevo.MLCL.Views
{
    public partial class ProgressDialog : Form
    {
        /// <summary>
        /// 実行後の結果を取得する。
        /// </summary>
        public object Result { get; private set; }

        /// <summary>
        /// 実行時に発生した例外
        /// </summary>
        public Exception Error { get; private set; }

        /// <summary>
        /// 親ウィンドウを設定します。
        /// </summary>
        public IWin32Window ParentWnd { get; set; }

        /// <summary>
        /// キャンセル可能か不可を取得/設定します。
        /// </summary>
        public bool CanCancel { get; set; }

        public ProgressDialog()
        {
            InitializeComponent();
            CanCancel = true;
        }

        /// <summary>
        /// ProgressDialog を ShowDialog で表示し、バックグラウンドワーカーの処理を実行する。
        /// </summary>
        /// <param name="doWork">バックグラウンドワーカ処理イベントハンドラ</param>
        public void RunWorker(DoWorkEventHandler doWork)
        {
            _doWorkHandler = doWork;
            try
            {
                ShowDialog(ParentWnd);
            }
            finally
            {
                _doWorkHandler = null;
            }
        }

        /// <summary>
        /// ProgressDialogにメッセージを送信します。
        /// </summary>
        /// <param name="message">送信メッセージ</param>
        public void ReportProgressMessage(string message)
        {
            // 別スレッドからＵＩ操作をしようとした場合はInvokeで操作を呼び出す
            if (this.InvokeRequired)
            {
                Action action = () => ReportProgressMessage(message);
                this.Invoke(action);
                return;
            }

            // スレッド終了待ち中はメッセージ変更を抑止
            if (abortableBackgroundWorker.CancellationPending)
            {
                return;
            }

            if (!string.IsNullOrEmpty(message))
            {
                lblMessage.Text = message;
            }
        }

        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            _doWorkHandler(sender, e);
        }

        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Error = e.Error;
                DialogResult = DialogResult.Abort;
            }
            else if (e.Cancelled)
            {
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                Result = e.Result;
                DialogResult = DialogResult.OK;
            }

            Close();
        }

        private void ProgressDialog_Load(object sender, EventArgs e)
        {
            btnCancel.Visible = CanCancel;
            progress.IsIndeterminate = true;
            abortableBackgroundWorker.RunWorkerAsync();
        }

        private void ProgressDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 処理中の場合はフォームを閉じるのを一旦キャンセルし、中断を1回だけ要求する
            if (abortableBackgroundWorker.IsBusy)
            {
                e.Cancel = true;
                if (!abortableBackgroundWorker.CancellationPending)
                {
                    lblMessage.Text = Resources.ProgressDialogMsgAbort;
                    btnCancel.Enabled = false;
                    abortableBackgroundWorker.CancelAsync();
                }
            }
        }
    }
}
