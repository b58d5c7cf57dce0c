/*
 * A modal "please wait" window (a slimmed ProgressForm): RunWorker shows it, its Load event starts
 * the work on a background worker with a marquee bar running, and the window closes when the work
 * ends. An exception thrown by the work is thrown again to the caller of RunWorker. The window
 * cannot be closed while the work runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Evnevo.Nbk.Cloud.View
{
    public class WaitingForm : Form
    {
        private readonly Label lblMessage;
        private readonly ProgressBar progressBar;
        private readonly BackgroundWorker backgroundWorker = new BackgroundWorker();
        private DoWorkEventHandler _doWorkHandler;
        private Exception _error;
        private bool _running;

        /// <summary>
        /// 親ウィンドウを設定します。
        /// </summary>
        public IWin32Window ParentWnd { get; set; }

        public WaitingForm()
        {
            lblMessage = new Label { Location = new Point(12, 14), Size = new Size(300, 20), Text = "サンプル安心データバンクと通信しています。しばらくお待ちください..." };
            progressBar = new ProgressBar { Location = new Point(12, 42), Size = new Size(300, 18), Style = ProgressBarStyle.Marquee };
            Controls.Add(lblMessage);
            Controls.Add(progressBar);
            ClientSize = new Size(324, 74);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "サンプル安心データバンク";

            backgroundWorker.DoWork += (s, e) => _doWorkHandler(this, e);
            backgroundWorker.RunWorkerCompleted += (s, e) =>
            {
                _error = e.Error;
                _running = false;
                // Without a WinForms context on the caller's thread the worker reports from a
                // pool thread: the window is closed on its own thread.
                if (InvokeRequired)
                {
                    BeginInvoke((Action)Close);
                }
                else
                {
                    Close();
                }
            };
            Load += (s, e) =>
            {
                _running = true;
                backgroundWorker.RunWorkerAsync();
            };
            FormClosing += (s, e) => e.Cancel = _running;
        }

        /// <summary>
        /// 待機画面を表示している間に処理を実行します。処理の例外はそのまま投げ直します。
        /// </summary>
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
                Dispose();
            }
            if (_error != null)
            {
                throw _error;
            }
        }
    }
}
