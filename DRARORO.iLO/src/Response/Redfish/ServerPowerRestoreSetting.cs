/*
 * Holds the automatic power restore setting and power-on delay, shortening the restore values
 * "PowerOn" and "RemainOff" to "On" and "Off" as they are set.
 */
namespace DRARORO.iLO.Response.Redfish
{
    using System;
    using Newtonsoft.Json;
    
    [Serializable]
    public class ServerPowerRestoreSetting : ReturnStatus
	{
        #region Fields
        private string m_AutoPower;

        /// <summary>
        /// Restore Last Power State or Power on or  Remain off.
        /// </summary>
        [JsonProperty]
        public string AutoPower
        {
            get { return m_AutoPower; }
            set {
                // Any other string, null included, is stored as given; this setter is public,
                // unlike most setters in these response types.
                switch (value)
                {
                    case "PowerOn":
                        m_AutoPower = "On";
                        break;
                    case "RemainOff":
                        m_AutoPower = "Off";
                        break;
                    default:
                        m_AutoPower = value;
                        break;
                }
                value = m_AutoPower;
            }
        }

        /// <summary>
        /// Power on Delay settings.
        /// </summary>
        [JsonProperty]
        public string PowerOnDelay { get; internal set; }
        #endregion


        public override string ToString()
        {
            return this.GetType().FullName;
        }
	}
}
