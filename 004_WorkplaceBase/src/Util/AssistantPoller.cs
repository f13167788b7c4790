using System;
using System.Threading;

namespace Workplace.Base.Util
{

	/// <summary>
	/// Polls the helper every five seconds on its own thread and raises StateChanged only when the
	/// online state flips.
	/// </summary>
	public class AssistantPoller
	{
		private const int POLL_INTERVAL = 5 * 1000; // 5 seconds

		public delegate void StatusChangedDelegate(bool newState);

		private Thread thread;
		private volatile bool running;
		/// <summary>
		/// Starts as offline, so the first poll that finds the helper online raises a change.
		/// </summary>
		private bool prevState;
		
		private StatusChangedDelegate handler;
		
		public AssistantPoller()
		{
			// A Thread can be started only once, so Start after Stop throws.
			thread = new Thread(this.Run);
			thread.Name = "Assistant State Poller";
			running = false;
			prevState = false;
		}
		
		public bool GetCurrentState()
		{
			return prevState;
		}
		
		public void Start()
		{
			if(LogUtil.IsDebugEnabled())
			{
				LogUtil.Debug("Start AssistantPoller");
			}
			// Set before the thread runs, so a Stop right after Start is not undone by Run.
			running = true;
			thread.Start();
		}
		
		public void Stop()
		{
			if(LogUtil.IsDebugEnabled())
			{
				LogUtil.Debug("Stop AssistantPoller");
			}
			
			running = false;
			// Interrupt wakes the sleeping poller so Stop does not wait out the full interval;
			// Join then waits for the loop to exit.
			thread.Interrupt();
			thread.Join();
		}
		
		private void Run()
		{
			while(running)
			{
				// Each service test is bounded by AssistantWsUtil's test timeout, so a helper that
				// never answers counts as offline.
				bool current = prevState;
				try
				{
					current = AssistantWsUtil.IsOnline();
				}
				catch(Exception e)
				{
					// A poll that fails, or that Stop interrupts in a web call, leaves the state
					// as it was.
					if(LogUtil.IsDebugEnabled())
					{
						LogUtil.Debug("Exception during online check: " + e.ToString());
					}
				}
				
				if(current != prevState)
				{
					if(LogUtil.IsDebugEnabled())
					{
						LogUtil.Debug("Online changed, new state: " + current);
					}
		            
		            if(handler != null)
		            {
		            	try
		            	{
		            		// The handler runs on the poller thread; a thrown exception is logged
		            		// and the new state is still recorded.
		            		handler(current);
		            	}
		            	catch(Exception e)
		            	{
		            		LogUtil.Error(e);
		            	}
		            }
		            prevState = current;
				}
				
				try
				{
					Thread.Sleep(POLL_INTERVAL);
				}
				catch(ThreadInterruptedException)
				{
					if(LogUtil.IsDebugEnabled())
					{
						LogUtil.Debug("AssistantPoller interrupted");
					}
				}
			}			
		}
		
		public event StatusChangedDelegate StateChanged
		{
			add
			{
				lock(this)
				{
					handler += value;
				}
			}
			remove
			{
				lock(this)
				{
					handler -= value;
				}
			}
		}
	}
}
