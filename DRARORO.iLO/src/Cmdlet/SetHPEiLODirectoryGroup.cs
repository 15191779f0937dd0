/*
 * Implements a PowerShell cmdlet that changes an existing iLO directory group's name, SID and
 * privileges. For RIBCL connections that carry a GroupName, ValidateCmdletRecord calls
 * GetExistingDirectoryInfo. That method reads the current directory configuration through a
 * GetModel, finds the group whose VALUE matches the given name, and takes that group's number from
 * the element name. It then adds numbered keys such as GroupName2, GroupPrivilege2 and GroupSID2
 * to the record's parameters. BeginCommand creates the SecurityProtocolManager that EndCommand
 * later resets, so the two calls must run as a pair and in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRARORO.Framework.Core;
using System.Management.Automation;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.Model;
using DRARORO.iLO.Response;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.Text;
using Newtonsoft.Json.Linq;
using System.Reflection;
namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Registers the cmdlet as Set-HPEiLODirectoryGroup, and the CmdletCustom attribute names
    /// Connection as the target identifier that each CmdletRecord is keyed by.
    /// </summary>
    [Cmdlet(VerbsCommon.Set, "HPEiLODirectoryGroup", ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false, SupportsPaging = false, SupportsTransactions = false, RemotingCapability = RemotingCapability.None)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class SetHPEiLODirectoryGroup : CmdletBase
    {
        // Format template for the numbered name key; group number "2" yields "GroupName2".
        private const string DirGroupName = "GroupName{0}";
        // Format template for the numbered privilege key, e.g. "GroupPrivilege2"; it is added only
        // after the privilege key lists are built, because it also contains the word "Privilege".
        private const string DirGroupPivilige = "GroupPrivilege{0}";
        // Format template for the numbered SID key, e.g. "GroupSID2".
        private const string DirGroupSID = "GroupSID{0}";
        // Short name given to GetModel so that it builds the read command for directory groups
        // instead of this cmdlet's own command.
        private const string GetDirectory = "Get-DirectoryGroup";
        private const string RootElementName = "GET_DIR_CONFIG";
        private const string AttributeName = "VALUE";
        // Matches response element names such as DIR_GRPACCT1_NAME or DIR_GRPACCT12_NAME, where
        // the digits are the group number; it is applied case-insensitively.
        private const string GroupNameRegex = "DIR_GRPACCT\\d+_NAME";
        // Not used as a regex: formatted with the group number into a plain name such as
        // "DIR_GRPACCT2_PRIV", which is then compared by substring.
        private const string GroupPrivRegex = "DIR_GRPACCT{0}_PRIV";
        // Substring that picks privilege parameters out of the record by key name, e.g.
        // UserConfigPrivilege and LoginPrivilege.
        private const string Privilege = "Privilege";
        // Defaults to "Object" when the caller gives no OutputType.
        private string m_OutputType = "Object";
        private Connection[] m_Connection;
        private string[] m_GroupName;
        private string[] m_NewGroupName;
        private string[] m_GroupSID;
        private string[] m_UserConfigPrivilege;
        private string[] m_RemoteConsolePrivilege;
        private string[] m_VirtualMediaPrivilege;
        private string[] m_iLOConfigPrivilege;
        private string[] m_LoginPrivilege;
        private string[] m_VirtualPowerAndResetPrivilege;
        private bool m_Force;
        // Created in BeginCommand and used again in EndCommand, so it stays null until
        // BeginCommand has run.
        private SecurityProtocolManager securityProtocolMgr;

        // Mandatory, and the only parameter that binds from the pipeline by value; position 0 lets
        // it be passed without its name.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true), ValueExtensibilityType(ExtensibilityType.None), ValidateNotNullOrEmpty]
        public Connection[] Connection
        {
            get
            {
                return m_Connection;
            }

            set
            {
                m_Connection = value;
            }
        }

        // Mandatory name of the existing group to change; validation checks it against the VALUE
        // attributes of the group name elements in the read response, ignoring case.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true), ValueExtensibilityType(ExtensibilityType.None), ValidateNotNullOrEmpty, ValidateLength(1, 199)]
        public string[] GroupName
        {
            get
            {
                return m_GroupName;
            }

            set
            {
                m_GroupName = value;
            }
        }

        // Optional; when bound, its value replaces the current name under the numbered GroupName
        // key. When it is absent, the existing name is written back unchanged.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true), ValueExtensibilityType(ExtensibilityType.None), ValidateNotNullOrEmpty, ValidateLength(1, 199)]
        public string[] NewGroupName
        {
            get
            {
                return m_NewGroupName;
            }

            set
            {
                m_NewGroupName = value;
            }
        }

        // Rejects null but allows "", so an empty SID is still copied into the numbered GroupSID
        // key.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true), ValidateNotNull, AllowEmptyString, ValueExtensibilityType(ExtensibilityType.None)]
        public string[] GroupSID
        {
            get
            {
                return m_GroupSID;
            }

            set
            {
                m_GroupSID = value;
            }
        }

        // Each privilege parameter takes Yes or No in any case. Yes adds the privilege to the
        // group's current set, No removes it, and an unbound parameter leaves it as it is.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true), ValueExtensibilityType(ExtensibilityType.None), ValidateSet(new string[] { "Yes", "No" }, IgnoreCase = true)]
        public string[] UserConfigPrivilege
        {
            get
            {
                return m_UserConfigPrivilege;
            }

            set
            {
                m_UserConfigPrivilege = value;
            }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true), Alias(new string[] { "RemoteConsPriv" }), ValueExtensibilityType(ExtensibilityType.None), ValidateSet(new string[] { "Yes", "No" }, IgnoreCase = true)]
        public string[] RemoteConsolePrivilege
        {
            get
            {
                return m_RemoteConsolePrivilege;
            }

            set
            {
                m_RemoteConsolePrivilege = value;
            }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true), ValueExtensibilityType(ExtensibilityType.None), ValidateSet(new string[] { "Yes", "No" }, IgnoreCase = true)]
        public string[] VirtualMediaPrivilege
        {
            get
            {
                return m_VirtualMediaPrivilege;
            }

            set
            {
                m_VirtualMediaPrivilege = value;
            }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true), Alias(new string[] { "ConfigiLOPriv" }), ValueExtensibilityType(ExtensibilityType.None), ValidateSet(new string[] { "Yes", "No" }, IgnoreCase = true)]
        public string[] iLOConfigPrivilege
        {
            get
            {
                return m_iLOConfigPrivilege;
            }

            set
            {
                m_iLOConfigPrivilege = value;
            }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true), ValueExtensibilityType(ExtensibilityType.None), ValidateSet(new string[] { "Yes", "No" }, IgnoreCase = true)]
        public string[] LoginPrivilege
        {
            get
            {
                return m_LoginPrivilege;
            }

            set
            {
                m_LoginPrivilege = value;
            }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true), ValueExtensibilityType(ExtensibilityType.None), ValidateSet(new string[] { "Yes", "No" }, IgnoreCase = true)]
        public string[] VirtualPowerAndResetPrivilege
        {
            get
            {
                return m_VirtualPowerAndResetPrivilege;
            }

            set
            {
                m_VirtualPowerAndResetPrivilege = value;
            }
        }

        // Only the three listed values are accepted; validation temporarily switches it to Object
        // and restores the caller's value afterwards.
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal), Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true), ValidateSet(new string[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true), ValidateNotNullOrEmpty, ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            get
            {
                return m_OutputType;
            }

            set
            {
                m_OutputType = value;
            }
        }

        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal), Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false), ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get
            {
                return m_Force;
            }

            set
            {
                m_Force = value;
            }
        }

        // Must run before any record is processed, because it creates the manager that EndCommand
        // relies on.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        // Returns (validated, response); when validation fails, the response is a ReturnStatus
        // that describes the error. Non-RIBCL connections, and records without GroupName, skip the
        // lookup and return (true, null).
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletrecord)
        {
            bool validated = true;
            object reponse = null;
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // The connection is read from the record's parameters by the TargetSetIdentifier key,
            // so each record validates against its own target.
            Connection connection = cmdletrecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;
            try
            {
                // Log beginning of cmdlet record validation.
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletrecord, false, "");

                // Validate management protocol type.
                CommunicationProtocolType communicationProtocolType = connection.ConnectionType;
                // The lookup runs only for RIBCL, because it parses the read response as RIBCL XML
                // with GET_DIR_CONFIG elements.
                if (communicationProtocolType == CommunicationProtocolType.RIBCL && cmdletrecord.Parameters.ContainsKey(CmdletParameter.DirectoryGroup.GroupName.ToString()))
                {
                    ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Validating group name value.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletrecord, false, "");
                    Tuple<bool, object> result = GetExistingDirectoryInfo(cmdletrecord);
                    validated = result.Item1;
                    reponse = result.Item2;
                }

                // Log end of cmdlet record validation.
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletrecord, false, "");
                // On success the record's parameters now also hold the numbered keys that
                // GetExistingDirectoryInfo added.
                return new Tuple<bool, object>(validated, reponse);
            }

            catch (Exception ex)
            {
                // Log the exception.
                string message = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                // The error is logged with the message, inner exception and stack trace, then
                // rethrown as the exception that ErrorHandler builds for this connection.
                // Validation failures therefore surface as exceptions rather than as a false
                // result.
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, DRARORO.Framework.Logging.Logger.Level.ERROR, cmdletrecord, false, message);
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        // Reads the target's directory configuration, resolves the group number for the given
        // name, and adds the numbered name, privilege and SID keys to the record. It returns false
        // together with an error status when the read comes back empty or the name is not found.
        private Tuple<bool, object> GetExistingDirectoryInfo(CmdletRecord cmdletRecord)
        {
            bool validated = true;
            object reponse = null;
            string errorMessage = string.Empty;

            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            Connection connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;

            // Storing the actual output type value in order to set it back after collecting the needed properties. 
            string actualOutputTypeValue = cmdletRecord.Parameters[CommonInputParameter.OutputType.ToString()].ToString();

            // Extracting the given group name.
            string givenGroupName = cmdletRecord.Parameters[CmdletParameter.DirectoryGroup.GroupName.ToString()].ToString();

            // Setting the output type to object while collecting the needed properties.
            cmdletRecord.Parameters[CommonInputParameter.OutputType.ToString()] = DRARORO.iLO.Common.OutputType.Object.ToString();

            // By this point OutputType is forced to Object, so the read command's response is
            // processed into a result whose string form is parsed as XML below.
            ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");
            ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Getting directory group info for the given target.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");
            GetModel Get = new GetModel(cmdletRecord);
            Get.m_CmdletShortName = GetDirectory;
            object Command = Get.BuildCommand(cmdletRecord);
            // The read is sent to the same target as the record, before any change is made.
            object responseFromIlO = Get.SendCommand(Command);
            // An empty result is treated as a failed update at the else branch below, not as a
            // missing group.
            string result = Get.ProcessResponse(responseFromIlO).ToString();
            if (!string.IsNullOrEmpty(result))
            {
                // Built here and reused in the query below, which keeps only the elements under
                // GET_DIR_CONFIG whose names look like DIR_GRPACCTn_NAME.
                Regex regexPattern = new Regex(GroupNameRegex, RegexOptions.IgnoreCase);
                var parsedResult = XDocument.Parse(result);

                // Filtering root element to get the DIR_GRPACCTN_NAME elements.
                var rootElm = (from dirRootElement in parsedResult.Descendants(RootElementName).Descendants()
                               where regexPattern.IsMatch(dirRootElement.Name.LocalName)
                               select dirRootElement).ToList();

                // Filtering the given group to verify that it exists and getting the DIR_GRPACCTN_Name element.
                var groupElm = rootElm.Where(y => y.Attribute(AttributeName).Value.ToString().Equals(givenGroupName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
                // When several group elements carry the same name, FirstOrDefault takes the first
                // one in document order.
                if (groupElm != null)
                {
                    ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Getting directory group number for the given group name.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");

                    // Getting group number from the filtered element.
                    string groupNumber = Regex.Match(groupElm.Name.LocalName, @"\d+").Value;

                    // Checking if a new group name is given or not.
                    if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.DirectoryGroup.NewGroupName.ToString()))
                    {
                        // The new name is stored under the numbered key; the original GroupName
                        // parameter is left in place.
                        string givenNewGroupName = cmdletRecord.Parameters[CmdletParameter.DirectoryGroup.NewGroupName.ToString()].ToString();

                        // Store new group name in binding parameters with group number with prefix.
                        cmdletRecord.Parameters.Add(string.Format(DirGroupName, groupNumber), givenNewGroupName);
                    }
                    else
                    {
                        // Otherwise store existing group name in binding parameters with group number with prefix.
                        cmdletRecord.Parameters.Add(string.Format(DirGroupName, groupNumber), groupElm.Attribute(AttributeName).Value.ToString());
                    }

                    // Collects the parameter keys that contain "Privilege" and have the value Yes.
                    // For example, UserConfigPrivilege=Yes and LoginPrivilege=No gives enabled
                    // [UserConfigPrivilege].
                    List<string> enabledPrevlges = cmdletRecord.Parameters.Where(x => x.Value.ToString().Equals("Yes", StringComparison.InvariantCultureIgnoreCase) && x.Key.Contains(Privilege))
                        .Select(x => x.Key).ToList();

                    // The same selection for No; in the example above, disabled becomes
                    // [LoginPrivilege].
                    List<string> disabledPrevlges = cmdletRecord.Parameters.Where(x => x.Value.ToString().Equals("No", StringComparison.InvariantCultureIgnoreCase) && x.Key.Contains(Privilege))
                        .Select(x => x.Key).ToList();

                    // When no privilege parameter is bound, no GroupPrivilege key is added.
                    if ((enabledPrevlges.Count != 0 || disabledPrevlges.Count != 0))
                    {
                        List<int> prevlgeValues = new List<int>();
                        List<int> actualPrevlgeValues = new List<int>();
                        List<int> disabledPrevlgeValues = new List<int>();

                        // Produces a name such as "DIR_GRPACCT2_PRIV" for group 2.
                        string groupPrivilegeElement = string.Format(GroupPrivRegex, groupNumber);
                        // Takes the first descendant whose local name is contained in that string,
                        // ignoring case, and reads its first attribute as the current
                        // comma-separated privilege list. If no element matches, the null result
                        // throws, and ValidateCmdletRecord logs and rethrows that exception.
                        string actualPrivValue = (from dirRootElement in parsedResult.Descendants(RootElementName).Descendants()
                                                  where groupPrivilegeElement.Contains(dirRootElement.Name.LocalName, StringComparison.InvariantCultureIgnoreCase)
                                                  select dirRootElement).FirstOrDefault().FirstAttribute.Value;

                        if (enabledPrevlges.Count != 0)
                        {
                            // Each key name is parsed case-insensitively as a
                            // CmdletParameter.Privilege member, and the member's integer is used
                            // as the privilege code. Every key that contains "Privilege" must
                            // therefore name a member of that enum.
                            prevlgeValues = enabledPrevlges.Select(x => (int)(CmdletParameter.Privilege)Enum.Parse(typeof(CmdletParameter.Privilege), x, true)).ToList();
                        }

                        // Checking if existing privilege is not an empty value then converting it in list with int values. 
                        if (!string.IsNullOrEmpty(actualPrivValue))
                        {
                            // Splits the current value, e.g. "1,2,4", into [1,2,4]; int.Parse
                            // throws if any entry is not a number.
                            actualPrevlgeValues = actualPrivValue.Split(',').Select(int.Parse).ToList();

                            // Combining existing privilege value with requested privilege value and ordering them in ascending.
                            prevlgeValues = prevlgeValues.Concat(actualPrevlgeValues).OrderBy(v => v).ToList();
                        }

                        // Removal happens after the merge, so No wins when a privilege is both
                        // current and disabled. Trace: enabled [4], current "1,2,4", disabled [2];
                        // concat and sort gives [1,2,4,4], Except [2] gives [1,4], which is joined
                        // as "1,4". Except also removes the duplicate 4. If every value is
                        // removed, the stored value is "".
                        if (disabledPrevlges.Count != 0)
                        {
                            disabledPrevlgeValues = disabledPrevlges.Select(x => (int)(CmdletParameter.Privilege)Enum.Parse(typeof(CmdletParameter.Privilege), x, true)).ToList();
                        }

                        // Deducting the disabled privilegs from the requested privilege combined with the existing privilege. 
                        prevlgeValues = prevlgeValues.Except(disabledPrevlgeValues).ToList();

                        // Joining privilege values as comma separated values. 
                        var privGetValueToSet = string.Join(",", prevlgeValues);

                        // Storing group privilege value in binding parameters with group number with prefix. 
                        cmdletRecord.Parameters.Add(string.Format(DirGroupPivilige, groupNumber), privGetValueToSet);
                    }

                    // The SID is copied only when the parameter was bound, which includes an empty
                    // string.
                    if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.DirectoryGroup.GroupSID.ToString()))
                    {
                        // Storing group SID in binding parameters with group number with prefix. 
                        var groupSIDValue = cmdletRecord.Parameters[CmdletParameter.DirectoryGroup.GroupSID.ToString()].ToString();
                        cmdletRecord.Parameters.Add(string.Format(DirGroupSID, groupNumber), groupSIDValue);
                    }
                }
                else
                {
                    // The lookup ran, but no group element matched the given name.
                    validated = false;

                    // Abort cmdlet processing if the given group name does not exist.
                    ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "The given group name does not exist.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");
                    // The error text comes from the resource string table.
                    errorMessage = ResourceStringHandler.GetString("MSG_DIRECTORY_GROUP_NAME_ABSENT_ERROR");
                }
            }
            else
            {
                // This error is used when the processed read result is empty.
                errorMessage = ResourceStringHandler.GetString("MSG_ERROR_UPDATE_FAILED");
                validated = false;
            }

            // Returing the validated flag to cmdlet's validation method
            if (!validated)
            {
                // The record is marked ERROR in CustomData, and the response carries the
                // connection's IP and hostname for the caller's output.
                StatusInfo statusInfo = new StatusInfo(StatusCategory.General, errorMessage, null);
                cmdletRecord.CustomData[CustomData.Status.ToString()] = StatusType.ERROR;
                reponse = new ReturnStatus(connection.IP, connection.Hostname, statusInfo, StatusType.ERROR);
            }

            // Setting the output type back to what user's preference for final output. 
            cmdletRecord.Parameters[CommonInputParameter.OutputType.ToString()] = actualOutputTypeValue;

            // Log end of directory info collection.
            ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");
            // OutputType has been restored to the caller's value on both the success and the
            // failure paths before this return.
            return new Tuple<bool, object>(validated, reponse);
        }

        // Pairs with BeginCommand, whose manager must already exist here.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
