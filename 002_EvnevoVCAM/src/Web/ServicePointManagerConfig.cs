/*
 * Applies process-wide ServicePointManager settings once per process. A single instance is created
 * statically and handed out by Inst. Setup serializes its callers with a static lock and records
 * that it has run, so only the first call reads the module configuration. That call, when
 * EnableOverTLS1 is set, restricts SecurityProtocol to TLS 1.1 and 1.2.
 */
using System.Net;
using Evnevo.VCAM.Env;
using Evnevo.VCAM.Log;

namespace Evnevo.VCAM.Web
{
    /// <summary>
    /// ServicePointManagerの設定を行うクラスです。
    /// </summary>
    /// <remarks>
    /// <para>このクラスはKCAMAccess内部で使用することを想定したクラスです。</para>
    /// <para>現状ではTLS1.0以前を使用しない設定を行いますが、設定はサイトの情報システムに依存します。</para>
    /// </remarks>
    internal sealed class ServicePointManagerConfig
    {
        #region フィールド

        private bool _setupCalled;
        private static readonly ServicePointManagerConfig _inst = new ServicePointManagerConfig();
        private static readonly object _setupLock = new object();

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        private ServicePointManagerConfig()
        {
            _setupCalled = false;
        }

        #endregion

        #region メソッド

        /// <summary>
        /// ServicePointManagerConfigを取得します。
        /// </summary>
        /// <returns>ServicePointManagerConfig</returns>
        public static ServicePointManagerConfig Inst()
        {
            return _inst;
        }

        /// <summary>
        /// 設定を行います。
        /// </summary>
        /// <remarks>
        /// 設定したい項目の処理を追加してください。
        /// </remarks>
        public void Setup()
        {
            // The lock is static and the flag is checked inside it, so two threads calling Setup
            // at once still apply the settings only once.
            lock (_setupLock)
            {
                if (_setupCalled)
                {
                    return;
                }

                if (EnvFacade.Inst.ModConf.EnableOverTLS1)
                {
                    // 明示的に最新のプロトコルを設定する
                    Logging.Info(Resources.LogMsgOperationCompleted, "TLSの有効化");
                    // The assignment replaces the whole protocol set rather than adding to it, so
                    // any protocol not listed here is no longer used for new connections.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 |
                                                           SecurityProtocolType.Tls12;
                }

                // Set even when the option is off, so a later change to the setting is not picked
                // up by another Setup call in the same process.
                _setupCalled = true;
            }
        }

        #endregion
    }
}
