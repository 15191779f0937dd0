using DRARORO.Framework.Core;
using System;
using System.IO;
using System.Management.Automation;
using System.Reflection;
using System.Text;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using System.IO.Compression;
using System.Collections.Generic;
using System.Text.RegularExpressions;


namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Change the Directory Service Configuration details.
    /// </summary>
    /// <example>
    /// To change the LDAPDirectoryAuthentication, LocalUserAccountEnabled, DirectoryServerAddress, DirectoryServerPort, LOMObjectDN, LOMObjectPassword, UserContextIndex and UserContext:
    ///
    /// PS C:\>Set-HPEiLODirectorySetting -Connection $connection1 -LDAPDirectoryAuthentication "ExtendedSchema" -LocalUserAccountEnabled "Yes" -DirectoryServerAddress <IP_Address/DNS_Name> -DirectoryServerPort 80 -LOMObjectDN "Di|DomainName" -LOMObjectPassword "TJFJSLSFJLL" -UserContextIndex 1,2 -UserContext "OU=CNSAUsers;O=TESTLAB;DC=EXAMPLE;DC=COM","OU=Managers; O=TESTLAB; DC=EXAMPLE; DC=COM"
    ///
    /// Description
    /// -----------
    /// This command changes the LDAPDirectoryAuthentication, LocalUserAccountEnabled, DirectoryServerAddress, DirectoryServerPort, LOMObjectDN, LOMObjectPassword, UserContextIndex and UserContext.
    /// </example>
    /// <example>
    /// To change the LDAPDirectoryAuthentication and LocalUserAccountEnabled:
    ///
    /// PS C:\>Set-HPEiLODirectorySetting -Connection $connection1 -LDAPDirectoryAuthentication Disabled -LocalUserAccountEnabled Yes
    ///
    /// Description
    /// -----------
    /// This command changes the LDAPDirectoryAuthentication and LocalUserAccountEnabled.
    /// </example>
    /// <example>
    /// Case when output type is object
    /// PS C:\>Set-HPEiLODirectorySetting -Connection $connection1 -LDAPDirectoryAuthentication ExtendedSchema -LocalUserAccountEnabled Yes -OutputType Object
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
    /// Case when output type is RawRequest
    /// PS C:\>Set-HPEiLODirectorySetting -Connection $connection1 -LDAPDirectoryAuthentication ExtendedSchema -LocalUserAccountEnabled Yes -OutputType RawRequest
    ///
    /// RIBCL request : <RIBCL VERSION="2.0"><LOGIN USER_LOGIN="XXXX" PASSWORD="XXXXXXXXXX"><RIB_INFO MODE="write"><MOD_GLOBAL_SETTINGS><LOCAL_USER_ACCT VALUE="Yes"/></MOD_GLOBAL_SETTINGS><DIR_INFO MODE="write"><MOD_DIR_CONFIG><DIR_LDAP_DN_TYPE VALUE="5"/></MOD_DIR_CONFIG></DIR_INFO></RIB_INFO></LOGIN></RIBCL>
    ///
    /// Description
    /// -----------
    /// This command displays the RIBCL request.
    /// </example>
    /// <example>
    /// Case when output type is RawResponse
    /// PS C:\>Set-HPEiLODirectorySetting -Connection $connection1 -LDAPDirectoryAuthentication ExtendedSchema -LocalUserAccountEnabled Yes -OutputType RawResponse
    ///
    /// RIBCL response:
    /// <?xml version="1.0"?>
    /// <RIBCL VERSION="2.1"> <RESPONSE STATUS="0x0000" MESSAGE='No error'/></RIBCL>
    ///
    /// Description
    /// -----------
    /// This command displays the RIBCL response.
    /// </example>
    /// <example>
    /// Change DirectorySetting with Connection pipeline variable 
    /// Find-HPEiLO "203.0.113.10" -Username "Administrator" -Password "xxxxxxxxxxx" -DisableCertificateAuthentication | Set-HPEiLODirectorySetting -LDAPDirectoryAuthentication "DirectoryDefaultSchema" -LocalUserAccountEnabled "Yes" | Get-HPEiLODirectorySetting
    ///
    /// StatusInfo                           : @{Status=SUCCESS; Message=No error; MessageArgs=System.Object[]; MessageID=0.0.1.1; DIMInfo=; RepositorySource=5}
    /// LocalUserAccountEnabled              : Yes
    /// LDAPDirectoryAuthentication          : Extended Schema
    /// DirectoryServerAddress               :
    /// DirectoryServerPort                  : 389
    /// DirectoryUserContext1                :
    /// DirectoryUserContext2                :
    /// DirectoryUserContext3                :
    /// DirectoryUserContext4                :
    /// DirectoryUserContext5                :
    /// DirectoryUserContext6                :
    /// DirectoryUserContext7                :
    /// DirectoryUserContext8                :
    /// DirectoryUserContext9                :
    /// DirectoryUserContext10               :
    /// DirectoryUserContext11               :
    /// DirectoryUserContext12               :
    /// DirectoryUserContext13               :
    /// DirectoryUserContext14               :
    /// DirectoryUserContext15               :
    /// DirectoryLOMObjectDN                 :
    /// DirectoryGroupAccountEnabled         : No
    ///
    /// Description
    /// -----------
    /// Get-HPEiLODirectorySetting returns the DirectorySetting if connected with iLO 5.
    /// </example>
    /// <example> 
    /// Change LDAPDirectoryAuthentication and LocalUserAccountEnabled
    /// Get-HPEiLODirectorySetting -Connection $connection -OutputType RawResponse
    /// Get-HPEiLODirectorySetting -Connection $connection -OutputType RawRequest
    /// Set-HPEiLODirectorySetting -Connection $connection -LDAPDirectoryAuthentication "ExtendedSchema" -LocalUserAccountEnabled "Yes" -DirectoryServerAddress "<IP_Address/DNS_Name>" -DirectoryServerPort 80 -LOMObjectDN "Di|DomainName" -LOMObjectPassword "TSTsdas" -UserContextIndex 1,2 -UserContext "OU=HDEGDG;O=TESTLAB;DC=EXAMPLE;DC=COM","OU=CNSAUsers;O=TESTLAB;DC=EXAMPLE;DC=COM"
    ///
    /// StatusInfo                           : @{Status=SUCCESS; Message=No error; MessageArgs=System.Object[]; MessageID=0.0.1.1; DIMInfo=; RepositorySource=5}
    /// LocalUserAccountEnabled              : Yes
    /// LDAPDirectoryAuthentication          : Extended Schema
    /// DirectoryServerAddress               : XX.XXX.XX.XXX
    /// DirectoryServerPort                  : 80
    /// DirectoryUserContext1                : OU=HDEGDG;O=TESTLAB;DC=EXAMPLE;DC=COM
    /// DirectoryUserContext2                : OU=CNSAUsers;O=TESTLAB;DC=EXAMPLE;DC=COM
    /// DirectoryUserContext3                :
    /// DirectoryUserContext4                :
    /// DirectoryUserContext5                :
    /// DirectoryUserContext6                :
    /// DirectoryUserContext7                :
    /// DirectoryUserContext8                :
    /// DirectoryUserContext9                :
    /// DirectoryUserContext10               :
    /// DirectoryUserContext11               :
    /// DirectoryUserContext12               :
    /// DirectoryUserContext13               :
    /// DirectoryUserContext14               :
    /// DirectoryUserContext15               :
    /// DirectoryLOMObjectDN                 : Di|DomainName
    /// DirectoryGroupAccountEnabled         : No
    ///
    /// Description
    /// -----------
    /// This cmdlet changes the LDAPDirectoryAuthentication and LocalUserAccountEnabled.
    /// </example>
    /// <para type="link">Get-HPEiLODirectorySetting</para>
    /// <para type="link">Get-HPEiLOVMStatus</para>
    /// <para type="link">Set-HPEiLOVMBootOption</para>
    /// <para type="link">Set-HPEiLOVMStatus</para>
    /// <para type="link">about_iLOCmdlets</para>
    [DRARORO.Framework.Core.Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Set, "HPEiLODirectorySetting", SupportsShouldProcess = false, ConfirmImpact = ConfirmImpact.None)]
    [DRARORO.Framework.Core.CmdletCustom(TargetIdentifier = new[] { "Connection" }, MultiThreadSupport = true)]
    public class SetHPEiLODirectorySetting : CmdletBase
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
            // Replicate spreads the connections so that each one becomes its own record. The other
            // Replicate parameters are split per connection in the same way.
            get { return m_Connection; }
            set
            {
                m_Connection = value;
            }
        }

       
        /// <summary>  
        ///  Changes the LDAP servers authentication level.  
        ///  Possible values are:
        ///  Disabled               => Directory authentication is disabled. 
        ///  ExtendedSchema         => Extended schema directory authentication.
        ///  DirectoryDefaultSchema => Directory server default schema. 
        ///  For the extended schema, the directory server must be extended with the schema, and the "LOM Object" must be created. 
        /// </summary>       
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Disabled", "ExtendedSchema", "DirectoryDefaultSchema", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty()]
        [Parameter(Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true
            )]      
        public string[] LDAPDirectoryAuthentication
        {
            // The values are limited to Disabled, ExtendedSchema and DirectoryDefaultSchema, with
            // case ignored. ValidateCmdletRecord reads this value to derive the group account
            // setting.
            get { return m_LDAPDirectoryAuthentication; }
            set
            {
                m_LDAPDirectoryAuthentication = value;
            }
        }
        /// <summary>
        /// Holds the value of the LDAPDirectoryAuthentication parameter. 
        /// </summary>
        string[] m_LDAPDirectoryAuthentication;

        /// <summary>  
        /// Specifies whether local user accounts are enabled.  
        /// Possible values are:
        /// Yes - local user accounts are enabled. or
        /// No - local user accounts are disabled.
        /// </summary> 
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet("Yes", "No", IgnoreCase = true)]
        [ValidateNotNullOrEmpty()]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true
            )]
        public string[] LocalUserAccountEnabled
        {
            // Each connection receives its own Yes or No value through the Replicate handler.
            get { return m_LocalUserAccountEnabled; }
            set
            {
                m_LocalUserAccountEnabled = value;
            }
        }
        /// <summary>
        /// Holds the value of the LocalUserAccountEnabled parameter. 
        /// </summary>
        string[] m_LocalUserAccountEnabled;

        #region  "DIRECTORY SERVER SETTINGS"

        /// <summary>  
        /// Specifies the directory server IP address or DNS name.  
        /// Possible value are:
        /// String of 0 - 127 characters. 
        /// </summary> 
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNull()]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true
            )]
        [AllowEmptyString()]
        public string[] DirectoryServerAddress
        {
            // ValidateNotNull together with AllowEmptyString lets an empty address be passed,
            // while null is rejected.
            get { return m_DirectoryServerAddress; }
            set
            {
                m_DirectoryServerAddress = value;
            }
        }
        /// <summary>
        /// Holds the value of the DirectoryServerAddress parameter. 
        /// </summary>
        string[] m_DirectoryServerAddress;

        /// <summary>  
        /// Specifies the directory server port number.   
        /// </summary> 
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty()]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true
            )]
        public string[] DirectoryServerPort
        {
            // The port is kept as a string, so no numeric range is checked here.
            get { return m_DirectoryServerPort; }
            set
            {
                m_DirectoryServerPort = value;
            }
        }
        /// <summary>
        /// Holds the value of the DirectoryServerPort parameter. 
        /// </summary>
        string[] m_DirectoryServerPort;

        /// <summary>  
        ///  Specifies the distinguished name of the login LOM object that is created on the directory server.  
        ///  For non-Schema-free directory authentication, you must supply a BindDN that has been configured on the directory.  
        ///  This DN specifies the iLO role and the privilege options used for authorization.  
        ///  Possible value are:
        /// String of 0 - 256 characters.   
        /// Example: "Use!Role|Use!Role|DomainName" For Extended Schema. "Use!Role|DomainName" For Directory Default Schema
        /// </summary> 
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateLength(0, 256)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true
            )]
        public string[] LOMObjectDN
        {
            // The length is capped at 256 characters by ValidateLength. An empty string passes
            // that check.
            get { return m_LOMObjectDN; }
            set
            {
                m_LOMObjectDN = value;
            }
        }
        /// <summary>
        /// Holds the value of the LOMObjectDN parameter. 
        /// </summary>
        string[] m_LOMObjectDN;

        /// <summary>  
        ///  Specifies the Bind Password of the login LOM object that is created on the directory server.  
        ///  For non-Schema-free directory authentication, you must supply a BindDN that has been configured on the directory.  
        ///  Possible value are:
        /// String of 0 - 39 characters.       
        /// </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateLength(0, 39)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true
            )]
        public string[] LOMObjectPassword
        {
            // The length is capped at 39 characters. An empty string passes that check.
            get { return m_LOMObjectPassword; }
            set
            {
                m_LOMObjectPassword = value;
            }
        }
        /// <summary>
        /// Holds the value of the LOMObjectPassword parameter. 
        /// </summary>
        string[] m_LOMObjectPassword;


        #endregion

        #region "DIRECTORY USER SEARCH CONTEXT"

        /// <summary>  
        /// Specifies the User Context index when adding multiple contexts.  
        /// Possible values are:
        /// 1-15  
        /// </summary> 
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty()]
        [ValidateCustomRange(1, 15)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true
            )]
        public int[][] UserContextIndex
        {
            // This is a jagged array so that each connection can receive its own list of indexes.
            // Each value must be in the range 1 to 15.
            get { return m_UserContextIndex; }
            set
            {
                m_UserContextIndex = value;
            }
        }
        /// <summary>
        /// Holds the value of the UserContextIndex parameter. 
        /// </summary>
        int[][] m_UserContextIndex;

        /// <summary>  
        /// Specifies the User Contexts added to the directory server user search context list.   
        ///  String of 0 - 128 characters.
        ///  Example: "ou=ilo,o=example,c=us"
        /// </summary> 
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty()]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true
            )]
        public string[][] UserContext
        {
            // This is jagged in the same way as UserContextIndex. Positions must line up with the
            // indexes given for the same connection.
            get { return m_UserContext; }
            set
            {
                m_UserContext = value;
            }
        }
        /// <summary>
        /// Holds the value of the UserContext parameter. 
        /// </summary>
        string[][] m_UserContext;
        #endregion

        // The {0} is filled with a user index of 1 to 15, for example "UserContext3". These names
        // become extra keys in the record's parameters.
        private const string DirUserContext = "UserContext{0}";
        private string m_OutputType = "Object";

        /// <summary>  
        ///  Specifies the Type of the output. 
        ///  Possible values are:
        ///  Object      ->   Displays the output as Object.       
        ///  RawRequest  ->   Displays the entire RIBCL request with user name   and password. 
        ///  RawResponse ->   Displays the entire RIBCL response. 
        /// </summary>
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty()]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [Parameter(Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = false
            )]
        public string OutputType
        {
            // CmdletGlobal gives every record this single value. It defaults to "Object" when the
            // parameter is omitted.
            get { return m_OutputType; }
            set
            {
                m_OutputType = value;
            }
        }

        // The manager is created in BeginCommand and used again in EndCommand, so it must outlive
        // the per-record work.
        DRARORO.iLO.Common.SecurityProtocolManager securityProtocolMgr;

        #endregion

        #region Overridden class methods

        /// <summary>
        /// Performs initialization of command execution. This overridden method can be used to perform initialization tasks
        /// </summary>   
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The process-wide security protocol is set once before any record is sent. EndCommand
            // resets it, so the two calls stay paired around the whole run.
            securityProtocolMgr = new DRARORO.iLO.Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// Validates each CmdletRecord after binding parameter. This overridden method can be used to validate parameters and their combination
        /// </summary>   
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletrecord)
        {
            bool breturn = true;

            // Gets the handle to the current method name
            string methodname = MethodBase.GetCurrentMethod().Name;
            // The connection is read before the try because the catch block also needs it to log
            // and to build the error.
            Connection connection = cmdletrecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;
            //Processing for RIBCL protocol
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodname, "Begin", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletrecord, false, "");

                DRARORO.iLO.Communication.CommunicationProtocolType protocol = connection.ConnectionType;

                // case that is valid for RIBCL (iLO 4) protocol            
                if (Communication.CommunicationProtocolType.RIBCL == protocol)
                {
                    ErrorHandler.LogMessage(connection.ConnectedVia, methodname, "Forming the UserContext data to be added.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletrecord, false, "");
                    if (cmdletrecord.Parameters.ContainsKey(CmdletParameter.DirectorySetting.UserContextIndex.ToString())
                        || cmdletrecord.Parameters.ContainsKey(CmdletParameter.DirectorySetting.UserContext.ToString()))
                    {
                        // Both parameters must come together because an index without its context,
                        // or a context without its index, cannot be paired.
                        if (cmdletrecord.Parameters.ContainsKey(CmdletParameter.DirectorySetting.UserContextIndex.ToString())
                            && cmdletrecord.Parameters.ContainsKey(CmdletParameter.DirectorySetting.UserContext.ToString()))
                        {
                            // Each record holds one connection's slice of the jagged
                            // int[][]/string[][] values, so here the casts expect flat arrays. If
                            // either cast yields null, the following line throws, and that failure
                            // goes through the catch below.
                            int[] index = cmdletrecord.Parameters[CmdletParameter.DirectorySetting.UserContextIndex.ToString()] as int[];
                            string[] userContext = cmdletrecord.Parameters[CmdletParameter.DirectorySetting.UserContext.ToString()] as string[];
                            for (int i = 0; i < index.Length; i++)
                            {
                                string dirUserContext = string.Format(DirUserContext, index[i]);
                                // Each index is paired by position with the context at the same
                                // position. For example, -UserContextIndex 1,2 with two contexts
                                // adds the keys "UserContext1" and "UserContext2". If fewer
                                // contexts than indexes are given, userContext[i] throws. That
                                // exception is caught below and reported against this connection.
                                // A repeated index produces the same key twice in the record.
                                cmdletrecord.Parameters.Add(dirUserContext, userContext[i]);
                            }
                        }
                        else
                        {
                            // The message names both parameters, whichever one is missing, so the
                            // user sees that they travel as a pair.
                            string missingParam = string.Join(", ", CmdletParameter.DirectorySetting.UserContextIndex.ToString(), CmdletParameter.DirectorySetting.UserContext.ToString());
                            throw ErrorHandler.GetException(String.Format(ResourceStringHandler.GetString("MSG_MISSING_PARAMETER"), missingParam));
                        }
                    }

                    // Group account state is derived only when an authentication mode other than
                    // "Disabled" is given. When the mode is absent or "Disabled", no
                    // GroupAccountEnabled key is added.
                    if (cmdletrecord.Parameters.ContainsKey(CmdletParameter.DirectorySetting.LDAPDirectoryAuthentication.ToString())
                        && !cmdletrecord.Parameters[CmdletParameter.DirectorySetting.LDAPDirectoryAuthentication.ToString()].ToString().Equals("Disabled", StringComparison.OrdinalIgnoreCase))
                    {
                        ErrorHandler.LogMessage(connection.ConnectedVia, methodname, "Checking whether group account has to be Enabled or Disabled.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletrecord, false, "");
                        string ldapDirctoryAuthValue = cmdletrecord.Parameters[CmdletParameter.DirectorySetting.LDAPDirectoryAuthentication.ToString()].ToString();
                        // Only "DirectoryDefaultSchema", in any letter case, turns group accounts on.
                        // "ExtendedSchema", and any other value that reaches this point, turns
                        // them off.
                        string groupAccountValue = ldapDirctoryAuthValue.Equals("DirectoryDefaultSchema", StringComparison.OrdinalIgnoreCase) ? "Yes" : "No";
                        // This is a key the user never supplies. It is derived from the schema
                        // choice so the request carries a matching group account setting.
                        cmdletrecord.Parameters.Add(CmdletParameter.DirectorySetting.GroupAccountEnabled.ToString(), groupAccountValue);
                        ErrorHandler.LogMessage(connection.ConnectedVia, methodname, string.Format("Group account value is: {0}", groupAccountValue), DRARORO.Framework.Logging.Logger.Level.INFO, cmdletrecord, false, "");
                    }
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, methodname, "End", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletrecord, false, "");

                // The flag is always true when this line is reached. Every validation failure
                // leaves this method as an exception instead.
                return new Tuple<bool, object>(breturn, null);
            }
            catch (Exception ex)
            {
                // The log keeps the inner exception and stack trace. The exception rethrown below
                // carries only the message, tied to this connection.
                string errorMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}",
                                            Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, DRARORO.Framework.Logging.Logger.Level.ERROR, cmdletrecord, false, errorMessage);
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }            
           
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // This restores the protocol state that BeginCommand changed. It relies on
            // BeginCommand having created the manager.
            securityProtocolMgr.ResetSecurityProtocol();
        }
       
        #endregion
    }
}
