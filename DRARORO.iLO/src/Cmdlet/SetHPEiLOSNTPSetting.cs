/*
 * Implements a PowerShell cmdlet that applies SNTP and time settings (interface type,
 * DHCPv4/DHCPv6 NTP server use, time propagation to the host, SNTP servers and time zone) to one
 * or more connections. BeginCommand sets the security protocol through a SecurityProtocolManager
 * kept in a field, and EndCommand resets it through that same instance, so the two bracket all
 * per-record work. For each record, ValidateCmdletRecord rewrites the parameter dictionary to suit
 * the connection type: RIBCL records get the server array split into two numbered keys, and
 * Redfish records get a canonical InterfaceType string. ProcessOutput then reshapes only Redfish
 * results, rewriting one specific error into a readable message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Reflection;

using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Class to define Set-HPEiLOSNTPSetting cmdlet
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Set, "HPEiLOSNTPSetting", ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None, SupportsPaging = false, SupportsTransactions = false, SupportsShouldProcess = false)]    
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class SetHPEiLOSNTPSetting : CmdletBase
    {
        #region VARIABLE DECLARATION
        // Backing fields for the parameters below; each holds exactly what PowerShell binds and
        // nothing else in this class writes to them.
        private Connection[] m_Connection;
        private string[] m_InterfaceType;
        private string[] m_DHCPv4NTPServer;
        private string[] m_DHCPv6NTPServer;
        private string[] m_PropagateTimetoHost;
        // Jagged array: each inner array is one list of SNTP server names; ValidateCmdletRecord
        // later reads one such list per record as a string[] of one or two entries.
        private string[][] m_SNTPServer;
        private string[] m_Timezone;
        // Defaults to "Object" when the caller omits OutputType; the ValidateSet on the property
        // limits any other value to RawRequest or RawResponse.
        private string m_OutputType = "Object";

        /// <summary>
        /// Variable to store ServerSecurityProtocol Manager
        /// </summary>
        private SecurityProtocolManager securityProtocolMgr;
        #endregion

        #region INPUT / OUTPUT PARAMETERS

        /// <summary>
        /// The connection parameter contains the connection object whose connectivity needs to be established.
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false, Mandatory = true)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false, Mandatory = false)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateSet("Dedicated", "Shared", IgnoreCase = true)]
        public string[] InterfaceType
        {
            get { return m_InterfaceType; }
            set { m_InterfaceType = value; }
        }
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false, Mandatory = false)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateSet("Enabled", "Disabled", IgnoreCase = true)]
        public string[] DHCPv4NTPServer
        {
            get { return m_DHCPv4NTPServer; }
            set { m_DHCPv4NTPServer = value; }
        }

        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false, Mandatory = false)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateSet("Enabled", "Disabled", IgnoreCase = true)]
        public string[] DHCPv6NTPServer
        {
            get { return m_DHCPv6NTPServer; }
            set { m_DHCPv6NTPServer = value; }
        }

        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false, Mandatory = false)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateSet("Enabled", "Disabled", IgnoreCase = true)]
        public string[] PropagateTimetoHost
        {
            get { return m_PropagateTimetoHost; }
            set { m_PropagateTimetoHost = value; }
        }


        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false, Mandatory = false)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateCustomArrayLength(length : 2)]
        public string[][] SNTPServer
        {
            get { return m_SNTPServer; }
            set { m_SNTPServer = value; }
        }
       

        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false, Mandatory = false)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] Timezone
        {
            get { return m_Timezone; }
            set { m_Timezone = value; }
        }

        // Unlike the other parameters, this one is a single string rather than an array and cannot
        // be bound from the pipeline by property name.
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false, Mandatory = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        #endregion

        #region OVERRIDE

        /// <summary>
        /// Function to override cmdlet begin
        /// </summary>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Must run before any record is processed; EndCommand calls ResetSecurityProtocol on
            // this same instance.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// Function to validate connection object and other proper objects of cmdlet record
        /// This function is called in parallel for multi-threading.
        /// </summary>
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            //DISCUSSION: Helper variable
            string sourceClass = MethodInfo.GetCurrentMethod().Name;

            //DISCUSSION: Message logging
            Connection connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;
            // The connection is read and logged before the try block, so a failure at this point
            // is not handled by the catch below.
            ErrorHandler.LogMessage(connection.ConnectedVia, sourceClass, "Begin", Logger.Level.INFO, cmdletRecord, false, string.Empty);

            // Filled only on the RIBCL path, from the record's SNTPServer value.
            string[] SNTPServerarray;
           

            try
            {

                // Connection types other than RIBCL and Redfish pass through with their parameters
                // untouched.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:

                        // SNTPServer is optional, so RIBCL records without it keep their
                        // parameters unchanged.
                        if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNTPSetting.SNTPServer.ToString()))
                        {
                            SNTPServerarray = cmdletRecord.Parameters[CmdletParameter.SNTPSetting.SNTPServer.ToString()] as string[];

                            // Splits the list into numbered keys, for example {"ntp1","ntp2"}
                            // gives SNTPServer1="ntp1" and SNTPServer2="ntp2"; a single entry sets
                            // only SNTPServer1, and any other length sets neither.
                            switch (SNTPServerarray.Length)
                            {
                                case 1:
                                    cmdletRecord.Parameters[CmdletParameter.SNTPSetting.SNTPServer1.ToString()] = SNTPServerarray[0];
                                    break;
                                case 2:
                                    cmdletRecord.Parameters[CmdletParameter.SNTPSetting.SNTPServer1.ToString()] = SNTPServerarray[0];
                                    cmdletRecord.Parameters[CmdletParameter.SNTPSetting.SNTPServer2.ToString()] = SNTPServerarray[1];
                                    break;
                            }
                            // The combined key is removed after the split whatever the length, so
                            // only the numbered keys remain for the RIBCL request.
                            cmdletRecord.Parameters.Remove(CmdletParameter.SNTPSetting.SNTPServer.ToString());    
                        }
                        break;
                    case CommunicationProtocolType.Redfish:
                        // InterfaceType is optional; when absent the record goes on without it.
                        if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.SNTPSetting.InterfaceType.ToString()))
                        {
                            // Compares case-insensitively, so "SHARED" or "shared" becomes the
                            // exact enum name Shared; any other value, which ValidateSet limits to
                            // a form of Dedicated, becomes Dedicated.
                            if (cmdletRecord.Parameters[CmdletParameter.SNTPSetting.InterfaceType.ToString()].ToString().Equals("shared", StringComparison.InvariantCultureIgnoreCase))
                            {
                                cmdletRecord.Parameters[CmdletParameter.SNTPSetting.InterfaceType.ToString()] = CmdletParameter.SNTPSetting.Shared.ToString();
                            }
                            else
                            {
                                cmdletRecord.Parameters[CmdletParameter.SNTPSetting.InterfaceType.ToString()] = CmdletParameter.SNTPSetting.Dedicated.ToString();
                            }
                        }
                        break;
                }

                ErrorHandler.LogMessage(connection.ConnectedVia, sourceClass, "End", Logger.Level.INFO, cmdletRecord, false, string.Empty);

                // Validation never returns false here; every failure surfaces as an exception from
                // the catch block instead.
                return new Tuple<bool, object>(true, null);

            }
            catch (Exception ex)
            {
                //DISCUSSION: Generate Log
                string exMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                // The full detail, including the inner exception and stack trace, goes only to the
                // log, while the rethrown exception carries just ex.Message.
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, exMessage);

                //DISCUSSION: Generate Exception
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// Function to process the output object before returning from the cmdlet.
        /// </summary>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            //DISCUSSION: Helper variable
            string sourceClass = MethodInfo.GetCurrentMethod().Name;

            //DISCUSSION: Message logging
            Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;
            // Stays null for every connection type except Redfish, so those outputs are replaced
            // by null.
            Object result;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, sourceClass, "Begin", Logger.Level.INFO, cmdletRecord, false, string.Empty);
                result = null;
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, sourceClass, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, string.Empty);
                        // Only Redfish output is post-processed; see ConvertRedfishResponse for
                        // the error rewrite.
                        result = ConvertRedfishResponse(cmdletRecord, output);

                        break;


                }
                ErrorHandler.LogMessage(connection.ConnectedVia, sourceClass, "End", Logger.Level.INFO, cmdletRecord, false, string.Empty);

                return result;

            }
            catch (Exception ex)
            {
                //DISCUSSION: Generate Log
                string exMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                // Same log-then-rethrow pattern as ValidateCmdletRecord: full detail is logged and
                // only the message is passed to GetException.
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, exMessage);

                //DISCUSSION: Generate Exception
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);

            }
        }

        #endregion

        #region ADDITIONAL FUNCTIONS
        /// <summary>
        /// Converting JSON response into Output object for REDFISH Connection
        /// </summary>
        public object ConvertRedfishResponse(CmdletRecord cmdletRecord, object output)
        {
            // Returned as null when output is null, so an empty response yields no object.
            ReturnStatus returnStatus = null;
            if (output != null)
            {
                // Uses an "as" cast, so any output that is not a ReturnStatus becomes null and the
                // Status read below would throw.
                returnStatus = output as ReturnStatus;
                if (returnStatus.Status == StatusType.ERROR)
                {
                    StatusInfo statusInfo = returnStatus.StatusInfo;
                    // A PropertyValueIncompatible error is reported with a DHCP hint, because the
                    // DHCP NTP switches are the properties this cmdlet sends; every other error
                    // message is left as returned.
                    if (statusInfo.Message.Contains("PropertyValueIncompatible"))
                    {
                        // Recategorised as General alongside the new message; successful statuses
                        // and other errors keep their original category.
                        statusInfo.Category = StatusCategory.General;
                        statusInfo.Message = "DHCP is currently disabled, enable DHCP to use any DHCP setting.";
                    }
                    
                }
            }

            return returnStatus;
        }


        /// <summary>
        /// Function to override cmdlet end
        /// </summary>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Relies on securityProtocolMgr set in BeginCommand; if BeginCommand had not run, this
            // call would fail on a null field.
            this.securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion
    }
}
