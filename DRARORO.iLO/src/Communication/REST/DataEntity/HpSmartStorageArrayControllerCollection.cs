using System;
using Newtonsoft.Json;

namespace DRARORO.iLO.Communication.REST.DataEntity
{
    /// <summary>
    /// Collection of array controllers; each entry in Members is a reference to one controller,
    /// which is read as a separate resource.
    /// </summary>
    public class HpSmartStorageArrayControllerCollection
    {
        /// <summary>
        /// JSON keys starting with "@" are not valid C# names, so the attribute maps them onto
        /// these properties.
        /// </summary>
        [JsonProperty(PropertyName = "@odata.context")]
        public string odataContext { get; set; }

        [JsonProperty(PropertyName = "@odata.type")]
        public string odataType { get; set; }

        [JsonProperty(PropertyName = "@odata.id")]
        public string odataid { get; set; }

        public string Description { get; set; }

        public string MemberType { get; set; }

        public OData[] Members { get; set; }

        [JsonProperty(PropertyName = "Members@odata.count")]
        public int Membersodatacount { get; set; }

        public string Name { get; set; }

        public int Total { get; set; }

        public string Type { get; set; }

        public Links links { get; set; }

    }
}
