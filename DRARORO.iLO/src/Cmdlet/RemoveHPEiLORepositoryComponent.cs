/*
 * Declares the Remove-HPEiLORepositoryComponent PowerShell cmdlet on CmdletBase, binding
 * Connection, FileName, OutputType and Force into private fields. BeginCommand constructs a
 * SecurityProtocolManager and calls SetSecurityProctocol, and EndCommand calls
 * ResetSecurityProtocol on the stored manager, so BeginCommand has to run before EndCommand.
 */
using System;
using System.Management.Automation;
using System.Collections.Generic;
using System.ServiceModel;
using DRARORO.Framework.Core;

namespace DRARORO.iLO.Cmdlet
{
    [Cmdlet("Remove", "HPEiLORepositoryComponent")]    
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new String[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class RemoveHPEiLORepositoryComponent : CmdletBase
    {
        #region Parameter
        Response.Connection[] m_Connection;
        string[] m_FileName;
        string m_OutputType = "Object";
        bool m_Force;
        // Assigned in BeginCommand and read, without a null check, in EndCommand.
        Common.SecurityProtocolManager securityProtocolMgr;

        // Position 0 and pipeline input both bind here; ValidateNotNullOrEmpty turns away a null
        // or empty array.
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
        [ValidateLength(1, 64)]
        [ValidatePattern("^[A-Za-z0-9-._]+$")]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        public string[] FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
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
            // SwitchParameter converts implicitly to bool, leaving false when -Force is omitted.
            set { m_Force = value; }
        }
        #endregion

        #region Cmdlet Method

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The manager is created here rather than at construction, and EndCommand relies on
            // this assignment.
            securityProtocolMgr = new Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Calls reset on the instance stored by BeginCommand, closing the set done there.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion

    }
}
