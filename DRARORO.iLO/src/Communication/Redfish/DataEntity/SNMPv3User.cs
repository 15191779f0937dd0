/*
 * Maps an SNMPv3 user collection, where each member carries the user's security name, engine ID
 * and chosen authentication and privacy protocols as plain strings.
 */
namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    /// <summary>
    /// POCO class for storing Redfish SNMPv3 Users
    /// </summary>
    public class SNMPv3User
    {
       public SNMPv3UserData[] Members { get; set; }
    }

    public class SNMPv3UserData
    {
        public string Id { get; set; }
        public string AuthProtocol { get; set; }
        public string PrivacyProtocol { get; set; }
        public string SecurityName { get; set; }
        public string UserEngineID { get; set; }
    }
}
