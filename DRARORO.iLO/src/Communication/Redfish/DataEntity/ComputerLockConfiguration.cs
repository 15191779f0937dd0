/*
 * Maps one JSON key, written literally as Oem.Draroro.IntegratedRemoteConsole.LockKey, to a nested
 * class holding a lock option and a custom key sequence.
 */
using Newtonsoft.Json;

namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    public class ComputerLockConfiguration
    {
        [JsonProperty("Oem.Draroro.IntegratedRemoteConsole.LockKey")]
        public OemDraroroIntegratedremoteconsoleLockkey OemDraroroIntegratedRemoteConsoleLockKey { get; set; }

        public class OemDraroroIntegratedremoteconsoleLockkey
        {
            public string[] CustomKeySequence { get; set; }
            public string LockOption { get; set; }
        }
    }
}
