/*
 * Supplies Office with this add-in's ribbon layout and answers its per-control callbacks. Office
 * calls GetCustomUI to get the XML embedded in this assembly, with each "[namespace]" token filled
 * in from the constructor argument. It then calls OnLoad to hand over the ribbon object that
 * Invalidate later uses. Labels, descriptions, screen tips and supertips are chosen by control Id,
 * mostly from one localized resource set. Button clicks go to a ButtonHandler built from the same
 * ApplicationHelper that decides whether the publish controls are enabled.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;

using Microsoft.Office.Core;
using Workplace.Base.Util;

namespace Workplace.Base
{
	/// <summary>
	/// Build the UI elements on the Ribbon
	/// </summary>
	[ComVisible(true)]
	public class WorkplaceRibbon : IRibbonExtensibility
	{
        /// <summary>
        /// Manifest resource name of the ribbon XML; GetResourceText matches it ignoring case.
        /// </summary>
        private const string Ribbon_Descriptor = "Workplace.Base.WorkplaceRibbon.xml";
		private string ribbonNamespace;
        /// <summary>
        /// Assigned only in OnLoad, so it stays null until Office has loaded the ribbon and handed
        /// it over.
        /// </summary>
        private IRibbonUI ribbon;
        private ButtonHandler buttonHandler;
        private ApplicationHelper applicationHelper;
        private ResourceSet resourceSet;

		// This is the constructor.
        public WorkplaceRibbon(string ribbonNamespace, ApplicationHelper applicationHelper)
		{
			if (LogUtil.IsDebugEnabled())
			{
				LogUtil.Debug( "Created Workplace Ribbon" );
			}

			this.ribbonNamespace = ribbonNamespace;
            this.applicationHelper = applicationHelper;
            this.buttonHandler = new ButtonHandler(applicationHelper);
            // Loaded once here and shared by every label, description and tip callback below.
            this.resourceSet = I18nUtil.GetResourceSet();
		}
	
		#region Initialization

		public string GetCustomUI(string ribbonID)
		{
            string ribbonXml = GetResourceText(Ribbon_Descriptor);
			// Replaces every occurrence of the token, so with a namespace of "wp" each
			// "[namespace]" in the XML becomes "wp".
			ribbonXml = ribbonXml.Replace( "[namespace]", ribbonNamespace );
			return ribbonXml;
		}

		public void Invalidate()
		{
			// Makes Office call the get callbacks again, so IsEnabled re-checks whether a document
			// is open.
			this.ribbon.Invalidate();
		}

		public void OnLoad(IRibbonUI ribbonUI)
		{
			this.ribbon = ribbonUI;
		}
		#endregion

		#region callbacks
        public void OnWorkplaceOpen(IRibbonControl control)
        {
            buttonHandler.PerformOpenAction();
        }
        
        public void OnWorkplacePublish(IRibbonControl control)
        {
            buttonHandler.PerformPublishAction();
        }

        #endregion

        #region Label and Description
        
        /*
         * GetLabel function
         * This function must return the label for the component specified by the id parameter 
         * because the control's getLabel callback attribute was set in the XML document
         */
        public string GetLabel(IRibbonControl control)
        {
            // Several Ids share one string, for example "Workplace" and "WorkplaceGroup" both show
            // the "workplace" text.
            switch (control.Id)
            {
                case "Workplace":
                case "WorkplaceGroup":
                    return resourceSet.GetString("workplace");
                case "WorkplaceOpen":
                    return resourceSet.GetString("doc_open_caption_medium");
                case "WorkplacePublish":
                case "WorkplacePublish2":
                    return resourceSet.GetString("doc_publish_caption_medium");
                case "WorkplaceGroup_Open":
                    return resourceSet.GetString("doc_open_caption_small");
                case "WorkplaceGroup_Publish":
                    return resourceSet.GetString("doc_publish_caption_small");

            }
            // Any Id without a case uses its own Id as the label.
            return control.Id;
        }


        public Boolean IsEnabled(IRibbonControl control)
        {
            switch (control.Id)
            {
                case "WorkplacePublish":
                case "WorkplacePublish2":
				case "WorkplaceGroup_Publish":
					// Publish controls are enabled only while a document is open; every other Id
					// falls to the default and is always enabled.
					return applicationHelper.HasDocumentOpen();
                default:
                    return true;
            }

        }


        /*
         * Callback for button Load Image attribute 
         */ 
        public Bitmap LoadImage(string imageName)
        {
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            // The image name is appended to a fixed prefix, so "open.png" is looked up as
            // "Workplace.Base.Resources.open.png". Unlike GetResourceText, this lookup is exact
            // and does not ignore case.
            Stream myStream = myAssembly.GetManifestResourceStream(
                "Workplace.Base.Resources." + imageName);
            return new Bitmap(myStream);
        }

        /* Callback for a button Description control attribute */
        public string GetDescription(IRibbonControl control)
        {
            switch (control.Id)
            {
                case "WorkplacePublish":
                case "WorkplacePublish2":
                    return resourceSet.GetString("doc_publish_tooltip_text");

            }
            // Returns null for every Id except the two publish buttons.
            return null;
        }


		/* Callback for button Key Tip control attribute */
		public string GetKeytip(IRibbonControl control)
		{
			switch (control.Id)
			{
				case "Workplace":
					return "W";
				case "WorkplacePublish":
				case "WorkplacePublish2":
					// The ribbon-level and group-level publish controls both use "P"; Ids without
					// a case get null.
					return "P";
				case "WorkplaceGroup_Open":
					return "O";
				case "WorkplaceGroup_Publish":
					return "P";

			}
			return null;
		}

        /* Callback for a button Screen Tip control attribute */		
		public string GetScreentip(IRibbonControl control)
		{
            switch (control.Id)
            {
				case "WorkplaceGroup_Open":
					return resourceSet.GetString("doc_open_tooltip_title");
				case "WorkplaceGroup_Publish":
					return resourceSet.GetString("doc_publish_tooltip_title");
			}
			// Only the two group buttons get a screen tip title; their supertip text comes from
			// GetSupertip.
			return null;
		}

        /* Callback for button Supertip control attribute */
		public string GetSupertip(IRibbonControl control)
		{
            switch (control.Id)
            {
				case "WorkplaceGroup_Open":
					return resourceSet.GetString("doc_open_tooltip_text");
				case "WorkplaceGroup_Publish":
					return resourceSet.GetString("doc_publish_tooltip_text");
			}
			return null;
		}
		#endregion

		#region Helpers
		private static string GetResourceText(string resourceName)
		{
			Assembly asm = Assembly.GetExecutingAssembly();
			string[] resourceNames = asm.GetManifestResourceNames();
			// Scans every resource name so that the match can ignore case. It returns the text of
			// the first match, or null when no name matches.
			for (int i = 0; i < resourceNames.Length; ++i)
			{
				if (String.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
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
			return null;
		}
		#endregion Helpers
	}

}
