/*
 * Checks the device, storage and software inventory cmdlets. Each test hands Host.Run a script
 * that uses $c, plus one or more strings in the generation,firmware form that StandIn takes.
 * Theory rows pair a cmdlet with a PowerShell expression that flattens its result into one "v="
 * line, and with the line expected from each protocol. Other tests cover the per-firmware choice
 * of storage protocol, -OutputType Object, raw RIBCL requests, refusal of Redfish-only cmdlets on
 * iLO 4, and how software inventory depends on the agentless management status.
 * RedfishDeviceInventoryTests repeats the row pattern for iLO 5 only.
 */
namespace JalbeVio.Tests;

/// <summary>
/// The device, storage and software inventory cmdlets against stand-in controllers: each on the protocols it supports.
/// </summary>
public class DeviceInventoryTests
{
    /// <summary>
    /// Each row gives a cmdlet, an expression over $_, and the exact line expected from the RIBCL
    /// and from the Redfish controller. The expression is wrapped in parentheses so its whole value
    /// is appended to 'v='. The TPM row shows that the two protocols format the same module
    /// differently, "TPM 2.0,1.3" against "TPM2.0,73.64", so each keeps its own expectation.
    /// </summary>
    [Theory]
    [InlineData("Get-HPEiLOEmbeddedMedia", "$_.SDCard.State", "v=PRESENT", "v=Enabled")]
    [InlineData("Get-HPEiLOFirmwareInventory", "($_.FirmwareInformation | % { [string]$_.Index + ':' + $_.FirmwareName + ' ' + $_.FirmwareVersion }) -join ';'",
        "v=1:iLO 2.30 Sep 23 2016;2:System ROM A01 v2.30 (09/13/2016);3:Intelligent Provisioning 2.50.164",
        "v=1:iLO 5 2.30 Oct 30 2020;2:System ROM A01 v2.30 (09/13/2016);3:Array Controller A1 6.60")]
    [InlineData("Get-HPEiLOSmartStorageBattery", "($_.SmartStorageBattery | % { $_.SerialNumber + '/' + $_.FirmwareVersion }) -join ';'",
        "v=BAT0000001/1.1;BAT0000002/1.1", "v=BAT0000001/1.1;BAT0000002/1.1")]
    [InlineData("Get-HPEiLOTPMStatus", "$_.TPMEnabled + ',' + $_.TrustedModuleType + ',' + $_.TrustedModuleVersion", "v=Yes,TPM 2.0,1.3", "v=Yes,TPM2.0,73.64")]
    public void ACmdletOfBothProtocolsReadsTheStoredData(string cmdlet, string show, string ribcl, string redfish)
    {
        // Both controllers run firmware 2.30 and differ only in generation, so the one output must
        // contain both expected lines.
        string output = Host.Run($"{cmdlet} -Connection $c | ForEach-Object {{ 'v=' + ({show}) }}", "4,2.30", "5,2.30");
        Assert.Contains(ribcl, output);
        Assert.Contains(redfish, output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SmartArrayStorageControllerTakesRibclRestOrRedfishByGenerationAndFirmware()
    {
        // Each line prints the discovery status, the model and the namespace of the controller
        // object's type. It then prints each logical drive as Raid/CapacityMiB/serial:use list
        // and, after '|', the physical drives' CapacityLogicalBlocks joined by '+'.
        string output = Host.Run(@"Get-HPEiLOSmartArrayStorageController -Connection $c | ForEach-Object {
            $k = $_.Controllers[0]
            'v=' + $_.SmartArrayDiscoveryStatus + ',' + $k.Model + ',' + $k.GetType().Namespace + ',' + (($k.LogicalDrives | % { $_.Raid + '/' + $_.CapacityMiB + '/' + (($_.DataDrives | % { $_.SerialNumber + ':' + $_.DiskDriveUse }) -join '+') }) -join ';') + '|' + ($k.PhysicalDrives.CapacityLogicalBlocks -join '+') }",
            "4,2.30", "4,2.55", "5,2.50");
        // The namespace names the protocol used: RIBCL and REST for the two iLO 4 firmwares,
        // Redfish for iLO 5. Nothing follows '|' in the RIBCL line, while REST and Redfish give
        // "+++7814037168": four physical drives, and only the last has a block count. REST leaves
        // DiskDriveUse empty where Redfish gives Data.
        Assert.Contains("v=Complete,Array Controller A1,DRARORO.iLO.Response.RIBCL,1/1+0/266075/DRV0000001:Data+DRV0000002:Data;0/532150/DRV0000003:Data+DRV0000004:Raw|", output);
        Assert.Contains("v=Complete,Array Controller A1,DRARORO.iLO.Response.REST,1/286070/DRV0000001:+DRV0000002:;0/286102/DRV0000003:|+++7814037168", output);
        Assert.Contains("v=Complete,Array Controller A1,DRARORO.iLO.Response.Redfish,1/286070/DRV0000001:Data+DRV0000002:Data;0/286102/DRV0000003:Data|+++7814037168", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void OutputTypeObjectIsTakenByEveryCmdletThatOffersIt()
    {
        // Four cmdlets run on iLO 5 with -OutputType Object. The jitter Set followed by Get shows
        // the value was written, and no output may contain the text PSObject.
        string output = Host.Run(@"Get-HPEiLODeviceInventory $c -OutputType Object; Get-HPEiLOSessionInfo $c -OutputType Object
            Set-HPEiLOProcessorJitterControl $c -Mode Manual -FrequencyLimitMHz 1200 -OutputType Object; Get-HPEiLOProcessorJitterControl $c -OutputType Object | % { 'jitter=' + $_.Mode }", "5,2.50");
        Assert.Contains("jitter=Manual", output);
        Assert.DoesNotContain("[error]", output);
        Assert.DoesNotContain("PSObject", output);
    }

    [Fact]
    public void FirmwareInventoryAsksTheEmbeddedHealthForItsFirmwareSectionOnly()
    {
        // Asks the iLO 4 controller at 2.30 once for the raw request and once for the raw RIBCL
        // response.
        string output = Host.Run("Get-HPEiLOFirmwareInventory -Connection $c -OutputType RawRequest; Get-HPEiLOFirmwareInventory -Connection $c -OutputType RawResponse", "4,2.30");
        Assert.Contains("<GET_ALL_FIRMWARE_VERSIONS />", output);
        Assert.Contains("<FIRMWARE_INFORMATION>", output);
        // The response must hold FIRMWARE_INFORMATION but no STORAGE element, so only the firmware
        // part of the embedded health data comes back.
        Assert.DoesNotContain("<STORAGE>", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void RedfishOnlyCmdletsAreNotSupportedOnARibclController()
    {
        // None of these thirteen suffixes contains a comma or a quote, so joining them into one
        // single-quoted PowerShell string and splitting it again yields the same list.
        string[] cmdlets = { "CACSmartCardAuthentication", "DeviceDiscoveryStatus", "DeviceInventory", "IntelligentProvisioningInfo", "PCIDeviceInventory", "PCISlot",
            "PhysicalSecurity", "SSLCertificateInfo", "SelfTestResult", "ServerSoftwareInventory", "SessionInfo", "SystemMaintenanceSwitch", "USBDevice" };
        // Each name is completed to Get-HPEiLO<name> and invoked with &. The refusal must come
        // back as a result object with Status ERROR and category FeatureSupportability, not as an
        // "[error]" line, and all thirteen are checked.
        string output = Host.Run($"'{string.Join(",", cmdlets)}'.Split(',') | ForEach-Object {{ $r = & ('Get-HPEiLO' + $_) -Connection $c; $_ + '=' + $r.Status + ',' + $r.StatusInfo.Category }}", "4,2.55");
        Assert.All(cmdlets, name => Assert.Contains(name + "=ERROR,FeatureSupportability", output));
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void ServerSoftwareInventoryNeedsTheAgentlessManagementService()
    {
        // The script lists the software, then PATCHes the system resource to mark
        // AgentlessManagementService Unavailable and lists again. Finally it reads the system,
        // removes AggregateHealthStatus and PUTs the whole object back. ConvertTo-Json gets
        // explicit depths of 5 and 20 because its default depth of 2 would flatten these nested
        // objects.
        string output = Host.Run(@"
            $credential = New-Object PSCredential('admin', (ConvertTo-SecureString 'pw' -AsPlainText -Force))
            $body = @{ Oem = @{ Draroro = @{ AggregateHealthStatus = @{ AgentlessManagementService = 'Unavailable' } } } } | ConvertTo-Json -Depth 5
            'before=' + ((Get-HPEiLOServerSoftwareInventory -Connection $c).ServerSoftwareInfo.Name -join ';')
            Invoke-RestMethod -Method Patch -Uri ('https://' + $c[0].IP + '/redfish/v1/Systems/1/') -SkipCertificateCheck -Authentication Basic -Credential $credential -ContentType application/json -Body $body | Out-Null
            $r = Get-HPEiLOServerSoftwareInventory -Connection $c
            'after=' + $r.Status + ',' + $r.StatusInfo.Message
            $system = Invoke-RestMethod -Uri ('https://' + $c[0].IP + '/redfish/v1/Systems/1/') -SkipCertificateCheck -Authentication Basic -Credential $credential
            $system.Oem.Draroro.PSObject.Properties.Remove('AggregateHealthStatus')
            Invoke-RestMethod -Method Put -Uri ('https://' + $c[0].IP + '/redfish/v1/Systems/1/') -SkipCertificateCheck -Authentication Basic -Credential $credential -ContentType application/json -Body ($system | ConvertTo-Json -Depth 20) | Out-Null
            'without=' + ((Get-HPEiLOServerSoftwareInventory -Connection $c).ServerSoftwareInfo.Name -join ';')", "5,2.50");
        // Once the status is removed altogether, the same two entries are listed as before, so
        // only an explicit Unavailable blocks the cmdlet.
        Assert.Contains("before=Management Service;Network Driver", output);
        Assert.Contains("after=ERROR,The AMS service is not available on this system", output);
        Assert.Contains("without=Management Service;Network Driver", output);
        Assert.DoesNotContain("[error]", output);
    }
}

/// <summary>
/// The inventory cmdlets that only Redfish controllers answer.
/// </summary>
public class RedfishDeviceInventoryTests
{
    /// <summary>
    /// One row per Redfish-only cmdlet, each with the single line expected from iLO 5 at 2.50. In
    /// the SessionInfo row, the C# "\\d" reaches PowerShell as \d, so LoginTime only has to start
    /// with four digits and a dash rather than match a fixed time. In the USB row, the keyboard has
    /// no capacity, giving "USB Keyboard/".
    /// </summary>
    [Theory]
    [InlineData("Get-HPEiLOCACSmartCardAuthentication", "$_.CRLIssuer + ',' + $_.CertificateLoginEnabled + ',' + $_.StrictCACModeEnabled", "v=CN=Standin CA,Yes,No")]
    [InlineData("Get-HPEiLODeviceDiscoveryStatus", "$_.AMSDeviceDiscovery + ',' + $_.DeviceDiscovery + ',' + $_.SmartArrayDiscovery", "v=NoAMS,vMainDeviceDiscoveryComplete,Complete")]
    [InlineData("Get-HPEiLODeviceInventory", "(($_.Devices | % { $_.Name + '/' + $_.FirmwareVersion.Current.VersionString }) -join ';') + ',' + $_.MCTPEnabledOnServer",
        "v=Network Adapter 1/1.1.4;Array Controller A1/6.60,True")]
    [InlineData("Get-HPEiLOIntelligentProvisioningInfo", "$_.IntelligentProvisioningAlwaysOn + ',' + $_.IntelligentProvisioningIndex + ',' + $_.IntelligentProvisioningVersion", "v=true,3,3.40.201")]
    [InlineData("Get-HPEiLOPCIDeviceInventory", "($_.PCIDevice | % { $_.Name + '/' + $_.BusNumber }) -join ';'", "v=Network Adapter 1/2;Array Controller A1/3")]
    [InlineData("Get-HPEiLOPCISlot", "($_.PCISlotDetail | % { $_.Name + '/' + $_.LinkLanes + '/' + $_.Status.EnabledState + '/' + $_.Status.OperationalStatus.Status }) -join ';'",
        "v=PCI-E Slot 1/x8/Enabled/OK;PCI-E Slot 2/x16/Disabled/Absent")]
    [InlineData("Get-HPEiLOPhysicalSecurity", "$_.IntrusionSensor + ',' + $_.IntrusionSensorReArm", "v=Normal,Manual")]
    [InlineData("Get-HPEiLOSSLCertificateInfo", "$_.Subject + ',' + $_.ValidNotAfter", "v=CN=standin-ilo5, O=Standin,2036-01-01T00:00:00Z")]
    [InlineData("Get-HPEiLOSelfTestResult", "($_.iLOSelfTestResult | % { $_.SelfTestName + '/' + $_.Status }) -join ';'", "v=NVRAMData/OK;EmbeddedFlash/OK;HostRom/Informational")]
    [InlineData("Get-HPEiLOServerSoftwareInventory", "($_.ServerSoftwareInfo | % { $_.Name + ' ' + $_.Version }) -join ';'", "v=Management Service 2.1.0;Network Driver 5.3.2")]
    [InlineData("Get-HPEiLOSessionInfo", "($_.Session | % { $_.UserName + '/' + $_.MySession + '/' + $_.UserPrivileges.iLOConfigPriv + '/' + ($_.LoginTime -match '^\\d{4}-') }) -join ';'", "v=admin/True/True/True")]
    [InlineData("Get-HPEiLOSystemMaintenanceSwitch", "$_.OverrideiLOSecuritySwitch + ',' + $_.BIOSPasswordDisableSwitch", "v=Off,On")]
    [InlineData("Get-HPEiLOUSBDevice", "($_.USBDeviceDetail | % { $_.Name + '/' + $_.DeviceCapacityMB }) -join ';'", "v=USB Keyboard/;USB Storage/30436")]
    public void ARedfishCmdletReadsTheStoredData(string cmdlet, string show, string expected)
    {
        // Same shape as ACmdletOfBothProtocolsReadsTheStoredData, but against one iLO 5
        // controller.
        string output = Host.Run($"{cmdlet} -Connection $c | ForEach-Object {{ 'v=' + ({show}) }}", "5,2.50");
        Assert.Contains(expected, output);
        Assert.DoesNotContain("[error]", output);
    }
}
