/*
 * Maps the twelve system maintenance switch positions, keeping each one as the string read from
 * the JSON.
 */
namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    public class SystemMaintenanceSwitch
    {
        /// <summary>
        /// The switch block is read from a key named exactly
        /// "Oem.Draroro.Systemmaintenanceswitches", dots included.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Oem.Draroro.Systemmaintenanceswitches")]
        public OemDraroroSystemmaintenanceswitches OemDraroroSystemMaintenanceSwitches { get; set; }
    }

    public class OemDraroroSystemmaintenanceswitches
    {
        /// <summary>
        /// Properties are listed in string order (Sw1, then Sw10 to Sw12, then Sw2 onward); this
        /// order has no effect on deserialization.
        /// </summary>
        public string Sw1 { get; set; }
        public string Sw10 { get; set; }
        public string Sw11 { get; set; }
        public string Sw12 { get; set; }
        public string Sw2 { get; set; }
        public string Sw3 { get; set; }
        public string Sw4 { get; set; }
        public string Sw5 { get; set; }
        public string Sw6 { get; set; }
        public string Sw7 { get; set; }
        public string Sw8 { get; set; }
        public string Sw9 { get; set; }
    }
}
