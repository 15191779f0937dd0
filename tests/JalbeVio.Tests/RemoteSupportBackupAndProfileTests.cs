/*
 * Runs remote support, profile and backup cmdlets in PowerShell against a server from
 * ConnectionTests.StandIn and checks the printed text. Run defines $c as the connection and $asked
 * as a script block returning the server's recorded requests joined with commas, so a script can
 * call & $asked at the point it wants to inspect them. The tests compare what Get shows across
 * Set, Register and Unregister, check which commands reach the server, and check the messages for
 * incomplete parameter groups, bad backup input and features a generation lacks.
 */
namespace JalbeVio.Tests;

/// <summary>
/// Remote support settings, backup and restore, and deployment profiles against stand-in controllers:
/// generation 4 speaks RIBCL, generation 5 Redfish.
/// </summary>
public class RemoteSupportBackupAndProfileTests
{
    /// <summary>
    /// All tests use firmware "2.55", so only the generation varies.
    /// </summary>
    static Server StandIn(int generation) => ConnectionTests.StandIn(generation, "2.55");

    static string Run(Server server, string script)
    {
        // $asked is a script block rather than a value, so each & $asked fetches the list at that
        // moment, after the commands before it have run.
        var (output, _) = Host.Pwsh($"$c = {ConnectionTests.Connect(server.Port)}\n" +
            $"$asked = {{ (Invoke-RestMethod -SkipCertificateCheck https://127.0.0.1:{server.Port}/standin/asked) -join ',' }}\n{script}");
        return output.ReplaceLineEndings("\n");
    }

    [Theory]
    [InlineData(4, "ers=1,0,,0\n", "ers=0,1,proxy.example.net,3128,u@example.net\n", "ers=0,0,")]
    [InlineData(5, "ers=DirectConnect,No,,0\n", "ers=DirectConnect,Yes,proxy.example.net,3128,u@example.net\n", "ers=DirectConnect,No,")]
    public void RegisterSetAndUnregisterChangeWhatGetShows(int generation, string before, string registered, string unregistered)
    {
        using var server = StandIn(generation);
        // Set first stores the web proxy username pu, then Register changes the proxy server and
        // port; the second Get prints WebProxyUsername last so the registered line shows whether
        // pu survived Register.
        string output = Run(server, @"
            $show = { Get-HPEiLORemoteSupportSetting $c | ForEach-Object { 'ers=' + $_.InterfaceType + ',' + $_.RemoteSupportEnabled + ',' + $_.WebProxyServer + ',' + $_.WebProxyPort } }
            & $show
            Set-HPEiLORemoteSupportSetting $c -WebProxyServer proxy.example.net -WebProxyPort 8080 -WebProxyUsername pu -WebProxyPassword pp
            Register-HPEiLORemoteSupportSetting $c -InterfaceType DirectConnect -DRAROROPassportUserID u@example.net -DRAROROPassportPassword x -WebProxyServer proxy.example.net -WebProxyPort 3128
            Get-HPEiLORemoteSupportSetting $c | ForEach-Object { 'ers=' + $_.InterfaceType + ',' + $_.RemoteSupportEnabled + ',' + $_.WebProxyServer + ',' + $_.WebProxyPort + ',' + $_.DRAROROPassportUserID + ',' + $_.WebProxyUsername }
            Unregister-HPEiLORemoteSupportSetting $c -Confirm:$false
            & $show");
        // Generation 4 prints the interface type and enabled state as numbers, generation 5 as
        // names.
        Assert.Contains(before, output);
        // TrimEnd drops the row's newline so ',pu' can be appended before the line end, requiring
        // the username set before Register to still be there.
        Assert.Contains(registered.TrimEnd('\n') + ",pu\n", output);
        // Only the start of the unregistered line is compared, so the proxy values printed after
        // it are not checked.
        Assert.Contains(unregistered, output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData(4, "TRIGGER_TEST_EVENT,TRIGGER_L2_COLLECTION,TRIGGER_BB_DATA")]
    [InlineData(5, "DraroroRemoteSupport.SendTestEvent/,/redfish/v1/Managers/1/RemoteSupportService/Actions/DraroroRemoteSupport.DataCollection/,/redfish/v1/Managers/1/RemoteSupportService/Actions/DraroroRemoteSupport.SendAHS/")]
    public void SendCmdletsReachTheControllerOnly(int generation, string asked)
    {
        using var server = StandIn(generation);
        // These cmdlets change nothing Get shows, so only the asked list is compared; the
        // generation 5 string begins partway into the first path because Assert.Contains matches
        // any substring of the comma-joined list.
        string output = Run(server, @"
            Send-HPEiLORemoteSupportTestEvent $c -MessageID m1
            Send-HPEiLORemoteSupportDataCollectionInfo $c -MessageID m2
            Send-HPEiLORemoteSupportAHSSubmission $c -MessageID m3 -Days 7
            & $asked");
        Assert.Contains(asked, output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void RegisterTakesTheInterfaceTypeInAnyLetterCase()
    {
        using var server = StandIn(5);
        // The lower-case 'directconnect' must still register; the passport is passed as a
        // PSCredential instead of a separate user ID and password, and Get returns its user ID.
        string output = Run(server, @"
            $passport = New-Object PSCredential('u@example.net', (ConvertTo-SecureString 'x' -AsPlainText -Force))
            Register-HPEiLORemoteSupportSetting $c -InterfaceType directconnect -DRAROROPassportCredential $passport -WebProxyServer proxy.example.net -WebProxyPort 3128
            Get-HPEiLORemoteSupportSetting $c | ForEach-Object { 'ers=' + $_.RemoteSupportEnabled + ',' + $_.DRAROROPassportUserID }");
        Assert.Contains("ers=Yes,u@example.net", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void RegisterRefusesAnIncompleteParameterGroup()
    {
        using var server = StandIn(4);
        // The two incomplete calls each report the parameters their interface type needs and send
        // nothing; only the complete CentralConnect call reaches the server and its values show in
        // Get.
        string output = Run(server, @"
            Register-HPEiLORemoteSupportSetting $c -InterfaceType CentralConnect -DestinationURL irs.example.net
            Register-HPEiLORemoteSupportSetting $c -InterfaceType DirectConnect -WebProxyServer proxy.example.net -WebProxyPort 3128
            Register-HPEiLORemoteSupportSetting $c -InterfaceType CentralConnect -DestinationURL irs.example.net -DestinationPort 7906
            Get-HPEiLORemoteSupportSetting $c | ForEach-Object { 'ers=' + $_.InterfaceType + ',' + $_.RemoteSupportEnabled + ',' + $_.DestinationURL + ',' + $_.DestinationPort }
            & $asked");
        Assert.Contains("Parameter 'DestinationURL, DestinationPort' is required.", output);
        Assert.Contains("Parameter 'DRAROROPassportUserID, DRAROROPassportPassword, WebProxyServer, WebProxyPort' is required.", output);
        Assert.Contains("ers=1,1,irs.example.net,7906\n", output);
        // The surrounding newlines require SET_ERS_IRS_CONNECT to be the whole printed asked line,
        // so it is the only request recorded.
        Assert.Contains("\nSET_ERS_IRS_CONNECT\n", output);
        Assert.DoesNotContain("SET_ERS_DIRECT_CONNECT", output);
    }

    [Fact]
    public void ProfilesAreDownloadedListedAppliedAndRemoved()
    {
        using var server = StandIn(4);
        // Two profiles are added beside the existing 'base', p1 is staged and then removed;
        // removing and applying p1 again afterwards each print 'Profile description not found.',
        // counted as two occurrences.
        string output = Run(server, @"
            $list = { 'list=' + ((Get-HPEiLOProfile $c).ProfileDescriptionList.ProfileDescriptionName -join ',') }
            Invoke-HPEiLOProfileDownload $c -ProfileDescriptionName p1 -ProfileName P1 -ProfileDescription D1 -BLOBNameSpace Permanent -BLOBName b1 -URL http://192.0.2.1/p1.json -Force
            Invoke-HPEiLOProfileDownload $c -ProfileDescriptionName p2 -ProfileName P2 -ProfileDescription D2 -BLOBNameSpace Temporary -BLOBName b2 -URL http://192.0.2.1/p2.json -Force
            & $list
            $result = { Get-HPEiLOProfileApplyResult $c | ForEach-Object { $_.Result } | ForEach-Object { 'result=' + $_.File + ',' + $_.Return + ',' + $_.Message } }
            & $result
            Invoke-HPEiLOProfileApply $c -ProfileDescriptionName p1 -Action Stage
            & $result
            Remove-HPEiLOProfile $c -ProfileDescriptionName p1 -Force
            & $list
            (Remove-HPEiLOProfile $c -ProfileDescriptionName p1 -Force).StatusInfo.Message
            (Invoke-HPEiLOProfileApply $c -ProfileDescriptionName p1 -Action Stage).StatusInfo.Message");
        Assert.Contains("list=base,p1,p2\n", output);
        // Before any apply the result has an empty File and 'No profile has been applied.'; after
        // staging p1 it reads p1,0,Success.
        Assert.Contains("result=,0,No profile has been applied.\nresult=p1,0,Success\n", output);
        Assert.Contains("list=base,p2\n", output);
        Assert.Equal(2, output.Split("Profile description not found.").Length - 1);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData(5, "Get-HPEiLOProfile $c")]
    [InlineData(5, "Remove-HPEiLOProfile $c -ProfileDescriptionName p1 -Force")]
    [InlineData(4, "Backup-HPEiLOSetting $c -BackupFileLocation /tmp/jalbevio-unused.bak")]
    public void AGenerationWithoutTheFeatureSaysSo(int generation, string command)
    {
        using var server = StandIn(generation);
        // The refusal must carry the FeatureSupportability category, and because the asked list is
        // printed too, a 'PROFILE' anywhere in the output would show a refused cmdlet had sent a
        // request.
        string output = Run(server, $"({command}).StatusInfo | ForEach-Object {{ $_.Category }}\n& $asked");
        Assert.Contains("FeatureSupportability", output);
        Assert.DoesNotContain("PROFILE", output);
    }

    [Fact]
    public void RestoreUndoesASetMadeAfterTheBackupGivenTheBackupPassword()
    {
        using var server = StandIn(5);
        // A fresh temporary folder holds the backup files; it is deleted before the assertions
        // run, so a failing assertion does not leave it behind.
        string folder = Directory.CreateTempSubdirectory("jalbevio-backup").FullName;
        // The scan interval is 12 when backed up and 45 afterwards; the wrong password leaves 45,
        // and the right one restores 12 while reporting ResetInProgress as a warning.
        string output = Run(server, $@"
            $show = {{ Get-HPEiLOFirmwareVerificationScanSetting $c | ForEach-Object {{ 'days=' + $_.ScanInterval }} }}
            Set-HPEiLOFirmwareVerificationScanSetting $c -ScanInterval 12
            Backup-HPEiLOSetting $c -BackupFileLocation {folder}/one.bak -BackupFilePassword tulip42
            Set-HPEiLOFirmwareVerificationScanSetting $c -ScanInterval 45
            Restore-HPEiLOSetting $c -BackupFileLocation {folder}/one.bak -BackupFilePassword wrong -Confirm:$false
            & $show
            Restore-HPEiLOSetting $c -BackupFileLocation {folder}/one.bak -BackupFilePassword tulip42 -Confirm:$false | ForEach-Object {{ 'restore=' + $_.Status + ',' + $_.StatusInfo.Message }}
            & $show
            Backup-HPEiLOSetting $c -BackupFileLocation {folder}/four.txt
            Backup-HPEiLOSetting $c -BackupFileLocation {folder}/none/five.bak");
        Directory.Delete(folder, true);
        Assert.Contains("days=45\nrestore=WARNING,ResetInProgress\ndays=12\n", output);
        // The wrong password surfaces as a 403 Forbidden, and the last two backups fail on the
        // .txt extension and on the absent 'none' folder.
        Assert.Contains("(403) Forbidden", output);
        Assert.Contains("Invalid file extension.", output);
        Assert.Contains("The specified file is not available at specified location.", output);
    }
}
