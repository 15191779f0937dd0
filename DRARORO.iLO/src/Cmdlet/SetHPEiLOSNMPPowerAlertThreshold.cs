/*
 * Sets SNMP power alert threshold options through a PowerShell cmdlet and checks, for each cmdlet
 * record, that the options fit together before the record is processed further. BeginCommand
 * switches the process security protocol through a SecurityProtocolManager, and EndCommand resets
 * it through the same instance, so BeginCommand has to run first. ValidateCmdletRecord reads the
 * alert type from the record's parameter dictionary. Unless that type is Disabled, it requires
 * both a duration and a threshold. Any failure is logged against the record's connection and
 * rethrown as a framework exception.
 */
using System;
using System.Management.Automation;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using Newtonsoft.Json;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    ///  Represents cmdlet Set-HPEiLOSNMPPowerAlertThreshold that is used to set the SNMPPowerAlertThreshold settings.
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Set, "HPEiLOSNMPPowerAlertThreshold", ConfirmImpact = ConfirmImpact.None, SupportsPaging = false, SupportsTransactions = false, SupportsShouldProcess = false, RemotingCapability = RemotingCapability.None)]
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    public class SetHPEiLOSNMPPowerAlertThreshold : CmdletBase
    {

        #region Local Data

        // The ValidateSet on PowerAlertType and the test in ValidateCmdletRecord both use this one
        // constant, so the accepted spelling and the checked spelling cannot drift apart.
        private const string Disabled = "Disabled";

        #endregion Local Data

        #region Parameters

        /// <summary> Gets or sets the Connection Object from New-HPEiLOConnection cmdlet. </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = true, Position = 0, ValueFromPipelineByPropertyName = true, ValueFromPipeline = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        /// <summary> Gets or sets the PowerAlertType value </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateSet(new string[] { "Average", Disabled, "Peak" }, IgnoreCase = true)]
        [Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] PowerAlertType
        {
            get { return m_PowerAlertType; }
            set { m_PowerAlertType = value; }
        }

        /// <summary> Gets or sets the PowerAlertThreshold value </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] PowerAlertThreshold
        {
            // This is optional at binding time, but ValidateCmdletRecord rejects a record that has
            // no threshold or no duration whenever its alert type is anything other than Disabled.
            get { return m_PowerAlertThreshold; }
            set { m_PowerAlertThreshold = value; }
        }

        /// <summary> Gets or sets the PowerAlertDuration value </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] PowerAlertDuration
        {
            get { return m_PowerAlertDuration; }
            set { m_PowerAlertDuration = value; }
        }

        /// <summary> Gets or sets the output type </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet(new string[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = false, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        #endregion parameters

        #region Local variables

        private Connection[] m_Connection;
        private string[] m_PowerAlertType;
        private string[] m_PowerAlertThreshold;
        private string[] m_PowerAlertDuration;
        // The default is used when the caller leaves OutputType out.
        private string m_OutputType = "Object";
        // This is created in BeginCommand and used again in EndCommand to undo the protocol
        // change, so the same instance must live for the whole command.
        private SecurityProtocolManager securityProtocolMgr;

        #endregion

        #region Method Implementation

        #region Protected Methods

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The security protocol is set once for the whole batch of records, before any record
            // is validated or sent.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            // The connection is read before the try block so that the catch block can log against
            // it and tag the rethrown error with it.
            Connection connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;
            try
            {
                // The comparison ignores case, so "disabled" and "DISABLED" also skip the check.
                // For example, Average with only a threshold fails, while Disabled with neither
                // value passes.
                if (!cmdletRecord.Parameters[CmdletParameter.SNMPPowerAlertThreshold.PowerAlertType.ToString()].ToString().Equals(Disabled, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (!cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPPowerAlertThreshold.PowerAlertDuration.ToString()) || !cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNMPPowerAlertThreshold.PowerAlertThreshold.ToString()))
                    {
                        // Both names are joined into the message even when only one of them is
                        // absent, giving "PowerAlertDuration, PowerAlertThreshold".
                        var missingParameters = string.Join(", ", CmdletParameter.SNMPPowerAlertThreshold.PowerAlertDuration.ToString(), CmdletParameter.SNMPPowerAlertThreshold.PowerAlertThreshold.ToString());
                        throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_PARAMETER_MISSING"), missingParameters));
                    }
                }

                // The record itself is returned unchanged as the payload of a successful
                // validation.
                return new Tuple<bool, object>(true, cmdletRecord);
            }
            catch (Exception ex)
            {
                // The message, inner exception and stack trace each go on their own line of the
                // log entry.
                string logData = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, DRARORO.Framework.Logging.Logger.Level.ERROR, cmdletRecord, false, logData);
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // This restores the protocol that BeginCommand changed and relies on
            // securityProtocolMgr having been assigned there.
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion protected methods

        #endregion method implementation
    }
}
