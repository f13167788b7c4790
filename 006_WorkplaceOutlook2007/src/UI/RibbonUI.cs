/*
 * Supplies the Outlook ribbon for mail read and compose windows. The ribbon XML is loaded from
 * embedded resources, and this class holds the callbacks that XML names for labels, key tips,
 * tips, enabled state, images and clicks. Publish and attach clicks go to the two controllers
 * passed in. The online state decides whether the Workplace publish and attach controls are
 * enabled. A new state is stored, and once the ribbon has loaded it is invalidated so Office
 * queries the callbacks again.
 */
using System;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Core;
using System.Reflection;
using System.Drawing;
using System.IO;
using Workplace.Outlook_2007.Controller;
using Workplace.Base.Controller;
using Workplace.Base.Util;

namespace Workplace.Outlook_2007.UI
{
    /// <summary>
    /// COM-visible so Office can call the ribbon callbacks on this object.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class RibbonUI : IRibbonExtensibility
    {
        /// <summary>
        /// Root of the embedded resource names: ribbon XML sits under its ".Ribbon" child, images
        /// directly beneath it.
        /// </summary>
        private const string MAIL_RIBBON_RESOURCES = "Workplace.Outlook_2007.UI.Resources";
        private const string MAIL_DEFAULT_RIBBON_ID = "Microsoft.Outlook.Mail.Read";
        private const string MAIL_COMPOSE_RIBBON_ID = "Microsoft.Outlook.Mail.Compose";

        private RibbonPublishController publishController;
        private RibbonAttachController attachController;
        private bool onlineState;

        private IRibbonUI ribbon;

        public RibbonUI(RibbonPublishController PublishController, RibbonAttachController AttachController, bool OnlineState)
        {
            this.publishController = PublishController;
            this.attachController = AttachController;
            this.onlineState = OnlineState;
        }

        public void RefreshState(bool newState)
        {
            this.onlineState = newState;

            // Before OnLoad there is no ribbon to invalidate; Office reads the stored state when
            // it first calls IsEnabled.
            if (ribbon != null)
                ribbon.Invalidate();
        }

        public string GetCustomUI(string ribbonID)
        {
            // Any other ribbon id gets an empty string, so no custom UI is added to it.
            if (MAIL_DEFAULT_RIBBON_ID.Equals(ribbonID) || MAIL_COMPOSE_RIBBON_ID.Equals(ribbonID))
            {
                // For "Microsoft.Outlook.Mail.Read" this asks for
                // "Workplace.Outlook_2007.UI.Resources.Ribbon.Microsoft.Outlook.Mail.Read.xml".
                string res = GetResourceText(MAIL_RIBBON_RESOURCES + ".Ribbon." + ribbonID + ".xml");
                // Every "[namespace]" placeholder in the XML becomes the namespace of ThisAddIn.
                return res.Replace("[namespace]", typeof(ThisAddIn).Namespace);
            }
            else
            {
                return String.Empty;
            }
        }

        public void OnLoad(IRibbonUI ribbonUI)
        {
            if (LogUtil.IsDebugEnabled())
                LogUtil.Debug("RibbonUI.OnLoad");

            // Kept so RefreshState can invalidate the ribbon later.
            this.ribbon = ribbonUI;
        }

        public void OnWorkplacePublish(IRibbonControl control)
        {
            publishController.Publish();
        }

        public void OnWorkplaceAttach(IRibbonControl control)
        {
            attachController.Attach();
        }

        private static string GetResourceText(string resourceName)
        {
            if (LogUtil.IsDebugEnabled())
                LogUtil.Debug("Loading resource: " + resourceName);

            Assembly asm = Assembly.GetExecutingAssembly();
            string[] resourceNames = asm.GetManifestResourceNames();
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                // Names are compared ignoring case, and the first match is read to the end.
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            // Reached only when no resource name matches.
            return null;
        }

        public Bitmap LoadImage(string ImageName)
        {
            Assembly MyAssembly = Assembly.GetExecutingAssembly();            
            // GetManifestResourceStream matches the name exactly, unlike the case-insensitive
            // search in GetResourceText.
            Stream myStream = MyAssembly.GetManifestResourceStream(MAIL_RIBBON_RESOURCES + "." + ImageName);
            return new Bitmap(myStream);
        }

        public bool IsEnabled(Microsoft.Office.Core.IRibbonControl control)
        {
            // Only the Workplace publish and attach controls follow the online state; every other
            // id stays enabled.
            switch (control.Id)
            {
                case "WorkplacePublish":
                case "WorkplaceGroup_Publish":
                case "WorkplaceGroup_Attach":
                case "WorkplaceGroup2_Attach":
                case "WorkplaceGroup3_Attach":
                    {
                        return onlineState;
                    }
                default:
                    {
                        return true;
                    }
            }
        }

        public string GetLabel(Microsoft.Office.Core.IRibbonControl control)
        {
            switch (control.Id)
            {
                case "Workplace":
                case "WorkplaceGroup":
                case "WorkplaceGroup2":
                case "WorkplaceGroup3":
                    return "Workplace";
                case "WorkplacePublish":
                    return "&Publish to Workplace";
                case "WorkplaceGroup_Publish":
                    return "Publish";
                case "WorkplaceGroup_Attach":
                case "WorkplaceGroup2_Attach":
                case "WorkplaceGroup3_Attach":
                    return "Insert";
                default:
                    // An unknown id is shown with its own id as label.
                    return control.Id;
            }
        }

        public string GetKeytip(Microsoft.Office.Core.IRibbonControl control)
        {
            switch (control.Id)
            {
                case "Workplace":
                    return "W";
                case "WorkplacePublish":
                case "WorkplaceGroup_Publish":
                    return "P";
                case "WorkplaceGroup_Attach":
                case "WorkplaceGroup2_Attach":
                case "WorkplaceGroup3_Attach":
                    return "I";
                default:
                    // Other ids get no key tip.
                    return null;
            }
        }

        public string GetScreentip(Microsoft.Office.Core.IRibbonControl control)
        {
            switch (control.Id)
            {
                case "WorkplaceGroup_Publish":
                    return "Publish to the Workplace";
                case "WorkplaceGroup_Attach":
                case "WorkplaceGroup2_Attach":
                case "WorkplaceGroup3_Attach":
                    return "Insert from the Workplace";
                default:
                    // Other ids get no screen tip.
                    return null;
            }
        }

        public string GetSupertip(Microsoft.Office.Core.IRibbonControl control)
        {
            switch(control.Id)
            {
                case "WorkplaceGroup_Publish":
                    return "Publish e-mail to a workspace on the Workplace";
                case "WorkplaceGroup_Attach":
                case "WorkplaceGroup2_Attach":
                case "WorkplaceGroup3_Attach":
                    return "Add file(s) from the Workplace to this message.";
                default:
                    // Other ids get no super tip.
                    return null;
            }
        }
    }
}
