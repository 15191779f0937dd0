/*
 * Declares the Set-HPEiLOFederationGroup PowerShell cmdlet. It takes an existing federation group
 * name for one or more iLO connections, plus an optional new name, new group key and Yes/No
 * privilege flags, each as an array. BeginCommand switches the process security protocol through a
 * SecurityProtocolManager, and EndCommand resets it through the same instance, so the two bracket
 * every record. ValidateCmdletRecord runs once per record. On a Redfish connection that carries
 * NewGroupKey, it calls GetRISOutput to fetch the AccountService resource narrowed to one
 * property, then uses GetMinimumPasswordLength so that a shorter key is rejected. RIBCL
 * connections pass without any request.
 */
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.Data.iLOConnector.HTTP;
using DRARORO.Data.iLOConnector.RIS;
using DRARORO.Data.iLOConnector.RIS.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.Redfish;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Net;
using System.Reflection;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// TargetIdentifier names the Connection parameter, and ValidateCmdletRecord and GetRISOutput
    /// read each record's connection under that same key.
    /// </summary>
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Set, "HPEiLOFederationGroup", 
    ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None, 
    SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false)]
    public class SetHPEiLOFederationGroup : CmdletBase
    {
        // Backing field for OutputType; it holds "Object" until the caller passes another value
        // from the ValidateSet.
        private string m_OutputType = Common.OutputType.Object.ToString();

        // GroupName
        [Parameter(Mandatory = true,
       ValueFromPipeline = false,
       ValueFromPipelineByPropertyName = true,
       ValueFromRemainingArguments = false
        )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateLength(1, 31)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] GroupName
        {
            get { return m_GroupName; }
            set { m_GroupName = value; }
        }
        // PowerShell applies ValidateLength to each array element, so every group name must be 1
        // to 31 characters; an empty string is also stopped by ValidateNotNullOrEmpty.
        private string[] m_GroupName;

        // NewGroupName
        [Parameter(Mandatory = false,
       ValueFromPipeline = false,
       ValueFromPipelineByPropertyName = true,
       ValueFromRemainingArguments = false
        )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateLength(1, 31)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] NewGroupName
        {
            get { return m_NewGroupName; }
            set { m_NewGroupName = value; }
        }
        // Has the same per-element 1 to 31 character bound as GroupName; it is optional, so it
        // stays null when not passed.
        private string[] m_NewGroupName;

        // NewGroupKey
        [Parameter(Mandatory = false,
       ValueFromPipeline = false,
       ValueFromPipelineByPropertyName = true,
       ValueFromRemainingArguments = false
        )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateLength(1, 31)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] NewGroupKey
        {
            get { return m_NewGroupKey; }
            set { m_NewGroupKey = value; }
        }
        // The 1 to 31 character bound here is only static; for Redfish connections
        // ValidateCmdletRecord raises the lower bound to the minimum password length the server
        // reports.
        private string[] m_NewGroupKey;

        // UserConfigPrivilege
        [Parameter(Mandatory = false,
       ValueFromPipeline = false,
       ValueFromPipelineByPropertyName = true,
       ValueFromRemainingArguments = false
        )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] UserConfigPrivilege
        {
            get { return m_UserConfigPrivilege; }
            set { m_UserConfigPrivilege = value; }
        }
        // ValidateSet with IgnoreCase accepts "yes" or "NO" and keeps the text as typed, so a
        // bound privilege value may differ in case from "Yes" or "No".
        private string[] m_UserConfigPrivilege;

        // RemoteConsolePrivilege
        [Parameter(Mandatory = false,
       ValueFromPipeline = false,
       ValueFromPipelineByPropertyName = true,
       ValueFromRemainingArguments = false
        )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Alias("RemoteConsPriv")]
        public string[] RemoteConsolePrivilege
        {
            // The alias lets callers bind this parameter as -RemoteConsPriv; iLOConfigPrivilege
            // and VirtualPowerAndResetPrivilege carry aliases the same way.
            get { return m_RemoteConsolePrivilege; }
            set { m_RemoteConsolePrivilege = value; }
        }
        private string[] m_RemoteConsolePrivilege;

        // VirtualMediaPrivilege
        [Parameter(Mandatory = false,
       ValueFromPipeline = false,
       ValueFromPipelineByPropertyName = true,
       ValueFromRemainingArguments = false
        )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] VirtualMediaPrivilege
        {
            get { return m_VirtualMediaPrivilege; }
            set { m_VirtualMediaPrivilege = value; }
        }
        private string[] m_VirtualMediaPrivilege;

        // iLOConfigPrivilege
        [Parameter(Mandatory = false,
       ValueFromPipeline = false,
       ValueFromPipelineByPropertyName = true,
       ValueFromRemainingArguments = false
        )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [Alias("ConfigiLOPriv")]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] iLOConfigPrivilege
        {
            get { return m_iLOConfigPrivilege; }
            set { m_iLOConfigPrivilege = value; }
        }
        private string[] m_iLOConfigPrivilege;

        // HostBIOSConfigPrivilege
        [Parameter(Mandatory = false,
         ValueFromPipeline = false,
         ValueFromPipelineByPropertyName = true,
         ValueFromRemainingArguments = false
          )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] HostBIOSConfigPrivilege
        {
            get { return m_HostBIOSConfigPrivilege; }
            set { m_HostBIOSConfigPrivilege = value; }
        }
        private string[] m_HostBIOSConfigPrivilege;

        // HostNICConfigPrivilege
        [Parameter(Mandatory = false,
       ValueFromPipeline = false,
       ValueFromPipelineByPropertyName = true,
       ValueFromRemainingArguments = false
        )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] HostNICConfigPrivilege
        {
            get { return m_HostNICConfigPrivilege; }
            set { m_HostNICConfigPrivilege = value; }
        }
        private string[] m_HostNICConfigPrivilege;

        // HostStorageConfigPrivilege
        [Parameter(Mandatory = false,
       ValueFromPipeline = false,
       ValueFromPipelineByPropertyName = true,
       ValueFromRemainingArguments = false
        )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] HostStorageConfigPrivilege
        {
            get { return m_HostStorageConfigPrivilege; }
            set { m_HostStorageConfigPrivilege = value; }
        }
        private string[] m_HostStorageConfigPrivilege;

        // LoginPrivilege
        [Parameter(Mandatory = false,
       ValueFromPipeline = false,
       ValueFromPipelineByPropertyName = true,
       ValueFromRemainingArguments = false
        )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] LoginPrivilege
        {
            get { return m_LoginPrivilege; }
            set { m_LoginPrivilege = value; }
        }
        private string[] m_LoginPrivilege;

        // SystemRecoveryConfigPrivilege
        [Parameter(Mandatory = false,
       ValueFromPipeline = false,
       ValueFromPipelineByPropertyName = true,
       ValueFromRemainingArguments = false
        )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] SystemRecoveryConfigPrivilege
        {
            get { return m_SystemRecoveryConfigPrivilege; }
            set { m_SystemRecoveryConfigPrivilege = value; }
        }
        private string[] m_SystemRecoveryConfigPrivilege;

        // VirtualPowerAndResetPrivilege
        [Parameter(Mandatory = false,
       ValueFromPipeline = false,
       ValueFromPipelineByPropertyName = true,
       ValueFromRemainingArguments = false
        )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Alias("ResetServerPriv")]
        public string[] VirtualPowerAndResetPrivilege
        {
            get { return m_VirtualPowerAndResetPrivilege; }
            set { m_VirtualPowerAndResetPrivilege = value; }
        }
        private string[] m_VirtualPowerAndResetPrivilege;

        // OutputType
        [Parameter(Mandatory = false,
 ValueFromPipeline = false,
 ValueFromPipelineByPropertyName = false,
 ValueFromRemainingArguments = false
  )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            // Unlike the per-connection arrays, OutputType is a single string with the
            // CmdletGlobal handler and cannot be bound by property name from the pipeline.
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        // Force
        [Parameter(Mandatory = false,
    ValueFromPipeline = false,
    ValueFromPipelineByPropertyName = false,
    ValueFromRemainingArguments = false
     )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public new SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }
        // Declared with new, so this Force hides an inherited member of the same name instead of
        // overriding it; the switch value lives only in this field and defaults to false.
        private bool m_Force = false;

        // Created in BeginCommand and used again in EndCommand, so it is null until BeginCommand
        // has run.
        SecurityProtocolManager securityProtocolMgr;

        // enabling Ssl3,Tls12...etc
        protected override void BeginCommand(List<Framework.Core.CmdletRecord> lstCmdletRecord)
        {
            // A fresh manager is created for each run, and EndCommand must call
            // ResetSecurityProtocol on this same instance.
            securityProtocolMgr = new SecurityProtocolManager();
            // Applies the protocol settings once, before any record is processed.
            securityProtocolMgr.SetSecurityProctocol();
        }

        // DRARORO.Framework references DRARORO.iLO.Response to derieve DRARORO.iLO.Response.Connection
        // so referencing DRARORO.iLO.Response is necessary to use DRARORO.iLO.Response.Connection as cmdlet parameter type
        [Parameter(Mandatory = true,
      Position = 0,
      ValueFromPipeline = true,
      ValueFromPipelineByPropertyName = true,
      ValueFromRemainingArguments = false
       )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        // Mandatory, first positional and bindable from the pipeline by value, so connection
        // objects can be piped in directly.
        private Connection[] m_Connection;

        // Returns a pair: whether the record may go on, and a ReturnStatus, or null, explaining a
        // rejection. A request is sent only for Redfish connections whose record holds
        // NewGroupKey; every other case, including RIBCL, returns true with a null status. Any
        // exception is logged with its inner exception and stack trace and then rethrown through
        // ErrorHandler.
        protected override Tuple<bool, Object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            // The method name, taken by reflection, is used as the source label in each log entry.
            String methodName = MethodBase.GetCurrentMethod().Name;
            ReturnStatus rs = null;
            // The record's connection is read before the try block so that the catch handler can
            // still log against it.
            Connection curConnection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;
            Boolean isValidCmdletRecord = true;
            try
            {
                ErrorHandler.LogMessage(curConnection.ConnectedVia, methodName, "Begin", Framework.Logging.Logger.Level.INFO, cmdletRecord, false, string.Empty);
                // A connection type other than Redfish or RIBCL matches no case and also leaves
                // the record valid.
                switch (curConnection.ConnectionType)
                {
                    case iLO.Communication.CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(curConnection.ConnectedVia, methodName, "Checking for 1.10 and 1.15 firmware version supported on specific machines.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, string.Empty);
                        // Without a NewGroupKey in the record there is nothing to check against
                        // the server, so no request is sent.
                        if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.Federation.NewGroupKey.ToString()))
                        {
                            ErrorHandler.LogMessage(curConnection.ConnectedVia, methodName, "Getting RIS output from server for Minimum password length", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, string.Empty);
                            // GetRISOutput throws when the AccountService address cannot be
                            // resolved, and that exception reaches the catch below.
                            RISResponse response = GetRISOutput(cmdletRecord);

                            // Only a 200 OK reply is parsed for the minimum; any other status
                            // rejects the record.
                            if (response.HttpStatusCode == HttpStatusCode.OK)
                            {
                                ErrorHandler.LogMessage(curConnection.ConnectedVia, methodName, "Validating current Minimum password length by Redfish interface.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, string.Empty);
                                int minPasswordLength = GetMinimumPasswordLength(response);
                                // Holds the record's NewGroupKey value as text, and its character
                                // count is what gets compared below.
                                string newGroupKeyLength = cmdletRecord.Parameters[CmdletParameter.Federation.NewGroupKey.ToString()].ToString();
                                // The test is strictly less than: with a server minimum of 8, a
                                // 3-character key such as "abc" gives 3 < 8 and is rejected, while
                                // an 8-character key passes.
                                if (newGroupKeyLength.Length < minPasswordLength)
                                {
                                    isValidCmdletRecord = false;
                                    // Lists the offending parameter name for the StatusInfo.
                                    string[] str = new string[] { CmdletParameter.Federation.NewGroupKey.ToString() };

                                    // The status names NewGroupKey and the server's minimum, under
                                    // the ValueSupportability category rather than a connectivity
                                    // one.
                                    rs = new ReturnStatus(
                                        curConnection.IP,
                                        curConnection.Hostname,
                                        new StatusInfo(StatusCategory.ValueSupportability, string.Format(ResourceStringHandler.GetString("MSG_CUSTOM_VALIDATESET_ARRAY_ELEMENT_LENGTH"), CmdletParameter.Federation.NewGroupKey.ToString(), minPasswordLength, 39), str),
                                        StatusType.ERROR);
                                }
                            }
                            else
                            {
                                // A non-OK reply always rejects the record, but a status is
                                // attached only when the body contains "NoValidSession"; otherwise
                                // the rejection carries a null status.
                                isValidCmdletRecord = false;
                                if (response.ResponseData.Contains("NoValidSession"))
                                {
                                    rs = new ReturnStatus(
                                                curConnection.IP,
                                                curConnection.Hostname,
                                                new StatusInfo(StatusCategory.Connectivity, "NoValidSession", null),
                                                StatusType.ERROR);

                                }
                            }
                        }
                        break;
                    // RIBCL connections get no server-side key check here and stay valid.
                    case iLO.Communication.CommunicationProtocolType.RIBCL:
                        break;
                }

                ErrorHandler.LogMessage(curConnection.ConnectedVia, methodName, "End", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, string.Empty);
                // When no branch rejected the record this is (true, null); a rejection returns
                // false with whatever status was set.
                return new Tuple<bool, Object>(isValidCmdletRecord, rs);
            }
            catch (Exception exception)
            {
                // Builds a multi-line log entry holding the message, inner exception and stack
                // trace; only the plain message is carried into the rethrown exception.
                string message = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}",
                    Environment.NewLine,
                    exception.Message,
                    exception.InnerException,
                    exception.StackTrace
                    );
                ErrorHandler.LogMessage(curConnection.ConnectedVia, string.Empty, string.Empty, DRARORO.Framework.Logging.Logger.Level.ERROR, cmdletRecord, false, message);
                // The exception built by ErrorHandler is thrown in place of the original, so
                // callers see only its message text.
                throw ErrorHandler.GetException(curConnection.ConnectedVia, exception.Message);
            }
        }

        // Resource type that GetRISOutput looks up in the Redfish resource directory to find the
        // AccountService address.
        private string ODataType = "AccountService";
        // Requests only the one OEM property so the reply stays small. GetMinimumPasswordLength
        // reads that property nested or under the same flattened path.
        private string QueryFilter = "?$select=Oem.Draroro.MinPasswordLength";

        // Malformed JSON makes JToken.Parse throw, and ValidateCmdletRecord logs and rethrows that
        // exception.
        private int GetMinimumPasswordLength(RISResponse response)
        {
            // The property is read from the nested Oem -> Draroro object, or, bracket-quoted, as one
            // dotted key when the reply is flat. When both are missing, SelectToken returns null,
            // Convert.ToInt32 gives 0, and any key length passes.
            JToken jsonObj = JToken.Parse(response.ResponseData);
            int minPasswordLength = Convert.ToInt32(jsonObj.SelectToken("Oem.Draroro.MinPasswordLength") ?? jsonObj.SelectToken("['Oem.Draroro.MinPasswordLength']"));

            return minPasswordLength;
        }
        // Resolves the AccountService address, appends QueryFilter and sends one GET on the
        // connection's session; the reply is returned unchecked, and ValidateCmdletRecord inspects
        // its status.
        private RISResponse GetRISOutput(CmdletRecord cmdletRecord)
        {
            String methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // Cast to RedfishConnection for its Session; ValidateCmdletRecord calls this method
            // only on the Redfish branch.
            RedfishConnection curConnection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as RedfishConnection;

            // A new connector is created on each call, configured with the shared log4net logger
            // and the current logging switch.
            RISConnector connectionInstance = new RISConnector(DRARORO.Framework.Logging.Logger.GetLog4NetInstance(), DRARORO.Framework.Logging.Logger.IsLoggingEnabled());

            ErrorHandler.LogMessage(curConnection.ConnectedVia, methodName, "Begin", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, String.Empty);

            ErrorHandler.LogMessage(curConnection.ConnectedVia, methodName, "Getting url value from resource instance.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, String.Empty);
            // Resolves the address for ODataType from the Redfish resource directory over this
            // connection, rather than using a fixed path.
            string uri = Utility.GetODataIdFromResourceDirectory(connectionInstance, curConnection, this.ODataType, string.Empty, null);

            // With a null or empty address no request can be built, so the call stops with the
            // MSG_ERROR_URL_NOT_AVAILABLE error.
            if (String.IsNullOrEmpty(uri))
            {
                throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_ERROR_URL_NOT_AVAILABLE"));
            }

            // The filter is appended as it stands, so the resolved address must not already carry
            // a query string; for example, "/redfish/v1/AccountService/" becomes
            // "/redfish/v1/AccountService/?$select=Oem.Draroro.MinPasswordLength".
            uri += this.QueryFilter;

            RISRequest requestObject = new RISRequest(
                curConnection.Session,
                uri,
                HttpMethodType.GET,
                TargetURLType.AbsoluteAddressing);

            ErrorHandler.LogMessage(curConnection.ConnectedVia, methodName, "Sending Redfish request.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, String.Empty);
            RISResponse response = connectionInstance.SendRequest(requestObject);

            return response;
        }

        // disabling Ssl3,Tls12...etc
        protected override void EndCommand(List<Framework.Core.CmdletRecord> lstCmdletRecord)
        {
            // Restores the protocol settings changed in BeginCommand, using the manager that
            // BeginCommand created.
            securityProtocolMgr.ResetSecurityProtocol();
        }

    }
}
