/*
 * Data-contract wrapper that reads a "DataList" array of SuitoMasterData rows. Each row holds the
 * integer values Kubun, JunNo and Yukou plus four strings, and UpdateTime is kept as unparsed
 * text.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evnevo.DSAM
{
    [DataContract]
    public class SuitoMasterDataList
    {
        /// <summary>
        /// A missing "DataList" key leaves this null rather than an empty list.
        /// </summary>
        [DataMember(Name = "DataList")]
        public List<SuitoMasterData> DataList { get; set; }
    }

    [DataContract]
    public class SuitoMasterData
    {
        [DataMember(Name = "Kubun")]
        public int Kubun { get; set; }

        [DataMember(Name = "JunNo")]
        public int JunNo { get; set; }

        [DataMember(Name = "Yukou")]
        public int Yukou { get; set; }

        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [DataMember(Name = "Kankamoku")]
        public string Kankamoku { get; set; }

        [DataMember(Name = "Hokamoku")]
        public string Hokamoku { get; set; }

        [DataMember(Name = "UpdateTime")]
        public string UpdateTime { get; set; }
    }
}
