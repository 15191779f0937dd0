/*
 * Each test starts its own server of generation 4 or 5 with firmware 2.55 and binds $c to it. Most
 * tests change a setting with Set, then read it back with Get and compare printed lines. Theories
 * run the same script on both generations, and each generation may report the same value in its
 * own form. Parameters taking one list per target are passed as @(,@(...)). The unary comma wraps
 * the inner array so it arrives as a single element rather than being unrolled.
 */
namespace JalbeVio.Tests;

/// <summary>
/// Network, time and access settings against stand-in controllers: RIBCL on an iLO 4, Redfish on an iLO 5.
/// </summary>
public class NetworkAndAccessSettingTests
{
    /// <summary>Runs the script with $c connected to a fresh stand-in of the generation.</summary>
    static string Run(int generation, string script)
    {
        // using var stops the server once the script has finished. Only standard output is
        // returned; the error stream is dropped.
        using var server = ConnectionTests.StandIn(generation, "2.55");
        var (output, _) = Host.Pwsh($"$c = {ConnectionTests.Connect(server.Port)}\n{script}");
        return output;
    }

    /// <summary>
    /// The doubled braces become literal braces of the script block. An example result is
    /// "ParameterSupportability: Parameter is not supported in current version.
    /// SSDPProtocolEnabled", where the trailing part is the affected attributes joined by commas.
    /// </summary>
    static string Status(string command) =>
        $"{command} | ForEach-Object {{ $_.StatusInfo.Category.ToString() + ': ' + $_.StatusInfo.Message + ' ' + ($_.StatusInfo.AffectedAttribute -join ',') }}";

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void SetAccessSettingChangesWhatGetAccessSettingShows(int generation)
    {
        string output = Run(generation, @"
            $a = Get-HPEiLOAccessSetting $c; 'before=' + $a.SessionTimeoutMinutes + ',' + $a.HTTPPort + ',' + $a.ServerFQDN
            Set-HPEiLOAccessSetting $c -SessionTimeoutMinutes 60 -HTTPPort 8080 -ServerName ilo-new
            $a = Get-HPEiLOAccessSetting $c; 'after=' + $a.SessionTimeoutMinutes + ',' + $a.HTTPPort + ',' + $a.ServerName");
        // Before Set, the controller's FQDN carries the generation number. After Set, ServerName
        // is read instead, which reflects the value that was passed.
        Assert.Contains($"before=30,80,standin-ilo{generation}.example.net", output);
        Assert.Contains("after=60,8080,ilo-new", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SetAccessSettingOnRIBCLStoresTheMinimumPasswordLengthAndShowsCodesAsTheControllerWritesThem()
    {
        string output = Run(4, @"
            Set-HPEiLOAccessSetting $c -MinimumPasswordLength 11 -SerialCLIStatus Disabled -AuthenticationFailureLoggingThreshold Enabled-Every5thFailure
            $a = Get-HPEiLOAccessSetting $c; 'after=' + $a.MinimumPasswordLength + ',' + $a.SerialCLIStatus + ',' + $a.AuthenticationFailureLoggingThreshold");
        // The value passed as Enabled-Every5thFailure is read back as Enabled-every 5th failure,
        // in the form the controller stores it.
        Assert.Contains("after=11,Disabled,Enabled-every 5th failure", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SetAccessSettingTurnsFederationOffAndOnOnRedfish()
    {
        string output = Run(5, @"
            Set-HPEiLOAccessSetting $c -FederationEnabled No; $a = Get-HPEiLOAccessSetting $c; 'off=' + $a.FederationEnabled + ',' + $a.FederationSupported
            Set-HPEiLOAccessSetting $c -FederationEnabled Yes; 'on=' + (Get-HPEiLOAccessSetting $c).FederationEnabled");
        // The trailing "\n" pins the whole value, so text appended after Yes would fail the match.
        Assert.Contains("off=No,Yes\n", output);
        Assert.Contains("on=Yes\n", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void SetIPv4NetworkSettingChangesWhatGetIPv4NetworkSettingShows(int generation)
    {
        // Only Primary and Tertiary are set, and only route index 2 is given.
        string output = Run(generation, @"
            Set-HPEiLOIPv4NetworkSetting $c -InterfaceType Dedicated -DHCPEnabled No -IPv4Address 192.0.2.42 -IPv4SubnetMask 255.255.255.128 -IPv4Gateway 192.0.2.2 -DNSName ilo-a -DNSServerType @(,@('Primary','Tertiary')) -DNSServer @(,@('192.0.2.60','192.0.2.62')) `
                -IPv4StaticRouteIndex @(,@(2)) -IPv4StaticRouteDestination @(,@('198.51.100.0')) -IPv4StaticRouteMask @(,@('255.255.255.0')) -IPv4StaticRouteGateway @(,@('192.0.2.1'))
            $n = Get-HPEiLOIPv4NetworkSetting $c -InterfaceType Dedicated
            'name=' + $n.DNSName + ' type=' + $n.InterfaceType + ' dns=' + ($n.DNSServer -join ',')
            'address=' + $n.IPv4Address + ',' + $n.IPv4SubnetMask + ',' + $n.IPv4Gateway
            'route2=' + $n.IPv4StaticRoute[1].Destination + ' route1=' + $n.IPv4StaticRoute[0].Destination");
        Assert.Contains("name=ilo-a type=Dedicated dns=192.0.2.60,0.0.0.0,192.0.2.62", output);
        Assert.Contains("address=192.0.2.42,255.255.255.128,192.0.2.2", output);
        // Route index 2 lands at IPv4StaticRoute[1] because the list is zero-based. Entry [0],
        // route 1, was never set and shows 0.0.0.0.
        Assert.Contains("route2=198.51.100.0 route1=0.0.0.0", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void GetIPv6NetworkSettingReadsTheDedicatedPort(int generation)
    {
        string output = Run(generation, @"
            $n = Get-HPEiLOIPv6NetworkSetting $c
            'dns=' + $n.DNSServer[0] + ' type=' + $n.InterfaceType + ' addresses=' + @($n.IPv6Address).Count + ' rapid=' + $n.DHCPv6RapidCommit");
        // @() makes Count work even when a single address object comes back. Generation 4 reports
        // two addresses and generation 5 reports one.
        Assert.Contains($"dns=2001:db8::53 type=Dedicated addresses={(generation == 4 ? 2 : 1)} rapid=Disabled", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void SetSMHFQDNChangesWhatGetSMHFQDNShows(int generation)
    {
        string output = Run(generation, @"
            'before=' + (Get-HPEiLOSMHFQDN $c).SMHFQDN
            Set-HPEiLOSMHFQDN $c -SMHFQDN smh2.example.net
            'after=' + (Get-HPEiLOSMHFQDN $c).SMHFQDN");
        Assert.Contains("before=smh.example.net", output);
        Assert.Contains("after=smh2.example.net", output);
        Assert.DoesNotContain("[error]", output);
    }

    /// <summary>
    /// The two generations take and return time zones in different forms, so each theory case
    /// carries its own name.
    /// </summary>
    [Theory]
    [InlineData(4, "Europe/Vienna")]
    [InlineData(5, "Central European Time")]
    public void SetSNTPSettingChangesWhatGetSNTPSettingShows(int generation, string timezone)
    {
        string output = Run(generation, $@"
            'before=' + ((Get-HPEiLOSNTPSetting $c).SNTPServer -join ',')
            Set-HPEiLOSNTPSetting $c -SNTPServer @(,@('192.0.2.7','192.0.2.8')) -Timezone '{timezone}'
            $s = Get-HPEiLOSNTPSetting $c; 'after=' + ($s.SNTPServer -join ',') + ' ' + $s.TimeZone");
        Assert.Contains("before=192.0.2.123,192.0.2.124", output);
        Assert.Contains($"after=192.0.2.7,192.0.2.8 {timezone}", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SetSNTPSettingWithAnInterfaceTypeChangesThatPortsDHCPChoice()
    {
        string output = Run(5, @"
            Set-HPEiLOSNTPSetting $c -InterfaceType Shared -DHCPv4NTPServer Disabled
            'shared=' + (Get-HPEiLOSNTPSetting $c -InterfaceType Shared).DHCPv4NTPServer + ' dedicated=' + (Get-HPEiLOSNTPSetting $c -InterfaceType Dedicated).DHCPv4NTPServer");
        // Only the Shared port's DHCP choice is changed; Dedicated keeps Enabled.
        Assert.Contains("shared=Disabled dedicated=Enabled", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SetServicePortChangesWhatGetServicePortShows()
    {
        string output = Run(5, @"
            Set-HPEiLOServicePort $c -iLOServicePortEnabled No -USBFlashDriveEnabled No
            $p = Get-HPEiLOServicePort $c; 'port=' + $p.iLOServicePortEnabled + ',' + $p.USBFlashDriveEnabled + ',' + $p.USBEthernetAdaptersEnabled");
        // USB Ethernet adapters were not passed to Set and keep Yes.
        Assert.Contains("port=No,No,Yes", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void FeaturesAGenerationLacksAreRefused()
    {
        // Each generation lacks different features. On generation 4 the whole service-port cmdlet
        // is refused, whereas on generation 5 only a single parameter is refused.
        string ilo4 = Run(4, Status("Get-HPEiLOServicePort $c") + "\n" + Status("Set-HPEiLOAccessSetting $c -SSDPProtocolEnabled Yes"));
        Assert.Contains("FeatureSupportability: Support for this feature is not available in this version of this cmdlet", ilo4);
        Assert.Contains("ParameterSupportability: Parameter is not supported in current version. SSDPProtocolEnabled", ilo4);
        string ilo5 = Run(5, Status("Set-HPEiLOAccessSetting $c -LockConfiguration Yes"));
        Assert.Contains("ParameterSupportability: Parameter is not supported in current version. LockConfiguration", ilo5);
    }

    [Fact]
    public void CustomValidatorsRefuseValuesOutsideTheirSets()
    {
        // Each attempt runs in its own try/catch, so one refusal does not stop the rest. The
        // rejected values are an octet of 300, route index 4, a three-part address, Quaternary,
        // and three SNTP servers.
        string output = Run(4, string.Join("\n", new[]
        {
            "-DHCPEnabled No -IPv4Address 192.0.2.300",
            "-IPv4StaticRouteIndex @(,@(4)) -IPv4StaticRouteDestination @(,@('198.51.100.0')) -IPv4StaticRouteMask @(,@('255.0.0.0')) -IPv4StaticRouteGateway @(,@('192.0.2.1'))",
            "-DNSServerType @(,@('Primary')) -DNSServer @(,@('192.0.2'))",
            "-DNSServerType @(,@('Quaternary')) -DNSServer @(,@('192.0.2.60'))",
        }.Select(p => $"try {{ Set-HPEiLOIPv4NetworkSetting $c -InterfaceType Dedicated {p} }} catch {{ 'refused: ' + $_ }}"))
            + "\ntry { Set-HPEiLOSNTPSetting $c -SNTPServer @(,@('192.0.2.7','192.0.2.8','192.0.2.9')) } catch { 'refused: ' + $_ }");
        Assert.Contains("refused: Cannot validate argument on parameter 'IPv4Address'. Invalid IPv4 address", output);
        // The expected strings keep the message spacing character for character, double spaces
        // included.
        Assert.Contains("refused: Cannot validate argument on parameter 'IPv4StaticRouteIndex'. 4 is  not in the range between 1 - 3.", output);
        Assert.Contains("refused: Cannot validate argument on parameter 'DNSServer'. Invalid IPv4 address", output);
        Assert.Contains("refused: Cannot validate argument on parameter 'DNSServerType'.  Value of Quaternary is incorrect;  Expected is Primary, Secondary, Tertiary", output);
        Assert.Contains("refused: Cannot validate argument on parameter 'SNTPServer'. An array must have at most 2 elements.", output);
    }

    [Fact]
    public void SetIPv4NetworkSettingChecksItsDependentParameters()
    {
        // The first two calls are not caught, so their messages reach the output through the lines
        // Host.Pwsh prints from $Error. The test also expects the two later lines, so those errors
        // must not end the script.
        string output = Run(4, @"
            Set-HPEiLOIPv4NetworkSetting $c -InterfaceType Dedicated -IPv4Address 192.0.2.42
            Set-HPEiLOIPv4NetworkSetting $c -InterfaceType Dedicated -DNSServer @(,@('192.0.2.60'))
            " + Status("Set-HPEiLOIPv4NetworkSetting $c -InterfaceType Dedicated -VLANEnabled Yes") + @"
            " + Status("Set-HPEiLOIPv4NetworkSetting $c -InterfaceType Shared -LinkSpeedMbps 100 -FullDuplex Enabled"));
        // An address on its own needs DHCPEnabled and a subnet mask with it, and DNSServer needs
        // DNSServerType.
        Assert.Contains("Parameter 'DHCPEnabled, IPv4Address, IPv4SubnetMask' is required.", output);
        Assert.Contains("Parameter 'DNSServer, DNSServerType' is required.", output);
        // VLANEnabled is refused with Dedicated, while link speed and duplex are refused with
        // Shared.
        Assert.Contains("ParameterValueDependency: Some of the passed parameters are not allowed when value 'Dedicated' is passed to 'InterfaceType'.", output);
        Assert.Contains("ParameterValueDependency: Some of the passed parameters are not allowed when value 'Shared' is passed to 'InterfaceType'.", output);
    }
}
