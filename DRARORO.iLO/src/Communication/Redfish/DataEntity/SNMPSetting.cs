namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    /// <summary>
    /// POCO class for storing Redfish SNMP setting information.
    /// </summary>
    public class SNMPSetting
    {
        public string Contact { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// The read communities array is null when the reply leaves it out.
        /// </summary>
        public string[] ReadCommunities { get; set; }
        /// <summary>
        /// The role is plain reply text.
        /// </summary>
        public string Role { get; set; }
        public string RoleDetail { get; set; }
    }
}
