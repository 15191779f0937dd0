using System;
using System.Management.Automation;
using System.Collections.Generic;
using DRARORO.Framework;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    ///  <para type="synopsis">
    ///  This cmdlet configures the indicator light on the server UID light.
    ///  </para>
    ///  <para type="description">
    ///  This cmdlet configures the indicator light LED on the server UID.
    ///  The following properties can be set.
    ///
    ///  * The LED state. 
    ///  </para>
    ///  <example>
    ///  <code>
    ///    $user_name = Read-Host "Enter administrator username"
    ///    $password  = Read-Host "Enter administrator password"
    ///    $c = Connect-HPEiLO -Address '10.45.0.100' -Username $user_name -Password $password -DisableCertificateAuthentication
    ///    $c | Set-HPEiLOUIDStatus -IndicatorLED "Lit" -Force
    ///  </code>
    ///  <para>-------------------------- EXAMPLE 1 --------------------------</para>
    ///  <para>This command turns on the ID Light on the server (as a string).</para>
    ///  </example>
    ///  <example>
    ///  <code>
    ///    $user_name = Read-Host "Enter administrator username"
    ///    $password  = Read-Host "Enter administrator password"
    ///    $c = Connect-HPEiLO -Address '10.45.0.100' -Username $user_name -Password $password -DisableCertificateAuthentication
    ///    $req = Get-HPEiLOUIDStatus -Connection $c
    ///    if($req.UID.CurrentState -eq "Lit")
    ///    {
    ///      $c | Set-HPEiLOUIDStatus -IndicatorLED Off -Force
    ///    }
    ///    else
    ///    {
    ///      $c | Set-HPEiLOUIDStatus -IndicatorLED Lit -Force
    ///    }
    ///  </code>
    ///  <para>-------------------------- EXAMPLE 2 --------------------------</para>
    ///  <para>This command turns off the ID Light if it is on, or turns it on if it is off.</para>
    ///  </example>
    /// 
    /// </summary>
    /// 
    [Cmdlet(VerbsCommon.Set, "HPEiLOUIDStatus", SupportsShouldProcess = false, RemotingCapability = RemotingCapability.None, ConfirmImpact = ConfirmImpact.None, SupportsPaging = false, SupportsTransactions = false)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection"})]
    public class SetHPEiLOUIDStatus : CmdletBase
    {
        #region parameters

        // Each parameter marked Replicate is taken as an array, so one call can target several
        // connections. The parameter handler in the base class pairs these arrays per target; what
        // it does with arrays of unequal length is decided there, not in this class.
        Connection[] m_Connection;

        /// <summary>
        /// Gets or sets an object that represents the connection.
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = true, Position = 0, ValueFromPipelineByPropertyName = true, ValueFromPipeline = true), ValidateNotNullOrEmpty, ValueExtensibilityType(ExtensibilityType.None)]
        public Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Starts as null, and the parameter is mandatory, so PowerShell prompts for it or fails
        // binding before any command runs. ValidateSet accepts "lit" or "OFF" as well as "Lit" or
        // "Off", so anything that compares this value later should ignore case.
        string[] m_IndicatorLED = null;

        /// <summary>
        /// <para type="description">The state of the indicator LED.
        /// <list type="bullet">
        /// <item>
        /// <description>Lit = Indicator light is turned on</description>
        /// </item>
        /// <item>
        /// <description>Off = Indicator light is turned off</description>
        /// </item>
        /// </list>
        /// </para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOUIDStatus -IndicatorLED Lit</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true)]
        [Alias("UIDControl")]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Lit", "Off", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string[] IndicatorLED
        {
            get { return m_IndicatorLED; }
            set { m_IndicatorLED = value; }
        }

        // Defaults to "Object" when the caller leaves it out. Because it is CmdletGlobal, a single
        // value applies to every connection and is not replicated per target.
        string m_OutputType = "Object";
        /// <summary>
        /// <para type="description">This parameter selects the output type for the cmdlet.
        /// <list type="bullet">
        /// <item>
        /// <description>Object = Response Object</description>
        /// </item>
        /// <item>
        /// <description>RawResponse = Raw iLO Response</description>
        /// </item>
        /// <item>
        /// <description>RawRequest = Raw iLO Request</description>
        /// </item>
        /// </list>
        /// </para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOUIDStatus -UIDControl Lit  -OutputType RawRequest</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [Parameter(Mandatory = false)]
        [ValidateNotNullOrEmpty]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }


        // Also CmdletGlobal, so one switch covers every target in the call. OverrideForce is false
        // on every parameter in this class.
        bool m_Force = false;

        /// <summary>
        /// <para type="description">This optional parameter is a CmdletGlobal parameter that forces the write of the indicator light.</para>
        /// <para type="description">Supported OS Command...</para>
        /// <para type="description">PS1:>Connect-HPEiLO -IP 10.10.10.10 -Username admin -Password admin | Set-HPEiLOUIDStatus -IndicatorLED Lit -Force</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [Parameter(Mandatory = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }

        #endregion
        #region command

        // Created in BeginCommand and used again in EndCommand. EndCommand assumes BeginCommand
        // has already run and set this field; if it has not, the call there meets a null
        // reference.
        SecurityProtocolManager securityProtocolMgr;
        // Sets the process security protocol once, before any request goes out, so that every
        // connection handled in this run uses the same setting.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        // Puts back the security protocol that BeginCommand changed. If this step is removed, the
        // change stays in effect for later commands in the same session.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion

    }
}
