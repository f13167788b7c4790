namespace Workplace.Base.AssistantService
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
	public delegate void loadWorkplaceFileCompletedEventHandler(object sender, loadWorkplaceFileCompletedEventArgs e);
}
