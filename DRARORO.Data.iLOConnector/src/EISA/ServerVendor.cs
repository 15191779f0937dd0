/*
 * Identifies a remote server's model and its management processor firmware over HTTPS. GetiLOInfo
 * first calls GetServerInfo, which posts a RIBCL host-data query, takes the base64 SMBIOS record
 * of TYPE 195, decodes its strings into an EISA ID and looks that ID up in the embedded
 * EISA_Mapper.xml resource for model, ROM version and generation. The generation then picks the
 * firmware query: RIBCL GET_FW_VERSION for GEN8 and GEN9, a Redfish GET through RISConnector for
 * GEN10. Every RIBCL call goes through ExecuteRIBCLCommand, which sets and afterwards restores the
 * process-wide ServicePointManager.SecurityProtocol, and responses are flattened under a synthetic
 * <Root> element before XML parsing.
 */
using DRARORO.Data.iLOConnector.Common;
using DRARORO.Data.iLOConnector.HTTP;
using DRARORO.Data.iLOConnector.RIS;
using DRARORO.Data.iLOConnector.RIS.DataEntity;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace DRARORO.Data.iLOConnector.EISA
{
    public class ServerVendor
    {
        /// <summary>
        /// Built from the constructor's ILog and flag; LogHelper keeps both in static fields, so
        /// the most recently constructed ServerVendor decides logging for all instances.
        /// </summary>
        internal LogHelper LogHelper;
        public ServerVendor(ILog log, bool enableLogging)
        {
            LogHelper = new LogHelper(log, enableLogging);
        }

        /// <summary>
        /// Gets the server details.
        /// </summary>
        /// <param name="inputIP">The input IP.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="timeout">Timeout value in seconds.</param>
        /// <param name="certFlag">if set to <c>true</c> disables certificate verification.</param>
        /// <returns>Return ServerInfo data.</returns>
        public ServerInfo GetServerInfo(string inputIP, string username, string password, int timeout, bool certFlag)
        {
            // The {0} and {1} placeholders receive the XML-escaped username and password inside
            // ExecuteRIBCLCommand; the doubled quotes are verbatim-string escapes.
            string sResult = ExecuteRIBCLCommand(@"<RIBCL version=""2.30""> 
			<LOGIN USER_LOGIN = ""{0}"" PASSWORD = ""{1}""> 
			<SERVER_INFO MODE = ""READ""> <GET_HOST_DATA/>
			</SERVER_INFO>
			</LOGIN>
			</RIBCL>", inputIP, username, password, timeout, certFlag);

            // Strips the XML declaration and closing RIBCL tags everywhere in the text so the
            // remaining fragments can be wrapped under one root element below.
            sResult = sResult.Replace("<?xml version=\"1.0\"?>", string.Empty).Replace("</RIBCL>", string.Empty);
            sResult = Regex.Replace(sResult, "<RIBCL VERSION=\"\\d.\\d{2}\">", string.Empty); //This line removes the RIBCL version information which can take multiple formats
            // Collapses each whitespace run to one space, which the exact-string match on the next
            // line depends on.
            sResult = Regex.Replace(sResult, @"\s+", " ");
            // Only the self-closing, single-quoted 'No error' response form is removed; any other
            // RESPONSE element stays in the text.
            sResult = Regex.Replace(sResult, "<RESPONSE STATUS=\"0x0000\" MESSAGE='No error' />", string.Empty);
            // Checked case-insensitively on the raw text before parsing, so a rejected login
            // surfaces as this exception rather than as an empty ServerInfo.
            if (sResult.ToLower().Contains("login failed."))
            {
                throw new System.Exception("Login failed.Invalid Username or Password.");
            }

            // Wrapping in <Root> gives the leftover sibling elements one document element; an
            // empty response becomes <Root></Root>, which loads and then yields no host data.
            TextReader tr = new StringReader(string.Format("<Root>{0}</Root>", sResult));
            XDocument xDoc = XDocument.Load(tr);
            string b64DataString = string.Empty;
            try
            {
                // A missing GET_HOST_DATA element, no TYPE 195 record (SingleOrDefault returns
                // null) or more than one such record all throw here and are swallowed below,
                // leaving the string empty.
                b64DataString = xDoc.Root.Element("GET_HOST_DATA").Elements("SMBIOS_RECORD").Where(X => X.Attribute("TYPE").Value.Equals("195")).SingleOrDefault().Attribute("B64_DATA").Value;
            }
            catch
            {
                //do nothing
            }

            // Every path that finds no record, decodes no ID or finds no mapping returns empty
            // EISA_ID and None generation, which GetiLOInfo treats as an unidentified server;
            // ServerModel stays null on those paths.
            if (!string.IsNullOrEmpty(b64DataString))
            {
                // Convert.FromBase64String inside DecodeSMBIOSRecord throws FormatException for
                // malformed base64, and nothing here catches it.
                string EISA_ID = DecodeSMBIOSRecord(b64DataString);
                if (!string.IsNullOrEmpty(EISA_ID))
                {
                    Assembly a = Assembly.GetExecutingAssembly();
                    // GetManifestResourceStream returns null when no embedded resource has exactly
                    // this name.
                    Stream stream = a.GetManifestResourceStream("DRARORO.Data.iLOConnector.EISA.EISA_Mapper.xml");
                    XDocument xdoc = XDocument.Load(stream);
                    // IDs are compared case-insensitively; SingleOrDefault throws
                    // InvalidOperationException if the table lists the same ID twice.
                    var eisaData = xdoc.Root.Elements("EISA_Data").Where(x => x.Attribute("ID").Value.Equals(EISA_ID, StringComparison.OrdinalIgnoreCase)).SingleOrDefault();
                    if (eisaData != null)
                    {
                        var svrGenration = ServerGenerationNumber.None;
                        // The switch is case-sensitive, so any other text, including 'GEN9', maps
                        // to None, which later skips the firmware query.
                        switch (eisaData.Attribute("ServerGeneration").Value)
                        {
                            case "Gen8":
                                svrGenration = ServerGenerationNumber.GEN8;
                                break;
                            case "Gen9":
                                svrGenration = ServerGenerationNumber.GEN9;
                                break;
                            case "Gen10":
                                svrGenration = ServerGenerationNumber.GEN10;
                                break;
                            default:
                                svrGenration = ServerGenerationNumber.None;
                                break;
                        }
                        // Each mapping entry must carry ROM_Version and ServerModel attributes; a
                        // missing one makes .Value throw NullReferenceException.
                        return new ServerInfo()
                        {
                            EISA_ID = eisaData.Attribute("ID").Value,
                            ROM_Version = eisaData.Attribute("ROM_Version").Value,
                            ServerGeneration = svrGenration,
                            ServerModel = eisaData.Attribute("ServerModel").Value
                        };
                    }
                    else
                    {
                        return new ServerInfo()
                        {
                            EISA_ID = "",
                            ROM_Version = "",
                            ServerGeneration = ServerGenerationNumber.None,
                        };
                    }
                }
                else { return new ServerInfo() { EISA_ID = "", ROM_Version = "", ServerGeneration = ServerGenerationNumber.None }; }
            }
            else { return new ServerInfo() { EISA_ID = "", ROM_Version = "", ServerGeneration = ServerGenerationNumber.None }; }
        }

        /// <summary>
        /// Decodes the SMBIOS record retreived from INFORMED FLASH DEVICE.
        /// </summary>
        /// <param name="inputData">The input data.</param>
        /// <returns>Return EISA ID of the server.</returns>
        private string DecodeSMBIOSRecord(string inputData)
        {
            var dataAsBytes = Convert.FromBase64String(inputData);
            // Byte 1 is read as the offset where the string area starts; each string there ends
            // with a NUL byte and the area ends with an extra NUL.
            var LenFirstString = dataAsBytes[0x01];
            var stIdx = (int)LenFirstString;
            var currIdx = stIdx;
            var result = string.Empty;
            // Example: if byte 1 is 6 and bytes from index 6 are 'A','B',0,'C',0,0, the first pass
            // copies 'AB', the second copies 'C', and the check then sees the final 0, so the
            // result is 'ABC'.
            do
            {
                // The loop has an empty body; the increment alone moves currIdx to the next NUL.
                for (; dataAsBytes[currIdx] != (byte)0x00; currIdx++) ;

                result += Encoding.ASCII.GetString(dataAsBytes, stIdx, currIdx - stIdx);

                // Steps past the NUL so both indexes point at the start of the next string.
                stIdx = currIdx = ++currIdx;
            }
            while (dataAsBytes[currIdx] != (byte)0x00);
            // Strings are joined with no separator, so the returned ID is all strings of the
            // record run together.
            return result;
        }

        /// <summary>
        /// Executes the RIBCL command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="inputIP">The input IP.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="timeout">Timeout value in seconds.</param>
        /// <param name="certFlag">if set to <c>true</c> disables certificate verification.</param>
        /// <returns></returns>
        private string ExecuteRIBCLCommand(string command, string inputIP, string username, string password, int timeout, bool certFlag)
        {
            string sResult = string.Empty;
            // SecurityElement.Escape turns characters such as < & and quotes into entities so the
            // credentials stay well-formed inside the attributes; the command must use only the
            // {0} and {1} placeholders, as any other single brace makes string.Format throw
            // FormatException.
            string sXML = string.Format(command, SecurityElement.Escape(username), SecurityElement.Escape(password));
            bool flag = false;
            // ServicePointManager.SecurityProtocol is process-wide, so this value applies to every
            // HTTPS connection opened while the call runs.
            SecurityProtocolType securityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            SecurityProtocolType currentSecurityProtocol = ServicePointManager.SecurityProtocol;
            // flag records whether this call replaced the setting, so only that case is undone
            // later.
            if (ServicePointManager.SecurityProtocol != securityProtocol)
            {
                flag = true;
                ServicePointManager.SecurityProtocol = securityProtocol;
            }

            try
            {
                // A literal IPv6 address must be bracketed inside a URL; host names and anything
                // IPAddress.Parse rejects throw, are caught, and are used unchanged.
                var ip = IPAddress.Parse(inputIP);
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6 && !inputIP.Contains("[") && !inputIP.Contains("]"))
                {
                    inputIP = string.Format("[{0}]", inputIP);
                }
            }
            catch { }

            // The RIBCL endpoint is always /ribcl over HTTPS, on the default port unless inputIP
            // carries its own.
            string URLRequest = string.Format("https://{0}/ribcl", inputIP);
            HttpWebRequest httpWReq = (HttpWebRequest)WebRequest.Create(URLRequest);
            if (certFlag)
            {
                // With certFlag true this callback accepts every server certificate for this
                // request only.
                httpWReq.ServerCertificateValidationCallback = (s, certificate, chain, sslPolicyErrors) => true;
            }
            // Seconds to milliseconds: 30 becomes 30000; a value too large for Int32 makes
            // Convert.ToInt32 throw OverflowException.
            httpWReq.Timeout = Convert.ToInt32(TimeSpan.FromSeconds(Convert.ToInt32(timeout)).TotalMilliseconds);
            httpWReq.Method = HttpMethodType.POST.ToString();
            httpWReq.ContentType = "text/xml; encoding='utf-8'";
            // ContentLength is set from the ASCII bytes before the request stream is opened, since
            // HttpWebRequest rejects changes to it afterwards.
            byte[] sData = Encoding.ASCII.GetBytes(sXML);
            httpWReq.ContentLength = sData.Length;
            Stream rStram = httpWReq.GetRequestStream();
            rStram.Write(sData, 0, sData.Length);
            rStram.Close();
            // GetResponse throws WebException for error statuses and timeouts, so those never
            // reach the status check below.
            HttpWebResponse httpWRes = (HttpWebResponse)httpWReq.GetResponse();
            try
            {
                // A success status other than 200 leaves sResult empty, which callers then parse
                // as a response with no data.
                if (httpWRes.StatusCode == HttpStatusCode.OK)
                {

                    using (Stream retStream = httpWRes.GetResponseStream())
                    {
                        sResult = new StreamReader(retStream).ReadToEnd();
                    }
                }
            }
            finally
            {
                if (httpWRes != null)
                    ((IDisposable)httpWRes).Dispose();
            }
            // Restores the value captured before the call, and only when this call replaced it.
            if (currentSecurityProtocol != securityProtocol)
            {
                if (flag)
                {
                    ServicePointManager.SecurityProtocol = currentSecurityProtocol;
                }
            }

            return sResult;
        }

        /// <summary>
        /// Gets the iLO version and Generation.
        /// </summary>
        /// <param name="inputIP">The input IP.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="timeout">Timeout value in seconds.</param>
        /// <param name="certFlag">if set to <c>true</c> disables certificate verification.</param>
        /// <returns>Return iLOInfo data.</returns>
        public iLOInfo GetiLOInfo(string inputIP, string username, string password, int timeout, bool certFlag)
        {
            // Log messages below appear only if the enableLogging flag given to the last
            // constructed ServerVendor was true.
            var methodName = MethodBase.GetCurrentMethod().Name;
            LogHelper.LogMessage(methodName, "Begin", LogLevel.INFO, inputIP);
            LogHelper.LogMessage(methodName, "Getting server details.", LogLevel.INFO, inputIP);
            ServerInfo svrInfo;
            try
            {
                // Exceptions from GetServerInfo, such as a failed login, leave this method without
                // the 'End' log entry.
                svrInfo = GetServerInfo(inputIP, username, password, timeout, certFlag);
                ServerGenerationNumber svGeneration = svrInfo.ServerGeneration;
                double iLOFirmwareVersion = 0;
                string iLOGen = string.Empty;

                // An empty EISA_ID means the server could not be identified, which skips every
                // firmware query.
                if (!string.IsNullOrEmpty(svrInfo.EISA_ID))
                {
                    LogHelper.LogMessage(methodName, String.Format("Server Generation is {0}", svGeneration), LogLevel.INFO, inputIP);
                    LogHelper.LogMessage(methodName, "Getting iLO firmware version and iLO Generation details.", LogLevel.INFO, inputIP);
                    // Only GEN8, GEN9 and GEN10 are queried; None falls through, leaving version 0
                    // and an empty generation string in the result.
                    switch (svGeneration)
                    {
                        case ServerGenerationNumber.GEN8:
                        case ServerGenerationNumber.GEN9:
                            #region GetFWVersion
                            // Takes the same escaping and transport path as the host-data query,
                            // asking for the firmware version instead.
                            string sResult1 = ExecuteRIBCLCommand(@"<RIBCL VERSION = ""2.30"" >
			<LOGIN USER_LOGIN = ""{0}"" PASSWORD = ""{1}""> 
			<RIB_INFO MODE = ""read"" >
			<GET_FW_VERSION />
			</RIB_INFO >
			</LOGIN >
			</RIBCL >", inputIP, username, password, timeout, certFlag);
                            var res = ProcessRIBCLResponse(sResult1);

                            /* Remove all "No error" message RIBCL responses */
                            res.Descendants("RIBCL").Where(x => (string)x.Attribute("STATUS") == "0x0000" && (string)x.Attribute("MESSAGE") == "No error").Remove();

                            // Any RESPONSE element still present is treated as an error; its
                            // MESSAGE texts are joined one per line into the exception.
                            if (res.Descendants("RESPONSE").Any())
                            {
                                /* RIBCL responses have occurred */
                                var respMessages = string.Join(Environment.NewLine, res.Descendants("RESPONSE").Select(s => s.Attribute("MESSAGE").Value).ToList());

                                throw new Exception(
                                    string.Format("Unable to retrieve iLO Firmware information via RIBCL.\n{0}",
                                        respMessages));
                            }

                            iLOFirmwareVersion = Convert.ToDouble(res.Root.Element("GET_FW_VERSION").Attributes().Where(x => x.Name.LocalName.Equals("FIRMWARE_VERSION")).Select(x => x.Value).FirstOrDefault(), new CultureInfo("en-US"));
                            // MANAGEMENT_PROCESSOR becomes the iLO generation text, or null when
                            // that attribute is absent.
                            iLOGen = res.Root.Element("GET_FW_VERSION").Attributes().Where(x => x.Name.LocalName.Equals("MANAGEMENT_PROCESSOR")).Select(x => x.Value).FirstOrDefault();

                            #endregion
                            break;
                        case ServerGenerationNumber.GEN10:
                            #region GetFWVersion
                            // Queries the Redfish root with $select for just the two fields
                            // ManagerInfo maps, sent as a relative GET by GetRISResponse.
                            var RisRes = GetRISResponse(inputIP, username, password, timeout, certFlag,
                                                        String.Concat("redfish/v1/", "?$select=Oem.Draroro.Manager[0].ManagerFirmwareVersion,Oem.Draroro.Manager[0].ManagerType"));


                            // ManagerInfo's JsonProperty names are the dotted paths themselves, so
                            // a property is filled only when the JSON holds a key with exactly
                            // that text.
                            var managerInfo = JsonConvert.DeserializeObject<ManagerInfo>(RisRes.ResponseData.ToString());

                            // NumberStyles.Float with en-US accepts forms like '1.40' or '1.4e0';
                            // a null or unparsable version throws, and ManagerType is copied only
                            // on success.
                            if (!double.TryParse(managerInfo.ManagerFirmwareVersion, NumberStyles.Float, new CultureInfo("en-US"), out iLOFirmwareVersion))
                            {
                                throw new Exception("Unable to retrieve iLO Firmware information via Redfish.");

                            }
                            else
                            {
                                iLOGen = managerInfo.ManagerType;
                            }

                            #endregion
                            break;
                    }
                    LogHelper.LogMessage(methodName, "End", LogLevel.INFO, inputIP);
                    // Identification fields are copied from svrInfo, and iLOFirmwareVersion is set
                    // even when no query ran.
                    return new iLOInfo()
                    {
                        EISA_ID = svrInfo.EISA_ID,
                        ROM_Version = svrInfo.ROM_Version,
                        ServerGeneration = svrInfo.ServerGeneration,
                        ServerModel = svrInfo.ServerModel,
                        iLOFirmwareVersion = iLOFirmwareVersion,
                        iLOGeneration = iLOGen
                    };

                }
                else
                {
                    LogHelper.LogMessage(methodName, "End", LogLevel.INFO, inputIP);

                    // An unidentified server still gets both iLO fields, set to 0 and an empty
                    // string.
                    return new iLOInfo()
                    {
                        EISA_ID = "",
                        ROM_Version = "",
                        ServerGeneration = ServerGenerationNumber.None,
                        ServerModel = "",
                        iLOFirmwareVersion = iLOFirmwareVersion,
                        iLOGeneration = iLOGen
                    };

                }

            }
            catch
            {
                // Rethrows with the original stack trace; nothing is logged or wrapped here.
                throw;
            }

        }

        /// <summary>
        /// Processes the RIBCL response.
        /// </summary>
        /// <param name="ribclResponse">The RIBCL response.</param>
        /// <returns></returns>
        private XDocument ProcessRIBCLResponse(string ribclResponse)
        {
            // Performs the same clean-up as GetServerInfo but without its login-failure check.
            ribclResponse = ribclResponse.Replace("<?xml version=\"1.0\"?>", string.Empty).Replace("</RIBCL>", string.Empty);
            ribclResponse = Regex.Replace(ribclResponse, "<RIBCL VERSION=\"\\d.\\d{2}\">", string.Empty); //This line removes the RIBCL version information which can take multiple formats
            ribclResponse = Regex.Replace(ribclResponse, @"\s+", " ");
            ribclResponse = Regex.Replace(ribclResponse, "<RESPONSE STATUS=\"0x0000\" MESSAGE='No error' />", string.Empty);

            // The returned document's Root is the synthetic <Root>, so callers reach sections such
            // as GET_FW_VERSION as its direct children.
            TextReader tr = new StringReader(string.Format("<Root>{0}</Root>", ribclResponse));
            XDocument xDoc = XDocument.Load(tr);
            return xDoc;
        }

        /// <summary>
        /// Executes the RIS request.
        /// </summary>
        /// <param name="ip">The ip.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="certFlag">if set to <c>false</c> disables certificate verification.</param>
        /// <param name="url">The URL.</param>
        /// <returns></returns>
        private RISResponse GetRISResponse(string ip, string username, string password, int timeout, bool certFlag, string url)
        {
            // RISConnector receives the static logger and logging flag that this class's
            // constructor stored in LogHelper.
            var RIS = new RISConnector(LogHelper.ConnectorLog, LogHelper.EnableLogging);
            // The credential names Redfish as the protocol and forwards timeout and certFlag
            // unchanged.
            var RISCred = new RISCredential(ip, username, password, RISCommunicationType.Redfish, timeout, certFlag);
            var request = new RISRequest(RISCred, url, HttpMethodType.GET, TargetURLType.Relative);
            // The response is returned as is; GetiLOInfo reads its ResponseData.
            var RisRes = RIS.SendRequest(request);
            return RisRes;
        }
    }
}
