/*
 * Defines a PowerShell cmdlet that turns each iLO connection's RIBCL UID status reply into a
 * UIDStatus object. BeginCommand creates a SecurityProtocolManager and sets the security protocol.
 * EndCommand resets it through the same field, so BeginCommand must have run first. For each
 * record, ProcessOutput reads the connection from the record's parameters and logs begin and end.
 * For RIBCL connections it passes the raw reply text to ConvertRIBCLResponse, which deserializes
 * the XML, maps it with AutoMapper and fills common properties. Failures are logged in full and
 * rethrown as the handler's exception.
 */
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Reflection;
using static DRARORO.iLO.Common.XMLSerializer;

namespace DRARORO.iLO.Cmdlet
{
    [Product(Company = "DRARORO", Device = "iLO")]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Cmdlet(VerbsCommon.Get, "HPEiLOUIDStatus", ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None,
        SupportsPaging = false, SupportsTransactions = false, SupportsShouldProcess = false)]
    public class GetHPEiLOUIDStatus : DRARORO.Framework.Core.CmdletBase, IProcessRIBCL<UIDStatus>
    {
        private Response.Connection[] m_Connection;
        private string m_OutputType = "Object";

        // Built once per cmdlet instance in the constructor; ConvertRIBCLResponse creates a fresh
        // mapper from it on every call.
        private readonly MapperConfiguration mapperConfigRIBCL;
        private SecurityProtocolManager securityProtocolMgr;

        public GetHPEiLOUIDStatus() : base()
        {
            // Maps GET_UID_STATUS onto UIDStatus by matching member names; AllowNullCollections
            // keeps a null collection null in the output instead of creating an empty one.
            mapperConfigRIBCL = new MapperConfiguration(cfg => {
                cfg.CreateMap<DRARORO.iLO.Communication.RIBCL.DataEntity.GET_UID_STATUS, DRARORO.iLO.Response.RIBCL.UIDStatus>();
                cfg.AllowNullCollections = true;
            });
        }

        // Mandatory, at position 0, and bound from the pipeline by value or by property name;
        // ValidateNotNullOrEmpty rejects a null or empty array.
        [Parameter(Mandatory = true,
                ValueFromPipeline = true,
                ValueFromRemainingArguments = false,
                Position = 0,
                ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Accepts only Object, RawRequest or RawResponse in any letter case, and falls back to
        // "Object" from m_OutputType when it is not given.
        [Parameter(Mandatory = false,
                ValueFromPipeline = false,
                ValueFromRemainingArguments = false,
                ValueFromPipelineByPropertyName = false)]
        [ValidateNotNullOrEmpty]
        [ValidateSet(
                    "Object",
                    "RawRequest",
                    "RawResponse",
                    IgnoreCase = true)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [ValueExtensibilityType(ExtensibilityType.None)]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // The manager is kept in a field so EndCommand can reset the protocol on the same
            // instance.
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            string currentMethodName = MethodBase.GetCurrentMethod().Name;
            // The connection is looked up under the enum member's name as a string key; the as
            // cast yields null if the stored value is not a Connection.
            Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;

            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "Begin", Logger.Level.INFO, cmdletRecord, false);

                object consolidatedOutput = null;

                // Only RIBCL is handled, so any other connection type leaves consolidatedOutput
                // null and the method returns null.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, $"Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true);
                        // The raw reply is taken as text through ToString, so it must be the RIBCL
                        // XML string for deserialization to work.
                        consolidatedOutput = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                }

                ErrorHandler.LogMessage(connection.ConnectedVia, currentMethodName, "End", Logger.Level.INFO, cmdletRecord, false);

                return consolidatedOutput;
            }
            catch (Exception e)
            {
                // Each label starts on a new line, for example a newline followed by
                // "ExceptionMessage:" and the message, then a newline followed by
                // "InnerException:".
                string exceptionDetail = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, e.Message, e.InnerException, e.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, exceptionDetail);

                // The caller receives a new exception built from the connection and the message
                // only; the inner exception and stack trace remain only in the log.
                throw ErrorHandler.GetException(connection.ConnectedVia, e.Message);
            }
        }

        public UIDStatus ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // Deserialize comes from the static import of XMLSerializer and parses the reply into
            // the RIBCL data entity.
            GET_UID_STATUS getUIDStatusResponse = Deserialize<GET_UID_STATUS>(rawRIBCLResponse);

            IMapper mapper = mapperConfigRIBCL.CreateMapper();
            UIDStatus cmdletOutput = mapper.Map<GET_UID_STATUS, UIDStatus>(getUIDStatusResponse);

            // Passes the record along with the mapped object so shared per-record properties are
            // set before it is returned.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, cmdletOutput);

            return cmdletOutput;
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Depends on the field created in BeginCommand; if that has not run, the field is
            // null.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
