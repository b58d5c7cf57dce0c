/*
 * Provides a one-way cancellation flag backed by a ManualResetEvent. Cancel signals the event,
 * IsCancellationRequested polls it without blocking, and CancellationWaitHandle exposes it so that
 * waits can also end on cancellation. Nothing in the class resets the event, so once cancelled an
 * instance stays cancelled. After Dispose, every public member throws ObjectDisposedException.
 */
using System;
using System.Threading;

namespace Evnevo.CSAM.Common
{
    internal class Cancelable : IDisposable
    {
        bool _disposed;
        private object _syncLock = new object();     // オブジェクトの排他制御用オブジェクト
        /// <summary>
        /// Starts unsignaled, so a new instance reports no cancellation until Cancel is called.
        /// </summary>
        private ManualResetEvent _cancellationEvent = new ManualResetEvent(false);   // キャンセル イベント

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Cancelable()
        {
        }

        /// <summary>デストラクタ</summary>
        ~Cancelable()
        {
            // Passes false, so a finalizer run only marks the object disposed and does not close
            // the event itself.
            Dispose(false);
        }

        /// <summary>キャンセル用のWaitHandleを取得します</summary>
        public WaitHandle CancellationWaitHandle
        {
            get
            {
                this.ThrowIfDisposed();
                lock (_syncLock)
                    return _cancellationEvent;
            }
        }

        /// <summary>オブジェクトにキャンセルの要求を行います</summary>
        public void Cancel()
        {
            this.ThrowIfDisposed();
            lock (_syncLock)
                _cancellationEvent.Set();
        }

        /// <summary>キャンセルの要求の有無を確認します</summary>
        public bool IsCancellationRequested
        {
            get
            {
                this.ThrowIfDisposed();
                // A zero timeout makes WaitOne return the current signal state at once instead of
                // blocking.
                lock (_syncLock)
                    return _cancellationEvent.WaitOne(0, false);
            }
        }

        /// <summary>ObjectDisposedを投げる</summary>
        private void ThrowIfDisposed()
        {
            if (_disposed) throw new ObjectDisposedException("already disposed");
        }

        // Dispose(bool disposing) は実際のクリーンアップ作業を実行します
        protected virtual void Dispose(bool disposing)
        {
            // Repeat calls return here, so Dispose may be called more than once.
            if (_disposed) return;
            if (disposing)
            {
                // Free other state (managed objects).
                _cancellationEvent.Close();
            }

            _disposed = true;
        }

        // Disposeメソッドを呼び出すパブリックなメソッドです。
        public void Dispose()
        {
            // このオブジェクトに対してクリーンアップ コードを実行します。
            // Dispose(bool disposing) メソッドを呼び出します。
            Dispose(true);

            // ガベージ コレクタが Dispose を呼び出さないようにします。
            GC.SuppressFinalize(this);
        }

        /// <summary>キャンセル例外を投げます</summary>
        public void ThrowCancelledException()
        {
            // Always throws: ObjectDisposedException when already disposed, otherwise
            // CancelledException.
            this.ThrowIfDisposed();
            throw new CancelledException("operation cancelled");
        }
    }
}
