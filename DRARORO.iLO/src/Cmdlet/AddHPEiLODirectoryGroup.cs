/*
 * Adds a directory group to iLO connections as a PowerShell cmdlet. BeginCommand creates a
 * security protocol manager and sets the protocol, and EndCommand resets it through the same
 * field, so BeginCommand must run first. For RIBCL connections, ValidateCmdletRecord calls
 * GetExistingDirectoryInfo on each record. That method sends a Get-DirectoryGroup query and counts
 * the existing group name elements in the reply. It rejects the record when six groups already
 * exist; otherwise it adds indexed GroupNameN, GroupPrivilegeN and GroupSIDN entries to the
 * record's parameters. Records on other connection types pass validation without these entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.Model;
using DRARORO.iLO.Response;

namespace DRARORO.iLO.Cmdlet
{
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]    
    [Cmdlet(VerbsCommon.Add, "HPEiLODirectoryGroup", ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None, SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false)]
    public class AddHPEiLODirectoryGroup : CmdletBase
    {
        // Key templates whose {0} is filled with the existing group count plus one; with two
        // groups already present the new keys become GroupName3, GroupPrivilege3 and GroupSID3.
        private const string DirGroupName = "GroupName{0}";
        private const string DirGroupPivilige = "GroupPrivilege{0}";
        private const string DirGroupSID = "GroupSID{0}";
        // Matched case-insensitively against element local names in the query reply; the number of
        // matches is taken as the number of groups already configured.
        private const string GroupNameRegex = "DIR_GRPACCT\\d+_NAME";        
        // Short cmdlet name given to GetModel so the record builds a directory group query rather
        // than the add request.
        private const string GetDirectory = "Get-DirectoryGroup";
        // Only descendants of this element are searched for group name elements.
        private const string RootElementName = "GET_DIR_CONFIG";        
        Response.Connection[] m_Connection;
        string[] m_GroupName;
        string[] m_GroupSID;
        string[] m_UserConfigPrivilege;
        string[] m_RemoteConsolePrivilege;
        string[] m_VirtualMediaPrivilege;
        string[] m_iLOConfigPrivilege;
        string[] m_LoginPrivilege;
        string[] m_VirtualPowerAndResetPrivilege;
        // Defaults to Object when the caller does not pass OutputType.
        private string m_OutputType = "Object";
        bool m_Force;
        // Created in BeginCommand and used again in EndCommand to undo the protocol setting.
        Common.SecurityProtocolManager securityProtocolMgr;


        #region Parameters
        
        // Each record handled in ValidateCmdletRecord reads a single Connection from its
        // parameters, casting it with as.
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Response.Connection[] Connection
        {
            get
            {
                return this.m_Connection;
            }
            set
            {
                this.m_Connection = value;
            }
        }

        // Each name must be between 1 and 199 characters long; the value read from the record is
        // converted with ToString and stored under the next GroupName key.
        [ValidateNotNullOrEmpty, ValidateLength(1,199)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), Parameter(
            Mandatory = true,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] GroupName
        {
            get { return m_GroupName; }
            set { m_GroupName = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] GroupSID
        {
            get { return m_GroupSID; }
            set { m_GroupSID = value; }
        }

        // The privilege parameters accept Yes or No in any case; only those whose value equals Yes
        // become part of the GroupPrivilegeN value.
        [ValidateSetAttribute(new string[] { "Yes", "No" }, IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] UserConfigPrivilege
        {
            get { return m_UserConfigPrivilege; }
            set { m_UserConfigPrivilege = value; }
        }

        [ValidateSetAttribute(new string[] { "Yes", "No" }, IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true,          
            ValueFromRemainingArguments = false)]
        [Alias("RemoteConsPriv")]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] RemoteConsolePrivilege
        {
            get { return m_RemoteConsolePrivilege; }
            set { m_RemoteConsolePrivilege = value; }
        }

        [ValidateSetAttribute(new string[] { "Yes", "No" }, IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] VirtualMediaPrivilege
        {
            get { return m_VirtualMediaPrivilege; }
            set { m_VirtualMediaPrivilege = value; }
        }

        [ValidateSetAttribute(new string[] { "Yes", "No" }, IgnoreCase = true)]
        [Alias(new string[] { "ConfigiLOPriv" })]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] iLOConfigPrivilege
        {
            get { return m_iLOConfigPrivilege; }
            set { m_iLOConfigPrivilege = value; }
        }

        [ValidateSetAttribute(new string[] { "Yes", "No" }, IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] LoginPrivilege
        {
            get { return m_LoginPrivilege; }
            set { m_LoginPrivilege = value; }
        }

        [ValidateSetAttribute(new string[] { "Yes", "No" }, IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] VirtualPowerAndResetPrivilege
        {
            get { return m_VirtualPowerAndResetPrivilege; }
            set { m_VirtualPowerAndResetPrivilege = value; }
        }

        // GetExistingDirectoryInfo overwrites this value with Object while it runs the group query
        // and then writes the caller's value back.
        [ValidateSetAttribute(new string[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true), ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal), Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal), Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = false,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }

        #endregion

        #region Cmdlet Life Cycle

        // Sets the security protocol once, before any record is validated; EndCommand relies on
        // the manager stored here.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {                        
            securityProtocolMgr = new Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
                     
        }

        // Returns a pair of a validity flag and a status object; for non-RIBCL connections the
        // pair is true and null, and no indexed keys are added.
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletrecord)
        {
            string CurrentMethodName = MethodBase.GetCurrentMethod().Name;
            // The Connection is fetched before the try block so the catch handler can still log
            // and report through its ConnectedVia value.
            Response.Connection conn = cmdletrecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Response.Connection;
            try
            {               
                ErrorHandler.LogMessage(conn.ConnectedVia, CurrentMethodName, "Begin", Logger.Level.INFO, cmdletrecord, false, "");
                
                bool IsValid = true;
                object returnStatus = null;
                CommunicationProtocolType requestType = conn.ConnectionType;
                
                // Only RIBCL records need the next free group index, so only they pay for the
                // extra query round trip.
                if (requestType == CommunicationProtocolType.RIBCL)
                {
                    ErrorHandler.LogMessage(conn.ConnectedVia, CurrentMethodName, "Checking the number of existing groups and getting the group number value to be added.", Logger.Level.INFO, cmdletrecord, false, "");
                    var strproperty = GetExistingDirectoryInfo(cmdletrecord);
                    IsValid = strproperty.Item1;
                    returnStatus = strproperty.Item2;
                }

                ErrorHandler.LogMessage(conn.ConnectedVia, CurrentMethodName, "End", Logger.Level.INFO, cmdletrecord, false, "");
                return new Tuple<bool, object>(IsValid, returnStatus);                
            }
            catch (Exception exception)
            {
                // The message, inner exception and stack trace are logged together, and the error
                // is then rethrown through ErrorHandler.GetException with only the message.
                string strException = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}",
                    Environment.NewLine, exception.Message, exception.InnerException, exception.StackTrace);
                ErrorHandler.LogMessage(conn.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletrecord, false, strException);
                throw ErrorHandler.GetException(conn.ConnectedVia, exception.Message);
            }
        }

        // Queries existing groups on the same record and either marks it invalid or adds the
        // indexed keys. The caller's OutputType is put back before the method returns, on both
        // branches.
        private Tuple<bool, object> GetExistingDirectoryInfo(CmdletRecord cmdletrecord)
        {
            string CurrentMethodName = MethodBase.GetCurrentMethod().Name;
            Regex regexPattern = new Regex(GroupNameRegex, RegexOptions.IgnoreCase);
            Response.Connection conn = cmdletrecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Response.Connection;
            string groupname = cmdletrecord.Parameters[CmdletParameter.DirectoryGroup.GroupName.ToString()].ToString();
            bool IsValid = true;
            object returnstatus = null;
            // The caller's choice is saved here so it can be restored after the query; otherwise a
            // RawRequest or RawResponse choice would be lost.
            string outputtype = cmdletrecord.Parameters[CommonInputParameter.OutputType.ToString()].ToString();
            //Overwriting output by Object to get output proplery for processing
            cmdletrecord.Parameters[CommonInputParameter.OutputType.ToString()] = Common.OutputType.Object.ToString();

            ErrorHandler.LogMessage(conn.ConnectedVia, CurrentMethodName, "Getting existing directory group count.", Logger.Level.INFO, cmdletrecord, false, "");
            // The record itself is reused for the query, so parameters added later in this method
            // are not part of that request.
            GetModel getModel = new GetModel(cmdletrecord);            
            getModel.m_CmdletShortName = GetDirectory;
            // The order matters: BuildCommand forms the request, SendCommand sends it, and
            // ProcessResponse turns the reply into a string that is parsed as XML.
            object rawResult = getModel.BuildCommand(cmdletrecord);            
            rawResult = getModel.SendCommand(rawResult);
            string strResult = getModel.ProcessResponse(rawResult).ToString();
            XDocument doc = XDocument.Parse(strResult);
            // Getting all existing group name elements
            List<XElement> result = doc.Descendants(RootElementName).Descendants().Where(x => regexPattern.IsMatch(x.Name.LocalName)).ToList();
            // Allows at most six groups: five existing gives 5 + 1 = 6 and the new group takes
            // index 6, while six existing gives 7 and the record is rejected.
            if ((result.Count + 1) > 6)
            {                
                //If size is >6. That means group limit has been reached and return error back
                IsValid = false;
                ErrorHandler.LogMessage(conn.ConnectedVia, CurrentMethodName, "Max directory group count has been reached.", Logger.Level.INFO, cmdletrecord, false, "");
                StatusInfo statusInfo = new StatusInfo(StatusCategory.General, ResourceStringHandler.GetString("MSG_DIRECTORY_MAX_GROUP_ERROR"), null);
                // Marks the record's custom status as ERROR, and the returned ReturnStatus carries
                // the connection's IP and host name with the max-group message.
                cmdletrecord.CustomData[CustomData.Status.ToString()] = StatusType.ERROR;
                returnstatus = new ReturnStatus(conn.IP, conn.Hostname, statusInfo, StatusType.ERROR);
            }
            else
            {
                // Calculating next available group name index to be posted
                ErrorHandler.LogMessage(conn.ConnectedVia, CurrentMethodName, "Identifying the group number to be added.", Logger.Level.INFO, cmdletrecord, false, "");
                // The name is stored under the next index, so it follows right after the groups
                // counted in the reply.
                cmdletrecord.Parameters.Add(string.Format(DirGroupName, result.Count + 1), groupname);
                // Collects every parameter whose key contains "Privilege" and whose value is "Yes"
                // in any case, as the validation accepts it. Privileges set to "No" or omitted are
                // left out of the list.
                List<string> listenabledpriv = cmdletrecord.Parameters.Where(x => x.Value.ToString().Equals("Yes", StringComparison.InvariantCultureIgnoreCase) && x.Key.Contains("Privilege")).Select(x => x.Key).ToList();
                // When no privilege was set to Yes, no GroupPrivilegeN key is added at all.
                if (listenabledpriv.Count != 0)
                {
                    List<int> convertPriv = new List<int>();
                    // Each key name is parsed case-insensitively as a CmdletParameter.Privilege
                    // member and cast to int, so every matching key must name a member of that
                    // enum. Enabled privileges with values v1 and v2 give the string "v1,v2".
                    convertPriv = listenabledpriv.Select(x => (int)(CmdletParameter.Privilege)System.Enum.Parse(typeof(CmdletParameter.Privilege), x, true)).ToList();
                    string privilege = string.Join(",", convertPriv);
                    cmdletrecord.Parameters.Add(string.Format(DirGroupPivilige, result.Count + 1), privilege);
                }

                // The SID key is added only when GroupSID was supplied for this record.
                if (cmdletrecord.Parameters.ContainsKey(CmdletParameter.DirectoryGroup.GroupSID.ToString()))
                {
                    string sid = cmdletrecord.Parameters[CmdletParameter.DirectoryGroup.GroupSID.ToString()].ToString();
                    cmdletrecord.Parameters.Add(string.Format(DirGroupSID, result.Count + 1), sid);
                }
            }

            // Restores the caller's OutputType on both the rejected and the accepted path.
            cmdletrecord.Parameters[CommonInputParameter.OutputType.ToString()] = outputtype;
            ErrorHandler.LogMessage(conn.ConnectedVia, CurrentMethodName, "End", Logger.Level.INFO, cmdletrecord, false, "");
            return new Tuple<bool, object>(IsValid, returnstatus);
        }

        // Resets the protocol set in BeginCommand through the manager stored in that step.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {            
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion
    }
}
