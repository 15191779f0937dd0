using DRARORO.Framework.Core;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using iLOC = DRARORO.iLO.Common;
using iLOR = DRARORO.iLO.Response;

namespace DRARORO.iLO.Cmdlet
{
    [Cmdlet("Remove", "HPEiLOFederationGroup",
        ConfirmImpact = ConfirmImpact.None), Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true,
        TargetIdentifier = new string[] { "Connection" })]
    public class RemoveHPEiLOFederationGroup : CmdletBase
    {
        #region Parameters

        // Each connection produces its own record; Replicate pairs the GroupName entries with
        // these connections.
        private iLOR.Connection[] m_Connection;
        /// <summary>
        /// This parameter describes the iLO connection object that identifies the current management processor.
        /// Use Connect-HPEiLO to generate an iLO connection object.
        /// </summary>
        ///
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true,
            ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,
            ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        public iLOR.Connection[] Connection { get => m_Connection; set => m_Connection = value; }

        // Each group name must be 1 to 31 characters long; a longer name is rejected before any
        // record is built.
        private string[] m_GroupName;
        /// <summary>
        /// The name of the group.
        /// </summary>
        ///
        [Parameter(Mandatory = true,
            ValueFromPipeline = false, ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        [ValidateLength(1, 31)]

        public string[] GroupName { get => m_GroupName; set => m_GroupName = value; }

        private string m_OutputType = "Object";
        /// <summary>
        /// This parameter identifies the desired format of the output associated with this command.
        /// Where "Object" is the constructed object of the returned data, "RawRequest" is the original URL request constructed by this command,
        /// and "RawResponse" is the original XML response from iLO associated with the original URL request.
        /// </summary>
        ///
        [Parameter(Mandatory = false,
            ValueFromPipeline = false, ValueFromPipelineByPropertyName = false,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,
            ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet(new string[] {"Object", "RawRequest", "RawResponse"}, IgnoreCase = true)]
        [ValidateNotNullOrEmpty()]
        public string OutputType { get => m_OutputType; set => m_OutputType = value; }
        // Force is a CmdletGlobal parameter, so a single value covers every record, not one value
        // per connection.
        private bool m_Force = false;
        /// <summary>
        /// This parameter designates whether to execute the provided command with the "-Confirm" flag on.
        /// If true "-Confirm" flag is turned off, if false "-Confirm" flag is turned on.
        /// </summary>
        ///
        [Parameter(Mandatory = false,
            ValueFromPipeline = false, ValueFromPipelineByPropertyName = false,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,
            ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public SwitchParameter Force { get => (SwitchParameter) m_Force; set => m_Force = value; }

        #endregion Parameters

        #region Variables

        private iLOC.SecurityProtocolManager securityProtocolMgr;

        #endregion Variables

        #region Command Processing Methods

        /// <summary>
        /// This method is the cmdlets first level of execution.
        /// It perform all action which should happen before the command processes any/all records.
        /// </summary>
        ///
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The security protocol is set once, before any group removal request is built, for
            // every record in the run.
            securityProtocolMgr = new iLOC.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// This method is the cmdlets sixth and last level of execution.
        /// It perform all action which should be performed after the command processes all records.
        /// </summary>
        ///
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // This undoes the change made in BeginCommand, after all records are processed. It
            // relies on BeginCommand having created the manager, and throws a
            // NullReferenceException if it did not.
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion Command Processing Methods
    }
}
