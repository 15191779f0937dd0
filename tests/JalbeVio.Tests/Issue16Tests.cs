namespace JalbeVio.Tests;

/// <summary>
/// The firmware verification, repository, install-set and task-queue cmdlets against stand-in controllers (Redfish only).
/// </summary>
public class Issue16Tests
{
    [Theory]
    [InlineData("Get-HPEiLOFirmwareVerificationScanSetting", "$_.BackgroundScanEnabled + ',' + $_.IntegrityFailureAction + ',' + $_.ScanInterval", "v=Yes,LogOnly,7")]
    [InlineData("Get-HPEiLOFirmwareVerificationLastScanResult", "$_.LastScanTime.ToString('s') + ',' + $_.LastScanResult", "v=2026-12-01T08:00:00,OK")]
    [InlineData("Get-HPEiLOInstallSet", "($_.InstallSetInfo | % { $_.Name + ':' + (($_.Sequence | % { $_.Command }) -join '+') }) -join ';'", "v=System Recovery Set:ApplyUpdate;Rom Set:ApplyUpdate+Wait")]
    [InlineData("Get-HPEiLOInstallationTaskQueue", "($_.InstallationTaskQueueInfo | % { $_.TaskName + ':' + $_.State }) -join ';'", "v=Update_ctrl:Complete;Wait_1:Pending")]
    [InlineData("Get-HPEiLORepositoryComponent", "[string]$_.ComponentCount + ',' + (($_.RepositoryComponentInformation | % { $_.Filename + ':' + $_.Locked }) -join ';')", "v=2,ctrl_250.bin:True;rom_242.fwpkg:False")]
    public void AGetReadsTheStoredData(string cmdlet, string show, string expected)
    {
        string output = Issue5Tests.Run($"{cmdlet} -Connection $c | ForEach-Object {{ 'v=' + ({show}) }}", "5,2.50");
        Assert.Contains(expected, output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void AnILO4IsToldTheFeatureIsNotSupported()
    {
        string output = Issue5Tests.Run("Get-HPEiLOInstallSet -Connection $c | ForEach-Object { 'v=' + $_.Status + ':' + $_.StatusInfo.Message }", "4,2.30");
        Assert.Contains("v=ERROR:", output);
        Assert.Contains("Support for this feature is not available", output);
    }

    [Fact]
    public void SetScanSettingChangesWhatTheGetReturns()
    {
        string output = Issue5Tests.Run(@"Set-HPEiLOFirmwareVerificationScanSetting -Connection $c -BackgroundScanEnabled No -IntegrityFailureAction LogAndRepairAutomatically -ScanInterval 30
            Get-HPEiLOFirmwareVerificationScanSetting -Connection $c | ForEach-Object { 'v=' + $_.BackgroundScanEnabled + ',' + $_.IntegrityFailureAction + ',' + $_.ScanInterval }", "5,2.50");
        Assert.Contains("v=No,LogAndRepairAutomatically,30", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void ScanIntervalOutsideItsRangeIsRefused()
    {
        string output = Issue5Tests.Run("Set-HPEiLOFirmwareVerificationScanSetting -Connection $c -ScanInterval 400", "5,2.50");
        Assert.Contains("400", output);
        Assert.Contains("[error]", output);
    }

    [Theory]
    [InlineData("Remove-HPEiLOInstallSet -Connection $c -Name 'Rom Set' -Force", "($c | Get-HPEiLOInstallSet).InstallSetInfo.Name", "v=System Recovery Set.")]
    [InlineData("Remove-HPEiLOInstallationTaskQueue -Connection $c -TaskName 'Wait_1' -Force", "($c | Get-HPEiLOInstallationTaskQueue).InstallationTaskQueueInfo.TaskName", "v=Update_ctrl.")]
    [InlineData("Remove-HPEiLORepositoryComponent -Connection $c -FileName 'rom_242.fwpkg' -Force", "($c | Get-HPEiLORepositoryComponent).RepositoryComponentInformation.Filename", "v=ctrl_250.bin.")]
    [InlineData("Clear-HPEiLOInstallSet -Connection $c -IncludeRecoverySet -Confirm:$false", "($c | Get-HPEiLOInstallSet).InstallSetInfo.Name", "v=.")]
    [InlineData("Clear-HPEiLOInstallationTaskQueue -Connection $c -Confirm:$false", "($c | Get-HPEiLOInstallationTaskQueue).InstallationTaskQueueInfo.TaskName", "v=.")]
    [InlineData("Clear-HPEiLOUnlockedRepositoryComponent -Connection $c -Confirm:$false", "($c | Get-HPEiLORepositoryComponent).RepositoryComponentInformation.Filename", "v=.")]
    public void RemoveAndClearChangeTheListsTheGetsReturn(string change, string show, string expected)
    {
        string output = Issue5Tests.Run($"{change}\n'v=' + (({show}) -join ';') + '.'", "5,2.50");
        Assert.Contains(expected, output);
        Assert.DoesNotContain("[error]", output);
    }
}
