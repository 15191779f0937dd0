/*
 * Reads a network settings reply rooted at GET_NETWORK_SETTINGS into NetworkSetting, which holds
 * both IPv4 and IPv6 settings. Most settings are single child elements, each bound to a wrapper
 * object. IPv6 addresses, IPv6 and IPv4 static routes, and DNS, WINS and SNTP servers are repeated
 * elements collected into arrays. The IPv6 address and route classes split each entry into value,
 * prefix length, gateway and status attributes. Their setters reword upper-case status and source
 * codes into title case as XmlSerializer assigns them. Nothing here validates addresses, masks or
 * prefix lengths.
 */
using System;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.RIBCL.DataEntity
{
    /// <summary>
    /// The class name does not match the root element. XmlRoot sets GET_NETWORK_SETTINGS, so that
    /// is the name serializing writes and deserializing requires.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", ElementName = "GET_NETWORK_SETTINGS", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class NetworkSetting
    {

        
        /// <summary>
        /// Backing fields for the single-element settings; each stays null when its element is
        /// absent from the reply. The repeated elements declared further down use auto-properties
        /// instead.
        /// </summary>
        private IPV6_DEFAULT_GATEWAY iPV6_DEFAULT_GATEWAYField;

        private IPV6_PREFERRED_PROTOCOL iPV6_PREFERRED_PROTOCOLField;

        private IPV6_ADDR_AUTOCFG iPV6_ADDR_AUTOCFGField;

        private IPV6_REG_DDNS_SERVER iPV6_REG_DDNS_SERVERField;

        private DHCPV6_STATELESS_ENABLE dHCPV6_STATELESS_ENABLEField;

        private DHCPV6_STATEFUL_ENABLE dHCPV6_STATEFUL_ENABLEField;

        private DHCPV6_RAPID_COMMIT dHCPV6_RAPID_COMMITField;

        private DHCPV6_DOMAIN_NAME dHCPV6_DOMAIN_NAMEField;

        private DHCPV6_SNTP_SETTINGS dHCPV6_SNTP_SETTINGSField;

        private DHCPV6_DNS_SERVER dHCPV6_DNS_SERVERField;

        private ENABLE_NIC eNABLE_NICField;

        private SHARED_NETWORK_PORT sHARED_NETWORK_PORTField;

        private NIC_SPEED nIC_SPEEDField;

        private FULL_DUPLEX fULL_DUPLEXField;

        private MAC_ADDRESS mAC_ADDRESSField;

        private DNS_NAME dNS_NAMEField;

        private DOMAIN_NAME dOMAIN_NAMEField;

        private SPEED_AUTOSELECT sPEED_AUTOSELECTField;

        private VLAN_ENABLED vLAN_ENABLEDField;

        private VLAN_ID vLAN_IDField;

        private DHCP_ENABLE dHCP_ENABLEField;

        private DHCP_GATEWAY dHCP_GATEWAYField;

        private DHCP_DNS_SERVER dHCP_DNS_SERVERField;

        private DHCP_WINS_SERVER dHCP_WINS_SERVERField;

        private DHCP_STATIC_ROUTE dHCP_STATIC_ROUTEField;

        private DHCP_DOMAIN_NAME dHCP_DOMAIN_NAMEField;

        private DHCP_SNTP_SETTINGS dHCP_SNTP_SETTINGSField;

        private REG_WINS_SERVER rEG_WINS_SERVERField;

        private REG_DDNS_SERVER rEG_DDNS_SERVERField;

        private PING_GATEWAY pING_GATEWAYField;

        private IP_ADDRESS iP_ADDRESSField;

        private SUBNET_MASK sUBNET_MASKField;

        private GATEWAY_IP_ADDRESS gATEWAY_IP_ADDRESSField;

        private PRIM_WINS_SERVER pRIM_WINS_SERVERField;

        private SEC_WINS_SERVER sEC_WINS_SERVERField;

        /// <summary>
        /// The only array among these fields: several SNTP_SERVER elements are kept in document
        /// order.
        /// </summary>
        private SNTP_SERVER[] sNTP_SERVERField;

        private TIMEZONE tIMEZONEField;

        private ILO_NIC_AUTO_DELAY iLO_NIC_AUTO_DELAYField;

        private ILO_NIC_AUTO_SELECT iLO_NIC_AUTO_SELECTField;

        private ILO_NIC_AUTO_SNP_SCAN iLO_NIC_AUTO_SNP_SCANField;

        private ILO_NIC_FAIL_OVER iLO_NIC_FAIL_OVERField;

        private ILO_NIC_FAIL_OVER_DELAY iLO_NIC_FAIL_OVER_DELAYField;

        private SNP_PORT sNP_PORTField;
       

        /// <summary>
        /// Each IPV6_ADDRESS child becomes one IPV6_ADDRESS, in document order, with no wrapping
        /// element around the list. The rewording setters on that class run once for each entry as
        /// it is read.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IPV6_ADDRESS")]
        public IPV6_ADDRESS[] IPV6Address { get; set; }

        /// <summary>
        /// IPV6_STATIC_ROUTE elements bind to IPv6StaticRoute, a class whose name differs from the
        /// element name. The XmlElement attribute is what makes them bind as a flat list of
        /// IPV6_STATIC_ROUTE elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IPV6_STATIC_ROUTE")]
        public IPv6StaticRoute[] IPv6StaticRoute { get; set; }

        /// <summary>
        /// Repeated IPV6_DNS_SERVER elements, each with its address in a VALUE attribute, kept in
        /// reply order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IPV6_DNS_SERVER")]
        public IPV6_DNS_SERVER[] IPV6_DNS_SERVER { get; set; }


        /// <summary>
        /// IPv4 DNS_SERVER entries are collected the same way as the IPv6 ones, as is WINS_SERVER
        /// below.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DNS_SERVER")]
        public DNS_SERVER[] DNS_SERVER { get; set; }


        [System.Xml.Serialization.XmlElementAttribute("WINS_SERVER")]
        public WINS_SERVER[] WINS_SERVER { get; set; }


        /// <summary>
        /// STATIC_ROUTE elements bind to IPv4StaticRoute, again linked only by the XmlElement name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("STATIC_ROUTE")]
        public IPv4StaticRoute[] IPv4StaticRoute { get; set; }

         /// <summary>
         /// From here on each setting is one child element mapped to its wrapper object. A missing
         /// element leaves the property null, so read its value only after a null check.
         /// </summary>
         [System.Xml.Serialization.XmlElementAttribute("IPV6_DEFAULT_GATEWAY")]
        public IPV6_DEFAULT_GATEWAY IPV6_DEFAULT_GATEWAY
        {
            get
            {
                return this.iPV6_DEFAULT_GATEWAYField;
            }
            set
            {
                this.iPV6_DEFAULT_GATEWAYField = value;
            }
        }

        /// <summary>
        /// The preferred protocol is kept as the wrapper the reply gives, and nothing in this class
        /// applies or interprets it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IPV6_PREFERRED_PROTOCOL")]
        public IPV6_PREFERRED_PROTOCOL IPV6_PREFERRED_PROTOCOL
        {
            get
            {
                return this.iPV6_PREFERRED_PROTOCOLField;
            }
            set
            {
                this.iPV6_PREFERRED_PROTOCOLField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("IPV6_ADDR_AUTOCFG")]
        public IPV6_ADDR_AUTOCFG IPV6_ADDR_AUTOCFG
        {
            get
            {
                return this.iPV6_ADDR_AUTOCFGField;
            }
            set
            {
                this.iPV6_ADDR_AUTOCFGField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("IPV6_REG_DDNS_SERVER")]
        public IPV6_REG_DDNS_SERVER IPV6_REG_DDNS_SERVER
        {
            get
            {
                return this.iPV6_REG_DDNS_SERVERField;
            }
            set
            {
                this.iPV6_REG_DDNS_SERVERField = value;
            }
        }

        /// <summary>
        /// The DHCPv6 properties that follow are read as independent elements. Nothing here ties
        /// them to each other or to DHCP_ENABLE, so stateless and stateful may both be present.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DHCPV6_STATELESS_ENABLE")]
        public DHCPV6_STATELESS_ENABLE DHCPV6_STATELESS_ENABLE
        {
            get
            {
                return this.dHCPV6_STATELESS_ENABLEField;
            }
            set
            {
                this.dHCPV6_STATELESS_ENABLEField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DHCPV6_STATEFUL_ENABLE")]
        public DHCPV6_STATEFUL_ENABLE DHCPV6_STATEFUL_ENABLE
        {
            get
            {
                return this.dHCPV6_STATEFUL_ENABLEField;
            }
            set
            {
                this.dHCPV6_STATEFUL_ENABLEField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DHCPV6_RAPID_COMMIT")]
        public DHCPV6_RAPID_COMMIT DHCPV6_RAPID_COMMIT
        {
            get
            {
                return this.dHCPV6_RAPID_COMMITField;
            }
            set
            {
                this.dHCPV6_RAPID_COMMITField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DHCPV6_DOMAIN_NAME")]
        public DHCPV6_DOMAIN_NAME DHCPV6_DOMAIN_NAME
        {
            get
            {
                return this.dHCPV6_DOMAIN_NAMEField;
            }
            set
            {
                this.dHCPV6_DOMAIN_NAMEField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DHCPV6_SNTP_SETTINGS")]
        public DHCPV6_SNTP_SETTINGS DHCPV6_SNTP_SETTINGS
        {
            get
            {
                return this.dHCPV6_SNTP_SETTINGSField;
            }
            set
            {
                this.dHCPV6_SNTP_SETTINGSField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DHCPV6_DNS_SERVER")]
        public DHCPV6_DNS_SERVER DHCPV6_DNS_SERVER
        {
            get
            {
                return this.dHCPV6_DNS_SERVERField;
            }
            set
            {
                this.dHCPV6_DNS_SERVERField = value;
            }
        }

        /// <summary>
        /// The IPv4 and NIC settings start here and are read from the same root element as the IPv6
        /// ones.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ENABLE_NIC")]
        public ENABLE_NIC ENABLE_NIC
        {
            get
            {
                return this.eNABLE_NICField;
            }
            set
            {
                this.eNABLE_NICField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("SHARED_NETWORK_PORT")]
        public SHARED_NETWORK_PORT SHARED_NETWORK_PORT
        {
            get
            {
                return this.sHARED_NETWORK_PORTField;
            }
            set
            {
                this.sHARED_NETWORK_PORTField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("NIC_SPEED")]
        public NIC_SPEED NIC_SPEED
        {
            get
            {
                return this.nIC_SPEEDField;
            }
            set
            {
                this.nIC_SPEEDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("FULL_DUPLEX")]
        public FULL_DUPLEX FULL_DUPLEX
        {
            get
            {
                return this.fULL_DUPLEXField;
            }
            set
            {
                this.fULL_DUPLEXField = value;
            }
        }

        /// <summary>
        /// Read from the reply as a wrapper; NetworkSetting does not format or validate it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("MAC_ADDRESS")]
        public MAC_ADDRESS MAC_ADDRESS
        {
            get
            {
                return this.mAC_ADDRESSField;
            }
            set
            {
                this.mAC_ADDRESSField = value;
            }
        }

        /// <summary>
        /// DNS_NAME and DOMAIN_NAME are separate elements and are not combined here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DNS_NAME")]
        public DNS_NAME DNS_NAME
        {
            get
            {
                return this.dNS_NAMEField;
            }
            set
            {
                this.dNS_NAMEField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DOMAIN_NAME")]
        public DOMAIN_NAME DOMAIN_NAME
        {
            get
            {
                return this.dOMAIN_NAMEField;
            }
            set
            {
                this.dOMAIN_NAMEField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("SPEED_AUTOSELECT")]
        public SPEED_AUTOSELECT SPEED_AUTOSELECT
        {
            get
            {
                return this.sPEED_AUTOSELECTField;
            }
            set
            {
                this.sPEED_AUTOSELECTField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("VLAN_ENABLED")]
        public VLAN_ENABLED VLAN_ENABLED
        {
            get
            {
                return this.vLAN_ENABLEDField;
            }
            set
            {
                this.vLAN_ENABLEDField = value;
            }
        }

        /// <summary>
        /// VLAN_ID is read independently of VLAN_ENABLED, and the two are not checked against each
        /// other.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("VLAN_ID")]
        public VLAN_ID VLAN_ID
        {
            get
            {
                return this.vLAN_IDField;
            }
            set
            {
                this.vLAN_IDField = value;
            }
        }

        /// <summary>
        /// DHCP_ENABLE and the DHCP_ options after it are separate elements, and nothing here makes
        /// the options depend on DHCP_ENABLE.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DHCP_ENABLE")]
        public DHCP_ENABLE DHCP_ENABLE
        {
            get
            {
                return this.dHCP_ENABLEField;
            }
            set
            {
                this.dHCP_ENABLEField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DHCP_GATEWAY")]
        public DHCP_GATEWAY DHCP_GATEWAY
        {
            get
            {
                return this.dHCP_GATEWAYField;
            }
            set
            {
                this.dHCP_GATEWAYField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DHCP_DNS_SERVER")]
        public DHCP_DNS_SERVER DHCP_DNS_SERVER
        {
            get
            {
                return this.dHCP_DNS_SERVERField;
            }
            set
            {
                this.dHCP_DNS_SERVERField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DHCP_WINS_SERVER")]
        public DHCP_WINS_SERVER DHCP_WINS_SERVER
        {
            get
            {
                return this.dHCP_WINS_SERVERField;
            }
            set
            {
                this.dHCP_WINS_SERVERField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DHCP_STATIC_ROUTE")]
        public DHCP_STATIC_ROUTE DHCP_STATIC_ROUTE
        {
            get
            {
                return this.dHCP_STATIC_ROUTEField;
            }
            set
            {
                this.dHCP_STATIC_ROUTEField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DHCP_DOMAIN_NAME")]
        public DHCP_DOMAIN_NAME DHCP_DOMAIN_NAME
        {
            get
            {
                return this.dHCP_DOMAIN_NAMEField;
            }
            set
            {
                this.dHCP_DOMAIN_NAMEField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DHCP_SNTP_SETTINGS")]
        public DHCP_SNTP_SETTINGS DHCP_SNTP_SETTINGS
        {
            get
            {
                return this.dHCP_SNTP_SETTINGSField;
            }
            set
            {
                this.dHCP_SNTP_SETTINGSField = value;
            }
        }

        /// <summary>
        /// Both registration settings are plain wrapper elements, with no logic attached.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("REG_WINS_SERVER")]
        public REG_WINS_SERVER REG_WINS_SERVER
        {
            get
            {
                return this.rEG_WINS_SERVERField;
            }
            set
            {
                this.rEG_WINS_SERVERField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("REG_DDNS_SERVER")]
        public REG_DDNS_SERVER REG_DDNS_SERVER
        {
            get
            {
                return this.rEG_DDNS_SERVERField;
            }
            set
            {
                this.rEG_DDNS_SERVERField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PING_GATEWAY")]
        public PING_GATEWAY PING_GATEWAY
        {
            get
            {
                return this.pING_GATEWAYField;
            }
            set
            {
                this.pING_GATEWAYField = value;
            }
        }

        /// <summary>
        /// IP_ADDRESS, SUBNET_MASK and GATEWAY_IP_ADDRESS are separate wrappers, with no check that
        /// the address and mask form a valid network.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IP_ADDRESS")]
        public IP_ADDRESS IP_ADDRESS
        {
            get
            {
                return this.iP_ADDRESSField;
            }
            set
            {
                this.iP_ADDRESSField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("SUBNET_MASK")]
        public SUBNET_MASK SUBNET_MASK
        {
            get
            {
                return this.sUBNET_MASKField;
            }
            set
            {
                this.sUBNET_MASKField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("GATEWAY_IP_ADDRESS")]
        public GATEWAY_IP_ADDRESS GATEWAY_IP_ADDRESS
        {
            get
            {
                return this.gATEWAY_IP_ADDRESSField;
            }
            set
            {
                this.gATEWAY_IP_ADDRESSField = value;
            }
        }

        /// <summary>
        /// Primary and secondary WINS servers are single elements here, while WINS_SERVER above is
        /// an array. A reply may carry either form, and each binds to its own property.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("PRIM_WINS_SERVER")]
        public PRIM_WINS_SERVER PRIM_WINS_SERVER
        {
            get
            {
                return this.pRIM_WINS_SERVERField;
            }
            set
            {
                this.pRIM_WINS_SERVERField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("SEC_WINS_SERVER")]
        public SEC_WINS_SERVER SEC_WINS_SERVER
        {
            get
            {
                return this.sEC_WINS_SERVERField;
            }
            set
            {
                this.sEC_WINS_SERVERField = value;
            }
        }

        /// <summary>
        /// An array with a backing field, unlike the auto-property arrays above; it binds repeated
        /// SNTP_SERVER elements the same way.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SNTP_SERVER")]
        public SNTP_SERVER[] SNTP_SERVER
        {
            get
            {
                return this.sNTP_SERVERField;
            }
            set
            {
                this.sNTP_SERVERField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("TIMEZONE")]
        public TIMEZONE TIMEZONE
        {
            get
            {
                return this.tIMEZONEField;
            }
            set
            {
                this.tIMEZONEField = value;
            }
        }

        /// <summary>
        /// The ILO_NIC_ settings and SNP_PORT at the end are bound like the rest: one element each,
        /// null when absent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ILO_NIC_AUTO_DELAY")]
        public ILO_NIC_AUTO_DELAY ILO_NIC_AUTO_DELAY
        {
            get
            {
                return this.iLO_NIC_AUTO_DELAYField;
            }
            set
            {
                this.iLO_NIC_AUTO_DELAYField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ILO_NIC_AUTO_SELECT")]
        public ILO_NIC_AUTO_SELECT ILO_NIC_AUTO_SELECT
        {
            get
            {
                return this.iLO_NIC_AUTO_SELECTField;
            }
            set
            {
                this.iLO_NIC_AUTO_SELECTField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ILO_NIC_AUTO_SNP_SCAN")]
        public ILO_NIC_AUTO_SNP_SCAN ILO_NIC_AUTO_SNP_SCAN
        {
            get
            {
                return this.iLO_NIC_AUTO_SNP_SCANField;
            }
            set
            {
                this.iLO_NIC_AUTO_SNP_SCANField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ILO_NIC_FAIL_OVER")]
        public ILO_NIC_FAIL_OVER ILO_NIC_FAIL_OVER
        {
            get
            {
                return this.iLO_NIC_FAIL_OVERField;
            }
            set
            {
                this.iLO_NIC_FAIL_OVERField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ILO_NIC_FAIL_OVER_DELAY")]
        public ILO_NIC_FAIL_OVER_DELAY ILO_NIC_FAIL_OVER_DELAY
        {
            get
            {
                return this.iLO_NIC_FAIL_OVER_DELAYField;
            }
            set
            {
                this.iLO_NIC_FAIL_OVER_DELAYField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("SNP_PORT")]
        public SNP_PORT SNP_PORT
        {
            get
            {
                return this.sNP_PORTField;
            }
            set
            {
                this.sNP_PORTField = value;
            }
        }
        
    }

    /// <summary>
    /// One IPV6_ADDRESS element. For example, PREFIXLEN="64", ADDR_SOURCE="STATIC" and
    /// ADDR_STATUS="ACTIVE" give Prefixlength 64, AddressSource "Static" and AddressStatus
    /// "Active", while VALUE is kept as sent.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class IPV6_ADDRESS
    {
        /// <summary>
        /// Explicit backing fields, because the two properties below rewrite values in their
        /// setters before storing them.
        /// </summary>
        string m_AddressSource;
        string m_AddressStatus;
        

        [System.Xml.Serialization.XmlAttributeAttribute("VALUE")]
        public string Value { get; set; }

        /// <summary>
        /// PREFIXLEN is parsed as int with no range check, so any integer is accepted. A missing
        /// attribute leaves 0, and non-numeric text makes deserialization fail.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("PREFIXLEN")]
        public int Prefixlength { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("ADDR_SOURCE")]
        public string AddressSource {
            get {
                return m_AddressSource;
            }
            // Only STATIC is reworded, to Static. Any other source text, in any case, is stored as
            // sent, and null stays null; a value such as "OTHER" reads back as "OTHER".
            set {
                switch (value)
                {
                    case "STATIC":
                        value = "Static";
                        break;
                }
                m_AddressSource = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("ADDR_STATUS")]
        public string AddressStatus {
            get {
                return m_AddressStatus;
            }
            // Maps ACTIVE, INACTIVE and FAILED to title case. Matching is exact and
            // case-sensitive, so "active" or any other code is stored unchanged. The setter also
            // runs on assignment from code, so setting "Active" directly stores the same value
            // that reading ACTIVE would.
            set {
                switch (value)
                {
                    case "ACTIVE":
                        value = "Active";
                        break;
                    case "INACTIVE":
                        value = "Inactive";
                        break;
                    case "FAILED":
                        value = "Failed";
                        break;
                }
                m_AddressStatus = value;
            }
        }
    }

    /// <summary>
    /// Has the same attributes and status mapping as IPv6StaticRoute, and IPV6_STATIC_ROUTE_2 and
    /// IPV6_STATIC_ROUTE_3 repeat it again. Any change to the status mapping must be made in each
    /// of these classes to keep them consistent.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class IPV6_STATIC_ROUTE_1
    {
        string m_AddressStatus;

        /// <summary>
        /// Destination and Gateway are stored as attribute text and PrefixLength as an int; no
        /// address parsing happens.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("IPV6_DEST")]
        public string Destination { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("PREFIXLEN")]
        public int PrefixLength { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("IPV6_GATEWAY")]
        public string Gateway { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("ADDR_STATUS")]
        public string AddressStatus {
            get {
                return m_AddressStatus;
            }
            // Same ACTIVE, INACTIVE and FAILED rewording as IPV6_ADDRESS.AddressStatus.
            set {
                switch (value)
                {
                    case "ACTIVE":
                        value = "Active";
                        break;
                    case "INACTIVE":
                        value = "Inactive";
                        break;
                    case "FAILED":
                        value = "Failed";
                        break;
                }
                m_AddressStatus = value;
            }
        }

    }

    /// <summary>
    /// The route type NetworkSetting uses for IPV6_STATIC_ROUTE elements. Each element gives a
    /// destination, its prefix length, a gateway and a status.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class IPv6StaticRoute
    {
        string m_AddressStatus;

        [System.Xml.Serialization.XmlAttributeAttribute("IPV6_DEST")]
        public string Destination { get; set; }

        /// <summary>
        /// A missing PREFIXLEN leaves 0, and non-numeric text fails the read of the whole reply.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("PREFIXLEN")]
        public int PrefixLength { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("IPV6_GATEWAY")]
        public string Gateway { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("ADDR_STATUS")]
        public string AddressStatus {
            get {
                return m_AddressStatus;
            }
            // For example, ADDR_STATUS="FAILED" is stored and read back as "Failed". A route sent
            // without ADDR_STATUS keeps null, because the setter is never called.
            set {
                switch (value)
                {
                    case "ACTIVE":
                        value = "Active";
                        break;
                    case "INACTIVE":
                        value = "Inactive";
                        break;
                    case "FAILED":
                        value = "Failed";
                        break;
                }
                m_AddressStatus = value;
            }
        }
    }

    /// <summary>
    /// Identical in attributes and status mapping to IPV6_STATIC_ROUTE_1 and IPv6StaticRoute.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class IPV6_STATIC_ROUTE_2
    {
        string m_AddressStatus;

        [System.Xml.Serialization.XmlAttributeAttribute("IPV6_DEST")]
        public string Destination { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("PREFIXLEN")]
        public int PrefixLength { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("IPV6_GATEWAY")]
        public string Gateway { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("ADDR_STATUS")]
        public string AddressStatus {
            get {
                return m_AddressStatus;
            }
            set {
                switch (value)
                {
                    case "ACTIVE":
                        value = "Active";
                        break;
                    case "INACTIVE":
                        value = "Inactive";
                        break;
                    case "FAILED":
                        value = "Failed";
                        break;
                }
                m_AddressStatus = value;
            }
        }
    }

    /// <summary>
    /// Identical in attributes and status mapping to IPV6_STATIC_ROUTE_1 and IPv6StaticRoute.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class IPV6_STATIC_ROUTE_3
    {
        string m_AddressStatus;

        [System.Xml.Serialization.XmlAttributeAttribute("IPV6_DEST")]
        public string Destination { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("PREFIXLEN")]
        public int PrefixLength { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("IPV6_GATEWAY")]
        public string Gateway { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("ADDR_STATUS")]
        public string AddressStatus {
            get {
                return m_AddressStatus;
            }
            set {
                switch (value)
                {
                    case "ACTIVE":
                        value = "Active";
                        break;
                    case "INACTIVE":
                        value = "Inactive";
                        break;
                    case "FAILED":
                        value = "Failed";
                        break;
                }
                m_AddressStatus = value;
            }
        }
    }

    /// <summary>
    /// IPV6_PRIM_DNS_SERVER, IPV6_SEC_DNS_SERVER and IPV6_TER_DNS_SERVER each wrap one address in a
    /// VALUE attribute. They have the same shape as IPV6_DNS_SERVER, the type NetworkSetting
    /// collects into its IPv6 DNS array.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class IPV6_PRIM_DNS_SERVER
    {
        private string vALUEField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VALUE
        {
            get
            {
                return this.vALUEField;
            }
            set
            {
                this.vALUEField = value;
            }
        }
    }

    /// <summary>
    /// Each repeated IPV6_DNS_SERVER element becomes one of these, holding the raw VALUE text.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class IPV6_DNS_SERVER
    {
        private string vALUEField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VALUE
        {
            get
            {
                return this.vALUEField;
            }
            set
            {
                this.vALUEField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class IPV6_SEC_DNS_SERVER
    {
        private string vALUEField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VALUE
        {
            get
            {
                return this.vALUEField;
            }
            set
            {
                this.vALUEField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class IPV6_TER_DNS_SERVER
    {
        private string vALUEField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VALUE
        {
            get
            {
                return this.vALUEField;
            }
            set
            {
                this.vALUEField = value;
            }
        }
    }

    /// <summary>
    /// Wraps the single IPV6_DEFAULT_GATEWAY element. The gateway address stays as text and is null
    /// when VALUE is absent.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [Serializable]
    public class IPV6_DEFAULT_GATEWAY
    {

        private string vALUEField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VALUE
        {
            get
            {
                return this.vALUEField;
            }
            set
            {
                this.vALUEField = value;
            }
        }
    }
}
