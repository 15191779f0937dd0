namespace DRARORO.iLO.Response.Redfish
{
    using System;
    using Newtonsoft.Json;

    /// <summary>
    /// Rack location of the server. It inherits the command outcome from ReturnStatus, so a failed
    /// call can still return this object with the location fields left null.
    /// </summary>
    [Serializable]
    public class RackSetting : ReturnStatus
	{
        /// <summary>
        /// Name of the rack that the server is installed in.
        /// </summary>
        [JsonProperty]
        public string RackName { get; internal set; }

        /// <summary>
        /// Name of the enclosure that the server is installed in.
        /// </summary>
        [JsonProperty]
        public string EnclosureName { get; internal set; }

        /// <summary>
        /// Bay of the rack that the server is in.
        /// </summary>
        [JsonProperty]
        public string BayNumber { get; internal set; }

        /// <summary>
        /// Returns only the type name, matching the other response types.
        /// </summary>
        public override string ToString()
        {
            return this.GetType().FullName;
        }
	}
}
