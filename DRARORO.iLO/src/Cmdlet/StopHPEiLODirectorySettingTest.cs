using System;
using System.Collections.Generic;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using DRARORO.Framework.Core;
using System.Management.Automation;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;
using DRARORO.iLO.Communication;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// <para type="synopsis">This cmdlet Stop Directory settings test.</para>
    /// <para type="description">The Stop-HPEiLODirectorySettingTest cmdlet is used to Stop Directory settings test. </para>
    /// <example>
    /// <para>-------------------------Example 1-------------------------</para>
    /// <para>PS C:\> $password = ConvertTo-SecureString "Administrator" -AsPlainText -Force</para>
    /// <para>PS C:\> $Connection = Connect-HPEiLO 203.0.113.12 -DisableCertificateAuthentication -Username Administrator -Password $password</para>
    /// <para>PS C:\> $ADAdminCredential = New-Object System.Management.Automation.PSCredential ("Administrator", $password)</para>
    /// <para>PS C:\> $UserName = "administrator@directory.example"</para>
    /// <para>PS C:\> $TestUserCredential = New-Object System.Management.Automation.PSCredential ($UserName, $password)</para>
    /// <para>PS C:\> Start-HPEiLODirectorySettingTest -Connection $Connection -ADAdminCredential $ADAdminCredential -TestUserCredential $TestUserCredential</para>  
    /// <para>---------------------------------------</para>
    /// <para >Get Task State</para>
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
    [Cmdlet(VerbsLifecycle.Stop, "HPEiLODirectorySettingTest", ConfirmImpact = ConfirmImpact.None)]
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    [Product(Company = "DRARORO", Device = "iLO")]

    public class StopHPEiLODirectorySettingTest : CmdletBase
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
        /// <para type="description">Output format type string.(Please refer "Return Values" for more details)</para>   
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(Framework.Core.ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public string OutputType { get; set; } = "Object";
        // Kept between BeginCommand and EndCommand so the protocol setting is restored after all
        // connections are done.
        SecurityProtocolManager securityProtocolMgr;

        /// <summary>
        /// <para type="description">Perform actions before start of processing for each object.</para>
        /// </summary>
        /// <param name="lstCmdletRecord">List of cmdletrecord for each connection.</param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // One manager for each invocation; the setting it finds in force when this command
            // starts is the one EndCommand puts back.
            securityProtocolMgr = new SecurityProtocolManager();
            // Set before any record is processed so that the stop request to each connection uses
            // the required protocol, including when the records run on several threads.
            securityProtocolMgr.SetSecurityProctocol();
        }
        /// <summary>
        /// <para type="description">Perform actions at end of processing all objects.</para> 
        /// </summary>
        /// <param name="lstCmdletRecord">List of cmdletrecord for each connection.</param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the earlier process-wide protocol once all records are processed, so later
            // commands in the session are not left with this command's setting.
            securityProtocolMgr.ResetSecurityProtocol();
        }


    }
}
