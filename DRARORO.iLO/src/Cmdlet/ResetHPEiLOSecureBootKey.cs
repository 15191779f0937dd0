using System.Collections.Generic;
using System;
using System.Security.Principal;
using System.Management.Automation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using DRARORO.Framework.Core;
using DRARORO.iLO.Response;

using System.Web;

using DRARORO.iLO.Common;

namespace DRARORO.iLO.Cmdlet
{
	/// <summary>
	/// <para type="synopsis">
	/// Cmdlet to reset secure boot keys of iLO
	/// </para>
	/// <para type="description">
	/// Cmdlet to reset secure boot keys of iLO
	/// </para>
	/// </summary>	
	/// <remarks>Component: Account management</remarks>
	/// <example>
	///	<code>C:\PS>Reset-HPEiLOSecureBootKey -ResetType ResetAllKeysToDefault -Force</code>
	///	<para>Resets iLO secure boot key to default settings</para>
	///	</example>
	[Cmdlet(VerbsCommon.Reset, "HPEiLOSecureBootKey", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess = true)]
    [Product(Company = "DRARORO", Device = "iLO")]
	[CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
	public class ResetHPEiLOSecureBootKey : CmdletBase
	{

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
			// Replicate handling matches these connections with ResetType values by position.
			get { return m_Connection; }
			set { m_Connection = value; }
		}
		private DRARORO.iLO.Response.Connection[] m_Connection;

		/// <summary>
		/// <para type="description">[Account management] Specify the secure boot key reset type</para>
		/// </summary>
		[Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true)]
		[ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateSet("ResetAllKeysToDefault", "DeleteAllKeys", "DeletePK", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        public string[] ResetType
        {
            // One of ResetAllKeysToDefault, DeleteAllKeys or DeletePK, case ignored; entries pair
            // with connections by position.
            get { return m_ResetType; }
            set { m_ResetType = value; }
        }
        private string[] m_ResetType;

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
        private string m_OutputType = "Object";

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
        // Off by default; with ConfirmImpact High a prompt normally appears for each target unless
        // this or the caller's preferences suppress it.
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
			 // A new manager per invocation keeps the protocol to restore tied to this call.
			 securityProtocolMgr = new SecurityProtocolManager();
			 // Set before any key reset is sent so all parallel connections use the same protocol.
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
			// Undoes the change from BeginCommand; a null manager here means BeginCommand never
			// ran.
			securityProtocolMgr.ResetSecurityProtocol();
		}
		#endregion Class Definition
	}
}
