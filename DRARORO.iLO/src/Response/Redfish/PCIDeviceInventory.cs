/*
 * Deserialization shape for a PCI device listing. The response's "Members" array maps onto the
 * PCIDevice property through the JsonProperty name, and each element becomes a PCIDevice. All
 * PCIDevice properties have public setters. The numeric ones are nullable, so fields absent from
 * the JSON stay null.
 */
using System;
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class PCIDeviceInventory : ReturnStatus
    {
        /// <summary>
        /// Without this name, Json.NET would bind the property to a JSON key "PCIDevice" instead of
        /// "Members".
        /// </summary>
        [JsonProperty(PropertyName = "Members")]
        public PCIDevice[] PCIDevice { get; set; }
    }

    public class PCIDevice
    {
        public int? BayNumber { get; set; }
        public int? BusNumber { get; set; }
        public int? ClassCode { get; set; }
        public int? DeviceID { get; set; }
        public int? DeviceInstance { get; set; }
        public string DeviceLocation { get; set; }
        public int? DeviceNumber { get; set; }
        public int? DeviceSubInstance { get; set; }
        public string DeviceType { get; set; }
        public int? EnclosureNumber { get; set; }
        public int? FunctionNumber { get; set; }
        public string Id { get; set; }
        public string LocationString { get; set; }
        public string Name { get; set; }
        public int? SegmentNumber { get; set; }
        public string StructuredName { get; set; }
        public int? SubclassCode { get; set; }
        public int? SubsystemDeviceID { get; set; }
        public int? SubsystemVendorID { get; set; }
        public string UEFIDevicePath { get; set; }
        public int? VendorID { get; set; }

        #region Overriden Methods

        public override string ToString()
        {
            return GetType().FullName;
        }

        #endregion
    }
}
