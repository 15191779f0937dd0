/*
 * Registers the Clear-HPEiLOInstallSet cmdlet and binds its inputs: the Connection targets, an
 * optional IncludeRecoverySet switch, and the OutputType format. A SecurityProtocolManager held in
 * a field ties the two lifetime overrides together. BeginCommand builds the manager and applies
 * its setting, and EndCommand undoes that setting on the same instance. This means EndCommand
 * assumes BeginCommand ran first.
 */
using System;
using System.Management.Automation;
using DRARORO.iLO.Response;
using System.Collections.Generic;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// ConfirmImpact High together with SupportsShouldProcess means that, under default PowerShell
    /// preferences, ShouldProcess calls ask for confirmation before acting.
    /// </summary>
    [Cmdlet(VerbsCommon.Clear, "HPEiLOInstallSet",
             SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
    [DRARORO.Framework.Core.CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    public class ClearHPEiLOInstallSet : DRARORO.Framework.Core.CmdletBase
    {
        private Connection[] m_Connection = null;
        private bool m_IncludeRecoverySet = false;
        private string m_OutputType = "Object";
        private DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr = null;

        // ValidateNotNullOrEmpty rejects a null or empty array, or one holding null elements.
        // Piped Connection objects, or piped objects that have a Connection property, bind here.
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        [DRARORO.Framework.Core.ParameterCustom(ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.Replicate, OverrideForce = false)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Optional switch stored in a bool. The implicit SwitchParameter/bool conversions let the
        // accessors use the field directly, and leaving the switch off keeps it false.
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        [DRARORO.Framework.Core.ParameterCustom(ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.Replicate, OverrideForce = false)]
        public SwitchParameter IncludeRecoverySet
        {
            get { return m_IncludeRecoverySet; }
            set { m_IncludeRecoverySet = value; }
        }

        // Restricted to Object, RawRequest or RawResponse, compared case-insensitively. The value
        // is stored with the caller's casing, and "Object" applies when the parameter is omitted.
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ValidateSetAttribute(new string[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true)]
        [DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None)]
        [DRARORO.Framework.Core.ParameterCustom(ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        protected override void BeginCommand(List<DRARORO.Framework.Core.CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new DRARORO.iLO.Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override void EndCommand(List<DRARORO.Framework.Core.CmdletRecord> lstCmdletRecord)
        {
            // Calls the instance made in BeginCommand; the field is null before that call.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
