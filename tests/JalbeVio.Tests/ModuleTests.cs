/*
 * Each test runs pwsh through Host.Pwsh and checks the printed text. Tests that change files, such
 * as logs, the log config or the module info, first call Host.CopyModule so the changes stay in a
 * private copy passed as the module folder. The update tests rewrite ModuleContentURI in the
 * copy's module info. They point it either at a python http.server serving stubs/module-site on a
 * free loopback port, or at loopback port 1.
 */
namespace JalbeVio.Tests;

/// <summary>
/// The module's start and its local cmdlets: import, logging and module version.
/// </summary>
public class ModuleTests
{
    /// <summary>
    /// Used only to build the name of the module info file inside the copied module folder.
    /// </summary>
    const string Guid = "818075b3-6051-42ed-ae3d-239fbfa01c45";

    [Fact]
    public void ImportListsTheJoinedCmdlets()
    {
        var (output, _) = Host.Pwsh("(Get-Command -Module JalbeVio).Name");
        foreach (string name in new[] { "Enable-HPEiLOLog", "Disable-HPEiLOLog", "Clear-HPEiLOLog", "Get-HPEiLOModuleVersion", "Update-HPEiLOModuleVersion", "Test-HPEiLOConnection" })
        {
            Assert.Contains(name, output);
        }
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void LoggingIsEnabledDisabledAndCleared()
    {
        string module = Host.CopyModule();
        // Split-Path $first gives the log folder. files=2 shows that the second Enable created a
        // new file rather than reusing the first.
        var (output, _) = Host.Pwsh(@"
            $first = (Enable-HPEiLOLog).LogFilePath
            'exists=' + (Test-Path $first)
            Disable-HPEiLOLog
            Start-Sleep -Milliseconds 20
            $second = (Enable-HPEiLOLog).LogFilePath
            'files=' + (Get-ChildItem (Split-Path $first)).Count
            Clear-HPEiLOLog -Last 1
            'after-last=' + ((Get-ChildItem (Split-Path $first)).Name -join ',')
            Clear-HPEiLOLog -Force
            'after-force=' + (Get-ChildItem (Split-Path $first)).Count", module);
        Assert.Contains("exists=True", output);
        Assert.Contains("Logging is disabled.", output);
        Assert.Contains("files=2", output);
        // The pattern ends at the line break, so a second comma-joined name after the first would
        // fail the match: -Last 1 must leave exactly one file.
        Assert.Matches(@"after-last=JalbeVio_\d+_\d+\.log\r?\n", output);
        Assert.Contains("after-force=0", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void EnableLogFailsWithoutItsConfigFile()
    {
        string module = Host.CopyModule();
        // The file is removed from the private copy only; the built module keeps it.
        File.Delete(Path.Combine(module, "Log4Net.config"));
        var (output, _) = Host.Pwsh("Enable-HPEiLOLog", module);
        Assert.Contains("Log4Net.config was not found", output);
    }

    [Theory]
    [InlineData("same", "The installed module version 2.0.0.0 is the latest version.")]
    [InlineData("newer", "A newer version of the JalbeVio module is available")]
    public void UpdateModuleVersionComparesWithThePublishedVersion(string site, string expected)
    {
        string module = Host.CopyModule();
        string info = Path.Combine(module, $"JalbeVio_{Guid}_ModuleInfo.xml");
        // Port 0 lets the OS choose a free port. Host.Start reads it from the line after the ready
        // prefix, and the site folder name becomes the URL path.
        using var server = Host.Start("-m http.server 0 --bind 127.0.0.1", "Serving HTTP on 127.0.0.1 port ", Path.Combine(Host.Root, "stubs", "module-site"));
        File.WriteAllText(info, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(info), "<ModuleContentURI>.*</ModuleContentURI>", $"<ModuleContentURI>http://127.0.0.1:{server.Port}/{site}/</ModuleContentURI>"));
        // "n" and a newline are fed on standard input so that a question from the cmdlet gets an
        // answer. Both streams are searched because the message may appear on either.
        var (output, errors) = Host.Pwsh("Update-HPEiLOModuleVersion", module, "n\n");
        Assert.Contains(expected, output + errors);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void UpdateModuleVersionReportsAnUnreachableSite()
    {
        string module = Host.CopyModule();
        string info = Path.Combine(module, $"JalbeVio_{Guid}_ModuleInfo.xml");
        // Port 1 on loopback is expected to have no listener, so the cmdlet's failure must surface
        // as an "[error]" line.
        File.WriteAllText(info, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(info), "<ModuleContentURI>.*</ModuleContentURI>", "<ModuleContentURI>http://127.0.0.1:1/</ModuleContentURI>"));
        var (output, _) = Host.Pwsh("Update-HPEiLOModuleVersion", module);
        Assert.Contains("[error]", output);
    }

    [Fact]
    public void GetModuleVersionStopsAtTheWindowsRegistry()
    {
        var (output, _) = Host.Pwsh("Get-HPEiLOModuleVersion");
        // The expected text is a platform error, so this test relies on running where the registry
        // is unavailable.
        Assert.Contains("Registry is not supported on this platform", output);
    }
}
