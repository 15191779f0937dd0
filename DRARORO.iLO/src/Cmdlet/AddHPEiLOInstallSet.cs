/*
 * Checks and normalizes a PowerShell cmdlet's install set, which is a named list of steps given as
 * parallel arrays: Command, Filename, ComponentName, UpdatableBy and WaitTimeSeconds, where index
 * i of each array describes step i. BeginCommand sets a security protocol with a new
 * SecurityProtocolManager, and EndCommand resets it with that same instance, so EndCommand depends
 * on BeginCommand having run first. For each connection's record, ValidateCmdletRecord checks that
 * every step has the parameter its command needs and blanks or zeroes values that do not apply to
 * a step. It also requires every supplied per-step array to match Command in length and rewrites
 * UpdatableBy values to fixed casing. ProcessOutput passes Redfish results through
 * ConvertRedfishResponse, which yields a ReturnStatus or null. Failures in either stage are logged
 * with message, inner exception and stack trace, then rethrown through ErrorHandler.GetException.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Linq;
using System.Text;
using DRARORO.Framework.Core;
using DRARORO.iLO.Response;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using System.Reflection;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Exposed as Add-HPEiLOInstallSet with Connection as the target identifier; the record-level
    /// methods below read a single Connection from each record's parameters rather than the array.
    /// </summary>
    [Cmdlet(VerbsCommon.Add,"HPEiLOInstallSet",ConfirmImpact = ConfirmImpact.None, SupportsPaging = false, RemotingCapability = RemotingCapability.None, SupportsShouldProcess = false, SupportsTransactions = false)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class AddHPEiLOInstallSet : CmdletBase
    {

        #region parameters

        private Connection[] m_Connection = null;

        // Mandatory, and can be bound from the pipeline either by value or by property name.
        [ValidateNotNullOrEmpty()]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, Mandatory = true, ValueFromRemainingArguments = false)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        private String m_Name = null;

        // Required; it must be 1 to 64 characters, and the pattern limits it to letters, digits,
        // space and the listed bracket and symbol characters.
        [ValidateNotNullOrEmpty()]
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, Mandatory = true, ValueFromRemainingArguments = false)]
        [ValidateLength(1, 64)]
        [ValidatePattern("^[a-zA-Z0-9_(){}\\[\\]!@$%^ &`~]+$")]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        private String m_Description = null;

        // Optional, but when it is given it must be 1 to 64 characters long.
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, Mandatory = false, ValueFromRemainingArguments = false)]
        [ValidateLength(1, 64)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        // Held as a string rather than a switch; the ValidateSet below accepts only Yes or No, in
        // any letter case.
        private String m_IsRecoverySet = null;

        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, Mandatory = false, ValueFromRemainingArguments = false)]
        [ValidateSet(new string[] { "Yes", "No" }, IgnoreCase = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String IsRecoverySet
        {
            get { return m_IsRecoverySet; }
            set { m_IsRecoverySet = value; }
        }

        private string[] m_Command = null;

        // One entry per step. IgnoreCase lets values arrive in any casing, which is why
        // ValidateCmdletRecord compares them with InvariantCultureIgnoreCase. Its length sets the
        // count that Filename, ComponentName, UpdatableBy and WaitTimeSeconds must match when they
        // are given.
        [ValidateNotNullOrEmpty()]
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, Mandatory = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        [ValidateSet(new String[] { "ApplyUpdate", "ResetServer", "ResetBmc", "Wait" }, IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String[] Command
        {
            get { return m_Command; }
            set { m_Command = value; }
        }

        private String[] m_Filename = null;

        // Required in practice as soon as any step is not Wait. PowerShell applies the length and
        // pattern checks to each element. Entries at Wait positions are replaced with N/A during
        // validation.
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, Mandatory = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        [ValidateNotNullOrEmpty()]
        [ValidatePattern("^[A-Za-z0-9-._]+$")]
        [ValidateLength(1, 64)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String[] Filename
        {
            get { return m_Filename; }
            set { m_Filename = value; }
        }

        private String[] m_ComponentName = null;

        // Mandatory, with one name per step, and each name must be 1 to 64 characters.
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, Mandatory = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        [ValidateNotNullOrEmpty()]
        [ValidateLength(1, 64)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String[] ComponentName
        {
            get { return m_ComponentName; }
            set { m_ComponentName = value; }
        }

        private string[][] m_UpdatableBy = null;

        // Jagged, with one inner list per step, so a single step can name several of Bmc, Uefi and
        // RuntimeAgent. Validation rewrites each recognized value to the casing listed here.
        [ValidateNotNullOrEmpty()]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateCustomJaggedArraySet(new string[] { "Bmc", "Uefi", "RuntimeAgent" })]
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, Mandatory = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        public String[][] UpdatableBy
        {
            get { return m_UpdatableBy; }
            set { m_UpdatableBy = value; }
        }

        private uint[] m_WaitTimeSeconds = null;

        // Required in practice once any step is Wait. Entries at non-Wait positions end as 0; for
        // example, Command Wait,ApplyUpdate with WaitTimeSeconds 30,5 becomes 30,0 with one
        // warning.
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, Mandatory = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public uint[] WaitTimeSeconds
        {
            get { return m_WaitTimeSeconds; }
            set { m_WaitTimeSeconds = value; }
        }


        // Defaults to Object and accepts any letter case of the three listed values.
        private String m_OutputType = "Object";

        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, Mandatory = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        [ValidateNotNullOrEmpty]
        [ValidateSet(new String[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        // SwitchParameter converts implicitly to and from bool, so the switch is stored as a plain
        // bool field.
        private bool m_Force = false;

        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, Mandatory = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }

       #endregion parameters

        #region const and var

        // Assigned in BeginCommand and used again in EndCommand to undo what it set; it stays null
        // until BeginCommand runs.
        SecurityProtocolManager securityProtocolMgr;

        #endregion

        #region override methods
        // Sets the security protocol once for the whole command, before any record is validated.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }
        // Rewrites one record's parameters in place and returns true with that same record. Any
        // failure inside the try is logged and rethrown, so this method never returns false.
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            Connection connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;
            String methodName = MethodBase.GetCurrentMethod().Name;

            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");

                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Validating the parameter values.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, true, "");

                //Command Validation.
                string[] CommandParameter = cmdletRecord.Parameters[CmdletParameter.InstallSet.Command.ToString()] as string[];
                // Each step needs its companion parameter: a Wait step needs WaitTimeSeconds and
                // any other command needs Filename. For example, Command ApplyUpdate,Wait with
                // only Filename fails on the second step, and the message names
                // Command,WaitTimeSeconds.
                foreach (string commandParameter in CommandParameter)
                {
                    if ((commandParameter.Equals("Wait", StringComparison.InvariantCultureIgnoreCase)) && (!cmdletRecord.Parameters.ContainsKey(CmdletParameter.InstallSet.WaitTimeSeconds.ToString())))
                    {
                        throw new Exception(String.Format(ResourceStringHandler.GetString("MSG_MISSING_PARAMETER"), CmdletParameter.InstallSet.Command.ToString() + "," + CmdletParameter.InstallSet.WaitTimeSeconds.ToString()));
                    }
                    else if ((!commandParameter.Equals("Wait", StringComparison.InvariantCultureIgnoreCase)) && (!cmdletRecord.Parameters.ContainsKey(CmdletParameter.InstallSet.Filename.ToString())))
                    {
                        throw new Exception(String.Format(ResourceStringHandler.GetString("MSG_MISSING_PARAMETER"), CmdletParameter.InstallSet.Command.ToString() + "," + CmdletParameter.InstallSet.Filename.ToString()));
                    }
                }

                // file Name Parameter Validation.
                if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.InstallSet.Filename.ToString()))
                {
                    String[] tempFilename = cmdletRecord.Parameters[CmdletParameter.InstallSet.Filename.ToString()] as String[];
                    // Filename[i] is paired with Command[i], so the loop walks the filenames and
                    // looks up the command at the same index.
                    for (int i = 0; i < tempFilename.Length; i++)
                    {
                        if (CommandParameter[i].Equals("Wait", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (!string.IsNullOrWhiteSpace(tempFilename[i]))
                            {
                                WriteWarning(String.Format("{0} value is ignored for {1} - {2}", CmdletParameter.InstallSet.Filename.ToString(), CmdletParameter.InstallSet.Command.ToString(), CommandParameter[i]));
                            }
                            // A Wait step carries no file, so its slot is set to N/A whether or
                            // not a value was supplied, which keeps the array aligned with
                            // Command.
                            tempFilename[i] = "N/A";
                        }
                    }
                    cmdletRecord.Parameters[CmdletParameter.InstallSet.Filename.ToString()] = tempFilename as string[];
                }

                // other than command array validation.
                int NoOfElement = (cmdletRecord.Parameters[CmdletParameter.InstallSet.Command.ToString()] as string[]).Length;
                // Each optional per-step array that is present must have exactly NoOfElement
                // entries; absent keys are skipped, and a mismatch throws.
                ValidateArrayLength(cmdletRecord, NoOfElement, CmdletParameter.InstallSet.Filename.ToString());
                ValidateArrayLength(cmdletRecord, NoOfElement, CmdletParameter.InstallSet.ComponentName.ToString());
                ValidateArrayLength(cmdletRecord, NoOfElement, CmdletParameter.InstallSet.UpdatableBy.ToString());
                ValidateArrayLength(cmdletRecord, NoOfElement, CmdletParameter.InstallSet.WaitTimeSeconds.ToString());

                //WaitTimeSeconds Parameter Validation.
                if ((cmdletRecord.Parameters.ContainsKey(CmdletParameter.InstallSet.WaitTimeSeconds.ToString())))
                {
                    uint[] WaitTimeSeconds = cmdletRecord.Parameters[CmdletParameter.InstallSet.WaitTimeSeconds.ToString()] as uint[];

                    // Zeroing happens on the array the record holds, so later stages see 0 for
                    // every non-Wait step; a 0 that is already present raises no warning.
                    for (int i = 0; i < WaitTimeSeconds.Length; i++)
                    {
                        if ((!CommandParameter[i].Equals("Wait", StringComparison.InvariantCultureIgnoreCase)) && (WaitTimeSeconds[i] != 0))
                        {
                            WriteWarning(String.Format("{0} value is ignored for {1} - {2}", CmdletParameter.InstallSet.WaitTimeSeconds.ToString(), CmdletParameter.InstallSet.Command.ToString(), CommandParameter[i]));
                            WaitTimeSeconds[i] = 0;
                        }
                    }
                }

                // Updatable By Parameter validation
                string[][] sUpdatableBy = cmdletRecord.Parameters[CmdletParameter.InstallSet.UpdatableBy.ToString()] as string[][];

                // Values are normalized in place inside each inner array, and a value that matches
                // none of the three cases is left as typed.
                foreach (string[] sUpdatable in sUpdatableBy)
                {
                    //capitalize first letter of input parameter
                    int iIndex = 0;
                    foreach (string caller in sUpdatable)
                    {
                        // The lowercased value selects the canonical spelling; for example, uEfI
                        // becomes Uefi and RUNTIMEAGENT becomes RuntimeAgent.
                        switch (caller.ToLower())
                        {
                            case "bmc":
                                sUpdatable[iIndex] = "Bmc";
                                break;
                            case "uefi":
                                sUpdatable[iIndex] = "Uefi";
                                break;
                            case "runtimeagent":
                                sUpdatable[iIndex] = "RuntimeAgent";
                                break;
                        }
                        // The separate counter tracks the element's position, because foreach
                        // cannot assign to its iteration variable.
                        iIndex++;
                    }
                } 

                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");
                return new Tuple<bool, object>(true, cmdletRecord);
            }
            catch (Exception ex)
            {
                // The ERROR log keeps the full exception detail, while the rethrown exception
                // built by ErrorHandler carries only ex.Message.
                String strlog = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, DRARORO.Framework.Logging.Logger.Level.ERROR, cmdletRecord, false, strlog);
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        // Dispatches on the connection's protocol. Only Redfish has a case, so for any other
        // protocol the method logs Begin and End and returns null.
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            String methodName = MethodBase.GetCurrentMethod().Name;
            Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;

            object returnResponse = null;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");

                CommunicationProtocolType communicationProtocol = connection.ConnectionType;
                switch (communicationProtocol)
                {
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting JSON response to its respective output object.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, true, "");
                        returnResponse = this.ConvertRedfishResponse(cmdletRecord, output);
                        break;
                }

                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");
                return returnResponse;
            }
            catch (Exception ex)
            {
                String strlog = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, DRARORO.Framework.Logging.Logger.Level.ERROR, cmdletRecord, false, strlog);
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        // Returns either a ReturnStatus or null. A ReturnStatus passes through, and an ERROR
        // status first has its category set to General. Null input, or output of any other type
        // including an AddInstallSet, yields null.
        public object ConvertRedfishResponse(CmdletRecord cmdletRecord, object output)
        {
            ReturnStatus returnObject = null;
            if (output!=null)
            {
                returnObject = output as ReturnStatus;
                if (returnObject == null)
                {
                    AddInstallSet response = output as AddInstallSet;
                    // An AddInstallSet that has a name ends in null, the same result as every
                    // other output that is not a ReturnStatus.
                    if (response != null && response.Name != null)
                    {
                        returnObject = null;
                    }
                }
                else if(returnObject.Status == Common.StatusType.ERROR)
                {
                    // The category is changed on the StatusInfo object itself, so the returned
                    // ReturnStatus carries General.
                    StatusInfo statusInfo = returnObject.StatusInfo;
                    statusInfo.Category = StatusCategory.General;
                }
            }

            return returnObject;
        }

        #endregion override methods

        #region Private Methods

        // Compares one parameter's array length with arrayCount and does nothing when the key is
        // absent. For example, an arrayCount of 3 with a two-entry ComponentName throws
        // MSG_ARRAY_COUNT naming Command, ComponentName.
        private void ValidateArrayLength(CmdletRecord m_CmdletRecord, Int32 arrayCount, String ValidateParameter)
        {
            if (m_CmdletRecord.Parameters.ContainsKey(ValidateParameter))
            {
                String[][] CastedArray = null;
                UInt32[] CastedArray2 = null;
                // Filename and ComponentName read as String[]. A String[][] is not a String[], so
                // the as cast gives null for UpdatableBy and the branch below handles it.
                String[] CastedArray3 = m_CmdletRecord.Parameters[ValidateParameter] as String[]; // filename
                if (CastedArray3 == null)
                {
                    if (ValidateParameter.Equals(CmdletParameter.InstallSet.UpdatableBy.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        CastedArray = m_CmdletRecord.Parameters[ValidateParameter] as String[][];  // updatableBy
                    }
                    else
                    {
                        // Any key other than UpdatableBy that is not a String[] is cast directly,
                        // so a value of some other type throws InvalidCastException rather than
                        // being skipped.
                        CastedArray2 = (UInt32[])m_CmdletRecord.Parameters[ValidateParameter];    // waitimeseconds
                    }
                }

                if ((CastedArray3 != null && arrayCount != CastedArray3.Length) || ((CastedArray2 != null && arrayCount != CastedArray2.Length)) || ((CastedArray != null && arrayCount != CastedArray.Length)))
                {
                    // The message lists Command first and then the parameter that failed to match
                    // it.
                    string parameters = String.Join(", ", CmdletParameter.InstallSet.Command.ToString(), ValidateParameter);
                    throw new Exception(String.Format(ResourceStringHandler.GetString("MSG_ARRAY_COUNT"), parameters));
                }
            }


        }
        #endregion Private Methods

        #region Completion Step

        // Restores the security protocol through the manager that BeginCommand created; if
        // BeginCommand had not assigned the field, this call would throw.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion

    }
}
