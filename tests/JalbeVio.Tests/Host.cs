using System.Diagnostics;
using System.Text;

namespace JalbeVio.Tests;

/// <summary>
/// Runs scripts in the pinned pwsh against a copy of the built module, and starts the loopback servers of stubs/.
/// </summary>
public static class Host
{
    public static readonly string Root = FindRoot();

    static string FindRoot()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "JalbeVio.sln")))
        {
            dir = dir.Parent;
        }
        return dir.FullName;
    }

    /// <summary>The built module folder, in the configuration the tests were built in.</summary>
    public static string BuiltModule => Path.Combine(Root, "DRARORO.iLO", "bin", new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)).Parent.Name, "net10.0");

    /// <summary>A private copy of the module folder, so that log files and module data of one test do not meet another's.</summary>
    public static string CopyModule()
    {
        string target = Directory.CreateTempSubdirectory("jalbevio-").FullName;
        foreach (string file in Directory.GetFiles(BuiltModule, "*", SearchOption.AllDirectories))
        {
            string relative = Path.GetRelativePath(BuiltModule, file);
            if (relative.StartsWith("Logs"))
            {
                continue;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(target, relative)));
            File.Copy(file, Path.Combine(target, relative));
        }
        return target;
    }

    /// <summary>Runs the script after importing the module; returns what it wrote to the output and error streams.</summary>
    public static (string Output, string Errors) Pwsh(string script, string module = null, string input = "")
    {
        module ??= BuiltModule;
        string file = Path.Combine(Directory.CreateTempSubdirectory("jalbevio-script-").FullName, "run.ps1");
        File.WriteAllText(file, "$ErrorView = 'NormalView'; $PSStyle.OutputRendering = 'PlainText'\n"
            + $"Import-Module '{Path.Combine(module, "JalbeVio.psd1")}'\n"
            + "$Error.Clear()\ntry {\n" + script + "\n} catch { $_ | Out-String | Write-Host }\n$Error | ForEach-Object { '[error] ' + $_.ToString() }\n");
        var info = new ProcessStartInfo("dotnet", $"tool run pwsh -- -NoProfile -File \"{file}\"")
        {
            WorkingDirectory = Root,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        info.Environment["NO_COLOR"] = "1";
        using var process = Process.Start(info);
        var errors = new StringBuilder();
        process.ErrorDataReceived += (_, e) => { if (e.Data != null) lock (errors) errors.AppendLine(e.Data); };
        process.BeginErrorReadLine();
        process.StandardInput.Write(input);
        process.StandardInput.Close();
        var reading = process.StandardOutput.ReadToEndAsync();
        if (!process.WaitForExit(180_000))
        {
            process.Kill(true);
        }
        process.WaitForExit();
        string output = reading.Result;
        lock (errors) return (output, errors.ToString());
    }

    /// <summary>Runs the script with $c holding one connection per stand-in started with the given generation,firmware pairs.</summary>
    internal static string Run(string script, params string[] controllers)
    {
        var servers = controllers.Select(c => c.Split(',')).Select(c => ConnectionTests.StandIn(int.Parse(c[0]), c[1])).ToList();
        try
        {
            string connect = string.Join(", ", servers.Select(s => "(" + ConnectionTests.Connect(s.Port) + ")"));
            return Host.Pwsh($"$c = @({connect})\n{script}").Output;
        }
        finally
        {
            servers.ForEach(s => s.Dispose());
        }
    }

    /// <summary>Starts a program of stubs/ that prints a line naming its port when ready.</summary>
    public static Server Start(string arguments, string readyPrefix, string workingDirectory = null)
    {
        var info = new ProcessStartInfo("python3", arguments)
        {
            WorkingDirectory = workingDirectory ?? Root,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        info.Environment["PYTHONUNBUFFERED"] = "1";
        var process = Process.Start(info);
        process.BeginErrorReadLine();
        string line;
        while ((line = process.StandardOutput.ReadLine()) != null && !line.StartsWith(readyPrefix))
        {
        }
        if (line == null)
        {
            throw new InvalidOperationException("stand-in did not start: python3 " + arguments);
        }
        int port = int.Parse(line.Substring(readyPrefix.Length).Trim().Split(' ')[0]);
        return new Server(process, port);
    }
}

public sealed class Server : IDisposable
{
    readonly Process process;

    public Server(Process process, int port)
    {
        this.process = process;
        Port = port;
    }

    public int Port { get; }

    public void Dispose()
    {
        try { process.Kill(true); } catch (InvalidOperationException) { }
        process.Dispose();
    }
}
