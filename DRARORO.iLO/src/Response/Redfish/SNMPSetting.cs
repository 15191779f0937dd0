/*
 * Data classes for SNMP replies. They cover general settings, alert settings, power alert
 * thresholds and SNMPv3 engine settings, plus SNMPv3 users and alert destinations held as arrays
 * inside wrapper types that derive from ReturnStatus. The only logic is the PowerAlertType setter,
 * which shortens incoming type names. The [JsonProperty] marks let Json.NET write through internal
 * setters when it fills those classes.
 */
using System;
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
	[Serializable]
	public class SNMPSetting : ReturnStatus
	{
		public string SystemLocation { get; internal set; }
		public string SystemContact { get; internal set; }
		public string SystemRole { get; internal set; }
		public string SystemRoleDetail { get; internal set; }
		public string ReadCommunity1 { get; internal set; }
		public string ReadCommunity2 { get; internal set; }
		public string ReadCommunity3 { get; internal set; }
		public string SNMPEnabled { get; internal set; }
		/// <summary>
		/// A plain int rather than a nullable one, so a port that was never set reads 0.
		/// </summary>
		public int SNMPPort { get; internal set; }

		public override string ToString()
        {
            return GetType().FullName;
        }
	}

	[Serializable]
	public class SNMPAlertSetting : ReturnStatus
	{
		public string TrapSourceIdentifier { get; internal set; }
		public string AlertEnabled { get; internal set; }
		public string ColdStartTrapBroadcast { get; internal set; }
		public string PeriodicHSATrapConfiguration { get; internal set; }
		public string SNMPv1Trap { get; internal set; }

		public override string ToString()
        {
            return GetType().FullName;
        }
	}

	[Serializable]
	public class SNMPPowerAlertThreshold : ReturnStatus
	{
		/// <summary>
		/// Backing field for PowerAlertType; it is written only through the mapping setter below.
		/// </summary>
		private string m_PowerAlertType;
        /// <summary>
        /// Receive either of "Average", "Peak" or "Disabled "
        /// </summary>
		[JsonProperty]
		public string PowerAlertType
        {
            get => m_PowerAlertType;
            internal set
            {
				// "AveragePowerConsumption" is stored as "Average" and "PeakPowerConsumption" as
				// "Peak"; "Disabled" and every other value, null included, are stored unchanged,
				// so setting "Average" again keeps "Average".
				switch (value)
				{
					case "Disabled":
						value = "Disabled";
						break;
					case "AveragePowerConsumption":
						value = "Average";
						break;
					case "PeakPowerConsumption":
						value = "Peak";
						break;
					default:
						break;
				}
				m_PowerAlertType = value;
			}
        }

        [JsonProperty]
        public string PowerAlertThreshold { get; internal set; }
        [JsonProperty]
        public string PowerAlertDuration { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
	}
	#region SNMPv3
	[Serializable]
	public class SNMPv3Setting : ReturnStatus
	{
		[JsonProperty]
		public string SNMPv3EngineID { get; internal set; }

		/// <summary>
		/// The retry count and interval are nullable, so a value the reply did not give reads null
		/// rather than 0.
		/// </summary>
		[JsonProperty]
		public int? SNMPv3InformRetryAttempt { get; internal set; }

		[JsonProperty]
		public int? SNMPv3InformRetryIntervalSeconds { get; internal set; }

		public override string ToString()
        {
            return GetType().FullName;
        }
	}

	[Serializable]
	public class SNMPAlertDestinationInfo : ReturnStatus
	{
		/// <summary>
		/// Each element is an SNMPv3Alert, whose SNMPv3User field is a plain string and not the
		/// SNMPv3User type declared below.
		/// </summary>
		public SNMPv3Alert[] SNMPAlertDestination { get; internal set; }

		public override string ToString()
        {
            return GetType().FullName;
        }
	}

	public class SNMPv3UserInfo: ReturnStatus
	{
        public SNMPv3User[] SNMPv3User { get; internal set; }

		public override string ToString()
        {
            return GetType().FullName;
        }
	}

    public class SNMPv3User
    {
        /// <summary>
        /// ID is a ushort, so it holds 0 to 65535 and can never be negative.
        /// </summary>
        public ushort ID { get; internal set; }
        public string SecurityName { get; internal set; }
        public string AuthenticationProtocol { get; internal set; }
        public string PrivacyProtocol { get; internal set; }
        public string UserEngineID { get; internal set; }

		public override string ToString()
        {
            return GetType().FullName;
        }
	}
	
	public class SNMPv3Alert
	{
        public ushort ID { get; internal set; }
        public string SNMPv3User { get; internal set; }
        public string AlertDestination { get; internal set; }
        public string AlertProtocol { get; internal set; }
        public string TrapCommunity { get; internal set; }

		public override string ToString()
        {
            return GetType().FullName;
        }
	}
	#endregion SNMPv3

}
