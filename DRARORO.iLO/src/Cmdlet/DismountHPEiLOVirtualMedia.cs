/*
 * Declares the Dismount-HPEiLOVirtualMedia PowerShell cmdlet, whose parameters name the target
 * connections, the kinds of virtual media device, an output form and a Force switch. Connection
 * binds from position 0, from the pipeline or by property name. Device binds only by name or by
 * property name, never from the piped object itself. BeginCommand stores a new
 * SecurityProtocolManager and sets the protocol, and EndCommand resets it through that instance,
 * so BeginCommand must run first.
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
    [Cmdlet(VerbsData.Dismount, "HPEiLOVirtualMedia", ConfirmImpact = ConfirmImpact.None)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class DismountHPEiLOVirtualMedia : CmdletBase
    {
        #region Parameter Definitions

        private DRARORO.iLO.Response.Connection[] m_Connection;
        private string[] m_Device;
        [Parameter(Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, Position = 0)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public DRARORO.iLO.Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Each Device element must be CD, Floppy, USBStick or DVD, in any casing. A value such as
        // "Tape" fails binding before the setter runs. Several devices can be given at once, for
        // example -Device CD,USBStick.
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("CD", "Floppy", "USBStick", "DVD", IgnoreCase = true)]
        public string[] Device
        {
            get { return m_Device; }
            set { m_Device = value; }
        }

        // Object is used when -OutputType is omitted. Supplied values are checked against the
        // three names without regard to case.
        private string m_OutputType = "Object";
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        // SwitchParameter converts to and from bool implicitly, so this field is false unless
        // -Force is present or set with -Force:$true.
        private bool m_Force;
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }

        #endregion
        
        // This field is null until BeginCommand runs, and EndCommand dereferences it without a
        // null check.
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
