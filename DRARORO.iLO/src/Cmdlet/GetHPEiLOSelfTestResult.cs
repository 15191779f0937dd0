/*
 * Declares the PowerShell cmdlet Get-HPEiLOSelfTestResult, accepting one or more iLO connections
 * and an output format choice. Its shown behaviour is limited to two hooks sharing one
 * SecurityProtocolManager field: BeginCommand creates the manager and calls SetSecurityProctocol,
 * and EndCommand calls ResetSecurityProtocol on it, which depends on BeginCommand having assigned
 * the field first.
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
    ///     Get DRARORO iLO self test result.
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "HPEiLOSelfTestResult")]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new[] {"Connection"})]
    public class GetHPEiLOSelfTestResult : CmdletBase
    {
        // Stores the Connection parameter; binding fails before this is set if the array is null
        // or empty, so a bound value has one or more entries.
        private DRARORO.iLO.Response.Connection[] m_Connection;

        // Only BeginCommand writes this field and only EndCommand reads it, tying the reset to the
        // instance that performed the set.
        private SecurityProtocolManager securityProtocolMgr;

        // Used as is when OutputType is not given; since ValidateSet matches without regard to
        // case, an input such as object is stored as typed, so comparisons need to ignore case.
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
            // Creating the manager per run keeps each run's set and reset on the same object.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
