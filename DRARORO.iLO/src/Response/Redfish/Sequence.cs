/*
 * Describes one entry of an InstallSetInfo Sequence array: command, component, file, name,
 * updaters and wait time.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    public class Sequence
    {

        [JsonProperty]
        public string  Command { get; internal set; }
      
        [JsonProperty]
        public string Component { get; internal set; }
       
        [JsonProperty]
        public string Filename { get; internal set; }

        /// <summary>
        /// Bound to the JSON Name property.
        /// </summary>
        [JsonProperty("Name")]
        public string ComponentName { get; internal set; }

        [JsonProperty]
        public string[] UpdatableBy { get; internal set; }

        /// <summary>
        /// Nullable int, so an absent wait reads as null rather than zero.
        /// </summary>
        [JsonProperty]
        public int? WaitTimeSeconds { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
