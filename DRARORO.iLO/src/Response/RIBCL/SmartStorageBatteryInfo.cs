/*
 * Storage battery result: an array of batteries, each with label, presence, status, model, part
 * and serial numbers, capacity and firmware version, all as strings. The outer result keeps
 * object.ToString.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class SmartStorageBatteryInfo : ReturnStatus
    {
        public SmartStorageBattery[] SmartStorageBattery { get; internal set; }
    }

    public class SmartStorageBattery
    {
        public string Label { get; internal set; }

        public string Present { get; internal set; }

        public string Status { get; internal set; }

        public string Model { get; internal set; }

        public string SparePartNumber { get; internal set; }

        public string SerialNumber { get; internal set; }

        public string Capacity { get; internal set; }

        public string FirmwareVersion { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
