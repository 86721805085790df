/*
 * Maps a customization XML file, rooted at a Customization element, onto product names, folders,
 * help and support settings, and label, font and menu appearance values. Each setting is bound to
 * an upper-case element name. Apart from the two boolean flags, every value, including colors,
 * positions, sizes and font flags, is kept as a raw string and left to callers to parse.
 * ProductCustomization reads the file named by OBSConst.CustomisationFile on every access. On a
 * load failure it logs the error and falls back to a fresh instance whose settings are all null or
 * false.
 */
using System.Xml.Serialization;
using OPI;

namespace DRADEZA
{
    [XmlRoot("Customization")]
    public class Customization
    {
        [XmlElement("PRODUCT_NAME")]
        public string productName { get; set; }
        [XmlElement("PRODUCT_STATIC_NAME")]
        public string productStaticName { get; set; }
        [XmlElement("PRODUCT_EXE_NAME")]
        public string productExeName { get; set; }
        [XmlElement("SPECIAL_FOLDER")]
        public string specialFolder { get; set; }
        [XmlElement("INSTALLATION_FOLDER")]
        public string installationFolder { get; set; }
        [XmlElement("MFP_APP_NAME")]
        public string mfpApplicationName { get; set; }
        [XmlElement("MFP_PANEL_NAME")]
        public string mfpPanelName { get; set; }
        /// <summary>
        /// A public field rather than a property; XmlSerializer binds public fields the same way,
        /// so it is still read from HELP_I18N_ID.
        /// </summary>
        [XmlElement("HELP_I18N_ID")]
        public string UrlHelpI18nId;
        /// <summary>
        /// When the element is absent, the flag keeps its default of false.
        /// </summary>
        [XmlElement("SDP_HELP")]
        public bool SdpHelp { get; set; }
        [XmlElement("HELP_URL")]
        public string HelpUrl { get; set; }
        [XmlElement("SUPPORT")]
        public string support { get; set; }
        /// <summary>
        /// When the element is absent, the flag keeps its default of false, like SdpHelp.
        /// </summary>
        [XmlElement("IS_EXE_SUPPORT")]
        public bool isExeSupport { get; set; }
        [XmlElement("SUPPORT_MAIL_LICENCE")]
        public string support_mail_licence { get; set; }


        [XmlElement("LBL_DOMAIN")]
        public string lblDomain { get; set; }
        [XmlElement("CUSTOM_PORT")]
        public string customPort { get; set; }
        [XmlElement("LBL_URL_TEXT")]
        public string lblUrlText { get; set; }

        [XmlElement("GBX_FORECOLOR")]
        public string gbxForeColor { get; set; }
        [XmlElement("LBL_URL_FORECOLOR")]
        public string lblUrlForeColor { get; set; }
        /// <summary>
        /// Coordinates and sizes are stored as text, so a non-numeric value loads without error and
        /// only fails where a caller converts it.
        /// </summary>
        [XmlElement("LBL_URL_YLOCATION")]
        public string lblUrlY { get; set; }
        [XmlElement("LBL_URL_XLOCATION")]
        public string lblUrlX { get; set; }
        [XmlElement("LBL_URL_WIDTH")]
        public string lblUrlWidth { get; set; }
        [XmlElement("LBL_URL_HEIGHT")]
        public string lblUrlHeight { get; set; }
        [XmlElement("LBL_URL_FONTSIZE")]
        public string lblUrlFontSize { get; set; }
        [XmlElement("LBL_URL_AUTOSIZE")]
        public string lblUrlAutoSize { get; set; }

        /// <summary>
        /// From here on, settings are public fields rather than properties; the serializer reads
        /// and writes them in the same way.
        /// </summary>
        [XmlElement("LBL_COPYRIGHT_FORECOLOR")]
        public string lblCopyRightForeColor;
        [XmlElement("LBL_COPYRIGHT_XLOCATION")]
        public string lblCopyRightX;
        [XmlElement("LBL_COPYRIGHT_YLOCATION")]
        public string lblCopyRightY;
        [XmlElement("LBL_COPYRIGHT_WIDTH")]
        public string lblCopyRightWidth;
        [XmlElement("LBL_COPYRIGHT_HEIGHT")]
        public string lblCopyRightHeight;
        [XmlElement("LBL_COPYRIGHT_FONTBOLD")]
        public string lblCopyRightFontBold;

        [XmlElement("LBL_VERSION_FORECOLOR")]
        public string lblVersionForeColor;
        [XmlElement("LBL_VERSION_XLOCATION")]
        public string lblVersionX;
        [XmlElement("LBL_VERSION_YLOCATION")]
        public string lblVersionY;
        /// <summary>
        /// Kept apart from LBL_VERSION_XLOCATION and LBL_VERSION_YLOCATION, so the two version
        /// labels can be placed independently.
        /// </summary>
        [XmlElement("ABOUT_LBL_VERSION_XLOCATION")]
        public string aboutLblVersionX;
        [XmlElement("ABOUT_LBL_VERSION_YLOCATION")]
        public string aboutLblVersionY;
        [XmlElement("LBL_LOADING_YLOCATION")]
        public string lblLoadingY;
        [XmlElement("LBL_LOADING_FORECOLOR")]
        public string lblLoadingForeColor;
        [XmlElement("DESC_FONT_NAME")]
        public string descFontName;
        [XmlElement("DESC_FONT_SIZE")]
        public string descFontSize;
        [XmlElement("DESC_FONT_SIZE_START_PAGE")]
        public string descFontSizeStartPage;
        [XmlElement("LBL_FONT_NAME")]
        public string lblFontName;
        [XmlElement("LBL_FONT_SIZE")]
        public string lblFontSize;

        [XmlElement("MAIN_MENU_BACKCOLOR")]
        public string mainMenuBackColor;
        [XmlElement("MENU_ITEM_FORECOLOR")]
        public string menuItemForeColor;
        [XmlElement("HEADER_BACKCOLOR")]
        public string headerBackColor;
        [XmlElement("HEADER_FORECOLOR")]
        public string headerForeColor;
        [XmlElement("MENU_ITEM_MOUSEHOVER_COLOR")]
        public string menuItemMouseHoverColor;
        [XmlElement("MENU_ITEM_MOUSEHOVER_FORECOLOR")]
        public string menuItemMouseHoverForeColor;

        [XmlElement("COMPANY_NAME")]
        public string CompanyName;
        [XmlElement("DMS_ROOT_NODE")]
        public string dmsRootNode;
        #region -- Properties --
        /// <summary>
        /// No instance is cached: each get reparses the file, so a caller that reads this in a loop
        /// reloads it every time, and each call returns a separate object.
        /// </summary>
        public static Customization ProductCustomization
        {
            get
            {
                try
                {
                    return ObjectXMLSerializer<Customization>.Load(OBSConst.CustomisationFile);
                }
                catch (System.Exception e)
                {
                    // Failures are logged with the file name and the exception instead of being
                    // rethrown.
                    LogFileManager.Error("error loading file: " + OBSConst.CustomisationFile, typeof(Customization), e);
                    // Callers therefore never get null from this property, but they must expect
                    // null strings and false flags when the file is missing or unreadable.
                    return new Customization();
                }
            }
        }

        #endregion
    }
}
