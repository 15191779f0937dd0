/*
 * Classes for reading the cmdlet mapper XML files with XmlSerializer, where each root element
 * holds repeated Cmdlet elements, each Cmdlet holds Mapper elements, and each Mapper holds
 * parameter elements. On the get side, GetModel walks the selected cmdlet's mappers. It resolves
 * one URL per mapper, adds a query string, and maps each parameter Name to its RedfishName.
 */
namespace DRARORO.iLO.Communication.Redfish.DataFile
{
    using System.Xml.Serialization;

    // ---------------- GetParameterMapper.xml ----------------
    [XmlType(AnonymousType = true)]
    [XmlRoot("Cmdlets", Namespace = "", IsNullable = false)]
    public class Cmdlets
    {
        [XmlElement("Cmdlet")]
        public CmdletData[] Cmdlet { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class CmdletData
    {
        [XmlElement("Mapper")]
        public CmdletMapper[] Mapper { get; set; }
        [XmlAttribute] public string ShortName { get; set; }
        /// <summary>
        /// In the Flat case this is passed to Type.GetType, so it must name a type that resolves
        /// from there.
        /// </summary>
        [XmlAttribute] public string ResponseType { get; set; }
        /// <summary>
        /// GetModel's switch compares these exact strings, and any other value leaves its output
        /// null.
        /// </summary>
        [XmlAttribute] public string ModelType { get; set; }      // "Flat" | "Hierarchial"
    }

    [XmlType(AnonymousType = true)]
    public class CmdletMapper
    {
        [XmlElement("Parameters")]
        public CmdletMapperParameters[] Parameters { get; set; }
        [XmlAttribute] public string ODataType { get; set; }
        /// <summary>
        /// Comma-separated HttpMethodType names, each read with a case-sensitive Enum.Parse, so a
        /// space after a comma throws.
        /// </summary>
        [XmlAttribute] public string SupportedHttpMethod { get; set; }
        [XmlAttribute] public string TraversalPath { get; set; }
        [XmlAttribute] public string TraversalType { get; set; }
        /// <summary>
        /// Used as a dictionary key per cmdlet, so two mappers sharing a JSONType make the Add
        /// throw.
        /// </summary>
        [XmlAttribute] public string JSONType { get; set; }
        /// <summary>
        /// The fallback query suffix. If it contains "select", the RedfishNames are appended, so
        /// "?$select" with A and B becomes "?$select=A,B".
        /// </summary>
        [XmlAttribute] public string Query { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class CmdletMapperParameters
    {
        /// <summary>
        /// Must be unique across all mappers of one cmdlet, since it is added as a dictionary key.
        /// </summary>
        [XmlAttribute] public string Name { get; set; }
        /// <summary>
        /// Every occurrence of this text in the flat JSON, in values as well as keys, is replaced
        /// by Name.
        /// </summary>
        [XmlAttribute] public string RedfishName { get; set; }
        /// <summary>
        /// A format string whose {0} receives the value of the user parameter whose key equals
        /// Name.
        /// </summary>
        [XmlAttribute] public string Query { get; set; }
    }

    // ---------------- SetParameterMapper.xml ----------------
    [XmlType(AnonymousType = true)]
    [XmlRoot("Cmdlets", Namespace = "", IsNullable = false)]
    public class SetCmdlets
    {
        [XmlElement("Cmdlet")]
        public CmdletsCmdlet[] Cmdlet { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class CmdletsCmdlet
    {
        [XmlElement("Mapper")]
        public CmdletsCmdletMapper[] Mapper { get; set; }
        [XmlAttribute] public string ShortName { get; set; }
        /// <summary>
        /// XmlSerializer matches the attribute text to an enum member name, and unmatched text
        /// fails deserialization.
        /// </summary>
        [XmlAttribute] public DRARORO.Data.iLOConnector.ExecutionContext ExecutionContext { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class CmdletsCmdletMapper
    {
        [XmlElement("Parameter")]
        public CmdletsCmdletMapperParameter[] Parameter { get; set; }
        [XmlAttribute] public string ODataType { get; set; }
        [XmlAttribute] public string TraversalPath { get; set; }
        [XmlAttribute] public string SupportedHttpMethod { get; set; }
        [XmlAttribute] public string HTTPMethod { get; set; }
        [XmlAttribute] public string Query { get; set; }
        [XmlAttribute] public string QueryParameter { get; set; }
        [XmlAttribute] public string QuerySelectNode { get; set; }
        [XmlAttribute] public string DependentParameterName { get; set; }
        [XmlAttribute] public string DependentParameterValue { get; set; }
        [XmlAttribute] public string MandatoryPropertyName { get; set; }
        [XmlAttribute] public string MandatoryPropertyValue { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class CmdletsCmdletMapperParameter
    {
        [XmlElement("ParameterValueMap")]
        public CmdletsCmdletMapperParameterParameterValueMap[] ParameterValueMap { get; set; }
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string RedfishName { get; set; }
        [XmlAttribute] public string JSONNodePath { get; set; }
        [XmlAttribute] public string JSONNodeType { get; set; }
        [XmlAttribute] public string DataType { get; set; }
        [XmlAttribute] public bool Readonly { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class CmdletsCmdletMapperParameterParameterValueMap
    {
        [XmlAttribute] public string ValueDisplayName { get; set; }
        [XmlAttribute] public string ValueName { get; set; }
        [XmlAttribute] public string ValueType { get; set; }
    }
}
