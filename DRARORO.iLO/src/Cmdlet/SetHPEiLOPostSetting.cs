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
    /// Cmdlet to Set post setting.
    /// </summary>

    [Cmdlet(VerbsCommon.Set, "HPEiLOPostSetting",
              SupportsShouldProcess = false,
              ConfirmImpact = ConfirmImpact.None, SupportsTransactions = false,
              RemotingCapability = RemotingCapability.None, SupportsPaging = false)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(TargetIdentifier = new[] { nameof(CommonInputParameter.Connection) }, MultiThreadSupport = true)]
    public class SetHPEiLOPostSetting : CmdletBase
    {
        #region Private Variables

        // One CmdletRecord is created per connection.
        private Connection[] m_Connection;

        // The POST mode is optional; when it is omitted, no value is placed in the record for it.
        private string[] m_PostMode;

        // The discovery mode is optional and independent of PostMode; each is replicated per
        // connection.
        private string[] m_PostDiscoveryMode;

        // The delay is unsigned, so negative seconds are rejected when the parameter is bound.
        private uint[] m_EndOfPostDelaySeconds;

        // The output mode is shared by all records and defaults to objects.
        private string m_OutputType = "Object";

        private SecurityProtocolManager securityProtocolMgr;

        #endregion Private Variables

        #region Public Properties

        /// <summary>
        /// \~english Specify the iLO connection object.
        /// \~japanese iLO Objectを指定します。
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
        /// \~english Specify a mode to change server state.
        /// This cmdlet is to subdivide server state on POST, and to specify a time to hold the state.
        /// Normal : The behavior is the same as shipped servers
        /// PostToShutdown : It is a function that holds the specified time immediately before server shutdown sequence
        /// PostToReboot : It is a function to hold at the specified time before reboot sequence
        /// \~japanese サーバ状態を変更するモードを指定します。
        /// POST中のサーバ状態を細分化し、サーバ状態を保持する時間を指定することができます。
        /// Normal : 出荷時と同じ動作
        /// PostToShutdown : サーバ停止シーケンスの直前に指定した時間保持する機能
        /// PostToReboot : 再起動シーケンスの直前に指定した時間保持する機能
        /// </summary>
        [ValidateNotNullOrEmpty]
        [ValidateSet("Normal", "PostToShutdown", "PostToReboot", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] PostMode
        {
            get
            {
                return m_PostMode;
            }

            set
            {
                m_PostMode = value;
            }
        }

        /// <summary>
        /// \~english Specify a mode to change server behavior.
        /// This cmdlet is to subdivide inherent priority of POST for eg. RBSU, Boot Order.
        /// Auto : Same as shipped server
        /// ForceFullDiscovery : The behavior is to prioritize the POST processing over Boot processing only when this function is executed
        /// ForceFastBoot : The behavior is to prioritize the Boot processing over POST processing only when this function is executed
        /// \~japanese サーバの挙動を変更するモードを指定します。
        /// この機能はRBSUやブートオーダーなど、POSTが持つ優先度を細分化するためのものです。
        /// Auto : 出荷時と同じ動作
        /// ForceFullDiscovery : この機能が実行されたときのみ、サーバの挙動がPOST処理を優先動作する
        /// ForceFastBoot : この機能が実行されたときのみ、サーバの挙動がBoot処理を優先動作する
        /// </summary>
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateSet("Auto", "ForceFullDiscovery", "ForceFastBoot", IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] PostDiscoveryMode
        {
            get
            {
                return m_PostDiscoveryMode;
            }

            set
            {
                m_PostDiscoveryMode = value;
            }
        }

        /// <summary>
        /// \~english Specify a timeout before executing the next step in the Post/Reboot/Shutdown mode.
        /// \~japanese PostToReboot、PostToShutdp、Normalのモードにおいて、次のステップに移行するまでのタイムアウト値を指定します。
        /// </summary>
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public uint[] EndOfPostDelaySeconds
        {
            get
            {
                return m_EndOfPostDelaySeconds;
            }

            set
            {
                m_EndOfPostDelaySeconds = value;
            }
        }

        /// <summary>
        /// \~english Specify the Output type.
        /// \~japanese 出力タイプを指定します。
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
            // The security protocol is set for the whole run and reset in EndCommand.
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
            // Restores the protocol setting; it depends on BeginCommand having created the
            // manager.
            this.securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion
    }
}
