/*
 * Declares the Remove-HPEiLOSNMPAlertDestination PowerShell cmdlet on CmdletBase, with Connection,
 * ID, OutputType and Force bound into private fields. BeginCommand stores a new
 * SecurityProtocolManager and calls SetSecurityProctocol. EndCommand calls ResetSecurityProtocol
 * on that same object, which requires BeginCommand to have run first.
 */
using System;
using System.Management.Automation;
using System.Collections.Generic;
using System.ServiceModel;
using DRARORO.Framework.Core;

namespace DRARORO.iLO.Cmdlet
{
    [Cmdlet("Remove", "HPEiLOSNMPAlertDestination")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new String[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class RemoveHPEiLOSNMPAlertDestination : CmdletBase
    {
        #region Parameter
        Response.Connection[] m_Connection;
        UInt32[] m_ID;
        string m_OutputType = "Object";
        bool m_Force;
        // Null until BeginCommand assigns it; EndCommand uses it without a check.
        Common.SecurityProtocolManager securityProtocolMgr;

        // Takes the first positional argument or piped objects; a null or empty array fails
        // validation.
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
        [ValidateRange(1, 8)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        public UInt32[] ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = false, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSetAttribute(new string[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true)]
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
            // The implicit conversion from SwitchParameter stores a bool that is false unless
            // -Force is passed.
            set { m_Force = value; }
        }
        #endregion

        #region Cmdlet Method

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Creates and stores the manager that EndCommand resets, then applies its setting.
            securityProtocolMgr = new Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Pairs with BeginCommand's SetSecurityProctocol through the shared field.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion

    }
}
