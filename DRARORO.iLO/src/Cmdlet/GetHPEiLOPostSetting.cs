using System;
using System.Collections.Generic;
using System.Management.Automation;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication.RIBCL;
using DRARORO.Framework.Core;
using DRARORO.iLO.Response;
using DRARORO.iLO.Communication;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// This Cmdlet reports POST Setting
    /// </summary>
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOPostSetting")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class GetHPEiLOPostSetting : CmdletBase
    {
        #region ..................... Data Members .....................

        // Backing field for Connection. Each bound element is one target controller.
        Connection[] m_Connection;
        // When OutputType is omitted, the value is "Object". The ValidateSet allows only Object,
        // RawRequest or RawResponse, case-insensitively.
        string m_OutputType = "Object";
        private SecurityProtocolManager securityProtocolMgr;

        #endregion

        #region ..................... Properties ......................

        /// <summary>
        /// Overrides Connection property of CmdletBase to add ValidateNotNullOrEmpty attribute and custom Parameter Array Handling
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        [ValueExtensibilityType((int)ExtensibilityType.None)]
        [Parameter(
            Mandatory = true,
            Position = 0,
            ValueFromPipeline = true,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        /// <summary>
        /// Output format of the cmdlet. It could be a custom object,in case of raw RIBCL/RIS communication.        
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = false,
            ValueFromRemainingArguments = false
            )]
        [ValueExtensibilityType((int)ExtensibilityType.None)]
        [ValidateNotNullOrEmpty()]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        #endregion        

        /// <summary>
        /// Initializes the Module
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The manager is created once per command run, before any record. EndCommand resets
            // the protocol through this same field.
            this.securityProtocolMgr = new SecurityProtocolManager();
            this.securityProtocolMgr.SetSecurityProctocol();            
        }        

        /// <summary>
        /// Cleanup operation and release the allocated resources.
        /// </summary>
        /// <param name="lstCmdletRecord"></param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // This undoes the protocol setting made in BeginCommand. It needs the manager created
            // there.
            this.securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
