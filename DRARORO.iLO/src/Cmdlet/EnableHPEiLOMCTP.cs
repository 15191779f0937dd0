/*
 * Declares the Enable-HPEiLOMCTP PowerShell cmdlet. Its only inputs are the target Connection
 * objects, taken from position 0, the pipeline or a property name, and an OutputType choice that
 * defaults to Object. BeginCommand creates a SecurityProtocolManager and sets the security
 * protocol before any work runs. EndCommand resets the protocol through the instance stored in
 * securityProtocolMgr, so the hooks depend on each other and on that order.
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
    /// Because ConfirmImpact is High and ShouldProcess is supported, PowerShell prompts under the
    /// default High ConfirmPreference. -WhatIf and -Confirm are also available on this cmdlet.
    /// </summary>
    [Cmdlet(VerbsLifecycle.Enable, "HPEiLOMCTP", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class EnableHPEiLOMCTP : CmdletBase
    {        
        #region Parameter Definitions

        // ValidateNotNullOrEmpty refuses a null array, an empty array or a null element before the
        // value reaches m_Connection.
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
        // Object applies when -OutputType is not given. The ValidateSet match ignores case, so
        // "RAWREQUEST" binds without change.
        private string m_OutputType = "Object";

        #endregion

        // This field holds the instance that BeginCommand creates. EndCommand uses it without a
        // null check, so it depends on BeginCommand having run.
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
