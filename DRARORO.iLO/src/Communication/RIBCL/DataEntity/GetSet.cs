/*
 * Maps the XML elements of RIBCL configuration and status replies onto classes that XmlSerializer
 * fills in. Most classes hold one VALUE attribute. Many flag elements rewrite the letters "Y" and
 * "N" into display words inside the setter. After deserialization the object therefore holds the
 * word, and any other text is stored unchanged. Numeric elements are typed int so the serializer
 * parses them. The classes marked XmlRoot can be read as whole documents, and each of them nests
 * element classes as child elements.
 */
using System;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
	/// <summary>
	/// Flag element whose setter turns "Y" into "Enabled" and "N" into "Disabled". AnonymousType
	/// means no schema type name is emitted, so the element name comes from the parent property
	/// that holds the object.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class IPV6_PREFERRED_PROTOCOL
	{
		/// <summary>
		/// Holds the converted word, not the raw letter. The getter returns it as stored, so
		/// writing this object back out through XmlSerializer emits "Enabled" or "Disabled" rather
		/// than "Y" or "N".
		/// </summary>
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				string text;
				// A null value skips both tests and is stored as null. The comparisons are ordinal
				// and case-sensitive: "Y" becomes "Enabled" and "N" becomes "Disabled", while "y",
				// "Yes" or "" are stored exactly as given.
				if ((text = value) != null)
				{
					// The test is inverted: the else branch handles "Y", and this branch only
					// rewrites "N". Any other text passes through untouched.
					if (!(text == "Y"))
					{
						if (text == "N")
						{
							value = "Disabled";
						}
					}
					else
					{
						value = "Enabled";
					}
				}
				this.m_Value = value;
			}
		}
	}

	/// <summary>
	/// Uses the same Y/N to Enabled/Disabled rewrite as the class above, with the same null and
	/// case rules.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class IPV6_ADDR_AUTOCFG
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				string text;
				if ((text = value) != null)
				{
					if (!(text == "Y"))
					{
						if (text == "N")
						{
							value = "Disabled";
						}
					}
					else
					{
						value = "Enabled";
					}
				}
				this.m_Value = value;
			}
		}
	}

	/// <summary>
	/// Another Y/N flag. Code that reads VALUE must compare against "Enabled" or "Disabled",
	/// because the letters are gone once the setter has run.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class IPV6_REG_DDNS_SERVER
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				string text;
				if ((text = value) != null)
				{
					if (!(text == "Y"))
					{
						if (text == "N")
						{
							value = "Disabled";
						}
					}
					else
					{
						value = "Enabled";
					}
				}
				this.m_Value = value;
			}
		}
	}

	/// <summary>
	/// Same Y/N flag rewrite. Two objects built from "Y" and from "Enabled" end up holding the same
	/// string.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class DHCPV6_STATELESS_ENABLE
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				string text;
				if ((text = value) != null)
				{
					if (!(text == "Y"))
					{
						if (text == "N")
						{
							value = "Disabled";
						}
					}
					else
					{
						value = "Enabled";
					}
				}
				this.m_Value = value;
			}
		}
	}

	/// <summary>
	/// Same Y/N flag rewrite, which is independent of the stateless class above. Each instance
	/// keeps only its own value.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class DHCPV6_STATEFUL_ENABLE
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				string text;
				if ((text = value) != null)
				{
					if (!(text == "Y"))
					{
						if (text == "N")
						{
							value = "Disabled";
						}
					}
					else
					{
						value = "Enabled";
					}
				}
				this.m_Value = value;
			}
		}
	}

	/// <summary>
	/// Same Y/N flag rewrite; for example VALUE="N" is read back as "Disabled".
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class SPEED_AUTOSELECT
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				string text;
				if ((text = value) != null)
				{
					if (!(text == "Y"))
					{
						if (text == "N")
						{
							value = "Disabled";
						}
					}
					else
					{
						value = "Enabled";
					}
				}
				this.m_Value = value;
			}
		}
	}

	/// <summary>
	/// Same Y/N flag rewrite into Enabled/Disabled.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class DHCPV6_RAPID_COMMIT
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				string text;
				if ((text = value) != null)
				{
					if (!(text == "Y"))
					{
						if (text == "N")
						{
							value = "Disabled";
						}
					}
					else
					{
						value = "Enabled";
					}
				}
				this.m_Value = value;
			}
		}
	}

	/// <summary>
	/// A flag element despite its name: it uses the Y/N rewrite, not a free-text domain string.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class DHCPV6_DOMAIN_NAME
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				string text;
				if ((text = value) != null)
				{
					if (!(text == "Y"))
					{
						if (text == "N")
						{
							value = "Disabled";
						}
					}
					else
					{
						value = "Enabled";
					}
				}
				this.m_Value = value;
			}
		}
	}

	/// <summary>
	/// Same Y/N flag rewrite into Enabled/Disabled.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class DHCPV6_SNTP_SETTINGS
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				string text;
				if ((text = value) != null)
				{
					if (!(text == "Y"))
					{
						if (text == "N")
						{
							value = "Disabled";
						}
					}
					else
					{
						value = "Enabled";
					}
				}
				this.m_Value = value;
			}
		}
	}

	/// <summary>
	/// Same Y/N flag rewrite into Enabled/Disabled.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class DHCPV6_DNS_SERVER
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				string text;
				if ((text = value) != null)
				{
					if (!(text == "Y"))
					{
						if (text == "N")
						{
							value = "Disabled";
						}
					}
					else
					{
						value = "Enabled";
					}
				}
				this.m_Value = value;
			}
		}
	}

	/// <summary>
	/// Unlike most flags here, this one maps "Y" to "Yes" and "N" to "No". Code testing this
	/// element must compare against Yes/No, not Enabled/Disabled.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class ENABLE_NIC
	{
		private string m_Value;

		[System.Xml.Serialization.XmlAttribute]
		public string VALUE
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				string text;
				if ((text = value) != null)
				{
					if (!(text == "Y"))
					{
						if (text == "N")
						{
							value = "No";
						}
					}
					else
					{
						value = "Yes";
					}
				}
				this.m_Value = value;
			}
		}
	}

	/// <summary>
	/// Same Y/N flag rewrite into Enabled/Disabled.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class FULL_DUPLEX
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				string text;
				if ((text = value) != null)
				{
					if (!(text == "Y"))
					{
						if (text == "N")
						{
							value = "Disabled";
						}
					}
					else
					{
						value = "Enabled";
					}
				}
				this.m_Value = value;
			}
		}
	}

	/// <summary>
	/// Maps the flag to a port mode: "Y" becomes "Shared" and "N" becomes "Dedicated". Other text,
	/// including null, is stored unchanged.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class SHARED_NETWORK_PORT
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				string text;
				if ((text = value) != null)
				{
					if (!(text == "Y"))
					{
						if (text == "N")
						{
							value = "Dedicated";
						}
					}
					else
					{
						value = "Shared";
					}
				}
				this.m_Value = value;
			}
		}
	}

	/// <summary>
	/// Plain text element: VALUE is kept exactly as received, with no conversion.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class NIC_SPEED
	{
		[XmlAttribute]
		public string VALUE { get; set; }
	}

	/// <summary>
	/// Plain text element, stored without format checks.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class MAC_ADDRESS
	{
		[XmlAttribute]
		public string VALUE { get; set; }
	}

	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class DNS_NAME
	{
		[XmlAttribute]
		public string VALUE { get; set; }
	}

	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class DOMAIN_NAME
	{
		[XmlAttribute]
		public string VALUE { get; set; }
	}

	/// <summary>
	/// Flag mapped to "Yes" and "No", like the NIC enable flag, rather than to Enabled/Disabled.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class VLAN_ENABLED
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				string text;
				if ((text = value) != null)
				{
					if (!(text == "Y"))
					{
						if (text == "N")
						{
							value = "No";
						}
					}
					else
					{
						value = "Yes";
					}
				}
				this.m_Value = value;
			}
		}
	}

	/// <summary>
	/// VALUE is an int, so XmlSerializer parses the attribute as a number. A missing attribute
	/// leaves 0, and non-numeric text makes deserialization throw.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class VLAN_ID
	{
		[XmlAttribute]
		public int VALUE { get; set; }
	}

	/// <summary>
	/// Flag mapped to "Yes"/"No", written as a switch instead of the nested if tests used
	/// elsewhere.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class DHCP_ENABLE
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return m_Value;
			}
			set
			{
				// A switch on a null string matches neither case, so null falls through and is
				// stored as null, the same outcome as the if-based setters. Matching is
				// case-sensitive here too.
				switch (value)
				{
					case "Y":
						value = "Yes";
						break;
					case "N":
						value = "No";
						break;
				}
				m_Value = value;
			}
		}
	}

	/// <summary>
	/// Switch-based flag mapping "Y" to "Enabled" and "N" to "Disabled".
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class DHCP_GATEWAY
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return m_Value;
			}
			set
			{
				switch (value)
				{
					case "Y":
						value = "Enabled";
						break;
					case "N":
						value = "Disabled";
						break;
				}
				m_Value = value;
			}
		}
	}

	/// <summary>
	/// Same switch-based Enabled/Disabled mapping.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class DHCP_DNS_SERVER
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return m_Value;
			}
			set
			{
				switch (value)
				{
					case "Y":
						value = "Enabled";
						break;
					case "N":
						value = "Disabled";
						break;
				}
				m_Value = value;
			}
		}
	}

	/// <summary>
	/// Same switch-based Enabled/Disabled mapping.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class DHCP_WINS_SERVER
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return m_Value;
			}
			set
			{
				switch (value)
				{
					case "Y":
						value = "Enabled";
						break;
					case "N":
						value = "Disabled";
						break;
				}
				m_Value = value;
			}
		}
	}

	/// <summary>
	/// Same switch-based Enabled/Disabled mapping. This is only the on/off flag; the route entries
	/// themselves are the separate route classes below.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class DHCP_STATIC_ROUTE
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return m_Value;
			}
			set
			{
				switch (value)
				{
					case "Y":
						value = "Enabled";
						break;
					case "N":
						value = "Disabled";
						break;
				}
				m_Value = value;
			}
		}
	}

	/// <summary>
	/// Same switch-based Enabled/Disabled mapping.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class DHCP_DOMAIN_NAME
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return m_Value;
			}
			set
			{
				switch (value)
				{
					case "Y":
						value = "Enabled";
						break;
					case "N":
						value = "Disabled";
						break;
				}
				m_Value = value;
			}
		}
	}

	/// <summary>
	/// Same switch-based Enabled/Disabled mapping.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class DHCP_SNTP_SETTINGS
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return m_Value;
			}
			set
			{
				switch (value)
				{
					case "Y":
						value = "Enabled";
						break;
					case "N":
						value = "Disabled";
						break;
				}
				m_Value = value;
			}
		}
	}

	/// <summary>
	/// Y/N flag rewrite into Enabled/Disabled, written with the nested if form.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class REG_WINS_SERVER
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				string text;
				if ((text = value) != null)
				{
					if (!(text == "Y"))
					{
						if (text == "N")
						{
							value = "Disabled";
						}
					}
					else
					{
						value = "Enabled";
					}
				}
				this.m_Value = value;
			}
		}
	}

	/// <summary>
	/// Same Y/N flag rewrite into Enabled/Disabled.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class REG_DDNS_SERVER
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				string text;
				if ((text = value) != null)
				{
					if (!(text == "Y"))
					{
						if (text == "N")
						{
							value = "Disabled";
						}
					}
					else
					{
						value = "Enabled";
					}
				}
				this.m_Value = value;
			}
		}
	}

	/// <summary>
	/// Same Y/N flag rewrite into Enabled/Disabled.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class PING_GATEWAY
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				string text;
				if ((text = value) != null)
				{
					if (!(text == "Y"))
					{
						if (text == "N")
						{
							value = "Disabled";
						}
					}
					else
					{
						value = "Enabled";
					}
				}
				this.m_Value = value;
			}
		}
	}

	/// <summary>
	/// Plain address element: the text is stored as is, and nothing here checks that it is a valid
	/// address.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class IP_ADDRESS
	{
		[XmlAttribute]
		public string VALUE { get; set; }
	}

	/// <summary>
	/// Plain text element, kept unparsed.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class SUBNET_MASK
	{
		[XmlAttribute]
		public string VALUE { get; set; }
	}

	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class GATEWAY_IP_ADDRESS
	{
		[XmlAttribute]
		public string VALUE { get; set; }
	}

	/// <summary>
	/// Plain text element. The secondary and tertiary entries below are separate element types with
	/// the same shape.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class DNS_SERVER
	{
		[XmlAttribute]
		public string VALUE { get; set; }
	}

	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class WINS_SERVER
	{
		[XmlAttribute]
		public string VALUE { get; set; }
	}

	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class SEC_DNS_SERVER
	{
		[XmlAttribute]
		public string VALUE { get; set; }
	}

	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class TER_DNS_SERVER
	{
		[XmlAttribute]
		public string VALUE { get; set; }
	}

	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class PRIM_WINS_SERVER
	{
		[XmlAttribute]
		public string VALUE { get; set; }
	}

	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class SEC_WINS_SERVER
	{
		[XmlAttribute]
		public string VALUE { get; set; }
	}

	/// <summary>
	/// Plain text element, stored as received.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class SNTP_SERVER1
	{
		[XmlAttribute]
		public string VALUE { get; set; }
	}

	/// <summary>
	/// Plain text element. The value is not parsed into a time zone object.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class TIMEZONE
	{
		[XmlAttribute]
		public string VALUE { get; set; }
	}

	/// <summary>
	/// Route entry whose XmlAttribute names bind DEST, MASK and GATEWAY to readable property names.
	/// Renaming the properties is harmless, but changing the attribute strings changes which XML
	/// attributes are read.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class IPv4StaticRoute
	{
		[XmlAttribute("DEST")]
		public string Destination { get; set; }

		[XmlAttribute("MASK")]
		public string Mask { get; set; }

		[XmlAttribute("GATEWAY")]
		public string Gateway { get; set; }
	}

	/// <summary>
	/// Has the same three attributes as IPv4StaticRoute, with property names equal to the attribute
	/// names, so both classes read the same XML shape.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class STATIC_ROUTE_2
	{
		[XmlAttribute]
		public string DEST { get; set; }

		[XmlAttribute]
		public string MASK { get; set; }

		[XmlAttribute]
		public string GATEWAY { get; set; }
	}

	/// <summary>
	/// Identical in shape to STATIC_ROUTE_2. Only the parent property's element name tells them
	/// apart.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class STATIC_ROUTE_3
	{
		[XmlAttribute]
		public string DEST { get; set; }

		[XmlAttribute]
		public string MASK { get; set; }

		[XmlAttribute]
		public string GATEWAY { get; set; }
	}

	/// <summary>
	/// Mode element whose setter rewrites only the exact uppercase "DISABLED" into "Disabled".
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class ILO_NIC_AUTO_SELECT
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return this.m_Value;
			}
			set
			{
				string text = value;
				// For example, "DISABLED" becomes "Disabled", while "disabled", any other mode
				// text or null is stored unchanged.
				if (text != null && text == "DISABLED")
				{
					value = "Disabled";

				}
				this.m_Value = value;
			}
		}
	}

	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class ILO_NIC_AUTO_SNP_SCAN
	{
		/// <summary>
		/// Integer element: the attribute text must parse as an int, and an absent attribute leaves
		/// 0.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute]
		public int VALUE { get; set; }
	}

	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class ILO_NIC_AUTO_DELAY
	{
		/// <summary>
		/// Integer element with the same parsing rules. A missing attribute and a real zero both
		/// read back as 0.
		/// </summary>
		[XmlAttribute]
		public int VALUE { get; set; }
	}

	/// <summary>
	/// Applies the same single rewrite as the auto-select mode: only "DISABLED" becomes "Disabled".
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class ILO_NIC_FAIL_OVER
	{
		private string m_Value;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return m_Value;
			}
			set
			{
				string name = value;
				if (name != null && name == "DISABLED")
				{
					value = "Disabled";

				}
				m_Value = value;
			}
		}
	}

	/// <summary>
	/// Integer element; non-numeric attribute text makes deserialization throw.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class ILO_NIC_FAIL_OVER_DELAY
	{
		[XmlAttribute]
		public int VALUE { get; set; }
	}

	/// <summary>
	/// Integer element; an absent attribute leaves 0.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class SNP_PORT
	{
		[XmlAttribute]
		public int VALUE { get; set; }
	}

	/// <summary>
	/// Top-level document in no namespace. It holds the current language and a list of the
	/// available ones.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[XmlRoot(Namespace = "", IsNullable = false)]
	[System.ComponentModel.DesignerCategory("code")]
	public class LANGUAGE_INFO
	{
		public GET_LANGUAGE GET_LANGUAGE { get; set; }

		/// <summary>
		/// Reads a GET_ALL_LANGUAGES wrapper element holding LANGUAGE_SELECTION children. An empty
		/// wrapper yields an empty array, and a missing wrapper leaves the property null.
		/// </summary>
		[XmlArrayItem("LANGUAGE_SELECTION", IsNullable = false)]
		public LANGUAGE_SELECTION[] GET_ALL_LANGUAGES { get; set; }
	}

	/// <summary>
	/// The LANG_ID and LANGUAGE attributes are bound to the Language and TranslationName
	/// properties. The shape matches LANGUAGE_SELECTION, but the two are separate types.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class GET_LANGUAGE
	{
		[XmlAttribute("LANG_ID")]
		public string Language { get; set; }

		[XmlAttribute("LANGUAGE")]
		public string TranslationName { get; set; }
	}

	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class LANGUAGE_SELECTION
	{
		[XmlAttribute("LANG_ID")]
		public string Language { get; set; }

		[XmlAttribute("LANGUAGE")]
		public string TranslationName { get; set; }
	}

	/// <summary>
	/// Top-level document in no namespace. It holds a single LICENSE child element.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[XmlRoot(Namespace = "", IsNullable = false)]
	[System.ComponentModel.DesignerCategory("code")]
	public class GET_ALL_LICENSES
	{
		public LICENSE LICENSE { get; set; }
	}

	/// <summary>
	/// Each child element carries its own VALUE attribute, and all four are kept as plain strings.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class LICENSE
	{
		public LICENSE_TYPE LICENSE_TYPE { get; set; }
		public LICENSE_KEY LICENSE_KEY { get; set; }
		public LICENSE_INSTALL_DATE LICENSE_INSTALL_DATE { get; set; }
		public LICENSE_CLASS LICENSE_CLASS { get; set; }
	}

	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class LICENSE_TYPE
	{
		[XmlAttribute]
		public string VALUE { get; set; }
	}

	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class LICENSE_KEY
	{
		[XmlAttribute]
		public string VALUE { get; set; }
	}

	/// <summary>
	/// The install date is kept as raw text and not parsed, so its format is whatever the XML
	/// carries.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class LICENSE_INSTALL_DATE
	{
		[XmlAttribute]
		public string VALUE { get; set; }
	}

	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class LICENSE_CLASS
	{
		[XmlAttribute]
		public string VALUE { get; set; }
	}

	/// <summary>
	/// Top-level document. SECURITY_MSG is a child element with a VALUE attribute, while
	/// SECURITY_MSG_TEXT has no attribute mapping, so it is read from the text of a child element
	/// of that name.
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[XmlRoot(Namespace = "", IsNullable = false)]
	[System.ComponentModel.DesignerCategory("code")]
	public class GET_SECURITY_MSG
	{
		public SECURITY_MSG SECURITY_MSG { get; set; }
		public string SECURITY_MSG_TEXT { get; set; }
	}

	/// <summary>
	/// Works in the opposite direction to the Y/N flags: it turns the words "Enabled" and
	/// "Disabled" into "Yes" and "No".
	/// </summary>
	[Serializable]
	[XmlType(AnonymousType = true)]
	[System.ComponentModel.DesignerCategory("code")]
	public class SECURITY_MSG
	{
		/// <summary>
		/// Holds the converted Yes/No word, or the raw text when no mapping applied.
		/// </summary>
		private string m_SecurityEnabled;

		[XmlAttribute]
		public string VALUE
		{
			get
			{
				return m_SecurityEnabled;
			}
			set
			{
				string name = value;
				// Null skips the mapping. "Enabled" becomes "Yes" and "Disabled" becomes "No",
				// while "enabled" or "Y" is stored unchanged because the match is exact.
				if (name != null)
				{
					if (!(name == "Enabled"))
					{
						if (name == "Disabled")
							value = "No";
					}
					else
					{
						value = "Yes";
					}
				}
				m_SecurityEnabled = value;
			}
		}
	}

	/// <summary>
	/// Top-level document. The XmlElement attributes fix the child element names, so renaming the
	/// properties does not change which XML elements are read.
	/// </summary>
	[Serializable]
	[XmlRoot(Namespace = "", IsNullable = false)]
	[System.ComponentModel.DesignerCategory("code")]
	[XmlType(AnonymousType = true)]
	public class NICINFO
	{
		[XmlElement("ETHERNET_INTERFACE")]
		public ETHERNET_INTERFACE ETHERNET_INTERFACE { get; set; }

		[XmlElement("NETWORK_ADAPTERS")]
		public NETWORK_ADAPTERS NETWORK_ADAPTERS { get; set; }
	}
}
