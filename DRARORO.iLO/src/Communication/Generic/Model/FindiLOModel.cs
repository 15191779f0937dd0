/*
 * Finds and identifies a management processor at a single target. ValidateRecord reads the target
 * and timeout from the cmdlet record, fetches the target's XML data and checks its product name.
 * BuildCommand resolves the target between IP address and host name. ProcessResponse turns the
 * stored XML into a full or partial output object. The methods pass data through fields rather
 * than arguments, so they must run in that order on the same instance: ProcessResponse reads the
 * document ValidateRecord saved and the IP and host name that BuildCommand settled. SendCommand
 * only returns null, since the data was already fetched during validation.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Net;
using DRARORO.Framework.Communication;
using DRARORO.Framework.Core;
using System.Xml;
using DRARORO.iLO.Response;
using DRARORO.iLO.Common;
using AutoMapper;

namespace DRARORO.iLO.Communication.Generic.Model
{
    class FindiLOModel : ICommunicationModel
    {
        /// <summary>
        /// Starts as an empty record, so logging calls have a record to pass even before
        /// ValidateRecord replaces it with the caller's.
        /// </summary>
        CmdletRecord m_CmdletRecord = new CmdletRecord();
        /// <summary>
        /// Set by ValidateRecord and read by ProcessResponse. If the fetch failed before
        /// assignment, the field stays null, ProcessResponse catches the resulting exception and it
        /// returns null.
        /// </summary>
        XmlDocument m_ServerXMLDoc;

        /// <summary>
        /// Holds the target text from the Range parameter, possibly with a port. When the target is
        /// a name, BuildCommand replaces it with the resolved address.
        /// </summary>
        string m_IP = string.Empty;
        /// <summary>
        /// Filled only by BuildCommand: the reverse-resolved name for an address target, or the
        /// original text for a name target.
        /// </summary>
        string m_Hostname = string.Empty;
        int m_Timeout;

        IMapper mapper;
        private readonly MapperConfiguration mapperConfig;

        public FindiLOModel()
        {
            // AutoMapper needs a map for each type pair it meets in the mapped object graph, so
            // each data-entity class gets its own map to its response counterpart.
            mapperConfig = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<DataEntity.iLOInfo, DRARORO.iLO.Response.iLOInfo>();
                cfg.CreateMap<DataEntity.HSI, DRARORO.iLO.Response.HSI>();
                cfg.CreateMap<DataEntity.HSI_NIC, DRARORO.iLO.Response.HSI_NIC>();
                cfg.CreateMap<DataEntity.HSI_Virtual, DRARORO.iLO.Response.HSI_Virtual>();
                cfg.CreateMap<DataEntity.HSI_VirtualVID, DRARORO.iLO.Response.HSI_VirtualVID>();
                cfg.CreateMap<DataEntity.MP, DRARORO.iLO.Response.MP>().ForMember(dest => dest.FWRI, opt => opt.MapFrom(src => src.FWRI.ToDouble()));
                cfg.CreateMap<DataEntity.RIMPBladeSystem, DRARORO.iLO.Response.RIMPBladeSystem>();
                cfg.CreateMap<DataEntity.RIMPBladeSystemManager, DRARORO.iLO.Response.RIMPBladeSystemManager>();
                cfg.CreateMap<DataEntity.RIMPHealth, DRARORO.iLO.Response.RIMPHealth>();
                cfg.CreateMap<DataEntity.RIMPSpatial, DRARORO.iLO.Response.RIMPSpatial>();
                cfg.CreateMap<DataEntity.FindiLOPartial, DRARORO.iLO.Response.FindiLOPartial>();
            });
        }
        /// <summary>
        /// Validating record
        /// </summary>
        public Tuple<bool, object> ValidateRecord(CmdletRecord cmdletRecord)
        {
            // Stays false unless a product name is read and matches. The tuple's first item
            // carries this result back to the caller.
            bool blindPingStatus = false;
            // Saved for the later steps, which log against this record and read its parameters.
            m_CmdletRecord = cmdletRecord;
            string currentMethodName = MethodBase.GetCurrentMethod().Name;
            // Read before the try, so a failure in this lookup propagates to the caller instead of
            // being logged here.
            m_IP = cmdletRecord.Parameters[CmdletParameter.FindiLO.Range.ToString()].ToString();
            try
            {
                ErrorHandler.LogMessage(m_IP, currentMethodName, "Begin", Framework.Logging.Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
                m_Timeout = cmdletRecord.Parameters[CmdletParameter.FindiLO.Timeout.ToString()].ToString().ToInt32();

                //Get HSI data
                string ilopowerURL = Utility.FormatURL(m_IP, string.Empty, "https://{0}/xmldata?item=All", true);
                ErrorHandler.LogMessage(m_IP, currentMethodName, "Getting iLO information.", Framework.Logging.Logger.Level.INFO, m_CmdletRecord, true, string.Empty);
                ErrorHandler.LogMessage(m_IP, currentMethodName, string.Format("URL:{0}", ilopowerURL), Framework.Logging.Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
                // Any exception thrown while fetching or parsing jumps to the catch, which reports
                // the target as not responding.
                m_ServerXMLDoc = Utility.GetiLOXmlData(ilopowerURL, m_Timeout);
                // If the document has no /RIMP/MP/PN node, SelectSingleNode returns null and the
                // InnerText access throws. That case is then handled like no response.
                string productName = m_ServerXMLDoc.SelectSingleNode("/RIMP/MP/PN").InnerText;
                ErrorHandler.LogMessage(m_IP, currentMethodName, string.Format("Product name: {0}", productName), Framework.Logging.Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
                // True when the product name contains any entry of
                // iLOConstant.IntegratedLightsOut, so extra text around a listed string still
                // matches. A non-matching device returns false but does not stop further
                // processing, unlike the exception path.
                blindPingStatus = iLOConstant.IntegratedLightsOut.Any(productName.Contains) ? true : false;
                if (blindPingStatus)
                    ErrorHandler.LogMessage(m_IP, currentMethodName, "Target reachable.", Framework.Logging.Logger.Level.INFO, m_CmdletRecord, true, string.Empty);
                else
                    ErrorHandler.LogMessage(m_IP, currentMethodName, "The given target is not an iLO.", Framework.Logging.Logger.Level.INFO, m_CmdletRecord, true, string.Empty);
            }
            catch (Exception ex)
            {
                blindPingStatus = false;
                ErrorHandler.LogMessage(m_IP, currentMethodName, "No response from the target.", Framework.Logging.Logger.Level.INFO, m_CmdletRecord, true, string.Empty);
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(m_IP, string.Empty, string.Empty, Framework.Logging.Logger.Level.ERROR, m_CmdletRecord, false, exceptionMessage);
                // Tells the caller to stop the remaining steps of this model for the record; only
                // the exception path sets this.
                m_CmdletRecord.ContinueCommunicationModelProcessing = false;
            }
            ErrorHandler.LogMessage(m_IP, currentMethodName, "End", Framework.Logging.Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            // The second tuple item is always null here.
            return new Tuple<bool, object>(blindPingStatus, null);
        }
        /// <summary>
        /// Resolve Hostname
        /// </summary>
        public object BuildCommand(CmdletRecord cmdletRecord)
        {
            string CurrentMethodname = MethodBase.GetCurrentMethod().Name;
            try
            {
                ErrorHandler.LogMessage(m_IP, CurrentMethodname, "Begin", Framework.Logging.Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
                ErrorHandler.LogMessage(m_IP, CurrentMethodname, "Resolving target to respective IP/Hostname.", Framework.Logging.Logger.Level.INFO, m_CmdletRecord, true, string.Empty);
                // Splits an optional port off the target, so DNS sees a bare host and the port can
                // be reattached to the result.
                var IPandPort = Utility.SplitIPAndPortNumber(m_IP);
                string port = IPandPort.Item2;
                string target = IPandPort.Item1;
                // An address literal is resolved in reverse to a name; any other text is treated
                // as a host name and resolved forward to an address.
                if (Utility.IsIPv4(target) || Utility.IsIPv6(target))
                {
                    string fqdn = Dns.GetHostEntry(target).HostName;
                    // With port 8443 the host name becomes the resolved name followed by ":8443";
                    // with no port it is the name alone.
                    m_Hostname = string.IsNullOrEmpty(port) ? fqdn : string.Format("{0}:{1}", fqdn, port);
                }
                else
                {
                    // The original text, port included, becomes the host name. m_IP is cleared
                    // before the lookup, so if the lookup throws, the warning in the catch names
                    // the host name instead of the unresolved text.
                    m_Hostname = string.Copy(m_IP);
                    m_IP = string.Empty;
                    IPAddress[] ipAddress = Dns.GetHostAddresses(target);
                    // Only the first returned address is kept. With zero addresses m_IP stays
                    // empty and no warning is added.
                    if (ipAddress.Length > 0)
                        m_IP = string.IsNullOrEmpty(port) ? ipAddress[0].ToString() : string.Format("{0}:{1}", ipAddress[0].ToString(), port);
                }
            }
            catch (Exception ex)
            {
                // A resolution failure is only recorded as a warning; the method still ends
                // normally, and later steps use whichever of IP or host name is known.
                cmdletRecord.Warning.Add(string.Format(ResourceStringHandler.GetString("MSG_WARNING_HOSTNAME_NOT_RESOLVED"), string.IsNullOrEmpty(m_IP) ? m_Hostname : m_IP));
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(m_IP, string.Empty, string.Empty, Framework.Logging.Logger.Level.ERROR, m_CmdletRecord, false, exceptionMessage);
            }
            ErrorHandler.LogMessage(m_IP, CurrentMethodname, "End", Framework.Logging.Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            // Always null; the resolved values reach ProcessResponse through the fields.
            return null;
        }

        public object SendCommand(object command)
        {
            return null;
        }
        /// <summary>
        /// Process Response
        /// </summary>
        /// <param name="response">Response</param>
        public object ProcessResponse(object response)
        {
            // The response argument is ignored; output is built only from the document stored by
            // ValidateRecord.
            String currentMethodname = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(m_IP, currentMethodname, "Begin", Framework.Logging.Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            object output = null;
            try
            {
                ErrorHandler.LogMessage(m_IP, currentMethodname, "Processing xml response.", Framework.Logging.Logger.Level.INFO, m_CmdletRecord, true, string.Empty);
                string responseXML = m_ServerXMLDoc.OuterXml;

                //Deserialise response to library object
                ErrorHandler.LogMessage(m_IP, currentMethodname, "Deserialising xml response to respective output object.", Framework.Logging.Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
                // Deserialises the whole XML document into the data-entity tree that both the
                // mapper and the partial branch read.
                var iLOInfo = XMLSerializer.Deserialize<Communication.Generic.DataEntity.iLOInfo>(responseXML);

                #region Payload Type

                // Map response to ourput object
                mapper = mapperConfig.CreateMapper();
                // Mapping runs before the Full check, so a mapping failure also blocks the partial
                // output and leaves output null.
                var payload = mapper.Map<Communication.Generic.DataEntity.iLOInfo, DRARORO.iLO.Response.iLOInfo>(iLOInfo);
                payload.IP = m_IP;
                payload.Hostname = m_Hostname;
                // Convert.ToBoolean accepts only "True" or "False" in any letter case. Any other
                // value throws, and the catch leaves output null.
                if (Convert.ToBoolean(m_CmdletRecord.Parameters[CmdletParameter.FindiLO.Full.ToString()].ToString()))
                {
                    output = payload;
                }
                else
                {
                    // Copies five fields straight from the deserialised entity and adds the
                    // resolved IP and host name. If the ManagementProcessor or
                    // HostSystemInformation element is absent, this throws and output stays null.
                    output = new FindiLOPartial
                    {
                        PN = iLOInfo.ManagementProcessor.PN,
                        SerialNumber = iLOInfo.HostSystemInformation.SerialNumber,
                        FWRI = iLOInfo.ManagementProcessor.FWRI.ToDouble(),
                        cUUID = iLOInfo.HostSystemInformation.cUUID,
                        SPN = iLOInfo.HostSystemInformation.SPN,
                        IP = m_IP,
                        Hostname = m_Hostname
                    };
                }

                #endregion
            }
            catch (Exception ex)
            {
                ErrorHandler.LogMessage(m_IP, currentMethodname, "Failed to Process the XML Response", Framework.Logging.Logger.Level.INFO, m_CmdletRecord, true, string.Empty);
                string exceptionMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(m_IP, string.Empty, string.Empty, Framework.Logging.Logger.Level.ERROR, m_CmdletRecord, false, exceptionMessage);
            }
            ErrorHandler.LogMessage(m_IP, currentMethodname, "End", Framework.Logging.Logger.Level.INFO, m_CmdletRecord, false, string.Empty);
            // Null when any step above failed; otherwise the full mapped object or the partial
            // one.
            return output;
        }
    }
}
