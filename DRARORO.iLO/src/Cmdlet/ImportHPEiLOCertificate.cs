using System;
using System.Collections.Generic;
using System.Management.Automation;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication.RIBCL;
using RibclDataEntity = DRARORO.iLO.Communication.RIBCL.DataEntity;
using RedfishResponse = DRARORO.iLO.Response.Redfish;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Imports an SSL certificate and an optional RSA private key or private key password to iLO.
    /// </summary>
    #region cmdletAttribute
    [Cmdlet(VerbsData.Import, "HPEiLOCertificate", ConfirmImpact = ConfirmImpact.None)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    #endregion
    public class ImportHPEiLOCertificate : CmdletBase
    {
        #region Local Variables

        //Command line parameter
        private iLO.Response.Connection[] m_Connection;
        // Starts as null until PowerShell binds the mandatory Certificate parameter.
        private string[] m_Certificate = null;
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
        /// The library communicates with an iLO using various communication protocols (RIBCL over XML, Redfish, etc.)
        /// Use Connect-HPEiLO or Connect-HPEiLOIA cmdlets to establish connection with iLO.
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
        /// Specify the path and filename of the signed certificate. The certificate file format is X509 or Base64-encoded X509 format.
        /// Mandatory:  True
        /// Position:   Named
        /// Accepted values:    Path of signed certificate file
        /// </summary>
        #region cmdletparameter
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.ExplicitUserInput)]
        #endregion
        public string[] Certificate
        {
            // Because this parameter uses explicit user input handling, the array is not
            // replicated across connections the way Connection is.
            set { m_Certificate = value; }
            get { return m_Certificate; }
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

        // The transport security protocol is set before any record is sent to an iLO and stays in
        // effect for the whole command.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            //For secure HTTPS communication, need to set up secure sockets layer (SSL) or the transport layer security (TLS) protocols
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        // EndCommand restores the protocol set in BeginCommand; it relies on BeginCommand having
        // created the manager, since the field is still null otherwise.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            //Switch back to default security protocol
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion Protected Methods

    }
}
