/*
 * Maps a JSON object's Members array onto InstallSetInfo entries, on top of whatever ReturnStatus
 * carries.
 */
using System;
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class InstallSet : ReturnStatus
    {      

        [JsonProperty("Members")]
        public InstallSetInfo[] InstallSetInfo { get; internal set; }

        /// <summary>
        /// Gives the full type name, not any member data.
        /// </summary>
        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
