/*
 * Describes one install set from JSON: identifying text fields, nullable creation and change
 * times, and a Sequence array of entries.
 */
using System;
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    public class InstallSetInfo
    {
             
        [JsonProperty]
        public string  Id { get; internal set; }

        /// <summary>
        /// Nullable, so an absent or null JSON value leaves it null rather than a default date.
        /// </summary>
        [JsonProperty]
        public DateTime? Created { get; internal set; }

        [JsonProperty]
        public string  Description { get; internal set; }

        /// <summary>
        /// Kept as text, not as a bool.
        /// </summary>
        [JsonProperty]
        public string  IsRecovery { get; internal set; }

        [JsonProperty]
        public DateTime? Modified { get; internal set; }

        [JsonProperty]
        public string Name { get; internal set; }

        [JsonProperty("Sequence")]
        public Sequence[] Sequence { get; internal set; }


        /// <summary>
        /// Returns the full type name, so logging an instance shows no field values.
        /// </summary>
        public override string ToString()
        {
            return GetType().FullName;
        }

    }
}
