/*
 * Serializable record of one file's number, name, size and page number; the DataMember names fix
 * the serialized keys.
 */
using System.Runtime.Serialization;

namespace Evnevo.DSAM
{
    [DataContract]
    public class fInfo
    {

        [DataMember(Name="no")]
        public int no;

        [DataMember(Name = "fName")]
        public string fName;

        [DataMember(Name = "fSize")]
        public double fSize;

        [DataMember(Name = "pageNo")]
        public int pageNo;
    }
}
