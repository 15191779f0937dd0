using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;
using DRARORO.Data.iLOConnector.HTTP;
using DRARORO.Data.iLOConnector.RIS;
using DRARORO.Framework.Core;
using DRARORO.iLO.Response.Redfish;

namespace DRARORO.iLO.Common
{
    /// <summary>
    /// Helpers shared by the communication models and the cmdlets.
    /// </summary>
    internal static class Utility
    {
        /// <summary>
        /// Fills the host into a URL format: the IP (with its port) when useIP is set or no host name is known,
        /// else the host name. A bare IPv6 address is put in brackets.
        /// </summary>
        internal static string FormatURL(string ip, string hostname, string urlFormat, bool useIP)
        {
            string host = useIP || string.IsNullOrEmpty(hostname) ? ip : hostname;
            if (IsIPv6(host) && !host.StartsWith("["))
            {
                host = "[" + host + "]";
            }
            return string.Format(urlFormat, host);
        }

        /// <summary>
        /// Reads the controller's anonymous XML data, not checking its certificate.
        /// </summary>
        internal static XmlDocument GetiLOXmlData(string url, int timeoutSeconds)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            request.Timeout = timeoutSeconds * 1000;
            request.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
            using (WebResponse response = request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                XmlDocument document = new XmlDocument();
                document.Load(stream);
                return document;
            }
        }

        /// <summary>
        /// The generation number in a controller product name such as "Integrated Lights-Out 5 (iLO 5)" or "iLO4".
        /// </summary>
        internal static int GetiLOVersion(string productName)
        {
            Match match = Regex.Match(productName ?? string.Empty, @"iLO\s*(\d+)");
            return match.Success ? int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) : 0;
        }

        /// <summary>
        /// The generation number in a server generation such as "Gen10".
        /// </summary>
        internal static int GetServerVersion(string serverGeneration)
        {
            Match match = Regex.Match(serverGeneration ?? string.Empty, @"\d+");
            return match.Success ? int.Parse(match.Value, CultureInfo.InvariantCulture) : 0;
        }

        /// <summary>
        /// The name the data files know a cmdlet by: verb, dash, short noun.
        /// </summary>
        internal static string GetCmdletShortName(string verb, string shortNoun)
        {
            return verb + "-" + shortNoun;
        }

        internal static Tuple<string, string> RetrieveUsernamePassword(PSCredential credential)
        {
            return new Tuple<string, string>(credential.UserName, credential.GetNetworkCredential().Password);
        }

        /// <summary>
        /// Splits "host:port", "[v6]:port" or a bare address into the host and the port (empty when none).
        /// </summary>
        internal static Tuple<string, string> SplitIPAndPortNumber(string target)
        {
            Match bracketed = Regex.Match(target, @"^\[(?<host>[^\]]+)\](:(?<port>\d+))?$");
            if (bracketed.Success)
            {
                return new Tuple<string, string>(bracketed.Groups["host"].Value, bracketed.Groups["port"].Value);
            }
            int colon = target.LastIndexOf(':');
            if (colon > 0 && target.IndexOf(':') == colon)
            {
                return new Tuple<string, string>(target.Substring(0, colon), target.Substring(colon + 1));
            }
            return new Tuple<string, string>(target, string.Empty);
        }

        internal static bool IsIPv4(string target)
        {
            IPAddress address;
            return IPAddress.TryParse(target, out address) && address.AddressFamily == AddressFamily.InterNetwork && target.Count(c => c == '.') == 3;
        }

        internal static bool IsIPv6(string target)
        {
            IPAddress address;
            return IPAddress.TryParse(target.Trim('[', ']'), out address) && address.AddressFamily == AddressFamily.InterNetworkV6;
        }

        /// <summary>
        /// The target a record's log lines name: its connection's address, else its IP parameter.
        /// </summary>
        internal static string GetTargetValue(CmdletRecord cmdletRecord)
        {
            object value;
            if (cmdletRecord.Parameters.TryGetValue(CommonInputParameter.Connection.ToString(), out value) && value is Response.Connection)
            {
                return ((Response.Connection)value).ConnectedVia;
            }
            if (cmdletRecord.Parameters.TryGetValue(CmdletParameter.ConnectiLO.IP.ToString(), out value) && value != null)
            {
                return value.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Opens a data file embedded in this assembly, checked against its embedded schema unless no schema is named.
        /// </summary>
        internal static XmlReader LoadEmbeddedResource(string xmlResource, string xsdResource)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            XmlReaderSettings settings = new XmlReaderSettings();
            if (!string.IsNullOrEmpty(xsdResource))
            {
                settings.Schemas.Add(null, XmlReader.Create(assembly.GetManifestResourceStream(xsdResource)));
                settings.ValidationType = ValidationType.Schema;
            }
            return XmlReader.Create(assembly.GetManifestResourceStream(xmlResource), settings);
        }

        /// <summary>
        /// The enum member whose Description occurs in the message, else the type's default member.
        /// </summary>
        internal static T GetValueFromDescription<T>(string message) where T : struct
        {
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                DescriptionAttribute description = field.GetCustomAttribute<DescriptionAttribute>();
                if (description != null && message.Contains(description.Description))
                {
                    return (T)field.GetValue(null);
                }
            }
            return default(T);
        }

        /// <summary>
        /// The @odata.id of the first resource of the type in the connection's resource directory, or null.
        /// </summary>
        internal static string GetODataIdFromResourceDirectory(RISConnector connector, RedfishConnection connection, string odataType, string traversalPath = "", System.Collections.Generic.List<HttpMethodType> httpMethods = null)
        {
            var instance = connector.FilteriLOResourceFirstOrDefault(connection.Session, odataType, httpMethods, traversalPath);
            return instance == null ? null : instance.odataid;
        }
    }
}
