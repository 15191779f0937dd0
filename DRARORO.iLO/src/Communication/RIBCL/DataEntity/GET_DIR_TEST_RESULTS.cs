using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// The directory test results reply. Each child is named after its test; the children are
    /// renamed to NAME, with the test name kept in a TestNameValue attribute, before deserializing.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "GET_DIR_TEST_RESULTS", Namespace = "", IsNullable = false)]
    public class GET_DIR_TEST_RESULTS
    {
        [XmlElement("NAME")]
        public TestName[] NAME { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class TestName
    {
        [XmlAttribute()]
        public string TestNameValue { get; set; }
        public STATUS STATUS { get; set; }
        public DIR_VALUE DESCRIPTION { get; set; }
    }
}
