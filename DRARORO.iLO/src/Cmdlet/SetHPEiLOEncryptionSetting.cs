using DRARORO.Framework.Core;
using System;
using System.Management.Automation;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using System.IO.Compression;
using System.Collections.Generic;


namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Set the iLO Security State.
    /// </summary>
    /// <example>
    /// To set the Security state:
    /// PS C:\>Set-HPEiLOEncryptionSetting -Connection $connection -SecurityState HighSecurity
    ///
    /// Description
    /// -----------
    /// This command Sets the Security state.
    /// </example> 
    /// <example>
    /// Case when output type is object.
    /// PS C:\>Set-HPEiLOEncryptionSetting -Connection $connection1 -SecurityState HighSecurity -OutputType Object
    ///
    /// StatusInfo                   : @{Status=SUCCESS; Message=No error; MessageArgs=System.Object[]; MessageID=0.0.1.1; DIMInfo=; RepositorySource=5}
    /// MessageID                    : 0.0.1.1
    /// RepositorySource             : 5
    /// DIMInfo                      : 
    /// Message                      : No error
    ///
    /// Description
    /// -----------
    /// This command displays the status of the operation in object form.
    /// </example>
    /// <example>
    /// Case when output type is RawRequest.
    /// PS C:\>Set-HPEiLOEncryptionSetting -Connection $connection1 -SecurityState HighSecurity -OutputType RawRequest
    ///
    /// RIBCL request: <RIBCL VERSION="2.0"><LOGIN USER_LOGIN="XXXX" PASSWORD="XXXXXXXXXX"><RIB_INFO MODE="write"><MOD_NETWORK_SETTINGS><SECURITY_STATE VALUE="HIGH_SECURITY"/></MOD_NETWORK_SETTINGS></RIB_INFO></LOGIN></RIBCL>
    /// 
    /// Description
    /// -----------
    /// This command displays the RIBCL request.      
    /// </example>
    /// <example>
    /// Case when output type is RawResponse.
    /// PS C:\>Set-HPEiLOEncryptionSetting -Connection $connection1 -SecurityState HighSecurity -OutputType RawResponse
    ///
    /// RIBCL response:
    /// <?xml version="1.0"?>
    /// <RIBCL VERSION="2.1">
    ///   <RESPONSE
    ///     STATUS="0x0000"
    ///     MESSAGE='No error'
    ///     />
    /// </RIBCL>     
    ///
    /// Description
    /// -----------
    /// This command displays the RIBCL response.      
    /// </example>
    /// <example> 
    /// Change  the Security state with Connection 
    /// Find-HPEiLO "203.0.113.10" -Username "Administrator" -Password "xxxxxxxxxxx" -DisableCertificateAuthentication | Set-HPEiLOEncryptionSetting -SecurityState "HighSecurity"
    ///
    /// StatusInfo                           : @{Status=SUCCESS; Message=No error; MessageArgs=System.Object[]; MessageID=0.0.1.1; DIMInfo=; RepositorySource=5}
    /// MessageID                            : 0.0.1.1
    /// RepositorySource                     : 5
    /// DIMInfo                              : 
    /// Message                              : No error
    ///
    /// Description
    /// -----------
    /// This command changes the SecurityState with a connection object returned from Find-HPEiLO.
    /// </example>
    /// <example> 
    /// Change the Security state with Connection.
    /// Set-HPEiLOEncryptionSetting -Connection $connection -SecurityState "HighSecurity" -OutputType Object
    ///
    /// StatusInfo                           : @{Status=SUCCESS; Message=No error; MessageArgs=System.Object[]; MessageID=0.0.1.1; 
    ///                                        DIMInfo=; RepositorySource=5}
    /// MessageID                            : 0.0.1.1
    /// RepositorySource                     : 5
    /// DIMInfo                              : 
    /// Message                              : No error
    ///
    /// Description
    /// -----------
    /// This command changes the Security State to "Highsecurity" and displays the status in output type object. 
    /// </example> 
    /// <para type="link">Set-HPEiLODirectorySetting</para>
    /// <para type="link">Get-HPEiLODirectorySetting</para>
    /// <para type="link">about_iLOCmdlets</para>
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device="iLO")]
    [Cmdlet(VerbsCommon.Set, "HPEiLOEncryptionSetting", SupportsShouldProcess=true, ConfirmImpact = ConfirmImpact.High)]
    [DRARORO.Framework.Core.CmdletCustom(TargetIdentifier = new[] { "Connection" }, MultiThreadSupport = true)]
    public class SetHPEiLOEncryptionSetting : CmdletBase
    {

        // Declare all the parameters defined.

        #region Parameter Definition

        /// <summary>
        /// Holds the value of the Connection parameter. 
        /// </summary>
        Connection[] m_Connection;
        /// <summary>
        ///  Connection instance of the iLO. 
        ///  For more information about the type Connection <see cref="Connection"/>. 
        /// </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        [Parameter(Mandatory = true,
            Position = 0,
            ValueFromPipeline = true,
            ValueFromPipelineByPropertyName = true
            )]
        public Connection[] Connection
        {
            // Each connection becomes its own record through the Replicate handler. The connection
            // can also arrive from the pipeline, for example from Find-HPEiLO.
            get { return m_Connection; }
            set
            {
                m_Connection = value;
            }
        }

        /// <summary>  
        ///  Specifies if High Security State is enabled. 
        ///  Possible values are:  
        ///  Production => when High Security is disabled. 
        ///  HighSecurity => when High Security is enabled.
        ///  FIPS => when previous server state is HighSecurity or Fips.
        ///  SuiteB => when previous server state is HighSecurity or FIPS or SuiteB.
        ///  CNSA => when previous server state is Microsoft High Security Enabled Mode
        /// </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty()]
        [ValidateSet("Production", "HighSecurity", "FIPS", "SuiteB", "CNSA", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = true,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true
            )]
        public string[] SecurityState
        {
            // This parameter is mandatory, and the value must be one of the five listed states,
            // with case ignored. Each connection gets its own value through the Replicate handler.
            get { return m_SecurityState; }
            set
            {
                m_SecurityState = value;
            }
        }
        /// <summary>
        /// Holds the value of the SecurityState parameter. 
        /// </summary>
        string[] m_SecurityState;
        // This defaults to "Object". Unlike the directory cmdlet, there is no
        // ValidateNotNullOrEmpty on this parameter, only the set check.
        private string m_OutputType = "Object";

        /// <summary>  
        ///  Specifies the Type of the output. 
        ///  Possible values are:
        ///  Object      ->   Displays the output as Object.       
        ///  RawRequest  ->   Displays the entire RIBCL request with user name   and password. 
        ///  RawResponse ->   Displays the entire RIBCL response. 
        /// </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]        
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase=true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [Parameter(Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = false
            )]
        public string OutputType
        {
            // CmdletGlobal means one output type applies to every connection in the run.
            get { return m_OutputType; }
            set
            {
                m_OutputType = value;
            }
        }

        // The manager is created in BeginCommand and must stay alive until EndCommand resets the
        // protocol.
        DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr;

        /// <summary>    
        /// switch to shutdown the iLO without prompting for force Confirmation. 
        /// </summary> 
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [Parameter(Mandatory = false, 
            ValueFromPipeline = false, 
            ValueFromPipelineByPropertyName = false)]
        public SwitchParameter Force { get { return m_Force;} set { m_Force = value; } }
        /// <summary>
        /// Holds the value of the Force parameter. 
        /// </summary>
        bool m_Force;

        #endregion

        #region Overridden class methods

        /// <summary>
        /// Performs initialization of command execution. This overridden method can be used to perform initialization tasks
        /// </summary>   
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The security protocol is set before any record runs, and EndCommand resets it
            // afterwards.
            securityProtocolMgr = new DRARORO.iLO.Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // This undoes the change made in BeginCommand. It needs the manager that BeginCommand
            // created.
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion
    }
}
