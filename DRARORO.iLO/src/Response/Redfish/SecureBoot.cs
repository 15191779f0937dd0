/*
 * Holds a secure boot instance's identity, its current boot and mode strings, and its enable flag,
 * which is stored as "Yes" or "No" when set from "true" or "false".
 */
namespace DRARORO.iLO.Response.Redfish
{
    using System;
    using Newtonsoft.Json;

    [Serializable]
	public class SecureBoot : ReturnStatus
	{
        /// <summary>
        /// Backing field; remains null until the setter receives "true" or "false".
        /// </summary>
        private string m_SecureBootEnable;

        #region Fields

        /// <summary>
        /// SecureBoot Instance Name.
        /// </summary>
        [JsonProperty]
        public string Id { get; internal set; }

        /// <summary>
        /// SecureBoot Display Name.
        /// </summary>
        [JsonProperty]
        public string Name { get; internal set; }

        [JsonProperty]
        public string SecureBootCurrentBoot { get; internal set; }

        [JsonProperty]
        public string SecureBootMode { get; internal set; }

        [JsonProperty]
        public string SecureBootEnable
        {
            get { return m_SecureBootEnable; }
            internal set
            {
                // Only exact "true" and "false" are mapped; any other value, null included, is
                // ignored and the previous stored value stays, or null if nothing was ever mapped.
                switch (value)
                {
                    case "true":
                        m_SecureBootEnable = "Yes";
                        break;
                    case "false":
                        m_SecureBootEnable = "No";
                        break;
                }
                value = m_SecureBootEnable;
            }
        }
        #endregion

        public override string ToString()
        {
            return this.GetType().FullName;
        }
	}
}
