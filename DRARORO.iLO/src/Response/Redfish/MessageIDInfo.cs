/*
 * Describes a message definition: text, severity, resolution, argument count and types, plus an
 * Oem block. MessageName adds a MessageID, and SingleMessageID carries an array of MessageName on
 * top of ReturnStatus.
 */
using System;
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    public class MessageIDInfo
    {
        [JsonProperty]
        public string Description { get; internal set; }

        [JsonProperty]
        public string Message { get; internal set; }

        /// <summary>
        /// Nullable, so an absent count reads as null rather than zero.
        /// </summary>
        [JsonProperty]
        public int? NumberOfArgs { get; internal set; }

        /// <summary>
        /// Typed as object, so each element keeps whatever value shape Json.NET produces for it.
        /// </summary>
        [JsonProperty]
        public Object[] ParamTypes { get; internal set; }

        [JsonProperty]
        public string Resolution { get; internal set; }

        [JsonProperty]
        public string Severity { get; internal set; }

        [JsonProperty]
        public GeneralOem Oem { get; internal set; }
    }

    public class MessageName : MessageIDInfo
    {
        /// <summary>
        /// Carries no [JsonProperty] attribute, unlike the inherited members.
        /// </summary>
        public string MessageID { get; internal set; }
    }
    public class SingleMessageID : ReturnStatus
    {
        public MessageName[] MessageInfo { get; internal set; }
    }

}
