namespace Evnevo.QPAAM.Models.QOOpa
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;

    /// <summary>
    /// Represents a business object of the regist to QOOpa.
    /// </summary>
    public interface IQOOpaModel : IDisposable
    {
        event EventHandler<GetUriageNippoCompletedEventArgs> GetUriageNippoCompleted;

        event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        bool IsBusy { get; }

        NameValueCollection QueryParam { get; set; }

        NameValueCollection LoginData { get; set; }

        void GetUriageNippoAsync(string userId, string password, bool isSelectedTempo, int tempoId, int torihikiHidukeFrom, int torihikiHidukeTo);

        void CancelAsync();
    }

    /// <summary>
    /// The error code of the GetUriageNippo operation.
    /// </summary>
    public enum GetUriageNippoErrorCode
    {
        /// <summary>No data in the range.</summary>
        NoData,

        /// <summary>Invalid tempoId.</summary>
        InvalidTempo,

        /// <summary>Authentication error.</summary>
        AuthError,
    }

    /// <summary>
    /// The exception that is thrown when the GetUriageNippo operation fails.
    /// </summary>
    public class GetUriageNippoException : Exception
    {
        public GetUriageNippoException(GetUriageNippoErrorCode errorCode)
            : base(errorCode.ToString())
        {
            this.ErrorCode = errorCode;
        }

        public GetUriageNippoErrorCode ErrorCode { get; private set; }
    }
}
