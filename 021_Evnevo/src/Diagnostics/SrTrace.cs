using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Evnevo.Diagnostics
{
	/// <summary>
	/// SDXトレースファイル出力
	/// </summary>
	public class SrTrace : TextWriterTraceListener
	{
		// ログ出力
		private static readonly log4net.ILog log;

		/// <summary>
		/// デバッグレベルログ
		/// </summary>
		public const int DEBUG = 0;
		/// <summary>
		/// 情報レベルログ
		/// </summary>
		public const int INFO = 1;
		/// <summary>
		/// 警告レベルログ
		/// </summary>
		public const int WARN = 2;
		/// <summary>
		/// エラーレベルログ
		/// </summary>
		public const int ERROR = 3;

		/// <summary>
		/// 静的コンストラクタ
		/// ログ出力を有効にします。
		/// </summary>
		static SrTrace()
		{
			log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
			InitLog();
		}

		/// <summary>
		/// ログ出力機能を有効にする。
		/// </summary>
		public static void InitLog()
		{
			log4net.Config.XmlConfigurator.Configure();
		}

		/// <summary>
		/// 現在のログファイル名を取得する
		/// </summary>
		/// <returns>ログファイル名。取得に失敗した場合はnull</returns>
		public static string GetLogFileName()
		{
			foreach (log4net.Appender.IAppender appender in log4net.LogManager.GetRepository().GetAppenders())
			{
				var fileAppender = appender as log4net.Appender.FileAppender;
				if (fileAppender != null)
				{
					return fileAppender.File;
				}
			}

			return null;
		}

		/// <summary>
		/// ログ出力機能。このメソッドはlog4net.ILogの使い方に関数名を引数に加えたのもです。
		/// Webアプリケーションログのみ出力し、開発機向けのトレース出力は出力しないように制御されています。
		/// </summary>
		/// <param name="func">機能名</param>
		/// <param name="details">詳細</param>
		/// <param name="level">出力レベル（0=DEBUG、1=INFO、2=WARN、3=ERROR）</param>
		public static void WriteLog(string func, string details, int level)
		{
			WriteLog(func + ":" + details, level);
		}

		/// <summary>
		/// ログ出力機能。
		/// Webアプリケーションログのみ出力し、開発機向けのトレース出力は出力しないように制御されています。
		/// </summary>
		/// <param name="message">ログメッセージ</param>
		/// <param name="level">出力レベル（0=DEBUG、1=INFO、2=WARN、3=ERROR）</param>
		public static void WriteLog(string message, int level)
		{
			switch (level)
			{
				case DEBUG:
					log.Debug(message);
					break;
				case INFO:
					log.Info(message);
					break;
				case WARN:
					log.Warn(message);
					break;
				case ERROR:
					log.Error(message);
					break;
			}
		}
	}
}
