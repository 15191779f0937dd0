/*
 * Binds one JSON key whose name literally is "Oem.Draroro.Sessions.ServerName". Newtonsoft.Json
 * treats the dots as part of the name, not as a path into nested objects.
 */
namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    public class ServerNameInfo
    {
        [Newtonsoft.Json.JsonProperty("Oem.Draroro.Sessions.ServerName")]
        public string ServerName { get; set; }
    }
}
