/*
 * Holds, per cmdlet name, an array of UrlMapper entries; each pairs an OData type with a URL and a
 * JSON type, and can be tied to a named parameter and its value. Both classes are visible only
 * inside this assembly.
 */
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.Redfish;
using DRARORO.Data.iLOConnector.RIS.DataEntity;
using DRARORO.Data.iLOConnector.RIS.JSON;

namespace DRARORO.iLO.Communication.Redfish.Common
{
    internal class CmdletConfig
    {
        internal string CmdletName { get; set; }
        internal UrlMapper[] UrlMapper { get; set; }
    }

    internal class UrlMapper
    {
        internal string OdataType { get; set; }
        internal string URL { get; set; }
        internal string JSONType { get; set; }
        internal string DependantParameterName { get; set; }
        internal string DependantParameterValue { get; set; }
    }
}
