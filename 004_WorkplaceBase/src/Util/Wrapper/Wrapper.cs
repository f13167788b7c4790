/*
 * Holds a wrapped object with a unique Id and relays activate, deactivate and close notifications
 * to subscribers. Subclasses hook the wrapped object's own events in AddEventListeners, which the
 * base constructor calls, and forward them to the Wrapper_ methods. Wrapper_Close unhooks them and
 * ends the wrapper's life.
 */
using System;
using System.Windows.Forms;
using Workplace.Base.MailService;
using Workplace.Base.Util;

namespace Workplace.Base.Util.Wrapper
{
	public abstract class Wrapper<WrappedType>
	{
		
		
		public delegate void ActivatedDelegate();
		public delegate void DeactivatedDelegate();
		public delegate void ClosedDelegate();

		private ActivatedDelegate activatedDelegate;
		private DeactivatedDelegate deactivatedDelegate;
		private ClosedDelegate closedDelegate;

		private Guid id;
		private WrappedType wrapped;

		private bool closed;
		
		public event ActivatedDelegate Activated
		{
			add
			{
				lock(this)
				{
					activatedDelegate += value;
				}
			}
			remove
			{
				lock(this)
				{
					activatedDelegate -= value;
				}
			}
		}

		public event DeactivatedDelegate Deactivated
		{
			add
			{
				lock(this)
				{
					deactivatedDelegate += value;
				}
			}
			remove
			{
				lock(this)
				{
					deactivatedDelegate -= value;
				}
			}
		}

		public event ClosedDelegate Closed
		{
			add
			{
				lock(this)
				{
					closedDelegate += value;
				}
			}
			remove
			{
				lock(this)
				{
					closedDelegate -= value;
				}
			}
		}

		public Guid Id
		{
			get
			{
				return id;
			}
		}

		public WrappedType Wrapped
		{
			get
			{
				return wrapped;
			}
		}

		public Wrapper(WrappedType wrapped)
		{
			id = Guid.NewGuid();
			this.wrapped = wrapped;
			// This runs the subclass override before the subclass constructor body, so it can use
			// only what is already set, such as Wrapped.
			AddEventListeners();
		}
		
		protected abstract void AddEventListeners();
		protected abstract void RemoveEventListeners();

		public void Wrapper_Activate()
		{
			if(!closed && activatedDelegate != null) activatedDelegate();
		}

		public void Wrapper_Deactivate()
		{
			if(!closed && deactivatedDelegate != null) deactivatedDelegate();
		}

		public void Wrapper_Close()
		{
			// Repeated calls do nothing. The Activated and Deactivated handlers are cleared before
			// Closed fires, and a Closed handler that throws is logged rather than stopping
			// cleanup.
			if(closed) return;
			RemoveEventListeners();
			activatedDelegate = null;
			deactivatedDelegate = null;
			if(closedDelegate != null)
			{
				try
				{
					closedDelegate();
				}
				catch(Exception e)
				{
					LogUtil.Error(e);
				}
			}
			closedDelegate = null;
			wrapped = default(WrappedType);
			closed = true;
			// Forces a collection and waits for finalizers now that the wrapped reference is
			// cleared.
			GC.Collect(); 
			GC.WaitForPendingFinalizers(); 
		}
	}
}
