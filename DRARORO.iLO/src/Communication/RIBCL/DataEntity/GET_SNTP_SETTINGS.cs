using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// The network and global settings replies under the root the SNTP cmdlet wraps them in.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class GET_SNTP_SETTINGS
    {
        public GET_GLOBAL_SETTINGS GET_GLOBAL_SETTINGS { get; set; }
        public NetworkSetting GET_NETWORK_SETTINGS { get; set; }
    }
}
