/*
 * Declares a PowerShell cmdlet that takes target connections and remote support web proxy
 * settings: a server, a port, and proxy credentials given either as separate username and password
 * strings or as a PSCredential. The two credential forms sit in separate parameter sets, so
 * binding refuses a mix of them, and UsernamePasswordSet is used when the arguments do not decide.
 * ValidateCmdletRecord runs per record. When a credential was bound, it copies the credential's
 * username and password into the record's username and password entries, so the record carries
 * those keys whichever form was used. BeginCommand sets the security protocol through a
 * SecurityProtocolManager that EndCommand later resets.
 */
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Management.Automation;
using System.Reflection;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Sets the remote support web proxy of the specified host network connection
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet("Set", "HPEiLORemoteSupportSetting", DefaultParameterSetName = "UsernamePasswordSet", ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false, SupportsPaging = false, RemotingCapability = RemotingCapability.None, SupportsTransactions = false)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class SetHPEiLORemoteSupportSetting : CmdletBase
    {
        #region Input Params
        private Response.Connection[] m_Connection;
        private string[] m_WebProxyServer;
        // UInt32 rejects negatives at conversion; the property's range further limits each port to
        // 1 through 65535.
        private UInt32[] m_WebProxyPort;
        // Set only when the caller binds WebProxyUsername; in the credential set,
        // ValidateCmdletRecord writes the record entry, not this field.
        private string[] m_WebProxyUsername;
        private string[] m_WebProxyPassword;
        // Bound only in CredentialSet; ValidateCmdletRecord reads the bound credential from the
        // record, not from this field.
        private PSCredential[] m_WebProxyCredential;
        // Stays Object unless OutputType is bound.
        string m_OutputType = "Object";

        // Mandatory and at position 0, so connections can be given unnamed or arrive through the
        // pipeline, directly or by property name.
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Server and port name no parameter set, so they bind in either credential set; both are
        // optional.
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] WebProxyServer
        {
            get { return m_WebProxyServer; }
            set { m_WebProxyServer = value; }
        }

        // ValidateRange checks every element: port 0 or 65536 fails binding, while 1 and 65535
        // pass.
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateRange(1, 65535)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public UInt32[] WebProxyPort
        {
            get { return m_WebProxyPort; }
            set { m_WebProxyPort = value; }
        }

        // Belongs only to UsernamePasswordSet, so it cannot be combined with WebProxyCredential;
        // neither it nor the password is mandatory, so a call may give one, both or neither.
        [Parameter(Mandatory = false, ParameterSetName = "UsernamePasswordSet", ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterSetName = "UsernamePasswordSet", OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] WebProxyUsername
        {
            get { return m_WebProxyUsername; }
            set { m_WebProxyUsername = value; }
        }

        // Same set as WebProxyUsername and also optional, so it can be bound without a username.
        [Parameter(Mandatory = false, ParameterSetName = "UsernamePasswordSet", ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterSetName = "UsernamePasswordSet", OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] WebProxyPassword
        {
            get { return m_WebProxyPassword; }
            set { m_WebProxyPassword = value; }
        }

        // The only member of CredentialSet; naming it selects that set and excludes the username
        // and password parameters.
        [Parameter(Mandatory = false, ParameterSetName = "CredentialSet", ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterSetName = "CredentialSet", OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public PSCredential[] WebProxyCredential
        {
            get { return m_WebProxyCredential; }
            set { m_WebProxyCredential = value; }
        }

        // A single value for the invocation through the CmdletGlobal handler, limited to three
        // output names with case ignored.
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        #endregion
        // Assigned in BeginCommand and used again in EndCommand.
        private Common.SecurityProtocolManager securityProtocolMgr;

        /// <summary>
        /// This method will be called before process command.
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // A new manager for each invocation; the reset in EndCommand goes through this
            // instance.
            securityProtocolMgr = new Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// This method will used to validate cmdlet parameter.
        /// </summary>
        /// <param name="cmdletrecord"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1031:Modify 'ValidateCmdletRecord' to catch a more specific exception type.")]
        override protected Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletrecord)
        {
            // Reflection yields ValidateCmdletRecord here, which becomes the method label in each
            // log entry.
            string methodName = MethodInfo.GetCurrentMethod().Name;
            // The as cast yields null when the key is absent or holds another type; ConnectedVia
            // is read from it in the log calls and in the catch block, so a connection must be
            // present.
            Connection connection = cmdletrecord.Parameters[Common.CommonInputParameter.Connection.ToString()] as Connection;
            try
            {
                // Logs Begin at INFO; paired with the End entry below, a missing End shows the
                // method stopped partway.
                Common.ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Framework.Logging.Logger.Level.INFO, cmdletrecord, isSubCommandExists: false);
                Common.ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Getting username and password if credential object is given.", Framework.Logging.Logger.Level.INFO, cmdletrecord, isSubCommandExists: false);

                // Only a bound credential triggers the copy; in UsernamePasswordSet the record
                // stays as bound.
                if (cmdletrecord.Parameters.ContainsKey(CmdletParameter.RemoteSupportSetting.WebProxyCredential.ToString()))
                {
                    // The cast needs a single PSCredential under this key; any other type throws
                    // InvalidCastException and lands in the catch block.
                    Tuple<string, string> usernamePassword = Common.Utility.RetrieveUsernamePassword((PSCredential)cmdletrecord.Parameters[CmdletParameter.RemoteSupportSetting.WebProxyCredential.ToString()]);
                    // Item1 becomes the username and Item2 the password, overwriting any entries
                    // under those keys; the credential entry itself stays in the record.
                    cmdletrecord.Parameters[CmdletParameter.RemoteSupportSetting.WebProxyUsername.ToString()] = usernamePassword.Item1;
                    cmdletrecord.Parameters[CmdletParameter.RemoteSupportSetting.WebProxyPassword.ToString()] = usernamePassword.Item2;
                }

                Common.ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Framework.Logging.Logger.Level.INFO, cmdletrecord, isSubCommandExists: false);

                // True with no payload reports the record as valid.
                return new Tuple<bool, object>(true, null);
            }
            catch (Exception ex)
            {
                // For a message Timeout with no inner exception this gives a newline,
                // ExceptionMessage:Timeout., a newline, InnerException:. since a null inner
                // exception formats as empty, a newline, then StackTrace: and the trace.
                string strErrorMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", System.Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                // Logged at ERROR with empty method and step text; the detail travels in
                // errorMessage.
                Common.ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Framework.Logging.Logger.Level.ERROR, cmdletrecord, isSubCommandExists: false, errorMessage: strErrorMessage);
                // The caller receives the exception built by GetException from ConnectedVia and
                // the bare message, so the inner exception and stack trace are kept only in the
                // log entry above.
                throw Common.ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// This method will be called after process command.
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Resets through the instance created in BeginCommand.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
