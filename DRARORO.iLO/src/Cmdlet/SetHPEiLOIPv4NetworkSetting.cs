/*
 * Configures the IPv4 network interface of one or more iLO connections, reshaping the user's
 * parameters into the form each connection's protocol expects. BeginCommand switches the process
 * security protocol and EndCommand restores it, so they bracket the whole run. ValidateCommand
 * first checks that parameters supplied per record appear on every record. ValidateCmdletRecord
 * then runs per record: ValidateParameterValue enforces parameter pairings and interface-type
 * conflicts, RIBCL records have their DNS, WINS and static route arrays split into numbered keys,
 * and Redfish records are normalized and, when needed, merged with the current setting fetched by
 * GetCurrentIPv4Setting. The methods pass data to each other only by editing each record's
 * Parameters dictionary in place.
 */
using DRARORO.Data.iLOConnector;
using DRARORO.Data.iLOConnector.HTTP;
using DRARORO.Data.iLOConnector.RIS;
using DRARORO.Data.iLOConnector.RIS.DataEntity;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using System;
using System.Linq;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.Redfish;
using DRARORO.iLO.Communication;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Net;
using System.Management.Automation;
using System.Reflection;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    ///    .SYNOPSIS
    ///        Sets the iLO network interface to an IPv4 network setting.
    /// 
    /// .DESCRIPTION
    ///     Sets the iLO network interface to an IPv4 network setting. Configures whether iLO uses a port on a network adapter that is shared between iLO and the host OS or a dedicated network port.
    /// </summary>
    [Cmdlet("Set", "HPEiLOIPv4NetworkSetting", ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false)]
    [Product(Company = "DRARORO", Device = "iLO"), CmdletCustom(MultiThreadSupport = true, TargetIdentifier = new string[] { "Connection" })]
    public class SetHPEiLOIPv4NetworkSetting : CmdletBase
    {
        // Holds the parameter names found by the latest interface-type conflict check in
        // ValidateParameterValue. It is reassigned on each such check and is null until the first
        // one, so its content only means something right after that check.
        internal System.Collections.Generic.List<string> notSupportedDependentParameter;
        // Created in BeginCommand and used again in EndCommand to undo the change, so EndCommand
        // relies on BeginCommand having run first.
        private SecurityProtocolManager securityProtocolMgr;
        // Compared case-insensitively against the InterfaceType value;
        // ValidateRedfishParameterValue also writes this exact spelling back into the record.
        internal const string Dedicated = "Dedicated";
        // Like Dedicated, this is both a comparison value and the canonical spelling stored for
        // Redfish records.
        internal const string Shared = "Shared";
        // Names that conflict with InterfaceType Dedicated. ValidateParameterValue intersects this
        // list with a record's keys to report each offending parameter and its value. The four
        // names are exactly the four keys whose presence triggers that check, so the intersection
        // is never empty there.
        internal List<string> DedicatedNotSupported = new List<string> { 
            CmdletParameter.IPv4NetworkSetting.SNPPort.ToString(), CmdletParameter.IPv4NetworkSetting.VLANID.ToString(), 
            CmdletParameter.IPv4NetworkSetting.VLANEnabled.ToString(), CmdletParameter.IPv4NetworkSetting.SharedNetworkPortType.ToString()};
        // Names that conflict with InterfaceType Shared. No parameter of this cmdlet is named
        // SpeedAutoselect; ValidateParameterValue adds that key whenever LinkSpeedMbps is given,
        // so for Shared it appears in the error next to LinkSpeedMbps.
        internal List<string> SharedNotSupported = new List<string> { 
            CmdletParameter.IPv4NetworkSetting.FullDuplex.ToString(), CmdletParameter.IPv4NetworkSetting.SpeedAutoselect.ToString(), 
            CmdletParameter.IPv4NetworkSetting.LinkSpeedMbps.ToString() };
        // Parameters whose Redfish form is a full fixed-size array. If a Redfish record carries
        // any of them, ValidateCmdletRecord fetches the current IPv4 setting so that
        // SetRedfishParameterValue can fill the slots the user left out.
        internal List<string> ParameterGroup = new List<string>() {CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteIndex.ToString(),
                                                                    CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteDestination.ToString(),
                                                                    CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteMask.ToString(),
                                                                    CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteGateway.ToString(),
                                                                    CmdletParameter.IPv4NetworkSetting.WINSServerType.ToString(),
                                                                    CmdletParameter.IPv4NetworkSetting.WINSServer.ToString(),
                                                                    CmdletParameter.IPv4NetworkSetting.DNSServerType.ToString(),
                                                                    CmdletParameter.IPv4NetworkSetting.DNSServer.ToString()};

        #region Parameters
        // Each record carries a single Connection under the key Connection, which every method
        // casts back out of the record. Its ConnectionType picks the RIBCL or Redfish path, and
        // its ServerModel drives the model-specific rules.
        [Parameter(Mandatory = true, Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty, DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public DRARORO.iLO.Response.Connection[] Connection { get; set; }

        // Mandatory on every record, so the methods read this key without checking that it exists.
        // It decides whether DedicatedNotSupported or SharedNotSupported applies and, for Redfish,
        // supplies the value placed in the OData filter.
        [Parameter(Mandatory = true, ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty, ValidateSet("Dedicated", "Shared", IgnoreCase = true), DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] InterfaceType { get; set; }

        // Allowed only with Shared. On the RIBCL path this key is also written internally: N for
        // Dedicated on models whose name contains neither BL nor XL, and Y for Shared when the
        // user gave no value.
        [Parameter(ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty, ValidateSet("LOM", "FlexibleLOM", IgnoreCase = true), DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] SharedNetworkPortType { get; set; }

        // Rejected by ValidateParameterValue when InterfaceType is Dedicated, as are VLANEnabled,
        // VLANID and SharedNetworkPortType.
        [Parameter(ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty, ValidateSet("1", "2", IgnoreCase = true), DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public int[] SNPPort { get; set; }

        // Only meaningful with Shared; giving it with Dedicated makes the record fail with a
        // dependency status.
        [Parameter(ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty, ValidateSet("Yes", "No", IgnoreCase = true), DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] VLANEnabled { get; set; }

        [Parameter(ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty, DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public int[] VLANID { get; set; }

        // Uses ExplicitUserInput rather than Replicate, unlike most parameters here.
        // ValidateCommand requires that if any record has DNSName, and none has IPv4Address, then
        // every record has DNSName.
        [Parameter(ValueFromPipelineByPropertyName = true), AllowEmptyString, ValidateNotNull, DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.ExplicitUserInput)]
        public string[] DNSName { get; set; }

        // Accepts an empty string but not null; this class passes it through without reading it.
        [Parameter(ValueFromPipelineByPropertyName = true), AllowEmptyString, ValidateNotNull, DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] DomainName { get; set; }

        [Parameter(ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty, DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ValidateSet("Yes", "No", IgnoreCase = true), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] NICEnabled { get; set; }

        // Must come with LinkSpeedMbps, and a LinkSpeedMbps other than Automatic must come with
        // FullDuplex. Both are rejected when InterfaceType is Shared.
        [Parameter(ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty, DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateSet("Enabled", "Disabled", IgnoreCase = true)]
        public string[] FullDuplex { get; set; }

        // Automatic becomes SpeedAutoselect Enabled and any numeric value becomes SpeedAutoselect
        // Disabled; ValidateParameterValue decides when Automatic itself is then dropped from the
        // record.
        [Parameter(ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty, DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateSet("Automatic", "10", "100", "1000", "2500", "5000", IgnoreCase = true)]
        public string[] LinkSpeedMbps { get; set; }

        // Required whenever IPv4Address or IPv4SubnetMask is given on the same record; its value
        // is not inspected by this class.
        [Parameter(ValueFromPipelineByPropertyName = true), DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateSet("Yes", "No", IgnoreCase = true)]
        public string[] DHCPEnabled { get; set; }

        [Parameter(ValueFromPipelineByPropertyName = true), DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateSet("Enabled", "Disabled", IgnoreCase = true)]
        public string[] DHCPv4Gateway { get; set; }

        [Parameter(ValueFromPipelineByPropertyName = true), DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateSet("Enabled", "Disabled", IgnoreCase = true)]
        public string[] DHCPv4DomainName { get; set; }

        [Parameter(ValueFromPipelineByPropertyName = true), DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateSet("Enabled", "Disabled", IgnoreCase = true)]
        public string[] DHCPv4DNSServer { get; set; }

        [Parameter(ValueFromPipelineByPropertyName = true), DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateSet("Enabled", "Disabled", IgnoreCase = true)]
        public string[] DHCPv4WINSServer { get; set; }

        [Parameter(ValueFromPipelineByPropertyName = true), DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateSet("Enabled", "Disabled", IgnoreCase = true)]
        public string[] DHCPv4StaticRoute { get; set; }

        [Parameter(ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty, DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateSet("Enabled", "Disabled", IgnoreCase = true)]
        public string[] DHCPv4NTPServer { get; set; }

        // Supplied per record through ExplicitUserInput. It needs DHCPEnabled on the same record,
        // and once any record has it, ValidateCommand requires it on all records.
        [Parameter(ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty, DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.ExplicitUserInput), ValidateIPv4]
        public string[] IPv4Address { get; set; }

        // Has the same DHCPEnabled requirement as IPv4Address but uses Replicate and is not part
        // of the cross-record check in ValidateCommand.
        [Parameter(ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty, DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateIPv4]
        public string[] IPv4SubnetMask { get; set; }

        [Parameter(ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty, DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateIPv4]
        public string[] IPv4Gateway { get; set; }

        // Jagged so that each record gets its own array. Values name route slots 1 to 3, and
        // element i pairs with element i of IPv4StaticRouteDestination, IPv4StaticRouteMask and
        // IPv4StaticRouteGateway. All four must be given together with equal lengths.
        [Parameter(ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty, DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateStaticIndex(1, 3)]
        public int[][] IPv4StaticRouteIndex { get; set; }

        // Paired by position with IPv4StaticRouteIndex. On Redfish the per-record array is
        // replaced by a three-slot array ordered by route number rather than by input order.
        [Parameter(ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty, DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateJaggedArrayIPv4Set]
        public string[][] IPv4StaticRouteDestination { get; set; }

        [Parameter(ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty, DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateJaggedArrayIPv4Set]
        public string[][] IPv4StaticRouteMask { get; set; }

        [Parameter(ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty, DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateJaggedArrayIPv4Set]
        public string[][] IPv4StaticRouteGateway { get; set; }

        // Each entry names the slot for the DNSServer entry at the same position. The two arrays
        // must be given together and have equal lengths, and if a type repeats the later pair
        // wins.
        [Parameter(ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty, DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateCustomJaggedArraySet(new string[] { "Primary", "Secondary", "Tertiary" })]
        public string[][] DNSServerType { get; set; }

        // Addresses paired by position with DNSServerType. On Redfish this entry is replaced by a
        // three-slot array completed from the current setting.
        [Parameter(ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty, DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateJaggedArrayIPv4Set]
        public string[][] DNSServer { get; set; }

        [Parameter(ValueFromPipelineByPropertyName = true), DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateSet("Enabled", "Disabled", IgnoreCase = true)]
        public string[] RegisterDDNSServer { get; set; }

        [Parameter(ValueFromPipelineByPropertyName = true), DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateSet("Enabled", "Disabled", IgnoreCase = true)]
        public string[] PingGateway { get; set; }

        [Parameter(ValueFromPipelineByPropertyName = true), DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateSet("Enabled", "Disabled", IgnoreCase = true)]
        public string[] RegisterWINSServer { get; set; }

        // Works like DNSServerType but with only two slots, Primary and Secondary, paired by
        // position with WINSServer.
        [Parameter(ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty, DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateCustomJaggedArraySet(new string[] { "Primary", "Secondary" })]
        public string[][] WINSServerType { get; set; }

        // Paired with WINSServerType. On Redfish it becomes a two-slot array completed from the
        // current setting.
        [Parameter(ValueFromPipelineByPropertyName = true), ValidateNotNullOrEmpty, DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate), ValidateJaggedArrayIPv4Set]
        public string[][] WINSServer { get; set; }

        // The range is enforced by PowerShell before any method here runs. No method in this class
        // reads or rewrites this value or the other iLONIC parameters below.
        [Parameter(ValueFromPipelineByPropertyName = true), ValidateRange(90, 1800), DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public int[] iLONICAutoDelay { get; set; }

        [Parameter(ValueFromPipelineByPropertyName = true), ValidateSet("Disabled", "LINKACT", "RCVDATA", "DHCP", IgnoreCase = true), DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] iLONICFailOver { get; set; }

        [Parameter(ValueFromPipelineByPropertyName = true), ValidateRange(30, 3600), DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public int[] iLONICFailOverDelay { get; set; }

        [Parameter(ValueFromPipelineByPropertyName = true), ValidateSet("Disabled", "LINKACT", "RCVDATA", "DHCP", IgnoreCase = true), DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public string[] iLONICAutoSelect { get; set; }

        [Parameter(ValueFromPipelineByPropertyName = true), ValidateSet("0", "2", IgnoreCase = true), DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.Replicate)]
        public int[] iLONICAutoSNPScan { get; set; }

		// Backing field for OutputType; holds Object when the caller omits the parameter.
		private string m_OutputType = "Object";
		[Parameter(Mandatory = false, ValueFromPipelineByPropertyName = false), ValidateSet("Object", "RawRequest", "RawResponse", IgnoreCase = true), DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
		public string OutputType
		{
			get
			{
				return m_OutputType;
			}
			set
			{
				m_OutputType = value;
			}
		}

        // Backing field for Force; false unless the switch is given.
        private bool m_Force;
        [Parameter(ValueFromPipelineByPropertyName = false), DRARORO.Framework.Core.ValueExtensibilityType(DRARORO.Framework.Core.ExtensibilityType.None), ParameterCustomAttribute(OverrideForce = false, ParameterArrayHandler = ParameterArrayHandler.CmdletGlobal)]
		public SwitchParameter Force
		{
			get
			{
				return m_Force;
			}
			set
			{
				m_Force = value;
			}
		}
        #endregion

        #region Protected Methods
        // Runs once before any record is processed. It creates the SecurityProtocolManager and
        // switches the security protocol; EndCommand uses the same instance to undo the change.
        protected override void BeginCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr = new SecurityProtocolManager();
            securityProtocolMgr.SetSecurityProctocol();  
        }


        // Checks consistency across all records before per-record work starts. If any record has
        // IPv4Address, every record must have it; otherwise, if any record has DNSName, every
        // record must have DNSName. For example, with two connections where only the first gets
        // IPv4Address, a connection mismatch error naming IPv4Address is thrown. When no record
        // has either key the method does nothing, and on success it returns true with no payload.
        protected override Tuple<bool, object> ValidateCommand(List<CmdletRecord> lstCmdletRecord)
        {
            if (lstCmdletRecord.Where(x => (x.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.IPv4Address.ToString()) || (x.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.DNSName.ToString())))).ToList().Count > 0)
            {
                var connectionList = lstCmdletRecord.Select(x => x.Parameters["Connection"] as DRARORO.iLO.Response.Connection).ToList();
                // IPv4Address takes precedence: when it appears on any record, DNSName is not
                // checked for consistency at all.
                if (lstCmdletRecord.Where(x => x.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.IPv4Address.ToString())).ToList().Count > 0)
                {
                    // A single record without the key fails the whole command, not just that
                    // record.
                    foreach (var record in lstCmdletRecord)
                    {
                        if (!record.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.IPv4Address.ToString()))
                        {
                            throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_ERROR_PARAMETER_CONNECTION_MISMATCH"), CmdletParameter.IPv4NetworkSetting.IPv4Address.ToString()));
                        }
                    }
                }
                else
                {
                    // Reached only when no record has IPv4Address but at least one has DNSName.
                    foreach (var record in lstCmdletRecord)
                    {
                        if (!record.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.DNSName.ToString()))
                        {
                            throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_ERROR_PARAMETER_CONNECTION_MISMATCH"), CmdletParameter.IPv4NetworkSetting.DNSName.ToString()));
                        }
                    }
                }
            }

            return new Tuple<bool, object>(true, null);
        }
        // Validates and reshapes one record. It returns false with a status to stop the record
        // with a reported error, and otherwise true with no status. Any exception, including those
        // thrown by the helper validators, is logged with its message, inner exception and stack
        // trace, and is rethrown through ErrorHandler together with the connection's ConnectedVia.
        protected override Tuple<bool, object> ValidateCmdletRecord(CmdletRecord cmdletRecord)
        {
            string MethodName = MethodBase.GetCurrentMethod().Name;
            DRARORO.iLO.Response.Connection connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as DRARORO.iLO.Response.Connection;
           
            try
            {
                ErrorHandler.LogMessage(connection.ConnectedVia, MethodName, "Begin", Logger.Level.INFO, cmdletRecord, false, string.Empty);

                // result stays true unless the Redfish GET fails, and cmdletReturn stays null on
                // success.
                bool result = true;
                ReturnStatus cmdletReturn = null;
                ErrorHandler.LogMessage(connection.ConnectedVia, MethodName, "Validating input parameter values.", Logger.Level.INFO, cmdletRecord, true, string.Empty);
                // Generic checks run first and may add SpeedAutoselect or remove LinkSpeedMbps.
                // The protocol steps below depend on these checks having already rejected
                // conflicting interface-type parameters; for example, the RIBCL path can then add
                // SharedNetworkPortType for Dedicated without clashing with a user value.
                Tuple<bool, object> validateParameterValueTuple = ValidateParameterValue(cmdletRecord);
                
                if (!validateParameterValueTuple.Item1)
                {
                    // Passes the dependency status through as is and skips all protocol-specific
                    // reshaping.
                    return validateParameterValueTuple;
                }
                
                // Connection types other than RIBCL and Redfish fall through without any
                // reshaping.
                switch (connection.ConnectionType)
                {
                    case CommunicationProtocolType.RIBCL:
                        ErrorHandler.LogMessage(connection.ConnectedVia, MethodName, "Creating DNSServer/WINServer and Static Route values as required by RIBCL interface.", Logger.Level.INFO, cmdletRecord, false, string.Empty);
                        // By the time this runs, ValidateParameterValue has made sure the pairing
                        // and length rules hold, which the positional splitting relies on.
                        SetRIBCLParameterValue(cmdletRecord, connection);
                        break;

                    case CommunicationProtocolType.Redfish:
                        ErrorHandler.LogMessage(connection.ConnectedVia, MethodName, "Checking for case sensitive values and validating parameters supported on specific machines.", Logger.Level.INFO, cmdletRecord, false, string.Empty);
                        // Rejects Shared on BL models and rewrites InterfaceType to its exact
                        // canonical spelling. It must run before GetCurrentIPv4Setting, which puts
                        // that value into the OData filter.
                        validateParameterValueTuple = ValidateRedfishParameterValue(cmdletRecord);
                        if (!validateParameterValueTuple.Item1)
                        {
                            return validateParameterValueTuple;
                        }

                        // Only DNS, WINS and static route inputs need the current state; other
                        // Redfish records skip the extra GET.
                        if (ParameterGroup.Intersect(cmdletRecord.Parameters.Keys.ToList()).ToList().Count > 0)
                        {
                            ErrorHandler.LogMessage(connection.ConnectedVia, MethodName, "Getting current IPv4 setting.", Logger.Level.INFO, cmdletRecord, false, string.Empty);
                            List<RISResponse> response = GetCurrentIPv4Setting(cmdletRecord);
                            // Only the first response is examined, since GetCurrentIPv4Setting
                            // sends a single request.
                            if (response[0].HttpStatusCode == System.Net.HttpStatusCode.OK)
                            {
                                ErrorHandler.LogMessage(connection.ConnectedVia, MethodName, "Creating DNSServer/WINServer and Static Route values as required by Redfish interface.", Logger.Level.INFO, cmdletRecord, false, string.Empty);
                                // Merges the user's values with the current state. If the body
                                // cannot be read in the expected shape, the resulting exception is
                                // handled by the catch below.
                                SetRedfishParameterValue(cmdletRecord, response);
                            }
                            else
                            {
                                // A failed GET marks the record as failed. A status is attached
                                // only for NoValidSession, so any other failure returns false with
                                // a null status.
                                result = false;
                                if (response[0].ResponseData.Contains("NoValidSession"))
                                {
                                    cmdletReturn = new ReturnStatus(connection.IP, connection.Hostname, new StatusInfo(StatusCategory.Connectivity, "NoValidSession", null), StatusType.ERROR);
                                }
                            }
                        }
                        break;
                }

                ErrorHandler.LogMessage(connection.ConnectedVia, MethodName, "End", Logger.Level.INFO, cmdletRecord, false, string.Empty);
                return new Tuple<bool, object>(result, cmdletReturn);
            }
            catch (System.Exception ex)
            {
                // Builds one log entry that puts the message, inner exception and stack trace on
                // separate lines.
                string exMessage = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}", Environment.NewLine, ex.Message, ex.InnerException, ex.StackTrace);
                ErrorHandler.LogMessage(connection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, cmdletRecord, false, exMessage);
                throw ErrorHandler.GetException(connection.ConnectedVia, ex.Message);
            }
        }

        // Rewrites the record for RIBCL. It sets SharedNetworkPortType as a Y or N flag based on
        // interface type and model, and replaces each DNS, WINS and static route array group with
        // one key per slot, removing the original keys. Slots the user did not name get no key at
        // all, so only the given values remain.
        private static void SetRIBCLParameterValue(CmdletRecord cmdletRecord, DRARORO.iLO.Response.Connection connection)
        {
            string[] dnsServerType = null;
            string[] dnsServer = null;
            string[] winsServerType = null;
            string[] winsServer = null;

            // For Dedicated, a SharedNetworkPortType key cannot already exist because
            // ValidateParameterValue rejects it, so Add cannot collide. On models whose name
            // contains BL or XL no flag is added.
            if (cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.InterfaceType.ToString()].ToString().ToLower().Equals(Dedicated, StringComparison.InvariantCultureIgnoreCase))
            {
                if (!(connection.ServerModel.Contains("BL") || connection.ServerModel.Contains("XL")))
                {
                    cmdletRecord.Parameters.Add(CmdletParameter.IPv4NetworkSetting.SharedNetworkPortType.ToString(), "N");
                }
            }
            else if (!cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.SharedNetworkPortType.ToString()))
            {
                cmdletRecord.Parameters.Add(CmdletParameter.IPv4NetworkSetting.SharedNetworkPortType.ToString(), "Y");
            }

            //DNSPrimary/Secondary/Tertiary
            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.DNSServerType.ToString()) && cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.DNSServer.ToString()))
            {
                dnsServerType = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.DNSServerType.ToString()] as string[];
                dnsServer = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.DNSServer.ToString()] as string[];
                for (int i = 0; i < dnsServerType.Length; i++)
                {
                    switch (dnsServerType[i].ToLower())
                    {
                        case "primary":
                            cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.PrimaryDNSServer.ToString()] = dnsServer[i];
                            break;
                        case "secondary":
                            cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.SecondaryDNSServer.ToString()] = dnsServer[i];
                            break;
                        case "tertiary":
                            cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.TertiaryDNSServer.ToString()] = dnsServer[i];
                            break;
                    }
                }
                // Removing the grouped keys leaves only the per-slot keys in the record.
                cmdletRecord.Parameters.Remove(CmdletParameter.IPv4NetworkSetting.DNSServerType.ToString());
                cmdletRecord.Parameters.Remove(CmdletParameter.IPv4NetworkSetting.DNSServer.ToString());
            }

            //WINSPrimary/Secondary
            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.WINSServerType.ToString()) && cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.WINSServer.ToString()))
            {
                // Same split as for DNS, but into PrimaryWINSServer and SecondaryWINSServer only.
                winsServerType = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.WINSServerType.ToString()] as string[];
                winsServer = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.WINSServer.ToString()] as string[];
                for (int i = 0; i < winsServerType.Length; i++)
                {
                    switch (winsServerType[i].ToLower())
                    {
                        case "primary":
                            cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.PrimaryWINSServer.ToString()] = winsServer[i];
                            break;
                        case "secondary":
                            cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.SecondaryWINSServer.ToString()] = winsServer[i];
                            break;
                    }
                }
                cmdletRecord.Parameters.Remove(CmdletParameter.IPv4NetworkSetting.WINSServerType.ToString());
                cmdletRecord.Parameters.Remove(CmdletParameter.IPv4NetworkSetting.WINSServer.ToString());
            }


            //StaticRoute Destination/Gateway/Mask
            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteIndex.ToString()) && cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteDestination.ToString()) && cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteGateway.ToString()) && cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteMask.ToString()))
            {
                var index = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteIndex.ToString()] as int[];
                var destination = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteDestination.ToString()] as string[];
                var gateway = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteGateway.ToString()] as string[];
                var mask = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteMask.ToString()] as string[];
                // For example, index [3, 1] writes the slot-3 destination, gateway and mask keys
                // from element 0 and the slot-1 keys from element 1. The four arrays were checked
                // to have equal lengths.
                for (int i = 0; i < index.Length; i++)
                {
                    switch (index[i])
                    {
                        case 1:
                            cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.StaticRouteDest1.ToString()] = destination[i];
                            cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.StaticRouteGateway1.ToString()] = gateway[i];
                            cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.StaticRouteMask1.ToString()] = mask[i];
                            break;
                        case 2:
                            cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.StaticRouteDest2.ToString()] = destination[i];
                            cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.StaticRouteGateway2.ToString()] = gateway[i];
                            cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.StaticRouteMask2.ToString()] = mask[i];
                            break;
                        case 3:
                            cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.StaticRouteDest3.ToString()] = destination[i];
                            cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.StaticRouteGateway3.ToString()] = gateway[i];
                            cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.StaticRouteMask3.ToString()] = mask[i];
                            break;
                    }
                }
                // All four grouped keys go, leaving only the numbered route keys.
                cmdletRecord.Parameters.Remove(CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteIndex.ToString());
                cmdletRecord.Parameters.Remove(CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteDestination.ToString());
                cmdletRecord.Parameters.Remove(CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteGateway.ToString());
                cmdletRecord.Parameters.Remove(CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteMask.ToString());
            }
        }

        // Turns the user's partial DNS, WINS and static route lists into full arrays of three, two
        // and three slots, taking every slot the user did not set from the current setting in the
        // GET response. The results overwrite the DNSServer, WINSServer and static route
        // destination, gateway and mask entries in place, while the type and index keys stay in
        // the record.
        private static void SetRedfishParameterValue(CmdletRecord cmdletRecord, List<RISResponse> response)
        {
            string[] dnsServerType = null;
            string[] dnsServer = null;
            string[] winsServerType = null;
            string[] winsServer = null;
            // Reads the first member of the filtered collection, so the response must hold at
            // least one interface of the requested type with an IPv4 block that carries these
            // arrays.
            NetworkSetting networkSetting = JsonConvert.DeserializeObject<DRARORO.iLO.Communication.Redfish.DataEntity.NetworkSetting>(response[0].ResponseData);
            Ipv4 iPv4 = networkSetting.Members[0].Oem.Draroro.IPv4;

            //DNS Server
            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.DNSServerType.ToString()) && cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.DNSServer.ToString()))
            {
                dnsServerType = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.DNSServerType.ToString()] as string[];
                dnsServer = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.DNSServer.ToString()] as string[];
                // Slot 0 is Primary, slot 1 Secondary and slot 2 Tertiary.
                var tempDnsServer = new string[3] { null, null, null };
                for (int i = 0; i < dnsServerType.Length; i++)
                {
                    switch (dnsServerType[i].ToLower())
                    {
                        case "primary":
                            tempDnsServer[0] = dnsServer[i];
                            break;
                        case "secondary":
                            tempDnsServer[1] = dnsServer[i];
                            break;
                        case "tertiary":
                            tempDnsServer[2] = dnsServer[i];
                            break;
                    }
                }
                for (int i = 0; i < tempDnsServer.Length; i++)
                {
                    if (string.IsNullOrEmpty(tempDnsServer[i]))
                    {
                        tempDnsServer[i] = iPv4.DNSServers[i];
                    }
                }
                cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.DNSServer.ToString()] = tempDnsServer;
            }

            //WINS Server
            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.WINSServerType.ToString()) && cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.WINSServer.ToString()))
            {
                winsServerType = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.WINSServerType.ToString()] as string[];
                winsServer = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.WINSServer.ToString()] as string[];
                var tempWinsServer = new string[2] { null, null };
                for (int i = 0; i < winsServerType.Length; i++)
                {
                    switch (winsServerType[i].ToLower())
                    {
                        case "primary":
                            tempWinsServer[0] = winsServer[i];
                            break;
                        case "secondary":
                            tempWinsServer[1] = winsServer[i];
                            break;
                    }
                }
                // Same fill as for DNS over two slots; the current WINSServers must have at least
                // two entries.
                for (int i = 0; i < tempWinsServer.Length; i++)
                {
                    if (string.IsNullOrEmpty(tempWinsServer[i]))
                    {
                        tempWinsServer[i] = iPv4.WINSServers[i];
                    }
                }
                cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.WINSServer.ToString()] = tempWinsServer;
            }

            //StaticRoute Destination/Gateway/Mask
            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteIndex.ToString()) && cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteDestination.ToString()) && cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteGateway.ToString()) && cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteMask.ToString()))
            {
                var index = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteIndex.ToString()] as int[];
                var destination = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteDestination.ToString()] as string[];
                var gateway = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteGateway.ToString()] as string[];
                var mask = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteMask.ToString()] as string[];
                // Index values 1 to 3 map to slots 0 to 2.
                var tempDestination = new string[3];
                var tempGateway = new string[3];
                var tempMask = new string[3];
                for (int i = 0; i < index.Length; i++)
                {
                    switch (index[i])
                    {
                        case 1:
                            tempDestination[0] = destination[i];
                            tempGateway[0] = gateway[i];
                            tempMask[0] = mask[i];
                            break;
                        case 2:
                            tempDestination[1] = destination[i];
                            tempGateway[1] = gateway[i];
                            tempMask[1] = mask[i];
                            break;
                        case 3:
                            tempDestination[2] = destination[i];
                            tempGateway[2] = gateway[i];
                            tempMask[2] = mask[i];
                            break;
                    }
                }
                // With three index entries no filling happens, and the arrays go out exactly as
                // the loop above left them. For example, index [2] with current routes R1, R2 and
                // R3 keeps the destination and gateway of R1 and R3 in slots 0 and 2 and uses the
                // user's values in slot 1. A mask is copied from the current route only for slots
                // whose number is absent from index.
                if (index.Length != 3)
                {
                    for (int i = 0; i < tempDestination.Length; i++)
                    {
                        if (tempDestination[i] == null)
                        {
                            tempDestination[i] = iPv4.StaticRoutes[i].Destination;
                        }
                        if (tempGateway[i] == null)
                        {
                            tempGateway[i] = iPv4.StaticRoutes[i].Gateway;
                        }
                        if (tempMask[i] == null && !index.Contains(i + 1))
                        {
                            tempMask[i] = iPv4.StaticRoutes[i].SubnetMask;
                        }
                    }
                }
                // These overwrite the jagged-array entries with three-slot arrays ordered by route
                // number.
                cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteDestination.ToString()] = tempDestination;
                cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteGateway.ToString()] = tempGateway;
                cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteMask.ToString()] = tempMask;
            }
        }

        // Sends a single GET for the Ethernet interface collection of the connection, filtered to
        // the record's InterfaceType, and returns the raw responses. The connection must be a
        // RedfishConnection, since its Session carries the request. For example, a resolved URL U
        // and InterfaceType Shared give U?$filter=Oem.Draroro.InterfaceType eq 'Shared'.
        private List<RISResponse> GetCurrentIPv4Setting(CmdletRecord cmdletRecord)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            DRARORO.iLO.Response.Redfish.RedfishConnection connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as DRARORO.iLO.Response.Redfish.RedfishConnection;
            List<RISRequest> requestList = new List<RISRequest>();
            List<RISResponse> response;
            // Built with the shared logger and its enabled flag, and used both to resolve the URL
            // and to send the request.
            RISConnector risConnector = new RISConnector(Logger.GetLog4NetInstance(), Logger.IsLoggingEnabled());

            ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, string.Empty);

            ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Getting url value from resource instance.", Logger.Level.INFO, cmdletRecord, false, string.Empty);
            // Resolves the collection URL from the resource directory by ODataType. An empty
            // result means the URL is not available, and the method throws.
            string requestTargetUrl = Utility.GetODataIdFromResourceDirectory(risConnector, connection, ODataType, string.Empty, null);
            if (string.IsNullOrEmpty(requestTargetUrl))
            {
                throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_ERROR_URL_NOT_AVAILABLE"));
            }

            // QueryFilter has a single {0} placeholder, which is filled with the InterfaceType as
            // normalized by ValidateRedfishParameterValue.
            requestTargetUrl += QueryFilter;
            requestTargetUrl = string.Format(requestTargetUrl, cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.InterfaceType.ToString()].ToString());

            requestList.Add(new RISRequest(connection.Session, requestTargetUrl, HttpMethodType.GET, TargetURLType.RelativeUrl));

            ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Sending Redfish request.", Logger.Level.INFO, cmdletRecord, false, string.Empty);
            // HTTP failures come back as a response status, which ValidateCmdletRecord checks;
            // this method does not inspect it.
            response = risConnector.SendRequest(requestList, ExecutionContext.ApiInvocation);

            return response;
        }

        // Runs on every record before any protocol step. Missing partners and length mismatches
        // throw, while conflicts between InterfaceType and port-specific parameters return false
        // with a status carrying the offending names and values. Along the way it adds
        // SpeedAutoselect and may remove LinkSpeedMbps, so later code sees the derived keys.
        private Tuple<bool, object> ValidateParameterValue(CmdletRecord cmdletRecord)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            bool result = true;
            ReturnStatus cmdletReturn = null;
            string[] dnsServerType = null;
            string[] dnsServer = null;
            string[] winsServerType = null;
            string[] winsServer = null;
            DRARORO.iLO.Response.Connection connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as DRARORO.iLO.Response.Connection;

            ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord, false, string.Empty);

            // Static route parameters are all or nothing: any one of the four requires the other
            // three, and their arrays must match in length because later steps pair them by
            // position.
            if ((cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteIndex.ToString()) || cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteDestination.ToString()) || cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteGateway.ToString()) || cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteMask.ToString())))
            {
                if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteIndex.ToString()) && cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteDestination.ToString()) && cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteGateway.ToString()) && cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteMask.ToString()))
                {
                    ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Validating Static Route parameters array length.", Logger.Level.INFO, cmdletRecord, false, string.Empty);
                    var index = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteIndex.ToString()] as int[];
                    var destination = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteDestination.ToString()] as string[];
                    var gateway = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteGateway.ToString()] as string[];
                    var mask = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteMask.ToString()] as string[];
                    // Only lengths are compared here; the individual values were already checked
                    // by the parameter validation attributes.
                    if (index.Length != destination.Length || index.Length != mask.Length || index.Length != gateway.Length)
                    {
                        var parameters = string.Join(", ", new string[] { CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteIndex.ToString(), CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteDestination.ToString(), CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteGateway.ToString(), CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteMask.ToString() });
                        throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_ARRAY_COUNT"), parameters));
                    }
                }
                else
                {
                    var parameters = string.Join(", ", new string[] { CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteIndex.ToString(), CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteDestination.ToString(), CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteGateway.ToString(), CmdletParameter.IPv4NetworkSetting.IPv4StaticRouteMask.ToString() });
                    throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_MISSING_PARAMETER"), parameters));
                }
            }

            // DNSServer and DNSServerType must come together with equal lengths; the same rule is
            // applied to WINS further down.
            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.DNSServer.ToString()) || cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.DNSServerType.ToString()))
            {
                if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.DNSServer.ToString()) && cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.DNSServerType.ToString()))
                {
                    dnsServerType = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.DNSServerType.ToString()] as string[];
                    dnsServer = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.DNSServer.ToString()] as string[];
                    ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Validating DNSServer type and DNSServer value array length.", Logger.Level.INFO, cmdletRecord, false, string.Empty);
                    if (dnsServerType.Length != dnsServer.Length)
                    {
                        var parameters = string.Join(", ", new string[] { CmdletParameter.IPv4NetworkSetting.DNSServerType.ToString(), CmdletParameter.IPv4NetworkSetting.DNSServer.ToString() });
                        throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_ARRAY_COUNT"), parameters));
                    }
                }
                else
                {
                    var parameters = string.Join(", ", new string[] { CmdletParameter.IPv4NetworkSetting.DNSServer.ToString(), CmdletParameter.IPv4NetworkSetting.DNSServerType.ToString() });
                    throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_MISSING_PARAMETER"), parameters));
                }
            }

            // A static address or mask is accepted only together with DHCPEnabled; the DHCPEnabled
            // value itself is not checked.
            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.IPv4Address.ToString()) || cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.IPv4SubnetMask.ToString()))
            {
                if (!(cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.DHCPEnabled.ToString())))
                {
                    var parameters = string.Join(", ", new string[] { CmdletParameter.IPv4NetworkSetting.DHCPEnabled.ToString(), CmdletParameter.IPv4NetworkSetting.IPv4Address.ToString(), CmdletParameter.IPv4NetworkSetting.IPv4SubnetMask.ToString() });
                    throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_MISSING_PARAMETER"), parameters));
                }
            }

            // For example, LinkSpeedMbps 100 without FullDuplex throws, while Automatic without
            // FullDuplex passes.
            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.LinkSpeedMbps.ToString()) && !cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.LinkSpeedMbps.ToString()].ToString().Equals("Automatic", StringComparison.InvariantCultureIgnoreCase))
            {
                if (!cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.FullDuplex.ToString()))
                {
                    var parameters = string.Join(", ", new string[] { CmdletParameter.IPv4NetworkSetting.LinkSpeedMbps.ToString(), CmdletParameter.IPv4NetworkSetting.FullDuplex.ToString() });
                    throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_MISSING_PARAMETER"), parameters));
                }
            }

            // The reverse pairing: FullDuplex given without LinkSpeedMbps is never accepted.
            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.FullDuplex.ToString()) && !cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.LinkSpeedMbps.ToString()))
            {
                var parameters = string.Join(", ", new string[] { CmdletParameter.IPv4NetworkSetting.LinkSpeedMbps.ToString(), CmdletParameter.IPv4NetworkSetting.FullDuplex.ToString() });
                throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_MISSING_PARAMETER"), parameters));
            }

            // SpeedAutoselect is derived from LinkSpeedMbps. With Automatic and no FullDuplex,
            // LinkSpeedMbps is removed unless the model name contains BL, so on other models only
            // SpeedAutoselect Enabled remains. Add is safe here because no parameter of this
            // cmdlet is named SpeedAutoselect.
            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.LinkSpeedMbps.ToString()))
            {
                if (cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.LinkSpeedMbps.ToString()].ToString().Equals("Automatic", StringComparison.InvariantCultureIgnoreCase))
                {
                    cmdletRecord.Parameters.Add(CmdletParameter.IPv4NetworkSetting.SpeedAutoselect.ToString(), "Enabled");
                    if (!cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.FullDuplex.ToString()) && !(connection.ServerModel.Contains("BL", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        cmdletRecord.Parameters.Remove(CmdletParameter.IPv4NetworkSetting.LinkSpeedMbps.ToString());
                    }
                }
                else
                {
                    cmdletRecord.Parameters.Add(CmdletParameter.IPv4NetworkSetting.SpeedAutoselect.ToString(), "Disabled");
                }
            }

            if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.WINSServer.ToString()) || cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.WINSServerType.ToString()))
            {
                if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.WINSServer.ToString()) && cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.WINSServerType.ToString()))
                {
                    winsServerType = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.WINSServerType.ToString()] as string[];
                    winsServer = cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.WINSServer.ToString()] as string[];
                    ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Validating WINSServer type and WINSServer value array length.", Logger.Level.INFO, cmdletRecord, false, string.Empty);
                    if (winsServerType.Length != winsServer.Length)
                    {
                        var parameters = string.Join(", ", new string[] { CmdletParameter.IPv4NetworkSetting.WINSServerType.ToString(), CmdletParameter.IPv4NetworkSetting.WINSServer.ToString() });
                        throw ErrorHandler.GetException(string.Format(ResourceStringHandler.GetString("MSG_ARRAY_COUNT"), parameters));
                    }
                }
                else
                {
                    var parameters = string.Join(", ", new string[] { CmdletParameter.IPv4NetworkSetting.WINSServer.ToString(), CmdletParameter.IPv4NetworkSetting.WINSServerType.ToString() });
                    var message = string.Format(ResourceStringHandler.GetString("MSG_MISSING_PARAMETER"), parameters);
                    throw ErrorHandler.GetException(message);
                }
            }

            // Interface conflicts are reported as a status rather than thrown, so the record fails
            // with a ParameterValueDependency error that lists each conflicting parameter and its
            // value.
            if (cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.InterfaceType.ToString()].ToString().Equals(Dedicated, StringComparison.InvariantCultureIgnoreCase))
            {
                if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.SharedNetworkPortType.ToString()) ||
                    cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.SNPPort.ToString()) ||
                    cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.VLANEnabled.ToString()) ||
                    cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.VLANID.ToString()))
                {
                    var errorObject = new Dictionary<string, string>();
                    ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Validating parameters when interface type is Dedicated.", Logger.Level.INFO, cmdletRecord, false, string.Empty);
                    // Intersect keeps the order of DedicatedNotSupported, so the error lists the
                    // names in that order.
                    notSupportedDependentParameter = DedicatedNotSupported.Intersect(cmdletRecord.Parameters.Keys.ToList()).ToList();
                    if (notSupportedDependentParameter.Count > 0)
                    {
                        foreach (var item in notSupportedDependentParameter)
                        {
                            errorObject.Add(item, cmdletRecord.Parameters[item].ToString());
                        }
                    }
                    // The message names InterfaceType together with the value that caused the
                    // conflict.
                    var message = string.Format(ResourceStringHandler.GetString("MSG_ERROR_PARAMETER_VALUE_DEPENDENCY"), CmdletParameter.IPv4NetworkSetting.InterfaceType, Dedicated);
                    var statusInfo = new StatusInfo(StatusCategory.ParameterValueDependency, message, errorObject);
                    cmdletReturn = new ReturnStatus(connection.IP, connection.Hostname, statusInfo, StatusType.ERROR);
                    return new Tuple<bool, Object>(false, cmdletReturn);
                }
            }
            else if (cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.InterfaceType.ToString()].ToString().Equals(Shared, StringComparison.InvariantCultureIgnoreCase))
            {
                // SpeedAutoselect is part of this check because the step above adds it whenever
                // LinkSpeedMbps is present. A Shared record with LinkSpeedMbps therefore always
                // fails here, with SpeedAutoselect listed as well.
                if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.LinkSpeedMbps.ToString()) ||
                    cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.SpeedAutoselect.ToString()) ||
                    cmdletRecord.Parameters.ContainsKey(CmdletParameter.IPv4NetworkSetting.FullDuplex.ToString()))
                {
                    var errorObject = new Dictionary<string, string>();
                    ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "Validating parameters when interface type is Shared.", Logger.Level.INFO, cmdletRecord, false, string.Empty);
                    notSupportedDependentParameter = SharedNotSupported.Intersect(cmdletRecord.Parameters.Keys.ToList()).ToList();
                    if (notSupportedDependentParameter.Count > 0)
                    {
                        foreach (var item in notSupportedDependentParameter)
                        {
                            errorObject.Add(item, cmdletRecord.Parameters[item].ToString());
                        }
                    }
                    var message = string.Format(ResourceStringHandler.GetString("MSG_ERROR_PARAMETER_VALUE_DEPENDENCY"), CmdletParameter.IPv4NetworkSetting.InterfaceType, Shared);
                    var statusInfo = new StatusInfo(StatusCategory.ParameterValueDependency, message, errorObject);
                    cmdletReturn = new ReturnStatus(connection.IP, connection.Hostname, statusInfo, StatusType.ERROR);
                    return new Tuple<bool, Object>(false, cmdletReturn);
                }
            }

            ErrorHandler.LogMessage(connection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord, false, string.Empty);

            return new Tuple<bool, object>(result, cmdletReturn);
        }

        // Applies Redfish-only checks. It rejects InterfaceType Shared when the model name
        // contains BL, returning a ValueSupportability status, and otherwise rewrites
        // InterfaceType to exactly Dedicated or Shared so the OData filter matches. Any value not
        // equal to Dedicated ignoring case becomes Shared; the ValidateSet already limits the
        // input to those two.
        private Tuple<bool, object> ValidateRedfishParameterValue(CmdletRecord cmdletRecord)
        {
            DRARORO.iLO.Response.Connection connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as DRARORO.iLO.Response.Connection;
            if (cmdletRecord.Parameters[CmdletParameter.IPv4NetworkSetting.InterfaceType.ToString()].ToString().ToLower().Equals(Shared, StringComparison.InvariantCultureIgnoreCase) && connection.ServerModel.Contains("BL"))
            {
                // The error lists InterfaceType with the value Shared as the unsupported pair.
                Dictionary<string, string> errorObject = new Dictionary<string, string>();
                errorObject.Add(CmdletParameter.IPv4NetworkSetting.InterfaceType.ToString(), Shared);
                var statusInfo = new StatusInfo(StatusCategory.ValueSupportability, ResourceStringHandler.GetString("MSG_PARAMETER_VALUE_NOT_SUPPORTED"), errorObject);
                ReturnStatus cmdletReturn = new ReturnStatus(connection.IP, connection.Hostname, statusInfo, StatusType.ERROR);
                return new Tuple<bool, Object>(false, cmdletReturn);
            }

            // For example, dedicated or DEDICATED is stored as Dedicated, and shared is stored as
            // Shared.
            if (cmdletRecord.Parameters[CmdletParameter.IPv6NetworkSetting.InterfaceType.ToString()].ToString().Equals(Dedicated, StringComparison.InvariantCultureIgnoreCase))
            {
                cmdletRecord.Parameters[CmdletParameter.IPv6NetworkSetting.InterfaceType.ToString()] = Dedicated;
            }
            else
            {
                cmdletRecord.Parameters[CmdletParameter.IPv6NetworkSetting.InterfaceType.ToString()] = Shared;
            }

            return new Tuple<bool, object>(true, null);
        }


        // Restores the security protocol that BeginCommand changed, using the same manager
        // instance.
        protected override void EndCommand(List<CmdletRecord> lstCmdletRecord)
        {
            securityProtocolMgr.ResetSecurityProtocol();
        }

        #endregion

        #region Private Variables
        // Resource type looked up in the resource directory to find the URL of the Ethernet
        // interface collection.
        String ODataType = "EthernetInterfaceCollection";
        // OData filter appended to that URL; {0} is replaced with the interface type before the
        // request is sent.
        string QueryFilter = "?$filter=Oem.Draroro.InterfaceType eq '{0}'";
        #endregion
    }
}
