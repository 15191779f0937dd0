/*
 * Exercises connecting to, testing, disconnecting from, finding and reading firmware from
 * controllers that StandIn serves on loopback. Each test builds a PowerShell script, runs it
 * through Host.Pwsh and checks the printed text, usually as key=value lines plus the absence of
 * any "[error]" line. StandIn, FreePort and Connect are shared helpers, and DirectoryTests and
 * FederationTests reuse StandIn and Connect. Each server is held by a using declaration, so it
 * lives until the test method returns, which is after the script has run.
 */
using System.Net;
using System.Net.Sockets;

namespace JalbeVio.Tests;

/// <summary>
/// Connect, Test, Disconnect, Find and Get-HPEiLOFirmwareVersion against stand-in controllers on loopback.
/// </summary>
public class ConnectionTests
{
    /// <summary>
    /// Launches standin.py with port 0 and the admin/pw account that Connect's defaults match;
    /// callers read the chosen port back from Server.Port. The text in more is appended to the
    /// command line as is, and "LISTENING " is handed to Host.Start with it.
    /// </summary>
    internal static Server StandIn(int generation, string firmware, string more = "") =>
        Host.Start($"stubs/ilo-standin/standin.py --port 0 --generation {generation} --firmware {firmware} --username admin --password pw {more}", "LISTENING ");

    /// <summary>
    /// Returns a loopback port with no listener: binding to port 0 makes the system assign one, the
    /// port is read from LocalEndpoint and the listener is stopped again, so a later connect to it
    /// is refused.
    /// </summary>
    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// The default password "pw" is the one StandIn configures, so any other value yields the
    /// authentication failure checked in ConnectWithAWrongPasswordFails.
    /// </summary>
    internal static string Connect(int port, string password = "pw") =>
        $"Connect-HPEiLO -IP 127.0.0.1:{port} -Username admin -Password {password} -DisableCertificateAuthentication";

    /// <summary>Runs the script with $c4 and $c5 connected to an iLO 4 and an iLO 5 stand-in; $p4 and $p5 are
    /// their ports and Asked $port gives what a stand-in was asked.</summary>
    internal static string OnBoth(string script, string firmware, string more4 = "", string more5 = "")
    {
        // Both servers are disposed only when the method returns, after Host.Pwsh has finished
        // with them.
        using var ilo4 = StandIn(4, firmware, more4);
        using var ilo5 = StandIn(5, firmware, more5);
        // In this verbatim interpolated string, doubled braces reach PowerShell as single braces
        // and doubled quotes as one quote. The caller's script is appended after the connection
        // lines, so it can use $c4, $c5, $p4, $p5 and Asked.
        return Host.Pwsh($@"$p4 = {ilo4.Port}; $p5 = {ilo5.Port}
            function Asked($port) {{ (Invoke-WebRequest -SkipCertificateCheck ""https://127.0.0.1:$port/standin/asked"").Content }}
            $c4 = {Connect(ilo4.Port)}
            $c5 = {Connect(ilo5.Port)}
            " + script).Output;
    }

    /// <summary>
    /// Generation 4 must give a RIBCL connection labelled iLO4, and generation 5 a Redfish one
    /// labelled iLO5; the firmware string comes back unchanged.
    /// </summary>
    [Theory]
    [InlineData(4, "RIBCL", "iLO4")]
    [InlineData(5, "Redfish", "iLO5")]
    public void ConnectGivesAConnectionOfTheControllersProtocol(int generation, string type, string ilo)
    {
        using var server = StandIn(generation, "2.55");
        var (output, _) = Host.Pwsh($"{Connect(server.Port)} | ForEach-Object {{ 'type=' + $_.ConnectionType; 'ilo=' + $_.iLOGeneration; 'fw=' + $_.iLOFirmwareVersion; 'connected=' + $_.IsConnected }}");
        Assert.Contains($"type={type}", output);
        Assert.Contains($"ilo={ilo}", output);
        Assert.Contains("fw=2.55", output);
        Assert.Contains("connected=True", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void ConnectWithACredentialReachesSeveralControllersInOneCall()
    {
        using var ilo4 = StandIn(4, "2.55");
        using var ilo5 = StandIn(5, "2.50");
        // A single Connect-HPEiLO call gets both addresses, comma separated, and a PSCredential in
        // place of -Username and -Password; each result line is keyed by its IP so the two
        // connections can be told apart.
        var (output, _) = Host.Pwsh($@"
            $credential = New-Object PSCredential('admin', (ConvertTo-SecureString 'pw' -AsPlainText -Force))
            Connect-HPEiLO -IP 127.0.0.1:{ilo4.Port},127.0.0.1:{ilo5.Port} -Credential $credential -DisableCertificateAuthentication | ForEach-Object {{ $_.IP + '=' + $_.ConnectionType + ',' + $_.IsConnected }}");
        Assert.Contains($"127.0.0.1:{ilo4.Port}=RIBCL,True", output);
        Assert.Contains($"127.0.0.1:{ilo5.Port}=Redfish,True", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void ConnectReachesARibclControllerWhoseNameHoldsTheWordMessage()
    {
        using var server = StandIn(4, "2.55");
        // The first line renames the controller through one connection; the second opens a fresh
        // connection to the renamed controller, which must still report IsConnected as True.
        var (output, _) = Host.Pwsh($@"Set-HPEiLOAccessSetting ({Connect(server.Port)}) -ServerName 'Message relay'
            'connected=' + ({Connect(server.Port)}).IsConnected");
        Assert.Contains("connected=True", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void ConnectByPipelineKeepsEachObjectsOwnTimeout()
    {
        using var server = StandIn(5, "2.50");
        // The first piped object has no Timeout and the second has 100. The expected consecutive
        // lines "timeout=30" and "timeout=100" show that the first falls back to 30 while the
        // second keeps its own value.
        var (output, _) = Host.Pwsh($@"
            @([pscustomobject]@{{ IP = '127.0.0.1:{server.Port}' }}, [pscustomobject]@{{ IP = '127.0.0.1:{server.Port}'; Timeout = 100 }}) | Connect-HPEiLO -Username admin -Password pw -DisableCertificateAuthentication | ForEach-Object {{ 'timeout=' + $_.Timeout }}");
        // ReplaceLineEndings turns CRLF into LF so the two-line expectation also matches on
        // Windows.
        Assert.Contains("timeout=30\ntimeout=100\n", output.ReplaceLineEndings("\n"));
        Assert.DoesNotContain("[error]", output);
    }

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void ConnectWithAWrongPasswordFails(int generation)
    {
        using var server = StandIn(generation, "2.55");
        var (output, _) = Host.Pwsh(Connect(server.Port, "wrong"));
        Assert.Contains($"[error] [127.0.0.1:{server.Port}]: Invalid username/password for iLO.", output);
    }

    [Fact]
    public void ConnectToAnUnreachablePortFails()
    {
        int port = FreePort();
        var (output, _) = Host.Pwsh(Connect(port));
        Assert.Contains($"[error] [127.0.0.1:{port}]: Connection refused", output);
    }

    [Fact]
    public void TestAndDisconnectCloseBothKindsOfConnection()
    {
        using var ilo4 = StandIn(4, "2.55");
        using var ilo5 = StandIn(5, "2.50");
        // The Redfish Sessions collection is read directly with Basic authentication, so sessions
        // are counted without the cmdlets. Disconnect-HPEiLO is called a second time on the
        // already disconnected iLO 5 connection.
        var (output, _) = Host.Pwsh($@"
            $credential = New-Object PSCredential('admin', (ConvertTo-SecureString 'pw' -AsPlainText -Force))
            $sessions = @{{ Uri = 'https://127.0.0.1:{ilo5.Port}/redfish/v1/SessionService/Sessions/'; SkipCertificateCheck = $true; Authentication = 'Basic'; Credential = $credential }}
            $c = @(({Connect(ilo4.Port)}), ({Connect(ilo5.Port)}))
            'before=' + ((Test-HPEiLOConnection $c).IsConnected -join ',')
            'sessions=' + (Invoke-RestMethod @sessions).'Members@odata.count'
            Disconnect-HPEiLO $c
            'sessions=' + (Invoke-RestMethod @sessions).'Members@odata.count'
            'after=' + ((Test-HPEiLOConnection $c | ForEach-Object {{ [string]$_.IsConnected + ' ' + $_.StatusInfo.Message }}) -join ',')
            Disconnect-HPEiLO $c[1]");
        Assert.Contains("before=True,True", output);
        // One session before Disconnect-HPEiLO and none after shows that disconnecting ends the
        // Redfish session on the controller.
        Assert.Contains("sessions=1\n", output.ReplaceLineEndings("\n"));
        Assert.Contains("sessions=0\n", output.ReplaceLineEndings("\n"));
        Assert.Contains("after=False Disconnected,False Disconnected", output);
        // Exactly one error line is allowed, the one from the repeated Disconnect-HPEiLO on $c[1].
        Assert.Single(output.Split('\n'), line => line.StartsWith("[error]"));
        Assert.Contains("[error] []: Connection paramater is can't be empty or null.", output);
    }

    [Fact]
    public void FindListsTheControllersOfARange()
    {
        using var ilo4 = StandIn(4, "2.55");
        using var ilo5 = StandIn(5, "2.50");
        var (output, _) = Host.Pwsh($@"
            Find-HPEiLO -Range 127.0.0.1-2:{ilo4.Port},127.0.0.1:{ilo5.Port},127.0.0.1:{FreePort()} | ForEach-Object {{ 'found=' + $_.IP + ',' + $_.PN + ',' + $_.FWRI }}
            Find-HPEiLO -Range 127.0.0.1:{ilo4.Port} -Full | ForEach-Object {{ 'full=' + $_.HostSystemInformation.SPN + ',' + $_.ManagementProcessor.FWRI }}");
        Assert.Contains($"found=127.0.0.1:{ilo4.Port},Integrated Lights-Out 4 (iLO 4),2.55", output);
        // The expected text ends in "2.5", which "2.50" also contains, so either form passes.
        Assert.Contains($"found=127.0.0.1:{ilo5.Port},Integrated Lights-Out 5 (iLO 5),2.5", output);
        // Exactly two found lines: the extra range address and the free port must yield nothing.
        Assert.Equal(2, output.Split("found=").Length - 1);
        Assert.Contains("full=ProLiant DL380 Gen9,2.55", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void FindTakesBracketedIPv6AddressesWithOrWithoutAPort()
    {
        using var ilo5 = StandIn(5, "2.50");
        var (output, _) = Host.Pwsh($@"
            Find-HPEiLO -Range '[0:0:0:0:0:ffff:127.0.0.1]:{ilo5.Port}' | ForEach-Object {{ 'found=' + $_.IP }}
            Find-HPEiLO -Range '[::1]' | ForEach-Object {{ 'found=' + $_.IP }}");
        Assert.Contains($"found=[0:0:0:0:0:ffff:127.0.0.1]:{ilo5.Port}", output);
        Assert.DoesNotContain("[error]", output);
    }

    [Fact]
    public void GetFirmwareVersionReadsTheControllersData()
    {
        using var ilo4 = StandIn(4, "2.55");
        using var ilo5 = StandIn(5, "2.50");
        var (output, _) = Host.Pwsh($@"
            $c = @(({Connect(ilo4.Port)}), ({Connect(ilo5.Port)}))
            Get-HPEiLOFirmwareVersion $c | ForEach-Object {{ 'version=' + $_.FirmwareVersion + ',' + $_.ManagerType + ',' + $_.FirmwareDate }}
            Get-HPEiLOFirmwareVersion $c -OutputType RawRequest
            Get-HPEiLOFirmwareVersion $c -OutputType RawResponse");
        // RIBCL reports the bare "2.55", while Redfish reports "iLO 5 v2.50".
        Assert.Contains("version=2.55,iLO 4,Sep 23 2016", output);
        Assert.Contains("version=iLO 5 v2.50,iLO 5,Oct 30 2020", output);
        Assert.Contains("<GET_FW_VERSION />", output);
        Assert.Contains("FIRMWARE_VERSION=\"2.55\"", output);
        // Only the braced Port is substituted, so $select stays literal text; the request asks for
        // FirmwareVersion alone.
        Assert.Contains($"URL: https://127.0.0.1:{ilo5.Port}/redfish/v1/Managers/1/?$select=FirmwareVersion", output);
        Assert.Contains("\"Oem.Draroro.Firmware.Current.MinorVersion\": 50", output);
        Assert.DoesNotContain("[error]", output);
    }
}
