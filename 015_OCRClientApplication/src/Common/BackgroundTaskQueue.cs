/*
 * Runs queued work one item after another on the thread pool, in the order it was queued. A failing
 * item does not stop the ones after it. WhenIdleAsync completes once everything queued so far has
 * run, so a caller can wait for the queue to drain.
 */
using System;
using System.Threading.Tasks;

namespace OCRClient.Application.Common
{
    public class BackgroundTaskQueue : IBackgroundTaskQueue
    {
        private readonly object _lock = new object();
        private Task _tail = Task.FromResult(0);

        public void Enqueue(Func<Task> workItem)
        {
            if (workItem == null) throw new ArgumentNullException(nameof(workItem));
            lock (_lock)
            {
                _tail = _tail.ContinueWith(_ => Task.Run(workItem), TaskScheduler.Default).Unwrap();
            }
        }

        /// <summary>
        /// キューに入っている処理がすべて終わるまで待つ（失敗した処理の例外は返さない）。
        /// </summary>
        public Task WhenIdleAsync()
        {
            lock (_lock)
            {
                return _tail.ContinueWith(_ => { }, TaskScheduler.Default);
            }
        }
    }
}
