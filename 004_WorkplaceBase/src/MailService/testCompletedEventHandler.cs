namespace Workplace.Base.MailService
{
	using testCompletedEventArgs = Workplace.Base.AssistantService.testCompletedEventArgs;
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
	public delegate void testCompletedEventHandler(object sender, testCompletedEventArgs e);
}
