using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Reflection;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// The Register-HPEiLORemoteSupportSetting cmdlet registers a DRARORO iLO management
    /// with DRARORO Insight Remote Support.
    /// The InterfaceType parameter is mandatory.
    /// With DirectConnect, the Passport user ID, Passport password, web proxy server and web proxy port
    /// are given either all together or not at all.
    /// With CentralConnect, the destination URL and destination port are given together.
    /// Some devices and operating environments may not support this command.
    /// </summary>
    ///
    [Cmdlet("Register", "HPEiLORemoteSupportSetting",
        DefaultParameterSetName = "UsernamePasswordSet", ConfirmImpact = ConfirmImpact.None), Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true,
        TargetIdentifier = new string[] { "Connection" })]
    public class RegisterHPEiLORemoteSupportSetting : CmdletBase
    {
        #region Parameters

        private Connection[] m_Connection;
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
        public Response.Connection[] Connection { get => m_Connection; set => m_Connection = value; }
        private string[] m_InterfaceType;
        /// <summary>
        /// Specifies to either connect directly to Insight Remote Support central connect through the web proxy or CMS. Allowed values are DirectConnect or CentralConnect.
        /// </summary>
        ///
        [Parameter(Mandatory = true,
            ValueFromPipeline = false, ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,
            ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateSet(new string[] {"DirectConnect", "CentralConnect"}, IgnoreCase = true)]
        [ValidateNotNullOrEmpty()]
        public string[] InterfaceType { get => m_InterfaceType; set => m_InterfaceType = value; }
        private string[] m_DRAROROPassportUserID;
        /// <summary>
        /// DRARORO Passport user ID used to verify the serial number of the device during the registration process.
        /// </summary>
        ///
        [Parameter(ParameterSetName = "UsernamePasswordSet", Mandatory = false,
            ValueFromPipeline = false, ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterSetName = "UsernamePasswordSet", OverrideForce = false,
            ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        public string[] DRAROROPassportUserID { get => m_DRAROROPassportUserID; set => m_DRAROROPassportUserID = value; }
        private string[] m_DRAROROPassportPassword;
        /// <summary>
        /// DRARORO Passport password used together with the DRARORO Passport user ID.
        /// </summary>
        ///
        [Parameter(ParameterSetName = "UsernamePasswordSet", Mandatory = false,
            ValueFromPipeline = false, ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterSetName = "UsernamePasswordSet", OverrideForce = false,
            ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        public string[] DRAROROPassportPassword { get => m_DRAROROPassportPassword; set => m_DRAROROPassportPassword = value; }
        private PSCredential[] m_DRAROROPassportCredential;
        /// <summary>
        /// When using the Credential Set of Parameters, Credential is a Powershell PSCredential object as defined by Get-Credential
        /// </summary>
        ///
        [Parameter(ParameterSetName = "CredentialSet", Mandatory = false,
            ValueFromPipeline = false, ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterSetName = "CredentialSet", OverrideForce = false,
            ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        public PSCredential[] DRAROROPassportCredential { get => m_DRAROROPassportCredential; set => m_DRAROROPassportCredential = value; }
        private string[] m_WebProxyServer;
        /// <summary>
        /// IP address or Fully Qualified Domain Name (FQDN) that points to the Proxy server. The type of this parameter is a string.
        /// </summary>
        ///
        [Parameter(Mandatory = false,
            ValueFromPipeline = false, ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,
            ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        public string[] WebProxyServer { get => m_WebProxyServer; set => m_WebProxyServer = value; }
        // The range 1 to 65535 covers the valid TCP port numbers, with 0 excluded; the same bounds
        // apply to DestinationPort.
        private uint[] m_WebProxyPort;
        /// <summary>
        /// Proxy Server Port that is being used. Used in conjunction with the WebProxyServer. The type of this parameter is a unsigned integer (UINT).
        /// </summary>
        ///
        [Parameter(Mandatory = false,
            ValueFromPipeline = false, ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [ValidateRange(1, 65535)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,
            ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        public uint[] WebProxyPort { get => m_WebProxyPort; set => m_WebProxyPort = value; }
        private string[] m_WebProxyUsername;
        /// <summary>
        /// Proxy user name is the username for the account that is used to log into the web proxy.Used in conjunction with the WebProxyServer.
        /// The type of this parameter is a string.
        /// </summary>
        ///
        [Parameter(ParameterSetName = "UsernamePasswordSet", Mandatory = false,
            ValueFromPipeline = false, ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterSetName = "UsernamePasswordSet", OverrideForce = false,
            ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        public string[] WebProxyUsername { get => m_WebProxyUsername; set => m_WebProxyUsername = value; }
        private string[] m_WebProxyPassword;
        /// <summary>
        /// Proxy password is the password for the username used to log into the proxy. Used in conjunction with WebProxyServer.
        ///
        /// The type of this parameter is a string.
        /// </summary>
        ///
        [Parameter(ParameterSetName = "UsernamePasswordSet", Mandatory = false,
            ValueFromPipeline = false, ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterSetName = "UsernamePasswordSet", OverrideForce = false,
            ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        public string[] WebProxyPassword { get => m_WebProxyPassword; set => m_WebProxyPassword = value; }
        private PSCredential[] m_WebProxyCredential;
        /// <summary>
        /// When using the Credential Set of Parameters, Credential is a Powershell PSCredential object as defined by Get-Credential
        /// </summary>
        ///
        [Parameter(ParameterSetName = "CredentialSet", Mandatory = false,
            ValueFromPipeline = false, ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterSetName = "CredentialSet", OverrideForce = false,
            ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        public PSCredential[] WebProxyCredential { get => m_WebProxyCredential; set => m_WebProxyCredential = value; }
        private string[] m_DestinationURL;
        /// <summary>
        /// IP address or Fully Qualified Domain Name (FQDN) of the Insight Remote Support Hosting Device. The type of this parameter is a string.
        /// </summary>
        ///
        [Parameter(Mandatory = false,
            ValueFromPipeline = false, ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,
            ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        public string[] DestinationURL { get => m_DestinationURL; set => m_DestinationURL = value; }
        private uint[] m_DestinationPort;
        /// <summary>
        /// Destination Insight Remote Support Hosting Device Port that is being used. Used in conjunction with the DestinationURL. The type of this parameter is a unsigned integer (UINT).
        /// </summary>
        ///
        [Parameter(Mandatory = false,
            ValueFromPipeline = false, ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [ValidateRange(1, 65535)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false,
            ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        public uint[] DestinationPort { get => m_DestinationPort; set => m_DestinationPort = value; }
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

        private SecurityProtocolManager securityProtocolMgr;

        #endregion Variables

        #region Command Processing Methods

        /// <summary>
        /// This method is the cmdlets first level of execution.
        /// It perform all action which should happen before the command processes any/all records.
        /// </summary>
        ///
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The protocol change applies to the whole command run and is undone in EndCommand.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// This method is the cmdlets fourth level of execution.
        /// It perform all action which should be performed before building the data processing code package for this specific command against a specific recrod in the queue.
        /// </summary>
        ///
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            bool returnValue = true;

            string strMethodName = MethodBase.GetCurrentMethod().Name;

            // The connection is read outside the try block, so the catch handler can use
            // ConnectedVia. A null connection would still throw a NullReferenceException on the
            // first log call.
            Connection connection = cmdletRecord.Parameters[iLO.Common.CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;

            try
            {
                Common.ErrorHandler.LogMessage(connection.ConnectedVia, strMethodName, "Begin", Logger.Level.INFO, cmdletRecord);

                // ToString is used on the stored value; InterfaceType is mandatory and replicated,
                // so each record holds one value from the allowed set.
                string ifaceType = cmdletRecord.Parameters[iLO.Common.CmdletParameter.RemoteSupportSetting.InterfaceType.ToString()].ToString();
                Common.ErrorHandler.LogMessage(connection.ConnectedVia, strMethodName, "Getting username and password if credential object is passed.", Logger.Level.INFO, cmdletRecord);

                // Matching ignores case, as ValidateSet does, so an InterfaceType such as
                // "directconnect" reaches the same pairing checks.
                switch (ifaceType.ToLowerInvariant())
                {
                    case "directconnect":
                        // A PSCredential is split into plain user name and password entries so
                        // that the later checks and the request building see the same keys
                        // whichever parameter set was used. The indexer overwrites any existing
                        // entry instead of throwing.
                        if (cmdletRecord.Parameters.ContainsKey(iLO.Common.CmdletParameter.RemoteSupportSetting.DRAROROPassportCredential.ToString()))
                        {
                            Tuple<string, string> passport = Utility.RetrieveUsernamePassword((PSCredential)cmdletRecord.Parameters[iLO.Common.CmdletParameter.RemoteSupportSetting.DRAROROPassportCredential.ToString()]);
                            cmdletRecord.Parameters[iLO.Common.CmdletParameter.RemoteSupportSetting.DRAROROPassportUserID.ToString()] = passport.Item1;
                            cmdletRecord.Parameters[iLO.Common.CmdletParameter.RemoteSupportSetting.DRAROROPassportPassword.ToString()] = passport.Item2;
                        }

                        // This step must come before the proxy pair check below; otherwise a
                        // WebProxyCredential alone would leave neither key in place, and a
                        // credential object could never satisfy that check.
                        if (cmdletRecord.Parameters.ContainsKey(iLO.Common.CmdletParameter.RemoteSupportSetting.WebProxyCredential.ToString()))
                        {
                            Tuple<string, string> proxy = Utility.RetrieveUsernamePassword((PSCredential)cmdletRecord.Parameters[iLO.Common.CmdletParameter.RemoteSupportSetting.WebProxyCredential.ToString()]);
                            cmdletRecord.Parameters[iLO.Common.CmdletParameter.RemoteSupportSetting.WebProxyUsername.ToString()] = proxy.Item1;
                            cmdletRecord.Parameters[iLO.Common.CmdletParameter.RemoteSupportSetting.WebProxyPassword.ToString()] = proxy.Item2;
                        }

                        // The proxy user name and password must be given together. Giving neither
                        // is allowed, and giving only one throws with both names in the message.
                        if (cmdletRecord.Parameters.ContainsKey(iLO.Common.CmdletParameter.RemoteSupportSetting.WebProxyPassword.ToString())
                            || cmdletRecord.Parameters.ContainsKey(iLO.Common.CmdletParameter.RemoteSupportSetting.WebProxyUsername.ToString()))
                        {
                            if (!cmdletRecord.Parameters.ContainsKey(iLO.Common.CmdletParameter.RemoteSupportSetting.WebProxyPassword.ToString())
                                || !cmdletRecord.Parameters.ContainsKey(iLO.Common.CmdletParameter.RemoteSupportSetting.WebProxyUsername.ToString()))
                            {
                                string tempstr = string.Join(", ", iLO.Common.CmdletParameter.RemoteSupportSetting.WebProxyUsername.ToString(), iLO.Common.CmdletParameter.RemoteSupportSetting.WebProxyPassword.ToString());
                                throw Common.ErrorHandler.GetException(string.Format(Common.ResourceStringHandler.GetString("MSG_MISSING_PARAMETER"), tempstr));
                            }
                        }

                        // The double negation means a record passes only when none of user ID,
                        // password, proxy server and proxy port are present, or when all four are.
                        // For example, giving only WebProxyServer and WebProxyPort fails, and the
                        // error message lists all four names. This check runs after the credential
                        // objects have been expanded, so a Passport credential counts as a user ID
                        // and password here.
                        if (!(!cmdletRecord.Parameters.ContainsKey(iLO.Common.CmdletParameter.RemoteSupportSetting.DRAROROPassportUserID.ToString())
                                && !cmdletRecord.Parameters.ContainsKey(iLO.Common.CmdletParameter.RemoteSupportSetting.DRAROROPassportPassword.ToString())
                                && !cmdletRecord.Parameters.ContainsKey(iLO.Common.CmdletParameter.RemoteSupportSetting.WebProxyServer.ToString())
                                && !cmdletRecord.Parameters.ContainsKey(iLO.Common.CmdletParameter.RemoteSupportSetting.WebProxyPort.ToString())
                                || (cmdletRecord.Parameters.ContainsKey(iLO.Common.CmdletParameter.RemoteSupportSetting.DRAROROPassportUserID.ToString())
                                && cmdletRecord.Parameters.ContainsKey(iLO.Common.CmdletParameter.RemoteSupportSetting.DRAROROPassportPassword.ToString())
                                && cmdletRecord.Parameters.ContainsKey(iLO.Common.CmdletParameter.RemoteSupportSetting.WebProxyServer.ToString())
                                && cmdletRecord.Parameters.ContainsKey(iLO.Common.CmdletParameter.RemoteSupportSetting.WebProxyPort.ToString()))))
                        {
                            string tempstr = string.Join(", ", iLO.Common.CmdletParameter.RemoteSupportSetting.DRAROROPassportUserID.ToString(), iLO.Common.CmdletParameter.RemoteSupportSetting.DRAROROPassportPassword.ToString(), iLO.Common.CmdletParameter.RemoteSupportSetting.WebProxyServer.ToString(), iLO.Common.CmdletParameter.RemoteSupportSetting.WebProxyPort.ToString());
                            throw Common.ErrorHandler.GetException(string.Format(Common.ResourceStringHandler.GetString("MSG_MISSING_PARAMETER"), tempstr));
                        }

                        break;

                    case "centralconnect":
                        // DestinationURL and DestinationPort must be given together, or both left
                        // out; giving only one throws with both names listed.
                        if (cmdletRecord.Parameters.ContainsKey(iLO.Common.CmdletParameter.RemoteSupportSetting.DestinationURL.ToString())
                            || cmdletRecord.Parameters.ContainsKey(iLO.Common.CmdletParameter.RemoteSupportSetting.DestinationPort.ToString()))
                        {
                            if (!cmdletRecord.Parameters.ContainsKey(iLO.Common.CmdletParameter.RemoteSupportSetting.DestinationURL.ToString())
                                || !cmdletRecord.Parameters.ContainsKey(iLO.Common.CmdletParameter.RemoteSupportSetting.DestinationPort.ToString()))
                            {
                                string tempstr = string.Join(", ", iLO.Common.CmdletParameter.RemoteSupportSetting.DestinationURL.ToString(), iLO.Common.CmdletParameter.RemoteSupportSetting.DestinationPort.ToString());
                                throw Common.ErrorHandler.GetException(string.Format(Common.ResourceStringHandler.GetString("MSG_MISSING_PARAMETER"), tempstr));
                            }
                        }

                        break;
                }

                Common.ErrorHandler.LogMessage(connection.ConnectedVia, strMethodName, "End", Logger.Level.INFO, cmdletRecord);
                // Unlike the mount cmdlet, this returns the record itself, which by now holds the
                // expanded credential entries, as the second item.
                return new Tuple<bool, object>(returnValue, cmdletRecord);
            }
            catch (Exception exc)
            {
                // The message, inner exception and stack trace go to the log as a single ERROR
                // entry, each part starting on a new line.
                string exceptionMessage = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, exc.Message, exc.InnerException, exc.StackTrace);
                Common.ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                // Whatever the original exception type, it is rethrown as a new exception carrying
                // only the message and the connection address.
                throw Common.ErrorHandler.GetException(connection.ConnectedVia, exc.Message);
            }
        }

        /// <summary>
        /// This method is the cmdlets sixth and last level of execution.
        /// It perform all action which should be performed after the command processes all records.
        /// </summary>
        ///
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion Command Processing Methods
    }
}
