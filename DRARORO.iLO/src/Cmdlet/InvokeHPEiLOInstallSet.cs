using System;
using System.Collections.Generic;
using System.Management.Automation;
using DRARORO.iLO.Communication.Redfish.Common;
using DRARORO.iLO.Response;
using DRARORO.iLO.Common;
using DRARORO.Framework.Core;
using Log = DRARORO.Framework.Logging;
using DRARORO.iLO.Response.Redfish;
using DRARORO.iLO.Communication;
using Newtonsoft.Json;

namespace DRARORO.iLO.Cmdlet
{
    #region Invoke Installset

    /// <summary>
    /// ConfirmImpact is High, so PowerShell asks for confirmation by default before the install set
    /// is run.
    /// </summary>
    [Cmdlet(VerbsLifecycle.Invoke, "HPEiLOInstallSet", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]

    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class InvokeHPEiLOInstallSet : CmdletBase
    {
        #region local variables
        Connection[] m_Connection;
        string[] m_Name;
        bool m_ClearTaskQueue = false;
        DateTime[] m_Expire;
        DateTime[] m_StartAfter;
        bool m_TPMOverride = false;
        string[] m_UpdateRecoverySet;
        string m_OutputType = CmdletOutputType.Object;
        bool m_Force = false;
        #endregion

        #region Input Parameters

        /// <summary>
        /// <para type="description">Connection object/object array returned by Connect-HPEiLO/Connect-HPEiLOIS cmdlets</para>
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false), ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Connection[] Connection { get { return m_Connection; } set { m_Connection = value; } }

        /// <summary>
        /// <para type="description">[Mandatory]. Specifies the Name of the install set</para>
        /// </summary>
        [ValidatePattern("^[a-zA-Z0-9_(){}\\[\\]!@$%^ &`~]+$")]
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false), ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] Name { get { return m_Name; } set { m_Name = value; } }

        /// <summary>
        /// <para type="description">[OPTIONAL]. Clear the TaskQueue before updating</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter ClearTaskQueue { get { return m_ClearTaskQueue; } set { m_ClearTaskQueue = value; } }

        /// <summary>
        /// <para type="description">[OPTIONAL]. Specifies the date and time that the install set will no longer be valid to run.After its run date and time elapses, the install set will change to the Expired state and will no longer be able to run</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false), ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public DateTime[] Expire { get { return m_Expire; } set { m_Expire = value; } }

        /// <summary>
        /// <para type="description">[OPTIONAL]. Specifies the date and time that the install set is eligible to run.Before this date and time elapses, the install set will remain in the Staged state.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false), ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public DateTime[] StartAfter { get { return m_StartAfter; } set { m_StartAfter = value; } }

        /// <summary>
        /// <para type="description">[OPTIONAL]. Overrides firmware updates that would normally fail due to TPM safety checks by including an override parameter in the URL as a query parameter</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter TPMOverride { get { return m_TPMOverride; } set { m_TPMOverride = value; } }

        /// <summary>
        /// <para type="description">[OPTIONAL]. Specifies whether an update service recovery set should be included in the install set</para>
        /// </summary>
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] UpdateRecoverySet { get { return m_UpdateRecoverySet; } set { m_UpdateRecoverySet = value; } }

        /// <summary>
        /// <para type="description">To Specify the Output of the Cmdlet.
        /// Object => PSObject output.
        /// RawRequest => Raw Request
        /// RawResponse => Raw Response</para>
        /// </summary>
        [ValidateSet((CmdletOutputType.Object), (CmdletOutputType.RawRequest), (CmdletOutputType.RawResponse), IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false), ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType { get { return m_OutputType; } set { m_OutputType = value; } }

        /// <summary>
        /// <para type="description">This parameter will by-pass the environment check.If the environment is SSO enabled this parameter should be set to true to go throught with the cmdlet execution</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force { get { return m_Force; } set { m_Force = value; } }

        #endregion

        #region BeginProcessing
        SecurityProtocolManager securityProtocolMgr;
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }
        #endregion

        #region ValidateCmdletRecord
        // Turns StartAfter and Expire into UTC strings and requires that both are given or neither
        // is. Failures are logged and rethrown against the connection rather than returned as a
        // status.
        protected override System.Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            //Validate the inputs
            bool isOperationSuccess = true;
            ReturnStatus returnStatus = null;

            Connection connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;
          

            #region Parameter Validation
            try
            {
                if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.InvokeRepository.StartAfter.ToString()))
                {
                    
                    object startAfterValue = cmdletRecord.Parameters[CmdletParameter.InvokeRepository.StartAfter.ToString()];
                    DateTime startAfter = startAfterValue is DateTime ? (DateTime)startAfterValue : Convert.ToDateTime(startAfterValue.ToString());
                    // ToUniversalTime treats a Local or Unspecified DateTime as local time. For
                    // example, 10:00 local at UTC+2 becomes "…T08:00:00Z".
                    var Start = (startAfter.ToUniversalTime()).ToString("yyyy-MM-ddTHH:mm:ssZ");
                    // The parameter value is replaced by a string, so later code reading
                    // StartAfter receives the formatted UTC text, not a DateTime.
                    cmdletRecord.Parameters[CmdletParameter.InvokeRepository.StartAfter.ToString()] = Start;
                }

                if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.InvokeRepository.Expire.ToString()))
                {
                    
                    // A DateTime value is used as it is. Any other value is converted through
                    // ToString and back, which relies on the current culture; a round trip in the
                    // same culture restores the date to the second.
                    object expireValue = cmdletRecord.Parameters[CmdletParameter.InvokeRepository.Expire.ToString()];
                    DateTime endTime = expireValue is DateTime ? (DateTime)expireValue : Convert.ToDateTime(expireValue.ToString());
                    var End= (endTime.ToUniversalTime()).ToString("yyyy-MM-ddTHH:mm:ssZ");
                    cmdletRecord.Parameters[CmdletParameter.InvokeRepository.Expire.ToString()] = End;
                }

                // The check uses key presence only, so it runs after the conversions and does not
                // compare the two times to each other.
                if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.InvokeRepository.StartAfter.ToString()) 
                    ||  cmdletRecord.Parameters.ContainsKey(CmdletParameter.InvokeRepository.Expire.ToString()))
                {
                    if (!cmdletRecord.Parameters.ContainsKey(CmdletParameter.InvokeRepository.StartAfter.ToString()) 
                        || !cmdletRecord.Parameters.ContainsKey(CmdletParameter.InvokeRepository.Expire.ToString()))
                    {
                        // Both parameter names are listed in the message, whichever one was
                        // actually missing.
                        string missingParameter = string.Join(", ", new string[] { CmdletParameter.InvokeRepository.StartAfter.ToString(), CmdletParameter.InvokeRepository.Expire.ToString() });
                        throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_MISSING_PARAMETER"), missingParameter));
                    }
                }

            }
            catch (Exception ex)
            {
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", System.Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Log.Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
            #endregion

            return new System.Tuple<bool, object>(isOperationSuccess, returnStatus);
        }
        #endregion

        #region EndProcessing
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion

    }


    #endregion
}
