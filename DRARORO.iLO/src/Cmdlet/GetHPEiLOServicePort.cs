/*
 * Declares the Get-HPEiLOServicePort cmdlet with a mandatory, pipeline-bound Connection array and
 * an optional OutputType. The code here wraps the run in security protocol handling. BeginCommand
 * creates a SecurityProtocolManager and applies the protocol. EndCommand resets it through the
 * same stored instance, so BeginCommand must run before EndCommand.
 */
using DRARORO.Data.iLOConnector.HTTP;
using DRARORO.Data.iLOConnector.RIS;
using DRARORO.Data.iLOConnector.RIS.DataEntity;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Management.Automation;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Get-HPEiLOServicePort
    /// </summary>
    [CmdletAttribute(VerbsCommon.Get, "HPEiLOServicePort", ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None, SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false)]
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new String[] { nameof(CmdletParameter.TargetSetIdentifier.Connection) })]
    public class GetHPEiLOServicePort : CmdletBase
    {
        /// <summary>
        /// The target Connection
        /// </summary>
        private Connection[] m_Connection = null;
        /// <summary>
        /// Security protocol manager.
        /// </summary>
        private SecurityProtocolManager securityProtocolMgr;
        /// <summary>
        /// Gets or sets the Connection.
        /// </summary>
        /// <value>
        /// The Connection.
        /// </value>
        [Parameter(Mandatory = true, ValueFromPipeline = true, Position = 0, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [DRARORO.Framework.Core.ParameterCustom(OverrideForce = false, ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public Connection[] Connection
        {
            // The value is bound from the pipeline or by property name, must be non-empty, and is
            // handled with ParameterArrayHandler.Replicate.
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        /// <summary>
        /// OutputType to be specify *
        /// </summary>
        private string m_OutputType = CmdletOutputType.Object;
        /// <summary>
        /// Gets or sets the output type.
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [DRARORO.Framework.Core.ParameterCustom(OverrideForce = false, ParameterArrayHandler = DRARORO.Framework.Core.ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet(CmdletOutputType.Object, CmdletOutputType.RawRequest, CmdletOutputType.RawResponse, IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        public string OutputType
        {
            // Defaults to CmdletOutputType.Object, and binding accepts only Object, RawRequest or
            // RawResponse, ignoring case.
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        /// <summary>
        /// Begins the command.
        /// </summary>
        /// <param name="lstCmdletRecord">The LST cmdlet record.</param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The manager is kept in a field because EndCommand resets the protocol through this
            // same object.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }
        /// <summary>
        /// Ends the command.
        /// </summary>
        /// <param name="lstCmdletRecord">The LST cmdlet record.</param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Undoes the SetSecurityProctocol call from BeginCommand; it requires the field to
            // have been set there.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
