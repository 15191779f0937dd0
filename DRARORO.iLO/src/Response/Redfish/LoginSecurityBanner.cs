/*
 * Holds the login security banner settings, turning the flag's "true"/"false" text into "Yes"/"No"
 * as it is set and keeping the message text as given.
 */
namespace DRARORO.iLO.Response.Redfish
{
    using System;
    using Newtonsoft.Json;
    
    [Serializable]
    public class LoginSecurityBanner : ReturnStatus
	{
        private string m_SecurityMessageEnabled;
        #region Fields

        /// <summary>
        /// Message enabled status.
        /// </summary>
        [JsonProperty]
        public string SecurityMessageEnabled
        {
            get { return this.m_SecurityMessageEnabled; } 
            internal set {
                // Only the exact lowercase strings "true" and "false" are mapped; "True", null or
                // any other text leaves the stored value as it was, which is null on a new
                // instance.
                switch (value)
                {
                    case "true":
                        m_SecurityMessageEnabled = "Yes";
                        break;
                    case "false":
                        m_SecurityMessageEnabled = "No";
                        break;
                }
                value = m_SecurityMessageEnabled;
            }
        }

        /// <summary>
        /// Message Text.
        /// </summary>
        [JsonProperty]
        public string SecurityMessageText { get; internal set; }

        #endregion
        public override string ToString()
        {
            return this.GetType().FullName;
        }
	}
}
