/*
 * Extends the iLO 3 access settings with the iLO 4 extras: login failure delay, SNMP ports and
 * flags, IPMI port, configuration lock, and serial-over-LAN logging and XML reply flags. IPMIPort
 * alone is nullable; the other numbers read 0 when unset.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL.iLO4
{
    [Serializable]
    public class AccessSettingInfo : iLO3.AccessSettingInfo
    {
        public int AuthenticationFailuresBeforeDelay { get; internal set; }

        public int AuthenticationFailureDelayTimeSeconds { get; internal set; }

        public string iLOFunctionalityEnabled { get; internal set; }

        public int? IPMIPort { get; internal set; }

        public string LockConfiguration { get; internal set; }

        public string SNMPProtocolEnabled { get; internal set; }

        public int SNMPPort { get; internal set; }

        public int SNMPTrapPort { get; internal set; }

        public string SerialOverLANLoggingEnabled { get; internal set; }

        public string XMLReplyEnabled { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
