/*
 * Validates and prepares per-connection records for a PowerShell firmware-update cmdlet built on
 * the CmdletBase hooks. BeginCommand queues a progress warning and changes the process security
 * protocol through a SecurityProtocolManager, and EndCommand resets it, so the manager must exist
 * before EndCommand runs. For each record, ValidateCmdletRecord accepts a Location that is either
 * an absolute URI or an existing local file. It then adds Device or UpdateTarget entries to the
 * record's parameters by connection type, or rejects the record with an error status. Any
 * exception is logged and rethrown through ErrorHandler.
 */
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using System;
using System.Collections.Generic;
using System.IO;
using System.Management.Automation;
using System.Reflection;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// With ConfirmImpact High and SupportsShouldProcess, PowerShell's default ConfirmPreference of
    /// High prompts the user before the cmdlet acts.
    /// </summary>
    [CmdletCustom(MultiThreadSupport=true,TargetIdentifier=new string[] { "Connection" }), Product(Company = "DRARORO", Device = "iLO"), Cmdlet(VerbsData.Update, "HPEiLOFirmware", ConfirmImpact=ConfirmImpact.High, RemotingCapability=RemotingCapability.None, SupportsPaging=false, SupportsTransactions=false, SupportsShouldProcess=true)]
    public class UpdateHPEiLOFirmware : CmdletBase { private DRARORO.iLO.Response.Connection[] m_Connection;
private string[] m_Location;

        
        private bool m_TPMEnabled;
        private bool m_UpdateRepository;
        private uint[] m_UploadTimeout;
        // Defaults to "Object", one of the three values OutputType's ValidateSet allows.
        private string m_OutputType = "Object";
        private bool m_Force;
        // Created in BeginCommand and used in EndCommand, so EndCommand would fail on null if
        // BeginCommand had not run.
        private SecurityProtocolManager securityProtocolMgr;

        // Parameter(s)
        #region Parameter(s)
        [ParameterCustom(OverrideForce=false, ParameterArrayHandler=ParameterArrayHandler.Replicate), Parameter(ValueFromPipeline=true, ValueFromPipelineByPropertyName=true, Mandatory=true, Position=0, ValueFromRemainingArguments=false), ValidateNotNullOrEmpty, ValueExtensibilityType(ExtensibilityType.None)]
        public DRARORO.iLO.Response.Connection[] Connection { get { return m_Connection; } set { m_Connection = value; } }

        // Location can be bound by property name from piped objects, but a bare piped value is not
        // taken as Location.
        [Parameter(Mandatory = true, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateNotNullOrEmpty]
        public string[] Location { get { return m_Location; } set { m_Location = value; } }

        
        #region TPMEnabled
        [ParameterCustom(OverrideForce=false, ParameterArrayHandler=ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory=false, ValueFromPipeline=false, ValueFromPipelineByPropertyName=false, ValueFromRemainingArguments=false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter TPMEnabled { get { return m_TPMEnabled; } set { m_TPMEnabled = value; } }
        #endregion

        #region UpdateRepository
        [ParameterCustom(OverrideForce=false, ParameterArrayHandler=ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory=false, ValueFromPipeline=false, ValueFromPipelineByPropertyName=false, ValueFromRemainingArguments=false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter UpdateRepository { get { return m_UpdateRepository; } set { m_UpdateRepository = value; } }
        #endregion

        // On an array parameter, ValidateRange checks every element, so 120 and 1800 pass and 119
        // is rejected.
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateRange(120, 1800)]
        [ValidateNotNullOrEmpty]
        public uint[] UploadTimeout { get { return m_UploadTimeout; } set { m_UploadTimeout = value; } }

        #region OutputType
        // With IgnoreCase, "rawresponse" is accepted as well as "RawResponse".
        [ParameterCustom(OverrideForce=false, ParameterArrayHandler=ParameterArrayHandler.CmdletGlobal)]
        [Parameter(Mandatory=false, ValueFromPipeline=false, ValueFromPipelineByPropertyName=false, ValueFromRemainingArguments=false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        [ValidateSet(new string[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase=true)]
        [ValidateNotNullOrEmpty()]
        public string OutputType { get { return m_OutputType; } set { m_OutputType = value; } }
        #endregion

        #region Force
        [ParameterCustom(OverrideForce=false, ParameterArrayHandler=ParameterArrayHandler.CmdletGlobal)]
        [Parameter(Mandatory=false, ValueFromPipeline=false, ValueFromPipelineByPropertyName=false, ValueFromRemainingArguments=false)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public SwitchParameter Force { get { return m_Force; } set { m_Force = value; } }
        #endregion
        #endregion

        // Method(s)
        #region Method(s)
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The warning is added once, at the start, before any record is processed.
            Warning.Add(ResourceStringHandler.GetString("MSG_WARNING_UPDATE_PROGRESS"));
            //Fix TLS
            securityProtocolMgr = new SecurityProtocolManager();
            // Applies the security protocol for the whole run, and EndCommand reverses it.
            securityProtocolMgr.SetSecurityProctocol();
        }

        // The Item1 flag says whether the record goes on, and Item2 carries a ReturnStatus when it
        // does not; otherwise it is null.
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            // The method name tags the Begin and End log messages below.
            string strFunctionName = System.Reflection.MethodBase.GetCurrentMethod().Name;

            DRARORO.iLO.Response.Connection connection = cmdletRecord.Parameters[((object)DRARORO.iLO.Common.CmdletParameter.TargetSetIdentifier.Connection).ToString()] as DRARORO.iLO.Response.Connection;
            bool blnContinue = true;
            DRARORO.iLO.Response.ReturnStatus returnStatus = null;

            try
            {
                // The record's Location value is turned into a string before it is checked.
                string strLocation = cmdletRecord.Parameters[((object)DRARORO.iLO.Common.CmdletParameter.UpdateiLO.Location).ToString()].ToString();

                DRARORO.iLO.Common.ErrorHandler.LogMessage(connection.ConnectedVia, strFunctionName, "Begin", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");
                DRARORO.iLO.Common.ErrorHandler.LogMessage(connection.ConnectedVia, strFunctionName, "Validating file location value.", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");

                // A value that is not a well-formed absolute URI must name an existing local file;
                // an absolute URI is passed on without a file check.
                if (!Uri.IsWellFormedUriString(strLocation, UriKind.Absolute))
                {
                    // File.Exists is false for a directory or an unreadable path, so those also
                    // end in MSG_INVALID_LOCATION, which the catch below logs and rethrows.
                    if (!File.Exists(strLocation))
                    {
                        throw DRARORO.iLO.Common.ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_INVALID_LOCATION"));
                    }
                }
                

                // Connection types other than RIBCL and Redfish get no extra parameter and still
                // continue.
                switch (connection.ConnectionType)
                {
                    case DRARORO.iLO.Communication.CommunicationProtocolType.RIBCL:
                        // The comparison ignores case, so both "fw.BIN" and "fw.bin" take this
                        // branch.
                        if (Path.GetExtension(strLocation).Equals(".bin", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // A .bin file marks the record's Device as iLO.
                            cmdletRecord.Parameters.Add(((object)DRARORO.iLO.Common.CmdletParameter.UpdateiLO.Device).ToString(), ((object)DRARORO.iLO.Common.CmdletParameter.UpdateiLO.iLO).ToString());
                        }
                        else
                        {
                            // For a non-.bin file, iLO3 connections are rejected and later
                            // generations are treated as a server update.
                            if(connection.iLOGeneration.Equals(iLOGenerationNumber.iLO3))
                            {
                                blnContinue = false;
                                // The error detail maps the Location parameter name to the file's
                                // extension, e.g. "pkg.zip" gives ".zip", and a name with no
                                // extension gives an empty string.
                                Dictionary<string, string> errorDetail = new Dictionary<string, string>() { { ((object)DRARORO.iLO.Common.CmdletParameter.UpdateiLO.Location).ToString(), Path.GetExtension(strLocation) } };
                                StatusInfo statusInfo = new StatusInfo(StatusCategory.General, ResourceStringHandler.GetString("MSG_FEATURE_NOT_SUPPORTED"), errorDetail);
                                // The record is flagged as ERROR, in addition to the returned
                                // status.
                                cmdletRecord.CustomData[((object)CustomData.Status).ToString()] = StatusType.ERROR;
                                // This status, with the connection's IP and hostname, is what the
                                // caller receives in place of an update.
                                returnStatus = new ReturnStatus(connection.IP, connection.Hostname, statusInfo, StatusType.ERROR);
                            }
                            else
                            {
                                cmdletRecord.Parameters.Add(((object)DRARORO.iLO.Common.CmdletParameter.UpdateiLO.Device).ToString(), ((object)DRARORO.iLO.Common.CmdletParameter.UpdateiLO.Server).ToString());
                            }
                        }
                        break;
                    case DRARORO.iLO.Communication.CommunicationProtocolType.Redfish:
                        // Redfish connections get UpdateTarget set to true whatever the file
                        // extension.
                        cmdletRecord.Parameters.Add(((object)DRARORO.iLO.Common.CmdletParameter.UpdateiLO.UpdateTarget).ToString(), true);
                        break;
                }                
                
                DRARORO.iLO.Common.ErrorHandler.LogMessage(connection.ConnectedVia, strFunctionName, "End", DRARORO.Framework.Logging.Logger.Level.INFO, cmdletRecord, false, "");
            }
            catch (Exception exp)
            {
                // Log error
                string exceptionMsg = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, exp.Message, exp.InnerException, exp.StackTrace);
                // The error is logged with the message, inner exception and stack trace before it
                // is wrapped.
                DRARORO.iLO.Common.ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, DRARORO.Framework.Logging.Logger.Level.ERROR, cmdletRecord, false, exceptionMsg);

                // Throw error further
                throw DRARORO.iLO.Common.ErrorHandler.GetException(connection.ConnectedVia, exp.Message);
            }

            // On success this returns (true, null); the iLO3 case returns (false, the error
            // status).
            return new Tuple<bool, object>(blnContinue, returnStatus);
                                    
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the security protocol that BeginCommand changed.
            securityProtocolMgr.ResetSecurityProtocol();
        }
        #endregion
    }
}
