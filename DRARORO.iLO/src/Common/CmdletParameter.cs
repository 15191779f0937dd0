/*
 * Groups the parameter names of the module's cmdlets into one internal enum per cmdlet or setting
 * area. The enums are nested in CmdletParameter, so the same member name, such as GroupName or
 * InterfaceType, can appear in several enums. Callers turn a member into its name with ToString()
 * and use that text as a key. ProcessResponse does this with TargetSetIdentifier.Connection to
 * read the connection from a cmdlet record's Parameters dictionary. The member names are therefore
 * part of the lookup contract: renaming one changes the string key it produces.
 */
namespace DRARORO.iLO.Common
{
    /// <summary>
    /// Holds no state or methods; it only gives each nested enum a qualified name, such as
    /// CmdletParameter.ConnectiLO.IP.
    /// </summary>
    internal class CmdletParameter
    {
        internal enum AccessSetting
        {
            iLOFunctionalityEnabled
        }

        /// <summary>
        /// Shares Location, UpdateTarget, UpdateRepository, UploadTimeout, TPMEnabled and
        /// TPMOverrideFlag with UpdateiLO, and those shared names give identical ToString() keys in
        /// both enums; CompSigLocation, UploadCurrentEtag, UpdateRecoverySet and Section exist only
        /// here.
        /// </summary>
        internal enum AddRepositoryComponent
        {
            CompSigLocation,
            Location,
            UpdateTarget,
            UpdateRepository,
            UploadTimeout,
            UploadCurrentEtag,
            UpdateRecoverySet,
            TPMEnabled,
            TPMOverrideFlag,
            Section
        }

        internal enum AlertmailSetting
        {
            AlertMailEmail,
            AlertMailSenderDomain,
            AlertMailSMTPPort,
            AlertMailSMTPServer
        }

        internal enum BackUpSetting
        {
            BackupFileLocation,
            BackupFilePassword
        }

        internal enum ComputerLockConfiguration
        {
            KeySequence
        }

        /// <summary>
        /// Implicit values run in declared order, from IP = 0 to DisableCertificateAuthentication =
        /// 6. Used as string keys, only the names matter, but any code that stores the numbers
        /// would see them shift if a member were inserted before the end.
        /// </summary>
        internal enum ConnectiLO
        {
            IP,
            Username,
            Password,
            Credential,
            Timeout,
            iLOResetWaitTimeout,
            DisableCertificateAuthentication
        }

        internal enum DirectoryGroup
        {
            NewGroupName,
            GroupName,
            GroupPrivilege,
            GroupSID
        }

        internal enum DirectorySetting
        {
            GroupAccountEnabled,
            UserContextIndex,
            UserContext,
            LDAPDirectoryAuthentication
        }

        internal enum DirectorySettingTest
        {
            DirectoryAdminUsername,
            DirectoryAdminPassword, 
            DirectoryAdminCredential,
            TestUsername,
            TestUserPassword,
            TestUserCredential
        }

        internal enum ESKMSetting
        {
            ESKMCredential,
            ESKMUsername,
            ESKMPassword
        }

        /// <summary>
        /// GroupName and NewGroupName also exist in DirectoryGroup; as ToString() keys they yield
        /// the same text, so the enum a member came from cannot be told from its key alone.
        /// </summary>
        internal enum Federation
        {
            GroupName,
            GroupKey,
            NewGroupName,
            NewGroupKey
        }

        internal enum FederationMulticast
        {
            AnnouncementInterval,
            DiscoveryAuthentication,
            FederationAuthentication,
            MulticastScope,
            MulticastTTL
        }

        /// <summary>
        /// Ten names with implicit values 0 to 9, listed in a different order from Privilege. The
        /// two enums' numbers do not line up: UserConfigPrivilege is 0 here but 1 in Privilege, and
        /// VirtualPowerAndResetPrivilege is 9 here but 3 there.
        /// </summary>
        internal enum FederationPrivileges
        {
            UserConfigPrivilege,
            RemoteConsolePrivilege,
            VirtualMediaPrivilege,
            iLOConfigPrivilege,
            HostBIOSConfigPrivilege,
            HostNICConfigPrivilege,
            HostStorageConfigPrivilege,
            LoginPrivilege,
            SystemRecoveryConfigPrivilege,
            VirtualPowerAndResetPrivilege
        }

        internal enum FindiLO
        {
            Range,
            Timeout,
            Full
        }

        internal enum GetUser
        {
            LoginName
        }

        internal enum HotKeyConfig
        {
            CtrlT,
            CtrlU,
            CtrlV,
            CtrlW,
            CtrlX,
            CtrlY
        }

        /// <summary>
        /// Carries two schemes for static routes. One is the index-based IPv4StaticRouteIndex with
        /// its Destination, Mask and Gateway names; the other is three fixed numbered triples,
        /// StaticRouteDest1 to StaticRouteGateway3. Both exist as separate keys.
        /// </summary>
        internal enum IPv4NetworkSetting
        {
            IPv4StaticRouteIndex,
            IPv4StaticRouteDestination,
            IPv4StaticRouteMask,
            IPv4StaticRouteGateway,
            DNSServerType,
            DNSServer,
            PrimaryDNSServer,
            SecondaryDNSServer,
            TertiaryDNSServer,
            WINSServerType,
            WINSServer,
            PrimaryWINSServer,
            SecondaryWINSServer,
            InterfaceType,
            SharedNetworkPortType,
            SNPPort,
            VLANID,
            VLANEnabled,
            FullDuplex,
            LinkSpeedMbps,
            SpeedAutoselect,
            StaticRouteDest1,
            StaticRouteMask1,
            StaticRouteGateway1,
            StaticRouteDest2,
            StaticRouteMask2,
            StaticRouteGateway2,
            StaticRouteDest3,
            StaticRouteMask3,
            StaticRouteGateway3,
            IPv4Address,
            IPv4SubnetMask,
            DHCPEnabled,
            DNSName
        }

        /// <summary>
        /// Mirrors the IPv4 set but uses prefix lengths instead of masks and spells the numbered
        /// routes StaticRouteDestinationN rather than StaticRouteDestN, so the route keys of the
        /// two enums differ in text.
        /// </summary>
        internal enum IPv6NetworkSetting
        {
            InterfaceType,
            SharedNetworkPortType,
            SNPPort,
            VLANID,
            VLANEnabled,
            IPv6StaticAddress,
            IPv6StaticAddressPrefixLength,
            IPv6StaticRouteIndex,
            IPv6StaticRouteDestination,
            IPv6StaticRoutePrefixLength,
            IPv6StaticRouteGateway,
            DNSServerType,
            DNSServer,
            PrimaryDNSServer,
            SecondaryDNSServer,
            TertiaryDNSServer,
            FullDuplex,
            LinkSpeedMbps, 
            SpeedAutoselect,
            StaticRouteDestination1,
            StaticRoutePrefixLength1,
            StaticRouteGateway1,
            StaticRouteDestination2,
            StaticRoutePrefixLength2,
            StaticRouteGateway2,
            StaticRouteDestination3,
            StaticRoutePrefixLength3,
            StaticRouteGateway3
        }

        internal enum InstallSet
        {
            Command,
            Filename,
            ComponentName,
            UpdatableBy,
            WaitTimeSeconds
        }

        internal enum InstallationTaskQueueWaitTask
        {
            Command
        }

        internal enum InvokeRepository
        {
            StartAfter,
            Expire
        }

        internal enum KerberosConfig
        {
            Keytab
        }

        internal enum OneTimeBootOption
        {
            BootSourceOverrideEnable,
            BootSourceOverrideTarget,
            UefiTargetBootSourceOverride,
            BootCustomName
        }
        internal enum PersistentBootOrder
        {
            BootOrder,
            PersistentBootConfigOrder
        }

        /// <summary>
        /// The only enum here with an explicit start value. UserConfigPrivilege = 1,
        /// RemoteConsolePrivilege = 2, VirtualPowerAndResetPrivilege = 3, VirtualMediaPrivilege =
        /// 4, iLOConfigPrivilege = 5 and LoginPrivilege = 6. default(Privilege) is 0, which names
        /// no member, and reordering the members changes these numbers.
        /// </summary>
        internal enum Privilege
        {
            UserConfigPrivilege = 1,
            RemoteConsolePrivilege,
            VirtualPowerAndResetPrivilege,
            VirtualMediaPrivilege,
            iLOConfigPrivilege,
            LoginPrivilege
        }

        internal enum RedfishMessage
        {
            MessageID
        }

        internal enum RemoteSupport
        {
            MessageID,
            Days
        }

        internal enum RemoteSupportSetting
        {
            WebProxyServer,
            WebProxyPort,
            WebProxyUsername,
            WebProxyPassword,
            WebProxyCredential,
            DRAROROPassportCredential,
            DRAROROPassportPassword,
            DRAROROPassportUserID,
            InterfaceType,
            CentralConnect,
            DirectConnect,
            DestinationURL,
            DestinationPort
        }

        internal enum RepositoryComponent
        {
            UpdatableBy
        }

        /// <summary>
        /// Device, iLO and Server also appear in UpdateiLO and give the same string keys there.
        /// </summary>
        internal enum ResetiLO
        {
            Device,
            iLO,
            Server
        }

        /// <summary>
        /// Has three numbered triples plus unnumbered AlertDestination, TrapCommunity and
        /// TrapCommunityVersion. The numbered names use a lowercase c (Trapcommunity1) while the
        /// unnumbered ones use an uppercase C, so their ToString() keys differ in case as well as
        /// suffix.
        /// </summary>
        internal enum SNMPAlertDestination
        {
            ID,
            Trapcommunity1,
            TrapcommunityVersion1,
            Destination1,
            Trapcommunity2,
            TrapcommunityVersion2,
            Destination2,
            Trapcommunity3,
            TrapcommunityVersion3,
            Destination3,
            AlertDestination,
            TrapCommunity,
            TrapCommunityVersion
        }

        internal enum SNMPPowerAlertThreshold
        {
            PowerAlertType,
            PowerAlertThreshold,
            PowerAlertDuration
        }

        /// <summary>
        /// ReadCommunity and the numbered ReadCommunity1 to ReadCommunity3 are distinct members and
        /// so produce distinct keys.
        /// </summary>
        internal enum SNMPSetting
        {
            ReadCommunity,
            ReadCommunity1,
            ReadCommunity2,
            ReadCommunity3,
            UserEngineID,
            SNMPv3EngineID
        }

        internal enum SNMPv3User
        {
            SecurityName,
            AuthenticationProtocol,
            AuthenticationPassphrase,
            PrivacyProtocol,
            PrivacyPassphrase
        }

        /// <summary>
        /// InterfaceType sits alongside separate Shared and Dedicated members; each is its own key.
        /// </summary>
        internal enum SNTPSetting
        {
            SNTPServer,
            SNTPServer1,
            SNTPServer2,
            InterfaceType,
            Shared,
            Dedicated,
            DHCPv6NTPServer,
            DHCPv4NTPServer
        }

        internal enum SSORecord
        {
            SSOInputType,
            SSOInputValue,
            DirectImportCertificate,
            ImportFromNetwork,
            ImportFromDNSName,
            ValueFromDirectImport,
            ValueFromNetwork,
            ValueFromDNSName
        }

        internal enum ServerPower
        {
            Power
        }

        internal enum ServerPowerRestoreSetting
        {
            AutoPower,
            PowerOnDelay,
            AutoPowerSetting
        }

        /// <summary>
        /// Connection is the key under which ProcessResponse.PopulateCommonProperty expects a
        /// DRARORO.iLO.Response.Connection object in the record's Parameters.
        /// </summary>
        internal enum TargetSetIdentifier
        {
            IP,
            Connection
        }

        /// <summary>
        /// Implicit values follow declared order, Idle = 0 up to Error = 6.
        /// </summary>
        internal enum UpdateServiceStatus
        {
            Idle,
            Uploading,
            Verifying,
            Writing,
            Updating,
            Complete,
            Error
        }

        internal enum UpdateiLO
        {
            Location,
            Device,
            iLO,
            Server,
            UpdateTarget,
            UpdateRepository,
            UploadTimeout,
            TPMEnabled,
            TPMOverrideFlag
        }

        internal enum VirtualMedia
        {
            Device,
            Floppy,
            CD,
            DVD,
            USBStick,
            DeviceBootOption,
            BootOnNextReset
        }
    }
}
