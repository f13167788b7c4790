// Stand-in for the Workplace Assistant, the local helper service the add-ins call over SOAP.
// Usage: WorkplaceAssistant STORE [--port N] [--offline] [--no-mail]
// STORE holds the Workplace server's content, one folder per workspace; STORE/choices holds the
// answers a user would give the assistant's dialogs, one line per dialog, taken in order (none
// left: cancelled, the call returns null). Working copies go to $HOME/.workplaceassistant/WS/FILE.
// It listens on 127.0.0.1, writes .lockproperties, prints one line per call and stops on Ctrl+C
// or end of standard input. Wire format: SOAP 1.1 document/literal wrapped, as the proxies'
// attributes set it: <opResponse><opResult> in the service namespace, complex results with
// unqualified child elements, arrays in results as repeated elements.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

class WorkplaceAssistant
{
    const string SOAP_NS = "http://schemas.xmlsoap.org/soap/envelope/";
    const string ASSISTANT_NS = "http://assistant.base.workplace/";
    const string MAIL_NS = "http://mail.base.workplace/";
    const string MAIL_BUNDLE = "com.ralrerio.workplace.mail.plugin-assistant";
    static readonly object VOID = new object();

    static string store, assistantDir;
    static bool offline, noMail;
    static int nextChoice;
    // working copy path -> "workspace/file" in the store
    static Dictionary<string, string> copies = new Dictionary<string, string>();
    static HashSet<string> locked = new HashSet<string>();
    static Dictionary<string, string> open = new Dictionary<string, string>();

    static int Main(string[] args)
    {
        int port = 0;
        bool usage = args.Length == 0 || !Directory.Exists(args[0]);
        for (int i = 1; i < args.Length; i++)
        {
            if (args[i] == "--port" && i + 1 < args.Length) usage |= !int.TryParse(args[++i], out port);
            else if (args[i] == "--offline") offline = true;
            else if (args[i] == "--no-mail") noMail = true;
            else usage = true;
        }
        if (usage)
        {
            Console.Error.WriteLine("usage: WorkplaceAssistant STORE [--port N] [--offline] [--no-mail]  (STORE: an existing folder)");
            return 2;
        }
        store = Path.GetFullPath(args[0]);
        if (port == 0)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();

        assistantDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".workplaceassistant");
        Directory.CreateDirectory(assistantDir);
        File.WriteAllText(Path.Combine(assistantDir, ".lockproperties"), "web.remote.host=127.0.0.1\nweb.remote.port=" + port + "\n");
        Console.WriteLine("WorkplaceAssistant on 127.0.0.1:" + port + ", store " + store + (offline ? ", offline" : "") + (noMail ? ", no mail" : ""));

        Thread server = new Thread(delegate()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { break; }
                Serve(context);
            }
        });
        server.IsBackground = true;
        server.Start();

        ManualResetEvent stop = new ManualResetEvent(false);
        Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e) { e.Cancel = true; stop.Set(); };
        Thread input = new Thread(delegate() { while (Console.In.ReadLine() != null) { } stop.Set(); });
        input.IsBackground = true;
        input.Start();
        stop.WaitOne();
        listener.Close();
        Console.WriteLine("WorkplaceAssistant stopped");
        return 0;
    }

    static void Serve(HttpListenerContext context)
    {
        string op = "?", call = "?", printed;
        byte[] answer;
        int status = 200;
        try
        {
            XmlDocument request = new XmlDocument();
            request.Load(context.Request.InputStream);
            XmlElement body = (XmlElement)request.DocumentElement.GetElementsByTagName("Body", SOAP_NS)[0];
            XmlElement opElement = body.ChildNodes.OfType<XmlElement>().First();
            op = opElement.LocalName;
            List<XmlElement> args = opElement.ChildNodes.OfType<XmlElement>().ToList();
            call = op + "(" + string.Join(", ", args.Select(Show).ToArray()) + ")";
            string path = context.Request.Url.AbsolutePath;
            object result;
            if (path == "/services/WorkplaceAssistant" && opElement.NamespaceURI == ASSISTANT_NS)
                result = Assistant(op, args);
            else if (path == "/osgi/axis/services/Mail" && opElement.NamespaceURI == MAIL_NS && !noMail)
                result = Mail(op, args);
            else
                throw new ArgumentException("No service for {" + opElement.NamespaceURI + "}" + op + " at " + path);
            string ns = opElement.NamespaceURI;
            answer = Envelope(delegate(XmlWriter w)
            {
                w.WriteStartElement("w", op + "Response", ns);
                if (result != null && result != VOID)
                {
                    w.WriteStartElement("w", op + "Result", ns);
                    if (result is List<string[]>)
                        foreach (string[] field in (List<string[]>)result)
                            w.WriteElementString(field[0], "", field[1]);
                    else
                        w.WriteString(Text(result));
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            });
            printed = result == VOID ? "ok, " + State(Arg(args, 0)) : result is List<string[]>
                ? "{" + string.Join(", ", ((List<string[]>)result).Select(f => f[0] + "=" + f[1]).ToArray()) + "}" : Text(result);
        }
        catch (Exception e)
        {
            status = 500;
            string code = e is ArgumentException ? "soap:Client" : "soap:Server";
            answer = Envelope(delegate(XmlWriter w)
            {
                w.WriteStartElement("soap", "Fault", SOAP_NS);
                w.WriteElementString("faultcode", "", code);
                w.WriteElementString("faultstring", "", e.Message);
                w.WriteElementString("detail", "", ""); // SOAP 1.1: a fault of the body's processing has a detail
                w.WriteEndElement();
            });
            printed = "fault: " + e.Message;
        }
        Console.WriteLine(call + " -> " + printed);
        try
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = answer.Length;
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }
        catch (Exception e)
        {
            Console.WriteLine("  (answer not sent: " + e.Message + ")");
        }
    }

    static object Assistant(string op, List<XmlElement> args)
    {
        switch (op)
        {
            case "test":
                return true;
            case "isAssistantOnline":
                return !offline;
            case "isBundleActive":
                return Arg(args, 0) == MAIL_BUNDLE && !noMail;
            case "loadWorkplaceFile":
            {
                string[] extensions = Array(args, 0);
                string choice = Choice();
                if (choice == null) return null;
                string source = StoreFile(choice, true);
                CheckExtension(choice, extensions);
                return HandOut(source, choice);
            }
            case "isAssistantFile":
                return copies.ContainsKey(Full(Arg(args, 0)));
            case "synchronizeLock":
                locked.Add(WorkingCopy(Arg(args, 0)));
                return VOID;
            case "releaseWorkplaceFile":
                locked.Remove(WorkingCopy(Arg(args, 0)));
                return VOID;
            case "markOpen":
                open[WorkingCopy(Arg(args, 0))] = Arg(args, 1);
                return VOID;
            case "markClosed":
                open.Remove(WorkingCopy(Arg(args, 0)));
                return VOID;
            case "saveWorkplaceFile":
            {
                string copy = WorkingCopy(Arg(args, 0));
                File.Copy(copy, StoreFile(copies[copy], true), true);
                return VOID;
            }
            case "selectWorkplaceFileForPublication":
            {
                string[] extensions = Array(args, 0);
                string choice = Choice();
                if (choice == null) return null;
                if (Path.GetExtension(choice) == "") choice += "." + Arg(args, 1);
                StoreFile(choice, false);
                CheckExtension(choice, extensions);
                return new List<string[]> { new[] { "fileName", Path.GetFileName(choice) }, new[] { "identifier", choice } };
            }
            case "publishWorkplaceFile":
            {
                string source = Arg(args, 0), identifier = Arg(args, 1);
                if (!File.Exists(source)) throw new ArgumentException("No file " + source);
                string target = StoreFile(identifier, false);
                File.Copy(source, target, true);
                return HandOut(target, identifier);
            }
        }
        throw new ArgumentException("Unknown operation " + op);
    }

    static object Mail(string op, List<XmlElement> args)
    {
        switch (op)
        {
            case "test":
                return true;
            case "selectWorkplaceLocationForPublication":
            {
                string choice = Choice();
                if (choice == null) return null;
                Workspace(choice);
                return choice;
            }
            case "publishWorkplaceFiles":
            {
                string[] names = Array(args, 0), paths = Array(args, 1);
                string workspace = Workspace(Arg(args, 2));
                List<string[]> result = new List<string[]> { new[] { "failure", "false" } };
                for (int i = 0; i < names.Length; i++)
                {
                    string target = Path.Combine(workspace, names[i]);
                    bool skip = File.Exists(target);
                    if (!skip) File.Copy(paths[i], target);
                    else result[0][1] = "true";
                    result.Add(new[] { "skipped", Text(skip) });
                }
                result.Add(new[] { "workspaceName", Path.GetFileName(workspace) });
                return result;
            }
            case "downloadWorkplaceFilesToAttach":
            {
                string choice = Choice();
                if (choice == null) return null;
                string folder = Path.Combine(Path.GetTempPath(), "workplace-" + Path.GetRandomFileName());
                List<string[]> names = new List<string[]>(), paths = new List<string[]>();
                foreach (string part in choice.Split(','))
                {
                    string source = StoreFile(part.Trim(), true);
                    Directory.CreateDirectory(folder);
                    // a download name of its own: the caller renames it to the file's name
                    string target = Path.Combine(folder, Path.GetRandomFileName());
                    File.Copy(source, target);
                    names.Add(new[] { "fileNames", Path.GetFileName(source) });
                    paths.Add(new[] { "filePaths", target });
                }
                return names.Concat(paths).ToList();
            }
        }
        throw new ArgumentException("Unknown operation " + op);
    }

    // The next line of STORE/choices, null when none is left (the dialog was cancelled).
    static string Choice()
    {
        string file = Path.Combine(store, "choices");
        string[] lines = File.Exists(file) ? File.ReadAllLines(file) : new string[0];
        return nextChoice < lines.Length ? lines[nextChoice++].Trim() : null;
    }

    static string Workspace(string name)
    {
        string folder = Path.Combine(store, name ?? "");
        if (string.IsNullOrEmpty(name) || name.IndexOfAny(new[] { '/', '\\' }) >= 0 || !Directory.Exists(folder))
            throw new ArgumentException("Unknown workspace " + name);
        return folder;
    }

    // STORE/workspace/file for "workspace/file"; the workspace must exist, the file when mustExist.
    static string StoreFile(string relative, bool mustExist)
    {
        string[] parts = (relative ?? "").Split('/');
        if (parts.Length != 2 || parts[1] == "")
            throw new ArgumentException("Not a workspace/file: " + relative);
        string file = Path.Combine(Workspace(parts[0]), parts[1]);
        if (mustExist && !File.Exists(file))
            throw new ArgumentException("Unknown file " + relative);
        return file;
    }

    static void CheckExtension(string file, string[] extensions)
    {
        string extension = Path.GetExtension(file).TrimStart('.');
        if (!extensions.Contains("*") && !extensions.Contains(extension))
            throw new ArgumentException("Extension " + extension + " not among " + string.Join(", ", extensions));
    }

    // Copies the store file to its working copy under the assistant folder and returns that path.
    static string HandOut(string source, string relative)
    {
        string copy = Path.Combine(assistantDir, relative.Replace('/', Path.DirectorySeparatorChar));
        Directory.CreateDirectory(Path.GetDirectoryName(copy));
        File.Copy(source, copy, true);
        copies[copy] = relative;
        return copy;
    }

    static string WorkingCopy(string path)
    {
        string full = Full(path);
        if (!copies.ContainsKey(full)) throw new ArgumentException("Not a working copy: " + path);
        return full;
    }

    // The in-memory lock and open mark of a working copy.
    static string State(string path)
    {
        string full = Full(path), application;
        return (locked.Contains(full) ? "locked" : "not locked") + (open.TryGetValue(full, out application) ? ", open in " + application : "");
    }

    static string Full(string path)
    {
        return string.IsNullOrEmpty(path) ? "" : Path.GetFullPath(path);
    }

    static string Arg(List<XmlElement> args, int i)
    {
        return i < args.Count && args[i].GetAttribute("nil", "http://www.w3.org/2001/XMLSchema-instance") != "true" ? args[i].InnerText : null;
    }

    static string[] Array(List<XmlElement> args, int i)
    {
        return i < args.Count ? args[i].ChildNodes.OfType<XmlElement>().Select(e => e.InnerText).ToArray() : new string[0];
    }

    static string Show(XmlElement arg)
    {
        return arg.HasChildNodes && arg.FirstChild is XmlElement
            ? "[" + string.Join(", ", arg.ChildNodes.OfType<XmlElement>().Select(e => e.InnerText).ToArray()) + "]" : arg.InnerText;
    }

    static string Text(object value)
    {
        return value == null ? "null" : value is bool ? ((bool)value ? "true" : "false") : value.ToString();
    }

    static byte[] Envelope(Action<XmlWriter> body)
    {
        MemoryStream stream = new MemoryStream();
        using (XmlWriter w = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
        {
            w.WriteStartElement("soap", "Envelope", SOAP_NS);
            w.WriteStartElement("soap", "Body", SOAP_NS);
            body(w);
            w.WriteEndElement();
            w.WriteEndElement();
        }
        return stream.ToArray();
    }
}
