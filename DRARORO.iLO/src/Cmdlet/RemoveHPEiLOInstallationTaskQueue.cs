/*
 * Declares the Remove-HPEiLOInstallationTaskQueue PowerShell cmdlet on CmdletBase, with
 * Connection, TaskName, OutputType and Force bound into private fields. BeginCommand builds a
 * SecurityProtocolManager and calls SetSecurityProctocol, and EndCommand later calls
 * ResetSecurityProtocol on the same stored instance, so the two hooks must run in that order.
 */
using System;
using System.Management.Automation;
using System.Collections.Generic;
using System.ServiceModel;
using DRARORO.Framework.Core;

namespace DRARORO.iLO.Cmdlet
{
    [Cmdlet("Remove", "HPEiLOInstallationTaskQueue")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new String[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class RemoveHPEiLOInstallationTaskQueue : CmdletBase
    {
        #region Parameter

        Response.Connection[] m_Connection;
        string[] m_TaskName;
        string m_OutputType = "Object";
        bool m_Force;
        // Null until BeginCommand runs, and EndCommand reads it without a null check.
        Common.SecurityProtocolManager securityProtocolMgr;

        // Binds from position 0, from whole pipeline objects or from a Connection property on
        // them; a null or empty array fails validation.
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
        [ValidatePattern("^[a-zA-Z0-9_(){}\\[\\]!@$%^ &`~]+$")]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        public string[] TaskName
        {
            get { return m_TaskName; }
            set { m_TaskName = value; }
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
            // The implicit SwitchParameter-to-bool conversion stores the switch as a plain flag,
            // false when -Force is absent.
            set { m_Force = value; }
        }
        #endregion

        #region Cmdlet Method

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // A new manager is stored for each run, so the reset in EndCommand acts on the
            // instance that did this set.
            securityProtocolMgr = new Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Reverses the SetSecurityProctocol call made through this same instance in
            // BeginCommand.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion

    }
}
