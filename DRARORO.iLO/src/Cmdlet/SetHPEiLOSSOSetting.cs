using System;
using System.Management.Automation;
using System.Collections.Generic;
using DRARORO.Framework.Core;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// This cmdlet is used to set SSO setting.
    /// </summary>
    [CmdletCustom(MultiThreadSupport = true,TargetIdentifier = new string[]{"Connection"})]
    [Cmdlet(VerbsCommon.Set, "HPEiLOSSOSetting", SupportsShouldProcess = false)]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class SetHPEiLOSSOSetting : CmdletBase
    {
        // Connection is the only mandatory parameter. The class attribute names "Connection" as
        // the TargetIdentifier, so each element of this array is one target for the multi-threaded
        // run. ValidateNotNullOrEmpty rejects a null or empty array before any protocol change is
        // made. Values can come straight from the pipeline or from a property named Connection on
        // piped objects.
        private DRARORO.iLO.Response.Connection[] m_Connection;
        /// <summary>
        /// <para type="description">Current connection(s) objects connected to the target device can access and configure.</para>
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty()]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public DRARORO.iLO.Response.Connection[] Connection
        {
            get
            {
                return this.m_Connection;
            }
            set
            {
                this.m_Connection = value;
            }
        }

        // Each setting is a string array marked with the Replicate handler, the same as
        // Connection, so one invocation can carry values for several targets. How array entries
        // are matched to connections, or repeated across them, is left to that handler rather than
        // done in this class. The entry "TrustbyName" is spelled with a lower-case "b", and values
        // are checked without regard to case, so "trustall" passes validation. The text reaches
        // later code in whatever casing the caller typed.
        private string[] m_TrustMode;
        /// <summary>
        /// <para type="description">Trust mode. This parameter accepts the following values
        ///  "TrustNone" - Don't trust any certificates or keys during SSO authentication
        ///  "TrustAll" - Trust all certificates and keys that are provided
        ///  "TrustbyName" - Trust certificates or keys based on the specified device's IP address or DNS name
        ///  "TrustbyCertificate" - Trust only certificates that match the iLO certificate during the mutual authentication.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("TrustNone", "TrustAll", "TrustbyName", "TrustbyCertificate", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] TrustMode
        {
            get
            {
                return this.m_TrustMode;
            }
            set
            {
                this.m_TrustMode = value;
            }
        }

        // All privilege switches below follow one pattern: optional, limited to "Yes" or "No" in
        // any casing, bindable by property name from piped objects, and replicated per target. A
        // switch that is not supplied keeps its field at null, which is different from "No". The
        // three roles (User, Operator, Administrator) each repeat the same ten privileges, so
        // adding a privilege means adding three parameters.
        private string[] m_UserRoleUserConfigPrivilege;
        /// <summary>
        /// <para type="description">Enable dragging and dropping the user's iLO role.This parameter accepts the following values Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] UserRoleUserConfigPrivilege
        {
            get
            {
                return this.m_UserRoleUserConfigPrivilege;
            }
            set
            {
                this.m_UserRoleUserConfigPrivilege = value;
            }
        }

        private string[] m_UserRoleRemoteConsolePrivilege;
        /// <summary>
        /// <para type="description">Enable dragging and dropping the user's iLO role.
        /// This parameter accepts the following values  Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] UserRoleRemoteConsolePrivilege
        {
            get
            {
                return this.m_UserRoleRemoteConsolePrivilege;
            }
            set
            {
                this.m_UserRoleRemoteConsolePrivilege = value;
            }
        }

        private string[] m_UserRoleVirtualMediaPrivilege;
        /// <summary>
        /// <para type="description">Enable dragging and dropping the user's iLO role
        ///This parameter accepts the following values Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] UserRoleVirtualMediaPrivilege
        {
            get
            {
                return this.m_UserRoleVirtualMediaPrivilege;
            }
            set
            {
                this.m_UserRoleVirtualMediaPrivilege = value;
            }
        }

        private string[] m_UserRoleLoginPrivilege;
        /// <summary>
        /// <para type="description">Enable dragging and dropping the user's iLO role
        /// This parameter accepts the following values   Yes and No</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] UserRoleLoginPrivilege
        {
            get
            {
                return this.m_UserRoleLoginPrivilege;
            }
            set
            {
                this.m_UserRoleLoginPrivilege = value;
            }
        }

        private string[] m_UserRoleVirtualPowerAndResetPrivilege;
        /// <summary>
        /// <para type="description">Enables the drag and drop of the iLO Virtual Power and Reset privilege to the user's iLO role.
        /// This parameter accepts the following values Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] UserRoleVirtualPowerAndResetPrivilege
        {
            get
            {
                return this.m_UserRoleVirtualPowerAndResetPrivilege;
            }
            set
            {
                this.m_UserRoleVirtualPowerAndResetPrivilege = value;
            }
        }

        private string[] m_UserRoleiLOConfigPrivilege;
        /// <summary>
        /// <para type="description">Enables the drag and drop of the iLO Configure iLO Settings privilege to the user's iLO role
        /// This parameter accepts the following values Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] UserRoleiLOConfigPrivilege
        {
            get
            {
                return this.m_UserRoleiLOConfigPrivilege;
            }
            set
            {
                this.m_UserRoleiLOConfigPrivilege = value;
            }
        }

        // In this set the BIOS switch is described as covering both host BIOS settings and the
        // Virtual NMI privilege, so one "Yes" or "No" governs both.
        private string[] m_UserRoleHostBIOSConfigPrivilege;
        /// <summary>
        /// <para type="description">Enables the drag and drop of the host BIOS configuration settings and iLO Virtual NMI privileges to the iLO user role.
        /// This parameter accepts the following values  Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] UserRoleHostBIOSConfigPrivilege
        {
            get
            {
                return this.m_UserRoleHostBIOSConfigPrivilege;
            }
            set
            {
                this.m_UserRoleHostBIOSConfigPrivilege = value;
            }
        }

        private string[] m_UserRoleHostNICConfigPrivilege;
        /// <summary>
        /// <para type="description">Enables the drag and drop of the host NIC configuration privilege to the iLO user role.
        /// This parameter accepts the following values  Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] UserRoleHostNICConfigPrivilege
        {
            get
            {
                return this.m_UserRoleHostNICConfigPrivilege;
            }
            set
            {
                this.m_UserRoleHostNICConfigPrivilege = value;
            }
        }

        private string[] m_UserRoleHostStorageConfigPrivilege;
        /// <summary>
        /// <para type="description">Enables the drag and drop of the host storage configuration privilege to the user's iLO role
        /// This parameter accepts the following values Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] UserRoleHostStorageConfigPrivilege
        {
            get
            {
                return this.m_UserRoleHostStorageConfigPrivilege;
            }
            set
            {
                this.m_UserRoleHostStorageConfigPrivilege = value;
            }
        }

        private string[] m_UserRoleSystemRecoveryConfigPrivilege;
        /// <summary>
        /// <para type="description">Enables the drag and drop of the system recovery configuration privilege to the user's iLO role.
        /// This parameter accepts the following values  Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] UserRoleSystemRecoveryConfigPrivilege
        {
            get
            {
                return this.m_UserRoleSystemRecoveryConfigPrivilege;
            }
            set
            {
                this.m_UserRoleSystemRecoveryConfigPrivilege = value;
            }
        }

        // The Operator role set mirrors the User role set name for name. Keep the two lists, and
        // the Administrator list, in step when adding or removing a privilege.
        private string[] m_OperatorRoleUserConfigPrivilege;
        /// <summary>
        /// <para type="description">Enable dragging and dropping the user's iLO role.
        /// This parameter accepts the following values  Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] OperatorRoleUserConfigPrivilege
        {
            get
            {
                return this.m_OperatorRoleUserConfigPrivilege;
            }
            set
            {
                this.m_OperatorRoleUserConfigPrivilege = value;
            }
        }

        private string[] m_OperatorRoleRemoteConsolePrivilege;
        /// <summary>
        /// <para type="description">Enable dragging and dropping the user's iLO role.
        /// This parameter accepts the following values  Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] OperatorRoleRemoteConsolePrivilege
        {
            get
            {
                return this.m_OperatorRoleRemoteConsolePrivilege;
            }
            set
            {
                this.m_OperatorRoleRemoteConsolePrivilege = value;
            }
        }

        private string[] m_OperatorRoleVirtualMediaPrivilege;
        /// <summary>
        /// <para type="description">Enable dragging and dropping the user's iLO role.
        /// This parameter accepts the following values  Yes and No</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] OperatorRoleVirtualMediaPrivilege
        {
            get
            {
                return this.m_OperatorRoleVirtualMediaPrivilege;
            }
            set
            {
                this.m_OperatorRoleVirtualMediaPrivilege = value;
            }
        }

        private string[] m_OperatorRoleLoginPrivilege;
        /// <summary>
        /// <para type="description">Enable dragging and dropping the user's iLO role
        /// This parameter accepts the following values Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] OperatorRoleLoginPrivilege
        {
            get
            {
                return this.m_OperatorRoleLoginPrivilege;
            }
            set
            {
                this.m_OperatorRoleLoginPrivilege = value;
            }
        }

        private string[] m_OperatorRoleVirtualPowerAndResetPrivilege;
        /// <summary>
        /// <para type="description">Enables the drag and drop of the iLO Virtual Power and Reset privilege to the user's iLO role.
        /// This parameter accepts the following values Yes and No</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] OperatorRoleVirtualPowerAndResetPrivilege
        {
            get
            {
                return this.m_OperatorRoleVirtualPowerAndResetPrivilege;
            }
            set
            {
                this.m_OperatorRoleVirtualPowerAndResetPrivilege = value;
            }
        }

        private string[] m_OperatorRoleiLOConfigPrivilege;
        /// <summary>
        /// <para type="description">Enables the drag and drop of the iLO Configure iLO Settings privilege to the user's iLO role.
        /// This parameter accepts the following values Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] OperatorRoleiLOConfigPrivilege
        {
            get
            {
                return this.m_OperatorRoleiLOConfigPrivilege;
            }
            set
            {
                this.m_OperatorRoleiLOConfigPrivilege = value;
            }
        }

        private string[] m_OperatorRoleHostBIOSConfigPrivilege;
        /// <summary>
        /// <para type="description">Enables the drag and drop of the host BIOS configuration settings and iLO Virtual NMI privileges to the iLO user role.
        /// This parameter accepts the following values Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] OperatorRoleHostBIOSConfigPrivilege
        {
            get
            {
                return this.m_OperatorRoleHostBIOSConfigPrivilege;
            }
            set
            {
                this.m_OperatorRoleHostBIOSConfigPrivilege = value;
            }
        }

        private string[] m_OperatorRoleHostNICConfigPrivilege;
        /// <summary>
        /// <para type="description">Enables the drag and drop of the host NIC configuration privilege to the iLO user role.
        /// This parameter accepts the following values Yes and No</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] OperatorRoleHostNICConfigPrivilege
        {
            get
            {
                return this.m_OperatorRoleHostNICConfigPrivilege;
            }
            set
            {
                this.m_OperatorRoleHostNICConfigPrivilege = value;
            }
        }

        private string[] m_OperatorRoleHostStorageConfigPrivilege;
        /// <summary>
        /// <para type="description">Enables the drag and drop of the host storage configuration privilege to the user's iLO role
        /// This parameter accepts the following values Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] OperatorRoleHostStorageConfigPrivilege
        {
            get
            {
                return this.m_OperatorRoleHostStorageConfigPrivilege;
            }
            set
            {
                this.m_OperatorRoleHostStorageConfigPrivilege = value;
            }
        }

        private string[] m_OperatorRoleSystemRecoveryConfigPrivilege;
        /// <summary>
        /// <para type="description">Enables the drag and drop of the system recovery configuration privilege to the user's iLO role.
        /// This parameter accepts the following values Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] OperatorRoleSystemRecoveryConfigPrivilege
        {
            get
            {
                return this.m_OperatorRoleSystemRecoveryConfigPrivilege;
            }
            set
            {
                this.m_OperatorRoleSystemRecoveryConfigPrivilege = value;
            }
        }

        // The Administrator role set mirrors the User and Operator sets. A privilege that is
        // present for one role and not the others would break that symmetry.
        private string[] m_AdministratorRoleUserConfigPrivilege;
        /// <summary>
        /// <para type="description">Enable dragging and dropping the user's iLO role.
        /// This parameter accepts the following values Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] AdministratorRoleUserConfigPrivilege
        {
            get
            {
                return this.m_AdministratorRoleUserConfigPrivilege;
            }
            set
            {
                this.m_AdministratorRoleUserConfigPrivilege = value;
            }
        }

        private string[] m_AdministratorRoleRemoteConsolePrivilege;
        /// <summary>
        /// <para type="description">Enable dragging and dropping the user's iLO role.
        /// This parameter accepts the following values Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] AdministratorRoleRemoteConsolePrivilege
        {
            get
            {
                return this.m_AdministratorRoleRemoteConsolePrivilege;
            }
            set
            {
                this.m_AdministratorRoleRemoteConsolePrivilege = value;
            }
        }

        private string[] m_AdministratorRoleVirtualMediaPrivilege;
        /// <summary>
        /// <para type="description">Enable dragging and dropping the user's iLO role.
        /// This parameter accepts the following values Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] AdministratorRoleVirtualMediaPrivilege
        {
            get
            {
                return this.m_AdministratorRoleVirtualMediaPrivilege;
            }
            set
            {
                this.m_AdministratorRoleVirtualMediaPrivilege = value;
            }
        }

        private string[] m_AdministratorRoleLoginPrivilege;
        /// <summary>
        /// <para type="description">Enable dragging and dropping the user's iLO role.
        /// This parameter accepts the following values Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] AdministratorRoleLoginPrivilege
        {
            get
            {
                return this.m_AdministratorRoleLoginPrivilege;
            }
            set
            {
                this.m_AdministratorRoleLoginPrivilege = value;
            }
        }

        private string[] m_AdministratorRoleVirtualPowerAndResetPrivilege;
        /// <summary>
        /// <para type="description">Enables the drag and drop of the iLO Virtual Power and Reset privilege to the user's iLO role.
        /// This parameter accepts the following values Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] AdministratorRoleVirtualPowerAndResetPrivilege
        {
            get
            {
                return this.m_AdministratorRoleVirtualPowerAndResetPrivilege;
            }
            set
            {
                this.m_AdministratorRoleVirtualPowerAndResetPrivilege = value;
            }
        }

        private string[] m_AdministratorRoleiLOConfigPrivilege;
        /// <summary>
        /// <para type="description">Enables the drag and drop of the iLO Configure iLO Settings privilege to the user's iLO role.
        /// This parameter accepts the following values Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] AdministratorRoleiLOConfigPrivilege
        {
            get
            {
                return this.m_AdministratorRoleiLOConfigPrivilege;
            }
            set
            {
                this.m_AdministratorRoleiLOConfigPrivilege = value;
            }
        }

        private string[] m_AdministratorRoleHostBIOSConfigPrivilege;
        /// <summary>
        /// <para type="description">Enables the drag and drop of the host BIOS configuration settings and iLO Virtual NMI privileges to the iLO user role.
        /// This parameter accepts the following values Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] AdministratorRoleHostBIOSConfigPrivilege
        {
            get
            {
                return this.m_AdministratorRoleHostBIOSConfigPrivilege;
            }
            set
            {
                this.m_AdministratorRoleHostBIOSConfigPrivilege = value;
            }
        }

        private string[] m_AdministratorRoleHostNICConfigPrivilege;
        /// <summary>
        /// <para type="description">Enables the drag and drop of the host NIC configuration privilege to the iLO user role.
        /// This parameter accepts the following values Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] AdministratorRoleHostNICConfigPrivilege
        {
            get
            {
                return this.m_AdministratorRoleHostNICConfigPrivilege;
            }
            set
            {
                this.m_AdministratorRoleHostNICConfigPrivilege = value;
            }
        }

        private string[] m_AdministratorRoleHostStorageConfigPrivilege;
        /// <summary>
        /// <para type="description">Enables the drag and drop of the host storage configuration privilege to the user's iLO role.
        /// This parameter accepts the following values Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] AdministratorRoleHostStorageConfigPrivilege
        {
            get
            {
                return this.m_AdministratorRoleHostStorageConfigPrivilege;
            }
            set
            {
                this.m_AdministratorRoleHostStorageConfigPrivilege = value;
            }
        }

        private string[] m_AdministratorRoleSystemRecoveryConfigPrivilege;
        /// <summary>
        /// <para type="description">Enables the drag and drop of the system recovery configuration privilege to the user's iLO role.
        /// This parameter accepts the following values Yes and No.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] AdministratorRoleSystemRecoveryConfigPrivilege
        {
            get
            {
                return this.m_AdministratorRoleSystemRecoveryConfigPrivilege;
            }
            set
            {
                this.m_AdministratorRoleSystemRecoveryConfigPrivilege = value;
            }
        }

        // The manager is held in a field, not a local, because the reset in EndCommand must go
        // through the instance created in BeginCommand. The field is created fresh for each
        // invocation and is not shared between command instances.
        private DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr;
        // BeginCommand and EndCommand bracket the whole run and receive the full list of cmdlet
        // records. Neither of them reads the list, so they do their work whether the list is empty
        // or not.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // A new manager is created on every invocation. Any state it keeps for the later reset
            // therefore belongs to this run alone.
            securityProtocolMgr = new DRARORO.iLO.Common.SecurityProtocolManager();
            // The protocol is switched once for the whole invocation, before any connection is
            // handled. BeginCommand runs before the per-connection work, so every request from
            // this command goes out under the protocol set here, even when the class attribute
            // allows records to run on several threads.
            securityProtocolMgr.SetSecurityProctocol();
        }
        // EndCommand is the only place the protocol is restored in this class.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // This undoes the change made in BeginCommand and has to stay paired with it. It
            // depends on securityProtocolMgr having been assigned there, because the same instance
            // that set the protocol is the one asked to reset it. If the reset is moved earlier,
            // requests still in flight for other connections would run under the restored
            // protocol.
            securityProtocolMgr.ResetSecurityProtocol();
        }

        /// <summary>
        /// <para type="description">Indicate how the target of the output based.
        /// This parameter accepts  the following value Object,RawRequest and RawResponse.</para>
        /// </summary>
        private string m_OutputType = "Object";
        /// <summary>
        /// <para type="description">Indicate how the output will be.
        /// This parameter accepts  the following value Object,RawRequest and RawResponse.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false, ValueFromPipeline = false)]
        [ValidateNotNullOrEmpty()]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public string OutputType
        {
            // Unlike the per-target settings, OutputType is a single string bound with the
            // CmdletGlobal handler, so one value applies to every connection in the invocation. It
            // defaults to "Object" when not supplied. ValidateNotNullOrEmpty blocks an explicit
            // empty or null value, so the field never loses its default to a blank value. The set
            // check ignores case, so "rawrequest" is accepted as typed.
            set { m_OutputType = value; }
            get { return m_OutputType; }
        }
    }
}
