/*
 * Declares the Get-HPEiLOUSBDevice cmdlet with its Connection and OutputType parameters and the
 * security protocol setup around the command. BeginCommand creates a SecurityProtocolManager and
 * sets the protocol. EndCommand resets it through the same field, so EndCommand depends on
 * BeginCommand having run first.
 */
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using static DRARORO.iLO.Common.XMLSerializer;

namespace DRARORO.iLO.Cmdlet
{
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Cmdlet(VerbsCommon.Get, "HPEiLOUSBDevice", ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None,
        SupportsPaging = false, SupportsTransactions = false, SupportsShouldProcess = false)]
    public class GetHPEiLOUSBDevice : DRARORO.Framework.Core.CmdletBase
    {
        private Response.Connection[] m_Connection;
        private string m_OutputType = "Object";

        private SecurityProtocolManager securityProtocolMgr;

        // Mandatory, at position 0, and bound from the pipeline by value or by property name;
        // ValidateNotNullOrEmpty rejects a null or empty array.
        [Parameter(Mandatory = true, ValueFromPipeline = true,
                ValueFromRemainingArguments = false, Position = 0, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Accepts Object, RawRequest or RawResponse in any letter case; when omitted, the "Object"
        // default from m_OutputType applies.
        [Parameter(
            Mandatory = false, ValueFromPipeline = false,
            ValueFromRemainingArguments = false, ValueFromPipelineByPropertyName = false)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The manager is stored in a field so EndCommand can undo the change on the same
            // instance.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Uses the manager created in BeginCommand; if BeginCommand has not run, the field is
            // null.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
