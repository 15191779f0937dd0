/*
 * Checks read-only inventory cmdlets by running one script through ConnectionTests.OnBoth, which
 * the scripts use through $c4 and $c5, the generation 4 and generation 5 connections. Most scripts
 * pipe both connections through the same formatting and assert two lines, one per generation, so
 * each test shows how RIBCL and Redfish readings land on the same properties. Scripts using only
 * $c4 cover cmdlets that generation 5 refuses, which the last test asserts.
 */
namespace JalbeVio.Tests;

/// <summary>
/// The server, health and power inventory cmdlets against stand-in controllers: RIBCL on an iLO 4 ($c4), Redfish on an iLO 5 ($c5).
/// </summary>
public class ServerInventoryTests
{
    static string OnBoth(string script, string model = "")
    {
        // An empty model passes no --model argument; otherwise the same name gets ' Gen9' for
        // generation 4 and ' Gen10' for generation 5, e.g. "ProLiant BL100 Gen9".
        string output = ConnectionTests.OnBoth(script, "2.55", model == "" ? "" : $"--model \"{model} Gen9\"", model == "" ? "" : $"--model \"{model} Gen10\"");
        // Every caller gets this error check, so the tests below do not repeat it.
        Assert.DoesNotContain("[error]", output);
        return output;
    }

    [Fact]
    public void GetFanListsEveryFanWithAMissingOneAbsent()
    {
        // Fans are joined as name:speed:state; the third fan is absent on both generations and
        // reads speed 0.
        string output = OnBoth("$c4, $c5 | % { 'fans=' + (((Get-HPEiLOFan $_).Fans | % { $_.Name + ':' + $_.SpeedPercentage + ':' + $_.State }) -join ',') }");
        Assert.Contains("fans=Fan 1:23:OK,Fan 2:27:OK,Fan 3:0:Absent", output);
        Assert.Contains("fans=Fan 1:21:OK,Fan 2:24:OK,Fan 3:0:Absent", output);
    }

    [Fact]
    public void GetTemperatureNumbersTheSensorsAndLeavesNotAvailableReadingsEmpty()
    {
        string output = OnBoth("$c4, $c5 | % { 't=' + (((Get-HPEiLOTemperature $_).Temperature | % { $_.Name + ':' + $_.CurrentReadingCelsius + ':' + $_.UpperThresholdFatal }) -join ',') }");
        // Generation 4 leaves both CPU 2 readings and CPU 1's fatal threshold empty, whereas
        // generation 5 prints 0 for CPU 2's current reading; names carry a two-digit sensor number
        // prefix.
        Assert.Contains("t=01-Inlet Ambient:21:46,02-CPU 1:40:,03-CPU 2::", output);
        Assert.Contains("t=01-Inlet Ambient:22:47,02-CPU 1:40:,03-CPU 2:0:", output);
    }

    [Fact]
    public void GetHealthSummaryJoinsStatusAndRedundancy()
    {
        string output = OnBoth("$c4, $c5 | % { $h = Get-HPEiLOHealthSummary $_; 'h=' + $h.FanStatus + ',' + $h.FanRedundancy + ',' + $h.PowerSuppliesRedundancy + ',' + $h.NetworkStatus }");
        // Fan and power supply values agree, but the network status is Degraded on generation 4
        // and Warning on generation 5.
        Assert.Contains("h=OK,Redundant,Redundant,Degraded", output);
        Assert.Contains("h=OK,Redundant,Redundant,Warning", output);
    }

    [Fact]
    public void GetHostDataListsTheSmbiosRecords()
    {
        // SMBIOSRecord[1] is the second record, type 1, whose Product Name field is read.
        string output = OnBoth("$h = Get-HPEiLOHostData $c4; 'types=' + ($h.SMBIOSRecord.Type -join ','); 'product=' + ($h.SMBIOSRecord[1].Field | ? Name -eq 'Product Name').Value");
        Assert.Contains("types=0,1,4", output);
        Assert.Contains("product=ProLiant DL380 Gen9", output);
    }

    [Fact]
    public void GetMemoryInfoGroupsTheModulesByProcessor()
    {
        string output = OnBoth("$c4, $c5 | % { $m = Get-HPEiLOMemoryInfo $_; 'm=' + (($m.MemoryDetails | % { '' + $_.CPUNumber + ':' + $_.MemoryData.Count }) -join ',') + ';' + ($m.MemoryDetailsSummary.TotalMemorySizeGB -join ',') + ';' + $m.AdvancedMemoryProtection.AmpModeSupported.Count }");
        // Both generations must print the identical line, so a count of two proves each produced
        // it: CPU 1 with two modules, CPU 2 with one, totals 32 and 16, three supported AMP modes.
        Assert.Contains("m=1:2,2:1;32,16;3", output);
        Assert.Equal(2, output.Split("m=1:2,2:1;32,16;3").Length - 1);
    }

    [Fact]
    public void MemoryModulesSitOnTheirProcessorWithTheMinimumVoltageInVolts()
    {
        // Modules come from both Get-HPEiLOMemoryInfo and Get-HPEiLOServerInfo, so each generation
        // prints its three modules twice; generation 4 formats the voltage as 1.20 and generation
        // 5 as 1.2.
        string output = OnBoth(@"$c4, $c5 | % { $m = @((Get-HPEiLOMemoryInfo $_).MemoryDetails) + @((Get-HPEiLOServerInfo $_).MemoryInfo.MemoryDetails)
            'l=' + (($m.MemoryData | % { '' + $_.MemoryLocation.Socket + '/' + $_.MinimumVoltageVolts }) -join ',') }");
        Assert.Contains("l=1/1.20,1/1.20,2/1.20,1/1.20,1/1.20,2/1.20", output);
        Assert.Contains("l=1/1.2,1/1.2,2/1.2,1/1.2,1/1.2,2/1.2", output);
    }

    [Fact]
    public void GetNICInfoSeparatesTheManagerInterfacesFromTheAdapters()
    {
        string output = OnBoth("$c4, $c5 | % { $n = Get-HPEiLONICInfo $_; 'n=' + $n.EthernetInterface.Count + ';' + (($n.NetworkAdapter | % { $_.Name + ':' + $_.Ports.Count }) -join ',') }");
        // Generation 4 reports one manager interface and generation 5 two; the adapter names
        // differ but both have two and one ports.
        Assert.Contains("n=1;Ethernet 1Gb 4-port Adapter:2,Ethernet 10Gb 2-port Adapter:1", output);
        Assert.Contains("n=2;Network Adapter 1Gb 4-port:2,Network Adapter 10Gb 2-port:1", output);
    }

    [Fact]
    public void GetOAInfoReadsTheEnclosureManager()
    {
        // The IPv6 addresses are joined with '|' so the commas still separate the fields.
        string output = OnBoth("$o = Get-HPEiLOOAInfo $c4; 'oa=' + $o.OAIPv4Address + ',' + ($o.OAIPv6Address -join '|') + ',' + $o.Location + ',' + $o.SystemHealth");
        Assert.Contains("oa=192.0.2.40,fe80::ff:fe00:40|2001:db8::40,3,2", output);
    }

    [Fact]
    public void ClearPowerOnTimeResetsWhatGetPowerOnTimeReads()
    {
        // Clearing on $c4 resets its reading from 84210 to 0 while the separate $c5 server still
        // reads 84210.
        string output = OnBoth(@"'before=' + (Get-HPEiLOPowerOnTime $c4).PowerOnMinutes
            Clear-HPEiLOPowerOnTime $c4 -Confirm:$false
            'after=' + (Get-HPEiLOPowerOnTime $c4).PowerOnMinutes
            'redfish=' + (Get-HPEiLOPowerOnTime $c5).PowerOnMinutes");
        Assert.Contains("before=84210", output);
        Assert.Contains("after=0", output);
        Assert.Contains("redfish=84210", output);
    }

    [Fact]
    public void GetPowerReadingGivesTheReadingsWithTheirUnit()
    {
        string output = OnBoth("$c4, $c5 | % { $p = Get-HPEiLOPowerReading $_; 'p=' + $p.PresentPower + ',' + $p.AveragePower + ',' + $p.MaximumPower + ',' + $p.MinimumPower }");
        // Every reading carries its unit text ' Watts'.
        Assert.Contains("p=136 Watts,131 Watts,192 Watts,118 Watts", output);
        Assert.Contains("p=142 Watts,139 Watts,201 Watts,121 Watts", output);
    }

    [Fact]
    public void GetPowerSupplyGivesTheSummaryAndEverySupply()
    {
        string output = OnBoth("$c4, $c5 | % { $s = Get-HPEiLOPowerSupply $_; 's=' + $s.PowerSupplySummary.PowerManagementControllerFirmwareVersion + ';' + ($s.PowerSupplies.SerialNumber -join ',') }");
        Assert.Contains("s=1.0.9;5DMVV0ALL8Q0A1,5DMVV0ALL8Q0A2", output);
        Assert.Contains("s=1.0.7;5WBXT0ALL8Q0B1,5WBXT0ALL8Q0B2", output);
    }

    [Fact]
    public void GetProcessorSplitsTheCoresAndThreads()
    {
        // Cores and threads per socket are printed as cores/threads, 6/12 on generation 4 and
        // 16/32 on generation 5.
        string output = OnBoth("$c4, $c5 | % { 'c=' + (((Get-HPEiLOProcessor $_).Processor | % { $_.Socket + ':' + $_.TotalCores + '/' + $_.TotalThreads }) -join ',') }");
        Assert.Contains("c=Proc 1:6/12,Proc 2:6/12", output);
        Assert.Contains("c=Proc 1:16/32,Proc 2:16/32", output);
    }

    [Fact]
    public void GetRackSettingAnswersOnlyForABlade()
    {
        // With a blade model both servers answer with rack, enclosure and bay, so the line appears
        // twice; without a model both return status INFORMATION instead.
        string blade = OnBoth("$c4, $c5 | % { $r = Get-HPEiLORackSetting $_; 'r=' + $r.RackName + ',' + $r.EnclosureName + ',' + $r.BayNumber }", "ProLiant BL100");
        Assert.Contains("r=Rack-A,Enclosure-1,3", blade);
        Assert.Equal(2, blade.Split("r=Rack-A,Enclosure-1,3").Length - 1);
        string rack = OnBoth("$c4, $c5 | % { 'r=' + (Get-HPEiLORackSetting $_).Status }");
        Assert.Equal(2, rack.Split("r=INFORMATION").Length - 1);
    }

    [Fact]
    public void GetServerInfoGathersEverySection()
    {
        // The counts show each section is filled, three fans, three temperatures, two processors,
        // two supplies, two adapters, and the host OS line is tagged with the connection's
        // iLOGeneration.
        string output = OnBoth(@"$c4, $c5 | % { $s = Get-HPEiLOServerInfo $_
            's=' + $s.ServerName + ';' + $s.FanInfo.Count + ';' + $s.TemperatureInfo.Count + ';' + $s.ProcessorInfo.Count + ';' + $s.PowerSupplyInfo.PowerSupplies.Count + ';' + $s.NICInfo.NetworkAdapter.Count + ';' + ($s.FirmwareInfo.FirmwareName -join ',') + ';' + $s.HealthSummaryInfo.FanRedundancy
            'os-' + $_.iLOGeneration + '=' + $s.HostOS.OSName + ' ' + $s.HostOS.OSVersion }");
        Assert.Contains("s=standin-ilo4;3;3;2;2;2;iLO,System ROM,Intelligent Provisioning;Redundant", output);
        Assert.Contains("s=standin-server;3;3;2;2;2;iLO 5,System ROM,Array Controller A1;Redundant", output);
        Assert.Contains("os-iLO4=Linux 5.14", output);
        Assert.Contains("os-iLO5=Linux 5.14", output);
    }

    [Fact]
    public void GetSpatialKeepsTheSpacesOfATextValue()
    {
        string output = OnBoth("$s = Get-HPEiLOSpatial $c4; 's=' + $s.DiscoveryData + ';' + $s.RackUHeight + ';' + $s.UHeight + ';' + $s.Bay");
        // The spaces inside DiscoveryData survive, UHeight prints as 2.0 and Bay is empty.
        Assert.Contains("s=Server is located in a rack with location discovery;42;2.0;", output);
    }

    [Fact]
    public void TheRibclOnlyCmdletsStopOnAnILO5()
    {
        // The four cmdlets are wrapped in one array so each result prints one 'ns=' line, and all
        // four must be FeatureSupportability errors.
        string output = OnBoth(@"(Clear-HPEiLOPowerOnTime $c5 -Confirm:$false), (Get-HPEiLOHostData $c5), (Get-HPEiLOOAInfo $c5), (Get-HPEiLOSpatial $c5) | % { 'ns=' + $_.Status + ',' + $_.StatusInfo.Category }");
        Assert.Equal(4, output.Split("ns=ERROR,FeatureSupportability").Length - 1);
    }
}
