/*
 * Holds a federation's announcement, authentication and multicast scope and TTL settings as
 * strings. The Redfish type adds no fields to its RIBCL base and only repeats the ToString
 * override, which returns the runtime type's full name either way.
 */
using DRARORO.iLO.Response;
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class FederationMulticast : DRARORO.iLO.Response.RIBCL.FederationMulticast
    {
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class FederationMulticast : ReturnStatus
    {
        public string AnnouncementInterval { get; internal set; }

        public string DiscoveryAuthentication { get; internal set; }

        public string FederationAuthentication { get; internal set; }

        public string MulticastScope { get; internal set; }

        public string MulticastTTL { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
