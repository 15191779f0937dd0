/*
 * Declares the PowerShell cmdlet Get-HPEiLOSecureBoot, taking iLO connections, directly or from a
 * piped object's Connection property, plus an output format. BeginCommand builds a
 * SecurityProtocolManager and calls SetSecurityProctocol on it, and EndCommand later calls
 * ResetSecurityProtocol on the same stored instance, so the two hooks share that field and must
 * run in that order.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using Microsoft.PowerShell.Commands;
using System.Management;
using System.Runtime.Remoting;
using System.Web;
using System.Xml.XPath;
using Newtonsoft.Json;
using System.Management.Automation.Runspaces;
using AutoMapper;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    ///     Get DRARORO iLO SecureBoot information.
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "HPEiLOSecureBoot")]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new[] {"Connection"})]
    public class GetHPEiLOSecureBoot : CmdletBase
    {
        // Holds the bound connections; the ValidateNotNullOrEmpty check on Connection turns away a
        // null or empty array, so at least one element is present here.
        private DRARORO.iLO.Response.Connection[] m_Connection;

        // Shared by the two hooks: set up in BeginCommand, then used by EndCommand to undo the
        // protocol change through the same object.
        private SecurityProtocolManager securityProtocolMgr;

        // Starts as Object, which is used when the caller passes no OutputType; the
        // case-insensitive ValidateSet lets a value like rawrequest through unchanged, so later
        // checks must not assume exact casing.
        private string m_OutputType = "Object";

        /// <summary>
        ///     iLO connection information , iLO address and credentials .
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public DRARORO.iLO.Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        /// <summary>
        ///     Output : type value .
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false,
            ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The manager is created here instead of at declaration, so each run gets its own
            // instance.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
