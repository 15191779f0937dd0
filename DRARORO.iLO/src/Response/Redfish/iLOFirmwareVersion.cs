/*
 * Models the management firmware version result and the overall health summary result.
 * FirmwareVersionInfo keeps version text, major and minor numbers, date, manager type, build,
 * family and time, and rewrites its debug flag into Yes or No as it is set. HealthSummary holds
 * one status string for each subsystem.
 */
using DRARORO.iLO.Response;
using Newtonsoft.Json;
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
	public class FirmwareVersionInfo : ReturnStatus
    {
		[JsonProperty]
		public string FirmwareVersion { get; internal set; }

		/// <summary>
		/// Plain ints, so a version part that was never set reads 0.
		/// </summary>
		[JsonProperty]
		public int MajorVersion { get; internal set; }

		[JsonProperty]
		public int MinorVersion { get; internal set; }

		[JsonProperty]
		public string FirmwareDate { get; internal set; }

		[JsonProperty]
		public string ManagerType { get; internal set; }

		[JsonProperty]
		public string BuildNumber { get; internal set; }

		/// <summary>
		/// Unlike the other properties, the setter is public and translates by exact,
		/// case-sensitive match: "true" stores "Yes", "false" stores "No". Any other value,
		/// including null or "True", is ignored, so the previous value stays (null at first). The
		/// getter returns the translated text, so reading back never yields "true" or "false".
		/// </summary>
		[JsonProperty]
		public string DebugBuild {
			get{ return m_DebugBuild;}
			set{
				switch (value) {
				case "true":
					m_DebugBuild = "Yes";
					break;
				
				case "false":
					m_DebugBuild = "No";
					break;}
			}
		}

		[JsonProperty]
		public string Family { get; internal set; }

		[JsonProperty]
		public string Time { get; internal set; }

		public override string ToString()
		{
			return this.GetType().FullName;
		}

		private string m_DebugBuild;
	}

	public class HealthSummary : ReturnStatus
    {
		public string AgentlessManagementService { get; internal set; }

		public string BatteryStatus { get; internal set; }

		public string BIOSHardwareStatus { get; internal set; }

		public string FanStatus { get; internal set; }

		public string FanRedundancy { get; internal set; }

		public string MemoryStatus { get; internal set; }

		public string NetworkStatus { get; internal set; }

		public string PowerSuppliesStatus { get; internal set; }

		public string PowerSuppliesRedundancy { get; internal set; }

		public string PowerSuppliesMismatch { get; internal set; }

		public string ProcessorStatus { get; internal set; }

		public string StorageStatus { get; internal set; }

		public string TemperatureStatus { get; internal set; }

		public override string ToString()
		{
			return this.GetType().FullName;
		}
	}
}
