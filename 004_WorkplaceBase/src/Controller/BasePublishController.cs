/*
 * Publishes mail items to a workspace the user chooses and stamps each published item with when
 * and where it went. Publish(list) collects the subjects, asks PublishUtil for a location, and
 * saves each item to a temporary .msg file. It then hands all the files to PublishUtil.Publish in
 * one call and writes two custom properties on every item that was not skipped. The static getters
 * read those properties back, and subclasses decide which items to pass by implementing Publish().
 */
using System;
using System.Collections.Generic;
using Workplace.Base.MailService;
using Workplace.Base.Util;
using Workplace.Base.Util.Wrapper;

namespace Workplace.Base.Controller
{
	public abstract class BasePublishController<MailType>: PublishController
	{
		public const string PUBLISH_DATE_TIME_PROPERTY_NAME = "WPPublishDateTime";
		public const string PUBLISH_WORKSPACE_PROPERTY_NAME = "WPPublishWorkspace";
		
		public abstract bool HasOnlyMails();
		public abstract void Publish();
		
		protected void Publish(MailItemWrapper<MailType> Item)
		{
			List<MailItemWrapper<MailType>> items = new List<MailItemWrapper<MailType>>(1);
			items.Add(Item);
			Publish(items);
		}
		
		protected void Publish(List<MailItemWrapper<MailType>> Items)
		{
			if(LogUtil.IsDebugEnabled())
			{
				LogUtil.Debug("Publishing " + Items.Count + " Item" + (Items.Count != 1 ? "s" : "")); 
			}
			
			string[] subjects = new string[Items.Count];
			for(int i=0; i<Items.Count; i++)
			{
				subjects[i] = Items[i].GetSubject();
			}
			
			// A null id means the user cancelled, so the method returns before any temp file is
			// written.
			string id = PublishUtil.SelectLocation(subjects);
			
			if(id == null)
			{
				if(LogUtil.IsDebugEnabled())
				{
					LogUtil.Debug("Publish operation cancelled");
				}
				return;
			}
			
			string[] filePaths = new string[subjects.Length];
			string[] fileNames = new string[subjects.Length];
			
			try
			{
				for(int i=0; i<subjects.Length; i++)
				{
					// GetTempFileName creates an empty file to reserve a unique name, and that
					// name plus .msg becomes the save path.
					string tempFile = System.IO.Path.GetTempFileName();
					System.IO.File.Delete(tempFile);	// get rid of .tmp thingie
					string tempPath = tempFile + ".msg";
					filePaths[i] = tempPath;
					string subject = subjects[i];
					// The workspace file name is the subject plus .msg, so subject "Report" is
					// published as "Report.msg".
					fileNames[i] = subject + ".msg";
				
					if(LogUtil.IsDebugEnabled())
					{
						LogUtil.Debug("Temporarily saving message [" + subject + "] to " + tempPath);
					}

					Items[i].SaveAs(tempPath);
				}

				PublishResult result = PublishUtil.Publish(fileNames, filePaths, id);
			
				if(result.failure)
				{
					LogUtil.Warn("Publish operation (partially) failed");
				}
			
			
				// skipped runs parallel to the items. With skipped {false, true, false}, only
				// items 0 and 2 are stamped and saved.
				for(int i=0; i<result.skipped.Length; i++)
				{
					if(LogUtil.IsDebugEnabled())
					{
						if(result.skipped[i])
						{
							LogUtil.Debug("Message [" + subjects[i] + "] not published");
						}
						else
						{
							LogUtil.Debug("Message [" + subjects[i] + "] succesfully published to workspace " + result.workspaceName);
						}
					}
				
					if(!result.skipped[i])
					{
						MailItemWrapper<MailType> item = Items[i];
						item.SetDateTimeProperty(PUBLISH_DATE_TIME_PROPERTY_NAME, DateTime.Now);
						item.SetStringProperty(PUBLISH_WORKSPACE_PROPERTY_NAME, result.workspaceName);
						item.Save();
					}
				}
			}
			finally
			{
				// Temp files are removed even when an earlier step threw; a path not yet given was
				// never written.
				foreach(string filePath in filePaths)
				{
					if(filePath != null)
					{
						System.IO.File.Delete(filePath);
					}
				}
			}
		}
		
		public static DateTime getPublishedDateTime(MailItemWrapper<MailType> item)
		{
			return item.GetDateTimeProperty(PUBLISH_DATE_TIME_PROPERTY_NAME);
		}
		
		public static string getPublishedWorkspace(MailItemWrapper<MailType> item)
		{
			return item.GetStringProperty(PUBLISH_WORKSPACE_PROPERTY_NAME);
		}
	}
}
