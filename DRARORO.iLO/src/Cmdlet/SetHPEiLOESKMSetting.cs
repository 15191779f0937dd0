/*
 * Defines a PowerShell cmdlet that takes the key-manager settings to apply over one or more
 * connections: login name and password or a credential, group name, certificate name, a primary
 * server address and port, an optional secondary server, and a Yes/No redundancy flag. The
 * framework base class runs the lifecycle. BeginCommand runs once, then ValidateCmdletRecord runs
 * once per CmdletRecord, then EndCommand runs once. The securityProtocolMgr field carries state
 * across that sequence: BeginCommand creates it and sets the protocol, and EndCommand resets it
 * through the same instance. Validation turns a credential into separate username and password
 * entries, so later stages see the same keys whichever parameter set was used.
 */
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Management.Automation;


/// <summary>
/// Cmdlet to Set HPEiLOESKMSetting Customized settings or custom settings
/// </summary>
namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// The default set is UsernamePasswordSet, so when neither credential style is given PowerShell
    /// resolves to it and prompts for the mandatory ESKMUsername and ESKMPassword.
    /// ConfirmImpact.None, without SupportsShouldProcess, means no -WhatIf or -Confirm parameters
    /// are added.
    /// </summary>
    [Cmdlet(VerbsCommon.Set, "HPEiLOESKMSetting", DefaultParameterSetName = "UsernamePasswordSet", ConfirmImpact = ConfirmImpact.None)]
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    [DRARORO.Framework.Core.CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    public class SetHPEiLOESKMSetting : DRARORO.Framework.Core.CmdletBase
    {
        // Backing arrays for the parameters below, so a value can be supplied for each connection.
        // Each parameter is tagged ParameterArrayHandler.Replicate for the framework's record
        // building.
        private DRARORO.iLO.Response.Connection[] m_Connection;
        private string[] m_ESKMUsername;
        // Holds the password as plain strings in UsernamePasswordSet. In CredentialSet,
        // ValidateCmdletRecord writes the extracted password into the record under this
        // parameter's key instead.
        private string[] m_ESKMPassword;
        // Belongs only to CredentialSet, so it is mutually exclusive with ESKMUsername and
        // ESKMPassword on a single call.
        private PSCredential[] m_ESKMCredential;
        private string[] m_ESKMGroupName;
        // Kept as text rather than bool. ValidateSet restricts it to "Yes" or "No" in any case,
        // and the parameter may be omitted.
        private string[] m_EnableRedundancy;
        private string[] m_ESKMCertName;
        private string[] m_ESKMPrimaryServerAddress;
        // ValidateRange checks every element, so a port of 0 or 70000 is rejected by PowerShell
        // before any record is built.
        private int[] m_ESKMPrimaryServerPort;
        // The secondary address and port are optional, and their ValidateNotNullOrEmpty and
        // ValidateRange checks apply only when a value is supplied.
        private string[] m_ESKMSecondaryServerAddress;
        private int[] m_ESKMSecondaryServerPort;

        /// <summary>
        /// Specifies connection object
        /// </summary>
        [DRARORO.Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [Parameter(ValueFromRemainingArguments = false,
            ValueFromPipelineByPropertyName = true, ValueFromPipeline = true, Position = 0, Mandatory = true)]
        [ValidateNotNullOrEmpty()]
        public DRARORO.iLO.Response.Connection[] Connection { get { return m_Connection; } set { this.m_Connection = value; } }

        /// <summary>
        /// Specifies username to login remote host
        /// </summary>
        [DRARORO.Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterSetName = "UsernamePasswordSet", ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [Parameter(ValueFromRemainingArguments = false, ParameterSetName = "UsernamePasswordSet",
            ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, Mandatory = true)]
        [ValidateNotNullOrEmpty]
        public string[] ESKMUsername { get { return m_ESKMUsername; } set { this.m_ESKMUsername = value; } }


        /// <summary>
        /// Specifies password to login remote host
        /// </summary>
        [DRARORO.Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterSetName = "UsernamePasswordSet", ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [Parameter(ValueFromRemainingArguments = false, ParameterSetName = "UsernamePasswordSet",
            ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, Mandatory = true)]
        [ValidateNotNullOrEmpty]
        public string[] ESKMPassword { get { return m_ESKMPassword; } set { this.m_ESKMPassword = value; } }

        /// <summary>
        /// Specifies credential
        /// </summary>
        [DRARORO.Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterSetName = "CredentialSet", ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [Parameter(ValueFromRemainingArguments = false, ParameterSetName = "CredentialSet",
            ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, Mandatory = true)]
        [ValidateNotNullOrEmpty()]
        public PSCredential[] ESKMCredential { get { return m_ESKMCredential; } set { m_ESKMCredential = value; } }

        /// <summary>
        /// Specifies  the ESKM Group Name parameters
        /// </summary>
        [DRARORO.Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [Parameter(ValueFromRemainingArguments = false,
            ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, Mandatory = true)]
        [ValidateNotNullOrEmpty]
        public string[] ESKMGroupName { get { return m_ESKMGroupName; } set { this.m_ESKMGroupName = value; } }

        /// <summary>
        /// Specifies  the Unlocked for Redundancy parameters.
        /// </summary>
        [DRARORO.Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [Parameter(ValueFromRemainingArguments = false,
            ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, Mandatory = false)]
        [ValidateNotNullOrEmpty]
        public string[] EnableRedundancy { get { return m_EnableRedundancy; } set { this.m_EnableRedundancy = value; } }

        /// <summary>
        /// Specifies  the ESKM Cert Name parameters
        /// </summary>
        [DRARORO.Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [Parameter(ValueFromRemainingArguments = false,
            ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, Mandatory = true)]
        [ValidateNotNullOrEmpty]
        public string[] ESKMCertName { get { return m_ESKMCertName; } set { this.m_ESKMCertName = value; } }


        /// <summary>
        /// Specifies  the ESKM Primary Server Address parameters
        /// </summary>
        [DRARORO.Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [Parameter(ValueFromRemainingArguments = false,
            ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, Mandatory = true)]
        [ValidateNotNullOrEmpty]
        public string[] ESKMPrimaryServerAddress { get { return m_ESKMPrimaryServerAddress; } set { this.m_ESKMPrimaryServerAddress = value; } }


        /// <summary>
        /// Specifies  the ESKM Primary Server Port parameters
        /// </summary>
        [DRARORO.Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [Parameter(ValueFromRemainingArguments = false,
            ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, Mandatory = true)]
        [ValidateNotNullOrEmpty]
        [ValidateRange(1, 65535)]
        public int[] ESKMPrimaryServerPort { get { return m_ESKMPrimaryServerPort; } set { this.m_ESKMPrimaryServerPort = value; } }


        /// <summary>
        /// Specifies  the ESKM Secondary Server Address parameters
        /// </summary>
        [DRARORO.Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [Parameter(ValueFromRemainingArguments = false,
            ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, Mandatory = false)]
        [ValidateNotNullOrEmpty]

        public string[] ESKMSecondaryServerAddress { get { return m_ESKMSecondaryServerAddress; } set { this.m_ESKMSecondaryServerAddress = value; } }

        /// <summary>
        /// Specifies  the ESKM Secondary Server Port parameters
        /// </summary>
        [DRARORO.Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [Parameter(ValueFromRemainingArguments = false,
            ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, Mandatory = false)]
        [ValidateNotNullOrEmpty]
        [ValidateRange(1, 65535)]
        public int[] ESKMSecondaryServerPort { get { return m_ESKMSecondaryServerPort; } set { this.m_ESKMSecondaryServerPort = value; } }

        /// <summary>
        /// Specifies output type of cmdlet
        /// </summary>
        [DRARORO.Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [Parameter(ValueFromRemainingArguments = false,
            ValueFromPipelineByPropertyName = false, ValueFromPipeline = false, Mandatory = false)]
        [ValidateNotNullOrEmpty]
        public string OutputType { get { return m_OutputType; } set { this.m_OutputType = value; } }
        // When OutputType is omitted it stays "Object". Unlike the per-connection parameters it is
        // a single CmdletGlobal value, limited by ValidateSet to Object, RawRequest or
        // RawResponse.
        private string m_OutputType = "Object";

        // Stays null until BeginCommand runs. EndCommand dereferences it, so the two must run in
        // that order on the same instance.
        private DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr;

        /// <summary>
        /// Specifies force switch
        /// </summary>
        [DRARORO.Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        [Parameter(ValueFromRemainingArguments = false,
            ValueFromPipelineByPropertyName = false, ValueFromPipeline = false, Mandatory = false)]
        public SwitchParameter Force { get { return m_Force; } set { this.m_Force = value; } }
        // The Force setter stores the SwitchParameter through its implicit bool conversion, so a
        // present switch becomes true.
        private bool m_Force;

        /// <summary>
        /// Performs one-time, pre-processing of command. BeginCommand is called before ValidateCmdletRecord
        /// </summary>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            //Set the security protocol
            securityProtocolMgr = new DRARORO.iLO.Common.SecurityProtocolManager();
            // Runs once before any record is validated, so every per-connection step works under
            // the protocol this applies. EndCommand's ResetSecurityProtocol undoes it.
            securityProtocolMgr.SetSecurityProctocol();
        }

        // Runs once per CmdletRecord, meaning once per connection. On success it returns (true,
        // null). On any exception it logs and throws, so the shown code never returns false.
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletrecord)
        {
            String cmdletMethodName = MethodBase.GetCurrentMethod().Name;
            // The connection is read under the TargetSetIdentifier key, and its ConnectedVia value
            // labels every log entry and the rethrown exception for this record. The as cast gives
            // null if the entry is not a Connection.
            Connection conn = cmdletrecord.Parameters[DRARORO.iLO.Common.CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;
            try
            {

                // Log : Request object
                ErrorHandler.LogMessage(conn.ConnectedVia, cmdletMethodName, "Begin", Logger.Level.INFO, cmdletrecord);
                ErrorHandler.LogMessage(conn.ConnectedVia, cmdletMethodName, "Getting username and password if credential object is given.", Logger.Level.INFO, cmdletrecord);
                // Only CredentialSet records carry this key, so records built from ESKMUsername
                // and ESKMPassword skip the conversion.
                if (cmdletrecord.Parameters.ContainsKey(CmdletParameter.ESKMSetting.ESKMCredential.ToString()))
                {
                    //Get UserName and Password
                    Tuple<string, string> output = Utility.RetrieveUsernamePassword((PSCredential)(cmdletrecord.Parameters[DRARORO.iLO.Common.CmdletParameter.ESKMSetting.ESKMCredential.ToString()]));
                    // Adds or overwrites the username and password keys from the credential,
                    // leaving the credential entry in place. For example, a credential for user
                    // "admin" leaves ESKMUsername = "admin" in the record, the same key
                    // UsernamePasswordSet would supply.
                    cmdletrecord.Parameters[CmdletParameter.ESKMSetting.ESKMUsername.ToString()] = output.Item1;
                    cmdletrecord.Parameters[CmdletParameter.ESKMSetting.ESKMPassword.ToString()] = output.Item2;
                }
                // This end entry is logged only on the success path. The catch block logs
                // separately at ERROR level.
                ErrorHandler.LogMessage(conn.ConnectedVia, cmdletMethodName, "End", Logger.Level.INFO, cmdletrecord);
                return new Tuple<bool, object>(true, null);
            }
            catch (Exception Ex)
            {
                // Puts a newline before each of message, inner exception and stack trace. A null
                // InnerException prints as empty because string.Format renders null arguments as
                // empty text.
                string exMsg = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, Ex.Message, Ex.InnerException, Ex.StackTrace);
                // The full detail, including the stack trace, goes only to the log. The method
                // name and message arguments are left empty here.
                ErrorHandler.LogMessage(conn.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletrecord, errorMessage: exMsg);
                // The thrown exception carries only the host and Ex.Message, so callers see a
                // short message while the log keeps the full trace.
                throw ErrorHandler.GetException(targetHost: conn.ConnectedVia, exceptionMessage: Ex.Message);
            }
        }



        /// <summary>
        /// Performs one-time, post-processing of command
        /// </summary>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            //Reset the security protocol
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
