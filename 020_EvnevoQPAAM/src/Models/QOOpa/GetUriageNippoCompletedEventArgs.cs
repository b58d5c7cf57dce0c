/*
 * Carries the result of an asynchronous fetch: the QOOpaToAcc payload, plus the error,
 * cancellation flag and user state held by AsyncCompletedEventArgs.
 */
using System;

namespace Evnevo.QPAAM.Models.QOOpa
{
    public class GetUriageNippoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private QOOpaToAcc _qoopaToAcc;

        public GetUriageNippoCompletedEventArgs(QOOpaToAcc qoopaToAcc, Exception error, bool canceled, object state)
            : base(error, canceled, state)
        {
            _qoopaToAcc = qoopaToAcc;
        }

        public QOOpaToAcc QOOpaToAcc
        {
            get
            {
                // Throws if the operation was cancelled or failed, so check HasError and Cancelled
                // before reading the payload.
                this.RaiseExceptionIfNecessary();
                return _qoopaToAcc;
            }
        }

        public bool HasError
        {
            get
            {
                return Error != null ? true : false;
            }
        }
    }
}
