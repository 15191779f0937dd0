using System.Collections.Generic;
using System;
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
	/// Cmdlet to reset iLO
	/// </para>
	/// <para type="description">
	/// Cmdlet to reset iLO
	/// </para>
	/// </summary>	
	/// <remarks>Component: Account management</remarks>
	/// <example>
	///	<code>C:\PS>Reset-HPEiLO -Device iLO</code>
	///	<para>Resets iLO</para>
	///	</example>
	[Cmdlet(VerbsCommon.Reset, "HPEiLO", ConfirmImpact = ConfirmImpact.High, SupportsShouldProcess = true)]
    [Product(Company = "DRARORO", Device = "iLO")]
	[CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
	public class ResetHPEiLO : CmdletBase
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
			// Replicate handling pairs each connection with a Device value by position.
			get{return m_Connection ;}
			set {m_Connection=value;}
		}
		private DRARORO.iLO.Response.Connection[] m_Connection;

		/// <summary>
		/// <para type="description">[Account management] Specify whether to reset the iLO, server or both</para>
		/// </summary>
		[Parameter(Mandatory=true , ValueFromPipelineByPropertyName=true)]
		[ValueExtensibilityType(ExtensibilityType.None)]
		[ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
		[ValidateSet("iLO", "Server", "Both", IgnoreCase = true)]
		public string[] Device
		{
			// Accepts iLO, Server or Both in any case; there is no ValidateNotNullOrEmpty, so an
			// empty value is only stopped by Mandatory binding.
			get{return m_Device ;}
			set {m_Device=value;}
		}
		private string[] m_Device ;
		
		/// <summary>
		/// <para type="description">Parameter Description</para>
		/// </summary>
		[Parameter(Mandatory=false)]
		[ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
		public string OutputType
		{
			get{return m_OutputType ;}
			set {m_OutputType=value;}
		}
		private string m_OutputType = "Object";
		/// <summary>
		/// <para type="description">Parameter Description</para>
		/// </summary>
		[Parameter(Mandatory=false)]
		[ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public SwitchParameter Force
		{
			get{return m_Force ;}
			set {m_Force=value;}
		}
		// Off by default; ConfirmImpact High means a confirmation prompt normally appears unless
		// the switch or preference settings suppress it.
		private bool m_Force=false;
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
			 // Created per invocation so EndCommand undoes only this call's protocol change.
			 securityProtocolMgr = new SecurityProtocolManager();
			 // Applied before any reset request is sent over any of the parallel connections.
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
			// Restores the earlier protocol; it depends on BeginCommand having created the
			// manager.
			securityProtocolMgr.ResetSecurityProtocol();
		}
		#endregion Class Definition
	}
}
