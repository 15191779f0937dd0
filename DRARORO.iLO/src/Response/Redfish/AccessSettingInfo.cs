/*
 * Holds the access and protocol settings as strings and nullable ints. Most flag properties
 * rewrite their input as it is set, so callers read "Yes" or "No" in place of "true" or "false".
 * Each rewriting property keeps its display text in a private m_ field. Its setter matches the
 * incoming string and stores the mapped text, and any string it does not recognise leaves the
 * field as it was, so a new object reads null. Plain auto-properties keep ports, timeouts and
 * names exactly as received. [JsonProperty] on each member lets Json.NET fill the internal
 * setters.
 */
using System;
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class AccessSettingInfo : ReturnStatus
    {
       /// <summary>
       /// Backing fields for the converting properties below. Several names differ from the
       /// property that uses them: HTTPProtocolEnabled stores into m_HTTPPortEnabled, and
       /// SNMPProtocolEnabled stores into m_SNMPPortEnabled. Check the getter before renaming
       /// either side.
       /// </summary>
       private string m_iLOFunctionalityEnabled;
       private string m_iLORBSUEnabled;
       private string m_IPMIProtocolEnabled;
       private string m_HTTPSPortEnabled;
       private string m_HTTPPortEnabled;
       private string m_RIBCLEnabled;
       private string m_SerialCLIStatus;
       private string m_SNMPPortEnabled;
       private string m_SSHPortEnabled;
       private string m_VirtualMediaPortEnabled;
       private string m_VSPLogDownloadEnabled;
       private string m_WebGUIEnabled;
       private string m_VSPDlLoggingEnabled;
       private string m_AuthenticationFailureLoggingThreshold;
       private string m_RequiredLoginForiLORBSU;
       private string m_SerialOverLANLoggingEnabled;
       private string m_XMLReplyEnabled;
       private string m_RemoteConsolePortEnabled;
       private string m_FederationEnabled;
       private string m_FederationSupported;
       private string m_SSDPProtocolEnabled;

        /// <summary>
        /// Nullable, so a value absent from the data reads as null rather than 0. The same holds
        /// for every int? port, speed and timing property in this class.
        /// </summary>
        [JsonProperty]
        public int? AuthenticationFailuresBeforeDelay { get; internal set; }

        /// <summary>
        /// Kept as received. Unlike the logging threshold below, this number is not translated into
        /// a label.
        /// </summary>
        [JsonProperty]
        public int? AuthenticationFailureDelayTimeSeconds { get; internal set; }

        /// <summary>
        /// Turns a numeric code, held as a string, into a readable logging label.
        /// </summary>
        [JsonProperty]
        public string AuthenticationFailureLoggingThreshold
        {
            get { return this.m_AuthenticationFailureLoggingThreshold; }
            // Only "0", "1", "2", "3" and "5" are recognised, for example "2" becomes
            // "Enabled-Every2ndFailure" and "0" becomes "Disabled". Any other string, such as "4"
            // or null, keeps the earlier label, so setting "1" and then "4" still reads
            // "Enabled-EveryFailure".
            internal set
            {
                switch (value)
                {
                    case "0": { this.m_AuthenticationFailureLoggingThreshold = "Disabled"; break; }
                    case "1": { this.m_AuthenticationFailureLoggingThreshold = "Enabled-EveryFailure"; break; }
                    case "2": { this.m_AuthenticationFailureLoggingThreshold = "Enabled-Every2ndFailure"; break; }
                    case "3": { this.m_AuthenticationFailureLoggingThreshold = "Enabled-Every3rdFailure"; break; }
                    case "5": { this.m_AuthenticationFailureLoggingThreshold = "Enabled-Every5thFailure"; break; }
                }
                value = this.m_AuthenticationFailureLoggingThreshold;
            }
        }

        [JsonProperty]
        public string FederationEnabled
        {
            get { return this.m_FederationEnabled; }
            // This is the Yes/No pattern shared by the boolean-like properties in this class.
            // "true" stores "Yes" and "false" stores "No". The match is exact and case-sensitive,
            // so "True" or null changes nothing.
            internal set
            {
                switch (value)
                {
                    case "true": { this.m_FederationEnabled = "Yes"; break; }
                    case "false": { this.m_FederationEnabled = "No"; break; }
                }

                value = this.m_FederationEnabled;
            }
        }

        [JsonProperty]
        public string FederationSupported
        {
            get { return this.m_FederationSupported; }
            // Kept in its own field, apart from FederationEnabled, so each flag reads back only
            // what was set on it.
            internal set
            {
                switch (value)
                {
                    case "true": { this.m_FederationSupported = "Yes"; break; }
                    case "false": { this.m_FederationSupported = "No"; break; }
                }

                value = this.m_FederationSupported;
            }
        }

        /// <summary>
        /// Stored as received and filled on its own, separately from ServerFQDN further down.
        /// </summary>
        [JsonProperty]
        public string FQDN { get; internal set; }

        /// <summary>
        /// Port number only. Whether the protocol is on is read from HTTPProtocolEnabled.
        /// </summary>
        [JsonProperty]
        public int? HTTPPort { get; internal set; }

        /// <summary>
        /// Exposed as HTTPProtocolEnabled but backed by m_HTTPPortEnabled.
        /// </summary>
        [JsonProperty]
        public string HTTPProtocolEnabled
        {
            get { return this.m_HTTPPortEnabled; }
            internal set
            {
                switch (value)
                {
                    case "true": { this.m_HTTPPortEnabled = "Yes"; break; }
                    case "false": { this.m_HTTPPortEnabled = "No"; break; }
                }

                value = this.m_HTTPPortEnabled;
            }
        }

        [JsonProperty]
        public int? HTTPSPort { get; internal set; }

        /// <summary>
        /// Backed by m_HTTPSPortEnabled. The port number itself is in HTTPSPort.
        /// </summary>
        [JsonProperty]
        public string HTTPSProtocolEnabled
        {
            get { return this.m_HTTPSPortEnabled; }
            internal set { switch (value) 
            { case "true": { this.m_HTTPSPortEnabled = "Yes"; break; }
                            case "false": {this.m_HTTPSPortEnabled = "No"; break;}
            } 
        
                value = this.m_HTTPSPortEnabled; }
        }

        /// <summary>
        /// "true" reads back "Yes" and "false" reads back "No". Other input keeps the earlier
        /// value.
        /// </summary>
        [JsonProperty]
        public string iLOFunctionalityEnabled
        {
            get { return this.m_iLOFunctionalityEnabled; }
            internal set { switch (value) 
            { 
                case "true": { this.m_iLOFunctionalityEnabled = "Yes"; break; }
                case "false": {this.m_iLOFunctionalityEnabled = "No"; break;}
            } 
        
                value = this.m_iLOFunctionalityEnabled; }
        }

        /// <summary>
        /// Separate from RequiredLoginForiLORBSU, and each has its own backing field.
        /// </summary>
        [JsonProperty]
        public string iLORBSUEnabled
        {
            get { return this.m_iLORBSUEnabled; }
            internal set { switch (value) 
            { case "true": { this.m_iLORBSUEnabled = "Yes"; break; }
                            case "false": {this.m_iLORBSUEnabled = "No"; break;}
            } 
        
                value = this.m_iLORBSUEnabled; }
        }

        /// <summary>
        /// Port number only. The enable flag is in IPMIProtocolEnabled.
        /// </summary>
        [JsonProperty]
        public int? IPMIPort { get; internal set; }

        [JsonProperty]
        public string IPMIProtocolEnabled
        {
            get { return this.m_IPMIProtocolEnabled; }
            internal set { switch (value) 
            { case "true": { this.m_IPMIProtocolEnabled = "Yes"; break; }
                            case "false": {this.m_IPMIProtocolEnabled = "No"; break;}
            } 
        
                value = this.m_IPMIProtocolEnabled; }
        }

        /// <summary>
        /// A plain int, unlike the other numeric settings, so when never set it reads 0 rather than
        /// null.
        /// </summary>
        [JsonProperty]
        public int MinimumPasswordLength { get; internal set; }

        /// <summary>
        /// Uses the same exact "true"/"false" match as the other flags.
        /// </summary>
        [JsonProperty]
        public string RIBCLEnabled
        {
            get { return this.m_RIBCLEnabled; }
            internal set { switch (value) 
            { case "true": { this.m_RIBCLEnabled = "Yes"; break; }
                            case "false": {this.m_RIBCLEnabled = "No"; break;}
            } 
        
                value = this.m_RIBCLEnabled; }
        }

        /// <summary>
        /// Port number only. The enable flag is in RemoteConsoleProtocolEnabled, which is backed by
        /// m_RemoteConsolePortEnabled.
        /// </summary>
        [JsonProperty]
        public int? RemoteConsolePort { get; internal set; }

        [JsonProperty]
        public string RemoteConsoleProtocolEnabled
        {
            get { return this.m_RemoteConsolePortEnabled; }
            internal set { switch (value) 
            { case "true": { this.m_RemoteConsolePortEnabled = "Yes"; break; }
                            case "false": {this.m_RemoteConsolePortEnabled = "No"; break;}
            } 
        
                value = this.m_RemoteConsolePortEnabled; }
        }

        /// <summary>
        /// Converts "true"/"false" to "Yes"/"No" in its own field.
        /// </summary>
        [JsonProperty]
        public string RequiredLoginForiLORBSU
        {
            get { return this.m_RequiredLoginForiLORBSU; }
            internal set { switch (value) 
            { case "true": { this.m_RequiredLoginForiLORBSU = "Yes"; break; }
                            case "false": {this.m_RequiredLoginForiLORBSU = "No"; break;}
            } 
        
                value = this.m_RequiredLoginForiLORBSU; }
        }

        /// <summary>
        /// Numeric speed kept as received. The status text is in SerialCLIStatus.
        /// </summary>
        [JsonProperty]
        public int? SerialCLISpeed { get; internal set; }

        [JsonProperty]
        public string SerialCLIStatus
        {
            get { return this.m_SerialCLIStatus; }
            // "EnabledNoAuth" becomes "Enabled-NoAuthenticationRequired" and "EnabledAuthReq"
            // becomes "Enabled-AuthenticationRequired". "Disabled" is stored unchanged, and any
            // other string keeps the earlier value.
            internal set { switch (value) 
            { case "EnabledNoAuth": { this.m_SerialCLIStatus = "Enabled-NoAuthenticationRequired"; break; }
                            case "EnabledAuthReq": {this.m_SerialCLIStatus = "Enabled-AuthenticationRequired"; break;}
                            case "Disabled": {this.m_SerialCLIStatus = "Disabled"; break; }
            } 
        
                value = this.m_SerialCLIStatus; }
        }

        /// <summary>
        /// Nullable minutes, kept as received.
        /// </summary>
        [JsonProperty]
        public int? SessionTimeoutMinutes { get; internal set; }

        /// <summary>
        /// Backed by m_SNMPPortEnabled. The SNMP and trap port numbers are held separately in
        /// SNMPPort and SNMPTrapPort.
        /// </summary>
        [JsonProperty]
        public string SNMPProtocolEnabled
        {
            get { return this.m_SNMPPortEnabled; }
            internal set { switch (value) 
            { case "true": { this.m_SNMPPortEnabled = "Yes"; break; }
                            case "false": {this.m_SNMPPortEnabled = "No"; break;}
            } 
        
                value = this.m_SNMPPortEnabled; }
        }

        [JsonProperty]
        public int? SNMPPort { get; internal set; }

        [JsonProperty]
        public int? SNMPTrapPort { get; internal set; }

        /// <summary>
        /// Backed by m_SSHPortEnabled. The port number is in SSHPort.
        /// </summary>
        [JsonProperty]
        public string SSHProtocolEnabled
        {
            get { return this.m_SSHPortEnabled; }
            internal set { switch (value) 
            { case "true": { this.m_SSHPortEnabled = "Yes"; break; }
                            case "false": {this.m_SSHPortEnabled = "No"; break;}
            } 
        
                value = this.m_SSHPortEnabled; }
        }

        /// <summary>
        /// Kept as a raw string with no mapping, unlike SSDPProtocolEnabled.
        /// </summary>
        [JsonProperty]
        public string SSDPNotifyIPv6Scope { get; internal set; }

        [JsonProperty]
        public int? SSDPNotifyMulticastIntervalSeconds { get; internal set; }

        [JsonProperty]
        public int? SSDPNotifyTTL { get; internal set; }

        [JsonProperty]
        public int? SSDPPort { get; internal set; }

        /// <summary>
        /// Its backing field name matches the property name, unlike the other protocol flags here.
        /// </summary>
        [JsonProperty]
        public string SSDPProtocolEnabled
        {
            get { return this.m_SSDPProtocolEnabled; }
            internal set { switch (value) 
            { case "true": { this.m_SSDPProtocolEnabled = "Yes"; break; }
                            case "false": {this.m_SSDPProtocolEnabled = "No"; break;}
            } 
        
                value = this.m_SSDPProtocolEnabled; }
        }

        [JsonProperty]
        public int? SSHPort { get; internal set; }

        /// <summary>
        /// Backed by m_VirtualMediaPortEnabled. The port number is in VirtualMediaPort.
        /// </summary>
        [JsonProperty]
        public string VirtualMediaProtocolEnabled
        {
            get { return this.m_VirtualMediaPortEnabled; }
            internal set { switch (value) 
            { case "true": { this.m_VirtualMediaPortEnabled = "Yes"; break; }
                            case "false": {this.m_VirtualMediaPortEnabled = "No"; break;}
            } 
        
                value = this.m_VirtualMediaPortEnabled; }
        }

        [JsonProperty]
        public int? VirtualMediaPort { get; internal set; }

        /// <summary>
        /// Has its own field m_VSPLogDownloadEnabled, which is distinct from the one behind
        /// VSPDlLoggingEnabled.
        /// </summary>
        [JsonProperty]
        public string VSPLogDownloadEnabled
        {
            get { return this.m_VSPLogDownloadEnabled; }
            internal set { switch (value) 
            { case "true": { this.m_VSPLogDownloadEnabled = "Yes"; break; }
                            case "false": {this.m_VSPLogDownloadEnabled = "No"; break;}
            } 
        
                value = this.m_VSPLogDownloadEnabled; }
        }

        /// <summary>
        /// Same exact "true"/"false" to "Yes"/"No" mapping.
        /// </summary>
        [JsonProperty]
        public string WebGUIEnabled
        {
            get { return this.m_WebGUIEnabled; }
            internal set { switch (value) 
            { case "true": { this.m_WebGUIEnabled = "Yes"; break; }
                            case "false": {this.m_WebGUIEnabled = "No"; break;}
            } 
        
                value = this.m_WebGUIEnabled; }
        }

        /// <summary>
        /// Same mapping. Any unrecognised input leaves null on a new object.
        /// </summary>
        [JsonProperty]
        public string XMLReplyEnabled
        {
            get { return this.m_XMLReplyEnabled; }
            internal set { switch (value) 
            { case "true": { this.m_XMLReplyEnabled = "Yes"; break; }
                            case "false": {this.m_XMLReplyEnabled = "No"; break;}
            } 
        
                value = this.m_XMLReplyEnabled; }
        }

        /// <summary>
        /// Converted like the other flags and stored in m_SerialOverLANLoggingEnabled.
        /// </summary>
        [JsonProperty]
        public string SerialOverLANLoggingEnabled
        {
            get { return this.m_SerialOverLANLoggingEnabled; }
            internal set { switch (value) 
            { case "true": { this.m_SerialOverLANLoggingEnabled = "Yes"; break; }
                            case "false": {this.m_SerialOverLANLoggingEnabled = "No"; break;}
            } 
        
                value = this.m_SerialOverLANLoggingEnabled; }
        }

        /// <summary>
        /// Backed by m_VSPDlLoggingEnabled, so setting VSPLogDownloadEnabled does not change this
        /// value.
        /// </summary>
        [JsonProperty]
        public string VSPDlLoggingEnabled
        {
            get { return this.m_VSPDlLoggingEnabled; }
            internal set { switch (value) 
            { case "true": { this.m_VSPDlLoggingEnabled = "Yes"; break; }
                            case "false": {this.m_VSPDlLoggingEnabled = "No"; break;}
            } 
        
                value = this.m_VSPDlLoggingEnabled; }
        }

        /// <summary>
        /// ServerName and ServerFQDN are stored exactly as received.
        /// </summary>
        [JsonProperty]
        public string ServerName { get; internal set; }

        [JsonProperty]
        public string ServerFQDN { get; internal set; }

        /// <summary>
        /// Returns "DRARORO.iLO.Response.Redfish.AccessSettingInfo", not any setting values.
        /// </summary>
        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
