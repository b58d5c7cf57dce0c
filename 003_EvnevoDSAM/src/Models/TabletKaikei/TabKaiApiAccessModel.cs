/*
 * Runs each call to the tablet accounting web service on its own lazily created BackgroundWorker,
 * one worker per operation, and reports the outcome through a matching Completed event. A public
 * ...Async method starts its worker only when that worker is idle. The worker's DoWork handler
 * builds the endpoint URI from BaseUrl, hands the parameter object to Post, and stores the
 * deserialized TabKaiApiAccessResult as the worker result. Post serializes the parameter to JSON,
 * encrypts it, percent-escapes it in 32000-character slices and sends it as a form body, logging
 * timings through Trace. Sending journal entries is the only operation that loops, posting the
 * entry list chunk by chunk and stopping at the first failed chunk, while every completion handler
 * logs errors and hands a null result to subscribers whenever the work failed.
 */
using Evnevo.DSAM.Extensions;
using Evnevo.DSAM.Models.Helpers;
using Evnevo.DSAM.Models.Settings;
using Evnevo.DSAM.Utilities;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace Evnevo.DSAM.Models.TabletKaikei
{
    /// <summary>
    /// タブレット会計API アクセスモデル
    /// </summary>
    public class TabKaiApiAccessModel : ITabKaiApiAccessModel, IDisposable
    {
        #region メンバー変数

        /// <summary>
        /// アプリケーションの設定モデル
        /// </summary>
        private IAppSettingModel _appModel;

        /// <summary>
        /// ネットワークの設定モデル
        /// </summary>
        private INetworkSettingModel _netModel;

        /// <summary>
        /// アカウント一覧取得を委譲するワーカー
        /// </summary>
        private BackgroundWorker _getAccountListWorker;

        /// <summary>
        /// 仕訳一覧取得を委譲するワーカー
        /// </summary>
        private BackgroundWorker _getJournalListWorker;

        /// <summary>
        /// 会計期間一覧取得を委譲するワーカー
        /// </summary>
        private BackgroundWorker _getKaikeiKikanListWorker;

        /// <summary>
        /// 科目一覧取得を委譲するワーカー
        /// </summary>
        private BackgroundWorker _getKamokuListWorker;

        /// <summary>
        /// 期首残高一覧取得を委譲するワーカー
        /// </summary>
        private BackgroundWorker _getKisyuZandakaListWorker;

        /// <summary>
        /// 処理状態取得を委譲するワーカー
        /// </summary>
        private BackgroundWorker _getProcessStateWorker;

        /// <summary>
        /// リソース画像取得を委譲するワーカー
        /// </summary>
        private BackgroundWorker _getResourceImageWorker;

        /// <summary>
        /// リソースデータ取得を委譲するワーカー
        /// </summary>
        private BackgroundWorker _getResourceDataWorker;

        /// <summary>
        /// 処理完了を委譲するワーカー
        /// </summary>
        private BackgroundWorker _processUpdateWorker;

        /// <summary>
        /// 仕訳情報リスト送信を委譲するワーカー
        /// </summary>
        private BackgroundWorker _sendJournalListWorker;

        /// <summary>
        /// 会計期間一覧送信を委譲するワーカー
        /// </summary>
        private BackgroundWorker _sendKaikeiKikanListWorker;

        /// <summary>
        /// 科目リンク一覧送信を委譲するワーカー
        /// </summary>
        private BackgroundWorker _sendKamokuLinkListWorker;

        /// <summary>
        /// 科目一覧送信を委譲するワーカー
        /// </summary>
        private BackgroundWorker _sendKamokuListWorker;

        /// <summary>
        /// 期首残高一覧送信を委譲するワーカー
        /// </summary>
        private BackgroundWorker _sendKisyuZandakaListWorker;

        /// <summary>
        /// リソースの破棄が終了しているかどうか
        /// </summary>
        private bool _disposed;

        #endregion

        #region コンストラクタ・デストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="appModel">アプリケーションの設定情報</param>
        /// <param name="netModel">ネットワークの設定情報</param>
        public TabKaiApiAccessModel(IAppSettingModel appModel, INetworkSettingModel netModel)
        {
            // Both models are stored as given, with no null checks. _appModel is read through
            // BaseUrl on every request rather than cached, and _netModel is handed to a new
            // HttpWebRequestHelper for each request. No workers are created here; each property
            // builds its worker on first use.
            _appModel = appModel;
            _netModel = netModel;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~TabKaiApiAccessModel()
        {
            // The finalizer passes false, so Dispose skips the workers, which are managed objects
            // that may already have been finalized; on this path only the _disposed flag is set.
            this.Dispose(false);
        }

        #endregion

        #region イベント

        /// <summary>
        /// アカウント一覧を取得した時に発生します。
        /// </summary>
        public event EventHandler<TabKaiApiAccessCompletedEventArgs> GetAccountListCompleted;

        /// <summary>
        /// 仕訳一覧を取得した時に発生します。
        /// </summary>
        public event EventHandler<TabKaiApiAccessCompletedEventArgs> GetJournalListCompleted;

        /// <summary>
        /// 会計期間一覧を取得した時に発生します。
        /// </summary>
        public event EventHandler<TabKaiApiAccessCompletedEventArgs> GetKaikeiKikanListCompleted;

        /// <summary>
        /// 科目一覧を取得した時に発生します。
        /// </summary>
        public event EventHandler<TabKaiApiAccessCompletedEventArgs> GetKamokuListCompleted;

        /// <summary>
        /// 期首残高一覧を取得した時に発生します。
        /// </summary>
        public event EventHandler<TabKaiApiAccessCompletedEventArgs> GetKisyuZandakaListCompleted;

        /// <summary>
        /// 処理状態コードを取得した時に発生します。
        /// </summary>
        public event EventHandler<TabKaiApiAccessCompletedEventArgs> GetProcessStateCompleted;

        /// <summary>
        /// リソース画像を取得した時に発生します。
        /// </summary>
        public event EventHandler<TabKaiApiAccessCompletedEventArgs> GetResourceImageCompleted;

        /// <summary>
        /// リソースデータを取得した時に発生します。
        /// </summary>
        public event EventHandler<TabKaiApiAccessCompletedEventArgs> GetResourceDataCompleted;

        /// <summary>
        /// 処理完了を送信した時に発生します。
        /// </summary>
        public event EventHandler<TabKaiApiAccessCompletedEventArgs> ProcessUpdateCompleted;

        /// <summary>
        /// 仕訳情報リストを送信した時に発生します。
        /// </summary>
        public event EventHandler<TabKaiApiAccessCompletedEventArgs> SendJournalListCompleted;

        /// <summary>
        /// 会計期間一覧を送信した時に発生します。
        /// </summary>
        public event EventHandler<TabKaiApiAccessCompletedEventArgs> SendKaikeiKikanListCompleted;

        /// <summary>
        /// 科目リンク一覧を送信した時に発生します。
        /// </summary>
        public event EventHandler<TabKaiApiAccessCompletedEventArgs> SendKamokuLinkListCompleted;

        /// <summary>
        /// 科目一覧を送信した時に発生します。
        /// </summary>
        public event EventHandler<TabKaiApiAccessCompletedEventArgs> SendKamokuListCompleted;

        /// <summary>
        /// 期首残高一覧を送信した時に発生します。
        /// </summary>
        public event EventHandler<TabKaiApiAccessCompletedEventArgs> SendKisyuZandakaListCompleted;
        #endregion

        #region プロパティ

        /// <summary>
        /// 基底URLを取得します。
        /// </summary>
        public string BaseUrl
        {
            // Endpoint names are appended directly to this value with no separator, so the
            // configured URL has to end where a method name can follow, for example with a
            // trailing slash so that the GetKamokuList name becomes the last path segment.
            get { return _appModel.TabkaiWebApiUrl; }
        }

        /// <summary>
        /// アカウント一覧取得の実行を委譲するワーカーを取得します。
        /// </summary>
        private BackgroundWorker GetAccountListWorker
        {
            get
            {
                // Created on first access and reused afterwards, so each operation has exactly one
                // worker and at most one request of its kind in flight. Progress and cancellation
                // are switched off, so CancelAsync would throw on these workers, and because no
                // DoWork handler sets e.Cancel, e.Cancelled stays false in every completion
                // handler.
                if (_getAccountListWorker == null)
                {
                    _getAccountListWorker = new BackgroundWorker();
                    _getAccountListWorker.WorkerReportsProgress = false;
                    _getAccountListWorker.WorkerSupportsCancellation = false;
                    // Both handlers are attached once, here, and detached in Dispose(bool), which
                    // has to name the same two methods for the detach to take effect.
                    _getAccountListWorker.DoWork += OnGetAccountList;
                    _getAccountListWorker.RunWorkerCompleted += OnGetAccountListCompleted;
                }
                return _getAccountListWorker;
            }
        }

        /// <summary>
        /// 仕訳一覧取得の実行を委譲するワーカーを取得します。
        /// </summary>
        private BackgroundWorker GetJournalListWorker
        {
            get
            {
                // Same lazy one-worker pattern as GetAccountListWorker; its DoWork handler posts
                // to the GetJournalList endpoint.
                if (_getJournalListWorker == null)
                {
                    _getJournalListWorker = new BackgroundWorker();
                    _getJournalListWorker.WorkerReportsProgress = false;
                    _getJournalListWorker.WorkerSupportsCancellation = false;
                    _getJournalListWorker.DoWork += OnGetJournalList;
                    _getJournalListWorker.RunWorkerCompleted += OnGetJournalListCompleted;
                }
                return _getJournalListWorker;
            }
        }

        /// <summary>
        /// 会計期間一覧取得の実行を委譲するワーカーを取得します。
        /// </summary>
        private BackgroundWorker GetKaikeiKikanListWorker
        {
            get
            {
                // Same lazy pattern; the paired handlers post to GetKaikeiKikanList and raise
                // GetKaikeiKikanListCompleted.
                if (_getKaikeiKikanListWorker == null)
                {
                    _getKaikeiKikanListWorker = new BackgroundWorker();
                    _getKaikeiKikanListWorker.WorkerReportsProgress = false;
                    _getKaikeiKikanListWorker.WorkerSupportsCancellation = false;
                    _getKaikeiKikanListWorker.DoWork += OnGetKaikeiKikanList;
                    _getKaikeiKikanListWorker.RunWorkerCompleted += OnGetKaikeiKikanListCompleted;
                }
                return _getKaikeiKikanListWorker;
            }
        }


        /// <summary>
        /// 科目一覧取得の実行を委譲するワーカーを取得します。
        /// </summary>
        private BackgroundWorker GetKamokuListWorker
        {
            get
            {
                // Same lazy pattern; the paired handlers post to GetKamokuList and raise
                // GetKamokuListCompleted.
                if (_getKamokuListWorker == null)
                {
                    _getKamokuListWorker = new BackgroundWorker();
                    _getKamokuListWorker.WorkerReportsProgress = false;
                    _getKamokuListWorker.WorkerSupportsCancellation = false;
                    _getKamokuListWorker.DoWork += OnGetKamokuList;
                    _getKamokuListWorker.RunWorkerCompleted += OnGetKamokuListCompleted;
                }
                return _getKamokuListWorker;
            }
        }

        /// <summary>
        /// 期首残高一覧取得の実行を委譲するワーカーを取得します。
        /// </summary>
        private BackgroundWorker GetKisyuZandakaListWorker
        {
            get
            {
                // Same lazy pattern; the paired handlers post to GetKisyuZandakaList and raise
                // GetKisyuZandakaListCompleted.
                if (_getKisyuZandakaListWorker == null)
                {
                    _getKisyuZandakaListWorker = new BackgroundWorker();
                    _getKisyuZandakaListWorker.WorkerReportsProgress = false;
                    _getKisyuZandakaListWorker.WorkerSupportsCancellation = false;
                    _getKisyuZandakaListWorker.DoWork += OnGetKisyuZandakaList;
                    _getKisyuZandakaListWorker.RunWorkerCompleted += OnGetKisyuZandakaListCompleted;
                }
                return _getKisyuZandakaListWorker;
            }
        }

        /// <summary>
        /// 処理状態取得の実行を委譲するワーカーを取得します。
        /// </summary>
        private BackgroundWorker GetProcessStateWorker
        {
            get
            {
                // Same lazy pattern; the paired handlers post to GetProcessState and raise
                // GetProcessStateCompleted.
                if (_getProcessStateWorker == null)
                {
                    _getProcessStateWorker = new BackgroundWorker();
                    _getProcessStateWorker.WorkerReportsProgress = false;
                    _getProcessStateWorker.WorkerSupportsCancellation = false;
                    _getProcessStateWorker.DoWork += OnGetProcessState;
                    _getProcessStateWorker.RunWorkerCompleted += OnGetProcessStateCompleted;
                }
                return _getProcessStateWorker;
            }
        }

        /// <summary>
        /// リソース画像取得の実行を委譲するワーカーを取得します。
        /// </summary>
        private BackgroundWorker GetResourceImageWorker
        {
            get
            {
                // Same lazy pattern, but the DoWork handler posts to the endpoint named GetImage,
                // not GetResourceImage, so the method name and the endpoint name differ here.
                if (_getResourceImageWorker == null)
                {
                    _getResourceImageWorker = new BackgroundWorker();
                    _getResourceImageWorker.WorkerReportsProgress = false;
                    _getResourceImageWorker.WorkerSupportsCancellation = false;
                    _getResourceImageWorker.DoWork += OnGetResourceImage;
                    _getResourceImageWorker.RunWorkerCompleted += OnGetResourceImageCompleted;
                }
                return _getResourceImageWorker;
            }
        }

        /// <summary>
        /// リソースデータ取得の実行を委譲するワーカーを取得します。
        /// </summary>
        private BackgroundWorker GetResourceDataWorker
        {
            get
            {
                // Same lazy pattern; the paired handlers post to GetResourceData and raise
                // GetResourceDataCompleted.
                if (_getResourceDataWorker == null)
                {
                    _getResourceDataWorker = new BackgroundWorker();
                    _getResourceDataWorker.WorkerReportsProgress = false;
                    _getResourceDataWorker.WorkerSupportsCancellation = false;
                    _getResourceDataWorker.DoWork += OnGetResourceData;
                    _getResourceDataWorker.RunWorkerCompleted += OnGetResourceDataCompleted;
                }
                return _getResourceDataWorker;
            }
        }

        /// <summary>
        /// 処理完了の実行を委譲するワーカーを取得します。
        /// </summary>
        private BackgroundWorker ProcessUpdateWorker
        {
            get
            {
                // Same lazy pattern; the paired handlers post to ProcessUpdate and raise
                // ProcessUpdateCompleted.
                if (_processUpdateWorker == null)
                {
                    _processUpdateWorker = new BackgroundWorker();
                    _processUpdateWorker.WorkerReportsProgress = false;
                    _processUpdateWorker.WorkerSupportsCancellation = false;
                    _processUpdateWorker.DoWork += OnProcessUpdate;
                    _processUpdateWorker.RunWorkerCompleted += OnProcessUpdateCompleted;
                }
                return _processUpdateWorker;
            }
        }

        /// <summary>
        /// 仕訳情報リスト送信の実行を委譲するワーカーを取得します。
        /// </summary>
        private BackgroundWorker SendJournalListWorker
        {
            get
            {
                // Same lazy pattern, but its DoWork handler may issue several POSTs in one run,
                // one per chunk of journal entries, so it stays busy for the whole sequence.
                if (_sendJournalListWorker == null)
                {
                    _sendJournalListWorker = new BackgroundWorker();
                    _sendJournalListWorker.WorkerReportsProgress = false;
                    _sendJournalListWorker.WorkerSupportsCancellation = false;
                    _sendJournalListWorker.DoWork += OnSendJournalList;
                    _sendJournalListWorker.RunWorkerCompleted += OnSendJournalListCompleted;
                }
                return _sendJournalListWorker;
            }
        }

        /// <summary>
        /// 会計期間一覧送信の実行を委譲するワーカーを取得します。
        /// </summary>
        private BackgroundWorker SendKaikeiKikanListWorker
        {
            get
            {
                // Same lazy pattern; the paired handlers post to SendKaikeiKikanList and raise
                // SendKaikeiKikanListCompleted.
                if (_sendKaikeiKikanListWorker == null)
                {
                    _sendKaikeiKikanListWorker = new BackgroundWorker();
                    _sendKaikeiKikanListWorker.WorkerReportsProgress = false;
                    _sendKaikeiKikanListWorker.WorkerSupportsCancellation = false;
                    _sendKaikeiKikanListWorker.DoWork += OnSendKaikeiKikanList;
                    _sendKaikeiKikanListWorker.RunWorkerCompleted += OnSendKaikeiKikanListCompleted;
                }
                return _sendKaikeiKikanListWorker;
            }
        }

        /// <summary>
        /// 科目リンク一覧送信の実行を委譲するワーカーを取得します。
        /// </summary>
        private BackgroundWorker SendKamokuLinkListWorker
        {
            get
            {
                // Same lazy pattern; the paired handlers post to SendKamokuLinkList and raise
                // SendKamokuLinkListCompleted.
                if (_sendKamokuLinkListWorker == null)
                {
                    _sendKamokuLinkListWorker = new BackgroundWorker();
                    _sendKamokuLinkListWorker.WorkerReportsProgress = false;
                    _sendKamokuLinkListWorker.WorkerSupportsCancellation = false;
                    _sendKamokuLinkListWorker.DoWork += OnSendKamokuLinkList;
                    _sendKamokuLinkListWorker.RunWorkerCompleted += OnSendKamokuLinkListCompleted;
                }
                return _sendKamokuLinkListWorker;
            }
        }

        /// <summary>
        /// 科目一覧送信の実行を委譲するワーカーを取得します。
        /// </summary>
        private BackgroundWorker SendKamokuListWorker
        {
            get
            {
                // Same lazy pattern; the paired handlers post to SendKamokuList and raise
                // SendKamokuListCompleted.
                if (_sendKamokuListWorker == null)
                {
                    _sendKamokuListWorker = new BackgroundWorker();
                    _sendKamokuListWorker.WorkerReportsProgress = false;
                    _sendKamokuListWorker.WorkerSupportsCancellation = false;
                    _sendKamokuListWorker.DoWork += OnSendKamokuList;
                    _sendKamokuListWorker.RunWorkerCompleted += OnSendKamokuListCompleted;
                }
                return _sendKamokuListWorker;
            }
        }

        /// <summary>
        /// 期首残高一覧送信の実行を委譲するワーカーを取得します。
        /// </summary>
        private BackgroundWorker SendKisyuZandakaListWorker
        {
            get
            {
                // Same lazy pattern; the paired handlers post to SendKisyuZandakaList and raise
                // SendKisyuZandakaListCompleted.
                if (_sendKisyuZandakaListWorker == null)
                {
                    _sendKisyuZandakaListWorker = new BackgroundWorker();
                    _sendKisyuZandakaListWorker.WorkerReportsProgress = false;
                    _sendKisyuZandakaListWorker.WorkerSupportsCancellation = false;
                    _sendKisyuZandakaListWorker.DoWork += OnSendKisyuZandakaList;
                    _sendKisyuZandakaListWorker.RunWorkerCompleted += OnSendKisyuZandakaListCompleted;
                }
                return _sendKisyuZandakaListWorker;
            }
        }
        #endregion

        #region メソッド

        /// <summary>
        /// リソースを破棄します。（マネージド、アンマネージド）
        /// </summary>
        public void Dispose()
        {
            // Releases the workers and then suppresses finalization, since the finalizer would
            // only repeat the flag update. Calling Dispose a second time does nothing because of
            // the _disposed check.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// アカウント一覧を取得します。
        /// </summary>
        /// <param name="param">アカウント一覧取得用パラメータ</param>
        public void GetAccountListAsync(GetAccountListParam param)
        {
            // A call made while the previous account-list request is still running is dropped
            // silently. No request is sent and no extra Completed event is raised for it, so a
            // caller that needs every call answered must wait for the event before calling again.
            // The parameter object crosses to the worker thread as the same instance, so changes
            // made to it before the event fires can reach the request.
            if (!this.GetAccountListWorker.IsBusy)
            {
                this.GetAccountListWorker.RunWorkerAsync(param);
            }
        }

        /// <summary>
        /// 仕訳一覧を取得します。
        /// </summary>
        /// <param name="param">仕訳一覧取得用パラメータ</param>
        public void GetJournalListAsync(GetJournalListParam param)
        {
            // Same busy check as GetAccountListAsync; param reaches OnGetJournalList through
            // DoWorkEventArgs.Argument, and a call during a running request produces no event.
            if (!this.GetJournalListWorker.IsBusy)
            {
                this.GetJournalListWorker.RunWorkerAsync(param);
            }
        }

        /// <summary>
        /// 会計期間一覧を取得します。
        /// </summary>
        /// <param name="param">会計期間一覧取得用パラメータ</param>
        public void GetKaikeiKikanListAsync(GetKaikeiKikanListParam param)
        {
            // Dropped without notice while a fiscal-period fetch is running; otherwise param
            // travels to OnGetKaikeiKikanList on a thread-pool thread.
            if (!this.GetKaikeiKikanListWorker.IsBusy)
            {
                this.GetKaikeiKikanListWorker.RunWorkerAsync(param);
            }
        }


        /// <summary>
        /// 科目一覧を取得します。
        /// </summary>
        /// <param name="param">科目一覧取得用パラメータ</param>
        public void GetKamokuListAsync(GetKamokuListParam param)
        {
            // Dropped without notice while an account-title fetch is running; the result arrives
            // only through GetKamokuListCompleted.
            if (!this.GetKamokuListWorker.IsBusy)
            {
                this.GetKamokuListWorker.RunWorkerAsync(param);
            }
        }

        /// <summary>
        /// 期首残高一覧を取得します。
        /// </summary>
        /// <param name="param">期首残高一覧取得用パラメータ</param>
        public void GetKisyuZandakaListAsync(GetKisyuZandakaListParam param)
        {
            // Dropped without notice while an opening-balance fetch is running; the result arrives
            // only through GetKisyuZandakaListCompleted.
            if (!this.GetKisyuZandakaListWorker.IsBusy)
            {
                this.GetKisyuZandakaListWorker.RunWorkerAsync(param);
            }
        }

        /// <summary>
        /// 処理状態を取得します。
        /// </summary>
        /// <param name="param">処理状態取得用パラメータ</param>
        public void GetProcessStateAsync(GetProcessStateParam param)
        {
            // Dropped without notice while a state request is running, so repeated status polling
            // has to wait for each GetProcessStateCompleted before asking again.
            if (!this.GetProcessStateWorker.IsBusy)
            {
                this.GetProcessStateWorker.RunWorkerAsync(param);
            }
        }

        /// <summary>
        /// リソース画像を取得します。
        /// </summary>
        /// <param name="param">リソース画像取得用パラメータ</param>
        public void GetResourceImageAsync(GetResourceImageParam param)
        {
            // Dropped without notice while an image fetch is running; a second image requested at
            // that moment is never fetched and never reported.
            if (!this.GetResourceImageWorker.IsBusy)
            {
                this.GetResourceImageWorker.RunWorkerAsync(param);
            }
        }

        /// <summary>
        /// リソースデータを取得します。
        /// </summary>
        /// <param name="param">リソースデータ取得用パラメータ</param>
        public void GetResourceDataAsync(GetResourceDataParam param)
        {
            // Dropped without notice while a resource-data fetch is running; the result arrives
            // only through GetResourceDataCompleted.
            if (!this.GetResourceDataWorker.IsBusy)
            {
                this.GetResourceDataWorker.RunWorkerAsync(param);
            }
        }

        /// <summary>
        /// 処理完了を送信します。
        /// </summary>
        /// <param name="param">処理完了送信用パラメータ</param>
        public void ProcessUpdateAsync(ProcessUpdateParam param)
        {
            // Dropped without notice while a previous ProcessUpdate post is running, so a second
            // completion notice sent too early never reaches the service.
            if (!this.ProcessUpdateWorker.IsBusy)
            {
                this.ProcessUpdateWorker.RunWorkerAsync(param);
            }
        }

        /// <summary>
        /// 仕訳情報リストを送信します。
        /// </summary>
        /// <param name="param">仕訳情報リスト送信用パラメータ</param>
        public void SendJournalListAsync(SendJournalListParam param)
        {
            // Dropped without notice while a send is running. The worker reassigns
            // param.SiwakeList chunk by chunk, so after SendJournalListCompleted the passed object
            // holds only the last chunk sent, not the full list.
            if (!this.SendJournalListWorker.IsBusy)
            {
                this.SendJournalListWorker.RunWorkerAsync(param);
            }
        }

        /// <summary>
        /// 会計期間一覧を送信します。
        /// </summary>
        /// <param name="param">会計期間一覧送信用パラメータ</param>
        public void SendKaikeiKikanListAsync(SendKaikeiKikanListParam param)
        {
            // Dropped without notice while a fiscal-period send is running; the outcome arrives
            // only through SendKaikeiKikanListCompleted.
            if (!this.SendKaikeiKikanListWorker.IsBusy)
            {
                this.SendKaikeiKikanListWorker.RunWorkerAsync(param);
            }
        }

        /// <summary>
        /// 科目リンク一覧を送信します。
        /// </summary>
        /// <param name="param">科目リンク送信一覧用パラメータ</param>
        public void SendKamokuLinkListAsync(SendKamokuLinkListParam param)
        {
            // Dropped without notice while a link-list send is running; the outcome arrives only
            // through SendKamokuLinkListCompleted.
            if (!this.SendKamokuLinkListWorker.IsBusy)
            {
                this.SendKamokuLinkListWorker.RunWorkerAsync(param);
            }
        }

        /// <summary>
        /// 科目一覧を送信します。
        /// </summary>
        /// <param name="param">科目一覧送信用パラメータ</param>
        public void SendKamokuListAsync(SendKamokuListParam param)
        {
            // Dropped without notice while an account-title send is running; the outcome arrives
            // only through SendKamokuListCompleted.
            if (!this.SendKamokuListWorker.IsBusy)
            {
                this.SendKamokuListWorker.RunWorkerAsync(param);
            }
        }

        /// <summary>
        /// 期首残高一覧を送信します。
        /// </summary>
        /// <param name="param">期首残高一覧送信用パラメータ</param>
        public void SendKisyuZandakaListAsync(SendKisyuZandakaListParam param)
        {
            // Dropped without notice while an opening-balance send is running; the outcome arrives
            // only through SendKisyuZandakaListCompleted.
            if (!this.SendKisyuZandakaListWorker.IsBusy)
            {
                this.SendKisyuZandakaListWorker.RunWorkerAsync(param);
            }
        }
        #endregion

        #region プロテクテッド メソッド

        /// <summary>
        /// リソースを破棄します。
        /// </summary>
        /// <param name="disposing">マネージ属性がリソースを破棄する場合はtrue、それ以外の場合はfalse。</param>
        protected virtual void Dispose(bool disposing)
        {
            // The _disposed guard makes every call after the first a no-op, whichever path made
            // the first call.
            if (!_disposed)
            {
                // Workers are released only on the explicit Dispose path. A field that is still
                // null belongs to a worker that was never used and is skipped.
                if (disposing)
                {
                    if (_getAccountListWorker != null)
                    {
                        // The handlers are detached before disposal. If a request is still running
                        // at this point, its completion handler is no longer attached, so its
                        // Completed event is not raised to subscribers.
                        _getAccountListWorker.DoWork -= OnGetAccountList;
                        _getAccountListWorker.RunWorkerCompleted -= OnGetAccountListCompleted;
                        _getAccountListWorker.Dispose();
                        // Setting the field to null means a later access through the property
                        // builds a new worker instead of handing back a disposed one.
                        _getAccountListWorker = null;
                    }
                    if (_getJournalListWorker != null)
                    {
                        _getJournalListWorker.DoWork -= OnGetJournalList;
                        _getJournalListWorker.RunWorkerCompleted -= OnGetJournalListCompleted;
                        _getJournalListWorker.Dispose();
                        _getJournalListWorker = null;
                    }
                    if (_getKaikeiKikanListWorker != null)
                    {
                        _getKaikeiKikanListWorker.DoWork -= OnGetKaikeiKikanList;
                        _getKaikeiKikanListWorker.RunWorkerCompleted -= OnGetKaikeiKikanListCompleted;
                        _getKaikeiKikanListWorker.Dispose();
                        _getKaikeiKikanListWorker = null;
                    }
                    if (_getKamokuListWorker != null)
                    {
                        _getKamokuListWorker.DoWork -= OnGetKamokuList;
                        _getKamokuListWorker.RunWorkerCompleted -= OnGetKamokuListCompleted;
                        _getKamokuListWorker.Dispose();
                        _getKamokuListWorker = null;
                    }
                    if (_getKisyuZandakaListWorker != null)
                    {
                        _getKisyuZandakaListWorker.DoWork -= OnGetKisyuZandakaList;
                        _getKisyuZandakaListWorker.RunWorkerCompleted -= OnGetKisyuZandakaListCompleted;
                        _getKisyuZandakaListWorker.Dispose();
                        _getKisyuZandakaListWorker = null;
                    }
                    if (_getProcessStateWorker != null)
                    {
                        _getProcessStateWorker.DoWork -= OnGetProcessState;
                        _getProcessStateWorker.RunWorkerCompleted -= OnGetProcessStateCompleted;
                        _getProcessStateWorker.Dispose();
                        _getProcessStateWorker = null;
                    }
                    if (_getResourceImageWorker != null)
                    {
                        _getResourceImageWorker.DoWork -= OnGetResourceImage;
                        _getResourceImageWorker.RunWorkerCompleted -= OnGetResourceImageCompleted;
                        _getResourceImageWorker.Dispose();
                        _getResourceImageWorker = null;
                    }
                    if (_getResourceDataWorker != null)
                    {
                        _getResourceDataWorker.DoWork -= OnGetResourceData;
                        _getResourceDataWorker.RunWorkerCompleted -= OnGetResourceDataCompleted;
                        _getResourceDataWorker.Dispose();
                        _getResourceDataWorker = null;
                    }
                    if (_processUpdateWorker != null)
                    {
                        _processUpdateWorker.DoWork -= OnProcessUpdate;
                        _processUpdateWorker.RunWorkerCompleted -= OnProcessUpdateCompleted;
                        _processUpdateWorker.Dispose();
                        _processUpdateWorker = null;
                    }
                    if (_sendJournalListWorker != null)
                    {
                        _sendJournalListWorker.DoWork -= OnSendJournalList;
                        _sendJournalListWorker.RunWorkerCompleted -= OnSendJournalListCompleted;
                        _sendJournalListWorker.Dispose();
                        _sendJournalListWorker = null;
                    }
                    if (_sendKaikeiKikanListWorker != null)
                    {
                        _sendKaikeiKikanListWorker.DoWork -= OnSendKaikeiKikanList;
                        _sendKaikeiKikanListWorker.RunWorkerCompleted -= OnSendKaikeiKikanListCompleted;
                        _sendKaikeiKikanListWorker.Dispose();
                        _sendKaikeiKikanListWorker = null;
                    }
                    if (_sendKamokuLinkListWorker != null)
                    {
                        _sendKamokuLinkListWorker.DoWork -= OnSendKamokuLinkList;
                        _sendKamokuLinkListWorker.RunWorkerCompleted -= OnSendKamokuLinkListCompleted;
                        _sendKamokuLinkListWorker.Dispose();
                        _sendKamokuLinkListWorker = null;
                    }
                    if (_sendKamokuListWorker != null)
                    {
                        _sendKamokuListWorker.DoWork -= OnSendKamokuList;
                        _sendKamokuListWorker.RunWorkerCompleted -= OnSendKamokuListCompleted;
                        _sendKamokuListWorker.Dispose();
                        _sendKamokuListWorker = null;
                    }
                    if (_sendKisyuZandakaListWorker != null)
                    {
                        _sendKisyuZandakaListWorker.DoWork -= OnSendKisyuZandakaList;
                        _sendKisyuZandakaListWorker.RunWorkerCompleted -= OnSendKisyuZandakaListCompleted;
                        _sendKisyuZandakaListWorker.Dispose();
                        _sendKisyuZandakaListWorker = null;
                    }
                }
                // Set on both the explicit and the finalizer path, so neither repeats the cleanup
                // once it has run.
                _disposed = true;
            }
        }

        /// <summary>
        /// アカウント一覧取得の処理を委譲するワーカーのDoWorkイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnGetAccountList(object sender, DoWorkEventArgs e)
        {
            // The 'as' cast yields null for a missing argument or one of another type. In that
            // case no request is made, e.Result stays null, and the Completed event still fires
            // with a null result and no error.
            var param = e.Argument as GetAccountListParam;
            if (param != null)
            {
                // The endpoint name is appended to BaseUrl. A malformed combined string makes the
                // Uri constructor throw UriFormatException, which BackgroundWorker delivers as
                // e.Error.
                var uri = new Uri(BaseUrl + "GetAccountList");
                // Post runs synchronously on the worker thread. Any exception from it, such as a
                // network failure, an HTTP error status or a parsing error, propagates out of
                // DoWork and is delivered as e.Error.
                var result = this.Post(uri, param);
                // A failure the service reports through ErrCode is not an exception here. It
                // arrives as an ordinary result, and subscribers inspect ErrCode themselves.
                e.Result = result;
            }
        }

        /// <summary>
        /// アカウント一覧取得の処理を委譲するワーカーのRunWorkerCompletedイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnGetAccountListCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Errors are logged on the completion side because an exception thrown in DoWork never
            // reaches the caller of the Async method directly.
            if (e.Error != null)
            {
                Trace.TraceError(e.Error.ToString());
            }
            // Copying the delegate to a local keeps a subscriber that unsubscribes on another
            // thread from turning the invoke into a null call after the check.
            var handler = this.GetAccountListCompleted;
            if (handler != null)
            {
                // Reading e.Result while Error is set throws TargetInvocationException, so the
                // condition is tested first and the result becomes null on failure. Otherwise the
                // 'as' cast gives null when DoWork set no result, as with a null parameter, so
                // subscribers must check both Error and a null Result.
                var args = new TabKaiApiAccessCompletedEventArgs((e.Cancelled || e.Error != null) ? null : e.Result as TabKaiApiAccessResult, e.Error, e.Cancelled, e.UserState);
                handler(this, args);
            }
        }

        /// <summary>
        /// 仕訳一覧取得の処理を委譲するワーカーのDoWorkイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnGetJournalList(object sender, DoWorkEventArgs e)
        {
            // A parameter of the wrong type leaves no result and sends no request, exactly as in
            // OnGetAccountList.
            var param = e.Argument as GetJournalListParam;
            if (param != null)
            {
                var uri = new Uri(BaseUrl + "GetJournalList");
                // One request returns the whole journal list in a single response; unlike the send
                // side, nothing here is chunked.
                var result = this.Post(uri, param);
                e.Result = result;
            }
        }

        /// <summary>
        /// 仕訳一覧取得の処理を委譲するワーカーのRunWorkerCompletedイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnGetJournalListCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Same contract as OnGetAccountListCompleted: the error is logged, then subscribers
            // receive a null Result together with the exception.
            if (e.Error != null)
            {
                Trace.TraceError(e.Error.ToString());
            }
            var handler = this.GetJournalListCompleted;
            if (handler != null)
            {
                // This runs on the synchronization context that was current when RunWorkerAsync
                // was called, so a UI-thread caller can touch controls in its handler.
                var args = new TabKaiApiAccessCompletedEventArgs((e.Cancelled || e.Error != null) ? null : e.Result as TabKaiApiAccessResult, e.Error, e.Cancelled, e.UserState);
                handler(this, args);
            }
        }

        /// <summary>
        /// 会計期間一覧取得の処理を委譲するワーカーのDoWorkイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnGetKaikeiKikanList(object sender, DoWorkEventArgs e)
        {
            // A wrong or missing parameter ends the work with a null result and no error.
            var param = e.Argument as GetKaikeiKikanListParam;
            if (param != null)
            {
                var uri = new Uri(BaseUrl + "GetKaikeiKikanList");
                // The returned TabKaiApiAccessResult is passed on untouched; its ErrCode is only
                // logged by Post, never checked here.
                var result = this.Post(uri, param);
                e.Result = result;
            }
        }

        /// <summary>
        /// 会計期間一覧取得の処理を委譲するワーカーのRunWorkerCompletedイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnGetKaikeiKikanListCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Failures are traced here and again carried to subscribers in the event arguments.
            if (e.Error != null)
            {
                Trace.TraceError(e.Error.ToString());
            }
            var handler = this.GetKaikeiKikanListCompleted;
            if (handler != null)
            {
                // The result is null whenever Error is set, so subscribers can't read a partial
                // response after a failure.
                var args = new TabKaiApiAccessCompletedEventArgs((e.Cancelled || e.Error != null) ? null : e.Result as TabKaiApiAccessResult, e.Error, e.Cancelled, e.UserState);
                handler(this, args);
            }
        }

        /// <summary>
        /// 科目一覧取得の処理を委譲するワーカーのDoWorkイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnGetKamokuList(object sender, DoWorkEventArgs e)
        {
            // Returns without a result for a null or mistyped parameter, which subscribers see as
            // a null Result with no Error.
            var param = e.Argument as GetKamokuListParam;
            if (param != null)
            {
                var uri = new Uri(BaseUrl + "GetKamokuList");
                // A single POST; the service's reply body is the deserialized
                // TabKaiApiAccessResult.
                var result = this.Post(uri, param);
                e.Result = result;
            }
        }

        /// <summary>
        /// 科目一覧取得の処理を委譲するワーカーのRunWorkerCompletedイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnGetKamokuListCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Errors are traced; cancellation can't occur because cancellation is switched off for
            // this worker.
            if (e.Error != null)
            {
                Trace.TraceError(e.Error.ToString());
            }
            var handler = this.GetKamokuListCompleted;
            if (handler != null)
            {
                // The same null-on-failure rule applies as for the other completion handlers.
                var args = new TabKaiApiAccessCompletedEventArgs((e.Cancelled || e.Error != null) ? null : e.Result as TabKaiApiAccessResult, e.Error, e.Cancelled, e.UserState);
                handler(this, args);
            }
        }

        /// <summary>
        /// 期首残高一覧取得の処理を委譲するワーカーのDoWorkイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnGetKisyuZandakaList(object sender, DoWorkEventArgs e)
        {
            // A wrong or missing parameter ends the work with no request sent.
            var param = e.Argument as GetKisyuZandakaListParam;
            if (param != null)
            {
                var uri = new Uri(BaseUrl + "GetKisyuZandakaList");
                // A single POST; errors propagate to the completion handler as e.Error.
                var result = this.Post(uri, param);
                e.Result = result;
            }
        }

        /// <summary>
        /// 期首残高一覧取得の処理を委譲するワーカーのRunWorkerCompletedイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnGetKisyuZandakaListCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Errors are traced before subscribers are notified.
            if (e.Error != null)
            {
                Trace.TraceError(e.Error.ToString());
            }
            var handler = this.GetKisyuZandakaListCompleted;
            if (handler != null)
            {
                // Subscribers get a null Result when the request threw or when no request was
                // made.
                var args = new TabKaiApiAccessCompletedEventArgs((e.Cancelled || e.Error != null) ? null : e.Result as TabKaiApiAccessResult, e.Error, e.Cancelled, e.UserState);
                handler(this, args);
            }
        }

        /// <summary>
        /// 処理状態取得の処理を委譲するワーカーのDoWorkイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnGetProcessState(object sender, DoWorkEventArgs e)
        {
            // A null or mistyped parameter skips the request entirely.
            var param = e.Argument as GetProcessStateParam;
            if (param != null)
            {
                var uri = new Uri(BaseUrl + "GetProcessState");
                // Each state query is a separate POST; nothing is cached between calls.
                var result = this.Post(uri, param);
                e.Result = result;
            }
        }

        /// <summary>
        /// 処理状態取得の処理を委譲するワーカーのRunWorkerCompletedイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnGetProcessStateCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Errors are traced before subscribers are notified.
            if (e.Error != null)
            {
                Trace.TraceError(e.Error.ToString());
            }
            var handler = this.GetProcessStateCompleted;
            if (handler != null)
            {
                // The same null-on-failure rule applies as elsewhere.
                var args = new TabKaiApiAccessCompletedEventArgs((e.Cancelled || e.Error != null) ? null : e.Result as TabKaiApiAccessResult, e.Error, e.Cancelled, e.UserState);
                handler(this, args);
            }
        }

        /// <summary>
        /// リソース画像取得の処理を委譲するワーカーのDoWorkイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnGetResourceImage(object sender, DoWorkEventArgs e)
        {
            // A null or mistyped parameter skips the request.
            var param = e.Argument as GetResourceImageParam;
            if (param != null)
            {
                // The image endpoint is named GetImage, unlike the method and worker names, and
                // any image content comes back inside the TabKaiApiAccessResult.
                var uri = new Uri(BaseUrl + "GetImage");
                var result = this.Post(uri, param);
                e.Result = result;
            }
        }

        /// <summary>
        /// リソース画像取得の処理を委譲するワーカーのRunWorkerCompletedイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnGetResourceImageCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Errors are traced before subscribers are notified.
            if (e.Error != null)
            {
                Trace.TraceError(e.Error.ToString());
            }
            var handler = this.GetResourceImageCompleted;
            if (handler != null)
            {
                // The same null-on-failure rule applies as elsewhere.
                var args = new TabKaiApiAccessCompletedEventArgs((e.Cancelled || e.Error != null) ? null : e.Result as TabKaiApiAccessResult, e.Error, e.Cancelled, e.UserState);
                handler(this, args);
            }
        }

        /// <summary>
        /// リソースデータ取得の処理を委譲するワーカーのDoWorkイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnGetResourceData(object sender, DoWorkEventArgs e)
        {
            // A null or mistyped parameter skips the request.
            var param = e.Argument as GetResourceDataParam;
            if (param != null)
            {
                var uri = new Uri(BaseUrl + "GetResourceData");
                // A single POST to GetResourceData.
                var result = this.Post(uri, param);
                e.Result = result;
            }
        }

        /// <summary>
        /// リソースデータ取得の処理を委譲するワーカーのRunWorkerCompletedイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnGetResourceDataCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Errors are traced before subscribers are notified.
            if (e.Error != null)
            {
                Trace.TraceError(e.Error.ToString());
            }
            var handler = this.GetResourceDataCompleted;
            if (handler != null)
            {
                // The same null-on-failure rule applies as elsewhere.
                var args = new TabKaiApiAccessCompletedEventArgs((e.Cancelled || e.Error != null) ? null : e.Result as TabKaiApiAccessResult, e.Error, e.Cancelled, e.UserState);
                handler(this, args);
            }
        }

        /// <summary>
        /// 処理完了の処理を委譲するワーカーのDoWorkイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnProcessUpdate(object sender, DoWorkEventArgs e)
        {
            // A null or mistyped parameter skips the request, so no completion notice reaches the
            // service.
            var param = e.Argument as ProcessUpdateParam;
            if (param != null)
            {
                var uri = new Uri(BaseUrl + "ProcessUpdate");
                // A single POST to ProcessUpdate; the service's ErrCode comes back in the result
                // for subscribers to check.
                var result = this.Post(uri, param);
                e.Result = result;
            }
        }

        /// <summary>
        /// 処理完了の処理を委譲するワーカーのRunWorkerCompletedイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnProcessUpdateCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Errors are traced before subscribers are notified.
            if (e.Error != null)
            {
                Trace.TraceError(e.Error.ToString());
            }
            var handler = this.ProcessUpdateCompleted;
            if (handler != null)
            {
                // The same null-on-failure rule applies as elsewhere.
                var args = new TabKaiApiAccessCompletedEventArgs((e.Cancelled || e.Error != null) ? null : e.Result as TabKaiApiAccessResult, e.Error, e.Cancelled, e.UserState);
                handler(this, args);
            }
        }

        /// <summary>
        /// 仕訳情報リスト送信の処理を委譲するワーカーのDoWorkイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnSendJournalList(object sender, DoWorkEventArgs e)
        {
            var param = e.Argument as SendJournalListParam;
            // The early return leaves e.Result null, matching the other handlers for a missing or
            // mistyped parameter.
            if (param == null)
            {
                return;
            }

            // The full list is captured before the loop because param.SiwakeList is reassigned on
            // every pass below.
            var siwakeList = param.SiwakeList;
            // Stays null if the loop body never runs, so a list that yields no chunks completes
            // with a null result and no error.
            TabKaiApiAccessResult result = null;
            var uri = new Uri(BaseUrl + "SendJournalList");

            // Each group that Chunk produces for the configured
            // ConfigHelper.Default.TabKaiSplitSize is sent as its own POST, in list order, one
            // after another on this worker thread.
            foreach (var chunkedSiWakeList in siwakeList.Chunk(ConfigHelper.Default.TabKaiSplitSize))
            {
                // The caller's parameter object is reused, so all its other fields are resent
                // unchanged with every chunk, and the object keeps the last chunk afterwards.
                param.SiwakeList = chunkedSiWakeList.ToList() ;
                result = this.Post(uri, param);
                // Sending stops at the first chunk that returns no result. Chunks after it are not
                // sent, and chunks already accepted are not undone here.
                if (result == null)
                {
                    break;
                }
                // Zero is the only ErrCode this loop treats as success. Any other value stops the
                // sequence, and that failing chunk's result becomes the reported one.
                if (result.ErrCode != 0)
                {
                    break;
                }
            }
            // On full success this is the last chunk's result only, so Result payloads from
            // earlier chunks are not passed on.
            e.Result = result;
        }

        /// <summary>
        /// 仕訳情報リスト送信の処理を委譲するワーカーのRunWorkerCompletedイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnSendJournalListCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Trace.TraceError(e.Error.ToString());
            }
            var handler = this.SendJournalListCompleted;
            if (handler != null)
            {
                var args = new TabKaiApiAccessCompletedEventArgs((e.Cancelled || e.Error != null) ? null : e.Result as TabKaiApiAccessResult, e.Error, e.Cancelled, e.UserState);
                handler(this, args);
            }
        }

        /// <summary>
        /// 会計期間一覧送信の処理を委譲するワーカーのDoWorkイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnSendKaikeiKikanList(object sender, DoWorkEventArgs e)
        {
            var param = e.Argument as SendKaikeiKikanListParam;
            if (param != null)
            {
                var uri = new Uri(BaseUrl + "SendKaikeiKikanList");
                var result = this.Post(uri, param);
                e.Result = result;
            }
        }

        /// <summary>
        /// 会計期間一覧送信の処理を委譲するワーカーのRunWorkerCompletedイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnSendKaikeiKikanListCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Trace.TraceError(e.Error.ToString());
            }
            var handler = this.SendKaikeiKikanListCompleted;
            if (handler != null)
            {
                var args = new TabKaiApiAccessCompletedEventArgs((e.Cancelled || e.Error != null) ? null : e.Result as TabKaiApiAccessResult, e.Error, e.Cancelled, e.UserState);
                handler(this, args);
            }
        }

        /// <summary>
        /// 科目リンク送信一覧の処理を委譲するワーカーのDoWorkイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnSendKamokuLinkList(object sender, DoWorkEventArgs e)
        {
            var param = e.Argument as SendKamokuLinkListParam;
            if (param != null)
            {
                var uri = new Uri(BaseUrl + "SendKamokuLinkList");
                var result = this.Post(uri, param);
                e.Result = result;
            }
        }

        /// <summary>
        /// 科目リンク送信の処理を委譲するワーカーのRunWorkerCompletedイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnSendKamokuLinkListCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Trace.TraceError(e.Error.ToString());
            }
            var handler = this.SendKamokuLinkListCompleted;
            if (handler != null)
            {
                var args = new TabKaiApiAccessCompletedEventArgs((e.Cancelled || e.Error != null) ? null : e.Result as TabKaiApiAccessResult, e.Error, e.Cancelled, e.UserState);
                handler(this, args);
            }
        }

        /// <summary>
        /// 科目一覧送信の処理を委譲するワーカーのDoWorkイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnSendKamokuList(object sender, DoWorkEventArgs e)
        {
            var param = e.Argument as SendKamokuListParam;
            if (param != null)
            {
                var uri = new Uri(BaseUrl + "SendKamokuList");
                var result = this.Post(uri, param);
                e.Result = result;
            }
        }

        /// <summary>
        /// 科目一覧送信の処理を委譲するワーカーのRunWorkerCompletedイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnSendKamokuListCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Trace.TraceError(e.Error.ToString());
            }
            var handler = this.SendKamokuListCompleted;
            if (handler != null)
            {
                var args = new TabKaiApiAccessCompletedEventArgs((e.Cancelled || e.Error != null) ? null : e.Result as TabKaiApiAccessResult, e.Error, e.Cancelled, e.UserState);
                handler(this, args);
            }
        }

        /// <summary>
        /// 期首残高一覧送信の処理を委譲するワーカーのDoWorkイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnSendKisyuZandakaList(object sender, DoWorkEventArgs e)
        {
            var param = e.Argument as SendKisyuZandakaListParam;
            if (param != null)
            {
                var uri = new Uri(BaseUrl + "SendKisyuZandakaList");
                var result = this.Post(uri, param);
                e.Result = result;
            }
        }

        /// <summary>
        /// 期首残高一覧送信の処理を委譲するワーカーのRunWorkerCompletedイベントで実行されるメソッドです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnSendKisyuZandakaListCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Trace.TraceError(e.Error.ToString());
            }
            var handler = this.SendKisyuZandakaListCompleted;
            if (handler != null)
            {
                var args = new TabKaiApiAccessCompletedEventArgs((e.Cancelled || e.Error != null) ? null : e.Result as TabKaiApiAccessResult, e.Error, e.Cancelled, e.UserState);
                handler(this, args);
            }
        }

        /// <summary>
        /// POST実行
        /// </summary>
        /// <typeparam name="TParam">送信データの型</typeparam>
        /// <param name="uri">URI</param>
        /// <param name="param">送信データ</param>
        /// <returns>受信データ</returns>
        private TabKaiApiAccessResult Post<TParam>(Uri uri, TParam param) where TParam : class
        {
            // Timing starts before serialization, so the logged elapsed time covers encryption,
            // upload and response parsing.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            try
            {
                Trace.TraceInformation(this.GetType().FullName + ".Post() method is called.");
                Trace.TraceInformation("Url = " + uri.ToString());
                // This serialization feeds only the log line; the body below serializes param a
                // second time, so both reflect the object's state at this moment.
                string jsonStrParam = JsonUtil.SerializeToString(param);
                Trace.TraceInformation("Param = " + jsonStrParam);
                StringBuilder sb = new StringBuilder();
                // The body is a single form field with an empty name: '=' followed by the escaped
                // value. Under application/x-www-form-urlencoded rules, the whole payload is
                // therefore one unnamed value.
                sb.Append("=");
                // The order is JSON, then EncryptUtil.Encrypt, then escaping. Because escaping
                // runs last, any reserved characters in the encrypted text survive form decoding
                // on the receiving side.
                sb.Append(this.EscapeDataString(EncryptUtil.Encrypt(JsonUtil.SerializeToString(param))));
                // A new helper and request are built for every call from _netModel, so network
                // settings are applied per request.
                var helper = new HttpWebRequestHelper(_netModel);
                HttpWebRequest request = helper.Create(uri);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                // This is the UTF-8 byte count of '=' plus the escaped text. Escaping leaves only
                // ASCII, so it equals the character count; for example, a 40-character escaped
                // value gives 41. HttpWebRequest requires the bytes actually written to match this
                // value.
                request.ContentLength = Encoding.GetEncoding("UTF-8").GetByteCount(sb.ToString());
                // StreamWriter's default encoding is UTF-8 without a byte order mark, so it writes
                // exactly the counted bytes. Disposing the writer closes the request stream, which
                // has to happen before GetResponse.
                using (StreamWriter writer = new StreamWriter(request.GetRequestStream()))
                {
                    writer.Write(sb.ToString());
                }
                // GetResponse throws WebException for error status codes and connection failures,
                // which falls into the catch below. Only the response stream is wrapped in using.
                using (Stream stream = ((HttpWebResponse)request.GetResponse()).GetResponseStream())
                {
                    // The JSON is read directly from the response stream; ErrCode and Result are
                    // then logged before the object is returned.
                    var result = JsonUtil.Deserialize<TabKaiApiAccessResult>(stream);
                    // A null deserialization result would throw here and go through the catch like
                    // any other failure.
                    Trace.TraceInformation("ErrCode = " + result.ErrCode.ToString());
                    Trace.TraceInformation("Result = " + result.Result);
                    sw.Stop();
                    Trace.TraceInformation("ElapsedTime = " + sw.Elapsed.ToString());
                    return result;
                }
            }
            catch
            {
                // Failures also log the elapsed time. The bare throw then rethrows the original
                // exception with its stack, so the worker reports it through e.Error.
                sw.Stop();
                Trace.TraceInformation("ElapsedTime = " + sw.Elapsed.ToString());
                throw;
            }
        }

        /// <summary>
        /// 32000文字単位でエスケープします。
        /// （Escape出来る件数の限界対応）
        /// </summary>
        /// <param name="stringToEscape">エスケープ対象文字列</param>
        /// <returns>エスケープ済み文字列</returns>
        private string EscapeDataString(string stringToEscape)
        {
            // Splits the input into slices of at most 32000 characters, escapes each slice with
            // Uri.EscapeDataString, and appends the results in order. The loop ends once a slice
            // comes out empty.
            string stringForEscape = string.Empty;
            int currentPosition = 0;
            StringBuilder sb = new StringBuilder();
            // For a 70000-character input: position 0 takes characters 0 to 31999, position 32000
            // takes 32000 to 63999, and position 64000 finds 96000 >= 70000 and takes the last
            // 6000. The next pass finds the position at the end, gets an empty slice and stops.
            while (true)
            {
                // Reached on the pass after the final slice, or on the first pass for an empty
                // input, which therefore returns an empty string.
                if (currentPosition >= stringToEscape.Length)
                {
                    stringForEscape = string.Empty;
                    currentPosition = stringToEscape.Length;
                }
                else if (currentPosition + 32000 >= stringToEscape.Length)
                {
                    // With exactly 32000 characters left, the >= test sends them all here as the
                    // final slice, instead of taking a full slice and then a separate empty one.
                    stringForEscape = stringToEscape.Substring(currentPosition, stringToEscape.Length - currentPosition);
                    currentPosition = stringToEscape.Length;
                }
                else
                {
                    // This is a full slice. The position moves forward by exactly the number of
                    // characters taken, so no character is skipped or repeated.
                    stringForEscape = stringToEscape.Substring(currentPosition, 32000);
                    currentPosition += 32000;
                }
                // An empty slice is the only exit from the loop. A null input throws at .Length
                // before reaching this check.
                if (string.IsNullOrEmpty(stringForEscape))
                {
                    break;
                }
                // Each escaped slice is appended immediately, so the output keeps the slices in
                // input order.
                sb.Append(Uri.EscapeDataString(stringForEscape));
            }
            return sb.ToString();
        }
        #endregion
    }
}
