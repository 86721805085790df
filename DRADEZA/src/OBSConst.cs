/*
 * Gathers the application's shared settings into static fields: folder and file locations, image
 * paths for menus and buttons, branding and layout values taken from the product customisation,
 * and the key names and default strings used with the preferences file. Every location is built by
 * string concatenation from one root, the Bin folder that GetBinFolder resolves. Parent folders
 * are derived from that root by stripping path levels, and init completes the per-installation
 * workspace folder. Branding, colours and product names all come from a single customisation
 * object fetched once at start-up. IsZalriRoPro and OBS_IsFileManner are properties computed on
 * every read rather than stored values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using OpenBeeApi.Utils;
using OPI;

namespace DRADEZA
{
    /// <summary>
    /// Field initialisers run once, in the order they appear, when the class is first used. A field
    /// that reads another static field declared further down therefore sees null or zero instead of
    /// its value. Const members are exempt because the compiler substitutes their values. Moving a
    /// field can change what it holds, which is why several comments here say what must stay above
    /// what.
    /// </summary>
    public static class OBSConst
    {
        #region ApplicationConfig file

        /// <summary>
        /// Registry key name handed to GetBinFolder. It has to stay above BinFolder, because
        /// GetBinFolder runs from BinFolder's initialiser and a field declared below would still be
        /// null at that moment.
        /// </summary>
        public static string SOLLELOR = "SolleLor";
        /// <summary>
        /// Everything path-related below builds on this value. GetBinFolder always returns a folder
        /// that ends in the directory separator, so fields below append file and folder names with no
        /// separator.
        /// </summary>
        public static string BinFolder = GetBinFolder();
        /// <summary>
        /// Same string as BinFolder, under the upper-case name used by the Folders and Properties
        /// regions. LOG_FOLDER, BASE_FOLDER, OBS_BIN_FILE and the other Bin-relative files read
        /// this one.
        /// </summary>
        public static string BIN_FOLDER = BinFolder;
        /// <summary>
        /// Log folder inside Bin, for example "C:\P\OB\OBS\Bin\Log\". LogFile and AbbyyLogFile both
        /// put their files here.
        /// </summary>
        public static string LOG_FOLDER = BIN_FOLDER + @"Log\";
        public static string MSMQInstaller = BIN_FOLDER + "MSMQW81.bat";
        /// <summary>
        /// The trailing separator makes the first GetDirectoryName strip only that separator. The
        /// second one drops the Bin folder. Example: "C:\P\OB\OBS\Bin\" gives
        /// "C:\P\OB\OBS\Configuration\".
        /// </summary>
        public static string ConfigurationFolder = Path.GetDirectoryName(Path.GetDirectoryName(BinFolder)) + @"\Configuration\";
        /// <summary>
        /// For the Bin folder in the ConfigurationFolder example, this is
        /// "C:\P\OB\OBS\Configuration\Customization.xml".
        /// </summary>
        public static string CustomisationFile = ConfigurationFolder + "Customization.xml";
        /// <summary>
        /// Fetched once through the private Customization property, and every customisation value
        /// below reads this field. Each of those reads dereferences it, so type initialisation
        /// relies on the property returning an object. When ProductCustomization throws, the
        /// property logs and returns null, and the read of productExeName just below then throws,
        /// which callers see as a TypeInitializationException.
        /// </summary>
        private static Customization _customization = Customization;
        /// <summary>
        /// Executable name without extension. OBS_BIN_FILE appends ".exe" to it, so "Scan" gives
        /// BIN_FOLDER + "Scan.exe", and LogFile also starts with it.
        /// </summary>
        public static string PRODUCT_EXE_NAME = _customization.productExeName;
        public static string SUPPORT = _customization.support;
        public static bool IS_EXE_SUPPORT = _customization.isExeSupport;
        public static string support_mail_licence = _customization.support_mail_licence;
        public static string lblUrlText = _customization.lblUrlText;
        /// <summary>
        /// Uses Path.DirectorySeparatorChar rather than a literal backslash but still ends in a
        /// separator like the other folders, so the image fields below append bare file names.
        /// Every image path in the Menus, ToolBar and Button Images regions, plus ProductLogo, is
        /// this folder plus a name, so relocating the images means changing only this line.
        /// </summary>
        public static string ResourcesFolder = BinFolder + "Ressources" + Path.DirectorySeparatorChar;
        public static string ProductIco = ResourcesFolder + "product.ico";
        public static string MainPhoto = ResourcesFolder + @"main-photo_490x490px.jpg";
        public static string ProductAbout = ResourcesFolder + @"product_about.jpg";

        public static string mfpPanelName = _customization.mfpPanelName;

        #endregion

        #region Menus

        public static string menuActionHome = ResourcesFolder + "home_menu.png";
        public static string menuActionLists = ResourcesFolder + "list_menu.png";
        public static string menuActionWf = ResourcesFolder + "rules_menu.png";
        public static string menuActionQuit = ResourcesFolder + "quit_menu.png";
        public static string menuToolsActivate = ResourcesFolder + "activate_menu.png";
        public static string menuToolsPluginManager = ResourcesFolder + "plugins_menu.png";
        public static string menuToolsLanguages = ResourcesFolder + "flag_menu.png";
        /// <summary>
        /// Points at the same plugins_menu.png as menuToolsPluginManager, so replacing that file
        /// changes both menu icons.
        /// </summary>
        public static string menuToolsPreferences = ResourcesFolder + "plugins_menu.png";
        public static string menuToolsEventManager = ResourcesFolder + "eventManager_menu.png";
        public static string menuHelpAide = ResourcesFolder + "help_menu.png";
        public static string menuHelpAbout = ResourcesFolder + "about_menu.png";
        public static string menuHelpSupport = ResourcesFolder + "support_menu.png";

        #endregion Menus

        #region ToolBar

        /// <summary>
        /// Toolbar images come in pairs: an Off or off file for the normal state and a hover file
        /// for mouse-over. The start and stop labels are the exception, with a single image each.
        /// </summary>
        public static string btnWorkflowsBackgroundImage = ResourcesFolder + "btn-workflow-Off-220-40.png";
        public static string btnWorkflowsBackgroundImageMouseHover = ResourcesFolder + "btn-workflow-hover-220-40.png";
        public static string btnHomeBackgroundImage = ResourcesFolder + "btn-home-Off-220-40.png";
        public static string btnHomeBackgroundImageMouseHover = ResourcesFolder + "btn-home-hover-220-40.png";
        public static string btnListBackgroundImage = ResourcesFolder + "btn-PickList-Off-220-40.png";
        public static string btnListBackgroundImageMouseHover = ResourcesFolder + "btn-PickList-hover-220-40.png";
        public static string labelStartProcessBackgroundImage = ResourcesFolder + "btn-start_30x30.png";
        public static string labelStopProcessBackgroundImage = ResourcesFolder + "btn-stop_30x30.png";
        public static string labelEditWFBackgroundImage = ResourcesFolder + "btn-modify-off-30-30.gif";
        public static string labelEditWFBackgroundImageMouseHover = ResourcesFolder + "btn-modify-hover-30-30.gif";
        public static string labelDeleteWFBackgroundImage = ResourcesFolder + "btn-delete-off-30-30.gif";
        public static string labelDeleteWFBackgroundImageMouseHover = ResourcesFolder + "btn-delete-hover-30-30.gif";
        public static string labelSelectBackgroundImage = ResourcesFolder + "btn-select-off-30-30.gif";
        public static string labelSelectBackgroundImageMouseHover = ResourcesFolder + "btn-select-hover-30-30.gif";
        /// <summary>
        /// These four name the same files as btnUpBackgroundImage, btnUpBackgroundImageMouseOver,
        /// btnDownBackgroundImage and btnDownBackgroundImageMouseOver further down, under different
        /// field names. Renaming a file means updating both sets.
        /// </summary>
        public static string btnUpBackgroundImageMouseHover = ResourcesFolder + "btn-up_hover.png";
        public static string btnUpBackgroundImageMouseLeave = ResourcesFolder + "btn-up_off.png";
        public static string btnDownBackgroundImageMouseHover = ResourcesFolder + "btn-down_hover.png";
        public static string btnDownBackgroundImageMouseLeave = ResourcesFolder + "btn-down_off.png";

        #endregion

        #region Button Images

        /// <summary>
        /// Dialog buttons keep the same normal and hover pairing as the toolbar. The Add2 pair uses
        /// the add-130-30 files, while btnAddBackgroundImage further down uses the plus-sign
        /// images.
        /// </summary>
        public static string btnOKBackgroundImage = ResourcesFolder + "btn-ok-Off_130x30.png";
        public static string btnOKBackgroundImageMouseHover = ResourcesFolder + "btn-ok-hover_130x30.png";
        public static string btnNewBackgroundImageMouseHover = ResourcesFolder + "btn-new-hover-130-30.png";
        public static string btnNewBackgroundImage = ResourcesFolder + "btn-new-off-130-30.png";
        public static string btnCancelBackgroundImageMouseHover = ResourcesFolder + "btn-cancel-hover-130-30.png";
        public static string btnCancelBackgroundImage = ResourcesFolder + "btn-cancel-off-130-30.png";
        public static string btnAdd2BackgroundImageMouseHover = ResourcesFolder + "btn-add-hover-130-30.png";
        public static string btnAdd2BackgroundImage = ResourcesFolder + "btn-add-off-130-30.png";
        public static string btnDelete130BackgroundImageMouseHover = ResourcesFolder + "btn-delete-hover-130-30.png";
        public static string btnDelete130BackgroundImage = ResourcesFolder + "btn-delete-Off-130-30.png";
        /// <summary>
        /// The search buttons reuse the btn-select 130-30 files rather than a search-specific
        /// image.
        /// </summary>
        public static string btnSearch130BackgroundImageMouseHover = ResourcesFolder + "btn-select-hover-130-30.png";
        public static string btnSearch130BackgroundImage = ResourcesFolder + "btn-select-off-130-30.png";
        public static string btnTest130BackgroundImageMouseHover = ResourcesFolder + "btn-test-hover-130-30.png";
        public static string btnTest130BackgroundImage = ResourcesFolder + "btn-test-off-130-30.png";
        public static string lblActivationBackgroundImage = ResourcesFolder + "activate.png";
        public static string lblInformationBackgroundImage = ResourcesFolder + "open_90.png";
        public static string lblValidate24BackgroundImage = ResourcesFolder + "validate_24.png";
        public static string lblValidate128BackgroundImage = ResourcesFolder + "validate_128.png";
        public static string lblCross24BackgroundImage = ResourcesFolder + "cross_24.png";
        public static string lblCross128BackgroundImage = ResourcesFolder + "cross_128.png";
        public static string lblCross16BackgroundImage = ResourcesFolder + "cross_16.png";
        public static string lblActivate24BackgroundImage = ResourcesFolder + "activate_24.png";
        public static string lblConfigure90BackgroundImage = ResourcesFolder + "configure_90.png";
        /// <summary>
        /// A file-name prefix rather than a file. A culture suffix and an extension complete it, as
        /// Help_EN_GB shows, giving ResourcesFolder + "Help_EN-GB.png".
        /// </summary>
        public static string backgroudImageDidact = ResourcesFolder + "Help_";
        public static string Help_EN_GB = backgroudImageDidact + "EN-GB.png";
        public static string btnRefreshODBCBackgroundImage = ResourcesFolder + "refresh.png";
        public static string btnRefreshODBCBackgroundImageMouseHover = ResourcesFolder + "refresh_hover.png";
        public static string WizardHome = ResourcesFolder + "home.png";
        public static string WizardDocumentFolder = ResourcesFolder + "document-folder.png";
        public static string WizardRules = ResourcesFolder + "rules.png";
        public static string btnNextBackgroundImage = ResourcesFolder + "right-solid-circle.png";
        public static string btnNextBackgroundImageMouseHover = ResourcesFolder + "right-solid-circle-hover.png";
        public static string btnPreviousBackgroundImage = ResourcesFolder + "left-solid-circle.png";
        public static string btnPreviousBackgroundImageMouseHover = ResourcesFolder + "left-solid-circle-hover.png";
        public static string btnRefreshBackgroundImage = ResourcesFolder + "track-back.png";
        public static string btnRefreshBackgroundImageMouseHover = ResourcesFolder + "track-back-hover.png";
        public static string btnAddBackgroundImage = ResourcesFolder + "plus-sign-simple.png";
        public static string btnAddBackgroundImageMouseHover = ResourcesFolder + "plus-sign-simple-hover.png";
        public static string btnDeleteBackgroundImage = ResourcesFolder + "minus-sign-simple.png";
        public static string btnDeleteBackgroundImageMouseHover = ResourcesFolder + "minus-sign-simple-hover.png";
        public static string btnValidateBackgroundImage = ResourcesFolder + "validation.png";
        public static string btnValidateBackgroundImageMouseHover = ResourcesFolder + "validation-hover.png";
        public static string btnAllToRightBackgroundImage = ResourcesFolder + "add2_off.png";
        public static string btnAllToRightBackgroundImageMouseHover = ResourcesFolder + "add2_hover.png";
        public static string btnToRightBackgroundImage = ResourcesFolder + "add_off.png";
        public static string btnToRightBackgroundImageMouseHover = ResourcesFolder + "add_hover.png";
        public static string btnAllToLeftBackgroundImage = ResourcesFolder + "remove2_off.png";
        public static string btnAllToLeftBackgroundImageMouseHover = ResourcesFolder + "remove2_hover.png";
        public static string btnToLeftBackgroundImage = ResourcesFolder + "remove_off.png";
        public static string btnToLeftBackgroundImageMouseHover = ResourcesFolder + "remove_hover.png";
        public static string btnUpBackgroundImage = ResourcesFolder + @"btn-up_off.png";
        public static string btnUpBackgroundImageMouseOver = ResourcesFolder + @"btn-up_hover.png";
        public static string btnDownBackgroundImage = ResourcesFolder + @"btn-down_off.png";
        public static string btnDownBackgroundImageMouseOver = ResourcesFolder + @"btn-down_hover.png";
        public static string lblN1BackgroundImage = ResourcesFolder + "n1-solid.png";
        public static string lblN2BackgroundImage = ResourcesFolder + "n2-solid.png";
        public static string lblN3BackgroundImage = ResourcesFolder + "n3-solid.png";

        #endregion

        #region Log file

        /// <summary>
        /// The date is taken once, when the class initialises, so a process that keeps running past
        /// midnight goes on writing to the file named for its start day. It needs PRODUCT_EXE_NAME
        /// and LOG_FOLDER above it. A PRODUCT_EXE_NAME of "Scan" gives LOG_FOLDER + "Scan_" + the
        /// date in yyyyMMdd form + ".log".
        /// </summary>
        public static string LogFile = LOG_FOLDER + PRODUCT_EXE_NAME + "_" + DateTime.Now.Date.ToString("yyyyMMdd") + ".log";

        #endregion

        #region Help
        /// <summary>
        /// Help settings are copied from the customisation and used as given; there is no check or
        /// parsing here.
        /// </summary>
        public static string HELP_URL = _customization.HelpUrl;
        public static bool USE_SDP = _customization.SdpHelp;
        public static string UrlHelpI18nId = _customization.UrlHelpI18nId;
        public static string lblDomain = _customization.lblDomain;
        public static string customPort = _customization.customPort;


        #endregion
        #region Misc

        public static string CompanyName = _customization.CompanyName;
        public static string dmsRootNode = _customization.dmsRootNode;
        public static string WWW = @"www.";
        #endregion
        #region SDP
        /// <summary>
        /// A const, so its text is compiled into callers, whereas SdpAdress beside it is a mutable
        /// static field read at run time.
        /// </summary>
        public const string appNameSDPHelp = "OBS";
        public static string SdpAdress = @"sdpAdress";

        #endregion
        #region Customisation File

        /// <summary>
        /// ColorTranslator.FromHtml accepts "#RRGGBB" and named colours; for example, "#1E90FF"
        /// gives R=30, G=144, B=255. A string it cannot parse throws, and because this runs in a
        /// static initialiser the failure reaches callers as a TypeInitializationException.
        /// </summary>
        public static Color gbxForeColor = ColorTranslator.FromHtml(_customization.gbxForeColor);
        /// <summary>
        /// The label positions, sizes, font settings and colours below stay as raw strings from the
        /// customisation. Unlike the Color fields, they are not parsed here, so a malformed value
        /// shows up only where a caller converts it.
        /// </summary>
        public static string lblUrlForeColor = _customization.lblUrlForeColor;
        public static string lblUrlX = _customization.lblUrlX;
        public static string lblUrlY = _customization.lblUrlY;
        public static string lblUrlWidth = _customization.lblUrlWidth;
        public static string lblUrlHeight = _customization.lblUrlHeight;
        public static string lblUrlFontSize = _customization.lblUrlFontSize;
        public static string lblUrlAutoSize = _customization.lblUrlAutoSize;
        //Copyright
        public static string lblCopyRightForeColor = _customization.lblCopyRightForeColor;
        public static string lblCopyRightX = _customization.lblCopyRightX;
        public static string lblCopyRightY = _customization.lblCopyRightY;
        public static string lblCopyRightWidth = _customization.lblCopyRightWidth;
        public static string lblCopyRightHeight = _customization.lblCopyRightHeight;
        public static string lblCopyRightFontBold = _customization.lblCopyRightFontBold;
        ////Version
        public static string lblVersionForeColor = _customization.lblVersionForeColor;
        public static string lblVersionX = _customization.lblVersionX;
        public static string lblVersionY = _customization.lblVersionY;
        public static string aboutLblVersionX = _customization.aboutLblVersionX;
        public static string aboutLblVersionY = _customization.aboutLblVersionY;
        ////Loading
        public static string lblLoadingY = _customization.lblLoadingY;
        public static string lblLoadingForeColor = _customization.lblLoadingForeColor;
        ////Desc
        public static string descFontName = _customization.descFontName;
        public static string descFontSize = _customization.descFontSize;
        public static string descFontSizeStartPage = _customization.descFontSizeStartPage;
        ////Pnl
        public static string lblFontName = _customization.lblFontName;
        public static string lblFontSize = _customization.lblFontSize;
        //MainMenu
        public static string mainMenuBackColor = _customization.mainMenuBackColor;
        public static string menuItemForeColor = _customization.menuItemForeColor;
        public static Color headerBackColor = ColorTranslator.FromHtml(_customization.headerBackColor);
        public static Color headerForeColor = ColorTranslator.FromHtml(_customization.headerForeColor);
        public static Color menuItemMouseHoverColor = ColorTranslator.FromHtml(_customization.menuItemMouseHoverColor);
        public static Color menuItemMouseHoverForeColor = ColorTranslator.FromHtml(_customization.menuItemMouseHoverForeColor);

        #endregion

        #region Constant

        /// <summary>
        /// A fixed string, unlike PRODUCT_NAME and PRODUCT_STATIC_NAME below, which come from the
        /// customisation.
        /// </summary>
        public static string PRODUCT_NAME_LICENCE = "Contoso Scan";
        public static string ZALRIRO_CONST = "ZalriRo";
        /// <summary>
        /// OBS_IsFileManner compares this value with FileMannerProduct, so the customisation's
        /// productName decides whether that mode is on.
        /// </summary>
        public static string PRODUCT_NAME = _customization.productName;
        public static string PRODUCT_STATIC_NAME = _customization.productStaticName;
        /// <summary>
        /// Service names are plain string literals, not tied to the customisation, so they stay the
        /// same whatever productName says.
        /// </summary>
        public static string OBS_OPNEAPI_SERVICE = "OBSOpenApiService";
        public static string OBS_MSMQ_SERVICE = "OBSOutputService";
        public static string OBS_APACHE_SERVICE = "OBSApache";
        public static string OBS_SESSION_SERVICE = "OBSSessionService";
        public static string DMS_NAME = "DMS";
        public static string SHAREPOINT_NAME = "SHAREPOINT";
        public static string DMSV4_NAME = "DMSv4";
        public static string DOCUSHARE_NAME = "Docushare";
        /// <summary>
        /// Barcode type labels exactly as written, spaces and spelling included ("EAN 13", "CODE 39
        /// EXTENTED"). Any comparison with them has to match these exact strings.
        /// </summary>
        public const string QR = "QR";
        public const string EAN8 = "EAN 8";
        public const string EAN13 = "EAN 13";
        public const string UPC_A = "UPC-A";
        public const string UPC_E = "UPC-E";
        public const string CODABAR = "CODABAR";
        public const string CODE_39 = "CODE 39";
        public const string CODE_39_EXTENTED = "CODE 39 EXTENTED";
        public const string CODE_128 = "CODE 128";
        public const string PDF417 = "PDF417";
        public const string DATA_MATRIX = "DATA MATRIX";
        public const string UCC_128 = "UCC 128";
        //fichier OBS reconnaissance
        public const string EIP_AUTO = "AUTO";
        public const string AUTO_DETECT = "AUTO DETECT";
        public const string EIP_BLACK_AND_WHITE = "BLACK_AND_WHITE";
        public const string EIP_COLOR = "Color";
        public const int MAX_DOCUMENTS_TO_PROCESS = 50;
        public const string DOC_TYPE_WORD_2000 = "WORD 2000";
        public const string DOC_TYPE_WORD_2003 = "WORD 2003";
        public const string DOC_TYPE_WORD_2007 = "WORD 2007";
        public const string DOC_TYPE_XLS = "Excel";
        public const string DOC_TYPE_Excel_2003 = "Excel 97-2003";
        public const string DOC_TYPE_Excel_2007 = "Excel 2007";
        public const string DOC_TYPE_TEXT_IMAGE = "Text/Image";
        public const string DOC_TYPE_IMAGE = "Image";
        public const string DOC_TYPE_ORIGIN = "Default";
        public const string DOC_TYPE_PDF = "PDF";
        public const string DOC_TYPE_PDFA = "PDFA";
        public const string DOC_TYPE_OCR = "OCR";
        /// <summary>
        /// PDF/A conformance levels. DEFAULT_DOC_TYPE_PDFA takes the last of the six by index.
        /// </summary>
        public static List<string> DOC_TYPE_PDFA_LIST = new List<string> { "1a", "1b", "2a", "2u", "3a", "3u" };
        /// <summary>
        /// Index 5 of the six entries is "3u". Inserting or reordering items in the list changes
        /// this default.
        /// </summary>
        public static string DEFAULT_DOC_TYPE_PDFA = DOC_TYPE_PDFA_LIST[5];
        public const string DOC_QUALITY_HIGH = "High";
        public const string DOC_QUALITY_NORMAL = "Standard";
        public const string DOC_QUALITY_LOW = "Low";
        public const int DocResolutionLow = 72;
        public const int DocResolutionNormal = 100;

        #endregion

        #region Folders

        /// <summary>
        /// Drops the trailing separator, then the Bin folder, then puts a separator back. Example:
        /// BIN_FOLDER "C:\P\OB\OBS\Bin\" becomes "C:\P\OB\OBS\Bin", then "C:\P\OB\OBS", then
        /// "C:\P\OB\OBS\".
        /// </summary>
        public static string BASE_FOLDER = Path.GetDirectoryName(Path.GetDirectoryName(BIN_FOLDER)) + Path.DirectorySeparatorChar;
        /// <summary>
        /// BASE_FOLDER ends in the directory separator, so this trims one more level. Example: "C:\P\OB\OBS\"
        /// gives "C:\P\OB\".
        /// </summary>
        public static string OB_FOLDER = Path.GetDirectoryName(Path.GetDirectoryName(BASE_FOLDER)) + Path.DirectorySeparatorChar;
        /// <summary>
        /// Common sits beside the product folder under OB_FOLDER, and the WebDav and apache2
        /// folders below hang off it.
        /// </summary>
        public static string OB_COMMON_FOLDER = OB_FOLDER + @"Common\";
        /// <summary>
        /// Built before init runs. With OB_FOLDER "C:\P\OB\" and a specialFolder of "W", this is
        /// "C:\P\OB\W\". init adds the installation folder to it to form OBS_WORKSPACE_FOLDER.
        /// </summary>
        public static string OB_WORKSPACE_FOLDER = OB_FOLDER + _customization.specialFolder + @"\";
        /// <summary>
        /// These three have no initialiser; init sets them when justForInit runs. Until then they
        /// are null, and any field declared above justForInit that read them would see null.
        /// </summary>
        public static string OBS_WORKSPACE_FOLDER;
        public static string RESSOURCES_FOLDER;
        public static string SERVICE_CONFIG;
        /// <summary>
        /// Bare file names with no folder part, unlike OBS_BIN_FILE and UPDATE_EXE, which are full
        /// paths.
        /// </summary>
        public static string OBSConversionUtilityExe = "OBSConversionUtility.exe";
        public static string OBSBarCodeSplitterExe = "OBSBarCodeSplitter.exe";
        public static string OBSLADSplitterExe = "OBSLADSplitter.exe";
        public static string TYPE_OF_MODEL = "TypeOfModel";

        public const string SpoolType = "SpoolType";
        public const string SpoolSeparator = "SpoolSeparator";
        /// <summary>
        /// Exists only so that init runs at this point in the initialiser sequence. It must stay
        /// after _customization, BASE_FOLDER, BIN_FOLDER and OB_WORKSPACE_FOLDER, which init reads,
        /// and before every field that uses OBS_WORKSPACE_FOLDER, starting with WORKFLOWS_FOLDER.
        /// If init fails after setting OBS_WORKSPACE_FOLDER, for example when the directory cannot
        /// be created, RESSOURCES_FOLDER and SERVICE_CONFIG stay null.
        /// </summary>
        private static bool justForInit = init();
        public static int TimeoutOtherRequest = 100000;
        public const int PortalVersionWsV3 = 661;

        #endregion

        #region Properties

        /// <summary>
        /// Same path as ConfigurationFolder by another route: BASE_FOLDER "C:\P\OB\OBS\" plus
        /// "Configuration\" gives "C:\P\OB\OBS\Configuration\".
        /// </summary>
        public static string CONFIGURATION_FOLDER = BASE_FOLDER + @"Configuration\";
        public static string WEBDAV_FOLDER = OB_COMMON_FOLDER + @"WebDav\";
        public static string APACHE_FOLDER = OB_COMMON_FOLDER + @"apache2\";
        /// <summary>
        /// Workspace-relative folders from here on rely on init having filled OBS_WORKSPACE_FOLDER.
        /// With a workspace of "C:\P\OB\W\I\", this is "C:\P\OB\W\I\Workflows\", and the backup
        /// folder nests inside it.
        /// </summary>
        public static string WORKFLOWS_FOLDER = OBS_WORKSPACE_FOLDER + @"Workflows\";
        public static string WORKFLOWS_FOLDER_BACKUP = WORKFLOWS_FOLDER + @"Backup\";
        /// <summary>
        /// The wizard uses the workspace root itself, with no subfolder.
        /// </summary>
        public static string WIZARD_FOLDER = OBS_WORKSPACE_FOLDER;
        public static string LISTS_FOLDER = OBS_WORKSPACE_FOLDER + @"Lists\";
        public static string MFP_FOLDER = OBS_WORKSPACE_FOLDER + @"MFP\";
        public static string SETTINGS_FOLDER = OBS_WORKSPACE_FOLDER + @"Settings\";
        /// <summary>
        /// EIP_FOLDER is an MFP1 folder in the workspace, while XCF_EIP_FOLDER and EIP_SCAN_FOLDER
        /// sit under an MFP1 folder in BASE_FOLDER. The folder name is the same, but the roots
        /// differ.
        /// </summary>
        public static string EIP_FOLDER = OBS_WORKSPACE_FOLDER + @"MFP1\";
        public static string XCF_EIP_FOLDER = BASE_FOLDER + @"MFP1\XCF\";
        public static string EIP_SCAN_FOLDER = BASE_FOLDER + @"MFP1\Output\";
        public static string SPOOLPRINT_FOLDER = OBS_WORKSPACE_FOLDER + @"SpoolPrint\";
        public static string OPENAPISERVICE_CONFIGURATION_FOLDER = BASE_FOLDER + @"OBSOpenApiService\";
        /// <summary>
        /// Files lives inside Bin and Tempo inside BASE_FOLDER, so neither depends on the
        /// workspace.
        /// </summary>
        public static string OBS_FOLDER_FILES = BIN_FOLDER + @"Files\";
        public static string OBS_FOLDER_TEMPO = BASE_FOLDER + @"Tempo\";
        /// <summary>
        /// Both update-manager folders are siblings of the product folder under OB_FOLDER, and
        /// UPDATE_EXE below points into the first.
        /// </summary>
        public static string OB_UPDATE_FOLDER = OB_FOLDER + @"OBSUpdateManager\";
        public static string OB_NEW_UPDATE_FOLDER = OB_FOLDER + @"NewOBSUpdateManager\";
        public static string OPEN_API_ICONES_FOLDER = BIN_FOLDER + @"Icones\";
        public static string MFPPnl = OPEN_API_ICONES_FOLDER + "product.pnl";
        public static string TEMP_FOLDER = Path.GetTempPath() + @"\";
        public static string OBS_BIN_FILE = BIN_FOLDER + PRODUCT_EXE_NAME + ".exe";
        public static string SERVERS_FILE = OBS_WORKSPACE_FOLDER + @"Servers.xml";
        public static string ACTIVATED_PLUGINS_FILE = OBS_WORKSPACE_FOLDER + @"ActivatedPlugins.xml";
        public static string SEMANTIC_PLUGINS_FILE = CONFIGURATION_FOLDER + @"SemanticPlugins.xml";
        public static string OPENAPISERVICE_CONFIGURATION_FILE = OPENAPISERVICE_CONFIGURATION_FOLDER + @"Service OpenAPI config.xml";
        public static string LOCAL_RELEASE_FILE = CONFIGURATION_FOLDER + @"ReleaseLocal.xml";
        public static string CLIENT_FILE = OBS_WORKSPACE_FOLDER + @"Client.xml";
        public static string PAYS_FILE = CONFIGURATION_FOLDER + @"Pays.xml";
        public static string OPI_FILE = CONFIGURATION_FOLDER + @"OPI.xml";
        public static string PRODUCTS_FILE = OBS_WORKSPACE_FOLDER + @"Products.xml";
        /// <summary>
        /// Also used by IsZalriRoPro, which runs during initialisation through ProductLogo. It
        /// must therefore be initialised above ProductLogo.
        /// </summary>
        public static string PREFENRENCE_FILE = OBS_WORKSPACE_FOLDER + @"Preferences.xml";
        public static string UPDATE_EXE = OB_UPDATE_FOLDER + @"OBSUpdateManager.exe";
        /// <summary>
        /// The DMSv4, Docushare and SharePoint files sit in a folder named after the connector
        /// directly in the workspace. The DMS file goes one level deeper, under Settings\DMS\.
        /// </summary>
        public static string DMS_SETTING_FILE = SETTINGS_FOLDER + DMS_NAME + @"\DMS.setting";
        public static string DMSV4_SETTING_FILE = OBS_WORKSPACE_FOLDER + DMSV4_NAME + @"\DMSv4.setting"; // the name SaveOBPSetting writes and the watchers wait for (case matters here)
        public static string DOCUSHARE_SETTING_FILE = OBS_WORKSPACE_FOLDER + DOCUSHARE_NAME + @"\Docushare.setting";
        public static string SHAREPOINT_SETTING_FILE = OBS_WORKSPACE_FOLDER + SHAREPOINT_NAME + @"\SHAREPOINT.setting";
        public static string SEMANTIC_FILE = CONFIGURATION_FOLDER + @"semantic.xml";
        public static string PLUGINS_FILE = OBS_WORKSPACE_FOLDER + @"Plugins.xml";
        public static string CLIENT_PDF = OBS_WORKSPACE_FOLDER + @"Client.pdf";
        public static string EIP_PUBLICATION_EXE = BIN_FOLDER + "Publication MFP1.exe";
        public static string MSQ_Settings = CONFIGURATION_FOLDER + @"MSQSettings.xml";

        #endregion

        /// <summary>
        /// The update action's text also starts with "NEW_", so only the full string, not a prefix,
        /// tells the two apart.
        /// </summary>
        public const string ACTIONTYPE_WFNEW = "NEW_WF";
        public const string ACTIONTYPE_WFUPDATE = "NEW_UPDATE";


        #region Plugin Custom Properties

        public static string INPUT_TYPE = "InputType";
        public static string INPUT_LOCATION_SPEC = "InputLocationSpec";
        public static string OUTPUT_TYPE = "OutputType";
        public static string OUTPUT_LOCATION_SPEC = "OutputLocationSpec";
        public static string PLUGIN_INPUT_NAME = "PluginInputName";
        public static string PLUGIN_OUTPUT_NAME = "PluginOutputName";
        public static string PLUGIN_INPUT_PATH = "PluginInputPath";
        public static string OBSPLUGINPROCESSING_LAD = @"LAD Manager\";
        /// <summary>
        /// The LAD paths chain together: workspace, then "LAD Manager\", then "MODELS\", for
        /// example "C:\P\OB\W\I\LAD Manager\MODELS\".
        /// </summary>
        public static string LADMANAGER_PATH = OBS_WORKSPACE_FOLDER + OBSPLUGINPROCESSING_LAD;
        public static string MODELS = @"MODELS\";
        public static string MODELS_PATH = LADMANAGER_PATH + MODELS;

        /// <summary>
        /// Path.Combine adds no second separator because OBS_WORKSPACE_FOLDER already ends in one.
        /// The result has no trailing separator, unlike the concatenated folders in this class, so
        /// OCR_DICTIONARY_FILE is built with Combine as well.
        /// </summary>
        public static string DICTIONARY_FOLDER = System.IO.Path.Combine(OBSConst.OBS_WORKSPACE_FOLDER, "OCR DICTIONARY");

        /// <summary>
        /// Fichier dictionnaire pour l'OCR
        /// </summary>
        public static string OCR_DICTIONARY_FILE = System.IO.Path.Combine(DICTIONARY_FOLDER, "OCR_Dict.amd");

        public static string DELETE_BLANC_PAGE = "DeleteBlancPage";

        public static string DEMO_MFP2 = "DEMO_MFP2";
        public static string DEMO_MFP1 = "DEMO_MFP1";

        public static string WebServiceUrl = "WebServiceUrl";
        public static string UpdateUrl = "UpdateUrl";

        public static string EIPService = "EIPService";
        public static string OpenAPIService = "OpenAPIService";

        public static string APP_CONFIG_CULTURE = "culture";
        public static string ClientSettingsProvider_ServiceUri = "ClientSettingsProvider.ServiceUri";

        public static string OBSPluginOutputOBPortal = @"OBSPluginOutputOBPortal";
        public static string OBSPluginOutputOBPortalV4 = @"OBSPluginOutputOBPortalV4";
        public static string OBSPluginOutputFolderNaming = @"OBSPluginOutputFolderNaming";
        public static string OBSPluginOutputDocumentNaming = @"OBSPluginOutputDocumentNaming";
        /// <summary>
        /// Plugin attribute names kept in Plugins.xml by PluginAttributesManager.
        /// </summary>
        public const string VISIBLE = "VISIBLE";
        public const string ISCONFIGURED = "ISCONFIGURED";
        /// <summary>
        /// First portal version that takes a list with its sublists nested inside it.
        /// </summary>
        public const string dmsSince6104 = "6.10.4";
        public static string ObsPluginOutputWindowsFolder = @"OBSPluginOutputWindowsFolder";
        public static string ObsPluginOutputFentaVik = @"OBSPluginOutputFentaVik";
        public static string ObsPluginOutputFtp = @"OBSPluginOutputFtp";
        public static string ObsPluginConversionPdfa = "OBSPluginConversionPDFAConversion";
        public static string ObsPluginConversionWord = "OBSPluginConversionWordConversion";
        public static string ObsPluginConversionExcel = "OBSPluginConversionExcelConversion";
        /// <summary>
        /// Reads a const declared further down. That is fine despite the ordering rule, because the
        /// compiler substitutes the const's text, so this field always starts as
        /// "OBSPluginProcessingIndexFromSQL".
        /// </summary>
        public static string ObsPluginProcessingIndexFromSql = OBSPluginProcessingIndexFromSQL;

        public const string AlveDex = "AlveDex";
        public const string ObsPluginProcessingIndexManagerPro = "OBSPluginProcessingIndexManagerPro";
        public const string OBSPluginProcessingIndexFromSQL = "OBSPluginProcessingIndexFromSQL";
        public const string VelvaTec = "VelvaTec";
        public const string OBSPluginProcessingFileName2Index = "OBSPluginProcessingFileName2Index";
        public const string OBSPluginProcessingSpool = "OBSPluginProcessingSpoolPrint";

        /// <summary>
        /// Producer names exactly as written, mixed case and spaces included.
        /// PluginProducerLadManager is all lower case, so a case-sensitive comparison with the "LAD
        /// Manager" folder text would not match it.
        /// </summary>
        public const string PluginProducerSpoolManager = "Spool Manager";
        public const string PluginProducerIndexManagerPro = "Index Manager Pro";
        public const string PluginProducerLadManager = "lad manager";
        public const string PluginProducerBarCodeManagerPro = "Bar Code Manager Pro";
        public const string PluginProducerIndexFromSql = "Index From SQL";
        public const string PluginProducerIndexFromFile = "Index From File";

        #endregion

        #region Plugin specific parameters

        /// <summary>
        /// Stored as a string, like the other ports in this class (HttpDefaultPort, PORT_SSL,
        /// DEFAULT_FTP_PORT).
        /// </summary>
        public static string OBSPluginOutputOBPortalV4_DEFAULT_PORT = "80";

        #endregion

        #region MFP Name
        /// <summary>
        /// The default certificate file sits in Bin, next to the executable.
        /// </summary>
        public static string DEFAULT_MFP_CERTIFICATE_FILE = BIN_FOLDER + "cert.p12";
        public static string PREF_FIND_ITEMLIST_ON_MFP = @"FIND_ITEMLIST_ON_MFP";
        public static string MFP_APPLICATON_NAME = _customization.mfpApplicationName;

        #endregion

        #region SDF Preferences Constants

        /// <summary>
        /// Preferences come in pairs: a key name used in the preferences file, and a _DEFAULT
        /// constant holding the value to assume. Defaults are strings even when they hold numbers
        /// or booleans ("10", "false"), so they need the same parsing as a stored value.
        /// </summary>
        public const string PREF_SHOW_SAVE_ALL_DOC = "showsavealldoc";
        public const string PREF_SHOW_SAVE_ALL_DOC_DEFAULT = "true";
        public const string PREF_OCR_PAGES = "OCR_PAGES";
        public const string PREF_OCR_PAGES_DEFAULT = "10";
        public const string PREF_ICR_THRESHOLD = "ICR_THRESHOLD";
        public const string PREF_OMR_SENSETIVITY = "OMR_SENS";
        public const string PREF_ICR_THRESHOLD_DEFAULT = "50";
        public const string PREF_OCR_THRESHOLD = "OCR_THRESHOLD";
        public const string PREF_OCR_THRESHOLD_DEFAULT = "50";
        public const string PREF_LIST_CENTRALIZE_FOLDER = "listecentraliser_folder";
        public const string PREF_LIST_CENTRALIZE = "listecentraliser";
        public const string PREF_LIST_CENTRALIZE_DEFAULT = "false";
        public const string PREF_ALLOW_EDIT_SHARED_LIST = "autoriser_edition_listecentraliser";
        public const string PREF_ALLOW_EDIT_SHARED_LIST_DEFAULT = "false";
        public const string PREF_MAX_DOC_TO_INDEX = "NBR_MAX_DOC_TO_INDEX_MANAGER";
        public const string PREF_MAX_DOC_TO_INDEX_DEFAULT = "20";
        public const string PREF_PORT_APACHE_WEBDAV = "OPENAPI_PORT";
        public const string PREF_PORT_APACHE_WEBDAV_DEFAULT = "8001";
        public const string PREF_PORT_OPEN_API_DEFAULT = "50002";
        public const string PREF_OBS_IS_SERVICE_MODE = "IsServiceMode";
        public const string PREF_OBS_LIST_EDITABLE = "IsNotListEditable";
        public const string PREF_OBS_ADD_ITEM_FIXE_DEPTH_LIST_EDITABLE = "AddItemToFixeDepthList";
        public const string PREF_OBS_LIST_Synchronised = "SynchronisedAllTime";
        public const string PREF_OBS_IS_Compteur_Elimnated = "IsCompteurElimnated";
        public const string PREF_OBS_IS_SERVICE_MODE_DEFAULT = "false";
        /// <summary>
        /// A workflow key and the workflow name it defaults to; the key text is that name with a
        /// "WF_" prefix.
        /// </summary>
        public const string PREF_XPRESS_WF = "WF_FACTURES FOURNISSEURS";
        public const string PREF_XPRESS_WF_DEFAULT = "FACTURES FOURNISSEURS";
        public const string PREF_XPRESS_DOCUMENT_TYPE_INDEX = "XPRESS_DOCUMENT_TYPE_INDEX";
        public const string PREF_XPRESS_DOCUMENT_TYPE_INDEX_DEFAULT = "Document type";
        public const string PREF_XPRESS_DATE_INDEX = "XPRESS_DATE_INDEX";
        public const string PREF_XPRESS_DATE_INDEX_DEFAULT = "date";
        public const string PREF_XPRESS_COMMENT_INDEX = "XPRESS_COMMENT_INDEX";
        public const string PREF_XPRESS_COMMENT_INDEX_DEFAULT = "comment";

        public const string PREF_LANGUE_OCR = "langueocr";
        /// <summary>
        /// A semicolon-terminated list of six language codes. Splitting it on ';' without
        /// RemoveEmptyEntries yields seven items, the last one empty.
        /// </summary>
        public const string PREF_LANGUE_OCR_DEFAULT = "LANG_GER;LANG_ENG;LANG_SPA;LANG_FRE;LANG_ITA;LANG_POR;";
        public const string PREF_ACTIVATION_INFO_BULLES = "ActivationInfoBulles";
        public const string PREF_ACTIVATION_INFO_BULLES_DEFAULT = "true";
        public const string PREF_TAUX_LAD_MANAGER = "TAUX_LAD_MANAGER";
        public const string PREF_TAUX_LAD_MANAGER_DEFAULT = "50";
        public const string PREF_CURRENT_CULTURE_DEFAULT = "FR-FR";
        public const string PREF_CURRENT_CULTURE = "CURRENT_CULTURE";
        public const string PREF_LAD_FILTER_DATE = "OBS_FILTER_DATE";
        public const string PREF_LAD_FILTER_CURRENCY = "OBS_FILTER_CURRENCY";
        /// <summary>
        /// Each filter default holds a set of single separator characters: ".," is dot and comma,
        /// and "/-." is slash, hyphen and dot.
        /// </summary>
        public const string PREF_LAD_FILTER_CURRENCY_DEFAULT = ".,";
        public const string PREF_LAD_FILTER_DATE_DEFAULT = "/-.";
        public const string PREF_LAD_FILTER_NUMERIC = "OBS_FILTER_NUMERIC";
        public const string PREF_LAD_FILTER_NUMERIC_DEFAULT = ".,";
        //EVENT MANAGER
        /// <summary>
        /// Nombre de bacalum max
        /// </summary>
        public const string PREF_EVENT_MANAGER_MAX_TRY_TIMES = "MAX_TRY_TIMES";
        public const string PREF_EVENT_MANAGER_MAX_TRY_TIMES_DEFAULT = "50";
        /// <summary>
        /// Interval de surveillence des bacalums en attentes
        /// </summary>
        public const string PREF_EVENT_MANAGER_PERIODICITY = "PERIODICITY";
        public const string PREF_EVENT_MANAGER_PERIODICITY_DEFAULT = "15";
        /// <summary>
        /// D?lai de relance des traitement bacalum en erreur
        /// </summary>
        public const string PREF_EVENT_MANAGER_REFRESH_TIME = "REFRESH_TIME";
        public const string PREF_EVENT_MANAGER_REFRESH_TIME_DEFAULT = "10";
        //EMAIL
        public const string PREF_EMAIL_MAX_DOC = "MAX_NB_MAIL";
        public const string PREF_EMAIL_MAX_DOC_DEFAULT = "10";
        public const string PREF_OBS_LIST_EDITABLE_DEFAULT = "true";
        public const string PREF_OBS_ADD_ITEM_FIXE_DEPTH_LIST_EDITABLE_DEFAULT = "false";
        /// <summary>
        /// Nom de la queue MSMQ utilis?e par OBSEventManager
        /// </summary>
        public const string PREF_EVENT_MANAGER_QUEUE = "OBS_QUEUE";
        /// <summary>
        /// Standard MSMQ path form: "." is the local machine and private$ marks a private queue,
        /// here OBScanQueue.
        /// </summary>
        public const string PREF_EVENT_MANAGER_QUEUE_DEFAULT = @".\private$\OBScanQueue";

        public const string PREF_MAX_INDEX_FILE_NAME_TO_INDEX = "MAX_INDEX_FILE_NAME2INDEX";
        public const string PREF_MAX_INDEX_FILE_NAME_TO_INDEX_DEFAULT = "8";

        public const string PREF_AUTHORIZED_CHARS_FILE_NAME_TO_INDEX = "AUTHORIZED_CHARS_FILE_NAME2INDEX";
        /// <summary>
        /// Four characters, the first of them a space: space, plus, hyphen and underscore.
        /// </summary>
        public const string PREF_AUTHORIZED_CHARS_FILE_NAME_TO_INDEX_DEFAULT = " +-_";

        //Port de cmmunication des serveurs
        public const string PREF_PORT_TCP_CHANNEL = "PORT_TCP";
        public const string PREF_PORT_TCP_CHANNEL_DEFAULT = "1069";
        public const string PREF_ICR_VALUE_1 = "ICR_VALUE_1";
        public const string PREF_ICR_VALUE_2 = "ICR_VALUE_2";

        public const string PREF_ICR_VALUE_1_DEFAULT = "5";
        public const string PREF_ICR_VALUE_2_DEFAULT = "6";
        /// <summary>
        /// Le temps d?lai d'attente de reponse par le serveur Rest
        /// </summary>
        public const string PREF_DMS_TIMEOUT_REST = "PREF_DMS_TIMEOUT_REST";
        /// <summary>
        /// Pr?f?rence interne au produit en production
        /// </summary>
        public const string PREF_INTERNAL_PROD = "INTERNAL_PROD";

        public const string PREF_DISTANCE_LEVENSHTEIN = "DISTANCE_LEVENSHTEIN";
        /// <summary>
        /// Port MFP pour la pr?f?rences de l'?couteur du NGWL
        /// </summary>
        public const string PREF_PORT_MFP_LISNING = "OPEN_API_PORT";
        public const string PREF_SSL_MFP = "SSL_MFP";
        public const string PREF_SSL_MFP_CERTIFICATE_FILE = "SSL_MFP_CERTIFICATE_FILE";
        public const string PREF_DEFAULT_CERTIFICATE = "DEFAULT_CERTIFICATE";
        #endregion
        #region Annuaire

        public static string SLK_FILE = BIN_FOLDER + "SLK.txt";
        public static string SDF_FILE_PATH = LISTS_FOLDER + "OBSListe.sdf";
        /// <summary>
        /// A SQL Server Compact connection string pointing at OBSListe.sdf in the workspace Lists
        /// folder. It therefore also depends on init having run before LISTS_FOLDER was built.
        /// </summary>
        public static string CONNECTION_STRING = "Data Source=" + SDF_FILE_PATH + ";Persist Security Info=False;";
        public const string PREF_DB_LISTS_CONNECTION_STRING = "CENTRALIZED_DATABASE_CONNECTION_STRING";
        //MFP LIST
        public static string IDLIST = "ID";
        public static string VALUELIST = "ValID";
        public static string VALUE_SEPARATOR = "#";
        public const string PREF_NAMECARTE_IP = "NAMECARTE_IP";
        //OCR
        public const string PREF_AUTOROTATION_DURING_OCR = "AUTOROTATION_DURING_OCR";

        #endregion

        #region PROXY NETWORK Preference
        public static string PREF_OBS_NO_PROXY = "NO_PROXY";
        public static string PREF_OBS_DefaultProxy = "DEFAULT_PROXY";
        public static string PREF_OBS_DEFINED_PROXY = "DEFINED_PROXY";
        public static string PREF_OBS_DEFINED_PROXY_IP = "DEFINED_PROXY_IP";
        public static string PREF_OBS_DEFINED_PROXY_PORT = "DEFINED_PROXY_PORT";
        public static string PREF_OBS_DEFINED_PROXY_LOGIN = "DEFINED_PROXY_LOGIN";
        public static string PREF_OBS_DEFINED_PROXY_PWD = "DEFINED_PROXY_PWD";
        public static string PREF_OBS_HTTP_REQUEST_ALIVE = "HTTP_REQUEST_ALIVE";
        public static string PREF_OBS_USE_PROXY_ACTIVATION = "USE_PROXY_ACTIVATION";
        public static string PREF_OBS_LIST_Didacticiel_Show_At_Next_Start = "PREF_OBS_LIST_DIDACTICIEL_SHOW_AT_NEXT_START";
        public static string PREF_OBS_ACTIVATE_PROCESS_FOR_INVALID_FONT = "ACTIVATE_PROCESS_FOR_INVALID_FONT";
        public static string PREF_OBS_PREFILL_DATE_INDEX = "PREF_PREFILL_DATE_INDEX";
        public static string DESTINATION_DELETED_PAGE_INDEXMANAGERPRO = "DESTINATION_DELETED_PAGE_INDEXMANAGERPRO";

        public static string PREF_OBS_MaxDropDownItems_IndexList = "PREF_MAX_DROP_DOWN_ITEMS_INDEX_LIST";
        public static string PREF_OBS_BarCodeSeparator = "PREF_BARCODE_SEPARATOR";

        public static string PREF_OBS_INDEXVALUE_CARACTER_TOREPLACE_ILLEGALCARACTERS = "IndexValue_CaracterToReplace_IllegalCaracters";
        /// <summary>
        /// The default replacement is a single underscore, paired with the key above it.
        /// </summary>
        public static string PREF_OBS_CARACTER_TOREPLACE_ILLEGALCARACTERS_DEFAULT = "_";
        public static string PREF_OBS_OCR_USE_DICTIONARY = "OCR_USE_DICTIONARY";
        public static string PREF_OBS_ABBYY_ARABIC_LICENSE = "ABBYY_ARABIC_LICENSE";

        #endregion

        #region Constantes
        public const string EXECUTE_COMMAND = "Execute";
        public const string ADDLIST_COMMAND = "AddList";
        public const string UPDATELIST_COMMAND = "UpdateList";

        #endregion

        #region Plugin OpenAPI

        /// <summary>
        /// The display label and the plugin name differ. OBS_PLUGIN_INPUT_OPENAPI_NAME follows the
        /// same OBSPlugin naming pattern as the plugin identifiers above.
        /// </summary>
        public const string OPENAPI_PLUGIN_INPUT = "bEST OpenAPI Manager";
        public const string OBS_PLUGIN_INPUT_OPENAPI_NAME = "OBSPluginInputOpenAPI";

        #endregion

        #region Scan4U

        /// <summary>
        /// The Scan4U workflow key and name differ in text ("WF_SCAN 4U" against "Scan For You"),
        /// unlike the Xpress pair, where the key is the name with a prefix. The _DEFAULT values are
        /// the index names to assume.
        /// </summary>
        public const string PREF_Scan4U_WF = "WF_SCAN 4U";
        public const string PREF_Scan4U_WF_Name = "Scan For You";
        public const string PREF_SCAN4U_TYPE_CLIENT_INDEX = "SCAN4U_TYPE_CLIENT";
        public const string PREF_SCAN4U_TYPE_CLIENT_DEFAULT = "Groupe";
        public const string PREF_SCAN4U_NOM_CLIENT_INDEX = "SCAN4U_NOM_CLIENT";
        public const string PREF_SCAN4U_NOM_CLIENT_DEFAULT = "Nom";
        public const string PREF_SCAN4U_TYPE_CONTRAT_INDEX = "SCAN4U_TYPE_CONTRAT";
        public const string PREF_SCAN4U_TYPE_CONTRAT_DEFAULT = "Catégorie";
        public const string PREF_SCAN4U_TYPE_DOCUMENT_INDEX = "SCAN4U_TYPE_DOCUMENT";
        public const string PREF_SCAN4U_TYPE_DOCUMENT_DEFAULT = "Type document";
        public const string PREF_SCAN4U_DATE_INDEX = "SCAN4U_DATE";
        public const string PREF_SCAN4U_DATE_DEFAULT = "Date";

        #endregion

        #region ZalriRo
        /// <summary>
        /// PREF_ZalriRoPro is the preference that IsZalriRoPro parses as a boolean.
        /// </summary>
        public const string PREF_ZalriRoPro = "ZalriRoPro";
        public const string PREF_ZalriRoToCloud_WF = "WF_TORNENO SCAN TO CLOUD";
        /// <summary>
        /// These two hold the same text and, unlike the Windows name below, are mutable static
        /// fields rather than consts.
        /// </summary>
        public static string PREF_ZalriRo_WF_Name = "TORNENO Scan to Cloud";
        public static string PREF_ZalriRoToCloud_WF_Name = "TORNENO Scan to Cloud";
        public const string PREF_ZalriRoToWindows_WF_Name = "TORNENO Scan to Windows";

        public const string PREF_ZalriRoToCloud_TYPE_DOCUMENT_INDEX = "ZalriRoToCloud_TYPE_DOCUMENT";
        public const string PREF_ZalriRoToCloud_TYPE_DOCUMENT_DEFAULT = "Type document";
        public const string PREF_ZalriRoToCloud_EMETTEUR_INDEX = "ZalriRoToCloud_EMETTEUR";
        public const string PREF_ZalriRoToCloud_DATE_INDEX = "ZalriRoToCloud_DATE";
        #endregion
        /// <summary>
        /// Nothing is cached. Each read initialises logging, points PreferencesManager at
        /// PREFENRENCE_FILE and parses the stored text, so the result follows the file at the time
        /// of the read.
        /// </summary>
        public static bool IsZalriRoPro
        {
            get
            {
                try
                {
                    Utility.InitLog();
                    PreferencesManager.init(OBSConst.PREFENRENCE_FILE);
                    // Boolean.Parse accepts "true" or "false" in any letter case, with surrounding
                    // spaces trimmed. "1", "yes" or a null value throws and so ends up as false.
                    return Boolean.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_ZalriRoPro));
                }
                catch (Exception)
                {
                    // Any exception from the three calls returns false rather than reaching the
                    // caller. During initialisation, this keeps ProductLogo on the standard image.
                    return false;
                }
            }
        }
        /// <summary>
        /// Needs _pathTemplate, which is declared below but is a const and so already has its
        /// value. The result still contains the {0} placeholder, so it is a format string to pass
        /// through string.Format rather than a usable path.
        /// </summary>
        public static string I18N_FILE = CONFIGURATION_FOLDER + _pathTemplate;

        private const string _pathTemplate = @"\Resource.{0}.resx";
        /// <summary>
        /// Evaluated once, during type initialisation. A change to the ZalriRoPro preference
        /// affects the logo only after a restart. It depends on PREFENRENCE_FILE, and so on init(),
        /// having run above it.
        /// </summary>
        public static string ProductLogo = IsZalriRoPro ? OBSConst.ResourcesFolder + "product_logo_230x275_Pro.jpg" : OBSConst.ResourcesFolder + "product_logo_230x275.jpg";

        /// <summary>
        /// The scheme prefixes already include "://", so a host name follows them directly.
        /// </summary>
        public static string HttpDefaultPort = "8000";
        public static string HttpUrl = "http://";
        public static string HttpsUrl = "https://";
        public const string PORT_SSL = "443";
        public static int NbreMaxItemSendToDMS = 999;



        /// <summary>
        /// Key names for the SQL Server preferences. Only the database name has a default,
        /// "OBSListe", the same base name as the OBSListe.sdf file.
        /// </summary>
        public const string PREF_SQL_SERVER_INSTANCE = "SQL_Server_Instance";
        public const string PREF_SQL_SERVER_USE_WINDOWS_AUTH = "SQL_Server_UseWindowsAuthentication";
        public const string PREF_SQL_SERVER_USER_LOGIN = "SQL_Server_UserLogin";
        public const string PREF_SQL_SERVER_USER_PWD = "SQL_Server_UserPwd";
        public const string PREF_SQL_SERVER_DB = "SQL_Server_DataBase";
        public const string PREF_SQL_SERVER_DB_DEFAULT = "OBSListe";
        public const string SQL_COMPACT = "SQL Compact";
        public const string SQL_SERVER_EXPRESS = "SQL Server";
        public const string PREF_SGBD_LIST_CENTRALIZED = "SQL_SGBD_ListCentralized";


        #region Abby FlashPdf settings

        /// <summary>
        /// The ABBYY SDK folder sits under OB_FOLDER, beside the product folder rather than inside
        /// Bin, and the data folder and licence path are built from it.
        /// </summary>
        private static readonly string AbbyySdk = OB_FOLDER + @"ABBYY\SDK\11\";
        public static string AbbyySdkDataFolder = AbbyySdk + @"FineReader Engine";
        public static string AbbyyLicenceFile = AbbyySdk + @"Licenses\XXXX-XXXX-XXXX-XXXX-XXXX-XXXX.ABBYY.LocalLicense";
        /// <summary>
        /// As with LogFile, the date is fixed when the class initialises, so one process writes to
        /// one ABBYY log file whatever the day.
        /// </summary>
        public static string AbbyyLogFile = OBSConst.LOG_FOLDER + "ABBYY_" + DateTime.Now.Date.ToString("yyyyMMdd") + ".log";
        #region Settings

        /// <summary>
        /// Path.GetTempPath is read once at start-up. PrefAbbyyTempFolderDefault is the fallback
        /// value for the preference key PrefAbbyyTempFolder.
        /// </summary>
        private static readonly string TempPath = Path.GetTempPath();
        public static string PrefAbbyyTempFolderDefault = Path.Combine(TempPath, "ABBYY FineReader Engine 11");
        public const string PrefAbbyyTempFolder = "AbbyyTempFolder";


        /// <summary>
        /// From here on, the strings are setting names, each equal or close to its field name. They
        /// label values rather than holding them.
        /// </summary>
        public static string TextExtractionAccuracy = "TextExtractionAccuracy";
        public static string TextExtractionSpeed = "TextExtractionSpeed";
        public static string PESBalanced = "PESBalanced";
        public static string PESMaxSpeed = "PESMaxSpeed";

        public static string ModifyImage = "ModifyImage";

        public static string ModifyImageDocument_BarcodeDetection = "ModifyImageDocument_BarcodeDetection";
        public static string StretchRatio_BarcodeDetection = "StretchRatio_BarcodeDetection";

        public static string ModifyImageDocument_IndexManagerPro = "ModifyImageDocument_IndexManagerPro";
        public static string StretchRatio_IndexManagerPro = "StretchRatio_IndexManagerPro";


        public static string DeleteFirstPage = "DeleteFirstPage";



        public static string IsCode39WithoutAsterisk = "IsCode39WithoutAsterisk";
        public static string Code39HasChecksum = "Code39HasChecksum";

        public static string CodePage = "CodePage";
        public static string CodeContainsBinaryData = "ContainsBinaryData";
        public static string EnableAdvancedExtractionMode = "EnableAdvancedExtractionMode";
        public static string SupplementType = "SupplementType";
        public static string CodabarStartStopCharacter = "CodabarStartStopCharacter";

        public static string DocumentArchivingProfile = "DocumentArchivingProfile";
        public static string DocumentConversionProfile = "DocumentConversionProfile";
        public static int ProductDmsPwdCryptedVersion = 6351;
        public static string DetectPictures = "DetectPictures";
        public static string DetectTables = "DetectTables";
        public static string DetectVectorGraphics = "DetectVectorGraphics";
        public static string EnableTextExtractionMode = "EnableTextExtractionMode";
        public static string ProhibitModelAnalysis = "ProhibitModelAnalysis";
        public static string AggressiveTableDetection = "AggressiveTableDetection";
        public static string EnableAggressiveTextExtraction = "EnableAggressiveTextExtraction";
        public static string DetectMatrixPrinter = "DetectMatrixPrinter";
        public static string FastObjectsExtraction = "FastObjectsExtraction";
        public static string DetectTextOnPictures = "DetectTextOnPictures";
        public static string BalancedMode = "BalancedMode";
        public static string DetectFontFormattingAtPageLevel = "DetectFontFormattingAtPageLevel";
        public static string EmptyPageDetectionParams_MaxTextObjects = "EmptyPageDetectionParams_MaxTextObjects";
        public static string EmptyPageDetectionParams_MaxBlackPercentage = "EmptyPageDetectionParams_MaxBlackPercentage";
        public static string EmptyPageDetectionParams_MaxAlphabetLetters = "EmptyPageDetectionParams_MaxAlphabetLetters";
        public static string PrepareImageMode_UseFastBinarization = "PrepareImageMode_UseFastBinarization";
        public static string PrepareImageMode_XResolution = "PrepareImageMode_XResolution";
        public static string PrepareImageMode_YResolution = "PrepareImageMode_YResolution";
        public static string PrepareImageMode_OverwriteResolution = "PrepareImageMode_OverwriteResolution";
        public static string CorrectSkew = "CorrectSkew";
        public static string Profile_DocumentArchiving_Speed = "DocumentArchiving_Speed";
        public static string Profile_DocumentConversion_Speed = "DocumentConversion_Speed";

        #endregion

        #endregion

        #region Preview Image
        /// <summary>
        /// Compared with PRODUCT_NAME by OBS_IsFileManner. The comparison is ordinal and
        /// case-sensitive, so the ™ character must be present in the customisation's productName
        /// too.
        /// </summary>
        private const string FileMannerProduct = "FileManner™ Ingester";

        /// <summary>
        /// A ratio of 1 leaves a dimension unchanged when multiplied by it.
        /// </summary>
        public static double DefaultStretchRatio = 1d;
        #endregion

        /// <summary>
        /// FormatTif has no dot while pdfExtension has one, so they are not interchangeable.
        /// </summary>
        public static string FormatTif = "TIF";
        public static string pdfExtension = ".pdf";

        //FTP
        public static string DEFAULT_FTP_PORT = "21";
        public static string DEFAULT_FTP_ROOT = "Root";
        public static bool DEFAULT_FTP_USEPASSIVE = false;

        /// <summary>
        /// Resolves the application's Bin folder. It prefers the root folder recorded under the
        /// SolleLor key and falls back to the executable's folder. The result always ends in the
        /// directory separator, and every other path in this class depends on that.
        /// </summary>
        public static string GetBinFolder()
        {
            string ExeFolder = string.Empty;
            try
            {
                // A non-empty result is taken as the product root and gets "Bin" appended, so
                // "C:\P\OB\OBS" becomes "C:\P\OB\OBS\Bin\". If the call returns null, the
                // comparison with "" is true and Path.Combine throws, which lands in the catch
                // below.
                ExeFolder = OPI.Utils.GetRootFolderFromRegKey(SOLLELOR);
                if (ExeFolder != "") ExeFolder = Path.Combine(ExeFolder, "Bin") + Path.DirectorySeparatorChar;
                else ExeFolder = Application.StartupPath + Path.DirectorySeparatorChar;

                return ExeFolder;
            }
            catch (Exception ex)
            {
                // The failure is logged and the startup folder returned, so class initialisation
                // carries on instead of failing. ConfigurationFolder and the rest are then derived
                // from the executable's own folder.
                OPI.LogFileManager.Fatal(ex.Message, typeof(OBSConst), ex);
                ExeFolder = Application.StartupPath + Path.DirectorySeparatorChar;

                return ExeFolder;
            }
        }

        #region FileManner

        /// <summary>
        /// Computed on each read from PRODUCT_NAME, so the answer does not change during a run
        /// unless PRODUCT_NAME is reassigned.
        /// </summary>
        public static bool OBS_IsFileManner
        {
            get
            {
                if (OBSConst.PRODUCT_NAME == OBSConst.FileMannerProduct)
                {
                    return true;
                }
                return false;
            }
        }
        #endregion FileManner

        #region Authorized query

        public static string AuthorizedQuery = @"SELECT";

        #endregion

        #region Regex

        /// <summary>
        /// An optional sign followed by one or more digits, with no anchors. It finds "-12" inside
        /// "a-12b", and in "3.5" it matches "3" and "5" separately because the dot is not covered.
        /// </summary>
        public const string NumericPattern = @"[+-]?\d+";

        #endregion

        /// <summary>
        /// Completes the workspace path and two Bin-related paths during initialisation through
        /// justForInit, and returns whether it got through without an exception. CreateDirectory
        /// also creates any missing parents, so the whole workspace chain appears on first run.
        /// </summary>
        public static bool init()
        {
            try
            {
                // With OB_WORKSPACE_FOLDER "C:\P\OB\W\" and installationFolder "I", this gives
                // "C:\P\OB\W\I\". It is assigned before the directory check, so if creating the
                // folder throws, the path is still set.
                OBS_WORKSPACE_FOLDER = OB_WORKSPACE_FOLDER + OBSConst._customization.installationFolder + @"\";
                if (!Directory.Exists(OBS_WORKSPACE_FOLDER)) Directory.CreateDirectory(OBS_WORKSPACE_FOLDER);

                // RESSOURCES_FOLDER is the MFP2 folder under BASE_FOLDER and is unrelated to
                // ResourcesFolder, the image folder inside Bin.
                RESSOURCES_FOLDER = BASE_FOLDER + @"MFP2\";
                SERVICE_CONFIG = BIN_FOLDER + "OBSOpenApiService.exe.config";

                return true;
            }
            catch (Exception ex)
            {
                // Logs the exception with an empty message, then returns false instead of letting
                // the failure abort type initialisation.
                OPI.LogFileManager.Error("", typeof(OBSConst), ex);
                return false;
            }
        }

        /// <summary>
        /// OCR language codes in the same LANG_ form as PREF_LANGUE_OCR_DEFAULT; none of these
        /// seven is in that default list.
        /// </summary>
        public const string LANG_ARAB = "LANG_ARAB";
        public const string LANG_JAP = "LANG_JAP";
        public const string LANG_THA = "LANG_THA";
        public const string LANG_KOR = "LANG_KOR";
        public const string LANG_VIT = "LANG_VIT";
        public const string LANG_CHI_T = "LANG_CHI_T";
        public const string LANG_CHI_S = "LANG_CHI_S";

        /// <summary>
        /// Wraps the customisation fetch so that an exception is logged and turned into null. Being
        /// private, it is read only by the _customization initialiser.
        /// </summary>
        private static Customization Customization
        {
            get
            {
                try
                {
                    // The DRADEZA. prefix makes it explicit that this reads the Customization
                    // type's ProductCustomization member, not a member reached through this
                    // same-named property.
                    return DRADEZA.Customization.ProductCustomization;
                }
                catch (Exception ex)
                {
                    OPI.LogFileManager.Error("", typeof(OBSConst), ex);
                    return null;
                }
            }
        }

        /// <summary>
        /// A one-character string holding U+200E, the Unicode left-to-right mark, which is
        /// invisible when rendered.
        /// </summary>
        public static string LRM = '\u200E'.ToString();
    }
}
