/*
 * Keeps one process-wide registry that maps a service type to one object, and creates it on the
 * first read of Instance. Initialize must run before GetInstance: it loads settings and registers
 * the three models (the trace level is set by MLCLAccess.Init), and a lookup for an unregistered type throws.
 * Creating the instance, registering and looking up all share one static lock. Dispose calls
 * Dispose on each registered object that implements IDisposable.
 */
using System;
using System.Collections.Generic;
using Evnevo.MLCL.Log;
using Evnevo.MLCL.Models.MLCL;
using Evnevo.MLCL.Models.Settings;

namespace Evnevo.MLCL
{
	/// <summary>
	/// 任意のインスタンスを保持し、サービスの取得を行う。
	/// </summary>
	public class ServiceLocator : IDisposable
	{
		/// <summary>
		/// ロック用オブジェクト
		/// </summary>
		private static readonly object LockHandle = new object();

		/// <summary>
		/// シングルトンのインスタンス
		/// </summary>
		private static volatile ServiceLocator _instance;

		/// <summary>
		/// 各種インスタンスのリスト
		/// </summary>
		private Dictionary<Type, object> _services;

		/// <summary>
		/// 解放のステータス
		/// </summary>
		private bool _disposed;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private ServiceLocator()
		{
			// Keys are the generic type argument, not the object's runtime type, so a service is
			// found only under the exact type it was registered as.
			this._services = new Dictionary<Type, object>();
		}

		/// <summary>
		/// デストラクタ
		/// </summary>
		~ServiceLocator()
		{
			// Passing false skips the registered services, because the finalizer must not touch
			// other managed objects.
			this.Dispose(false);
		}

		/// <summary>
		/// シングルトンのインスタンスを取得する。
		/// </summary>
		public static ServiceLocator Instance
		{
			get
			{
				// The outer check avoids locking once the instance exists. The inner check stops
				// two threads that both saw null from each creating an instance.
				if (_instance == null)
				{
					lock (LockHandle)
					{
						if (_instance == null)
						{
							_instance = new ServiceLocator();
						}
					}
				}

				return _instance;
			}
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <param name="productSymbolVer">製品名にバージョン情報を付与した文字列</param>
		public void Initialize(string productSymbolVer)
		{
			// 設定
			SettingManager.Instance.InitialLoad(productSymbolVer);

			this.SetInstanance<IMLCLModel>(new MLCLModel());
			this.SetInstanance<IAppSettingModel>(new AppSettingModel());
			this.SetInstanance<INetworkSettingModel>(new NetworkSettingModel());
		}

		/// <summary>
		/// 指定したインスタンスを返すようにリストへ登録する。
		/// </summary>
		/// <typeparam name="TService">取得するインスタンスの型</typeparam>
		/// <param name="instance">取得するインスタンス</param>
		public void SetInstanance<TService>(TService instance)
			where TService : class
		{
			if (instance == null)
			{
				throw new ArgumentNullException("instance");
			}

			lock (LockHandle)
			{
				// Registering under a type that already has an entry replaces it, and the earlier
				// object is not disposed.
				this._services[typeof(TService)] = instance;						
			}
		}

		/// <summary>
		/// 指定したインスタンスを取得する
		/// </summary>
		/// <typeparam name="TService">取得するインスタンス</typeparam>
		/// <returns>指定した型のインスタンス</returns>
		public TService GetInstance<TService>()
			where TService : class
		{
			object instance;

			lock (LockHandle)
			{
				if (!this._services.TryGetValue(typeof(TService), out instance))
				{
					throw new InvalidOperationException("インスタンスが見つかりません");
				}

				var service = instance as TService;
				if (service == null)
				{
					throw new InvalidOperationException("インスタンスが null です");
				}

				return service;
			}
		}

		/// <summary>
		/// 解放
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// 解放処理
		/// </summary>
		/// <param name="disposing">管理されているリソースは解放する</param>
		protected virtual void Dispose(bool disposing)
		{
			if (this._disposed)
			{
				return;
			}

			if (disposing && this._services != null)
			{
				foreach (var service in this._services.Values)
				{
					IDisposable disposeService = service as IDisposable;
					if (disposeService != null)
					{
						disposeService.Dispose();
					}
				}
			}

			// Once this flag is set, later calls return early.
			this._disposed = true;
		}
	}
}
