/*
 * Deserialization target for a storage enclosure collection. Members holds one OData reference per
 * enclosure, each readable as an HpSmartStorageEnclosure, and the plain int counts read 0 when
 * absent.
 */
using System;
using Newtonsoft.Json;

namespace DRARORO.iLO.Communication.REST.DataEntity
{
    public class HpSmartStorageStorageEnclosureCollection
    {
        [JsonProperty(PropertyName = "@odata.context")]
        public string odataContext { get; set; }

        [JsonProperty(PropertyName = "@odata.type")]
        public string odataType { get; set; }

        [JsonProperty(PropertyName = "@odata.id")]
        public string odataid { get; set; }

        public string Description { get; set; }

        public OData[] Members { get; set; }

        [JsonProperty(PropertyName = "Members@odata.count")]
        public int Membersodatacount { get; set; }

        public string Name { get; set; }

        public int Total { get; set; }

        public string Type { get; set; }

        public Links links { get; set; }

    }
}
