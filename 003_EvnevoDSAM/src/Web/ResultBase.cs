/*
 * Gives web service responses a common error code and message, both delivered encrypted and
 * decrypted as they are deserialized. Extension methods chain further steps only while the code is
 * OK. Each step either keeps the current result or replaces it with the result it returns, so the
 * first failing result is what reaches the caller.
 */
using Evnevo.DSAM.Constants;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evnevo.DSAM.Web
{
    [DataContract]
    internal abstract class ResultBase
    {
        [IgnoreDataMember]
        public DsamResultCode ErrCode { get; set; }

        /// <summary>
        /// The serializer fills this private member. Its setter decrypts the incoming text and maps
        /// it to DsamResultCode, and its getter returns null, so the decoded value is reachable
        /// only through ErrCode.
        /// </summary>
        [DataMember(Name = "ErrCode")]
        private string EncryptedErrCode { get { return null; } set { ErrCode = value.DecryptStringAES().ToDsamResultCode(); } }

        [IgnoreDataMember]
        public string ErrMessage { get; set; }

        [DataMember(Name = "ErrMessage")]
        private string EncryptedErrMessage { get { return null; } set { ErrMessage = value.DecryptStringAES(); } }
    }

    // ErrCodeがOKならactionを実行
    internal static class ResultBaseExtension
    {
        public static ResultBase ContinueIfSucceeded(this ResultBase state, Action action)
        {
            if (state == null) { throw new ArgumentNullException(nameof(state)); }

            if (state.ErrCode != DsamResultCode.OK) { return state; }

            if (action == null) { return state; }

            action.Invoke();

            return state;
        }

        /// <summary>
        /// Unlike the Action overload, the returned result replaces state, so a failing code from
        /// func stops any later ContinueIfSucceeded in the chain.
        /// </summary>
        public static ResultBase ContinueIfSucceeded(this ResultBase state, Func<ResultBase> func)
        {
            if (state == null) { throw new ArgumentNullException(nameof(state)); }

            if (state.ErrCode != DsamResultCode.OK) { return state; }

            if (func == null) { return state; }

            state = func.Invoke();

            if (state == null) { throw new InvalidOperationException("nullが返却されました"); }

            return state;
        }

        public static ResultBase ForEachIfSucceeded<T>(this ResultBase state, IEnumerable<T> enumerable, Action<T> action)
        {
            if (state == null) { throw new ArgumentNullException(nameof(state)); }

            if (state.ErrCode != DsamResultCode.OK) { return state; }

            if (enumerable == null) { return state; }

            if (action == null) { return state; }


            foreach (var item in enumerable)
            {
                action.Invoke(item);
            }


            return state;
        }

        public static ResultBase ForEachIfSucceeded<T>(this ResultBase state, IEnumerable<T> enumerable, Func<T, ResultBase> func)
        {
            if (state == null) { throw new ArgumentNullException(nameof(state)); }

            if (state.ErrCode != DsamResultCode.OK) { return state; }

            if (enumerable == null) { return state; }

            if (func == null) { return state; }


            foreach (var item in enumerable)
            {
                state = func.Invoke(item);
                if (state == null) { throw new InvalidOperationException("nullが返却されました"); }

                // Stops at the first item whose result is not OK and returns that result. An empty
                // sequence returns the incoming state unchanged.
                if (state.ErrCode != DsamResultCode.OK) { break; }
            }


            return state;
        }
    }
}
