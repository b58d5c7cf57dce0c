/*
 * Describes a service response holding an error code and message, a continuation token and a sales
 * list with its count. DataContractSerializer matches elements by the namespace and member names
 * given here, so renaming them stops values from being read.
 */
namespace Evnevo.QPAAM.Models.QOOpa
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Selrinia.Qoopa.WebApi.Models")]
    public class QOOpaToAcc
    {
        [DataMember(Name = "ContinueToken")]
        public Guid ContinueToken { get; set; }

        [DataMember(Name = "ErrorCode")]
        public int ErrorCode { get; set; }

        [DataMember(Name = "ErrorMessage")]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// 売上日報シートのリスト
        /// </summary>
        [DataMember(Name = "UriageNippoList")]
        public UriageNippoList UriageNippoList { get; set; }

        /// <summary>
        /// 売上日報シートのリストの件数
        /// </summary>
        [DataMember(Name = "UriageNippoListCount")]
        public int UriageNippoListCount { get; set; }
    }
}
