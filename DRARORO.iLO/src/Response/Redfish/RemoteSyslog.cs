/*
 * Holds remote syslog settings: whether forwarding is on, the server name, and the port as an
 * unsigned integer that reads 0 until set. The enabled flag's "true"/"false" text is shown as
 * "Yes"/"No".
 */
namespace DRARORO.iLO.Response.Redfish
{
    using System;
    using Newtonsoft.Json;

    [Serializable]
    public class RemoteSyslog : ReturnStatus
	{
        #region Fields
        private string m_RemoteSyslogEnabled;

        /// <summary>
        /// RemoteSyslogEnabled or Disabled.
        /// </summary>
        [JsonProperty]
        public string RemoteSyslogEnabled
        {
            get { return m_RemoteSyslogEnabled; }
            // Unlike the banner and secure boot setters, any other string, including null, passes
            // through unchanged, so "True" is stored as "True".
            internal set { switch (value)
                {
                    case "true":
                        value = "Yes";
                        break;
                    case "false":
                        value = "No";
                        break;
                }
                m_RemoteSyslogEnabled = value;
            }
        }

        /// <summary>
        /// Remote Server Name.
        /// </summary>
        [JsonProperty]
        public string RemoteSyslogServer { get; internal set; }

        /// <summary>
        /// Remote port.
        /// </summary>
        [JsonProperty]
        public uint RemoteSyslogPort { get; internal set; }
        #endregion

        public override string ToString()
        {
            return this.GetType().FullName;
        }
	}
}
