/*
 * Response type holding the power regulator mode as a string, filled through its internal setter
 * by way of [JsonProperty].
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    [System.Serializable]
    public class PowerRegulatorSetting : ReturnStatus
    {
        [JsonProperty]
        public string Mode { get; internal set; }

        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }

        #endregion
    }
}
