namespace DRARORO.iLO.Cmdlet
{
    using System.Linq;
    using System.Management.Automation;
    using System.Collections.Generic;
    using Common;
    using Communication;
    using Framework.Core;
    using Framework.Logging;

    #region Cmdlet

    /// <summary>
    /// Cmdlet to get the settings of Firmware Verification - last scan on the server.
    /// </summary>
    [CmdletAttribute(VerbsCommon.Get, Tokens.HPEiLOFirmwareVerificationScanSetting, ConfirmImpact = ConfirmImpact.Low, RemotingCapability = RemotingCapability.SupportedByCommand, SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false)]
    [Product(Company=Tokens.DRARORO, Device=Tokens.iLO)]
    [CmdletCustom(MultiThreadSupport=true, TargetIdentifier=new string[] { "Connection" })]

    // GetHPEiLOFirmwareVerificationScanSetting class is derived from CmdletBase.
    public class GetHPEiLOFirmwareVerificationScanSetting : CmdletBase
    {
        #region Global Variables

        // This is created in BeginCommand and used in EndCommand, so EndCommand must not run
        // without BeginCommand having run first.
        private SecurityProtocolManager securityProtocolMgr;

        #region Input Parameters of Cmdlet

        #region Connection

        /// <summary>
        ///     Gets or sets the Connection parameter of the cmdlet.
        /// </summary>
        [ParameterCustom(OverrideForce=false, ParameterArrayHandler=ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false), ValidateNotNullOrEmpty]
		[ValueExtensibilityType(ExtensibilityType.None)]
        public Response.Connection[] Connection { get { return this.m_Connection; } set { this.m_Connection = value; } }
        // Replicate is set for this parameter, so each connection in the array is handled as its
        // own record; the class attributes make Connection the target identifier and allow
        // multithreaded runs.
        private Response.Connection[] m_Connection;

        #endregion

        #region OutputType

        /// <summary>
        ///    Gets or sets the OutputType parameter of the cmdlet.
        /// </summary>
        [ParameterCustom(OverrideForce=false, ParameterArrayHandler=ParameterArrayHandler.CmdletGlobal)]
		[Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false), ValidateNotNullOrEmpty, ValidateSet(new string[]
        {
            Tokens.OutputTypeObject,
            Tokens.OutputTypeRawRequest,
            Tokens.OutputTypeRawResponse
		}, IgnoreCase = true)]
		[ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType { get { return this.m_OutputType; } set { this.m_OutputType = value; } }
        // The default is Tokens.OutputTypeObject, so converted objects are returned unless a raw
        // request or raw response output type is asked for.
        private string m_OutputType = Tokens.OutputTypeObject;

        #endregion
        #endregion
        #endregion

        /// <summary>
        /// Initializes a new instance of the Cmdlet class.
        /// </summary>
        public GetHPEiLOFirmwareVerificationScanSetting() : base()
        {
        }

        /// <summary>
        /// Begin processing Cmdlet for each iLO connection.
        /// </summary>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            #region Code to change security protocol
            // To set the Security protocol.
            this.securityProtocolMgr = new SecurityProtocolManager();
            // This class has no ProcessOutput override, so conversion is left to CmdletBase. The
            // process-wide security protocol is set here and restored in EndCommand.
            this.securityProtocolMgr.SetSecurityProctocol();
            #endregion
        }

        /// <summary>
        /// End processing Cmdlet for each iLO connection.
        /// </summary>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            #region Code to reset security protocol
            // Reset Security Protocol to Default Security Protocol type
            this.securityProtocolMgr.ResetSecurityProtocol();
            #endregion
        }
    }

    #endregion
}
