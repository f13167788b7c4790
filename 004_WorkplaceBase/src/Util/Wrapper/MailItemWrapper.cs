/*
 * Declares the per-item mail operations that the publish and attach controllers rely on, built
 * over the event-tracking Wrapper.
 */
using System;
using System.IO;
using Workplace.Base.AssistantService;
using Workplace.Base.MailService;

namespace Workplace.Base.Util.Wrapper
{
	public abstract class MailItemWrapper<WrappedType>: Wrapper<WrappedType>
	{
		public abstract string GetSubject();

		public abstract string GetStringProperty(string Name);

		public abstract void SetStringProperty(string Name, string Value);

		public abstract DateTime GetDateTimeProperty(string Name);

		public abstract void SetDateTimeProperty(string Name, DateTime Value);

		public abstract void Save();

		public abstract void SaveAs(string Path);

		/// <summary>
		/// AttachController deletes the file at Path right after this returns, so its contents must
		/// be taken in before then.
		/// </summary>
		public abstract void AddAttachment(string Name, string Path);

		public MailItemWrapper(WrappedType wrapped): base(wrapped)
		{
		}
	}
}
