/*
 * The asset tag reply is read with XmlSerializer under a root named after the class. Its ASSET_TAG
 * child keeps the tag text in a VALUE attribute, and a reply without that child leaves ASSET_TAG
 * null.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    // Asset tag reply: <GET_ASSET_TAG><ASSET_TAG VALUE="..."/></GET_ASSET_TAG>.
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class GET_ASSET_TAG
    {
        public ASSET_TAG ASSET_TAG { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class ASSET_TAG
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
}
