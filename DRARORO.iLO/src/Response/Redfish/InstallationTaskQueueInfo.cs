/*
 * Describes one queued installation task read from JSON: command, component, file, timing, and
 * state fields, plus a nested Result. Most setters are internal, and [JsonProperty] is what lets
 * Json.NET fill them during deserialization.
 */
using System;
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    public class InstallationTaskQueueInfo
    {


        [JsonProperty]
        public string  Command { get; internal set; }

        [JsonProperty]
        public string Id { get; internal set; }

        [JsonProperty]
        public string  Component { get; internal set; }

        /// <summary>
        /// The date fields are nullable, so a missing JSON value reads as null instead of
        /// DateTime.MinValue.
        /// </summary>
        [JsonProperty]
        public DateTime? Created { get; internal set; }

        [JsonProperty]
        public DateTime? Expire { get; internal set; }

        [JsonProperty]
        public String Filename { get; internal set; }

        [JsonProperty]
        public DateTime? Modified { get; internal set; }

        /// <summary>
        /// Bound to the JSON Name property; TaskName is only the C# name.
        /// </summary>
        [JsonProperty("Name")]
        public string TaskName { get; internal set; }

        /// <summary>
        /// Stays null when the JSON has no UpdatableBy array.
        /// </summary>
        [JsonProperty]
        public string[] UpdatableBy { get; internal set; }

        [JsonProperty]
        public string TPMOverride { get; internal set; }

        [JsonProperty]
        public string UpdateRecoverySet { get; internal set; }

        /// <summary>
        /// The only member with a public setter, so callers can replace it after deserialization.
        /// </summary>
        [JsonProperty]
        public Result Result { get; set; }  

        [JsonProperty]
        public string  State { get; internal set; }

        [JsonProperty]
        public DateTime? StartAfter { get; internal set; }

        /// <summary>
        /// Held as text here, unlike Sequence.WaitTimeSeconds, which is an int?.
        /// </summary>
        [JsonProperty]
        public string WaitTimeSeconds { get; internal set; }


        public override string ToString()
        {
            return GetType().FullName;
        }

    }
}
