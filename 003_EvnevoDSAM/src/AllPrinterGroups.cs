/*
 * Describes printer groups as a nested data contract: AllPrinterGroups holds PrinterGroup entries,
 * each PrinterGroup holds GrpPrinterTray entries, and each of those holds GrpTray entries. The
 * classes carry no logic. A data contract serializer fills or writes them, and it matches members
 * by the Name values in the attributes rather than by property names.
 */
using System.Collections.Generic;

namespace Evnevo.DSAM
{
    /// <summary>
    /// No property has an initializer, so a list stays null when its member is absent from the
    /// input rather than becoming empty; callers must check for null before iterating.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Name = "AllPrinterGroups")]
    internal class AllPrinterGroups
    {
        [System.Runtime.Serialization.DataMember(Name = "PrinterGroupList")]
        public List<PrinterGroup> PrinterGroupList { get; set; }
    }
    [System.Runtime.Serialization.DataContract(Name = "PrinterGroup")]
    internal class PrinterGroup
    {
        [System.Runtime.Serialization.DataMember(Name = "group_type")]
        public int group_type { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "group_use_flg")]
        public int group_use_flg { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "PrinterTrayList")]
        public List<GrpPrinterTray> PrinterTrayList { get; set; }
    }
    [System.Runtime.Serialization.DataContract(Name = "GrpPrinterTray")]
    internal class GrpPrinterTray
    {
        [System.Runtime.Serialization.DataMember(Name = "order_no")]
        public int order_no { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "printer")]
        public string printer { get; set; }
        /// <summary>
        /// Nothing in these classes keeps tray_count equal to TrayList.Count; both are kept exactly
        /// as sent.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "tray_count")]
        public int tray_count { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "TrayList")]
        public List<GrpTray> TrayList { get; set; }
    }
    [System.Runtime.Serialization.DataContract(Name = "GrpTray")]
    internal class GrpTray
    {
        [System.Runtime.Serialization.DataMember(Name = "order_no")]
        public int order_no { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "tyohyo")]
        public int tyohyo { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "page_id")]
        public int page_id { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "tray")]
        public string tray { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "traybottle")]
        public int traybottle { get; set; }
    }
}
