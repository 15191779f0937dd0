/*
 * Reads BootMode from the object under the JSON key Attributes. Inside this namespace, Attribute
 * means the class below, not System.Attribute.
 */
using System;

namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    public class PendingBootMode
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "Attributes")]
        public Attribute Attributes { get; set; }
    }

    public class Attribute
    {
        public string BootMode { get; set; }
    }
}
