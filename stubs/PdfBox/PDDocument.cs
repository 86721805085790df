// Stand-in for the PDF box library (namespace org.apache.pdfbox.pdmodel), written from the
// project's callers (024 PdfBoxUtilities): load a PDF, take pages from it into a new
// document, set its information and save it. It hands on to iTextSharp: a loaded document is
// a PdfReader, pages are copied unchanged with PdfCopy.
using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text.pdf;

namespace org.apache.pdfbox.pdmodel
{
    public class PDDocument : IDisposable
    {
        private readonly PdfReader _reader;
        private readonly List<PDPage> _pages = new List<PDPage>();
        private readonly PDDocumentInformation _information;

        /// <summary>A new, empty document.</summary>
        public PDDocument()
        {
            _information = new PDDocumentInformation(new Dictionary<string, string>());
        }

        private PDDocument(PdfReader reader)
        {
            _reader = reader;
            for (int i = 1; i <= reader.NumberOfPages; i++)
                _pages.Add(new PDPage(reader, i));
            _information = new PDDocumentInformation(new Dictionary<string, string>(reader.Info));
        }

        public static PDDocument load(java.io.File file)
        {
            return new PDDocument(new PdfReader(file.getPath()));
        }

        public PDDocumentCatalog getDocumentCatalog() => new PDDocumentCatalog(new PDPageTree(_pages));

        public int getNumberOfPages() => _pages.Count;

        public PDDocumentInformation getDocumentInformation() => _information;

        /// <summary>Adds a page of a loaded document; that document must stay open until save.</summary>
        public void addPage(PDPage page)
        {
            _pages.Add(page ?? throw new ArgumentNullException(nameof(page)));
        }

        public void save(string fileName)
        {
            if (_pages.Count == 0)
                throw new InvalidOperationException("A document without pages can't be saved.");
            string path = fileName.Replace('\\', Path.DirectorySeparatorChar);
            // The PDF is first written to the target name plus ".part" and moved over the target
            // only after the writer closes, so an existing file is replaced at the end; PDFBox's
            // save instead writes straight into the named file.
            string temp = path + ".part";
            using (var fs = new FileStream(temp, FileMode.Create, FileAccess.Write))
            {
                var document = new iTextSharp.text.Document();
                var copy = new PdfCopy(document, fs);
                document.Open();
                foreach (var page in _pages)
                    copy.AddPage(copy.GetImportedPage(page.Reader, page.Number));
                _information.WriteTo(copy.Info);
                document.Close();
            }
            if (File.Exists(path))
                File.Delete(path);
            File.Move(temp, path);
        }

        public void close()
        {
            _reader?.Close();
        }

        public void Dispose()
        {
            close();
        }
    }

    public class PDDocumentCatalog
    {
        private readonly PDPageTree _pages;

        internal PDDocumentCatalog(PDPageTree pages) { _pages = pages; }

        public PDPageTree getPages() => _pages;
    }

    /// <summary>The pages of a document, from index 0.</summary>
    public class PDPageTree
    {
        private readonly List<PDPage> _pages;

        internal PDPageTree(List<PDPage> pages) { _pages = pages; }

        public PDPage get(int index) => _pages[index];

        public int getCount() => _pages.Count;
    }

    /// <summary>A page of a loaded document.</summary>
    public class PDPage
    {
        /// <summary>
        /// Pages exist here only as pages of a loaded document. PDFBox also has public constructors
        /// for new blank pages, and this stub offers none.
        /// </summary>
        internal PDPage(PdfReader reader, int number)
        {
            Reader = reader;
            Number = number;
        }

        internal PdfReader Reader { get; }

        /// <summary>Page number in its reader, from 1.</summary>
        internal int Number { get; }
    }

    /// <summary>The document information dictionary (creator, dates, ...).</summary>
    public class PDDocumentInformation
    {
        private readonly Dictionary<string, string> _values;

        internal PDDocumentInformation(Dictionary<string, string> values) { _values = values; }

        public void setCreator(string creator) => Set("Creator", creator);

        public java.util.Calendar getCreationDate() => GetDate("CreationDate");

        public void setCreationDate(java.util.Calendar date) => SetDate("CreationDate", date);

        public java.util.Calendar getModificationDate() => GetDate("ModDate");

        public void setModificationDate(java.util.Calendar date) => SetDate("ModDate", date);

        private void Set(string key, string value)
        {
            if (value == null)
                _values.Remove(key);
            else
                _values[key] = value;
        }

        private java.util.Calendar GetDate(string key)
        {
            if (!_values.TryGetValue(key, out var text) || string.IsNullOrEmpty(text))
                return null;
            try
            {
                return new java.util.Calendar(PdfDate.Decode(text));
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void SetDate(string key, java.util.Calendar date)
        {
            Set(key, date == null ? null : new PdfDate(date.Value).ToString());
        }

        internal void WriteTo(PdfDictionary info)
        {
            foreach (var pair in _values)
            {
                var name = new PdfName(pair.Key);
                if (pair.Key == "CreationDate" || pair.Key == "ModDate")
                    info.Put(name, new PdfString(pair.Value));
                else
                    info.Put(name, new PdfString(pair.Value, PdfObject.TEXT_UNICODE));
            }
        }
    }
}
