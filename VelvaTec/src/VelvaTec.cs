/*
 * Keeps the barcode-splitting settings in Config and runs the splitting step over the batch. The
 * admin form is built by createAdminUI and filled from Config by FillAdminUI; BtnValider_Click
 * writes a brand-new Config and a fresh set of this plugin's indexes from it. At run, start
 * empties the queue and passes each document with a file to Split. Split serializes the document
 * to a temporary in.xml, runs the external splitter, loads what it wrote to out.xml and puts those
 * results back in the queue; ignored results go to Reject instead. For most options it is the
 * presence of a Config key, not its value, that switches the option on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRADEZA;
using OPI;

namespace VelvaTec
{
    /// <summary>
    /// Processing plugin that splits each document of the batch at its barcodes and fills the
    /// barcode indexes with their values. The settings form (frmBarCodeProSettings) writes the
    /// keys BarcodeSplitter (024) reads; at run, each document goes through OBSBarCodeSplitter.exe,
    /// which reads those keys from the saved workflow, and the queue takes the documents it wrote.
    /// The host loads it by name (OBSConst.VelvaTec): VelvaTec.dll, type VelvaTec.VelvaTec.
    /// </summary>
    public class VelvaTec : PluginProcessing
    {
        /// <summary>
        /// Config keys. It is the string values, not the constant names, that end up in Config, so
        /// FillAdminUI, BtnValider_Click and the splitter that reads the saved settings must all
        /// agree on them.
        /// </summary>
        public const string CodeBarType = "CodeBarType";
        public const string CodeBarSeparator = "CodeBarSeparator";
        public const string BarCodeValueName = "BarCodeValueName";
        public const string BarLengthFilter = "BarLengthFilter";
        public const string BarMotifFilter = "BarMotifFilter";
        public const string MotifBeginBarCode = "MotifBeginBarCode";
        public const string MotifEndBarCode = "MotifEndBarCode";
        public const string ConcatSameBarcode = "ConcatSameBarcode";
        public const string RdbPostDecoupage = "RdbPostDecoupage";
        public const string CostumizeBarcodeDetectionSetting = "CostumizeBarcodeDetectionSetting";
        public const string ModifyImageDocument = "ModifyImageDocument";
        public const string StretchRatio = "StretchRatio";
        public const string OCRRecognition = "OCRRecognition";
        public const string BarcodeValue = "BarcodeValue";
        public const string BarcodeSpace = "BarcodeSpace";
        /// <summary>Type of the indexes this plugin produces (the one BarcodeSplitter fills).</summary>
        public const string IndexType = "barcode";
        /// <summary>
        /// One key per name field of the form, BarCodeValueName1 to BarCodeValueName8;
        /// BtnValider_Click always writes all eight, empty ones included.
        /// </summary>
        private const int NbValueNames = 8;

        /// <summary>
        /// Set by createAdminUI together with AdminUI. FillAdminUI and BtnValider_Click read the
        /// form through this field, so it must be set before either of them runs.
        /// </summary>
        public frmBarCodeProSettings FrmBarCodeProSettings;

        /// <summary>
        /// Starts unconfigured with an empty Config. The product name comes from the running
        /// assembly, and the three version parts come from its file, which getVersion joins.
        /// </summary>
        public VelvaTec()
        {
            inputTypes = new List<string>();
            outputTypes = new List<string>();
            Config = new XmlSerializableDictionary<string, string>();

            IsConfigured = false;
            isAdministrable = false;
            isFree = false;
            // The barcodes cut the batch into documents before anyone indexes them.
            IsAfterIndexing = false;
            FriendlyName = "Bar Code Manager Pro";

            OBS_ProductName = Assembly.GetExecutingAssembly().GetName().Name;
            // FileVersionInfo reads the file's version resource, so these are the file version
            // parts, not the assembly version; a file version of 1.2.3 gives getVersion "1.2.3".
            OBS_ProductMajorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMajorPart;
            OBS_ProductMinorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMinorPart;
            OBS_ProductBuildVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileBuildPart;
        }

        #region Plugin

        public override List<string> getInputTypes()
        {
            // Empty: every input type is split as it is.
            return new List<string>();
        }

        public override List<string> getOutputTypes()
        {
            return new List<string>();
        }

        /// <summary>
        /// Both setters ignore the list they are given, so the two getters above keep returning new
        /// empty lists.
        /// </summary>
        public override void setInputTypes(List<string> liste) { }

        public override void setOutputTypes(List<string> liste) { }

        /// <summary>
        /// Returns a new Index made from the given one rather than the same object.
        /// </summary>
        public override Index getIndexPro(Index index)
        {
            return new Index(index);
        }

        public override string getInfo()
        {
            return I18n._("VelvaTec.PluginInfo");
        }

        public override string getVersion()
        {
            return OBS_ProductMajorVersion + "." + OBS_ProductMinorVersion + "." + OBS_ProductBuildVersion;
        }

        public override string getLastModificationDate()
        {
            // The date is read from the DLL of that assembly name in OBSConst.BIN_FOLDER, not from
            // the running assembly's Location.
            return Utility.GetLastModificationDate(new FileInfo(OBSConst.BIN_FOLDER + Assembly.GetExecutingAssembly().GetName().Name + ".dll"));
        }

        public override XmlSerializableDictionary<string, string> GetSpecificInformation()
        {
            return new XmlSerializableDictionary<string, string>();
        }

        /// <summary>
        /// Any exception from PluginAPI.isAdministrated is logged and taken as "not administrated".
        /// </summary>
        public override bool isAdministrated()
        {
            try
            {
                return PluginAPI.isAdministrated(this);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("isAdministrated", GetType(), ex);
            }
            return false;
        }

        /// <summary>
        /// Always reports success; in this class IsConfigured is set only by BtnValider_Click.
        /// </summary>
        public override bool configure()
        {
            return true;
        }

        /// <summary>
        /// These hooks do nothing here. The work is done in start(ref DocumentQueue), and the
        /// settings are made through the admin form.
        /// </summary>
        public override void finalizePlugin(params object[] ParamCollection) { }

        public override void createInfoUI() { }

        public override void createExecutionUI() { }

        public override void start() { }

        public override void stop() { }

        public override void afterActivation() { }

        public override void afterDesactivation() { }

        /// <summary>
        /// The Windows folder output is checked against the LAD models only (the host does it
        /// through Utility.ValidateObsPluginOutputWindows).
        /// </summary>
        public override void ValidateObsPluginOutputWindows() { }

        /// <summary>
        /// A portal output stays valid only while the barcode indexes it maps are still the ones
        /// this plugin produces (as the other index producers check theirs).
        /// </summary>
        public override void ValidateObsPluginOutputObPortal()
        {
            try
            {
                Plugin portal = PluginAPI.PluginOutputOBPortal;
                // The portal plugin is recognised by its full type name, whose namespace and class
                // name are both OBSConst.OBSPluginOutputOBPortal; a portal with no outputs has
                // nothing to check.
                if (portal != null && portal.GetType().FullName == OBSConst.OBSPluginOutputOBPortal + "." + OBSConst.OBSPluginOutputOBPortal && portal.Outputs != null && portal.Outputs.Any())
                {
                    List<Index> produced = PluginAPI.ListIndex.FindAll(index => index.PluginProducer == FriendlyName);
                    foreach (PortalOutput output in portal.Outputs)
                    {
                        List<Index> mapped = output.Indexes.FindAll(index => index.PluginProducer == FriendlyName);
                        // An output is valid when each of its indexes from this plugin still has a
                        // produced index of the same name; with none mapped, All gives true.
                        // Example: produced {Code, Num} and mapped {Code, Ref} gives false,
                        // because Ref was renamed or removed. The flag is overwritten each time,
                        // so it can also turn back to true.
                        output.IsValide = mapped.All(m => produced.Any(p => p.Name == m.Name));
                    }
                    // A single invalid output marks the whole portal unconfigured; this method
                    // never sets it back to configured.
                    if (portal.Outputs.Any(o => !o.IsValide))
                        portal.IsConfigured = false;
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        #endregion

        #region Settings

        /// <summary>
        /// Each call builds a new form and hooks BtnValider_Click to its validate button, so
        /// AdminUI and FrmBarCodeProSettings point at the same form.
        /// </summary>
        public override void createAdminUI()
        {
            try
            {
                FrmBarCodeProSettings = new frmBarCodeProSettings();
                AdminUI = FrmBarCodeProSettings;
                FrmBarCodeProSettings.BtnValider.Click += BtnValider_Click;
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// Shows the saved settings. The barcode type goes first: choosing it clears the value
        /// names (frmBarCodeProSettings.CleanFields).
        /// </summary>
        public override void FillAdminUI()
        {
            // The form is built on first use; the code below reads it through
            // FrmBarCodeProSettings, which createAdminUI sets along with AdminUI.
            if (AdminUI == null)
                createAdminUI();
            try
            {
                frmBarCodeProSettings form = FrmBarCodeProSettings;
                // With no Config at all, every control below takes its default.
                if (Config == null)
                    Config = new XmlSerializableDictionary<string, string>();
                // A saved type that the form's list does not contain is skipped, and the form
                // keeps its own choice.
                if (Config.ContainsKey(CodeBarType) && form.BarCodeTypes.Contains(Config[CodeBarType]))
                    form.BarCodeType = Config[CodeBarType];
                form.BarCodeSeparator = Value(CodeBarSeparator);
                // Name 1 falls back to what the form holds after the type is set, instead of to an
                // empty string; names 2 to 8 fall back to empty.
                form.BarCodeValueName1 = Value(BarCodeValueName + 1, form.BarCodeValueName1);
                form.BarCodeValueName2 = Value(BarCodeValueName + 2);
                form.BarCodeValueName3 = Value(BarCodeValueName + 3);
                form.BarCodeValueName4 = Value(BarCodeValueName + 4);
                form.BarCodeValueName5 = Value(BarCodeValueName + 5);
                form.BarCodeValueName6 = Value(BarCodeValueName + 6);
                form.BarCodeValueName7 = Value(BarCodeValueName + 7);
                form.BarCodeValueName8 = Value(BarCodeValueName + 8);

                uctZoneCoordinates[] zones = { form.Zone1, form.Zone2, form.Zone3, form.Zone4 };
                bool useZones = false;
                // Zones are numbered from 1 in the keys (X1 to X4) and from 0 in the array. Only
                // the X key decides whether a zone was saved; its Y, L and H then read as 0 when
                // they are missing or not numeric. The zone check box turns on if any zone was
                // saved.
                for (int j = 1; j <= zones.Length; j++)
                {
                    bool saved = Config.ContainsKey("X" + j);
                    useZones |= saved;
                    zones[j - 1].X = saved ? Number("X" + j) : 0;
                    zones[j - 1].Y = saved ? Number("Y" + j) : 0;
                    zones[j - 1].Largeur = saved ? Number("L" + j) : 0;
                    zones[j - 1].Hauteur = saved ? Number("H" + j) : 0;
                }
                form.ChkUseZones.Checked = useZones;

                form.ChkBarCodeLength.Checked = Config.ContainsKey(BarLengthFilter);
                // The value is clamped to the control's Minimum and Maximum, because a
                // NumericUpDown throws when Value is set outside them; a saved 500 with a Maximum
                // of 100 shows 100.
                if (Config.ContainsKey(BarLengthFilter))
                    form.BarCodeLengthFilter.Value = Math.Min(form.BarCodeLengthFilter.Maximum, Math.Max(form.BarCodeLengthFilter.Minimum, Number(BarLengthFilter)));
                // These check boxes follow key presence, matching BtnValider_Click, which writes
                // these keys only when the option is on; the begin and end keys are only ever
                // written together with a motif.
                form.ChkMotif.Checked = Config.ContainsKey(BarMotifFilter);
                form.TxtMotif.Text = Value(BarMotifFilter);
                form.ChkBeginBarCode.Checked = Config.ContainsKey(MotifBeginBarCode);
                form.ChkEndBarCode.Checked = Config.ContainsKey(MotifEndBarCode);

                // Post-split mode is on whenever its key exists, whatever its value. The two radio
                // buttons are set to opposite values, so exactly one is checked.
                form.RdbPostDecoupage.Checked = Config.ContainsKey(RdbPostDecoupage);
                form.RdbPredecoupage.Checked = !Config.ContainsKey(RdbPostDecoupage);
                form.ChkbxSameBarcode.Checked = Flag(ConcatSameBarcode);
                form.ChkbxDeleteFirstPage.Checked = Flag(OBSConst.DeleteFirstPage);

                form.IsCode39WithoutAsterisk = Flag(OBSConst.IsCode39WithoutAsterisk);
                // Defaults to on: a missing key gives true, and a present key follows its text, so
                // "False" or text that cannot be parsed gives false.
                form.Code39HasChecksum = !Config.ContainsKey(OBSConst.Code39HasChecksum) || Flag(OBSConst.Code39HasChecksum);
                form.ContainsBinaryData = Flag(OBSConst.CodeContainsBinaryData);
                form.EnableAdvancedExtractionMode = Flag(OBSConst.EnableAdvancedExtractionMode);
                form.UseStartStopCaracter = Flag(OBSConst.CodabarStartStopCharacter);
                // The code page and supplement lists are bound to their enums: their items are
                // there once the form is shown, so a saved choice is selected then.
                string codePage = Config.ContainsKey(OBSConst.CodePage) ? Config[OBSConst.CodePage] : null;
                string supplementType = Config.ContainsKey(OBSConst.SupplementType) ? Config[OBSConst.SupplementType] : null;
                // Captures the two saved strings; null means nothing was saved, and that list
                // keeps its current item.
                Action selectLists = () =>
                {
                    if (codePage != null)
                        form.CodePage = codePage;
                    if (supplementType != null)
                        form.SupplementType = supplementType;
                };
                // On a form that is not shown yet, a one-shot Shown handler makes the selection;
                // it detaches itself first, so later showings of the same form do not select
                // again.
                if (form.Visible)
                {
                    selectLists();
                }
                else
                {
                    EventHandler onShown = null;
                    onShown = (sender, e) =>
                    {
                        form.Shown -= onShown;
                        selectLists();
                    };
                    form.Shown += onShown;
                }

                // The advanced detection options; with no saved ratio, the form shows
                // OBSConst.DefaultStretchRatio as text.
                form.CostumizeProCodeAdvancedSettings = Flag(CostumizeBarcodeDetectionSetting);
                form.ModifyImageDocument = Flag(ModifyImageDocument);
                form.StrechRatio = Value(StretchRatio, OBSConst.DefaultStretchRatio.ToString());

                form.ChkOCRRecognition.Checked = Flag(OCRRecognition);
                form.TxtBarcodeValue1.Text = Value(BarcodeValue + 1);
                form.TxtBarcodeValue2.Text = Value(BarcodeValue + 2);
                // Clamped like the length filter; with no saved key, each spacing control keeps
                // its current value.
                if (Config.ContainsKey(BarcodeSpace + 1))
                    form.BarcodeSpace1.Value = Math.Min(form.BarcodeSpace1.Maximum, Math.Max(form.BarcodeSpace1.Minimum, Number(BarcodeSpace + 1)));
                if (Config.ContainsKey(BarcodeSpace + 2))
                    form.BarcodeSpace2.Value = Math.Min(form.BarcodeSpace2.Maximum, Math.Max(form.BarcodeSpace2.Minimum, Number(BarcodeSpace + 2)));
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>
        /// A missing key and a null value both give otherwise, which is "" unless the caller passes
        /// something else.
        /// </summary>
        private string Value(string key, string otherwise = "")
        {
            return Config.ContainsKey(key) && Config[key] != null ? Config[key] : otherwise;
        }

        /// <summary>
        /// True only for a present key whose text bool.TryParse reads as true, without regard to
        /// case, e.g. "True" or "true"; a missing key, "False" or "yes" gives false.
        /// </summary>
        private bool Flag(string key)
        {
            bool value;
            return Config.ContainsKey(key) && bool.TryParse(Config[key], out value) && value;
        }

        /// <summary>
        /// A missing key or text that is not an integer gives 0: "12" gives 12, while "12.5" and ""
        /// give 0.
        /// </summary>
        private int Number(string key)
        {
            int value;
            return Config.ContainsKey(key) && int.TryParse(Config[key], out value) ? value : 0;
        }

        /// <summary>
        /// Saves the form into Config with the keys BarcodeSplitter reads (a filter, a zone or the
        /// post-split mode is on when its key is there) and replaces this plugin's barcode indexes:
        /// one per value name given (for the fixed-length EAN/UPC types, the one named after the
        /// type).
        /// </summary>
        private void BtnValider_Click(object sender, EventArgs e)
        {
            // IsConfigured falls to false first and returns to true only at the end. A refused
            // name therefore leaves the plugin unconfigured, the form open, and Config and the
            // indexes unchanged; an exception is logged and also leaves it unconfigured.
            IsConfigured = false;
            try
            {
                frmBarCodeProSettings form = FrmBarCodeProSettings;
                List<string> names = ValueNames(form);
                if (names.Count == 0)
                {
                    MessageBox.Show(I18n._("VelvaTec.msg.NoValueName"), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                foreach (string name in names)
                {
                    // Each name must occur once in the list and pass Utility.IsValidIndexName for
                    // this producer. The comparison here is ordinal, so "Ref", "Ref" is refused at
                    // the first Ref, while "Ref", "ref" passes this count.
                    if (names.Count(n => n == name) > 1 || !Utility.IsValidIndexName(name, FriendlyName))
                    {
                        MessageBox.Show(string.Format(I18n._("Index.ExistingExternalName"), name), I18n._("Information"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                // A new dictionary replaces Config only once it is complete, so keys of options
                // switched off since the last save disappear. This is what lets the reader treat
                // key presence as "on".
                XmlSerializableDictionary<string, string> config = new XmlSerializableDictionary<string, string>();
                config.Add(CodeBarType, form.BarCodeType);
                config.Add(CodeBarSeparator, form.BarCodeSeparator);
                string[] valueNames = { form.BarCodeValueName1, form.BarCodeValueName2, form.BarCodeValueName3, form.BarCodeValueName4,
                    form.BarCodeValueName5, form.BarCodeValueName6, form.BarCodeValueName7, form.BarCodeValueName8 };
                // All eight names are written even when empty; the indexes are decided by
                // ValueNames, not by this list.
                for (int i = 0; i < NbValueNames; i++)
                    config.Add(BarCodeValueName + (i + 1), valueNames[i]);

                if (form.ChkUseZones.Checked)
                {
                    uctZoneCoordinates[] zones = { form.Zone1, form.Zone2, form.Zone3, form.Zone4 };
                    for (int j = 1; j <= zones.Length; j++)
                    {
                        uctZoneCoordinates zone = zones[j - 1];
                        // A zone without a width or a height is not a zone.
                        if (zone.Largeur <= 0 || zone.Hauteur <= 0)
                            continue;
                        // The zone keys keep the zone's rank. With only zone 3 filled, Config
                        // holds X3, Y3, L3 and H3 and no X1; FillAdminUI then checks the zone box
                        // and sets zones 1, 2 and 4 to zero.
                        config.Add("X" + j, zone.X.ToString());
                        config.Add("Y" + j, zone.Y.ToString());
                        config.Add("L" + j, zone.Largeur.ToString());
                        config.Add("H" + j, zone.Hauteur.ToString());
                    }
                }

                // Written only while the box is both checked and enabled; the value is cut to an
                // int.
                if (form.ChkBarCodeLength.Checked && form.ChkBarCodeLength.Enabled)
                    config.Add(BarLengthFilter, ((int)form.BarCodeLengthFilter.Value).ToString());
                // The motif key and its begin and end flags need a motif text. Without one, none
                // of the three keys is written, so a checked motif box with empty text reads back
                // unchecked.
                if (form.ChkMotif.Checked && !string.IsNullOrEmpty(form.TxtMotif.Text))
                {
                    config.Add(BarMotifFilter, form.TxtMotif.Text);
                    if (form.ChkBeginBarCode.Checked)
                        config.Add(MotifBeginBarCode, true.ToString());
                    if (form.ChkEndBarCode.Checked)
                        config.Add(MotifEndBarCode, true.ToString());
                }

                // Written only when on; a missing key means pre-split.
                if (form.RdbPostDecoupage.Checked)
                    config.Add(RdbPostDecoupage, true.ToString());
                // Unlike the filters, these two are always written as "True" or "False" and read
                // back with Flag.
                config.Add(ConcatSameBarcode, form.ChkbxSameBarcode.Checked.ToString());
                config.Add(OBSConst.DeleteFirstPage, form.ChkbxDeleteFirstPage.Checked.ToString());

                // The options of the chosen family of types only.
                if (form.IsBarcodeType39)
                {
                    config.Add(OBSConst.IsCode39WithoutAsterisk, form.IsCode39WithoutAsterisk.ToString());
                    config.Add(OBSConst.Code39HasChecksum, form.Code39HasChecksum.ToString());
                }
                if (form.IsBarcodeType2D)
                {
                    // An empty code page writes no key, which FillAdminUI reads as "no saved
                    // choice".
                    if (!string.IsNullOrEmpty(form.CodePage))
                        config.Add(OBSConst.CodePage, form.CodePage);
                    config.Add(OBSConst.CodeContainsBinaryData, form.ContainsBinaryData.ToString());
                    config.Add(OBSConst.EnableAdvancedExtractionMode, form.EnableAdvancedExtractionMode.ToString());
                }
                if (form.IsBarcodeTypeEAN_UPC)
                    config.Add(OBSConst.SupplementType, form.SupplementType);
                if (form.IsCodabar)
                    config.Add(OBSConst.CodabarStartStopCharacter, form.UseStartStopCaracter.ToString());

                config.Add(CostumizeBarcodeDetectionSetting, form.CostumizeProCodeAdvancedSettings.ToString());
                // The image options are written only when customised detection is on. A ratio that
                // is not a positive number is replaced by the default: "abc" or "0" saves
                // OBSConst.DefaultStretchRatio, while a valid ratio is kept as typed.
                // double.TryParse uses the current culture, so the accepted decimal separator
                // follows that culture.
                if (form.CostumizeProCodeAdvancedSettings)
                {
                    config.Add(ModifyImageDocument, form.ModifyImageDocument.ToString());
                    double ratio;
                    config.Add(StretchRatio, double.TryParse(form.StrechRatio, out ratio) && ratio > 0 ? form.StrechRatio : OBSConst.DefaultStretchRatio.ToString());
                }

                config.Add(OCRRecognition, form.ChkOCRRecognition.Checked.ToString());
                // The two OCR barcode values and their spacings are written only when OCR
                // recognition is on; each spacing is cut to an int.
                if (form.ChkOCRRecognition.Checked)
                {
                    config.Add(BarcodeValue + 1, form.TxtBarcodeValue1.Text);
                    config.Add(BarcodeSpace + 1, ((int)form.BarcodeSpace1.Value).ToString());
                    config.Add(BarcodeValue + 2, form.TxtBarcodeValue2.Text);
                    config.Add(BarcodeSpace + 2, ((int)form.BarcodeSpace2.Value).ToString());
                }
                Config = config;

                // Every index this plugin produced is removed, and one mandatory index with an
                // empty value is added per name, so renaming a value name drops the old index.
                // ValidateObsPluginOutputObPortal then marks portal outputs that still map it as
                // invalid.
                PluginAPI.ListIndex.RemoveAll(index => index.PluginProducer == FriendlyName);
                foreach (string name in names)
                {
                    PluginAPI.ListIndex.Add(new Index
                    {
                        Name = name,
                        Type = IndexType,
                        PluginProducer = FriendlyName,
                        Value = string.Empty,
                        IsMandatory = true
                    });
                }
                IsConfigured = true;
                ValidateObsPluginOutputObPortal();
                AdminUI.Close();
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        /// <summary>The barcode index names the form gives, in order, without the empty ones.</summary>
        private static List<string> ValueNames(frmBarCodeProSettings form)
        {
            // For the fixed-length types the form gives the type as the only name.
            if (int.Parse(form.BarCodeLength) > 0)
                return new List<string> { form.BarCodeValueName1 };
            // Any other length keeps the non-empty names in order: Ref, "", Date gives [Ref,
            // Date]. The int.Parse above throws on a non-numeric BarCodeLength; BtnValider_Click's
            // catch logs that exception.
            return new[] { form.BarCodeValueName1, form.BarCodeValueName2, form.BarCodeValueName3, form.BarCodeValueName4,
                form.BarCodeValueName5, form.BarCodeValueName6, form.BarCodeValueName7, form.BarCodeValueName8 }
                .Where(name => !string.IsNullOrEmpty(name)).ToList();
        }

        #endregion

        #region Run

        /// <summary>
        /// Splits each document of the batch with OBSBarCodeSplitter.exe. The program reads this
        /// step's settings from the saved workflow (Workflows\&lt;workflow&gt;.wf) and writes the
        /// documents it cut: they take the place of the source document, whose file is deleted
        /// once nothing points at it any more. A document the program could not read, or one it
        /// marked ignored (no barcode on its first page, too few values), goes to the Cancel folder
        /// beside it and to the message queue under this plugin's name, where the monitor can send
        /// it back.
        /// </summary>
        public override void start(ref DocumentQueue documentQueue)
        {
            try
            {
                LogFileManager.Info("Debut de plugin " + OBSConst.VelvaTec, GetType());
                // The queue is copied and emptied first, then refilled in the same order, with
                // each source document replaced by whatever Split returns for it.
                List<Document> documents = new List<Document>(documentQueue.Queue);
                documentQueue.Queue.Clear();
                foreach (Document doc in documents)
                {
                    // Documents already ignored, or without a file, are passed on untouched and
                    // are never sent to Reject here.
                    if (doc.IsIgnored || doc.File == null)
                    {
                        documentQueue.Queue.Enqueue(doc);
                        continue;
                    }
                    foreach (Document split in Split(doc))
                    {
                        // Ignored results, including a source whose split failed, are kept out of
                        // the queue and go to the Cancel folder and the message queue.
                        if (split.IsIgnored)
                            Reject(split);
                        else
                            documentQueue.Queue.Enqueue(split);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
            LogFileManager.Info("Fin de plugin " + OBSConst.VelvaTec, GetType());
        }

        /// <summary>The documents OBSBarCodeSplitter.exe cut the document into (the document itself, ignored, when it failed).</summary>
        private List<Document> Split(Document doc)
        {
            // Each call works in its own temporary folder named with a new GUID; finally removes
            // it whatever the outcome.
            string workDir = Path.Combine(Path.GetTempPath(), OBSConst.VelvaTec + "_" + Guid.NewGuid().ToString("N"));
            try
            {
                // Uses the saved file of the document's workflow, or of the execution window's
                // title when the document has none; a missing file fails the document without
                // running the program.
                string workflowFile = OBSConst.WORKFLOWS_FOLDER + (doc.WorkflowName ?? ExecutionUserInterfaceTitle) + ".wf";
                if (!System.IO.File.Exists(workflowFile))
                    return Failed(doc, I18n._("VelvaTec.msg.SplitError"));

                Directory.CreateDirectory(workDir);
                string inXml = Path.Combine(workDir, "in.xml");
                string outXml = Path.Combine(workDir, "out.xml");
                // in.xml carries the source document as a SerializableDocument; the program's list
                // of results comes back in out.xml.
                ObjectXMLSerializer<SerializableDocument>.Save(new SerializableDocument(doc), inXml);

                // The argument order is the contract with OBSBarCodeSplitter.exe. Each argument is
                // wrapped in quotes, so paths with spaces stay a single argument.
                string arguments = string.Join(" ", new[] { inXml, workflowFile, outXml, I18n.ApplicationLang, "FR-FR", OBSConst.I18N_FILE, OBSConst.PRODUCT_NAME, OBSConst.IsZalriRoPro.ToString() }
                    .Select(argument => "\"" + argument + "\""));
                // Either a false result from the run or a missing out.xml counts as failure.
                if (!Utility.ExecuteProcessHiddenAndWaitForExit(OBSConst.OBSBarCodeSplitterExe, arguments) || !System.IO.File.Exists(outXml))
                    return Failed(doc, I18n._("VelvaTec.msg.SplitError"));

                List<Document> documents = new List<Document>();
                // A null load is taken as an empty list, which then fails the document below.
                foreach (SerializableDocument serialized in ObjectXMLSerializer<List<SerializableDocument>>.Load(outXml) ?? new List<SerializableDocument>())
                {
                    // Related files are added after construction, and each result carries the
                    // source's workflow name.
                    Document split = new Document(serialized);
                    split.RelatedFiles.AddRange(serialized.RelatedFiles);
                    split.WorkflowName = doc.WorkflowName;
                    documents.Add(split);
                }
                if (documents.Count == 0)
                    return Failed(doc, I18n._("VelvaTec.msg.SplitError"));

                // The pages now live in the documents written beside the source.
                if (!documents.Any(d => d.File.FullName == doc.File.FullName))
                    Utility.DeleteFile(doc.File);
                return documents;
            }
            catch (Exception ex)
            {
                // Any exception, including an out.xml that cannot be read, fails the source
                // document as a whole and returns none of the results. doc.File is not null here,
                // because start passes on documents that have no file.
                LogFileManager.Error(doc.File.FullName, GetType(), ex);
                return Failed(doc, I18n._("VelvaTec.msg.SplitError"));
            }
            finally
            {
                // A failure to delete the work folder is only logged, so it cannot replace the
                // result already returned.
                try
                {
                    if (Directory.Exists(workDir))
                        Directory.Delete(workDir, true);
                }
                catch (Exception ex)
                {
                    LogFileManager.Error(workDir, GetType(), ex);
                }
            }
        }

        /// <summary>
        /// Marks the document ignored with the message and returns it as its own only result, so
        /// start hands it to Reject.
        /// </summary>
        private static List<Document> Failed(Document doc, string message)
        {
            doc.IsIgnored = true;
            doc.MSQErrorMsg = message;
            return new List<Document> { doc };
        }

        /// <summary>Moves the document into the Cancel folder beside it and queues its message.</summary>
        private void Reject(Document doc)
        {
            try
            {
                // The file is moved only if it exists; the message is sent either way.
                if (doc.File != null && doc.File.Exists)
                {
                    DirectoryInfo cancel = new DirectoryInfo(Path.Combine(doc.File.DirectoryName, "Cancel"));
                    if (!cancel.Exists)
                        cancel.Create();
                    string target = Path.Combine(cancel.FullName, doc.File.Name);
                    // A name already taken in Cancel gets a number before its extension, counting
                    // up from 1: scan.tif, then scan1.tif, then scan2.tif.
                    for (int n = 1; System.IO.File.Exists(target); n++)
                        target = Path.Combine(cancel.FullName, Path.GetFileNameWithoutExtension(doc.File.Name) + n + doc.File.Extension);
                    doc.File.MoveTo(target);
                }
                // Sent after the move, under OBSConst.VelvaTec with the document's error message.
                // FileInfo.MoveTo updates doc.File, so it already names the file's new place in
                // Cancel.
                new MSMQsender().SendDocumentToMSMQ(doc, OBSConst.VelvaTec, doc.MSQErrorMsg);
            }
            catch (Exception ex)
            {
                LogFileManager.Error("", GetType(), ex);
            }
        }

        #endregion
    }
}
