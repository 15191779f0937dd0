/*
 * Result types for several management queries, each extending ReturnStatus with string-typed
 * values and, in a few cases, arrays of nested records; internal setters restrict filling to this
 * assembly. Every class here except User overrides ToString to return its full type name. User
 * uses object.ToString, which for this non-generic type returns the same text.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class SMHFQDNInfo : ReturnStatus
    {
        /// <summary>
        /// With Json.NET, JsonProperty lets deserialization assign this internal setter; the other
        /// properties here lack it, so by default Json.NET would leave them unset.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string SMHFQDN { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class SNMPPowerAlertThreshold : ReturnStatus
    {
        public string PowerAlertType { get; internal set; }

        public string PowerAlertThreshold { get; internal set; }

        public string PowerAlertDuration { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class SNTPSetting : ReturnStatus
    {
        public string PropagateTimetoHost { get; internal set; }

        /// <summary>
        /// Array of server entries, null until assigned.
        /// </summary>
        public string[] SNTPServer { get; internal set; }

        public string TimeZone { get; internal set; }

        public string DHCPv4NTPServer { get; internal set; }

        public string DHCPv6NTPServer { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class SSOSetting : ReturnStatus
    {
        public string TrustMode { get; internal set; }

        public Privilige AdministratorRole { get; internal set; }

        public Privilige OperatorRole { get; internal set; }

        public Privilige UserRole { get; internal set; }

        public SSOServer[] SSOServer { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class TemperatureInfo : ReturnStatus
    {
        public Temperature[] Temperature { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class TPMStatus : ReturnStatus
    {
        public string TPMSupported { get; internal set; }

        public string TPMPresent { get; internal set; }

        public string TPMEnabled { get; internal set; }

        public string TrustedModuleType { get; internal set; }

        /// <summary>
        /// Nullable decimal, so a version such as 2.0 is numeric, and a missing one is null rather
        /// than 0.
        /// </summary>
        public decimal? TrustedModuleVersion { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class UIDStatus : ReturnStatus
    {
        public string IndicatorLED { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }

    [Serializable]
    public class User : ReturnStatus
    {
        public UserDetail[] UserInformation { get; internal set; }
    }
}
