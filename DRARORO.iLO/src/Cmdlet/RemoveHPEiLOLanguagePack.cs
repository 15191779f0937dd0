/*
 * Declares the Remove-HPEiLOLanguagePack PowerShell cmdlet on CmdletBase, binding Connection,
 * Language, OutputType and Force into private fields. BeginCommand creates a
 * SecurityProtocolManager and calls SetSecurityProctocol, and EndCommand calls
 * ResetSecurityProtocol on the stored instance, so EndCommand needs BeginCommand to have run
 * first.
 */
using System;
using System.Management.Automation;
using System.Collections.Generic;
using System.ServiceModel;
using DRARORO.Framework.Core;

namespace DRARORO.iLO.Cmdlet
{
    [Cmdlet("Remove", "HPEiLOLanguagePack")] 
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new String[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class RemoveHPEiLOLanguagePack : CmdletBase
    {
        #region Parameter
        Response.Connection[] m_Connection;
        string[] m_Language;
        string m_OutputType = "Object";
        bool m_Force;
        // Set only in BeginCommand; EndCommand uses it directly, so it must not be null by then.
        Common.SecurityProtocolManager securityProtocolMgr;

        // The first positional argument or piped objects bind here, and null or empty arrays are
        // refused before the cmdlet sees them.
        [Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true, ValueFromPipeline = true, ValueFromRemainingArguments = false, Position = 0)]
        [ValueExtensibilityType(ExtensibilityType.None)]        
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        [Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]        
        [ValidateNotNullOrEmpty]
        [ValidateSetAttribute(new string[] { "ja", "ch" }, IgnoreCase = true)]        
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        public string[] Language
        {
            get { return m_Language; }
            set { m_Language = value; }
        }

        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = false, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSetAttribute(new string[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = false, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            // Stored as a bool through SwitchParameter's implicit conversion; it stays false when
            // -Force is not given.
            set { m_Force = value; }
        }
        #endregion

        #region Cmdlet Method

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Assigns the field that EndCommand later reads, so this must run before EndCommand.
            securityProtocolMgr = new Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Resets through the same manager whose SetSecurityProctocol was called in
            // BeginCommand.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion

    }
}
