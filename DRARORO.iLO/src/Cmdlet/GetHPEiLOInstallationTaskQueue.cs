/*
 * Declares the PowerShell cmdlet Get-HPEiLOInstallationTaskQueue, with a mandatory Connection
 * array and an optional OutputType. Its only shown behaviour wraps the command in a security
 * protocol change. BeginCommand stores a new SecurityProtocolManager in a field and sets the
 * protocol, and EndCommand resets it through that stored instance.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using DRARORO.Framework.Core;
using System.Net.NetworkInformation;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;

namespace DRARORO.iLO.Cmdlet
{
	[Product(Company = "DRARORO", Device = "iLO")]
	[Cmdlet(VerbsCommon.Get, "HPEiLOInstallationTaskQueue"),
        CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
	public class GetHPEiLOInstallationTaskQueue : CmdletBase
	{
		private Connection[] m_Connection;
		// Position 0 lets the connections be given without naming the parameter, and pipeline
		// binding lets them arrive by value or by property name. ValidateNotNullOrEmpty turns away
		// a null or empty array.
		[Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
		[ValueExtensibilityType(ExtensibilityType.None),
		ValidateNotNullOrEmpty]
		[ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
		public Connection[] Connection
		{
			get { return m_Connection; }
			set { m_Connection = value; }
		}

		private string m_OutputType = "Object";
		// PowerShell matches the value against the three listed names, ignoring case, so
		// "rawresponse" is accepted.
		[Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false),
		ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true),
		ValidateNotNullOrEmpty]
		[ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
		[ValueExtensibilityType(ExtensibilityType.None)]
		public string OutputType
		{
			get { return m_OutputType; }
			set { m_OutputType = value; }
		}

		// custom fields
		SecurityProtocolManager securityProtocolMgr;

		protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
		{
			// update security protocol
			securityProtocolMgr = new SecurityProtocolManager();
			securityProtocolMgr.SetSecurityProctocol();
		}

		// This relies on the field assigned in BeginCommand; if that hook has not run, the field
		// is null and the call throws NullReferenceException.
		protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
		{
			// reset security protocol to current value
			securityProtocolMgr.ResetSecurityProtocol();
		}
	}
}
