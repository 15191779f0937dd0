/*
 * Holds trusted module support, presence, type and version, with health kept in the shared Status
 * type.
 */
using System;
using DRARORO.iLO.Response.REST;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class TPMStatus : ReturnStatus
    {
        private string m_Value;

        /// <summary>
        /// Unlike the other properties, TPMSupported has a public setter over the explicit field
        /// m_Value, so any caller can change it.
        /// </summary>
        public string TPMSupported
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
            }
        }
        public string TPMPresent { get; internal set; }
        public string TPMEnabled { get; internal set; }
        public string TrustedModuleType { get; internal set; }
        /// <summary>
        /// The version is a nullable decimal, so a value such as 2.0 keeps its fractional part.
        /// </summary>
        public decimal? TrustedModuleVersion { get; internal set; }

        public Status TPMStatusInfo { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
