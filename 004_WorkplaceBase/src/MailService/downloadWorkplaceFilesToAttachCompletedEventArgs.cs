namespace Workplace.Base.MailService
{
	using System;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class downloadWorkplaceFilesToAttachCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal downloadWorkplaceFilesToAttachCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public DownloadResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DownloadResult)(this.results[0]));
            }
        }
	}
}
