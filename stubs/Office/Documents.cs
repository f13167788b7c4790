// Stand-in for what the stand-in Excel, Word and PowerPoint share in keeping their documents (no
// Office type): each document is a real file whose bytes are held while it is open; an edit changes
// them and clears Saved, saving writes them back, saving under another name renames the document.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop
{
    public abstract class OfficeDocument
    {
        private byte[] content = new byte[0];
        private string name;

        internal bool saved = true;
        internal bool readOnly;

        /// <summary>A new document: a name and no path until it is saved.</summary>
        protected OfficeDocument(string name)
        {
            this.name = name;
            Path = "";
        }

        /// <summary>The folder of the document's file, "" while the document is new.</summary>
        public string Path { get; private set; }

        public string FullName
        {
            get { return Path == "" ? name : System.IO.Path.Combine(Path, name); }
        }

        /// <summary>The user types text into the document (the example host's edit).</summary>
        public void Edit(string text)
        {
            content = content.Concat(Encoding.UTF8.GetBytes(text + "\n")).ToArray();
            saved = false;
        }

        internal void Read(string fileName, bool openReadOnly)
        {
            content = File.ReadAllBytes(fileName);
            Rename(fileName);
            readOnly = openReadOnly || (File.GetAttributes(fileName) & FileAttributes.ReadOnly) != 0;
        }

        internal void Write(string fileName)
        {
            File.WriteAllBytes(fileName, content);
            Rename(fileName);
            saved = true;
            readOnly = false;
        }

        private void Rename(string fileName)
        {
            fileName = System.IO.Path.GetFullPath(fileName);
            Path = System.IO.Path.GetDirectoryName(fileName);
            name = System.IO.Path.GetFileName(fileName);
        }
    }

    /// <summary>The open documents of an application, the active one last activated.</summary>
    public class OfficeDocuments<T> : IEnumerable where T : OfficeDocument
    {
        private List<T> documents = new List<T>();
        private int created;

        internal T Active { get; set; }

        public int Count
        {
            get { return documents.Count; }
        }

        /// <summary>The name of the next new document, e.g. "Book1".</summary>
        internal string NextName(string prefix)
        {
            return prefix + (++created);
        }

        internal void Insert(T document)
        {
            documents.Add(document);
            Active = document;
        }

        internal void Remove(T document)
        {
            documents.Remove(document);
            Active = documents.Count == 0 ? null : documents[documents.Count - 1];
        }

        public IEnumerator GetEnumerator()
        {
            // A copy: the add-ins' pollers walk the documents on their own threads.
            return new List<T>(documents).GetEnumerator();
        }
    }
}
