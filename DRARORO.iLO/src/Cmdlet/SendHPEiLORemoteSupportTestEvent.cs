/*
 * Declares a PowerShell cmdlet that takes Connection objects, optional message IDs and an output
 * type, and checks each record against its connection's protocol. BeginCommand creates and applies
 * a SecurityProtocolManager, and EndCommand resets it. Because both use the same field,
 * BeginCommand must run first. ValidateCmdletRecord runs per record and requires MessageID only
 * for RIBCL connections; other protocol types pass with no check.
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
    /// The cmdlet declares no ShouldProcess support and a ConfirmImpact of None, so it has no
    /// confirmation step. "Connection" is the target identifier that each record is keyed by.
    /// </summary>
    [Cmdlet(VerbsCommunications.Send, "HPEiLORemoteSupportTestEvent", ConfirmImpact = ConfirmImpact.None,RemotingCapability = RemotingCapability.None, SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false)]
    [Product(Company= "DRARORO",Device="iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class SendHPEiLORemoteSupportTestEvent : CmdletBase
    {
        private Response.Connection[] m_Connection;
        // Connection is mandatory and position 0, and it accepts pipeline input by value or by
        // property name. Null, empty or null-element arrays are rejected.
        [Parameter(Mandatory= true, Position= 0, ValueFromPipeline=true,ValueFromPipelineByPropertyName=true,ValueFromRemainingArguments=false)][ValidateNotNullOrEmpty()][ParameterCustom(ParameterArrayHandler= ParameterArrayHandler.Replicate)][ValueExtensibilityType(ExtensibilityType.None)]
        public Response.Connection[] Connection
        {
            get { return m_Connection;}
            set { m_Connection = value;}
        }

        private string[] m_MessageID;
        // MessageID is optional and named-only at binding, yet validation requires it for RIBCL
        // connections. There is no Days parameter on this cmdlet.
        [Parameter(Mandatory= false, Position= Int32.MinValue, ValueFromPipeline=false,ValueFromPipelineByPropertyName=true,ValueFromRemainingArguments=false)][ValidateNotNullOrEmpty()][ParameterCustom(ParameterArrayHandler= ParameterArrayHandler.Replicate)][ValueExtensibilityType(ExtensibilityType.None)]
        public string[] MessageID
        {
            get { return m_MessageID;}
            set { m_MessageID = value;}
        }


        // OutputType defaults to "Object". Case is ignored when matching "Object", "RawRequest" or
        // "RawResponse".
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


        // This field holds the manager from BeginCommand so that EndCommand can undo the same
        // change.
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
            // The connection is read under the TargetSetIdentifier.Connection key, and `as` gives
            // null for a value of another type.
            Response.Connection iLOConnection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Response.Connection;
            try
            {
                ErrorHandler.LogMessage(iLOConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, "");

                #region Pre Execution
                // Pre Execution Handler
                // Select-Case the Communication Protocol Type
                CommunicationProtocolType connectionType = iLOConnection.ConnectionType;
                // Only RIBCL is tested; any other connection type goes straight to the "End" log.
                switch (connectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        {
                            ErrorHandler.LogMessage(iLOConnection.ConnectedVia, methodName, "Validating mandatory parameters for RIBCL communication.", Logger.Level.INFO, cmdletRecord, false, "");

                            #region RIBCL
                            // Mandatory parameter validation
                            if (!cmdletRecord.Parameters.ContainsKey(CmdletParameter.RemoteSupport.MessageID.ToString()))
                                throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_PARAMETER_MISSING"), CmdletParameter.RemoteSupport.MessageID.ToString()));
                            #endregion
                        }
                        break;
                }
                // End of Pre Execution Handler
                #endregion
                ErrorHandler.LogMessage(iLOConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false, "");
                // Validation passes by returning true with the record unchanged.
                return new Tuple<Boolean, Object>(true, cmdletRecord);
            }
            catch (Exception ex)
            {
                // A missing MessageID thrown above ends up here. It is logged at ERROR level with
                // its message, inner exception and stack trace, then rethrown as a new exception
                // made from ConnectedVia and the message.
                string message = string.Format("{0}" + "ExceptionMessage:{1}." + "{0}InnerException:{2}." + "{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(iLOConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR , cmdletRecord, false, message);
                throw ErrorHandler.GetException(iLOConnection.ConnectedVia, ex.Message);
            }
        }

        #region Post Execution
        // EndCommand reverses the protocol setting made in BeginCommand.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Post Execution Handler
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion
    }
}
