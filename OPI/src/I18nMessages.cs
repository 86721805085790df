/*
 * Holds a keyed collection of I18nMessage entries under an XML root element so the set can be
 * serialized. The constructor starts it empty and logs any failure instead of throwing.
 */
using System;
using System.Xml.Serialization;

namespace OPI
{
    /*
     * I18n messages class for serialization
     *
     */

    [XmlRoot("I18n", Namespace = "SyviRio", IsNullable = false)]
    public class I18nMessages
    {
        private XmlSerializableDictionary<string, I18nMessage> _messages;
        public XmlSerializableDictionary<string, I18nMessage> Messages
        {
            get { return _messages; }
            set { _messages = value; }
        }
        public I18nMessages()
        {
            try
            {
                _messages = new XmlSerializableDictionary<string, I18nMessage>();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", this.GetType(), ex);
            }
        }
    }
}
