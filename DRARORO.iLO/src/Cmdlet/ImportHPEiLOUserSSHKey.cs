using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication.RIBCL;
using RibclDataEntity = DRARORO.iLO.Communication.RIBCL.DataEntity;
using RedfishResponse = DRARORO.iLO.Response.Redfish;
using System;
using System.Collections.Generic;
using System.Management.Automation;


namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Imports an SSH key to the selected user name. The user must exist on the server. See Add-User.
    /// </summary>
    #region cmdletAttribute
    [Cmdlet(VerbsData.Import, "HPEiLOUserSSHKey", ConfirmImpact = ConfirmImpact.None)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    #endregion
    public class ImportHPEiLOUserSSHKey : CmdletBase
    {
        #region Local Variables

        //Command line parameter
        private iLO.Response.Connection[] m_Connection;
        // Holds the key file paths; the help text above requires each file to contain public keys
        // in ssh-rsa format.
        private string[] m_SSHKey;
        private string m_OutputType = "Object";
        // Force defaults to false, so confirmation is expected unless the switch is given.
        private bool m_Force = false;

        //SecurityProtocolManager
        SecurityProtocolManager securityProtocolMgr;
        #endregion

        #region API

        #region Command line parameters


        /// <summary>
        /// Specifies the objects containing the connection details to iLO with which the powershell library communicates.
        /// The library uses various communcation protocols (RIBCL over XML, Redfish, etc.) to communicate with iLO through the connection object.
        /// Use Connect-HPEiLO or Connect-HPEiLOIA cmdlets to establish connection to the iLO and generate connection object.
        /// Mandatory:  True
        /// Position:   0
        /// Accepted values:    Connection object / Array of connection objects
        /// </summary>
        #region cmdletparameter
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        #endregion
        public iLO.Response.Connection[] Connection
        {
            set { m_Connection = value; }
            get { return m_Connection; }
        }

        /// <summary>
        /// Specifies the file path and file name of the key. The path must contain the public key or keys of an SSH key pair in the format: ssh-rsa &lt;base64-encoded key&gt;
        /// Mandatory:  True
        /// Position:   Named
        /// Accepted values:    File path and name
        /// </summary>
        #region cmdletparameter
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        #endregion
        public string[] SSHKey
        {
            // With the Replicate handler, as on Connection, the value is spread across targets
            // according to the framework's replicate rule.
            set { m_SSHKey = value; }
            get { return m_SSHKey; }
        }


        /// <summary>
        /// Specifies the type of response data. Use this parameter to override the type of response returned by the cmdlet. 
        /// Mandatory:  False
        /// Position:   Named
        /// Accepted values:    Object / RawRequest / RawResponse
        /// </summary>
        #region cmdletparameter
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        #endregion
        public string OutputType
        {
            set { m_OutputType = value; }
            get { return m_OutputType; }
        }

        /// <summary>
        /// Specifies to force executing the command without user confirmation.
        /// Mandatory:  False
        /// Position:   Named
        /// Accepted values:    Switch 
        /// </summary>
        #region cmdletparameter
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        #endregion
        public SwitchParameter Force
        {
            set { m_Force = value; }
            get { return m_Force; }
        }
        #endregion Command line parameters
        #endregion API


        #region Protected Methods

        // The protocol is set once here for every connection handled in this command and is undone
        // only in EndCommand.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            //For secure HTTPS communication, need to set up secure sockets layer (SSL) or the transport layer security (TLS) protocols
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }


        // The process-wide protocol setting is reset here; EndCommand depends on BeginCommand
        // having run first, or the manager field is null.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            //Switch back to default security protocol
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion Protected Methods
    }
}
