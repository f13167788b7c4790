using System;
namespace Workplace.Base
{
    /// <summary>
    /// A helper for a document editor application.  This interface defines the minimum set
    /// of behaviour that an editor application must have in order to integrate into the
    /// series of workplace add-ins.
    /// </summary>
    public interface ApplicationHelper
    {
        /// <summary>
        /// Method that implementors should use to set up any event handling that the
        /// application supports.  This could include asynchronous events for document
        /// callbacks or helper-based polling.
        /// </summary>
        void Init();

        /// <summary>
        /// Attach whatever callbacks are needed to intercept open/close/save events
        /// to the underlying application.
        /// 
        /// Implementations should be able to call this method inside their initialization
        /// method (e.g. the 'Initialize' method) and be guaranteed that the delegate
        /// has everything else it needs before this method is called.  This method is
        /// a more appropriate place to set up event callbacks rather than calling that
        /// in the constructor.
        /// </summary>
        void AttachListeners();

        /// <summary>
        /// This method is called when the underlying application needs to open
        /// a specified local file.
        /// </summary>
        /// <param name="localFilePath">the local file path to open</param>
        void Open(String localFilePath);

        /// <summary>
        /// Handle disposal operations for this AbstractApplicationHelper.  This
        /// includes tasks such as shutting down threads and pollers.
        /// </summary>
        void PerformDispose();

        /// <summary>
        /// This method is called when the underlying application needs to close
        /// a specified file.  Note that the application opening the file in the
        /// first place may delegate to a helper to handle opening/closing/saving
        /// operations.
        /// </summary>
        /// <param name="path">the file path to close</param>
        void Close(String path);

        /// <summary>
        /// This method is called when the underlying application needs to save a
        /// document.  Note that the application may use the callback
        /// at some other point in the process (for instance in a Save As operation)
        /// or may use a helper to perform the save.
        /// </summary>
        /// <param name="path">The path of the file to save.</param>
        void Save(String path);

        /// <summary>
        /// This method is used to determine what the currently open file is
        /// according to the application.
        /// </summary>
        /// <returns>the path of the currently opened file.</returns>
        String GetCurrentDocumentPath();

        /// <returns>true if the application currently has a document open, false otherwise.</returns>
        bool HasDocumentOpen();

        /// <summary>
        /// This method is used to determine if the currently open document is a new document
        /// or not.  How the implementation determines whether this is new or not
        /// is specific to the behaviour of the application, however, a recommended guideline
        /// would be to return false when no document is open (unless the application absolutely
        /// always has an open document even when the application starts up).
        /// </summary>
        /// <returns>true if the currently opened document is a new document (it has not
        /// resulted from an 'Open' event), false if it is not, or if there is no document
        /// open.</returns>
        bool IsCurrentNew();

        /// <summary>
        /// Method to invoke when the current document needs to be saved to some unknown location.
        /// This sometimes occurs in the Assistant, when we are handed a 'workplaceresources.zip' file
        /// but don't know where to store it.  The file can be saved to the filesystem (non-workplaceassistant
        /// directory).
        /// </summary>
        /// <param name="fileName">The name of the file that the current document should be saved as.</param>
        /// <returns>the absolute path to the saved document.</returns>
        string SaveCurrentToTemp(string fileName);

        /// <summary>
        /// Returns the various file formats that are supported according to the application.  The
        /// return type of this method is a String[], which means that implementations are free to
        /// choose how they communicate those formats to the Workplace Assistant.  Common examples
        /// include extensions (i.e. ext1, ext2, ext3), or instance specific options (e.g. WordML, BOM),
        /// or some permutation (e.g. Document (.doc), Document (.xml)).
        /// 
        /// The only requirement on the return format is that it must be consistent with what
        /// is expected by the Workplace Assistant.  One easy way to formatting that output is
        /// to separate values with commas.
        /// </summary>
        /// <returns>the various types of file extensions this application can import from.</returns>
        string[] GetImportExtensions();

        /// <summary>
        /// Returns the file formats that can be converted to non-Workplace file formats within the
        /// Workplace Assistant.
        /// </summary>
        /// <seealso cref="Workplace.Base.ApplicationHelper#GetImportExtensions"/>
        /// <returns>the various types of file extensions this application can export to.</returns>
        string[] GetExportExtensions();
    }
}
