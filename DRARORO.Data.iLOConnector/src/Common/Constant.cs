namespace DRARORO.Data.iLOConnector.Common
{
    /// <summary>
    /// Defines some constant values.
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// Message when a required property for a given target is not supplied.
        /// </summary>
        internal const string MSG_MISSING_PROPERTY_EXCEPTION = "Property value not supplied for {0}.";

        internal const string iLORIBCLUrl = "https://{0}/ribcl";

        internal const string iLO_SMBIOS_RIBCLCommand = "<RIBCL version=\"2.30\"> \r\n\t\t\t<LOGIN USER_LOGIN = \"{0}\" PASSWORD = \"{1}\"> \r\n\t\t\t<SERVER_INFO MODE = \"READ\"> <GET_HOST_DATA/>\r\n\t\t\t</SERVER_INFO>\r\n\t\t\t</LOGIN>\r\n\t\t\t</RIBCL>";

        internal const string iLO_FW_RIBCLCommand = "<RIBCL VERSION = \"2.30\" >\r\n\t\t\t<LOGIN USER_LOGIN = \"{0}\" PASSWORD = \"{1}\"> \r\n\t\t\t<RIB_INFO MODE = \"read\" >\r\n\t\t\t<GET_FW_VERSION />\r\n\t\t\t</RIB_INFO >\r\n\t\t\t</LOGIN >\r\n\t\t\t</RIBCL >";

        internal const string XmlTag = "<?xml version=\"1.0\"?>";

        internal const string RIBCL = "RIBCL";

        internal const string STATUS = "STATUS";

        internal const string NoErrorStatusMsg = "No error";

        internal const string NoErrorStatusCode = "0x0000";

        internal const string MESSAGE = "MESSAGE";

        internal const string RESPONSE = "RESPONSE";

        internal const string RibclStartTagRegex = "<RIBCL VERSION=\"\\d.\\d{2}\">";

        internal const string RibclEndTag = "</RIBCL>";

        internal const string EmptySpaceRegex = "\\s+";

        internal const string ResponseWithNoError = "<RESPONSE STATUS=\"0x0000\" MESSAGE='No error' />";

        internal const string EISA_MapperXmlFile = "DRARORO.Data.iLOConnector.EISA.EISA_Mapper.xml";

        internal const string MethodBegin = "Begin";

        internal const string MethodEnd = "End";

        internal const string RedfishRootUri = "redfish/v1/";

        internal const string Query = "?$select=Oem.Draroro.Manager[0].ManagerFirmwareVersion,Oem.Draroro.Manager[0].ManagerType";
    }

    /// <summary>
    /// Gen of the target Integrated Lights Out.
    /// </summary>
    public enum iLOGenerationNumber
    {
        /// <summary>
        /// iLO3
        /// </summary>
        iLO3 = 3,

        /// <summary>
        /// iLO4
        /// </summary>
        iLO4 = 4,

        /// <summary>
        /// iLO5
        /// </summary>
        iLO5 = 5
    }

    /// <summary>
    /// Generation Number
    /// </summary>
    public enum ServerGenerationNumber
    {
        /// <summary>
        /// No Target
        /// </summary>
        None = 0,

        /// <summary>
        /// Proliant GEN7
        /// </summary>
        GEN7 = 7,

        /// <summary>
        /// Proliant GEN8
        /// </summary>
        GEN8 = 8,

        /// <summary>
        /// Proliant GEN9
        /// </summary>
        GEN9 = 9,

        /// <summary>
        /// Proliant GEN10
        /// </summary>
        GEN10 = 10,
    }
}
