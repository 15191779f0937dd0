/*
 * Defines the Set-HPEiLOSNMPv3Setting cmdlet, which takes iLO connections plus SNMPv3 engine ID
 * and inform retry values and validates each per-connection record before CmdletBase goes on with
 * it. BeginCommand sets the security protocol through a SecurityProtocolManager, and EndCommand
 * resets it through that same instance, so the two must run as a pair in that order. Between them,
 * ValidateCmdletRecord runs for each record. It logs BEGIN, turns a blank engine ID into null for
 * Redfish connections, then logs END and returns success. Any exception is logged in full and
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Security;
using DRARORO.iLO.Response;
using DRARORO.Framework.Core;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// The CmdletCustom target identifier "Connection" is the same key that ValidateCmdletRecord
    /// reads from each record's Parameters, because Enum.GetName on TargetSetIdentifier.Connection
    /// yields the member name "Connection".
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new[] { "Connection" })]
    [Cmdlet(VerbsCommon.Set, "HPEiLOSNMPv3Setting", SupportsShouldProcess = false, ConfirmImpact = ConfirmImpact.None, SupportsPaging = false, SupportsTransactions = false, RemotingCapability = RemotingCapability.None)]
    public class SetHPEiLOSNMPv3Setting : CmdletBase
    {
        // Backing fields for the bound parameters; each stays null unless PowerShell binds a value
        // to its property.
        private DRARORO.iLO.Response.Connection[] m_Connection;
        private string[] m_SNMPv3EngineID;
        private Int32[] m_SNMPv3InformRetryAttempt;
        private Int32[] m_SNMPv3InformRetryIntervalSeconds;
        // Defaults to Object, so output type only changes when -OutputType is passed.
        private string m_OutputType = DRARORO.iLO.Common.CmdletOutputType.Object;

        // Assigned in BeginCommand and used again in EndCommand; it is null until BeginCommand has
        // run.
        private DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr;

        #region Input Parameters
        /// <summary>
        /// Cmdlet Connection
        /// <para type="description">Specifies the connection info of a remote system</para>
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public DRARORO.iLO.Response.Connection[] Connection
        {
            get { return this.m_Connection; }
            set { this.m_Connection = value; }
        }

        /// <summary>
        /// Cmdlet SNMPv3EngineID
        /// <para type="description">
        /// If using TEXT ID format it can be up to 27 charecters(for example "1234AbcdEFgHijkl" will be 16 charecters)
        /// If using HEX ID format It can be 10 to 64 characters(for example 001234abcdefghijkl will be 18 characters)
        ///</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNull]
        [AllowEmptyString]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        
        public string[] SNMPv3EngineID
        {
            // ValidateNotNull together with AllowEmptyString lets an empty string bind, and the
            // Redfish branch of ValidateCmdletRecord turns that empty string into null.
            get { return this.m_SNMPv3EngineID; }
            set { this.m_SNMPv3EngineID = value; }
        }              

        /// <summary>
        /// Cmdlet SNMPv3InformRetryAttempt
        /// <para type="description">SNMPv3InformRetryAttempt</para>
        /// </summary>
        [ValidateNotNullOrEmpty]
        [ValidateRange(0, 5)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Int32[] SNMPv3InformRetryAttempt
        {
            // ValidateRange(0, 5) makes binding reject any element outside 0 to 5, so a value of 6
            // fails before any of this class's code runs.
            get { return this.m_SNMPv3InformRetryAttempt; }
            set { this.m_SNMPv3InformRetryAttempt = value; }
        }

        /// <summary>
        /// Cmdlet SNMPv3InformRetryIntervalSeconds
        /// <para type="description">SNMPv3InformRetryIntervalSeconds</para>
        /// </summary>
        [ValidateNotNullOrEmpty]
        [ValidateRange(5, 120)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Int32[] SNMPv3InformRetryIntervalSeconds
        {
            // Binding rejects any interval element below 5 or above 120 seconds; for example 4
            // fails and 120 is accepted.
            get { return this.m_SNMPv3InformRetryIntervalSeconds; }
            set { this.m_SNMPv3InformRetryIntervalSeconds = value; }
        }        

        /// <summary>
        /// Cmdlet Output Type
        /// <para type="description">Specifies the output type</para>
        /// </summary>
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            // ValidateSet with IgnoreCase accepts "rawresponse" as well as "RawResponse", and the
            // setter stores the string exactly as given.
            get { return this.m_OutputType; }
            set { this.m_OutputType = value; }
        }
        #endregion


        /// <summary>
        /// Cmdlet BeginProcessing
        /// <para type="description">Override begin command</para>
        /// </summary>       
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // A new manager is created for each invocation, so the reset in EndCommand acts on
            // this same instance.
            this.securityProtocolMgr = new iLO.Common.SecurityProtocolManager();
            this.securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// Cmdlet ValidateCmdletRecord
        /// <para type="description">Validate cmdlet record</para>
        /// </summary>     
        /// <param name="cmdletRecord">cmdletRecord object</param>
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // Parameters is keyed by parameter name, and Enum.GetName supplies the key
            // "Connection" here.
            Connection connection = cmdletRecord.Parameters[Enum.GetName(typeof(Common.CmdletParameter.TargetSetIdentifier), Common.CmdletParameter.TargetSetIdentifier.Connection)] as Connection;
            // This BEGIN log and the connection lookup sit before the try, so the catch below does
            // not handle failures in them.
            Common.ErrorHandler.LogMessage(connection.ConnectedVia, methodName, Common.CommandBeginEndMessage.BEGIN, Framework.Logging.Logger.Level.INFO, cmdletRecord, false, string.Empty);

            try
            {
                // RIBCL and any other connection type leave the record unchanged; only Redfish
                // rewrites a parameter.
                switch (connection.ConnectionType)
                {
                    case iLO.Communication.CommunicationProtocolType.RIBCL:
                        break;
                    // Example: -SNMPv3EngineID "" or "   " leaves the key present with a null
                    // value, so later steps see null instead of a blank string; if the key is
                    // absent, nothing is added.
                    case iLO.Communication.CommunicationProtocolType.Redfish:
                        {
                            //If SNMPv3EngineID is empty, send null; this is a special case in redfish
                            if (cmdletRecord.Parameters.ContainsKey(Enum.GetName(typeof(Common.CmdletParameter.SNMPSetting), Common.CmdletParameter.SNMPSetting.SNMPv3EngineID)) && string.IsNullOrWhiteSpace(cmdletRecord.Parameters[Enum.GetName(typeof(Common.CmdletParameter.SNMPSetting), Common.CmdletParameter.SNMPSetting.SNMPv3EngineID)].ToString()))
                                cmdletRecord.Parameters[Enum.GetName(typeof(Common.CmdletParameter.SNMPSetting), Common.CmdletParameter.SNMPSetting.SNMPv3EngineID)] = null;
                        }
                        break;
                    default:
                        break;                        
                }

                Common.ErrorHandler.LogMessage(connection.ConnectedVia, methodName, Common.CommandBeginEndMessage.END, Framework.Logging.Logger.Level.INFO, cmdletRecord, false, string.Empty);
                // Success is the only value returned; a failed check is reported by throwing,
                // never by returning false.
                return new Tuple<bool, object>(true, null);
            }
            catch (Exception e)
            {
                // Builds a multi-line log entry that puts the message, inner exception and stack
                // trace each on its own line.
                var errorMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, e.Message, e.InnerException, e.StackTrace);
                Common.ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Framework.Logging.Logger.Level.ERROR, cmdletRecord, false, errorMessage);
                // The caller gets a new exception built only from the connection and the message,
                // while the full details go to the log.
                throw Common.ErrorHandler.GetException(connection.ConnectedVia, e.Message);
            }
        }

        /// <summary>
        /// Cmdlet EndProcessing
        /// <para type="description">Override end command</para>
        /// </summary>      
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores what BeginCommand changed, and it needs securityProtocolMgr to have been
            // assigned there first.
            this.securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
