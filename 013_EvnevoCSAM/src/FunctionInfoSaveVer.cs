/*
 * Holds one per-function settings entry: a string function ID and two long check values, each
 * exposed through a plain get/set property with no validation.
 */
using System;

namespace Evnevo.CSAM
{
    /// <summary>
    /// The attribute allows binary serialization; instances are stored in
    /// SadbSettings.FunctionInfoList, which is serialized as part of that record.
    /// </summary>
    [Serializable]
    public class FunctionInfoSaveVer
    {
        /// <summary>
        /// Defaults are string.Empty and zero, so a fresh instance returns a non-null FunctionID
        /// until null is assigned.
        /// </summary>
        private string functionID = string.Empty;
        private long sadbCheck = 0;
        private long sadbPdfCheck = 0;

        //-------------------------------------------------------
        /// <summary>
        /// 機能ID
        /// </summary>
        //-------------------------------------------------------
        public string FunctionID
        {
            get { return functionID; }
            set { functionID = value; }
        }

        //-------------------------------------------------------
        /// <summary>
        /// ＳＡＤＢチェック
        /// </summary>
        //-------------------------------------------------------
        public long SadbCheck
        {
            get { return sadbCheck; }
            set { sadbCheck = value; }
        }

        //-------------------------------------------------------
        /// <summary>
        /// ＳＡＤＢＰＤＦチェック
        /// </summary>
        //-------------------------------------------------------
        public long SadbPdfCheck
        {
            get { return sadbPdfCheck; }
            set { sadbPdfCheck = value; }
        }
    }
}
