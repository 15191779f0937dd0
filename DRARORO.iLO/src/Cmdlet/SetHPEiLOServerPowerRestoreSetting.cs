/*
 * Declares the Set-HPEiLOServerPowerRestoreSetting cmdlet. It takes iLO connections, a mandatory
 * AutoPower value, an optional PowerOnDelay, an output format and a Force switch. Besides the
 * BeginCommand and EndCommand pair, which sets and later resets the security protocol through one
 * stored SecurityProtocolManager, it overrides ValidateCmdletRecord to check and reshape each
 * CmdletRecord. For RIBCL connections that check rejects a delay combined with AutoPower Off.
 * Otherwise it replaces the AutoPower and PowerOnDelay entries with a single AutoPowerSetting
 * array, and records for other connection types pass through unchanged.
 */
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Security;
using System.Security.Authentication;
using System.Text;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// This commandlet is to set the Server power Restore  setting.
    /// </summary>
	[CmdletCustomAttribute(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Set, "HPEiLOServerPowerRestoreSetting", ConfirmImpact = System.Management.Automation.ConfirmImpact.None,
               RemotingCapability = System.Management.Automation.RemotingCapability.None, SupportsPaging = false,
               SupportsShouldProcess = false, SupportsTransactions = false)]
    public class SetHPEiLOServerPowerRestoreSetting : DRARORO.Framework.Core.CmdletBase
    {
        #region Parameters

        /// <summary>
        /// iLO connection information object containing network address(IP or Hostname), credentials, and/or session.
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true, ValueFromPipeline = true, Position = 0, ValueFromRemainingArguments = false)]
        [ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmptyAttribute]
        [ValueExtensibilityTypeAttribute(ExtensibilityType=ExtensibilityType.None)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        private Connection[] m_Connection;

        /// <summary>
        /// Automatically restores the UID to its previous state on the On or Off setting. Setting the auto-power to Restore restores UID to its previous state.
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false)]
        [ValidateNotNullOrEmptyAttribute]
        [ValidateSet("On", "Off", "Restore","Yes","No", IgnoreCase = true)]
        [ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityTypeAttribute(ExtensibilityType=ExtensibilityType.None)]
        public string[] AutoPower
        {
            get { return m_AutoPower; }
            set { m_AutoPower = value; }
        }
        // Mandatory; each value must be On, Off, Restore, Yes or No, matched without regard to
        // case.
        private string[] m_AutoPower;

        /// <summary>
        /// Determines server power on and delay settings. Valid values are: Minimum , 15Sec , 30Sec , 45Sec , 60Sec , and RandomUpTo120Sec . Setting the Power On Delay is only valid when Automatic Power On is set to On or Off.
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false)]
        [ValidateNotNullOrEmptyAttribute]
        [ValidateSet("Minimum", "15Sec", "30Sec", "45Sec", "60Sec", "RandomUpTo120Sec", IgnoreCase = true)]
        [ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityTypeAttribute(ExtensibilityType=ExtensibilityType.None)]
        public string[] PowerOnDelay
        {
            get { return m_PowerOnDelay; }
            set { m_PowerOnDelay = value; }
        }
        // Optional; when given, the RIBCL check below accepts it with any AutoPower value except
        // Off.
        private string[] m_PowerOnDelay;

        /// <summary>
        /// Determines format of command output
        /// Supported 
        /// Object-Return Output Object 
        /// RawRequest-Return Web request sent to device 
        /// RawResponse-Return Raw response from device in Debug stream
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = false, ValueFromPipeline = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmptyAttribute]
        [ValueExtensibilityTypeAttribute(ExtensibilityType=ExtensibilityType.None)]
        [ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        private string m_OutputType = "Object";

        /// <summary>
        /// Force parameter not required to override Confirm actions
		/// </summary>
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = false, ValueFromPipeline = false)]
        [ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityTypeAttribute(ExtensibilityType=ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }
        private bool m_Force;
        #endregion

        private SecurityProtocolManager securityProtocolMgr;
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        // Returns a pair: the first item says whether the record is valid, and the second carries
        // an error ReturnStatus when it is not.
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletrecord)
        {
            Connection connection = cmdletrecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;
            Tuple<bool, object> validateResult;
            try
            {
                // Default for connection types that have no case below: valid, with no payload.
                validateResult = new Tuple<bool, object>(true, null);
                switch (connection.ConnectionType)
                {
                    // Only RIBCL records are checked, and that call changes the record's
                    // parameters in place.
                    case Communication.CommunicationProtocolType.RIBCL:
                        validateResult = ValidateRIBCLCmdletRecord(cmdletrecord, connection);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Each of the three parts starts on a new line and ends with a period; null
                // arguments format as empty text. For example, message "Timeout" with no inner
                // exception gives the line "ExceptionMessage:Timeout.", then "InnerException:.",
                // then the stack trace line.
                string errormessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                Common.ErrorHandler.LogMessage(connection.ConnectedVia,string.Empty,string.Empty, Logger.Level.ERROR, cmdletrecord, false, errormessage);
                // After logging at ERROR level, the failure is rethrown as the exception that
                // ErrorHandler.GetException builds from ConnectedVia and the original message, so
                // no result tuple is returned.
                throw Common.ErrorHandler.GetException(connection.ConnectedVia,ex.Message);
            }
            return validateResult;
        }

        // Validates one RIBCL record and rewrites its parameters. On success the AutoPower key and
        // any PowerOnDelay key are removed and replaced by one AutoPowerSetting string array, with
        // the AutoPower value first and the delay second. For example, AutoPower "On" with
        // PowerOnDelay "30Sec" ends as ["On", "30Sec"], and "Restore" with no delay ends as
        // ["Restore"].
        private Tuple<bool, object> ValidateRIBCLCmdletRecord(CmdletRecord cmdletrecord, Connection connection)
        {
            bool validateResult = true;
            object validateResultObject = null;
            List<string> lstAutoPower = new List<string>();
            // Read without a ContainsKey check because AutoPower is mandatory; its text is always
            // the first element of the list.
            lstAutoPower.Add(cmdletrecord.Parameters[CmdletParameter.ServerPowerRestoreSetting.AutoPower.ToString()].ToString());

            if (cmdletrecord.Parameters.ContainsKey(CmdletParameter.ServerPowerRestoreSetting.PowerOnDelay.ToString()))
            {
                string autopowerParam = cmdletrecord.Parameters[CmdletParameter.ServerPowerRestoreSetting.AutoPower.ToString()].ToString();
                string poweroffdelayParam = cmdletrecord.Parameters[CmdletParameter.ServerPowerRestoreSetting.PowerOnDelay.ToString()].ToString();
                // Only Off is refused with a delay, and the comparison ignores case, so "OFF" is
                // refused too; On, Restore, Yes and No all go to the else branch.
                if (autopowerParam.Equals("off", StringComparison.InvariantCultureIgnoreCase))
                {
                    validateResult = false;
                    Dictionary<string, string> args = new Dictionary<string, string>();
                    args.Add(CmdletParameter.ServerPowerRestoreSetting.PowerOnDelay.ToString(), null);
                    // The error text comes from the MSG_ERROR_PARAMETER_VALUE_DEPENDENCY resource
                    // string, with the AutoPower parameter name and the given value filled in.
                    StatusInfo statusInfo = new StatusInfo(StatusCategory.ValueSupportability, string.Format(ResourceStringHandler.GetString("MSG_ERROR_PARAMETER_VALUE_DEPENDENCY"), CmdletParameter.ServerPowerRestoreSetting.AutoPower.ToString(), autopowerParam), args);
                    ReturnStatus returnStatus = new ReturnStatus(connection.IP, connection.Hostname, statusInfo, StatusType.ERROR);
                    validateResultObject = returnStatus;
                    // Returns early, so on this path the record keeps its original AutoPower and
                    // PowerOnDelay keys and gets no AutoPowerSetting key.
                    return new Tuple<bool, object>(validateResult, validateResultObject);
                }
                else
                {
                    lstAutoPower.Add(cmdletrecord.Parameters[CmdletParameter.ServerPowerRestoreSetting.PowerOnDelay.ToString()].ToString());
                    // Removed once its value is in the list, so only the combined AutoPowerSetting
                    // entry carries the delay onward.
                    cmdletrecord.Parameters.Remove(CmdletParameter.ServerPowerRestoreSetting.PowerOnDelay.ToString());
                }
            }
            cmdletrecord.Parameters.Remove(CmdletParameter.ServerPowerRestoreSetting.AutoPower.ToString());
            // ToArray yields a one- or two-element string array, depending on whether a delay was
            // supplied.
            cmdletrecord.Parameters.Add(CmdletParameter.ServerPowerRestoreSetting.AutoPowerSetting.ToString(), lstAutoPower.ToArray());
            return new Tuple<bool, object>(validateResult, validateResultObject);
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Needs BeginCommand to have stored the manager; otherwise the field is null and this
            // call throws.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
