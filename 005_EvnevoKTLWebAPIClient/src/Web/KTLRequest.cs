using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evnevo.KTLWebAPI.Client.Web
{
    /// <summary>
    /// KTL Web APIへ送信するリクエスト (認証情報、対象年度、会員と収集したデータ)
    /// </summary>
    [DataContract]
    internal class KTLRequest
    {
        [DataMember] public int KikCd { get; set; }
        [DataMember] public string UserId { get; set; }
        [DataMember] public string Password { get; set; }
        [DataMember] public int Year { get; set; }
        [DataMember] public string UserCode { get; set; }
        [DataMember] public int Riyorule { get; set; }
        [DataMember] public int Kojinrule { get; set; }
        [DataMember] public int AgriCode { get; set; }
        [DataMember] public int BranchCode { get; set; }
        [DataMember] public long MemberCode { get; set; }
        [DataMember] public List<KTLSection> Sections { get; set; }
    }

    /// <summary>
    /// MAUpdate*で収集した1回分のデータ (Dataは構造体のJSON)
    /// </summary>
    [DataContract]
    internal class KTLSection
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public long Type { get; set; }
        [DataMember] public int Form { get; set; }
        [DataMember] public string Data { get; set; }
    }
}
