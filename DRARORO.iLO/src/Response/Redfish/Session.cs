namespace DRARORO.iLO.Response.Redfish
{
    using System;
    using Newtonsoft.Json;

    /// <summary>
    /// Sessions open on the controller. The class is internal, so it is visible only within this
    /// assembly.
    /// </summary>
    [Serializable]
    internal class SessionInfo : ReturnStatus
    {
        #region Properties

        /// <summary>
        /// Collection of Session Info.
        /// </summary>
        [JsonProperty]
        public Session[] Session { get; internal set; }

        #endregion

        /// <summary>
        /// Returns the type name and does not list the sessions.
        /// </summary>
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
    /// <summary>
    /// Privilege flags of a session user. Plain bools default to false when a value is missing from
    /// the response.
    /// </summary>
    public class Privileges
    {
        /// <summary>
        /// Host BIOS Config privilege.
        /// </summary>
        [JsonProperty]
        public bool HostBIOSConfigPriv { get; set; }

        /// <summary>
        /// Host NIC Config privilege.
        /// </summary>
        [JsonProperty]
        public bool HostNICConfigPriv { get; set; }

        /// <summary>
        /// Host Storage Configuration privilege.
        /// </summary>
        [JsonProperty]
        public bool HostStorageConfigPriv { get; set; }

        /// <summary>
        /// Login privilege.
        /// </summary>
        [JsonProperty]
        public bool LoginPriv { get; set; }

        /// <summary>
        /// Remote Console Privilege.
        /// </summary>
        [JsonProperty]
        public bool RemoteConsolePriv { get; set; }

        /// <summary>
        /// SystemRecoveryConfig Privilege.
        /// </summary>
        [JsonProperty]
        public bool SystemRecoveryConfigPriv { get; set; }

        /// <summary>
        /// User Config Privelige.
        /// </summary>
        [JsonProperty]
        public bool UserConfigPriv { get; set; }

        /// <summary>
        /// Virtual Media Privilege.
        /// </summary>
        [JsonProperty]
        public bool VirtualMediaPriv { get; set; }

        /// <summary>
        /// Virtual Power And Reset Privilege.
        /// </summary>
        [JsonProperty]
        public bool VirtualPowerAndResetPriv { get; set; }

        /// <summary>
        /// iLO Configuration Privilege.
        /// </summary>
        [JsonProperty]
        public bool iLOConfigPriv { get; set; }

        /// <summary>
        /// Returns the type name, not the privilege values.
        /// </summary>
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    /// <summary>
    /// One session entry. Its times are kept as strings and are not parsed as dates.
    /// </summary>
    internal class Session
    {
        #region Fields

        /// <summary>
        /// Username of the user.
        /// </summary>
        [JsonProperty]
        public string UserName { get; internal set; }

        /// <summary>
        /// SessionID of the user.
        /// </summary>
        [JsonProperty]
        public string Id { get; internal set; }

        /// <summary>
        /// Last access time of the session.
        /// </summary>
        [JsonProperty]
        public string AccessTime { get; internal set; }

        /// <summary>
        /// LoginTime for the session.
        /// </summary>
        [JsonProperty]
        public string LoginTime { get; internal set; }

        /// <summary>
        /// Session Expiry Time.
        /// </summary>
        [JsonProperty]
        public string UserExpires { get; internal set; }

        /// <summary>
        /// IP address of the host that initiated the session.
        /// </summary>
        [JsonProperty]
        public string UserIP { get; internal set; }

        /// <summary>
        /// Internal tacking information for iLO.
        /// </summary>
        [JsonProperty]
        public string UserTag { get; internal set; }

        /// <summary>
        /// Type of the session.
        /// </summary>
        [JsonProperty]
        public string UserType { get; internal set; }

        /// <summary>
        /// Different access priviledges.
        /// </summary>
        [JsonProperty]
        public Privileges UserPrivileges { get; internal set; }

        /// <summary>
        /// Shows whether this session is ours
        /// </summary>
        [JsonProperty]
        public bool MySession { get; internal set; }
        #endregion

        /// <summary>
        /// Returns the type name only, so the user name and IP do not appear when it is printed.
        /// </summary>
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
