/*
 * Holds a deserialized smart storage resource: its OData metadata, identity and health status,
 * plus links whose odataid values point to the host bus adapter and array controller collections
 * that a caller fetches next.
 */
namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    /// <summary>
    /// POCO class for storing Redfish entity/factory action data from the DraroroSmartStorage.json
    /// </summary>
    public class DraroroSmartStorage
    {
        /// <summary>
        /// The OData keys start with '@' and contain dots, which C# names cannot hold, so each one
        /// is mapped to its property by an explicit JSON name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.context")]
        public string odataContext { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.etag")]
        public string odataEtag { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.type")]
        public string odataType { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.id")]
        public string odataid { get; set; }
        public string Id { get; set; }
        public string Description { get; set; }
        public SmartStorageLinks Links { get; set; }
        public string Name { get; set; }
        public Status Status { get; set; }
    }

    public class SmartStorageLinks
    {
        public HostBusAdapters HostBusAdapters { get; set; }
        public ArrayControllers ArrayControllers { get; set; }
    }
    public class HostBusAdapters
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.id")]
        public string odataid { get; set; }
    }
    public class ArrayControllers
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.id")]
        public string odataid { get; set; }
    }
}
