/*
 * Serializable result describing one target, grouping host, management, blade, spatial and health
 * data into nested plain classes. iLOInfo holds the IP and hostname plus one object per section.
 * HSI in turn holds an array of HSI_NIC entries and an HSI_Virtual with its HSI_VirtualVID, and
 * RIMPBladeSystem holds a RIMPBladeSystemManager. Only iLOInfo is marked Serializable and has
 * internal setters; the nested classes have public setters, so any code can fill them. Each nested
 * class overrides ToString to return its full type name, so printing one shows the type and not
 * its values.
 */
using System;

namespace DRARORO.iLO.Response
{
    [Serializable]
    public class iLOInfo
    {
        public string IP { get; internal set; }
        public string Hostname { get; internal set; }
        /// <summary>
        /// Any of these sections can remain null when its data has not been set.
        /// </summary>
        public HSI HostSystemInformation { get; internal set; }
        public MP ManagementProcessor { get; internal set; }
        public RIMPBladeSystem BladeSystem { get; internal set; }
        public RIMPSpatial Spatial { get; internal set; }
        public RIMPHealth Health { get; internal set; }      
    }
    #region HSI
    public class HSI
    {
        public string SerialNumber { get; set; }
        public string SPN { get; set; }
        public string UUID { get; set; }
        public string SP { get; set; }
        public string cUUID { get; set; }
        public string ProductID { get; set; }

        /// <summary>
        /// One array entry per NIC; null until it is filled.
        /// </summary>
        public HSI_NIC[] NICS { get; set; }
        public HSI_Virtual Virtual { get; set; }
        /// <summary>
        /// The same override appears in every nested class and returns the type's full name, not
        /// its field contents.
        /// </summary>
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class HSI_Virtual
    {
        public string State { get; set; }
        public HSI_VirtualVID VID { get; set; }
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class HSI_VirtualVID
    {
        public string BSN { get; set; }
        public string cUUID { get; set; }
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class HSI_NIC
    {
        public string Port { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        public string MACAddress { get; set; }
        public string IPAddress { get; set; }
        public string Status { get; set; }
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
    #endregion

    #region MP
    public class MP
    {
        public string ST { get; set; }
        public string PN { get; set; }
        /// <summary>
        /// Held as a Double, unlike the string fields around it, so it compares and sorts as a
        /// number.
        /// </summary>
        public Double FWRI { get; set; }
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
            return this.GetType().FullName;
        }
    }
    #endregion

    #region RIMPBladeSystem
    public class RIMPBladeSystem
    {
        public string Bay { get; set; }
        /// <summary>
        /// Nested manager details; null until assigned.
        /// </summary>
        public RIMPBladeSystemManager Manager { get; set; }
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class RIMPBladeSystemManager
    {
        public string Type { get; set; }
        public string MGMTIPAddress { get; set; }
        public string MGMTIPv6Address { get; set; }
        public string Rack { get; set; }
        public string Enclosure { get; set; }
        public string ST { get; set; }
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
    #endregion

    #region RIMPSpatial
    public class RIMPSpatial
    {
        public string DiscoveryRack { get; set; }
        public string DiscoveryData { get; set; }
        public string TagVersion { get; set; }
        public string RackID { get; set; }
        public string RackID_PN { get; set; }
        public string RackDescription { get; set; }
        public string RackUHeight { get; set; }
        public string UPosition { get; set; }
        public string ULocation { get; set; }
        public string cUUID { get; set; }
        /// <summary>
        /// Decimal, while RackUHeight above is a string, so only this height can be used directly
        /// in arithmetic.
        /// </summary>
        public decimal UHeight { get; set; }
        public string UOffSet { get; set; }
        public string Bay { get; set; }
        public string EnclosurecUUID { get; set; }
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
    #endregion

    #region RIMPHealth
    public class RIMPHealth
    {
        public string Status { get; set; }
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
    #endregion
}
