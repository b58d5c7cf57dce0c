/*
 * Batch print response contract that adds an order number, read from the "OrderNo" member.
 */
namespace Evnevo.DSAM.Web
{
    using System.Runtime.Serialization;

    [DataContract()]
    internal class BatchPrintResult : ResultBaseOp
    {
        /// <summary>
        /// 受付番号。
        /// </summary>
        [DataMember(Name = "OrderNo")]
        public int OrderNo { get; set; }
    }
}
