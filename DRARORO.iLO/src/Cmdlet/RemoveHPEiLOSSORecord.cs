using System.Collections.Generic;
using System;
using System.Management.Automation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DRARORO.Framework.Core;
using DRARORO.iLO.Response;

using DRARORO.iLO.Common;

namespace DRARORO.iLO.Cmdlet
{
	/// <summary>
	/// <para type="synopsis">
	/// Cmdlet to remove single sign on record of iLO
	/// </para>
	/// <para type="description">
	/// Cmdlet to remove single sign on record of iLO
	/// </para>
	/// </summary>	
	/// <remarks>Component: Account management</remarks>
	/// <example>
	///	<code>C:\PS>Remove-HPEiLOSSORecord -Index 6</code>
	///	<para>Removes the record index 6 Single Sign-On</para>
	///	</example>
	[Cmdlet(VerbsCommon.Remove, "HPEiLOSSORecord")]
	[Product(Company = "DRARORO", Device = "iLO")]
	[CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
	public class RemoveHPEiLOSSORecord : CmdletBase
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
			// With Replicate handling, the other per-item arrays are matched against these
			// connections, so the order of connections matters.
			get { return m_Connection; }
			set { m_Connection = value; }
		}
		private DRARORO.iLO.Response.Connection[] m_Connection;

		/// <summary>
		/// <para type="description">[Account management] Index of the record in the iLO SSO records to be removed.</para>
		/// </summary>
		[Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true)]
		[Alias("Record")]
		[ValueExtensibilityType(ExtensibilityType.None)]
		[ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        public uint[] Index
		{
			// Each index is a record position in the SSO list; ValidateNotNullOrEmpty rejects an
			// empty array, and uint rules out negative values at binding time.
			get { return m_Index; }
			set { m_Index = value; }
		}
		private uint[] m_Index;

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
        // Defaults to Object when the caller omits OutputType; the ValidateSet accepts the three
        // names in any case.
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
        // Off unless the switch is given; with CmdletGlobal handling it applies to every
        // connection in the call.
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
			 // A new manager is created per invocation so that EndCommand restores the protocol
			 // setting this invocation changed, not one from another command.
			 securityProtocolMgr = new SecurityProtocolManager();
			 // The security protocol is switched before any record is processed, so every
			 // connection in this invocation uses it.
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
			// Relies on BeginCommand having run; if it did not, the manager is null and this call
			// throws.
			securityProtocolMgr.ResetSecurityProtocol();
		}
		#endregion Class Definition
	}
}
