/*
 * Defines the Invoke-HPEiLORepositoryComponent cmdlet, which takes a task name, file name, command
 * and updater list for each connection and shapes every record before and after the request.
 * BeginCommand sets up the security protocol through a SecurityProtocolManager, and EndCommand
 * later resets it. ValidateCmdletRecord rewrites the record in place: StartAfter and Expire become
 * UTC strings, and UpdatableBy entries get fixed casing. ProcessOutput passes only Redfish replies
 * to ConvertRedfishResponse, which returns a ReturnStatus and null for anything else. Both hook
 * methods log any exception and then rethrow one built by ErrorHandler.
 */
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Reflection;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// The Invoke-HPEiLORepositoryComponent cmdlet invokes an update or reset task for a repository component on the iLO RESTful API.
    /// </summary>
    /// <seealso cref="System.Management.Automation.PSCmdlet" />
    [Cmdlet(VerbsLifecycle.Invoke, "HPEiLORepositoryComponent",
        SupportsShouldProcess = true,
        ConfirmImpact = ConfirmImpact.None,
        RemotingCapability = RemotingCapability.None)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class InvokeHPEiLORepositoryComponent : CmdletBase
    {
        Response.Connection[] m_Connection;

        [Parameter(Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, Position = 0)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        string[] m_TaskName;
        // Each element is 1 to 64 characters; besides letters, digits and underscore, the pattern
        // allows space and the symbols ( ) { } [ ] ! @ $ % ^ & ` ~, so "Update (phase 2)" is
        // accepted.
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateLength(1, 64)]
        [ValidatePattern("^[a-zA-Z0-9_(){}\\[\\]!@$%^ &`~]+$")]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public string[] TaskName
        {
            get { return m_TaskName; }
            set { m_TaskName = value; }
        }

        string[] m_Filename;
        // Each element is 1 to 64 characters and must match the pattern, so spaces and slashes
        // fail while "fw_2.10.bin" passes.
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateLength(1, 64)]
        [ValidatePattern("^[A-Za-z0-9-._]+$")]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public string[] Filename
        {
            get { return m_Filename; }
            set { m_Filename = value; }
        }

        string[] m_Command;
        // Only ApplyUpdate, ResetServer or ResetBmc are accepted, compared without regard to case,
        // so "resetbmc" binds too.
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateSet(new[] { "ApplyUpdate", "ResetServer", "ResetBmc" }, IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public string[] Command
        {
            get { return m_Command; }
            set { m_Command = value; }
        }

        // Optional; when given, ValidateCmdletRecord replaces the record's value with a UTC string
        // in the form yyyy-MM-ddTHH:mm:ssZ.
        DateTime[] m_Expire;
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public DateTime[] Expire
        {
            get { return m_Expire; }
            set { m_Expire = value; }
        }

        // Optional; ValidateCmdletRecord converts it to a UTC string in the same way as Expire.
        DateTime[] m_StartAfter;
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public DateTime[] StartAfter
        {
            get { return m_StartAfter; }
            set { m_StartAfter = value; }
        }

        string[] m_UpdateRecoverySet;
        // Yes or No, compared without regard to case; unlike most parameters here, it has no
        // ValidateNotNullOrEmpty.
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateSet(new[] { "Yes", "No" }, IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] UpdateRecoverySet
        {
            get { return m_UpdateRecoverySet; }
            set { m_UpdateRecoverySet = value; }
        }

        // A jagged array checked by ValidateCustomJaggedArraySet against the Bmc, Uefi and
        // RuntimeAgent constants; ValidateCmdletRecord reads the record's UpdatableBy entry as a
        // flat string array and fixes the casing of its entries.
        string[][] m_UpdatableBy;
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateCustomJaggedArraySet(new[] { iLO.Common.UpdatableBy.Bmc, DRARORO.iLO.Common.UpdatableBy.Uefi, DRARORO.iLO.Common.UpdatableBy.RuntimeAgent })]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public string[][] UpdatableBy
        {
            get { return m_UpdatableBy; }
            set { m_UpdatableBy = value; }
        }

        bool m_TPMOverride;
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter TPMOverride
        {
            get { return m_TPMOverride; }
            set { m_TPMOverride = value; }
        }

        // Defaults to Object; RawRequest and RawResponse are the other accepted values, matched
        // without regard to case.
        string m_OutputType = "Object";

        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet(new[] { DRARORO.iLO.Common.CmdletOutputType.Object, DRARORO.iLO.Common.CmdletOutputType.RawRequest, DRARORO.iLO.Common.CmdletOutputType.RawResponse }, IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        bool m_Force;

        [Parameter(Mandatory = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }

        // Set in BeginCommand and read in EndCommand; it is null until BeginCommand runs.
        private DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr;

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new iLO.Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// To validate the record.
        /// </summary>
        /// <param name="cmdletRecord">The cmdlet record.</param>
        /// <returns>True, Output - by default.</returns>
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            // Stays true on every path, and output stays null, so every record that gets through
            // is reported valid; a failure shows up only as the exception thrown from the catch
            // block.
            bool isValidRecord = true;
            ReturnStatus output = null;

            //Getting iLO connection used for logging
            Response.Connection connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Response.Connection;

            // All three conversions share one try block, so any cast or parse failure is logged
            // against the connection read above and then rethrown.
            try
            {
                //To convert StartAfter parameter value from local to UTC time
                if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.InvokeRepository.StartAfter.ToString()))
                {
                    // A DateTime value is used as it is, keeping its Kind; any other value is
                    // converted to a string and parsed back.
                    object startAfterValue = cmdletRecord.Parameters[CmdletParameter.InvokeRepository.StartAfter.ToString()];
                    // ToUniversalTime treats a Local or Unspecified Kind as machine-local time and
                    // leaves a Utc value unchanged; on a UTC+2 machine, a local 10:30:00 becomes
                    // 08:30:00, and the format writes T and Z as literal characters.
                    DateTime startAfter = startAfterValue is DateTime ? (DateTime)startAfterValue : Convert.ToDateTime(startAfterValue.ToString());
                    string convertStartAfter = startAfter.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
                    // From here on the record holds a string rather than a DateTime, so later
                    // steps that read StartAfter get text.
                    cmdletRecord.Parameters[CmdletParameter.InvokeRepository.StartAfter.ToString()] = convertStartAfter;
                }

                //To convert Expire parameter value from local to UTC time
                if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.InvokeRepository.Expire.ToString()))
                {
                    object expireValue = cmdletRecord.Parameters[CmdletParameter.InvokeRepository.Expire.ToString()];
                    // Same rule as StartAfter: a DateTime keeps its Kind, and any other value goes
                    // through Convert.ToDateTime on its string form.
                    DateTime expire = expireValue is DateTime ? (DateTime)expireValue : Convert.ToDateTime(expireValue.ToString());
                    string convertExpire = expire.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
                    // Overwrites the record's Expire with the UTC string; for example, a local
                    // 23:00:00 on a UTC-5 machine becomes 04:00:00Z on the following day.
                    cmdletRecord.Parameters[CmdletParameter.InvokeRepository.Expire.ToString()] = convertExpire;
                }

                // Convert updatable by
                String[] updatableBy = cmdletRecord.Parameters[CmdletParameter.InstallSet.UpdatableBy.ToString()] as String[];
                // foreach gives no index, so this counter tracks which slot to overwrite;
                // assigning to array elements during a foreach over that array is allowed.
                int iUpdatableBy = 0;
                // The array is changed in place, so the record's own array ends up with the fixed
                // spelling; for example, {"bmc", "UEFI"} becomes {"Bmc", "Uefi"}.
                foreach (var field in updatableBy)
                {
                    // Matching uses the lower-cased value; an entry that matches none of the three
                    // cases is left unchanged.
                    switch (field.ToLower())
                    {
                        case "bmc":
                            updatableBy[iUpdatableBy] = "Bmc";
                            break;
                        case "uefi":
                            updatableBy[iUpdatableBy] = "Uefi";
                            break;
                        case "runtimeagent":
                            updatableBy[iUpdatableBy] = "RuntimeAgent";
                            break;
                    }
                    // Advanced for every entry, whether it matched or not, so the counter stays
                    // aligned with the foreach position.
                    ++iUpdatableBy;
                }

            }
            catch (Exception exception)
            {
                //Add exception in log file.
                string logException = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, exception.Message, exception.InnerException, exception.StackTrace);
                // The log entry carries the message, inner exception and stack trace; the
                // exception thrown next is built by ErrorHandler.GetException from the message
                // alone.
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, logException);

                throw ErrorHandler.GetException(connection.ConnectedVia, exception.Message);
            }
            return new Tuple<bool, object>(isValidRecord, output);
        }

        /// <summary>
        /// To parse the response returned from iLO based on connection type, to an object.
        /// </summary>
        /// <param name="cmdletRecord">The cmdlet record.</param>
        /// <param name="output">The cmdlet output.</param>
        /// <returns>If a Redfish response is returned from iLO, the response is processed to its respective output object; otherwise null.</returns>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            // Name of this method, used as the source label in the Begin and End log entries.
            String methodName = MethodBase.GetCurrentMethod().Name;

            //Getting iLO connection to get communication type
            Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;

            object returnResponse = null;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, "");

                returnResponse = null;
                // Only Redfish connections are converted; for any other ConnectionType the switch
                // does nothing, and null is returned.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Converting JSON response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        returnResponse = ConvertRedfishResponse(cmdletRecord, output);
                        break;
                }

                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false, "");
            }
            catch (Exception exception)
            {
                //Add exception in log file.
                string logException = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, exception.Message, exception.InnerException, exception.StackTrace);
                // Same logging and rethrow pattern as in ValidateCmdletRecord.
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, logException);

                throw ErrorHandler.GetException(connection.ConnectedVia, exception.Message);
            }
            return returnResponse;
        }

        /// <summary>
        /// To process the REST api response based on Redfish type(s) and convert it to its respective output object(s).
        /// </summary>
        /// <param name="cmdletRecord">The cmdlet record.</param>
        /// <param name="output">The REST response.</param>
        /// <returns>Processed response object.</returns>
        public object ConvertRedfishResponse(CmdletRecord cmdletRecord, object output)
        {
            ReturnStatus returnResponse = null;

            // A null output gives a null result.
            if (output != null)
            {
                //Converting raw response to the output object
                returnResponse = output as ReturnStatus;

                // Only a ReturnStatus is returned; any other object, including an
                // InvokeRepositoryComponent with an Id, leaves the result null.
                if (returnResponse == null)
                {
                    InvokeRepositoryComponent repositoryComponent = output as InvokeRepositoryComponent;

                    if (repositoryComponent != null && repositoryComponent.Id != null)
                    {
                        returnResponse = null;
                    }
                }
                else
                {
                    // Only ERROR statuses get Category set to General; other statuses are returned
                    // with the category they arrived with.
                    if (returnResponse.Status == StatusType.ERROR)
                    {
                        StatusInfo statusInfo = returnResponse.StatusInfo;
                        statusInfo.Category = StatusCategory.General;
                    }
                }
            }

            return returnResponse;
        }

        // Resets the protocol through the manager created in BeginCommand; the field is null if
        // BeginCommand has not run.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
