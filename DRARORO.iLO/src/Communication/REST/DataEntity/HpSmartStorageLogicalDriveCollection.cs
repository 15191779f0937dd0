/*
 * Deserialization target for a logical drive collection. It has no Members property, so under
 * Newtonsoft's default settings any Members array in the response is skipped. Only the counts,
 * Name, Type and links are kept.
 */
using Newtonsoft.Json;
using System;

namespace DRARORO.iLO.Communication.REST.DataEntity
{
    public class HpSmartStorageLogicalDriveCollection
    {
        [JsonProperty(PropertyName = "@odata.context")]
        public string odataContext { get; set; }

        [JsonProperty(PropertyName = "@odata.type")]
        public string odataType { get; set; }

        [JsonProperty(PropertyName = "@odata.id")]
        public string odataid { get; set; }

        public string Description { get; set; }

        [JsonProperty(PropertyName = "Members@odata.count")]
        public int Membersodatacount { get; set; }

        public string Name { get; set; }

        public int Total { get; set; }

        public string Type { get; set; }

        public Links links { get; set; }

    }
}
