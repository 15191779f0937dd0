/*
 * Wraps a reply's sensor array; Temperature here resolves to the Redfish subclass in this
 * namespace.
 */
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class TemperatureInfo : ReturnStatus
    {

        public Temperature[] Temperature { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
	}
}
