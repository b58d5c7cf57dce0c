namespace Evnevo.Nbk.Cloud.Common
{
    /// <summary>
    /// Net35 TaskのMock。
    /// </summary>
    /// <typeparam name="TResult"></typeparam>
    internal class Net35TaskMock<TResult>
    {
        /// <summary>
        /// 結果値。
        /// </summary>
        public TResult Result { get; set; }
    }
}
