using System;
using System.Collections.Generic;
using System.Management.Automation;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.Redfish;
using AutoMapper;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Response.RIBCL;
namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// <para type="synopsis">Retrieves the brownout recovery setting of DRARORO iLO</para>
    /// <para type="description">The Get-HPEiLOBrownout cmdlet is used to get the brownout recovery setting, depending on which the system power supply turn on or off after power loss. After the system completely loses power, you can configure the iLO firmware so that the system powers on when the system power is restored or stays off until you manually press the Power On button.</para>
    /// <para type="description">GivenIP: The cmdlet requires a connection to iLO. The connection objects can be created using the new cmdlet Connect-HPEiLO. This cmdlet can also process an array of connection objects.</para>
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "HPEiLOBrownout", ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None, SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { nameof(CommonInputParameter.Connection) })]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class GetHPEiLOBrownout : CmdletBase
    {
        #region InputParameter
        // Shell cmdlet for the power-loss recovery setting; all it defines here is its parameters
        // and the protocol setup and reset. With the Replicate handler, each connection in the
        // array is processed as its own record.
        private DRARORO.iLO.Response.Connection[] m_Connection;[ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        public DRARORO.iLO.Response.Connection[] Connection
        {
            get
            { return m_Connection; }
            set
            { m_Connection = value; }
        }

        // Defaults to "Object"; the three allowed values are checked case-insensitively before the
        // cmdlet runs.
        private string m_OutputType = "Object"; [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        public string OutputType
        {
            get
            { return this.m_OutputType; }
            set
            { this.m_OutputType = value; }
        }


        #endregion
        // The manager is created per invocation in BeginCommand and must still be present when
        // EndCommand resets the protocol.
        DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr;
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new DRARORO.iLO.Common.SecurityProtocolManager();
            // Sets the protocol once before any record is processed, so every request to each
            // connection uses it.
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Resets through the same manager instance created in BeginCommand; if BeginCommand
            // did not run, this throws a null reference.
            securityProtocolMgr.ResetSecurityProtocol();
        }


    }
}
