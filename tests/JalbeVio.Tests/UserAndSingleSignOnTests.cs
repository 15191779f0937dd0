/*
 * Tests PowerShell cmdlets for local users, SSH keys, certificate mapping and single sign-on, each
 * against a fresh stub controller process started for generation 4 or 5. Run starts the process,
 * builds a Connect-HPEiLO command for its port and runs the script text in PowerShell with $c
 * already connected. It returns the captured text for substring assertions. Theories pass the
 * generation together with the values that generation prints, such as Y versus Yes or a first SSO
 * index of 0 versus 1.
 */
namespace JalbeVio.Tests;

/// <summary>
/// Local users, SSH keys, user certificate mapping and single sign-on against stand-in controllers:
/// RIBCL on an iLO 4, Redfish on an iLO 5.
/// </summary>
public class UserAndSingleSignOnTests
{
    static (string Output, string Errors) Run(int generation, string script, string username = "admin")
    {
        // The using keeps the server alive for the whole Pwsh call and disposes it when Run
        // returns; port 0 is passed in and the port it actually uses is read back from
        // server.Port.
        using var server = Host.Start($"stubs/ilo-standin/standin.py --port 0 --generation {generation} --firmware 2.55 --username {username} --password pw", "LISTENING ");
        // The password is written as $pw rather than a literal, so each later CONNECT in the
        // script reads whatever $pw holds at that moment.
        string connect = $"Connect-HPEiLO -IP 127.0.0.1:{server.Port} -Username {username} -Password $pw -DisableCertificateAuthentication";
        return Host.Pwsh($"$pw = 'pw'; $c = {connect}\n{script.Replace("CONNECT", connect)}");
    }

    [Theory]
    [InlineData(4, "Y")]
    [InlineData(5, "Yes")]
    public void UsersAreListedAddedChangedAndRemoved(int generation, string yes)
    {
        // The Set call renames operator to op2 and grants iLOConfigPrivilege, so the final listing
        // should show op2 with the generation's yes value and no operator or newuser rows.
        var (output, _) = Run(generation, @"
            (Get-HPEiLOUser $c).UserInformation | ForEach-Object { 'before=' + $_.LoginName + ',' + $_.UserName }
            Add-HPEiLOUser $c -Username 'New User' -LoginName newuser -Password secret123 -RemoteConsolePrivilege Yes
            Set-HPEiLOUser $c -LoginName operator -NewUsername 'Op Two' -NewLoginName op2 -iLOConfigPrivilege Yes
            Get-HPEiLOUser $c -LoginName newuser | ForEach-Object { 'added=' + $_.UserName + ',' + $_.RemoteConsolePrivilege }
            Remove-HPEiLOUser $c -LoginName newuser
            (Get-HPEiLOUser $c).UserInformation | ForEach-Object { 'after=' + $_.LoginName + ',' + $_.UserName + ',' + $_.iLOConfigPrivilege }");
        Assert.Contains("before=admin,admin", output);
        Assert.Contains("before=operator,Operator", output);
        Assert.Contains($"added=New User,{yes}", output);
        Assert.Contains($"after=op2,Op Two,{yes}", output);
        Assert.DoesNotContain("after=newuser", output);
        Assert.DoesNotContain("after=operator", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData(4, "User login name was not found.", "User login name was not found.")]
    [InlineData(5, "LoginName is not found.", "?$filter=Oem.Draroro.LoginName eq 'Administrator' is not found.")]
    public void AMissingUserIsReported(int generation, string message, string noAdministrator)
    {
        // The default login is admin, so no Administrator account exists and the password cmdlet
        // fails the same way as the lookups of nobody; failures are read from StatusInfo.Message
        // on the returned objects.
        var (output, _) = Run(generation, @"
            Remove-HPEiLOUser $c -LoginName nobody | ForEach-Object { 'remove=' + $_.Status + ',' + $_.StatusInfo.Message }
            Set-HPEiLOUser $c -LoginName nobody -NewUsername x | ForEach-Object { 'set=' + $_.StatusInfo.Message }
            Get-HPEiLOUser $c -LoginName nobody | ForEach-Object { 'get=' + $_.StatusInfo.Message }
            Set-HPEiLOAdministratorPassword $c -Password x -Confirm:$false | ForEach-Object { 'password=' + $_.StatusInfo.Message }");
        Assert.Contains($"remove=ERROR,{message}", output);
        Assert.Contains($"set={message}", output);
        Assert.Contains($"get={message}", output);
        Assert.Contains($"password={noAdministrator}", output);
    }

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void TheAdministratorPasswordChangesTheLogin(int generation)
    {
        // Logging in as Administrator makes the password change succeed, after which CONNECT is
        // retried first with the old password and then with the new one.
        var (output, _) = Run(generation, @"
            Set-HPEiLOAdministratorPassword $c -Password newpw -Confirm:$false
            $pw = 'pw'; 'old=' + (CONNECT).IsConnected
            $pw = 'newpw'; 'new=' + (CONNECT).IsConnected", "Administrator");
        // Carriage returns are stripped so the check works with either line ending; a failed login
        // leaves IsConnected empty, so the line is just "old=".
        Assert.Contains("old=\n", output.Replace("\r", ""));
        Assert.Contains("]: Invalid username/password for iLO.", output);
        Assert.Contains("new=True", output);
    }

    [Theory]
    [InlineData(4, "DISABLED", "CERTIFICATE", "Y", "N", "0")]
    [InlineData(5, "TrustNone", "TrustbyCertificate", "Yes", "No", "1")]
    public void SingleSignOnSettingsAndRecordsChange(int generation, string trustNone, string trustCertificate, string yes, string no, string first)
    {
        // In this interpolated verbatim string, {{ }} yields PowerShell braces, "" yields a quote
        // and {first} is the generation's index of the one existing record.
        var (output, _) = Run(generation, $@"
            $s = Get-HPEiLOSSOSetting $c
            'before=' + $s.TrustMode + ',' + $s.UserRole.RemoteConsolePrivilege + ',' + $s.AdministratorRole.UserConfigPrivilege + ',' + ($s.SSOServer.Index -join ';')
            Set-HPEiLOSSOSetting $c -TrustMode TrustbyCertificate -UserRoleRemoteConsolePrivilege Yes -AdministratorRoleUserConfigPrivilege No
            Add-HPEiLOSSORecord $c -SSOInputType ImportFromDNSName -SSOInputValue sso2.example.com
            Add-HPEiLOSSORecord $c -SSOInputType DirectImportCertificate -SSOInputValue MIIBCERTDATA
            Add-HPEiLOSSORecord $c -SSOInputType DirectImportCertificate -SSOInputValue ""-----BEGIN CERTIFICATE-----MIIBPEM-----END CERTIFICATE-----""
            Add-HPEiLOSSORecord $c -SSOInputType ImportFromNetwork -SSOInputValue sso3.example.com
            Remove-HPEiLOSSORecord $c -Index {first}
            $s = Get-HPEiLOSSOSetting $c
            'after=' + $s.TrustMode + ',' + $s.UserRole.RemoteConsolePrivilege + ',' + $s.AdministratorRole.UserConfigPrivilege + ',' + $s.SSOServer.Count
            $s.SSOServer | ForEach-Object {{ 'record=' + ($_.ServerName + $_.Certificate).Trim() -replace '\s+', '' }}");
        // Counting records: one existing, plus four added, minus the one removed at index first,
        // gives the 4 checked next.
        Assert.Contains($"before={trustNone},{no},{yes},{first}", output);
        Assert.Contains($"after={trustCertificate},{yes},{no},4", output);
        Assert.Contains("record=sso2.example.com", output);
        // A bare base64 certificate is expected back inside BEGIN and END lines, while the PEM
        // input comes back as given; whitespace is removed before comparing.
        Assert.Contains("record=-----BEGINCERTIFICATE-----MIIBCERTDATA-----ENDCERTIFICATE-----", output);
        Assert.Contains("record=-----BEGINCERTIFICATE-----MIIBPEM-----ENDCERTIFICATE-----", output);
        Assert.Contains("record=sso3.example.com", output);
        Assert.DoesNotContain("sso1.example.com", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void RedfishOnlyCmdletsRunOnAnILO5()
    {
        // After Clear-HPEiLOSSORecord, @() makes Count give 0 even when SSOServer is empty.
        var (output, _) = Run(5, @"
            (Get-HPEiLOUserCertificateMapping $c).UserCertificateMapping | ForEach-Object { 'map=' + $_.LoginName + ',' + $_.ThumbprintDigestAlgorithm }
            Clear-HPEiLOSSORecord $c -Confirm:$false
            'records=' + @((Get-HPEiLOSSOSetting $c).SSOServer).Count");
        Assert.Contains("map=admin,SHA256", output);
        Assert.Contains("map=operator,SHA256", output);
        Assert.Contains("records=0", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SSHKeysAreImportedAndRemovedOverRibcl()
    {
        // Only the missing login prints anything; the import and the removal for admin must add no
        // [error] text.
        var (output, _) = Run(4, @"
            Import-HPEiLOUserSSHKey $c -SSHKey 'ssh-rsa AAAAB3NzaC1yc2E admin'
            Remove-HPEiLOUserSSHKey $c -UserLoginToEdit admin
            Remove-HPEiLOUserSSHKey $c -UserLoginToEdit nobody | ForEach-Object { 'missing=' + $_.StatusInfo.Message }");
        Assert.Contains("missing=User login name was not found.", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData(4, "Clear-HPEiLOSSORecord $c -Confirm:$false")]
    [InlineData(4, "Get-HPEiLOUserCertificateMapping $c")]
    [InlineData(5, "Import-HPEiLOUserSSHKey $c -SSHKey 'ssh-rsa AAAA admin'")]
    [InlineData(5, "Remove-HPEiLOUserSSHKey $c -UserLoginToEdit admin")]
    public void ACmdletTheGenerationLacksIsRefused(int generation, string command)
    {
        // Each command belongs to the other generation, so the result object's category name and
        // message report the missing feature.
        var (output, _) = Run(generation, command + " | ForEach-Object { $_.StatusInfo.Category.ToString() + ': ' + $_.StatusInfo.Message }");
        Assert.Contains("FeatureSupportability: Support for this feature is not available", output);
    }

    [Theory]
    [InlineData("Add-HPEiLOUser $c -Username x -LoginName x -Password secret123 -HostBIOSConfigPrivilege Yes", "HostBIOSConfigPrivilege")]
    [InlineData("Set-HPEiLOUser $c -LoginName operator -LoginPrivilege Yes", "LoginPrivilege")]
    [InlineData("Set-HPEiLOSSOSetting $c -OperatorRoleHostNICConfigPrivilege Yes", "OperatorRoleHostNICConfigPrivilege")]
    public void AParameterAnILO4LacksIsRefused(string command, string parameter)
    {
        // Every case runs on generation 4, and the parameter that generation lacks is expected in
        // AffectedAttribute, joined after the message.
        var (output, _) = Run(4, command + " | ForEach-Object { $_.StatusInfo.Message + ' ' + ($_.StatusInfo.AffectedAttribute -join ',') }");
        Assert.Contains($"Parameter is not supported in current version. {parameter}", output);
    }
}
