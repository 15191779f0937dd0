/*
 * Describes one directory group from a RIBCL response: its name and SID plus six privilege flags
 * held as strings. Each privilege is backed by a field that starts as "No", so a privilege never
 * set reads "No" rather than null; the setters are internal and store whatever string they
 * receive, null included.
 */
namespace DRARORO.iLO.Response.RIBCL
{
    public class GroupAccountInfo
    {
        /// <summary>
        /// Unlike the privileges below, the name and SID have no default and stay null until
        /// assigned.
        /// </summary>
        public string GroupName { get; internal set; }
        public string GroupSID { get; internal set; }

        /// <summary>
        /// Every privilege field in this class follows this pattern: a "No" default, a public
        /// getter and an internal setter with no checks or mapping.
        /// </summary>
        private string m_iLOConfigPrivilege = "No";
        public string iLOConfigPrivilege
        {
            get
            {
                return this.m_iLOConfigPrivilege;
            }
            internal set
            {
                this.m_iLOConfigPrivilege = value;
            }
        }

        private string m_LoginPrivilege = "No";
        public string LoginPrivilege
        {
            get
            {
                return this.m_LoginPrivilege;
            }
            internal set
            {
                this.m_LoginPrivilege = value;
            }
        }

        private string m_RemoteConsolePrivilege = "No";
        public string RemoteConsolePrivilege
        {
            get
            {
                return this.m_RemoteConsolePrivilege;
            }
            internal set
            {
                this.m_RemoteConsolePrivilege = value;
            }
        }

        private string m_UserConfigPrivilege = "No";
        public string UserConfigPrivilege
        {
            get
            {
                return this.m_UserConfigPrivilege;
            }
            internal set
            {
                this.m_UserConfigPrivilege = value;
            }
        }

        private string m_VirtualPowerAndResetPrivilege = "No";
        public string VirtualPowerAndResetPrivilege
        {
            get
            {
                return this.m_VirtualPowerAndResetPrivilege;
            }
            internal set
            {
                this.m_VirtualPowerAndResetPrivilege = value;
            }
        }

        private string m_VirtualMediaPrivilege = "No";
        public string VirtualMediaPrivilege
        {
            get
            {
                return this.m_VirtualMediaPrivilege;
            }
            internal set
            {
                this.m_VirtualMediaPrivilege = value;
            }
        }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

}
