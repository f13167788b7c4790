/*
 * Contract for a publish command: whether only mails are selected, and publishing them.
 */
namespace Workplace.Base.Controller
{
	public interface PublishController
	{
		bool HasOnlyMails();
		void Publish();
	}
}
