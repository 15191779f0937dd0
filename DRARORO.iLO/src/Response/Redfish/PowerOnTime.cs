/*
 * Response type holding the power-on duration in minutes as a string, so callers must parse it
 * before doing arithmetic.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    [System.Serializable]
    public class PowerOnTime : ReturnStatus
    {
        [JsonProperty]
        public string PowerOnMinutes { get; internal set; }

        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }

        #endregion
    }
}
