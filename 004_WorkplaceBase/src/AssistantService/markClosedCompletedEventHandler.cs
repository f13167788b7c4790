namespace Workplace.Base.AssistantService
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
	public delegate void markClosedCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
