/*
 * Runs PowerShell scripts through ConnectionTests.OnBoth against the connections $c4 and $c5 and
 * searches the combined output text. Each script changes a boot, POST, secure boot or virtual
 * media setting, reads it back and prints one tagged line per connection, such as 'mode=...'. The
 * two connections spell the same value differently, so each test asserts one expected line per
 * connection. All tests but the refusal test also assert that no "[error]" text appears; refusals
 * are instead read from StatusInfo.Category or StatusInfo.Message.
 */
namespace JalbeVio.Tests;

/// <summary>
/// Boot mode, boot order, POST, secure boot and virtual media against a RIBCL ($c4) and a Redfish ($c5) stand-in.
/// </summary>
public class BootAndVirtualMediaTests
{
    /// <summary>
    /// Every test passes the same "2.50" argument, so only the script differs between tests.
    /// </summary>
    static string Run(string script) => ConnectionTests.OnBoth(script, "2.50");

    [Fact]
    public void SetBootModeChangesThePendingBootMode()
    {
        string output = Run(@"
            Set-HPEiLOBootMode $c4, $c5 -PendingBootMode UEFI
            Get-HPEiLOBootMode $c4, $c5 | ForEach-Object { 'mode=' + $_.CurrentBootMode + ',' + $_.PendingBootMode + ',' + ($_.SupportedBootMode -join '/') }");
        // $c4 reports the current mode as LEGACY, while $c5 reports it as LegacyBios.
        Assert.Contains("mode=LEGACY,UEFI,LegacyBios/UEFI", output);
        Assert.Contains("mode=LegacyBios,UEFI,LegacyBios/UEFI", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SetOneTimeBootOptionChangesTheBootTarget()
    {
        string output = Run(@"
            Set-HPEiLOOneTimeBootOption $c4 -BootSourceOverrideTarget CD
            Set-HPEiLOOneTimeBootOption $c5 -BootSourceOverrideTarget CD -BootSourceOverrideEnable Once
            Get-HPEiLOOneTimeBootOption $c4, $c5 | ForEach-Object { 'target=' + $_.BootSourceOverrideTarget + ',' + $_.BootSourceOverrideEnable }");
        // Only the target is checked for $c4, so the line is matched up to the comma whatever
        // enable value follows.
        Assert.Contains("target=CDROM,", output);
        // The Once enable value was given only to $c5, so only its line carries it.
        Assert.Contains("target=CD,Once", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SetOneTimeBootOptionTakesTheCustomNameOnRIBCLAndRefusesWhatAGenerationLacks()
    {
        string output = Run(@"
            Set-HPEiLOOneTimeBootOption $c4 -BootSourceOverrideTarget BootCustom -BootCustomName Boot0001
            Get-HPEiLOOneTimeBootOption $c4 | ForEach-Object { 'target=' + $_.BootSourceOverrideTarget }
            Set-HPEiLOOneTimeBootOption $c4 -BootSourceOverrideTarget bootcustom -BootCustomName Boot0003
            Get-HPEiLOOneTimeBootOption $c4 | ForEach-Object { 'lower=' + $_.BootSourceOverrideTarget }
            Set-HPEiLOOneTimeBootOption $c4 -BootCustomName Boot0002 | ForEach-Object { 'custom=' + $_.StatusInfo.Category }
            Set-HPEiLOOneTimeBootOption $c4 -BootSourceOverrideEnable Once | ForEach-Object { 'enable=' + $_.StatusInfo.Message }
            Set-HPEiLOOneTimeBootOption $c5 -BootSourceOverrideTarget Emb-Menu | ForEach-Object { 'menu=' + $_.StatusInfo.Message }");
        Assert.Contains("target=Boot0001", output);
        // The lowercase bootcustom is still accepted, and the new custom name replaces Boot0001.
        Assert.Contains("lower=Boot0003", output);
        // A BootCustomName with no override target is refused with the Dependency category rather
        // than applied.
        Assert.Contains("custom=Dependency", output);
        // $c4 refuses -BootSourceOverrideEnable even though $c5 takes it in the previous test.
        Assert.Contains("enable=Parameter is not supported in current version.", output);
        // Emb-Menu is refused by $c5 as a value, not as a parameter.
        Assert.Contains("menu=Value is not supported for parameter.", output);
    }

    [Fact]
    public void SetPersistentBootOrderPutsTheGivenDevicesFirst()
    {
        string output = Run(@"
            Set-HPEiLOPersistentBootOrder $c4, $c5 -BootOrder @('USB', 'HDD'), @('NIC.LOM.1.1.IPv4', 'Generic.USB.1.1')
            Get-HPEiLOPersistentBootOrder $c4, $c5 | ForEach-Object { 'order=' + ($_.BootOrder -join '|') }");
        // Each array goes to the connection at the same position; the given devices lead and the
        // remaining ones follow, with $c4 adding descriptions to names.
        Assert.Contains("order=USB|HDD (Embedded RAID 1)|CDROM|NETWORK1 (Embedded LOM 1 Port 1)", output);
        // $c5 keeps its device identifiers without descriptions.
        Assert.Contains("order=NIC.LOM.1.1.IPv4|Generic.USB.1.1|Cd.Emb.1.1|HD.EmbRAID.1.8", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SetPersistentMouseKeyboardChangesWhatGetShows()
    {
        string output = Run(@"
            Get-HPEiLOPersistentMouseKeyboard $c4, $c5 | ForEach-Object { 'before=' + $_.PersistenceEnabled }
            Set-HPEiLOPersistentMouseKeyboard $c4, $c5 -PersistenceEnabled Yes
            Get-HPEiLOPersistentMouseKeyboard $c4, $c5 | ForEach-Object { 'after=' + $_.PersistenceEnabled }");
        // $c4 reports the flag as N and Y, while $c5 uses No and Yes.
        Assert.Contains("before=N", output);
        Assert.Contains("before=No", output);
        Assert.Contains("after=Y", output);
        Assert.Contains("after=Yes", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SetPostSettingChangesWhatGetShowsOnRedfishOnly()
    {
        string output = Run(@"
            Set-HPEiLOPostSetting $c5 -PostMode PostToShutdown -PostDiscoveryMode ForceFastBoot -EndOfPostDelaySeconds 5
            Get-HPEiLOPostSetting $c5 | ForEach-Object { 'post=' + $_.PostState + ',' + $_.PostMode + ',' + $_.PostDiscoveryMode + ',' + $_.EndOfPostDelaySeconds }
            Get-HPEiLOPostSetting $c4 | ForEach-Object { 'ilo4=' + $_.StatusInfo.Category }");
        // The three set values read back unchanged, while PostState, which was not set, reports
        // FinishedPost.
        Assert.Contains("post=FinishedPost,PostToShutdown,ForceFastBoot,5", output);
        // $c4 yields a FeatureSupportability status rather than POST settings.
        Assert.Contains("ilo4=FeatureSupportability", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SetSecureBootAndResetSecureBootKeyChangeWhatGetShowsOnRedfishOnly()
    {
        string output = Run(@"
            Get-HPEiLOSecureBoot $c5 | ForEach-Object { 'before=' + $_.SecureBootEnable + ',' + $_.SecureBootMode }
            Set-HPEiLOSecureBoot $c5 -SecureBootEnable Yes
            Reset-HPEiLOSecureBootKey $c5 -ResetType DeletePK -Confirm:$false
            Get-HPEiLOSecureBoot $c5 | ForEach-Object { 'after=' + $_.SecureBootEnable + ',' + $_.SecureBootMode }
            Reset-HPEiLOSecureBootKey $c4 -ResetType DeletePK -Confirm:$false | ForEach-Object { 'ilo4=' + $_.StatusInfo.Category }");
        // The starting state is checked first so the later line proves a change.
        Assert.Contains("before=No,UserMode", output);
        // Enabling secure boot gives Yes, and the DeletePK reset moves the mode from UserMode to
        // SetupMode.
        Assert.Contains("after=Yes,SetupMode", output);
        Assert.Contains("ilo4=FeatureSupportability", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void MountSetAndDismountVirtualMediaChangeWhatGetShows()
    {
        string output = Run(@"
            Mount-HPEiLOVirtualMedia $c4, $c5 -Device CD -ImageURL http://192.0.2.5/a.iso
            Set-HPEiLOVirtualMediaStatus $c4, $c5 -Device CD -VMBootOption BootOnNextReset -VMWriteProtect Disabled
            Get-HPEiLOVirtualMediaStatus $c4, $c5 -Device CD | ForEach-Object { 'mounted=' + $_.ImageURL + ',' + $_.ImageInserted + ',' + $_.VMBootOption + ',' + $_.VMWriteProtect }
            Dismount-HPEiLOVirtualMedia $c4, $c5 -Device DVD
            Get-HPEiLOVirtualMediaStatus $c4, $c5 | ForEach-Object { 'all=' + (($_.VirtualMediaInformation | ForEach-Object { ($_.Device -join '/') + ':' + $_.ImageInserted }) -join ',') }
            Set-HPEiLOVirtualMediaStatus $c5 -Device CD -VMBootOption Connect | ForEach-Object { 'connect=' + $_.StatusInfo.Message }");
        // $c4 reports the mounted CD with YES, BOOT_ONCE and NO strings.
        Assert.Contains("mounted=http://192.0.2.5/a.iso,YES,BOOT_ONCE,NO", output);
        // $c5 reports the same state as true, true and false.
        Assert.Contains("mounted=http://192.0.2.5/a.iso,true,true,false", output);
        // Dismounting with -Device DVD also ejects the CD on $c4, shown by CDROM:NO.
        Assert.Contains("all=FLOPPY:NO,CDROM:NO", output);
        Assert.Contains("all=Floppy/USBStick:false,CD/DVD:false", output);
        // $c5 refuses the Connect boot option as an unsupported value.
        Assert.Contains("connect=Value is not supported for parameter.", output);
        Assert.DoesNotContain("[error]", output);
    }
}
