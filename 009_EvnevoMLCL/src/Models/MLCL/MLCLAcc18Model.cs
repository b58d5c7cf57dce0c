/*
 * Packages a set of journal entries for background upload to a table. Send wraps the caller's
 * fiscal settings, account records and entries into one parameter object and starts a new worker,
 * which is tracked in a dictionary keyed by the worker's hash code. On the worker thread, OnSend
 * indexes the account records by owner and account id and returns early if today's date in the
 * configured time zone is past the configured expiry. Otherwise it builds one table entity per
 * entry, merging in the matching account record and the shared fiscal settings, and SendEntities
 * inserts them by partition in batches. OnSendCompleted logs the outcome and removes and disposes
 * the worker, while Dispose detaches and aborts any worker still running.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Evnevo.MLCL.ComDef;
using Evnevo.MLCL.Log;
using Evnevo.MLCL.Models.Helpers;
using Evnevo.MLCL.Models.Settings;
using Evnevo.MLCL.Properties;
using Evnevo.MLCL.Utilities;
using Evnevo.MLCL.Utilities.ExtensionMethods;

namespace Evnevo.MLCL.Models.MLCL
{
    public class MLCLAcc18Model : IMLCLAcc18Model, IDisposable
    {
        #region -- Fields --

        /// <summary>
        /// Workers not yet finished, keyed by the hash code each worker returns. Send adds an entry
        /// and OnSendCompleted removes it.
        /// </summary>
        private Dictionary<int, AbortableBackgroundWorker> _workers;
        /// <summary>
        /// Set once Dispose(Boolean) has run, so repeated calls do nothing.
        /// </summary>
        private Boolean _disposed;

        #endregion

        #region -- Inner Classes --

        /// <summary>
        /// Bundles the three Send arguments so they reach the worker as the single argument
        /// RunWorkerAsync accepts.
        /// </summary>
        private class SendParam {
            public MLCLAcc18DataInfo                DataInfo        { get; set; }
            public MLCLAcc18PassbookInfo[]          PassbookInfos   { get; set; }
            public MLCLAcc18ShiwakeInfo[]           ShiwakeInfos    { get; set; }
        }

        #endregion

        #region -- Constructor --

        public MLCLAcc18Model() {
            _workers = new Dictionary<int, AbortableBackgroundWorker>();
            _disposed = false;
        }

        /// <summary>
        /// The finalizer passes false, so workers are left untouched and only the flag is set.
        /// </summary>
        ~MLCLAcc18Model() {
            Dispose(false);
        }

        #endregion

        /// <summary>
        /// Each call starts its own worker and returns without waiting for the upload, so several
        /// uploads can run at once.
        /// </summary>
        public void Send(ref MLCLAcc18DataInfo dataInfo,
                        MLCLAcc18PassbookInfo[] passbookInfos,
                        MLCLAcc18ShiwakeInfo[] shiwakeInfos) {
            SendParam param = new SendParam() {
                DataInfo = dataInfo,
                PassbookInfos = passbookInfos,
                ShiwakeInfos = shiwakeInfos
            };

            AbortableBackgroundWorker worker = new AbortableBackgroundWorker();
            worker.DoWork += OnSend;
            worker.RunWorkerCompleted += OnSendCompleted;
            // The worker is registered before it starts, so OnSendCompleted, which removes it,
            // finds its entry.
            _workers[worker.GetHashCode()] = worker;
            worker.RunWorkerAsync(param);
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true, each tracked worker has its handlers detached, is aborted if busy,
        /// and is disposed. Exceptions are swallowed per worker so one failure does not stop the
        /// rest.
        /// </summary>
        protected virtual void Dispose(Boolean disposing) {
            if(!_disposed) {
                if(disposing && _workers != null) {
                    foreach(var worker in _workers.Values) {
                        try {
                            worker.DoWork -= OnSend;
                            worker.RunWorkerCompleted -= OnSendCompleted;
                            // The handlers were removed first, so OnSendCompleted is not called
                            // for a worker stopped here.
                            if(worker.IsBusy) { worker.Abort(); }
                            worker.Dispose();
                        } catch {
                            // Nothing to do
                        }
                    }
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// Runs on the worker thread. Account records are keyed as owner GUID and account GUID in
        /// "D" format joined by "|". ToDictionary throws on a duplicate key, and that exception
        /// surfaces as e.Error in OnSendCompleted.
        /// </summary>
        private void OnSend(Object sender, DoWorkEventArgs e) {
            Logging.Info(Properties.Resources.LogMsgStartingOperation, Properties.Resources.ProcNameMLCLModelSend);
            SendParam p = e.Argument as SendParam;
            MLCLAcc18DataInfo dataInfo = p.DataInfo;
            Dictionary<string, MLCLAcc18PassbookInfo> dicPassbookInfo = p.PassbookInfos.ToDictionary(
                am => am.OwnerSid.ToString("D") + "|" + am.PassbookSid.ToString("D"),
                ar => ar);
            MLCLAcc18ShiwakeInfo[] shiwakeInfos = p.ShiwakeInfos;

            // An empty entry array skips everything, so nothing is sent and the completion handler
            // still logs success.
            if (shiwakeInfos.Length > 0) {
                List<MLCLAcc18TableEntity> entities = new List<MLCLAcc18TableEntity>();
                // The send time is the current UTC converted to the "Tokyo Standard Time" system
                // zone. It feeds the expiry check, SendDateTime and RowKey.
                var sendTimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById("Tokyo Standard Time");
                var sendDateTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, sendTimeZoneInfo);
                // One batch id is shared by every entity from this call and is placed in RowKey.
                var batchId = Guid.NewGuid();
                var appSetting = ServiceLocator.Instance.GetInstance<IAppSettingModel>();
                // Packs the date as year × 10000 + month × 100 + day, so month 3, day 5 adds 305.
                // A later day always gives a larger number, which makes a plain integer comparison
                // with the expiry setting work.
                int currentDate = sendDateTime.Year * 10000 + sendDateTime.Month * 100 + sendDateTime.Day;
                // A date equal to the expiry still sends, and only a later day stops. Returning
                // here leaves e.Cancel false, so completion is logged as a success.
                if (currentDate > appSetting.SendDataAcc18ExpirationDate)
                {
                    Logging.Info(Properties.Resources.LogMsgExpDateOfSendDataAcc18HasPassed);
                    return;
                }
                // currentNo is the entry's 1-based position and totalCount is the batch size. Both
                // go into RowKey padded to ten digits: entry 7 of 250 gives "0000000007" and
                // "0000000250".
                int currentNo = 0;
                int totalCount = shiwakeInfos.Length;
                foreach (var shiwakeInfo in shiwakeInfos) {
                    currentNo++;
                    var entity = new MLCLAcc18TableEntity();
                    MLCLAcc18PassbookInfo passbook;
                    // The lookup key is built the same way as the dictionary keys. An entry with
                    // no matching account record is still sent, with empty strings and zeros in
                    // the account fields.
                    if (!dicPassbookInfo.TryGetValue(shiwakeInfo.OwnerId.ToString("D") + "|" + shiwakeInfo.PassbookId.ToString("D"), out passbook)) {
                        Logging.Info(Properties.Resources.LogMsgPassbookInfoNotFound);
                        entity.PassbookName = string.Empty;
                        entity.AccountDisplayName = string.Empty;
                        entity.PassbookType = 0;
                        entity.IndustryCode = string.Empty;
                        entity.CompanyCode = string.Empty;
                        entity.BranchCode = string.Empty;
                        entity.ServiceCode = string.Empty;
                        entity.GoodsCode = string.Empty;
                        entity.AccountNo = string.Empty;
                        entity.CompanyName = string.Empty;
                        entity.BranchName = string.Empty;
                        entity.ServiceName = string.Empty;
                        entity.AccountKindName = string.Empty;
                        entity.OfflineBankCode = 0;
                    } else {
                        entity.PassbookName = passbook.PassbookName;
                        entity.AccountDisplayName = passbook.AccountDisplayName;
                        entity.PassbookType = passbook.PassbookType;
                        entity.IndustryCode = passbook.IndustryCode;
                        entity.CompanyCode = passbook.CompanyCode;
                        entity.BranchCode = passbook.BranchCode;
                        entity.ServiceCode = passbook.ServiceCode;
                        entity.GoodsCode = passbook.GoodsCode;
                        entity.AccountNo = passbook.AccountNo;
                        entity.CompanyName = passbook.CompanyName;
                        entity.BranchName = passbook.BranchName;
                        entity.ServiceName = passbook.ServiceName;
                        entity.AccountKindName = passbook.AccountKindName;
                        entity.OfflineBankCode = passbook.OfflineBankCode;
                    }
                    entity.DatId = shiwakeInfo.DatId;
                    entity.OwnerId = shiwakeInfo.OwnerId;
                    entity.PassbookId = shiwakeInfo.PassbookId;
                    entity.IBMeisaiId = shiwakeInfo.IBMeisaiId;
                    entity.AddNo = shiwakeInfo.AddNo;
                    entity.DealingType = shiwakeInfo.DealingType;
                    entity.DealingRemarks = shiwakeInfo.DealingRemarks;
                    entity.TorihikiDate = shiwakeInfo.TorihikiDate;
                    entity.DRKnjKmkName = shiwakeInfo.DRKnjKmkName;
                    entity.DRHojKmkName = shiwakeInfo.DRHojKmkName;
                    entity.DRBmnName = shiwakeInfo.DRBmnName;
                    entity.DRKazeiKubun = shiwakeInfo.DRKazeiKubun;
                    entity.DRKin = shiwakeInfo.DRKin;
                    entity.DRShohizeiKin = shiwakeInfo.DRShohizeiKin;
                    entity.DRZeishori = shiwakeInfo.DRZeishori;
                    entity.DRShohizeiRate = shiwakeInfo.DRShohizeiRate;
                    entity.DRJigyoBunrui = shiwakeInfo.DRJigyoBunrui;
                    entity.CRKnjKmkName = shiwakeInfo.CRKnjKmkName;
                    entity.CRHojKmkName = shiwakeInfo.CRHojKmkName;
                    entity.CRBmnName = shiwakeInfo.CRBmnName;
                    entity.CRKazeiKubun = shiwakeInfo.CRKazeiKubun;
                    entity.CRKin = shiwakeInfo.CRKin;
                    entity.CRShohizeiKin = shiwakeInfo.CRShohizeiKin;
                    entity.CRZeishori = shiwakeInfo.CRZeishori;
                    entity.CRShohizeiRate = shiwakeInfo.CRShohizeiRate;
                    entity.CRJigyoBunrui = shiwakeInfo.CRJigyoBunrui;
                    entity.Tekiyo = shiwakeInfo.Tekiyo;
                    entity.Fusen1 = shiwakeInfo.Fusen1;
                    entity.Fusen2 = shiwakeInfo.Fusen2;
                    entity.TorihikiKubun = shiwakeInfo.TorihikiKubun;
                    entity.Memo = shiwakeInfo.Memo;
                    // The fiscal setting fields repeat the same dataInfo values on every entity of
                    // the batch.
                    entity.KishuDate = dataInfo.KishuDate;
                    entity.KimatsuDate = dataInfo.KimatsuDate;
                    entity.Kessanki = dataInfo.Kessanki;
                    entity.CostKomokuYN = dataInfo.CostKomokuYN;
                    entity.ChukanKessan = dataInfo.ChukanKessan;
                    entity.Gyoshu = dataInfo.Gyoshu;
                    entity.HojinKojinKubun = dataInfo.HojinKojinKubun;
                    entity.KaishahouTaiou = dataInfo.KaishahouTaiou;
                    entity.KojinSinkokuType = dataInfo.KojinSinkokuType;
                    entity.NpoDataType = dataInfo.NpoDataType;
                    entity.CarDataType = dataInfo.CarDataType;
                    entity.SaishinPostcode = dataInfo.SaishinPostcode;
                    entity.KaishaSetsuritsuDate = dataInfo.KaishaSetsuritsuDate;
                    entity.ShinkokuKubun = dataInfo.ShinkokuKubun;
                    entity.JigyoBunrui = dataInfo.JigyoBunrui;
                    entity.Zeishori = dataInfo.Zeishori;
                    entity.HasuShori = dataInfo.HasuShori;
                    entity.KazeiShiireKojo = dataInfo.KazeiShiireKojo;
                    entity.KeiriHoshiki = dataInfo.KeiriHoshiki;
                    // This format gives fixed-width text down to hundredths of a second, so string
                    // order matches time order.
                    entity.SendDateTime = sendDateTime.ToString("yyyyMMddHHmmssff");
                    // Joins IndustryCode and DealingType. Entries without an account record have
                    // an empty IndustryCode, so they share partitions of the form "|" followed by
                    // the dealing type.
                    entity.PartitionKey = string.Format("{0}|{1}", entity.IndustryCode, entity.DealingType);
                    // Send time, batch id, position and total joined by "|". Keys within one call
                    // differ only by position, so they are unique and sort in entry order.
                    entity.RowKey = string.Format("{0}|{1}|{2}|{3}", entity.SendDateTime, batchId.ToString("D"), currentNo.ToString("0000000000"), totalCount.ToString("0000000000"));
                    entities.Add(entity);
                }
                SendEntities(entities);
            }
        }

        /// <summary>
        /// Runs after a worker finishes. Cancelled is checked first, which covers the abort path in
        /// OnDoWork, then Error for exceptions thrown by OnSend or SendEntities.
        /// </summary>
        private void OnSendCompleted(Object sender, RunWorkerCompletedEventArgs e) {
            BackgroundWorker worker = sender as BackgroundWorker;
            if (e.Cancelled) { Logging.Info(Properties.Resources.LogMsgOperationCancelled, Properties.Resources.ProcNameMLCLModelSend); }
            else if (e.Error != null) { Logging.Error(e.Error, Properties.Resources.LogMsgOperationCompletedWithError, Properties.Resources.ProcNameMLCLModelSend); }
            else { Logging.Info(Properties.Resources.LogMsgOperationCompleted, Properties.Resources.ProcNameMLCLModelSend); }
            // Removes the entry using the same hash-code key that Send stored it under.
            _workers.Remove(worker.GetHashCode());
            worker.DoWork -= OnSend;
            worker.RunWorkerCompleted -= OnSendCompleted;
            worker.Dispose();
        }

        /// <summary>
        /// Groups by partition key because an Azure Table batch transaction must target a single
        /// partition and hold at most 100 operations. If BatchInsert throws, the remaining batches
        /// are skipped and the batches already sent are not undone.
        /// </summary>
        private void SendEntities(IEnumerable<MLCLAcc18TableEntity> entities) {
            var appSetting = ServiceLocator.Instance.GetInstance<IAppSettingModel>();
            var azureHelper = new AzureTableHelper();
            foreach (var groupedEntities in entities.GroupBy(e => e.PartitionKey)) {
                foreach (var grouped100Entities in groupedEntities.Chunk(100)) {
                    // Each entity in the batch is serialized to a JSON string and handed to
                    // BatchInsert together with the account, token and table name from the app
                    // settings.
                    var json = grouped100Entities.Select(e => JsonUtil.SerializeToString(e)).ToList();
                    azureHelper.BatchInsert(appSetting.SendDataAcc18AzureStorageAccount, appSetting.SendDataAcc18AzureSasToken, appSetting.SendDataAcc18AzureTableName, json);
                }
            }
        }
    }
}
