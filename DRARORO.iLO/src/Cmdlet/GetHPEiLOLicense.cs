/*
 * Reads the license installed on an iLO over a RIBCL connection and returns it as a LicenseInfo
 * object with the license key masked. The constructor builds one AutoMapper configuration per
 * cmdlet instance. BeginCommand switches the process security protocol before any record runs, and
 * EndCommand restores it afterwards, so EndCommand depends on BeginCommand having created the
 * manager. For each record, ProcessOutput takes that record's single Connection and, for RIBCL,
 * hands the raw XML reply to ConvertRIBCLResponse, which deserializes, maps and masks it and then
 * fills the shared properties.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using AutoMapper;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;

namespace DRARORO.iLO.Cmdlet
{
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new[] { "Connection" })]
    [Product(Company = "DRARORO", Device = "iLO")]
    [Cmdlet(VerbsCommon.Get, "HPEiLOLicense", ConfirmImpact = ConfirmImpact.None, RemotingCapability = RemotingCapability.None, SupportsPaging = false, SupportsShouldProcess = false, SupportsTransactions = false)]
    public class GetHPEiLOLicense : CmdletBase, IProcessRIBCL<LicenseInfo>
    {
        #region Private Fields

        // Backing store for Connection; it holds the whole array as bound from the command line or
        // pipeline, while ProcessOutput reads one Connection per record.
        private Response.Connection[] m_Connection;

        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [DRARORO.Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        public Response.Connection[] Connection
        {
            get
            {
                return this.m_Connection;
            }
            set
            {
                this.m_Connection = value;
            }
        }
        // Defaults to Object when the caller omits OutputType; the ValidateSet on the property
        // rejects anything outside the three listed values, compared case-insensitively.
        private string m_OutputType = "Object";

        [ValidateSet(new string[] { "Object", "RawRequest", "RawResponse" }, IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        [DRARORO.Framework.Core.ValueExtensibilityType(ExtensibilityType.None)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ParameterCustom(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        public string OutputType
        {
            get
            {
                return this.m_OutputType;
            }
            set
            {
                this.m_OutputType = value;
            }
        }

        // Built once in the constructor and reused, since ConvertRIBCLResponse creates a fresh
        // IMapper from it for every record.
        private readonly MapperConfiguration mapperConfigRIBCL;
        // Created in BeginCommand and reused by EndCommand to undo the change, so it is null until
        // BeginCommand has run.
        private SecurityProtocolManager securityProtocolMgr;

        #endregion Private Fields

        #region Constructor

        public GetHPEiLOLicense()
        {
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                // Each LicenseInfo member is flattened from the VALUE of a field under the
                // response's LICENSE element, and LICENSE_TYPE feeds the License property rather
                // than a like-named member.
                cfg.CreateMap<GET_ALL_LICENSES, LicenseInfo>()
                .ForMember(dest => dest.LicenseClass, opt => opt.MapFrom(src => src.LICENSE.LICENSE_CLASS.VALUE))
                .ForMember(dest => dest.LicenseInstallDate, opt => opt.MapFrom(src => src.LICENSE.LICENSE_INSTALL_DATE.VALUE))
                .ForMember(dest => dest.LicenseKey, opt => opt.MapFrom(src => src.LICENSE.LICENSE_KEY.VALUE))
                .ForMember(dest => dest.License, opt => opt.MapFrom(src => src.LICENSE.LICENSE_TYPE.VALUE));
                // With this AutoMapper setting, a null source collection maps to null instead of
                // an empty collection.
                cfg.AllowNullCollections = true;
            });
        }

        #endregion Constructor

        #region Cmdlet Life Cycle Methods

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override Object ProcessOutput(CmdletRecord cmdletRecord, Object output)
        {
            string cmdletName = System.Reflection.MethodBase.GetCurrentMethod().Name;
            // The record carries one Connection, not the whole array, so the cast yields the
            // connection this record targets; it is dereferenced right away, before the try block.
            Response.Connection connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;
            ErrorHandler.LogMessage(connection.ConnectedVia, cmdletName, "Begin", Logger.Level.INFO, cmdletRecord, false, string.Empty);

            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, cmdletName, "Begin", Logger.Level.INFO, cmdletRecord, false, string.Empty);
                Object response = null;
                // Only RIBCL is handled; any other connection type leaves response null, and that
                // null is returned as the record's output.
                switch (connection.ConnectionType)
                {
                    #region RIBCL

                    case CommunicationProtocolType.RIBCL:
                        {
                            ErrorHandler.LogMessage(connection.ConnectedVia, cmdletName, "Converting RIBCL response to its respective output object.", Logger.Level.INFO, cmdletRecord, true, string.Empty);
                            // output holds the raw RIBCL reply, so its string form is the XML text
                            // to deserialize.
                            response = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                            break;
                        }

                    #endregion RIBCL
                }

                ErrorHandler.LogMessage(connection.ConnectedVia, cmdletName, "End", Logger.Level.INFO, cmdletRecord, false, string.Empty);
                return response;
            }
            catch (Exception ex)
            {
                // Collects the message, inner exception and stack trace on separate lines for the
                // log, while the exception rethrown below carries only ex.Message.
                string errMsg = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, errMsg);
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        #region IProcessRIBCL<T1> Members

        public LicenseInfo ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // The XML must deserialize to GET_ALL_LICENSES; the mapping then pulls each field from
            // the nested LICENSE element.
            GET_ALL_LICENSES rawRIBCLResponseAsObject = XMLSerializer.Deserialize<GET_ALL_LICENSES>(rawRIBCLResponse);
            IMapper mapper = mapperConfigRIBCL.CreateMapper();
            LicenseInfo evalAllLicenses = mapper.Map<GET_ALL_LICENSES, LicenseInfo>(rawRIBCLResponseAsObject);

            // Masks every character except the last five and keeps dashes so the key's grouping
            // stays visible. For example, ABCDE-FGHIJ-KLMNO has length 17, so the loop covers
            // indices 0 to 11 and builds XXXXX-XXXXX-. The last five characters, KLMNO, are then
            // appended, giving XXXXX-XXXXX-KLMNO.
            if (!String.IsNullOrWhiteSpace(evalAllLicenses.LicenseKey))
            {
                string maskedLicenseKey = string.Empty;
                char[] char1 = evalAllLicenses.LicenseKey.ToCharArray();
                for (int i = 0; i < evalAllLicenses.LicenseKey.ToCharArray().Length - 5; i++)
                {
                    if (!char1[i].Equals('-'))
                    {
                        maskedLicenseKey += "X";
                    }
                    else
                    {
                        maskedLicenseKey += "-";
                    }
                }
                maskedLicenseKey += evalAllLicenses.LicenseKey.Substring(evalAllLicenses.LicenseKey.Length - 5);
                // The masked key replaces the original on the returned object, so the full key
                // does not reach the output.
                evalAllLicenses.LicenseKey = maskedLicenseKey;
            }
            // Common To both OutputTypes
            ProcessResponse.PopulateCommonProperty(cmdletRecord, evalAllLicenses);
            return evalAllLicenses;
        }

        #endregion IProcessRIBCL<T1> Members

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Restores the protocol set in BeginCommand once all records are processed.
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion Cmdlet Life Cycle Methods
    }
}
