/*
 * Redfish user classes. UserDetail and UserInfo extend their RIBCL bases with host configuration,
 * login, system recovery and service account fields, and User wraps an array of details. The
 * certificate mapping types pair login names with certificate thumbprints.
 */
using System;
using AutoMapper;
using DRARORO.iLO.Response.RIBCL;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class UserDetail : RIBCL.UserDetail
    {
        public string HostBIOSConfigPrivilege { get; internal set; }
        public string HostNICConfigPrivilege { get; internal set; }
        public string HostStorageConfigPrivilege { get; internal set; }
        /// <summary>
        /// LoginPrivilege is added here because RIBCL.UserDetail has no such field, although
        /// RIBCL.Privilige does.
        /// </summary>
        public string LoginPrivilege { get; internal set; }
        public string SystemRecoveryConfigPrivilege { get; internal set; }
        public string ServiceAccount { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class User : ReturnStatus
    {
        /// <summary>
        /// Within this namespace UserDetail resolves to the Redfish subclass, not to the RIBCL
        /// base, even though that namespace is imported above.
        /// </summary>
        public  UserDetail[] UserInformation { get; internal set; }
    }

    [Serializable]
    public class UserInfo : RIBCL.UserInfo
    {
        public string HostBIOSConfigPrivilege { get; internal set; }
        public string HostNICConfigPrivilege { get; internal set; }
        public string HostStorageConfigPrivilege { get; internal set; }
        public string LoginPrivilege { get; internal set; }
        public string SystemRecoveryConfigPrivilege { get; internal set; }
        public string ServiceAccount { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class UserCertificateMappingInfo : ReturnStatus
    {
        /// <summary>
        /// Each mapping pairs a login name with a thumbprint and the name of its digest algorithm,
        /// all plain strings.
        /// </summary>
        public UserCertificateMapping[] UserCertificateMapping { get; internal set; }
    }

    public class UserCertificateMapping
	{
        public string LoginName { get; internal set; }
        public string CertificateThumbprint { get; internal set; }
        public string ThumbprintDigestAlgorithm { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
