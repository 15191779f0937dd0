/*
 * Defines a PowerShell cmdlet that takes one or more iLO connections plus a federation group name,
 * group key and optional Yes/No privilege flags, and validates each per-connection record before
 * the base class acts on it. BeginCommand sets the security protocol once, ValidateCmdletRecord
 * runs for each record, and EndCommand resets the protocol. For Redfish connections, validation
 * first adds default "No" privileges when the caller gave none. It then fetches the server's
 * AccountService minimum password length and rejects a group key shorter than that. RIBCL records
 * pass validation with no checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Net;
using System.Reflection;
using Newtonsoft.Json.Linq;
using DRARORO.Data.iLOConnector.HTTP;
using DRARORO.Data.iLOConnector.RIS;
using DRARORO.Data.iLOConnector.RIS.DataEntity;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.Redfish;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// TargetIdentifier names "Connection" as the target parameter, and ValidateCmdletRecord reads
    /// each record's connection back under a Connection key.
    /// </summary>
    [Cmdlet(VerbsCommon.Add, "HPEiLOFederationGroup", SupportsTransactions = false, ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None, SupportsShouldProcess = false, SupportsPaging = false)]
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    public class AddHPEiLOFederationGroup : CmdletBase
    {
        #region Cmdlet Parameters
        private Connection[] m_Connection;
        // Connection binds from the pipeline by value or by property name, or positionally at
        // position 0; ValidateNotNullOrEmpty rejects a null or empty array before any record is
        // built.
        [Parameter(Mandatory = true, ValueFromRemainingArguments = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = true, Position = 0)]
        [ValidateNotNullOrEmpty()]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        private string[] m_GroupName;
        // GroupName is mandatory and each element must be 1 to 31 characters long; PowerShell
        // enforces this during binding, before ValidateCmdletRecord runs.
        [Parameter(Mandatory = true, ValueFromRemainingArguments = false, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty()]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateLength(1, 31)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] GroupName
        {
            get { return m_GroupName; }
            set { m_GroupName = value; }
        }

        private string[] m_GroupKey;
        // GroupKey has the same 1 to 31 character binding limit, and ValidateCmdletRecord adds a
        // server-side lower bound on Redfish connections taken from the AccountService minimum
        // password length.
        [Parameter(Mandatory = true, ValueFromRemainingArguments = false, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty()]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateLength(1, 31)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] GroupKey
        {
            get { return m_GroupKey; }
            set { m_GroupKey = value; }
        }

        private string[] m_UserConfigPrivilege;
        // Each privilege parameter is optional and accepts only "Yes" or "No" in any letter case;
        // every one of them has "privilege" in its name, which ValidateRedfishCmdletRecord
        // searches for to tell whether any privilege was supplied.
        [Parameter(ValueFromRemainingArguments = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] UserConfigPrivilege
        {
            get { return m_UserConfigPrivilege; }
            set { m_UserConfigPrivilege = value; }
        }

        private string[] m_RemoteConsolePrivilege;
        [Parameter(ValueFromRemainingArguments = false, ValueFromPipelineByPropertyName = true)]
        [Alias("RemoteConsPriv")]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] RemoteConsolePrivilege
        {
            get { return m_RemoteConsolePrivilege; }
            set { m_RemoteConsolePrivilege = value; }
        }

        private string[] m_VirtualMediaPrivilege;
        [Parameter(ValueFromRemainingArguments = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] VirtualMediaPrivilege
        {
            get { return m_VirtualMediaPrivilege; }
            set { m_VirtualMediaPrivilege = value; }
        }

        private string[] m_iLOConfigPrivilege;
        [Parameter(ValueFromRemainingArguments = false, ValueFromPipelineByPropertyName = true)]
        [Alias("ConfigiLOPriv")]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] iLOConfigPrivilege
        {
            get { return m_iLOConfigPrivilege; }
            set { m_iLOConfigPrivilege = value; }
        }

        private string[] m_HostBIOSConfigPrivilege;
        [Parameter(ValueFromRemainingArguments = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] HostBIOSConfigPrivilege
        {
            get { return m_HostBIOSConfigPrivilege; }
            set { m_HostBIOSConfigPrivilege = value; }
        }

        private string[] m_HostNICConfigPrivilege;
        [Parameter(ValueFromRemainingArguments = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] HostNICConfigPrivilege
        {
            get { return m_HostNICConfigPrivilege; }
            set { m_HostNICConfigPrivilege = value; }
        }

        private string[] m_HostStorageConfigPrivilege;
        [Parameter(ValueFromRemainingArguments = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] HostStorageConfigPrivilege
        {
            get { return m_HostStorageConfigPrivilege; }
            set { m_HostStorageConfigPrivilege = value; }
        }

        private string[] m_LoginPrivilege;
        [Parameter(ValueFromRemainingArguments = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] LoginPrivilege
        {
            get { return m_LoginPrivilege; }
            set { m_LoginPrivilege = value; }
        }

        private string[] m_SystemRecoveryConfigPrivilege;
        [Parameter(ValueFromRemainingArguments = false, ValueFromPipelineByPropertyName = true)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] SystemRecoveryConfigPrivilege
        {
            get { return m_SystemRecoveryConfigPrivilege; }
            set { m_SystemRecoveryConfigPrivilege = value; }
        }

        private string[] m_VirtualPowerAndResetPrivilege;
        [Parameter(ValueFromRemainingArguments = false, ValueFromPipelineByPropertyName = true)]
        [Alias("ResetServerPriv")]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] VirtualPowerAndResetPrivilege
        {
            get { return m_VirtualPowerAndResetPrivilege; }
            set { m_VirtualPowerAndResetPrivilege = value; }
        }

        // OutputType defaults to "Object" when omitted and uses the CmdletGlobal array handler
        // rather than Replicate, unlike the per-target parameters above.
        private string m_OutputType = "Object";
        [Parameter(ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        private bool m_Force;
        [Parameter(ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }

        #endregion

        #region Cmdlet Members

        // Created in BeginCommand and used again in EndCommand, so EndCommand depends on
        // BeginCommand having run first on the same instance.
        SecurityProtocolManager securityProtocolMgr;

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            // The protocol set here stays in effect for every record until EndCommand calls
            // ResetSecurityProtocol.
            securityProtocolMgr.SetSecurityProctocol();
        }

        // Returns (success, status), where status is null whenever success is true; a failed group
        // key length check or a failed AccountService GET returns false.
        protected override Tuple<Boolean, Object> ValidateCmdletRecord(CmdletRecord cmdletrecord)
        {
            string METHOD_NAME = MethodBase.GetCurrentMethod().Name;
            ReturnStatus status = null;
            // The cast yields null if the stored value is not a Connection, and the next
            // LogMessage call would then throw inside the try block.
            Connection con = cmdletrecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;
            bool oSuccess = true;
            try
            {
                ErrorHandler.LogMessage(con.ConnectedVia, METHOD_NAME, "Begin", Logger.Level.INFO, cmdletrecord, false);
                // The protocol type of the record's connection picks the validation path; a type
                // other than Redfish or RIBCL matches no case and the record passes with success
                // true.
                switch ((cmdletrecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection).ConnectionType)
                {
                    case Communication.CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(con.ConnectedVia, METHOD_NAME, "Validating the parameter values.", Logger.Level.INFO, cmdletrecord, true);
                        // Runs before the group key check and may add ten privilege keys to the
                        // record's parameters, so later steps see the defaulted values.
                        ValidateRedfishCmdletRecord(cmdletrecord);
                        if (cmdletrecord.Parameters.ContainsKey(CmdletParameter.Federation.GroupKey.ToString()))
                        {
                            ErrorHandler.LogMessage(con.ConnectedVia, METHOD_NAME, "Getting RIS output from server for Minimum password length", Logger.Level.INFO, cmdletrecord, false);
                            // The GET returns only the OEM MinPasswordLength property because
                            // GetRISOutput appends the select filter to the AccountService URL.
                            RISResponse response = GetRISOutput(cmdletrecord);
                            if (response.HttpStatusCode == HttpStatusCode.OK)
                            {
                                ErrorHandler.LogMessage(con.ConnectedVia, METHOD_NAME, "Validating current Minimum password length by Redfish interface.", Logger.Level.INFO, cmdletrecord, false);
                                // Example: if the server reports 8 and the key is "abc" (length
                                // 3), then 3 < 8 and the record fails; a key of exactly 8
                                // characters passes. If the property is missing, minLength is 0
                                // and every key passes.
                                int minLength = GetMinimumPasswordLength(response);
                                string groupKey = cmdletrecord.Parameters[CmdletParameter.Federation.GroupKey.ToString()].ToString();
                                if (groupKey.Length < minLength)
                                {
                                    oSuccess = false;
                                    string[] aGroupKey = { CmdletParameter.Federation.GroupKey.ToString() };
                                    // The error carries the category ValueSupportability and names
                                    // GroupKey as the offending parameter; the message is
                                    // formatted from a resource string with the parameter name,
                                    // the server minimum and the constant 39.
                                    status = new ReturnStatus(con.IP, con.Hostname,new StatusInfo(StatusCategory.ValueSupportability,
                                        String.Format(ResourceStringHandler.GetString("MSG_CUSTOM_VALIDATESET_ARRAY_ELEMENT_LENGTH"), CmdletParameter.Federation.GroupKey.ToString(), minLength, 39), aGroupKey), StatusType.ERROR);
                                }
                            }
                            else
                            {
                                // Any non-OK HTTP status fails the record. A status object is
                                // built only when the body contains "NoValidSession", so other
                                // failures return false with a null status.
                                oSuccess = false;
                                if (response.ResponseData.Contains("NoValidSession"))
                                {
                                    status = new ReturnStatus(con.IP, con.Hostname,new StatusInfo(StatusCategory.Connectivity, "NoValidSession", null), StatusType.ERROR);
                                }
                            }
                        }
                        break;

                    // RIBCL connections get no parameter checks here; oSuccess stays true and
                    // status stays null.
                    case Communication.CommunicationProtocolType.RIBCL: break;
                }
                ErrorHandler.LogMessage(con.ConnectedVia, METHOD_NAME, "End", Logger.Level.INFO, cmdletrecord, false);
                return new Tuple<Boolean, Object>(oSuccess, status);
            }
            catch (Exception ex)
            {
                // Joins the message, inner exception and stack trace, each on its own line, so the
                // ERROR log holds the full failure detail before the exception is rethrown through
                // ErrorHandler.
                string strError = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}",
                    Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(con.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletrecord, false, strError);
                throw ErrorHandler.GetException(con.ConnectedVia, ex.Message);
            }
        }

        // Fills in defaults only when the caller supplied no privilege at all. If even one
        // privilege is given, the other nine are left absent rather than set to "No".
        private void ValidateRedfishCmdletRecord(CmdletRecord cmdletrecord)
        {
            // The match is a case-insensitive substring search on every parameter key, so any key
            // containing "privilege" counts as a supplied privilege.
            if (cmdletrecord.Parameters.Where(x => x.Key.Contains("privilege", StringComparison.InvariantCultureIgnoreCase)).ToList().Count == 0)
            {
                // Ten keys are added, one per privilege parameter. This branch runs only when no
                // key containing "privilege" exists, so none of these keys can already be in the
                // record.
                cmdletrecord.Parameters.Add(CmdletParameter.FederationPrivileges.UserConfigPrivilege.ToString(), "No");
                cmdletrecord.Parameters.Add(CmdletParameter.FederationPrivileges.iLOConfigPrivilege.ToString(), "No");
                cmdletrecord.Parameters.Add(CmdletParameter.FederationPrivileges.LoginPrivilege.ToString(), "No");
                cmdletrecord.Parameters.Add(CmdletParameter.FederationPrivileges.RemoteConsolePrivilege.ToString(), "No");
                cmdletrecord.Parameters.Add(CmdletParameter.FederationPrivileges.SystemRecoveryConfigPrivilege.ToString(), "No");
                cmdletrecord.Parameters.Add(CmdletParameter.FederationPrivileges.VirtualMediaPrivilege.ToString(), "No");
                cmdletrecord.Parameters.Add(CmdletParameter.FederationPrivileges.VirtualPowerAndResetPrivilege.ToString(), "No");
                cmdletrecord.Parameters.Add(CmdletParameter.FederationPrivileges.HostBIOSConfigPrivilege.ToString(), "No");
                cmdletrecord.Parameters.Add(CmdletParameter.FederationPrivileges.HostNICConfigPrivilege.ToString(), "No");
                cmdletrecord.Parameters.Add(CmdletParameter.FederationPrivileges.HostStorageConfigPrivilege.ToString(), "No");
            }
        }

        // ODataType is the resource type looked up in the Redfish resource directory, and
        // QueryFilter is the select query GetRISOutput appends to the URL found there.
        private String ODataType = "AccountService";
        private String QueryFilter = "?$select=Oem.Draroro.MinPasswordLength";

        private int GetMinimumPasswordLength(RISResponse response)
        {
            // Throws if the body is not valid JSON; ValidateCmdletRecord calls this only after an
            // OK status, and any exception is logged and rethrown by its catch block.
            JToken jsonInfo = JToken.Parse(response.ResponseData);
            // The property is read from the nested Oem -> Draroro object, or under its dotted name
            // as a single key when the reply is flat. If the token is missing,
            // Convert.ToInt32 of null gives 0, so any key length passes the check.
            int minLength = Convert.ToInt32(jsonInfo.SelectToken("Oem.Draroro.MinPasswordLength") ?? jsonInfo.SelectToken("['Oem.Draroro.MinPasswordLength']"));
            return minLength;
        }

        // Builds a new RISConnector on each call, resolves the AccountService URL through the
        // resource directory, and sends an authenticated GET using the connection's session.
        private RISResponse GetRISOutput(CmdletRecord cmdletRecord)
        {
            string METHOD_NAME = MethodBase.GetCurrentMethod().Name;
            // Uses the as-cast to RedfishConnection, and ValidateCmdletRecord calls this method
            // only on its Redfish branch.
            RedfishConnection con = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as RedfishConnection;
            RISConnector risConnector = new RISConnector(Logger.GetLog4NetInstance(),Logger.IsLoggingEnabled());

            ErrorHandler.LogMessage(con.ConnectedVia, METHOD_NAME, "Begin", Logger.Level.INFO, cmdletRecord, false);
            ErrorHandler.LogMessage(con.ConnectedVia, METHOD_NAME, "Getting url value from resource instance.", Logger.Level.INFO, cmdletRecord, false);
            var odataserver_url = Utility.GetODataIdFromResourceDirectory(risConnector, con, ODataType);
            // A null or empty URL means the AccountService resource could not be found, so the
            // method throws before building any request.
            if (string.IsNullOrEmpty(odataserver_url))
            {
                throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_ERROR_URL_NOT_AVAILABLE"));
            }

            // This narrows the GET to the one OEM property. GetMinimumPasswordLength reads that
            // property nested or as a top-level key.
            odataserver_url = odataserver_url + QueryFilter;
            // The session stored on the connection authenticates the GET; an expired session comes
            // back as a non-OK response, which ValidateCmdletRecord checks for "NoValidSession".
            RISRequest risRequest = new RISRequest(con.Session, odataserver_url, HttpMethodType.GET, TargetURLType.Target);
            ErrorHandler.LogMessage(con.ConnectedVia, METHOD_NAME, "Sending Redfish request.", Logger.Level.INFO, cmdletRecord, false);
            // The response is returned as-is whatever its status; ValidateCmdletRecord checks the
            // status code and reads the body.
            RISResponse response = risConnector.SendRequest(risRequest);
            return response;
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the protocol state that BeginCommand changed once all records are done; it
            // uses the same manager instance created there.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion
    }
}
