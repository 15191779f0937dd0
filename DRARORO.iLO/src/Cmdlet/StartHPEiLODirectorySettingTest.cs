using System;
using System.Collections.Generic;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using DRARORO.Framework.Core;
using System.Management.Automation;
using System.Security.Cryptography.X509Certificates;
using System.Reflection;
using System.Runtime.InteropServices;
using DRARORO.iLO.Communication;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// <para type="synopsis">This cmdlet Test Direcotry settings.</para>
    /// <para type="description">The Start-HPEiLODirectorySettingTest cmdlet is used to Test Directory settings. </para>
    /// <example>
    /// <para>-------------------------Example 1-------------------------</para>
    /// <para>PS C:\> $password = ConvertTo-SecureString "Administrator" -AsPlainText -Force</para>
    /// <para>PS C:\> $Connection = Connect-HPEiLO 203.0.113.12 -DisableCertificateAuthentication -Username Administrator -Password $password</para>
    /// <para>PS C:\> $ADAdminCredential = New-Object System.Management.Automation.PSCredential ("Administrator", $password)</para>
    /// <para>PS C:\> $UserName = "administrator@directory.example"</para>
    /// <para>PS C:\> $TestUserCredential = New-Object System.Management.Automation.PSCredential ($UserName, $password)</para>
    /// <para>PS C:\> Start-HPEiLODirectorySettingTest -Connection $Connection -ADAdminCredential $ADAdminCredential -TestUserCredential $TestUserCredential</para>  
    /// <para >Get Task State</para>
    /// <para>---------------------------------------</para>
    /// <para>PS C:\> $DirectoryTestTaskState = Get-HPEiLODirectorySettingTest -Connection $Connection | % { $_.Oem.Draroro.Status.MessageID}</para> 
    /// <para>---------------------------------------</para>
    /// <para> DirectoryTestTaskState status : </para>
    /// <para> DTPR0001 : No Task</para>
    /// <para> DTPR0002 : Allocation of resources for the Test</para>
    /// <para> DTPR0003 : Loading the LDAP Certificates</para>
    /// <para> DTPR0004 : Verifying iLO time to Directory server</para>
    /// <para> DTPR0005 : Test Bind with UserName and Password</para>
    /// <para> DTPR0006 : Test Directory Account privilege</para>
    /// <para> DTPR0007 : Searching User and Group</para>
    /// <para> DTPR0008 : Received list of groups/user</para>
    /// <para> DTPR0009 : Loading the Group Certificates</para>
    /// <para> DTPR0010 : Finished</para>
    /// <para> DTPR0011 : Cancelled</para>
    /// <para>---------------------------------------</para>
    /// <para >Stop Directory Test Task :</para>
    /// <para>---------------------------------------</para>
    /// <para>PS C:\> Stop-HPEiLODirectorySettingTest -Connection $Connection</para>
    /// </example>
    /// </summary>
    [Cmdlet(VerbsLifecycle.Start, "HPEiLODirectorySettingTest", DefaultParameterSetName = "UsernamePasswordSet", SupportsShouldProcess = false, SupportsPaging = false, SupportsTransactions = false)]
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    [Product(Company = "DRARORO", Device = "iLO")]

    public class StartHPEiLODirectorySettingTest : CmdletBase
    {
        /// <summary>
        /// <para type="description">iLO Connection object on which this operation to be performed.This can be retrieved from Connect-HPEiLO cmdlet.</para>
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(Framework.Core.ExtensibilityType.None)]
        public DRARORO.iLO.Response.Connection[] Connection { get; set; }

        /// <summary>
        /// <para type="description">Active Directory administrator User Name</para>
        /// </summary>
        [Parameter(ParameterSetName = "UsernamePasswordSet", Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(ParameterSetName = "UsernamePasswordSet", ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(Framework.Core.ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public string[] ADAdminUsername { get; set; }

        /// <summary>
        /// <para type="description">Active Directory administrator Password</para>
        /// </summary>
        [Parameter(ParameterSetName = "UsernamePasswordSet", Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(ParameterSetName = "UsernamePasswordSet", ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(Framework.Core.ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public string[] ADAdminPassword { get; set; }

        /// <summary>
        /// <para type="description">PSCredential object of administrator User Name and Password</para>
        /// </summary>
        [Parameter(ParameterSetName = "CredentialSet", Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(ParameterSetName = "CredentialSet", ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(Framework.Core.ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public PSCredential[] ADAdminCredential { get; set; }

        /// <summary>
        /// <para type="description">Directory User Account Username</para>
        /// </summary>
        [Parameter(ParameterSetName = "UsernamePasswordSet", Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(ParameterSetName = "UsernamePasswordSet", ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(Framework.Core.ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public string[] TestUsername { get; set; }

        /// <summary>
        /// <para type="description">Directory User Account Password</para>
        /// </summary>
        [Parameter(ParameterSetName = "UsernamePasswordSet", Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(ParameterSetName = "UsernamePasswordSet", ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(Framework.Core.ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public string[] TestUserPassword { get; set; }

        /// <summary>
        /// <para type="description">PSCredential object of directory User Account Username and Password</para>
        /// </summary>
        [Parameter(ParameterSetName = "CredentialSet", Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(ParameterSetName = "CredentialSet", ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(Framework.Core.ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public PSCredential[] TestUserCredential { get; set; }

        /// <summary>
        /// <para type="description">Output format type string.(Please refer "Return Values" for more details)</para>   
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(Framework.Core.ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public string OutputType { get; set; } = "Object";
        // Shared by BeginCommand and EndCommand so that the protocol set at the start is the one
        // reset at the end.
        SecurityProtocolManager securityProtocolMgr;

        /// <summary>
        /// <para type="description">Perform actions before start of processing for each object.</para>
        /// </summary>
        /// <param name="lstCmdletRecord">List of cmdletrecord for each connection.</param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Created once per invocation rather than per record, so all connections handled by
            // this command share one setting and one restore.
            securityProtocolMgr = new SecurityProtocolManager();
            // Set before validation and sending, since the records may be handled on several
            // threads and all of them rely on the process-wide setting.
            securityProtocolMgr.SetSecurityProctocol();
        }

        // Runs once per connection record. For RIBCL connections it turns any credential objects
        // into separate username and password entries, and it returns true so that processing
        // always goes on.
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletrecord)
        {
            // The method name is used only as the label on the log lines below.
            var methodName = MethodBase.GetCurrentMethod().Name;
            // Each record carries one connection, because the Connection array is split across
            // records. The "as" cast gives null for any other type, and the logging calls below
            // would then throw.
            DRARORO.iLO.Response.Connection connection = cmdletrecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as DRARORO.iLO.Response.Connection;

            // Every failure is logged in full and then thrown again as the handler's own
            // exception, so the caller sees only the message.
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Framework.Logging.Logger.Level.INFO, cmdletrecord, false, "");
                //Get username and password if credential object is passed
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Getting username and password if credential object is passed.", Framework.Logging.Logger.Level.INFO, cmdletrecord, false, "");
                // Only the connection type decides whether the credentials get split; on other
                // types the parameters are passed on exactly as given.
                var connectviaType = connection.ConnectionType;

                // On RIBCL the request is built from plain username and password fields, so the
                // credential objects have to be flattened before the request is made.
                if (connectviaType == CommunicationProtocolType.RIBCL)
                {
                    // Present only when the credential parameter set was used. With the username
                    // and password set, the plain entries are already there and are left alone.
                    if (cmdletrecord.Parameters.ContainsKey(nameof(ADAdminCredential)))
                    {
                        // The cast assumes the entry holds a single PSCredential, which the
                        // per-record replication of the array parameter provides.
                        Tuple<string, string> credential = Utility.RetrieveUsernamePassword((PSCredential)cmdletrecord.Parameters[nameof(ADAdminCredential)]);
                        // This writes the username and password entries that the username and
                        // password parameter set would otherwise have supplied, so later steps
                        // read a single shape.
                        cmdletrecord.Parameters[nameof(ADAdminUsername)] = credential.Item1;
                        cmdletrecord.Parameters[nameof(ADAdminPassword)] = credential.Item2;
                    }

                    // This is checked on its own, apart from the admin credential, because either
                    // credential can be given without the other.
                    if (cmdletrecord.Parameters.ContainsKey(CmdletParameter.DirectorySettingTest.TestUserCredential.ToString()))
                    {
                        // The same flattening as for the admin credential, here for the test user
                        // account.
                        Tuple<string, string> credential = Utility.RetrieveUsernamePassword((PSCredential)cmdletrecord.Parameters[CmdletParameter.DirectorySettingTest.TestUserCredential.ToString()]);
                        cmdletrecord.Parameters[CmdletParameter.DirectorySettingTest.TestUsername.ToString()] = credential.Item1;
                        cmdletrecord.Parameters[CmdletParameter.DirectorySettingTest.TestUserPassword.ToString()] = credential.Item2;
                    }
                }
                // This is reached both when nothing needed converting and when the connection is
                // not RIBCL.
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Framework.Logging.Logger.Level.INFO, cmdletrecord, false, "");
                // A null second item means there is no substitute output, so the caller goes on
                // and sends the request.
                return new Tuple<bool, object>(true, null);

            }
            catch (Exception ex)
            {
                // The message, inner exception and stack trace are joined, each on its own line,
                // so the log keeps the full detail that the thrown exception drops.
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Framework.Logging.Logger.Level.ERROR, cmdletrecord, false, exceptionMessage);
                // Only ex.Message is carried into the new exception; the stack trace survives only
                // in the log line above.
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }
        /// <summary>
        /// <para type="description">Perform actions at end of processing all objects.</para> 
        /// </summary>
        /// <param name="lstCmdletRecord">List of cmdletrecord for each connection.</param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the protocol saved in BeginCommand; if BeginCommand did not run, the field
            // is null.
            securityProtocolMgr.ResetSecurityProtocol();
        }

    }
}
