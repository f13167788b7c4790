// The Outlook add-ins' tests share one process, where each add-in's ThisAddIn starts only once
// (Globals) and 004's LogUtil is one log that an add-in's shutdown closes. So the tests of the
// "Outlook" collection share the example hosts and the assistant stand-in, and the hosts are shut
// down only when the whole collection is done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;

[CollectionDefinition("Outlook")]
public class OutlookCollection : ICollectionFixture<OutlookHosts>
{
}

public sealed class OutlookHosts : IDisposable
{
    private readonly Dictionary<string, OfficeHost.OfficeHost> hosts = new Dictionary<string, OfficeHost.OfficeHost>();
    private readonly Dictionary<string, StringWriter> outputs = new Dictionary<string, StringWriter>();

    // Tests may stop it and start another.
    public AssistantStandIn Assistant = new AssistantStandIn();

    // The host of that kind, started on first use.
    public OfficeHost.OfficeHost Host(string kind)
    {
        if (!hosts.ContainsKey(kind))
        {
            outputs[kind] = new StringWriter();
            hosts[kind] = OfficeHost.OfficeHost.Create(kind, outputs[kind]);
            hosts[kind].Start();
        }
        return hosts[kind];
    }

    // Runs the commands on the host of that kind and returns what it printed.
    public string Run(string kind, params string[] commands)
    {
        Host(kind);
        outputs[kind].GetStringBuilder().Clear();
        foreach (string command in commands)
        {
            hosts[kind].Execute(command);
        }
        return outputs[kind].ToString();
    }

    // "enabled" or "disabled": the state `show` gives the control of that caption in that bar of
    // the active window; null when it shows none.
    public string State(string kind, string bar, string caption)
    {
        foreach (string line in Run(kind, "show").Split('\n'))
        {
            if (line.StartsWith("bar " + bar + " ") && line.Contains(" > \"" + caption + "\" tag="))
            {
                return line.Contains(" enabled") ? "enabled" : "disabled";
            }
        }
        return null;
    }

    // Waits until the control has that state; the assistant poller looks every five seconds.
    public void WaitFor(string kind, string bar, string caption, string state)
    {
        for (DateTime end = DateTime.Now.AddSeconds(8); State(kind, bar, caption) != state; Thread.Sleep(100))
        {
            Assert.True(DateTime.Now < end, caption + " in " + bar + " is not " + state);
        }
    }

    public void Dispose()
    {
        foreach (OfficeHost.OfficeHost host in hosts.Values)
        {
            host.Quit();
        }
        Assistant.Dispose();
    }
}
