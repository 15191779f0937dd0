/*
 * Declares a PowerShell cmdlet that takes one or more Connection objects, optional message IDs and
 * day counts, and an output type, then checks each record against the rules of its connection's
 * protocol. BeginCommand creates a SecurityProtocolManager and applies it once.
 * ValidateCmdletRecord then runs for each CmdletRecord and hands the record back. EndCommand
 * resets the protocol through the same manager, so BeginCommand must run before EndCommand for the
 * shared field to be set. Only RIBCL connections get parameter checks here; every other protocol
 * type passes straight through.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Management.Automation;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// ShouldProcess is declared unsupported and ConfirmImpact is None, so no confirmation prompt
    /// or -WhatIf applies. Naming "Connection" as the target identifier matches the key that
    /// ValidateCmdletRecord reads from each record.
    /// </summary>
    [Cmdlet(VerbsCommunications.Send, "HPEiLORemoteSupportAHSSubmission", ConfirmImpact = ConfirmImpact.None,RemotingCapability = RemotingCapability.None, SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false)]
    [Product(Company="DRARORO",Device="iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class SendHPEiLORemoteSupportAHSSubmission : CmdletBase
    {
        private Response.Connection[] m_Connection;
        // Connection is mandatory and binds from the first unnamed argument or from the pipeline,
        // either by value or by property name. ValidateNotNullOrEmpty rejects a null or empty
        // array, and also an array holding a null element, before any record is built.
        [Parameter(Mandatory= true, Position= 0, ValueFromPipeline=true,ValueFromPipelineByPropertyName=true,ValueFromRemainingArguments=false)][ParameterCustom(ParameterArrayHandler= ParameterArrayHandler.Replicate)][ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty()]
        public Response.Connection[] Connection
        {
            get { return m_Connection;}
            set { m_Connection = value;}
        }

        private string[] m_MessageID;
        // MessageID is optional at binding and can only be given by name, because Int32.MinValue
        // is the attribute's non-positional default. For RIBCL connections, however,
        // ValidateCmdletRecord still requires it.
        [Parameter(Mandatory= false, Position= Int32.MinValue, ValueFromPipeline=false,ValueFromPipelineByPropertyName=true,ValueFromRemainingArguments=false)][ValidateNotNullOrEmpty()][ParameterCustom(ParameterArrayHandler= ParameterArrayHandler.Replicate)][ValueExtensibilityType(ExtensibilityType.None)]
        public string[] MessageID
        {
            get { return m_MessageID;}
            set { m_MessageID = value;}
        }

        private int[] m_Days;
        // ValidateRange checks every element, so an array such as 3,8 fails at binding because 8
        // is outside 1..7. For RIBCL connections, Days becomes required once MessageID is present.
        [Parameter(Mandatory= false, Position= Int32.MinValue, ValueFromPipeline=false,ValueFromPipelineByPropertyName=true,ValueFromRemainingArguments=false)][ValidateRange(1, 7)][ParameterCustom(ParameterArrayHandler= ParameterArrayHandler.Replicate)][ValueExtensibilityType(ExtensibilityType.None)][ValidateNotNullOrEmpty()]
        public int[] Days
        {
            get { return m_Days;}
            set { m_Days = value;}
        }

        // OutputType defaults to "Object". IgnoreCase lets values such as "rawrequest" pass
        // ValidateSet, and anything outside the three listed values is rejected.
        private string m_OutputType = "Object";
        /// <summary>
        /// To specify the type of ouput
        /// </summary>
        [Parameter(Mandatory = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty()]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }


        // This field stays null until BeginCommand assigns it, and EndCommand dereferences it.
        private SecurityProtocolManager securityProtocolMgr;
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            // Get the method name
            string methodName = MethodBase.GetCurrentMethod().Name;
            // The connection is looked up under the TargetSetIdentifier.Connection key. Because
            // the cast uses `as`, the result is null rather than an exception if the stored value
            // is not a Connection.
            Response.Connection iLOConnection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Response.Connection;
            try
            {
                ErrorHandler.LogMessage(iLOConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, "");

                #region Pre Execution
                // Pre Execution Handler
                // Select-Case the Communication Protocol Type
                CommunicationProtocolType connectionType = iLOConnection.ConnectionType;
                // Only the RIBCL case has a branch. Any other connection type skips validation and
                // goes straight to the "End" log and the success tuple.
                switch (connectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        {
                            ErrorHandler.LogMessage(iLOConnection.ConnectedVia, methodName, "Validating mandatory parameters for RIBCL communication.", Logger.Level.INFO, cmdletRecord, false, "");

                            #region RIBCL
                            // Mandatory parameter validation
                            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.RemoteSupport.MessageID.ToString()))
                            {
                                // MessageID is checked first, so a record missing both values
                                // reports MessageID. A record with MessageID but no Days reports
                                // Days instead, because it formats MSG_PARAMETER_MISSING with
                                // "Days".
                                if (!cmdletRecord.Parameters.ContainsKey(CmdletParameter.RemoteSupport.Days.ToString()))
                                    throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_PARAMETER_MISSING"), CmdletParameter.RemoteSupport.Days.ToString()));
                            }
                            else
                                throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_PARAMETER_MISSING"), CmdletParameter.RemoteSupport.MessageID.ToString()));
                            #endregion
                        }
                        break;
                }
                // End of Pre Execution Handler
                #endregion
                ErrorHandler.LogMessage(iLOConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false, "");
                // The returned tuple carries true and the unchanged record.
                return new Tuple<Boolean, Object>(true, cmdletRecord);
            }
            catch (Exception ex)
            {
                // The missing-parameter exceptions thrown above also land here. Each one is logged
                // at ERROR level with its message, inner exception and stack trace on separate
                // lines. It is then rethrown as a new exception built from ConnectedVia and the
                // original message, so the original stack trace survives only in the log.
                string message = string.Format("{0}" + "ExceptionMessage:{1}." + "{0}InnerException:{2}." + "{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(iLOConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, message);
                throw ErrorHandler.GetException(iLOConnection.ConnectedVia, ex.Message);
            }
        }

        #region Post Execution
        // EndCommand restores the protocol state changed in BeginCommand, using the manager
        // instance created there.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Post Execution Handler
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion
    }
}
