/*
 * Exposes application settings by reading them live from SettingManager.Instance on every access,
 * so nothing is cached and each property returns whatever MLCLConfig currently holds. Load
 * re-reads MLCLConfig and then raises Loaded.
 */
using System;

using Evnevo.MLCL.Utilities;
using Evnevo.MLCL.Log;

namespace Evnevo.MLCL.Models.Settings
{
  /// <summary>
  /// アプリケーション設定のモデルクラス
  /// </summary>
  public class AppSettingModel : IAppSettingModel
  {
    public AppSettingModel()
    {}

    #region IAppSettingModel

    /// <summary>
    /// 設定が読み込まれた時に発生します
    /// </summary>
    public event EventHandler Loaded;

    /// <summary>
    /// 製品識別記号、バージョン情報を取得します
    /// </summary>
    /// <value>使用製品記号バージョンを表す文字列</value>
    public string ProductSymbolVer
    {
      get { return SettingManager.Instance.ProductSymbolVer; }
    }

    /// <summary>
    /// MlAccのWebサーバーURLを取得します
    /// </summary>
    /// <value>MlAccのWebサーバーURL</value>
    public string MlAccWebApiUrl
    {
      get { return SettingManager.Instance.MLCLConfig.MlAccWebApiUrl; }
    }

    /// <summary>
    /// 処理区分毎の分割サイズを取得する。処理区分１
    /// </summary>
    /// <value>処理区分1(仕訳情報登録)でのの分割サイズ</value>
    public int SplitSize1
    {
      // MLCLModel.OnSendResults uses this as the number of journal entries per upload call.
      get { return SettingManager.Instance.MLCLConfig.SplitSize1; }
    }

    /// <summary>
    /// 処理区分毎の分割サイズを取得する。処理区分２
    /// </summary>
    /// <value>処理区分2(科目推定)での分割サイズ</value>
    public int SplitSize2
    {
      get { return SettingManager.Instance.MLCLConfig.SplitSize2; }
    }

    public int SendDataAcc18ExpirationDate
    {
      get { return SettingManager.Instance.MLCLConfig.SendDataAcc18ExpirationDate; }
    }

    public string SendDataAcc18AzureStorageAccount
    {
      get { return SettingManager.Instance.MLCLConfig.SendDataAcc18AzureStorageAccount; }
    }

    public string SendDataAcc18AzureSasToken
    {
      get { return SettingManager.Instance.MLCLConfig.SendDataAcc18AzureSasToken; }
    }

    public string SendDataAcc18AzureTableName
    {
      get { return SettingManager.Instance.MLCLConfig.SendDataAcc18AzureTableName; }
    }

    /// <summary>
    /// 設定を読み込みます
    /// </summary>
    public void Load()
    {
      Logging.Debug("Loading AppSettingModel.");
      
      SettingManager.Instance.MLCLConfig.Load();

      // Raised only after the reload, so handlers already see the new values.
      OnLoaded();
    }
    
    #endregion

    /// <summary>
    /// 設定が読み込まれた時に発生します。
    /// このメソッドをオーバーライドする場合は必ず基本クラスのメソッドを呼び出してください。
    /// </summary>
    protected virtual void OnLoaded()
    {
      // Loaded is null when nobody has subscribed, and then nothing is raised.
      if (Loaded != null)
      {
        Loaded(this, EventArgs.Empty);
      }
    }
  }
}
