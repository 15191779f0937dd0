/*
 * Declares the Remove-HPEiLOInstallSet PowerShell cmdlet on CmdletBase. PowerShell binds
 * Connection, Name, OutputType and Force into the private fields below. BeginCommand creates a
 * SecurityProtocolManager and calls SetSecurityProctocol on it, and EndCommand calls
 * ResetSecurityProtocol on that same instance, so BeginCommand must run first.
 */
using System;
using System.Management.Automation;
using System.Collections.Generic;
using System.ServiceModel;
using DRARORO.Framework.Core;

namespace DRARORO.iLO.Cmdlet
{
    [Cmdlet("Remove", "HPEiLOInstallSet")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new String[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class RemoveHPEiLOInstallSet : CmdletBase
    {
        #region Parameter
        Response.Connection[] m_Connection;
        string[] m_Name;
        string m_OutputType = "Object";
        bool m_Force;
        // Stays null until BeginCommand assigns it; EndCommand dereferences it without a check.
        Common.SecurityProtocolManager securityProtocolMgr;

        // Position 0 binds the first unnamed argument here, and piped objects bind whole or
        // through a Connection property; ValidateNotNullOrEmpty rejects a null or empty array.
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
        [ValidatePattern("^[a-zA-Z0-9_(){}\\[\\]!@$%^ &`~]+$")]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        public string[] Name
        {
            get { return m_Name; }
            set { m_Name = value; }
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
            // SwitchParameter converts implicitly to bool, so the field holds false unless -Force
            // is given.
            set { m_Force = value; }
        }
        #endregion

        #region Cmdlet Method

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Uses the manager stored by BeginCommand, pairing this reset with that set call.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion

    }
}
