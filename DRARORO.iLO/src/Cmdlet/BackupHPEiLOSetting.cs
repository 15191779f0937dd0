/*
 * Declares the Backup-HPEiLOSetting PowerShell cmdlet, which takes connections, a backup file
 * location and an optional password, and checks the location record by record. BeginCommand queues
 * a warning about the location and calls SetSecurityProctocol on a new SecurityProtocolManager.
 * EndCommand calls ResetSecurityProtocol on that same instance. ValidateCmdletRecord handles one
 * record at a time. For a value that is not an absolute URI, it requires an existing parent folder
 * and write access. For any value, it then requires an extension matching .bak. Every failure is
 * logged with its details and rethrown through ErrorHandler carrying the original message.
 */
namespace DRARORO.iLO.Cmdlet
{
    using DRARORO.Framework.Core;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Management.Automation;
    using System.Text;
    using DRARORO.iLO.Common;
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json;
    using System.IO;
    using DRARORO.Framework.Logging;
    using System.Reflection;

    #region Backup-HPEiLOSetting
    /// <summary>
    /// Backup-HPEiLOSetting cmdlet is used to backup iLO configuration settings to a file.
    /// </summary>
    [Cmdlet(VerbsData.Backup, "HPEiLOSetting", SupportsShouldProcess = false, ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None, SupportsPaging = false, SupportsTransactions = false)]
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    public class BackupHPEiLOSetting : CmdletBase
    {
        #region Variables

        // Declared without an access modifier, so it is private by default.
        DRARORO.iLO.Response.Connection[] m_Connection;
        private string[] m_BackupFileLocation;
        private string[] m_BackupFilePassword;
        private bool m_Force;
        // Created in BeginCommand and used again in EndCommand; it is the only state those hooks
        // share.
        private SecurityProtocolManager securityProtocolMgr;
        #endregion

        #region Parameter

        /// <summary>
        /// Build-in parameter. Specify connection
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public DRARORO.iLO.Response.Connection[] Connection
        {
            get { return this.m_Connection; }
            set { this.m_Connection = value; }
        }

        /// <summary>
        /// Specify backup file location
        /// </summary>
        [Parameter(Mandatory = true, Position = 1, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.ExplicitUserInput)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] BackupFileLocation
        {
            // Uses the ExplicitUserInput array handler, where the other array parameters in this
            // class use Replicate.
            get { return this.m_BackupFileLocation; }
            set { this.m_BackupFileLocation = value; }
        }

        /// <summary>
        /// Specify backup file password
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] BackupFilePassword
        {
            get { return this.m_BackupFilePassword; }
            set { this.m_BackupFilePassword = value; }
        }

        /// <summary>
        /// Specify output type
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateSet("Object", "RawRequest", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType { get; set; } = "Object";

        /// <summary>
        /// Specify force execution
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return this.m_Force; }
            set { this.m_Force = value; }
        }
        #endregion

        #region Custom command method

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The format argument is the string form of the parameter identifier, the same form
            // used below as a key into cmdletRecord.Parameters, and not a path the caller typed.
            Warning.Add(string.Format(ResourceStringHandler.GetString("MSG_WARNING_BACKUP_OVERRIDE"), CmdletParameter.BackUpSetting.BackupFileLocation.ToString()));
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        // Returns true with the same record when every check passes. Otherwise it throws, so no
        // false result is ever returned.
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            //Get method name
            string sMethod = MethodBase.GetCurrentMethod().Name;
            // Fetched before the try because the catch block also needs ConnectedVia, both for
            // logging and for the rethrown exception.
            DRARORO.iLO.Response.Connection _connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as DRARORO.iLO.Response.Connection;
            try
            {
                // The record's location entry is converted with ToString, so the checks below work
                // on its text form.
                string fileLocation = cmdletRecord.Parameters[CmdletParameter.BackUpSetting.BackupFileLocation.ToString()].ToString();
                // Accepted extensions. The check below passes when the file's extension appears
                // inside any entry, ignoring case, so backup.BAK is accepted and backup.zip is
                // not.
                List<string> serverHardwareExtensions = new List<string>()
                {
                    ".bak"
                };
                //log method entry
                ErrorHandler.LogMessage(_connection.ConnectedVia, sMethod, "Begin", Logger.Level.INFO, cmdletRecord);
                ErrorHandler.LogMessage(_connection.ConnectedVia, sMethod, "Validating file location value.", Logger.Level.INFO, cmdletRecord);

                // FileInfo supplies both the parent folder and the extension used by the checks
                // that follow.
                FileInfo fileNameWithPath = new FileInfo(fileLocation);

                // Folder existence and write access are checked only for values that are not
                // well-formed absolute URIs. Such a URI skips straight to the extension check.
                if (!Uri.IsWellFormedUriString(fileLocation, UriKind.Absolute))
                {
                    // Wraps the parent folder's full path; for example, C:\Backups\ilo.bak gives
                    // C:\Backups.
                    System.IO.DirectoryInfo targetFilepath = new System.IO.DirectoryInfo((fileNameWithPath.Directory as System.IO.DirectoryInfo).FullName);
                    // A missing parent folder stops validation with the invalid-location message
                    // before write access is tried.
                    if ((!targetFilepath.Exists))
                    {
                        throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_INVALID_LOCATION"));
                    }
                    // Write access is tested on the full file path only after the folder is known
                    // to exist.
                    if (!Common.Extensions.IsWriteable(fileNameWithPath.FullName))
                    {
                        throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_FILE_ACCESS_PERMISSION_DENIED"));
                    }
                }
                
                // A path with no extension, such as C:\Backups\ilo, has an empty Extension and is
                // rejected by the first test before the list lookup runs.
                if (string.IsNullOrWhiteSpace(fileNameWithPath.Extension) || !serverHardwareExtensions.Any(x => x.Contains(fileNameWithPath.Extension, StringComparison.InvariantCultureIgnoreCase)))
                {
                    throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_INVALID_FILE_EXTENSION"));
                }
                ErrorHandler.LogMessage(_connection.ConnectedVia, sMethod, "End", Logger.Level.INFO, cmdletRecord);
                return Tuple.Create(true, (object)cmdletRecord);
            }
            catch (Exception ex)
            {
                // Placeholder {1} is the newline, so the message, the inner exception and the
                // stack trace each start on their own line.
                string exceptionDetail = string.Format("{1}ExceptionMessage:{0}.{1}InnerException:{2}.{1}StackTrace:{3}", ex.Message, Environment.NewLine, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(_connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionDetail);
                // Every exception, including the three validation failures above, is rethrown here
                // with only its message kept, tagged with the connection's ConnectedVia.
                throw ErrorHandler.GetException(_connection.ConnectedVia, ex.Message);
            }
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Throws a NullReferenceException if BeginCommand did not run first, because the
            // manager is only created there.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion
    }
    #endregion
}
