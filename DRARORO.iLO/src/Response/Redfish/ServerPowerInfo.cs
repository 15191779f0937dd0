/*
 * Reports the server's power state as a single string, which Json.NET can fill through the
 * internal setter because of [JsonProperty].
 */
namespace DRARORO.iLO.Response.Redfish
{
    using System;
    using Newtonsoft.Json;

    [Serializable]
    public class ServerPowerInfo : ReturnStatus
    {
        #region Fields

        /// <summary>
        /// Server Power On/Off.
        /// </summary>
        [JsonProperty]
        public string Power { get; internal set; }

        #endregion


        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
