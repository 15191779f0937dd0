/*
 * Declares the Disconnect-HPEiLO PowerShell cmdlet, which takes only Connection objects, given at
 * position 0, from the pipeline or from a property named Connection. BeginCommand builds a
 * SecurityProtocolManager and sets the security protocol, and EndCommand resets it through that
 * same stored instance. The hooks share one field and rely on BeginCommand running first.
 */
using System.Collections.Generic;
using System.Management.Automation;
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// With ConfirmImpact.None and no SupportsShouldProcess, PowerShell adds no -WhatIf or -Confirm
    /// parameters and never prompts.
    /// </summary>
    [Cmdlet(VerbsCommunications.Disconnect, "HPEiLO", ConfirmImpact = ConfirmImpact.None)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class DisconnectHPEiLO : CmdletBase
    {
        #region Parameter Definitions

        private DRARORO.iLO.Response.Connection[] m_Connection;

        // ValidateNotNullOrEmpty rejects a null array, a zero-length array and any null element
        // before the setter stores the value.
        [Parameter(Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, Position = 0)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public DRARORO.iLO.Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        #endregion
        
        private SecurityProtocolManager securityProtocolMgr;

        /// <summary>
        /// Begin Command.
        /// </summary>
        /// <param name="lstCmdletRecord">
        /// Cmdlet record object.
        /// </param>            
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Set Security Protocol           
            this.securityProtocolMgr = new SecurityProtocolManager();
            this.securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// End Command.
        /// </summary>
        /// <param name="lstCmdletRecord">
        /// Cmdlet record object.
        /// </param>            
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Reset Security Protocol            
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
