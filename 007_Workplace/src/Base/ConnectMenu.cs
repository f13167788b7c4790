using System;
using System.Resources;

using Workplace.Base.Util;

using Microsoft.Office.Core;

namespace Workplace.Base {
	/// <summary>
	///   The Workplace menu of the Add-in on the application's menu bar.
	/// </summary>
	public partial class Connect {

		private const int HELP_MENU_ID = 30010;

		/// <summary>
		/// Adds the Workplace menu, tagged WORD_MENU_TAG, before the Help menu (at the end when
		/// there is none), with the open and publish buttons.
		/// </summary>
		private void InitializeMenu() {
			ResourceSet resources = I18nUtil.GetResourceSet();
			CommandBar menuBar = helper.GetMenuBar();

			object before = Type.Missing;
			foreach (CommandBarControl control in menuBar.Controls) {
				if (control.Id == HELP_MENU_ID)
					before = control.Index;
			}

			CommandBarPopup menu = (CommandBarPopup)menuBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, before, true);
			menu.Tag = WORD_MENU_TAG;
			menu.Caption = resources.GetString("workplace_menu_caption");

			cbbOpen = (CommandBarButton)menu.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
			cbbOpen.Tag = WORD_MENU_TAG + "_Open";
			cbbOpen.Caption = resources.GetString("doc_open_caption_menu");
			cbbOpen.Click += new _CommandBarButtonEvents_ClickEventHandler(Open_Click);

			cbbPublish = (CommandBarButton)menu.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
			cbbPublish.Tag = WORD_MENU_TAG + "_Publish";
			cbbPublish.Caption = resources.GetString("doc_publish_caption_menu");
			cbbPublish.Click += new _CommandBarButtonEvents_ClickEventHandler(Publish_Click);
		}
	}
}
