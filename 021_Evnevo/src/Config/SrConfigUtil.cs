using System.Configuration;
using Evnevo.Types;

namespace Evnevo.Config
{
	public static class SrConfigUtil
	{
		/// <summary>
		/// キーから int を取得する
		/// 数値に変換できない場合は引数 defValue を返す。
		/// </summary>
		/// <param name="key">キー</param>
		/// <param name="defValue">デフォルト値</param>
		/// <returns>値</returns>
		public static int GetInt(string key, int defValue)
		{
			return SrConvert.ToInt(ConfigurationManager.AppSettings[key], defValue);
		}

		/// <summary>
		/// キーから bool を取得する
		/// bool 値に変換できない場合は引数 defValue を返す。
		/// </summary>
		/// <param name="key">キー</param>
		/// <param name="defValue">デフォルト値</param>
		/// <returns>値</returns>
		public static bool GetBool(string key, bool defValue)
		{
			return SrConvert.ToBool(ConfigurationManager.AppSettings[key], defValue);
		}
	}
}
