// Stand-in for the OCR engine (namespace FREngine), written from the project's callers:
// recognition languages and the user dictionary. Language names are mapped to Debian's
// tesseract-ocr language data; a user dictionary is a UTF-8 word list handed to tesseract
// as --user-words.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace FREngine
{
    public class LanguageDatabase
    {
        /// <summary>A language made of comma-separated predefined language names, e.g. "French,English".</summary>
        public TextLanguage CreateCompoundTextLanguage(string languages)
        {
            var tl = new TextLanguage();
            foreach (var name in (languages ?? string.Empty).Split(','))
                if (name.Trim().Length > 0)
                    tl.BaseLanguages.Add(new BaseLanguage(name.Trim()));
            return tl;
        }

        public Dictionary CreateNewDictionary(string fileName, LanguageIdEnum language)
        {
            string dir = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            File.WriteAllText(fileName, string.Empty, new UTF8Encoding(false));
            return new Dictionary(fileName);
        }

        public Dictionary OpenExistingDictionary(string fileName, LanguageIdEnum language)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Dictionary not found", fileName);
            return new Dictionary(fileName);
        }
    }

    public class TextLanguage
    {
        public BaseLanguages BaseLanguages { get; } = new BaseLanguages();

        internal IEnumerable<string> Names => BaseLanguages.Select(b => b.Name).Where(n => !string.IsNullOrEmpty(n));

        internal IEnumerable<string> UserDictionaryFiles()
        {
            return BaseLanguages.SelectMany(b => b.DictionaryDescriptions.Items)
                .OfType<UserDictionaryDescription>()
                .Select(d => d.FileName)
                .Where(f => !string.IsNullOrEmpty(f) && File.Exists(f));
        }
    }

    public class BaseLanguages : IEnumerable<BaseLanguage>
    {
        private readonly List<BaseLanguage> _items = new List<BaseLanguage>();

        public int Count => _items.Count;
        public BaseLanguage this[int index] => _items[index];
        public BaseLanguage AddNew()
        {
            var b = new BaseLanguage(null);
            _items.Add(b);
            return b;
        }
        internal void Add(BaseLanguage b) => _items.Add(b);
        public IEnumerator<BaseLanguage> GetEnumerator() => _items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }

    public interface IBaseLanguage
    {
        DictionaryDescriptions DictionaryDescriptions { get; }
    }

    public class BaseLanguage : IBaseLanguage
    {
        internal BaseLanguage(string name) { Name = name; }

        internal string Name { get; private set; }

        public DictionaryDescriptions DictionaryDescriptions { get; } = new DictionaryDescriptions();

        public void CopyFrom(BaseLanguage other)
        {
            Name = other.Name;
            foreach (var d in other.DictionaryDescriptions.Items)
                DictionaryDescriptions.Items.Add(d);
        }
    }

    public class DictionaryDescriptions
    {
        internal readonly List<object> Items = new List<object>();

        public int Count => Items.Count;

        public object AddNew(DictionaryTypeEnum type)
        {
            var d = new UserDictionaryDescription();
            Items.Add(d);
            return d;
        }
    }

    public interface IUserDictionaryDescription
    {
        string FileName { get; set; }
    }

    public class UserDictionaryDescription : IUserDictionaryDescription
    {
        public string FileName { get; set; }
    }

    public class PredefinedLanguages
    {
        public PredefinedLanguage Find(string name)
        {
            if (Tesseract.LanguageCode(name) == null)
                return null;
            var tl = new TextLanguage();
            tl.BaseLanguages.Add(new BaseLanguage(name));
            return new PredefinedLanguage(tl);
        }
    }

    public class PredefinedLanguage
    {
        internal PredefinedLanguage(TextLanguage tl) { TextLanguage = tl; }
        public TextLanguage TextLanguage { get; }
    }

    /// <summary>User dictionary: one word a line in a UTF-8 file.</summary>
    public class Dictionary
    {
        private readonly string _fileName;

        internal Dictionary(string fileName) { _fileName = fileName; }

        /// <summary>Opens a window to edit the word list; OK saves it.</summary>
        public void Edit()
        {
            using (var form = new Form())
            using (var box = new TextBox())
            using (var ok = new Button())
            using (var cancel = new Button())
            {
                form.Text = Path.GetFileName(_fileName);
                form.ClientSize = new Size(360, 420);
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                box.Multiline = true;
                box.ScrollBars = ScrollBars.Vertical;
                box.AcceptsReturn = true;
                box.SetBounds(8, 8, 344, 368);
                box.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                box.Text = string.Join(Environment.NewLine, File.Exists(_fileName) ? File.ReadAllLines(_fileName, Encoding.UTF8) : new string[0]);
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                ok.SetBounds(196, 386, 75, 26);
                ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                cancel.Text = "Cancel";
                cancel.DialogResult = DialogResult.Cancel;
                cancel.SetBounds(277, 386, 75, 26);
                cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                form.Controls.AddRange(new Control[] { box, ok, cancel });
                form.AcceptButton = null;
                form.CancelButton = cancel;

                IWin32Window owner = null;
                if (Engine.Current != null && Engine.Current.ParentWindow != 0)
                    owner = new ParentHandle(new IntPtr(Engine.Current.ParentWindow));
                if (form.ShowDialog(owner) == DialogResult.OK)
                {
                    var words = box.Lines.Select(l => l.Trim()).Where(l => l.Length > 0).Distinct().ToArray();
                    File.WriteAllLines(_fileName, words, new UTF8Encoding(false));
                }
            }
        }

        private class ParentHandle : IWin32Window
        {
            public ParentHandle(IntPtr h) { Handle = h; }
            public IntPtr Handle { get; }
        }
    }
}
