/*
 * A concrete result type with no members of its own, needed because the abstract base can't be
 * instantiated during deserialization.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using Evnevo.KTLWebAPI.Client.Constants;
using Evnevo.KTLWebAPI.Client.Utilities;

namespace Evnevo.KTLWebAPI.Client.Web
{
    [DataContract]
    internal class SimpleResultKTL : ResultBaseKTL
    {
        public SimpleResultKTL() { }
        public SimpleResultKTL(KTLResultCode code, string rslt) :base(code,rslt) { }
    }
}
