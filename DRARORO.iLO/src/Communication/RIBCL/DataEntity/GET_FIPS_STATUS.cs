/*
 * Maps the FIPS mode reply onto objects: the FIPS_MODE child element is read into its own object,
 * whose VALUE attribute holds the mode text unparsed.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    // FIPS mode reply: <GET_FIPS_STATUS><FIPS_MODE VALUE="..."/></GET_FIPS_STATUS>.
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class GET_FIPS_STATUS
    {
        public FIPS_MODE FIPS_MODE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class FIPS_MODE
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
}
