/*
 * Checks three OPI helpers on their own: preferences written through PreferencesManager and read
 * back by a second init on the same file, nested XmlSerializableDictionary values round-tripped
 * through XML text, and string encryption round-tripped.
 */
using System;
using System.IO;
using OPI;
using Xunit;

namespace OBS.Tests
{
    public class OpiTests
    {
        [Fact]
        public void PreferencesAreSavedAndReadBackFromTheFile()
        {
            // The file name is a new Guid, so the reload sees only what this test wrote.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            PreferencesManager.init(file);
            PreferencesManager.SetAttributeValue("LANGUE", "FR-FR");
            PreferencesManager.SetAttributeValue("PORT_TCP", "8086");

            // A second init on the same file loads what the first one saved.
            PreferencesManager.init(file);
            Assert.Equal("FR-FR", PreferencesManager.GetValueOfAttribute("LANGUE"));
            Assert.Equal("8086", PreferencesManager.GetValueOfAttribute("PORT_TCP"));
            // A key never set reads as null.
            Assert.Null(PreferencesManager.GetValueOfAttribute("ABSENT"));
            File.Delete(file);
        }

        [Fact]
        public void NestedDictionariesRoundTripThroughXml()
        {
            var plugins = new XmlSerializableDictionary<string, XmlSerializableDictionary<string, string>>();
            // A null value and an empty inner dictionary are the edge cases this round trip
            // checks.
            plugins["OBSPluginOutputFolderNaming"] = new XmlSerializableDictionary<string, string> { { "VISIBLE", "true" }, { "EMPTY", null } };
            plugins["Other"] = new XmlSerializableDictionary<string, string>();

            string xml = ObjectXMLSerializer<XmlSerializableDictionary<string, XmlSerializableDictionary<string, string>>>.ObjectToString(plugins);
            var back = ObjectXMLSerializer<XmlSerializableDictionary<string, XmlSerializableDictionary<string, string>>>.XmlToObject(xml);

            Assert.Equal("true", back["OBSPluginOutputFolderNaming"]["VISIBLE"]);
            Assert.Null(back["OBSPluginOutputFolderNaming"]["EMPTY"]);
            Assert.Empty(back["Other"]);
        }

        [Fact]
        public void EncryptedTextDecryptsToTheSameText()
        {
            string secret = "mot de passe é";
            string encrypted = EncryptionDecryption.EncryptString(secret);
            Assert.NotEqual(secret, encrypted);
            Assert.Equal(secret, EncryptionDecryption.DecryptString(encrypted));
            // Input that is not base64 decrypts to an empty string instead of throwing.
            Assert.Equal(string.Empty, EncryptionDecryption.DecryptString("not base64 !"));
        }
    }
}
