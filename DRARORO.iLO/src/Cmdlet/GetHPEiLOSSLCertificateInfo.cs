/*
 * A PowerShell Get cmdlet that accepts one or more iLO connections, positionally or from the
 * pipeline, plus an optional OutputType choice. Around the command it sets a security protocol
 * through one SecurityProtocolManager instance in BeginCommand and resets it through that same
 * instance in EndCommand.
 */
namespace DRARORO.iLO.Cmdlet
{
    using System;
    using System.Collections.Generic;
    using System.Management.Automation;
    using DRARORO.Framework.Core;
    using DRARORO.iLO.Common;
    using DRARORO.iLO.Response;


    [CmdletCustom(
        MultiThreadSupport = true,
        TargetIdentifier = new string[] { "Connection" }
        )]
    [Product(
        Company = "DRARORO",
        Device = "iLO"
        )]
    [Cmdlet(VerbsCommon.Get, "HPEiLOSSLCertificateInfo", ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.PowerShell, SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false)]
    public class GetHPEiLOSSLCertificateInfo : CmdletBase
    { 
        DRARORO.iLO.Response.Connection[]   m_Connection;

        // Mandatory, so PowerShell prompts when it is missing. ValidateNotNullOrEmpty rejects a
        // null or empty array before the setter runs.
        [Parameter(Mandatory = true,
                    Position = 0,
                    ValueFromPipeline = true,
                    ValueFromPipelineByPropertyName = true,
                    ValueFromRemainingArguments = false)]
        [ParameterCustom(
            OverrideForce = false,
            ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty()]
        public DRARORO.iLO.Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Used when the caller omits OutputType.
        string m_OutputType = "Object";

        // ValidateSet limits the value to the three listed names, and IgnoreCase means
        // "rawresponse" also passes.
        [Parameter(Mandatory = false,
                   ValueFromPipeline = false,
                   ValueFromPipelineByPropertyName = false,
                   ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(
            OverrideForce = false
            , ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal
            )]
        [ValidateSetAttribute(new string[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true)]
        [ValidateNotNullOrEmpty()]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        // Shared between the begin and end hooks, so both calls act on one manager.
        SecurityProtocolManager securityProtocolMgr;
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }
        // Depends on BeginCommand having created securityProtocolMgr first; otherwise the field is
        // null here.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
