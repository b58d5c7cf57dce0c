/*
 * Checks passwords against a policy read from appSettings: a date check reports whether a password
 * last changed on a given day has expired or entered its warning period, and a content check
 * rejects reuse, short length or a pattern mismatch. Each policy value is read lazily through a
 * property that looks up the key named in the matching public key field and caches the result, so
 * a key field must be changed before the first read of its property. Results are the integer
 * constants below, with zero meaning success.
 */
using System;
using System.Configuration;
using System.Text.RegularExpressions;

namespace Evnevo.Security
{
	/// <summary>
	/// パスワードポリシーを制御するクラス。
	/// </summary>
	public class SrPasswdPolicy
	{
		/// <summary>
		/// 有効期限チェックで正常判断
		/// </summary>
		public const int PasswdDateResultSuccess = 0;
		/// <summary>
		/// 有効期限切れ
		/// </summary>
		public const int PasswdDateResultExpire  = -1;
		/// <summary>
		/// 警告判定対象期間内
		/// </summary>
		public const int PasswdDateResultWarning = -2;

		/// <summary>
		/// パスワードポリシーチェックで正常判断
		/// </summary>
		public const int PasswdResultSuccess = 0;
		/// <summary>
		/// 変更前パスワードと同一
		/// </summary>
		public const int PasswdResultSamePrev = -1;
		/// <summary>
		/// パスワードが短い
		/// </summary>
		public const int PasswdResultTooShort = -2;
		/// <summary>
		/// パスワードの書式が不正
		/// </summary>
		public const int PasswdResultBadFormat = -3;

		/// <summary>
		/// 有効期限
		/// </summary>
		private string passwdDate;
		/// <summary>
		/// 更新事前警告期日
		/// </summary>
		private string passwdWarning;
		/// <summary>
		/// 文字数
		/// </summary>
		private string passwdLength;
		/// <summary>
		/// 文字構成ルール
		/// </summary>
		private string passwdFormat;
		/// <summary>
		/// 変更時、変更前パスワード参照
		/// </summary>
		private string passwdSame;
		/// <summary>
		/// 文字構成ルールを満していない場合に表示するエラーメッセージ
		/// </summary>
		private string formatMessage;

		/// <summary>
		/// ポリシー情報を保持する各パスワード固有の値のキー文字列。
		/// </summary>
		public string PasswdDateConfigKey    = "PasswdDate";
		public string PasswdWarningConfigKey = "PasswdWarning";
		public string PasswdLengthConfigKey  = "PasswdLength";
		public string PasswdFormatConfigKey  = "PasswdFormat";
		public string PasswdNoSameConfigKey  = "PasswdNoSame";
		public string FormatMessageConfigKey = "FormatMessage";

		/// <summary>
		/// 有効期限を取得/設定する。
		/// </summary>
		public string PasswdDate
		{
			get
			{
				// A missing key leaves the field null, so the lookup repeats on every read until a
				// value is found.
				if (passwdDate == null)
				{
					passwdDate = ConfigurationManager.AppSettings[PasswdDateConfigKey];
				}
				return passwdDate;
			}
			protected set
			{
				passwdDate = value;
			}
		}
		/// <summary>
		/// 更新事前警告期間を取得/設定する。
		/// </summary>
		public string PasswdWarning
		{
			get
			{
				if (passwdWarning == null)
				{
					passwdWarning = ConfigurationManager.AppSettings[PasswdWarningConfigKey];
				}
				return passwdWarning;
			}
			protected set
			{
				passwdWarning = value;
			}
		}
		/// <summary>
		/// 文字数を取得/設定する。
		/// </summary>
		public string PasswdLength
		{
			get
			{
				if (passwdLength == null)
				{
					passwdLength = ConfigurationManager.AppSettings[PasswdLengthConfigKey];
				}
				return passwdLength;
			}
			protected set
			{
				passwdLength = value;
			}
		}
		/// <summary>
		/// 文字構成ルールを取得/設定する。
		/// </summary>
		public string PasswdFormat
		{
			get
			{
				if (passwdFormat == null)
				{
					passwdFormat = ConfigurationManager.AppSettings[PasswdFormatConfigKey];
				}
				return passwdFormat;
			}
			protected set
			{
				passwdFormat = value;
			}
		}
		/// <summary>
		/// 変更時、変更前パスワード参照フラグを取得/設定する。
		/// </summary>
		public string PasswdSame
		{
			get
			{
				if (passwdSame == null)
				{
					passwdSame = ConfigurationManager.AppSettings[PasswdNoSameConfigKey];
				}
				return passwdSame;
			}
			protected set
			{
				passwdSame = value;
			}
		}
		/// <summary>
		/// エラーメッセージを取得/設定する。
		/// </summary>
		public string FormatMessage
		{
			get
			{
				if (formatMessage == null)
				{
					formatMessage = ConfigurationManager.AppSettings[FormatMessageConfigKey];
				}
				return formatMessage;
			}
			protected set
			{
				formatMessage = value;
			}
		}

		/// <summary>
		/// 初期化を行う。
		/// </summary>
		public SrPasswdPolicy()
		{
			passwdDate    = null;
			passwdWarning = null;
			passwdLength  = null;
			passwdFormat  = null;
			passwdSame    = null;
			formatMessage = null;
		}

		/// <summary>
		/// パスワード有効期限チェック。
		/// </summary>
		[Obsolete("AdjustPasswdDateWithDateTimeTodayを使用すること")]
		public int AdjustPasswdDate(string strPass, DateTime updTime, ref int nValidDay)
		{
			// Follows the same rules as the overload that takes today, but compares against the
			// local DateTime.Today.
			nValidDay = 0;

			var upd = new DateTime(updTime.Year, updTime.Month, updTime.Day);
			var date = PasswdDate;
			if (date != null && date.Length > 0)
			{
				var nDate = 0;
				try
				{
					nDate = int.Parse(date);
				}
				catch (Exception) { /* チェック不要 */ }

				if (nDate > 0)
				{
					if (DateTime.Today >= upd.AddDays(nDate))
					{
						// パスワード有効期限切れ
						return PasswdDateResultExpire;
					}

					var ts = upd.AddDays(nDate) - DateTime.Today;
					nValidDay = ts.Days;
				}

				var warning = PasswdWarning;
				if (warning != null && warning.Length > 0)
				{
					int nWarning = 0;
					try
					{
						nWarning = int.Parse(warning) * -1;
					}
					catch (Exception) { /* チェック不要 */ }
					
					if (nWarning < 0 && nDate > 0)
					{
						if (DateTime.Today >= upd.AddDays(nDate).AddDays(nWarning))
						{
							// パスワード有効期限警告対象期間
							return PasswdDateResultWarning;
						}
					}
				}
			}

			return SrPasswdPolicy.PasswdDateResultSuccess;
		}

		/// <summary>
		/// パスワード有効期限チェック(日付は DateTime.Today のものを利用する事が可能)・
		/// </summary>
		public int AdjustPasswdDateWithDateTimeToday(string strPass, DateTime updTime, ref int nValidDay)
		{
			return AdjustPasswdDate(strPass, updTime, DateTime.Today, ref nValidDay);
		}

		/// <summary>
		/// パスワード有効期限チェック(日付は DateTime.UtcNow の日付を利用する)・
		/// </summary>
		public int AdjustPasswdDateWithUtcNow(string strPass, DateTime updTime, ref int nValidDay)
		{
			// UTCの日付を取得する
			var today = DateTime.UtcNow;
			// Drops the time so the UTC date compares by whole days with the truncated update
			// date.
			var now = new DateTime(today.Year, today.Month, today.Day);

			return AdjustPasswdDate(strPass, updTime, now, ref nValidDay);
		}

		/// <summary>
		/// パスワード有効期限チェック。
		/// </summary>
		public int AdjustPasswdDate(string strPass, DateTime updTime, DateTime today, ref int nValidDay)
		{
			// nValidDay stays 0 unless an expiry period is set and has not yet been reached.
			nValidDay = 0;

			// パスワードの期限を時刻を削除して算出する。
			var upd = new DateTime(updTime.Year, updTime.Month, updTime.Day);

			var date = PasswdDate;
			if (date != null && date.Length > 0)
			{
				var nDate = 0;
				try
				{
					// A non-numeric setting leaves nDate at 0, which disables both the expiry and
					// the warning checks.
					nDate = int.Parse(date);
				}
				catch (Exception) { /* チェック不要 */ }

				if (nDate > 0)
				{
					// The expiry day itself counts as expired: with PasswdDate 90, a password
					// updated on day 0 expires on day 90.
					if (today >= upd.AddDays(nDate))
					{
						// パスワード有効期限切れ
						return PasswdDateResultExpire;
					}

					var ts = upd.AddDays(nDate) - today;
					// Remaining whole days, e.g. 20 when checked on day 70; it is set before the
					// warning test, so callers also get it with a Warning result.
					nValidDay = ts.Days;
				}

				var warning = PasswdWarning;
				if (warning != null && warning.Length > 0)
				{
					int nWarning = 0;
					try
					{
						// Negated so that AddDays moves back from the expiry day; zero, negative
						// or unparsable warning settings skip the test.
						nWarning = int.Parse(warning) * -1;
					}
					catch (Exception) { /* チェック不要 */ }
					
					if (nWarning < 0 && nDate > 0)
					{
						// With PasswdWarning 10 the window starts on day 80, so a check on day 85
						// returns Warning with nValidDay 5.
						if (today >= upd.AddDays(nDate).AddDays(nWarning))
						{
							// パスワード有効期限警告対象期間
							return PasswdDateResultWarning;
						}
					}
				}
			}

			// Also reached when PasswdDate is missing or empty, without PasswdWarning being read.
			return SrPasswdPolicy.PasswdDateResultSuccess;
		}
		
		/// <summary>
		/// パスワードポリシーチェック。
		/// </summary>
		public int AdjustPasswd(string strPass, string strPasswd, string shaPasswd)
		{
			// Checks run in order, reuse, then length, then pattern, and the first failure decides
			// the result.
			var sameopt = PasswdSame;
			if (sameopt != null && string.Compare(sameopt, "yes", true) == 0)
			{
				// Reuse is tested only when PasswdNoSame is "yes" in any letter case, and compares
				// strPass with shaPasswd rather than with the new plain password.
				if (strPass.CompareTo(shaPasswd) == 0)
				{
					return PasswdResultSamePrev;
				}
			}

			if (PasswdLength != null && PasswdLength.Length > 0)
			{
				var min = 0;
				try
				{
					// An unparsable or non-positive length disables the minimum; the length counts
					// the UTF-16 characters of strPasswd.
					min = int.Parse(PasswdLength);
				}
				catch (Exception) { /* 文字数チェック不要 */ }

				if (min > 0 && strPasswd.Length < min)
				{
					return SrPasswdPolicy.PasswdResultTooShort;
				}
			}

			var format = PasswdFormat;
			if (format != null && format.Length > 0)
			{
				// The pattern is compiled on each call, and IsMatch succeeds on a match anywhere
				// in the password unless the configured pattern is anchored with ^ and $; an
				// invalid pattern makes the Regex constructor throw.
				var regex = new Regex(format);
				if (!regex.IsMatch(strPasswd))
				{
					// パスワード形式エラー
					return SrPasswdPolicy.PasswdResultBadFormat;
				}
			}
			return SrPasswdPolicy.PasswdResultSuccess;
		}
	}
}
