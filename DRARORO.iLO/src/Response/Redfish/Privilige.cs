/*
 * Redfish privilege set: it inherits every field of RIBCL.Privilige and adds four host and
 * system-recovery configuration privileges, all strings.
 */
namespace DRARORO.iLO.Response.Redfish
{
    public class Privilige : RIBCL.Privilige
    {
        public string HostBIOSConfigPrivilege { get; internal set; }
        public string HostNICConfigPrivilege { get; internal set; }
        public string HostStorageConfigPrivilege { get; internal set; }
        public string SystemRecoveryConfigPrivilege { get; internal set; }
    }
}
