/*
 * Holds the remote syslog settings from a RIBCL response: the enabled flag, the server and the
 * port.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL.iLO4
{
    [Serializable]
    public class RemoteSyslog : ReturnStatus
    {
        private string m_RemoteSyslogEnabled;
        public string RemoteSyslogEnabled
        {
            get
            {
                return this.m_RemoteSyslogEnabled;
            }
            set
            {
                // The setter expands the short flags: "Y" is stored as "Yes" and "N" as "No"; any
                // other value, null included, is stored unchanged.
                switch (value)
                {
                    case "Y":
                        value = "Yes";
                        break;
                    case "N":
                        value = "No";
                        break;
                }
                this.m_RemoteSyslogEnabled = value;
            }
        }

        public string RemoteSyslogServer { get; internal set; }

        /// <summary>
        /// The port is a UInt32, so it reads 0 when unset.
        /// </summary>
        public UInt32 RemoteSyslogPort { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
} 
