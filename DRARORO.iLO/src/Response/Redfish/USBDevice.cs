/*
 * Holds a USB device list reply. USBDevice wraps an array of USBDeviceDetail, and each detail
 * holds one device's name, class codes, IDs, capacity and paths.
 */
using System;
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class USBDevice : ReturnStatus
    {

        /// <summary>
        /// The array is read from the JSON key "Members" rather than from its property name, so
        /// this attribute is what maps it.
        /// </summary>
        [JsonProperty(PropertyName = "Members")]
        public USBDeviceDetail[] USBDeviceDetail { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
    public class USBDeviceDetail
    {
        [JsonProperty]
        public string Name { get; internal set; }
        /// <summary>
        /// Numeric codes and capacity are nullable ints, so a field the device does not report
        /// stays null rather than 0.
        /// </summary>
        [JsonProperty]
        public int? DeviceClass { get; internal set; }
        [JsonProperty]
        public int? DeviceCapacityMB { get; internal set; }
        [JsonProperty]
        public int? DeviceSubClass { get; internal set; }
        [JsonProperty]
        public string DeviceName { get; internal set; }
        [JsonProperty]
        public int? DeviceProtocol { get; internal set; }
        [JsonProperty]
        public string Location { get; internal set; }
        [JsonProperty]
        public int? ProductID { get; internal set; }
        [JsonProperty]
        public string StructuredName { get; internal set; }
        [JsonProperty]
        public string UEFIDevicePath { get; internal set; }
        [JsonProperty]
        public int? VendorID { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
