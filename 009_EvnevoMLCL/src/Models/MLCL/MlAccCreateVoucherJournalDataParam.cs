using System.Collections.Generic;

namespace Evnevo.MLCL.Models.MLCL
{
    /// <summary>
    /// 「機械学習登録　引数2：伝票・振替仕訳明細」のリクエスト型を表します。
    /// </summary>
    public class MlAccCreateVoucherJournalDataParam : List<MlAccJournalEntry>
    {
        /// <summary>
        /// .ctor
        /// </summary>
        public MlAccCreateVoucherJournalDataParam() { }

        /// <summary>
        /// .ctor with initial data
        /// </summary>
        /// <param name="collection">Collection of reference data</param>
        public MlAccCreateVoucherJournalDataParam(IEnumerable<MlAccJournalEntry> collection) : base(collection) { }

        /// <summary>
        /// .ctor with initial capacity
        /// </summary>
        /// <param name="capacity">Initial capacity</param>
        public MlAccCreateVoucherJournalDataParam(int capacity) : base(capacity) { } 
    }
}
