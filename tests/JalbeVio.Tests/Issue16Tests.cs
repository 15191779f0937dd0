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
    [InlineData("Get-HPEiLOInstallationTaskQueue", "($_.InstallationTaskQueueInfo | % { $_.TaskName + ':' + $_.State }) -join ';'", "v=Update-ctrl:Complete;Wait-1:Pending")]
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
}
