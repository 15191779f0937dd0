/*
 * Holds a RIBCL response's directory server and LDAP settings as raw strings, the port included,
 * plus a list of user contexts. Each UserContextInfo pairs a context string with a nullable index,
 * so an entry with no index reads null rather than 0.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class DirectorySettingInfo : ReturnStatus
    {
        public string DirectoryServerAddress { get; internal set; }
        public string DirectoryServerPort { get; internal set; }
        public string GenericLDAPEnabled { get; internal set; }
        public string LDAPDirectoryAuthentication { get; internal set; }
        public string LocalUserAccountEnabled { get; internal set; }
        public string LOMObjectDN { get; internal set; }

        public UserContextInfo[] UserContextInfo { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class UserContextInfo
    {
        public int? UserContextIndex { get; internal set; }
        public string UserContext {get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
