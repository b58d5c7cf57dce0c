/*
 * Completion data for an asynchronous API call, pairing a TabKaiApiAccessResult with the error,
 * cancel flag and user state that AsyncCompletedEventArgs manages.
 */
using System.ComponentModel;

namespace Evnevo.DSAM.Models.TabletKaikei
{
    /// <summary>
    /// タブレット会計APIデータ連携サービス１コール用
    /// </summary>
    public class TabKaiApiAccessCompletedEventArgs : AsyncCompletedEventArgs
    {
        public TabKaiApiAccessCompletedEventArgs(TabKaiApiAccessResult result, System.Exception error, bool canceled, object state)
            : base(error, canceled, state)
        {
            _result = result;
        }

        private TabKaiApiAccessResult _result;
        /// <summary>
        /// データ受信結果
        /// </summary>
        public TabKaiApiAccessResult Result
        {
            // RaiseExceptionIfNecessary throws a TargetInvocationException wrapping Error when one
            // is set, or an InvalidOperationException when the call was cancelled, so reading
            // Result after a failure throws instead of returning _result.
            get
            {
                // 例外が起きていた場合はここで例外を発生させる
                RaiseExceptionIfNecessary();

                return _result;
            }
        }

        /// <summary>
        /// サービスエラー時はtrueを返します。
        /// 
        /// あくまでサービスエラー時の可否判定に使うこと。
        /// </summary>
        public bool HasError
        {
            // HasError reads Error without that check, so callers can test for failure before
            // touching Result; it ignores the ErrCode inside the result.
            get => Error != null;
        }
    }
}
