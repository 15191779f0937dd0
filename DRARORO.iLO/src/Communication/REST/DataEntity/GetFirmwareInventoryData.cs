using DRARORO.iLO.Communication.Redfish;
using Model = DRARORO.iLO.Response;
using DRARORO.Framework.Core;

namespace DRARORO.iLO.Communication.REST.DataEntity
{
    /// <summary>
    /// Holds the health and state information of a resource.
    /// </summary>
    public class Status
    {
        // Declare class property.
        public string Health { get; set; }
        public string State { get; set; }
        public string HealthRollUp { get; set; }
    }

    /// <summary> 
    /// This class holds property that will be deserialized using generic deserializer.
    /// </summary>
    public class OData
    {
        /// <summary>
        /// The JSON name contains "@" and ".", which cannot be used in a C# name, so it is mapped
        /// explicitly.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.id")]
        public string odataid { get; set; }
    }

    /// <summary>
    /// Holds link for property that will be deserialized using generic deserializer.
    /// </summary>
    public class Links
    {
        /// <summary>
        /// Member holds the collection's links; self holds the link of the resource itself.
        /// </summary>
        public Link[] Member { get; set; }

        public Link self { get; set; }
    }

    public class Link
    {
        public string href { get; set; }
    }

    /// <summary>
    /// Holds version information, used while deserializing the property using generic deserializer.
    /// </summary>
    public class CurrentFirmwareVersion
    {
        /// <summary>
        /// Deserialized from a nested Current object, so VersionString is read as
        /// Current.VersionString.
        /// </summary>
        public CurrentVersion Current { get; set; }
    }
    public class CurrentVersion
    {
        public string VersionString { get; set; }
    }
}
