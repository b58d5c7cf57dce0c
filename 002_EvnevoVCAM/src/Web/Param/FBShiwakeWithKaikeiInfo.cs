/*
 * Extends ShiwakePresume with nineteen further data members. Unlike the Param classes, DataMember
 * sits directly on the public properties, with no private forwarders. Changing a property's type
 * or Name value therefore changes the payload directly. Each Name matches its property name, so a
 * rename must keep the Name value to preserve the wire format.
 */
using System.Runtime.Serialization;
using Evnevo.VCAM.Web.Result;

namespace Evnevo.VCAM.Web.Param
{
    /// <summary>
    /// 財務申告エントリー用仕訳Payload
    /// </summary>
    [DataContract]
    public class FBShiwakeWithKaikeiInfo : ShiwakePresume
    {
        #region DataMember
        //Param receiving StD
        [DataMember(Name = "KishuDate")]
        public int KishuDate { get; set; }
        /// <summary>
        /// KishuDate, KimatsuDate and KaishaSetsuritsuDate are plain int fields, not DateTime, so
        /// nothing here checks them as dates.
        /// </summary>
        [DataMember(Name = "KimatsuDate")]
        public int KimatsuDate { get; set; }
        [DataMember(Name = "Kessanki")]
        public short Kessanki { get; set; }
        [DataMember(Name = "CostKomokuYN")]
        public int CostKomokuYN { get; set; }
        [DataMember(Name = "ChukanKessan")]
        public int ChukanKessan { get; set; }
        /// <summary>
        /// Most settings are byte, so incoming values must fit 0 to 255. Kessanki is short, and
        /// CostKomokuYN, ChukanKessan and NpoDataType are int.
        /// </summary>
        [DataMember(Name = "Gyoshu")]
        public byte Gyoshu { get; set; }
        [DataMember(Name = "HojinKojinKubun")]
        public byte HojinKojinKubun { get; set; }
        [DataMember(Name = "KaishahouTaiou")]
        public byte KaishahouTaiou { get; set; }
        [DataMember(Name = "KojinSinkokuType")]
        public byte KojinSinkokuType { get; set; }
        [DataMember(Name = "NpoDataType")]
        public int NpoDataType { get; set; }
        [DataMember(Name = "CarDataType")]
        public byte CarDataType { get; set; }
        [DataMember(Name = "SaishinPostcode")]
        public string SaishinPostcode { get; set; }
        [DataMember(Name = "KaishaSetsuritsuDate")]
        public int KaishaSetsuritsuDate { get; set; }
        [DataMember(Name = "ShinkokuKubun")]
        public byte ShinkokuKubun { get; set; }
        [DataMember(Name = "JigyoBunrui")]
        public byte JigyoBunrui { get; set; }
        [DataMember(Name = "Zeishori")]
        public byte Zeishori { get; set; }
        [DataMember(Name = "HasuShori")]
        public byte HasuShori { get; set; }
        [DataMember(Name = "KazeiShiireKojo")]
        public byte KazeiShiireKojo { get; set; }
        [DataMember(Name = "KeiriHoshiki")]
        public byte KeiriHoshiki { get; set; }
        #endregion

        /// <summary>
        /// Leaves every added property at its default: the numbers at 0 and SaishinPostcode at
        /// null.
        /// </summary>
        public FBShiwakeWithKaikeiInfo()
        { }
    }
}
