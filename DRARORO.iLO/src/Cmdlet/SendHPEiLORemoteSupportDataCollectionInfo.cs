/*
 * Declares a PowerShell cmdlet that accepts Connection objects with optional MessageID and Days
 * values and an output type, and validates each record by its connection's protocol. A
 * SecurityProtocolManager is created and applied in BeginCommand and reset in EndCommand, so these
 * two calls must happen in that order for the shared field to be set. ValidateCmdletRecord runs
 * per record. For RIBCL connections it requires only MessageID; all other protocol types pass
 * unchecked.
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
    /// No ShouldProcess support and a ConfirmImpact of None mean the cmdlet never asks for
    /// confirmation. "Connection" is named as the target identifier, which is the key each record
    /// is read by.
    /// </summary>
    [Cmdlet(VerbsCommunications.Send, "HPEiLORemoteSupportDataCollectionInfo", ConfirmImpact = ConfirmImpact.None,RemotingCapability = RemotingCapability.None, SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false)]
    [Product(Company= "DRARORO",Device="iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class SendHPEiLORemoteSupportDataCollectionInfo : CmdletBase
    {
        private Response.Connection[] m_Connection;
        // Connection is mandatory and takes position 0. It can come from the pipeline by value or
        // by property name. An empty array, a null array or a null element fails validation.
        [Parameter(Mandatory= true, Position= 0, ValueFromPipeline=true,ValueFromPipelineByPropertyName=true,ValueFromRemainingArguments=false)][ParameterCustom(ParameterArrayHandler= ParameterArrayHandler.Replicate)][ValidateNotNullOrEmpty()][ValueExtensibilityType(ExtensibilityType.None)]
        public Response.Connection[] Connection
        {
            get { return m_Connection;}
            set { m_Connection = value;}
        }

        private string[] m_MessageID;
        // MessageID is named-only and optional at binding, but it is required later for RIBCL
        // connections.
        [Parameter(Mandatory= false, Position= Int32.MinValue, ValueFromPipeline=false,ValueFromPipelineByPropertyName=true,ValueFromRemainingArguments=false)][ParameterCustom(ParameterArrayHandler= ParameterArrayHandler.Replicate)][ValidateNotNullOrEmpty()][ValueExtensibilityType(ExtensibilityType.None)]
        public string[] MessageID
        {
            get { return m_MessageID;}
            set { m_MessageID = value;}
        }

        private int[] m_Days;
        // Every Days element must lie in 1..7, so a value of 0 is refused at binding. Unlike the
        // other Send cmdlet with the same parameter, this one never requires Days for RIBCL.
        [Parameter(Mandatory= false, Position= Int32.MinValue, ValueFromPipeline=false,ValueFromPipelineByPropertyName=true,ValueFromRemainingArguments=false)][ParameterCustom(ParameterArrayHandler= ParameterArrayHandler.Replicate)][ValueExtensibilityType(ExtensibilityType.None)][ValidateNotNullOrEmpty()][ValidateRange(1, 7)]
        public int[] Days
        {
            get { return m_Days;}
            set { m_Days = value;}
        }

        // OutputType defaults to "Object" and is matched against the set without regard to case,
        // so "RAWRESPONSE" is accepted.
        private string m_OutputType = "Object";
        /// <summary>
        /// To specify the type of ouput
        /// </summary>
        [Parameter(Mandatory = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty()]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }


        // This field is assigned in BeginCommand and read in EndCommand; it is null before
        // BeginCommand runs.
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
            // `as` yields null instead of throwing when the value under the Connection key is not
            // a Connection.
            Response.Connection iLOConnection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Response.Connection;
            try
            {
                ErrorHandler.LogMessage(iLOConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, "");

                #region Pre Execution
                // Pre Execution Handler
                // Select-Case the Communication Protocol Type
                CommunicationProtocolType connectionType = iLOConnection.ConnectionType;
                // Only RIBCL triggers checks; other protocol types reach the success return
                // without any parameter test.
                switch (connectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        {
                            ErrorHandler.LogMessage(iLOConnection.ConnectedVia, methodName, "Validating mandatory parameters for RIBCL communication.", Logger.Level.INFO, cmdletRecord, false, "");

                            #region RIBCL
                            // Mandatory parameter validation
                            if (!cmdletRecord.Parameters.ContainsKey(CmdletParameter.RemoteSupport.MessageID.ToString()))
                                throw new Exception(string.Format(ResourceStringHandler.GetString("MSG_PARAMETER_MISSING"), CmdletParameter.RemoteSupport.MessageID.ToString()));
                            #endregion
                        }
                        // A RIBCL record with MessageID passes even without Days, since only
                        // MessageID's presence is checked.
                        break;
                }
                // End of Pre Execution Handler
                #endregion
                ErrorHandler.LogMessage(iLOConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false, "");
                // On success the cmdlet returns true together with the same record it was given.
                return new Tuple<Boolean, Object>(true, cmdletRecord);
            }
            catch (Exception ex)
            {
                // The plain Exception thrown for a missing MessageID is caught here as well. It is
                // logged at ERROR level with its message, inner exception and stack trace, then
                // replaced by the exception that ErrorHandler.GetException builds from
                // ConnectedVia and the message text.
                string message = string.Format("{0}" + "ExceptionMessage:{1}." + "{0}InnerException:{2}." + "{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(iLOConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR , cmdletRecord, false, message);
                throw ErrorHandler.GetException(iLOConnection.ConnectedVia, ex.Message);
            }
        }

        #region Post Execution
        // EndCommand resets the protocol state through the manager that BeginCommand created.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Post Execution Handler
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion
    }
}
