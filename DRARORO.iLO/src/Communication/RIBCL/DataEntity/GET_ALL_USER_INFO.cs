using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    // Reply listing every local user account, one GET_USER element each.
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot("GET_ALL_USER_INFO", Namespace = "", IsNullable = false)]
    public class GetAllUserInfo
    {
        [XmlElement("GET_USER")]
        public GET_USER[] UserInformation { get; set; }
    }
}
