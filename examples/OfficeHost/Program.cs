// Example host: does Office's part for one add-in of the suite on the Office stand-in. It creates
// the application, loads the add-in through its start class as Office does and reads one command
// a line from standard input. DocumentHost and OutlookHost add the commands of their hosts.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using Microsoft.Office.Core;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace OfficeHost
{
    public abstract class OfficeHost : IRuntimeServiceProvider, IHostItemProvider
    {
        protected TextWriter Out;

        /// <summary>The stand-in application, handed to the add-in.</summary>
        protected object Application;

        /// <summary>The add-in's start object.</summary>
        protected object AddIn;

        /// <summary>The ribbon the add-in gave on RequestService, null when none.</summary>
        protected IRibbonExtensibility Ribbon;

        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: OfficeHost excel2007|word|excel|powerpoint|outlook2003|outlook2007");
                return 2;
            }
            OfficeHost host = Create(args[0], Console.Out);
            host.Start();
            string line;
            while ((line = Console.ReadLine()) != null && host.Execute(line))
            {
            }
            host.Quit();
            return 0;
        }

        public static OfficeHost Create(string kind, TextWriter output)
        {
            OfficeHost host = CreateHost(kind);
            if (host == null)
            {
                throw new ArgumentException("unknown host " + kind);
            }
            host.Out = output;
            return host;
        }

        private static OfficeHost CreateHost(string kind)
        {
            Type hostType = null;
            switch (kind)
            {
                case "excel2007":
                case "word":
                case "excel":
                case "powerpoint":
                    hostType = Type.GetType("OfficeHost.DocumentHost");
                    break;
                case "outlook2003":
                case "outlook2007":
                    hostType = Type.GetType("OfficeHost.OutlookHost");
                    break;
            }
            return hostType == null ? null : (OfficeHost)Activator.CreateInstance(hostType, kind);
        }

        /// <summary>Creates the application and loads the add-in.</summary>
        public abstract void Start();

        /// <summary>Shuts the add-in down.</summary>
        public abstract void Quit();

        /// <summary>The command bars of the active window.</summary>
        protected abstract CommandBars ActiveCommandBars { get; }

        /// <summary>The ribbon id of the active window, null when it shows no ribbon.</summary>
        protected virtual string ActiveRibbonId
        {
            get { return null; }
        }

        /// <summary>Prints the documents or mails with their state.</summary>
        protected abstract void ShowItems();

        /// <summary>Runs a command of this host; false when it has none of that name.</summary>
        protected abstract bool ExecuteCommand(string verb, string argument);

        /// <summary>Runs one command line; false on quit.</summary>
        public bool Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0)
            {
                return true;
            }
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string argument = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (verb)
            {
                case "quit":
                    return false;
                case "wait":
                    Thread.Sleep((int)(Double.Parse(argument, System.Globalization.CultureInfo.InvariantCulture) * 1000));
                    break;
                case "show":
                    ShowControls();
                    ShowItems();
                    break;
                case "click":
                    Click(argument);
                    break;
                default:
                    if (!ExecuteCommand(verb, argument))
                    {
                        Out.WriteLine("unknown command: " + verb);
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Loads a VSTO add-in as the VSTO runtime does: constructor with the runtime callback,
        /// Initialize, FinishInitialization, InitializeDataBindings, then the ribbon.
        /// </summary>
        protected void LoadVsto(Type startType)
        {
            AddIn = Activator.CreateInstance(startType, new object[] { this });
            IStartup startup = (IStartup)AddIn;
            startup.Initialize();
            startup.FinishInitialization();
            startup.InitializeDataBindings();
            Ribbon = ((IServiceProvider)AddIn).GetService(typeof(IRibbonExtensibility)) as IRibbonExtensibility;
            // Office reads the ribbon of the window it opens at once (onLoad).
            RibbonDocument();
        }

        protected void ShutdownVsto()
        {
            ((IStartup)AddIn).OnShutdown();
        }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(IHostItemProvider) ? this : null;
        }

        public void GetHostObject(string primaryType, string primaryCookie, out object hostObject)
        {
            hostObject = Application;
        }

        #region Controls

        private void ShowControls()
        {
            XmlDocument ribbon = RibbonDocument();
            foreach (XmlElement element in RibbonElements(ribbon))
            {
                RibbonControl control = new RibbonControl(element.GetAttribute("id"));
                string text = "ribbon " + element.LocalName + " " + control.Id + " \"" + RibbonText(element, "label", control) + "\"";
                if (element.HasAttribute("getEnabled"))
                {
                    text += (bool)Call(element.GetAttribute("getEnabled"), control) ? " enabled" : " disabled";
                }
                foreach (string tip in new string[] { "keytip", "screentip", "supertip", "description" })
                {
                    string value = RibbonText(element, tip, control);
                    if (value != null)
                    {
                        text += " " + tip + "=\"" + value + "\"";
                    }
                }
                if (element.HasAttribute("image"))
                {
                    Bitmap image = (Bitmap)Call(ribbon.DocumentElement.GetAttribute("loadImage"), element.GetAttribute("image"));
                    text += " image=" + image.Width + "x" + image.Height;
                }
                Out.WriteLine(text);
            }
            CommandBars bars = ActiveCommandBars;
            if (bars != null)
            {
                foreach (CommandBar bar in bars)
                {
                    ShowBarControls(bar.Name + (bar.Visible ? "" : " (hidden)"), bar.Controls);
                }
            }
        }

        private void ShowBarControls(string path, CommandBarControls controls)
        {
            foreach (CommandBarControl control in controls)
            {
                if (control.Tag == null)
                {
                    continue;
                }
                Out.WriteLine("bar " + path + " > \"" + control.Caption + "\" tag=" + control.Tag
                    + (control.Enabled ? " enabled" : " disabled") + (control.Visible ? "" : " hidden"));
                if (control is CommandBarPopup)
                {
                    ShowBarControls(path + " > " + control.Caption, ((CommandBarPopup)control).Controls);
                }
            }
        }

        /// <summary>
        /// Clicks the ribbon button or command bar button with that id, tag or caption (the
        /// accelerator's '&amp;' left out).
        /// </summary>
        private void Click(string name)
        {
            foreach (XmlElement element in RibbonElements(RibbonDocument()))
            {
                RibbonControl control = new RibbonControl(element.GetAttribute("id"));
                if (element.HasAttribute("onAction") && (name == control.Id || name == ("" + RibbonText(element, "label", control)).Replace("&", "")))
                {
                    if (element.HasAttribute("getEnabled") && !(bool)Call(element.GetAttribute("getEnabled"), control))
                    {
                        Out.WriteLine("disabled: " + name);
                        return;
                    }
                    // Office ignores an add-in's failing callback; the host only prints it.
                    try
                    {
                        Call(element.GetAttribute("onAction"), control);
                    }
                    catch (Exception e)
                    {
                        Out.WriteLine("add-in error: " + e.Message);
                    }
                    return;
                }
            }
            CommandBarButton button = null;
            if (ActiveCommandBars != null)
            {
                foreach (CommandBar bar in ActiveCommandBars)
                {
                    button = button ?? FindButton(bar.Controls, name);
                }
            }
            if (button == null)
            {
                Out.WriteLine("no control " + name);
                return;
            }
            if (!button.Enabled)
            {
                Out.WriteLine("disabled: " + name);
                return;
            }
            // Office ignores an add-in's failing event handler; the host only prints it.
            try
            {
                button.Execute();
            }
            catch (Exception e)
            {
                Out.WriteLine("add-in error: " + e.Message);
            }
        }

        private static CommandBarButton FindButton(CommandBarControls controls, string name)
        {
            foreach (CommandBarControl control in controls)
            {
                if (control is CommandBarButton && control.Visible
                    && (name == control.Tag || (control.Caption != null && name == control.Caption.Replace("&", ""))))
                {
                    return (CommandBarButton)control;
                }
                if (control is CommandBarPopup && control.Visible)
                {
                    CommandBarButton found = FindButton(((CommandBarPopup)control).Controls, name);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        #endregion

        #region Ribbon

        /// <summary>
        /// The ribbon descriptor of the active window, null when it shows none; the ribbon's onLoad
        /// is called when a descriptor is read for the first time.
        /// </summary>
        private XmlDocument RibbonDocument()
        {
            string ribbonId = ActiveRibbonId;
            string xml = Ribbon == null || ribbonId == null ? null : Ribbon.GetCustomUI(ribbonId);
            if (String.IsNullOrEmpty(xml))
            {
                return null;
            }
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            if (loadedRibbons.Add(ribbonId))
            {
                Call(document.DocumentElement.GetAttribute("onLoad"), new RibbonUI());
            }
            return document;
        }

        private HashSet<string> loadedRibbons = new HashSet<string>();

        /// <summary>The elements with an id in a ribbon descriptor.</summary>
        private static List<XmlElement> RibbonElements(XmlDocument document)
        {
            List<XmlElement> elements = new List<XmlElement>();
            if (document != null)
            {
                foreach (XmlElement element in document.GetElementsByTagName("*"))
                {
                    if (element.HasAttribute("id"))
                    {
                        elements.Add(element);
                    }
                }
            }
            return elements;
        }

        /// <summary>The attribute's text, or the text its get-callback returns.</summary>
        private string RibbonText(XmlElement element, string attribute, RibbonControl control)
        {
            string getter = "get" + Char.ToUpper(attribute[0]) + attribute.Substring(1);
            if (element.HasAttribute(getter))
            {
                return (string)Call(element.GetAttribute(getter), control);
            }
            return element.HasAttribute(attribute) ? element.GetAttribute(attribute) : null;
        }

        private object Call(string callback, object argument)
        {
            if (String.IsNullOrEmpty(callback))
            {
                return null;
            }
            MethodInfo method = Ribbon.GetType().GetMethod(callback);
            try
            {
                return method.Invoke(Ribbon, new object[] { argument });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        private class RibbonControl : IRibbonControl
        {
            public RibbonControl(string id)
            {
                Id = id;
            }

            public string Id { get; private set; }
        }

        /// <summary>The host reads the ribbon anew on every command, so Invalidate has nothing to do.</summary>
        private class RibbonUI : IRibbonUI
        {
            public void Invalidate()
            {
            }
        }

        #endregion
    }
}
