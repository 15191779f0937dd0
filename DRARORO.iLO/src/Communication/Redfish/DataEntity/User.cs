/*
 * Maps the account collection into manager accounts. Each account has a user name and an Oem block
 * holding the login name, a service-account flag and a set of privileges. Every privilege and the
 * service-account flag is read as a string and turned into Yes or No as it is set, so callers read
 * ready-made text. The same Privileges type is reused by the SSO settings for role privileges.
 */
namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    /// <summary>
    /// POCO class for storing Redfish User entity/factory action data from the ilo based on
    /// URL - https://localhost/redfish/v1/AccountService/Accounts
    /// </summary>
    public class Account
    {
        /// <summary>
        /// The Members array is exposed as UserDetail; it is null when the key is absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Members")]
        public ManagerAccount[] UserDetail { get; set; }
    }

    public class ManagerAccount
    {
        public ManagerAccountOem Oem { get; set; }
        public string UserName { get; set; }
    }

    public class ManagerAccountOem
    {
        /// <summary>
        /// The account details are read from the Draroro key inside Oem.
        /// </summary>
        public HpeiLOAccount Draroro { get; set; }
    }

    public class HpeiLOAccount
    {
        private string m_ServiceAccount;

        /// <summary>
        /// LoginName is stored as UserLogin, separate from the UserName on the account itself.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "LoginName")]
        public string UserLogin { get; set; }
        public Privileges Privileges { get; set; }
        public string ServiceAccount
        {
            get
            {
                return m_ServiceAccount;
            }
            set
            {
                // "true" becomes "Yes" and "false" becomes "No"; any other value, null included,
                // is stored as given, so "Unknown" stays "Unknown".
                switch (value)
                {
                    case "true":
                        value = "Yes";
                        break;
                    case "false":
                        value = "No";
                        break;
                }
                m_ServiceAccount = value;
            }
        }
    }

    /// <summary>
    /// Holds ten privilege flags, each stored as converted text in its own backing field. Each
    /// setter maps "true" to "Yes" and "false" to "No" and stores other input unchanged, so a
    /// property is null only if it was never set or was set to null.
    /// </summary>
    public class Privileges
    {
        private string m_HostBIOSConfigPrivilege;
        private string m_HostNICConfigPrivilege;
        private string m_HostStorageConfigPrivilege;
        private string m_LoginPrivilege;
        private string m_RemoteConsolePrivilege;
        private string m_SystemRecoveryConfigPrivilege;
        private string m_UserConfigPrivilege;
        private string m_VirtualMediaPrivilege;
        private string m_VirtualPowerAndResetPrivilege;
        private string m_iLOConfigPrivilege;

        /// <summary>
        /// The JSON key HostBIOSConfigPriv is mapped to a longer property name, and the other
        /// privileges follow the same Priv-to-Privilege naming.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "HostBIOSConfigPriv")]
        public string HostBIOSConfigPrivilege
        {
            get
            {
                return m_HostBIOSConfigPrivilege;
            }
            set
            {
                // Example: a JSON value "true" arrives as value, is rewritten to "Yes" and then
                // stored, so the getter returns "Yes".
                switch (value)
                {
                    case "true":
                        value = "Yes";
                        break;
                    case "false":
                        value = "No";
                        break;
                }
                // Assigning after the switch is what lets unmatched input pass through; moving the
                // assignment into the cases would keep only converted values.
                m_HostBIOSConfigPrivilege = value;
            }
        }

        /// <summary>
        /// Reads HostNICConfigPriv with the same conversion as the BIOS flag; each property keeps
        /// its own field, so the flags never overwrite one another.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "HostNICConfigPriv")]
        public string HostNICConfigPrivilege
        {
            get
            {
                return m_HostNICConfigPrivilege;
            }
            set
            {
                switch (value)
                {
                    case "true":
                        value = "Yes";
                        break;
                    case "false":
                        value = "No";
                        break;
                }
                m_HostNICConfigPrivilege = value;
            }
        }

        [Newtonsoft.Json.JsonProperty(PropertyName = "HostStorageConfigPriv")]
        public string HostStorageConfigPrivilege
        {
            get
            {
                return m_HostStorageConfigPrivilege;
            }
            set
            {
                switch (value)
                {
                    case "true":
                        value = "Yes";
                        break;
                    case "false":
                        value = "No";
                        break;
                }
                m_HostStorageConfigPrivilege = value;
            }
        }

        /// <summary>
        /// LoginPriv maps to LoginPrivilege; like every flag here, a JSON null reaches the setter
        /// and stores null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "LoginPriv")]
        public string LoginPrivilege
        {
            get
            {
                return m_LoginPrivilege;
            }
            set
            {
                switch (value)
                {
                    case "true":
                        value = "Yes";
                        break;
                    case "false":
                        value = "No";
                        break;
                }
                m_LoginPrivilege = value;
            }
        }

        [Newtonsoft.Json.JsonProperty(PropertyName = "RemoteConsolePriv")]
        public string RemoteConsolePrivilege
        {
            get
            {
                return m_RemoteConsolePrivilege;
            }
            set
            {
                switch (value)
                {
                    case "true":
                        value = "Yes";
                        break;
                    case "false":
                        value = "No";
                        break;
                }
                m_RemoteConsolePrivilege = value;
            }
        }

        /// <summary>
        /// SystemRecoveryConfigPriv is read here; if the key is missing, the setter is not called
        /// and the getter returns null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "SystemRecoveryConfigPriv")]
        public string SystemRecoveryConfigPrivilege
        {
            get
            {
                return m_SystemRecoveryConfigPrivilege;
            }
            set
            {
                switch (value)
                {
                    case "true":
                        value = "Yes";
                        break;
                    case "false":
                        value = "No";
                        break;
                }
                m_SystemRecoveryConfigPrivilege = value;
            }
        }

        [Newtonsoft.Json.JsonProperty(PropertyName = "UserConfigPriv")]
        public string UserConfigPrivilege
        {
            get
            {
                return m_UserConfigPrivilege;
            }
            set
            {
                switch (value)
                {
                    case "true":
                        value = "Yes";
                        break;
                    case "false":
                        value = "No";
                        break;
                }
                m_UserConfigPrivilege = value;
            }
        }

        [Newtonsoft.Json.JsonProperty(PropertyName = "VirtualMediaPriv")]
        public string VirtualMediaPrivilege
        {
            get
            {
                return m_VirtualMediaPrivilege;
            }
            set
            {
                switch (value)
                {
                    case "true":
                        value = "Yes";
                        break;
                    case "false":
                        value = "No";
                        break;
                }
                m_VirtualMediaPrivilege = value;
            }
        }

        /// <summary>
        /// VirtualPowerAndResetPriv is read here with the same Yes/No conversion.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "VirtualPowerAndResetPriv")]
        public string VirtualPowerAndResetPrivilege
        {
            get
            {
                return m_VirtualPowerAndResetPrivilege;
            }
            set
            {
                switch (value)
                {
                    case "true":
                        value = "Yes";
                        break;
                    case "false":
                        value = "No";
                        break;
                }
                m_VirtualPowerAndResetPrivilege = value;
            }
        }

        /// <summary>
        /// The JSON key iLOConfigPriv begins in lower case, and the property keeps that casing.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "iLOConfigPriv")]
        public string iLOConfigPrivilege
        {
            get
            {
                return m_iLOConfigPrivilege;
            }
            set
            {
                switch (value)
                {
                    case "true":
                        value = "Yes";
                        break;
                    case "false":
                        value = "No";
                        break;
                }
                m_iLOConfigPrivilege = value;
            }
        }
    }
}
