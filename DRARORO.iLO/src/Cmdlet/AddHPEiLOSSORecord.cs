/*
 * Declares a PowerShell cmdlet that takes an SSO input type and value for each connection and, in
 * its ValidateCmdletRecord override, moves the value into the record key that matches its type.
 * That method reads the parameters of one CmdletRecord and wraps a bare direct-import certificate
 * in PEM BEGIN/END lines. It then copies the value to ValueFromDirectImport, ValueFromDNSName or
 * ValueFromNetwork and returns the updated record with a true flag. BeginCommand and EndCommand
 * set and later restore the process security protocol through one SecurityProtocolManager, and the
 * parameter properties are plain accessors checked by PowerShell attributes.
 */
using System;
using System.Management.Automation;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using DRARORO.Framework.Core;
using System.Linq;

namespace DRARORO.iLO.Cmdlet
{
    [Cmdlet(VerbsCommon.Add, "HPEiLOSSORecord", ConfirmImpact = ConfirmImpact.None)]
    [CmdletCustom(
        MultiThreadSupport = true,
        TargetIdentifier = new String[] { "Connection" }
        )]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class AddHPEiLOSSORecord: CmdletBase
    {
        #region Overridden methods
        // Assigns the manager that EndCommand later uses to reset the protocol.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            this.securityProtocolMgr = new SecurityProtocolManager();
            this.securityProtocolMgr.SetSecurityProctocol();
        }
        
        // Changes the record in place and returns that same instance as the Tuple's Object, with
        // one extra key added; SSOInputValue stays in the dictionary, wrapped in the case of a
        // direct import.
        protected override Tuple<Boolean, Object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            String strMethodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // Read before the try block because the catch handler also logs and builds its
            // exception through this connection's ConnectedVia.
            Response.Connection connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Response.Connection;
            
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, strMethodName, "Begin", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false);
                ErrorHandler.LogMessage(connection.ConnectedVia, strMethodName, "Validating SSO Input type.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false);

                // The input type is compared with the names from CmdletParameter.SSORecord while
                // ignoring case, so "directimportcertificate" also selects this branch.
                if (String.Equals(cmdletRecord.Parameters[CmdletParameter.SSORecord.SSOInputType.ToString()].ToString(), CmdletParameter.SSORecord.DirectImportCertificate.ToString(), StringComparison.InvariantCultureIgnoreCase))
                {
                    // Contains is ordinal and case-sensitive, so lower-case markers do not count;
                    // the value is wrapped unless both marker texts are already present.
                    if (!cmdletRecord.Parameters[CmdletParameter.SSORecord.SSOInputValue.ToString()].ToString().Contains("BEGIN CERTIFICATE") ||
                        !cmdletRecord.Parameters[CmdletParameter.SSORecord.SSOInputValue.ToString()].ToString().Contains("END CERTIFICATE"))
                    {
                        // Puts CRLF-separated PEM lines around the value, so "ABC" becomes CRLF,
                        // "-----BEGIN CERTIFICATE-----", CRLF, "ABC", CRLF, "-----END
                        // CERTIFICATE-----", CRLF, and the result replaces SSOInputValue itself.
                        cmdletRecord.Parameters[CmdletParameter.SSORecord.SSOInputValue.ToString()] = "\r\n" + "-----BEGIN CERTIFICATE-----" + "\r\n" + cmdletRecord.Parameters[CmdletParameter.SSORecord.SSOInputValue.ToString()].ToString() + "\r\n" + "-----END CERTIFICATE-----" + "\r\n";
                    }

                    // Copies the value after any wrapping, so ValueFromDirectImport always holds
                    // text that contains both markers.
                    cmdletRecord.Parameters[CmdletParameter.SSORecord.ValueFromDirectImport.ToString()] = cmdletRecord.Parameters[CmdletParameter.SSORecord.SSOInputValue.ToString()].ToString();
                }
                else if (String.Equals(cmdletRecord.Parameters[CmdletParameter.SSORecord.SSOInputType.ToString()].ToString(), CmdletParameter.SSORecord.ImportFromDNSName.ToString(), StringComparison.InvariantCultureIgnoreCase))
                {
                    // A DNS name is copied unchanged.
                    cmdletRecord.Parameters[CmdletParameter.SSORecord.ValueFromDNSName.ToString()] = cmdletRecord.Parameters[CmdletParameter.SSORecord.SSOInputValue.ToString()].ToString();
                }
                else
                {
                    // Any other input type lands here; with the ValidateSet on SSOInputType, that
                    // leaves only ImportFromNetwork.
                    cmdletRecord.Parameters[CmdletParameter.SSORecord.ValueFromNetwork.ToString()] = cmdletRecord.Parameters[CmdletParameter.SSORecord.SSOInputValue.ToString()].ToString();
                }

                ErrorHandler.LogMessage(connection.ConnectedVia, strMethodName, "End", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false);
                // The true flag marks the record as valid; this method has no path that returns
                // false, and failures throw from the catch block instead.
                return new Tuple<Boolean, Object>(true, cmdletRecord);
            }
            catch (Exception ex)
            {
                // Builds a multi-line text with the message, the inner exception and the stack
                // trace, each starting on a new line through Environment.NewLine, for the error
                // log.
                String strStackTrace = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", System.Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, String.Empty, String.Empty, DRARORO.Framework.Logging.Logger.Level.ERROR, cmdletRecord, false, strStackTrace);
                // Rethrows as the exception ErrorHandler builds from the connection and message;
                // the full trace is kept only in the log entry above.
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        // Restores the protocol changed in BeginCommand.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            this.securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion

        #region Parameters

        [Parameter(Mandatory = (true), Position = 0, ValueFromPipelineByPropertyName = (true), ValueFromPipeline = (true))]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public iLO.Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        
        // Limited to the three input types, matched without regard to case; ValidateCmdletRecord
        // branches on this value.
        [Parameter(Mandatory = (true), ValueFromPipelineByPropertyName = (true), ValueFromPipeline = (false))]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        [ValidateSet("DirectImportCertificate", "ImportFromNetwork", "ImportFromDNSName", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String[] SSOInputType
        {
            get { return m_SSOInputType; }
            set { m_SSOInputType = value; }
        }
        
        // Holds the value for whichever SSOInputType is chosen; for a direct import it may be a
        // bare certificate body without PEM markers.
        [Parameter(Mandatory = (true), ValueFromPipelineByPropertyName = (true), ValueFromPipeline = (false))]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String[] SSOInputValue
        {
            get { return m_SSOInputValue; }
            set { m_SSOInputValue = value; }
        }
        
        // A single value for the invocation, tagged CmdletGlobal, that defaults to Object through
        // its field.
        [Parameter(Mandatory = (false), ValueFromPipelineByPropertyName = (false), ValueFromPipeline = (false))]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateNotNullOrEmpty()]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        [Parameter(Mandatory = (false), ValueFromPipelineByPropertyName = (false), ValueFromPipeline = (false))]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }

        #endregion

        #region Members

        private iLO.Response.Connection[] m_Connection;
        private String[] m_SSOInputType;
        private String[] m_SSOInputValue;
        private String m_OutputType = "Object";
        private Boolean m_Force;
        // Set in BeginCommand and used in EndCommand.
        private SecurityProtocolManager securityProtocolMgr;

        #endregion
    }
}
