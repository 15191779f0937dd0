/*
 * Reads iLO data over REST for one cmdlet. The static constructor deserializes the embedded
 * property-mapper XML once into GetCmdletMapper, which all instances share. Each instance
 * constructor then builds a RISCredential and fetches the iLO resource directory, but only when
 * the cmdlet record carries a Connection parameter. Last, it picks the mapper entry whose
 * ShortName matches the cmdlet.
 */
using DRARORO.Data.iLOConnector.RIS;
using DRARORO.Data.iLOConnector.RIS.DataEntity;
using System;
using System.Linq;
using DRARORO.iLO.Communication.REST.DataFile;
using System.Xml.Serialization;
using System.Xml;
using DRARORO.Framework.Core;
using DRARORO.iLO.Communication.REST.Common;
using DRARORO.iLO.Response;
using DRARORO.iLO.Common;

namespace DRARORO.iLO.Communication.REST
{
    /// <summary>
    /// Class to perform GET/SET iLO data through REST
    /// </summary>
    class RESTCommunication : CommunicationBase
    {
        internal const string ConnectedVia = "REST";
        /// <summary>
        /// Created per instance with the shared log4net logger and the current logging flag.
        /// </summary>
        internal RISConnector m_RISConnector = new RISConnector(DRARORO.Framework.Logging.Logger.GetLog4NetInstance(), DRARORO.Framework.Logging.Logger.IsLoggingEnabled());
        internal RISCredential m_RISCredential;
        internal iLOResourceDirectory m_ResourceDirectory { get; set; }
        internal CmdletConfig m_CmdletConfig = new CmdletConfig();
        internal DRARORO.iLO.Response.Connection BasicConnection { get; set; }
        internal static CmdletData[] GetCmdletMapper { get; set; }
        internal CmdletData GetSelectedCmdlet { get; set; }

        /// <summary>
        /// Without a Connection parameter, BasicConnection, m_RISCredential and m_ResourceDirectory
        /// stay null.
        /// </summary>
        internal RESTCommunication(CmdletRecord cmdletRecord)
            : base(cmdletRecord)
        {
            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.TargetSetIdentifier.Connection.ToString()))
            {
                BasicConnection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as DRARORO.iLO.Response.Connection;
                m_RISCredential = new RISCredential(BasicConnection.ConnectedVia, BasicConnection.Username, BasicConnection.Password, RISCommunicationType.iLOREST, BasicConnection.Timeout, BasicConnection.DisableCertificateAuthentication);
                m_ResourceDirectory = m_RISConnector.GetiLOResourceDirectory(m_RISCredential);
            }
            // Compares ShortName with m_CmdletShortName, ignoring case. With no match
            // FirstOrDefault gives null, and with duplicates it gives the first entry in file
            // order.
            GetSelectedCmdlet = GetCmdletMapper.Where((CmdletData cmdlet) => string.Equals(cmdlet.ShortName, m_CmdletShortName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
        }

        /// <summary>
        /// Runs once per process before the type is first used, so the XML is parsed only once. If
        /// loading throws, the runtime raises TypeInitializationException on that use of the type
        /// and on every later one.
        /// </summary>
        static RESTCommunication()
        {
            GetCmdletMapper = LoadGetParameterMapperData();
        }

        internal static CmdletData[] LoadGetParameterMapperData()
        {
            Cmdlets l_Cmdlets = null;
            CmdletData[] CmdletMapper = null;
            XmlReader l_XmlReader = DRARORO.iLO.Common.Utility.LoadEmbeddedResource("DRARORO.iLO.Communication.REST.DataFile.GetPropertyMapper.xml", "DRARORO.iLO.Communication.REST.DataFile.GetPropertyMapper.xsd");
            XmlSerializer l_XmlSerializer = new XmlSerializer(typeof(Cmdlets));
            // The XML root must be a Cmdlets element with no namespace; each repeated Cmdlet
            // element becomes one CmdletData.
            l_Cmdlets = (Cmdlets)l_XmlSerializer.Deserialize(l_XmlReader);
            if (l_Cmdlets!=null)
            {
                CmdletMapper = l_Cmdlets.Cmdlet;
            }

            return CmdletMapper;
        }
    }
}
