/*
 * Holds a second response shape, whose ErrCode arrives as plain text and whose Result alone is
 * encrypted. A matching ContinueIfSucceeded runs an action only while ErrCode is OK. The
 * constructors let a result be built locally from a code and a text.
 */
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Entities;
using System;
using System.Runtime.Serialization;

namespace Evnevo.DSAM.Web
{
    [DataContract()]
    internal abstract class ResultBaseOp
    {
        [IgnoreDataMember]
        public DsamResultCode ErrCode { get; set; }

        /// <summary>
        /// Unlike ResultBase, the code is converted with ToDsamResultCode without being decrypted
        /// first.
        /// </summary>
        [DataMember(Name = "ErrCode")]
        private string EncryptedErrCode { get { return null; } set { ErrCode = value.ToDsamResultCode(); } }

        [IgnoreDataMember]
        public string Result { get; set; }

        [DataMember(Name = "Result")]
        private string EncryptedResult
        {
            get { return null; }
            // Null or empty Result text becomes an empty string without decryption, since
            // DecryptStringAES throws on null.
            set { Result = string.IsNullOrEmpty(value) ? "" : value.DecryptStringAES(); }
        }

        public ResultBaseOp() { }

        public ResultBaseOp(DsamResultCode code, string rslt)
        {
            this.ErrCode = code;
            this.Result = rslt;
        }
    }

    // ErrCodeがOKならactionを実行（ResultBaseOp用）
    internal static class ResultBaseOpExt
    {
        public static ResultBaseOp ContinueIfSucceeded(this ResultBaseOp state, Action action)
        {
            if (state == null) { throw new ArgumentNullException(nameof(state)); }

            if (state.ErrCode != DsamResultCode.OK) { return state; }

            if (action == null) { return state; }

            action.Invoke();

            return state;
        }
    }

    internal class SimpleResult : ResultBase {  }

    [DataContract]
    internal class SimpleResultOp : ResultBaseOp
    {
        public SimpleResultOp() { }

        public SimpleResultOp(DsamResultCode code, string rslt) : base(code, rslt) { }
    }

}
