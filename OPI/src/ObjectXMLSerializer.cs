/*
 * Turns an object of type T into XML with XmlSerializer and back, to and from a file or a string;
 * each method builds its own serializer, so the methods share no state and need no call order.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace OPI
{
    /// <summary>
    /// Saves an object to an XML file and loads it back with the XmlSerializer.
    /// </summary>
    public static class ObjectXMLSerializer<T> where T : class
    {
        public static T Load(string path)
        {
            // FileMode.Open throws when the file is missing; FileShare.Read lets other readers
            // open it meanwhile.
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        public static void Save(T serializableObject, string path)
        {
            // Backslashes become the platform separator first, so a Windows-style path still
            // yields its folder; a bare file name gives an empty folder and nothing is created.
            string folder = Path.GetDirectoryName(path.Replace('\\', Path.DirectorySeparatorChar));
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder)) Directory.CreateDirectory(folder);
            // false overwrites an existing file instead of appending to it.
            using (StreamWriter writer = new StreamWriter(path, false, Encoding.UTF8))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, serializableObject);
            }
        }

        public static string ObjectToString(T serializableObject)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, serializableObject);
                // Written through a StringWriter, the XML declaration names utf-16 as the
                // encoding.
                return writer.ToString();
            }
        }

        public static T XmlToObject(string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
