/*
 * Holds the SNMP alert destinations from a RIBCL response as SNMPv3Alert entries, each with a
 * 16-bit ID, destination, trap community and community version string, on top of ReturnStatus.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL.iLO4
{
    public class SNMPAlertDestinationInfo : ReturnStatus
    {
        public SNMPv3Alert[] SNMPAlertDestination { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class SNMPv3Alert
    {
        public UInt16 ID { get; internal set; }

        public string AlertDestination { get; internal set; }

        public string TrapCommunity { get; internal set; }

        public string TrapCommunityVersion { get; internal set; }
    
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
