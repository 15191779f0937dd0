/*
 * Drives the directory, Kerberos and federation cmdlets through scripts whose first line connects
 * $c to a server started by ConnectionTests.StandIn. DirectoryTests uses one iLO 4 server per test
 * and checks that each Set is visible to the following Get. It also checks that all ten directory
 * and Kerberos calls return an unsupported status on iLO 5. FederationTests runs most cases on
 * both generations through its own Run, which starts and disposes the server itself. The Groups
 * constants print each group as its name followed by its privileges joined as Yes/No words, so one
 * Contains checks a whole group.
 */
namespace JalbeVio.Tests;

/// <summary>
/// Directory and Kerberos cmdlets against a RIBCL stand-in (iLO 4); the iLO 5 stand-in lacks them.
/// </summary>
public class DirectoryTests
{
    /// <summary>
    /// Prefixes the script with a line assigning the new connection to $c; the caller keeps
    /// ownership of the server and its disposal.
    /// </summary>
    static (string Output, string Errors) Run(Server server, string script) =>
        Host.Pwsh($"$c = {ConnectionTests.Connect(server.Port)}\n{script}");

    /// <summary>
    /// Prints the login, remote console, virtual media and user config privileges in that order
    /// with no separator, so "YesNoNoNo" grants only login. An empty GroupSID leaves two adjacent
    /// commas, as for Administrators.
    /// </summary>
    const string Groups = "Get-HPEiLODirectoryGroup $c | % { $_.GroupAccountInfo | % { 'group=' + $_.GroupName + ',' + $_.GroupSID + ',' + $_.LoginPrivilege + $_.RemoteConsolePrivilege + $_.VirtualMediaPrivilege + $_.UserConfigPrivilege } }";

    [Fact]
    public void GetDirectorySettingNumbersTheUserContexts()
    {
        using var ilo4 = ConnectionTests.StandIn(4, "2.55");
        var (output, _) = Run(ilo4, @"$s = Get-HPEiLODirectorySetting $c
            'setting=' + $s.DirectoryServerAddress + ',' + $s.DirectoryServerPort + ',' + $s.LDAPDirectoryAuthentication + ',' + $s.LocalUserAccountEnabled
            $s.UserContextInfo | % { 'context=' + $_.UserContextIndex + ',' + $_.UserContext }");
        Assert.Contains("setting=ldap.example.net,636,DirectoryDefaultSchema,Y", output);
        Assert.Contains("context=1,CN=Users,DC=example,DC=net", output);
        Assert.Contains("context=2,OU=Admins,DC=example,DC=net", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void GetDirectoryGroupListsTheNamedGroupsWithTheirPrivileges()
    {
        using var ilo4 = ConnectionTests.StandIn(4, "2.55");
        var (output, _) = Run(ilo4, Groups);
        Assert.Contains("group=Administrators,,YesYesYesYes", output);
        Assert.Contains("group=Authenticated Users,S-1-5-11,YesNoNoNo", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void DirectorySettingTestResultsFollowStartAndStop()
    {
        using var ilo4 = ConnectionTests.StandIn(4, "2.55");
        // $show drops null entries with ? { $_ } before joining, so a result with no tests prints
        // a bare "tests=" line. It runs before starting, after Start-HPEiLODirectorySettingTest
        // with the changed address and port, and after Stop-HPEiLODirectorySettingTest.
        var (output, _) = Run(ilo4, @"$show = { 'tests=' + (((Get-HPEiLODirectorySettingTestResult $c).DirectoryTestResult | ? { $_ } | % { $_.Test + ',' + $_.Status + ',' + $_.Description }) -join ';') }
            & $show
            Set-HPEiLODirectorySetting $c -DirectoryServerAddress dc7.example.org -DirectoryServerPort 3269
            $user = New-Object PSCredential('jdoe', (ConvertTo-SecureString 'pw' -AsPlainText -Force))
            Start-HPEiLODirectorySettingTest $c -ADAdminCredential $user -TestUserCredential $user
            & $show
            Stop-HPEiLODirectorySettingTest $c
            & $show");
        Assert.Contains("tests=\n", output.ReplaceLineEndings("\n"));
        // The results name the address and port set just before, and the user jdoe from the
        // credential.
        Assert.Contains("tests=Connect_to_Directory_Server,Failed,No directory server answered at dc7.example.org:3269.;", output);
        Assert.Contains("User_Authentication,Not Run,Test user jdoe was not authenticated.", output);
        // After the abort, a single Directory_Test entry with status Aborted replaces the earlier
        // list.
        Assert.Contains("tests=Directory_Test,Aborted,The test of dc7.example.org was aborted.", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SetKerberosConfigChangesWhatGetKerberosConfigShows()
    {
        using var ilo4 = ConnectionTests.StandIn(4, "2.55");
        // Only the enabled flag, realm, KDC address and port are read back, moving from No and 88
        // to the new values; the keytab is not checked.
        var (output, _) = Run(ilo4, @"$k = Get-HPEiLOKerberosConfig $c; 'before=' + $k.KerberosEnabled + ',' + $k.KDCPort
            Set-HPEiLOKerberosConfig $c -KerberosEnabled Yes -Realm EXAMPLE.NET -KDCAddress kdc.example.net -KDCPort 750 -Keytab AAECAwQ=
            $k = Get-HPEiLOKerberosConfig $c; 'after=' + $k.KerberosEnabled + ',' + $k.Realm + ',' + $k.KDCAddress + ',' + $k.KDCPort");
        Assert.Contains("before=No,88", output);
        Assert.Contains("after=Yes,EXAMPLE.NET,kdc.example.net,750", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SetDirectorySettingChangesWhatGetDirectorySettingShows()
    {
        using var ilo4 = ConnectionTests.StandIn(4, "2.55");
        // The unary comma wraps each array in a one-element outer array, so the index list and the
        // context list each stay one argument. Indexes 2 and 3 receive OU=Ops and OU=Lab, so
        // context 1 is kept and the former context 2, OU=Admins, is replaced.
        var (output, _) = Run(ilo4, @"Set-HPEiLODirectorySetting $c -LDAPDirectoryAuthentication ExtendedSchema -LocalUserAccountEnabled No -DirectoryServerAddress dir.example.net -UserContextIndex (,@(2,3)) -UserContext (,@('OU=Ops','OU=Lab'))
            $s = Get-HPEiLODirectorySetting $c
            'setting=' + $s.DirectoryServerAddress + ',' + $s.LDAPDirectoryAuthentication + ',' + $s.LocalUserAccountEnabled
            'contexts=' + ($s.UserContextInfo.UserContext -join ';')
            Set-HPEiLODirectorySetting $c -LDAPDirectoryAuthentication Disabled
            'disabled=' + (Get-HPEiLODirectorySetting $c).LDAPDirectoryAuthentication
            Set-HPEiLODirectorySetting $c -LDAPDirectoryAuthentication directorydefaultschema
            'default=' + (Get-HPEiLODirectorySetting $c).LDAPDirectoryAuthentication");
        Assert.Contains("setting=dir.example.net,ExtendedSchema,N", output);
        Assert.Contains("contexts=CN=Users,DC=example,DC=net;OU=Ops;OU=Lab", output);
        Assert.Contains("disabled=Disabled", output);
        Assert.Contains("default=DirectoryDefaultSchema", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SetDirectorySettingRefusesAContextIndexWithoutItsContext()
    {
        using var ilo4 = ConnectionTests.StandIn(4, "2.55");
        // The first call gives an index without a context and is refused with the address-prefixed
        // message. The second passes 16, outside 1 to 15, and is rejected by parameter validation,
        // whose message carries no address.
        var (output, _) = Run(ilo4, "Set-HPEiLODirectorySetting $c -UserContextIndex 4\nSet-HPEiLODirectorySetting $c -UserContextIndex 16 -UserContext x");
        Assert.Contains($"[error] [127.0.0.1:{ilo4.Port}]:  Parameter 'UserContextIndex, UserContext' is required.", output);
        Assert.Contains("[error] Cannot validate argument on parameter 'UserContextIndex'. 16 is  not in the range between 1 - 15.", output);
    }

    [Fact]
    public void AddDirectoryGroupFillsTheNextSlotUpToSix()
    {
        using var ilo4 = ConnectionTests.StandIn(4, "2.55");
        // The controller starts with two groups; Operators plus A, B and C make six, so adding D
        // must return ERROR. Operators had only login and remote console set and shows YesYesNoNo,
        // so unset privileges become No.
        var (output, _) = Run(ilo4, @"Add-HPEiLODirectoryGroup $c -GroupName Operators -GroupSID S-1-5-32-549 -LoginPrivilege Yes -RemoteConsolePrivilege yes
            " + Groups + @"
            'A','B','C' | % { Add-HPEiLODirectoryGroup $c -GroupName $_ }
            Add-HPEiLODirectoryGroup $c -GroupName D | % { 'full=' + $_.Status + ',' + $_.StatusInfo.Message }");
        Assert.Contains("group=Operators,S-1-5-32-549,YesYesNoNo", output);
        Assert.Contains("full=ERROR,", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void SetDirectoryGroupRenamesAndMergesPrivileges()
    {
        using var ilo4 = ConnectionTests.StandIn(4, "2.55");
        // Authenticated Users starts as YesNoNoNo. The call sets virtual media to Yes and login to
        // No and leaves the rest, giving NoNoYesNo under the new name with the SID kept.
        var (output, _) = Run(ilo4, @"Set-HPEiLODirectoryGroup $c -GroupName 'Authenticated Users' -NewGroupName Everyone -VirtualMediaPrivilege Yes -LoginPrivilege No
            " + Groups + @"
            Set-HPEiLODirectoryGroup $c -GroupName nosuch -LoginPrivilege Yes | % { 'missing=' + $_.Status }");
        Assert.Contains("group=Everyone,S-1-5-11,NoNoYesNo", output);
        Assert.Contains("missing=ERROR", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void StartDirectorySettingTestSendsTheCredentialsAsNameAndPassword()
    {
        using var ilo4 = ConnectionTests.StandIn(4, "2.55");
        // The first call passes PSCredential objects and prints only the raw request, whose XML
        // must carry each name and plain password. The second passes the data as separate name and
        // password parameters and only has to run without error.
        var (output, _) = Run(ilo4, @"$admin = New-Object PSCredential('CN=admin,DC=example,DC=net', (ConvertTo-SecureString 'pw1' -AsPlainText -Force))
            $user = New-Object PSCredential('tuser', (ConvertTo-SecureString 'pw2' -AsPlainText -Force))
            Start-HPEiLODirectorySettingTest $c -ADAdminCredential $admin -TestUserCredential $user -OutputType RawRequest
            Start-HPEiLODirectorySettingTest $c -ADAdminUsername a -ADAdminPassword b -TestUsername tuser -TestUserPassword pw2");
        Assert.Contains("<DIR_ADMIN_DISTINGUISHED_NAME VALUE=\"CN=admin,DC=example,DC=net\" />", output);
        Assert.Contains("<DIR_ADMIN_PASSWORD VALUE=\"pw1\" />", output);
        Assert.Contains("<TEST_USER_NAME VALUE=\"tuser\" />", output);
        Assert.Contains("<TEST_USER_PASSWORD VALUE=\"pw2\" />", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void StopDirectorySettingTestSendsTheAbort()
    {
        using var ilo4 = ConnectionTests.StandIn(4, "2.55");
        // The abort is sent once normally and once as a raw request, which must contain
        // ABORT_DIR_TEST.
        var (output, _) = Run(ilo4, "Stop-HPEiLODirectorySettingTest $c\nStop-HPEiLODirectorySettingTest $c -OutputType RawRequest");
        Assert.Contains("<ABORT_DIR_TEST />", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void TheDirectoryCmdletsAreNotSupportedOnILO5()
    {
        using var ilo5 = ConnectionTests.StandIn(5, "2.50");
        // Ten calls, one per directory and Kerberos cmdlet, are collected by @() so that each
        // result prints one status line.
        var (output, _) = Run(ilo5, @"$cred = New-Object PSCredential('a', (ConvertTo-SecureString 'b' -AsPlainText -Force))
            @(Add-HPEiLODirectoryGroup $c -GroupName g; Get-HPEiLODirectoryGroup $c; Get-HPEiLODirectorySetting $c; Get-HPEiLODirectorySettingTestResult $c
              Get-HPEiLOKerberosConfig $c; Set-HPEiLODirectoryGroup $c -GroupName g -LoginPrivilege Yes; Set-HPEiLODirectorySetting $c -LocalUserAccountEnabled Yes
              Set-HPEiLOKerberosConfig $c -KerberosEnabled No; Start-HPEiLODirectorySettingTest $c -ADAdminCredential $cred -TestUserCredential $cred
              Stop-HPEiLODirectorySettingTest $c) | % { 'status=' + $_.Status + ',' + $_.StatusInfo.Message }");
        // Splitting by the message gives one more piece than it occurs, so every one of the ten
        // calls must return the unsupported status.
        Assert.Equal(10, output.Split("status=ERROR,Support for this feature is not available in this version of this cmdlet").Length - 1);
        Assert.DoesNotContain("[error]", output);
    }
}

/// <summary>
/// Federation groups and multicast, over RIBCL (iLO 4) and Redfish (iLO 5).
/// </summary>
public class FederationTests
{
    /// <summary>
    /// Uses firmware 2.55 for generation 4 and 2.50 otherwise. The server is disposed on return, so
    /// each call starts from the controller's initial groups.
    /// </summary>
    static (string Output, string Errors) Run(int generation, string script)
    {
        using var server = ConnectionTests.StandIn(generation, generation == 4 ? "2.55" : "2.50");
        return Host.Pwsh($"$c = {ConnectionTests.Connect(server.Port)}\n{script}");
    }

    /// <summary>
    /// Prints the login, remote console and virtual media privileges in that order, so "YesNoNo"
    /// grants only login.
    /// </summary>
    const string Groups = "Get-HPEiLOFederationGroup $c | % { $_.FederationGroup | % { 'group=' + $_.GroupName + ',' + $_.LoginPrivilege + $_.RemoteConsolePrivilege + $_.VirtualMediaPrivilege } }";

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void GetFederationGroupListsAllOrTheNamedOne(int generation)
    {
        // Lists all groups, then asks for viewers by name and reads UserConfigPrivilege, which
        // Groups does not print.
        var (output, _) = Run(generation, Groups + @"
            $g = Get-HPEiLOFederationGroup $c -GroupName viewers; 'one=' + $g.GroupName + ',' + $g.LoginPrivilege + ',' + $g.UserConfigPrivilege");
        Assert.Contains("group=DEFAULT,YesYesYes", output);
        Assert.Contains("group=viewers,YesNoNo", output);
        Assert.Contains("one=viewers,Yes,No", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void AddFederationGroupAddsToTheList(int generation)
    {
        // ops is given login and remote console, and only those first two privilege words are
        // checked.
        var (output, _) = Run(generation, "Add-HPEiLOFederationGroup $c -GroupName ops -GroupKey opskey123 -LoginPrivilege Yes -RemoteConsolePrivilege Yes\n" + Groups);
        Assert.Contains("group=ops,YesYes", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void SetFederationGroupRenamesAndChangesPrivileges(int generation)
    {
        // viewers starts as YesNoNo; renaming it to watchers with virtual media Yes gives
        // YesNoYes, and no group remains under the old name.
        var (output, _) = Run(generation, "Set-HPEiLOFederationGroup $c -GroupName viewers -NewGroupName watchers -NewGroupKey newkey123 -VirtualMediaPrivilege Yes\n" + Groups);
        Assert.Contains("group=watchers,YesNoYes", output);
        Assert.DoesNotContain("group=viewers", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void RemoveFederationGroupTakesItOffTheList(int generation)
    {
        var (output, _) = Run(generation, "Remove-HPEiLOFederationGroup $c -GroupName viewers\n" + Groups);
        Assert.Contains("group=DEFAULT", output);
        Assert.DoesNotContain("group=viewers", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void AMissingFederationGroupIsReportedByGetSetAndRemove(int generation)
    {
        // Get, Set and Remove must each return Status ERROR for the unknown group, counted as
        // exactly three.
        var (output, _) = Run(generation, @"@(Get-HPEiLOFederationGroup $c -GroupName nosuch; Set-HPEiLOFederationGroup $c -GroupName nosuch -LoginPrivilege No
            Remove-HPEiLOFederationGroup $c -GroupName nosuch) | % { 'status=' + $_.Status }");
        Assert.Equal(3, output.Split("status=ERROR").Length - 1);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void AGroupKeyShorterThanTheControllersMinimumIsRefusedOverRedfish()
    {
        // "short" has five characters, below the minimum of 8 in the message, so both Add and Set
        // are refused and ops must not appear in the list afterwards.
        var (output, _) = Run(5, @"@(Add-HPEiLOFederationGroup $c -GroupName ops -GroupKey short; Set-HPEiLOFederationGroup $c -GroupName viewers -NewGroupKey short) | % { 'status=' + $_.Status + ',' + $_.StatusInfo.Message }
            " + Groups);
        Assert.Contains("status=ERROR, The length of elements in GroupKey should be 8 to 39 characters.", output);
        Assert.Contains("status=ERROR, The length of elements in NewGroupKey should be 8 to 39 characters.", output);
        Assert.DoesNotContain("group=ops", output);
    }

    [Fact]
    public void TheNewerFederationPrivilegesAreNotSupportedOnILO4()
    {
        // On iLO 4, HostBIOSConfigPrivilege in Add and SystemRecoveryConfigPrivilege in Set are
        // both refused with the same status, counted as exactly two.
        var (output, _) = Run(4, @"@(Add-HPEiLOFederationGroup $c -GroupName ops -GroupKey opskey123 -HostBIOSConfigPrivilege Yes; Set-HPEiLOFederationGroup $c -GroupName viewers -SystemRecoveryConfigPrivilege Yes) | % { 'status=' + $_.Status + ',' + $_.StatusInfo.Message }");
        Assert.Equal(2, output.Split("status=ERROR,Parameter is not supported in current version.").Length - 1);
    }

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void SetFederationMulticastChangesWhatGetFederationMulticastShows(int generation)
    {
        // The initial state is interval 600, both authentications Yes, scope Site and TTL 5. The
        // Set changes every shown value except DiscoveryAuthentication, which must stay Yes.
        const string Show = "$m = Get-HPEiLOFederationMulticast $c; 'multicast=' + $m.AnnouncementInterval + ',' + $m.DiscoveryAuthentication + ',' + $m.FederationAuthentication + ',' + $m.MulticastScope + ',' + $m.MulticastTTL";
        var (output, _) = Run(generation, Show + "\nSet-HPEiLOFederationMulticast $c -AnnouncementInterval Disabled -MulticastScope Link -MulticastTTL 9 -FederationAuthentication No\n" + Show);
        Assert.Contains("multicast=600,Yes,Yes,Site,5", output);
        Assert.Contains("multicast=Disabled,Yes,No,Link,9", output);
        Assert.DoesNotContain("[error]", output);
    }
}
