/*
 * Declares the parameters of the Invoke-HPEiLOProfileDownload cmdlet and wraps each run in
 * security-protocol setup and reset. Every property stores its bound value in a private backing
 * field, and PowerShell applies the validation attributes before any value reaches a setter.
 * Profile description name, BLOB namespace, BLOB name and URL are mandatory, while profile name
 * and profile description are optional. BeginCommand creates a SecurityProtocolManager and calls
 * SetSecurityProctocol, and EndCommand calls ResetSecurityProtocol on that same instance, so the
 * two must run in that order on one object.
 */
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// The Invoke-HPEiLOProfileDownload cmdlet downloads a profile from a URL into a BLOB.
    /// </summary>
    /// <seealso cref="System.Management.Automation.PSCmdlet" />
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Cmdlet(VerbsLifecycle.Invoke, "HPEiLOProfileDownload",
        SupportsShouldProcess = false,
        ConfirmImpact = ConfirmImpact.None,
        RemotingCapability = RemotingCapability.None)]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class InvokeHPEiLOProfileDownload : CmdletBase
    {
        // Backs Connection, which binds from the pipeline by value or by property name;
        // ValidateNotNullOrEmpty rejects a null or empty array.
        Response.Connection[] m_Connection;

        [Parameter(Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, Position = 0)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        string[] m_ProfileDescriptionName;

        // Each element must be 1 to 27 characters of ASCII letters, digits or underscores, so
        // "Gold_Profile1" binds while "gold-profile" or a 28-character name fails binding.
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateLength(1, 27)]
        [ValidatePattern("^[a-zA-Z0-9_]+$")]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public string[] ProfileDescriptionName
        {
            get { return m_ProfileDescriptionName; }
            set { m_ProfileDescriptionName = value; }
        }

        string[] m_ProfileName;

        // Optional; each element may be 1 to 512 characters and has no pattern check, so unlike
        // ProfileDescriptionName it may contain spaces or punctuation.
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateLength(1, 512)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public string[] ProfileName
        {
            get { return m_ProfileName; }
            set { m_ProfileName = value; }
        }

        string[] m_ProfileDescription;

        // Optional and has no length or pattern limit; only null or empty values are rejected.
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public string[] ProfileDescription
        {
            get { return m_ProfileDescription; }
            set { m_ProfileDescription = value; }
        }

        string[] m_BLOBNameSpace;

        // Only Permanent or Temporary are accepted, compared without regard to case, so
        // "temporary" binds as well.
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateSet(new[] { "Permanent", "Temporary" }, IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public string[] BLOBNameSpace
        {
            get { return m_BLOBNameSpace; }
            set { m_BLOBNameSpace = value; }
        }

        string[] m_BLOBName;

        // Uses the same character rule as ProfileDescriptionName, but allows up to 31 characters.
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateLength(1, 31)]
        [ValidatePattern("^[a-zA-Z0-9_]+$")]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public string[] BLOBName
        {
            get { return m_BLOBName; }
            set { m_BLOBName = value; }
        }

        string[] m_URL;
        
        // Mandatory, but only checked for null or empty; no URL format is validated here.
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public string[] URL
        {
            get { return m_URL; }
            set { m_URL = value; }
        }

        // Defaults to Object when the caller omits -OutputType; the other accepted values are
        // RawRequest and RawResponse, matched without regard to case.
        string m_OutputType = "Object";

        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet(new[] { DRARORO.iLO.Common.CmdletOutputType.Object, DRARORO.iLO.Common.CmdletOutputType.RawRequest, DRARORO.iLO.Common.CmdletOutputType.RawResponse }, IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        bool m_Force;

        [Parameter(Mandatory = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }


        // Created for each run in BeginCommand and used again by EndCommand; it stays null until
        // BeginCommand runs, so EndCommand depends on that order.
        private DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr;

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new iLO.Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
