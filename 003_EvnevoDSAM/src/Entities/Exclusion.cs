/*
 * Plain holder for one exclusion record, naming the client, user and role codes, the sync mode,
 * the start moment, an upload status byte and a PC name.
 */
using Evnevo.DSAM.Constants;
using System;

namespace Evnevo.DSAM.Entities
{
    internal class Exclusion
    {
        public long UniKCd { get; set; }
        public int UniUCd { get; set; }
        public int UniRCd { get; set; }
        public UserClassification UserClassification { get; set; }
        public SyncMode SyncMode { get; set; }
        /// <summary>
        /// The start is held both as a DateTime and as two integer fields; nothing in the class
        /// keeps them in agreement.
        /// </summary>
        public DateTime StartDateTime { get; set; }
        public int StartDateNum { get; set; }
        public int StartTimeNum { get; set; }
        public byte UploadStatus { get; set; }
        public string PcName { get; set; }
    }
}
