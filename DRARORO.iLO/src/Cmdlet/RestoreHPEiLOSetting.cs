using System.Collections.Generic;
using System;
using System.Management.Automation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using DRARORO.Framework.Core;
using DRARORO.iLO.Response;

using System.IO;
using System.Web;

using DRARORO.iLO.Common;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// <para type="synopsis">
    /// cmdlet to restore iLO settings from a backup file
    /// </para>
    /// <para type="description">
    /// cmdlet to restore iLO settings from a backup file
    /// </para>
    /// </summary>	
    /// <remarks>Component: Account management</remarks>
    /// <example>
    ///	<code>C:\PS>Restore-HPEiLOSetting -BackupFileLocation C:\backup.bak</code>
    ///	<para>Restores iLO settings from a backup file</para>
    ///	</example>
	[Cmdlet(VerbsData.Restore, "HPEiLOSetting", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess = true)]
    [Product(Company = "DRARORO", Device = "iLO")]
	[CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
	public class RestoreHPEiLOSetting : CmdletBase
	{
		// Default of 180 is used when UploadTimeout is omitted; values the caller passes must lie
		// in 120 to 1800, and the default falls inside that range.
		private uint[] m_UploadTimeout = new uint[] { 180 };
        // Object is used when OutputType is not passed.
        private string m_OutputType = "Object";

        #region Parameters Definition
        /// <summary>
        /// <para type="description">Parameter Description</para>
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipelineByPropertyName = true, ValueFromPipeline = true)]
		[ValueExtensibilityType(ExtensibilityType.None)]
		[ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
		[ValidateNotNullOrEmpty]
		public DRARORO.iLO.Response.Connection[] Connection
		{
			get { return m_Connection; }
			set { m_Connection = value; }
		}
		private DRARORO.iLO.Response.Connection[] m_Connection;

		/// <summary>
		/// <para type="description">[Account management] Path to backup file</para>
		/// </summary>
		[Parameter(Mandatory = true, Position = 1, ValueFromPipelineByPropertyName = true)]
		[ValueExtensibilityType(ExtensibilityType.None)]
		[ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.ExplicitUserInput)]
		[ValidateNotNullOrEmpty]
		public string[] BackupFileLocation
		{
			// ExplicitUserInput handling, unlike Replicate, takes the paths as the caller gave
			// them rather than repeating them per connection.
			get { return m_BackupFileLocation; }
			set { m_BackupFileLocation = value; }
		}
		private string[] m_BackupFileLocation;

		/// <summary>
		/// <para type="description">[Account management] Password used to encrypt/decrypt the backup file</para>
		/// </summary>
		[Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true)]
		[ValueExtensibilityType(ExtensibilityType.None)]
		[ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.ExplicitUserInput)]
		[ValidateNotNullOrEmpty]
		public string[] BackupFilePassword
		{
			// Optional, and also ExplicitUserInput; when given it must not be null or empty.
			get { return m_BackupFilePassword; }
			set { m_BackupFilePassword = value; }
		}
		private string[] m_BackupFilePassword;

		/// <summary>
		/// <para type="description">Parameter Description</para>
		/// </summary>
		[Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true)]
		[ValueExtensibilityType(ExtensibilityType.None)]
		[ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValidateRange(120, 1800)]
        public uint[] UploadTimeout
		{
			// Each value must be 120 to 1800; an empty array is rejected, and uint rules out
			// negatives.
			get { return m_UploadTimeout; }
			set { m_UploadTimeout = value; }
		}

		/// <summary>
		/// <para type="description">Parameter Description</para>
		/// </summary>
		[Parameter(Mandatory = false)]
		[ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
		public string OutputType
		{
			get { return m_OutputType; }
			set { m_OutputType = value; }
		}
		
		/// <summary>
		/// <para type="description">Parameter Description</para>
		/// </summary>
		[Parameter(Mandatory = false)]
		[ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public SwitchParameter Force
		{
			get { return m_Force; }
			set { m_Force = value; }
		}
		// Off by default; ConfirmImpact High means a restore normally asks for confirmation per
		// target.
		private bool m_Force = false;
		#endregion
		SecurityProtocolManager securityProtocolMgr;
		#region Class Definition
		/// <summary>

		/// Method to execute logic before cmdlet execution
		/// </summary>	
		/// <param name="lstCmdletRecord">
		/// List of CMDLET records.
		/// </param>	
		protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
		{
			 // Created per invocation so the matching EndCommand restores this call's setting.
			 securityProtocolMgr = new SecurityProtocolManager();
			 // Applied before any file upload so every parallel connection uses the same protocol.
			 securityProtocolMgr.SetSecurityProctocol();
		}
		/// <summary>

		/// Method to execute logic .
		/// </summary>	
		/// <param name="lstCmdletRecord">
		/// List of CMDLET records.
		/// </param>	
		protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
		{
			// Restores the protocol captured in BeginCommand; this throws if the manager was never
			// created.
			securityProtocolMgr.ResetSecurityProtocol();
		}
		#endregion Class Definition
	}
}
