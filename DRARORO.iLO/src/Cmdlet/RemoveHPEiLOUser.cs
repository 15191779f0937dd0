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
    /// Cmdlet to remove local user accoubt of iLO
    /// </para>
    /// <para type="description">
    /// Cmdlet to remove local user accoubt of iLO
    /// </para>
    /// </summary>	
    /// <remarks>Component: Account management</remarks>
    /// <example>
    ///	<code>C:\PS>Remove-HPEiLOUser -LoginName ilo123 -Force</code>
    ///<para>Removes the user ilo123</para>
    /// </example>	
	[Cmdlet(VerbsCommon.Remove, "HPEiLOUser")]
    [Product(Company = "DRARORO", Device = "iLO")]
	[CmdletCustom(MultiThreadSupport=true ,TargetIdentifier=new string[]{  "Connection" })]
    public class RemoveHPEiLOUser : CmdletBase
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
            // Replicate handling pairs these connections with the LoginName values, so the array
            // order decides which user is removed where.
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        private DRARORO.iLO.Response.Connection[] m_Connection;

        /// <summary>
        /// <para type="description">[Account management] Login name of the iLO local account to be removed.</para>
        /// </summary>	
        [Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true)]
        [Alias("RemoveUserLogin")]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateLength(1, 39)]
        [ValidateNotNullOrEmpty]
        public string[] LoginName
        {
            // Each name must be 1 to 39 characters; a longer or empty name is rejected at
            // parameter binding before any connection is contacted.
            get { return m_LoginName; }
            set { m_LoginName = value; }
        }
        private string[] m_LoginName;
		// Initialised here because OutputType has no ValidateNotNullOrEmpty in this cmdlet, so
		// omitting it leaves Object in place.
		private string m_OutputType = "Object";
        /// <summary>
		/// <para type="description">Parameter Description</para>
		/// </summary>
		[Parameter(Mandatory = false)]
		[ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
		public string OutputType
		{
			get{return m_OutputType ;}
			set {m_OutputType=value;}
		}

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
		// Off unless the switch is present; CmdletGlobal applies one value to all connections.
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
			 // Created per invocation so EndCommand puts back the protocol setting changed here.
			 securityProtocolMgr = new SecurityProtocolManager();
			 // Must run before any request is built, because work on several connections runs in
			 // parallel and all of them rely on this setting.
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
			// Restores the protocol captured in BeginCommand; a null manager here means
			// BeginCommand never ran.
			securityProtocolMgr.ResetSecurityProtocol();
		}
		#endregion Class Definition
	}
}
