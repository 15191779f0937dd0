using System;
using System.ComponentModel;
using Newtonsoft.Json;
using DRARORO.iLO.Communication.Redfish.DataEntity;

namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    /// <summary>
    /// Class to hold current property information
    /// </summary>
    public class Current
    {
        ///<summary>
        ///The date when the current firmware version was released.
        ///</summary>
        public String Date { get; set; }
        ///<summary>
        ///iLO firmware generation string.
        ///</summary>
        public String Family { get; set; }
        ///<summary>
        ///The firmware version number.
        ///</summary>
        public String VersionString { get; set; }
    }

    /// <summary>
    ///Link properties of the DRARORO Extensions to the ComputerSystem schema.
    /// </summary>
    public class DraroroComputerSystemExtLinks
    {
        ///<summary>
        ///A link to a collection of network ports associated with this computer system. 
        /// </summary>
        public DraroroComputerSystemExtEthernetinterfaces EthernetInterfaces { get; set; }
        ///<summary>
        ///A link to a collection of network adapters associated with this computer system. 
        ///</summary>
        public Networkadapters NetworkAdapters { get; set; }
        ///<summary>
        /// A link to a collection of PCI devices associated with this computer system. 
        ///</summary>
        public Pcidevices PCIDevices { get; set; }
        ///<summary>
        ///A link to a collection of PCI slots associated with this computer system. 
        ///</summary>
        public Pcislots PCISlots { get; set; }
        ///<summary>
        ///A link to the Controller in a SmartStorage. 
        ///</summary>
        public Smartstorage SmartStorage { get; set; }
        ///<summary>
        ///A link to a collection of USB devices associated with this computer system. 
        ///</summary>
        public Usbdevices USBDevices { get; set; }
        ///<summary>
        ///A link to a collection of USB ports associated with this computer system. 
        ///</summary>
        public Usbports USBPorts { get; set; }
    }
    /// <summary>
    ///A link to a collection of network ports associated with this computer system. 
    /// </summary>
    public class DraroroComputerSystemExtEthernetinterfaces
    {
        ///<summary>
        ///A link to a collection of network ports associated with this computer system. 
        /// </summary>
        public String odataid { get; set; }
    }
    /// <summary>
    ///A link to a collection of network adapters associated with this computer system.
    /// </summary>
    public class Networkadapters
    {
        ///<summary>
        ///A link to a network adapter. 
        ///</summary>
        public String odataid { get; set; }
    }
    /// <summary>
    /// A link to a collection of PCI devices associated with this computer system. 
    /// </summary>
    public class Pcidevices
    {
        ///<summary>
        ///A link to a collection of PCI devices associated with this computer system. 
        ///</summary>
        public String odataid { get; set; }
    }
    /// <summary>
    /// A link to a collection of PCI slots associated with this computer system. 
    /// </summary>
    public class Pcislots
    {
        ///<summary>
        ///A link to Pcislots object of this computer system. 
        ///</summary>
        public String odataid { get; set; }
    }
    /// <summary>
    /// A link to the Controller in a SmartStorage. 
    /// </summary>
    public class Smartstorage
    {
        ///<summary>
        ///A link to the SmartStorage Controller.
        ///</summary>
        public String odataid { get; set; }
    }
    /// <summary>
    ///A link to a collection of USB devices associated with this computer system. 
    /// </summary>
    public class Usbdevices
    {
        ///<summary>
        ///A link to a collection of USB port devices associated with this computer system. 
        ///</summary>
        public String odataid { get; set; }
    }
    /// <summary>
    ///A link to a collection of USB ports associated with this computer system. 
    /// </summary>
    public class Usbports
    {
        ///<summary>
        ///A link to a collection of USB port devices associated with this computer system. 
        ///</summary>
        public String odataid { get; set; }
    }

    /// <summary>
    ///Represents the jitter control status.
    /// </summary>
    public class Processorjittercontrol
    {
        ///<summary>
        ///Processor jitter control mode.
        ///</summary>
        public String Mode { get; set; }
    }

    /// <summary>
    ///Represents SMBIOS record.
    /// </summary>
    public class SMBIOS
    {
        ///<summary>
        ///SMBIOS extrefs representation.
        ///</summary>
        public String extref { get; set; }
    }

    /// <summary>
    ///Represents the summary of the Processor Inventory and Health.
    /// </summary>
    public class Processorsummary
    {
        ///<summary>
        ///The number of processors in this system.
        ///</summary>
        public int Count { get; set; }
        ///<summary>
        ///The processor model.
        ///</summary>
        public String Model { get; set; }
        ///<summary>
        ///Represents the state and health of the compute.
        ///</summary>
        public Status Status { get; set; }

    }

    /// <summary>
    ///A link to a collection of Processors associated with this computer system.
    /// </summary>
    public class ComputerSystemProcessors
    {
        ///<summary>
        ///A link to a collection of Processors associated with this computer system. 
        ///</summary>
        public String odataid { get; set; }
    }
    /// <summary>
    ///A link to the secure boot database service associated with this computer system. 
    /// </summary>
    public class Secureboot
    {
        ///<summary>
        ///A link to SecureBoot database service associated with this computer system.
        ///</summary>
        public String odataid { get; set; }
    }
    /// <summary>
    ///A link to a collection of Storages associated with this computer system.
    /// </summary>
    public class ComputerSystemStorage
    {
       ///<summary>
        ///A link to a collection of Storages associated with this system.
        ///</summary>
        public String odataid { get; set; }
    }
    /// <summary>
    ///Represents the trusted module of the compute.
    /// </summary>
    public class Trustedmodule
    {
        /// <summary>
        ///Represents the current state and health of the compute.
        /// </summary>
        public Status Status { get; set; }
        /// <summary>
        ///Firmware version
        /// </summary>
        public String FirmwareVersion { get; set; }
        /// <summary>
        ///Type of the trusted module (TPM_1_2, TPM_2_0).
        /// </summary>
        public String InterfaceType { get; set; }
    }

    /// <summary>
    ///Represents the Oem schema properties supporting TrustedModuleServiceExt.
    /// </summary>
    public class TrustedModuleOem
    {
        ///<summary>
        ///Draroro specific extensions to TrustedModuleServiceExt 
        /// </summary>
        public DraroroTrustedModuleExt Draroro { get; set; }
    } 

    /// <summary>
    ///Represents DRARORO specific properties of a trustedmodule. 
    /// </summary>
    public class DraroroTrustedModuleExt
    {
        /// <summary>
        ///Odata type
        /// </summary>
        public String odatatype { get; set; }

        /// <summary>
        ///Vendor name of the trusted module.
        /// </summary>
        public String VendorName { get; set; }
    }
    /// <summary>
    ///Basic data of Embedded media
    /// </summary>
    public class EmbeddedMedia
    {

        ///<summary>
        ///Odata context.
        ///</summary>
        public String odatacontext { get; set; }

        ///<summary>
        ///Current etag value of the resource.
        ///</summary>
        public String odataetag { get; set; }
        ///<summary>
        ///Gets the resource's identifier.
        ///</summary>
        public String odataid { get; set; }
        ///<summary>
        ///Gets the type.
        ///</summary>
        public String odatatype { get; set; }
        ///<summary>
        ///Controller.
        ///</summary>
        public Controller Controller { get; set; }
        ///<summary>
        ///Gets or sets the id.
        ///</summary>
        public String Id { get; set; }
        ///<summary>
        ///Gets or sets the name.
        ///</summary>
        public String Name { get; set; }
        ///<summary>
        ///SDCard.
        ///</summary>
        public Sdcard SDCard { get; set; }
    }


    /// <summary>
    ///Controller details.
    /// </summary>
    public class Controller
    {
        ///<summary>
        ///Firmware details.
        ///</summary>
        public Firmware Firmware { get; set; }
        ///<summary>
        ///Status with in controller.
        ///</summary>
        public Status Status { get; set; }
    }

    /// <summary>
    ///Firmware details.
    /// </summary>
    public class Firmware
    {
        ///<summary>
        ///Current firmware status.
        ///</summary>
        public CurrentData Current { get; set; }
    }
    ///<summary>
    ///Current version details.
    /// </summary>
    public class CurrentData
    {
        ///<summary>
        ///Firmware version string.
        ///</summary>
        public String VersionString { get; set; }
    }


    /// <summary>
    ///SD Card details.
    /// </summary>
    public class Sdcard
    {
        ///<summary>
        ///Size of SD Card.
        ///</summary>
        public int? SizeMB { get; set; }
        ///<summary>
        ///Status with in controller.
        ///</summary>
        public Status Status { get; set; }
    }

    /// <summary>
    ///Represents DRARORO specific properties of a firmware verification scan. 
    /// </summary>
    public class FirmwareVerificationScan
    {
        /// <summary>
        ///Time of last firmware scan
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Oem.Draroro.FirmwareIntegrity.LastScanTime")]
        public DateTime? ScanTime { get; set; }

        /// <summary>
        ///Result of last firmware scan
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Oem.Draroro.FirmwareIntegrity.LastScanResult")]
        public String ScanResult { get; set; }

        /// <summary>
        ///FailedImageUri :Gets the address of the failed Firmware Image.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Oem.Draroro.FirmwareIntegrity.LastFailedImageUri")]
        public String FailedImageUri { get; set; }
    }

    /// <summary>   HotKey configuration strings.
    ///     
    ///     [
    ///         {
    ///            "KeySequence": [
    ///                "key names"
    ///            ],
    ///            "Name": "token"
    ///         }
    ///     ]
    /// 
    /// </summary>
    public class HotKeyConfig
    {
        /// <summary>
        ///HotKeys attribute
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Oem.Draroro.IntegratedRemoteConsole.HotKeys")]
        public HotKey[] HotKeys { get; set; }
    }

    /// <summary>
    ///HotKey attribute
    /// </summary>
    public class HotKey
    {
        /// <summary>
        ///Name attribute
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string Name { get; set; }

        /// <summary>
        ///KeySequence attribute
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string[] KeySequence { get; set; }
    }


    /// <summary>
    /// Retrieves the IML information.
    /// </summary>
    public class IMLInfo
    {
        /// <summary>
        /// Holds IML Description information.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String Description { get; internal set; }

        /// <summary>
        /// holds IML Name information.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String Name { get; internal set; }

        /// <summary>
        /// Holds IML Member information.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Members")]
        public IML[] IML { get; internal set; }
    }

    /// <summary>
    /// Holds IML information.
    /// </summary>
    public class IML
    {
        /// <summary>
        /// Holds IML Id information.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String Id { get; internal set; }

        /// <summary>
        /// Holds IML Name information..
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String Name { get; internal set; }

        /// <summary>
        /// Holds IML creation time.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String Created { get; internal set; }
        /// <summary>
        /// To Know the types IML creation like 'Recovered,Informational,Maintenance and Repair'
        /// If it 'Informational then the property Other is Ignored'
        /// If it 'recovered' then the property Repaired is ignored
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String EntryType { get; internal set; }
        /// <summary>
        /// Holds IML message data.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String Message { get; internal set; }
        /// <summary>
        /// This holds the record format string of the event log entry. Unlike the other members
        /// here, it has a public setter.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String OemRecordFormat { get; set; }
        /// <summary>
        /// This is the severity of the event log entry, kept as the raw JSON string.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String Severity { get; internal set; }

        /// <summary>
        /// Holds IML Oem information.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Oem")]
        public IMLOem Oem { get; internal set; }

    }

    /// <summary>
    /// Holds IML Oem information.
    /// </summary>
    public class IMLOem
    {
        /// <summary>
        /// Holds IML Draroro information.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Draroro")]
        public IMLDraroro Draroro { get; internal set; }
    }

    /// <summary>
    /// Holds IML Draroro information.
    /// </summary>
    public class IMLDraroro
    {
        /// <summary>
        /// Backing field of Repaired.
        /// </summary>
        string m_Repaired;

        /// <summary>
        /// Holds the Categories of the IML for which it belngs to
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String[] Categories { get; internal set; }

        /// <summary>
        /// Holds IML Class information.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public UInt32 Class { get; internal set; }

        /// <summary>
        /// Holds IML Code information.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public UInt32 Code { get; internal set; }

        /// <summary>
        /// Holds IML Count information. 
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public UInt32 Count { get; internal set; }

        /// <summary>
        /// Holds IML Destination information.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String Destination { get; internal set; }

        /// <summary>
        /// Holds IML EventNumber information.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public UInt32 EventNumber { get; internal set; }

        /// <summary>
        /// Holds IML Identifier information.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String Identifier { get; internal set; }

        /// <summary>
        /// Holds IML LearnMoreLink information.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String LearnMoreLink { get; internal set; }

        /// <summary>
        /// Holds IML RecommendedAction information.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String RecommendedAction { get; internal set; }

        /// <summary>
        /// Holds IML Repaired information.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String Repaired
        {
            // The getter returns the value already translated by the setter, so callers see "Yes"
            // or "No" rather than the raw JSON text "true" or "false".
            get { return m_Repaired; }
            // Only the exact lower-case strings "true" and "false" are translated. Any other text,
            // including differently cased forms and null, is stored as it arrives.
            set
            {
                // The switch rewrites the incoming value before it is stored, so the stored value
                // is always the translated one.
                switch (value)
                {
                    // A "true" from the event log entry is shown to administrators as "Yes".
                    case "true":
                        value = "Yes";
                        break;
                    // A "false" from the event log entry is shown to administrators as "No".
                    case "false":
                        value = "No";
                        break;
                }
                // Values that match neither case fall through unchanged to this assignment.
                m_Repaired = value;
            }
        }

        /// <summary>
        /// Holds IML SubmitStatus information.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String SubmitStatus { get; internal set; }

        /// <summary>
        /// Holds IML Updated information.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String Updated { get; internal set; }
    }

    /// <summary>
    /// Represents a repository component invocation
    /// </summary>
    public class InvokeRepositoryComponent
    {
        #region ODataproperties

        ///<summary>
        ///Odata context.
        ///</summary>
        public String odatacontext { get; set; }

        ///<summary>
        ///Current etag value of the resource.
        ///</summary>
        public String odataetag { get; set; }
        ///<summary>
        ///Gets the resource's identifier.
        ///</summary>
        public String odataid { get; set; }
        ///<summary>
        ///Gets the type.
        ///</summary>
        public String odatatype { get; set; }
        #endregion

        ///<summary>
        ///Gets or sets the id.
        ///</summary>
        public String Id { get; set; }

        /// <summary>
        ///Gets or sets the command.
        /// </summary>
        public String Command { get; set; }

        /// <summary>
        ///Gets or sets the component.
        /// </summary>
        public String Component { get; set; }

        /// <summary>
        ///Gets or sets the Created.
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        ///Gets or sets the UpdateComponent.Filename.
        /// </summary>
        public String Filename { get; set; }

        /// <summary>
        ///Gets or sets the Modified.
        /// </summary>
        public DateTime Modified { get; set; }

        /// <summary>
        ///Gets or sets the name.
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        ///Gets or sets the execution state of the command.
        /// </summary>
        public String State { get; set; }

        /// <summary>
        ///Gets or sets the override TPM requirements during component flashing.
        /// </summary>
        public Boolean TPMOverride { get; set; }

        /// <summary>
        ///Gets or sets the UpdateComponent.UpdatableBy.
        /// </summary>
        public String[] UpdatableBy { get; set; }

        /// <summary>
        ///Gets or sets the UpdateRecoverySet.
        /// </summary>
        public Boolean UpdateRecoverySet { get; set; }

        /// <summary>
        ///Gets or sets the WaitTimeSeconds.
        /// </summary>
        public int? WaitTimeSeconds { get; set; }
    }

    /// <summary>
    ///RootObject3
    /// </summary>
    internal class NICEthernetInterfaceInfo
    {

        /// <summary>
        ///Gets or sets the EthernetInterface.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Members")]
        public EthernetInterfaces[] EthernetInterface { get; set; }



    }

    /// <summary>
    ///Ethernet Interface.
    /// </summary>
    internal class EthernetInterfaces
    {
        /// <summary>
        ///Gets or sets the Name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Name")]
        public String Name { get; set; }

        /// <summary>
        ///IPV4 Address
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "IPv4Addresses")]
        public IPv4Addresses[] IPv4Address { get; set; }

        /// <summary>
        ///IPV6 Address
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "IPv6Addresses")]
        public IPv6Addresses[] IPv6Address { get; set; }

        /// <summary>
        ///Gets or sets the MACAddress
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "MACAddress")]
        public String MACAddress { get; set; }

        /// <summary>
        ///Gets or sets the Oem
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Oem")]
        public NICInfoOem Oem { get; set; }

        /// <summary>
        ///Gets or sets the Status
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Status")]
        public Status Status { get; set; }
    }

    /// <summary>
    ///IPV6 Addresses
    /// </summary> 
    internal class IPv6Addresses
    {
        /// <summary>
        ///Gets or sets the Address.
        /// </summary>
        public String Address;

        /// <summary>
        ///Gets or sets the AddressOrigin.
        /// </summary>
        public String AddressOrigin;

        /// <summary>
        ///Gets or sets the AddressState.
        /// </summary>
        public String AddressState;

        /// <summary>
        ///Gets or sets the PrefixLength.
        /// </summary>
        public uint PrefixLength;
    }

    /// <summary>
    ///IPV4 Addresses
    /// </summary> 
    internal class IPv4Addresses
    {
        /// <summary>
        ///Gets or sets the Address.
        /// </summary>
        public String Address;

        /// <summary>
        ///Gets or sets the AddressOrigin.
        /// </summary>
        public String AddressOrigin;

        
        /// <summary>
        ///Gets or sets the Gateway.
        /// </summary>
        public String Gateway;
        /// <summary>
        ///Gets or sets the SubnetMask.
        /// </summary>
        public String SubnetMask;
        
    }
    /// <summary>
    ///RootObject4
    /// </summary> 
    internal class NICInfoOem
    {
        /// <summary>
        ///Gets or sets the Draroro.
        /// </summary>
        public NICInfoDraroro Draroro;
    }

    /// <summary>
    ///Draroro
    /// </summary>
    internal class NICInfoDraroro
    {
        /// <summary>
        ///Gets or sets the InterfaceType.
        /// </summary>
        public String InterfaceType;

        /// <summary>
        ///Gets or sets the NICEnabled.
        /// </summary>
        public String NICEnabled;
        /// <summary>
        /// IPv6 support is kept as a string, like NICEnabled, so the raw JSON text is preserved
        /// without conversion to a boolean.
        /// </summary>
        public String NICSupportsIPv6;
    }

    /// <summary>
    ///RootObject1
    /// </summary>
    internal class NICNetworkAdapters
    {
        /// <summary>
        ///Gets or sets the NetworkAdapter.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Members")]
        public NetworkAdapter[] NetworkAdapter { get; set; }
    }

    /// <summary>
    ///Network Adapter.
    /// </summary>
    internal class NetworkAdapter
    {
        /// <summary>
        ///Gets or sets the Name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Name")]
        public String Name { get; set; }

        /// <summary>
        ///Gets or sets the Id.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Id")]
        public String Id { get; set; }

        /// <summary>
        ///Gets or sets the PartNumber.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "PartNumber")]
        public String PartNumber { get; set; }

        /// <summary>
        ///Gets or sets the SerialNumber.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "SerialNumber")]
        public String SerialNumber { get; set; }

        /// <summary>
        ///Gets or sets the StructuredName.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "StructuredName")]
        public String StructuredName { get; set; }

        /// <summary>
        ///Gets or sets the UEFIDevicePath.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "UEFIDevicePath")]
        public String UEFIDevicePath { get; set; }

        /// <summary>
        ///Gets or sets the Firmware.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Firmware")]
        public Firmware Firmware { get; set; }

        /// <summary>
        ///Gets or sets the Ports.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "PhysicalPorts")]
        public Ports[] Ports { get; set; }

        /// <summary>
        ///Gets or sets the FCPorts.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "FcPorts")]
        public FCPorts[] FcPorts { get; set; }

        /// <summary>
        ///Gets or sets the Status.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Status")]
        public Status Status { get; set; }
    }

    /// <summary>
    ///Ports.
    /// </summary>
    internal class Ports
    {
        /// <summary>
        ///Gets or sets the IPv4Addresses.
        /// </summary>
        public IPv4addresses[] IPv4Addresses { get; set; }
        /// <summary>
        ///Gets or sets the IPv6Addresses.
        /// </summary>
        public IPv6addresses[] IPv6Addresses { get; set; }

        /// <summary>
        ///Gets or sets the MacAddress.
        /// </summary>
        public String MacAddress { get; set; }

        /// <summary>
        ///Gets or sets the Name.
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        ///Gets or sets the Status.
        /// </summary>
        public Status Status { get; set; }

        /// <summary>
        ///Gets or sets the FullDuplex.
        /// </summary>
        public String FullDuplex { get; set; }

        /// <summary>
        ///Gets or sets the SpeedMbps.
        /// </summary>
        public UInt32 SpeedMbps { get; set; }

        /// <summary>
        ///Gets or sets the UEFIDevicePath.
        /// </summary>
        public String UEFIDevicePath { get; set; }

        /// <summary>
        ///Gets or sets the Oem.
        /// </summary>
        public PortsOem Oem { get; set; }
    }

    /// <summary>
    /// Each instance is one entry of a network adapter's "FcPorts" array. PortNumber is unsigned,
    /// so a negative number in the JSON cannot be converted into it.
    /// </summary>
    public class FCPorts
    {
        ///<summary>
        ///Gets or sets the PortNumber.
        ///</summary>
        public uint PortNumber { get; set; }

        ///<summary>
        ///Gets or sets the WWNN.
        ///</summary>
        public String WWNN { get; set; }

        ///<summary>
        ///Gets or sets the WWPN.
        ///</summary>
        public String WWPN { get; set; }

    }

    /// <summary>
    ///IPV4 addresses.
    /// </summary>
    public class IPv4addresses
    {
        /// <summary>
        ///Gets or sets the Address.
        /// </summary>
        public String Address { get; set; }
    }

    /// <summary>
    ///IPV6 Addresses.
    /// </summary>
    public class IPv6addresses
    {
        /// <summary>
        ///Gets or sets the Address.
        /// </summary>
        public String Address { get; set; }
    }
    /// <summary>
    ///Oem port properties.
    /// </summary>
    public class PortsOem
    {
        /// <summary>
        ///Gets or sets the Draroro.
        /// </summary>
        public PortsDraroro Draroro { get; set; }
    }

    /// <summary>
    ///Port counters.
    /// </summary>
    public class PortsDraroro
    {
        /// <summary>
        ///Gets or sets the BadReceives Counter Status.
        /// </summary>
        public UInt32 BadReceives { get; set; }
        /// <summary>
        ///Gets or sets the BadTransmits Counter Status.
        /// </summary>
        public UInt32 BadTransmits { get; set; }
        /// <summary>
        ///Gets or sets the GoodReceives Counter Status.
        /// </summary>
        public UInt32 GoodReceives { get; set; }
        /// <summary>
        ///Gets or sets the GoodTransmits Counter Status.
        /// </summary>
        public UInt32 GoodTransmits { get; set; }

    }

    /// <summary>
    /// Gets the information in a one time boot operation. 
    /// </summary>
    internal class OneTimeBootOption
    {
        /// <summary>
        /// This maps the "Boot" object of the system resource. Its override target and the
        /// allowable values come from the same object.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Boot")]
        public BootInfo Boot { get; set; }

    }

    /// <summary>
    /// Gets the Boot information in a one time operation.
    /// </summary>
    internal class BootInfo
    {
        /// <summary>
        /// Gets the BootSourceOverrideEnabled.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "BootSourceOverrideEnabled")]
        public String BootSourceOverrideEnabled { get; set; }

        /// <summary>
        /// Gets the BootSourceOverrideMode.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "BootSourceOverrideMode")]
        public String BootSourceOverrideMode { get; set; }

        /// <summary>
        /// Gets the BootSourceOverrideTarget.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "BootSourceOverrideTarget")]
        public String BootSourceOverrideTarget { get; set; }

        /// <summary>
        /// Gets the allowable values of BootSourceOverrideTarget.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "BootSourceOverrideTarget@Redfish.AllowableValues")]
        public String[] BootSourceOverrideTargetSupportedValues { get; set; }

        /// <summary>
        /// Gets the UEFITargetBootSourceOverride.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "UefiTargetBootSourceOverride")]
        public String UEFITargetBootSourceOverride { get; set; }

        /// <summary>
        /// Gets the allowable values of UEFITargetBootSourceOverride.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "UefiTargetBootSourceOverride@Redfish.AllowableValues")]
        public String[] UEFITargetBootSourceOverrideSupportedValues { get; set; }
    }


    /// <summary>
    /// Represents the power readings of the system
    /// </summary>
    public class PowerReading
    {
        /// <summary>
        /// Gets the present power.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "PowerControl[0].PowerConsumedWatts")]
        public String PresentPower { get; internal set; }

        /// <summary>
        /// Gets the average power.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "PowerControl[0].PowerMetrics.AverageConsumedWatts")]
        public String AveragePower { get; internal set; }

        /// <summary>
        /// Gets the maximum power.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "PowerControl[0].PowerMetrics.MaxConsumedWatts")]
        public String MaximumPower { get; internal set; }

        /// <summary>
        /// Gets the minimum power.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "PowerControl[0].PowerMetrics.MinConsumedWatts")]
        public String MinimumPower { get; internal set; }
    }

    /// <summary>
    /// Represents the power supply information of the system
    /// </summary>
    public class PowerSupply
    {
        /// <summary>
        /// Gets the power chassis information.
        /// </summary>
        public PowerChassis PowerChassis { get; internal set; }

        /// <summary>
        /// Gets the chassis power information.
        /// </summary>
        public ChassisPower ChassisPower { get; internal set; }

        /// <summary>
        /// Gets the aggregate health status.
        /// </summary>
        public Aggregatehealthstatus Aggregatehealthstatus { get; internal set; }
    }
    /// <summary>
    /// Represents information about computer system
    /// </summary>
    public class PowerChassis
    {
        /// <summary>
        /// Gets the Power Management Controller Firmware Version.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Oem.Draroro.Firmware.PowerManagementController.Current.VersionString")]
        public String PowerManagementControllerFirmwareVersion { get; internal set; }
    }

    /// <summary>
    /// Represents information about computer system
    /// </summary>
    public class ChassisPower
    {
        /// <summary>
        /// Gets the Oem High Efficiency Mode.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Oem.Draroro.HighEfficiencyMode")]
        public String HighEfficiencyMode { get; internal set; }

        /// <summary>
        /// Gets the Power Consumed Watts.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "PowerControl[0].PowerConsumedWatts")]
        public String PowerConsumedWatts { get; internal set; }

        /// <summary>
        /// Gets the PowerSupplies.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "PowerSupplies")]
        public PowerSupplies[] PowerSupplies { get; internal set; }
    }   

    /// <summary>
    /// Represents information about computer system
    /// </summary>
    public class PowerSupplies
    {
        /// <summary>
        /// Gets the Name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String Name { get; internal set; }

        /// <summary>
        /// Gets the Model.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String Model { get; internal set; }

        /// <summary>
        /// Gets the SerialNumber.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String SerialNumber { get; internal set; }

        /// <summary>
        /// Gets the SparePartNumber.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String SparePartNumber { get; internal set; }

        /// <summary>
        /// Gets the PowerSupplyType.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String PowerSupplyType { get; internal set; }

        /// <summary>
        /// Gets the PartNumber.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String PartNumber { get; internal set; }

        /// <summary>
        /// Gets the PowerCapacityWatts.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String PowerCapacityWatts { get; internal set; }

        /// <summary>
        /// Gets the FirmwareVersion.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String FirmwareVersion { get; internal set; }

        /// <summary>
        /// Gets the LastPowerOutputWatts.
        /// </summary>
        /// <value>The Power Output Watts.</value>
        [Newtonsoft.Json.JsonProperty]
        public String LastPowerOutputWatts { get; internal set; }

        /// <summary>
        /// Gets the LineInputVoltage.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String LineInputVoltage { get; internal set; }

        /// <summary>
        /// Gets the LineInputVoltageType.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String LineInputVoltageType { get; internal set; }

        /// <summary>
        /// Gets the Status.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public Status Status { get; internal set; }

        /// <summary>
        /// Gets the PowerSupplyOem.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Oem")]
        public PowerSupplyOem PowerSupplyOem { get; internal set; }

    }
    /// <summary>
    /// Represents information about computer system
    /// </summary>
    public class PowerSupplyOem
    {
        /// <summary>
        /// Gets the Draroro.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Draroro")]
        public PowerSupplyDraroro PowerSupplyDraroro { get; internal set; }
    }

    /// <summary>
    /// Represents information about computer system
    /// </summary>
    public class PowerSupplyDraroro
    {
        /// <summary>
        /// Gets the BayNumber.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String BayNumber { get; internal set; }

        /// <summary>
        /// Gets the Mismatched.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String Mismatched { get; internal set; }

        /// <summary>
        /// Gets the PowerSupplyStatus.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public PowerSupplyStatus PowerSupplyStatus { get; internal set; }

        /// <summary>
        /// Gets the HotplugCapable.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String HotplugCapable { get; internal set; }

        /// <summary>
        /// Gets the MaxPowerOutputWatts.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String MaxPowerOutputWatts { get; internal set; }

        /// <summary>
        /// Gets the iPDUCapable.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String iPDUCapable { get; internal set; }

        /// <summary>
        /// Gets the iPDU.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public iPDU iPDU { get; internal set; }

    }
    /// <summary>
    /// Represents information about computer system
    /// </summary>
    public class PowerSupplyStatus
    {
        /// <summary>
        /// Gets the State.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String State { get; internal set; }
    }
    /// <summary>
    /// Represents information about computer system
    /// </summary>
    public class iPDU
    {
        /// <summary>
        /// Gets the IPAddress.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String IPAddress { get; internal set; }

        /// <summary>
        /// Gets the Id.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String Id { get; internal set; }

        /// <summary>
        /// Gets the Macaddress.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String MacAddress { get; internal set; }

        /// <summary>
        /// Gets the Model.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String Model { get; internal set; }

        /// <summary>
        /// Gets the SerialNumber.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public String SerialNumber { get; internal set; }

        /// <summary>
        /// Gets the State.
        /// </summary>
         [Newtonsoft.Json.JsonProperty]
        public PowerSupplyStatus iPDUStatus { get; internal set; }
    }

    /// <summary>
    /// Represents information about computer system
    /// </summary>
    public class PowerSupplyAggregateHealth
    {
        /// <summary>
        /// Gets the Aggregate Health Status.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Oem.Draroro.AggregateHealthStatus")]
        public PowerSupplyAggregateHealthStatus AggregateHealthStatus { get; set; }

        /// <summary>
        /// Gets the Oem Host OS.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "Oem.Draroro.HostOS")]
        public HostOS HostOs { get; set; }

    }

    /// <summary>
    /// The operating system details reported for the host. They are read from the
    /// "Oem.Draroro.HostOS" entry of PowerSupplyAggregateHealth.
    /// </summary>
    public class HostOS
    {
        /// <summary>
        /// This is the operating system name as reported in the JSON. It stays null when the key is
        /// absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string OsName { get; set; }
        /// <summary>
        /// This is the system description text of the host operating system, kept as a string.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string OsSysDescription { get; set; }
        /// <summary>
        /// This is the operating system type, kept as the raw string from the JSON.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string OsType { get; set; }
        /// <summary>
        /// This is the operating system version, kept as a string so that any version format is
        /// accepted.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string OsVersion { get; set; }
    }

    /// <summary>
    /// Aggregate health status of the subsystems.
    /// </summary>
    public class PowerSupplyAggregateHealthStatus
    {
        /// <summary>
        /// Oem.Draroro.AggregateHealthStatus.AgentlessManagementService
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string AgentlessManagementService { get; set; }

        /// <summary>
        /// Oem.Draroro.AggregateHealthStatus.BiosOrHardwareHealth
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public DraroroComputerSystemExtStatus BiosOrHardwareHealth { get; set; }

        /// <summary>
        /// Oem.Draroro.AggregateHealthStatus.FanRedundancy
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string FanRedundancy { get; set; }

        /// <summary>
        /// Oem.Draroro.AggregateHealthStatus.Fans
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public DraroroComputerSystemExtStatus Fans { get; set; }

        /// <summary>
        /// Oem.Draroro.AggregateHealthStatus.Memory
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public DraroroComputerSystemExtStatus Memory { get; set; }

        /// <summary>
        /// Oem.Draroro.AggregateHealthStatus.Network
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public DraroroComputerSystemExtStatus Network { get; set; }

        /// <summary>
        /// Oem.Draroro.AggregateHealthStatus.PowerSupplies
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public DraroroComputerSystemExtPowersupplies PowerSupplies { get; set; }

        /// <summary>
        /// Oem.Draroro.AggregateHealthStatus.PowerSupplyRedundancy
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string PowerSupplyRedundancy { get; set; }

        /// <summary>
        /// Oem.Draroro.AggregateHealthStatus.Processors
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public DraroroComputerSystemExtStatus Processors { get; set; }

        /// <summary>
        /// Oem.Draroro.AggregateHealthStatus.Storage
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public DraroroComputerSystemExtStatus Storage { get; set; }

        /// <summary>
        /// Oem.Draroro.AggregateHealthStatus.Temperatures
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public DraroroComputerSystemExtStatus Temperatures { get; set; }

        /// <summary>
        /// Oem.Draroro.AggregateHealthStatus.SmartStorageBattery
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public DraroroComputerSystemExtStatus SmartStorageBattery { get; set; }
    }

    /// <summary>
    /// Represents the remote support settings
    /// </summary>
    public class RemoteSupportSettingInfo
    {
        /// <summary>
        /// This is the backing field for RemoteSupportEnabled. It only ever holds "Yes", "No" or
        /// null, because the setter writes nothing else.
        /// </summary>
        private string m_RemoteSupportEnabled;

        /// <summary>
        /// Gets or sets the ConnectModel.
        /// </summary>
        public String ConnectModel { get; set; }

        /// <summary>
        /// Gets or sets the DataCollectionFrequencyInDays.
        /// </summary>
        public int? DataCollectionFrequencyInDays { get; set; }

        /// <summary>
        /// Gets or sets the DraroroPassportUserId.
        /// </summary>
        public String DraroroPassportUserId { get; set; }

        /// <summary>
        /// Gets or sets the DestinationURL.
        /// </summary>
        public String DestinationURL { get; set; }

        /// <summary>
        /// Gets or sets the DestinationPort.
        /// </summary>
        public int? DestinationPort { get; set; }

        /// <summary>
        /// Gets or sets the LastTransmissionDate.
        /// </summary>
        public DateTime? LastTransmissionDate { get; set; }

        /// <summary>
        /// Gets or sets the LastTransmissionError.
        /// </summary>
        public String LastTransmissionError { get; set; }

        /// <summary>
        /// Gets or sets the LastTransmissionType.
        /// </summary>
        public String LastTransmissionType { get; set; }

        /// <summary>
        /// Gets or sets the ProxySettings.
        /// </summary>
        public Proxysettings ProxySettings { get; set; }

        /// <summary>
        /// RemoteSupportEnabled flag.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "RemoteSupportEnabled")]
        public string RemoteSupportEnabled
        {
            // This property keeps the last translated value. It stays null until a setter call
            // receives "true" or "false".
            get { return m_RemoteSupportEnabled; }
            // Matching is case-sensitive. For example, "True" leaves the stored flag unchanged.
            set
            {
                // Only "true" and "false" change the stored flag. Any other input, null included,
                // leaves the previous value in place.
                switch (value)
                {
                    // A "true" remote support flag is kept as "Yes".
                    case "true":
                        m_RemoteSupportEnabled = "Yes";
                        break;
                    // A "false" remote support flag is kept as "No".
                    case "false":
                        m_RemoteSupportEnabled = "No";
                        break;
                }
                // The assignment to the parameter does not change the stored value. The backing
                // field set in the switch is what the getter returns.
                value = m_RemoteSupportEnabled;
            }
        }
    }

    /// <summary>
    /// These are the proxy settings nested in RemoteSupportSettingInfo. Every member stays null
    /// when its key is missing from the JSON.
    /// </summary>
    public class Proxysettings
    {
        /// <summary>
        /// The port is nullable, so an absent port reads as null rather than 0.
        /// </summary>
        public int? Port { get; set; }

        /// <summary>
        /// This is the proxy address as a plain string. It is not parsed into a URI here.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// This is the proxy user name. No password is held in this class.
        /// </summary>
        public string Username { get; set; }
    }

    /// <summary>
    /// Represents the component repository collection
    /// </summary>
    public class DraroroComponentCollection
    {
        #region ODataproperties

        ///<summary>
        ///Odata context.
        ///</summary>
        public String odatacontext { get; set; }

        ///<summary>
        ///Current etag value of the resource.
        ///</summary>
        public String odataetag { get; set; }
        
        ///<summary>
        ///Gets the resource's identifier.
        ///</summary>
        public String odataid { get; set; }
        
        ///<summary>
        ///Gets the type.
        ///</summary>
        public String odatatype { get; set; }

        #endregion

        ///<summary>
        ///Gets or sets the description.
        ///</summary>
        public String Description { get; set; }
        
        ///<summary>
        ///Gets or sets the name.
        ///</summary>
        public String Name { get; set; }

        /// <summary>
        ///Gets or sets the Oem.
        /// </summary>
        public RepositoryComponentInfoOem Oem { get; set; }

        /// <summary>
        ///Gets or sets the Components RepositoryComponentInfoMember[].
        /// </summary>
        public RepositoryComponentInfoMember[] Members { get; set; }

        /// <summary>
        ///Gets or sets the Members@odata.count.
        /// </summary>
        public int Membersodatacount { get; set; }
    }

    /// <summary>
    ///Oem.
    /// </summary>
    public class RepositoryComponentInfoOem
    { 
        /// <summary>
        ///Gets or sets the Draroro.
        /// </summary>
        public RepositoryComponentInfoDraroro Draroro { get; set; }
    }

    /// <summary>
    ///Draroro.
    /// </summary>
    public class RepositoryComponentInfoDraroro
    {
        #region ODataproperties
        ///<summary>
        ///Odata context.
        ///</summary>
        public String odatacontext { get; set; }
        ///<summary>
        ///Gets the type.
        ///</summary>
        public String odatatype { get; set; }

        #endregion
        ///<summary>
        ///Gets or sets the ComponentCount.
        ///</summary>
        public int? ComponentCount { get; set; }

        ///<summary>
        ///Gets or sets the FreeSizeBytes.
        /// </summary>
        public uint? FreeSizeBytes { get; set; }

        /// <summary>
        /// Gets or sets the TotalSizeBytes.
        /// </summary>
        public uint? TotalSizeBytes { get; set; }
    }

    /// <summary>
    ///RepositoryComponentInfoMember.
    /// </summary>
    public class RepositoryComponentInfoMember
    {
        #region ODataproperties

        ///<summary>
        ///Odata context.
        ///</summary>
        public String odatacontext { get; set; }
        ///<summary>
        ///Gets the resource's identifier.
        ///</summary>
        public String odataid { get; set; }
        ///<summary>
        ///Gets the type.
        ///</summary>
        public String odatatype { get; set; }
        #endregion

        ///<summary>
        ///Gets or sets the id.
        ///</summary>
        public String Id { get; set; }

        ///<summary>
        ///Gets or sets the Activates.
        ///</summary>
        public String Activates { get; set; }

        /// <summary>
        ///Gets or sets the ComponentUri.
        /// </summary>
        public String ComponentUri { get; set; }

        /// <summary>
        ///Gets or sets the Configuration.
        /// </summary>
        public String Configuration { get; set; }

        /// <summary>
        ///Gets or sets the Created.
        /// </summary>
        public String Created { get; set; }

        /// <summary>
        ///Gets or sets the Criticality.
        /// </summary>
        public String Criticality { get; set; }

        /// <summary>
        ///Gets or sets the DeviceClass.
        /// </summary>
        public String DeviceClass { get; set; }

        /// <summary>
        ///Gets or sets the ExecutionParameters.
        /// </summary>
        public String ExecutionParameters { get; set; }

        /// <summary>
        ///Gets or sets the Filename of the component.
        /// </summary>
        public String Filename { get; set; }

        /// <summary>
        ///Gets or sets the Filepath.
        /// </summary>
        public String Filepath { get; set; }

        /// <summary>
        ///Gets or sets the Locked.
        /// </summary>
        public Boolean Locked { get; set; }

        /// <summary>
        ///Gets or sets the Name.
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        ///Gets or sets the SizeBytes.
        /// </summary>
        public uint? SizeBytes { get; set; }

        /// <summary>
        ///Gets or sets the Targets.
        /// </summary>
        public String[] Targets { get; set; }

        /// <summary>
        ///Gets or sets the UpdatableBy.
        /// </summary>
        public String[] UpdatableBy { get; set; }

        /// <summary>
        ///Gets or sets the Version.
        /// </summary>
        public String Version { get; set; }
    }

    /// <summary>
    /// Represents the state and health of a resource
    /// </summary>
    public class Status
    {
        /// <summary>
        /// This is the health value of the resource, kept as the raw JSON string.
        /// </summary>
        public String Health { get; set; }

        /// <summary>
        /// This is the state of the resource, kept as the raw JSON string.
        /// </summary>
        public String State { get; set; }

        /// <summary>
        /// This is the rolled-up health of the resource and its subordinate resources, kept as a
        /// string. It stays null when the JSON has no such key.
        /// </summary>
        public String HealthRollUp { get; set; }
    }

    /// <summary>
    /// Represents the current firmware version
    /// </summary>
    public class CurrentFirmwareVersion
    {
        /// <summary>
        /// Gets or sets the current firmware version string.
        /// </summary>
        public CurrentVersion Current { get; set; }
    }
    /// <summary>
    /// Gets and sets the information of current firmware version
    /// </summary>
    public class CurrentVersion
    {
        /// <summary>
        /// Gets or sets the current firmware version.
        /// </summary>
        public String VersionString { get; set; }
    }

    /// <summary>
    /// Represents an OData link
    /// </summary>
    public class OData
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.id")]
        public string odataid { get; set; }
    }

    /// <summary>
    /// Represents a collection member link
    /// </summary>
    public class Member
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "@odata.id")]
        public string odataid { get; set; }
    }

    /// <summary>
    /// Represents an action
    /// </summary>
    public class Action
    {
        /// <summary>
        /// Gets or sets the target of the action.
        /// </summary>
        public String target { get; set; }
    }
    /// <summary>
    ///RootObject
    /// </summary>
    public class SecurityEncryption
    {
        /// <summary>
        ///Gets or sets the SecurityState.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "SecurityState")]
        public String SecurityState { get; set; }

        /// <summary>
        ///Gets or sets the SecurityState Allowable Values.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "SecurityState@Redfish.AllowableValues")]
        public String[] SecurityStateAllowableValues { get; set; }

        /// <summary>
        ///Gets or sets the CurrentCipher.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "CurrentCipher")]
        public String CurrentCipher { get; set; }
    }

}
