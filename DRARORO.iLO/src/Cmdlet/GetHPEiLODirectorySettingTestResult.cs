/*
 * A PowerShell cmdlet that turns raw RIBCL directory test output from a connection into
 * DirectorySettingTestResult objects. BeginCommand applies the security protocol settings, and
 * EndCommand resets them through the same manager, so BeginCommand must run first. For each
 * record, ProcessOutput logs, switches on the connection type and hands RIBCL text to
 * ConvertRIBCLResponse. That method rewrites the XML so the serializer can read it, deserializes
 * it and maps it with the AutoMapper configuration built in the constructor.
 */
using AutoMapper;

using DRARORO.iLO.Common;

using DRARORO.iLO.Communication;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.RIBCL;
using DRARORO.Framework.Core;
using DRARORO.iLO.Communication.RIBCL.DataEntity;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Xml.Linq;



namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// This cmdlet gets the iLO directory setting test results.
    /// </summary>
    [System.Management.Automation.CmdletAttribute(VerbsCommon.Get, "HPEiLODirectorySettingTestResult", ConfirmImpact = ConfirmImpact.None,
       RemotingCapability = RemotingCapability.None)]
    [CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    [Product(Company= "DRARORO", Device = "iLO")]
    public class GetHPEiLODirectorySettingTestResult : CmdletBase, IProcessRIBCL<DirectorySettingTestResult>
    {
        // Each record later reads one connection from cmdletRecord.Parameters under the
        // "Connection" key, not from this array.
        Response.Connection[] m_Connection;

        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true, ValueFromRemainingArguments = false)]
        [ValidateNotNullOrEmpty]
        public Response.Connection[] Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }

        // Defaults to "Object". The ValidateSet restricts it to three values, ignoring case.
        string m_OutputType = "Object";

        [ValueExtensibilityType(ExtensibilityType.None)]
        [ParameterCustom(ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
        [Parameter(Mandatory = false, ValueFromPipeline = false, ValueFromPipelineByPropertyName = false, ValueFromRemainingArguments = false)]
        [ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true)]
        [ValidateNotNullOrEmpty]
        public string OutputType
        {
            get { return m_OutputType; }
            set { m_OutputType = value; }
        }

        // Used by ConvertRIBCLResponse: the root to search for, the attribute that keeps each
        // child's original tag name, and the single element name every child is renamed to.
        const string RootElementName = "GET_DIR_TEST_RESULTS";
        const string AttributeName = "TestNameValue";
        const string ElementName = "NAME";

        MapperConfiguration mapperConfigRIBCL = null;

        SecurityProtocolManager securityProtocolMgr = null;

        public GetHPEiLODirectorySettingTestResult()
        {
            // Built once per cmdlet instance. ConvertRIBCLResponse creates a mapper from it on
            // each call.
            mapperConfigRIBCL = new MapperConfiguration(cfg =>
            {
                // The list of NAME entries becomes DirectoryTestResult, and each entry is mapped
                // by the TestName map below.
                cfg.CreateMap<GET_DIR_TEST_RESULTS, DirectorySettingTestResult>()
                            .ForMember(dest => dest.DirectoryTestResult, opt => opt.MapFrom(src => src.NAME))
                            ;

                cfg.CreateMap<TestName, TestResult>()
                    .ForMember(dest => dest.Test, opt => opt.MapFrom(src => src.TestNameValue))
                    .ForMember(dest => dest.Status, opt => opt.MapFrom(src => src.STATUS.VALUE))
                    .ForMember(dest => dest.Description, opt => opt.MapFrom(src => src.DESCRIPTION.VALUE));

                // When the deserialized object has no NAME collection, the destination collection
                // is left null instead of becoming an empty list.
                cfg.AllowNullCollections = true;

            });
        }

        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Kept in a field so EndCommand can undo the change on the same manager.
            securityProtocolMgr = new Common.SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();
        }

        protected override object ProcessOutput(CmdletRecord cmdletRecord, object output)
        {
            var methodName = System.Reflection.MethodBase.GetCurrentMethod().Name;

            var connection = cmdletRecord.Parameters[CommonInputParameter.Connection.ToString()] as Response.Connection;

            object response = null;

            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName,
                                "Begin", DRARORO.Framework.Logging.Logger.Level.INFO,
                                cmdletRecord, false, string.Empty);

                // Only RIBCL is handled. Any other value, or null, skips the switch and returns
                // null.
                CommunicationProtocolType? protocol = connection.ConnectionType;

                switch (protocol)
                {
                    case CommunicationProtocolType.RIBCL:

                        ErrorHandler.LogMessage(connection.ConnectedVia, methodName,
                                        "Converting RIBCL response to its respective output object.", DRARORO.Framework.Logging.Logger.Level.INFO,
                                        cmdletRecord, true, string.Empty);

                        response = ConvertRIBCLResponse(cmdletRecord, output.ToString());
                        break;
                }





                ErrorHandler.LogMessage(connection.ConnectedVia, methodName,
                        "End", DRARORO.Framework.Logging.Logger.Level.INFO,
                        cmdletRecord, false, string.Empty);

                return response;
            }
            catch (Exception e)
            {


                // Packs the message, inner exception and stack trace into one log entry before the
                // exception is replaced.
                var exceptionDetails = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine
                    , e.Message
                    , e.InnerException
                    , e.StackTrace);

                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, DRARORO.Framework.Logging.Logger.Level.ERROR,
                              cmdletRecord, false, exceptionDetails);

                // The caller gets a new exception built from the message only; the full details
                // exist only in the log.
                throw ErrorHandler.GetException(connection.ConnectedVia, e.Message);
            }

        }

        public DirectorySettingTestResult ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse)
        {
            // Throws on malformed XML, which lands in the caller's catch block.
            var doc = XDocument.Parse(rawRIBCLResponse);
            
            //changing xml elements for adaptivity with XMLSerializer
            var result = doc.Descendants(RootElementName);

            // Only direct children of each matching root are rewritten. For example, a child <A>
            // becomes <NAME TestNameValue="A">, so tests with different tags deserialize into one
            // NAME list while each keeps its tag as TestNameValue.
            foreach (var item in result.Elements())
            {
                item.Add(new XAttribute(AttributeName, item.Name.LocalName));
                item.Name = ElementName;
            }
            // The edited tree is turned back into text because the deserializer takes a string.
            rawRIBCLResponse = doc.ToString();

            var response = XMLSerializer.Deserialize<GET_DIR_TEST_RESULTS>(rawRIBCLResponse);

            //mapped the directory test result object
            var mapper = mapperConfigRIBCL.CreateMapper();
            // TestNameValue fills Test, and the VALUE of STATUS and DESCRIPTION fill Status and
            // Description.
            var mappedResponse = mapper.Map<GET_DIR_TEST_RESULTS, DirectorySettingTestResult>(response);

            // Copies record-level data onto the result before it is returned to ProcessOutput.
            ProcessResponse.PopulateCommonProperty(cmdletRecord, mappedResponse);
            
            return mappedResponse;
        }

        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            // Throws if BeginCommand did not run, because the manager is still null.
            securityProtocolMgr.ResetSecurityProtocol();
        }
    }
}
