/*
 * Holds the SNMP settings from a RIBCL response: system location, contact and role, three read
 * community strings, the enabled flag and how SNMP is connected. Both ports are plain ints, so
 * they read 0 when the response does not set them.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL.iLO4
{
    [Serializable]
    public class SNMPSetting : ReturnStatus
    {
        public string SystemLocation { get; internal set; }

        public string SystemContact { get; internal set; }

        public string SystemRole { get; internal set; }

        public string SystemRoleDetail { get; internal set; }

        public string ReadCommunity1 { get; internal set; }

        public string ReadCommunity2 { get; internal set; }

        public string ReadCommunity3 { get; internal set; }

        public string SNMPEnabled { get; internal set; }

        public int SNMPPort { get; internal set; }

        public int SNMPTrapPort { get; internal set; }

        public string SNMPConnectedVia { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
