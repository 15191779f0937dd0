/*
 * A PowerShell cmdlet class that takes one or more connections and an output format, and brackets
 * its run with a security protocol change. BeginCommand creates a SecurityProtocolManager, keeps
 * it in a field and applies its protocol setting. EndCommand reads that same field to reset the
 * protocol. EndCommand therefore depends on BeginCommand having run first. The class defines no
 * response conversion of its own.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Security;
using System.Web;

using Newtonsoft.Json;
using AutoMapper;
using log4net;

using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication.RIBCL.DataEntity;

namespace DRARORO.iLO.Cmdlet
{
    #region Get-HPEiLOProcessorJitterControl
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOProcessorJitterControl", SupportsShouldProcess = false, SupportsPaging = false, RemotingCapability = RemotingCapability.None, SupportsTransactions = false, ConfirmImpact = ConfirmImpact.None)]
    [DRARORO.Framework.Core.CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    public class GetHPEiLOProcessorJitterControl : DRARORO.Framework.Core.CmdletBase
    {
        #region ParameterDeclaration
        // Backing field for Connection. Mandatory plus ValidateNotNullOrEmpty make PowerShell
        // reject a missing, null or empty array before the setter runs.
        private DRARORO.iLO.Response.Connection[] m_Connection;
        [Parameter(Mandatory = true, Position = 0, ValueFromRemainingArguments = false, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty()]
        [DRARORO.Framework.Core.ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public DRARORO.iLO.Response.Connection[] Connection
        {
            get
            {
                return m_Connection;
            }
            set
            {
                m_Connection = value;
            }
        }

        // "Object" applies only when the caller omits -OutputType. ValidateSet compares with
        // IgnoreCase, so "rawresponse" is accepted but stored with the caller's casing, not as
        // "RawResponse".
        private string m_OutputType = "Object";
        [Parameter(Mandatory = false, ValueFromRemainingArguments = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty()]
        [DRARORO.Framework.Core.ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            get
            {
                return m_OutputType;
            }
            set
            {
                m_OutputType = value;
            }
        }

        #endregion

        #region Cmdlet command processing methods
        // The BeginCommand and EndCommand overrides share this field. It stays null until
        // BeginCommand assigns it.
        DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr = null;
        // Builds a fresh manager on each run and changes the protocol setting, so the change is in
        // place for the cmdlet's requests until EndCommand undoes it.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new DRARORO.iLO.Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();

        }

        // Resets through the instance BeginCommand stored. If BeginCommand never ran, the field is
        // null and this call throws NullReferenceException.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();

        }
        #endregion
    }
    #endregion
}
