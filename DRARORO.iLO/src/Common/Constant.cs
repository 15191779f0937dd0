/*
 * Groups the module's fixed values as compile-time constants in static classes. These are dotted
 * names of XML mapper files with their XSD schemas, URL and query format strings that get their
 * values from string.Format, Redfish and OData key names, cmdlet verbs and nouns, output-type
 * names, and begin and end log texts. Because every value is const, each one can be used in
 * attribute arguments such as Cmdlet and ValidateSet.
 */
namespace DRARORO.iLO.Common
{
    static class RESTConstant
    {
        /// <summary>
        /// The REST get mapper's schema and data file share one dotted prefix and differ only in
        /// the .xsd and .xml ending, so keep the two in step when renaming either.
        /// </summary>
        internal const string RESTGetMapperSchemaFile = "DRARORO.iLO.Communication.REST.DataFile.GetPropertyMapper.xsd";
        internal const string RESTGetMapperXMLFile = "DRARORO.iLO.Communication.REST.DataFile.GetPropertyMapper.xml";
        internal const string RESTURLFormat = "https://{0}";
    }

    static class RedfishConstant
    {
        /// <summary>
        /// The Redfish side has two schema and data pairs, one for the get mapper and one for the
        /// set mapper, named the same way as the REST pair.
        /// </summary>
        internal const string RedfishConfigXMLSchemaFile = "DRARORO.iLO.Communication.Redfish.DataFile.GetParameterMapper.xsd";
        internal const string RedfishConfigXMLFile = "DRARORO.iLO.Communication.Redfish.DataFile.GetParameterMapper.xml";
        internal const string ParameterMapperXMLSchemaFile = "DRARORO.iLO.Communication.Redfish.DataFile.SetParameterMapper.xsd";
        internal const string ParameterMapperXMLFile = "DRARORO.iLO.Communication.Redfish.DataFile.SetParameterMapper.xml";
        internal const string RedfishURLFormat = "https://{0}";
        /// <summary>
        /// OData annotation key whose value is the number of entries in a collection's Members
        /// array.
        /// </summary>
        internal const string MemberOdataIDCount = "Members@odata.count";
        internal const string Array = "Array";
        internal const string ObjectArray = "ObjectArray";
        /// <summary>
        /// OData annotation key that holds a resource's URI inside a Redfish payload.
        /// </summary>
        internal const string OdataID = "@odata.id";
        /// <summary>
        /// Media type for request bodies sent as JSON.
        /// </summary>
        internal const string HttpWebRequestContentType = "application/json";
        internal const string HttpPushUri = "https://{0}/cgi-bin/uploadFile";
        internal const string RestoreFileUri = "https://{0}/cgi-bin/uploadRestoreFile";
        /// <summary>
        /// ManagerAccountCollection, ComputerSystem, UpdateService and Manager are Redfish resource
        /// type names.
        /// </summary>
        internal const string GetUserSetPrivOdataType = "ManagerAccountCollection";
        /// <summary>
        /// OData $filter with two slots: {0} goes inside single quotes as the user name, and {1} is
        /// the name of a property compared with 'true'. For example, string.Format(UserPrivQuery,
        /// "admin", "P") gives "?$filter=(UserName eq 'admin' and P eq 'true')".
        /// </summary>
        internal const string UserPrivQuery = "?$filter=(UserName eq '{0}' and {1} eq 'true')";
        internal const string GetTPMODataType = "ComputerSystem";
        /// <summary>
        /// $select that narrows the reply to the state of the first entry in TrustedModules.
        /// </summary>
        internal const string TPMQuery = "?$select=TrustedModules[0].Status.State";
        /// <summary>
        /// Relative root path of the Redfish service, with no leading slash and a trailing one.
        /// </summary>
        internal const string RootUri = "redfish/v1/";
        internal const string UpdateServiceOdataType = "UpdateService";
        /// <summary>
        /// Path in bracket notation that selects the HttpPushUri property of a JSON object.
        /// </summary>
        internal const string HttpPushUriTraversalPath = "['HttpPushUri']";
        /// <summary>
        /// $select listing two comma-separated property paths, so only those two values come back.
        /// </summary>
        internal const string UpdateServiceFilterQuery = "?$select=Oem.Draroro.State,Oem.Draroro.Result.MessageId";
        internal const string ManagerOdataType = "Manager";


    }

    /// <summary>
    /// The PowerShell verbs the communication factory chooses a model by.
    /// </summary>
    static class CmdletVerb
    {
        internal const string Add = "Add";
        internal const string Backup = "Backup";
        internal const string Clear = "Clear";
        internal const string Connect = "Connect";
        internal const string Disable = "Disable";
        internal const string Disconnect = "Disconnect";
        internal const string Dismount = "Dismount";
        internal const string Enable = "Enable";
        internal const string Get = "Get";
        internal const string Import = "Import";
        internal const string Install = "Install";
        internal const string Invoke = "Invoke";
        internal const string Mount = "Mount";
        internal const string Register = "Register";
        internal const string Remove = "Remove";
        internal const string Reset = "Reset";
        internal const string Restore = "Restore";
        internal const string Send = "Send";
        internal const string Set = "Set";
        internal const string Start = "Start";
        internal const string Stop = "Stop";
        internal const string Test = "Test";
        internal const string Unregister = "Unregister";
        internal const string Update = "Update";
    }

    /// <summary>
    /// Characters that are written as character references in RIBCL values.
    /// </summary>
    static class ResourceStringConstant
    {
        internal const string Space = " ";
        internal const string GreaterThan = ">";
    }

    static class CommandBeginEndMessage
    {
        /// <summary>
        /// Same texts as Constants.Begin and Constants.End, and as Phase.Begin.ToString() and
        /// Phase.End.ToString().
        /// </summary>
        internal const string BEGIN = "Begin";
        internal const string END = "End";
    }

    /// <summary>
    /// Cmdlet nouns, as constants for the Cmdlet attribute.
    /// </summary>
    static class CmdletNoun
    {
        internal const string HPEiLOKerberosConfig = "HPEiLOKerberosConfig";
        internal const string HPEiLOLicense = "HPEiLOLicense";
        internal const string HPEiLOLanguage = "HPEiLOLanguage";
        internal const string HPEiLOLoginSecurityBanner = "HPEiLOLoginSecurityBanner";
    }

    /// <summary>
    /// Slot indices and IDs of the three fixed RIBCL alert destinations; OutputType values and log
    /// texts.
    /// </summary>
    static class Constants
    {
        internal const int Zero = 0;
        internal const int One = 1;
        internal const int Two = 2;
        internal const int Three = 3;
        /// <summary>
        /// Same texts as CmdletOutputType and as the OutputType enum member names, so
        /// Enum.Parse(typeof(OutputType), Constants.RawRequest) returns OutputType.RawRequest.
        /// </summary>
        internal const string Object = "Object";
        internal const string RawRequest = "RawRequest";
        internal const string RawResponse = "RawResponse";
        internal const string Begin = "Begin";
        internal const string End = "End";
        internal const string EmptyString = "";
    }

    /// <summary>
    /// The OutputType values, as constants for ValidateSet.
    /// </summary>
    static class CmdletOutputType
    {
        internal const string Object = "Object";
        internal const string RawRequest = "RawRequest";
        internal const string RawResponse = "RawResponse";
    }

    /// <summary>
    /// Who can apply an install-set or repository component.
    /// </summary>
    static class UpdatableBy
    {
        internal const string Bmc = "Bmc";
        internal const string Uefi = "Uefi";
        internal const string RuntimeAgent = "RuntimeAgent";
    }

    /// <summary>
    /// Cmdlet nouns and names used in the attributes of the firmware cmdlets.
    /// </summary>
    static class Tokens
    {
        internal const string DRARORO = "DRARORO";
        internal const string iLO = "iLO";
        internal const string HPEiLOFirmwareInventory = "HPEiLOFirmwareInventory";
        internal const string HPEiLOFirmwareVerificationLastScanResult = "HPEiLOFirmwareVerificationLastScanResult";
        internal const string HPEiLOFirmwareVerificationScanSetting = "HPEiLOFirmwareVerificationScanSetting";
        /// <summary>
        /// These are built from the CmdletOutputType constants rather than from copied text, so the
        /// two sets cannot drift apart, and both stay usable in attribute arguments.
        /// </summary>
        internal const string OutputTypeObject = CmdletOutputType.Object;
        internal const string OutputTypeRawRequest = CmdletOutputType.RawRequest;
        internal const string OutputTypeRawResponse = CmdletOutputType.RawResponse;
    }
}
