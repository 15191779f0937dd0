/*
 * Runs the firmware verification, repository, install-set and task-queue cmdlets through Host.Run,
 * where scripts use the connection $c. Most tests pass "5,2.50"; tests expecting generation 4
 * behaviour pass "4,2.30". Every change is checked by reading the data back with a Get cmdlet,
 * starting from known seed data: components ctrl_250.bin (locked) and rom_242.fwpkg, sets "System
 * Recovery Set" and "Rom Set", and tasks Update_ctrl and Wait_1. Upload tests also query the
 * controller's /standin/asked path, whose JSON list shows which requests arrived, to prove a
 * request was or was not made.
 */
namespace JalbeVio.Tests;

/// <summary>
/// The firmware verification, repository, install-set and task-queue cmdlets against stand-in controllers (Redfish only).
/// </summary>
public class FirmwareUpdateTests
{
    /// <summary>
    /// Each row gives a Get cmdlet and a PowerShell expression (% is ForEach-Object) that formats
    /// its result. The expected text is the server's seed data.
    /// </summary>
    [Theory]
    [InlineData("Get-HPEiLOFirmwareVerificationScanSetting", "$_.BackgroundScanEnabled + ',' + $_.IntegrityFailureAction + ',' + $_.ScanInterval", "v=Yes,LogOnly,7")]
    [InlineData("Get-HPEiLOFirmwareVerificationLastScanResult", "$_.LastScanTime.ToString('s') + ',' + $_.LastScanResult", "v=2026-12-01T08:00:00,OK")]
    [InlineData("Get-HPEiLOInstallSet", "($_.InstallSetInfo | % { $_.Name + ':' + (($_.Sequence | % { $_.Command }) -join '+') }) -join ';'", "v=System Recovery Set:ApplyUpdate;Rom Set:ApplyUpdate+Wait")]
    [InlineData("Get-HPEiLOInstallationTaskQueue", "($_.InstallationTaskQueueInfo | % { $_.TaskName + ':' + $_.State }) -join ';'", "v=Update_ctrl:Complete;Wait_1:Pending")]
    [InlineData("Get-HPEiLORepositoryComponent", "[string]$_.ComponentCount + ',' + (($_.RepositoryComponentInformation | % { $_.Filename + ':' + $_.Locked }) -join ';')", "v=2,ctrl_250.bin:True;rom_242.fwpkg:False")]
    public void AGetReadsTheStoredData(string cmdlet, string show, string expected)
    {
        // The doubled braces become single braces in the script, wrapping the row's expression
        // after the 'v=' prefix.
        string output = Host.Run($"{cmdlet} -Connection $c | ForEach-Object {{ 'v=' + ({show}) }}", "5,2.50");
        Assert.Contains(expected, output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void AnILO4IsToldTheFeatureIsNotSupported()
    {
        // On "4,2.30" the refusal is a result object with ERROR status and a message, not an error
        // line.
        string output = Host.Run("Get-HPEiLOInstallSet -Connection $c | ForEach-Object { 'v=' + $_.Status + ':' + $_.StatusInfo.Message }", "4,2.30");
        Assert.Contains("v=ERROR:", output);
        Assert.Contains("Support for this feature is not available", output);
    }

    [Fact]
    public void SetScanSettingChangesWhatTheGetReturns()
    {
        string output = Host.Run(@"Set-HPEiLOFirmwareVerificationScanSetting -Connection $c -BackgroundScanEnabled No -IntegrityFailureAction LogAndRepairAutomatically -ScanInterval 30
            Get-HPEiLOFirmwareVerificationScanSetting -Connection $c | ForEach-Object { 'v=' + $_.BackgroundScanEnabled + ',' + $_.IntegrityFailureAction + ',' + $_.ScanInterval }", "5,2.50");
        Assert.Contains("v=No,LogAndRepairAutomatically,30", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void ScanIntervalOutsideItsRangeIsRefused()
    {
        // Out-of-range input is reported as an error line that includes the rejected value.
        string output = Host.Run("Set-HPEiLOFirmwareVerificationScanSetting -Connection $c -ScanInterval 400", "5,2.50");
        Assert.Contains("400", output);
        Assert.Contains("[error]", output);
    }

    /// <summary>
    /// Each row makes one change and then lists what remains. Removing 'Rom Set' leaves only the
    /// recovery set, and removing Wait_1 leaves Update_ctrl.
    /// </summary>
    [Theory]
    [InlineData("Remove-HPEiLOInstallSet -Connection $c -Name 'Rom Set' -Force", "($c | Get-HPEiLOInstallSet).InstallSetInfo.Name", "v=System Recovery Set.")]
    [InlineData("Remove-HPEiLOInstallationTaskQueue -Connection $c -TaskName 'Wait_1' -Force", "($c | Get-HPEiLOInstallationTaskQueue).InstallationTaskQueueInfo.TaskName", "v=Update_ctrl.")]
    [InlineData("Remove-HPEiLORepositoryComponent -Connection $c -FileName 'rom_242.fwpkg' -Force", "$c | Get-HPEiLORepositoryComponent | % { [string]$_.ComponentCount + ':' + $_.RepositoryComponentInformation.Filename }", "v=1:ctrl_250.bin.")]
    [InlineData("Clear-HPEiLOInstallSet -Connection $c -IncludeRecoverySet -Confirm:$false", "($c | Get-HPEiLOInstallSet).InstallSetInfo.Name", "v=.")]
    [InlineData("Clear-HPEiLOInstallationTaskQueue -Connection $c -Confirm:$false", "($c | Get-HPEiLOInstallationTaskQueue).InstallationTaskQueueInfo.TaskName", "v=.")]
    [InlineData("Clear-HPEiLOUnlockedRepositoryComponent -Connection $c -Confirm:$false", "$c | Get-HPEiLORepositoryComponent | % { [string]$_.ComponentCount + ':' + $_.RepositoryComponentInformation.Filename }", "v=1:ctrl_250.bin.")]
    public void RemoveAndClearChangeTheListsTheGetsReturn(string change, string show, string expected)
    {
        // The list is joined with ';' and followed by '.', so an empty result prints "v=." and a
        // partial match of a longer list cannot pass.
        string output = Host.Run($"{change}\n'v=' + (({show}) -join ';') + '.'", "5,2.50");
        Assert.Contains(expected, output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData("Add-HPEiLOInstallSet -Connection $c -Name 'New Set' -Description 'two steps' -IsRecoverySet No -Command ApplyUpdate,Wait -Filename ctrl_250.bin,none -ComponentName First,Pause -UpdatableBy @('bmc'),@('Bmc','Uefi') -WaitTimeSeconds 0,30 -Force",
        "($c | Get-HPEiLOInstallSet).InstallSetInfo | Select-Object -Last 1 | % { $_.Name + ':' + (($_.Sequence | % { $_.ComponentName + '/' + $_.Command + '/' + $_.Filename + '/' + ($_.UpdatableBy -join '+') + '/' + $_.WaitTimeSeconds }) -join ';') }",
        "v=New Set:First/ApplyUpdate/ctrl_250.bin/Bmc/0;Pause/Wait//Bmc+Uefi/30.")]
    [InlineData("Add-HPEiLOInstallationQueueWaitTask -Connection $c -TaskName 'Wait two' -WaitTimeSeconds 45 -UpdatableBy @(,@('uefi')) -Force",
        "($c | Get-HPEiLOInstallationTaskQueue).InstallationTaskQueueInfo | Select-Object -Last 1 | % { $_.TaskName + ':' + $_.Command + ':' + $_.WaitTimeSeconds + ':' + ($_.UpdatableBy -join '+') }",
        "v=Wait two:Wait:45:Uefi.")]
    [InlineData("Invoke-HPEiLORepositoryComponent -Connection $c -TaskName 'Flash rom' -Filename rom_242.fwpkg -Command ApplyUpdate -UpdatableBy @(,@('Uefi')) -UpdateRecoverySet No -Force",
        "($c | Get-HPEiLOInstallationTaskQueue).InstallationTaskQueueInfo | Select-Object -Last 1 | % { $_.TaskName + ':' + $_.Command + ':' + $_.Filename + ':' + ($_.UpdatableBy -join '+') }",
        "v=Flash rom:ApplyUpdate:rom_242.fwpkg:Uefi.")]
    [InlineData("Invoke-HPEiLOInstallSet -Connection $c -Name 'Rom Set' -StartAfter 2027-01-02T03:04:05Z -Expire 2027-02-03T04:05:06Z -TPMOverride -Confirm:$false",
        "($c | Get-HPEiLOInstallationTaskQueue).InstallationTaskQueueInfo | Select-Object -Last 1 | % { $_.TaskName + ':' + $_.State + ':' + $_.StartAfter.ToUniversalTime().ToString('s') + ',' + $_.Expire.ToUniversalTime().ToString('s') + ',' + $_.TPMOverride }",
        "v=Pause:Pending:2027-01-02T03:04:05,2027-02-03T04:05:06,true.")]
    public void AddAndInvokePutEntriesTheGetsReturn(string change, string show, string expected)
    {
        string output = Host.Run($"{change}\n'v=' + (({show}) -join ';') + '.'", "5,2.50");
        Assert.Contains(expected, output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData("Add-HPEiLOInstallationQueueWaitTask -Connection $c -TaskName 'Wait utc' -WaitTimeSeconds 45 -UpdatableBy @(,@('Uefi')) -Force")]
    [InlineData("Invoke-HPEiLORepositoryComponent -Connection $c -TaskName 'Flash utc' -Filename rom_242.fwpkg -Command ApplyUpdate -UpdatableBy @(,@('Uefi')) -UpdateRecoverySet No -Force")]
    [InlineData("Invoke-HPEiLOInstallSet -Connection $c -Name 'Rom Set' -TPMOverride -Confirm:$false")]
    public void AUtcStartAfterAndExpireKeepTheirTimeAwayFromUtc(string change)
    {
        // Sets TZ to Asia/Tokyo and clears the cached zone data so .NET uses the new local zone
        // inside this process. The UTC times must come back unchanged, not shifted by Tokyo's
        // nine-hour offset: 03:04:05 UTC must not read back as 12:04:05.
        string output = Host.Run($@"$env:TZ = 'Asia/Tokyo'; [TimeZoneInfo]::ClearCachedData()
            {change} -StartAfter ([DateTime]::new(2027, 1, 2, 3, 4, 5, [DateTimeKind]::Utc)) -Expire ([DateTime]::new(2027, 2, 3, 4, 5, 6, [DateTimeKind]::Utc))
            ($c | Get-HPEiLOInstallationTaskQueue).InstallationTaskQueueInfo | Select-Object -Last 1 | % {{ 'v=' + $_.StartAfter.ToUniversalTime().ToString('s') + ',' + $_.Expire.ToUniversalTime().ToString('s') }}", "5,2.50");
        Assert.Contains("v=2027-01-02T03:04:05,2027-02-03T04:05:06", output);
        Assert.DoesNotContain("[error]", output);
    }

    /// <summary>
    /// A Wait step without WaitTimeSeconds, and StartAfter without Expire, must each be refused
    /// with the missing parameter named.
    /// </summary>
    [Theory]
    [InlineData("Add-HPEiLOInstallSet -Connection $c -Name 'Only wait' -Command Wait -ComponentName Pause -UpdatableBy @(,@('Bmc')) -Force", "WaitTimeSeconds")]
    [InlineData("Invoke-HPEiLOInstallSet -Connection $c -Name 'Rom Set' -StartAfter (Get-Date) -Confirm:$false", "Expire")]
    public void AMissingDependentParameterIsNamed(string script, string missing)
    {
        // "left=2,2" shows that the refused command added nothing: both the queue and the set list
        // keep their two seed entries.
        string output = Host.Run(script + "\n'left=' + ($c | Get-HPEiLOInstallationTaskQueue).InstallationTaskQueueInfo.Count + ',' + ($c | Get-HPEiLOInstallSet).InstallSetInfo.Count", "5,2.50");
        Assert.Contains("[error]", output);
        Assert.Contains(missing, output);
        Assert.Contains("left=2,2", output);
    }

    [Fact]
    public void AScanCompletesAndTheLastScanResultShowsItsTime()
    {
        // The backreference in the assertion requires the last-scan time to equal the time this
        // scan reported, with \s+ spanning the line break between the two outputs. The seed time
        // must also be gone.
        string output = Host.Run(@"Invoke-HPEiLOFirmwareVerificationScan -Connection $c -ScanTimeout 10 | ForEach-Object { 'v=' + $_.Status + ':' + $_.ScanTime.ToString('s') + ',' + $_.ScanResult }
            Get-HPEiLOFirmwareVerificationLastScanResult -Connection $c | ForEach-Object { 'last=' + $_.LastScanTime.ToString('s') + ',' + $_.LastScanResult }", "5,2.50");
        Assert.Matches(@"v=OK:(?<time>\S+),OK\s+last=\k<time>,OK", output);
        Assert.DoesNotContain("2026-12-01T08:00:00", output);
    }

    /// <summary>
    /// With -TPMEnabled the file is uploaded and the controller resets. Without it the update fails
    /// with FWFlashTPMOverrideFlagRequired and the request list stays empty.
    /// </summary>
    [Theory]
    [InlineData("-TPMEnabled", "v=WARNING:ResetInProgress", "asked=[\"/cgi-bin/uploadFile\"]")]
    [InlineData("", "v=ERROR:FWFlashTPMOverrideFlagRequired", "asked=[]")]
    public void UpdateUploadsALocalFileUnlessTheTpmWantsTheOverride(string tpm, string expected, string asked)
    {
        string output = Host.Run($@"$f = New-TemporaryFile; Set-Content $f 'image'
            Update-HPEiLOFirmware -Connection $c -Location $f.FullName {tpm} -Confirm:$false -Force | ForEach-Object {{ 'v=' + $_.Status + ':' + $_.StatusInfo.Message }}
            'asked=' + (Invoke-WebRequest -SkipCertificateCheck ('https://' + $c[0].IP + '/standin/asked')).Content", "5,2.50");
        Assert.Contains(expected, output);
        Assert.Contains(asked, output);
    }

    [Fact]
    public void UpdateFromAUriPassesItsFlagsOnAndTheImageJoinsTheRepository()
    {
        // The raw request is printed first so its JSON can be checked; the second call then
        // performs the update.
        string output = Host.Run(@"Update-HPEiLOFirmware -Connection $c -Location https://depot.example/fw/nic_140.fwpkg -UpdateRepository -TPMEnabled -Confirm:$false -Force -OutputType RawRequest
            Update-HPEiLOFirmware -Connection $c -Location https://depot.example/fw/nic_140.fwpkg -UpdateRepository -TPMEnabled -Confirm:$false -Force | Out-Null
            'repo=' + ((Get-HPEiLORepositoryComponent $c).RepositoryComponentInformation.Filename -join ',')", "5,2.50");
        // The three flags must appear in this order and all be true.
        Assert.Matches(@"""UpdateRepository"": true,\s+""UpdateTarget"": true,\s+""TPMOverrideFlag"": true", output);
        // The image from the URI is added after the two seed components.
        Assert.Contains("repo=ctrl_250.bin,rom_242.fwpkg,nic_140.fwpkg", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData("Add-HPEiLORepositoryComponent -Connection $c -Location /tmp/jalbevio-missing.fwpkg -Confirm:$false")]
    [InlineData("Update-HPEiLOFirmware -Connection $c -Location /tmp/jalbevio-missing.fwpkg -Confirm:$false -Force")]
    public void AMissingLocalFileIsRefusedBeforeAnyRequest(string command)
    {
        // A missing local file must be reported with the cmdlet's own message, no request may
        // reach the controller, and the runtime's "Could not find file" text must not appear.
        string output = Host.Run(command + "\n'asked=' + (Invoke-WebRequest -SkipCertificateCheck ('https://' + $c[0].IP + '/standin/asked')).Content", "5,2.50");
        Assert.Contains("The specified file is not available at specified location.", output);
        Assert.Contains("asked=[]", output);
        Assert.DoesNotContain("Could not find file", output);
    }

    [Fact]
    public void UpdateOnRibclUploadsTheFileThenAsksForTheFlash()
    {
        string output = Host.Run(@"$f = New-TemporaryFile; Set-Content $f 'image'
            Update-HPEiLOFirmware -Connection $c -Location $f.FullName -Confirm:$false -Force
            'asked=' + (Invoke-WebRequest -SkipCertificateCheck ('https://' + $c[0].IP + '/standin/asked')).Content", "4,2.30");
        // On RIBCL the file goes to the upload path first, and TPM_ENABLED and UPDATE_RIB_FIRMWARE
        // follow in that order.
        Assert.Contains("asked=[\"/cgi-bin/uploadRibclFiles\", \"TPM_ENABLED\", \"UPDATE_RIB_FIRMWARE\"]", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void AddRepositoryComponentUploadsALocalFileAndPassesAUriOn()
    {
        // The local file goes through /cgi-bin/uploadFile, while both URIs go to the SimpleUpdate
        // action, which makes three requests in all.
        string output = Host.Run(@"$f = New-TemporaryFile; Set-Content $f 'image'
            Add-HPEiLORepositoryComponent -Connection $c -Location $f.FullName -Confirm:$false
            Add-HPEiLORepositoryComponent -Connection $c -Location 'https://depot.example/fw/ctrl_260.bin' -Confirm:$false
            $r = Get-HPEiLORepositoryComponent $c; 'repo=' + $r.ComponentCount + ' ' + ($r.RepositoryComponentInformation.Filename -join ',')
            Update-HPEiLOFirmware -Connection $c -Location 'https://depot.example/fw/ilo5_260.bin' -Confirm:$false -Force | ForEach-Object { 'update=' + $_.Status + ':' + $_.StatusInfo.Message }
            'asked=' + (Invoke-WebRequest -SkipCertificateCheck ('https://' + $c[0].IP + '/standin/asked')).Content", "5,2.50");
        Assert.Contains("asked=[\"/cgi-bin/uploadFile\", \"/redfish/v1/UpdateService/Actions/UpdateService.SimpleUpdate/\", \"/redfish/v1/UpdateService/Actions/UpdateService.SimpleUpdate/\"]", output);
        // New-TemporaryFile names the uploaded file tmp<letters>.tmp, which is why a pattern is
        // used. The repository is read before the update, so it lists four components.
        Assert.Matches(@"repo=4 ctrl_250.bin,rom_242.fwpkg,tmp\w+\.tmp,ctrl_260.bin", output);
        Assert.Contains("update=WARNING:ResetInProgress", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void AComponentInTwoPartsTakesSignatureFilesNamedInTheCurrentFolder()
    {
        // Creates a random folder and makes it both the PowerShell location and the process's
        // current directory, because .NET file calls resolve relative names against the latter.
        // This lets the two relative .compsig names be found.
        string output = Host.Run(@"$d = (New-Item -ItemType Directory (Join-Path ([IO.Path]::GetTempPath()) ([IO.Path]::GetRandomFileName()))).FullName
            Set-Location $d; [Environment]::CurrentDirectory = $d
            $s = [IO.File]::Create(""$d/big_1.exe""); $s.SetLength(40MB); $s.Close(); 'sig' | Set-Content big_1_part1.compsig, big_1_part2.compsig
            Add-HPEiLORepositoryComponent -Connection $c -Location ""$d/big_1.exe"" -CompSigLocation @(,@('big_1_part1.compsig', 'big_1_part2.compsig')) -Confirm:$false | Out-Null
            'repo=' + ((Get-HPEiLORepositoryComponent $c).RepositoryComponentInformation.Filename -join ',')
            Set-Location /; Remove-Item -Recurse $d", "5,2.50");
        Assert.Contains("repo=ctrl_250.bin,rom_242.fwpkg,big_1.exe", output);
        Assert.DoesNotContain("[error]", output);
    }
}
