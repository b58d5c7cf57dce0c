using System;
using System.Runtime.InteropServices;
namespace Evnevo.Security
{
	/// <summary>
	/// 暗号化プログラム
	/// C++で作成した暗号化プログラムを呼びだす用のC#ラッパー
	/// </summary>
	public static class SrTzCrypt
	{
		/// <summary>
		/// 戻り値
		/// </summary>
		public enum ResultCode
		{
			Success = 0,
			Fail,

			FileError,
			MemoryError,

			EncryptFailed,
			DecryptFailed,
		}

		#pragma warning disable 649
		/// <summary>
		/// 暗号化用関数定義
		/// </summary>
		/// <param name="src">暗号化ファイルのパス</param>
		/// <param name="dst">暗号化したファイルのパス</param>
		/// <param name="pwd">暗号化パスワード</param>
		private delegate IntPtr encryptFileToFile(string src,string dst,string pwd);

		/// <summary>
		/// 複合化用の関数定義
		/// </summary>
		/// <param name="src">複合化するファイルのパス</param>
		/// <param name="dst">複合化したファイルのパス</param>
		/// <param name="pwd">複合化のパスワード</param>
		private delegate IntPtr decryptFileToFile(string src , string dst , string pwd);
		#pragma warning restore 649
		
		/// <summary>
		/// DLLを使用するのに必要は定義
		/// ライブラリ名
		/// </summary>
		private static readonly string libName = "TzCryptLib.dll";

		/// <summary>
		/// 暗号化の関数名
		/// </summary>
		private static readonly string encryptFunctionName = "TzCryptEncryptFileToFile";

		/// <summary>
		/// 復号化の関数名
		/// </summary>
		private static readonly string decryptFunctionName = "TzCryptDecryptFileToFile";

		/// <summary>
		/// 暗号化
		/// </summary>
		/// <param name="src">暗号化するファイルのパス</param>
		/// <param name="dst">暗号化したファイルの名前</param>
		/// <param name="pwd">暗号化パスワード</param>
		/// <returns></returns>
		public static ResultCode Encrypt(string src , string dst , string pwd)
		{
			// DLLをロードして、関数ポインタをGET！
			using (var loader = new Interop.SrLibLoader(libName))
			{
				var ptr = loader.GetProcAddress(encryptFunctionName);
				// 関数ポインタを元にdelegateのインスタンスを作成
				var exec = (encryptFileToFile)Marshal.GetDelegateForFunctionPointer(ptr, typeof(encryptFileToFile));
				// 実行！！
				var result = exec(src, dst, pwd);
				return (ResultCode)result.ToInt32();
			}
		}

		/// <summary>
		/// 複合化
		/// </summary>
		/// <param name="src">暗号化されているファイルのパス</param>
		/// <param name="dst">復号化するファイルの名前</param>
		/// <param name="pwd">復号化のパスワード</param>
		/// <returns>実行結果を返す</returns>
		public static ResultCode Decrypt(string src , string dst , string pwd)
		{
			// DLLをロードして関数ポインタを取得
			using (var loader = new Interop.SrLibLoader(libName))
			{
				var ptr = loader.GetProcAddress(decryptFunctionName);
				// 関数ポインタを元にdelegateのインスタンスを作成
				var exec = (decryptFileToFile)Marshal.GetDelegateForFunctionPointer(ptr , typeof(decryptFileToFile));
				// 実行！！
				var result = exec(src, dst, pwd);
				return (ResultCode)result.ToInt32();
			}
		}
	}
}
