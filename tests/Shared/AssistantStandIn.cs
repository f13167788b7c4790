// Test helper: runs the Workplace Assistant stand-in (stubs/WorkplaceAssistant) as a child process
// on its own port and store folder, under the test run's HOME; Dispose stops it.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;

// The stand-in writes the one $HOME/.workplaceassistant/.lockproperties: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
[assembly: AssistantDirBeforeTests]

// LogUtil's static constructor needs the assistant folder: it is made before every test.
[AttributeUsage(AttributeTargets.Assembly)]
public sealed class AssistantDirBeforeTestsAttribute : Xunit.Sdk.BeforeAfterTestAttribute
{
    public override void Before(MethodInfo test)
    {
        Directory.CreateDirectory(AssistantStandIn.AssistantDir);
    }
}

public sealed class AssistantStandIn : IDisposable
{
    public static readonly string AssistantDir = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".workplaceassistant");

    public readonly string Store = Path.Combine(Path.GetTempPath(), "store-" + Guid.NewGuid().ToString("N"));
    private readonly Process process;
    private readonly StringBuilder output = new StringBuilder();

    public AssistantStandIn(params string[] options)
    {
        Directory.CreateDirectory(Store);
        string lockProperties = Path.Combine(AssistantDir, ".lockproperties");
        File.Delete(lockProperties);

        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        ProcessStartInfo start = new ProcessStartInfo("mono",
            "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WorkplaceAssistant.exe") + "\" \"" + Store + "\" --port " + port + " " + string.Join(" ", options));
        start.UseShellExecute = false;
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        start.RedirectStandardError = true;
        process = Process.Start(start);
        process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
        process.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();

        for (DateTime end = DateTime.Now.AddSeconds(30); ; Thread.Sleep(100))
        {
            if (process.HasExited || DateTime.Now > end)
            {
                Dispose();
                throw new InvalidOperationException("The assistant stand-in did not start: " + Output);
            }
            if (File.Exists(lockProperties))
            {
                try { new TcpClient("127.0.0.1", port).Close(); break; }
                catch (SocketException) { }
            }
        }
    }

    // What the stand-in printed, one line per call.
    public string Output
    {
        get { lock (output) return output.ToString(); }
    }

    // Puts a file into the store: "workspace/file" (its content names it); a workspace: "workspace/".
    public string Put(string relative)
    {
        string path = Path.Combine(Store, relative);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        if (!relative.EndsWith("/")) File.WriteAllText(path, "content of " + relative);
        return path;
    }

    // The answers to the next dialogs, one a line.
    public void Choose(params string[] lines)
    {
        File.AppendAllLines(Path.Combine(Store, "choices"), lines);
    }

    public void Dispose()
    {
        // End of standard input stops the stand-in.
        try { process.StandardInput.Close(); } catch (Exception) { }
        if (!process.WaitForExit(10000)) process.Kill();
        process.WaitForExit();
        try { Directory.Delete(Store, true); } catch (Exception) { }
    }
}
