/*
 * Pairs a MessageId string with its MessageArgs array. InstallationTaskQueueInfo exposes one
 * through its Result property.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    public class Result
    {
        [JsonProperty]
        public string[] MessageArgs { get; set;}

        [JsonProperty]
        public string MessageId { get; set; }


        public override string ToString()
        {
            return GetType().FullName;
        }

    }
}
