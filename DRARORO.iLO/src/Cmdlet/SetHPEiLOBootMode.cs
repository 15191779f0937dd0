/*
 * Declares the Set-HPEiLOBrownout cmdlet, which takes one or more iLO connections and a Yes or No
 * brownout setting, and wraps its run in a process-wide security protocol change. BeginCommand
 * creates the securityProtocolMgr field and applies the protocol, and EndCommand restores the
 * saved value, so the two must run in that order on the same instance.
 */
namespace DRARORO.iLO.Cmdlet
{
    using DRARORO.Framework.Core;
    using System;
    using System.Collections.Generic;
    using System.Management.Automation;

    using Common;
    using Framework;

    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet("Set", "HPEiLOBootMode", ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false, SupportsPaging = false, SupportsTransactions = false, RemotingCapability = RemotingCapability.None)]
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]

    public class SetHPEiLOBootMode : CmdletBase
    {
        // Null until BeginCommand assigns it, so EndCommand depends on BeginCommand having run
        // first on this instance.
        SecurityProtocolManager securityProtocolMgr;

        #region Parameters                

        // Binds connection objects piped in directly or through a Connection property; an empty
        // array or a null element is rejected before binding completes.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Response.Connection[] Connection { get; set; }

        // Every element must be LegacyBios or UEFI, compared without case, so "uefi" binds and
        // "Legacy" is refused.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateSet("LegacyBios", "UEFI", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String[] PendingBootMode { get; set; }
        
        #endregion

        #region Cmdlet Overrides

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager(); //Store the existing SecurityProtocol.
            securityProtocolMgr.SetSecurityProctocol(); //Set the TLS version(s) necessary by the iLO(s).
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol(); //Reset the SecurityProtocol to what was stored before.
        }
        #endregion

        #region OutputType
        // If the parameter is omitted, the initializer keeps "Object"; a supplied value must match
        // one of the three names, ignoring case.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType { get; set; } = "Object";
        #endregion

        #region Force
        // Passing -Force stores true in m_Force through the implicit SwitchParameter-to-bool
        // conversion; omitting it leaves false.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }
        private bool m_Force;
        #endregion

    }
}
