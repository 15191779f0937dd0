/*
 * Declares the Disable-HPEiLOMCTP PowerShell cmdlet as parameter declarations plus two lifecycle
 * hooks inherited from CmdletBase. Connection objects arrive by position 0, from the pipeline or
 * by property name, and OutputType picks one of three result forms, defaulting to Object.
 * BeginCommand creates a SecurityProtocolManager and applies its security protocol, and EndCommand
 * resets the protocol through the same instance. The two hooks share the securityProtocolMgr
 * field, so they must run in that order.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// SupportsShouldProcess together with ConfirmImpact.High makes PowerShell prompt for
    /// confirmation by default, because the default ConfirmPreference is High; passing
    /// -Confirm:$false or lowering the preference skips the prompt.
    /// </summary>
    [Cmdlet(VerbsLifecycle.Disable, "HPEiLOMCTP", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class DisableHPEiLOMCTP : CmdletBase
    {
        #region Parameter Definitions

        [Parameter(Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, Position = 0)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        public DRARORO.iLO.Response.Connection[] Connection { get { return m_Connection; } set { m_Connection = value; } }
        private DRARORO.iLO.Response.Connection[] m_Connection;

        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public string OutputType { get { return m_OutputType; } set { m_OutputType = value; } }
        // This default is used when -OutputType is omitted. ValidateSet checks only supplied
        // values and ignores case, so "rawresponse" is accepted and stored as typed.
        private string m_OutputType = "Object";

        #endregion

        // BeginCommand creates this object and EndCommand reuses it. It stays null until
        // BeginCommand runs, so calling EndCommand first would throw a NullReferenceException.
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
