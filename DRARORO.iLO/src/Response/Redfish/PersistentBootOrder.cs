/*
 * Response type holding the boot order as a string array, with a public setter that Json.NET can
 * fill directly.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    [System.Serializable]
    public class PersistentBootOrder : ReturnStatus
    {
        [JsonProperty]
        public string[] BootOrder { get; set; }

        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }

        #endregion
    }
}
