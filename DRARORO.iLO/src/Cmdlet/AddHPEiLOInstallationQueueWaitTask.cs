/*
 * Builds the request record for a single Wait task per connection, taking a task name, a wait
 * time, UpdatableBy values and optional StartAfter and Expire times. BeginCommand sets a security
 * protocol, and EndCommand resets it with the same SecurityProtocolManager. For a Redfish
 * connection, ValidateCmdletRecord replaces StartAfter and Expire with UTC strings, rewrites
 * UpdatableBy values to fixed casing and adds a Command entry of Wait to the record. For other
 * protocols the record comes back unchanged. Errors during the Redfish conversion are logged and
 * rethrown through ErrorHandler.
 */
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Management.Automation;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Exposed as Add-HPEiLOInstallationQueueWaitTask. Its task parameters use the Replicate array
    /// handler, while OutputType and Force use CmdletGlobal, as in the install-set cmdlet.
    /// </summary>
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new String[] { "Connection" })]
    [Cmdlet(VerbsCommon.Add, "HPEiLOInstallationQueueWaitTask", ConfirmImpact = ConfirmImpact.None, SupportsPaging = false, RemotingCapability = RemotingCapability.None, SupportsShouldProcess = false, SupportsTransactions = false)]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class AddHPEiLOInstallationQueueWaitTask : CmdletBase
    {
        #region parameters

        private Connection[] m_Connection = null;

        [Parameter(Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, Mandatory = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [ValidateNotNullOrEmpty()]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        private String[] m_TaskName = null;

        // Uses the same 1 to 64 character limit and character pattern as the install-set Name,
        // checked per element.
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, Mandatory = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [ValidateNotNullOrEmpty()]
        [ValidateLength(1, 64)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidatePattern("^[a-zA-Z0-9_(){}\\[\\]!@$%^ &`~]+$")]
        public String[] TaskName
        {
            get { return m_TaskName; }
            set { m_TaskName = value; }
        }

        private DateTime[] m_Expire = null;

        // Can also be bound by property name from piped objects. Validation replaces the record's
        // value with a UTC string, so later stages do not see a DateTime.
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, Mandatory = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public DateTime[] Expire
        {
            get { return m_Expire; }
            set { m_Expire = value; }
        }

        private DateTime[] m_StartAfter = null;

        // Converted to a UTC string in the same way as Expire before the record moves on.
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, Mandatory = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public DateTime[] StartAfter
        {
            get { return m_StartAfter; }
            set { m_StartAfter = value; }
        }

        private string[][] m_UpdatableBy = null;

        // Declared jagged, but validation reads the record's entry as a flat string[] and
        // normalizes each element of it.
        [ValidateCustomJaggedArraySet(new string[] { "Bmc", "Uefi", "RuntimeAgent" })]
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, Mandatory = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [ValidateNotNullOrEmpty()]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String[][] UpdatableBy
        {
            get { return m_UpdatableBy; }
            set { m_UpdatableBy = value; }
        }

        private uint[] m_WaitTimeSeconds = null;

        // Mandatory here, unlike in the install-set cmdlet, and no further check is made on the
        // values.
        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, Mandatory = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate, OverrideForce = false)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public uint[] WaitTimeSeconds
        {
            get { return m_WaitTimeSeconds; }
            set { m_WaitTimeSeconds = value; }
        }

        private String m_OutputType = "Object";

        [Parameter(ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, Mandatory = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal, OverrideForce = false)]
        [ValidateNotNullOrEmpty()]
        [ValidateSet(new String[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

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

        // Created in BeginCommand and reused in EndCommand to reset the protocol.
        SecurityProtocolManager securityProtocolMgr;

        #endregion

        #region override methods

        // Sets the security protocol once, before the records are validated.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }
        // Rewrites the record only for a Redfish connection. Every path that does not throw
        // returns true with the same record.
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            Connection connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;
            CommunicationProtocolType protocol = connection.ConnectionType;

            switch(protocol)
            {
                case CommunicationProtocolType.Redfish:
                    try
                    {
                        ///////////// Convert DateTime to UTC standard ///////////                        
                        if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.InvokeRepository.StartAfter.ToString()))
                        {
                            // A DateTime value is used as it is; any other value is converted by going
                            // through its string form, which uses the current culture. ToUniversalTime
                            // treats an Unspecified kind as local time, so a local 10:00 at UTC+2 becomes 08:00Z.
                            object startAfterValue = cmdletRecord.Parameters[CmdletParameter.InvokeRepository.StartAfter.ToString()];
                            DateTime sTime = startAfterValue is DateTime ? (DateTime)startAfterValue : Convert.ToDateTime(startAfterValue.ToString());
                            // T and Z are not format specifiers in this pattern, so they appear
                            // literally, and the time part looks like T08:00:00Z with no
                            // fractional seconds.
                            string StartTimeString = sTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
                            // The entry now holds a string instead of a DateTime, under the same
                            // key.
                            cmdletRecord.Parameters[CmdletParameter.InvokeRepository.StartAfter.ToString()] = StartTimeString;
                        }

                        if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.InvokeRepository.Expire.ToString()))
                        {
                            object expireValue = cmdletRecord.Parameters[CmdletParameter.InvokeRepository.Expire.ToString()];
                            // Handled the same way as StartAfter: a DateTime is used directly, and
                            // any other value goes through its string form and then to UTC.
                            DateTime eTime = expireValue is DateTime ? (DateTime)expireValue : Convert.ToDateTime(expireValue.ToString());
                            string ExpiryTimeString = eTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
                            cmdletRecord.Parameters[CmdletParameter.InvokeRepository.Expire.ToString()] = ExpiryTimeString;
                        }

                        //capitalize first letter of each input value
                        string[] UpdatableBy = (string[])(cmdletRecord.Parameters[CmdletParameter.InstallSet.UpdatableBy.ToString()] as string[]);
                        // The counter mirrors the foreach position so that the array slot can be
                        // replaced; values outside the three names stay as given.
                        int iIndex = 0;
                        foreach (string caller in UpdatableBy)
                        {
                            // Lowercasing picks the canonical spelling; for example, BMC becomes
                            // Bmc.
                            switch (caller.ToLower())
                            {
                                case "bmc":
                                    UpdatableBy[iIndex] = "Bmc";
                                    break;
                                case "uefi":
                                    UpdatableBy[iIndex] = "Uefi";
                                    break;
                                case "runtimeagent":
                                    UpdatableBy[iIndex] = "RuntimeAgent";
                                    break;
                            }
                            iIndex++;
                        }
                    }

                    catch (Exception ex)
                    {
                        // The log keeps the message, inner exception and stack trace, while the
                        // rethrown exception carries only the message.
                        String strlog = String.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                        ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, DRARORO.Framework.Logging.Logger.Level.ERROR, cmdletRecord, false, strlog);
                        throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
                    }

                    // Placed after the try, so only a Redfish record that converted without error
                    // gets Command set to Wait; non-Redfish records never receive it.
                    cmdletRecord.Parameters.Add(CmdletParameter.InstallationTaskQueueWaitTask.Command.ToString(), "Wait");
                    break;
            }
            return new Tuple<bool, object>(true, cmdletRecord);
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the security protocol with the manager that BeginCommand assigned.
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion override methods
    }
}
