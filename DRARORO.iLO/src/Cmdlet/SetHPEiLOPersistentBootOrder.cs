using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.Redfish.Model;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Reflection;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Cmdlet to set persistent boot order.
    /// </summary>
    [Cmdlet(VerbsCommon.Set, "HPEiLOPersistentBootOrder",
             SupportsShouldProcess = false,
             ConfirmImpact = ConfirmImpact.None, SupportsTransactions = false,
             RemotingCapability = RemotingCapability.None, SupportsPaging = false)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(TargetIdentifier = new[] { nameof(CommonInputParameter.Connection) }, MultiThreadSupport = true)]
    public class SetHPEiLOPersistentBootOrder : CmdletBase
    {
        #region Private Variables

        /// <summary>
        /// \~english Private variable used to hold connection object.
        /// \~japanese Connectionオブジェクトを保持するプライベート変数
        /// </summary>
        private Connection[] m_Connection;

        /// <summary>
        /// \~english Private variable used to hold boot order.
        /// \~japanese BootOrderを保持するプライベート変数
        /// </summary>
        private string[][] m_BootOrder;

        /// <summary>
        /// \~english Private variable to store output parameter.
        /// \~japanese Output Parameterを保持するプライベート変数。
        /// </summary>
        private string m_OutputType = "Object";

        /// <summary>
        /// \~english Private variable to store force parameter.
        /// \~japanese Force Parameterを保持するプライベート変数。
        /// </summary>
        private bool m_Force;

        // Set in BeginCommand and reset in EndCommand around all records.
        private SecurityProtocolManager securityProtocolMgr;

        #endregion Private Variables

        #region Public Properties

        /// <summary>
        /// \~english Specify the iLO or Chassis connection object.
        /// \~japanese iLOまたはシャーシObjectを指定します。
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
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
        /// \~english Specify the Boot order
        /// \~japanese Boot Orderを指定します。
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[][] BootOrder
        {
            get
            {
                return m_BootOrder;
            }
            set
            {
                m_BootOrder = value;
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
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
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

        /// <summary>
        /// \~english Specify to force execution.
        /// \~japanese 強制実行を示します。
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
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

        #endregion

        /// <summary>
        /// \~english Implements the actions that occur when the cmdlet begins.
        /// \~japanese Cmdletの実行開始時動作を実装します。
        /// </summary>
        /// <param name="lstCmdletRecord">Configured Parameter list</param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The security protocol is changed for the duration of the cmdlet and restored in
            // EndCommand.
            this.securityProtocolMgr = new SecurityProtocolManager();
            this.securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// \~english Validate the input parameter.
        /// \~japanese 入力パラメータの検証を行います。
        /// </summary>
        /// <param name="cmdletrecord">Configured Parameter list</param>
        /// <returns>validation result</returns>
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletrecord)
        {
            string methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            Connection connection = cmdletrecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection;
            string exceptionMsg;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletrecord, false);
                // Only Redfish gets the missing entries filled in. Other protocols send the given
                // order as it stands.
                CommunicationProtocolType connectionType = (cmdletrecord.Parameters[CommonInputParameter.Connection.ToString()] as Connection).ConnectionType;
                if (connectionType == CommunicationProtocolType.Redfish)
                {
                    ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Creating boot order list when all the existing values are not given.", Logger.Level.INFO, cmdletrecord, false);
                    // This rewrites the BootOrder parameter of the record in place before the
                    // request is built. A partial list becomes a full one.
                    SetBootOrderValue(cmdletrecord);
                }

                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletrecord, false);
                return new Tuple<bool, object>(true, null);
            }
            catch (Exception ex)
            {
                exceptionMsg = string.Format(
                    "{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}",
                    Environment.NewLine,
                    ex.Message,
                    ex.InnerException,
                    ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletrecord, false, exceptionMsg);
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// \~english Set the boot order value
        /// \~japanese Boot Order値のセットを行います。
        /// </summary>
        /// <param name="cmdletrecord">Configured Parameter list</param>
        private void SetBootOrderValue(CmdletRecord cmdletrecord)
        {
            // Reads the current persistent boot configuration order from the device so that
            // omitted entries can be appended.
            SetModel setRedfishGet = new SetModel(cmdletrecord);
            setRedfishGet.SetMapperUrl();
            var redfishMapper = setRedfishGet.SetSelectedParameterMapper;
            List<object> dataList = setRedfishGet.GetInitialData(redfishMapper.ToList()) as List<object>;

            foreach (dynamic data in dataList)
            {
                // Each returned item is treated as a name-to-value map holding the current order
                // list.
                IDictionary<string, object> response = data;
                List<object> curbootOrderlist = response[CmdletParameter.PersistentBootOrder.PersistentBootConfigOrder.ToString()] as List<object>;
                string[] bootOrderArray = cmdletrecord.Parameters[CmdletParameter.PersistentBootOrder.BootOrder.ToString()] as string[];
                // If the counts already match, the given order is used as is, even when its
                // entries differ from the current ones.
                if (curbootOrderlist.Count != bootOrderArray.Length)
                {
                    // Remove takes out only the first match. Names absent from the current order
                    // are ignored here but still stay at the front of the result.
                    foreach (string str in bootOrderArray)
                    {
                        curbootOrderlist.Remove(str);
                    }

                    // The given entries keep their order and come first. The remaining current
                    // entries follow in their existing order.
                    List<string> finalBootOrderList = bootOrderArray.ToList();
                    foreach (string str in curbootOrderlist)
                    {
                        finalBootOrderList.Add(str);
                    }

                    // For example, current [A,B,C,D] with given [C,A] becomes [C,A,B,D]. On any
                    // later loop pass, the merged array is what is read back.
                    cmdletrecord.Parameters[CmdletParameter.PersistentBootOrder.BootOrder.ToString()] = finalBootOrderList.ToArray();
                }
            }
        }

        /// <summary>
        /// \~english Implements the actions that occur when the cmdlet ends.
        /// \~japanese Cmdletの実行終了時動作を実装します。
        /// </summary>
        /// <param name="lstCmdletRecord">Configured Parameter list</param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Undoes the protocol change made in BeginCommand.
            this.securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
