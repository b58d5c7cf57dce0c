/*
 * Serializable data contract that describes a user as integer role and flag values plus one name
 * string, each exchanged under a member name identical to its property name.
 */
using System.Runtime.Serialization;

namespace Evnevo.DSAM.ClinicWeb {
    [DataContract]
    class MAUSer {
        /// <summary>
        /// Setting Name explicitly fixes the serialized key, so renaming a property leaves the wire
        /// format unchanged as long as this string stays the same.
        /// </summary>
        [DataMember(Name = "UserClassification")]
        public int UserClassification {
            get;
            set;
        }
        [DataMember(Name = "Disclosure")]
        public int Disclosure {
            get;
            set;
        }
        [DataMember(Name = "UniUCd")]
        public int UniUCd {
            get;
            set;
        }
        [DataMember(Name = "UniRCd")]
        public int UniRCd {
            get;
            set;
        }
        [DataMember(Name = "GymFlg")]
        public int GymFlg {
            get;
            set;
        }
        [DataMember(Name = "BkRole")]
        public int BkRole {
            get;
            set;
        }
        [DataMember(Name = "BkFlg")]
        public int BkFlg {
            get;
            set;
        }
        [DataMember(Name = "MaRole")]
        public int MaRole {
            get;
            set;
        }
        /// <summary>
        /// The only string member; it stays null after deserialization when the key is absent.
        /// </summary>
        [DataMember(Name = "KaiName")]
        public string KaiName {
            get;
            set;
        }
        [DataMember(Name = "VMFlg")]
        public int VMFlg {
            get;
            set;
        }
        [DataMember(Name = "WorkLedgerFlg")]
        public int WorkLedgerFlg {
            get;
            set;
        }
        [DataMember(Name = "BatchPrintFlg")]
        public int BatchPrintFlg {
            get;
            set;
        }
    }
}
