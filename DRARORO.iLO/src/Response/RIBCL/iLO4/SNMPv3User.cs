/*
 * Holds the SNMPv3 users from a RIBCL response in SNMPv3UserInfo; each SNMPv3User has a 16-bit ID,
 * a security name, and authentication and privacy protocol strings.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL.iLO4
{
    public class SNMPv3UserInfo : ReturnStatus
    {
        public SNMPv3User[] SNMPv3User { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
    
    public class SNMPv3User
    {
        public UInt16 ID { get; internal set; }

        public string SecurityName { get; internal set; }

        public string AuthenticationProtocol { get; internal set; }

        public string PrivacyProtocol { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
