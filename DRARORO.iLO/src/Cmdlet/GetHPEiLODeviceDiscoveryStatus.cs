using System.Management.Automation;

using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using DRARORO.Framework.Core;

namespace DRARORO.iLO.Cmdlet {


    /// ---------------------------------------------------------------------------------------------------------
    /// CmdletName           Get-HPEiLODeviceDiscoveryStatus               
    /// ---------------------------------------------------------------------------------------------------------

    /// <summary>    
    /// Retrieves the device discovery status.    
    /// </summary>    

    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLODeviceDiscoveryStatus")]
    public class GetHPEiLODeviceDiscoveryStatus : CmdletBase
    {
        /// <summary>
        /// Specifies an object containing the details for the specified connection.
        /// Use Connect-HPEiLO to create connection object to manage DRARORO iLO and DRARORO Compute devices.
        /// </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false, Position = 0)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public Connection[] Connection 
        {
            // Each target is identified by its Connection. The array is handled per connection
            // under the Replicate setting.
            get{ return m_Connection; }
            set{ m_Connection = value;}
        }
    
        private Connection[] m_Connection;



        // OutputType defaults to "Object" and accepts only "Object", "RawRequest" or
        // "RawResponse", matched without regard to case.
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]        
        public string OutputType
        {
            get {  return m_OutputType;  }
            set  {  m_OutputType= value; }
        }

        private string m_OutputType = "Object";

        private SecurityProtocolManager securityProtocolMgr;
        



        /// <summary>
        /// Cmdlet Constructor
        /// </summary>
        public GetHPEiLODeviceDiscoveryStatus() 
        {
        }

        
        /// <summary>
        /// Sets the security protocol before the records are processed
        /// </summary>
        protected override void BeginCommand(System.Collections.Generic.List<CmdletRecord> lstCmdletRecord)
        {          
            // This cmdlet defines no output conversion of its own. It only sets the transport
            // protocol before records are sent, keeping the manager in a field so that EndCommand
            // resets the same instance.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }





        /// <summary>    
        /// Restores the security protocol after the records are processed    
        /// </summary>    

        protected override void EndCommand(System.Collections.Generic.List<CmdletRecord> lstCmdletRecord)
        {        
            // Relies on the manager created in BeginCommand, so BeginCommand must have run before
            // this.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
