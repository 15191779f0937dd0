/*
 * Gathers several separate result models. These are a component repository summary with
 * per-component details, self-test results, provisioning, intrusion sensor and REST API state
 * records, a computer lock configuration, device discovery flags, embedded SD card and controller
 * state, and fan readings. The top-level results derive from ReturnStatus, while the nested
 * component, self-test detail, SD card, controller and fan types are plain holders. Redfish Fan
 * extends the RIBCL Fan's name, location, speed and state with thresholds, value limits,
 * redundancy and a Status object.
 */
using DRARORO.iLO.Response;
using System;
using DRARORO.iLO.Response.RIBCL;
using Newtonsoft.Json;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class RepositoryComponent : ReturnStatus
    {
        public int? ComponentCount { get; internal set; }

        /// <summary>
        /// uint? holds 0 to 4,294,967,295, so a size of 4 GiB or more does not fit and no value can
        /// be negative; null means no size was supplied.
        /// </summary>
        public uint? FreeSizeBytes { get; internal set; }

        public uint? TotalSizeBytes { get; internal set; }

        /// <summary>
        /// One element per component; ComponentCount is stored on its own and is not derived from
        /// this array's length.
        /// </summary>
        public RepositoryComponentInformation[] RepositoryComponentInformation { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    /// <summary>
    /// Unlike the other types here, every property has a public setter, so Newtonsoft.Json can fill
    /// it without [JsonProperty] and any code may change it.
    /// </summary>
    public class RepositoryComponentInformation
    {
        public string Id { get; set; }
        public string Activates { get; set; }
        public string ComponentUri { get; set; }
        public string Configuration { get; set; }
        /// <summary>
        /// Nullable, so a missing creation time reads null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? Created { get; set; }
        public string Criticality { get; set; }
        public string DeviceClass { get; set; }
        public string ExecutionParameters { get; set; }
        public string Filename { get; set; }
        public string Filepath { get; set; }
        /// <summary>
        /// A non-nullable bool, so an absent value reads false.
        /// </summary>
        public bool Locked { get; set; }
        public string TaskName { get; set; }
        public uint? SizeBytes { get; set; }
        public string[] Targets { get; set; }
        public string[] UpdatableBy { get; set; }
        public string Version { get; set; }
        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
    
    public class SelfTestResult : ReturnStatus
    {
        [JsonProperty]
        public iLOSelfTestDetail[] iLOSelfTestResult { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class iLOSelfTestDetail
    {
        [JsonProperty]
        public string SelfTestName { get; internal set; }

        [JsonProperty]
        public string Status { get; internal set; }

        [JsonProperty]
        public string Notes { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    /// <summary>
    /// IntelligentProvisioningInfo, PhysicalSecurity and RestAPIState are internal, so only code in
    /// this assembly can name them, and none defines its own ToString override.
    /// </summary>
    [Serializable]
    internal class IntelligentProvisioningInfo : ReturnStatus
    {
        [JsonProperty]
        public string IntelligentProvisioningAlwaysOn { get; internal set; }

        [JsonProperty]
        public uint? IntelligentProvisioningIndex { get; internal set; }

        [JsonProperty]
        public string IntelligentProvisioningLocation { get; internal set; }

        [JsonProperty]
        public string IntelligentProvisioningVersion { get; internal set; }
    }

    internal class PhysicalSecurity : ReturnStatus
    {
        [JsonProperty]
        public string IntrusionSensor { get; internal set; }

        [JsonProperty]
        public string IntrusionSensorReArm { get; internal set; }
    }

    internal class RestAPIState : ReturnStatus
    {
        [JsonProperty]
        public string ClearRestAPIStatus { get; internal set; }
    }

    [Serializable]
    public class ComputerLockConfiguration : ReturnStatus
    {
        public string LockType { get; internal set; }

        public string[] KeySequence { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class DeviceDiscoveryStatus : ReturnStatus
    {
        [JsonProperty]
        public string AMSDeviceDiscovery { get; internal set; }

        [JsonProperty]
        public string DeviceDiscovery { get; internal set; }

        [JsonProperty]
        public string SmartArrayDiscovery { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    [Serializable]
    public class EmbeddedMedia : ReturnStatus
    {
        public SDCard SDCard { get; internal set; }

        public Controller Controller { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class SDCard
    {
        public string State { get; internal set; }

        public Status Status { get; internal set; }

        public int? SizeMB { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    public class Controller
    {
        public string CurrentFirmwareVersion { get; internal set; }

        public Status Status { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    [Serializable]
    public class FanInformation : ReturnStatus
    {
        public Fan[] Fans { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    /// <summary>
    /// The base is named with its full namespace because within this namespace Fan means this
    /// class, so FanInformation.Fans holds this extended type.
    /// </summary>
    public class Fan : DRARORO.iLO.Response.RIBCL.Fan
    {
        public string HotPluggable { get; internal set; }

        public string Redundant { get; internal set; }

        public string CorrelatableID { get; internal set; }

        /// <summary>
        /// Thresholds and limits are nullable ints, so a missing threshold stays null rather than
        /// reading 0.
        /// </summary>
        public int? LowerThresholdCritical { get; internal set; }

        public int? LowerThresholdFatal { get; internal set; }

        public int? LowerThresholdNonCritical { get; internal set; }

        public int? MaximumValue { get; internal set; }

        public int? MinimumValue { get; internal set; }

        public int? UpperThresholdCritical { get; internal set; }

        public int? UpperThresholdFatal { get; internal set; }

        public int? UpperThresholdNonCritical { get; internal set; }

        public Status Status { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}

namespace DRARORO.iLO.Response.RIBCL
{
    public class Fan
    {
        public string Name { get; internal set; }

        public string Location { get; internal set; }

        /// <summary>
        /// Nullable, so a fan that reports no speed reads null instead of 0 percent.
        /// </summary>
        public int? SpeedPercentage { get; internal set; }

        public string State { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
