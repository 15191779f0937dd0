/*
 * Declares the PowerShell cmdlet Get-HPEiLOIntelligentProvisioningInfo, taking iLO connections and
 * an output type. Its hooks bracket the command with a security protocol change. BeginCommand
 * builds a SecurityProtocolManager, keeps it in a field and sets the protocol. EndCommand calls
 * the same instance to reset it, so the two hooks must run in that order.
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
	Cmdlet(VerbsCommon.Get,"HPEiLOIntelligentProvisioningInfo"),
	CmdletCustom(TargetIdentifier = new string[] { "Connection" },MultiThreadSupport = true)]
	public class GetHPEiLOIntelligentProvisioningInfo : CmdletBase
	{
		private Connection[] m_Connection;
		// Mandatory at position 0 and bindable from the pipeline by value or property name, so
		// connections can be piped in. A null or empty array fails validation.
		[Parameter(Position = 0,Mandatory = true,ValueFromPipeline = true,ValueFromPipelineByPropertyName = true,ValueFromRemainingArguments = false),
		ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate),
		ValidateNotNullOrEmpty,
		ValueExtensibilityType(ExtensibilityType.None)]
		public Connection[] Connection
		{
			get { return this.m_Connection; }
			set { this.m_Connection = value; }
		}

		private string m_OutputType = "Object";
		// Only the three listed values pass, compared without regard to case. Object is the value
		// used when the caller omits the parameter.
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

		// custom fields
		SecurityProtocolManager securityProtocolMgr;

		protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
		{
			// update security protocol
			securityProtocolMgr = new SecurityProtocolManager();
			securityProtocolMgr.SetSecurityProctocol();
		}

		// The field read here is only assigned in BeginCommand, so calling this hook without it
		// would throw NullReferenceException.
		protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
		{
			// reset security protocol to current value
			securityProtocolMgr.ResetSecurityProtocol();
		}
	}
}
