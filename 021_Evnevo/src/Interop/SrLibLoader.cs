/*
 * Loads a native DLL by path on construction, hands out function addresses from it, and frees the
 * module once, either through Dispose or, if Dispose was never called, through the finalizer.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Evnevo.Interop
{
	/// <summary>
	/// dllをロードしてメソッドを実行出来るようにするクラス
	/// </summary>
	public class SrLibLoader : IDisposable
	{
		[DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
		static extern IntPtr LoadLibrary([MarshalAs(UnmanagedType.LPStr)] string lpFileName);

		[DllImport("kernel32.dll", EntryPoint = "LoadLibraryEx")]
		static extern IntPtr LoadLibraryEx([MarshalAs(UnmanagedType.LPStr)] string lpFileName, IntPtr hFile, UInt32 dwFlags);

		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
		static extern IntPtr GetProcAddress(IntPtr hModule, [MarshalAs(UnmanagedType.LPStr)] string lpProcName);

		[DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
		static extern bool FreeLibrary(IntPtr hModule);

		/// <summary>
		/// 読み込んだライブラリのモジュールハンドル
		/// </summary>
		private IntPtr moduleHandle = IntPtr.Zero;

		/// <summary>
		/// dispose済みかどうか
		/// </summary>
		private bool disposed = false;

		/// <summary>
		/// コンストラクタ。dllファイルのパスを渡してインスタンスを作る。
		/// </summary>
		/// <param name="filename">dllのファイルパス</param>
		public SrLibLoader(string filename)
		{
			// 8 = LOAD_WITH_ALTERED_SEARCH_PATH
			moduleHandle = LoadLibraryEx(filename, IntPtr.Zero, 8u);
		}

		/// <summary>
		/// ファイナライザ
		/// </summary>
		~SrLibLoader()
		{
			// Runs only when Dispose was not called, because Dispose suppresses finalization.
			Dispose(false);
		}

		/// <summary>
		/// モジュールハンドルと呼び込みたい関数名を渡すと
		/// 関数へのポインタが帰ってくるので、Marshal.GetDelegateForFunctionPointerを使ってdelegateに変換してください。
		/// </summary>
		/// <param name="procName">知りたい関数名</param>
		/// <returns>知りたい関数名がわかるポインタ</returns>
		public IntPtr GetProcAddress(string procName)
		{
			// Uses the handle held by this instance, which Dispose resets to IntPtr.Zero, so
			// addresses must be looked up and used before disposal.
			return GetProcAddress(moduleHandle, procName);
		}

		/// <summary>
		/// IDisposableインターフェースの実装
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// Keeps the finalizer from freeing the module a second time.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose処理
		/// </summary>
		/// <param name="disposing">disposeコールならtrue/falseならFinalize経由</param>
		private void Dispose(bool disposing)
		{
			// The disposed flag and the zeroed handle together make repeated Dispose calls free
			// the module only once; a load that returned Zero leaves nothing to free.
			if (!this.disposed)
			{
				if (moduleHandle != IntPtr.Zero)
				{
					FreeLibrary(moduleHandle);
					moduleHandle = IntPtr.Zero;
				}
			}

			this.disposed = true;
		}
	}
}
