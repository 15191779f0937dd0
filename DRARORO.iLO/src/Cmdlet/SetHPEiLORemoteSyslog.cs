/*
 * Declares a PowerShell cmdlet that takes target connections plus remote syslog settings: an
 * enable flag, a server and a port, all optional. Allowed values are checked by PowerShell binding
 * through the property attributes. BeginCommand sets the security protocol through a new
 * SecurityProtocolManager. EndCommand resets it through the same instance, so the two must run in
 * that order.
 */
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using System;
using System.Collections.Generic;
using System.Management.Automation;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Sets Remote syslog of the specified host network connection
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Set, "HPEiLORemoteSyslog", ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false, SupportsPaging = false, RemotingCapability = RemotingCapability.None, SupportsTransactions = false)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class SetHPEiLORemoteSyslog : CmdletBase
    {
        #region Input Params
        private Response.Connection[] m_Connection;
        // Held as text rather than bool; the property allows only Yes or No.
        private string[] m_RemoteSyslogEnabled;
        private string[] m_RemoteSyslogServer;
        // Only the UInt32 type bounds this port: negative input fails conversion, and with no
        // range attribute any value from 0 to 4294967295 binds.
        private UInt32[] m_RemoteSyslogPort;

        // Mandatory and at position 0, so connections can be given unnamed, piped directly, or
        // taken from a Connection property of a piped object.
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Case is ignored, so yes or NO pass; the stored string keeps the caller's casing.
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] RemoteSyslogEnabled
        {
            get { return m_RemoteSyslogEnabled; }
            set { m_RemoteSyslogEnabled = value; }
        }

        // Any non-empty string is accepted; no format check happens at binding.
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] RemoteSyslogServer
        {
            get { return m_RemoteSyslogServer; }
            set { m_RemoteSyslogServer = value; }
        }

        // Rejects null or an empty array; every element must convert to UInt32.
        [Parameter(Mandatory = false, ValueFromPipelineByPropertyName = true, ValueFromPipeline = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public UInt32[] RemoteSyslogPort
        {
            get { return m_RemoteSyslogPort; }
            set { m_RemoteSyslogPort = value; }
        }
        #endregion

        // Declared outside the region but works like the other backing fields: Object unless
        // OutputType is bound.
        string m_OutputType = "Object";
        // A single value for the invocation through the CmdletGlobal handler, limited to three
        // output names with case ignored.
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        // Null until BeginCommand assigns it; EndCommand reads it.
        private Common.SecurityProtocolManager securityProtocolMgr;

        /// <summary>
        /// This method will be called before processing a cmdlet.
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // A fresh manager for each invocation, created before any record is processed.
            securityProtocolMgr = new Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// This method will be called after completing processing a cmdlet.
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Depends on BeginCommand having run, since securityProtocolMgr is only assigned
            // there.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
