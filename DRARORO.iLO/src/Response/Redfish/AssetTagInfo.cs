/*
 * Carries the asset tag string as received. ToString returns only the full type name.
 */
using System;
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class AssetTagInfo : ReturnStatus
    {
        [JsonProperty]
        public string AssetTag { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
