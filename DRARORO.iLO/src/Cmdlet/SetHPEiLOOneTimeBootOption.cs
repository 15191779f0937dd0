/*
 * Declares the Set-HPEiLOOneTimeBootOption cmdlet: its parameters carry a one-time boot override
 * (enable state, target, custom boot name and UEFI target) for one or more iLO connections, along
 * with an output type. BeginCommand creates a SecurityProtocolManager and sets the security
 * protocol, and EndCommand resets it through the same field, so BeginCommand has to run first.
 * ValidateCmdletRecord checks one CmdletRecord at a time. It accepts records for non-RIBCL
 * connections unchanged. For RIBCL connections it requires BootCustomName whenever the target is
 * BootCustom, then folds that name into the target parameter.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Cmdlet to set one time boot option.
    /// </summary>
    [Cmdlet(VerbsCommon.Set, "HPEiLOOneTimeBootOption",
              SupportsShouldProcess = false,
              ConfirmImpact = ConfirmImpact.None, SupportsTransactions = false,
              RemotingCapability = RemotingCapability.None, SupportsPaging = false)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(TargetIdentifier = new[] { nameof(CommonInputParameter.Connection) }, MultiThreadSupport = true)]
    public class SetHPEiLOOneTimeBootOption : CmdletBase
    {
        #region Private Variables

        // Backs the mandatory Connection parameter, which can come from the pipeline by value or
        // by property name.
        private Connection[] m_Connection;

        // Holds values that ValidateSet allows in any letter case, so "once" is stored exactly as
        // typed, not as "Once".
        private string[] m_BootSourceOverrideEnable;

        // The value BootCustom is special: for RIBCL records, validation replaces it with the
        // BootCustomName value.
        private string[] m_BootSourceOverrideTarget;

        // Only RIBCL validation reads this name; after it is copied into the target, its key is
        // removed from the record.
        private string[] m_BootCustomName;

        private string[] m_UEFITargetBootSourceOverride;

        // Starts as "Object", one of the three values that ValidateSet accepts, so the field holds
        // an allowed choice even when -OutputType is not passed.
        private string m_OutputType = "Object";

        // Created in BeginCommand and used again in EndCommand, so EndCommand depends on
        // BeginCommand having run on this instance.
        private SecurityProtocolManager securityProtocolMgr;

        #endregion Private Variables

        #region Public Properties

        /// <summary>
        /// \~english Specify the connection object.
        /// \~japanese Connectionオブジェクトを指定します。
        /// </summary>
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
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

        /// <summary>
        /// \~english Specify boot source enable status when a system boots
        /// \~japanese System起動時のBoot source enableの状態を指定します
        /// </summary>
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateSet("Disabled", "Once", "Continuous", IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] BootSourceOverrideEnable
        {
            get
            {
                return m_BootSourceOverrideEnable;
            }

            set
            {
                m_BootSourceOverrideEnable = value;
            }
        }

        /// <summary>
        /// \~english Specify boot source override target when a system boots.
        /// \~japanese 指定した Boot source enable のブートターゲットオーバーライドを指定します。
        /// </summary>
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateSet("None", "PXE", "Floppy", "CD", "USB", "HDD", "BIOSSetup", "Diags", "UEFIShell", "UEFITarget", "SDCard", "UEFIHTTP", "Emb-Menu", "Emb-ACU", "Emb-HPSUM-Auto", "IntelligentProvisioning", "BootCustom", IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] BootSourceOverrideTarget
        {
            get
            {
                return m_BootSourceOverrideTarget;
            }

            set
            {
                m_BootSourceOverrideTarget = value;
            }
        }

        /// <summary>
        /// \~english Specify name of the boot source override target
        /// \~japanese System起動時のBoot source enableが指定した名前のオーバーライドターゲットであるか指定します
        /// </summary>
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        public string[] BootCustomName
        {
            get
            {
                return m_BootCustomName;
            }

            set
            {
                m_BootCustomName = value;
            }
        }

        /// <summary>
        /// \~english Specify the target of boot source override when UEFITarget PersistentBoot is selected.
        /// \~japanese Persistent Boot source override に UEFITarget を設定した際の Boot source override のターゲットを指定します。
        /// </summary>
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        public string[] UEFITargetBootSourceOverride
        {
            get
            {
                return m_UEFITargetBootSourceOverride;
            }

            set
            {
                m_UEFITargetBootSourceOverride = value;
            }
        }

        /// <summary>
        /// \~english Specify the Output type.
        /// Object : Returns as an Object
        /// RawRequest : Returns the Requested String response.
        /// RawResponse : Returns the response for the Requested query
        /// \~japanese 出力タイプを指定します。
        /// Object : オブジェクトとして返します。
        /// RawRequest : Requestされた定義文字列を返します。
        /// RawResponse : Requestされた問い合わせに対するResponseを返します。
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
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

        #endregion

        #region Protected Methods
        /// <summary>
        /// \~english Implements the actions that occur when the cmdlet begins.
        /// \~japanese Cmdletの実行開始時動作を実装します。
        /// </summary>
        /// <param name="lstCmdletRecord">Configured Parameter list</param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The security protocol is set once, before any record is handled, and stays set until
            // EndCommand resets it.
            this.securityProtocolMgr = new SecurityProtocolManager();
            this.securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// \~english Validate the input parameter
        /// \~japanese 入力パラメータの検証を行います
        /// </summary>
        /// <param name="cmdletrecord">Configured Parameter list</param>
        /// <returns>Validation parameter result</returns>
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletrecord)
        {
            // Reads the record's Connection entry as a single Connection object rather than the
            // array that the property accepts.
            Connection connection = cmdletrecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;

            CommunicationProtocolType connectionType = connection.ConnectionType;

            // Only RIBCL connections get the BootCustom checks; every other protocol type goes to
            // the unconditional success below.
            if (connectionType == CommunicationProtocolType.RIBCL)
            {
                return this.ValidateRIBCLCmdletRecord(cmdletrecord);
            }
            else
            {
                // (true, null) means the record is valid and there is no status object to report.
                return new Tuple<bool, object>(true, null);
            }
        }

        /// <summary>
        /// \~english Validate the input parameter For RIBCL
        /// \~japanese 入力パラメータの検証をRIBCL用に行います
        /// </summary>
        /// <param name="cmdletrecord">Configured Parameter list</param>
        /// <returns>Validation parameter result</returns>
        private Tuple<bool, object> ValidateRIBCLCmdletRecord(CmdletRecord cmdletrecord)
        {
            // Gets the method name through reflection so that the Begin and End log entries name
            // this method.
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            Connection connection = cmdletrecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;
            ReturnStatus paramReturnObj;
            string exceptionMsg;
            try
            {
                // The Begin and End INFO entries bracket only the success path; the two early
                // error returns skip the End entry.
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletrecord, false);
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Validating parameter input for RIBCL communication.", Logger.Level.INFO, cmdletrecord, false);

                // Compares the target's ToString() with "BootCustom" using ordinal,
                // case-insensitive matching. For example, with target "bootcustom" and
                // BootCustomName "MyDisk", the record leaves this block with target "MyDisk" and
                // no BootCustomName key.
                if (cmdletrecord.Parameters.ContainsKey(CmdletParameter.OneTimeBootOption.BootSourceOverrideTarget.ToString()) && cmdletrecord.Parameters[CmdletParameter.OneTimeBootOption.BootSourceOverrideTarget.ToString()].ToString().Equals("BootCustom", StringComparison.OrdinalIgnoreCase))
                {
                    // A BootCustom target with no name to substitute is a dependency error, not an
                    // exception.
                    if (!cmdletrecord.Parameters.ContainsKey(CmdletParameter.OneTimeBootOption.BootCustomName.ToString()))
                    {
                        // Builds the error status from the connection's IP and hostname and a
                        // resource message, so the caller can tell which connection failed.
                        paramReturnObj = new ReturnStatus(
                            connection.IP,
                            connection.Hostname,
                            new StatusInfo(
                                StatusCategory.Dependency,
                                ResourceStringHandler.GetString("MSG_ONE_TIME_BOOT_ORDER_BOOTCUSTOMNAME_VALUE_NOT_FOUND"),
                                null),
                                StatusType.ERROR);
                        // (false, status) marks the record as invalid and hands the ERROR status
                        // back without throwing.
                        return new Tuple<bool, object>(false, paramReturnObj);
                    }

                    // Copies the name into the target before removing the name key; in the reverse
                    // order, the name would be gone before it could be read.
                    cmdletrecord.Parameters[CmdletParameter.OneTimeBootOption.BootSourceOverrideTarget.ToString()] = cmdletrecord.Parameters[CmdletParameter.OneTimeBootOption.BootCustomName.ToString()];
                    cmdletrecord.Parameters.Remove(CmdletParameter.OneTimeBootOption.BootCustomName.ToString());
                }

                else if (cmdletrecord.Parameters.ContainsKey(CmdletParameter.OneTimeBootOption.BootCustomName.ToString()) && !cmdletrecord.Parameters.ContainsKey(CmdletParameter.OneTimeBootOption.BootSourceOverrideTarget.ToString()))
                {
                    // A BootCustomName given with no target at all gets the same "value not found"
                    // error. A name given with any target other than BootCustom matches neither
                    // branch, so it stays in the record untouched.
                    paramReturnObj = new ReturnStatus(
                        connection.IP,
                        connection.Hostname,
                        new StatusInfo(
                            StatusCategory.Dependency,
                            ResourceStringHandler.GetString("MSG_ONE_TIME_BOOT_ORDER_BOOTCUSTOMNAME_VALUE_NOT_FOUND"),
                            null),
                            StatusType.ERROR);
                    return new Tuple<bool, object>(false, paramReturnObj);
                }

                // Reached when no check fails: a non-BootCustom target, no BootCustomName, or a
                // BootCustom target whose name has already been folded in.
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletrecord, false);
                return new Tuple<bool, object>(true, null);
            }
            catch (Exception ex)
            {
                // Puts the exception message, the inner exception and the stack trace into one
                // multi-line text, each on its own line.
                exceptionMsg = string.Format(
                    "{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}",
                    Environment.NewLine,
                    ex.Message,
                    ex.InnerException,
                    ex.StackTrace);
                // Logged at ERROR level with empty method and message arguments; the detail is
                // carried by the final argument.
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletrecord, false, exceptionMsg);
                // The exception thrown is the one that GetException builds from the message alone,
                // so the stack trace is kept only in the log entry above.
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// \~english Implements the actions that occur when the cmdlet ends.
        /// \~japanese Cmdletの実行終了時動作を実装します。
        /// </summary>
        /// <param name="lstCmdletRecord">Configured Parameter list</param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Reverses the protocol setting made in BeginCommand, using the manager instance that
            // BeginCommand stored.
            this.securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion
    }
}
