/*
 * Defines the Set-HPEiLOSNMPv3User cmdlet, which binds iLO connections, a user ID from 1 to 8, and
 * an optional security name, authentication and privacy settings and user engine ID, then
 * validates each per-connection record before CmdletBase goes on with it. BeginCommand sets the
 * security protocol through a SecurityProtocolManager, and EndCommand resets it through the same
 * instance, so the two bracket all record processing. ValidateCmdletRecord first rejects records
 * that carry too few parameters. It then applies protocol-specific rules: for RIBCL, a non-blank
 * security name needs the full SNMPv3User parameter set or a UserEngineID, and for Redfish, a
 * security name that is supplied must not be blank. Failures are logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Security;
using DRARORO.iLO.Response;
using DRARORO.Framework.Core;
using DRARORO.iLO.Communication;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// The "Connection" target identifier matches the key ValidateCmdletRecord reads, which
    /// Enum.GetName on TargetSetIdentifier.Connection yields.
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new[] { "Connection" })]
    [Cmdlet(VerbsCommon.Set, "HPEiLOSNMPv3User", SupportsShouldProcess = false, ConfirmImpact = ConfirmImpact.None, SupportsPaging = false, SupportsTransactions = false, RemotingCapability = RemotingCapability.None)]
    public class SetHPEiLOSNMPv3User : CmdletBase
    {
        // Backing fields for the bound parameters; each array stays null unless its property is
        // bound.
        private DRARORO.iLO.Response.Connection[] m_Connection;
        // IDs are unsigned, and the property limits each one to 1 through 8.
        private UInt32[] m_ID;
        private string[] m_SecurityName;
        private string[] m_AuthenticationProtocol;
        private string[] m_AuthenticationPassphrase;
        private string[] m_PrivacyProtocol;
        private string[] m_PrivacyPassphrase;
        private string[] m_UserEngineID;
        // Kept as a bool; the Force property converts it to and from SwitchParameter, so an
        // omitted -Force reads as false.
        private bool m_Force;
        // Starts as Object, which is the value used whenever -OutputType is not passed.
        private string m_OutputType = DRARORO.iLO.Common.CmdletOutputType.Object;

        // Assigned in BeginCommand and needed by EndCommand; it is null before BeginCommand runs.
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
        /// Cmdlet ID
        /// <para type="description">SNMPv3UserID and it should be 1 to 8</para>
        /// </summary>
        [ValidateNotNullOrEmpty]
        [ValidateRange(1, 8)]
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public UInt32[] ID
        {
            // ValidateRange(1, 8) makes binding reject 0 and 9, and every element of the array is
            // checked.
            get { return this.m_ID; }
            set { this.m_ID = value; }
        }

        /// <summary>
        /// Cmdlet SecurityName
        /// <para type="description">SNMPv3UserSecurityName which can be up to 32 charecters long</para>
        /// </summary>
        [ValidateLength(0, 32)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [AllowEmptyString]
        public string[] SecurityName
        {
            // ValidateLength(0, 32) with AllowEmptyString lets an empty name bind; the Redfish
            // branch of ValidateCmdletRecord then rejects it, and the RIBCL branch skips its
            // completeness check for it.
            get { return this.m_SecurityName; }
            set { this.m_SecurityName = value; }
        }

        /// <summary>
        /// Cmdlet AuthenticationProtocol
        /// <para type="description">Specifies The authentication protocol</para>
        /// </summary>
        [ValidateNotNullOrEmpty]
        [ValidateSet("MD5", "SHA", IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] AuthenticationProtocol
        {
            // Only MD5 or SHA is accepted, in any letter case.
            get { return this.m_AuthenticationProtocol; }
            set { this.m_AuthenticationProtocol = value; }
        }

        /// <summary>
        /// Cmdlet AuthenticationPassphrase
        /// <para type="description">Specifies the authentication passphrase</para>
        /// </summary>
        [ValidateNotNullOrEmpty]
        [ValidateLength(8, 49)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] AuthenticationPassphrase
        {
            // Each passphrase must be 8 to 49 characters long, so a 7-character value fails at
            // binding.
            get { return this.m_AuthenticationPassphrase; }
            set { this.m_AuthenticationPassphrase = value; }
        }

        /// <summary>
        /// Cmdlet PrivacyProtocol
        /// <para type="description">Specifies the privacy protocol</para>
        /// </summary>
        [ValidateSet("DES", "AES", IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] PrivacyProtocol
        {
            // ValidateSet limits each element to DES or AES in any letter case.
            get { return this.m_PrivacyProtocol; }
            set { this.m_PrivacyProtocol = value; }
        }

        /// <summary>
        /// Cmdlet PrivacyPassphrase
        /// <para type="description">Specifies the privacy passphrase</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateLength(8, 49)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] PrivacyPassphrase
        {
            // The same 8 to 49 character length limit as the authentication passphrase applies
            // here.
            get { return this.m_PrivacyPassphrase; }
            set { this.m_PrivacyPassphrase = value; }
        }

        /// <summary>
        /// Cmdlet UserEngineID
        /// <para type="description">If using TEXT ID format it can be up to 27 charecters(for example "1234AbcdEFgHijkl" will be 16 charecters)
        /// If using HEX ID format It can be 10 to 64 characters(for example 001234abcdefghijkl will be 18 characters)
        ///</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateLength(10, 64)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] UserEngineID
        {
            // Binding requires each element to be 10 to 64 characters; for example an 18-character
            // ID passes, and a 9-character one fails.
            get { return this.m_UserEngineID; }
            set { this.m_UserEngineID = value; }
        }

        /// <summary>
        /// Cmdlet Output Type
        /// <para type="description">Specifies the output type</para>
        /// </summary>
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            // Accepts Object, RawRequest or RawResponse in any letter case, and the field's
            // default applies when the parameter is omitted.
            get { return this.m_OutputType; }
            set { this.m_OutputType = value; }
        }

        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return this.m_Force; }
            set { this.m_Force = value; }
        }
        #endregion


        /// <summary>
        /// Cmdlet BeginProcessing
        /// <para type="description">Override begin command</para>
        /// </summary>       
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // A new manager is created for each invocation, and EndCommand resets through this
            // same instance.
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
            // Reflection yields "ValidateCmdletRecord", the name written to the BEGIN and END log
            // entries.
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            Connection connection = cmdletRecord.Parameters[Enum.GetName(typeof(Common.CmdletParameter.TargetSetIdentifier), Common.CmdletParameter.TargetSetIdentifier.Connection)] as Connection;
            // This logging and the connection lookup run before the try, so the catch below does
            // not handle failures in them.
            Common.ErrorHandler.LogMessage(connection.ConnectedVia, methodName, Common.CommandBeginEndMessage.BEGIN, Framework.Logging.Logger.Level.INFO, cmdletRecord, false, string.Empty);
            // The first check in the try counts every key in the record, so 4 or fewer keys throw
            // MSG_ERROR_WRONG_USE_CMDLET and exactly 5 pass; that exception is then caught below,
            // logged and rethrown.
            try
            {
                //-ID is a mandatory field adding this check to validate 
                if (cmdletRecord.Parameters.Keys.Count <= 4)
                    throw Common.ErrorHandler.GetException(Common.ResourceStringHandler.GetString("MSG_ERROR_WRONG_USE_CMDLET"));
                
                switch (connection.ConnectionType)
                {
                    // snmpv3UserData holds every member name of the SNMPv3User enum, compared as
                    // strings against the record's parameter keys.
                    case iLO.Communication.CommunicationProtocolType.RIBCL:
                        {
                            //if all mandatory parameters are not given throw exception
                            List<string> snmpv3UserData = Enum.GetNames(typeof(Common.CmdletParameter.SNMPv3User)).ToList();
                            // The error needs all of these: a SecurityName key with a non-blank
                            // value, a count other than 5 SNMPv3User names among the keys, and no
                            // UserEngineID key; for example, with 3 of those names present and no
                            // UserEngineID, the message lists every enum name that is not a key.
                            if (cmdletRecord.Parameters.ContainsKey(Enum.GetName(typeof(Common.CmdletParameter.SNMPv3User), Common.CmdletParameter.SNMPv3User.SecurityName)) && !string.IsNullOrWhiteSpace(cmdletRecord.Parameters[Enum.GetName(typeof(Common.CmdletParameter.SNMPv3User), Common.CmdletParameter.SNMPv3User.SecurityName)].ToString()) && snmpv3UserData.Intersect(cmdletRecord.Parameters.Keys).ToList().Count != 5)
                                if(!cmdletRecord.Parameters.ContainsKey(Enum.GetName(typeof(Common.CmdletParameter.SNMPSetting), Common.CmdletParameter.SNMPSetting.UserEngineID)))
                                    throw Common.ErrorHandler.GetException(string.Format(Common.ResourceStringHandler.GetString("MSG_PARAMETER_MISSING"), string.Join(",", snmpv3UserData.Where(x => cmdletRecord.Parameters.Keys.ToList().Any(y => y == x) == false).ToArray())));
                            break;
                        }
                    // For Redfish, the only rule is that a SecurityName, if present, is not blank.
                    case iLO.Communication.CommunicationProtocolType.Redfish:
                        {
                            //SecurityName length should be between 1 and 32.
                            if (cmdletRecord.Parameters.ContainsKey(Enum.GetName(typeof(Common.CmdletParameter.SNMPv3User), Common.CmdletParameter.SNMPv3User.SecurityName)))
                            {
                                // ToString on the stored value gives the name to test, and a value
                                // such as "  " counts as blank.
                                string userName = cmdletRecord.Parameters[Enum.GetName(typeof(Common.CmdletParameter.SNMPv3User), Common.CmdletParameter.SNMPv3User.SecurityName)].ToString();
                                // A blank name is rejected with a message citing bounds 1 and 32,
                                // which is stricter than the ValidateLength(0, 32) used at
                                // binding.
                                if (string.IsNullOrWhiteSpace(userName))
                                    throw Common.ErrorHandler.GetException(string.Format(Common.ResourceStringHandler.GetString("MSG_CUSTOM_VALIDATESET_ARRAY_ELEMENT_LENGTH"), Enum.GetName(typeof(Common.CmdletParameter.SNMPv3User), Common.CmdletParameter.SNMPv3User.SecurityName), 1, 32));
                            }
                            break;
                        }
                    // Other connection types get no checks beyond the key count above.
                    default:
                        break;
                }

                Common.ErrorHandler.LogMessage(connection.ConnectedVia, methodName, Common.CommandBeginEndMessage.END, Framework.Logging.Logger.Level.INFO, cmdletRecord, false, string.Empty);
                // Success is the only value returned; every rejection above is reported by
                // throwing.
                return new Tuple<bool, object>(true, null);
            }
            catch (Exception e)
            {
                // Builds a multi-line log entry that puts the message, inner exception and stack
                // trace each on its own line.
                var errorMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, e.Message, e.InnerException, e.StackTrace);
                Common.ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Framework.Logging.Logger.Level.ERROR, cmdletRecord, false, errorMessage);
                // The rethrown exception carries only the connection and message, while the full
                // details go to the log.
                throw Common.ErrorHandler.GetException(connection.ConnectedVia, e.Message);
            }
        }

        /// <summary>
        /// Cmdlet EndProcessing
        /// <para type="description">Override end command</para>
        /// </summary>      
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Undoes the setting made in BeginCommand and relies on securityProtocolMgr having
            // been assigned there.
            this.securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
