using System;

namespace Evnevo.QPAAM.Models.Settings
{
	/// <summary>
	/// アプリケーション設定画面のモデル
	/// </summary>
	public interface IAppSettingModel
	{
		event EventHandler Loaded;

		string ProductSymbolVer { get; }

		string QOOpaWebApiUrl_All { get; }

		string QOOpaWebApiUrl_Tempo { get; }

		void Load();
	}
}
