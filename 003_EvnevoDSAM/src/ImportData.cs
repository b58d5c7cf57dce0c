/*
 * Declares data-contract types that mirror a serialized batch. AutoSwkValue holds a fetch time and
 * a list of DetailSwkData, and each DetailSwkData bundles one Torihiki record, one AutoSwk row and
 * one AIOCR text pair. ImportedDate carries a month plus a date and time value. Only members
 * marked DataMember take part in serialization, and the key matched in the data is the attribute's
 * Name when one is given. No type holds logic beyond ImportedDate's constructor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evnevo.DSAM
{
    [DataContract]
    public class AutoSwkValue
    {
        /// <summary>
        /// The serialized key is "ShiwkeGetTime", which differs from both the property name and
        /// ImportedDate's "ShiwakeGetTime" key. Changing either string changes which input value is
        /// read.
        /// </summary>
        [DataMember(Name = "ShiwkeGetTime")]
        public long ShiwakeGetTime { get; set; }

        /// <summary>
        /// Code reaches this list as Swk, but it is read from and written to the "ShiwakeList" key.
        /// If that key is absent, the list stays null rather than empty.
        /// </summary>
        [DataMember(Name = "ShiwakeList")]
        public List<DetailSwkData> Swk { get; set; }
    }

    [DataContract]
    public class DetailSwkData
    {
        /// <summary>
        /// These three members carry no Name, so their keys are the property names TorihikiInfo,
        /// SwkInfo and AiocrInfo. Renaming a property here changes the key the data must use.
        /// </summary>
        [DataMember]
        public Torihiki TorihikiInfo { get; set; }

        [DataMember]
        public AutoSwk SwkInfo { get; set; }

        [DataMember]
        public AIOCR AiocrInfo { get; set; }
    }

    /// <summary>
    /// All six members are ints whose keys match their property names, so a missing key leaves that
    /// member at 0.
    /// </summary>
    [DataContract]
    public class Torihiki
    {
        [DataMember(Name = "DataKbn")]
        public int DataKbn { get; set; }

        [DataMember(Name = "UniCd")]
        public int UniCd { get; set; }

        [DataMember(Name = "IAccDataNo")]
        public int IAccDataNo { get; set; }

        [DataMember(Name = "DenSerNo")]
        public int DenSerNo { get; set; }

        [DataMember(Name = "Status")]
        public int Status { get; set; }

        [DataMember(Name = "SwkKbn")]
        public int SwkKbn { get; set; }

    }

    /// <summary>
    /// Each member is read on its own. String and byte[] members stay null when their keys are
    /// absent, while numeric and bool members fall back to zero or false. The DR and CR groups have
    /// the same names and types after the prefix, so keep the two groups in step when changing
    /// either.
    /// </summary>
    [DataContract]
    public class AutoSwk
    {
        /// <summary>
        /// This and the other _Id members are kept as raw byte arrays, and nothing here converts
        /// them to any other identifier form.
        /// </summary>
        [DataMember(Name = "DATT_Id")]
        public Byte[] DATT_Id { get; set; }

        [DataMember(Name = "DENT_SerNo")]
        public int DENT_SerNo { get; set; }

        [DataMember(Name = "GyoNo")]
        public int GyoNo { get; set; }

        [DataMember(Name = "SakujoFlag")]
        public bool SakujoFlag { get; set; }

        [DataMember(Name = "DENT_No")]
        public int DENT_No { get; set; }

        [DataMember(Name = "DENT_MK")]
        public byte DENT_MK { get; set; }

        [DataMember(Name = "DENT_TorihikiDate")]
        public int DENT_TorihikiDate { get; set; }

        [DataMember(Name = "DENT_TorokuDate")]
        public int DENT_TorokuDate { get; set; }

        [DataMember(Name = "DENT_TorokuTime")]
        public int DENT_TorokuTime { get; set; }

        [DataMember(Name = "DENT_TorokuUserId")]
        public string DENT_TorokuUserId { get; set; }

        /// <summary>
        /// This is an Int16, as are Fusen1 and Fusen2, so incoming values must fit in -32768 to
        /// 32767.
        /// </summary>
        [DataMember(Name = "DENT_DoitsuTorihikibinaiJun")]
        public Int16 DENT_DoitsuTorihikibinaiJun { get; set; }

        [DataMember(Name = "ShiwakeSerNo")]
        public int ShiwakeSerNo { get; set; }

        [DataMember(Name = "KoshinDate")]
        public int KoshinDate { get; set; }

        [DataMember(Name = "KoshinTime")]
        public int KoshinTime { get; set; }

        [DataMember(Name = "SaishuKoshinUserId")]
        public string SaishuKoshinUserId { get; set; }

        [DataMember(Name = "DenpyoForm")]
        public Byte DenpyoForm { get; set; }

        [DataMember(Name = "FukusuShiwakeFlag")]
        public Byte FukusuShiwakeFlag { get; set; }

        [DataMember(Name = "ShiwakeForm")]
        public byte ShiwakeForm { get; set; }

        [DataMember(Name = "FukugoShiwakeFlag")]
        public byte FukugoShiwakeFlag { get; set; }

        [DataMember(Name = "FurikaeDenpyoKmkFlag")]
        public byte FurikaeDenpyoKmkFlag { get; set; }

        [DataMember(Name = "DRKnj_KMKT_Id")]
        public byte[] DRKnj_KMKT_Id { get; set; }

        [DataMember(Name = "DRHoj_KMKT_Id")]
        public byte[] DRHoj_KMKT_Id { get; set; }

        [DataMember(Name = "DR_BMNT_Id")]
        public byte[] DR_BMNT_Id { get; set; }

        /// <summary>
        /// Using decimal keeps these amounts exact in base ten, which double would not.
        /// </summary>
        [DataMember(Name = "DRKin")]
        public decimal DRKin { get; set; }

        [DataMember(Name = "DRShohizeiKin")]
        public decimal DRShohizeiKin { get; set; }

        [DataMember(Name = "DRKazeiKubun")]
        public byte DRKazeiKubun { get; set; }

        [DataMember(Name = "DRZeiShori")]
        public byte DRZeiShori { get; set; }

        [DataMember(Name = "DRShohizeiRate")]
        public int DRShohizeiRate { get; set; }

        [DataMember(Name = "DRJigyoBunrui")]
        public byte DRJigyoBunrui { get; set; }

        [DataMember(Name = "CRKnj_KMKT_Id")]
        public byte[] CRKnj_KMKT_Id { get; set; }

        [DataMember(Name = "CRHoj_KMKT_Id")]
        public byte[] CRHoj_KMKT_Id { get; set; }

        [DataMember(Name = "CR_BMNT_Id")]
        public byte[] CR_BMNT_Id { get; set; }

        [DataMember(Name = "CRKin")]
        public decimal CRKin { get; set; }

        [DataMember(Name = "CRShohizeiKin")]
        public decimal CRShohizeiKin { get; set; }

        [DataMember(Name = "CRKazeiKubun")]
        public byte CRKazeiKubun { get; set; }

        [DataMember(Name = "CRZeiShori")]
        public byte CRZeiShori { get; set; }

        [DataMember(Name = "CRShohizeiRate")]
        public int CRShohizeiRate { get; set; }

        [DataMember(Name = "CRJigyoBunrui")]
        public byte CRJigyoBunrui { get; set; }

        [DataMember(Name = "Tekiyo")]
        public string Tekiyo { get; set; }

        [DataMember(Name = "Fusen1")]
        public Int16 Fusen1 { get; set; }

        [DataMember(Name = "Fusen2")]
        public Int16 Fusen2 { get; set; }

        [DataMember(Name = "ShiwakeSakuseiMoto")]
        public byte ShiwakeSakuseiMoto { get; set; }

        [DataMember(Name = "Shonin")]
        public byte Shonin { get; set; }

        [DataMember(Name = "Lock")]
        public bool Lock { get; set; }

        [DataMember(Name = "DR_SKMT_Id")]
        public byte[] DR_SKMT_Id { get; set; }

        [DataMember(Name = "CR_SKMT_Id")]
        public byte[] CR_SKMT_Id { get; set; }

        [DataMember(Name = "OutputLogNo")]
        public int OutputLogNo { get; set; }

        /// <summary>
        /// The Hi and Low members arrive as separate ints, and nothing in these types combines them
        /// into one number.
        /// </summary>
        [DataMember(Name = "InputLogNoHi")]
        public int InputLogNoHi { get; set; }

        [DataMember(Name = "InputLogNoLow")]
        public int InputLogNoLow { get; set; }

        [DataMember(Name = "OutputSwkNo")]
        public int OutputSwkNo { get; set; }

        [DataMember(Name = "InputFromNoHi")]
        public int InputFromNoHi { get; set; }

        [DataMember(Name = "InputFromNoLow")]
        public int InputFromNoLow { get; set; }

        [DataMember(Name = "OutputToNoHi")]
        public int OutputToNoHi { get; set; }

        [DataMember(Name = "OutputToNoLow")]
        public int OutputToNoLow { get; set; }

        [DataMember(Name = "OutputFlgHi")]
        public bool OutputFlgHi { get; set; }

        [DataMember(Name = "OutputFlgLow")]
        public bool OutputFlgLow { get; set; }

        [DataMember(Name = "TorihikiKubun")]
        public byte TorihikiKubun { get; set; }

        [DataMember(Name = "TKYT_Id")]
        public byte[] TKYT_Id { get; set; }

        [DataMember(Name = "HJTT_Id")]
        public byte[] HJTT_Id { get; set; }

        [DataMember(Name = "Suryo")]
        public decimal Suryo { get; set; }

        [DataMember(Name = "Memo")]
        public string Memo { get; set; }

        [DataMember(Name = "DRKeigenFlg")]
        public bool DRKeigenFlg { get; set; }

        [DataMember(Name = "CRKeigenFlg")]
        public bool CRKeigenFlg { get; set; }

        /// <summary>
        /// The _Nm strings sit alongside the matching _Id byte arrays. Both are stored as received
        /// and are not checked against each other here.
        /// </summary>
        [DataMember(Name = "DRKnj_KMKT_Nm")]
        public string DRKnj_KMKT_Nm { get; set; }

        [DataMember(Name = "DRHoj_KMKT_Nm")]
        public string DRHoj_KMKT_Nm { get; set; }

        [DataMember(Name = "CRKnj_KMKT_Nm")]
        public string CRKnj_KMKT_Nm { get; set; }

        [DataMember(Name = "CRHoj_KMKT_Nm")]
        public string CRHoj_KMKT_Nm { get; set; }

        [DataMember(Name = "HJTT_Nm")]
        public string HJTT_Nm { get; set; }

        [DataMember(Name = "DRKeikaCode")]
        public int DRKeikaCode { get; set; }

        [DataMember(Name = "CRKeikaCode")]
        public int CRKeikaCode { get; set; }
    }

    /// <summary>
    /// Both strings stay null when their keys are missing from the data.
    /// </summary>
    [DataContract]
    public class AIOCR
    {
        [DataMember(Name = "EulerTekiyou")]
        public string EulerTekiyou { get; set; }

        [DataMember(Name = "EulerKamokuDetail")]
        public string EulerKamokuDetail { get; set; }
    }

    /// <summary>
    /// Declared with no access modifier, so it is internal to its assembly, unlike the public types
    /// above.
    /// </summary>
    [DataContract]
    class ImportedDate
    {
        [DataMember(Name = "TorihikiMonth")]
        public int TorihikiMonth { get; set; }

        [DataMember(Name = "ShiwakeGetDate")]
        public long ShiwakeGetDate { get; set; }

        [DataMember(Name = "ShiwakeGetTime")]
        public long ShiwakeGetTime { get; set; }

        /// <summary>
        /// Sets all three members to 0 for instances created with new. DataContractSerializer does
        /// not call this constructor when deserializing, but absent keys still leave the same zero
        /// defaults.
        /// </summary>
        public ImportedDate()
        {
            TorihikiMonth = 0;
            ShiwakeGetDate = 0;
            ShiwakeGetTime = 0;
        }
    }
}
