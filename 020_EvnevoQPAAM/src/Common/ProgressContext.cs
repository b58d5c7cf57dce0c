namespace Evnevo.QPAAM.Common
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Defines the object that contains the progress, cancel informations.
    /// </summary>
    public class ProgressContext : IProgressContext, IProgressContext<ProgressReport>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressContext" /> class.
        /// </summary>
        /// <param name="worker">A background worker.</param>
        /// <param name="arguments">A event arguments of background worker.</param>
        public ProgressContext(BackgroundWorker worker, DoWorkEventArgs arguments)
        {
            if (worker == null)
            {
                throw new ArgumentNullException("worker");
            }

            if (arguments == null)
            {
                throw new ArgumentNullException("arguments");
            }

            this.Worker = worker;
            this.Arguments = arguments;
        }

        /// <summary>
        /// Gets a background worker object.
        /// </summary>
        /// <value>
        /// A background worker.
        /// </value>
        public BackgroundWorker Worker { get; private set; }

        /// <summary>
        /// Gets a event arguments of background worker.
        /// </summary>
        /// <value>
        /// A event arguments of background worker.
        /// </value>
        public DoWorkEventArgs Arguments { get; private set; }

        /// <summary>
        /// Clears the context.
        /// </summary>
        public void Clear()
        {
            // After Clear, every other member throws NullReferenceException, because they use
            // Worker and Arguments without null checks.
            this.Worker = null;
            this.Arguments = null;
        }

        /// <summary>
        /// Checks the cancellation pending.
        /// </summary>
        /// <returns>
        /// Whether or not a cancellation request has been made.
        /// </returns>
        public bool CheckCancellationPending()
        {
            // Cancel is set only when the worker supports cancellation. Once set it stays true, so
            // later calls keep reporting cancellation.
            if (this.Worker.WorkerSupportsCancellation && this.Worker.CancellationPending)
            {
                // Setting Cancel on the DoWork arguments makes the worker's completed event report
                // the run as cancelled.
                this.Arguments.Cancel = true;
            }

            return this.Arguments.Cancel;
        }

        /// <summary>
        /// Threws if cancellation pending.
        /// </summary>
        /// <exception cref="ProgressCancellationExcpetion">
        /// A cancellation request has been made.
        /// </exception>
        public void ThrowIfCancellationPending()
        {
            if (this.CheckCancellationPending())
            {
                throw new ProgressCancellationExcpetion();
            }
        }

        /// <summary>
        /// Reports the progress.
        /// </summary>
        /// <param name="report">The report.</param>
        public void Report(ProgressReport report)
        {
            this.ReportInternal(report);
        }

        /// <summary>
        /// Reports the internal.
        /// </summary>
        /// <param name="report">The report.</param>
        private void ReportInternal(ProgressReport report)
        {
            // Reporting is skipped when the worker does not report progress, because
            // ReportProgress would throw InvalidOperationException in that case.
            if (this.Worker.WorkerReportsProgress)
            {
                // A null percentage is reported as 0, and the full report is passed along as the
                // user state.
                int percent = (report.ProgressPercentage == null) ? 0 : (int)report.ProgressPercentage;
                this.Worker.ReportProgress(percent, report);
            }
        }
    }
}
