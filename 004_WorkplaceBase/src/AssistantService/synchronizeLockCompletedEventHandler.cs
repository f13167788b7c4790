namespace Workplace.Base.AssistantService
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
	public delegate void synchronizeLockCompletedEventHandler(object sender, synchronizeLockCompletedEventArgs e);
}
