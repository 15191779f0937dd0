using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Reflection;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Performs the AddHPEiLOLanguagePack operation on DRARORO ilO. 
    /// </summary>
    /// <remarks>
    /// 
    /// <para>For ilO connected via RIBCL feature the connection type should be specified as 
    /// rid_connect(http://ilo_IPaddress:443) and for containerized Redfish application the connection type
    /// should be rest_connect(http://redfish_Service_IPAddress:8081). Other connection types will not be supported. 
    /// </para>
    /// 
    /// <para>This cmdlet is not supported by Gen8 iLO4 servers.</para> 
    /// 
    /// </remarks>
    /// <example>
    /// <code> $Response = Connect-HPEiLO -IP 203.0.113.10 -Username Username -Password Password</code>
    /// <para>Using the response from the above example, add language pack from HTTP share to iLO.</para>
    /// <code>Add-HPEiLOLanguagePack -Connection $Response  -Location http://ftpipaddress/folder/exampleiLOlpkfile.lpk -UpdateRepository</code>
    /// <para>This example does the following:</para>
    /// <para>1. -Connection, accepts the iLO object on which the command is being executed.</para>
	/// <para>2. -Location, Language pack file Http URI to perform the iLO language pack upload action.</para>
	/// <para>3. -UpdateRepository, Add language pack to the repository of iLO</para>
    /// <summary>
    ///
    /// <para>Using the response from the first example, add language pack from Client to iLO repository.</para>
    /// <code>Add-HPEiLOLanguagePack -Connection $Response -Location C:\iLOLanguagePackLocation\exampleiLOlpkfile.lpk -UpdateRepository</code>
    /// <para>This example does the following:</para>
    /// <para>1. -Connection, accepts the iLO object on which the command is being executed.</para>
	/// <para>2. -Location, Language pack file path to perform the iLO language pack upload action.</para>
	/// <para>3. -UpdateRepository, Add language pack to the repository of iLO/li>.</para>
    /// <summary>
    ///
    /// <para>Using the response from the first example, add language pack from HTTP share to iLO repository and overwrite the existing language packs if any installed.</para>
    /// <code>Add-HPEiLOLanguagePack -Connection $Response -Location http://webserverIP/imagesrc/exampleiLOlpkfile.lpk -Force</code>
    /// <para>This example does the following:</para>
    /// <para>1. -Connection, accepts the iLO object on which the command is being executed.</para>
	/// <para>2. -Location, Language pack file Http URI to perform the iLO language pack upload action.</para>
	/// <para>3. -Force, Performing iLO Update action without displaying the confirmation prompt.</para>
    /// <summary>
    /// 
    /// <para>Using the response from the first example, add language pack from Client to iLO repository.</para>
    /// <code>Add-HPEiLOLanguagePack -Connection $Response -Location C:\iLOLanguagePackLocation\exampleiLOlpkfile.lpk -Force</code>
    /// <para>This example does the following:</para>
    /// <para>1. -Connection, accepts the iLO object on which the command is being executed.</para>
	/// <para>2. -Location, Language pack file path to perform the iLO language pack upload action.</para>
	/// <para>3. -Force, Performing iLO Update action without displaying the confirmation prompt.</para>  
    /// <summary>
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new[] { "Connection" })]
    [Cmdlet(VerbsCommon.Add, "HPEiLOLanguagePack", ConfirmImpact = ConfirmImpact.None)]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class AddHPEiLOLanguagePack : CmdletBase
    {
        private Connection[] m_Connection;
        private string[] m_Location;
        private bool m_TPMEnabled;
        private uint[] m_UploadTimeout = new uint[] { 180 };
        private bool m_UpdateRepository;
        private string m_OutputType = "Object";
        private bool m_Force;

        private SecurityProtocolManager securityProtocolMgr;

        /// <summary>
        /// Accepts the HPEiLO Connection objects on which this command needs to be executed. Multiple iLO Connections are 
        /// accepted from the pipeline.
        /// </summary>
        /// <remarks>Connection is an object of type [PSCustomObject] which holds the information of a iLO device or server. Refer help  
        /// for Connect-HPEiLO cmdlet to get the complete list of values that Connection object hold. 
        /// This parameter can be accepted from the pipeline.
        ///
        /// For RIBCL connections, the execution time increases linearly as the number of target servers increase.
        /// </remarks>
        /// <example>Multiple iLO Connections are sent through the PowerShell pipeline. For more information about the example, type Get-Help &lt;cmdlet-name&gt; -Examples or 
        /// Get-Help &lt;cmdlet-name&gt; -Detailed or Get-Help &lt;cmdlet-name&gt; -Full.
        /// For parameter information, type Get-Help AddHPEiLOLanguagePack -Parameter Connection.
        /// <code> Add-HPEiLOLanguagePack -Connection $Response  -Location http://10.111.12.199/folder/exampleiLOlpkfile.lpk -Force
        /// If $Response objects have values, [$IP_1,$IP_2] then the command will be executed on iLOs of both IP_1 and IP_2.</code>
        /// </example>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        /// <summary>
        /// Contains the Language pack file location. Http URI or Client file path.
        /// </summary>
        /// <example>Add Language pack to iLO repository In Client. For more information about the example, type Get-Help &lt;cmdlet-name&gt; -Examples or 
        /// Get-Help &lt;cmdlet-name&gt; -Detailed or Get-Help &lt;cmdlet-name&gt; -Full.
        /// For parameter information, type Get-Help AddHPEiLOLanguagePack -Parameter Location.
        /// >Add-HPEiLOLanguagePack -Location "C:\imagesrc\exampleiLOlpkfile.lpk"  -UpdateRepository</example>
        [Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public string[] Location
        {
            get { return m_Location; }
            set { m_Location = value; }
        }
        
        /// <summary>
        /// Set to true if iLO is expected to be TPM enabled. By default this switch is disabled, indicating that the iLO is expected not to be TPM enabled.
        /// In RIBCL connection mode this must not be specified.
        /// </summary>
        /// <example>Add Language pack to iLO repository while iLO is in TPM Enabled. For more information about the example, type Get-Help &lt;cmdlet-name&gt; -Examples or 
        /// Get-Help &lt;cmdlet-name&gt; -Detailed or Get-Help &lt;cmdlet-name&gt; -Full.
        /// For parameter information, type Get-Help AddHPEiLOLanguagePack -Parameter TPMEnabled.
        /// >Add-HPEiLOLanguagePack -Location "C:\imagesrc\exampleiLOlpkfile.lpk" -TPMEnabled</example>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public SwitchParameter TPMEnabled
        {
            get { return m_TPMEnabled; }
            set { m_TPMEnabled = value; }
        }

        /// <summary>
        /// Specifies the total timeout for the overall cmdlet operation. The operation will be abandoned once this time has elapsed.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Timeout can be specified by an Integer specifying the total number of whole seconds allowed, or a timespan where the timeout is inferred from a timespan like '1m' (60 seconds), '5200ms', '0.00:15:00' (15 minutes)
        /// or other timespan-parseable value. 
        /// </para>
        /// </remarks>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateRange(120, 1800)]
        [ValidateNotNullOrEmpty]
        public uint[] UploadTimeout
        {
            get
            {
                return m_UploadTimeout;
            }
            set
            {
                m_UploadTimeout = value;
            }
        }

        /// <summary>
        /// Add language pack to repository of iLO after uploading language pack file.
        /// </summary>
        /// <example>AddLanguage pack to iLO repository. For more information about the example, type Get-Help &lt;cmdlet-name&gt; -Examples or 
        /// Get-Help &lt;cmdlet-name&gt; -Detailed or Get-Help &lt;cmdlet-name&gt; -Full.
        /// For parameter information, type Get-Help AddHPEiLOLanguagePack -Parameter UpdateRepository.
        /// >Add-HPEiLOLanguagePack -Location "C:\imagesrc\exampleiLOlpkfile.lpk" -UpdateRepository</example>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter UpdateRepository
        {
            get { return m_UpdateRepository; }
            set { m_UpdateRepository = value; }
        }

        /// <summary>
        /// Input type of the response.
        /// The default input type is Object.
        /// </summary>
        /// <example> Add Language pack to iLO repository in raw data format. For more information about the example, type Get-Help &lt;cmdlet-name&gt; -Examples or
        /// Get-Help &lt;cmdlet-name&gt; -Detailed or Get-Help &lt;cmdlet-name&gt; -Full.For parameter information, type Get-Help AddHPEiLOLanguagePack -Parameter OutputType.
        /// >Add-HPEiLOLanguagePack -Location "C:\imagesrc\exampleiLOlpkfile.lpk"  -UpdateRepository -OutputType RawResponse</example>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        /// <summary>
        /// This parameter allows performing operation without prompting for confirmation.
        /// </summary>
        /// <example>Force parameter is configured by default in global level scope and
        /// provided scope of local parameter value which will override the global paramete scope.</example>

        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }

        /// <summary>
        /// The BeginCommand code consolidates the URI and the BMC credentials, establishes connection and
        /// gets the Connection object to deal with the remote BMC.
        /// </summary>
        /// <param name="lstCmdletRecord">
        /// Accepts the CmdletRecord list which holds the information of the BMC to establish the connection.
        /// This will be in the input format of the provider.
        /// </param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The update-progress warning is queued once per invocation, before any connection is
            // validated, so it is shown even when every record later fails validation.
            Warning.Add(ResourceStringHandler.GetString("MSG_WARNING_UPDATE_PROGRESS"));

            // The protocol manager is created here and kept in a field because EndCommand must
            // call ResetSecurityProtocol on this same instance. Setting the protocol in
            // BeginCommand and restoring it in EndCommand brackets every upload the cmdlet makes.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// The ValidateCmdletRecord method will validate the CmdletRecord object.
        /// The CmdletRecord object should be validated as per the CmdletRecord definition.
        /// </summary>
        /// <param name="cmdletRecord">
        /// Holds the information of the individual item to be process against the Connection
        /// The CmdletRecord object should be processed as per the operation to be achieved.
        /// </param>
        #pragma warning disable 1502
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            // Each record carries exactly one target connection, because the Connection array is
            // replicated per record by the framework. Every log and error call below depends on
            // this cast producing a connection.
            Connection connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;
            // The method name is captured once so the Begin, progress and End log lines share the
            // same tag.
            string METHOD = MethodBase.GetCurrentMethod().Name;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, METHOD, "Begin", Logger.Level.INFO, cmdletRecord, false, "");
                // Location is read per record, so each connection is validated against its own
                // replicated file location rather than the whole array.
                string fileLocation = cmdletRecord.Parameters[CmdletParameter.UpdateiLO.Location.ToString()].ToString();
                ErrorHandler.LogMessage(connection.ConnectedVia, METHOD, "Validating the given file location.", Logger.Level.INFO, cmdletRecord, false, "");
                // A well-formed absolute URI skips the local checks below. Anything else, such as
                // /data/lang.lpk or C:\lang.lpk, is treated as a client file path and checked on
                // disk.
                bool isAbsoluteUri = Uri.IsWellFormedUriString(fileLocation, UriKind.Absolute);
                if (!isAbsoluteUri)
                {
                    // A local file is checked for existence first, so a missing file reports an
                    // invalid location rather than a bad extension.
                    if (!System.IO.File.Exists(fileLocation))
                    {
                        throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_INVALID_LOCATION"));
                    }
                    else if (!System.IO.Path.GetExtension(fileLocation).Equals(".lpk", StringComparison.InvariantCultureIgnoreCase))
                    {
                        throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_INVALID_FILE_EXTENSION"));
                    }
                }
                // Only Redfish connections get the UpdateTarget flag added to the record. RIBCL
                // and any other connection type leave the record as it is.
                CommunicationProtocolType connecionType = connection.ConnectionType;
                if (connecionType == CommunicationProtocolType.Redfish)
                {
                    // The flag is added unconditionally for Redfish. This method therefore decides
                    // the UpdateTarget value passed on, whatever the user supplied.
                    cmdletRecord.Parameters.Add(CmdletParameter.UpdateiLO.UpdateTarget.ToString(), true);
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, METHOD, "End", Logger.Level.INFO, cmdletRecord, false, "");
                // A passing record returns true with no payload, which lets processing continue
                // for this connection.
                return new Tuple<bool, object>(true, null);
            }
            catch (Exception ex)
            {
                // The full message, inner exception and stack trace go only to the error log. The
                // exception thrown back to the caller carries just the message text and the
                // connection it came from.
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}",
                    Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionMessage);
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        #pragma warning restore 1502

        /// <summary>
        /// The EndCommand resets the security protocol settings.
        /// </summary>
        /// <param name="lstCmdletRecord">
        /// List of CmdletRecord processed by the cmdlet.
        /// </param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // This restores the protocol setting chosen in BeginCommand. It uses the instance
            // created there, so BeginCommand must have run first.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
