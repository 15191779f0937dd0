/*
 * Maps a logical drive collection response, reading its Members array straight into full logical
 * drive objects.
 */
namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    /// <summary>
    /// POCO class for storing Redfish entity/factory action data from the LogicalDrives.json
    /// </summary>
    public class DraroroSmartStorageLogicalDriveCollection
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.context")]
        public string odataContext { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.etag")]
        public string odataEtag { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.type")]
        public string odataType { get; set; }
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.id")]
        public string odataid { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Members is exposed under a clearer name; the array is null when the key is absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Members")]
        public DraroroSmartStorageLogicalDrive[] LogicalDrives { get; set; }
        /// <summary>
        /// The member count is read from its own key and is not checked against the array length.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Members@odata.count")]
        public int LogicalDrivesCount { get; set; }
    }
}
