/*
 * Extends ApplicationCallback with a ResetControls delegate, which ApplicationActivated invokes
 * when the Word helper sees a window activation.
 */
using System;
using Workplace.Base;

namespace Workplace.Plugin.Word {
	internal class WordApplicationCallback : ApplicationCallback {
		
		public delegate void ResetControls();
		
		private ResetControls resetControls;
		
		public WordApplicationCallback(String DisplayName, ResetControls ResetControls) : base(DisplayName) {
			this.resetControls = ResetControls;
		}
		
		public void ApplicationActivated() {
			resetControls();
		}
	}
}
