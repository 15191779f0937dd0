/*
 * Picks the ICommunicationModel that will run a cmdlet, based on the cmdlet's verb and short noun
 * and on the protocol the target device uses. GetCommunicationModel is the entry point. It stores
 * the CmdletRecord in m_CmdletRecord and resolves the target in one of two ways: from an IP
 * parameter, by probing the device in GetCommunicationProtocolType, or from an existing connected
 * Connection object. It then hands off to GetRESTModel, GetRIBCLModel or GetRedfishModel. Those
 * helpers read the shared m_CmdletRecord and m_IP fields, so they work only after
 * GetCommunicationModel has set them for the current call. The probe also leaves the fetched XML
 * on the record's CustomData under the key XMLDATA.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DRARORO.Framework.Core;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication;
using DRARORO.iLO.Communication.Generic.Model;
using DRARORO.iLO.Communication.REST.Model;
using DRARORO.iLO.Communication.RIBCL.Model;
using DRARORO.iLO.Communication.Redfish.Model;
using DRARORO.iLO.Response;
using System.Management.Automation;
using System.Reflection;
using DRARORO.Data.iLOConnector.EISA;
using DRARORO.Framework.Logging;

namespace DRARORO.Framework.Communication
{
    /// <summary>
    /// State passes from GetCommunicationModel to its helpers through instance fields. Each call
    /// overwrites m_CmdletRecord and m_IP. Only the IP path overwrites the credentials, so on the
    /// Connection path they keep whatever an earlier call left.
    /// </summary>
    internal class CommunicationFactory : ICommunicationFactory
    {
        /// <summary>
        /// These short-noun values are matched in the Test and Add branches of the model selectors.
        /// Connection is also compared with the first active target identifier in
        /// GetCommunicationModel.
        /// </summary>
        private const string ESKMConnection = "ESKMConnection";
        private const string Connection = "Connection";
        private const string RepositoryComponent = "RepositoryComponent";
        private const string LanguagePack = "LanguagePack";

        //Variable for passing in helmer function.
        string m_IP = String.Empty;
        /// <summary>
        /// Username and password are filled only on the IP path. They are used only when the XML
        /// probe cannot identify the server and ServerVendor.GetiLOInfo is called instead.
        /// </summary>
        string m_Username = String.Empty;
        string m_Password = string.Empty;

        /// <summary>
        /// Set at the start of GetCommunicationModel's try block. Every helper reads the verb,
        /// short noun, parameters and CustomData from it.
        /// </summary>
        private CmdletRecord m_CmdletRecord { get; set; }

        /// <summary>
        /// Short cmdlet names that may be served by the REST GetModel instead of RIBCL. The list is
        /// consulted only when a Connection object was supplied and that connection's protocol is
        /// RIBCL.
        /// </summary>
        private List<string> RESTGetSupportedCmdlets = new List<string>
        {
            "Get-SmartArrayStorageController"
        };

        /// <summary>
        /// Get ICommunicationModel object.
        /// </summary>
        /// <param name="cmdletRecord">CmdletRecord</param>
        /// <returns>ICommunicationModel</returns>
        public ICommunicationModel GetCommunicationModel(CmdletRecord cmdletRecord)
        {
            ICommunicationModel communicationModel = null;
            DRARORO.iLO.Response.Connection connection = null;
            string methodName = MethodBase.GetCurrentMethod().Name;
            // Computed before the try block, so an exception here propagates without the error
            // logging and rewrapping done by the catch below.
            string shortCmdlet = Utility.GetCmdletShortName(cmdletRecord.CmdletMetadataInformation.Verb,
                                                            cmdletRecord.CmdletMetadataInformation.ShortNoun);

            try
            {
                m_CmdletRecord = cmdletRecord;
                CommunicationProtocolType communicationProtocolType = CommunicationProtocolType.None;

                // The Find cmdlet name is built from Company and Device; for example, Company "X"
                // and Device "Y" give "Find-XY". That cmdlet returns a FindiLOModel before any
                // target lookup, and its return also skips the End log message at the bottom.
                if (m_CmdletRecord.CmdletMetadataInformation.CmdletName.Equals("Find-" + m_CmdletRecord.CmdletMetadataInformation.Company + m_CmdletRecord.CmdletMetadataInformation.Device))
                {
                    communicationModel = new FindiLOModel();
                    return communicationModel;
                }

                // Only the first active target identifier decides the path. An identifier other
                // than "IP" or Connection leaves the protocol at None.
                switch (m_CmdletRecord.ActiveTargetIdentifier[0])
                {
                    case "IP":
                        {
                            // The IP comes from the ConnectiLO IP parameter and is used both for
                            // logging and as the address the probe contacts.
                            this.m_IP = m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.IP.ToString()].ToString();

                            ErrorHandler.LogMessage(this.m_IP, methodName, Phase.Begin.ToString(), Logger.Level.INFO, cmdletRecord, false);
                            // On the username/password set, both values must be non-blank. A blank
                            // one throws, and the catch below logs it and rethrows it tied to
                            // m_IP.
                            if (m_CmdletRecord.ActiveParameterSetName.Equals(ParameterSetName.UsernamePasswordSet.ToString()))
                            {
                                if (String.IsNullOrWhiteSpace(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.Password.ToString()].ToString()) || String.IsNullOrWhiteSpace(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.Username.ToString()].ToString()))
                                {
                                    throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_ERROR_FOR_NULL_OR_EMPTY_INPUT"));
                                }

                                this.m_Username = m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.Username.ToString()].ToString();
                                this.m_Password = m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.Password.ToString()].ToString();
                            }
                            else if (m_CmdletRecord.ActiveParameterSetName.Equals(ParameterSetName.CredentialSet.ToString()))
                            {
                                // The credential set carries a PSCredential. The tuple from
                                // Utility.RetrieveUsernamePassword supplies the username as Item1
                                // and the password as Item2.
                                var credentialUserPwd = Utility.RetrieveUsernamePassword((PSCredential)cmdletRecord.Parameters[CmdletParameter.ConnectiLO.Credential.ToString()]);
                                this.m_Username = credentialUserPwd.Item1;
                                this.m_Password = credentialUserPwd.Item2;
                            }

                            // This is the only branch that contacts the device to choose the
                            // protocol, so it can be slow or fail on network errors.
                            communicationProtocolType = GetCommunicationProtocolType();
                            break;
                        }
                    case Connection:
                    {
                        // A Connection from an earlier connect must report IsConnected. Its
                        // ConnectedVia address becomes m_IP, and its stored ConnectionType is
                        // reused without probing the device again.
                        connection = m_CmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as DRARORO.iLO.Response.Connection;
                        if (!connection.IsConnected)
                        {
                            throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_INVALID_CONNECTION_OBJECT"));
                        }

                        this.m_IP = connection.ConnectedVia;
                        ErrorHandler.LogMessage(this.m_IP, methodName, Phase.Begin.ToString(), Logger.Level.INFO, m_CmdletRecord, false);
                        communicationProtocolType = GetCommunicationProtocolType(connection);
                        break;
                    }
                }

                // A protocol of None, or any value other than RIBCL and Redfish, matches no case,
                // and the method returns a null model.
                switch (communicationProtocolType)
                {
                    case CommunicationProtocolType.RIBCL:
                        // Example: Get-SmartArrayStorageController on a connection reporting iLO4
                        // and firmware 2.5 gets the REST GetModel. The same cmdlet falls back to
                        // RIBCL with firmware 2.3, on an iLO3 connection, or on the IP path, where
                        // connection is null.
                        if (connection != null && RESTGetSupportedCmdlets.Contains(shortCmdlet))
                        {
                            double? iLOFirmwareVersion = connection.iLOFirmwareVersion;
                            var iLOGeneration = connection.iLOGeneration;
                            // If the generation or firmware version is null, the lifted == and >=
                            // comparisons evaluate to false, so such connections take the RIBCL
                            // model.
                            if (iLOGeneration == iLOGenerationNumber.iLO4 && iLOGeneration.HasValue && iLOFirmwareVersion >= 2.4 && iLOFirmwareVersion.HasValue)
                                communicationModel = GetRESTModel();
                            else
                                communicationModel = GetRIBCLModel();
                        }
                        else
                            communicationModel = GetRIBCLModel();
                        break;
                    case CommunicationProtocolType.Redfish:
                        communicationModel = GetRedfishModel();
                        break;
                }
            }
            catch (Exception e)
            {
                // Any failure in the try block, including the deliberate throws above, is logged
                // at ERROR level. The log entry holds the message, the inner exception and the
                // stack trace on separate lines. A new exception built from m_IP and the original
                // message is then thrown.
                string innerMessageString = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, e.Message, e.InnerException, e.StackTrace);
                ErrorHandler.LogMessage(m_IP, methodName, "", Logger.Level.ERROR, m_CmdletRecord, false, innerMessageString);
                throw ErrorHandler.GetException(m_IP, e.Message);
            }

            // The End message is logged only when control falls through the switches, not on the
            // early Find return or on a throw.
            ErrorHandler.LogMessage(m_IP, methodName, Phase.End.ToString(), Logger.Level.INFO, m_CmdletRecord, false);
            return communicationModel;
        }

        /// <summary>
        /// Get communication REST model
        /// </summary>
        /// <returns>ICommunicationModel</returns>
        private ICommunicationModel GetRESTModel()
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            string verbName;
            ErrorHandler.LogMessage(this.m_IP, methodName, Phase.Begin.ToString(), Logger.Level.INFO, m_CmdletRecord, false);

            ICommunicationModel communicationModel = null;
            verbName = m_CmdletRecord.CmdletMetadataInformation.Verb;

            // Only the Get verb is handled, and any other verb returns null. The method is called
            // only from the RIBCL branch, for names in RESTGetSupportedCmdlets.
            switch (verbName)
            {
                // Get REST request.
                case CmdletVerb.Get:
                    {
                        communicationModel = new DRARORO.iLO.Communication.REST.Model.GetModel(m_CmdletRecord);
                        break;
                    }
            }

            // String.Format prints the model through ToString, and a null model formats as an
            // empty string, so an unmatched verb shows up here as a blank model name.
            ErrorHandler.LogMessage(this.m_IP, methodName, String.Format("REST model is {0}.", communicationModel), Logger.Level.INFO, m_CmdletRecord, false);
            ErrorHandler.LogMessage(this.m_IP, methodName, Phase.End.ToString(), Logger.Level.INFO, m_CmdletRecord, false);

            return communicationModel;
        }

        /// <summary>
        /// Get communication model.
        /// </summary>
        /// <returns>ICommunicationModel</returns>
        private ICommunicationModel GetRIBCLModel()
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            string verbName;
            ErrorHandler.LogMessage(this.m_IP, methodName, Phase.Begin.ToString(), Logger.Level.INFO, m_CmdletRecord, false);

            ICommunicationModel communicationModel = null;
            verbName = m_CmdletRecord.CmdletMetadataInformation.Verb;

            // Connect, Get, Disconnect and Update each have their own RIBCL model, and most
            // state-changing verbs share SetModel. A verb with no case here, such as Install,
            // leaves the model null.
            switch (verbName)
            {
                case CmdletVerb.Connect:
                    {
                        communicationModel = new DRARORO.iLO.Communication.RIBCL.Model.ConnectModel(m_CmdletRecord);
                        break;
                    }
                case CmdletVerb.Get:
                    {
                        communicationModel = new DRARORO.iLO.Communication.RIBCL.Model.GetModel(m_CmdletRecord);
                        break;
                    }
                case CmdletVerb.Add:
                    {
                        // Add with the LanguagePack noun is handled as an update through
                        // UpdateModel. Every other Add noun uses SetModel.
                        switch (m_CmdletRecord.CmdletMetadataInformation.ShortNoun)
                        {
                            case LanguagePack:
                                {
                                    communicationModel = new DRARORO.iLO.Communication.RIBCL.Model.UpdateModel(m_CmdletRecord);
                                    break;
                                }
                            default:
                                {
                                    communicationModel = new DRARORO.iLO.Communication.RIBCL.Model.SetModel(m_CmdletRecord);
                                    break;
                                }
                        }
                        break;
                    }
                // Backup and Restore are grouped with the set verbs here, unlike the Redfish
                // selector, which gives them download and add models.
                case CmdletVerb.Set:
                case CmdletVerb.Remove:
                case CmdletVerb.Reset:
                case CmdletVerb.Mount:
                case CmdletVerb.Dismount:
                case CmdletVerb.Invoke:
                case CmdletVerb.Register:
                case CmdletVerb.Unregister:
                case CmdletVerb.Import:
                case CmdletVerb.Clear:
                case CmdletVerb.Send:
                case CmdletVerb.Start:
                case CmdletVerb.Stop:
                case CmdletVerb.Disable:
                case CmdletVerb.Enable:
                case CmdletVerb.Backup:
                case CmdletVerb.Restore:
                    {
                        communicationModel = new DRARORO.iLO.Communication.RIBCL.Model.SetModel(m_CmdletRecord);
                        break;
                    }
                case CmdletVerb.Disconnect:
                    {
                        communicationModel = new DRARORO.iLO.Communication.RIBCL.Model.DisconnectModel(m_CmdletRecord);
                        break;
                    }
                case CmdletVerb.Test:
                    {
                        // Test with the Connection noun gets TestConnectModel, and Test with
                        // ESKMConnection is sent as a set request. Any other Test noun matches
                        // nothing and returns null.
                        switch (m_CmdletRecord.CmdletMetadataInformation.ShortNoun)
                        {
                            case Connection:
                                {
                                    communicationModel = new DRARORO.iLO.Communication.RIBCL.Model.TestConnectModel(m_CmdletRecord);
                                    break;
                                }
                            case ESKMConnection:
                                {
                                    communicationModel = new DRARORO.iLO.Communication.RIBCL.Model.SetModel(m_CmdletRecord);
                                    break;
                                }
                        }
                        break;
                    }
                case CmdletVerb.Update:
                    {
                        communicationModel = new DRARORO.iLO.Communication.RIBCL.Model.UpdateModel(m_CmdletRecord);
                        break;
                    }
            }

            ErrorHandler.LogMessage(this.m_IP, methodName, String.Format("RIBCL model is {0}.", communicationModel), Logger.Level.INFO, m_CmdletRecord, false);
            ErrorHandler.LogMessage(this.m_IP, methodName, Phase.End.ToString(), Logger.Level.INFO, m_CmdletRecord, false);

            return communicationModel;
        }

        /// <summary>
        /// Get Redfish model
        /// </summary>
        /// <returns>ICommunicationModel</returns>
        private ICommunicationModel GetRedfishModel()
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            string verbName;
            ErrorHandler.LogMessage(this.m_IP, methodName, Phase.Begin.ToString(), Logger.Level.INFO, m_CmdletRecord, false);

            ICommunicationModel communicationModel = null;
            verbName = m_CmdletRecord.CmdletMetadataInformation.Verb;

            // The mapping differs from the RIBCL selector in four places. Install joins Update on
            // UpdateModel, Restore uses AddModel, Backup uses DownloadModel, and Add with
            // RepositoryComponent uses AddModel. Verbs with no case return null.
            switch (verbName)
            {
                case CmdletVerb.Connect:
                    {
                        communicationModel = new DRARORO.iLO.Communication.Redfish.Model.ConnectModel(m_CmdletRecord);
                        break;
                    }
                case CmdletVerb.Disconnect:
                    {
                        communicationModel = new DRARORO.iLO.Communication.Redfish.Model.DisconnectModel(m_CmdletRecord);
                        break;
                    }
                case CmdletVerb.Get:
                    {
                        communicationModel = new DRARORO.iLO.Communication.Redfish.Model.GetModel(m_CmdletRecord);
                        break;
                    }
                case CmdletVerb.Test:
                    {
                        // Same rule as in the RIBCL selector. Connection gets TestConnectModel,
                        // ESKMConnection goes through SetModel, and any other noun returns null.
                        switch (m_CmdletRecord.CmdletMetadataInformation.ShortNoun)
                        {
                            case Connection:
                                {
                                    communicationModel = new DRARORO.iLO.Communication.Redfish.Model.TestConnectModel(m_CmdletRecord);
                                    break;
                                }
                            case ESKMConnection:
                                {
                                    communicationModel = new DRARORO.iLO.Communication.Redfish.Model.SetModel(m_CmdletRecord);
                                    break;
                                }
                        }
                        break;
                    }
                case CmdletVerb.Add:
                    {
                        // RepositoryComponent and LanguagePack get dedicated models; every other
                        // Add noun falls back to SetModel.
                        switch (m_CmdletRecord.CmdletMetadataInformation.ShortNoun)
                        {
                            case RepositoryComponent:
                                {
                                    communicationModel = new DRARORO.iLO.Communication.Redfish.Model.AddModel(m_CmdletRecord);
                                    break;
                                }
                            case LanguagePack:
                                {
                                    communicationModel = new DRARORO.iLO.Communication.Redfish.Model.UpdateModel(m_CmdletRecord);
                                    break;
                                }
                            default:
                                {
                                    communicationModel = new DRARORO.iLO.Communication.Redfish.Model.SetModel(m_CmdletRecord);
                                    break;
                                }
                        }
                        break;
                    }
                case CmdletVerb.Set:
                case CmdletVerb.Remove:
                case CmdletVerb.Reset:
                case CmdletVerb.Import:
                case CmdletVerb.Invoke:
                case CmdletVerb.Register:
                case CmdletVerb.Unregister:
                case CmdletVerb.Mount:
                case CmdletVerb.Dismount:
                case CmdletVerb.Clear:
                case CmdletVerb.Send:
                case CmdletVerb.Disable:
                case CmdletVerb.Start:
                case CmdletVerb.Stop:
                case CmdletVerb.Enable:
                    {
                        communicationModel = new DRARORO.iLO.Communication.Redfish.Model.SetModel(m_CmdletRecord);
                        break;
                    }
                case CmdletVerb.Update:
                case CmdletVerb.Install:
                    {
                        communicationModel = new DRARORO.iLO.Communication.Redfish.Model.UpdateModel(m_CmdletRecord);
                        break;
                    }
                case CmdletVerb.Restore:
                    {
                        communicationModel = new DRARORO.iLO.Communication.Redfish.Model.AddModel(m_CmdletRecord);
                        break;
                    }
                case CmdletVerb.Backup:
                    {
                        communicationModel = new DRARORO.iLO.Communication.Redfish.Model.DownloadModel(m_CmdletRecord);
                        break;
                    }
            }
            // As in the other selectors, a null model is logged as an empty name rather than
            // raising an error.
            ErrorHandler.LogMessage(this.m_IP, methodName, String.Format("Redfish model is {0}.", communicationModel), Logger.Level.INFO, m_CmdletRecord, false);
            ErrorHandler.LogMessage(this.m_IP, methodName, Phase.End.ToString(), Logger.Level.INFO, m_CmdletRecord, false);

            return communicationModel;
        }

        /// <summary>
        /// Get the communication protocol type
        /// </summary>
        /// <returns>CommunicationProtocolType</returns>
        private CommunicationProtocolType GetCommunicationProtocolType()
        {
            // Decides the protocol from the device's generation. The method first reads the XML
            // data page at the built URL. Only if that page gives no usable server info does it
            // fall back to ServerVendor.GetiLOInfo with the stored credentials.
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(m_IP, methodName, Phase.Begin.ToString(), Logger.Level.INFO, m_CmdletRecord, false);

            var communicationProtocolType = CommunicationProtocolType.None;

            // If we need to get iLOInfo by information retrieved by "wget" command, following code can be used to build URL.
            // URL string can be used as parameter for Utilityr.GetiLOXmlData().
            string url = Utility.FormatURL(this.m_IP, string.Empty, "https://{0}/xmldata?item=All", true);
            // The XML request reads the timeout by the FindiLO.Timeout parameter name, while the
            // fallback below reads it by ConnectiLO.Timeout. Parameters must hold an entry for
            // each name that gets used.
            int iTimeOut = m_CmdletRecord.Parameters[CmdletParameter.FindiLO.Timeout.ToString()].ToString().ToInt32();

            string iLOGeneration = string.Empty;
            double? iLOFirmwareVersion = 0;
            string serverInfo = string.Empty;
            ErrorHandler.LogMessage(m_IP, methodName, "Getting iLO information.", Logger.Level.INFO, m_CmdletRecord, true);
            ErrorHandler.LogMessage(m_IP, methodName, String.Format("URL:{0}", url), Logger.Level.INFO, m_CmdletRecord, false);
            // The document is stored under XMLDATA before any check, so it stays on the record
            // even when a later check throws.
            XmlDocument document = Utility.GetiLOXmlData(url, iTimeOut);

            // Store XML document in customData for using in REST model.
            m_CmdletRecord.CustomData["XMLDATA"] = document;

            // The text of the RIMP root decides whether the XML carries data. If it does, the
            // generation comes from MP/PN, the firmware from MP/FWRI as a nullable double, and the
            // server product name from HSI/SPN.
            if (!String.IsNullOrEmpty(document.SelectSingleNode("/RIMP").InnerText.ToString()))
            {
                iLOGeneration = document.SelectSingleNode("/RIMP/MP/PN").InnerText;
                iLOFirmwareVersion = document.SelectSingleNode("/RIMP/MP/FWRI").InnerText.ToNullableDouble();
                serverInfo = document.SelectSingleNode("/RIMP/HSI/SPN").InnerText;
            }
            // The fallback runs when the XML is empty, when the product name is empty, or when the
            // product name lacks the expected substring in a case-insensitive match. serverInfo
            // keeps its XML value, so the log below may show it even when fallback values are
            // used.
            if (String.IsNullOrEmpty(document.SelectSingleNode("/RIMP").InnerText.ToString()) || String.IsNullOrEmpty(serverInfo) || !serverInfo.Contains("Proliant", StringComparison.InvariantCultureIgnoreCase))
            {
                // Try eisa connect.
                var serverVendor = new ServerVendor(Logger.GetLog4NetInstance(), Logger.IsLoggingEnabled());
                // The fallback uses m_IP, the stored credentials, the ConnectiLO timeout and the
                // DisableCertificateAuthentication flag. An empty EISA_ID in the result means no
                // server info and throws.
                var iLOInfo = serverVendor.GetiLOInfo(this.m_IP, this.m_Username, this.m_Password, Convert.ToInt32(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.Timeout.ToString()]), Convert.ToBoolean(m_CmdletRecord.Parameters[CmdletParameter.ConnectiLO.DisableCertificateAuthentication.ToString()]));

                if (String.IsNullOrEmpty(iLOInfo.EISA_ID))
                {
                    throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_ERROR_SERVER_INFO_NOT_FOUND"));
                }
                // Fallback values replace any generation and firmware version read from the XML.
                iLOGeneration = iLOInfo.iLOGeneration;
                iLOFirmwareVersion = iLOInfo.iLOFirmwareVersion;
            }

            // Check whether iLO
            if (!iLOConstant.IntegratedLightsOut.Any((x) => iLOGeneration.Contains(x)))
            {
                // Reached when the generation text contains none of the entries in
                // iLOConstant.IntegratedLightsOut. One example is an empty generation left by a
                // blank PN node while the product name check still passed.
                throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_ERROR_NOT_iLO"));
            }

            // Utility.GetiLOVersion turns the generation text into a number that is cast to
            // iLOGenerationNumber. A number that matches no named member reaches the default case
            // below.
            var iLOGenerationNumber = (iLOGenerationNumber)Utility.GetiLOVersion(iLOGeneration);

            ErrorHandler.LogMessage(m_IP, methodName, "iLO information retrieved.", Logger.Level.INFO, m_CmdletRecord, true);
            ErrorHandler.LogMessage(m_IP, methodName, String.Format("iLOGeneration: {0}", iLOGenerationNumber), Logger.Level.INFO, m_CmdletRecord, false);
            ErrorHandler.LogMessage(m_IP, methodName, String.Format("ServerInfo: {0}", serverInfo), Logger.Level.INFO, m_CmdletRecord, false);
            ErrorHandler.LogMessage(m_IP, methodName, String.Format("iLOFirmwareVersion: {0}", iLOFirmwareVersion), Logger.Level.INFO, m_CmdletRecord, false);


            // iLO3 and iLO4 map to RIBCL and iLO5 maps to Redfish. Any other generation throws
            // MSG_PLATFORM_NOT_SUPPORT, formatted with the raw generation text rather than the
            // number.
            switch (iLOGenerationNumber)
            {
                case iLOGenerationNumber.iLO3:
                case iLOGenerationNumber.iLO4:
                    {
                        communicationProtocolType = CommunicationProtocolType.RIBCL;
                        break;
                    }
                case iLOGenerationNumber.iLO5:
                    {
                        communicationProtocolType = CommunicationProtocolType.Redfish;
                        break;
                    }
                default:
                    {
                        throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_PLATFORM_NOT_SUPPORT"), iLOGeneration));
                    }
            }

            ErrorHandler.LogMessage(this.m_IP, methodName, String.Format("Communication Protocol Type is {0}.", communicationProtocolType), Logger.Level.INFO, m_CmdletRecord, true);
            ErrorHandler.LogMessage(m_IP, methodName, Phase.End.ToString(), Logger.Level.INFO, m_CmdletRecord, false);

            return communicationProtocolType;
        }

        /// <summary>
        /// Get the communication protocol type
        /// </summary>
        /// <param name="connection"></param>
        /// <returns>CommunicationProtocolType</returns>
        private CommunicationProtocolType GetCommunicationProtocolType(DRARORO.iLO.Response.Connection connection)
        {
            // Returns the protocol recorded on the Connection when it was created, with no network
            // call. The caller applies the REST generation and firmware rule afterward.
            return connection.ConnectionType;
        }
    }
}
