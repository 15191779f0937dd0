/*
 * Declares the Set-HPEiLOAlertMailSetting PowerShell cmdlet. PowerShell binds iLO connections and
 * per-target alert mail values (address, enabled flag, sender domain, SMTP port and server) along
 * with an output type and a force switch. The CmdletBase framework hands each resulting
 * CmdletRecord to ValidateCmdletRecord. That method checks that the email, sender domain, port and
 * server entries exist in the record's Parameters, logs Begin and End, and turns any failure into
 * an ERROR log plus a rethrown framework exception. BeginCommand sets the security protocol
 * through a shared SecurityProtocolManager that EndCommand later resets, so BeginCommand must run
 * first.
 */
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using System.Text;


namespace DRARORO.iLO.Cmdlet
{
    #region Cmdlet Definition

    /// <summary>
    /// SupportsShouldProcess is false, so no -WhatIf or -Confirm parameters are added. Connection
    /// is the framework's target identifier.
    /// </summary>
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Cmdlet(VerbsCommon.Set, "HPEiLOAlertMailSetting", SupportsShouldProcess = false, ConfirmImpact = ConfirmImpact.None)]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class SetHPEiLOAlertMailSetting : CmdletBase
    {

        #endregion Cmdlet Definition

        #region Declaration

        // Null until BeginCommand assigns it; EndCommand depends on that assignment.
        SecurityProtocolManager securityProtocolMgr;

        #endregion Declaration

        #region Cmdlet Parameters

        DRARORO.iLO.Response.Connection[] m_Connection;
        string[]      m_AlertMailEmail;
        string[]      m_AlertMailEnabled;
        string[]      m_AlertMailSenderDomain;
        // Initialised to a one-element array holding the standard SMTP port 25, so that value
        // stays in place when -AlertMailSMTPPort is not given.
        uint[]        m_AlertMailSMTPPort = { 25 };
        string[]      m_AlertMailSMTPServer;
        bool          m_Force;

        /// <summary>
        /// The ILO Connection object
        /// </summary>
     
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public DRARORO.iLO.Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        /// <summary>
        /// The AlertMailEmail
        /// </summary>
    
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] AlertMailEmail
        {
            get { return m_AlertMailEmail; }
            set { m_AlertMailEmail = value; }
        }

        /// <summary>
        /// is Alert Mail Enabled
        /// </summary>

        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] AlertMailEnabled
        {
            // ValidateSet accepts only Yes or No in any casing. ValidateCmdletRecord does not
            // require this key to be present in the record.
            get { return m_AlertMailEnabled; }
            set { m_AlertMailEnabled = value; }
        }


        /// <summary>
        /// The AlertMailSenderDomain
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] AlertMailSenderDomain
        {
            get { return m_AlertMailSenderDomain; }
            set { m_AlertMailSenderDomain = value; }
        }

        /// <summary>
        /// Alert Mail SMTP Port
        /// </summary>
     
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public uint[] AlertMailSMTPPort
        {
            // This is the only alert mail parameter that is not mandatory and has no
            // ValidateNotNullOrEmpty. The uint element type makes PowerShell reject a negative
            // value such as -1 at binding, but 0 or any value up to uint.MaxValue is accepted.
            get { return m_AlertMailSMTPPort; }
            set { m_AlertMailSMTPPort = value; }
        }

        /// <summary>
        /// Alert Mail SMTP Server
        /// </summary>
     
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] AlertMailSMTPServer
        {
            // Mandatory and validated not null or empty per element, like the email and sender
            // domain values.
            get { return m_AlertMailSMTPServer; }
            set { m_AlertMailSMTPServer = value; }
        }

        // Default output type. Supplied values are limited to Object, RawRequest or RawResponse,
        // in any casing.
        private string m_OutputType = "Object";

        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }


        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }
        #endregion Cmdlet Parameters

        #region Cmdlet Outputs

        #endregion Cmdlet Outputs

        // Creates a new manager on each invocation and sets the protocol before any record is
        // processed.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
            
        }

        /// <summary>
        /// It is being used to validate the given Cmdlet Record
        /// </summary>
        /// <param name="cmdletRecord"></param>
        /// <returns></returns>
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            // GetCurrentMethod returns this method, so actionName is "ValidateCmdletRecord" and
            // tags the Begin and End log entries.
            string actionName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // Looks up the record's Connection entry by the enum name. The "as" cast yields null
            // instead of throwing when the value is of another type.
            DRARORO.iLO.Response.Connection con = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as DRARORO.iLO.Response.Connection;
            try
            {
                ErrorHandler.LogMessage(con.ConnectedVia, actionName, "Begin", Logger.Level.INFO, cmdletRecord, false, "");
                // All four keys must be present; AlertMailEnabled is not part of this check.
                if (!cmdletRecord.Parameters.ContainsKey(CmdletParameter.AlertmailSetting.AlertMailEmail.ToString())
                    || !cmdletRecord.Parameters.ContainsKey(CmdletParameter.AlertmailSetting.AlertMailSenderDomain.ToString())
                    || !cmdletRecord.Parameters.ContainsKey(CmdletParameter.AlertmailSetting.AlertMailSMTPPort.ToString())
                    || !cmdletRecord.Parameters.ContainsKey(CmdletParameter.AlertmailSetting.AlertMailSMTPServer.ToString()))
                {

                    // Enum ToString gives member names, so the text is "AlertMailEmail,
                    // AlertMailSenderDomain, AlertMailSMTPPort, AlertMailSMTPServer". All four
                    // names are listed whichever of them is missing.
                    string Paramaters = string.Join(", ", new string[] { CmdletParameter.AlertmailSetting.AlertMailEmail.ToString(), CmdletParameter.AlertmailSetting.AlertMailSenderDomain.ToString(), CmdletParameter.AlertmailSetting.AlertMailSMTPPort.ToString(), CmdletParameter.AlertmailSetting.AlertMailSMTPServer.ToString() });
                    // The thrown exception is caught by the catch block below, so a missing
                    // parameter is also logged at ERROR and rethrown there.
                    throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_MISSING_PARAMETER"), Paramaters));

                }

                ErrorHandler.LogMessage(con.ConnectedVia, actionName, "End", Logger.Level.INFO, cmdletRecord, false, "");
                // True with a null payload tells the framework the record passed validation.
                return new Tuple<bool, object>(true, null);
            }
            catch (Exception ex)
            {
                // Packs the message, inner exception and stack trace into one text block, each
                // field on its own line, for the error log.
                var exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(con.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                // Throws a new framework exception carrying only ex.Message tied to the
                // connection. The stack trace survives only in the log entry written above.
                throw ErrorHandler.GetException(con.ConnectedVia, ex.Message);
            }
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Resets the protocol through the instance from BeginCommand. This call throws
            // NullReferenceException if that field was never set.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
