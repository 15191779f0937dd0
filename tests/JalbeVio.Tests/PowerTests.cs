/*
 * Runs power cmdlets in a PowerShell process against a server from ConnectionTests.StandIn and
 * asserts on the text the script prints. Most tests go through GetSetGet, which prints one line
 * from a Get cmdlet, runs a Set cmdlet on the same server and prints the line again, so each
 * expected string is the before line followed directly by the after line. Other tests read the
 * server's /standin/asked endpoint to see which requests reached it, or count the messages a
 * generation returns for values, parameters and features it refuses. A using declaration disposes
 * each server when its test returns.
 */
namespace JalbeVio.Tests;

/// <summary>
/// Server power, power cap and regulator, restore, brownout, jitter, battery backup, computer lock, critical temperature
/// action and UID against stand-in controllers: generation 4 speaks RIBCL, generation 5 Redfish.
/// </summary>
public class PowerTests
{
    /// <summary>
    /// Every test here goes through this helper with firmware "2.55", so only the generation varies
    /// between servers.
    /// </summary>
    static Server StandIn(int generation) => ConnectionTests.StandIn(generation, "2.55");

    static string Run(Server server, string script)
    {
        // Prepends the assignment of the connection to $c so every script can refer to it; the
        // second element of the tuple from Host.Pwsh is discarded, so only the captured output is
        // checked.
        var (output, _) = Host.Pwsh($"$c = {ConnectionTests.Connect(server.Port)}\n{script}");
        // Line endings are normalised to \n so that expected strings such as
        // "power=ON\npower=OFF\n" match whatever line ending the process wrote.
        return output.ReplaceLineEndings("\n");
    }

    /// <summary>
    /// Prints 'asked=' followed by the requests the server recorded; several entries are joined
    /// with spaces by PowerShell string concatenation, as in 'asked=RESET_SERVER PRESS_PWR_BTN
    /// ...', and a bare 'asked=' means nothing was sent.
    /// </summary>
    static string Asked(Server server) => $"'asked=' + (Invoke-RestMethod -SkipCertificateCheck https://127.0.0.1:{server.Port}/standin/asked)";

    /// <summary>
    /// Turns each result object into 'status=&lt;Status&gt;,&lt;message&gt;', for cmdlets that
    /// report a refusal in their result object instead of throwing.
    /// </summary>
    static string Messages => "ForEach-Object { 'status=' + $_.Status + ',' + $_.StatusInfo.Message }";

    /// <summary>Runs Get, the Set, and Get again; the Get script writes one line.</summary>
    static string GetSetGet(int generation, string get, string set)
    {
        using var server = StandIn(generation);
        // The Get command is wrapped in the script block $show so the same text runs before and
        // after the Set; the doubled braces are C# interpolation escapes for literal { and }.
        return Run(server, $"$show = {{ {get} }}\n& $show\n{set}\n& $show");
    }

    /// <summary>
    /// Generation 4 reports power in upper case (ON/OFF) and generation 5 in mixed case (On/Off);
    /// concatenating before and after makes the two lines have to appear consecutively.
    /// </summary>
    [Theory]
    [InlineData(4, "power=ON\n", "power=OFF\n")]
    [InlineData(5, "power=On\n", "power=Off\n")]
    public void SetServerPowerChangesWhatGetShows(int generation, string before, string after)
    {
        string output = GetSetGet(generation, "Get-HPEiLOServerPower $c | ForEach-Object { 'power=' + $_.Power }", "Set-HPEiLOServerPower $c -Power Off");
        Assert.Contains(before + after, output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData(4, "uid=OFF\n", "uid=ON\n")]
    [InlineData(5, "uid=Off\n", "uid=Lit\n")]
    public void SetUIDStatusChangesWhatGetShows(int generation, string before, string after)
    {
        string output = GetSetGet(generation, "Get-HPEiLOUIDStatus $c | ForEach-Object { 'uid=' + $_.IndicatorLED }", "Set-HPEiLOUIDStatus $c -IndicatorLED Lit");
        Assert.Contains(before + after, output);
        Assert.DoesNotContain("[error]", output);
    }

    /// <summary>
    /// Only generation 5 is given -LimitException; its CorrectionInMs reads 1000 both times, while
    /// generation 4 prints nothing after the comma, and the cap moves from 0 to 300 on both.
    /// </summary>
    [Theory]
    [InlineData(4, "", "cap=0,\ncap=300,\n")]
    [InlineData(5, "-LimitException HardPowerOff", "cap=0,1000\ncap=300,1000\n")]
    public void SetPowerCapSettingChangesWhatGetShows(int generation, string exception, string expected)
    {
        string output = GetSetGet(generation, "Get-HPEiLOPowerCapSetting $c | ForEach-Object { 'cap=' + $_.PowerCap + ',' + $_.CorrectionInMs }", $"Set-HPEiLOPowerCapSetting $c -PowerCap 300 {exception}");
        Assert.Contains(expected, output);
        Assert.DoesNotContain("[error]", output);
    }

    /// <summary>
    /// Generation 4 reports the mode as a number, 3 before and 4 after setting Max, while
    /// generation 5 reports the names Dynamic and Max.
    /// </summary>
    [Theory]
    [InlineData(4, "mode=3\nmode=4\n")]
    [InlineData(5, "mode=Dynamic\nmode=Max\n")]
    public void SetPowerRegulatorSettingChangesWhatGetShows(int generation, string expected)
    {
        string output = GetSetGet(generation, "Get-HPEiLOPowerRegulatorSetting $c | ForEach-Object { 'mode=' + $_.Mode }", "Set-HPEiLOPowerRegulatorSetting $c -Mode Max");
        Assert.Contains(expected, output);
        Assert.DoesNotContain("[error]", output);
    }

    /// <summary>
    /// The generations start from different values, so each row sets its own combination:
    /// generation 4 goes from ON with an empty delay to ON,45, generation 5 from On,Minimum to
    /// Off,30Sec.
    /// </summary>
    [Theory]
    [InlineData(4, "-AutoPower On -PowerOnDelay 45Sec", "auto=ON,\nauto=ON,45\n")]
    [InlineData(5, "-AutoPower Off -PowerOnDelay 30Sec", "auto=On,Minimum\nauto=Off,30Sec\n")]
    public void SetServerPowerRestoreSettingChangesWhatGetShows(int generation, string set, string expected)
    {
        string output = GetSetGet(generation, "Get-HPEiLOServerPowerRestoreSetting $c | ForEach-Object { 'auto=' + $_.AutoPower + ',' + $_.PowerOnDelay }", "Set-HPEiLOServerPowerRestoreSetting $c " + set);
        Assert.Contains(expected, output);
        Assert.DoesNotContain("[error]", output);
    }

    /// <summary>
    /// Only generation 4 runs this Set and Get; FeaturesTheGenerationLacksAreNotSupported expects
    /// generation 5 to refuse both cmdlets.
    /// </summary>
    [Fact]
    public void SetCriticalTemperatureActionChangesWhatGetShows()
    {
        string output = GetSetGet(4, "Get-HPEiLOCriticalTemperatureAction $c | ForEach-Object { 'reboot=' + $_.RebootAfterShutdown }", "Set-HPEiLOCriticalTemperatureAction $c -RebootAfterShutdown Yes");
        Assert.Contains("reboot=No\nreboot=Yes\n", output);
        Assert.DoesNotContain("[error]", output);
    }

    /// <summary>
    /// Brownout, jitter, battery backup and computer lock run only on generation 5 here; their
    /// refusal on generation 4 is counted in FeaturesTheGenerationLacksAreNotSupported.
    /// </summary>
    [Fact]
    public void SetBrownoutChangesWhatGetShows()
    {
        string output = GetSetGet(5, "Get-HPEiLOBrownout $c | ForEach-Object { 'brownout=' + $_.BrownoutEnabled }", "Set-HPEiLOBrownout $c -BrownoutEnabled No");
        Assert.Contains("brownout=Yes\nbrownout=No\n", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SetProcessorJitterControlChangesWhatGetShows()
    {
        string output = GetSetGet(5, "Get-HPEiLOProcessorJitterControl $c | ForEach-Object { 'jitter=' + $_.Mode + ',' + $_.FrequencyLimitMHz }", "Set-HPEiLOProcessorJitterControl $c -Mode Manual -FrequencyLimitMHz 2400");
        Assert.Contains("jitter=Disabled,0\njitter=Manual,2400\n", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SetBatteryBackUpUnitChangesWhatGetShowsBesideItsUnits()
    {
        // The units are joined as bay:charge:health separated by ';', so the assertion shows they
        // stay 1:98:OK;2:45:Warning while only BbuPowerSupplyAction moves from DoNothing to
        // HostShutdown.
        string output = GetSetGet(5, "Get-HPEiLOBatteryBackUpUnit $c | ForEach-Object { 'bbu=' + $_.BbuPowerSupplyAction + ',' + (($_.BatteryBackUpUnit | ForEach-Object { '' + $_.BayNumber + ':' + $_.PercentCharge + ':' + $_.BBUStatus.Health }) -join ';') }", "Set-HPEiLOBatteryBackUpUnit $c -BbuPowerSupplyAction HostShutdown");
        Assert.Contains("bbu=DoNothing,1:98:OK;2:45:Warning\nbbu=HostShutdown,1:98:OK;2:45:Warning\n", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SetComputerLockConfigurationChangesWhatGetShows()
    {
        // The unary comma in @(,@(...)) makes KeySequence receive one array holding the three keys
        // rather than three separate values; the initial '++++' is five empty entries joined with
        // '+'.
        string output = GetSetGet(5, "Get-HPEiLOComputerLockConfiguration $c | ForEach-Object { 'lock=' + $_.LockType + ',' + ($_.KeySequence -join '+') }", "Set-HPEiLOComputerLockConfiguration $c -LockType Custom -KeySequence @(,@('L_GUI','L_CTRL','x'))");
        Assert.Contains("lock=Disabled,++++\nlock=Custom,L_GUI+L_CTRL+x\n", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData(4, "asked=RESET_SERVER PRESS_PWR_BTN HOLD_PWR_BTN COLD_BOOT_SERVER\n")]
    [InlineData(5, "asked=/redfish/v1/Systems/1/Actions/ComputerSystem.Reset/ /redfish/v1/Systems/1/Actions/Oem/Draroro/DraroroComputerSystemExt.PowerButton/ /redfish/v1/Systems/1/Actions/Oem/Draroro/DraroroComputerSystemExt.PowerButton/ /redfish/v1/Systems/1/Actions/Oem/Draroro/DraroroComputerSystemExt.SystemReset/\n")]
    public void ServerPowerValuesPickTheirOwnCommand(int generation, string expected)
    {
        using var server = StandIn(generation);
        // The four Power values go to one server in order, and the asked list records one request
        // for each in the same order; on generation 5 MomentaryPress and PressAndHold both reach
        // the PowerButton action path.
        string output = Run(server, "'Reset', 'MomentaryPress', 'PressAndHold', 'ColdBoot' | ForEach-Object { Set-HPEiLOServerPower $c -Power $_ }\n" + Asked(server));
        Assert.Contains(expected, output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void RIBCLJoinsTheKeySequenceAndSendsRestoreAndDelayAsTwoValues()
    {
        using var server = StandIn(4);
        // -OutputType RawRequest makes the cmdlets print their RIBCL request, so the assertions
        // inspect the XML: the key sequence becomes one comma-separated COMPUTER_LOCK_KEY value
        // and the restore setting becomes two SERVER_AUTO_PWR elements, Yes then the delay 30.
        string output = Run(server, @"
            Set-HPEiLOComputerLockConfiguration $c -LockType Custom -KeySequence @(,@('L_GUI','L_CTRL','x')) -OutputType RawRequest
            Set-HPEiLOServerPowerRestoreSetting $c -AutoPower On -PowerOnDelay 30Sec -OutputType RawRequest");
        Assert.Contains("<COMPUTER_LOCK value=\"custom\" />", output);
        Assert.Contains("<COMPUTER_LOCK_KEY value=\"L_GUI,L_CTRL,x\" />", output);
        Assert.Contains("<SERVER_AUTO_PWR VALUE=\"Yes\" />\n      <SERVER_AUTO_PWR VALUE=\"30\" />", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void RIBCLRefusesADelayWithAutoPowerOff()
    {
        using var server = StandIn(4);
        // AutoPower Off combined with a delay is refused before any request is made, which the
        // bare 'asked=' line proves.
        string output = Run(server, $"Set-HPEiLOServerPowerRestoreSetting $c -AutoPower Off -PowerOnDelay 30Sec | {Messages}\n{Asked(server)}");
        Assert.Contains("status=ERROR,Some of the passed parameters are not allowed when value 'Off' is passed to 'AutoPower'.", output);
        Assert.Contains("asked=\n", output);
    }

    [Theory]
    [InlineData(4, "Get-HPEiLOBatteryBackUpUnit $c; Get-HPEiLOBrownout $c; Get-HPEiLOComputerLockConfiguration $c; Get-HPEiLOProcessorJitterControl $c; Set-HPEiLOBrownout $c -BrownoutEnabled No", 5)]
    [InlineData(5, "Get-HPEiLOCriticalTemperatureAction $c; Set-HPEiLOCriticalTemperatureAction $c -RebootAfterShutdown Yes", 2)]
    public void FeaturesTheGenerationLacksAreNotSupported(int generation, string script, int count)
    {
        using var server = StandIn(generation);
        // All commands run in one script block so every result object passes through Messages.
        string output = Run(server, $"& {{ {script} }} | {Messages}");
        // Splitting on the full refusal line and subtracting one counts its occurrences: the five
        // generation 4 commands give six pieces and a count of 5.
        Assert.Equal(count, output.Split("status=ERROR,Support for this feature is not available in this version of this cmdlet\n").Length - 1);
    }

    [Fact]
    public void RIBCLLacksSomePowerValuesAndTheLimitException()
    {
        using var server = StandIn(4);
        // On generation 4 NMI is refused as a value and -LimitException as a parameter, and
        // neither call reaches the server.
        string output = Run(server, $"Set-HPEiLOServerPower $c -Power NMI | {Messages}\nSet-HPEiLOPowerCapSetting $c -PowerCap 300 -LimitException NoAction | {Messages}\n{Asked(server)}");
        Assert.Contains("status=ERROR,Value is not supported for parameter. Change the value to available value and retry.\n", output);
        Assert.Contains("status=ERROR,Parameter is not supported in current version.\n", output);
        Assert.Contains("asked=\n", output);
    }

    [Fact]
    public void ValuesOutsideTheirSetsAreRefused()
    {
        using var server = StandIn(5);
        // These values fail PowerShell parameter validation, so the cmdlets throw and the catch
        // blocks print the message: six keys exceed the five-element limit and Bogus is outside
        // the LimitException set.
        string output = Run(server, @"
            try { Set-HPEiLOComputerLockConfiguration $c -LockType Custom -KeySequence @(,@('a','b','c','d','e','f')) } catch { 'refused=' + $_ }
            try { Set-HPEiLOPowerCapSetting $c -PowerCap 300 -LimitException Bogus } catch { 'refused=' + $_ }
            " + Asked(server));
        Assert.Contains("refused=Cannot validate argument on parameter 'KeySequence'. An array must have at most 5 elements.\n", output);
        Assert.Contains("refused=Cannot validate argument on parameter 'LimitException'.", output);
        Assert.Contains("asked=\n", output);
    }
}
