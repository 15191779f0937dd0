/*
 * Unlike the other results, setters here are public. Location and SystemHealth are plain ints, so
 * when unassigned they read as 0 rather than null.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class OAInfo : ReturnStatus
    {
        public string OAIPv4Address { get; set; }

        public string[] OAIPv6Address { get; set; }

        public string MACAddress { get; set; }

        public string Rack { get; set; }

        public string Enclosure { get; set; }

        public int Location { get; set; }

        public int SystemHealth { get; set; }

        public string UIDStatus { get; set; }
    }
}
