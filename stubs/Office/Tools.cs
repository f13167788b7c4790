// Stand-in for the VSTO runtime that loads the Office 2007 add-ins
// (Microsoft.VisualStudio.Tools.Applications.Runtime and Microsoft.Office.Tools): the host hands
// the add-in a runtime callback that serves the application, and asks the add-in for services
// (the ribbon) through IServiceProvider.
using System;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    public interface IRuntimeServiceProvider
    {
        object GetService(Type serviceType);
    }

    public interface IHostItemProvider
    {
        void GetHostObject(string primaryType, string primaryCookie, out object hostObject);
    }

    public interface ICachedDataProvider
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object hostItem);
        void StartCaching(object hostItem, string memberName);
        void StopCaching(object hostItem, string memberName);
        bool IsCached(object hostItem, string memberName);
        bool NeedsFill(object hostItem, string memberName);
    }

    public interface IStartup
    {
        void Initialize();
        void FinishInitialization();
        void InitializeDataBindings();
        void OnShutdown();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index)
        {
        }
    }
}

namespace Microsoft.Office.Tools
{
    public class AddIn : IServiceProvider
    {
        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected AddIn(IHostItemProvider hostItemProvider, IRuntimeServiceProvider runtimeCallback, string primaryCookie, object container, string identifier)
        {
        }

        protected void BeginInit()
        {
        }

        protected void EndInit()
        {
        }

        protected virtual void OnStartup()
        {
            if (Startup != null)
            {
                Startup(this, EventArgs.Empty);
            }
        }

        public virtual void OnShutdown()
        {
            if (Shutdown != null)
            {
                Shutdown(this, EventArgs.Empty);
            }
        }

        protected virtual object RequestService(Guid serviceGuid)
        {
            return null;
        }

        /// <summary>
        /// The runtime asks the add-in for a service (the ribbon) by the service's type.
        /// </summary>
        object IServiceProvider.GetService(Type serviceType)
        {
            return RequestService(serviceType.GUID);
        }
    }

    public class CustomTaskPaneCollection : IDisposable
    {
        public CustomTaskPaneCollection(IHostItemProvider hostItemProvider, IRuntimeServiceProvider runtimeCallback, string primaryCookie, object container, string identifier)
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void Dispose()
        {
        }
    }
}

namespace Microsoft.Office.Tools.Excel
{
    /// <summary>
    /// Only named by a using directive of the Excel 2007 add-in.
    /// </summary>
    internal class NamespacePlaceholder
    {
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    /// <summary>
    /// Only named by a using directive of the Outlook 2007 add-in.
    /// </summary>
    internal class NamespacePlaceholder
    {
    }
}
