using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Management.Automation;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Cmdlet to Set persistent mouse and keyboard.
    /// </summary>
    [Cmdlet(VerbsCommon.Set, "HPEiLOPersistentMouseKeyboard",
             SupportsShouldProcess = false,
             ConfirmImpact = ConfirmImpact.None, SupportsTransactions = false,
             RemotingCapability = RemotingCapability.None, SupportsPaging = false)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(TargetIdentifier = new[] { nameof(CommonInputParameter.Connection) }, MultiThreadSupport = true)]
    public class SetHPEiLOPersistentMouseKeyboard : CmdletBase
    {
        #region Private Variables

        // One record is built per connection through the Replicate handler.
        private Connection[] m_Connection;

        // Only "Yes" or "No" are accepted, without regard to case. It is mandatory, and each value
        // is paired with a connection's record.
        private string[] m_PersistenceEnabled;

        // One output mode covers the whole invocation (CmdletGlobal) and defaults to objects.
        private string m_OutputType = "Object";

        // Force is a CmdletGlobal switch shared by all records; it is stored as a bool.
        private bool m_Force;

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
        /// \~english Specify persistence enabled on a system.
        /// \~japanese システムで永続化が有効か、を指定します。
        /// </summary>
        [ValidateNotNullOrEmpty]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] PersistenceEnabled
        {
            get
            {
                return m_PersistenceEnabled;
            }

            set
            {
                m_PersistenceEnabled = value;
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
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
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
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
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

        #region Protected Methods
        /// <summary>
        /// \~english Implements the actions that occur when the cmdlet begins.
        /// \~japanese Cmdletの実行開始時動作を実装します。
        /// </summary>
        /// <param name="lstCmdletRecord">Configured Parameter list</param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The protocol setting is changed before any request is sent. EndCommand must restore
            // it, so the two methods stay paired.
            this.securityProtocolMgr = new SecurityProtocolManager();
            this.securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// \~english Implements the actions that occur when the cmdlet ends.
        /// \~japanese Cmdletの実行終了時動作を実装します。
        /// </summary>
        /// <param name="lstCmdletRecord">Configured Parameter list</param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the protocol state set in BeginCommand after all records are done.
            this.securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion
    }
}
