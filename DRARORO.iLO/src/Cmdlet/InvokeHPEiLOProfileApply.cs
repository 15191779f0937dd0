/*
 * Declares the inputs for applying a profile on iLO controllers: the connections, one or more
 * profile description names, an ApplyNow or Stage action, the output type and a Force switch. The
 * class itself overrides only BeginCommand and EndCommand, which set and then reset the security
 * protocol around the processing of all records. It overrides neither ValidateCmdletRecord nor
 * ProcessOutput, so these inputs get no checks here beyond the PowerShell validation attributes on
 * each parameter.
 */
using System;
using System.Management.Automation;
using System.Collections.Generic;

using DRARORO.iLO.Response;
using DRARORO.iLO.Communication.Redfish.Common;
using DRARORO.iLO.Common;
using DRARORO.Data.iLOConnector.RIS;
using DRARORO.Data.iLOConnector.RIS.DataEntity;
using Log = DRARORO.Framework.Logging;
using DRARORO.Framework.Logging;
using DRARORO.Framework.Core;
using Newtonsoft.Json;
using DRARORO.iLO.Communication;
using System.Xml.Serialization;

namespace DRARORO.iLO.Cmdlet
{
    #region Invoke InvokeHPEiLOProfileApply    
    /// <summary>
    /// No SupportsShouldProcess is set, so the cmdlet declares no confirmation prompt. On
    /// ProfileDescriptionName, ValidateLength(1, 27) limits the length of each name to 1 to 27
    /// characters rather than the number of names. ValidatePattern allows only letters, digits and
    /// underscores, so "Demo_1" passes and "Demo-1" is rejected.
    /// </summary>
    [Cmdlet(VerbsLifecycle.Invoke, "HPEiLOProfileApply")]

    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class InvokeHPEiLOProfileApply : CmdletBase
    {
        #region local variables
        // Holds the Object default when OutputType is omitted; ValidateSet accepts the three
        // output type values in any letter case.
        string m_OutputType = CmdletOutputType.Object;
        #endregion

        #region Input Parameters

        ///<summary>
        /// <para type="description">Connection object/object array returned by Connect-HPEiLO/Connect-HPEiLOIS cmdlets</para>
        ///</summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false), ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Connection[] Connection { get; set; }

        ///<summary>
        /// <para type="description">[Mandatory], Specifies the ProfileDescriptionName.Minimum 1 and maximum 27 instances are supported. Example usage -ProflileDescriptionName “Demo” or “Demo1”,”Demo2”</para>
        ///</summary>
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false), ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateLength(1, 27)]
        [ValidatePattern(@"^[a-zA-Z0-9_]+$")]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] ProfileDescriptionName { get; set; }

        ///<summary>
        /// <para type="description">[Mandatory], Specifies the Action name </para>
        ///</summary>
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false), ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateSet("ApplyNow", "Stage", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] Action { get; set; }

        ///<summary>
        /// <para type="description">To Specify the Output of the Cmdlet.
        /// Object => PSObject output.
        /// RawRequest => Raw Request
        /// RawResponse => Raw Response</para>
        ///</summary>
        [ValidateSet(CmdletOutputType.Object, CmdletOutputType.RawRequest, CmdletOutputType.RawResponse, IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false), ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType { get { return m_OutputType; } set { m_OutputType = value; } }

        ///<summary>
        /// <para type="description">This parameter will by-pass the environment check.If the environment is SSO enabled this parameter should be set to true to go throught with the cmdlet execution</para>
        ///</summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force { get; set; }

        #endregion

        #region BeginProcessing
        // Shared between BeginCommand and EndCommand, so the protocol setting holds for every
        // record processed between the two calls.
        SecurityProtocolManager securityProtocolMgr;
        // Runs once with the full record list, before any record is processed.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }
        #endregion

        #region EndProcessing
        // Restores the security protocol that BeginCommand changed.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion

    }
    #endregion
}
