/*
 * Collects the fixed strings used to build, send and read RIBCL XML requests. These include
 * endpoint URL templates, names of embedded data files, response status texts, regular expressions
 * and a ready request template.
 */
namespace DRARORO.iLO.Common
{
    /// <summary>
    /// Define RIBCL Constants.
    /// </summary>
    internal static class RIBCLConstant
    {
        internal const string RibclVersion = "2.30";
        /// <summary>
        /// {0} is filled with the target host name or IP through string.Format.
        /// </summary>
        internal const string RIBCLUrl = "https://{0}/ribcl";
        internal const string RIBCLCommandXMLFile = "DRARORO.iLO.Communication.RIBCL.DataFile.RIBCLCommand.xml";
        internal const string ParameterMapperXMLSchemaFile = "DRARORO.iLO.Communication.RIBCL.DataFile.ParameterMapper.xsd";
        internal const string ParameterMapperXMLFile = "DRARORO.iLO.Communication.RIBCL.DataFile.ParameterMapper.xml";
        internal const string SucceessStatusCode = "0x0000";
        internal const string ResponseNoError = "No error";
        internal const string ResponseWarning = "Warning";
        internal const string ResponseCaution = "Caution";
        internal const string XmlTag = "<?xml version=\"1.0\"?>";
        internal const string RibclEndTag = "</RIBCL>";
        internal const string RibclStartTagRegex = "<RIBCL VERSION=\"\\d.\\d{2}\">";
        internal const string RibclStartTag = "<RIBCL Version=\"2.22\">";
        internal const string EmptySpaceRegex = "\\s+";
        internal const string ResponseWithNoError = "<RESPONSE STATUS=\"0x0000\" MESSAGE='No error' />";
        /// <summary>
        /// Used as a pattern together with MaskedPasswordExpression as its replacement:
        /// PASSWORD="abc123" becomes PASSWORD="****".
        /// </summary>
        internal const string PasswordExpression = "PASSWORD=\"\\w*\"";
        internal const string MaskedPasswordExpression = "PASSWORD=\"****\"";
        internal const string UpdateFirmwareFileRIBCLURL = @"https://{0}/cgi-bin/uploadRibclFiles";
        /// <summary>
        /// {0} and {1} take the login name and password. Each doubled quote is a verbatim-string
        /// escape for one double-quote character in the XML.
        /// </summary>
        internal const string TestiLOResetRIBCLCommand = @"<RIBCL VERSION=""2.30"">
			<LOGIN USER_LOGIN = ""{0}"" PASSWORD = ""{1}"">
				<SERVER_INFO MODE = ""READ"">
					<GET_SERVER_NAME/>
				</SERVER_INFO >
			</LOGIN >
			</RIBCL>";

        /// <summary>
        /// The five characters that XML treats specially in text and attribute values.
        /// </summary>
        internal static string[] EntityCharacters = { "&", "<", ">", "'", "\"" };
    }
}
