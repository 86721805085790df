using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using DRADEZA;
using InteractiveStudios.QlmLicenseLib;
using iTextSharp.text;
using iTextSharp.text.pdf;
using OPI;
using PdfDocument = iTextSharp.text.Document;

namespace TalraZo
{
    /// <summary>
    /// Licence state of the application: one licence object per product (the main product and
    /// each paid plugin), the state of the main product (active, demo or neither), the edition
    /// flags its licence carries, and the plugin lists that follow from it. Every answer comes
    /// from the licence library through Product.activateOffLine; nothing here grants a licence.
    /// </summary>
    public static class LicenceManager
    {
        #region Edition features

        /// <summary>
        /// Feature of the main product's licence that carries the edition, and the sub features
        /// (one per edition flag) read with IsFeatureEnabledEx.
        /// </summary>
        private const int FEATURE_EDITION = 0;

        private enum EditionFeature
        {
            OBSXpress = 1,
            Scan4U = 2,
            ZalriRoToCloud = 4,
            ZalriRoPro = 8,
            FentaVik = 16,
            KM = 32,
            XEROX = 64
        }

        #endregion

        #region Fields

        private static string _machineID;

        /// <summary>
        /// Plugins that the Scan4U edition offers (Scan For You workflow: printer panel input,
        /// manual indexing, conversion to PDF, Windows folder output).
        /// </summary>
        public static readonly List<string> SCAN4UPLUGINS = new List<string>
        {
            "OBSPluginInputOpenAPI",
            "OBSPluginProcessingIndexManagerPro",
            "OBSPluginConversionTIFFtoPDF",
            "OBSPluginOutputWindowsFolder"
        };

        /// <summary>
        /// Plugins that the ZalriRoToCloud edition offers (printer panel input, manual indexing,
        /// conversion to PDF, portal or Windows folder output).
        /// </summary>
        public static readonly List<string> ZALRIROTOCLOUDPLUGINS = new List<string>
        {
            "OBSPluginInputOpenAPI",
            "OBSPluginProcessingIndexManagerPro",
            "OBSPluginConversionTIFFtoPDF",
            "OBSPluginOutputOBPortal",
            "OBSPluginOutputWindowsFolder"
        };

        #endregion

        #region Properties

        /// <summary>
        /// Name of the main product, the key of its entry in Products.xml and in Licences.
        /// </summary>
        public static string ProductName
        {
            get { return OBSConst.PRODUCT_NAME_LICENCE; }
        }

        /// <summary>
        /// Identifier of this machine sent with every activation: processor id, volume serial and
        /// network card address (OPI.MachineInfos), or the machine name when none can be read.
        /// </summary>
        public static string MachineID
        {
            get
            {
                if (_machineID == null)
                {
                    _machineID = computeMachineID();
                }
                return _machineID;
            }
        }

        /// <summary>
        /// Address of the licence server (appSetting LicenseWebServiceUrl of the exe .config).
        /// </summary>
        public static string WebServiceUrl
        {
            get
            {
                string url = OPISettings.get("LicenseWebServiceUrl");
                if (string.IsNullOrEmpty(url))
                {
                    url = ConfigurationManager.AppSettings["LicenseWebServiceUrl"];
                }
                return string.IsNullOrEmpty(url) ? "http://127.0.0.1:8000/licence/" : url;
            }
        }

        /// <summary>
        /// One licence object per product name.
        /// </summary>
        public static Dictionary<string, QlmLicense> Licences { get; private set; } = new Dictionary<string, QlmLicense>();

        /// <summary>
        /// The main product's licence is valid and not an evaluation.
        /// </summary>
        public static bool isProductActif { get; private set; }

        /// <summary>
        /// The main product's licence is a valid evaluation.
        /// </summary>
        public static bool isProductDemo { get; private set; }

        public static bool OBS_isOBSXpress { get; private set; }
        public static bool OBS_IsScan4U { get; private set; }
        public static bool OBS_IsZalriRoToCloud { get; private set; }
        public static bool OBS_IsZalriRoPro { get; private set; }
        public static bool OBS_IsFentaVikVisible { get; private set; }
        public static bool OBS_isKM { get; private set; }
        public static bool OBS_isXEROX { get; private set; }

        /// <summary>
        /// Printers allowed by the printer panel plugin's licence (0 when it is not activated);
        /// the plugin resets it on deactivation.
        /// </summary>
        public static int OBS_Nbr_MFP_KM { get; set; }
        public static int OBS_Nbr_MFP_XEROX { get; private set; }
        public static int OBS_Nbr_SPOOL { get; private set; }

        #endregion

        #region Initialisation

        /// <summary>
        /// Loads the client and the products, reads the main product's licence, loads the plugins
        /// of its edition, gives every paid plugin its product and licence, then reads the counts.
        /// </summary>
        public static void init()
        {
            try
            {
                ClientManager.init();
                ProductManager.init();

                addLicence(ProductName);
                readMainProduct();

                PluginManager.init(OBS_isOBSXpress, OBS_IsFentaVikVisible);
                ProductManager.synchronizeProductsWithPlugins();
                foreach (string name in ProductManager.Products.Products.Keys)
                {
                    addLicence(name);
                }

                // First use of the attributes after the plugins are known, so that a new attributes
                // file makes the free plugins visible.
                if (PluginAttributesManager.PluginAttributes == null)
                {
                    LogFileManager.Info("No plug-ins attributes loaded", typeof(LicenceManager));
                }

                readCounts();
                LogFileManager.Info(string.Format("Licences read: active {0}, demo {1}", isProductActif, isProductDemo), typeof(LicenceManager));
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(LicenceManager), e);
            }
        }

        private static void addLicence(string productName)
        {
            if (!string.IsNullOrEmpty(productName) && !Licences.ContainsKey(productName))
            {
                Licences.Add(productName, new QlmLicense());
            }
        }

        /// <summary>
        /// State of the main product and its edition, from its stored keys checked offline.
        /// </summary>
        private static void readMainProduct()
        {
            bool valid = false;
            bool evaluation = false;
            try
            {
                Product product;
                if (ProductManager.Products != null && ProductManager.Products.Products.TryGetValue(ProductName, out product))
                {
                    addLicence(ProductName);
                    valid = product.activateOffLine();
                    evaluation = valid && Licences[ProductName].IsEvaluation();
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(LicenceManager), e);
                valid = false;
            }

            isProductActif = valid && !evaluation;
            isProductDemo = valid && evaluation;

            OBS_isOBSXpress = hasEdition(valid, EditionFeature.OBSXpress);
            OBS_IsScan4U = hasEdition(valid, EditionFeature.Scan4U);
            OBS_IsZalriRoToCloud = hasEdition(valid, EditionFeature.ZalriRoToCloud);
            OBS_IsZalriRoPro = hasEdition(valid, EditionFeature.ZalriRoPro);
            OBS_IsFentaVikVisible = hasEdition(valid, EditionFeature.FentaVik);
            OBS_isKM = hasEdition(valid, EditionFeature.KM);
            OBS_isXEROX = hasEdition(valid, EditionFeature.XEROX);
        }

        private static bool hasEdition(bool valid, EditionFeature feature)
        {
            try
            {
                return valid && Licences[ProductName].IsFeatureEnabledEx(FEATURE_EDITION, (int)feature);
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(LicenceManager), e);
                return false;
            }
        }

        private static void readCounts()
        {
            SetNbMFP("OBSPluginInputOpenAPI");
            OBS_Nbr_MFP_XEROX = licenceCount("OBSPluginInputEIP");
            OBS_Nbr_SPOOL = licenceCount("OBSPluginProcessingSpoolPrint");
        }

        /// <summary>
        /// One licence when the product validates offline, none otherwise.
        /// </summary>
        private static int licenceCount(string productName)
        {
            return isProductActivated(productName) ? 1 : 0;
        }

        private static string computeMachineID()
        {
            List<string> parts = new List<string>();
            foreach (string part in new[] { MachineInfos.GetCPUId(), MachineInfos.GetVolumeSerial("C"), MachineInfos.GetMACAddress() })
            {
                if (!string.IsNullOrEmpty(part))
                {
                    parts.Add(part.Trim());
                }
            }
            if (parts.Count == 0)
            {
                parts.Add(MachineInfos.GetMachineName() ?? Environment.MachineName);
            }
            return string.Join("-", parts);
        }

        #endregion

        #region Main product state

        /// <summary>
        /// The activation screen found the main product valid: its state is read again from the
        /// licence library.
        /// </summary>
        public static void solleLorValid()
        {
            readMainProduct();
        }

        /// <summary>
        /// The activation screen found the main product in evaluation: its state is read again
        /// from the licence library.
        /// </summary>
        public static void solleLorDemo()
        {
            readMainProduct();
        }

        /// <summary>
        /// The activation of the main product failed: it is neither active nor in demo, and no
        /// edition applies.
        /// </summary>
        public static void solleLorInvalid()
        {
            isProductActif = false;
            isProductDemo = false;
            OBS_isOBSXpress = false;
            OBS_IsScan4U = false;
            OBS_IsZalriRoToCloud = false;
            OBS_IsZalriRoPro = false;
            OBS_IsFentaVikVisible = false;
            OBS_isKM = false;
            OBS_isXEROX = false;
        }

        #endregion

        #region Plugins

        /// <summary>
        /// Number of printers allowed by the licence of the given printer panel product.
        /// </summary>
        public static void SetNbMFP(string productName)
        {
            OBS_Nbr_MFP_KM = licenceCount(productName);
        }

        /// <summary>
        /// The product of this name is known and its stored keys validate offline.
        /// </summary>
        private static bool isProductActivated(string productName)
        {
            try
            {
                Product product;
                if (string.IsNullOrEmpty(productName) || ProductManager.Products == null
                    || !ProductManager.Products.Products.TryGetValue(productName, out product))
                {
                    return false;
                }
                addLicence(productName);
                return product.activateOffLine();
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(LicenceManager), e);
                return false;
            }
        }

        /// <summary>
        /// Loaded plugins that may run: the free ones and those whose product is activated.
        /// </summary>
        public static List<Plugin> getActivatedPlugins()
        {
            List<Plugin> plugins = new List<Plugin>();
            try
            {
                if (PluginManager.Plugins == null)
                {
                    return plugins;
                }
                foreach (Plugin plugin in PluginManager.Plugins.Values)
                {
                    if (plugin != null && (plugin.isFree || isProductActivated(plugin.Name)))
                    {
                        plugins.Add(plugin);
                    }
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(LicenceManager), e);
            }
            return plugins;
        }

        /// <summary>
        /// Activated input, processing and output plugins that need no settings or whose settings
        /// are done; the conversion plugins are chosen by GetAppropriateConversionPlugin.
        /// </summary>
        public static List<Plugin> getActivatedAndAdministratedPlugins()
        {
            List<Plugin> plugins = new List<Plugin>();
            foreach (Plugin plugin in getActivatedPlugins())
            {
                try
                {
                    if (!(plugin is PluginConversion) && (!plugin.isAdministrable || plugin.isAdministrated()))
                    {
                        plugins.Add(plugin);
                    }
                }
                catch (Exception e)
                {
                    LogFileManager.Error(plugin.Name, typeof(LicenceManager), e);
                }
            }
            return plugins;
        }

        private static bool containsFormat(List<string> formats, string format)
        {
            return formats != null && format != null
                && formats.Exists(f => f != null && f.Trim().Equals(format.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// First activated conversion plugin that reads the input format and writes the output
        /// format (names compared without case), or null.
        /// </summary>
        public static PluginConversion GetAppropriateConversionPlugin(string inputFormat, string outputFormat)
        {
            try
            {
                foreach (Plugin plugin in getActivatedPlugins())
                {
                    PluginConversion conversion = plugin as PluginConversion;
                    if (conversion != null && containsFormat(conversion.getInputTypes(), inputFormat)
                        && containsFormat(conversion.getOutputTypes(), outputFormat))
                    {
                        return conversion;
                    }
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(LicenceManager), e);
            }
            return null;
        }

        /// <summary>
        /// Output formats offered for an input format: the input format itself, then the outputs
        /// of the activated conversion plugins that read it.
        /// </summary>
        public static List<string> GetConversionTypes(string inputType)
        {
            List<string> types = new List<string>();
            try
            {
                if (!string.IsNullOrEmpty(inputType))
                {
                    types.Add(inputType);
                }
                foreach (Plugin plugin in getActivatedPlugins())
                {
                    PluginConversion conversion = plugin as PluginConversion;
                    if (conversion != null && containsFormat(conversion.getInputTypes(), inputType))
                    {
                        foreach (string output in conversion.getOutputTypes())
                        {
                            if (!containsFormat(types, output))
                            {
                                types.Add(output);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(LicenceManager), e);
            }
            return types;
        }

        #endregion

        #region Offline activation

        /// <summary>
        /// Writes the offline activation request (OBSConst.CLIENT_PDF): the product, its licence
        /// key, this machine and the client of Client.xml, to be sent to the licence support,
        /// whose answer is the machine key to paste in manual activation.
        /// </summary>
        public static void createPDFOffLineActivation(Product product)
        {
            try
            {
                if (ClientManager.Client == null)
                {
                    ClientManager.init();
                }
                Client client = ClientManager.Client;

                Font title = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 16);
                Font header = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 12);
                Font text = FontFactory.GetFont(FontFactory.HELVETICA, 10);

                using (FileStream stream = new FileStream(OBSConst.CLIENT_PDF, FileMode.Create, FileAccess.Write))
                {
                    PdfDocument document = new PdfDocument(PageSize.A4, 50, 50, 50, 50);
                    PdfWriter.GetInstance(document, stream);
                    document.AddTitle("Offline activation request");
                    document.AddCreator(OBSConst.PRODUCT_NAME);
                    document.Open();

                    document.Add(new Paragraph("Offline activation request", title));
                    document.Add(new Paragraph(string.Format("Send this document to {0}; the answer holds the machine key to enter in manual activation.", OBSConst.support_mail_licence), text));
                    document.Add(new Paragraph(" ", text));

                    document.Add(new Paragraph("Product", header));
                    document.Add(fieldsTable(text,
                        "Product", product.Name,
                        "Licence key", product.ActivationKey,
                        "Machine ID", MachineID,
                        "Machine name", Environment.MachineName,
                        "Date", DateTime.Now.ToString("yyyy-MM-dd HH:mm")));
                    document.Add(new Paragraph(" ", text));

                    document.Add(new Paragraph("Customer", header));
                    document.Add(fieldsTable(text,
                        "Full name", client.FullName,
                        "Company", client.Company,
                        "Email", client.Mail,
                        "Phone", client.Tel,
                        "Fax", client.Fax,
                        "Address", client.Adresse,
                        "Zip code", client.CodePostal,
                        "Town", client.Ville,
                        "Country", client.Pays,
                        "Reseller", client.NomRevendeur,
                        "Reseller email", client.EmailRevendeur));

                    document.Close();
                }
                LogFileManager.Info(string.Format("Offline activation request written in {0}", OBSConst.CLIENT_PDF), typeof(LicenceManager));
            }
            catch (Exception e)
            {
                LogFileManager.Error("", typeof(LicenceManager), e);
            }
        }

        private static PdfPTable fieldsTable(Font font, params string[] labelsAndValues)
        {
            PdfPTable table = new PdfPTable(2);
            table.WidthPercentage = 100;
            table.SetWidths(new float[] { 1f, 2f });
            for (int i = 0; i + 1 < labelsAndValues.Length; i += 2)
            {
                table.AddCell(new Phrase(labelsAndValues[i], font));
                table.AddCell(new Phrase(labelsAndValues[i + 1] ?? string.Empty, font));
            }
            return table;
        }

        #endregion
    }
}
