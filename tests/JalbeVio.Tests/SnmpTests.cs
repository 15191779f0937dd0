/*
 * Exercises SNMP cmdlets in PowerShell against a server from ConnectionTests.StandIn, generation 4
 * or 5, and asserts on the printed text. Destinations and Users flatten the alert destination and
 * SNMPv3 user lists into one line per entry, so a script prints a list before and after a change.
 * Tests run on both generations show the same before and after values from both; others cover
 * commands only generation 5 accepts, parameter combinations a generation refuses, and an unknown
 * ID.
 */
namespace JalbeVio.Tests;

/// <summary>
/// SNMP settings, alert destinations, SNMPv3 users, power alert and test trap against stand-in controllers:
/// generation 4 speaks RIBCL, generation 5 Redfish.
/// </summary>
public class SnmpTests
{
    /// <summary>
    /// All tests use firmware "2.55", so only the generation varies.
    /// </summary>
    static Server StandIn(int generation) => ConnectionTests.StandIn(generation, "2.55");

    static string Run(Server server, string script)
    {
        // Prepends the connection as $c and keeps only the output from Host.Pwsh.
        var (output, _) = Host.Pwsh($"$c = {ConnectionTests.Connect(server.Port)}\n{script}");
        // Normalising to \n lets expected strings span several printed lines.
        return output.ReplaceLineEndings("\n");
    }

    /// <summary>
    /// Get returns a wrapper whose SNMPAlertDestination property holds the entries; the second
    /// ForEach-Object prints each as 'dest=ID,address,community'.
    /// </summary>
    static string Destinations => "Get-HPEiLOSNMPAlertDestination $c | ForEach-Object { $_.SNMPAlertDestination } | ForEach-Object { 'dest=' + $_.ID + ',' + $_.AlertDestination + ',' + $_.TrapCommunity }";

    /// <summary>
    /// The same flattening for SNMPv3 users, printing ID, security name and both protocols per
    /// entry.
    /// </summary>
    static string Users => "Get-HPEiLOSNMPv3User $c | ForEach-Object { $_.SNMPv3User } | ForEach-Object { 'user=' + $_.ID + ',' + $_.SecurityName + ',' + $_.AuthenticationProtocol + ',' + $_.PrivacyProtocol }";

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void SetSNMPSettingChangesWhatGetShows(int generation)
    {
        using var server = StandIn(generation);
        string output = Run(server, @"
            $show = { Get-HPEiLOSNMPSetting $c | ForEach-Object { 'snmp=' + $_.SystemContact + ',' + $_.SystemLocation + ',' + $_.ReadCommunity1 + ',' + $_.ReadCommunity2 + ',' + $_.SNMPPort } }
            & $show
            Set-HPEiLOSNMPSetting $c -SystemContact Admin2 -ReadCommunity2 private
            & $show");
        // Set changes only the contact and second read community, so location, first community and
        // port 161 stay as they were.
        Assert.Contains("snmp=Operator,Rack 1,public,,161\n", output);
        Assert.Contains("snmp=Admin2,Rack 1,public,private,161\n", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void SetSNMPAlertSettingChangesWhatGetShows(int generation)
    {
        using var server = StandIn(generation);
        string output = Run(server, @"
            $show = { Get-HPEiLOSNMPAlertSetting $c | ForEach-Object { 'alert=' + $_.AlertEnabled + ',' + $_.SNMPv1Trap + ',' + $_.TrapSourceIdentifier + ',' + $_.ColdStartTrapBroadcast } }
            & $show
            Set-HPEiLOSNMPAlertSetting $c -AlertEnabled No -SNMPv1Trap Enabled -TrapSourceIdentifier OSHostname -ColdStartTrapBroadcast Disabled
            & $show");
        // All four alert settings flip between the two Get lines.
        Assert.Contains("alert=Yes,Disabled,iLOHostname,Enabled\n", output);
        Assert.Contains("alert=No,Enabled,OSHostname,Disabled\n", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData(4, 3, "-TrapCommunityVersion v2c")]
    [InlineData(5, 2, "")]
    public void SetSNMPAlertDestinationChangesOneOfSeveral(int generation, int id, string version)
    {
        using var server = StandIn(generation);
        // Generation 4 changes ID 3 and needs -TrapCommunityVersion with -TrapCommunity,
        // generation 5 changes ID 2 without it.
        string output = Run(server, $"{Destinations}\nSet-HPEiLOSNMPAlertDestination $c -ID {id} -AlertDestination 192.0.2.30 -TrapCommunity trap3 {version}\n{Destinations}");
        // Destination 1 printed identically before and after, counted twice, shows the other
        // entries are left alone.
        Assert.Equal(2, output.Split("dest=1,192.0.2.10,trap1\n").Length - 1);
        Assert.Contains($"dest={id},192.0.2.30,trap3\n", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void AddAndRemoveSNMPAlertDestinationChangeTheList()
    {
        using var server = StandIn(5);
        string output = Run(server, $@"
            Add-HPEiLOSNMPAlertDestination $c -AlertDestination 192.0.2.30 -AlertProtocol SNMPv1Trap -TrapCommunity trap3
            Remove-HPEiLOSNMPAlertDestination $c -ID 1
            {Destinations}");
        // After adding one destination and removing ID 1, IDs 2 and 3 remain in order, the new
        // entry taking ID 3; destination 2 has no community.
        Assert.Contains("dest=2,192.0.2.20,\ndest=3,192.0.2.30,trap3\n", output);
        Assert.DoesNotContain("dest=1", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void SetSNMPv3SettingChangesWhatGetShows(int generation)
    {
        using var server = StandIn(generation);
        string output = Run(server, @"
            $show = { Get-HPEiLOSNMPv3Setting $c | ForEach-Object { 'engine=' + $_.SNMPv3EngineID } }
            & $show
            Set-HPEiLOSNMPv3Setting $c -SNMPv3EngineID 0x8000000106 -SNMPv3InformRetryAttempt 3 -SNMPv3InformRetryIntervalSeconds 30
            & $show");
        // The engine ID moves from 0x80000001020304 to 0x8000000106; the retry parameters are
        // passed but not printed.
        Assert.Contains("engine=0x80000001020304\nengine=0x8000000106\n", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void SetSNMPv3UserChangesOneOfSeveral(int generation)
    {
        using var server = StandIn(generation);
        string output = Run(server, $"{Users}\nSet-HPEiLOSNMPv3User $c -ID 2 -SecurityName backup2 -AuthenticationProtocol SHA -AuthenticationPassphrase passphrase1 -PrivacyProtocol AES -PrivacyPassphrase passphrase2\n{Users}");
        // User 1 prints unchanged both times while user 2 changes its name and both protocols.
        Assert.Contains("user=1,monitor,SHA,AES\nuser=2,backup,MD5,DES\nuser=1,monitor,SHA,AES\nuser=2,backup2,SHA,AES\n", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void AddAndRemoveSNMPv3UserChangeTheList()
    {
        using var server = StandIn(5);
        string output = Run(server, $@"
            Add-HPEiLOSNMPv3User $c -SecurityName third -AuthenticationProtocol MD5 -AuthenticationPassphrase passphrase1 -PrivacyProtocol DES -PrivacyPassphrase passphrase2
            Remove-HPEiLOSNMPv3User $c -ID 1
            {Users}");
        // After adding user 3 with MD5 and DES and removing user 1, the remaining IDs keep their
        // numbers.
        Assert.Contains("user=2,backup,MD5,DES\nuser=3,third,MD5,DES\n", output);
        Assert.DoesNotContain("user=1", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void SetSNMPPowerAlertThresholdChangesWhatGetShows(int generation)
    {
        using var server = StandIn(generation);
        string output = Run(server, @"
            $show = { Get-HPEiLOSNMPPowerAlertThreshold $c | ForEach-Object { 'power=' + $_.PowerAlertType + ',' + $_.PowerAlertThreshold + ',' + $_.PowerAlertDuration } }
            & $show
            Set-HPEiLOSNMPPowerAlertThreshold $c -PowerAlertType Average -PowerAlertThreshold 300 -PowerAlertDuration 40
            & $show");
        // Values start at Peak,200,35 and become Average,300,40.
        Assert.Contains("power=Peak,200,35\npower=Average,300,40\n", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData(4, "SEND_SNMP_TEST_TRAP")]
    [InlineData(5, "/redfish/v1/Managers/1/SnmpService/Actions/DraroroiLOSnmpService.SendSNMPTestAlert/")]
    public void InvokeSNMPTestTrapAsksTheController(int generation, string asked)
    {
        using var server = StandIn(generation);
        // The asked list is joined with commas and the expected line ends at its newline, so the
        // test trap must be the only recorded request.
        string output = Run(server, $"Invoke-HPEiLOSNMPTestTrap $c -Confirm:$false\n'asked=' + ((Invoke-RestMethod https://127.0.0.1:{server.Port}/standin/asked -SkipCertificateCheck) -join ',')");
        Assert.Contains($"asked={asked}\n", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData("-TrapCommunity t")]
    [InlineData("-TrapCommunityVersion v1")]
    public void RIBCLAlertDestinationTakesCommunityAndVersionTogether(string given)
    {
        using var server = StandIn(4);
        string output = Run(server, $"Set-HPEiLOSNMPAlertDestination $c -ID 1 {given}\n{Destinations}");
        // Giving only one of -TrapCommunity and -TrapCommunityVersion on generation 4 prints an
        // error naming both, and destination 1 keeps trap1.
        Assert.Contains($"[error] [127.0.0.1:{server.Port}]:  Parameter 'TrapCommunity,TrapCommunityVersion' is required.", output);
        Assert.Contains("dest=1,192.0.2.10,trap1\n", output);
    }

    [Fact]
    public void PowerAlertOtherThanDisabledWantsThresholdAndDuration()
    {
        using var server = StandIn(5);
        string output = Run(server, "Set-HPEiLOSNMPPowerAlertThreshold $c -PowerAlertType Peak -PowerAlertThreshold 100\nSet-HPEiLOSNMPPowerAlertThreshold $c -PowerAlertType Disabled");
        // Peak with a threshold but no duration fails, whereas Disabled alone is accepted, so
        // exactly one output line begins with [error].
        Assert.Single(output.Split('\n'), line => line.StartsWith("[error]"));
        Assert.Contains("'PowerAlertDuration, PowerAlertThreshold' parameter missing value.", output);
    }

    [Fact]
    public void RIBCLSNMPv3UserWithANameWantsItsProtocolsAndPassphrases()
    {
        using var server = StandIn(4);
        // A SecurityName alone is refused on generation 4 and user 1 keeps its values.
        string output = Run(server, $"Set-HPEiLOSNMPv3User $c -ID 1 -SecurityName x\n{Users}");
        Assert.Contains("'AuthenticationProtocol,AuthenticationPassphrase,PrivacyProtocol,PrivacyPassphrase' parameter missing value.", output);
        Assert.Contains("user=1,monitor,SHA,AES\n", output);
    }

    [Fact]
    public void ListsAndPeriodicTrapsAreNotSupportedOverRIBCL()
    {
        using var server = StandIn(4);
        string output = Run(server, @"
            @(Add-HPEiLOSNMPAlertDestination $c -AlertDestination 192.0.2.40
              Remove-HPEiLOSNMPAlertDestination $c -ID 1
              Add-HPEiLOSNMPv3User $c -SecurityName x -AuthenticationProtocol MD5 -AuthenticationPassphrase passphrase1 -PrivacyProtocol DES -PrivacyPassphrase passphrase2
              Remove-HPEiLOSNMPv3User $c -ID 1) | ForEach-Object { 'cmdlet=' + $_.StatusInfo.Message }
            Set-HPEiLOSNMPAlertSetting $c -PeriodicHSATrapConfiguration Daily | ForEach-Object { 'parameter=' + $_.StatusInfo.Message + ' ' + $_.StatusInfo.AffectedAttribute }" + "\n" + $"{Destinations}\n{Users}");
        // The four list cmdlets each return a refusal object, counted as four;
        // PeriodicHSATrapConfiguration is refused as a parameter named in AffectedAttribute, and
        // the lists printed afterwards show nothing changed.
        Assert.Equal(4, output.Split("cmdlet=Support for this feature is not available in this version of this cmdlet\n").Length - 1);
        Assert.Contains("parameter=Parameter is not supported in current version. PeriodicHSATrapConfiguration\n", output);
        Assert.Contains("dest=1,192.0.2.10,trap1\n", output);
        Assert.Contains("user=1,monitor,SHA,AES\n", output);
    }

    [Fact]
    public void RedfishEntryOfAnUnknownIDIsNotFound()
    {
        using var server = StandIn(5);
        // ID 7 does not exist, so both cmdlets return ERROR with 'ID is not found.' in the result
        // object rather than writing an [error] line.
        string output = Run(server, @"
            Set-HPEiLOSNMPAlertDestination $c -ID 7 -AlertDestination 192.0.2.9 | ForEach-Object { 'set=' + $_.Status + ' ' + $_.StatusInfo.Message }
            Remove-HPEiLOSNMPv3User $c -ID 7 | ForEach-Object { 'remove=' + $_.Status + ' ' + $_.StatusInfo.Message }");
        Assert.Contains("set=ERROR ID is not found.\n", output);
        Assert.Contains("remove=ERROR ID is not found.\n", output);
        Assert.DoesNotContain("[error]", output);
    }
}
