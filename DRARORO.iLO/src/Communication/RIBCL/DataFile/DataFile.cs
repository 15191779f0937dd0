/*
 * Binding classes for a cmdlet parameter map: each Cmdlet carries a ShortName and named
 * Parameters, each paired with a RIBCL name and an optional list of value mappings.
 */
namespace DRARORO.iLO.Communication.RIBCL.DataFile
{
    using System.Xml.Serialization;

    /// <summary>
    /// Root of ParameterMapper.xml: the RIBCL names of each cmdlet's parameters.
    /// </summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Cmdlets
    {
        /// <summary>
        /// Cmdlet elements sit directly under the root, with no wrapper element.
        /// </summary>
        [XmlElement("Cmdlet")]
        public CmdletSet[] Cmdlet { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class CmdletSet
    {
        [XmlElement("Parameter")]
        public CmdletSetParameter[] Parameter { get; set; }

        [XmlAttribute]
        public string ShortName { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class CmdletSetParameter
    {
        /// <summary>
        /// Each Parameter holds zero or more ParameterValueMap children directly inside it.
        /// </summary>
        [XmlElement("ParameterValueMap")]
        public CmdletSetParameterParameterValueMap[] ParameterValueMap { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string RIBCLName { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class CmdletSetParameterParameterValueMap
    {
        /// <summary>
        /// Each map entry pairs a ValueDisplayName with a ValueName, both kept as raw attribute
        /// strings.
        /// </summary>
        [XmlAttribute]
        public string ValueDisplayName { get; set; }

        [XmlAttribute]
        public string ValueName { get; set; }
    }
}
