/*
 * Reads the directory group account settings from each target connection and turns RIBCL replies
 * into DirectoryGroupInfo objects. BeginCommand sets the process security protocol through a
 * SecurityProtocolManager, and EndCommand resets it through that same instance, so the field must
 * be set before EndCommand runs. For each cmdlet record, ProcessOutput checks the connection type
 * and, for RIBCL, hands the raw reply text to ConvertRIBCLResponse. That method deserializes the
 * XML and builds up to six group entries from the numbered name, privilege and SID fields.
 * SetGroupPrivilege parses each comma-separated privilege list into "Yes" flags on the entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using static DRARORO.iLO.Common.CmdletParameter;
using Privilege = DRARORO.iLO.Common.CmdletParameter.Privilege;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;
using DRARORO.Framework.Logging;
namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// GetHPEiLODirectoryGroup cmdlet is to retrieve directory group settings.
    /// </summary>
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true),
    Cmdlet(VerbsCommon.Get, "HPEiLODirectoryGroup"), Product(Company = "DRARORO", Device = "iLO")]
    public class GetHPEiLODirectoryGroup : CmdletBase, IProcessRIBCL<DirectoryGroupInfo>
    {
        // Written to each privilege property named in a group's privilege list; properties not
        // named keep whatever value a new GroupAccountInfo starts with.
        private const string Yes = "Yes";
        private Connection[] m_Connection;
        // Holds "Object" when -OutputType is omitted; the ValidateSet on the property limits it to
        // Object, RawRequest or RawResponse, ignoring case.
        private string m_OutputType = "Object";
        // Created in BeginCommand and used again in EndCommand, so one instance spans all records
        // of a single invocation.
        private SecurityProtocolManager securityProtocolMgr;

        /// <summary>
        /// Connection objects of the targets
        /// </summary>
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate),
        ValueExtensibilityType(ExtensibilityType.None),
        Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty()]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        /// <summary>
        /// Define OutputType output to cmdlet
        /// </summary>
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal),
        ValueExtensibilityType(ExtensibilityType.None),
        ValidateSet(new string[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true), ValidateNotNullOrEmpty(),
        Parameter(Mandatory = false)]
        public String OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();

            // Applied once before any record is processed; EndCommand undoes it with
            // ResetSecurityProtocol on the same instance.
            securityProtocolMgr.SetSecurityProctocol();
        }
        /// <summary>
        /// Defines output processing
        /// </summary>
        /// <param name="cmdletRecord">cmdlet object having request and response</param>
        /// <param name="output">raw response</param>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            object psObj = null;
            string methodName = MethodBase.GetCurrentMethod().Name;
            // The connection is taken from this record's own parameters, keyed by the enum
            // member's name, so logging and conversion use the target that produced this output.
            Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, string.Empty);
                CommunicationProtocolType communicationProtocol = connection.ConnectionType;
                // Only RIBCL has a case; for any other connection type psObj stays null, and null
                // is returned after the End message is logged.
                switch (communicationProtocol)
                {
                    case CommunicationProtocolType.RIBCL:
                        {
                            ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, string.Empty);
                            // The raw output is passed as text through ToString because
                            // ConvertRIBCLResponse deserializes from an XML string.
                            psObj = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                            break;
                        }
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false, string.Empty);
                return psObj;
            }
            catch (Exception exception)
            {
                // Builds one entry with each part on its own line, for example a newline then
                // "ExceptionMessage:<message>." followed by the inner exception and the stack
                // trace in the same form.
                string logMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, exception.Message, exception.InnerException, exception.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, logMessage);
                // After logging the full details, the failure is rethrown as the exception
                // ErrorHandler.GetException builds from the connection and the original message
                // only, so the stack trace survives only in the log entry.
                throw ErrorHandler.GetException(connection.ConnectedVia, exception.Message);
            }

        }
        /// <summary>
        /// Convert RIBCL powershell object. Here output corresponds to the RawRIBCL response
        /// </summary>
        /// <param name="cmdletRecord">cmdlet object having request and response</param>
        /// <param name="rawRIBCLResponse">raw RIBCL response</param>
        public DirectoryGroupInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // The reply must deserialize as GET_DIR_CONFIG; a failure here propagates to the catch
            // in ProcessOutput.
            GET_DIR_CONFIG requestedObject = XMLSerializer.Deserialize<GET_DIR_CONFIG>(rawRIBCLResponse);
            DirectoryGroupInfo psObject = new DirectoryGroupInfo();
            List<GroupAccountInfo> grpAcctList = new List<GroupAccountInfo>();
            #region
            // Six fixed slots are checked in order, and a slot becomes an entry only if its name
            // comes back non-null and non-empty. For example, if only slots 1 and 4 have names,
            // the result holds two entries in the order 1, 4 with no gap, and the slot number is
            // not kept.
            if (!string.IsNullOrEmpty(Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT1_NAME.VALUE)))
            {
                GroupAccountInfo grp1 = new GroupAccountInfo();
                grp1.GroupName = Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT1_NAME.VALUE);
                // The privilege value is a comma-separated list of Privilege names; a null or
                // empty value leaves all flags on the entry unset.
                SetGroupPrivilege(grp1, Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT1_PRIV.VALUE));
                // The SID is copied as returned and may be null or empty even when the name is
                // present.
                grp1.GroupSID = Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT1_SID.VALUE);
                grpAcctList.Add(grp1);
            }
            if (!string.IsNullOrEmpty(Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT2_NAME.VALUE)))
            {
                GroupAccountInfo grp2 = new GroupAccountInfo();
                grp2.GroupName = Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT2_NAME.VALUE);
                SetGroupPrivilege(grp2, Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT2_PRIV.VALUE));
                grp2.GroupSID = Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT2_SID.VALUE);
                grpAcctList.Add(grp2);
            }
            if (!string.IsNullOrEmpty(Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT3_NAME.VALUE)))
            {
                GroupAccountInfo grp3 = new GroupAccountInfo();
                grp3.GroupName = Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT3_NAME.VALUE);
                SetGroupPrivilege(grp3, Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT3_PRIV.VALUE));
                grp3.GroupSID = Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT3_SID.VALUE);
                grpAcctList.Add(grp3);
            }
            if (!string.IsNullOrEmpty(Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT4_NAME.VALUE)))
            {
                GroupAccountInfo grp4 = new GroupAccountInfo();
                grp4.GroupName = Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT4_NAME.VALUE);
                SetGroupPrivilege(grp4, Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT4_PRIV.VALUE));
                grp4.GroupSID = Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT4_SID.VALUE);
                grpAcctList.Add(grp4);
            }
            if (!string.IsNullOrEmpty(Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT5_NAME.VALUE)))
            {
                GroupAccountInfo grp5 = new GroupAccountInfo();
                grp5.GroupName = Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT5_NAME.VALUE);
                SetGroupPrivilege(grp5, Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT5_PRIV.VALUE));
                grp5.GroupSID = Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT5_SID.VALUE);
                grpAcctList.Add(grp5);
            }
            if (!string.IsNullOrEmpty(Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT6_NAME.VALUE)))
            {
                GroupAccountInfo grp6 = new GroupAccountInfo();
                grp6.GroupName = Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT6_NAME.VALUE);
                SetGroupPrivilege(grp6, Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT6_PRIV.VALUE));
                grp6.GroupSID = Complex.ComplexGet<string, GET_DIR_CONFIG>(requestedObject, x => x.DIR_GRPACCT6_SID.VALUE);
                grpAcctList.Add(grp6);
            }
            // When no slot has a name, this is an empty array rather than null.
            psObject.GroupAccountInfo = grpAcctList.ToArray();
            #endregion
            // Common properties are filled in only after the group list is attached, on the same
            // object that is returned.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, psObject);
            return psObject;
        }
        /// <summary>
        /// Set group privilege
        /// </summary>
        /// <param name="grp">group info</param>
        /// <param name="groupPrivilege">group privilege comma separated</param>
        private void SetGroupPrivilege(GroupAccountInfo grp, string groupPrivilege)
        {
            // A null or empty list sets no flags and does not throw.
            if (!string.IsNullOrEmpty(groupPrivilege))
            {
                // Splits on commas only. For example, "LoginPrivilege,RemoteConsolePrivilege"
                // yields two names. A trailing comma yields an empty element, which makes the
                // parse below fail.
                string[] arrayGroupPrivilege = groupPrivilege.Split(',');
                // Enum.Parse with this overload is case-sensitive and throws ArgumentException for
                // an unknown or empty name. Because the whole list is parsed before the loop runs,
                // one bad name means no flag is set for this group, and the exception ends the
                // conversion in ProcessOutput's catch.
                Privilege[] arrayPriv = arrayGroupPrivilege.Select(x => (Privilege)Enum.Parse(typeof(Privilege), x)).ToArray();
                foreach (Privilege p in arrayPriv)
                {
                    // A parsed value with no case here sets nothing, and a repeated name just sets
                    // the same flag again, so flags only ever change from unset to "Yes".
                    switch (p)
                    {

                        case Privilege.iLOConfigPrivilege:
                            {
                                grp.iLOConfigPrivilege = Yes;
                                break;
                            }
                        case Privilege.LoginPrivilege:
                            {
                                grp.LoginPrivilege = Yes;
                                break;
                            }
                        case Privilege.RemoteConsolePrivilege:
                            {
                                grp.RemoteConsolePrivilege = Yes;
                                break;
                            }
                        case Privilege.UserConfigPrivilege:
                            {
                                grp.UserConfigPrivilege = Yes;
                                break;
                            }
                        case Privilege.VirtualMediaPrivilege:
                            {
                                grp.VirtualMediaPrivilege = Yes;
                                break;
                            }
                        case Privilege.VirtualPowerAndResetPrivilege:
                            {
                                grp.VirtualPowerAndResetPrivilege = Yes;
                                break;
                            }
                    }
                }
            }
        }
        /// <summary>
        /// Defines cmdlet EndProcessing method. Any post request operation shall be defined here
        /// </summary>
        /// <param name="lstCmdletRecord">cmdlet records of the processed requests</param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the protocol setting applied in BeginCommand, using the manager created
            // there.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
