/*
 * Data classes that XmlSerializer fills from a RIMP XML document. The root iLOInfo holds one
 * object per child section (HSI, MP, BLADESYSTEM, SPATIAL, HEALTH), and HSI in turn nests the
 * VIRTUAL block and a list of NIC entries. Members without an XmlElement attribute bind to
 * elements named exactly like the property, so renaming such a property changes the XML it reads.
 * Each section class overrides ToString to return only its type name. FindiLOPartial sits outside
 * this mapping and keeps a flat set of similar values, most of them settable only inside this
 * assembly.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.Generic.DataEntity
{
    /// <summary>
    /// Root of the mapping. A child section missing from the XML leaves its property null, so code
    /// reading a nested value such as Health.Status has to check each level.
    /// </summary>
    [Serializable]
    [XmlTypeAttribute(AnonymousType=true)]
    [XmlRootAttribute("RIMP", IsNullable=false)]
	[DesignerCategoryAttribute("code")]
    public class iLOInfo
    {
		/// <summary>
		/// IP and Hostname have no XmlElement attribute, so they bind to elements named IP and
		/// Hostname directly under RIMP; when the document has no such elements, both stay null
		/// after deserialization.
		/// </summary>
		public string IP { get; set; }

		public string Hostname { get; set; }

		/// <summary>
		/// Host System Information
		/// </summary>
		[XmlElement(ElementName = "HSI")]
		public HSI HostSystemInformation { get; set; }

		/// <summary>
		/// Management Processor
		/// </summary>
		[XmlElement(ElementName = "MP")]
		public MP ManagementProcessor { get; set; }

		[XmlElement(ElementName = "BLADESYSTEM")]
		public RIMPBladeSystem BladeSystem { get; set; }

		[XmlElement(ElementName = "SPATIAL")]
		public RIMPSpatial Spatial { get; set; }

		[XmlElement(ElementName = "HEALTH")]
		public RIMPHealth Health { get; set; }
	}

	/// <summary>
	/// SBSN, VIRTUAL and PRODUCTID are named by attribute, while SPN, UUID, SP and cUUID use the
	/// property name as the element name, so their spelling and case must match the XML exactly.
	/// </summary>
	[Serializable]
	[XmlTypeAttribute(AnonymousType = true)]
	[DesignerCategoryAttribute("code")]
	public class HSI
	{
		[XmlElement(ElementName = "SBSN")]
		public string SerialNumber { get; set; }

		public string SPN { get; set; }

		public string UUID { get; set; }

		public string SP { get; set; }

		public string cUUID { get; set; }

        [XmlElement(ElementName = "VIRTUAL")]
        public HSI_Virtual Virtual { get; set; }

        [XmlElement(ElementName = "PRODUCTID")]
        public String ProductID { get; set; }

        /// <summary>
        /// Backing field for NICS; the property getter hands out this same array object.
        /// </summary>
        private HSI_NIC[] nICS;
        /// <summary>
        /// XmlArrayItem makes NICS a wrapper element named NICS, and each NIC child inside it
        /// becomes one HSI_NIC; with no NICS element the array stays null.
        /// </summary>
        [XmlArrayItem("NIC", IsNullable = false)]
		public HSI_NIC[] NICS
		{
			get { return this.nICS; }
			set { this.nICS = value; }
		}

		/// <summary>
		/// Returns the type's full name, e.g. DRARORO.iLO.Communication.Generic.DataEntity.HSI,
		/// never any field values.
		/// </summary>
		public override string ToString()
		{
			return GetType().FullName;
		}
	}

	[Serializable]
	[XmlTypeAttribute(AnonymousType = true)]
	[DesignerCategoryAttribute("code")]
	public class HSI_Virtual
	{
		[XmlElement(ElementName = "STATE")]
		public string State { get; set; }

		/// <summary>
		/// No attribute, so this reads a child element named VID.
		/// </summary>
		public HSI_VirtualVID VID { get; set; }
		
		public override string ToString()
		{
			return GetType().FullName;
		}
	}

	/// <summary>
	/// Both properties bind to child elements named BSN and cUUID, matching case exactly.
	/// </summary>
	[Serializable]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType = true)]
	public class HSI_VirtualVID
	{

		public string BSN { get; set; }

		public string cUUID { get; set; }

		public override string ToString()
		{
			return GetType().FullName;
		}
	}

	/// <summary>
	/// One entry of the NICS array; every field, the address fields included, is kept as text, so
	/// no format check happens while reading.
	/// </summary>
	[Serializable]
	[XmlTypeAttribute(AnonymousType = true)]
	[DesignerCategoryAttribute("code")]
	public class HSI_NIC
	{
		[XmlElement(ElementName = "PORT")]
		public string Port { get; set; }

		[XmlElement(ElementName = "DESCRIPTION")]
		public String Description { get; set; }

		[XmlElement(ElementName = "LOCATION")]
		public string Location { get; set; }

		[XmlElement(ElementName = "MACADDR")]
		public string MACAddress { get; set; }

		[XmlElement(ElementName = "IPADDR")]
		public string IPAddress { get; set; }

		[XmlElement(ElementName = "STATUS")]
		public string Status { get; set; }

		public override string ToString()
		{
			return GetType().FullName;
		}
	}

	/// <summary>
	/// All twelve members are strings bound to elements with the same names as the properties, so
	/// every value is kept as text.
	/// </summary>
	[Serializable]
	[XmlTypeAttribute(AnonymousType = true)]
	[DesignerCategoryAttribute("code")]
	public class MP
	{

		public string ST { get; set; }

		public string PN { get; set; }

		public string FWRI { get; set; }

		public string BBLK { get; set; }

		public string HWRI { get; set; }

		public string SN { get; set; }

		public string UUID { get; set; }

		public string IPM { get; set; }

		public string SSO { get; set; }

		public string PWRM { get; set; }

		public string ERS { get; set; }

		public string EALERT { get; set; }

		public override string ToString()
		{
			return GetType().FullName;
		}
	}

	[Serializable]
	[XmlTypeAttribute(AnonymousType = true)]
	[DesignerCategoryAttribute("code")]
	public class RIMPBladeSystem
	{
		[XmlElement(ElementName = "BAY")]
		public string Bay { get; set; }

		[XmlElement(ElementName = "MANAGER")]
		public RIMPBladeSystemManager Manager { get; set; }

		public override string ToString()
		{
			return GetType().FullName;
		}
	}

	[Serializable]
	[XmlTypeAttribute(AnonymousType = true)]
	[DesignerCategoryAttribute("code")]
	public class RIMPBladeSystemManager
	{

		[XmlElement(ElementName = "TYPE")]
		public string Type { get; set; }

		[XmlElement(ElementName = "MGMTIPADDR")]
		public string MGMTIPAddress { get; set; }

		/// <summary>
		/// Only the element MGMTIPv6ADDR1 is read; the property holds a single address.
		/// </summary>
		[XmlElement(ElementName = "MGMTIPv6ADDR1")]
		public string MGMTIPv6Address { get; set; }

		[XmlElement(ElementName = "RACK")]
		public string Rack { get; set; }

		[XmlElement(ElementName = "ENCL")]
		public string Enclosure { get; set; }

		/// <summary>
		/// No attribute, so this binds to an element named ST inside MANAGER.
		/// </summary>
		public string ST { get; set; }

		public override string ToString()
		{
			return GetType().FullName;
		}
	}

	[Serializable]
	[XmlTypeAttribute(AnonymousType = true)]
	[DesignerCategoryAttribute("code")]
	public class RIMPSpatial
	{

		[XmlElement(ElementName = "DISCOVERY_RACK")]
		public string DiscoveryRack { get; set; }

		[XmlElement(ElementName = "DISCOVERY_DATA")]
		public string DiscoveryData { get; set; }

		[XmlElement(ElementName = "TAG_VERSION")]
		public string TagVersion { get; set; }

		[XmlElement(ElementName = "RACK_ID")]
		public string RackID { get; set; }

		[XmlElement(ElementName = "RACK_ID_PN")]
		public string RackID_PN { get; set; }

		[XmlElement(ElementName = "RACK_DESCRIPTION")]
		public string RackDescription { get; set; }

		[XmlElement(ElementName = "RACK_UHEIGHT")]
		public string RackUHeight { get; set; }

		[XmlElement(ElementName = "UPOSITION")]
		public string UPosition { get; set; }

		[XmlElement(ElementName = "ULOCATION")]
		public string ULocation { get; set; }

		[XmlElement(ElementName = "cUUID")]
		public string cUUID { get; set; }

		/// <summary>
		/// The one non-string member in these sections: a missing UHEIGHT leaves 0, and text that
		/// does not parse as a decimal makes XmlSerializer fail the whole deserialization.
		/// </summary>
		[XmlElement(ElementName = "UHEIGHT")]
		public decimal UHeight { get; set; }

		[XmlElement(ElementName = "UOFFSET")]
		public string UOffSet { get; set; }

		[XmlElement(ElementName = "BAY")]
		public string Bay { get; set; }

		[XmlElement(ElementName = "ENCLOSURE_cUUID")]
		public string EnclosurecUUID { get; set; }

		public override string ToString()
		{
			return GetType().FullName;
		}
	}

	[Serializable]
	[XmlTypeAttribute(AnonymousType = true)]
	[DesignerCategoryAttribute("code")]
	public class RIMPHealth
	{

		[XmlElement(ElementName = "STATUS")]
		public string Status { get; set; }

		public override string ToString()
		{
			return GetType().FullName;
		}
	}

	/// <summary>
	/// Plain class with no XML attributes. IP and Hostname can be set from anywhere, while the
	/// other five properties can be set only from within this assembly.
	/// </summary>
	public class FindiLOPartial
	{
		public string IP { get; set; }

		public string Hostname { get; set; }

		public string SPN { get; internal set; }

		public string FWRI { get; internal set; }

		public string PN { get; internal set; }

		public string SerialNumber { get; internal set; }

		public string cUUID{ get; internal set; }
	}

}
