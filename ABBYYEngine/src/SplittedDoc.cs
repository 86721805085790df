/*
 * Holds one page range from a split: the document it becomes, its output file name, the engine's
 * collection of 0-based page indexes, and whether the range matched no model. The three-argument
 * constructor leaves IsIgnored false.
 */
using FREngine;
using DRADEZA;
using System;

namespace ABBYYEngine
{
    public class SplittedDoc : IDisposable
    {
        private string _fileName;
        private SerializableDocument _doc;
        private IntsCollection _listPages;
        private bool disposed;
        private bool _isIgnored;

        #region Constructors

        public SplittedDoc()
        {
        }

        public SplittedDoc(SerializableDocument doc, string fileName, IntsCollection listPages)
        {
            FileName = fileName;
            ListPages = listPages;
            Doc = doc;
        }

        public SplittedDoc(SerializableDocument doc, string fileName, IntsCollection listPages, bool isIgnored)
        {
            FileName = fileName;
            Doc = doc;
            IsIgnored = isIgnored;
            ListPages = listPages;
        }

        #endregion Constructors

        #region Properties

        public string FileName { get => _fileName;
            set => _fileName = value;
        }

        public SerializableDocument Doc
        {
            get => _doc;
            set => _doc = value;
        }

        public IntsCollection ListPages
        {
            get => _listPages;
            set => _listPages = value;
        }

        public bool IsIgnored
        {
            get => _isIgnored;
            set => _isIgnored = value;
        }

        #endregion Properties

        /// <summary>
        /// Only drops the page-list reference; the document and file name stay set.
        /// </summary>
        public void Dispose()
        {
            if (ListPages != null) ListPages = null;
            GC.SuppressFinalize(this);
        }
    }
}
