namespace DRARORO.iLO.Cmdlet
{
    using System;
    using Framework;
    using System.Management.Automation;
    using Response;
    using Common;
    using System.Collections.Generic;
    using System.Reflection;
    using Communication;
    using DRARORO.Framework.Core;

    /// <summary>
    /// <para type="synopsis">PowerShell Cmdlet to configure Computer Lock Configuration.</para>
    /// <para type="description">
    /// Using this cmdlet we will be able to enable(Windows or Custom) or disable computer lock.
    /// Using the Custom lock type, a key sequence can be configured as a combination of the keys.
    /// </para>
    /// </summary>
    /// <example>
    /// <para>Example 1 : to enable computer lock with custom key sequence.</para>
    /// <para>
    /// Set-HPEiLOComputerLockConfiguration -Connection $Connection -LockType "Custom" -KeySequence "LL","LR","RL","RR","LL","RR"
    /// </para>
    /// <para>This cmdlet enables Custom KeySequence with the given KeySequence.</para>
    /// 
    /// <para>Example 2 : to enable computer lock with windows key sequence.</para>
    /// <para>Set-HPEiLOComputerLockConfiguration -Connection $Connection -LockType "Windows"</para>
    /// <para>This cmdlet enables the Windows computer lock.</para>
    /// 
    /// <para>Example 3 : to disable computer lock configuration.</para>
    /// <para>Set-HPEiLOComputerLockConfiguration -Connection $Connection -LockType "Disabled"</para>
    /// <para>This cmdlet disables Computer lock</para>
    /// </example>

    [Cmdlet(VerbsCommon.Set, "HPEiLOComputerLockConfiguration", ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false, SupportsPaging = false
        , SupportsTransactions = false, RemotingCapability = RemotingCapability.None)]
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(TargetIdentifier = new string[] { "Connection" }, MultiThreadSupport = true)]

    public class SetHPEiLOComputerLockConfiguration : CmdletBase
    {

        // Created in BeginCommand and read in EndCommand, so it holds the process-wide security
        // protocol only for this one invocation.
        SecurityProtocolManager securityProtocolMgr;

        #region Parameters                

        /// <summary>
        /// <para type="description">The iLO Connections returned by Connect-HPEiLO cmdlet.</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Response.Connection[] Connection { get; set; }

        /// <summary>
        /// <para type="description">lock Type-Disabled or Custom or Windows.</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateSet("Windows", "Custom", "Disabled", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String[] LockType { get; set; }

        /// <summary>
        /// <para type="description">Quoted Delimited Key Sequence for Custom LockType.</para>
        /// </summary>
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValidateCustomArrayLength(5)]
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public String[][] KeySequence { get; set; }

        #endregion

        #region Cmdlet Overrides

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager(); //Store the existing SecurityProtocol.
            securityProtocolMgr.SetSecurityProctocol(); //Set the TLS version(s) necessary by the iLO(s).
        }

        // Runs once per record before it is sent; for RIBCL connections it rewrites KeySequence
        // from an array into one comma-joined string, and other protocols get the array unchanged.
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletrecord)
        {
            // Setting default result as success
            bool result = true;
            // The method name tags every log line written below.
            string methodName = MethodBase.GetCurrentMethod().Name;
            // The record's target connection; it is read before the try block, so a missing or
            // wrong-typed entry fails before any logging.
            Connection connection = cmdletrecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Framework.Logging.Logger.Level.INFO, cmdletrecord, false, "");

                //Validate parameter values
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Validating parameter values.", Framework.Logging.Logger.Level.INFO, cmdletrecord, true, "");
                // Only RIBCL needs the joined string form; any other connection type skips the
                // rewrite.
                if (connection.ConnectionType.Equals(CommunicationProtocolType.RIBCL))
                {
                    // KeySequence is optional, so the rewrite runs only when the record carries
                    // it.
                    if (cmdletrecord.Parameters.ContainsKey(CmdletParameter.ComputerLockConfiguration.KeySequence.ToString()))
                    {
                        string finalKeySequence = string.Empty;
                        // One connection's share of the jagged KeySequence parameter; for example
                        // "LL","LR","RR" becomes "LL,LR,RR".
                        string[] keysequence = cmdletrecord.Parameters[CmdletParameter.ComputerLockConfiguration.KeySequence.ToString()] as string[];
                        foreach (var key in keysequence)
                        {
                            // Each key is followed by a comma; the first key starts the string so
                            // nothing comes before it.
                            if (finalKeySequence == string.Empty)
                                finalKeySequence = key + ",";
                            else
                                finalKeySequence = finalKeySequence + key + ",";
                        }
                        // Drops the trailing comma left by the loop, so "LL,LR,RR," becomes
                        // "LL,LR,RR"; an empty array leaves an empty string.
                        finalKeySequence = finalKeySequence.TrimEnd(',');
                        // Replacing KeySequence in cmdlet record to RIBCL supported format.
                        cmdletrecord.Parameters[CmdletParameter.ComputerLockConfiguration.KeySequence.ToString()] = finalKeySequence;
                    }
                }
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Framework.Logging.Logger.Level.INFO, cmdletrecord, false, "");
                // Validation always reports success here; any failure shows up only as an
                // exception.
                return new Tuple<bool, object>(result, null);
            }
            catch (Exception ex)
            {
                // Full exception detail goes to the log, while the caller gets only the message
                // through the thrown error.
                string errorMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Framework.Logging.Logger.Level.ERROR, cmdletrecord, false, errorMessage);
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        // Puts back the setting stored in BeginCommand, so the change does not outlast this
        // command in the session.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol(); //Reset the SecurityProtocol to what was stored before.
        }

        #endregion

        #region OutputType
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false)]
        [ValidateNotNullOrEmpty]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType { get; set; } = "Object";
        #endregion

        #region Force
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value; }
        }
        private bool m_Force;
        #endregion

    }
}
