/*
 * Provides shared groundwork for a PowerShell cmdlet that talks to an iLO management processor: it
 * fills a Connection from the cmdlet's parameters and discovery data, checks the cmdlet and its
 * parameters against a table of unsupported features loaded once from an embedded XML resource,
 * and validates parameter groups and quoting. Each validator returns a Tuple whose first item is
 * true when the check passes and whose second item is a ReturnStatus describing the error when it
 * fails. ValidateCmdlet, ValidateParameter and ValidateParameterValue append to the shared
 * m_StatusMessage builder, so later error text and categories depend on what earlier checks wrote.
 * The supportability checks read Connection.iLOGeneration, iLOFirmwareVersion and ServerModel, so
 * connection properties must be filled in before they run. Other helpers rewrite quoted input,
 * escape XML text, build multipart form bodies and post them over HTTP.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Management.Automation;
using System;
using System.Text.RegularExpressions;
using System.Management;
using DRARORO.iLO.Response;
using DRARORO.iLO.Common;
using DRARORO.Framework.Core;
using System.Reflection;
using System.Linq;
using DRARORO.Framework.Logging;
using System.Net.NetworkInformation;
using System.Data;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using DRARORO.iLO.Common.DataFile;
using System.Security.Cryptography;
using DRARORO.Data.iLOConnector.EISA;

namespace DRARORO.iLO.Communication
{
    /// <summary>
    /// Holds the state for one cmdlet invocation: the record, its derived short name, the parsed
    /// Connection and OutputType, and the status text built up by the validators.
    /// </summary>
    internal class CommunicationBase
    {
        #region Variables

        /// <summary>
        /// Record given to the constructor; every validator reads its Parameters dictionary, and
        /// AppendInputContainingQuotes rewrites values in place.
        /// </summary>
        internal CmdletRecord m_CmdletRecord;
        internal string m_RawRequest = string.Empty;
        /// <summary>
        /// Accumulates error text across validation calls; nothing in this class clears it, so a
        /// second failing check adds to the first message rather than replacing it.
        /// </summary>
        internal StringBuilder m_StatusMessage = new StringBuilder();
        /// <summary>
        /// Set by ValidateParameterGroup to ParameterDependency before it builds its error.
        /// </summary>
        internal StatusCategory m_StatusCategory;
        internal StatusType m_StatusType;
        public string m_CmdletShortName = string.Empty;
        /// <summary>
        /// Names of parameters found unsupported by ValidateParameter; the list itself is handed to
        /// StatusInfo as the error data.
        /// </summary>
        internal List<String> m_ParametersNotSupportedList = new List<string>();
        /// <summary>
        /// Passed as error data by ValidateCmdlet when the whole cmdlet is unsupported.
        /// </summary>
        internal Dictionary<string, string> m_ParametersNotSupported = new Dictionary<string, string>();
	    internal List<string> m_CmdletCommonParameter = new List<string>() { CommonInputParameter.Connection.ToString(), CommonInputParameter.OutputType.ToString() };
        private List<string> notSupportedDependentParameter = new List<string>();
        internal List<string> m_NoParameterCmdlet = new List<string>() { "Send-RemoteSupportAHSSubmission", 
                                                                         "Send-RemoteSupportDataCollectionInfo", 
                                                                         "Send-RemoteSupportTestEvent",
                                                                         "Start-DirectorySettingTest",
                                                                         "Stop-DirectorySettingTest",
                                                                         "Invoke-FirmwareVerificationScan" };
        /// <summary>
        /// Maps a cmdlet short name (case-insensitive) to sets of parameters that must be given
        /// together; ValidateParameterGroup rejects a call that supplies some but not all members
        /// of any one set.
        /// </summary>
        internal Dictionary<string, List<string[]>> m_ParameterGroup = new Dictionary<string, List<string[]>>(StringComparer.InvariantCultureIgnoreCase) {{ "Set-AlertMailSetting", new List<string[]> { new string[]{"AlertMailEmail", "AlertMailSenderDomain", "AlertMailSMTPPort", "AlertMailSMTPServer"} } },
                                                                                                                { "Set-IPV6NetworkSetting", new List<string[]>{ new string[]{"IPv6StaticRouteIndex", "IPv6StaticRouteDestination", "IPv6StaticRoutePrefixLength", "IPv6StaticRouteGateway"}, new string[]{"IPv6Address", "IPv6AddressPrefixLength"}, new string[] {"DNSServerType", "DNSServer"}} },
                                                                                                                { "Set-IPV4NetworkSetting", new List<string[]>{ new string[]{"IPv4StaticRouteIndex", "IPv4StaticRouteDestination", "IPv4StaticRouteMask", "IPv4StaticRouteGateway"}, new string[]{"WINSServerType", "WINSServer"}, new string[] {"DNSServerType", "DNSServer"}, new string[] {"IPv4Address", "IPv4SubnetMask"} } }, 
                                                                                                                { "Register-RemoteSupportSetting", new List<string[]>{ new string[]{"DRAROROPassportUserID", "DRAROROPassportPassword", "WebProxyServer", "WebProxyPort"}, new string[]{"DestinationURL", "DestinationPort"}, new string[]{"WebProxyUsername", "WebProxyPassword"} } },  
                                                                                                                { "Set-DirectorySetting", new List<string[]>{ new string[]{"UserContextIndex", "UserContext"} } }, 
                                                                                                                { "Invoke-InstallSet", new List<string[]>{ new string[] {"StartAfter", "Expire"} } } };               

        /// <summary>
        /// Table of unsupported cmdlets, parameters and values, loaded once by the static
        /// constructor and shared by all instances.
        /// </summary>
        private static NotSupportedCmdlet[] m_ValidateParameterData;

        /// <summary>
        /// Parsed from the OutputType parameter in the constructor; keeps the enum default when
        /// that parameter is absent.
        /// </summary>
        internal OutputType OutputType { get; set; }
        
        /// <summary>
        /// Taken from the Connection parameter when given; every validator reads its address and
        /// hardware properties for logging and for the error objects.
        /// </summary>
        internal Response.Connection Connection { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Derives the short name used to look up the supportability table and the parameter
        /// groups, then pulls Connection and OutputType out of the parameters if they are present.
        /// </summary>
        internal CommunicationBase(CmdletRecord cmdletRecord)
        {

            m_CmdletRecord = cmdletRecord;
            // The short name is built from the verb and short noun, and it is the key later
            // matched against m_ValidateParameterData and m_ParameterGroup.
            m_CmdletShortName = Utility.GetCmdletShortName(m_CmdletRecord.CmdletMetadataInformation.Verb, m_CmdletRecord.CmdletMetadataInformation.ShortNoun);

            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.TargetSetIdentifier.Connection.ToString()))
            {
                // The as cast leaves Connection null if the parameter holds some other type.
                Connection = m_CmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Response.Connection;
            }

            if (cmdletRecord.Parameters.ContainsKey(CommonInputParameter.OutputType.ToString()))
            {
                // Enum.Parse with ignoreCase true accepts any casing of the member name; a name
                // that is not a member throws ArgumentException from the constructor.
                OutputType = (OutputType)Enum.Parse(typeof(OutputType), cmdletRecord.Parameters[CommonInputParameter.OutputType.ToString()].ToString(), true);
            }
        }

        /// <summary>
        /// Runs once before the first use of the type, so the embedded XML is read a single time;
        /// an exception here surfaces as a TypeInitializationException on first use.
        /// </summary>
        static CommunicationBase()
        {
            m_ValidateParameterData = LoadValidateParameterData();
        }
        #endregion

        /// <summary>
        /// Initialize the connection properties
        /// </summary>
        internal void IntializeConnectionProperties(Response.Connection connection, CmdletRecord cmdletRecord)
        {

            String methodName = MethodBase.GetCurrentMethod().Name;

            try
            {
                ErrorHandler.LogMessage(cmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, "");
                ErrorHandler.LogMessage(cmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "Initialising connection properties.", Logger.Level.INFO, cmdletRecord, true, "");

                // ConnectedVia keeps the address exactly as typed (including any port), because
                // the lines below may swap IP for a resolved address, while logging and the
                // fallback vendor query keep using the original input.
                connection.IP = cmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString();
                connection.ConnectedVia = connection.IP;

                Tuple<string, string> ipAndPort = null;
                string portNo, ip, Hostname;

                try
                {
                    // The input may carry a port; Item1 is the host part and Item2 the port, and
                    // an empty port means none was given.
                    ipAndPort = Utility.SplitIPAndPortNumber(connection.IP);
                    portNo = ipAndPort.Item2;
                    ip = ipAndPort.Item1;

                    //To Check whether input is IP or hostname  
                    if (Utility.IsIPv4(ip) || Utility.IsIPv6(ip))
                    {
                        //If IP address is given as input then Host name is retrieved by DNS resolution    

                        Hostname = Dns.GetHostEntry(ip).HostName;

                        // The port is re-attached to the resolved name so Hostname keeps the same
                        // host:port shape as the input, for example input host:8443 resolving to
                        // name gives name:8443.
                        connection.Hostname = string.IsNullOrEmpty(portNo) ? Hostname : Hostname + ":" + portNo;
                    }
                    else
                    {
                        //If hostname is given as input, IP address is retrieved by DNS resolution 
                        connection.Hostname = string.Copy(connection.IP);
                        // IP is cleared first so that, if the forward lookup fails or returns no
                        // addresses, IP stays empty instead of holding the host name.
                        connection.IP = string.Empty;

                        // Only the first returned address is used, with the input's port appended
                        // when one was given.
                        IPAddress[] ipAddress = Dns.GetHostAddresses(ip);
                        if (ipAddress.Length > 0)
                        {
                            connection.IP = string.IsNullOrEmpty(portNo) ? ipAddress[0].ToString() : ipAddress[0].ToString() + ":" + portNo;
                        }
                    }
                }
                catch
                {
                    // Resolution failure is not fatal: a warning is added and the method goes on
                    // with whatever IP or Hostname it already set, naming the IP if one is known
                    // and otherwise the host name.
                    cmdletRecord.Warning.Add(string.Format(ResourceStringHandler.GetString("MSG_WARNING_HOSTNAME_NOT_RESOLVED"), string.IsNullOrEmpty(connection.IP)? connection.Hostname : connection.IP) );
                }

                // Credentials come from either the plain Username/Password pair or a PSCredential,
                // depending on which parameter set the cmdlet was invoked with; for any other set
                // Username and Password are left unset.
                if (cmdletRecord.ActiveParameterSetName.Equals(ParameterSetName.UsernamePasswordSet.ToString()))
                {
                    connection.Username = cmdletRecord.Parameters[CmdletParameter.ConnectiLO.Username.ToString()].ToString();
                    connection.Password = cmdletRecord.Parameters[CmdletParameter.ConnectiLO.Password.ToString()].ToString();
                }
                else if (cmdletRecord.ActiveParameterSetName.Equals(ParameterSetName.CredentialSet.ToString()))
                {
                    Tuple<string, string> usernameAndPassword = Utility.RetrieveUsernamePassword((PSCredential)cmdletRecord.Parameters[CmdletParameter.ConnectiLO.Credential.ToString()]);
                    connection.Username = usernameAndPassword.Item1;
                    connection.Password = usernameAndPassword.Item2;
                }

                // Convert.ToInt32 turns a missing (null) value into 0 rather than throwing.
                connection.Timeout = Convert.ToInt32(cmdletRecord.Parameters[CmdletParameter.ConnectiLO.Timeout.ToString()]);
                connection.DisableCertificateAuthentication = Convert.ToBoolean(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.DisableCertificateAuthentication.ToString()]);
                // Convert.ToInt32 returns 0 here too when the parameter is absent.
                connection.iLOResetWaitTimeout = Convert.ToInt32(cmdletRecord.Parameters[CmdletParameter.ConnectiLO.iLOResetWaitTimeout.ToString()]);

                //fill in the response object.
                XmlDocument discoveryLogCollection = m_CmdletRecord.CustomData["XMLDATA"] as XmlDocument;

                // Both stay empty unless the discovery XML supplies them, and an empty productName
                // later selects the fallback query.
                string productName = String.Empty;
                string iLOGeneration = String.Empty;

                //Initializing iLOInformation 
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Reading iLO xml data.", Logger.Level.INFO, cmdletRecord, true, "");
                
                // The discovery XML is taken from the record's custom data; it only counts as
                // usable when the RIMP root has some text content.
                if (!string.IsNullOrEmpty(discoveryLogCollection.SelectSingleNode("/RIMP").InnerText.ToString()))
                {
                    // SPN under HSI supplies the product name, PN under MP the iLO product name
                    // that later gives the generation, and FWRI under MP the firmware number
                    // parsed as a nullable double.
                    productName = discoveryLogCollection.SelectSingleNode("/RIMP/HSI/SPN").InnerText;
                    iLOGeneration = discoveryLogCollection.SelectSingleNode("/RIMP/MP/PN").InnerText;
                    connection.iLOFirmwareVersion = discoveryLogCollection.SelectSingleNode("/RIMP/MP/FWRI").InnerText.ToNullableDouble();
                    

                    // Only a product name containing Proliant (any case) is split into family,
                    // model and generation; other names fall through to the vendor query below.
                    if (!string.IsNullOrEmpty(productName) && productName.Contains("Proliant", StringComparison.InvariantCultureIgnoreCase))
                    {
                        //Find the name of the server model and set it as ServerModel  
                        string[] productDetails = productName.Split(' ');


                        // The name is split on single spaces into positional tokens: for tokens A
                        // B C, ServerFamily becomes A, ServerModel B, and ServerGeneration is
                        // derived from C.
                        connection.ServerFamily = productDetails[0];
                        connection.ServerModel = productDetails[1];
                        connection.ServerGeneration = (ServerGenerationNumber?)Utility.GetServerVersion(productDetails[2]);
                    }

                }
                //Checking the value of ServerVendor or ServerGeneration or iLOGeneration retrieved from current iLO Sessions 
                if (string.IsNullOrEmpty(discoveryLogCollection.SelectSingleNode("/RIMP").InnerText.ToString()) || string.IsNullOrEmpty(productName) || 
                    !productName.Contains("Proliant", StringComparison.InvariantCultureIgnoreCase))
                {
                    //Retrieving server vendor information requires a separate discovery type
                    ServerVendor vendorInformation = new Data.iLOConnector.EISA.ServerVendor(Logger.GetLog4NetInstance(), Logger.IsLoggingEnabled());

                    //For collecting the discovery for GEN8 and GEN9 iLO using new file since the information
                    //is not retrieved properly using Enclosure discovery 
                    Data.iLOConnector.EISA.iLOInfo ilodata = vendorInformation.GetiLOInfo(connection.ConnectedVia, connection.Username, connection.Password, connection.Timeout, connection.DisableCertificateAuthentication);
                    // Reached when discovery gave no root text, no product name, or one without
                    // Proliant; firmware, generation and model then come from a separate query
                    // against the original input address with the credentials and timeout set
                    // above.
                    connection.iLOFirmwareVersion = ilodata.iLOFirmwareVersion;
                    iLOGeneration = ilodata.iLOGeneration;
                    // ServerFamily takes productName as it stands, which may be empty or a
                    // non-Proliant name.
                    connection.ServerFamily = productName;
                    connection.ServerGeneration = (ServerGenerationNumber?)ilodata.ServerGeneration;
                    connection.ServerModel = ilodata.ServerModel;

                }
                //The iLO generation is identified via the iLO product name
                connection.iLOGeneration = (iLOGenerationNumber?)Utility.GetiLOVersion(iLOGeneration);

                ErrorHandler.LogMessage(cmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString(), methodName, "Connection properties intialised.", Logger.Level.INFO, cmdletRecord, false, "");
                ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false, "");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Clears the connection object
        /// </summary>
        protected virtual void ClearConnectionProperties()
        {
            // Resets every connection field to its empty or default value, so a later
            // IntializeConnectionProperties starts from a blank object.
            Connection.ConnectionType = CommunicationProtocolType.None;
            Connection.DisableCertificateAuthentication = false;
            Connection.IsConnected = false;
            Connection.iLOFirmwareVersion = null;
            Connection.iLOGeneration = null;
            Connection.ServerFamily = null;
            Connection.ServerGeneration = null;
            Connection.ServerModel = null;
            Connection.IP = null;
            Connection.Hostname = null;
            Connection.Username = null;
            Connection.Password = null;
            Connection.Timeout = 0;
            Connection.iLOResetWaitTimeout = 0;
            Connection.ConnectedVia = null;        
        }

        /// <summary>
        /// Validates the Cmdlet, parameters. Checks for supported logic.
        /// </summary>
        internal Tuple<bool, Object> ValidateFeatureSupportability()
        {

            String methodName = MethodBase.GetCurrentMethod().Name;

            ErrorHandler.LogMessage(Connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");
            // Looks for the first table entry whose short name matches this cmdlet, ignoring case;
            // no entry means nothing is restricted, and the method returns success.
            var cmdletData = m_ValidateParameterData.Where(x => x.ShortName.Equals(m_CmdletShortName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();

            if (cmdletData != null)
            {
                ErrorHandler.LogMessage(Connection.ConnectedVia, methodName, "Validating Cmdlet supportability.", Logger.Level.INFO, m_CmdletRecord, true, "");
                // The cmdlet-level check runs first, and its failure is returned directly so
                // parameters are only checked for a cmdlet that is supported.
                var valid = ValidateCmdlet(cmdletData);
                if(!valid.Item1)
                    return valid;

                ErrorHandler.LogMessage(Connection.ConnectedVia, methodName, "Validating parameter supportability.", Logger.Level.INFO, m_CmdletRecord, true, "");
                // When the entry lists parameters, their result becomes the method's result,
                // whether it passes or fails.
                if(cmdletData.Parameter != null)
                {
                    var supported = ValidateParameter(cmdletData.Parameter);
                    return supported;
                }
            }

            ErrorHandler.LogMessage(Connection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
            return new Tuple<bool, Object>(true, null);
        }

        /// <summary>
        /// Validates if known parameter group set is given
        /// </summary>
        internal Tuple<bool, Object> ValidateParameterGroup()
        {
            String methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(Connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");
            bool isSupported = true;
            Dictionary<string, object> invalidParameterGroup = new Dictionary<string, object>();
            ReturnStatus returnStatus = null;

            //validating for parameterset of known commands based on the short name of the cmdlet
            if (m_ParameterGroup.ContainsKey(m_CmdletShortName))
            {
                //and then checking for whether one of the set of known commands are given . If not,error object is formed
                ErrorHandler.LogMessage(Connection.ConnectedVia, methodName, "Validating for set of parameters to be given.", Logger.Level.INFO, m_CmdletRecord, true, "");
                // Each array in the list is one group whose members must be given together; a
                // cmdlet can have several independent groups.
                var parameterData = m_ParameterGroup[m_CmdletShortName];
                var parameters = new List<string[]>();

                foreach (string[] arr in parameterData)
                {
                    // Intersect uses the default, case-sensitive string comparison against the
                    // supplied parameter names, so a group counts only when at least one member
                    // name matches exactly.
                    if (arr.Intersect(m_CmdletRecord.Parameters.Keys).Any())
                    {
                        int count = arr.Intersect(m_CmdletRecord.Parameters.Keys).Count();

                        // A group that is partly supplied is an error; for example, for
                        // Set-AlertMailSetting with only AlertMailEmail and AlertMailSMTPPort, the
                        // count is 2 against 4 members, so the group is recorded.
                        if (arr.Count() != count)
                        {
                            // The error data maps each supplied member of the group to its value;
                            // it is replaced each time a partial group is found.
                            invalidParameterGroup = arr.Intersect(m_CmdletRecord.Parameters.Keys).ToList().ToDictionary(x => x, x => m_CmdletRecord.Parameters[x]);
                            parameters.Add(arr);
                        }
                    }
                }

                //if one of the known command set is not given, then forming error object
                if (parameters.Count != 0)
                {
                    ErrorHandler.LogMessage(Connection.ConnectedVia, methodName, "All the required parameters are not given.Forming the error object.", Logger.Level.INFO, m_CmdletRecord, true, "");

                    foreach (string[] paramSet in parameters)
                    {
                        // One line per partial group, listing all of that group's member names, so
                        // the user sees the full set that must be given.
                        m_StatusMessage.Append("\n" + string.Format(ResourceStringHandler.GetString("MSG_MISSING_PARAMETER"), string.Join(", ", paramSet)));
                    }
                    m_StatusCategory = StatusCategory.ParameterDependency;
                    isSupported = false;
                    StatusInfo statusInfo = new StatusInfo(m_StatusCategory, m_StatusMessage.ToString().Trim(), invalidParameterGroup);
                    // The error object carries the connection's IP and Hostname so the caller can
                    // tell which target failed.
                    returnStatus = new ReturnStatus(Connection.IP, Connection.Hostname, statusInfo, StatusType.ERROR);
                }
            }

            ErrorHandler.LogMessage(Connection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
            return new Tuple<bool, Object>(isSupported, returnStatus);
        }

        /// <summary>
        /// validate if a parameter value hasboth single quotes and double quotes
        /// </summary>
        internal Tuple<bool, Object> CheckParameterValueForQuotes()
        {
            String methodName = MethodBase.GetCurrentMethod().Name;
            // The target is read from the record rather than from Connection, so this check can
            // run before the connection properties exist.
            string target = Utility.GetTargetValue(m_CmdletRecord);
        
            ErrorHandler.LogMessage(target, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");
       
            Dictionary<string, object> paramList = new Dictionary<string, object>();
            foreach (var parameterPair in m_CmdletRecord.Parameters)
            {
                // Array values are checked element by element; string[] values cast to Object[]
                // through array covariance, and arrays of value types give null and are skipped.
                if (parameterPair.Value != null && parameterPair.Value.GetType().IsArray)
                {
                    var parameterValueArray = parameterPair.Value as Object[];
                    if (parameterValueArray != null)
                    {
                        // A value is rejected only when the same element holds both a double quote
                        // and a single quote; either kind on its own passes.
                        if (parameterValueArray.Where(x => x != null && (x.ToString().Contains("\"") && x.ToString().Contains("\'"))).ToList().Count > 0)
                        {
                            paramList.Add(parameterPair.Key, parameterPair.Value);
                        }
                    }
                }
                else
                {
                    // Scalar values are checked through their string form with the same rule as
                    // array elements.
                    if (parameterPair.Value != null && (parameterPair.Value.ToString().Contains("\"") && parameterPair.Value.ToString().Contains("\'")))
                    {
                        paramList.Add(parameterPair.Key, parameterPair.Value);
                    }
                }
            }
            
            // Any offending parameter ends the call with an exception rather than a failed Tuple,
            // so the success Tuple below is the only value this method returns.
            if (paramList.Keys.Count > 0)
            {
                throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_INVALID_PARAMETER_VALUE"));
            }

            ErrorHandler.LogMessage(target, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
            return new Tuple<bool, Object>(true, null);

        }

        /// <summary>
        /// Append input containing quotes
        /// </summary>
        /// <param name="cmdletRecord"></param>
        /// <returns></returns>
        public object AppendInputContainingQuotes(CmdletRecord cmdletRecord)
        {

            // Cmdlets in this list keep their double-quoted values unchanged.
            List<string> skipList = new List<string> { "Set-LoginSecurityBanner" };
            // The matching pairs are copied into a new dictionary first, so the loop below can
            // assign into Parameters without changing the collection being enumerated.
            var appendParameters = m_CmdletRecord.Parameters.Where(x => x.Value.ToString().Contains("\"")).Select(x => x).ToDictionary(x => x.Key, x => x.Value);

            if (!skipList.Contains(m_CmdletShortName))
            {
                foreach (var appendParameterPair in appendParameters)
                {
                    // Each value containing a double quote is wrapped in the marker ~"` on both
                    // sides; ReplaceAppendedInput later turns these markers into single quotes.
                    m_CmdletRecord.Parameters[appendParameterPair.Key] = "~\"`" + appendParameterPair.Value.ToString() + "~\"`";
                }
            }

            return m_CmdletRecord;
        }

        /// <summary>
        /// Replaces the markers appended around input containing quotes with a single quote
        /// </summary>
        internal string ReplaceAppendedInput(string inputCommand)
        {
            // These are the markers added by AppendInputContainingQuotes as they appear once the
            // value sits in a double-quoted attribute with its inner quote escaped: the opening
            // form is the attribute quote followed by ~&quot;` and the closing form is ~&quot;`
            // followed by the attribute quote.
            var toBeReplaced = @"""~&quot;`";
            var toBeReplacedString = @"~&quot;`""";
            var replaceValue = @"'";
            Regex regex = new Regex(Regex.Escape(toBeReplaced));
            // Both forms become a single quote, so an attribute value written as "~&quot;`a
            // &quot;b&quot;~&quot;`" comes out as 'a &quot;b&quot;', keeping the inner quotes as
            // entities inside single-quote delimiters.
            inputCommand = regex.Replace(inputCommand, replaceValue);
            inputCommand = inputCommand.Replace(toBeReplacedString, replaceValue);
            return inputCommand;

        }

        /// <summary>
        /// Replace the special characters in XML file.
        ///   The Unicode standard has been updated so that every code point range is explicit - formerly, the Unicode standard only found it necessary to mention the ranges D800-DB7F for High Surrogates, 
        ///   DB80-DBFF for High Private Use Surrogates, DC00-DFFF for Low Surrogates, and E000-F8FF for BMP Private Use Characters; now there are 6 categories of non-character (and invalid) codepoints. 
        ///   Plus "There are 66 noncharacters: U+FDD0..U+FDEF and U+FFFE..U+FFFF on each plane".
        /// </summary>
        internal string RemoveSpecialCharacters(string ribcl)
        {
            // replacedCharacters holds the original lines judged to need escaping, and
            // xmlCharacters the text that replaces them.
            List<string> replacedCharacters = new List<string>();
            List<string> xmlCharacters = new List<string>();

            // The input is processed one line at a time, so a value that spans lines is judged per
            // line.
            string[] inputTexts = ribcl.Split('\n');
            foreach (string inputText in inputTexts)
            {
                // Matches a line with text content between a closing > and a later <, which marks
                // element text rather than an attribute value.
                Match whitelistRule = Regex.Match(inputText, @"(>.*(\"")*.*(\"")*<)");
                // Matches an attribute-style line (an = followed by a double quote) that, after
                // the opening quote, contains a control character, <, ", &, a surrogate code unit
                // or U+FFFE before a closing quote.
                Match blacklistRule = Regex.Match(inputText, @"(^.*=.*"".*)[\x01-\x08\x0B\x0C\x0E-\x1F<""&\uD800-\uDFFF\uFFFE]+.*""(/>)*.*");
                // This and the next pattern match lines with two attribute assignments; such lines
                // are left out of the attribute rule.
                Match attributeExceptionInCDATA = Regex.Match(inputText, @"(^.*=.*"".*"")(.*=.*"".*"".*$)");
                Match attributeExceptionHTMLScript = Regex.Match(inputText, @"(^.*=.*"".*"")(.*=.*""[^""]*$)");
                // An attribute line is queued only if it breaks the blacklist and fits none of the
                // element-text or two-attribute shapes; for example <X VALUE="a&b"/> is queued,
                // since it has one = and no < after its >.
                if (blacklistRule.Success && !whitelistRule.Success && !attributeExceptionInCDATA.Success && !attributeExceptionHTMLScript.Success)
                {
                    replacedCharacters.Add(inputText);
                }
                else if (whitelistRule.Success)
                {
                    // Element-text lines whose content follows a "> sequence are left alone.
                    Match exceptionForAttributeValues = Regex.Match(inputText, @"(.*"">.*(\"")*.*(\"")*<)");
                    if (!exceptionForAttributeValues.Success)
                    {
                        // Distinguishes element text wrapped in double quotes, >"..."<, from plain
                        // element text.
                        Match characterinTagValues = Regex.Match(inputText, @">"".*""<");
                        if (characterinTagValues.Success)
                        {
                            Match xmlCharacterinAttributeValues = Regex.Match(inputText, "");
                            if (xmlCharacterinAttributeValues.Success)
                            {
                                replacedCharacters.Add(inputText);
                            }
                        }
                        else
                        {
                            Match xmlCharacterInTagUsingNotepad = Regex.Match(inputText, "");
                            if (xmlCharacterInTagUsingNotepad.Success)
                                replacedCharacters.Add(inputText);
                        }
                    }
                }
            }

            // count walks replacedCharacters in step with the loop, so charArray and
            // insertCharacters always come from the line being examined.
            int count = 0;
            foreach (string xmlCharacter in replacedCharacters)
            {
                // Lines containing CDATA (any case) are passed through unchanged, since CDATA
                // content needs no escaping.
                if (xmlCharacter.ToUpper().Contains("CDATA"))
                {
                    xmlCharacters.Add(xmlCharacter);
                }
                else
                {
                    // A queued line is rewritten when it has a bad character between double
                    // quotes, element text wrapped in double quotes, or any element text between >
                    // and <.
                    Match invalidXMLCharacter = Regex.Match(xmlCharacter, @"(^.*\"".*)[\x01-\x08\x0B\x0C\x0E-\x1F<""&\uD800-\uDFFF\uFFFE]+(.*\"".*$)");
                    Match valueHavingDoubleQuotes = Regex.Match(xmlCharacter, @">\"".*\""<");
                    Match singleValues = Regex.Match(xmlCharacter, @">.*<");
                    if (invalidXMLCharacter.Success || valueHavingDoubleQuotes.Success || singleValues.Success)
                    {
                        char[] charArray = replacedCharacters[count].ToCharArray();

                        // The line is also held as an array of one-character strings, so a single
                        // character can be swapped for a longer entity without shifting the
                        // indexes used below.
                        string[] insertCharacters = replacedCharacters[count].ToCharArray().Select(x => x.ToString()).ToArray();
                        int i = 0;
                        char startDelimiter = '>';
                        char endDelimiter = '<';
                        // Attribute and quoted-text lines are escaped between the first and last
                        // double quote, other lines between the first > and last <; the delimiters
                        // themselves are left as they are.
                        if (invalidXMLCharacter.Success || valueHavingDoubleQuotes.Success)
                        {
                            startDelimiter = '"';
                            endDelimiter = '"';
                        }
                        // i ends on the first start delimiter, so tags and names before the value
                        // are not touched.
                        while (charArray[i] != startDelimiter)
                        {
                            i++; // To identify the start position of the value - All the characters having
                            // greater than and less than values before the value need not be updated. Only the values need to be verified.
                        }

                        // stopCount scans back from the end to the last end delimiter, so a
                        // trailing /> or closing tag is kept.
                        int stopCount = charArray.Length;
                        stopCount--;
                        for (; !charArray[stopCount].Equals(endDelimiter); stopCount--)
                        {
                            
                        }

                        // Only characters strictly between the two delimiters are rewritten; with
                        // <X VALUE="a&b"/> the range is a&b and the result is <X
                        // VALUE="a&amp;b"/>.
                        for (int j = i + 1; j < stopCount; j++)
                        {
                            switch (insertCharacters[j].ToString())
                            {
                                case "&":
                                    insertCharacters[j] = "&amp;";
                                    break;
                                case "<":
                                    insertCharacters[j] = "&lt;";
                                    break;
                                case "\"":
                                    insertCharacters[j] = "&quot;";
                                    break;
                                // Characters equal to these two constants become hexadecimal
                                // numeric character references built from their code.
                                case ResourceStringConstant.Space:
                                    insertCharacters[j] = String.Format("&#x{0:X};", (int)charArray[j]);
                                    break;
                                case ResourceStringConstant.GreaterThan:
                                    insertCharacters[j] = String.Format("&#x{0:X};", (int)charArray[j]);
                                    break;
                                default:
                                       break;
                            }
                        }

                        // The rebuilt line is appended in the order lines were examined; lines
                        // that matched none of the three patterns add nothing.
                        xmlCharacters.Add(string.Join("", insertCharacters));
                    }
                }
                count++;
            }
            // Every original line equal to a queued line is replaced by the entry at the same
            // index in xmlCharacters, and the lines are joined back with \n.
            for (int k = 0; k < inputTexts.Length; k++)
            {
                for (int l = 0; l < replacedCharacters.Count; l++)
                {
                    if (inputTexts[k] == replacedCharacters[l])
                        inputTexts[k] = xmlCharacters[l];
                }
            }

            string result = string.Join("\n", inputTexts);
            return result;
        }
        #region Communication Helpers

        /// <summary>
        /// Reads the embedded NotSupportedParameter XML, checked against its embedded XSD, and
        /// deserializes it; the result is the Cmdlet array, or null if deserialization gives no
        /// object.
        /// </summary>
        internal static NotSupportedCmdlet[] LoadValidateParameterData()
        {
            NotSupported notSupported = null;
            NotSupportedCmdlet[] cmdlet = null;

            XmlReader parameterXMLReader = Utility.LoadEmbeddedResource("DRARORO.iLO.Common.DataFile.NotSupportedParameter.xml", "DRARORO.iLO.Common.DataFile.NotSupportedParameter.xsd");
            // The XmlSerializer maps the XML onto the NotSupported type, whose Cmdlet entries
            // carry the generation, model, firmware and parameter rules used by the validators.
            XmlSerializer serializer = new XmlSerializer(typeof(NotSupported));
            notSupported = (NotSupported)serializer.Deserialize(parameterXMLReader);

            if (notSupported != null)
            {
                cmdlet = notSupported.Cmdlet;
            }

            return cmdlet;
        }

        /// <summary>
        /// Builds a multipart/form-data body: each entry becomes a part headed by --boundary, files
        /// as raw bytes and other values as text, and the body ends with --boundary--.
        /// </summary>
        internal byte[] GetMultipartFormData(Dictionary<string, object> postParameters, string boundary)
        {
            using (Stream formDataStream = new MemoryStream())
            {
                // Parts are separated by CRLF, added before every part except the first, so no
                // blank line comes before the first boundary.
                bool needsCLRF = false;

                foreach (var param in postParameters)
                {
                    // Add a CRLF to allow multiple parameters to be added.
                    // Skip it on the first parameter, add it to subsequent parameters.
                    if (needsCLRF)
                        formDataStream.Write(iLOConstant.EncodingType.GetBytes("\r\n"), 0, iLOConstant.EncodingType.GetByteCount("\r\n"));

                    needsCLRF = true;

                    // A FileParameter is written as a file part with a filename and content type,
                    // falling back to the key and application/octet-stream when those are null.
                    if (param.Value is FileParameter)
                    {
                        FileParameter fileToUpload = (FileParameter)param.Value;

                        // Add just the first part of this param, since we will write the file data directly to the Stream
                        string header = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n",
                            boundary,
                            param.Key,
                            fileToUpload.FileName ?? param.Key,
                            fileToUpload.ContentType ?? "application/octet-stream");

                        // The header and the raw file bytes are written separately, so binary
                        // content is not passed through a string encoding.
                        formDataStream.Write(iLOConstant.EncodingType.GetBytes(header), 0, iLOConstant.EncodingType.GetByteCount(header));

                        // Write the file data directly to the Stream, rather than serializing it to a string.
                        formDataStream.Write(fileToUpload.File, 0, fileToUpload.File.Length);
                    }
                    else
                    {
                        // Non-file values are formatted with their ToString output as the part
                        // body; for two values the body reads --B, headers, blank line, value,
                        // then CRLF and the next part.
                        string postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
                            boundary,
                            param.Key,
                            param.Value);
                        formDataStream.Write(iLOConstant.EncodingType.GetBytes(postData), 0, iLOConstant.EncodingType.GetByteCount(postData));
                    }
                }

                // Add the end of the request.  Start with a newline
                string footer = "\r\n--" + boundary + "--\r\n";
                // The closing boundary starts with CRLF to end the last part's content, then adds
                // -- and a final CRLF.
                formDataStream.Write(iLOConstant.EncodingType.GetBytes(footer), 0, iLOConstant.EncodingType.GetByteCount(footer));

                // Dump the Stream into a byte[]
                formDataStream.Position = 0;
                // The stream is rewound to the start before being copied, so the returned array
                // holds the whole body.
                byte[] formData = new byte[formDataStream.Length];
                formDataStream.Read(formData, 0, formData.Length);

                return formData;
            }
        }

        /// <summary>
        /// Opens the file read-only and returns its contents as one array sized to the file length;
        /// a missing file throws from the FileStream constructor.
        /// </summary>
        internal byte[] ReadFile(string filePath)
        {
            using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                byte[] file = new byte[fileStream.Length];
                fileStream.Read(file, 0, file.Length);
                return file;
            }
        }

        /// <summary>
        /// Sends postData as a POST body and returns the response, which the caller then owns and
        /// must dispose; contentType is joined directly to boundary, so it must end where the
        /// boundary value begins.
        /// </summary>
        internal HttpWebResponse PostData(string url, string contentType, string boundary, uint timeout, bool disableCertFlag, Dictionary<string, string> headers, byte[] postData, CmdletRecord cmdletRecord)
        {
            HttpWebResponse webResponse;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = HttpWebRequestMethodType.POST.ToString();
                // The timeout is given in seconds and converted to milliseconds, so 30 becomes
                // 30000.
                request.Timeout = Convert.ToInt32(TimeSpan.FromSeconds(timeout).TotalMilliseconds);
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                // KeepAlive false closes the connection after this request, so each post uses a
                // new connection.
                request.KeepAlive = false;
                
                if(disableCertFlag)
                    request.ServerCertificateValidationCallback = (param0, param1, param2, param3) => { return true; };

                // Extra headers are added before ContentType and ContentLength are set.
                if (headers != null)
                {
                    foreach (var header in headers)
                    {
                        request.Headers.Add(header.Key,header.Value);
                    }
                }

                request.ContentType = contentType + boundary;
                // ContentLength must be set before GetRequestStream, and the number of bytes
                // written must match it.
                request.ContentLength = postData.Length;

                request.Headers.Add(HttpRequestHeader.Te, "Chunked");

                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(postData, 0, postData.Length);
                }

                // Non-success HTTP status codes make GetResponse throw a WebException, which goes
                // to the catch below.
                webResponse = (HttpWebResponse)request.GetResponse();
            }
            catch (Exception ex)
            {
                // Only an exception whose message contains the localized aborted-request text
                // becomes the timeout error; every other exception is rethrown unchanged.
                if (ex.Message.Contains(ResourceStringHandler.GetString("MSG_EXCEPTION_REQUEST_ABORTED")))
                {
                    throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_ERROR_OPERATION_TIME_OUT"));
                }
                else
                {
                    throw;
                }
            }

            return webResponse;
        }

        /// <summary>
        /// Returns true when the connection matches one position of a rule pair: firmware entry i
        /// and model pattern i describe the same case, so both arrays must have equal length or the
        /// answer is false.
        /// </summary>
        private bool isSupported(string[] firmwareVersion, string[] model, Response.Connection connnection)
        {
            if (firmwareVersion.Length == model.Length)
            {
                for (int i = 0; i < firmwareVersion.Length; i++)
                {
                    // Each firmware entry has its '0' characters trimmed from both ends and is
                    // then used as a regular expression against the connection's firmware text;
                    // for example 2.10 becomes 2.1 and matches a firmware of 2.1.
                    if (Regex.IsMatch(Connection.iLOFirmwareVersion.ToString(), firmwareVersion[i].Trim(new Char[] { '0' })))
                    {
                        //if the firmware version is a number, it must match exactly along with the model
                        double parseCheck;
                        // A numeric entry must also equal the firmware value exactly, so 2.10
                        // parses to 2.1 and still passes, while the regex alone could match other
                        // versions.
                        if (double.TryParse(firmwareVersion[i].ToString(), out parseCheck))
                        {
                            if (parseCheck == Connection.iLOFirmwareVersion)
                            {
                                if (Regex.IsMatch(Connection.ServerModel, model[i]))
                                    return true;
                            }
                        }
                        else if (Regex.IsMatch(Connection.ServerModel, model[i]))
                        {
                            // A non-numeric entry only needs the regex match on firmware and a
                            // regex match of the model pattern on ServerModel.
                            return true;
                        }
                    }

                }
            }
            // No position matched, so the connection is outside this rule.
            return false;
        }

        /// <summary>
        /// This method validates the Cmdlet's support for the connected iLO generation, model and firmware.
        /// </summary>
        /// <param name="cmdletData"></param>
        internal Tuple<bool, Object> ValidateCmdlet(NotSupportedCmdlet cmdletData)
        {
            String methodName = MethodBase.GetCurrentMethod().Name;

            bool isCmdletSupported = true;
            ErrorHandler.LogMessage(Connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");
            ReturnStatus returnStatus = null;
                   
            //If iLO Version, model, firmware version is given for the 
            //cmdlet as a whole, validate for the same
            if (cmdletData.iLOVersion != null)
            {                    
                ErrorHandler.LogMessage(Connection.ConnectedVia, methodName, "Checking for iLOGeneration, Model and Firmware for Cmdlet Supportability.", Logger.Level.INFO, m_CmdletRecord, false, "");

                //Split for multiple iLO generation
                var iLOVersion = cmdletData.iLOVersion.Split(';');
                // The generation list is split on ';' and trimmed; position i lines up with the
                // i-th ';' group of Model and FirmwareVersion, each of which is further split on
                // ','.
                var array = iLOVersion.Select(x => x.Trim()).ToArray();
                //Split for mutliple model and firmware values
                var modelArray = cmdletData.Model.Split(';').Select(x => x.Trim().Split(',').Select(y => y.Trim()).ToArray()).ToArray();
                var firmwareArray = cmdletData.FirmwareVersion.Split(';').Select(x => x.Trim().Split(',').Select(y => y.Trim()).ToArray()).ToArray();

                for (int index = 0; index < array.Length; index++)
                {
                    // A generation entry applies when it contains the connection's generation
                    // name, ignoring case.
                    if (array[index].Contains(Connection.iLOGeneration.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        // A match in isSupported means the connection falls under an unsupported
                        // case, so the cmdlet is marked unsupported and the search stops at the
                        // first matching position.
                        if (isSupported(firmwareArray[index], modelArray[index], Connection))
                        {
                            isCmdletSupported = false; 
                            break;
                        }
                    }
                }
            }     
           
            //Form the Json objet for not supported cmdlet
            if(!isCmdletSupported)
            {
                ErrorHandler.LogMessage(Connection.ConnectedVia, methodName, "Forming the error object.", Logger.Level.INFO, m_CmdletRecord, false, "");
                m_StatusMessage.Append("\n" + ResourceStringHandler.GetString("MSG_FEATURE_NOT_SUPPORTED"));
                // The error reuses m_StatusMessage, so any text appended earlier in the same run
                // appears before the feature message.
                StatusInfo statusInfo = new StatusInfo(StatusCategory.FeatureSupportability, m_StatusMessage.ToString().Trim(), m_ParametersNotSupported);
                returnStatus = new ReturnStatus(Connection.IP, Connection.Hostname, statusInfo, StatusType.ERROR);

            }
            ErrorHandler.LogMessage(Connection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
            // When the entry gives no iLOVersion, no restriction applies and the method returns
            // success with a null status.
            return new Tuple<bool, Object>(isCmdletSupported, returnStatus);
        }

        /// <summary>
        /// Compares the Cmdlet Parameters with the NotSupportedParameter.xml data and sees if any
        /// parameteres are not supported for the particular iLO generation or model or firmware.
        /// </summary>
        /// <param name="parameterArray"></param>
        internal Tuple<bool, Object> ValidateParameter(NotSupportedCmdletParameter[] parameterArray)
        {
            String methodName = MethodBase.GetCurrentMethod().Name;

            ReturnStatus returnStatus = null;
            bool isParameterSupported = true;
            ErrorHandler.LogMessage(Connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");

            if (parameterArray != null)
            {
                // Only parameters actually supplied are checked; each one is compared by name,
                // ignoring case, with every table entry for this cmdlet.
                foreach (string inputParameter in m_CmdletRecord.Parameters.Keys)
                {
                    //Compare the incoming Cmdlet Name and see if it is listed in NotSupported Parameter List
                    var parameterData = parameterArray.ToArray().Where(x => x.Name.Equals(inputParameter, StringComparison.InvariantCultureIgnoreCase));
                    foreach (var param in parameterData)
                    {
                        ErrorHandler.LogMessage(Connection.ConnectedVia, methodName, "Checking for iLOGeneration, Model and Firmware for parameter Supportability.", Logger.Level.INFO, m_CmdletRecord, false, "");
                        
                        //Split for multiple iLO generation
                        var iLOVersion = param.iLOVersion.Split(';');
                        // Generation, model and firmware rules are split and lined up by position
                        // exactly as in ValidateCmdlet.
                        var array = iLOVersion.Select(x => x.Trim()).ToArray();                      
                        //Split for mutliple model and firmware values
                        var modelArray = param.Model.Split(';').Select(x => x.Trim().Split(',').Select(y => y.Trim()).ToArray()).ToArray();
                        var firmwareArray = param.FirmwareVersion.Split(';').Select(x => x.Trim().Split(',').Select(y => y.Trim()).ToArray()).ToArray();
                       
                        for (int index = 0; index < array.Length; index++)
                        {
                            if (array[index].Contains(Connection.iLOGeneration.ToString(), StringComparison.InvariantCultureIgnoreCase))
                            {
                                // A match means this parameter is restricted on the connected
                                // hardware and firmware.
                                if (isSupported(firmwareArray[index], modelArray[index], Connection))
                                {
                                    // An entry without NotSupportedValue rejects the parameter
                                    // outright; one with values passes the decision to
                                    // ValidateParameterValue.
                                    if (param.NotSupportedValue == null)
                                    {
                                        ErrorHandler.LogMessage(Connection.ConnectedVia, methodName, "Parameter(s) not supported. Forming error object.", Logger.Level.INFO, m_CmdletRecord, false, "");
                                        isParameterSupported = false;
                                        // The first rejected parameter ends the method, so the
                                        // list and message name the parameters found up to this
                                        // point.
                                        m_ParametersNotSupportedList.Add(param.Name);
                                        m_StatusMessage.Append("\n" + ResourceStringHandler.GetString("MSG_PARAMETER_NOT_SUPPORTED"));
                                        StatusInfo statusInfo = new StatusInfo(StatusCategory.ParameterSupportability, m_StatusMessage.ToString().Trim(), m_ParametersNotSupportedList);
                                        returnStatus = new ReturnStatus(Connection.IP, Connection.Hostname, statusInfo, StatusType.ERROR);
                                        return new Tuple<bool, object>(isParameterSupported, returnStatus);
                                    }
                                    else
                                    {
                                        // A value check that passes lets the loops go on with
                                        // other positions and parameters; a failing one is
                                        // returned at once.
                                        var valueValidation = ValidateParameterValue(param);
                                        if (!valueValidation.Item1)
                                        {
                                            return valueValidation;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            ErrorHandler.LogMessage(Connection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
            return new Tuple<bool, Object>(isParameterSupported, returnStatus);
        }

        /// <summary>
        /// Validate Cmdlet Parameter Value
        /// </summary>
        /// <param name="parameter"></param>
        internal Tuple<bool, Object> ValidateParameterValue(NotSupportedCmdletParameter parameter)
        {
            String methodName = MethodBase.GetCurrentMethod().Name;
            Dictionary<string, string> parameterToRemove = null;
            ReturnStatus returnStatus = null;
            bool isSupported = true;

            ErrorHandler.LogMessage(Connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");
            ErrorHandler.LogMessage(Connection.ConnectedVia, methodName, "Validating parameter value supportability.", Logger.Level.INFO, m_CmdletRecord, true, "");
            // Array values are compared one by one; the cast to string[] expects the value to be a
            // string array.
            if (m_CmdletRecord.Parameters[parameter.Name].GetType().IsArray)
            {
                var inputParameterValues = m_CmdletRecord.Parameters[parameter.Name] as string[];
                foreach (var value in inputParameterValues)
                {
                    // For array values the test is a substring search in the NotSupportedValue
                    // text, with ordinal case, so value B matches a list "A,B" and also "AB".
                    if (parameter.NotSupportedValue.Contains(value))
                    {
                        // parameterToRemove is created as soon as a value matches, so a failure is
                        // reported even if no entry is added below.
                        parameterToRemove = new Dictionary<string, string>();
                        isSupported = false;

                        // With no affected parameters, the error names either the replacement name
                        // or the parameter itself, paired with the offending value, and the first
                        // such value stops the loop.
                        if (parameter.AffectedParameter == null)
                        {
                            if (parameter.ReplaceParameterName != null)
                            {
                                parameterToRemove.Add(parameter.ReplaceParameterName, value);
                                break;
                            }
                            else
                            {
                                parameterToRemove.Add(parameter.Name, value);
                                break;
                            }
                        }
                        else if (parameter.AffectedParameter != null)
                        {
                            // With affected parameters, only a call that also supplies at least
                            // one of them (names split on ',') fails; every listed affected name
                            // is then recorded with a null value.
                            if (parameter.AffectedParameter.Split(',').ToList().Intersect(m_CmdletRecord.Parameters.Keys.ToList()).ToList().Count > 0)
                            {
                                isSupported = false;
                                parameterToRemove = new Dictionary<string, string>();
                                foreach (var affectedParameter in parameter.AffectedParameter.Split(',').ToList())
                                {
                                    parameterToRemove.Add(affectedParameter, null);
                                }
                                // Appending the dependency text makes m_StatusMessage non-empty,
                                // which later selects the ParameterValueDependency category.
                                m_StatusMessage.Append(string.Format(ResourceStringHandler.GetString("MSG_ERROR_PARAMETER_VALUE_DEPENDENCY"), parameter.Name, parameter.NotSupportedValue));
                            }
                        }
                    }
                }
            }
            else
            {
                var inputParameterValue = m_CmdletRecord.Parameters[parameter.Name].ToString();
                // Scalar values are matched against the comma-separated list after trimming,
                // ignoring case, so input b matches a list "A, B".
                var Array = parameter.NotSupportedValue.Split(',');

                if (Array.Select(x => x.Trim()).ToArray().Contains(inputParameterValue, StringComparer.InvariantCultureIgnoreCase))
                {
                    if (parameter.AffectedParameter == null)
                    {
                        // Here the whole NotSupportedValue text, not the single matched item, is
                        // paired with the parameter name.
                        isSupported = false;
                        parameterToRemove = new Dictionary<string, string>();
                        if (parameter.ReplaceParameterName != null)
                        {
                            parameterToRemove.Add(parameter.ReplaceParameterName, parameter.NotSupportedValue);
                        }
                        else
                        {
                            parameterToRemove.Add(parameter.Name, parameter.NotSupportedValue);
                        }
                    }
                    // A scalar value with affected parameters fails only when one of them is also
                    // supplied; otherwise parameterToRemove stays null and the value passes.
                    if (parameter.AffectedParameter != null)
                    {
                        if (parameter.AffectedParameter.Split(',').ToList().Intersect(m_CmdletRecord.Parameters.Keys.ToList()).ToList().Count > 0)
                        {
                            isSupported = false;
                            parameterToRemove = new Dictionary<string, string>();
                            foreach (var affectedParameter in parameter.AffectedParameter.Split(',').ToList())
                            {
                                parameterToRemove.Add(affectedParameter, null);
                            }
                            m_StatusMessage.Append(string.Format(ResourceStringHandler.GetString("MSG_ERROR_PARAMETER_VALUE_DEPENDENCY"), parameter.Name, parameter.NotSupportedValue));
                        }
                    }
                }
            }
            // A non-null parameterToRemove means a value rule fired; the category then depends on
            // whether any status text exists yet.
            if (parameterToRemove != null)
            {
                StatusInfo statusInfo = null;
                // An empty message means no dependency text was written, so a generic
                // value-not-supported message is added under ValueSupportability; any earlier
                // text, including from other checks, gives ParameterValueDependency instead.
                if (m_StatusMessage.ToString().Equals(string.Empty))
                {
                    m_StatusMessage.Append("\n" + ResourceStringHandler.GetString("MSG_PARAMETER_VALUE_NOT_SUPPORTED"));
                    statusInfo = new StatusInfo(StatusCategory.ValueSupportability, m_StatusMessage.ToString().Trim(), parameterToRemove);
                }
                else
                {
                    statusInfo = new StatusInfo(StatusCategory.ParameterValueDependency, m_StatusMessage.ToString().Trim(), parameterToRemove);
                }
                returnStatus = new ReturnStatus(Connection.IP, Connection.Hostname, statusInfo, StatusType.ERROR);

            }
            ErrorHandler.LogMessage(Connection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");
            // Success returns a null status; failure returns the ReturnStatus built above.
            return new Tuple<bool, object>(isSupported, returnStatus);
        }
        #endregion

    }
}
