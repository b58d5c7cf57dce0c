/*
 * Wraps a WCF communication object so it is created on first use from a supplied factory, shut
 * down properly and recreated after communication failures. Client calls the factory lazily.
 * ReleaseClient closes or aborts the current object and clears the field, so the next Client
 * access builds a new one. ForceRetry relies on that pair: after each CommunicationException it
 * releases the client, waits a second and calls again with a fresh client.
 */
namespace Evnevo.DSAM.Web
{
    using System;
    using System.ServiceModel;
    using System.Threading;

    /// <summary>
    /// WCF クライアントのヘルパークラスです。
    /// </summary>
    /// <typeparam name="TClient">Service Reference のインターフェース。</typeparam>
    internal class ClientHelper<TClient> : IDisposable
        where TClient : class, ICommunicationObject
    {
        private TClient _client;
        private Func<TClient> _factoryMethod;

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        /// <param name="factoryMethod">クライアント生成メソッド。</param>
        public ClientHelper(Func<TClient> factoryMethod)
        {
            if (factoryMethod == null)
            {
                throw new ArgumentNullException("factoryMethod");
            }

            this._factoryMethod = factoryMethod;
        }

        /// <summary>
        /// クライアントを取得します。
        /// </summary>
        public TClient Client
        {
            get
            {
                if (this._client == null)
                {
                    this._client = this._factoryMethod();
                }

                return this._client;
            }
        }

        /// <summary>
        /// このインスタンスが使用しているリソースを解放します。
        /// </summary>
        public void Dispose()
        {
            this.ReleaseClient();
            this._factoryMethod = null;
        }

        /// <summary>
        /// クライアントを破棄します。
        /// </summary>
        public void ReleaseClient()
        {
            try
            {
                if (this._client != null)
                {
                    // Close on a faulted channel throws, so a faulted client is aborted instead.
                    if (this._client.State != CommunicationState.Faulted)
                    {
                        this._client.Close();
                    }
                    else
                    {
                        this._client.Abort();
                    }
                }
            }
            catch (Exception)
            {
                // If Close itself throws, the client is aborted before the exception is rethrown,
                // and finally still clears the field.
                if (this._client != null)
                {
                    this._client.Abort();
                }

                throw;
            }
            finally
            {
                this._client = null;
            }
        }

        /// <summary>
        /// 指定した関数を、必要に応じて再試行しつつ実行します。
        /// 再試行は通信エラーが発生した場合のみ行われます。
        /// </summary>
        /// <typeparam name="TResult">戻り値の型。</typeparam>
        /// <param name="func">実行する処理。</param>
        /// <param name="numRetries">再試行する回数。</param>
        public TResult ForceRetry<TResult>(Func<TClient, TResult> func, int numRetries)
        {
            if (func == null)
            {
                throw new ArgumentNullException("func");
            }

            var numExec = 1;

            while (true)
            {
                try
                {
                    // Exceptions other than CommunicationException leave here at once and keep the
                    // current client.
                    return func(this.Client);
                }
                catch (CommunicationException ex)
                {
                    // numRetries counts extra attempts. With 2, the call runs at most 3 times, and
                    // the third failure drops the count below zero and rethrows. Zero or a
                    // negative value means there is no retry.
                    if ((--numRetries) < 0)
                    {
                        this.ReleaseClient();
                        throw ex;
                    }

                    this.ReleaseClient();
                    numExec++;
                    Thread.Sleep(1 * 1000);
                    continue;
                }
            }
        }
    }
}
