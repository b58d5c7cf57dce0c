/*
 * Carries one month of summary data between its wire form, which has the contract name
 * ClinicMonthList, and MRModel, in both directions. The constructor sets every number to zero and
 * gives each list an empty instance. ToMRModel reads the entity and builds a new MRModel with one
 * KomaModel for each ClinicData entry, then passes the entity to the model's SetBatchInfo.
 * SetBatchInfo on this class goes the other way: it writes the model's batch totals into the Batch
 * fields here. ClinicData is the per-entry record that the komas are built from.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Evnevo.DSAM.ClinicModels;
using Evnevo.DSAM.Extensions;
using Evnevo.DSAM.Globals;

namespace Evnevo.DSAM.ClinicEntities
{
    /// <summary>
    /// 月別一覧
    /// </summary>
    [DataContract(Name = "ClinicMonthList")]
    internal class MRMonth
    {
        /// <summary>
        /// 日付
        /// </summary>
        [DataMember(Name = "Date")]
        public int Date { get; set; }

        /// <summary>
        /// ロック状態
        /// </summary>
        [DataMember(Name = "Lock")]
        public int Lock { get; set; }

        /// <summary>
        /// 集計表
        /// </summary>
        [DataMember(Name = "BatchFlg")]
        public int BatchFlg { get; set; }

        /// <summary>
        /// 集計表ロック状態
        /// </summary>
        [DataMember(Name = "BatchLock")]
        public int BatchLock { get; set; }

        /// <summary>
        /// ユーザーID
        /// </summary>
        [DataMember(Name = "IAccDataNo")]
        public int IAccDataNo { get; set; }

        /// <summary>
        /// 伝票番号リスト
        /// </summary>
        [DataMember(Name = "DenSerNoList")]
        public List<DenSerNoList> DenSerNoList { get; set; }

        /// <summary>
        /// 日毎のデータ
        /// </summary>
        [DataMember(Name = "DataList")]
        public List<ClinicData> DataList { get; set; }

        /// <summary>
        /// 集計表 ユーザーID
        /// </summary>
        [DataMember(Name = "BatchIAccDataNo")]
        public int BatchIAccDataNo { get; set; }

        /// <summary>
        /// 集計表 伝票番号リスト
        /// </summary>
        [DataMember(Name = "BatchDenSerNoList")]
        public List<DenSerNoList> BatchDenSerNoList { get; set; }

        /// <summary>
        /// 集計表 患者数
        /// </summary>
        [DataMember(Name = "BatchCntPatient")]
        public int BatchCntPatient { get; set; }

        /// <summary>
        /// 集計表 再診患者
        /// </summary>
        [DataMember(Name = "BatchCntOther")]
        public int BatchCntOther { get; set; }

        /// <summary>
        /// 集計表 保険請求金額
        /// </summary>
        [DataMember(Name = "BatchSumHoken")]
        public Int64 BatchSumHoken { get; set; }

        /// <summary>
        /// 集計表 自費人数
        /// </summary>
        [DataMember(Name = "BatchCntZihi")]
        public int BatchCntZihi { get; set; }

        /// <summary>
        /// 集計表 自費金額
        /// </summary>
        [DataMember(Name = "BatchSumZihi")]
        public Int64 BatchSumZihi { get; set; }

        /// <summary>
        /// 集計表  保険外請求金額
        /// </summary>
        [DataMember(Name = "BatchSumNotHoken")]
        public Int64 BatchSumNotHoken { get; set; }

        /// <summary>
        /// 集計表  保険外自費金額
        /// </summary>
        [DataMember(Name = "BatchSumNotZihi")]
        public Int64 BatchSumNotZihi { get; set; }

        /// <summary>
        /// 集計表  不足金額
        /// </summary>
        [DataMember(Name = "BatchDeficit")]
        public Int64 BatchDeficit { get; set; }

        /// <summary>
        /// 集計表  収入合計
        /// </summary>
        [DataMember(Name = "BatchIncome")]
        public Int64 BatchIncome { get; set; }

        /// <summary>
        /// 集計表 コマ分割
        /// </summary>
        [DataMember(Name = "BatchSegment")]
        public int BatchSegment { get; set; }

        /// <summary>
        /// init
        /// </summary>
        public MRMonth()
        {
            // Every list starts as an empty instance, so items can be added to a newly constructed
            // entity without creating the lists first.
            Date = 0;
            Lock = 0;
            BatchFlg = 0;
            BatchLock = 0;
            IAccDataNo = 0;
            DenSerNoList = new List<DenSerNoList>();
            DataList = new List<ClinicData>();
            BatchIAccDataNo = 0;
            BatchDenSerNoList = new List<DenSerNoList>();
            BatchCntPatient = 0;
            BatchCntOther = 0;
            BatchSumHoken = 0;
            BatchCntZihi = 0;
            BatchSumZihi = 0;
            BatchSumNotHoken = 0;
            BatchSumNotZihi = 0;
            BatchDeficit = 0;
            BatchIncome = 0;
            BatchSegment = 0;
        }

        /// <summary>
        /// ClinicMonthList -> MRModel
        /// </summary>
        /// <returns></returns>
        public MRModel ToMRModel()
        {
            // The ID is the first six digits of Date, so 20160315 gives 201603. Date must have at
            // least six digits, because Substring throws ArgumentOutOfRangeException on a shorter
            // string; the constructor's default of 0 is one such case.
            int year = int.Parse(Date.ToString().Substring(0, 6));
            MRModel model = new MRModel
            {
                ID = year,
                Date = Date.ToDateTime(),
            };

            // When DataList is null, no komas are added and SetBatchInfo and IsSyncedBatch are
            // skipped, so only ID and Date are set.
            if (DataList != null)
            {
                foreach (var data in DataList)
                {
                    // Each ClinicData entry becomes one KomaModel. Date, Lock, IAccDataNo and the
                    // slip numbers come from the month entity, so every koma of the month gets the
                    // same values for these; the counts, amounts and AMPM come from the entry.
                    // AMPM is true when AmPmKB is 0 and false for any other value, and Lock is
                    // true only when it is exactly 1.
                    KomaModel koma = new KomaModel
                    {

                        Date = Date.ToDateTime(),
                        Lock = Lock == 1 ? true : false,
                        AMPM = data.AmPmKB == 0 ? true : false,
                        IsSynced = true,
                        IAccDataNo = IAccDataNo,
                        Koma_I = data.SumHoken.ToDecimal(),
                        Koma_O = data.SumZihi.ToDecimal(),
                        Koma_UI = data.SumNotHoken.ToDecimal(),
                        Koma_UO = data.SumNotZihi.ToDecimal(),
                        Koma_Visitor = data.CntPatient,
                        Koma_Revisitor = data.CntOther,
                        Koma_OPeople = data.CntZihi,
                        Koma_OAS = data.deficit.ToDecimal(),
                    };

                    // 伝票番号
                    if (this.DenSerNoList != null)
                    {
                        // The month's slip numbers are added to each koma in turn. With three
                        // entries and two slip numbers, each koma holds both numbers, making six
                        // additions in total.
                        foreach (var no in this.DenSerNoList)
                        {
                            koma.DenSerNoList.Add(no.DenSerNo);
                        }
                    }

                    // Komas are appended in the same order as DataList.
                    model.Koma.Add(koma);

                }

                // 集計表情報設定
                model.SetBatchInfo(this);
                // IsSyncedBatch is read from model.BatchFlg after the SetBatchInfo call, so it
                // reflects the flag as that call leaves it; reversing these two steps would copy
                // the earlier value.
                model.IsSyncedBatch = model.BatchFlg;
            }

            return model;
        }

        /// <summary>
        /// 集計表情報の設定
        /// </summary>
        /// <param name="mRModel"></param>
        public void SetBatchInfo(MRModel mRModel)
        {
            // 集計表情報
            BatchFlg = mRModel.BatchFlg ? 1 : 0;                   // 集計表フラグ
            // As with BatchFlg above, the lock is stored as 1 for true and 0 for false, the
            // encoding that ToMRModel expects when it tests Lock == 1. Only the twelve batch
            // values here are written. Date, Lock, IAccDataNo, DataList, BatchIAccDataNo and both
            // slip-number lists keep their current values.
            BatchLock = mRModel.BatchLock ? 1 : 0;                 // 集計表ロック状態
            // Patient counts and the segment go into Int32 fields, while the money totals below go
            // into Int64 fields.
            BatchCntPatient = mRModel.Batch_Visitor.ToInt32();       // 患者数
            BatchCntOther = mRModel.Batch_Revisitor.ToInt32();       // 再診患者
            BatchCntZihi = mRModel.Batch_OPeople.ToInt32();           // 自費人数
            BatchSegment = mRModel.Batch_Koma.ToInt32();              // 診療時間(0:通常 2:3分割 3:4分割 4:5分割)
            BatchSumHoken = mRModel.Batch_I.ToInt64();                // 保険請求金額
            BatchSumZihi = mRModel.Batch_O.ToInt64();                 // 自費金額
            BatchSumNotHoken = mRModel.Batch_UI.ToInt64();            // 保険外請求金額
            BatchSumNotZihi = mRModel.Batch_UO.ToInt64();             // 保険外自費金額
            BatchDeficit = mRModel.Batch_OAS.ToInt64();               // 不足金額
            BatchIncome = mRModel.Batch_Receipts.ToInt64();           // 収入合計
        }
    }

    /// <summary>
    /// 日別データ
    /// </summary>
    [DataContract]
    internal class ClinicData
    {

        /// <summary>
        /// 診療時間
        /// </summary>
        [DataMember(Name = "AmPmKB")]
        public int AmPmKB { get; set; }

        /// <summary>
        /// 初・再 患者数
        /// </summary>
        [DataMember(Name = "CntPatient")]
        public int CntPatient { get; set; }

        /// <summary>
        /// 再診患者
        /// </summary>
        [DataMember(Name = "CntOther")]
        public int CntOther { get; set; }

        /// <summary>
        /// 保険請求数
        /// </summary>
        [DataMember(Name = "CntHoken")]
        public int CntHoken { get; set; }

        /// <summary>
        /// 保険請求金額
        /// </summary>
        [DataMember(Name = "SumHoken")]
        public Int64 SumHoken { get; set; }

        /// <summary>
        /// 自費人数
        /// </summary>
        [DataMember(Name = "CntZihi")]
        public int CntZihi { get; set; }

        /// <summary>
        /// 自費金額
        /// </summary>
        [DataMember(Name = "SumZihi")]
        public Int64 SumZihi { get; set; }

        /// <summary>
        /// 保険外請求金額
        /// </summary>
        [DataMember(Name = "SumNotHoken")]
        public Int64 SumNotHoken { get; set; }

        /// <summary>
        /// 保険外自費
        /// </summary>
        [DataMember(Name = "SumNotZihi")]
        public Int64 SumNotZihi { get; set; }

        /// <summary>
        /// 不足金額
        /// </summary>
        [DataMember(Name = "Deficit")]
        public Int64 deficit { get; set; }

        /// <summary>
        /// init
        /// </summary>
        public ClinicData()
        {
            // Every count and amount starts at zero. An entry left at these defaults maps to a
            // koma with zero counts and amounts and with AMPM true, because an AmPmKB of 0 maps to
            // true.
            AmPmKB = 0;
            CntPatient = 0;
            CntOther = 0;
            CntHoken = 0;
            SumHoken = 0;
            CntZihi = 0;
            SumZihi = 0;
            SumNotZihi = 0;
            deficit = 0;
        }

    }
}
