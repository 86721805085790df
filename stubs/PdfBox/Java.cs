// Stand-in for the PDF box library's Java types (java.io.File, java.util.Calendar), written
// from the project's callers (024 PdfBoxUtilities): a file name and a point in time.
using System;

namespace java.io
{
    public class File
    {
        private readonly string _path;

        public File(string path)
        {
            _path = path ?? throw new ArgumentNullException(nameof(path));
        }

        public string getPath() => _path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
    }
}

namespace java.util
{
    public class Calendar
    {
        internal Calendar(DateTime value) { Value = value; }

        internal DateTime Value { get; }

        /// <summary>Now.</summary>
        public static Calendar getInstance() => new Calendar(DateTime.Now);
    }
}
