/*
 * Declares the PowerShell cmdlet Get-HPEiLORestAPIState, which takes one or more iLO connections
 * and an output format. The only logic shown is a paired use of one SecurityProtocolManager:
 * BeginCommand creates it and calls SetSecurityProctocol, and EndCommand calls
 * ResetSecurityProtocol on that same instance, so BeginCommand must run before EndCommand.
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
    ///     Get DRARORO iLO Rest API state .
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "HPEiLORestAPIState")]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new[] {"Connection"})]
    public class GetHPEiLORestAPIState : CmdletBase
    {
        // Backing store for Connection; PowerShell rejects a null or empty array before the setter
        // runs, so a bound value holds at least one entry.
        private DRARORO.iLO.Response.Connection[] m_Connection;

        // Assigned only in BeginCommand and read in EndCommand; keeping this one instance lets the
        // reset act on the manager that made the change.
        private SecurityProtocolManager securityProtocolMgr;

        // Defaults to Object when the parameter is omitted; because ValidateSet ignores case, a
        // bound value keeps the caller's casing, such as rawresponse, so comparisons against it
        // must ignore case too.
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
            // A fresh manager for each command run keeps this run's set and reset paired on one
            // object.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
