/*
 * The signing request is read as one plain string, and the XmlElement name maps the upper-case tag
 * onto a differently named property.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    // The cmdlet wraps the reply in <CSR>: <CSR><CERTIFICATE_SIGNING_REQUEST>PEM text</CERTIFICATE_SIGNING_REQUEST></CSR>.
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class CSR
    {
        [XmlElement("CERTIFICATE_SIGNING_REQUEST")]
        public string CertificateSigningRequest { get; set; }
    }
}
