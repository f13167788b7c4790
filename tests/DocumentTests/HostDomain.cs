// Test helper: runs the example host in an AppDomain of its own, as Office runs in a process of its
// own: the add-ins' statics (the log, VSTO's Globals) start afresh, dialogs are closed and printed
// ("dialog TITLE"), and Dispose quits the host and unloads the domain, ending its threads.
using System;
using System.IO;

namespace DocumentTests
{
    public sealed class HostDomain : IDisposable
    {
        private readonly AppDomain domain;
        private readonly Runner runner;

        public HostDomain(string kind)
        {
            domain = AppDomain.CreateDomain(kind, null, AppDomain.CurrentDomain.SetupInformation);
            runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            runner.Start(kind);
        }

        // Runs the commands; what the host printed.
        public string Run(params string[] commands)
        {
            return runner.Run(commands);
        }

        // Runs an action on the host in its domain; the action must capture nothing.
        public void Call(Action<OfficeHost.OfficeHost> action)
        {
            runner.Call(action);
        }

        public void Dispose()
        {
            runner.Quit();
            AppDomain.Unload(domain);
        }

        public class Runner : MarshalByRefObject
        {
            private readonly StringWriter output = new StringWriter();
            private OfficeHost.OfficeHost host;

            public string Start(string kind)
            {
                host = OfficeHost.OfficeHost.Create(kind, output);
                return Do(host.Start);
            }

            public string Run(string[] commands)
            {
                return Do(() => Array.ForEach(commands, command => host.Execute(command)));
            }

            public void Call(Action<OfficeHost.OfficeHost> action)
            {
                action(host);
            }

            public string Quit()
            {
                return Do(host.Quit);
            }

            private string Do(Action action)
            {
                using (DialogCloser dialogs = new DialogCloser())
                {
                    action();
                    Array.ForEach(dialogs.Titles, title => output.WriteLine("dialog " + title));
                }
                string printed = output.ToString();
                output.GetStringBuilder().Clear();
                return printed;
            }
        }
    }
}
