/*
 * Shows a modal window that runs a caller's work on a background worker while displaying a message
 * and a WPF progress bar hosted in the Windows Forms window. RunWorker stores the handler and its
 * argument and opens the dialog. The Load handler then applies the display properties and starts
 * the worker, whose DoWork forwards to the stored handler on the worker thread. Progress reaches
 * the window through the worker's ProgressChanged event or through the ReportProgress methods,
 * which marshal onto the UI thread. A close attempt during work becomes a cancel request, and only
 * the completion handler really closes the dialog.
 */
using System;
using System.Windows.Forms;
using Evnevo.Nbk.Cloud.Common;
using Evnevo.Nbk.Cloud.Properties;
using System.ComponentModel;

namespace Evnevo.Nbk.Cloud.View
{
    public partial class ProgressForm : Form
    {
        #region Enumerations

        /// <summary>
        /// Chooses what the first close attempt during work does. CancelAsync only raises
        /// CancellationPending, so the work stops early only if the handler checks that flag.
        /// AbortImmediately calls the worker's Abort instead.
        /// </summary>
        public enum CancelMode
        {
            CancelAsync,
            AbortImmediately
        }

        #endregion

        
        #region Properties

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
        /// 不確定進捗表現を表示するかを設定します。
        /// </summary>
        public bool IsIndeterminate { get; set; }

        /// <summary>
        /// キャンセル可能か不可を取得/設定します。
        /// </summary>
        public bool CanCancel { get; set; }

        /// <summary>
        /// キャンセル時の動作モードを取得/設定します。
        /// </summary>
        public CancelMode CancelAction { get; set; }

        /// <summary>
        /// 解説メッセージを取得/設定する。
        /// </summary>
        public string ExplainMessage { get; set; }

        #endregion
        

        #region Constructors

        /// <summary>
        /// Defaults are a visible cancel button, polite cancellation and an indeterminate bar;
        /// change them before RunWorker, because Load reads them only once.
        /// </summary>
        public ProgressForm()
        {
            InitializeComponent();

            // controls
            Result = null;
            Error = null;
            ParentWnd = null;

            // フラグ初期化
            CanCancel = true;
            CancelAction = CancelMode.CancelAsync;
            IsIndeterminate = true;
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// ProgressForm を ShowDialog で表示し、バックグラウンドワーカーの処理を実行する。
        /// 設定された各種プロパティで画面表示の動きが変わります。
        /// </summary>
        /// <param name="doWork">バックグラウンドワーカ処理イベントハンドラ</param>
        /// <param name="doWorkArg">バックグラウンドワーカに渡す引数</param>
        public void RunWorker(DoWorkEventHandler doWork, object doWorkArg)
        {
            // Kept in fields because the worker is started later by the Load handler, not here,
            // and OnDoWork reads the handler on the worker thread.
            _doWorkHandler = doWork;
            _doWorkArg = doWorkArg;
            try
            {
                // Blocks until OnRunWorkerCompleted closes the window; a null ParentWnd makes
                // ShowDialog take the active window as owner.
                ShowDialog(ParentWnd);
            }
            finally
            {
                _doWorkHandler = null;
                _doWorkArg = null;
            }
        }

        /// <summary>
        /// ProgressForm を ShowDialog で表示し、バックグラウンドワーカーの処理を実行する。
        /// 設定された各種プロパティで画面表示の動きが変わります。
        /// </summary>
        /// <param name="doWork">バックグラウンドワーカ処理イベントハンドラ</param>
        public void RunWorker(DoWorkEventHandler doWork)
        {
            RunWorker(doWork, null);
        }

        /// <summary>
        /// ProgressFormにメッセージを送信します。
        /// </summary>
        /// <param name="message">送信メッセージ</param>
        public void ReportProgressMessage(string message)
        {
            // 別スレッドからＵＩ操作をしようとした場合はInvokeで操作を呼び出す
            if (this.InvokeRequired)
            {
                // Called from the worker thread, Invoke re-enters this method on the UI thread and
                // waits for it, so the worker pauses until the label has changed.
                Action action = () => ReportProgressMessage(message);
                this.Invoke(action);
                return;
            }

            // スレッド終了待ち中はプログレスバー操作を抑止
            if (abortableBackgroundWorker.CancellationPending)
            {
                // Once cancellation is pending, later messages are dropped so the abort notice set
                // in FormClosing stays visible.
                return;
            }

            if (!string.IsNullOrEmpty(message))
            {
                lblMessage.Text = message;
            }
        }

        /// <summary>
        /// ProgressFormにプログレスバーの値を送信します。
        /// </summary>
        /// <param name="percentage">
        /// 送信値
        /// ※ IsIndeterminate が true の場合は何もしません。
        /// </param>
        public void ReportProgressPercentage(int percentage)
        {
            // 別スレッドからＵＩ操作をしようとした場合はInvokeで操作を呼び出す
            if (this.InvokeRequired)
            {
                Action action = () => ReportProgressPercentage(percentage);
                this.Invoke(action);
                return;
            }

            // スレッド終了待ち中はプログレスバー操作を抑止
            if (abortableBackgroundWorker.CancellationPending)
            {
                return;
            }

            // 不定進捗表現の場合はプログレスバー操作を抑止
            if (IsIndeterminate)
            {
                // Reads the form's own flag, which Load copied to the bar, so values sent to an
                // indeterminate dialog are ignored.
                return;
            }

            // プログレスバーに値を設定する
            if (0 <= percentage)
            {
                // Negative values are skipped by the check above; other values are clamped to the
                // bar's range. The WPF minimum defaults to 0, and Load sets the maximum to 100.
                // For example, 150 becomes 100, 42 stays 42, and -5 leaves the bar unchanged.
                if (percentage < progress.Minimum)
                {
                    progress.Value = progress.Minimum;
                }
                else if (progress.Maximum < percentage)
                {
                    progress.Value = progress.Maximum;
                }
                else
                {
                    progress.Value = percentage;
                }
            }
        }

        #endregion


        #region Events for abortableBackgroundWorker_

        /// <summary>
        /// ワーカスレッドの実行が完了した時に行う処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">送信イベント</param>
        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An error outranks cancellation, so a run that throws after a cancel request still
            // ends as Abort. After RunWorker returns, the caller tells the outcome apart by
            // reading Abort, Cancel or OK from DialogResult.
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

            // FormClosing lets this close through only when the worker no longer reports IsBusy;
            // while it does, every close is refused.
            Close();
        }

        /// <summary>
        /// ワーカースレッドが進捗を報告した時に行う処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">送信イベント</param>
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // 処理がキャンセルされ中ならなにもしない
            if (abortableBackgroundWorker.CancellationPending)
            {
                return;
            }

            // メッセージの表示
            string message = e.UserState as string;
            // A UserState that is not a string becomes null through as and leaves the label text
            // unchanged.
            if (!string.IsNullOrEmpty(message))
            {
                lblMessage.Text = message;
            }

            // 不定進捗表現の場合はプログレスバー操作を抑止
            if (progress.IsIndeterminate)
            {
                return;
            }

            // プログレスバーの進捗値セットを行う
            if (e.ProgressPercentage >= 0)
            {
                if (e.ProgressPercentage < progress.Minimum)
                {
                    progress.Value = progress.Minimum;
                }
                else if (progress.Maximum < e.ProgressPercentage)
                {
                    progress.Value = progress.Maximum;
                }
                else
                {
                    progress.Value = e.ProgressPercentage;
                }
            }
        }

        /// <summary>
        /// ワーカスレッド上で行う処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">送信イベント</param>
        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread, so the handler must not touch controls directly. The
            // field is null, and this call throws, if the form was shown without RunWorker.
            _doWorkHandler(sender, e);
        }
        #endregion


        #region Events for Forms_

        private void ProgressForm_Load(object sender, EventArgs e)
        {
            // 実行時に表示する項目のセットアップ
            lblExplain.Text = ExplainMessage;

            // キャンセルの可不可をセットアップ
            btnCancel.Visible = CanCancel;
            // Without the cancel button, the window shrinks by the button's height so no empty
            // strip remains at the bottom.
            if (!(CanCancel))
            {
                // キャンセルボタンが表示しない場合はフォームの高さを調整
                Height -= btnCancel.Height;
            }

            // プログレスバーの表現を定義する
            progress.IsIndeterminate = IsIndeterminate;
            progress.Maximum = 100;
            progress.MinHeight = 0;

            // プログレスバーの値を更新する
            progress.Value = 0;

            // バックグランドワーカースレッドを開始する
            abortableBackgroundWorker.RunWorkerAsync(_doWorkArg);
        }

        /// <summary>
        /// While work runs, every close attempt is refused: the cancel button, Esc and the
        /// title-bar close alike. The first attempt shows the abort notice, disables the button and
        /// sends one cancel request. Later attempts send nothing more once CancellationPending is
        /// set. With CancelAsync and a handler that never checks that flag, the dialog stays open
        /// until the work ends.
        /// </summary>
        private void ProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // キャンセル処理
            if (abortableBackgroundWorker.IsBusy)
            {
                // 処理中の場合はフォームを閉じるのを一旦キャンセルする
                e.Cancel = true;

                // 2回以上の処理中断は行わない
                if (!abortableBackgroundWorker.CancellationPending)
                {
                    lblMessage.Text = Evnevo.Nbk.Cloud.Properties.Resources.ProgressDialogMsgAbort;
                    btnCancel.Enabled = false;
                    if (CancelAction == CancelMode.CancelAsync)
                        abortableBackgroundWorker.CancelAsync();
                    else
                        abortableBackgroundWorker.Abort();
                }
            }
        }
        #endregion

    }

    #region --- class ScaleControl１ ---

    /// <summary>
    /// ScaleControl１
    /// </summary>
    internal partial class ScaleControl1 : System.Windows.Controls.UserControl
    {
        #region Constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ScaleControl1()
        {
            InitializeComponent();
        }

        #endregion


        #region Properties

        /// <summary>
        /// 不定進捗か否か。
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

        /// <summary>
        /// 最小値
        /// </summary>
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

        /// <summary>
        /// 最大値
        /// </summary>
        public double Maximum
        {
            get
            {
                return this.progressBar1.Maximum;
            }
            set
            {
                progressBar1.Maximum = value;
            }
        }

        /// <summary>
        /// 値
        /// </summary>
        public double Value
        {
            get
            {
                return progressBar1.Value;
            }
            // WPF coerces a Value outside Minimum to Maximum into that range, so this setter does
            // not reject out-of-range input; the form clamps before calling it anyway.
            set
            {
                progressBar1.Value = value;
            }
        }

        #endregion
    }
    #endregion
}
