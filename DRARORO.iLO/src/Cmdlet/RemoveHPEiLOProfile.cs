/*
 * Declares the Remove-HPEiLOProfile PowerShell cmdlet on CmdletBase, with Connection,
 * ProfileDescriptionName, OutputType and Force bound into private fields. BeginCommand builds a
 * SecurityProtocolManager and calls SetSecurityProctocol on it. EndCommand then calls
 * ResetSecurityProtocol on that stored instance, so the order of the two hooks matters.
 */
using System;
using System.Management.Automation;
using System.Collections.Generic;
using System.ServiceModel;
using DRARORO.Framework.Core;

namespace DRARORO.iLO.Cmdlet
{
    [Cmdlet("Remove", "HPEiLOProfile")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new String[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class RemoveHPEiLOProfile : CmdletBase
    {
        #region Parameter
        Response.Connection[] m_Connection;
        string[] m_ProfileDescriptionName;
        string m_OutputType = "Object";
        bool m_Force;
        // Null until BeginCommand assigns it, and EndCommand dereferences it.
        Common.SecurityProtocolManager securityProtocolMgr;

        // Binds from the first unnamed argument, from piped objects or from their Connection
        // property; an empty array is rejected.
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
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [ValidateNotNullOrEmpty]
        [ValidateLength(1, 27)]
        [ValidatePattern("^[a-zA-Z0-9_]+$")]
        public string[] ProfileDescriptionName
        {
            get { return m_ProfileDescriptionName; }
            set { m_ProfileDescriptionName = value; }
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
            // The bool backing field comes from SwitchParameter's implicit conversion and is false
            // unless -Force is present.
            set { m_Force = value; }
        }
        #endregion

        #region Cmdlet Method

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Creates the instance that EndCommand depends on, then applies its protocol setting.
            securityProtocolMgr = new Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Undoes what BeginCommand set, using the same stored manager.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion

    }
}
