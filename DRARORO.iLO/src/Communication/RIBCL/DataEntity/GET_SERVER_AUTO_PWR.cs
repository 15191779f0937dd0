/*
 * Maps the automatic power-on reply onto objects: SERVER_AUTO_PWR and AUTO_PWR_DELAY are child
 * elements, each read into its own class that holds a VALUE attribute as text.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// Automatic power-on reply; AUTO_PWR_DELAY is put in by the cmdlet from the delay sentence.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class GET_SERVER_AUTO_PWR
    {
        public SERVER_AUTO_PWR SERVER_AUTO_PWR { get; set; }

        /// <summary>
        /// Stays null unless an AUTO_PWR_DELAY element is present in the XML being read.
        /// </summary>
        public AUTO_PWR_DELAY AUTO_PWR_DELAY { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class SERVER_AUTO_PWR
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class AUTO_PWR_DELAY
    {
        [XmlAttribute()]
        public string VALUE { get; set; }
    }
}
