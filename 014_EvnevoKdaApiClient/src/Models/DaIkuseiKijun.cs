/*
 * Holds one row of the data that IKdaApiProxy.GetKijuns returns, filled from serialized input
 * whose lower-case keys the DataMember names map onto the properties. Six header fields come
 * first, then 31 numbered groups, nen0 through nen30, each made of two int members and one Int64
 * member. StDaIkuseiKijun repeats the same fields so that COM callers can receive them.
 */
using System;
using System.Runtime.Serialization;

namespace Evnevo.Kda.Api.Client.Models
{
    /// <summary>
    /// Under DataContract only members marked DataMember are read or written, so a property added
    /// without the attribute is ignored; a key absent from the input leaves its property at 0,
    /// since no member sets IsRequired.
    /// </summary>
    [DataContract]
    public class DaIkuseiKijun
    {
        /// <summary>
        /// Target is 16-bit here and in the COM struct, so it holds only values from -32,768 to
        /// 32,767.
        /// </summary>
        [DataMember(Name = "target")]
        public short Target { get; set; }

        /// <summary>
        /// The key is agri_code and the property is AgriCode, while StDaIkuseiKijun names the same
        /// slot JaCode, so code that copies between the two has to pair them by meaning, not by
        /// name.
        /// </summary>
        [DataMember(Name = "agri_code")]
        public int AgriCode { get; set; }

        [DataMember(Name = "year")]
        public int Year { get; set; }

        [DataMember(Name = "seichiku_geturei")]
        public int Seichiku_geturei { get; set; }

        /// <summary>
        /// Kessan_Day is an int, unlike the string day fields of the other structs in
        /// IKdaClient.cs, so its input value has to be numeric.
        /// </summary>
        [DataMember(Name = "kessan_day")]
        public int Kessan_Day { get; set; }

        [DataMember(Name = "from_kisyukagaku")]
        public short From_Kisyukagaku { get; set; }

        /// <summary>
        /// Group 0 opens the repeating block: each group n uses the keys nen{n}_syutoku,
        /// nen{n}_ikusei and nen{n}_kijun, with n written without padding, for example nen7_ikusei.
        /// </summary>
        [DataMember(Name = "nen0_syutoku")]
        public int Nen0_Syutoku { get; set; }

        [DataMember(Name = "nen0_ikusei")]
        public int Nen0_Ikusei { get; set; }

        /// <summary>
        /// Only the kijun members are Int64, so they can hold values above int.MaxValue
        /// (2,147,483,647) that would overflow the int syutoku and ikusei members; the COM struct
        /// keeps Int64 too, so copying does not narrow them.
        /// </summary>
        [DataMember(Name = "nen0_kijun")]
        public Int64 Nen0_Kijun { get; set; }

        [DataMember(Name = "nen1_syutoku")]
        public int Nen1_Syutoku { get; set; }

        [DataMember(Name = "nen1_ikusei")]
        public int Nen1_Ikusei { get; set; }

        [DataMember(Name = "nen1_kijun")]
        public Int64 Nen1_Kijun { get; set; }

        [DataMember(Name = "nen2_syutoku")]
        public int Nen2_Syutoku { get; set; }

        [DataMember(Name = "nen2_ikusei")]
        public int Nen2_Ikusei { get; set; }

        [DataMember(Name = "nen2_kijun")]
        public Int64 Nen2_Kijun { get; set; }

        [DataMember(Name = "nen3_syutoku")]
        public int Nen3_Syutoku { get; set; }

        [DataMember(Name = "nen3_ikusei")]
        public int Nen3_Ikusei { get; set; }

        [DataMember(Name = "nen3_kijun")]
        public Int64 Nen3_Kijun { get; set; }

        [DataMember(Name = "nen4_syutoku")]
        public int Nen4_Syutoku { get; set; }

        [DataMember(Name = "nen4_ikusei")]
        public int Nen4_Ikusei { get; set; }

        [DataMember(Name = "nen4_kijun")]
        public Int64 Nen4_Kijun { get; set; }

        /// <summary>
        /// Property names keep an upper-case N and an underscore, as in Nen5_Syutoku, while keys
        /// are all lower case; the DataMember Name alone decides the key, so renaming a property
        /// leaves the input format unchanged.
        /// </summary>
        [DataMember(Name = "nen5_syutoku")]
        public int Nen5_Syutoku { get; set; }

        [DataMember(Name = "nen5_ikusei")]
        public int Nen5_Ikusei { get; set; }

        [DataMember(Name = "nen5_kijun")]
        public Int64 Nen5_Kijun { get; set; }

        [DataMember(Name = "nen6_syutoku")]
        public int Nen6_Syutoku { get; set; }

        [DataMember(Name = "nen6_ikusei")]
        public int Nen6_Ikusei { get; set; }

        [DataMember(Name = "nen6_kijun")]
        public Int64 Nen6_Kijun { get; set; }

        [DataMember(Name = "nen7_syutoku")]
        public int Nen7_Syutoku { get; set; }

        [DataMember(Name = "nen7_ikusei")]
        public int Nen7_Ikusei { get; set; }

        [DataMember(Name = "nen7_kijun")]
        public Int64 Nen7_Kijun { get; set; }

        [DataMember(Name = "nen8_syutoku")]
        public int Nen8_Syutoku { get; set; }

        [DataMember(Name = "nen8_ikusei")]
        public int Nen8_Ikusei { get; set; }

        [DataMember(Name = "nen8_kijun")]
        public Int64 Nen8_Kijun { get; set; }

        [DataMember(Name = "nen9_syutoku")]
        public int Nen9_Syutoku { get; set; }

        [DataMember(Name = "nen9_ikusei")]
        public int Nen9_Ikusei { get; set; }

        [DataMember(Name = "nen9_kijun")]
        public Int64 Nen9_Kijun { get; set; }

        /// <summary>
        /// From group 10 on the number has two digits, as in nen10_kijun; a misspelled or padded
        /// key such as nen010_kijun is not matched, and the property silently stays 0 rather than
        /// raising an error.
        /// </summary>
        [DataMember(Name = "nen10_syutoku")]
        public int Nen10_Syutoku { get; set; }

        [DataMember(Name = "nen10_ikusei")]
        public int Nen10_Ikusei { get; set; }

        [DataMember(Name = "nen10_kijun")]
        public Int64 Nen10_Kijun { get; set; }

        [DataMember(Name = "nen11_syutoku")]
        public int Nen11_Syutoku { get; set; }

        [DataMember(Name = "nen11_ikusei")]
        public int Nen11_Ikusei { get; set; }

        [DataMember(Name = "nen11_kijun")]
        public Int64 Nen11_Kijun { get; set; }

        [DataMember(Name = "nen12_syutoku")]
        public int Nen12_Syutoku { get; set; }

        [DataMember(Name = "nen12_ikusei")]
        public int Nen12_Ikusei { get; set; }

        [DataMember(Name = "nen12_kijun")]
        public Int64 Nen12_Kijun { get; set; }

        [DataMember(Name = "nen13_syutoku")]
        public int Nen13_Syutoku { get; set; }

        [DataMember(Name = "nen13_ikusei")]
        public int Nen13_Ikusei { get; set; }

        [DataMember(Name = "nen13_kijun")]
        public Int64 Nen13_Kijun { get; set; }

        [DataMember(Name = "nen14_syutoku")]
        public int Nen14_Syutoku { get; set; }

        [DataMember(Name = "nen14_ikusei")]
        public int Nen14_Ikusei { get; set; }

        [DataMember(Name = "nen14_kijun")]
        public Int64 Nen14_Kijun { get; set; }

        /// <summary>
        /// Every member has a public setter, which the serializer uses to fill it; a DataMember
        /// property without a setter makes the serializer reject the whole type.
        /// </summary>
        [DataMember(Name = "nen15_syutoku")]
        public int Nen15_Syutoku { get; set; }

        [DataMember(Name = "nen15_ikusei")]
        public int Nen15_Ikusei { get; set; }

        [DataMember(Name = "nen15_kijun")]
        public Int64 Nen15_Kijun { get; set; }

        [DataMember(Name = "nen16_syutoku")]
        public int Nen16_Syutoku { get; set; }

        [DataMember(Name = "nen16_ikusei")]
        public int Nen16_Ikusei { get; set; }

        [DataMember(Name = "nen16_kijun")]
        public Int64 Nen16_Kijun { get; set; }

        [DataMember(Name = "nen17_syutoku")]
        public int Nen17_Syutoku { get; set; }

        [DataMember(Name = "nen17_ikusei")]
        public int Nen17_Ikusei { get; set; }

        [DataMember(Name = "nen17_kijun")]
        public Int64 Nen17_Kijun { get; set; }

        [DataMember(Name = "nen18_syutoku")]
        public int Nen18_Syutoku { get; set; }

        [DataMember(Name = "nen18_ikusei")]
        public int Nen18_Ikusei { get; set; }

        [DataMember(Name = "nen18_kijun")]
        public Int64 Nen18_Kijun { get; set; }

        [DataMember(Name = "nen19_syutoku")]
        public int Nen19_Syutoku { get; set; }

        [DataMember(Name = "nen19_ikusei")]
        public int Nen19_Ikusei { get; set; }

        [DataMember(Name = "nen19_kijun")]
        public Int64 Nen19_Kijun { get; set; }

        [DataMember(Name = "nen20_syutoku")]
        public int Nen20_Syutoku { get; set; }

        [DataMember(Name = "nen20_ikusei")]
        public int Nen20_Ikusei { get; set; }

        [DataMember(Name = "nen20_kijun")]
        public Int64 Nen20_Kijun { get; set; }

        [DataMember(Name = "nen21_syutoku")]
        public int Nen21_Syutoku { get; set; }

        [DataMember(Name = "nen21_ikusei")]
        public int Nen21_Ikusei { get; set; }

        [DataMember(Name = "nen21_kijun")]
        public Int64 Nen21_Kijun { get; set; }

        [DataMember(Name = "nen22_syutoku")]
        public int Nen22_Syutoku { get; set; }

        [DataMember(Name = "nen22_ikusei")]
        public int Nen22_Ikusei { get; set; }

        [DataMember(Name = "nen22_kijun")]
        public Int64 Nen22_Kijun { get; set; }

        [DataMember(Name = "nen23_syutoku")]
        public int Nen23_Syutoku { get; set; }

        [DataMember(Name = "nen23_ikusei")]
        public int Nen23_Ikusei { get; set; }

        [DataMember(Name = "nen23_kijun")]
        public Int64 Nen23_Kijun { get; set; }

        [DataMember(Name = "nen24_syutoku")]
        public int Nen24_Syutoku { get; set; }

        [DataMember(Name = "nen24_ikusei")]
        public int Nen24_Ikusei { get; set; }

        [DataMember(Name = "nen24_kijun")]
        public Int64 Nen24_Kijun { get; set; }

        [DataMember(Name = "nen25_syutoku")]
        public int Nen25_Syutoku { get; set; }

        [DataMember(Name = "nen25_ikusei")]
        public int Nen25_Ikusei { get; set; }

        [DataMember(Name = "nen25_kijun")]
        public Int64 Nen25_Kijun { get; set; }

        [DataMember(Name = "nen26_syutoku")]
        public int Nen26_Syutoku { get; set; }

        [DataMember(Name = "nen26_ikusei")]
        public int Nen26_Ikusei { get; set; }

        [DataMember(Name = "nen26_kijun")]
        public Int64 Nen26_Kijun { get; set; }

        [DataMember(Name = "nen27_syutoku")]
        public int Nen27_Syutoku { get; set; }

        [DataMember(Name = "nen27_ikusei")]
        public int Nen27_Ikusei { get; set; }

        [DataMember(Name = "nen27_kijun")]
        public Int64 Nen27_Kijun { get; set; }

        [DataMember(Name = "nen28_syutoku")]
        public int Nen28_Syutoku { get; set; }

        [DataMember(Name = "nen28_ikusei")]
        public int Nen28_Ikusei { get; set; }

        [DataMember(Name = "nen28_kijun")]
        public Int64 Nen28_Kijun { get; set; }

        [DataMember(Name = "nen29_syutoku")]
        public int Nen29_Syutoku { get; set; }

        [DataMember(Name = "nen29_ikusei")]
        public int Nen29_Ikusei { get; set; }

        [DataMember(Name = "nen29_kijun")]
        public Int64 Nen29_Kijun { get; set; }

        /// <summary>
        /// Group 30 is the last, and the COM struct also ends at Nen30_Kijun, so extending the
        /// range means adding the group to both types with matching keys.
        /// </summary>
        [DataMember(Name = "nen30_syutoku")]
        public int Nen30_Syutoku { get; set; }

        [DataMember(Name = "nen30_ikusei")]
        public int Nen30_Ikusei { get; set; }

        [DataMember(Name = "nen30_kijun")]
        public Int64 Nen30_Kijun { get; set; }
    }
}
