/*
 * Splits command-line arguments into options and plain parameters. Parse walks args from left to
 * right. An argument that starts with '-' or '/' and is longer than one character becomes an
 * option keyed by the text after the prefix. It takes the next argument as its value unless it is
 * listed in singleOptions or is the last argument, and everything else goes to Parameters in
 * order. Results accumulate in the two collections, which HasOption, HasUsage and the properties
 * read afterwards.
 */
using System;
using System.Collections.Generic;

namespace Evnevo.Text
{
	/// <summary>
	/// 扱い難いコマンドラインパーサ。
	/// 引数
	/// </summary>
	/// <code>
	/// SrCommandLineParser csp =
	///		new SrCommandLineParser();
	///
	///	try
	///	{
	///		csp.Parse(args);
	///		if (csp.HasUsage)
	///		{
	///			Console.WriteLine(...)
	///		}
	///		else
	///		{
	///			//csp.Parameters[0]
	///		}
	///	}
	///	catch (Exception e)
	///	{
	///		Console.WriteLine(e.Message);
	///	}
	/// </code>
	public class SrCommandLineParser
	{
		#region フィールド・プロパティ
		/// <summary>
		/// Keys use the default case-sensitive comparer, so "-V" and "-v" are different options; a
		/// flag stored without a value maps to null.
		/// </summary>
		protected Dictionary<string, string> _options =
			new Dictionary<string,string>();
		protected List<string> _params =
			new List<string>();

		#region Optionsプロパティ
		/// <summary>
		/// 得られたコマンド引数（オプション）のコレクションを返却します。
		/// </summary>
		public Dictionary<string, string> Options
		{
			get { return this._options; }
		}
		#endregion
		#region Parametersプロパティ
		/// <summary>
		/// 得られたコマンド引数（パラメータ）のコレクションを返却します。
		/// しかし、期待した範囲のパラメータを保障したりしてくれません。
		/// </summary>
		public List<string> Parameters
		{
			get { return this._params; }
		}
		#endregion

		#region HasUsageプロパティ
		/// <summary>
		/// Usageオプションの判定
		/// </summary>
		/// <remarks>
		/// ユーザさんの好みでチェックしてお使いください。
		/// </remarks>
		public bool HasUsage
		{
			get
			{
				// Both "-?" and "/?" produce the key "?".
				return this._options.ContainsKey("?");
			}
		}
		#endregion
		#endregion
		
		#region ParseメソッドA、B
		#region ParseAメソッド
		/// <summary>
		/// コマンドライン引数を解析します
		/// </summary>
		/// <param name="args">コマンドライン引数</param>
		public void Parse(string[] args)
		{
			this.Parse(args, null);
		}
		#endregion

		#region ParseBメソッド
		/// <summary>
		/// コマンドライン引数を解析します。
		/// 「$ ごみひろい -sn」 というようなスイッチを効率良く扱います。
		/// 「$ ごみひろい -w お菓子」  スイッチではなく、引数が必要なケース
		/// </summary>
		/// <param name="args">コマンドライン引数</param>
		/// <param name="singleOptions">Single Option配列</param>
		public void Parse(string[] args, string[] singleOptions)
		{
			int i;

			// For {"-w", "snack", "in.txt", "-s"} with singleOptions {"s"}, the result is w =
			// "snack", s = null and Parameters {"in.txt"}.
			for (i = 0; i < args.Length; i++)
			{
				if (this.IsOption(args[i]) == true)
				{
					// オプションはプレフィックスを除去してコレクションに登録
					string opt = args[i].Substring(1);
					// The next argument is taken as the value even when it starts with '-' or '/',
					// so "-a -b" stores a = "-b"; listing a in singleOptions keeps it a flag.
					if (
						(singleOptions != null && Array.IndexOf(singleOptions, opt) > -1) ||
						(i + 1 >= args.Length)
						)
					{
						// Dictionary.Add throws ArgumentException for a repeated option, whether
						// it repeats within args or from an earlier Parse on the same instance.
						this._options.Add(opt, null);
					}
					else
					{
						this._options.Add(opt, args[i + 1]);
						// The consumed value is skipped so it is not read again as a parameter.
						i++;
					}
				}
				else
				{
					// 引数をそのままリストに登録
					this._params.Add(args[i]);
				}
			}
		}
		#endregion
		#endregion

		#region HasOptionメソッド
		/// <summary>
		/// optで指定されたオプションが存在するか
		/// </summary>
		/// <param name="opt">チェックするオプション名</param>
		/// <returns></returns>
		public bool HasOption(string opt)
		{
			return this._options.ContainsKey(opt);
		}
		#endregion

		#region 内部メソッド
		/// <summary>
		/// オプション判定。
		/// </summary>
		private bool IsOption(string arg)
		{
			// A lone "-" or "/" counts as a parameter; every element of args must be non-null.
			return (arg.StartsWith("-") || arg.StartsWith("/")) && arg.Length > 1;
		}
		#endregion
	}
}
