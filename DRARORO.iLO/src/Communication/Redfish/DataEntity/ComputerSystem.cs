/*
 * Classes filled from JSON with one Redfish computer system resource. ComputerSystem holds the
 * top-level fields, and several members are small classes with a single odataid string pointing at
 * another resource. Vendor data sits under Oem.Draroro in DraroroComputerSystemExt, which groups
 * actions, aggregate health, BIOS and power settings. None of these classes carries attributes, so
 * property names alone decide what binds, and anything absent stays null or 0.
 */
using Newtonsoft.Json;
using System;

namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    public class ComputerSystem
    {
        public string odatacontext { get; set; }
        public string odataetag { get; set; }
        public string odataid { get; set; }
        public string odatatype { get; set; }
        /// <summary>
        /// Actions, Links, Memory and several other members are classes declared below, each
        /// mirroring one nested JSON object.
        /// </summary>
        public Actions Actions { get; set; }
        public string AssetTag { get; set; }
        public Bios Bios { get; set; }
        public string BiosVersion { get; set; }
        public ComputerSystemBoot Boot { get; set; }
        public Ethernetinterfaces EthernetInterfaces { get; set; }
        public string HostName { get; set; }
        public string Id { get; set; }
        public string IndicatorLED { get; set; }
        public Links Links { get; set; }
        public Logservices LogServices { get; set; }
        public string Manufacturer { get; set; }
        public ComputerSystemMemory Memory { get; set; }
        public Memorysummary MemorySummary { get; set; }
        public string Model { get; set; }
        public string Name { get; set; }
        public ComputerSystemOem Oem { get; set; }
        public string PowerState { get; set; }
        public Processorsummary ProcessorSummary { get; set; }
        public ComputerSystemProcessors Processors { get; set; }
        public string SKU { get; set; }
        public Secureboot SecureBoot { get; set; }
        public string SerialNumber { get; set; }
        public Status Status { get; set; }
        public ComputerSystemStorage Storage { get; set; }
        public string SystemType { get; set; }
        /// <summary>
        /// Array with one entry per trusted module; null when the key is absent.
        /// </summary>
        public Trustedmodule[] TrustedModules { get; set; }
        public string UUID { get; set; }
    }

    public class Actions
    {
        public ComputersystemReset ComputerSystemReset { get; set; }
    }

    public class ComputersystemReset
    {
        /// <summary>
        /// String array listing the reset values the resource accepts; it is stored as received,
        /// and nothing in these classes checks a chosen value against it.
        /// </summary>
        public string[] ResetTypeRedfishAllowableValues { get; set; }
        public string target { get; set; }
    }

    /// <summary>
    /// Bios, Ethernetinterfaces, Networkinterfaces, Chassis, Managedby, Logservices and
    /// ComputerSystemMemory all share this shape: one odataid string that refers to another
    /// resource.
    /// </summary>
    public class Bios
    {
        public string odataid { get; set; }
    }

    /// <summary>
    /// Boot override settings are kept as plain strings; the two arrays hold the allowed values
    /// next to the chosen ones, without any check between them.
    /// </summary>
    public class ComputerSystemBoot
    {
        public string BootSourceOverrideEnabled { get; set; }
        public string BootSourceOverrideMode { get; set; }
        public string BootSourceOverrideTarget { get; set; }
        public string[] BootSourceOverrideTargetRedfishAllowableValues { get; set; }
        public string UefiTargetBootSourceOverride { get; set; }
        public string[] UefiTargetBootSourceOverrideRedfishAllowableValues { get; set; }
    }

    public class Ethernetinterfaces
    {
        public string odataid { get; set; }
    }

    public class Links
    {
        /// <summary>
        /// Chassis and ManagedBy are arrays, so one system can link to several of each, while
        /// NetworkInterfaces is a single link.
        /// </summary>
        public Chassis[] Chassis { get; set; }
        public Managedby[] ManagedBy { get; set; }
        public Networkinterfaces NetworkInterfaces { get; set; }
    }

    public class Networkinterfaces
    {
        public string odataid { get; set; }
    }

    public class Chassis
    {
        public string odataid { get; set; }
    }

    public class Managedby
    {
        public string odataid { get; set; }
    }

    public class Logservices
    {
        public string odataid { get; set; }
    }

    public class ComputerSystemMemory
    {
        public string odataid { get; set; }
    }

    public class Memorysummary
    {
        public Status Status { get; set; }
        /// <summary>
        /// An int, so it holds a whole GiB count; a missing value leaves 0.
        /// </summary>
        public int TotalSystemMemoryGiB { get; set; }
    }

    public class ComputerSystemOem
    {
        /// <summary>
        /// Draroro is the only Oem branch read here; other keys under Oem have no property to bind
        /// to.
        /// </summary>
        public DraroroComputerSystemExt Draroro { get; set; }
    }

    public class DraroroComputerSystemExt
    {
        public string odatatype { get; set; }
        public DraroroComputerSystemExtActions Actions { get; set; }
        public Aggregatehealthstatus AggregateHealthStatus { get; set; }
        public DraroroComputerSystemExtBios Bios { get; set; }
        /// <summary>
        /// These object-typed members accept any JSON value: with Newtonsoft.Json, scalars arrive
        /// as .NET values and objects or arrays as token objects, so readers must test the runtime
        /// type.
        /// </summary>
        public object CurrentPowerOnTimeSeconds { get; set; }
        public Devicediscoverycomplete DeviceDiscoveryComplete { get; set; }
        public object EndOfPostDelaySeconds { get; set; }
        public DraroroComputerSystemExtLinks Links { get; set; }
        public string PCAPartNumber { get; set; }
        public string PCASerialNumber { get; set; }
        public object PostDiscoveryCompleteTimeStamp { get; set; }
        public object PostDiscoveryMode { get; set; }
        public object PostMode { get; set; }
        public string PostState { get; set; }
        /// <summary>
        /// PowerAllocationLimit and PowerOnMinutes are int and default to 0 when missing, while
        /// PowerAutoOn and PowerOnDelay stay text.
        /// </summary>
        public int PowerAllocationLimit { get; set; }
        public string PowerAutoOn { get; set; }
        public string PowerOnDelay { get; set; }
        public int PowerOnMinutes { get; set; }
        public string PowerRegulatorMode { get; set; }
        public string[] PowerRegulatorModesSupported { get; set; }
        public Processorjittercontrol ProcessorJitterControl { get; set; }
        public SMBIOS SMBIOS { get; set; }
        public string ServerFQDN { get; set; }
        public string VirtualProfile { get; set; }
    }

    public class DraroroComputerSystemExtActions
    {
        /// <summary>
        /// Each action carries its target and the push or reset types it accepts; these classes
        /// only describe the action and do not invoke it.
        /// </summary>
        public HpecomputersystemextPowerbutton DraroroComputerSystemExtPowerButton { get; set; }
        public HpecomputersystemextSystemreset DraroroComputerSystemExtSystemReset { get; set; }
    }

    public class HpecomputersystemextPowerbutton
    {
        public string[] PushTypeRedfishAllowableValues { get; set; }
        public string target { get; set; }
    }

    public class HpecomputersystemextSystemreset
    {
        public string[] ResetTypeRedfishAllowableValues { get; set; }
        public string target { get; set; }
    }

    /// <summary>
    /// Health per subsystem, mostly wrapped in DraroroComputerSystemExtStatus;
    /// AgentlessManagementService, FanRedundancy and PowerSupplyRedundancy are plain strings, and
    /// PowerSupplies has its own class with a mismatch flag.
    /// </summary>
    public class Aggregatehealthstatus
    {
        public string AgentlessManagementService { get; set; }
        public DraroroComputerSystemExtStatus BiosOrHardwareHealth { get; set; }
        public string FanRedundancy { get; set; }
        public DraroroComputerSystemExtStatus Fans { get; set; }
        public DraroroComputerSystemExtStatus Memory { get; set; }
        public DraroroComputerSystemExtStatus Network { get; set; }
        public DraroroComputerSystemExtPowersupplies PowerSupplies { get; set; }
        public string PowerSupplyRedundancy { get; set; }
        public DraroroComputerSystemExtStatus Processors { get; set; }
        public DraroroComputerSystemExtStatus Storage { get; set; }
        public DraroroComputerSystemExtStatus Temperatures { get; set; }
        public DraroroComputerSystemExtStatus SmartStorageBattery { get; set; }
    }

    public class DraroroComputerSystemExtStatus
    {
        public Status Status { get; set; }
    }

    public class DraroroComputerSystemExtPowersupplies
    {
        private string m_PowerSuppliesMismatch;
        /// <summary>
        /// The setter is public and stores "true" as "Yes" and "false" as "No"; any other text,
        /// null included, is stored unchanged.
        /// </summary>
        public string PowerSuppliesMismatch { get { return m_PowerSuppliesMismatch; } set {
                switch (value) {
                    case "true":
                        value = "Yes";
                        break;
                    case "false":
                        value = "No";
                        break;
                }
                m_PowerSuppliesMismatch = value;
            }
        }
        public Status Status { get; set; }
    }

    public class DraroroComputerSystemExtBios
    {
        /// <summary>
        /// Backup derives from Current, so both BIOS images share one shape; UefiClass is an int
        /// that defaults to 0.
        /// </summary>
        public Backup Backup { get; set; }
        public Current Current { get; set; }
        public int UefiClass { get; set; }
    }

    /// <summary>
    /// Discovery progress is kept as three strings, with no conversion.
    /// </summary>
    public class Devicediscoverycomplete
    {
        public string AMSDeviceDiscovery { get; set; }
        public string DeviceDiscovery { get; set; }
        public string SmartArrayDiscovery { get; set; }
    }

    /// <summary>
    /// The backup BIOS image, described like the current one.
    /// </summary>
    public class Backup : Current
    {
    }
}
