/*
 * Defines a PowerShell Set cmdlet that takes one or more iLO connections together with Kerberos
 * settings: an enable flag, realm, KDC address and port, and a keytab. BeginCommand creates a
 * SecurityProtocolManager, keeps it in a field and applies its protocol setting. EndCommand resets
 * that setting through the same instance, so BeginCommand must have run first. ValidateCommand
 * checks the whole list of CmdletRecord entries for consistent Keytab use. ValidateCmdletRecord
 * handles one record and wraps a bare keytab in BEGIN/END KEYTAB marker lines before returning
 * that record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Management.Automation;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using System.Reflection;
using DRARORO.Framework.Logging;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// The Set verb and the noun form the cmdlet name. SupportsShouldProcess is false, so -WhatIf
    /// and -Confirm are not offered.
    /// </summary>
    [Cmdlet(VerbsCommon.Set, CmdletNoun.HPEiLOKerberosConfig
        , SupportsShouldProcess = false
        , ConfirmImpact = ConfirmImpact.None
        , SupportsPaging = false
        , SupportsTransactions = false
        , RemotingCapability = RemotingCapability.None
    ),
    CmdletCustom(
        MultiThreadSupport = true,
        TargetIdentifier = new string[]{"Connection"}
    ),
    Product(
        Company = "DRARORO",
        Device = "iLO"
    )]
    public class SetHPEiLOKerberosConfig : CmdletBase
    {
        // Backs the Force switch and stays false unless -Force is passed.
        private bool m_Force;
        // Assigned in BeginCommand and dereferenced in EndCommand, so the reset acts on the same
        // instance that applied the protocol setting. It is null until BeginCommand runs.
        private SecurityProtocolManager securityProtocolMgr;
        // Default for OutputType. "Object" is one of the values its ValidateSet allows, so
        // omitting -OutputType yields "Object".
        private String m_OutputType = "Object";

        #region ParameterDefinition
        // Mandatory and at position 0, so the first unnamed argument or piped objects bind here.
        // ValidateNotNullOrEmpty rejects a null or empty array.
        [Parameter(
            Mandatory = true,
            ValueFromPipeline = true,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false,
            Position = 0
        ),
        ValidateNotNullOrEmpty,
        ValueExtensibilityType(
            ExtensibilityType.None
        ),
        ParameterCustom(
            OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate
        )]
        public Connection[] Connection
        { get; set; }

        // Only "Yes" or "No" are accepted, in any letter case. For example, "yes" passes, while
        // "true" is rejected during parameter binding.
        [Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false
        ),
        ValidateSet("Yes", "No", IgnoreCase = true),
        ValidateNotNullOrEmpty,
        ValueExtensibilityType(
            ExtensibilityType.None
        ),
        ParameterCustom(
            OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate
        )]
        public String[] KerberosEnabled
        { get; set; }

        // ValidateNotNull combined with AllowEmptyString lets an empty string through but rejects
        // null. Each element may be 0 to 128 characters long.
        [Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false
        ),
        ValidateNotNull,
        AllowEmptyString,
         ValidateLength(0, 128),
        ValueExtensibilityType(
            ExtensibilityType.None
        ),
        ParameterCustom(
            OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate
        )]
        public String[] Realm
        { get; set; }

        // Same rules as Realm: empty strings are allowed, null is rejected, and each element is at
        // most 128 characters.
        [Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false
        ),
        ValidateNotNull,
        AllowEmptyString,
        ValidateLength(0, 128),
        ValueExtensibilityType(
            ExtensibilityType.None
        ),
        ParameterCustom(
            OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate
        )]
        public String[] KDCAddress
        { get; set; }

        // UInt16 already caps values at 65535, and ValidateRange raises the lower bound to 1, so a
        // port of 0 is rejected.
        [Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true,
            ValueFromRemainingArguments = false
        ),
        ValidateRange(1, 65535),
        ValueExtensibilityType(
            ExtensibilityType.None
        ), 
        ParameterCustom(
            OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate
        )]
        public UInt16[] KDCPort
        { get; set; }

        // Unlike the Replicate parameters above, Keytab uses the ExplicitUserInput handler.
        // ValidateCommand then requires that either no record or every record carries a Keytab.
        [Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = true, 
            ValueFromRemainingArguments = false
        ),
        ValidateNotNullOrEmpty,
        ValueExtensibilityType(
            ExtensibilityType.None
        ),
        ParameterCustom(
            OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.ExplicitUserInput
        )]
        public String[] Keytab
        { get; set; }

        // Applies to the whole command rather than to each connection, is not pipeline-bound, and
        // is limited to three values in any case.
        [Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = false,
            ValueFromRemainingArguments = false
        ),
        ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true),
        ValidateNotNullOrEmpty,
        ValueExtensibilityType(
            ExtensibilityType.None
        ), 
        ParameterCustom(
            OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal
        )]
        public String OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        [Parameter(
            Mandatory = false,
            ValueFromPipeline = false,
            ValueFromPipelineByPropertyName = false,
            ValueFromRemainingArguments = false
        ),
        ValueExtensibilityType(
            ExtensibilityType.None
        ), 
        ParameterCustom(
            OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal
        )]
        public SwitchParameter Force
        {
            get { return m_Force; }
            set { m_Force = value;}
        }

        #endregion ParameterDefinition

        // Creates the manager and applies its protocol setting. The instance is kept so EndCommand
        // can reset it.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        // Enforces all-or-nothing Keytab use across the record list. Example: with three
        // connections and a Keytab for only two, the record without one fails the ContainsKey
        // check and the connection-mismatch error is thrown. With zero or three Keytab records,
        // the method returns (true, null).
        protected override Tuple<Boolean, object> ValidateCommand(List<CmdletRecord> lstCmdletRecord)
        {
            if(lstCmdletRecord.Where(x => x.Parameters.ContainsKey(CmdletParameter.KerberosConfig.Keytab.ToString())).ToList().Count > 0)
            {
                List<Connection> connArray = lstCmdletRecord.Select(x => x.Parameters["Connection"] as Connection).ToList();
                if (lstCmdletRecord.Where(x => x.Parameters.ContainsKey(CmdletParameter.KerberosConfig.Keytab.ToString())).ToList().Count > 0)
                {
                    foreach (CmdletRecord cmdletRecord in lstCmdletRecord)
                    {
                        if (!cmdletRecord.Parameters.ContainsKey(CmdletParameter.KerberosConfig.Keytab.ToString()))
                        {
                            // The resource message is formatted with the Keytab parameter name, so
                            // the error names the parameter that is inconsistent.
                            throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_ERROR_PARAMETER_CONNECTION_MISMATCH"), CmdletParameter.KerberosConfig.Keytab.ToString()));
                        }
                    }
                }
            }
            return new Tuple<Boolean, object>(true, null);
        }

        protected override Tuple<Boolean, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            StringBuilder strBuilder = new StringBuilder();
            String methodName = MethodBase.GetCurrentMethod().Name;

            // The connection is read by its TargetSetIdentifier key. Its ConnectedVia value tags
            // every log call and the rethrown exception.
            Connection conn = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Connection;
            try
            {
                ErrorHandler.LogMessage(conn.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, "");


                // A record without a Keytab goes straight to the End log and is returned
                // unchanged.
                if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.KerberosConfig.Keytab.ToString()))
                {
                    ErrorHandler.LogMessage(conn.ConnectedVia, methodName, "Validating Keytab Input", Logger.Level.INFO, cmdletRecord, false, "");
                    // The value is left as is only when both markers are present. If either is
                    // missing, the whole value is wrapped, so text containing only "BEGIN KEYTAB"
                    // gains a second begin line.
                    if ((!cmdletRecord.Parameters[CmdletParameter.KerberosConfig.Keytab.ToString()].ToString().Contains("BEGIN KEYTAB"))
                        || (!cmdletRecord.Parameters[CmdletParameter.KerberosConfig.Keytab.ToString()].ToString().Contains("END KEYTAB")))
                    {
                        // Example: "ABC" becomes CRLF, "-----BEGIN KEYTAB-----", CRLF, "ABC",
                        // CRLF, "-----END KEYTAB-----", CRLF. The result is written back into the
                        // same record that is returned below.
                        cmdletRecord.Parameters[CmdletParameter.KerberosConfig.Keytab.ToString()] = "\r\n" + "-----BEGIN KEYTAB-----" + "\r\n" + cmdletRecord.Parameters[CmdletParameter.KerberosConfig.Keytab.ToString()].ToString() + "\r\n" + "-----END KEYTAB-----" + "\r\n";
                    }
                }
                ErrorHandler.LogMessage(conn.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false, "");
                return new Tuple<Boolean, object>(true, cmdletRecord);
            }

            catch (Exception ex)
            {
                // Puts the message, inner exception and stack trace on separate lines of one ERROR
                // log entry. The exception thrown afterwards carries only the original message and
                // ConnectedVia.
                String strBuff = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}",
                Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);

                ErrorHandler.LogMessage(conn.ConnectedVia, String.Empty, String.Empty, Logger.Level.ERROR, cmdletRecord, false, strBuff);
                throw ErrorHandler.GetException(conn.ConnectedVia, ex.Message);
            }
        }

        // Undoes the protocol setting applied in BeginCommand. This depends on BeginCommand having
        // assigned securityProtocolMgr; otherwise the call dereferences null.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
