using System.Collections.Generic;

namespace DRARORO.iLO.Common
{
    /// <summary>
    /// Defines iLO Constants
    /// </summary>
    internal static class iLOConstant
    {
        internal const string iLOXmlDataURL = "https://{0}/xmldata?item=All";
        internal const string iLOParentNode = "/RIMP";
        internal const string ServerPlatformXMlNode = "/RIMP/HSI/SPN";
        internal const string iLOFirmwareVersionNode = "/RIMP/MP/FWRI";
        internal const string iLOVersionNode = "/RIMP/MP/PN";
        internal const string RequestContentType = "text/xml";
        internal const string OutputTypeDelimiter = "\n----------------------------------------------------------------------\n";
        internal const string XMLData = "XMLDATA";
        internal const string ValidateParameterXMLSchemaFile = "DRARORO.iLO.Common.DataFile.NotSupportedParameter.xsd";
        internal const string ValidateParameterXMLFile = "DRARORO.iLO.Common.DataFile.NotSupportedParameter.xml";
        internal const string Cmdlet = "Cmdlet";
        internal const string ShortNoun = "ShortNoun";
        internal const string Verb = "Verb";
        internal const string ShortName = "ShortName";
        internal const string ParameterValue = "ParameterValue";
        internal const string ParameterName = "ParameterName";
        internal const string MethodBegin = "Begin";
        internal const string MethodEnd = "End";
        internal const string DataEntity = "DataEntity";
        internal const string LineSeparator = "\n";
        internal const string CommaSeparator = ", ";
        internal const char SemicolonDelimiter = ';';
        internal const char CommaDelimiter = ',';
        internal const string NotApplicable = "N/A";

        /// <summary>
        /// Specified the raw response format for verbose output/debug logging.
        /// {0}- represents Target System
        /// {1}- represents URL of the HTTP request
        /// {2}- represents the content type of HTTP request
        /// {3}- represents the HTTP response string
        /// </summary>
        internal const string RawResponseFormat = "Target: {0}\nURL: {1}\nContentType: {2}\nResponse: {3}";

        /// <summary>
        /// Specified the raw request format for verbose output/debug logging.
        /// {0}- represents Target System
        /// {1}- represents URL of the HTTP request
        /// {2}- represents HTTP method of the HTTP request
        /// {3}- represents the content type of HTTP request
        /// {4}- represents the HTTP request payload
        /// </summary>
        internal const string RawRequestFormat = "Target: {0}\nURL: {1}\nHTTPMethod: {2}\nContentType: {3}\nPayload: {4}";
        internal const string UploadRequestContentType = "multipart/form-data";
        internal const string ContentType = "multipart/form-data; boundary=";
        internal const string Boundary = "----WebKitFormBoundaryB";
        internal const string Headers = "Chunked";
        internal const string FileContentType = "application/octet-stream";
        internal const string FileBody = "--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n";
        internal const string OtherBody = "--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}";
        internal const string XAuthToken = "X-Auth-Token";
        internal const string Cookie = "Cookie";
        internal const string Parameters = "parameters";
        internal const string File = "file";
        internal const string CompSigFile = "compSigFile";
        internal const string FileType = "fileType";
        internal const string SessionKey = "sessionKey";
        internal const string UrlRegex = "/((?:https?\\:\\/\\/|www\\.)(?:[-a-z0-9]+\\.)*[-a-z0-9]+.*)/i";
        internal const string EnUS = "en-US";
        internal static List<string> IntegratedLightsOut = new List<string>() { "Integrated Lights-Out", "iLO" };
        internal static readonly System.Text.Encoding EncodingType = System.Text.Encoding.UTF8;
    }
}
