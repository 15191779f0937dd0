/*
 * Plain data holders that pair a cmdlet name with its URL mappers, each linking an OData type, a
 * URL and a JSON type.
 */
namespace DRARORO.iLO.Communication.REST.Common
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
    }
}
