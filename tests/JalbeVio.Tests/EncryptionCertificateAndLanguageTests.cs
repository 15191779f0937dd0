/*
 * Runs HPE iLO cmdlet scripts in PowerShell against controllers started per test, writing a
 * setting and then reading it back. Each test asserts on the printed text. Most scenarios run once
 * on generation 4 and once on generation 5, and the expected words differ between the two. Run
 * starts the server, binds the connection to $c and returns the server so the caller disposes it
 * after the assertions. Tests that read a setting back also check that no "[error]" line was
 * printed.
 */
namespace JalbeVio.Tests;

/// <summary>
/// Encryption, certificates, banner, hot keys, language and asset tag against stand-in controllers: RIBCL on an iLO 4, Redfish on an iLO 5.
/// </summary>
public class EncryptionCertificateAndLanguageTests
{
    /// <summary>
    /// Starts a server of the given generation with "2.55" and runs the script through Host.Pwsh.
    /// The script is prefixed with an assignment to $c so every script line can use that
    /// connection. The second value from Pwsh is discarded.
    /// </summary>
    static (string Output, Server Server) Run(int generation, string script)
    {
        var server = ConnectionTests.StandIn(generation, "2.55");
        var (output, _) = Host.Pwsh($"$c = {ConnectionTests.Connect(server.Port)}\n" + script);
        return (output, server);
    }

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void SetAssetTagIsReadBackByGet(int generation)
    {
        // The tag starts empty, so the first line printed is just "before=" followed by a line
        // break.
        var (output, server) = Run(generation, @"
            'before=' + (Get-HPEiLOAssetTag $c).AssetTag
            Set-HPEiLOAssetTag $c -AssetTag 'Rack 12-B'
            'after=' + (Get-HPEiLOAssetTag $c).AssetTag");
        using (server)
        {
            // Line endings are normalised first so the empty-value check also matches CRLF output.
            Assert.Contains("before=\n", output.ReplaceLineEndings("\n"));
            Assert.Contains("after=Rack 12-B", output);
            Assert.DoesNotContain("[error]", output);
        }
    }

    [Fact]
    public void SetAssetTagOnRibclSendsAnAmpersandEscaped()
    {
        // With -OutputType RawRequest the cmdlet prints the request text, so the test can inspect
        // the XML built for RIBCL.
        var (output, server) = Run(4, "Set-HPEiLOAssetTag $c -AssetTag 'Tom & Jerry' -OutputType RawRequest");
        using (server)
        {
            // The ampersand must reach the attribute as &amp;, as XML requires inside a quoted
            // attribute value.
            Assert.Contains("<SET_ASSET_TAG VALUE=\"Tom &amp; Jerry\" />", output);
        }
    }

    /// <summary>
    /// Each generation has its own state names. Setting FIPS on generation 4 reads back as
    /// "Enabled" from "Disabled", while generation 5 moves from "Production" to "HighSecurity".
    /// </summary>
    [Theory]
    [InlineData(4, "FIPS", "Disabled", "Enabled")]
    [InlineData(5, "HighSecurity", "Production", "HighSecurity")]
    public void SetEncryptionSettingIsReadBackByGet(int generation, string state, string before, string after)
    {
        var (output, server) = Run(generation, $@"
            'before=' + (Get-HPEiLOEncryptionSetting $c).SecurityState
            Set-HPEiLOEncryptionSetting $c -SecurityState {state} -Confirm:$false
            'after=' + (Get-HPEiLOEncryptionSetting $c).SecurityState");
        using (server)
        {
            Assert.Contains($"before={before}", output);
            Assert.Contains($"after={after}", output);
            Assert.DoesNotContain("[error]", output);
        }
    }

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void SetHotKeyConfigIsReadBackByGet(int generation)
    {
        // The leading comma wraps each key list in a one-element outer array, so PowerShell passes
        // a list of lists instead of unrolling it. $none reuses that shape for every slot that has
        // no keys.
        var (output, server) = Run(generation, @"
            $none = ,@('NONE')
            Set-HPEiLOHotKeyConfig $c -CtrlT (,@('ALT', 'F1')) -CtrlU $none -CtrlV $none -CtrlW $none -CtrlX $none -CtrlY (,@('CTRL', 'ESC', 'L_SHIFT'))
            Get-HPEiLOHotKeyConfig $c | ForEach-Object { 'keys=' + $_.CtrlT + ';' + $_.CtrlU + ';' + $_.CtrlY }");
        using (server)
        {
            // Each slot's keys print comma-joined and the slots are separated by ';', so CtrlT
            // shows as "ALT,F1".
            Assert.Contains("keys=ALT,F1;NONE;CTRL,ESC,L_SHIFT", output);
            Assert.DoesNotContain("[error]", output);
        }
    }

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void SetLoginSecurityBannerIsReadBackByGet(int generation)
    {
        var (output, server) = Run(generation, @"
            Get-HPEiLOLoginSecurityBanner $c | ForEach-Object { 'before=' + $_.SecurityMessageEnabled + ',' + $_.SecurityMessageText }
            Set-HPEiLOLoginSecurityBanner $c -SecurityMessageEnabled Yes -SecurityMessageText 'Lab system: use with care'
            Get-HPEiLOLoginSecurityBanner $c | ForEach-Object { 'after=' + $_.SecurityMessageEnabled + ',' + $_.SecurityMessageText }");
        using (server)
        {
            // The banner starts disabled with the text "Authorized use only", so both the flag and
            // the text must change.
            Assert.Contains("before=No,Authorized use only", output);
            Assert.Contains("after=Yes,Lab system: use with care", output);
            Assert.DoesNotContain("[error]", output);
        }
    }

    /// <summary>
    /// Writes a small file named lang_ja_&lt;guid&gt;.lpk in the temp folder and stores its path in
    /// $lpk. The GUID keeps concurrent runs from colliding. The string ends in a line break so
    /// scripts can be appended to it.
    /// </summary>
    const string LanguagePack = "$lpk = Join-Path ([IO.Path]::GetTempPath()) ('lang_ja_' + [guid]::NewGuid().ToString('N') + '.lpk'); Set-Content $lpk 'pack'\n";

    [Fact]
    public void LanguagePacksAreAddedSetAsDefaultAndRemovedOverRedfish()
    {
        // Two packs are added, ja and then ch. The expected list "en,ja,ch" shows en is present
        // from the start and the added languages follow in the order they were added.
        var (output, server) = Run(5, LanguagePack + @"
            Add-HPEiLOLanguagePack $c -Location $lpk -TPMEnabled | Out-Null
            $lpk2 = Join-Path ([IO.Path]::GetTempPath()) ('lang_ch_' + [guid]::NewGuid().ToString('N') + '.lpk'); Set-Content $lpk2 'pack'
            Add-HPEiLOLanguagePack $c -Location $lpk2 -TPMEnabled | Out-Null
            Set-HPEiLOLanguage $c -DefaultLanguage ja
            Get-HPEiLOLanguage $c | ForEach-Object { 'added=' + $_.DefaultLanguage + ':' + (($_.Languages | ForEach-Object Language) -join ',') }
            Remove-HPEiLOLanguagePack $c -Language ch
            'removed=' + ((Get-HPEiLOLanguage $c).Languages.Language -join ',')");
        using (server)
        {
            // The default changes to ja only through Set-HPEiLOLanguage, after both packs are
            // added.
            Assert.Contains("added=ja:en,ja,ch", output);
            Assert.Contains("removed=en,ja", output);
            Assert.DoesNotContain("[error]", output);
        }
    }

    [Fact]
    public void LanguagePackIsUploadedAndSetAsDefaultOverRibcl()
    {
        // This RIBCL run adds the pack without -TPMEnabled, unlike the Redfish test.
        var (output, server) = Run(4, LanguagePack + @"
            Add-HPEiLOLanguagePack $c -Location $lpk
            Set-HPEiLOLanguage $c -DefaultLanguage ja
            Get-HPEiLOLanguage $c | ForEach-Object { 'languages=' + $_.DefaultLanguage + ':' + (($_.Languages | ForEach-Object Language) -join ',') }");
        using (server)
        {
            Assert.Contains("languages=ja:en,ja", output);
            Assert.DoesNotContain("[error]", output);
        }
    }

    /// <summary>
    /// The status message after starting a request is a sentence on generation 4 and a message id
    /// on generation 5.
    /// </summary>
    [Theory]
    [InlineData(4, "The iLO subsystem is currently generating a Certificate Signing Request(CSR)")]
    [InlineData(5, "GeneratingCertificate")]
    public void StartCertificateSigningRequestMakesTheRequestGetReturns(int generation, string message)
    {
        var (output, server) = Run(generation, @"
            (Start-HPEiLOCertificateSigningRequest $c -State Karnataka -Country IN -City Bangalore -Organization 'Example Org' -OrganizationalUnit Lab -CommonName ilo.example.test).StatusInfo.Message
            (Get-HPEiLOCertificateSigningRequest $c).CertificateSigningRequest | openssl req -noout -subject");
        using (server)
        {
            Assert.Contains(message, output);
            Assert.Contains("subject=C = IN, ST = Karnataka, L = Bangalore, O = Example Org, OU = Lab, CN = ilo.example.test", output);
            Assert.DoesNotContain("[error]", output);
        }
    }

    /// <summary>
    /// Generation 4 only needs the "status=" prefix to appear; generation 5 must report a warning
    /// that the controller is resetting.
    /// </summary>
    [Theory]
    [InlineData(4, "status=")]
    [InlineData(5, "status=WARNING ImportCertSuccessfuliLOResetinProgress")]
    public void ImportCertificateSendsTheCertificate(int generation, string status)
    {
        var (output, server) = Run(generation, @"
            $pem = Join-Path ([IO.Path]::GetTempPath()) ([guid]::NewGuid().ToString('N') + '.pem')
            openssl req -x509 -newkey rsa:2048 -nodes -keyout /dev/null -out $pem -days 1 -subj /CN=ilo.example.test 2>$null
            $result = Import-HPEiLOCertificate $c -Certificate (Get-Content $pem -Raw)
            'status=' + $result.Status + ' ' + $result.StatusInfo.Message
            Import-HPEiLOCertificate $c -Certificate (Get-Content $pem -Raw) -OutputType RawRequest");
        using (server)
        {
            Assert.Contains(status, output);
            Assert.Contains("-----BEGIN CERTIFICATE-----", output);
            Assert.DoesNotContain("[error]", output);
        }
    }

    [Fact]
    public void FeaturesTheIlo4LacksAreRefusedBeforeAnyRequest()
    {
        // Each refused call returns a result object rather than writing an error, which is why no
        // "[error]" line is expected. The last line checks that the refused encryption change left
        // the state at "Disabled".
        var (output, server) = Run(4, @"
            'encryption=' + (Set-HPEiLOEncryptionSetting $c -SecurityState HighSecurity -Confirm:$false).StatusInfo.Message
            'remove=' + (Remove-HPEiLOLanguagePack $c -Language ja).StatusInfo.Message
            'csr=' + (Start-HPEiLOCertificateSigningRequest $c -State S -Country IN -City C -Organization O -CommonName x -IncludeiLOIP).StatusInfo.AffectedAttribute.Keys
            'fips=' + (Get-HPEiLOEncryptionSetting $c).SecurityState");
        using (server)
        {
            Assert.Contains("encryption=Value is not supported for parameter.", output);
            Assert.Contains("remove=Support for this feature is not available in this version of this cmdlet", output);
            Assert.Contains("csr=IncludeiLOIP", output);
            Assert.Contains("fips=Disabled", output);
            Assert.DoesNotContain("[error]", output);
        }
    }

    [Fact]
    public void LanguagePackLocationsAreChecked()
    {
        // The script tries three bad locations: a file with a .txt extension, a local path that
        // does not exist, and an HTTP URL.
        var (output, server) = Run(4, @"
            $txt = Join-Path ([IO.Path]::GetTempPath()) ([guid]::NewGuid().ToString('N') + '.txt'); Set-Content $txt 'x'
            Add-HPEiLOLanguagePack $c -Location $txt
            Add-HPEiLOLanguagePack $c -Location /no/such/lang_ja.lpk
            Add-HPEiLOLanguagePack $c -Location http://127.0.0.1/packs/lang_ja.lpk");
        using (server)
        {
            // Error lines carry the connection's address and port, followed by two spaces before
            // the message.
            Assert.Contains($"[error] [127.0.0.1:{server.Port}]:  Invalid file extension.", output);
            // Splitting on the message and subtracting one counts its occurrences: one for the
            // missing path and one for the URL.
            Assert.Equal(2, output.Split("The specified file is not available at specified location.").Length - 1);
        }
    }

    [Fact]
    public void RemovingALanguageThatIsNotInstalledGivesTheControllersAnswer()
    {
        // ch is not installed on a fresh generation 5 server. The controller's "not found" answer
        // comes back in StatusInfo without an error line.
        var (output, server) = Run(5, "(Remove-HPEiLOLanguagePack $c -Language ch).StatusInfo.Message");
        using (server)
        {
            Assert.Contains("Language is not found.", output);
            Assert.DoesNotContain("[error]", output);
        }
    }
}
