using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Reflection;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// <p class="Summary">The <c>Get-HPEiLOOAInfo</c> cmdlet returns details about the Onboard Administrator.</p>
    /// <para class="Description">The <c>Get-HPEiLOOAInfo</c> cmdlet returns details about the Onboard Administrator. This cmdlet is valid for server blades in Onboard Administrator-enabled enclosures.</para>
    /// <para class="Description">If the indirect method is not supported by the server, this cmdlet will not return any information. To determine if the indirect method is supported, use the Get-RIBCLInfo cmdlet with the <c>IndirectEnabled</c> parameter.</para>
    /// <para class="Description">For help with SSL certificates, see the iLO User Guide, SSL Certificate Overview and Java Applet iLO Certificate Trust Instructions documentation.</para>
    /// <para class="Description">To use this cmdlet, PowerShellac (Advanced Console) is required. To launch PowerShellac, navigate to the folder where DRARORO iLOCmdlets are installed and run Start-Process "Powershellac (Advanced Console).psm1".</para>
    /// <example>
    /// <c>PS C:\>Get-HPEiLOOAInfo -Connection $ilo_Connection | Format-List</c>
    /// <para>This example returns details about the Onboard Administrator.</para>
    /// </example>
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "HPEiLOOAInfo", SupportsShouldProcess = false, SupportsPaging = false, SupportsTransactions = false, ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true,TargetIdentifier = new string[] { "Connection" })]
    public class GetHPEiLOOAInfo : CmdletBase, IProcessRIBCL<OAInfo>
    {
        // Holds the connections passed in; each element becomes its own record because the
        // parameter uses the Replicate array handler.
        Response.Connection[] m_Connection;
        /// <summary>
        /// <para type="description">Specifies a <c>Response.Connection</c> object generated from the Connect-HPEiLO cmdlet where zero or more <c>Response.Connection</c> objects can be passed in comma(,) separated.</para>
        /// <para type="description">For more information on the <c>Response.Connection</c> object, refer to the description section in Connect-HPEiLO cmdlet helpand to Guid-ConnectIndexSession.html in the Documents folder.</para>
        /// <para type="description">For multiple connections, refer to the examples section of the cmdlet.</para>
        /// <para type="description">For PowerShellac, see Cmdlet-Guide.html in the Documents folder for more details about creating and maintaining connections.</para>
        /// <para type="description">DRARORO Onboard Administrator and DRARORO Synergy Composer/Frame link module address. Use local, onboard administrator, or Synergy Composer/Frame link module as the host name to connect to OA or Composer/Frame link module if there are multiple Synergy enclosures connected.</para>
        /// <example>
        /// <code>PS C:\>$ilo_Connection = cd CN0011234CN+Administrator+Password1+local | Connect-HPEiLO
        /// PS C:\>Get-HPEiLOOAInfo -Connection $ilo_Connection | Format-List</code>
        /// <para>In command mode this example returns details about the Onboard Administrator.</para>
        /// </example>
        /// <example>
        /// <code>PS C:\>Get-HPEiLOOAInfo Response.Connection@{IP_Address="172.29.220.78"} -User Administrator -Password Password1 | Format-List</code>
        /// <para>In mapping mode this example returns details about the Onboard Administrator.</para>
        /// </example>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValueExtensibilityTypeAttribute(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty()]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Defaults to Object, so a caller who omits the parameter gets the mapped result rather
        // than the raw request or response.
        string m_OutputType = "Object";
        /// <summary>
        /// <para type="description">Specifies the type of output: Object, RawRequest or RawResponse.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ValueExtensibilityTypeAttribute(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty()]
        [ValidateSet(new string[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }
        // Built once per cmdlet instance so each record only has to create a mapper from it, not
        // rebuild the map.
        private readonly MapperConfiguration mapperConfigRIBCL;
        SecurityProtocolManager securityProtocolMgr;
        /// <summary>
        ///Constructor for GetHPEiLOOAInfo
        /// </summary>
        public GetHPEiLOOAInfo()
        {
            // The GET_OA_INFO to OAInfo map relies on member names matching, since no member is
            // configured by hand.
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<GET_OA_INFO, OAInfo>();
                // With null collections allowed, a missing list in the reply stays null instead of
                // becoming an empty collection.
                cfg.AllowNullCollections = true;
            });
        }
        /// <summary>
        /// Override the begin command method
        /// </summary>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The protocol setting is changed for the whole command and must be undone in
            // EndCommand, so the manager is kept in a field.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }
        /// <summary>
        /// Override the ProcessOutput method
        /// </summary>
        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string MethodName = MethodBase.GetCurrentMethod().Name;
            // Each record carries one connection under the common Connection key; a missing entry
            // leaves this null and the logging below would then throw.
            Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;
            try
            {
                // Output the log messages
                ErrorHandler.LogMessage(connection.ConnectedVia, MethodName, "Begin", Logger.Level.INFO, cmdletRecord, false, "");
                //process the output
                object returnData = null;
                // Only RIBCL is handled here; any other connection type falls through and the
                // method returns null.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, MethodName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, "");
                        // The raw output is passed on as its string form, which the XML
                        // deserializer expects.
                        returnData = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, MethodName, "End", Logger.Level.INFO, cmdletRecord, false, "");
                return returnData;
            }
            catch (Exception ex)
            {
                // Output the errors(Exception)
                string messageDetails = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                // Full exception details go only to the log; the caller gets a new exception built
                // from the message alone.
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, messageDetails);
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        /// <summary>
        /// This API is used for generating user object
        /// </summary>
        /// <param name="rawRIBCLResponse">raw response string of RIBCL operation</param>
        /// <param name="cmdletRecord">Reference to cmdletRecord object</param>
        /// <returns>OAInfo object</returns>
        public OAInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // The raw reply is XML, deserialized directly to the GET_OA_INFO entity before
            // mapping.
            GET_OA_INFO infoRIBCL = XMLSerializer.Deserialize<GET_OA_INFO>(rawRIBCLResponse);

            IMapper mapperRIBCL = mapperConfigRIBCL.CreateMapper();
            var infoJSON = mapperRIBCL.Map<GET_OA_INFO, OAInfo>(infoRIBCL);
            // Adds the shared properties from the record to the mapped object before it is
            // returned.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, infoJSON);

            return infoJSON;
        }

        /// <summary>
        /// Override the EndCommand method
        /// </summary>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the protocol setting changed in BeginCommand; this relies on BeginCommand
            // having run first.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
