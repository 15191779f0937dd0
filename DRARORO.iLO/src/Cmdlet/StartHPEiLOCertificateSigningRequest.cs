using System;
using System.Collections.Generic;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using DRARORO.Framework.Core;
using System.Management.Automation;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// <para type="synopsis">This cmdlet is used to generate Certificate Signing Request key to sign it by the CA Server.</para>
    /// <para type="description">The Start-HPEiLOCertificateSigningRequest cmdlet is used to generate Certificate Signing Request key to sign it by the CA Server. </para>
    /// <example>
    /// <para>-------------------------Example 1-------------------------</para>
    /// <para>PS C:\>$Connection = Connect-HPEiLO 203.0.113.10 -Username Administrator -Password Administrator -DisableCertificateAuthentication</para>
    /// <code>C:\PS>Start-HPEiLOCertificateSigningRequest -Connection $Connection -State California -Country US -CommonName $_.Connection.IP -City SanDiego -Organization OnlyMe</code> 
    /// <para>The first example Generate Certificate Signing Request against to given connection</para>
    /// </example>
    /// <example>
    /// <para>-------------------------Example 2-------------------------</para>
    /// <para>PS C:\>$ConnectionMultiple_iLO = Connect-HPEiLO 203.0.113.10, 203.0.113.11 -Username Administrator -Password Administrator -DisableCertificateAuthentication</para>
    /// <code>C:\PS>Start-HPEiLOCertificateSigningRequest -Connection $ConnectionMultiple_iLO -State @("California", "Berlin") -Country @("US", "Germany") -CommonName @("203.0.113.10", "203.0.113.11") -City @("SanDiego", "Berlin") -Organization @("OnlyMe", "AnyCorporation")</code> 
    /// <para>The second example Generate Certificate Signing Request for multiple iLO.</para>
    /// </example>
    /// </summary>
    [Cmdlet(VerbsLifecycle.Start, "HPEiLOCertificateSigningRequest", SupportsShouldProcess = false, SupportsPaging = false, SupportsTransactions = false)]
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]
    [Product(Company = "DRARORO", Device = "iLO")]
    public class StartHPEiLOCertificateSigningRequest : CmdletBase
    {
        /// <summary>
        /// <para type="description">iLO Connection object on which this operation to be performed.This can be retrieved from Connect-HPEiLO cmdlet.</para>
        /// </summary>
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(Framework.Core.ExtensibilityType.None)]
        public DRARORO.iLO.Response.Connection[] Connection { get; set; }

        /// <summary>
        /// <para type="description">Specify the provide user State name.</para>
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(Framework.Core.ExtensibilityType.None)]
        public string[] State { get; set; }

        /// <summary>
        /// <para type="description">Specify the provide user Country name.</para>
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(Framework.Core.ExtensibilityType.None)]
        public string[] Country { get; set; }

        /// <summary>
        /// <para type="description">Specify the provide user City name.</para>
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [Alias("Locality")]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(Framework.Core.ExtensibilityType.None)]
        public string[] City { get; set; }

        /// <summary>
        /// <para type="description">Used to specify the Organization Name .This is Company's legal name.</para>
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(Framework.Core.ExtensibilityType.None)]
        public string[] Organization { get; set; }

        /// <summary>
        /// <para type="description">Used to specify the Organizational Unit Name .This can be used to specify group or department within an organization.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(Framework.Core.ExtensibilityType.None)]
        public string[] OrganizationalUnit { get; set; }

        /// <summary>
        /// <para type="description">Used to specify the Common Name that uniquely defines Fully Qualified Domain Name and iLO's IP address if FQDN not available.</para>
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(Framework.Core.ExtensibilityType.None)]
        public string[] CommonName { get; set; }

        /// <summary>
        /// <para type="description">Used to specify include iLO IP Address or not to the extended SAN.</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(Framework.Core.ExtensibilityType.None)]
        public SwitchParameter IncludeiLOIP { get; set; }

        /// <summary>
        /// <para type="description">Output format type string.(Please refer "Return Values" for more details)</para>
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(Framework.Core.ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        public string OutputType { get; set; } = "Object";
        // Holds the manager created in BeginCommand so that EndCommand can restore the same
        // process-wide protocol setting; it stays null until BeginCommand runs.
        SecurityProtocolManager securityProtocolMgr;

        /// <summary>
        /// <para type="description">Perform actions before start of processing for each object.</para>
        /// </summary>
        /// <param name="lstCmdletRecord">List of cmdletrecord for each connection.</param>
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // A fresh manager is made on every invocation, so whatever protocol setting was in
            // force when this one started is what EndCommand gives back.
            securityProtocolMgr = new SecurityProtocolManager();
            // The protocol has to be set before any record is processed, because every request to
            // the controller in this command goes out over the process-wide setting.
            securityProtocolMgr.SetSecurityProctocol();
        }

        /// <summary>
        /// <para type="description">Perform actions at end of processing all objects.</para> 
        /// </summary>
        /// <param name="lstCmdletRecord">List of cmdletrecord for each connection.</param>
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Puts back the protocol setting captured in BeginCommand. This depends on
            // BeginCommand having run; if it did not, the field is still null and this call
            // throws.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
