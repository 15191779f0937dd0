/*
 * Wraps the installation task queue as an array of entries read from the JSON "Members" list.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    public class InstallationTaskQueue : ReturnStatus
    {
        [JsonProperty("Members")]
        public InstallationTaskQueueInfo[] InstallationTaskQueueInfo { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
