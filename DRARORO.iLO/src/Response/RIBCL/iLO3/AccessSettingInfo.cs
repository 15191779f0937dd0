/*
 * Holds the iLO 3 access settings from a RIBCL response: ports, login and password rules, session
 * timeout, serial CLI, RBSU and protocol flags, and the server name and FQDN. Ports, lengths,
 * speed and timeout are plain ints that read 0 when unset, while flags and the logging threshold
 * stay raw strings. The iLO 4 AccessSettingInfo derives from this class and adds to it.
 */
using System;
using DRARORO.iLO.Response.RIBCL;

namespace DRARORO.iLO.Response.RIBCL.iLO3
{
    [Serializable]
    public class AccessSettingInfo : ReturnStatus
    {
        public string AuthenticationFailureLoggingThreshold { get; internal set; }

        public string EnforceAES3DESEncryption { get; internal set; }

        public int HTTPSPort { get; internal set; }

        public int HTTPPort { get; internal set; }

        public string iLORBSUEnabled { get; internal set; }

        public string IPMIProtocolEnabled { get; internal set; }

        public int MinimumPasswordLength { get; internal set; }

        public string PropagateTimeToHost { get; internal set; }

        public string RBSUPostIP { get; internal set; }

        public int RemoteConsolePort { get; internal set; }

        public string RequiredLoginForiLORBSU { get; internal set; }

        public int SerialCLISpeed { get; internal set; }

        public string SerialCLIStatus { get; internal set; }

        public int SessionTimeoutMinutes { get; internal set; }

        public string SSHProtocolEnabled { get; internal set; }

        public int SSHPort { get; internal set; }

        public int VirtualMediaPort { get; internal set; }

        public string ServerName { get; internal set; }

        public string ServerFQDN { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
