using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// Active health system status reply: one element per state, its text in a VALUE attribute.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class GET_AHS_STATUS
    {
        public GLOBAL_SETTING AHS_STATUS { get; set; }
        public GLOBAL_SETTING AHS_HARDWARE_STATUS { get; set; }
        public GLOBAL_SETTING TEMP_AHS_DISABLED { get; set; }
    }
}
