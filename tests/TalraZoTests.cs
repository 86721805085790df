/*
 * Exercises the licence layer through its public statics. A key constant is pushed through the
 * offline activation page and must leave the product inactive. Test plugins are registered in
 * PluginManager and, when paid, also as products carrying that same key; the plugin and conversion
 * queries are then checked against them. The client record is saved to the client file and
 * reloaded through ClientManager, then found again in the offline-request PDF and on the
 * activation page. Tests share the static managers and the workspace files rather than instance
 * state, and each instance reruns preferences, strings and licence initialisation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DRADEZA;
using OPI;
using TalraZo;
using Xunit;

namespace OBS.Tests
{
    /// <summary>
    /// Licences and activation (TalraZo) on the install tree recorded by scripts/install.sh, with
    /// the licence stand-in that refuses every key.
    /// </summary>
    [Collection("workspace")]
    public class TalraZoTests
    {
        /// <summary>A conversion plugin as the host holds it, free or paid.</summary>
        private class TestConversion : PluginConversion
        {
            /// <summary>
            /// Returned as is by isAdministrated and writable from a test, so one plugin object can
            /// be switched between needing settings and configured; it starts true.
            /// </summary>
            public bool Administrated = true;

            /// <summary>
            /// Name and FriendlyName get the same text, and each type list holds exactly one
            /// format, which is what the conversion-type asserts count on.
            /// </summary>
            public TestConversion(string name, bool free, string input, string output)
            {
                Name = name;
                FriendlyName = name;
                isFree = free;
                InputTypes = new List<string> { input };
                OutputTypes = new List<string> { output };
            }

            /// <summary>
            /// The type getters and setters hand back the same fields; start, the UI builders and
            /// the lifecycle hooks do nothing, since the tests only query the plugin.
            /// </summary>
            public override List<string> getInputTypes() { return InputTypes; }
            public override List<string> getOutputTypes() { return OutputTypes; }
            public override void setInputTypes(List<string> liste) { InputTypes = liste; }
            public override void setOutputTypes(List<string> liste) { OutputTypes = liste; }
            public override void start(Document document, ref DocumentQueue documentQueue) { }
            public override string getInfo() { return Name; }
            public override string getVersion() { return "1.0.0"; }
            public override string getLastModificationDate() { return ""; }
            public override XmlSerializableDictionary<string, string> GetSpecificInformation() { return new XmlSerializableDictionary<string, string>(); }
            public override bool isAdministrated() { return Administrated; }
            public override bool configure() { return true; }
            public override void finalizePlugin(params object[] ParamCollection) { }
            public override void FillAdminUI() { }
            public override void createInfoUI() { }
            public override void createAdminUI() { }
            public override void createExecutionUI() { }
            public override void start() { }
            public override void start(ref DocumentQueue documentQueue) { }
            public override void stop() { }
            public override void afterActivation() { }
            public override void afterDesactivation() { }
        }

        /// <summary>
        /// Output counterpart of TestConversion, with no type lists; only the free flag and the
        /// administered flag matter to the tests.
        /// </summary>
        private class TestOutput : PluginOutput
        {
            public bool Administrated = true;

            public TestOutput(string name, bool free)
            {
                Name = name;
                FriendlyName = name;
                isFree = free;
            }

            public override string getInfo() { return Name; }
            public override string getVersion() { return "1.0.0"; }
            public override string getLastModificationDate() { return ""; }
            public override XmlSerializableDictionary<string, string> GetSpecificInformation() { return new XmlSerializableDictionary<string, string>(); }
            public override bool isAdministrated() { return Administrated; }
            public override bool configure() { return true; }
            public override void finalizePlugin(params object[] ParamCollection) { }
            public override void FillAdminUI() { }
            public override void createInfoUI() { }
            public override void createAdminUI() { }
            public override void createExecutionUI() { }
            public override void start() { }
            public override void start(ref DocumentQueue documentQueue) { }
            public override void stop() { }
            public override void afterActivation() { }
            public override void afterDesactivation() { }
        }

        /// <summary>
        /// Given as both activation key and computer key to every paid test product, and typed into
        /// both boxes of the activation page; the first test expects it to come back as an invalid
        /// key.
        /// </summary>
        private const string MadeUpKey = "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY";

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every one;
        /// LicenceManager.init reloads licence state, which the first test calls again to show that
        /// the stored key stays locked.
        /// </summary>
        public TalraZoTests()
        {
            OBSPreferences.init();
            I18n.Init("FR-FR", "FR-FR", OBSConst.I18N_FILE, OBSConst.PRODUCT_NAME, false);
            LicenceManager.init();
        }

        /// <summary>
        /// Registers each plugin under its Name, replacing an entry left by an earlier test with
        /// the same name. Paid plugins also get a product of that name holding the key constant;
        /// the old product is removed first so the newly built one takes its place.
        /// </summary>
        private static void addPlugins(params Plugin[] plugins)
        {
            foreach (Plugin plugin in plugins)
            {
                PluginManager.Plugins[plugin.Name] = plugin;
                if (!plugin.isFree)
                {
                    Product product = new Product(plugin.Name) { ActivationKey = MadeUpKey, ComputerKey = MadeUpKey };
                    ProductManager.removeProduct(product);
                    ProductManager.addProduct(product);
                }
            }
        }

        /// <summary>
        /// Every field filled, with a phone of digits only and a reseller mail containing an at
        /// sign, the shape the last test shows isClientValid accepting; tests change one field at a
        /// time from this base.
        /// </summary>
        private static Client validClient()
        {
            return new Client
            {
                FullName = "Jeanne Martin", Company = "Papeterie Martin", Mail = "jeanne@martin.example",
                Tel = "0102030405", Adresse = "3 rue des Lilas", CodePostal = "69001", Ville = "Lyon",
                Pays = "France", NomRevendeur = "Bureau Plus", EmailRevendeur = "ventes@bureauplus.example"
            };
        }

        [Fact]
        public void MadeUpKeyIsRefusedAndTheProductStaysInactive()
        {
            // Works on the main product's record itself, so the offline activation writes its
            // results into the same object the asserts read.
            Product product = ProductManager.Products.Products[LicenceManager.ProductName];
            using (uctActivateLicence page = new uctActivateLicence(product, null))
            {
                // Find with searchAllChildren true reaches boxes nested in containers; indexing
                // [0] throws when the name is missing, failing the test right there.
                page.Controls.Find("txtActivationKey", true)[0].Text = MadeUpKey;
                page.Controls.Find("txtMachineKey", true)[0].Text = MadeUpKey;
                page.activateOffline();
            }

            // The validation result must match the INVALID_KEY code of the licence library, and
            // the offline activation flag must stay false.
            Assert.True(Validator.isTrue(product.ValidationRes, (int)QlmLicenseLib.LicenseKeyErrorCode.INVALID_KEY));
            Assert.False(product.ActivationOfflineRes);
            // After solleLorValid neither the active flag nor the demo flag may be set, and the
            // security check must refuse; message is passed by ref only because the call takes it
            // so.
            LicenceManager.solleLorValid();
            Assert.False(LicenceManager.isProductActif || LicenceManager.isProductDemo);
            string message = null;
            Assert.False(Security.getAuthorisation(ref message));

            // The refused key was stored; reading the licences again does not unlock it.
            LicenceManager.init();
            Assert.Equal(MadeUpKey, ProductManager.Products.Products[LicenceManager.ProductName].ActivationKey);
            Assert.False(LicenceManager.isProductActif || LicenceManager.isProductDemo);
            // None of the edition flags may come on from the refused key either.
            Assert.False(LicenceManager.OBS_IsScan4U || LicenceManager.OBS_isOBSXpress || LicenceManager.OBS_IsFentaVikVisible);
        }

        [Fact]
        public void OnlyFreePluginsAreActivatedAndAdministratedAndConversionsAreLeftToTheRuntime()
        {
            TestOutput free = new TestOutput("TestOutputFree", true);
            TestOutput paid = new TestOutput("TestOutputPaid", false);
            // A free conversion is registered with the two outputs, so the last assert shows that
            // conversions stay out of the list even when free.
            addPlugins(free, paid, new TestConversion("TestConversionFree", true, "TIF", "PDF"));

            List<Plugin> plugins = LicenceManager.getActivatedAndAdministratedPlugins();

            Assert.Contains(free, plugins);
            Assert.DoesNotContain(paid, plugins);
            // Checks every returned plugin, including any loaded from the bin folder, not only the
            // test ones.
            Assert.All(plugins, p => Assert.True(p.isFree, p.Name));
            Assert.DoesNotContain(plugins, p => p is PluginConversion);
        }

        [Fact]
        public void OfflineRequestPdfIsWrittenFromTheClientFile()
        {
            // The client goes through the file and back through ClientManager.init, so the PDF is
            // built from what was read; the old PDF is deleted first so a stale file cannot pass
            // the checks.
            ObjectXMLSerializer<Client>.Save(validClient(), OBSConst.CLIENT_FILE);
            ClientManager.init();
            File.Delete(OBSConst.CLIENT_PDF);
            Product product = new Product(LicenceManager.ProductName) { ActivationKey = MadeUpKey };

            LicenceManager.createPDFOffLineActivation(product);

            iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(OBSConst.CLIENT_PDF);
            // ISO-8859-1 turns each byte of the page's content stream into one character, so text
            // drawn with simple fonts can be found with Contains; the reader is closed to release
            // the file.
            string page = Encoding.GetEncoding("ISO-8859-1").GetString(reader.GetPageContent(1));
            reader.Close();
            Assert.Contains("Papeterie Martin", page);
            Assert.Contains(MadeUpKey, page);
            Assert.Contains(LicenceManager.MachineID, page);
        }

        [Fact]
        public void ConversionsOfferedAreThoseOfActivatedPlugins()
        {
            // Formats of their own, so that the plugins built in the bin folder do not answer.
            addPlugins(new TestConversion("TestConversionFree", true, "TST", "TSTPDF"),
                       new TestConversion("TestConversionPaid", false, "TST", "TSTWORD"));

            // Only the free plugin's output counts: the list is the input type itself followed by
            // TSTPDF, and TSTWORD from the paid plugin is absent.
            Assert.Equal(new[] { "TST", "TSTPDF" }, LicenceManager.GetConversionTypes("TST"));
            // Lower-case and mixed-case arguments must still find the plugin; the null-conditional
            // turns a missing plugin into a failed Equal rather than an exception.
            Assert.Equal("TestConversionFree", LicenceManager.GetAppropriateConversionPlugin("tst", "TstPdf")?.Name);
            // The paid plugin offers TSTWORD, but its product holds the refused key, so no plugin
            // is returned.
            Assert.Null(LicenceManager.GetAppropriateConversionPlugin("TST", "TSTWORD"));
        }

        [Fact]
        public void FreePluginNeedingSettingsIsLeftOutUntilSet()
        {
            // isAdministrable with Administrated false marks a free plugin that still needs
            // settings; switching Administrated on the same object lets it in, so the list must be
            // rebuilt on each call.
            TestOutput plugin = new TestOutput("TestOutputSettings", true) { isAdministrable = true, Administrated = false };
            addPlugins(plugin);

            Assert.DoesNotContain(plugin, LicenceManager.getActivatedAndAdministratedPlugins());
            plugin.Administrated = true;
            Assert.Contains(plugin, LicenceManager.getActivatedAndAdministratedPlugins());
        }

        [Fact]
        public void ActivationPageShowsTheCustomerAndTheCountries()
        {
            // The client and the countries are loaded before the page is built, since the asserts
            // read its fields right after construction.
            ObjectXMLSerializer<Client>.Save(validClient(), OBSConst.CLIENT_FILE);
            ClientManager.init();
            PaysManager.init();
            Assert.Contains("France", PaysManager.Pays.PaysFR);
            // The French and English country lists must have as many entries each.
            Assert.Equal(PaysManager.Pays.PaysFR.Count, PaysManager.Pays.PaysEN.Count);

            using (uctProductActivation page = new uctProductActivation())
            {
                Assert.Equal("Papeterie Martin", page.uctClientInfos.txtCompany.Text);
                Assert.Contains("France", page.uctClientInfos.cbxPays.Items.Cast<string>());
                // Typing in the phone box must reach ClientManager.Client; the assert after the
                // using block checks it once the page is disposed.
                page.uctClientInfos.txtTel.Text = "04 78";
            }
            Assert.Equal("04 78", ClientManager.Client.Tel);
        }

        [Fact]
        public void CustomerNeedsANumericPhoneAndAResellerMail()
        {
            // Client is reset from the valid base before each change so only one field is wrong
            // per check: a dash in the phone, then a reseller mail with no at sign.
            ClientManager.Client = validClient();
            Assert.True(ClientManager.isClientValid());
            ClientManager.Client.Tel = "01-02";
            Assert.False(ClientManager.isClientValid());
            ClientManager.Client = validClient();
            ClientManager.Client.EmailRevendeur = "bureauplus";
            Assert.False(ClientManager.isClientValid());
        }
    }
}
