namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    /// <summary>
    /// POCO class for storing Redfish SNMP Alert Destination
    /// </summary>
    public class SNMPAlertDestination
    {
        /// <summary>
        /// The "Members" array, or null when the reply has none.
        /// </summary>
        public SNMPAlert[] Members { get; set; }
    }

    public class SNMPAlert
    {
        public string Id { get; set; }
        public string AlertDestination { get; set; }
        public string SNMPAlertProtocol { get; set; }
        public string SecurityName { get; set; }
        public string TrapCommunity { get; set; }
    }
}
