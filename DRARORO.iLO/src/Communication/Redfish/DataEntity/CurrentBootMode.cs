using System;
using Newtonsoft.Json;

namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    /// <summary>
    /// This object represents the properties for bios attribute.
    /// </summary>
    public class CurrentBootMode
    {
        /// <summary>
        /// This property contains the bios attribites.
        /// </summary>
        [JsonProperty(PropertyName = "Attributes")]
        public Attribute Attributes { set; get; }
    }
}
