/*
 * Read-only application settings: product version, web API URL, two progress split sizes, and an
 * expiry date plus storage-table details for one data-send path. Load and the Loaded event are the
 * only members that are not getters.
 */
using System;

namespace Evnevo.MLCL.Models.Settings
{
    public interface IAppSettingModel
    {
        event EventHandler Loaded;


        string ProductSymbolVer { get; }

        string MlAccWebApiUrl { get; }

        
        /// <summary>仕訳伝票で使えるプログレス分割サイズ。初期値は``200``</summary>
        int SplitSize1 { get; }

        /// <summary>仕訳伝票で使えるプログレス分割サイズ。初期値は``5000``</summary>
        int SplitSize2 { get; }

        /// <summary>Acc18データ送信の有効期限 (yyyymmdd)</summary>
        int SendDataAcc18ExpirationDate { get; }

        string SendDataAcc18AzureStorageAccount { get; }

        string SendDataAcc18AzureSasToken { get; }

        string SendDataAcc18AzureTableName { get; }


        void Load();
    }
}
