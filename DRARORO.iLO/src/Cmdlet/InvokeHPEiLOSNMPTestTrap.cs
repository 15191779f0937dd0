/*
 * Declares the Invoke-HPEiLOSNMPTestTrap cmdlet, whose only inputs are the target connections and
 * the output format. BeginCommand builds a SecurityProtocolManager and calls SetSecurityProctocol,
 * and EndCommand resets the protocol through that same instance, so BeginCommand must run first.
 * Because ConfirmImpact is High, which meets PowerShell's default ConfirmPreference of High, any
 * ShouldProcess call prompts for confirmation unless the caller passes -Confirm:$false.
 */
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Management.Automation;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// The Invoke-HPEiLOSNMPTestTrap cmdlet will send a test SNMP trap.
    /// </summary>
    /// <seealso cref="System.Management.Automation.PSCmdlet" />
    [Cmdlet(VerbsLifecycle.Invoke, "HPEiLOSNMPTestTrap",
        SupportsShouldProcess = true,
        ConfirmImpact = ConfirmImpact.High,
        RemotingCapability = RemotingCapability.None)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]

    public class InvokeHPEiLOSNMPTestTrap : CmdletBase
    {
        // Backs Connection, the only mandatory parameter; it binds from the pipeline by value or
        // by property name, and a null or empty array is rejected.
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

        // Object unless -OutputType names RawRequest or RawResponse; values are matched without
        // regard to case.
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

        // Set in BeginCommand and read in EndCommand; it is null before BeginCommand runs.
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
