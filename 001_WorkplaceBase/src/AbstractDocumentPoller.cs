using System;
using System.Collections.Generic;
using System.Threading;
using Workplace.Base.Util;

namespace Workplace.Base
{
    /// <summary>
    /// This class is a utility for implementing an observer (polling) pattern for
    /// observing document save and close events for applications that don't otherwise
    /// support these events on a document-by-document basis.
    /// 
    /// This is accomplished by creating a thread that polls for any documents that are
    /// in the 'observed' list.  A document can be added to this list with the method
    /// 'Observe' and implementors can declare that a document has completed whatever
    /// process the observer was interested in by returning true from the IsFinished
    /// method.
    /// 
    /// At that point, the Handle method will be called, and the document will be
    /// removed from the poller.
    /// </summary>
    abstract public class AbstractDocumentPoller
    {
        /// <summary>
        /// This is the time in milliseconds between sweeps, so an event is reported up to about
        /// half a second after it happens.
        /// </summary>
        private const int POLL_INTERVAL = 500;

        private String pollerName;

        private List<String> docPaths;

        /// <summary>
        /// This is set to true by Start, before the poll thread runs, and read by both threads.
        /// </summary>
        private volatile bool running;

        private Thread thread;

        /// <summary>
        /// Constructor for creating a poller.
        /// 
        /// The primary use of this polling pattern will be to create document poller instances
        /// internally to AbstractApplicationHelper, rather than extending this class.
        /// </summary>
        /// <param name="name">the human-readable name of this poller</param>
        public AbstractDocumentPoller(String name)
        {
            pollerName = name;
            docPaths = new List<string>();
        }

        /// <summary>
        /// Handle the case where a document has matched the criteria defined by IsFinished.
        /// Subclasses must implement this method to perform the task that they are observing.
        /// </summary>
        /// <param name="docPath">the document path that finished</param>
        abstract public void Handle(String docPath);

        /// <summary>
        /// Indicates whether a given document is done being processed
        /// or not.  Subclasses must implement this method to indicate what it means
        /// to for the document to have finished its process.
        /// </summary>
        /// <param name="docPath">the document to check</param>
        abstract public bool IsFinished(String docPath);

        /// <summary>
        /// Starts the polling thread.  The thread will wait for a document to
        /// be added via the method 'Observe'.
        /// </summary>
        public void Start()
        {
            thread = new Thread(Run);
            thread.Name = pollerName;
            running = true;
            thread.Start();
        }

        /// <summary>
        /// Stops the polling thread and waits for it to finish.  The thread keeps
        /// polling until every document still being observed has been handled.
        /// </summary>
        public void Stop()
        {
            running = false;
            // This blocks until the observed list drains. If IsFinished never returns true for
            // some path, Stop never returns.
            thread.Join();
        }

        /// <returns>true if the poller is running, false otherwise.</returns>
        public bool IsRunning()
        {
            return running;
        }

        /// <summary>
        /// Notifies this poller that the document at the specified URI is
        /// being observed for changes.
        /// 
        /// Documents that are 'observed', will be disposed of (by calling
        /// the 'Handle' method).  Documents that are 'observed' and removed
        /// (by calling the 'Remove' method) will never have Handle called on them.
        /// 
        /// If the thread has not been started with the 'Start' method, or has
        /// been stopped with the 'Stop' method, this method will throw an
        /// InvalidOperationException.
        /// </summary>
        /// <param name="DocumentPath">the path of the document to observe.</param>
        public void Observe(String DocumentPath)
        {
            if (!running)
            {
                throw new InvalidOperationException();
            }
            // Duplicates are ignored, so an observed path gets a single Handle however often it is
            // observed.
            lock (docPaths)
            {
                if (!this.Contains(DocumentPath))
                {
                    docPaths.Add(DocumentPath);
                }
            }
        }

        /// <summary>
        /// Removes a document from the observation list.  Removing an observed document
        /// will not lead to the Handle method being called.
        /// 
        /// If the thread has not been started with the 'Start' method, or has
        /// been stopped with the 'Stop' method, this method will throw an
        /// InvalidOperationException.
        /// </summary>
        /// <param name="DocumentPath">The path of the document to remove from
        /// the observation list.</param>
        public void Remove(String DocumentPath)
        {
            if (!running)
            {
                throw new InvalidOperationException();
            }
            lock (docPaths)
            {
                docPaths.Remove(DocumentPath);
            }
        }

        /// <returns>true if the specified document is being observed, false otherwise.</returns>
        public bool Contains(String DocumentPath)
        {
            lock (docPaths)
            {
                return docPaths.Contains(DocumentPath);
            }
        }

        private void Run()
        {
            // The loop keeps sweeping after Stop until every observed path has been handled.
            while (running || docPaths.Count > 0)
            {
                // The loop walks backwards so that a removal does not shift entries not yet visited
                // in this sweep. The list is locked only to read or remove an entry, since Remove
                // and Observe may change it while IsFinished or Handle runs.
                for (int i = docPaths.Count-1; i >= 0; i--)
                {
                    String path;
                    lock (docPaths)
                    {
                        if (i >= docPaths.Count)
                        {
                            continue;
                        }
                        path = docPaths[i];
                    }
                    // An exception from IsFinished is logged, and the path is checked again on the
                    // next sweep while the poller runs; after Stop it is dropped, so the drain ends.
                    try
                    {
                        if (this.IsFinished(path))
                        {
                            try
                            {
                                this.Handle(path);
                            }
                            finally
                            {
                                // The path is removed even if Handle throws, so a failed Handle is
                                // not retried.
                                lock (docPaths)
                                {
                                    docPaths.Remove(path);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        LogUtil.Error(e);
                        if (!running)
                        {
                            lock (docPaths)
                            {
                                docPaths.Remove(path);
                            }
                        }
                    }
                }
                Thread.Sleep(POLL_INTERVAL);
            }
        }
    }
}
