using System;
using System.Data;

namespace Evnevo.Data
{
	public static class SrDataHelper
	{
		// DataRow の操作ヘルパ

		// row[fieldName] の値を返す。
		// 存在しない場合は、initData を返す。
		// DBNull の場合は、DBNull.Value を返す。
		public static object GetValidField(DataRow row, string fieldName, object initData)
		{
			try
			{
				return row[fieldName];
			}
			catch
			{
				return initData;
			}
		}
		// row[fieldName] に値を設定する。
		// 存在しない場合は false を返し、正常時は true を返す。
		// DBNull の場合は、null を渡す。
		public static bool SetValidField(DataRow row, string fieldName, object setData )
		{
			try
			{
				row[fieldName] = setData;
			}
			catch
			{
				return false;
			}
			return true;
		}
	}
}
