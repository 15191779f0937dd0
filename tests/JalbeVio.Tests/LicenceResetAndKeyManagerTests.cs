/*
 * Each test builds one PowerShell script, runs it through Run on two controllers and then checks
 * the text it printed. Most scripts end with Asked $p4 and Asked $p5, whose printed lists let the
 * test check which commands or action paths each controller received. A RIBCL list is written like
 * ["RESET_RIB", "FACTORY_DEFAULTS"], and a Redfish list holds action URLs. The closing
 * DoesNotContain("[error]") works because Host.Pwsh prints every $Error entry after the script
 * with an "[error] " prefix. That check therefore fails on any error the script records, even one
 * that did not stop it.
 */
namespace JalbeVio.Tests;

/// <summary>
/// Licence, reset, factory defaults, MCTP, REST API state, AHS and key manager against a RIBCL ($c4) and a Redfish
/// ($c5) stand-in; $asked4 / $asked5 read what each stand-in was asked to write.
/// </summary>
public class LicenceResetAndKeyManagerTests
{
    /// <summary>
    /// All tests use firmware "2.50". The scripts use $c4, $c5, $p4 and $p5 without ever assigning
    /// them, so they depend on OnBoth to define them.
    /// </summary>
    static string Run(string script) => ConnectionTests.OnBoth(script, "2.50");

    /// <summary>
    /// Appended after a pipe, this turns each result object into one "status=&lt;Status&gt;:
    /// &lt;message&gt;" line. Tests can then count lines that start with "status=" to learn how
    /// many results came back and which controller answered.
    /// </summary>
    const string Status = "ForEach-Object { 'status=' + $_.Status + ': ' + $_.StatusInfo.Message }";

    [Fact]
    public void SetAHSStatusChangesWhatGetAHSStatusShows()
    {
        string output = Run(@"
            Get-HPEiLOAHSStatus $c4, $c5 | ForEach-Object { 'before=' + $_.AHSEnabled + ',' + $_.AHSHardwareEnabled + ',' + $_.AHSTemporaryHoldEnabled }
            Set-HPEiLOAHSStatus $c4, $c5 -AHSEnabled No
            Get-HPEiLOAHSStatus $c4, $c5 | ForEach-Object { 'after=' + $_.AHSEnabled }");
        // The two controllers spell the same switch differently: one uses Enabled/Disabled and the
        // other Yes/No. Each spelling is asserted on its own, and none of these checks depends on
        // output order.
        Assert.Contains("before=Enabled,Enabled,No", output);
        Assert.Contains("before=Yes,Yes,No", output);
        Assert.Contains("after=Disabled", output);
        Assert.Contains("after=No", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void ClearAHSDataAsksForTheClearAndMovesTheFileStart()
    {
        string output = Run(@"
            Clear-HPEiLOAHSData $c4, $c5 -Confirm:$false
            Get-HPEiLOAHSStatus $c5 | ForEach-Object { 'start=' + $_.AHSFileStart }
            Asked $p4; Asked $p5");
        Assert.Contains("start=2026-12-13T00:00:00Z", output);
        // The brackets make this substring match only a list whose one entry is AHS_CLEAR_DATA. So
        // the clear was the only write the RIBCL controller saw, and the status read added none.
        Assert.Contains("[\"AHS_CLEAR_DATA\"]", output);
        Assert.Contains("ActiveHealthSystem/Actions/DraroroiLOActiveHealthSystem.ClearLog/", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SetLicenseIsRefusedAndGetLicenseShowsTheStoredLicenceMasked()
    {
        // The Set result is piped into Status, so each controller's refusal is printed as a status
        // line before the licence is read back.
        string output = Run(@"
            Set-HPEiLOLicense $c4, $c5 -Key AAAAA-BBBBB-CCCCC-DDDDD-EEEEE | " + Status + @"
            Get-HPEiLOLicense $c4, $c5 | ForEach-Object { 'licence=' + $_.License + ',' + $_.LicenseKey + ',' + $_.LicenseClass }
            Asked $p4");
        Assert.Contains("status=ERROR: License key error.", output);
        Assert.Contains("status=ERROR: InvalidLicenseKey", output);
        // Lines are split on '\n' and trimmed, which also drops a trailing '\r'. Exactly two
        // identical lines means both controllers kept the stored licence and masked its key the
        // same way despite the refused Set.
        Assert.Equal(2, output.Split('\n').Count(line => line.Trim() == "licence=iLO Advanced,XXXXX-XXXXX-XXXXX-XXXXX-NOKEY,FQL"));
        Assert.Contains("[\"LICENSE\"]", output);
    }

    [Fact]
    public void KeyManagerTestAnswersFromTheStoredSettingsThatSetChanges()
    {
        string output = Run(@"
            Test-HPEiLOESKMConnection $c4, $c5 | " + Status + @"
            Set-HPEiLOESKMSetting $c4, $c5 -ESKMUsername km -ESKMPassword kp -ESKMGroupName grp -ESKMCertName ca -EnableRedundancy Yes -ESKMPrimaryServerAddress 192.0.2.50 -ESKMPrimaryServerPort 9001 -ESKMSecondaryServerAddress 192.0.2.51 -ESKMSecondaryServerPort 9002
            Get-HPEiLOESKMSetting $c4, $c5 | ForEach-Object { 'eskm=' + $_.AccountName + ',' + $_.AccountGroup + ',' + $_.EnableRedundancy + ',' + $_.ESKMLocalCACertificateName + ',' + $_.PrimaryKeyServerAddress + ':' + $_.PrimaryKeyServerPort + ',' + $_.SecondaryKeyServerAddress + ':' + $_.SecondaryKeyServerPort }
            Test-HPEiLOESKMConnection $c4, $c5 | " + Status);
        Assert.Contains("status=ERROR: No key manager server is configured.", output);
        // Before Set, both controllers fail the test, each with its own message: the RIBCL one
        // gives a sentence and the Redfish one gives a code.
        Assert.Contains("status=ERROR: ErrorIntializingESKM", output);
        // The reported account is the controller's own name, not the km passed as -ESKMUsername.
        // Redundancy is written as Y here but as Yes on the other controller.
        Assert.Contains("eskm=standin-ilo4,grp,Y,ca,192.0.2.50:9001,192.0.2.51:9002", output);
        Assert.Contains("eskm=standin-ilo5,grp,Yes,ca,192.0.2.50:9001,192.0.2.51:9002", output);
        Assert.Contains("status=OK: PrimarySecondaryESKMServersAccessible", output);
        // Two failures come before Set and one OK comes after it. So the second Test call produces
        // a status line for only one of the two controllers.
        Assert.Equal(3, output.Split('\n').Count(line => line.StartsWith("status=")));
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SetESKMSettingTakesTheLoginFromACredential()
    {
        // -OutputType RawRequest makes the cmdlet print the request it built, so the XML can be
        // checked. The login and password must come from the PSCredential, and no secondary-server
        // element appears because no secondary address was given.
        string output = Run(@"
            $cred = New-Object PSCredential('kmuser', (ConvertTo-SecureString 'kmpass' -AsPlainText -Force))
            Set-HPEiLOESKMSetting $c4 -ESKMCredential $cred -ESKMGroupName grp -ESKMCertName ca -ESKMPrimaryServerAddress 192.0.2.50 -ESKMPrimaryServerPort 9001 -OutputType RawRequest");
        Assert.Contains("<ESKM_USER_LOGIN VALUE=\"kmuser\" />", output);
        Assert.Contains("<ESKM_PASSWORD VALUE=\"kmpass\" />", output);
        Assert.DoesNotContain("ESKM_SECONDARY_SERVER_ADDRESS", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void ClearESKMLogEmptiesTheKeyManagerLog()
    {
        // Measure-Object counts 0 for an empty or missing log, so after=0 holds in either case,
        // while before=2 proves the log started with two entries.
        string output = Run(@"
            Get-HPEiLOESKMSetting $c5 | ForEach-Object { 'before=' + ($_.ESKMEventLog | Measure-Object).Count }
            Clear-HPEiLOESKMLog $c4, $c5 -Confirm:$false
            Get-HPEiLOESKMSetting $c5 | ForEach-Object { 'after=' + ($_.ESKMEventLog | Measure-Object).Count }
            Asked $p4");
        Assert.Contains("before=2", output);
        Assert.Contains("after=0", output);
        Assert.Contains("[\"CLEAR_ESKM_LOG\"]", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void ClearRestAPIStateChangesWhatGetRestAPIStateShows()
    {
        string output = Run(@"
            Get-HPEiLORestAPIState $c5 | ForEach-Object { 'before=' + $_.ClearRestAPIStatus }
            Clear-HPEiLORestAPIState $c5 -Confirm:$false
            Get-HPEiLORestAPIState $c5 | ForEach-Object { 'after=' + $_.ClearRestAPIStatus }");
        Assert.Contains("before=DataPresent", output);
        Assert.Contains("after=DataNotPresent", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void FunctionalityMCTPAndRestAPIStateAreAskedOnRedfishAndNotSupportedOnRIBCL()
    {
        // Every RIBCL call here is refused. That is Disable-Functionality, Disable-MCTP,
        // Enable-MCTP, Get-RestAPIState and Clear-RestAPIState on $c4, five refusals in all, which
        // is the count asserted below.
        string output = Run(@"
            Disable-HPEiLOFunctionality $c4, $c5 -Confirm:$false | " + Status + @"
            Get-HPEiLOAccessSetting $c5 | ForEach-Object { 'functionality=' + $_.iLOFunctionalityEnabled }
            Disable-HPEiLOMCTP $c4, $c5 -Confirm:$false | " + Status + @"
            Enable-HPEiLOMCTP $c4, $c5 -Confirm:$false | " + Status + @"
            Get-HPEiLORestAPIState $c4 | " + Status + @"
            Clear-HPEiLORestAPIState $c4 -Confirm:$false | " + Status + @"
            Asked $p4; Asked $p5");
        Assert.Equal(5, output.Split('\n').Count(line => line.StartsWith("status=ERROR: Support for this feature is not available")));
        // The refusals happen before anything is sent, so the RIBCL controller's list stays empty.
        Assert.Contains("[]", output);
        Assert.Contains("DraroroiLO.DisableiLOFunctionality/", output);
        Assert.Contains("functionality=No", output);
        // This single substring requires the disable and enable MCTP actions to sit next to each
        // other, in that order, in the Redfish controller's list.
        Assert.Contains("DraroroComputerSystemExt.DisableMCTPOnServer/\", \"/redfish/v1/Systems/1/Actions/Oem/Draroro/DraroroComputerSystemExt.EnableMCTPOnServer/", output);
    }

    [Fact]
    public void ResetAndFactoryDefaultWarnWithoutWaitingAndReturnNothingOnceTheControllerIsBack()
    {
        // The factory default is sent over new connections $w4 and $w5, opened with
        // -iLOResetWaitTimeout 5 after a three-second pause. Firmware is then read back over the
        // original $c4 and $c5 after another pause.
        string output = Run(@"
            Reset-HPEiLO $c4, $c5 -Device iLO -Confirm:$false | " + Status + @"
            Start-Sleep 3
            $w4 = Connect-HPEiLO -IP 127.0.0.1:$p4 -Username admin -Password pw -DisableCertificateAuthentication -iLOResetWaitTimeout 5
            $w5 = Connect-HPEiLO -IP 127.0.0.1:$p5 -Username admin -Password pw -DisableCertificateAuthentication -iLOResetWaitTimeout 5
            Set-HPEiLOFactoryDefault $w4, $w5 -Confirm:$false | " + Status + @"
            Start-Sleep 3
            Get-HPEiLOFirmwareVersion $c4, $c5 | ForEach-Object { 'back=' + $_.FirmwareVersion }
            Asked $p4; Asked $p5");
        Assert.Contains("status=WARNING: Integrated Lights-Out will reset at the end of the script.", output);
        Assert.Contains("status=WARNING: ResetInProgress", output);
        // Only the two reset warnings count, so the factory default call printed no status line on
        // either controller.
        Assert.Equal(2, output.Split('\n').Count(line => line.StartsWith("status=")));
        Assert.Equal(2, output.Split('\n').Count(line => line.StartsWith("back=")));
        // The order is asserted: the controller reset must come before the factory default in the
        // RIBCL list.
        Assert.Contains("[\"RESET_RIB\", \"FACTORY_DEFAULTS\"]", output);
        Assert.Contains("Manager.Reset/\", \"/redfish/v1/Managers/1/Actions/Oem/Draroro/DraroroiLO.ResetToFactoryDefaults/", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void ResetOfBothResetsTheServerAndTheController()
    {
        // -Device Server prints no status line. -Device Both prints the reset warning, which gives
        // two lines in all.
        string output = Run(@"
            Reset-HPEiLO $c4, $c5 -Device Server -Confirm:$false | " + Status + @"
            Reset-HPEiLO $c4, $c5 -Device Both -Confirm:$false | " + Status + @"
            Start-Sleep 3
            Asked $p4; Asked $p5");
        Assert.Contains("status=WARNING: Integrated Lights-Out will reset at the end of the script.", output);
        Assert.Contains("status=WARNING: ResetInProgress", output);
        Assert.Equal(2, output.Split('\n').Count(line => line.StartsWith("status=")));
        // Server sends RESET_SERVER and Both sends RESET_SERVER followed by RESET_RIB, so the
        // RIBCL list holds three entries in that order.
        Assert.Contains("[\"RESET_SERVER\", \"RESET_SERVER\", \"RESET_RIB\"]", output);
        // Split length minus one counts occurrences. Two system resets are expected, one from
        // Server and one from Both.
        Assert.Equal(2, output.Split("/redfish/v1/Systems/1/Actions/ComputerSystem.Reset/").Length - 1);
        Assert.Contains("/redfish/v1/Managers/1/Actions/Manager.Reset/", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void ValuesOutsideTheirSetsAndQuotesAreRefusedBeforeAnythingIsSent()
    {
        // The first three calls are caught so that later lines still run. The doubled quotes in
        // this verbatim string reach PowerShell as "a'b`"c", which is the group name a'b"c,
        // containing both a single and a double quote.
        string output = Run(@"
            try { Set-HPEiLOAHSStatus $c4 -AHSEnabled Maybe } catch { '[error] ' + $_ }
            try { Reset-HPEiLO $c4 -Device Rack -Confirm:$false } catch { '[error] ' + $_ }
            try { Set-HPEiLOESKMSetting $c5 -ESKMUsername u -ESKMPassword p -ESKMGroupName g -ESKMCertName c -ESKMPrimaryServerAddress a -ESKMPrimaryServerPort 70000 } catch { '[error] ' + $_ }
            Set-HPEiLOESKMSetting $c4 -ESKMUsername u -ESKMPassword p -ESKMGroupName ""a'b`""c"" -ESKMCertName c -ESKMPrimaryServerAddress a -ESKMPrimaryServerPort 9001
            Asked $p4; Asked $p5");
        // ValidateSet and range messages come from PowerShell's parameter binding, before the
        // cmdlet runs.
        Assert.Contains("does not belong to the set \"Yes,No\"", output);
        Assert.Contains("does not belong to the set \"iLO,Server,Both\"", output);
        Assert.Contains("The 70000 argument is greater than the maximum allowed range of 65535", output);
        Assert.Contains("The parameter value is invalid.", output);
        // Two lines that are exactly "[]" mean neither controller received any write. That covers
        // the quoted group name too, which was refused after binding succeeded.
        Assert.Equal(2, output.Split('\n').Count(line => line.Trim() == "[]"));
    }
}
