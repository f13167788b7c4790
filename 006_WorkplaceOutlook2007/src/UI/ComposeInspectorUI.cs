/*
 * User interface for mails being composed. It adds no controls of its own and keeps only the
 * attach controller given at construction. On Detach it runs the base detach and then drops the
 * controller, logging before and after when debug logging is on.
 */
using Microsoft.Office.Interop.Outlook;
using Workplace.Base.Controller;
using Workplace.Outlook_2007.Util;
using Workplace.Base.Util;

namespace Workplace.Outlook_2007.UI
{
    class ComposeInspectorUI : InspectorUI
    {
        // Controlleur
        private AttachController<MailItem> controller;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Inspector">Inspector</param>
        /// <param name="Controller">Controller</param>
        /// <param name="OnlineState">The current state</param>
        public ComposeInspectorUI(InspectorWrapper Inspector, AttachController<MailItem> Controller, bool OnlineState)
            : base(Inspector, OnlineState)
        {
            // Mémorise
            controller = Controller;
        }

        #region InspectorUI implementation

        /// <summary>
        /// Attach and RefreshState are both empty, so online state changes have no visible effect
        /// in a compose window.
        /// </summary>
        public override void Attach()
        {
            // Noting to do
        }

        public override void Detach()
        {
            // Release message
            base.Detach();

            // Détache l'interface utilisateur de la vue
            if (LogUtil.IsDebugEnabled())
            {
                LogUtil.Debug("Detach ComposeInspectorUI");
            }
            // Cleared after base.Detach so this UI no longer holds the controller once it is
            // released.
            controller = null;
            if (LogUtil.IsDebugEnabled())
            {
                LogUtil.Debug("Detached ComposeInspectorUI");
            }
        }
        public override void RefreshState(bool newState)
        {
            // Noting to do
        }
        #endregion
    }
}
