/*
 * Holds the Code and Message that response types share, and lets callers chain work on success.
 * The JSON Code and Message values land in private setters that convert them. The code goes
 * through ToKTLResultCode, and a non-empty message goes through DecryptStringAES. Those getters
 * throw NotSupportedException, so these types can be read from JSON, but serializing them throws.
 */
using Evnevo.KTLWebAPI.Client.Constants;
using System;
using System.Runtime.Serialization;

namespace Evnevo.KTLWebAPI.Client.Web
{
    [DataContract]
    internal abstract class ResultBaseKTL
    {
        [IgnoreDataMember]
        public KTLResultCode Code { get; set; }

        [DataMember(Name = "Code")]
        private string EncryptedErrCode
        {
            get { throw new NotSupportedException(); }
            set { Code = value.ToKTLResultCode(); }
        }

        [IgnoreDataMember]
        public string Message { get; set; }

        [DataMember(Name = "Message")]
        private string EncryptedResult
        {
            get { throw new NotSupportedException(); }
            set { Message = string.IsNullOrEmpty(value) ? "" : value.DecryptStringAES(); }
        }

        public ResultBaseKTL() { }

        public ResultBaseKTL(KTLResultCode code, string rslt)
        {
            Code = code;
            Message = rslt;
        }
    }

    internal static class ResultBaseKTLExt
    {
        public static ResultBaseKTL ContinueIfSucceeded(this ResultBaseKTL state, Action action)
        {
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }
            // A non-success result is returned untouched, so later actions in a chain are skipped.
            if (state.Code !=KTLResultCode.Succeeded)
            {
                return state;
            }
            if (action == null)
            {
                return state;
            }
            action.Invoke();
            return state;
        }
    }
}
