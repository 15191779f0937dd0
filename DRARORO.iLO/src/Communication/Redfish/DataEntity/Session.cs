/*
 * Shapes for a session collection reply. SessionSetting, visible only inside the assembly, holds
 * the Members array. Each member's Oem.Draroro object carries access and login times, user details
 * and a block of privilege flags.
 */
namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    class SessionSetting
    {
        public SessionMetaData[] Members { get; set; }        
    }

    public class SessionMetaData
    {
        /// <summary>
        /// The vendor part sits under Oem.Draroro, as the Session type shows.
        /// </summary>
        public Session Oem { get; set; }
        public string UserName { get; set; }
        public string Id { get; set; }
    }

    public class Session
    {
        public DRAROROSession Draroro { get; set; }
    }

    public class DRAROROPrivileges
    {
        /// <summary>
        /// These are plain bools, so a privilege missing from the JSON reads as false, the same as
        /// one that is denied.
        /// </summary>
        public bool HostBIOSConfigPriv { get; set; }
        public bool HostNICConfigPriv { get; set; }
        public bool HostStorageConfigPriv { get; set; }
        public bool LoginPriv { get; set; }
        public bool RemoteConsolePriv { get; set; }
        public bool SystemRecoveryConfigPriv { get; set; }
        public bool UserConfigPriv { get; set; }
        public bool VirtualMediaPriv { get; set; }
        public bool VirtualPowerAndResetPriv { get; set; }
        public bool iLOConfigPriv { get; set; }
    }

    public class DRAROROSession
    {
        /// <summary>
        /// Times stay as the strings the reply holds; nothing here parses them.
        /// </summary>
        public string AccessTime { get; set; }
        public string LoginTime { get; set; }
        public bool MySession { get; set; }
        public string UserExpires { get; set; }
        public string UserIP { get; set; }
        public string UserTag { get; set; }
        /// <summary>
        /// Null when the session object has no Privileges block.
        /// </summary>
        public DRAROROPrivileges Privileges { get; set; }
        public string UserType { get; set; }
    }  
}
