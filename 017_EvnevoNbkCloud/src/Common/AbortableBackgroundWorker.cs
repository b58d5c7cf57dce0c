/*
 * A BackgroundWorker whose work can be stopped at once with Abort (the code of 009's private class
 * of the same name, which ProgressForm uses).
 */
using System.ComponentModel;
using System.Threading;

namespace Evnevo.Nbk.Cloud.Common
{
    public class AbortableBackgroundWorker : BackgroundWorker
    {
        /// <summary>
        /// Thread running OnDoWork, captured when work starts; null before that and after
        /// Abort.
        /// </summary>
        private Thread _workerThread;

        /// <summary>
        /// Raises ThreadAbortException on the captured thread, then clears the field so a
        /// second call does nothing.
        /// </summary>
        public void Abort() {
            if (_workerThread != null) {
                _workerThread.Abort();
                _workerThread = null;
            }
        }

        /// <summary>
        /// Records the current thread before the handlers run so Abort has a target. A
        /// ThreadAbortException caught here marks the result as cancelled, and ResetAbort stops
        /// the exception from being rethrown after the catch, so RunWorkerCompleted still fires
        /// and reports Cancelled.
        /// </summary>
        protected override void OnDoWork(DoWorkEventArgs e) {
            _workerThread = Thread.CurrentThread;
            try {
                base.OnDoWork(e);
            } catch (ThreadAbortException) {
                e.Cancel = true;
                Thread.ResetAbort();
            }
        }
    }
}
