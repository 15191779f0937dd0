/*
 * Declares the Find-HPEiLO PowerShell cmdlet, which takes address ranges to scan along with
 * timeouts and a Full switch. Range binds from position 0, from the pipeline or from a property
 * named Range, IP or iLOIP. BeginCommand first adds a resource-string warning to the Warning
 * collection, then creates a SecurityProtocolManager and sets the protocol. EndCommand resets the
 * protocol through that same stored instance.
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
    [Cmdlet(VerbsCommon.Find, "HPEiLO", ConfirmImpact = ConfirmImpact.None)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new[] { "Range" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class FindHPEiLO : CmdletBase
    {
        #region Parameter Definitions

        private string[] m_Range;
        // The default is a single element, 30, used when -Timeout is omitted. That value also lies
        // inside the 25 to 1800 range enforced on supplied values.
        private uint[] m_Timeout = new[] { (uint)30 };
        [Parameter(Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, Position = 0)]
        [Alias(new[] { "IP", "iLOIP" })]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.DefaultIPExtension)]
        public string[] Range
        {
            get { return m_Range; }
            set { m_Range = value; }
        }

        // ValidateRange checks every element of the array, so -Timeout 30,2000 fails binding on
        // 2000 even though 30 is valid.
        [ValidateRange(25, 1800)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public uint[] Timeout
        {
            get { return m_Timeout; }
            set { m_Timeout = value; }
        }
        
        // This field is false unless -Full is given, through SwitchParameter's implicit bool
        // conversion.
        private bool m_Full;
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Full
        {
            get { return m_Full; }
            set { m_Full = value; }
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
            // The warning is added before the security protocol is set, so it is already in
            // Warning even if setting the protocol throws.
            Warning.Add(ResourceStringHandler.GetString("MSG_WARNING_FindiLO"));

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
