using System;
using System.Collections.Generic;
using System.Management.Automation;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;
using AutoMapper;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// <para type="synopsis">Get the current configuration or status of CAC smart card authentication, otherwise known as strong authentication or smart card login.</para>
    /// <para type="description">The cmdlet Get-HPEiLOCACSmartCardAuthentication is used to get the current configuration or status of CAC smart card authentication.</para>
    /// <para type="description">GivenIP: The cmdlet requires a connection to iLO. The connection objects can be created using the new cmdlet Connect-HPEiLO. This cmdlet can also process an array of connection objects.</para>
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "HPEiLOCACSmartCardAuthentication", ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None, SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { nameof(CommonInputParameter.Connection) })]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class GetHPEiLOCACSmartCardAuthentication : CmdletBase
    {

        #region InputParameter
        // Shell cmdlet for the smart-card login setting. The connection is mandatory and accepted
        // from the pipeline; each connection in the array is processed as its own record.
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

        // Defaults to "Object"; any value outside the validate set is rejected before processing
        // starts.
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
        // Holds the manager from BeginCommand so that EndCommand can reset what it changed.
        DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr;
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new DRARORO.iLO.Common.SecurityProtocolManager();
            // Called once for the whole invocation rather than once per connection.
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Relies on the instance set in BeginCommand; without it, this call throws a null
            // reference.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
