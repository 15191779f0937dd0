/*
 * Declares the PowerShell cmdlet Get-HPEiLOInstallSet, which takes one or more iLO connections and
 * an output type. BeginCommand creates a SecurityProtocolManager and sets the security protocol,
 * and EndCommand resets it through the same instance. The manager lives in a field so both hooks
 * share it, so BeginCommand must run first.
 */
namespace DRARORO.iLO.Cmdlet
{
	using System;
	using System.Collections.Generic;
	using System.Management.Automation;
	using DRARORO.Framework.Core;
	using System.Net.NetworkInformation;
	using DRARORO.iLO.Common;
	using DRARORO.iLO.Response;

	[Product(Company = "DRARORO",Device = "iLO"),
	Cmdlet(VerbsCommon.Get,"HPEiLOInstallSet"),
	CmdletCustom(TargetIdentifier = new string[] { "Connection" },MultiThreadSupport = true)]
	public class GetHPEiLOInstallSet : CmdletBase
	{
		private Connection[] m_Connection;
		private string m_OutputType = "Object";

		// Connections bind by position 0, from piped objects, or from a piped object's Connection
		// property. PowerShell rejects a null or empty array before the setter runs.
		[Parameter(Position = 0,Mandatory = true,ValueFromPipeline = true,ValueFromPipelineByPropertyName = true,ValueFromRemainingArguments = false),
		ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate),
		ValidateNotNullOrEmpty,
		ValueExtensibilityType(ExtensibilityType.None)]
		public Connection[] Connection
		{
			get { return this.m_Connection; }
			set { this.m_Connection = value; }
		}

		// Accepts only Object, RawRequest or RawResponse, in any letter case. When the parameter
		// is omitted, the field keeps its Object default.
		[Parameter(Mandatory = false,ValueFromPipeline = false,ValueFromPipelineByPropertyName = false,ValueFromRemainingArguments = false),
		ValidateSet("Object","RawRequest","RawResponse",
			IgnoreCase = true),
		ValidateNotNullOrEmpty,
		ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal),
		ValueExtensibilityType(ExtensibilityType.None)]
		public string OutputType
		{
			get { return this.m_OutputType; }
			set { this.m_OutputType = value; }
		}

		private SecurityProtocolManager securityProtocolMgr;

		protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
		{
			// update security protocol
			securityProtocolMgr = new SecurityProtocolManager();
			securityProtocolMgr.SetSecurityProctocol();
		}

		protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
		{
			// reset security protocol to current value
			securityProtocolMgr.ResetSecurityProtocol();
		}
	}
}
