using System;
using System.Collections.Generic;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using DRARORO.Framework.Core;
using System.Management.Automation;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// <para type="synopsis">This cmdlet used to unregister Remote Support Setting.</para>
    /// <para type="description">The Unregister-iLORemoteSupportSetting is used to unregister remote support setting.</para>
    /// <example> 
    /// C:\PS>$Connection = Connect-HPEiLO -IP 203.0.113.13 -Username Administrator -Password Administrator -DisableCertificateAuthentication
    /// C:\PS>Unregister-HPEiLORemoteSupportSetting -Connection $Connection
    /// This example is user to unregister remote support setting.
    /// </example> 
    /// <example> 
    /// C:\PS>Unregister-HPEiLORemoteSupportSetting -Connection $Connections -Confirm:$false
    /// This example used to unregister remote support setting without any confirmation.
    /// </example> 
    /// </summary>    
    [Cmdlet(VerbsLifecycle.Unregister, "HPEiLORemoteSupportSetting", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class UnregisterHPEiLORemoteSupportSetting : CmdletBase
    {
        /// <summary>
        /// <para type="description">iLO Connection object on which this operation to be performed.This can be retrieved from Connect-HPEiLO cmdlet.</para>
        /// </summary>   
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(Framework.Core.ExtensibilityType.None)]
        public DRARORO.iLO.Response.Connection[] Connection { get; set; }
        /// <summary>
        /// <para type="description">Output format type string.(Please refer "Return Values" for more details)</para> 
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(Framework.Core.ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public string OutputType { get; set; } = "Object";

        // Holds the manager between BeginCommand and EndCommand so the protocol change is undone
        // after the run.
        SecurityProtocolManager securityProtocolMgr;

        /// <summary>
        /// <para type="description">Perform actions before start of processing for each object.</para>
        /// </summary>
        /// <param name="lstCmdletRecord">List of cmdletrecord for each connection.</param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // A new manager for each invocation, made even when confirmation is later declined for
            // every connection.
            securityProtocolMgr = new SecurityProtocolManager();
            // Set before any record is processed so that the unregister request goes out over the
            // required protocol.
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// <para type="description">Perform actions at end of processing all objects.</para> 
        /// </summary>
        /// <param name="lstCmdletRecord">List of cmdletrecord for each connection.</param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the protocol whether or not any connection was actually unregistered.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
