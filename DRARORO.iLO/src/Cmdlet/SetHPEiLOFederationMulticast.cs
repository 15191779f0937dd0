/*
 * Declares the Set-HPEiLOFederationMulticast PowerShell cmdlet, whose parameters carry federation
 * multicast settings for one or more iLO connections: announcement interval, discovery and
 * federation authentication, multicast scope and TTL. Each setting is a validated array that can
 * bind by property name from piped objects alongside the Connection array. BeginCommand applies
 * the process security protocol through a SecurityProtocolManager, and EndCommand resets it
 * through that same instance, so BeginCommand must run first.
 */
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using System;
using System.Management.Automation;
using System.Collections.Generic;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// TargetIdentifier names the Connection parameter declared below, the key under which each
    /// record's connection is identified.
    /// </summary>
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Set, "HPEiLOFederationMulticast",
    ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None,
    SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false)]
    public class SetHPEiLOFederationMulticast : CmdletBase
    {
        // Holds "Object" until the caller chooses another OutputType from its ValidateSet.
        private string m_OutputType = Common.OutputType.Object.ToString();
        // Default for DiscoveryAuthentication: when the parameter is not bound, the getter returns
        // a one-element array holding "Yes"; FederationAuthentication has no such default and
        // stays null.
        private string[] m_DiscoveryAuthentication = { "Yes" };
        [Parameter(Mandatory = true,
      Position = 0,
      ValueFromPipeline = true,
      ValueFromPipelineByPropertyName = true,
      ValueFromRemainingArguments = false
        )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        // Mandatory, first positional and bindable from the pipeline by value or by property name,
        // so connection objects can be piped in directly.
        private Connection[] m_Connection;

        // AnnouncementInterval
        [Parameter(Mandatory = false,
        ValueFromPipeline = false,
        ValueFromPipelineByPropertyName = true,
        ValueFromRemainingArguments = false
         )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Disabled", "30", "60", "120", "300", "600", "900", "1800", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] AnnouncementInterval
        {
            get { return m_AnnouncementInterval; }
            set { m_AnnouncementInterval = value; }
        }
        // The values are strings rather than numbers so that "Disabled" can share the set with the
        // numeric choices; "60" is accepted, "45" is rejected at binding, and matching ignores
        // case.
        private string[] m_AnnouncementInterval;

        // DiscoveryAuthentication
        [Parameter(Mandatory = false,
        ValueFromPipeline = false,
        ValueFromPipelineByPropertyName = true,
        ValueFromRemainingArguments = false
         )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] DiscoveryAuthentication
        {
            get { return m_DiscoveryAuthentication; }
            // Binding this parameter replaces the default array entirely rather than adding to it.
            set { m_DiscoveryAuthentication = value; }
        }

        // FederationAuthentication
        [Parameter(Mandatory = false,
 ValueFromPipeline = false,
 ValueFromPipelineByPropertyName = true,
 ValueFromRemainingArguments = false
  )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] FederationAuthentication
        {
            get { return m_FederationAuthentication; }
            set { m_FederationAuthentication = value; }
        }
        private string[] m_FederationAuthentication;

        // MulticastScope
        [Parameter(Mandatory = false,
 ValueFromPipeline = false,
 ValueFromPipelineByPropertyName = true,
 ValueFromRemainingArguments = false
  )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Site", "Link", "Organization", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] MulticastScope
        {
            get { return m_MulticastScope; }
            set { m_MulticastScope = value; }
        }
        // Accepts only Site, Link or Organization, matched case-insensitively; unlike the other
        // settings it lacks ValidateNotNullOrEmpty.
        private string[] m_MulticastScope;

        // MulticastTTL
        [Parameter(Mandatory = false,
 ValueFromPipeline = false,
 ValueFromPipelineByPropertyName = true,
 ValueFromRemainingArguments = false
  )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateRange(1, 255)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public int[] MulticastTTL
        {
            get { return m_MulticastTTL; }
            set { m_MulticastTTL = value; }
        }
        // PowerShell checks ValidateRange on each element, so every TTL must be between 1 and 255;
        // 0 or 256 fails binding.
        private int[] m_MulticastTTL;

        // OutputType
        [Parameter(Mandatory = false,
 ValueFromPipeline = false,
 ValueFromPipelineByPropertyName = false,
 ValueFromRemainingArguments = false
  )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            // A single string shared by all records through the CmdletGlobal handler, and not
            // bindable by property name.
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        // Force
        [Parameter(Mandatory = false,
  ValueFromPipeline = false,
  ValueFromPipelineByPropertyName = false,
  ValueFromRemainingArguments = false
   )]
        [Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public new SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }
        // Declared with new, hiding an inherited Force member; the switch defaults to false.
        private bool m_Force = false;

        // Null until BeginCommand creates it, and EndCommand depends on that same instance.
        SecurityProtocolManager securityProtocolMgr;

        // enabling Ssl3,Tls12...etc
        protected override void BeginCommand(List<Framework.Core.CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            // Applies the protocol settings once, before records are processed.
            securityProtocolMgr.SetSecurityProctocol();
        }

        // disabling Ssl3,Tls12...etc
        protected override void EndCommand(List<Framework.Core.CmdletRecord> lstCmdletRecord)
        {
            // Resets the settings changed in BeginCommand, using the manager created there.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
