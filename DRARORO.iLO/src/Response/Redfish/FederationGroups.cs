/*
 * Data holders for federation group results in two shapes. The RIBCL types carry a group name and
 * six privilege strings, and the Redfish types inherit those and add four host and recovery
 * privilege strings. A list result wraps an array of groups, while each FederationGroupName type
 * is a whole result on its own through ReturnStatus. Each ToString returns the runtime type's full
 * name.
 */
using DRARORO.iLO.Response;
using System;
using DRARORO.iLO.Response.RIBCL;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class FederationGroupList : ReturnStatus
    {
        /// <summary>
        /// Inside this namespace the simple name FederationGroup binds to the Redfish class below,
        /// not the RIBCL one brought in by the using directive, so each element carries all eleven
        /// privilege strings.
        /// </summary>
        public FederationGroup[] FederationGroup { get; internal set; }
    }

    /// <summary>
    /// The base is written with its full namespace because the short name here would mean this
    /// class itself.
    /// </summary>
    public class FederationGroup : DRARORO.iLO.Response.RIBCL.FederationGroup
    {
        public string HostBIOSConfigPrivilege { get; internal set; }

        public string HostNICConfigPrivilege { get; internal set; }

        public string HostStorageConfigPrivilege { get; internal set; }

        public string SystemRecoveryConfigPrivilege { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class FederationGroupName : DRARORO.iLO.Response.RIBCL.FederationGroupName
    {
        public string HostBIOSConfigPrivilege { get; internal set; }

        public string HostNICConfigPrivilege { get; internal set; }

        public string HostStorageConfigPrivilege { get; internal set; }

        public string SystemRecoveryConfigPrivilege { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}

namespace DRARORO.iLO.Response.RIBCL
{
    public class FederationGroup
    {
        public string GroupName { get; internal set; }

        public string iLOConfigPrivilege { get; internal set; }

        public string LoginPrivilege { get; internal set; }

        public string RemoteConsolePrivilege { get; internal set; }

        public string UserConfigPrivilege { get; internal set; }

        public string VirtualPowerAndResetPrivilege { get; internal set; }

        public string VirtualMediaPrivilege { get; internal set; }

        public override string ToString()
        {
            // GetType() reads the runtime type, so a Redfish subclass instance prints its own
            // Redfish name even through this base method.
            return this.GetType().FullName;
        }
    }

    /// <summary>
    /// Holds the same seven strings as RIBCL FederationGroup but derives from ReturnStatus.
    /// </summary>
    public class FederationGroupName : ReturnStatus
    {
        public string GroupName { get; internal set; }

        public string iLOConfigPrivilege { get; internal set; }

        public string LoginPrivilege { get; internal set; }

        public string RemoteConsolePrivilege { get; internal set; }

        public string UserConfigPrivilege { get; internal set; }

        public string VirtualPowerAndResetPrivilege { get; internal set; }

        public string VirtualMediaPrivilege { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
