using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.Management.Automation;


namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// <p class="Summary">The <c>Get-HPEiLOPCIDeviceInventory</c> cmdlet returns information about the PCI-DEVICE inventory.</p>
    /// <para class="Description">Use the <c>Get-HPEiLOPCIDeviceInventory</c> cmdlet to return information about the PCI-DEVICE inventory on ProLiant GEN9 or later. Use only on a server with that hardware.</para>
    /// <para class="Description">To use this cmdlet, PowerShellac (Advanced Console) is required. To launch PowerShellac, navigate to the folder where DRARORO iLOCmdlets are installed and run Start-Process "Powershellac (Advanced Console).psm1".</para>
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "HPEiLOPCIDeviceInventory", SupportsShouldProcess = false, SupportsPaging = false, SupportsTransactions = false, ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class GetHPEiLOPCIDeviceInventory : CmdletBase
    {
        // Holds the connections passed in; each element becomes its own record because the
        // parameter uses the Replicate array handler.
        Response.Connection[] m_Connection;
        /// <summary>
        /// <para type="description">Specifies a <c>Response.Connection</c> object generated from the Connect-HPEiLO cmdlet where zero or more <c>Response.Connection</c> objects can be passed in comma(,) separated.</para>
        /// <para type="description">For more information on the <c>Response.Connection</c> object, refer to the description section in Connect-HPEiLO cmdlet helpand to Guide-ConnectIndexSession.html in the Documents folder.</para>
        /// <para type="description">For multiple connections, refer to the examples section of the cmdlet.</para>
        /// <para type="description">For PowerShellac, see Cmdlet-Guide.html in the Documents folder for more details about creating and maintaining connections.</para>
        /// <example>
        /// <code>PS C:\>$ilo_Connection = cd CN0011234CN+Administrator+Password1 | Connect-HPEiLO 
        /// PS C:\>Get-HPEiLOPCIDeviceInventory -Connection $ilo_Connection</code>
        /// <para>In command mode this example returns information about the PCI-DEVICE inventory.</para>
        /// </example>
        /// <example>
        /// <code>PS C:\>Get-HPEiLOPCIDeviceInventory -Server 172.29.220.78 -Username Administrator -Password Password1</code>
        /// <para>In mapping mode this example returns information about the PCI-DEVICE inventory.</para>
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

        // Defaults to Object; the validate set only accepts Object, RawRequest or RawResponse,
        // matched without regard to case.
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
        // Created in BeginCommand and used again in EndCommand, so it must outlive a single
        // record.
        SecurityProtocolManager securityProtocolMgr;
        /// <summary>
        /// Override the begin command method
        /// </summary>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Changes the protocol setting for the length of the command, and EndCommand changes
            // it back.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }
        /// <summary>
        /// Override the EndCommand method
        /// </summary>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Relies on BeginCommand having created the manager; if that step was skipped this
            // field is null.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
