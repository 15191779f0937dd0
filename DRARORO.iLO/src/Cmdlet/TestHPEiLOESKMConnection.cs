using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Management.Automation;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// <para type="synopsis">This cmdlet is used to test iLO ESKM connection availability.</para>
    /// <para type="description">The Test-HPEiLOESKMConnection cmdlet is used to test iLO ESKN connection availability." </para>
    /// <example> 
    /// C:\PS> $KMS  = Test-HPEiLOESKMConnection -Connection $Connection  
    /// This example Test the iLO ESKM connection
    /// </example> 
    /// </summary>  
    [Cmdlet(VerbsDiagnostic.Test, "HPEiLOESKMConnection", ConfirmImpact = ConfirmImpact.None)]
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class TestHPEiLOESKMConnection : CmdletBase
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
        // Holds the manager between BeginCommand and EndCommand so that the protocol change is
        // undone after the run.
        SecurityProtocolManager securityProtocolMgr;

        /// <summary>
        /// <para type="description">Perform actions before start of processing for each object.</para>
        /// </summary>
        /// <param name="lstCmdletRecord">List of cmdletrecord for each connection.</param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // A new manager for each invocation; the setting it finds at the start is the one
            // restored at the end.
            securityProtocolMgr = new SecurityProtocolManager();
            // Set before any record is processed, since every controller request in this command
            // depends on the process-wide protocol.
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// <para type="description">Perform actions at end of processing all objects.</para> 
        /// </summary>
        /// <param name="lstCmdletRecord">List of cmdletrecord for each connection.</param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Undoes the change from BeginCommand; this throws if BeginCommand never assigned the
            // field.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
