using System.Collections.Generic;
using System;
using System.Management.Automation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DRARORO.Framework.Core;
using DRARORO.iLO.Response;
using DRARORO.iLO.Common;
using System.Security;

namespace DRARORO.iLO.Cmdlet
{
	/// <summary>
	/// <para type="synopsis">
	/// Cmdlet to remove ssh key from a user in iLO
	/// </para>
	/// <para type="description">
	/// Cmdlet to remove ssh key from a user in iLO
	/// </para>
	/// </summary>	
	/// <remarks>Component: Account management</remarks>
	/// <example>
	///	<code>C:\PS>Remove-HPEiLOUserSSHKey -UserLoginToEdit iLOlogin</code>
	///	<para>Removes ssh key from a user in iLO</para>
	///	</example>
	[Cmdlet(VerbsCommon.Remove, "HPEiLOUserSSHKey")]
	[Product(Company = "DRARORO", Device = "iLO")]
	[CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
	public class RemoveHPEiLOUserSSHKey : CmdletBase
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
			// Replicate handling matches these connections with UserLoginToEdit entries by
			// position.
			get { return m_Connection; }
			set { m_Connection = value; }
		}
		private DRARORO.iLO.Response.Connection[] m_Connection;

		/// <summary>
		/// <para type="description">[Account management] Login name of the user whose key is to be removed.</para>
		/// </summary>	
		[Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true)]
		[ValueExtensibilityType(ExtensibilityType.None)]
		[ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
		[ValidateNotNullOrEmpty]
		public string[] UserLoginToEdit
		{
			// Login names whose SSH keys are removed; only null or empty input is rejected here,
			// with no length limit, unlike the user-removal cmdlet.
			get { return m_UserLoginToEdit; }
			set { m_UserLoginToEdit = value; }
		}
		private string[] m_UserLoginToEdit;

        // Object is used when the caller does not pass OutputType.
        private string m_OutputType = "Object";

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
        // Off by default; one value covers every connection because of CmdletGlobal handling.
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
			 // A fresh manager per invocation keeps the setting to restore tied to this call.
			 securityProtocolMgr = new SecurityProtocolManager();
			 // Set before records are processed so that every parallel connection uses the same
			 // protocol.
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
			// Puts back the protocol changed in BeginCommand; this throws if BeginCommand did not
			// run.
			securityProtocolMgr.ResetSecurityProtocol();
		}
		#endregion Class Definition
	}
}
