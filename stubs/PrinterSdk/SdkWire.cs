// Stand-in for the printer SDK, written from the project's callers (029 MFPManager/MFPConfig,
// 001 FrmSetting and Model/**, 002 OBSOpenApiService): the wire shared by both directions.
// Every exchange is an XML document over HTTP. An object is written as an element whose child
// elements are its public properties (collections: one child per item, named by the item's type),
// and read back the same way (attributes are accepted in place of simple child elements).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Linq;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;

namespace KONICAMINOLTA.OpenAPISDK.Internal
{
    internal static class SdkXml
    {
        const int MaxDepth = 32;

        public static XElement Write(string name, object value, Type declaredType = null, int depth = 0)
        {
            XElement element = new XElement(name);
            Type type = value.GetType();
            if (declaredType != null && declaredType != type && !IsSimple(type))
            {
                element.SetAttributeValue("type", TypeName(type));
            }
            if (IsSimple(type))
            {
                element.Value = Format(value);
            }
            else if (depth < MaxDepth && value is IEnumerable items)
            {
                foreach (object item in items)
                {
                    if (item != null) element.Add(Write(TypeName(item.GetType()), item, null, depth + 1));
                }
            }
            else if (depth < MaxDepth)
            {
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (!property.CanRead || property.GetIndexParameters().Length > 0) continue;
                    object propertyValue = property.GetValue(value, null);
                    if (propertyValue != null) element.Add(Write(property.Name, propertyValue, property.PropertyType, depth + 1));
                }
            }
            return element;
        }

        /// <summary>Fills target from the element's attributes and child elements.</summary>
        public static void Bind(XElement element, object target, int depth = 0)
        {
            if (depth > MaxDepth) return;
            foreach (XAttribute attribute in element.Attributes())
            {
                PropertyInfo property = Find(target.GetType(), attribute.Name.LocalName);
                if (property != null && property.CanWrite && IsSimple(property.PropertyType))
                {
                    property.SetValue(target, Parse(attribute.Value, property.PropertyType), null);
                }
            }
            foreach (XElement child in element.Elements())
            {
                PropertyInfo property = Find(target.GetType(), child.Name.LocalName);
                if (property == null) continue;
                if (IsSimple(property.PropertyType))
                {
                    if (property.CanWrite) property.SetValue(target, Parse(child.Value, property.PropertyType), null);
                    continue;
                }
                object current = property.GetValue(target, null);
                if (current == null)
                {
                    if (!property.CanWrite) continue;
                    current = Create(property.PropertyType, child);
                    property.SetValue(target, current, null);
                }
                Type itemType = ItemType(current.GetType());
                if (itemType != null && current is IList list)
                {
                    foreach (XElement itemElement in child.Elements())
                    {
                        if (IsSimple(itemType))
                        {
                            list.Add(Parse(itemElement.Value, itemType));
                        }
                        else
                        {
                            object item = Create(itemType, itemElement);
                            Bind(itemElement, item, depth + 1);
                            list.Add(item);
                        }
                    }
                }
                else
                {
                    Bind(child, current, depth + 1);
                }
            }
        }

        static PropertyInfo Find(Type type, string name)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(p => p.GetIndexParameters().Length == 0 && string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Creates the declared type, or the type of this library the element names
        /// (attribute "type" or the element name) when that one derives from it.</summary>
        static object Create(Type declaredType, XElement element)
        {
            Type type = declaredType;
            string named = (string)element.Attribute("type") ?? element.Name.LocalName;
            Type candidate = typeof(SdkXml).Assembly.GetTypes().FirstOrDefault(t => t.Name == named && !t.IsAbstract && declaredType.IsAssignableFrom(t));
            if (candidate != null) type = candidate;
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                return FormatterServices.GetUninitializedObject(type);
            }
        }

        static Type ItemType(Type type)
        {
            Type list = type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>));
            return list == null ? null : list.GetGenericArguments()[0];
        }

        static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime);
        }

        static string TypeName(Type type)
        {
            int tick = type.Name.IndexOf('`');
            return tick < 0 ? type.Name : type.Name.Substring(0, tick);
        }

        static string Format(object value)
        {
            if (value is bool b) return b ? "true" : "false";
            if (value is Enum) return value.ToString();
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        static object Parse(string text, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            text = text.Trim();
            if (type == typeof(string)) return text;
            if (type.IsEnum) return Enum.Parse(type, text, true);
            if (type == typeof(bool)) return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Appends one line per exchange to PrinterSdk.log in the folder the caller named.</summary>
    internal static class SdkLog
    {
        static readonly object Gate = new object();

        public static void Write(string folder, string line)
        {
            if (string.IsNullOrEmpty(folder)) return;
            try
            {
                lock (Gate)
                {
                    Directory.CreateDirectory(folder);
                    File.AppendAllText(Path.Combine(folder, "PrinterSdk.log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + " " + line + Environment.NewLine);
                }
            }
            catch (Exception)
            {
                // The log must never break a call.
            }
        }
    }

    /// <summary>The device side of the setup and description calls: one HTTP request to the
    /// device, body and answer as XML. Returns null on success, else why it failed.</summary>
    internal static class DeviceLink
    {
        public static string Exchange(string address, int port, bool ssl, int timeout, string operation,
                                      object body, object answer, string user = null, string password = null,
                                      string logFolder = null)
        {
            string error = null;
            Uri uri = null;
            try
            {
                uri = new UriBuilder(ssl ? "https" : "http", address, port, "/" + operation).Uri;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                // The device sits on the local network: never go through a proxy.
                request.Proxy = null;
                request.Timeout = timeout;
                request.ReadWriteTimeout = timeout;
                if (user != null)
                {
                    request.Headers[HttpRequestHeader.Authorization] =
                        "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + (password ?? "")));
                }
                if (body != null)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(new XDocument(SdkXml.Write(operation, body)).ToString());
                    request.Method = "POST";
                    request.ContentType = "text/xml; charset=utf-8";
                    request.ContentLength = bytes.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }
                else
                {
                    request.Method = "GET";
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    XDocument document = XDocument.Load(stream);
                    if (answer != null && document.Root != null) SdkXml.Bind(document.Root, answer);
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            SdkLog.Write(logFolder ?? SDKServicePointManager.Log.OutputDirectory,
                "device " + (uri != null ? uri.ToString() : address) + " " + operation + ": " + (error ?? "ok"));
            return error;
        }
    }
}
