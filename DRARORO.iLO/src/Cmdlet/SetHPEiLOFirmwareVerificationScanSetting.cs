/*
 * Declares the PowerShell cmdlet Set-HPEiLOFirmwareVerificationScanSetting, whose parameters carry
 * one or more iLO connections, the background scan switch, the action taken on an integrity
 * failure and the scan interval in days. Each per-connection parameter is an array marked with the
 * framework's Replicate array handler, while OutputType is a single value marked CmdletGlobal.
 * PowerShell's ValidateSet and ValidateRange attributes reject bad values during binding.
 * BeginCommand creates a SecurityProtocolManager and sets the security protocol, and EndCommand
 * resets it through that same instance, so the two must run in that order.
 */
using Core = DRARORO.Framework.Core;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Management.Automation;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// This class is use to set the firmware verif scan configuration
    /// ex: Set-HPEiLOFirmwareVerificationScanSetting -Connection $connection -BackgroundScanEnabled 'Yes' -IntegrityFailureAction 'LogAndRepairAutomatically' -ScanInterval $Interval
    /// </summary>
    [Core.Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Set, "HPEiLOFirmwareVerificationScanSetting", ConfirmImpact = ConfirmImpact.None)]
    [Core.CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class SetHPEiLOFirmwareVerificationScanSetting : Core.CmdletBase
    {        
        #region Main Parameter

        /// <summary>
        /// The connection object to iLO
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = Core.ParameterArrayHandler.Replicate)]
        [Core.ValueExtensibilityType(Core.ExtensibilityType.None)]
        public Connection[] Connection
        {
            get
            {
                return m_Connection;
            }
            set
            {
                m_Connection = value;
            }
        }
        // Stays null until PowerShell binds the mandatory Connection parameter;
        // ValidateNotNullOrEmpty rejects a null or empty array when one is passed.
        private Connection[] m_Connection = null;
       /// <summary>
        /// The scanning is on or off
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = Core.ParameterArrayHandler.Replicate)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [Core.ValueExtensibilityType(Core.ExtensibilityType.None)]
        public string[] BackgroundScanEnabled
        {
            get
            {
             return m_BackgroundScanEnabled;
            }
            set
            {
             m_BackgroundScanEnabled = value;
            }
        }
        // Holds the values exactly as typed: IgnoreCase lets "yes" pass ValidateSet but does not
        // rewrite it to "Yes", so any later comparison must also ignore case.
        private string[] m_BackgroundScanEnabled = null;
      /// <summary>
        /// What to do after a failed firmware check
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = Core.ParameterArrayHandler.Replicate)]
        [ValidateSet("LogOnly", "LogAndRepairAutomatically", IgnoreCase = true)]
        [Core.ValueExtensibilityType(Core.ExtensibilityType.None)]
        public string[] IntegrityFailureAction
        {
            get
            {
             return m_IntegrityFailureAction;
            }
            set
            {
             m_IntegrityFailureAction = value;
            }
        }
        // Each element must be LogOnly or LogAndRepairAutomatically, compared without case; null
        // means the parameter was not given.
        private string[] m_IntegrityFailureAction = null;
        /// <summary>
        /// Automatic firmware check cycle in days. The ilo will check firmware once every number of days defined as ScanInterval
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = Core.ParameterArrayHandler.Replicate)]
        [ValidateRange(1,365)]
        [Core.ValueExtensibilityType(Core.ExtensibilityType.None)]
        public uint[] ScanInterval
        {
            get
            {
             return m_ScanInterval;
            }
            set
            {
             m_ScanInterval = value;
            }
        }
        // ValidateRange(1,365) is applied to every element of the array, so -ScanInterval 30,366
        // fails binding on 366, and the uint type already excludes negative values.
        private uint[] m_ScanInterval = null;
        /// <summary>
        /// To specify which output format to show cmdlet result. The default is "Object"
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = Core.ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [Core.ValueExtensibilityType(Core.ExtensibilityType.None)]
        public string OutputType
        {
            get
            {
                return m_OutputType;
            }
            set
            {
                m_OutputType = value;
            }
        }



        // Defaults to "Object" when OutputType is omitted; ValidateNotNullOrEmpty runs only on an
        // explicitly passed value, so this default is what keeps the field non-empty otherwise.
        string m_OutputType = "Object";

        #endregion
        // Shared by BeginCommand and EndCommand; it is null until BeginCommand runs, so EndCommand
        // depends on BeginCommand having been called first.
        SecurityProtocolManager securityProtocolMgr;

        protected override void BeginCommand(List<Core.CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            // Called on the instance just created, so the matching reset in EndCommand goes to the
            // same manager object.
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override void EndCommand(List<Core.CmdletRecord> lstCmdletRecord)
        {
            // Resets the protocol set in BeginCommand through the manager stored in
            // securityProtocolMgr.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
