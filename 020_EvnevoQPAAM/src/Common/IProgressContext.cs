namespace Evnevo.QPAAM.Common
{
    using System;

    /// <summary>
    /// Defines the progress, cancel informations of a background operation.
    /// </summary>
    public interface IProgressContext
    {
        void Clear();

        bool CheckCancellationPending();

        void ThrowIfCancellationPending();

        void Report(ProgressReport report);
    }

    /// <summary>
    /// Defines the progress report of the type.
    /// </summary>
    /// <typeparam name="T">The type of the report.</typeparam>
    public interface IProgressContext<T>
    {
        void Report(T report);
    }

    /// <summary>
    /// Represents a progress report.
    /// </summary>
    public class ProgressReport
    {
        public int? ProgressPercentage { get; set; }
    }

    /// <summary>
    /// The exception that is thrown when a cancellation request has been made.
    /// </summary>
    public class ProgressCancellationExcpetion : Exception
    {
    }
}
